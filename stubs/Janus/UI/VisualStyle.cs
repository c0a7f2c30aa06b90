// Stand-in for the Janus UI common types (outside code that can't be had): appearance enum only.
namespace Janus.Windows.UI
{
    public enum VisualStyle
    {
        XP,
        Office2007,
        Office2010
    }
}

namespace Janus
{
    internal static class Suite
    {
    }
}
