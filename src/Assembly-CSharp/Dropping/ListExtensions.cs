public static class ListExtensions
{
}
