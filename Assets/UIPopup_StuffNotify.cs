using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells the player of a piece of stuff.
/// </summary>
public class UIPopup_StuffNotify : UIPopup
{
	[SerializeField]
	private Text text_Name;

	public void Open(int stuffNo)
	{
		this.text_Name.text = TableManager.Instance.GetStuffInvenInfo(stuffNo).name;
	}
}
