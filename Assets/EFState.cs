/// <summary>
/// The states of a stuff the player holds, as UserStuffInfo.state keeps them.
/// </summary>
public static class EFState
{
    public const int Locked = 0;
    public const int UnLocked = 1;
}
