/*
 * Builds a name that the supplied test accepts by appending a separator and a counter to a base,
 * keeping the result within maxLength.
 */
using Core.Sys.NoRes;

namespace Core.Sys {
    public class Uniquify {
        public static string MakeUnique([NotNull] string baseName, int maxLength, [NotNull] IsUniqueDelegate del) {
            return MakeUnique(baseName, maxLength, "_", del);
        }

        public static string MakeUnique([NotNull] string baseName, int maxLength, [NotNull] string separator, [NotNull] IsUniqueDelegate del) {
            // An overlong base is truncated first, so the bare base is tried at no more than
            // maxLength characters.
            if (baseName.Length > maxLength) {
                baseName = baseName.Substring(0, maxLength);
            }
            int attempt = 1;
            string testName = baseName;
            while (!del(testName)) {
                //while loop is only triggered if no nulls come back
                int len = attempt.ToString().Length;
                if (baseName.Length + len + separator.Length > maxLength) {
                    // Makes room for the separator and the digits. With base "abcdef", maxLength 6
                    // and attempt 1, cut is 4 and the name tried is "abcd_1"; at attempt 10 the
                    // base shrinks to "abc".
                    int cut = maxLength - len - separator.Length;
                    if (cut < 0) {
                        // Returns null when the separator plus the digits alone exceed maxLength.
                        return null;
                    } else if (cut == 0) { //signals to jump to next level so "abc_1 -> abc_2" instead of "abc -> abc_2"
                        return MakeUnique("", maxLength, del);
                    }
                    baseName = baseName.Substring(0, cut);
                }
                testName = baseName + separator + attempt;
                attempt++;
            }
            return testName;
        }
    }
}
