using UnityEngine;

/// <summary>
/// The stage list: the first screen of a new player, and the main screen after.
/// </summary>
public class UIPopup_StageList : UIPopup
{
	/// <summary>
	/// Shown once the last chapter is cleared.
	/// </summary>
	[SerializeField]
	public GameObject Btn_GameClear;
}
