/*
 * Converts between comma-joined integer strings and int arrays. Parsing splits on commas and
 * spaces by default and returns null instead of a partial array for null or empty input, or for
 * any token that is not an integer.
 */
using System;

namespace Jalterel.Core.Calculations
{ 

    /// <summary>
    /// Convert between arrays and strings
    /// ex. 1,2,3 to new[] { 1, 2, 3 }
    ///  and new[] { 1, 2, 3 } to 1,2,3
    /// </summary>
    public static class ArrayConversions
    {

        public static string IntArrayToString(int[] array)
        {

            string newString = String.Empty;
            int length = array.Length;

            // The early return keeps the empty case away from Remove(-1) on an empty string.
            if (length == 0) return newString;
            
            for (int j = 0; j < length; j++)
            { 
                newString += array[j].ToString() + ",";
            }
            
            // Drops the trailing comma, so {1,2,3} builds "1,2,3," and returns "1,2,3".
            return newString.Remove(newString.Length - 1);
        }


        public static int[] StringToIntArray(string str)
        {
            return StringToIntArray(str, new char[] { ',',' '});
        }


        public static int[] StringToIntArray(string str, char[] separators)
        {
            if (String.IsNullOrEmpty(str))
            {
                return null;
            }

            // RemoveEmptyEntries lets "1, 2" produce two tokens, with no empty token between the
            // comma and the space.
            string[] strArray = str.Split(separators, StringSplitOptions.RemoveEmptyEntries);
            int length = strArray.Length;

            int[] intArray = new int[length];
            for (int i = 0 ; i < length; i++)
            {
                // Overflowing values such as "99999999999" also fail TryParse.
                if(false == int.TryParse(strArray[i], out intArray[i] ))
                {
                    return null;
                }
            }

            return intArray;
        }


    }


}
