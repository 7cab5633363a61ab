using System;

namespace Jalterel.Core.Calculations
{
  /// <summary>
  /// Converts between int arrays and delimited strings.
  /// </summary>
  public static class ArrayConversions
  {
    /// <summary>
    /// Create Int Array from String of Ints
    /// </summary>
    /// <param name="str">String of Ints</param>
    public static int[] StringToIntArray(string str)
    {
      // Splits on commas and spaces, so "1, 2,3" gives {1, 2, 3}.
      return StringToIntArray( str, new char[] { ',', ' ' } );
    }

    /// <summary>
    /// Create Int Array from String of Ints
    /// </summary>
    /// <param name="str">String of Ints</param>
    /// <param name="separators">string seperator</param>
    public static int[] StringToIntArray(string str, char[] separators)
    {
      // Null or empty input gives null, not an empty array.
      if( String.IsNullOrEmpty( str ) == true )
      {
        return null;
      }

      // Empty entries are dropped, so repeated separators are fine. A separators-only string gives
      // an empty array.
      string[] strArr = str.Split( separators, StringSplitOptions.RemoveEmptyEntries );
      int iSize = strArr.Length;
      int[] array = new int[iSize];

      for( int i = 0; i < iSize; i++ )
      {
        // A single unparsable entry rejects the whole string with null, never a partial array.
        if( !Int32.TryParse( strArr[i], out array[i] ) )
        {
          //the string contains characters that are not ints
          return null;
        }
      }

      return array;
    }

    /// <summary>
    /// Create String from Int Array
    /// </summary>
    public static string IntArrayToString( int[] array )
    {
      string str = string.Empty;
      // A null array throws here.
      int nLength = array.Length;

      if( nLength == 0 )
        return str;

      for(int i=0; i<nLength ; i++)
      {
        // {1, 2, 3} builds "1,2,3," and the trailing comma is trimmed to give "1,2,3".
        str += array[i] + ",";
      }

      // remove the comma at the end
      return str.Remove( str.Length - 1 );
    }
  }
}
