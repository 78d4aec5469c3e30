using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using LionStudios;

public class UI_ItemStageStuff : MonoBehaviour
{
	// 리소스명 정해주기.
	[SerializeField]
	private Text text_Name;

	[SerializeField]
	private UI_ItemStuffInfo[] items;

	[SerializeField]
	private GameObject BG_Clear;

	[SerializeField]
	private GameObject BG_Unlock;

	[SerializeField]
	private GameObject BG_Get;

	[SerializeField]
	private GameObject BG_Lock;



	[SerializeField]
	private GameObject Button_Clear;
	[SerializeField]
	private GameObject Button_Unlock;
	[SerializeField]
	private GameObject Button_Get;
	[SerializeField]
	private GameObject Button_GetAds;
	[SerializeField]
	private GameObject Button_Lock;



	[SerializeField]
	private Text Text_UnlockRewardAmount;
	[SerializeField]
	private Text Text_GetRewardAmount;
	[SerializeField]
	private Text Text_GetRewardAmountAds;


	private int invenNo;

	public int GetInvenNo => invenNo;
	/// <summary>
	/// Returns 0 until RefreshInfo has loaded tableInfo.
	/// </summary>
	public int GetActNo => tableInfo != null ? tableInfo.actNo : 0;
	private Table_StuffInvenInfo tableInfo;

	private bool unlock;
	private bool locked;
	private bool pass;
	private bool clear;
	private bool getRewardReady;
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	public void SetInfo(int no)
	{
		invenNo = no;
		foreach(var e in items)
		{
			// If RefreshInfo has not run yet, GetActNo is still 0 here. The same number is passed
			// as both item and stage.
			e.SetInfo(invenNo, GetActNo, no, no);
		}
	}

	// 정보 갱신
	public void RefreshInfo()
	{
		var actNumber = 0;

		// When no inventory info exists, actNumber stays 0 and the flags keep their previous
		// values.
		var info = UserDataManager.Instance.GetStageStuffList().Find(stuff => stuff.stuffNo == invenNo);
		if(info != null)
		{
			actNumber = TableManager.Instance.GetStuffInvenInfo(invenNo).actNo;

			var alreadyCleared = false;
			
			Debug.Log("actNumber = " + actNumber);
			// An act whose stuff reward has been taken counts as cleared.
			if(UserDataManager.Instance.IsAccuireStuffAct(actNumber))
			{
				alreadyCleared = true;
			}

			tableInfo = TableManager.Instance.GetStuffInvenInfo(invenNo);
			text_Name.text = tableInfo.name;


			Text_UnlockRewardAmount.text = "1";
			Text_GetRewardAmount.text = "1";
			Text_GetRewardAmountAds.text = "1";

			// 잠김인경우 잠금해제 상태
			if (info.state == EFState.Locked)
			{
				unlock = true;
				locked = false;
				pass = false;
				clear = false;

				getRewardReady = false;
			}
			// 잠금해제인 경우 보상 대기 상태
			else if (info.state == EFState.UnLocked)
			{
				unlock = false;
				locked = false;
				pass = false;
				clear = false;

				getRewardReady = true;
			}
			else 
			{
				locked = true;
				unlock = false;
				pass = false;
				clear = false;
			}

			// This runs after the state branches, so a cleared entry overrides every state-based
			// flag.
			if(alreadyCleared ==  true)
			{
				locked = false;
				unlock = false;
				pass = false;
				clear = true;
				getRewardReady = false;
			}
		}

		// Puts uncleared entries before cleared ones. List.Sort is not stable, so entries with
		// equal states may change order.
		UserDataManager.Instance.GetStageStuffList().Sort((x, y) => x.state.CompareTo(y.state));

		for (int i = 0; i < items.Length; i++)
		{
			// Each cell stands for the item of the same index in this inventory's row of the
			// stuff table, which holds the item's stage.
			// 안전처리 박아놈
			if(TableManager.Instance.GetStuffInvenInfo(invenNo).stageNo.Count <= i)
			{
				break;
			}
			// Issue -> 스테이지는 1부터, 리스트는 0부터 시작한다.
			// 아이템 획득 스테이지가 10스테이지라면, 9번째를 획득한 경우이다.
			if (UserDataManager.Instance.LastClearStageNo >= TableManager.Instance.GetStuffInvenInfo(invenNo).stageNo[i]) 
			{
				UserDataManager.Instance.AddStageStuff(invenNo);
			}
		}

		foreach (UI_ItemStuffInfo e in items)
		{
			e.RefreshInfo(unlock, locked, getRewardReady, clear);
		}



	}


