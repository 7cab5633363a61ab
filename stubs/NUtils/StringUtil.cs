// Stand-in for NUtils (a utility library no registry serves), for this project:
// StringUtil.Empty and StringUtil.Blank, the empty string and a single space.
namespace NUtils
{
    public static class StringUtil
    {
        public const string Empty = "";

        public const string Blank = " ";
    }
}
