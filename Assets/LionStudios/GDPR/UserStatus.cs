namespace LionStudios.GDPR
{
    /// <summary>
    /// Whether the GDPR applies to the user. BribeNor starts at NotCollected.
    /// </summary>
    public enum UserStatus
    {
        NotCollected,
        Defer,
        DoesNotApply
    }
}
