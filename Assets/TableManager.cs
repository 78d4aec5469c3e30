/*
 * Loads the game's data tables one sheet at a time and keeps them in memory for lookups by number.
 * LoadGameTable starts every loader in loadList, and each loader asks LobbyDataManager.GetMValue
 * for one sheet, naming its own callback. Each callback turns the sheet's rows into table objects
 * and adds one to loadCount. Whichever callback brings loadCount up to loadList.Count calls the
 * finish action, so the finish action runs after the last sheet arrives, whatever order the
 * callbacks come in. The getters then read the filled collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TableManager : Singleton<TableManager>
{
    /// <summary>
    /// Each table stays null until its sheet has been loaded with at least one row. Most are keyed
    /// by the row's no field, and stageItemList is keyed by stage_no.
    /// </summary>
    public Dictionary<int, Table_CharacterInfo>       characterList     = null;
    public Dictionary<int, Table_RopeInfo>            ropeList          = null;
    public List<Table_StageRewardInfo>                stageRewardList   = null;
    public Dictionary<int, Table_ActInfo>             actList           = null;
    public Dictionary<int, Table_StuffInvenInfo>      stuffInvenList    = null;
    public Dictionary<int, Table_StageItemInfo>       stageItemList     = null;
    public Dictionary<int, Table_SkinInfo>            skinList          = null;

    /// <summary>
    /// The list of loaders started by LoadGameTable. Its Count is the number of callbacks the
    /// completion check waits for.
    /// </summary>
    private List<System.Action> loadList = null;
    /// <summary>
    /// Counts the sheets that have arrived in the current load. The callbacks compare it with
    /// loadList.Count.
    /// </summary>
    private int loadCount = 0;
    private System.Action LoadFinish = null;


    public void LoadGameTable(System.Action finish)
    {
        // The finish action is stored before any loader starts, so it is already set even if a
        // callback arrives during the loop below.
        LoadFinish = finish;

        // Every loader counts toward loadCount, so adding one to a load means adding it to this
        // list as well.
        loadList = new List<System.Action>
        {
            LoadCharacterInfo,
            LoadRopeInfo,
            LoadStageRewardInfo,
            LoadActInfo,
            LoadStuffInvenList,
            LoadStageItemInfo,
            LoadSkinInfo,
        };

        // The counter is cleared before the requests go out, so callbacks from this call start
        // counting from zero.
        loadCount = 0;

        for (int i = 0; i < loadList.Count; ++i)
            loadList[i]();
    }

    private void LoadCharacterInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Character", null, OnLoadCharacterInfo);
    }

    /// <summary>
    /// Returns the character row with this no, or null if there is none. characterList must already
    /// be loaded, because it is read without a null check.
    /// </summary>
    public Table_CharacterInfo GetCharacterInfo(int no)
    {
        if (characterList.ContainsKey(no) == true)
            return characterList[no];

        return null;
    }


    private void LoadRopeInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Rope", null, OnLoadRopeInfo);
    }

    public Table_RopeInfo GetRopeInfo(int no)
    {
        if (ropeList.ContainsKey(no) == true)
            return ropeList[no];

        return null;
    }

    private void LoadStageRewardInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Stage_reward", null, OnLoadStageRewardInfo);
    }

    /// <summary>
    /// Looks the reward up by its position in sheet order, not by a key. It returns null while the
    /// list is unloaded or when index is at or past the end.
    /// </summary>
    public Table_StageRewardInfo GetStageRewardInfo(int index)
    {
        if (stageRewardList == null || stageRewardList.Count <= index)
            return null;

        return stageRewardList[index];
    }

    /// <summary>
    /// Collects the stageProgressCount values that fall in the half-open range [startStageNo,
    /// startStageNo + count). It keeps sheet order and stops once count values are found. For
    /// example, start 10 and count 3 give an end of 13, so rows with 10, 11 and 12 are returned and
    /// a row with 13 is skipped.
    /// </summary>
    public List<int> GetStageRewardList(int startStageNo, int count)
    {
        List<int> list = new List<int>();

        int endStageNo = startStageNo + count;

        for (int i = 0; i < stageRewardList.Count; ++i)
        {
            int stageNo = stageRewardList[i].stageProgressCount;

            if (startStageNo <= stageNo && stageNo < endStageNo)
            {
                list.Add(stageNo);

                if (list.Count == count)
                    break;
            }
        }

        return list;
    }

    private void LoadActInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Act", null, OnLoadActInfo);
    }

    private void LoadStuffInvenList()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_StuffInven", null, OnLoadStuffInvenList);
    }

    public int GetStuffInvenCount()
    {
        return stuffInvenList.Count;
    }

    /// <summary>
    /// Returns null both while the table is unloaded and when no has no row.
    /// </summary>
    public Table_StuffInvenInfo GetStuffInvenInfo(int no)
    {
        if (stuffInvenList == null || stuffInvenList.ContainsKey(no) == false)
            return null;

        return stuffInvenList[no];
    }

    /// <summary>
    /// Returns 1100 when actList is unloaded or has a row for 1100. Otherwise it returns the no of
    /// the first row the dictionary enumerates, so actInfo is set only on that fallback path.
    /// </summary>
    public int GetStuffStartActNo()
    {
        int actNo = 1100;

        if (actList == null)
            return actNo;

        Table_ActInfo actInfo = null;

        if (actList.ContainsKey(actNo) == false)
        {
            foreach (Table_ActInfo value in actList.Values)
            {
                actInfo = value;
                break;
            }
        }

        if (actInfo != null)
            actNo = actInfo.no;

        return actNo;
    }

    private void LoadStageItemInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Stage_item", null, OnLoadStageItemInfo);
    }


    private void LoadSkinInfo()
    {
        LobbyDataManager.Instance.GetMValue("_SheetName_Skin", null, OnLoadSkinInfo);
    }

    /// <summary>
    /// Each table is filled only while it is null or empty, so a repeat LoadGameTable keeps the
    /// rows already loaded. The callback still counts toward completion either way.
    /// </summary>
    private void OnLoadSkinInfo(List<Dictionary<string, object>> data)
    {
        if (skinList == null || skinList.Count <= 0)
        {
            int count = data.Count;
            // With zero rows the dictionary is not created and the loop below does not run, so
            // skinList stays null.
            if (count > 0)
                skinList = new Dictionary<int, Table_SkinInfo>();

            for (int i = 0; i < count; i++)
            {
                // Each row dictionary is passed through pParsing.Make_JsonFormat, and the result
                // is read by JsonUtility.FromJson into one table object. Dictionary.Add throws if
                // two rows share a no.
                Table_SkinInfo info = JsonUtility.FromJson<Table_SkinInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                skinList.Add(info.no, info);
            }
        }

        ++loadCount;

        // Only the callback that completes the set calls the finish action. It then clears the
        // counter for the next load.
        if (loadCount == loadList.Count)
        {
            if (LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }

    private void OnLoadCharacterInfo(List<Dictionary<string, object>> data)
    {
        if (characterList == null || characterList.Count <= 0)
        {
            int count = data.Count;
            if (count > 0)
                characterList = new Dictionary<int, Table_CharacterInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_CharacterInfo info = JsonUtility.FromJson<Table_CharacterInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                characterList.Add(info.no, info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if(LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }

    private void OnLoadRopeInfo(List<Dictionary<string, object>> data)
    {
        if (ropeList == null || ropeList.Count <= 0)
        {
            int count = data.Count;
            if (count > 0)
                ropeList = new Dictionary<int, Table_RopeInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_RopeInfo info = JsonUtility.FromJson<Table_RopeInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                ropeList.Add(info.no, info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if (LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }

    /// <summary>
    /// Unlike the other tables, this one is filled only when it is null. An empty sheet still
    /// creates an empty list, so GetStageRewardList and the bounds checks see Count 0.
    /// </summary>
    private void OnLoadStageRewardInfo(List<Dictionary<string, object>> data)
    {
        if (stageRewardList == null)
        {
            int count = data.Count;
            stageRewardList = new List<Table_StageRewardInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_StageRewardInfo info = JsonUtility.FromJson<Table_StageRewardInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                stageRewardList.Add(info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if(LoadFinish != null)
                LoadFinish();
        }
    }

    private void OnLoadActInfo(List<Dictionary<string, object>> data)
    {
        if (actList == null || actList.Count <= 0)
        {
            int count = data.Count;
            if (count > 0)
                actList = new Dictionary<int, Table_ActInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_ActInfo info = JsonUtility.FromJson<Table_ActInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                actList.Add(info.no, info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if (LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }

    private void OnLoadStuffInvenList(List<Dictionary<string, object>> data)
    {
        if (stuffInvenList == null || stuffInvenList.Count <= 0)
        {
            int count = data.Count;
            if (count > 0)
                stuffInvenList = new Dictionary<int, Table_StuffInvenInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_StuffInvenInfo info = JsonUtility.FromJson<Table_StuffInvenInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                stuffInvenList.Add(info.no, info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if (LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }

    private void OnLoadStageItemInfo(List<Dictionary<string, object>> data)
    {
        if (stageItemList == null || stageItemList.Count <= 0)
        {
            int count = data.Count;
            if (count > 0)
                stageItemList = new Dictionary<int, Table_StageItemInfo>();

            for (int i = 0; i < count; i++)
            {
                Table_StageItemInfo info = JsonUtility.FromJson<Table_StageItemInfo>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(data[i]));
                // Stage items are keyed by stage_no, so at most one row can exist per stage.
                stageItemList.Add(info.stage_no, info);
            }
        }

        ++loadCount;

        if (loadCount == loadList.Count)
        {
            if (LoadFinish != null)
                LoadFinish();

            loadCount = 0;
        }
    }
}
