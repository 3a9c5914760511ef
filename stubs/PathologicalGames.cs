// Stand-in for the PathologicalGames (PoolManager) namespace: the game only imports it, no type is used.
namespace PathologicalGames
{
    internal static class NamespaceMarker { }
}
