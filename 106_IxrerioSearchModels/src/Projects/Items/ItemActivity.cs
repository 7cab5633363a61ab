/*
 * Converts between one-character activity codes and the Type enum, in both directions. Known codes
 * round-trip, e.g. "&" gives RemoveReplace and converts back to "&". Both directions fall back to
 * Replace for anything unrecognized, so an unknown code comes back as "+".
 */
namespace Ixrerio.Search.Models.Projects.Items
{
    public static class ItemActivity
    {
        public static class Code
        {
            public const string Remove = "-";
            public const string Replace = "+";
            public const string RemoveReplace = "&";
            public const string MaterialOnly = "M";
            public const string InstallOnly = "I";
            public const string DetachReset = "R";
        }

        public enum Type
        {
            Remove,
            Replace,
            RemoveReplace,
            MaterialOnly,
            InstallOnly,
            DetachReset,
        }

        /// <summary>
        /// Null, empty or unknown input, such as "X" or lowercase "m", returns Type.Replace rather
        /// than throwing.
        /// </summary>
        public static Type CodeToType(string activity)
        {
            switch (activity)
            {
                case Code.Remove: return Type.Remove;
                case Code.Replace: return Type.Replace;
                case Code.RemoveReplace: return Type.RemoveReplace;
                case Code.MaterialOnly: return Type.MaterialOnly;
                case Code.InstallOnly: return Type.InstallOnly;
                case Code.DetachReset: return Type.DetachReset;
                default: return Type.Replace;
            }
        }

        /// <summary>
        /// The default branch is reached only by a value outside the declared members, e.g.
        /// (Type)99, which maps to "+".
        /// </summary>
        public static string TypeToCode(Type activity)
        {
            switch (activity)
            {
                case Type.Remove: return Code.Remove;
                case Type.Replace: return Code.Replace;
                case Type.RemoveReplace: return Code.RemoveReplace;
                case Type.MaterialOnly: return Code.MaterialOnly;
                case Type.InstallOnly: return Code.InstallOnly;
                case Type.DetachReset: return Code.DetachReset;
                default: return Code.Replace;
            }
        }
    }
}
