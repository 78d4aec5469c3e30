// Stand-in for the Lion SDK's analytics suite: the namespace that BribeNor names; nothing of it
// is called.
namespace LionStudios.Suite.Analytics
{
    public static class LionAnalytics
    {
    }
}
