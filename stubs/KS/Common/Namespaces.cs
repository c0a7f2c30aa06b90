// Stand-in for the KS.Common sub-namespaces the program imports but uses nothing from (outside KS library).
namespace KS.Common.Extensions
{
    internal static class ExtensionsNamespace
    {
    }
}

namespace KS.Common.MusicPlayers
{
    internal static class MusicPlayersNamespace
    {
    }
}
