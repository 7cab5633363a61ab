/*
 * Replaces every backslash in a path with a forward slash, for example "a\b\c" becomes "a/b/c".
 */
namespace Dradatia.Busi
{
    public static class StringUtils
    {
        public static string ConvertBackslashToSlash(string path)
        {
            return path.Replace('\\', '/');
        }
    }
}
