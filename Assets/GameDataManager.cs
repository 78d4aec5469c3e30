using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's progress by chapter, and the characters' models.
/// </summary>
public class GameDataManager
{
	/// <summary>
	/// The chapter of the last cleared stage: its act, counted from 1 in act order; 0 before any
	/// clear.
	/// </summary>
	public int GetLastClearChapter()
	{
		int stageNo = UserDataManager.Instance.LastClearStageNo;
		List<Table_ActInfo> acts = TableManager.Instance.actList.Values.OrderBy(act => act.no).ToList();
		return acts.FindIndex(act => act.stageNo.Contains(stageNo)) + 1;
	}

	/// <summary>
	/// A new copy of the character's model.
	/// </summary>
	public GameObject GetCharacter3dModelObject(int no)
	{
		return Object.Instantiate((GameObject)Resources.Load(TableManager.Instance.GetCharacterInfo(no).prefab_spline));
	}
}
