/*
 * Keeps inspector-assigned roots for the intro and start positions, enemies, normal and
 * stage-clear items, a stuff item and two colour-type objects. At runtime it also holds lists of
 * enemies, animations, items and camera targets, a removal counter and a flag for the stuff item.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stage : MonoBehaviour
{
	[SerializeField]
	private GameObject introPos;
	[SerializeField]
	public GameObject startPos;
	[SerializeField]
	private GameObject enemys;
	[SerializeField]
	private GameObject itemsNormal;
	[SerializeField]
	private GameObject itemsStageClear;
	[SerializeField]
	private GameObject itemStuff;
	[SerializeField]
	private Vector3 StartCameraPosition;
	[SerializeField]
	private Vector3 StartCameraRotate;
	[SerializeField]
	private GameObject ColorType01;
	[SerializeField]
	private GameObject ColorType02;

	private List<Enemy> enemyList;
	private List<Animation> animationList;
	private List<StageItem> itemListNormal;
	private List<StageItem> itemListStageClear;
	private List<StageItem> itemListGet;
	private bool accuireStuff;
	private int removeCount;
	private List<StageCameraTarget> cameraTargetList;

	private void Awake()
	{
	}

	/// <summary>
	/// Matches the Comparison&lt;StageCameraTarget&gt; signature, so it can be passed to List.Sort
	/// on cameraTargetList: a negative, zero or positive result puts a before, level with, or after
	/// b.
	/// </summary>
	private int SortTarget(StageCameraTarget a, StageCameraTarget b)
	{
		return default(int);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public GameObject GetPlayerIntroPos()
	{
		return null;
	}

	public int GetStuffNo()
	{
		return default(int);
	}

	public void StartPlay()
	{
	}

	public int GetEnemyCount()
	{
		return default(int);
	}

	public void RemoveEnemy(Enemy enemy)
	{
	}

	public GameObject FindTargetPoint(Vector3 pos)
	{
		return null;
	}

	public int GetItemCount()
	{
		return default(int);
	}

	public void AccuireItem(StageItem item)
	{
	}

	public bool IsMissStuff()
	{
		return default(bool);
	}

	public void ClearStage(bool skipStage)
	{
	}

	public void SetStartCameraPosition(Vector3 pos, Vector3 rotate)
	{
	}

	public void RemoveCameraTarget(StageCameraTarget target)
	{
	}

	public void SetColor(Material mat01, Material mat02)
	{
	}
}
