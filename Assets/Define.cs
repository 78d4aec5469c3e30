/// <summary>
/// The game's constants.
/// </summary>
public static class Define
{
    /// <summary>
    /// A debug switch that unlocks everything without payment; it stays off.
    /// </summary>
    public static readonly bool Debug_isAllUnlock = false;

    public enum ItemGrade
    {
        common = 0,
        uncommon = 1,
        rare = 2,
    }

    public enum ItemTabType
    {
        Character = 0,
        Rope = 1,
    }

    public enum SOUNDCLIP_SPECIAL
    {
        IN_MENUTAP_SELECT,
        IN_GACHA_SELECT,
        IN_STAGESELECT_LOCK_SELECT,
        IN_SKILL_OPEN,
    }
}
