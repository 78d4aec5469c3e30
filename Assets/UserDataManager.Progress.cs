using System;
using System.Collections.Generic;

public partial class UserDataManager
{
    /// <summary>
    /// The steps that earn the current stage reward: the stages from the previous reward's stage
    /// to its own.
    /// </summary>
    private int accuireStepMax
    {
        get
        {
            List<Table_StageRewardInfo> rewards = TableManager.Instance.stageRewardList;
            int index = Math.Min(userData.stageRewardIndex, rewards.Count - 1);
            return rewards[index].stageProgressCount - (index > 0 ? rewards[index - 1].stageProgressCount : 0);
        }
    }

    /// <summary>
    /// The user data has been loaded.
    /// </summary>
    public bool IsLoaded
    {
        get { return userData != null; }
    }

    public int LastClearStageNo
    {
        get { return userData.lastClearStageNo; }
    }

    public int GetRopeLevel(int no)
    {
        return userData.GetRopeLevel(no.ToString());
    }
}
