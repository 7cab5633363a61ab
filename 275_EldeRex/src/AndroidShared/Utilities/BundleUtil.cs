using System.Collections.Generic;
using Android.OS;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Helps convert between Bundle and Java/C# and common data types.
    /// </summary>
    public static class BundleUtil
    {
        /// <summary>
        /// Reads a string list stored under indexed keys from the bundle.
        /// </summary>
        /// <param name="bundle">The bundle.</param>
        /// <param name="key">The key.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns></returns>
        public static List<string> ToStringList(Bundle bundle, string key, string defaultValue = "-1")
        {
            // Reads key0, key1, ... and stops at the first missing index, so a gap ends the list
            // early. Example: keys "a0","a1","a3" return two items.
            var ret = new List<string>();
            var val = "";
            var index = 0;
            do
            {
                val = bundle.GetString($"{key}{index}", defaultValue);
                // A stored value equal to defaultValue ("-1") also ends the read, so that value
                // can never appear in the list.
                if (val != defaultValue)
                {
                    ret.Add(val);
                }

                index++;
            } while (val != defaultValue);

            return ret;
        }

        /// <summary>
        /// Writes the string list into the bundle under indexed keys.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="bundle">The bundle.</param>
        /// <param name="key">The key.</param>
        public static void FromStringList(List<string> list, Bundle bundle, string key)
        {
            if (list == null)
                list = new List<string>();
            // A bundle created here is local only and the written values are lost. The caller must
            // pass a real bundle.
            if (bundle == null)
                bundle = new Bundle();

            // Keys left over from an earlier, longer list are not removed, so a later read may
            // return the old tail.
            for (int a = 0; a < list.Count; a++)
            {
                bundle.PutString($"{key}{a}", list[a]);
            }
        }
    }
}
