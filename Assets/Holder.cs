/// <summary>
/// The scene's UI and sound managers, reached from anywhere.
/// </summary>
public static class Holder
{
    public static UIManager uiM
    {
        get { return UIManager.Instance; }
    }

    public static SoundManager soundM
    {
        get { return SoundManager.Instance; }
    }
}
