using System;
using System.Collections.Generic;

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
}

[Serializable]
public class UserStuffInfo
{
	public int stuffNo;
	public int state;
}