	/// <summary>
	/// The entry of this inventory is its row of the stuff table. Returns true only if the player
	/// has cleared the row's last stage and holds the stuff. It also returns true when no row
	/// matches.
	/// </summary>
	public bool GetAllStuff()
	{
		var stuffRows = TableManager.Instance.stuffInvenList.Values;
		bool result = true;
		foreach (var e in stuffRows)
		{
			if (e.no == invenNo)
			{
				if (UserDataManager.Instance.LastClearStageNo >= e.stageNo.Max())
				{
					if (UserDataManager.Instance.IsStageStuff(e.no) == false)
					{
						result = false;
						break;
					}
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}



	/// <summary>
	/// Only an unclaimed inventory can pay out, and only after all of its stuff is collected.
	/// </summary>
	public bool GetRewardEnable()
{
		if(UserDataManager.Instance.IsAccuireStuffAct(GetActNo) == false)
		{
			return GetAllStuff();
		}
		return false;
	}


	public bool IsUnlock()
	{
		return unlock;
	}

	public bool IsLock()
	{
		return locked;
	}

	public bool IsRewardFinish()
	{
		return clear;
	}

	public void SelectItem()
	{
		pass = true;

		foreach(UI_ItemStuffInfo item in items)
		{
			bool myClear = item.IsClear();

			if(myClear == true)
			{
				item.SelectItem();
			}

		}
	}

	public void OnGetReward()
	{
		locked = false;
		unlock = false;
		pass = false;
		clear = true;


		// 1회 획득 정보 보너스를 알려줌.
		ChainGoldProductionInfo bonusInfo = new ChainGoldProductionInfo();

		// The bonus comes from the first table row whose userWin equals the current winCount. If
		// no row matches, amount is left as constructed.
		Table_ChainInfo info = Table.GetChainGoldInfo(UserDataManager.Instance.invenInfo.productionRate);
		foreach (var e in info.GetChainMultipleList())
		{
			if (e.userWin == UserDataManager.Instance.invenInfo.winCount)
			{
				// The cast truncates, so a multiple of 2.9 pays 2.
				bonusInfo.amount = (int)e.multiple;
				bonusInfo.rate = 0f;
				break;
			}
		}

		UserDataManager.Instance.AddGold(bonusInfo.amount);
	}

	public void OnGetRewardAds()
	{
		// Issue -> 광고보상수령은 3이다.
		// Issue -> 광고 클리어를 하지못하면 얻을리 없다.

		AdsManager.OnShow(eButtonIndex.StuffReward,this.OnRewardAdsResult);
		// 일단 여기는 그냥 돈 받는쪽과 동일하게 한다.
		// 입수되는 금화량 기록해 놓는 부분만 제외한다.
	}

	private void OnRewardAdsResult(int adsResult)
	{
		
		

		// Only result 1 grants the reward. Any other value leaves the flags and gold untouched.
		if (adsResult == 1)
		{
			locked = false;
			unlock = false;
			pass = false;
			clear = true;


			// 1회 획득 정보 보너스를 알려줌.
			ChainGoldProductionInfo bonusInfo = new ChainGoldProductionInfo();

			Table_ChainInfo info = Table.GetChainGoldInfo(UserDataManager.Instance.invenInfo.productionRate);
			foreach (var e in info.GetChainMultipleList())
			{
				if (e.userWin == UserDataManager.Instance.invenInfo.winCount)
				{
					bonusInfo.amount = (int)e.multiple;
					bonusInfo.rate = 0f;
					break;
				}
			}

			UserDataManager.Instance.AddGold(bonusInfo.amount);
		}
	}
}
