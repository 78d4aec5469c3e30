/*
 * Keeps the player's saved progress in memory and writes it back through PlayerPrefsUtil. Game
 * data is stored under the key "data", and settings live in a separate record keyed by the
 * FirebaseManager UUID. Load must run before any other member, because every accessor reads
 * userData or userEtcInfo directly. Most changes to owned characters, webs, stuff and stage
 * progress call Save at once. The stage-reward changes and the settings setters change memory
 * only, until Save or SaveEtcInfo is called. The notify checks combine this data with TableManager
 * rows and GameManager rules to decide whether anything is waiting for the player.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using ServerDefine;

public partial class UserDataManager : MonoBehaviourSingleton<UserDataManager>
{
    private static readonly string key = "data";

    private UserData userData = null;
    private UserEtcInfo userEtcInfo = null;


    public int PlayStage { get { return userData.playStage; } }
    public int StageLoop { get { return userData.stageLoop; } }
    public int Gold { get { return userData.gold; } }
    public int Key { get { return userData.key; } }


    public int GetSelectCharacterNo { get { return userData.selectCharacterNo; } }
    public int GetSelectWebNo { get { return userData.selectWebNo; } }


    public int GetStageRewardIndex { get { return userData.stageRewardIndex; } }
    public int GetStageRewardStep   { get { return userData.stageRewardStep; } }


    /// <summary>
    /// 로드
    /// </summary>
    public void Load()
    {
        // When nothing is stored under the key, the fresh data is given base values and written at
        // once, so the next Load finds it.
        userData = PlayerPrefsUtil.GetObject<UserData>(key);

        if (userData == null)
        {
            userData = new UserData();
            userData.SetBase();
            userData.Save(key);
        }
        else
        {
            //기존 이갈 17레벨 제한
            if (userData.GetRopeLevel("610011") > GameManager.RopeLevelMax)
                userData.SetRopeLevel("610011", GameManager.RopeLevelMax);
            if (userData.GetRopeLevel("610012") > GameManager.RopeLevelMax)
                userData.SetRopeLevel("610012", GameManager.RopeLevelMax);

            // Stage-derived counters are recomputed from the loaded playStage, the same as SaveStage
            // does after a change.
            userData.SetStageCount();
        }

        // Settings come from their own record. When none exists, a new object is used, and it is
        // written only on the next Save or SaveEtcInfo.
        userEtcInfo = PlayerPrefsUtil.GetObject<UserEtcInfo>(FirebaseManager.Instance.UUID) ?? new UserEtcInfo();
    }

    /// <summary>
    /// Writes both records. A record is skipped while it is null, which is the case before the
    /// first Load.
    /// </summary>
    public void Save()
    {
        if(userData != null)
            userData.Save(key);

        if (userEtcInfo != null)
            userEtcInfo.Save(FirebaseManager.Instance.UUID);
    }


    public void SaveStage(int stageNo)
    {
        userData.playStage = stageNo;
        userData.SetStageCount();
        Save();
    }

    /// <summary>
    /// Wraps the loop counter to 0 at the character count. With 5 characters, a loop of 4 becomes 5
    /// and then 0.
    /// </summary>
    public void IncStageLoop()
    {
        userData.stageLoop++;

        if(userData.stageLoop >= CharacterManager.Instance.GetCharacterCount())
            userData.stageLoop = 0;

        Save();
    }

 
    /// <summary>
    /// Each gold change is pushed to FirebaseManager with the new total, then saved locally.
    /// </summary>
    public void AddGold(int gold)
    {
        userData.gold += gold;
        FirebaseManager.Instance.UpdateGold(userData.gold);
        Save();
    }

    public void UseGold(int useGold)
    {
        // The cost is subtracted with no floor, so a cost larger than the balance leaves gold
        // negative.
        userData.gold -= useGold;

        FirebaseManager.Instance.UpdateGold(userData.gold);
        
        Save();
    }

    
    /// <summary>
    /// 모든 정보 초기화
    /// </summary>
    public static void ResetAllData()
    {
        // Only the game-data record is deleted. Load then takes its empty path and writes fresh
        // base data. Settings keyed by the UUID are reloaded unchanged.
        PlayerPrefsUtil.DeleteKey(key);

        Instance.Load();
    }

    /// <summary>
    /// 스테이지 정보 초기화
    /// </summary>
    public void ResetStageData()
    {
        // These changes stay in memory until Save is called.
        userData.gold = 100;
        userData.SetBase();
    }

    /// <summary>
    /// 캐릭터
    /// </summary>
    public void SelectCharacter(int no)
    {
        userData.selectCharacterNo = no;
        Save();
    }

    public void AddCharacter(int no)
    {
        // Adds the number only if it is not already owned, but it saves either way.
        if (userData.characterList.Contains(no) == false)
            userData.characterList.Add(no);

        Save();
    }

    public bool IsCharacter(int no)
    {
        return userData.characterList.Contains(no);
    }

    public void AddUnlockCharacter(int no)
    {
        if (IsUnlockCharacter(no) == false)
            userData.unlockCharacterList.Add(no);

        Save();
    }

    public bool IsUnlockCharacter(int no)
    {
        return userData.unlockCharacterList.Contains(no);
    }

    public void RemoveUnlockCharacter(int no)
    {
        userData.unlockCharacterList.Remove(no);
        Save();
    }

    /// <summary>
    /// 웹
    /// </summary>
    public void SelectWeb(int no)
    {
        userData.selectWebNo = no;
        Save();
    }

    public void AddWeb(int no)
    {
        if (userData.webList.Contains(no) == false)
            userData.webList.Add(no);
        Save();
    }

    public bool IsWeb(int no)
    {
        return userData.webList.Contains(no);
    }

    public void AddUnlockWeb(int no)
    {
        if (IsUnlockWeb(no) == false)
            userData.unlockWebList.Add(no);

        Save();
    }

    public bool IsUnlockWeb(int no)
    {
        return userData.unlockWebList.Contains(no);
    }

    public void RemoveUnlockWeb(int no)
    {
        userData.unlockWebList.Remove(no);
        Save();
    }

    /// <summary>
    /// Treats every index from 0 to the character count minus one as a character no and adds each
    /// one not yet owned.
    /// </summary>
    public void GetAllCharacter()
    {
        for(int i = 0; i < CharacterManager.Instance.GetCharacterCount(); ++i)
        {
            if(userData.characterList.Contains(i) == false)
            {
                userData.characterList.Add(i);
            }
        }
        Save();
    }

    /// <summary>
    /// Rope levels are keyed by the rope no as a string. Every rope in the loaded rope table that
    /// the player lacks is given level 1, and ropes already owned keep their level.
    /// TableManager.ropeList must be loaded.
    /// </summary>
    public void GetAllRope()
    {
        List<int> ropeList = new List<int>();

        foreach (Table_RopeInfo info in TableManager.Instance.ropeList.Values)
            ropeList.Add(info.no);

        for (int i = 0; i < ropeList.Count; ++i)
        {
            if (userData.rope.ContainsKey(ropeList[i].ToString()) == false)
            {
                userData.SetRopeLevel(ropeList[i].ToString(), 1);
            }
        }
        Save();
    }

    /// <summary>
    /// 스테이지 보상
    /// </summary>
    public void IncStageRewardStep()
    {
        // The step is capped at accuireStepMax and is not saved here.
        if (userData.stageRewardStep < accuireStepMax)
            ++userData.stageRewardStep;
    }

    public void IncStageRewardIndex()
    {
        // Clamps the index to the last reward row. With 10 rows, an index of 9 becomes 10 and is
        // set back to 9.
        ++userData.stageRewardIndex;

        if (TableManager.Instance.stageRewardList.Count <= userData.stageRewardIndex)
            userData.stageRewardIndex = TableManager.Instance.stageRewardList.Count - 1;
    }

    /// <summary>
    /// Advances the index by count and replaces the step, without clamping and without saving.
    /// </summary>
    public void SetStageRewardIndex(int count, int step)
    {
        userData.stageRewardIndex += count;
        userData.stageRewardStep = step;
    }

    public void AddStageStuff(int no)
    {
        if (IsStageStuff(no) == false)
        {
            // A new entry starts with state 0. The list is then re-sorted ascending by stuffNo, so
            // it stays in number order.
            userData.stuffList.Add(new UserStuffInfo(no, 0));

            userData.stuffList.Sort(
                delegate (UserStuffInfo a, UserStuffInfo b)
                {
                    return a.stuffNo.CompareTo(b.stuffNo);
                });
        }

        Save();
    }

    public bool IsStageStuff(int no)
    {
        return userData.IsStageStuff(no);
    }

    public List<UserStuffInfo> GetStageStuffList()
    {
        // Returns the stored list itself, so changes made by the caller change the saved data.
        return userData.stuffList;
    }

    public void AddAccuireStuffAct(int no)
    {
        if (IsAccuireStuffAct(no) == false)
        {
            // The acquired-act list is kept in ascending order after each insert.
            userData.accuireStuffActList.Add(no);

            userData.accuireStuffActList.Sort(
                delegate (int a, int b)
                {
                    return a.CompareTo(b);
                });
        }

        Save();
    }

    public bool IsAccuireStuffAct(int no)
    {
        return userData.IsAccuireStuffAct(no);
    }

    /// <summary>
    /// Saves only when the key was actually added. RemoveNotifyKey below saves only when one was
    /// removed.
    /// </summary>
    public void AddNotifyKey(int no)
    {
        if(IsNotifyKey(no) == false)
        {
            userData.notifyKeyList.Add(no);
            Save();
        }
    }

    public bool IsNotifyKey(int no)
    {
        return userData.notifyKeyList.Contains(no);
    }

    public void RemoveNotifyKey(int no)
    {
        if (IsNotifyKey(no) == true)
        {
            userData.notifyKeyList.Remove(no);
            Save();
        }
    }

    
    /// <summary>
    /// Checks characters by index and returns true at the first sign that something needs
    /// attention. For an unlocked character, that is a possible level-up or any rope that is
    /// newable, can level up, or can use a level-up. For a locked character, it is whether it can
    /// now be unlocked.
    /// </summary>
    public bool IsCharacterRopeNotify()
    {
        for (int i = 0; i < CharacterManager.Instance.GetCharacterCount(); ++i)
        {
            if (GameManager.Instance.IsUnlockCharacter(i) == true)
            {
                if (GameManager.Instance.IsCharacterLevelUp(i) == true)
                    return true;

                foreach (Table_RopeInfo ropeInfo in TableManager.Instance.ropeList.Values)
                {
                    if (GameManager.Instance.IsNewableRope(ropeInfo.no) == true)
                        return true;

                    if (GameManager.Instance.IsRopeLevelUp(ropeInfo.no) == true)
                        return true;

                    if (GameManager.Instance.IsUseableRopeLevelUp(ropeInfo.no) == true)
                        return true;
                }
            }
            else
            {
                if (GameManager.Instance.IsUnlockableCharacter(i) == true)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks only at owned stuff below its table max_level. Such stuff counts when gold covers its
    /// price, or when the total stuff in its group reaches material_count.
    /// </summary>
    public bool IsStuffNotify()
    {
        foreach(UserStuffInfo info in GetStageStuffList())
        {
            Table_StuffInvenInfo inStuffInfo = TableManager.Instance.GetStuffInvenInfo(info.stuffNo);

            if (info.state < inStuffInfo.max_level)
            {
                if (GameManager.Instance.GetGold() >= inStuffInfo.price)
                    return true;
                else if (GameManager.Instance.GetTotalStuffCount(inStuffInfo.group_no) >= inStuffInfo.material_count)
                    return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Settings setters below change memory only, and this call writes them under the UUID.
    /// </summary>
    public void SaveEtcInfo()
    {
        userEtcInfo.Save(FirebaseManager.Instance.UUID);
    }

    public int GetSoundState()
    {
        // The settings array is indexed by the EtcState value converted to an int. Each getter and
        // setter reads or writes one slot.
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.BGM)];
    }
    public void SetSoundState(int state)
    {
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.BGM)] = state;
    }

    public int GetNotificationState()
    {
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.NOTIFICATION)];
    }
    public void SetNotificationState(int state)
    {
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.NOTIFICATION)] = state;
    }

    public int GetReviewState()
    {
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.GET_REVIEW)];
    }
    public void SetReviewState(int state)
    {
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.GET_REVIEW)] = state;
    }

    public int GetVibState()
    {
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.GET_VIB)];
    }

    public void SetVibState(int state)
    {
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.GET_VIB)] = state;
    }

    public int GetRemoveAdsState()
    {
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.REMOVE_ADS)];
    }

    public void SetRemoveAdsState()
    {
        // These purchase flags are only ever set to 1, and nothing here clears them.
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.REMOVE_ADS)] = 1;
    }

    public int GetBuyAllInOneState()
    {
        return userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.BUY_ALLINONE)];
    }

    public void SetBuyAllInOneState()
    {
        userEtcInfo.arrStateInfo[Convert.ToInt32(EtcState.BUY_ALLINONE)] = 1;
    }
}
