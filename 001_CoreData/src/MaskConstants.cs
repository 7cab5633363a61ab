/*
 * Holds mask data as two arrays. BuildMaskSetRegEx returns 22 entries: 21 single-character regex
 * classes followed by a null. MaskDefs lists 23 mask definition strings.
 */
using Core.Sys.NoRes;

namespace Core.Data
{
    public static class MaskConstants
    {
        /// <summary>
        /// Returns a new array on each call, so a caller can change its copy without affecting
        /// others.
        /// </summary>
        [NotNull]
        public static string[] BuildMaskSetRegEx()
        {
            // \p{Ll}\p{Lu}\p{Lt}\p{Lo} cover lowercase, uppercase, titlecase and other letters,
            // and \p{Nd} adds decimal digits. \P{C} means any character outside the Unicode Other
            // category, and [^\p{Z}\p{C}] also excludes separators such as space. In the
            // string.Format entries the verbatim doubled quote is one double quote, and \\ reaches
            // the regex as an escaped backslash.
            return new[] {
                                @"\d",
                                @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}]",
                                @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}]",
                                @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}]",
                                @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}]",
                                @"\w",
                                @"\w",
                                string.Format("[^{0}]", @" .\\/:*?""<>|;,"),
                                string.Format("[^{0}]", @" .\\/:*?""<>|;,"),
                                @"[\P{C}]",
                                @"[\P{C}]",
                                @"[^\p{Z}\p{C}]",           // expects NO control characters (CR, LF, TAB)
                                @"[^\p{Z}\p{C}]",           // expects NO control characters
                                @"[0-9A-Za-z-]",
                                @"[0-9A-Za-z-]",
                                @"[0-9-]",
                                @"[0-9A-Za-z ]",
                                @"[0-9.,m""' /]",
                                @"[0-9-() +]",
                                @"[\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}<>_ ]",
                                @"[0-9A-Za-z_\.]",
                                null
                        };
        }


        /// <summary>
        /// Several entries repeat (nnnnn four times, nnnn three times), so only their position in
        /// the array tells them apart.
        /// </summary>
        public static string[] MaskDefs = {
            "256c",                         //^[^ ]{1,256}$
            ":nnnnnn",                      //^[0-9]{1,6}$
            ":nnnnnnnnnnnnnnnnnnnn",        //^[0-9]{1,20}$
            "(:nnn:) :nnn:-:nnnn",
            "(:nnn:) :nnn:-:nnnn:\\x:nnnn",
            "nnnnn",
            "nnnnn:-:nnnn",
            "AnA:-:nAn",
            "256C",
            "20s",                          //^[^ ]{1,20}$
            "nn:-:TT:-:Tnnn:-:n",
            "TTTT-TTTT-TTTT-TTTT-TTTT",
            "20f",
            "30f",
            "8W",
            "nnnn:-:AA",
            "nnnnn",
            "nnnn",
            "nnnnn",
            "nnnnn",
            "nnnnn:-:nnn",
            "nnnn",
            "nnnn"
        };
    }
}
