using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ServerDefine;

[Serializable]
public class UserData
{
	public int playStage;
	public int stageLoop;
	public int gold;
	public int key;
	public int selectCharacterNo;
	public int selectWebNo;
	public int stageRewardIndex;
	public int stageRewardStep;
	/// <summary>
	/// None of these lists is created here, so a new UserData has them all null.
	/// </summary>
	public List<int> unlockCharacterList;
	public List<int> unlockWebList;
	public List<int> characterList;
	public List<int> webList;
	public List<int> accuireStuffActList;
	public List<UserStuffInfo> stuffList;
	public List<int> notifyKeyList;
	/// <summary>
	/// Rope levels by the rope's number written as text.
	/// </summary>
	public Dictionary<string, int> rope;
	/// <summary>
	/// Derived from playStage by SetStageCount, so it is not saved.
	/// </summary>
	[NonSerialized]
	public int lastClearStageNo;

	/// <summary>
	/// A rope that is not owned has level 0.
	/// </summary>
	public int GetRopeLevel(string no)
	{
		int level;
		return rope.TryGetValue(no, out level) ? level : 0;
	}

	public void SetRopeLevel(string no, int level)
	{
		rope[no] = level;
	}

	public void SetStageCount()
	{
		lastClearStageNo = Math.Max(playStage - 1, 0);
	}

	/// <summary>
	/// The start of the game: stage 1 of loop 0 with the first character owned and selected, and
	/// nothing else owned, unlocked, rewarded or noticed. Gold is left as it is.
	/// </summary>
	public void SetBase()
	{
		playStage = 1;
		stageLoop = 0;
		selectCharacterNo = 0;
		selectWebNo = 0;
		stageRewardIndex = 0;
		stageRewardStep = 0;
		unlockCharacterList = new List<int>();
		unlockWebList = new List<int>();
		characterList = new List<int> { 0 };
		webList = new List<int>();
		accuireStuffActList = new List<int>();
		stuffList = new List<UserStuffInfo>();
		notifyKeyList = new List<int>();
		rope = new Dictionary<string, int>();
		SetStageCount();
	}

	public bool IsStageStuff(int no)
	{
		return stuffList.Exists(stuff => stuff.stuffNo == no);
	}

	public bool IsAccuireStuffAct(int no)
	{
		return accuireStuffActList.Contains(no);
	}

	public void Save(string key)
	{
		PlayerPrefsUtil.SetObject(key, this);
	}
}

[Serializable]
public class UserEtcInfo
{
	/// <summary>
	/// Every field is an int, so a new instance starts with all settings at 0.
	/// </summary>
	public int soundState;
	public int notificationState;
	public int buyRemoveAds;
	public int buyAllInOne;
	public int languageType;
	public int reviewState;
	public int loginCount;
	public int loginDay;
	public int vibState;

	/// <summary>
	/// The settings by EtcState: arrStateInfo[(int)EtcState.BGM] is soundState, and so on.
	/// </summary>
	[JsonIgnore]
	public StateArray arrStateInfo
	{
		get { return new StateArray(this); }
	}

	public void Save(string uuid)
	{
		PlayerPrefsUtil.SetObject(uuid, this);
	}

	private ref int State(EtcState state)
	{
		switch (state)
		{
			case EtcState.BGM: return ref soundState;
			case EtcState.NOTIFICATION: return ref notificationState;
			case EtcState.GET_REVIEW: return ref reviewState;
			case EtcState.GET_VIB: return ref vibState;
			case EtcState.REMOVE_ADS: return ref buyRemoveAds;
			case EtcState.BUY_ALLINONE: return ref buyAllInOne;
			default: throw new IndexOutOfRangeException();
		}
	}

	public class StateArray
	{
		private readonly UserEtcInfo info;

		public StateArray(UserEtcInfo info)
		{
			this.info = info;
		}

		public int this[int state]
		{
			get { return info.State((EtcState)state); }
			set { info.State((EtcState)state) = value; }
		}
	}
}

[Serializable]
public class UserStuffInfo
{
	public int stuffNo;
	public int state;

	public UserStuffInfo(int no, int count)
	{
		stuffNo = no;
		state = count;
	}
}
