// Stand-ins for the packages whose namespaces the game's UI files import but whose members they
// never call (Kaomoji, Lean Common/Localization/Pool, negs): the namespaces only.
namespace Kaomoji
{
    internal static class Placeholder
    {
    }
}

namespace Lean.Common
{
    internal static class Placeholder
    {
    }
}

namespace Lean.Localization
{
    internal static class Placeholder
    {
    }
}

namespace Lean.Pool
{
    internal static class Placeholder
    {
    }
}

namespace negs
{
    internal static class Placeholder
    {
    }
}
