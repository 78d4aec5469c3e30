using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's tables as the stage screens read them: the steps of each act (from the act table
/// that TableManager holds), the heroes' pocket slots and the chain gold bonuses (from sheets of
/// their own).
/// </summary>
public static class Table
{
    public class StageInfoData
    {
        public int stageNo;
    }

    private static Dictionary<int, Table_HeroInfo> heroInfo;
    private static List<Table_ChainInfo> chainInfo;

    /// <summary>
    /// By act number: the act's one group of steps, each step by its index in the act.
    /// </summary>
    public static Dictionary<int, Dictionary<int, Dictionary<int, StageInfoData>>> StageInfo
    {
        get
        {
            return TableManager.Instance.actList.Values.ToDictionary(act => act.no, act => new Dictionary<int, Dictionary<int, StageInfoData>>
            {
                { act.no, act.stageNo.Select((no, i) => new { no, i }).ToDictionary(step => step.i, step => new StageInfoData { stageNo = step.no }) }
            });
        }
    }

    /// <summary>
    /// By character number.
    /// </summary>
    public static Dictionary<int, Table_HeroInfo> HeroInfo
    {
        get { return heroInfo ?? (heroInfo = Sheet<Table_HeroInfo>("_SheetName_Hero").ToDictionary(hero => hero.no)); }
    }

    public static List<Table_ChainInfo> ChainInfo
    {
        get { return chainInfo ?? (chainInfo = Sheet<Table_ChainInfo>("_SheetName_ChainGold")); }
    }

    /// <summary>
    /// The act that holds the stage; a stage past the last act is shown with the last act.
    /// </summary>
    public static int GetActNo(int stageNo)
    {
        return TableManager.Instance.actList.Values.Last(act => act.stageNo[0] <= stageNo).no;
    }

    /// <summary>
    /// The first row of the production rate; null when the rate has none.
    /// </summary>
    public static Table_ChainInfo GetChainGoldInfo(int productionRate)
    {
        return ChainInfo.Find(row => row.productionRate == productionRate);
    }

    private static List<T> Sheet<T>(string sheetName)
    {
        var rows = new List<T>();
        LobbyDataManager.Instance.GetMValue(sheetName, null, data => rows.AddRange(data.Select(row => JsonUtility.FromJson<T>(LobbyDataManager.Instance.pParsing.Make_JsonFormat(row)))));
        return rows;
    }
}

/// <summary>
/// A hero's pocket slots; the character number joins it to the character table.
/// </summary>
public class Table_HeroInfo
{
    public int no;
    public int maxPocketSlots;
}

/// <summary>
/// A row of the chain gold table: the gold multiple paid at a win count, for a production rate.
/// </summary>
public class Table_ChainInfo
{
    public int productionRate;
    public int userWin;
    public float multiple;

    /// <summary>
    /// The rows of this row's production rate, in table order.
    /// </summary>
    public List<Table_ChainInfo> GetChainMultipleList()
    {
        return Table.ChainInfo.FindAll(row => row.productionRate == productionRate);
    }
}
