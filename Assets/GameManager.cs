using System.Linq;
using Dratatia;
using LionStudios.GDPR;
using UnityEngine;
using UnityInApp;

/// <summary>
/// Sets the game going, and answers the checks that the screens and the user data make about
/// what the player has and can get.
/// </summary>
public class GameManager : MonoBehaviourSingleton<GameManager>
{
    /// <summary>
    /// A rope's top level.
    /// </summary>
    public const int RopeLevelMax = 17;

    /// <summary>
    /// The game's start: the tables, then the player's data, then analytics, purchases and the
    /// screens.
    /// </summary>
    private void Start()
    {
        TableManager.Instance.LoadGameTable(OnLoadGameTable);
    }

    private void OnLoadGameTable()
    {
        UserDataManager.Instance.Load();
        Analytics.Instance.Initialize(BribeNor.AnalyticsConsentGranted, null);
        InAppManager.Instance.Init();
        UIManager.Instance.LoadInit();
    }

    /// <summary>
    /// Time stands still until GameRestart.
    /// </summary>
    public void GameStop()
    {
        Time.timeScale = 0f;
    }

    public void GameRestart()
    {
        Time.timeScale = 1f;
    }

    public int GetGold()
    {
        return UserDataManager.Instance.Gold;
    }

    /// <summary>
    /// Owned, or unlocked for the player to take.
    /// </summary>
    public bool IsUnlockCharacter(int no)
    {
        return UserDataManager.Instance.IsCharacter(no) || UserDataManager.Instance.IsUnlockCharacter(no);
    }

    /// <summary>
    /// Not unlocked yet, its unlock stage reached and, when it is sold for gold, the gold there.
    /// </summary>
    public bool IsUnlockableCharacter(int no)
    {
        Table_CharacterInfo info = TableManager.Instance.GetCharacterInfo(no);
        return info != null && !IsUnlockCharacter(no) && IsGettable(info.unlockStageNo, info.priceType, info.price);
    }

    /// <summary>
    /// The tables give characters no levels, so none levels up.
    /// </summary>
    public bool IsCharacterLevelUp(int no)
    {
        return false;
    }

    public bool IsNewableRope(int no)
    {
        Table_RopeInfo info = TableManager.Instance.GetRopeInfo(no);
        return info != null && !UserDataManager.Instance.IsWeb(no) && !UserDataManager.Instance.IsUnlockWeb(no)
            && IsGettable(info.unlockStageNo, info.priceType, info.price);
    }

    /// <summary>
    /// Owned, below the top level, and the gold for its price is there.
    /// </summary>
    public bool IsRopeLevelUp(int no)
    {
        Table_RopeInfo info = TableManager.Instance.GetRopeInfo(no);
        return info != null && UserDataManager.Instance.IsWeb(no)
            && UserDataManager.Instance.GetRopeLevel(no) < RopeLevelMax && GetGold() >= info.price;
    }

    /// <summary>
    /// The rope in use can level up.
    /// </summary>
    public bool IsUseableRopeLevelUp(int no)
    {
        return UserDataManager.Instance.GetSelectWebNo == no && IsRopeLevelUp(no);
    }

    /// <summary>
    /// The counts of the owned stuff of a group, added up.
    /// </summary>
    public int GetTotalStuffCount(int groupNo)
    {
        return UserDataManager.Instance.GetStageStuffList()
            .Where(stuff => TableManager.Instance.GetStuffInvenInfo(stuff.stuffNo)?.group_no == groupNo)
            .Sum(stuff => stuff.state);
    }

    private bool IsGettable(int unlockStageNo, PriceType priceType, int price)
    {
        return UserDataManager.Instance.PlayStage >= unlockStageNo && (priceType != PriceType.Gold || GetGold() >= price);
    }
}
