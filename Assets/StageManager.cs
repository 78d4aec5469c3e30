/*
 * Scene-wide component reached through the MonoBehaviourSingleton<StageManager> base. It holds
 * stage GameObjects grouped per act in actList, a separate stageListForADS list, and two Material
 * arrays. Stages are addressed by a stage number, and GetStage reports an act number and an in-act
 * index through out parameters. The Resize and Add methods let callers size and fill the per-act
 * and ADS lists. The current Stage and colour index are kept as private state between calls.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class StageManager : MonoBehaviourSingleton<StageManager>
{
	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	public int GetStageCount()
	{
		// As written, returns zero rather than reading totalStageCount.
		return default(int);
	}
	
	public int GetADSStageCount()
	{
		return default(int);
	}
	
	private GameObject GetStage(int stageNo, out int actNo, out int stageIndex)
	{
		// C# requires every out parameter to be assigned before the method returns, so both are
		// set to zero alongside the null result.
		actNo = default(int);
		stageIndex = default(int);
		return default(GameObject);
	}
	
	/// <summary>
	/// Both flags are optional and default to false, so LoadStage(n) is the same as LoadStage(n,
	/// false, false).
	/// </summary>
	public void LoadStage(int stageNo, bool selectStage = false, bool adsStage = false)
	{
	}
	
	public Stage GetCurrentStage()
	{
		return default(Stage);
	}
	
	public void SetColorIndex(int index)
	{
	}
	
	public void ChangeStageColor()
	{
	}
	
	public void ResizeActList(int count)
	{
	}
	
	public void ResizeStageList(int act, int count)
	{
	}
	
	public void AddStageList(int act, List<GameObject> items)
	{
	}
	
	public void ResizeStageListADS(int count)
	{
	}
	
	public int GetActNoByStageNo(int stageNo)
	{
		return default(int);
	}
	
	public bool IsActLastStage(int stageNo)
	{
		return default(bool);
	}
	
	public List<int> GetActStageList(int actNo)
	{
		return default(List<int>);
	}
	
	public int GetTotalStageNo(int actNo, int stageNo)
	{
		return default(int);
	}
	
	[SerializeField]
	private GameObject testStage;
	
	/// <summary>
	/// SerializeField keeps this private array saved with the object, and HideInInspector leaves it
	/// out of the default Inspector.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private StageManager.ActList[] actList;
	
	[HideInInspector]
	public bool showActList;
	
	/// <summary>
	/// Saved and hidden in the same way as actList; showStageListForADS is its public companion
	/// flag.
	/// </summary>
	[SerializeField]
	[HideInInspector]
	private List<GameObject> stageListForADS;
	
	[HideInInspector]
	public bool showStageListForADS;
	
	/// <summary>
	/// Two separate Material arrays; currentColorIndex is a plain int stored alongside them.
	/// </summary>
	[SerializeField]
	private Material[] color01;
	
	[SerializeField]
	private Material[] color02;
	
	private int totalStageCount;
	
	private Stage currentStage;
	
	private int currentColorIndex;
	
	private List<int> actStageListTemp;
}
