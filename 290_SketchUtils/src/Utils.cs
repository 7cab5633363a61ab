/*
 * Converts between a "name:value;name:value" string and a dictionary in both directions, and
 * writes a line to the console in a chosen colour.
 */
using System.Collections.Generic;


namespace Sketch.Utils
{
    public class Utils
    {
        public static Dictionary<string, string> GetDictFromNameValStr(string str)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(str))
            {
                string[] parms = str.Split(";".ToCharArray());
                foreach (string parm in parms)
                {
                    if (!string.IsNullOrEmpty(parm))
                    {
                        // Splitting at the first colon only lets values hold colons, so "a:b:c"
                        // gives key "a" and value "b:c"; pieces without any colon are dropped, and
                        // a repeated name keeps its last value.
                        string[] nameVal = parm.Split(":".ToCharArray(), 2);
                        if (nameVal.Length > 1)
                        {
                            dict[nameVal[0]] = nameVal[1];
                        }
                    }
				}
            }
            return dict;
        }

        public static string GetNameValStrFromDict(Dictionary<string, string> dict)
        {
            string parms = string.Empty;
            foreach(KeyValuePair<string, string> pair in dict)
            {
                // Keys and values are written as they are, so a value containing ';' would be
                // split apart when read back by GetDictFromNameValStr.
                parms += pair.Key + ":" + pair.Value + ";";
            }
            if (parms.Length > 0)
            {
                // Drops the trailing separator, so {a:1, b:2} becomes "a:1;b:2", and an empty
                // dictionary gives an empty string.
                parms = parms.Remove(parms.Length - 1, 1);
            }
            return parms;
        }

        /// <summary>
        /// Writes one line to the console in the given colour, then restores the colour it had.
        /// </summary>
        public static void WriteConsoleLine(System.ConsoleColor color, string text)
        {
            System.ConsoleColor stashedColor = System.Console.ForegroundColor;
            System.Console.ForegroundColor = color;
            System.Console.WriteLine(text);
            System.Console.ForegroundColor = stashedColor;
        }
    }
}
