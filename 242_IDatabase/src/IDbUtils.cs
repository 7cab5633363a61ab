using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.XactDocs;
using XactDoc = Core.Sys.XactDocs.XactDoc;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An assortment of fundamental database support utilities, static only.
/// </summary>
public class
   IDbUtils
{
/// <summary>
/// These parameterless notification delegates carry no details of the change.
/// </summary>
public delegate void
   AfterChange
      (
      );

public delegate void
   AfterDelete
      (
      );

public delegate void
   AfterInsert
      (
      );

public delegate void
   AfterUpdate
         (
      );

/// <summary>
/// A handler for string to type conversion. This may return nothing (use the unknownFlag on
/// input to signal that) if the string is not recognized.
/// </summary>
/// <typeparam name="T">The type of type to convert to</typeparam>
/// <param name="text">The text to convert to type</param>
/// <returns>The type produced or the default unknown flag value (like Unknown) if unknown</returns>
public delegate
   T StringToTypeHandler <T>
      (
      [CanBeNull] string text
      );

/// <summary>
/// A handler for type to string conversion
/// </summary>
/// <typeparam name="T">The type of type to convert from</typeparam>
/// <param name="type">The type to convert to text</param>
/// <returns>The string version of the type, or null if unknown</returns>
[CanBeNull]
public delegate string

   TypeToStringHandler <T>
      (
      T type
      );

/// <summary>
/// These characters are stripped only from the end of a model token (see _removeTrailing). This
/// array is not used in the code shown.
/// </summary>
private static readonly char[]
   _removeStarting = new char[] {',', ':', ';', '(', ')'}
;
/// <summary>
/// The period appears here but not in the starting set, so a model token that ends a sentence
/// ("#:ABC.") loses its final period.
/// </summary>
private static readonly char[]
   _removeTrailing = new char[] {',', ':', ';', '(', ')', '.'}
;
/// <summary>
/// These characters end an unquoted "#:" model token. A comma or period does not end it; such
/// characters are removed later only if they are trailing.
/// </summary>
[NotNull]
private static readonly char[]
   _wordDelimiters = new char[] {' ', ';', '(', ')'}
;

/// <summary>
/// A recycle bin error handler
/// </summary>
public static RecycleBinErrorHandler
   RecycleBinError
;


/// <summary>
/// Split out the model string from a string if it contains one, otherwise return the string
/// as is.
/// </summary>
/// <param name="s">The string to split</param>
/// <param name="modelString">The model string, or empty if none</param>
/// <returns>The remainder of the string after the model indication is removed or the original
/// string if none were found</returns>
[NotNull]
public static string
   SplitOutModel
      (
      [NotNull] string s,
      out string modelString
      )
   {
   // There are two forms. The quoted "#:'name'" form takes everything up to the next quote. The
   // bare "#:name" form ends at a space, semicolon or parenthesis. The quoted form is tried first
   // because "#:" also matches inside "#:'".
   modelString = string.Empty;
   int p;
   if ((p = s.IndexOf("#:'")) >= 0)
      {
      int rs = p + "#:'".Length;
      // If "#:'" is at the very end, or no closing quote follows, the quoted branch does not fall
      // back to the bare form, and the string is returned unchanged.
      if (rs < s.Length)
         {
         int re = s.IndexOf('\'', rs);
         if (re >= 0)
            {
            modelString = s.Substring(rs, re - rs);
            // Spaces before the marker are trimmed, but the text after the closing quote is kept
            // as it is. For example, "Door #:'X 1' wide" gives "Door wide" with model "X 1".
            return s.Substring(0, p).TrimEnd(' ') + s.Substring(re + 1);
            }
         }
      }
   else if ((p = s.IndexOf("#:")) >= 0)
      {
      int rs = p + "#:".Length;
      if (rs < s.Length)
         {
         int re = s.IndexOfAny(_wordDelimiters, rs);
         // If no delimiter follows, the token runs to the end of the string.
         if (re < 0) re = s.Length;
         string s1 = s.Substring(rs, re - rs);
         modelString = s1.TrimEnd(_removeTrailing);
         // The end index is moved back by the number of trailing punctuation characters that were
         // removed, so they stay in the remainder. For example, "Wall #:W2, tall" gives model "W2"
         // and remainder "Wall, tall".
         re -= s1.Length - modelString.Length;
         return s.Substring(0, p).TrimEnd(' ') + (re < s.Length ? s.Substring(re) : string.Empty);
         }
      }      

   return s;
   }

/// <summary>
/// Given a named column, extract it as a string from a data row. It may not be null.
/// </summary>
/// <param name="row">The DataRow to extract the column from</param>
/// <param name="columnName">The column to extract </param>
/// <returns>The string value, which may be an empty string</returns>
public static string
   ColumnAsString
      (
      [NotNull] DataRow row,
      [NotNull] string columnName
      )
   {
   // An SQL NULL comes back as an empty string, never as null.
   return
      ColumnAsString
         (
         row,
         columnName,
         false
         );
   }

/// <summary>
/// Given a named column, extract it as a string from a data row
/// </summary>
/// <param name="row">The DataRow to extract the column from</param>
/// <param name="columnName">The column to extract </param>
/// <param name="allowNull">Null is an accepted result</param>
/// <returns>The string value, which may be an empty string or null if null allowed</returns>
 public static string
    ColumnAsString
       (
       [NotNull] DataRow row,
       [NotNull] string columnName,
       bool allowNull
       )
    {
   return
      ObjectToString
         (
         row[columnName],
         allowNull
         );
    }

/// <summary>
/// Given a named column, extract it as a integer from a data row
/// </summary>
/// <param name="row">The DataRow to extract the column from</param>
/// <param name="columnName">The column to extract </param>
/// <returns>The int value</returns>
 public static int
    ColumnAsInteger
       (
       [NotNull] DataRow row,
       [NotNull] string columnName
      )
    {
   return
      ObjectToInteger
         (
         row[columnName]
         );
    }

/// <summary>
/// Given a named column, extract it as a blob from a data row
/// </summary>
/// <param name="row">The DataRow to extract the column from</param>
/// <param name="columnName">The column to extract </param>
/// <returns>The byte array value, may be zero length</returns>
 public static byte[]
    ColumnAsBlob
       (
       [NotNull] DataRow row,
       [NotNull] string columnName
      )
    {
   return
      ObjectToBlob
         (
         row[columnName]
         );
    }

// ColumnAsXDateTime and ColumnAsBoolean: joined from 222's copy of this class (Ixrerio.App.FieldApp's migration
// engine reads the previous version's rows with them).
 public static XWDateTime ColumnAsXDateTime([NotNull] DataRow row, [NotNull] string columnName)
    {
   return ObjectToXDateTime(row[columnName]);
    }

 public static bool ColumnAsBoolean([NotNull] DataRow row, [NotNull] string columnName)
    {
   return ObjectToBoolean(row[columnName]);
    }

/// <summary>
/// Convert an object into a string. Null objects (DBNull.Value) return an empty string,
/// or null if null is allowed.
/// </summary>
/// <param name="obj">The data value from some column, or null (DBNull.Value)</param>
/// <param name="allowNull">Null is an acceptable value to return</param>
/// <returns>A string, which may be an Empty string or null if null allowed</returns>
 public static string
    ObjectToString
       (
       object obj,
       bool allowNull
      )
    {
   // Only DBNull.Value is treated as null here. A real null reference falls through to
   // Convert.ToString, which returns an empty string.
   if (obj == DBNull.Value)
      return allowNull ? null : string.Empty;
   string s = obj as string;
   if (s != null)
      return s;
   // Booleans are written as "Y" or "N", matching what ObjectToBoolean reads back.
   if (obj is bool)
      return (bool) obj ? "Y" : "N";
   return Convert.ToString(obj);
    }

/// <summary>
/// Convert an object into an integer. Null is converted into 0.
/// </summary>
/// <param name="obj">The data value from some column, or null</param>
/// <returns>An integer</returns>
 public static int
    ObjectToInteger
       (
       object obj
      )
    {
   if (obj == DBNull.Value)
      return 0;
   if (obj is int)
      return (int) obj;
   // Non-numeric text or out-of-range values throw from Convert here and are not mapped to zero.
   return Convert.ToInt32(obj);
    }

/// <summary>
    /// Convert an object into a long. Null is converted into 0.
    /// </summary>
    /// <param name="obj">The data value from some column, or null</param>
    /// <returns>An long</returns>
     public static long
        ObjectToLong
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return 0L;
       if (obj is long)
          return (long) obj;
       // Convert.ToInt64 throws on text that cannot be parsed. A null reference gives 0.
       return Convert.ToInt64(obj);
        }

/// <summary>
/// Convert an object into a date time.
/// </summary>
/// <param name="obj">The data value from some column, or null (DBNull.value)</param>
/// <returns>A DateTime</returns>
     public static DateTime
        ObjectToDateTime
           (
           object obj
          )
        {
       // Both DBNull and blank text are mapped to DateTime.MinValue, which stands for "no date".
       // Callers must test for that value and not for null.
       if (obj == DBNull.Value)
          return DateTime.MinValue;
       string s = obj as string;
       if (s != null && s.Trim().Length == 0)
          return DateTime.MinValue;
       // The tables hand their records' XWDateTime values to date-time columns (the smart-object table's datetime).
       XWDateTime x = obj as XWDateTime;
       if (x != null)
          return x.DateTime;
       return Convert.ToDateTime(obj);
        }

/// <summary>
/// Convert an object into an Xact date time. Null object are converted into a null
/// XDateTime
/// </summary>
/// <param name="obj">The data value from some column, or null (DBNull.Value)</param>
/// <returns>An XWDateTime</returns>
     public static XWDateTime
        ObjectToXDateTime
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return null;
       string s = obj as string;
       if (s != null)
          {
          // The text is trimmed before it is parsed, so database values padded with spaces still
          // parse.
          return XWDateTime.FromDb(s.Trim());
          }
       XWDateTime xdt = obj as XWDateTime;
       if (xdt != null)
          return xdt;
       // Any other value goes through Convert.ToDateTime and is then wrapped in the reading
       // format.
       return new XWDateTime(Convert.ToDateTime(obj), SaveFormat.DateTime);
        }

/// <summary>
/// CConvert an object into a boolean. Null object are converted into false.
/// </summary>
/// <param name="obj">The data value from some column, or null</param>
/// <returns>A boolean</returns>
     public static bool
        ObjectToBoolean
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return false;
       string s = obj as string;
       if (s != null)
          {
          // "Y" and "N" must match exactly, and are case-sensitive. Other text, such as "True",
          // falls through to Convert.ToBoolean, which throws on text it cannot parse.
          if (s == "Y") return true;
          if (s == "N" || s.Trim().Length == 0) return false;
          }
       return Convert.ToBoolean(obj);
        }

/// <summary>
/// Convert an object into a decimal. Null is converted into 0 (as in the other version's copy,
/// 222_CoreInterfaceIDatabase).
/// </summary>
/// <param name="obj">The data value from some column, or null</param>
/// <returns>A decimal</returns>
     public static decimal
        ObjectToDecimal
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return 0;
       if (obj is decimal)
          return (decimal) obj;
       return Convert.ToDecimal(obj);
        }

/// <summary>
/// Convert an object into a double. Null is converted into 0.
/// </summary>
/// <param name="obj">The data value from some column, or null</param>
/// <returns>A double</returns>
     public static double
        ObjectToDouble
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return 0.0;
       if (obj is double)
          return (double) obj;
       return Convert.ToDouble(obj);
        }

/// <summary>
/// Convert an object into a byte array. Null is converted into null.
/// </summary>
/// <param name="obj">The data value from some column, or null</param>
/// <returns>The byte array from the database</returns>
     public static byte[]
        ObjectToBlob
           (
           object obj
          )
        {
       if (obj == DBNull.Value)
          return null;
       // An XactDoc value is turned into bytes here. If the save fails, an exception is thrown and
       // no null is returned.
       if (obj != null && obj is XactDoc)
          {
          byte[] buffer;
          if (((XactDoc)obj).Save(out buffer, true))
             return buffer;
          throw new Exception("Could not save XactDoc object to byte array.");
          }
       // Any value that is not DBNull, an XactDoc or a byte array throws an InvalidCastException.
       // A null reference is returned as null.
       return (byte[]) obj;
        }

/// <summary>
/// Convert an workbook string set into a collection of types like
/// <c>workbook.types</c> . The conversion function receives a string (perhaps
/// null) and will return an item whose Equals() with unknownFlag returns false
/// if it is not recognized.
/// </summary>
/// <typeparam name="T">The type of types to convert to</typeparam>
/// <param name="strings">The set of strings to convert, or null for none</param>
/// <param name="function">The function to convert each string, returns unknown type if not known</param>
/// <param name="unknown">The unknown value for this type (or null if the type uses null for unknown)</param>
/// <param name="types">The destination array to write the types to. May be null (or an
/// empty array) when types is null, which happens when strings is null</param>
/// <returns>True if all conversions were known, false if one or more was not recognized 
/// but known ones are still output.
[CanBeNull]
 public static bool
    StringsToTypes <T>
       (
       [CanBeNull] IEnumerable<string> strings,
       [NotNull] StringToTypeHandler <T> function,
       [CanBeNull] T unknown,
       [CanBeNull] out T[] types
      )
    {
   // A null input gives a null array and true. This differs from an empty input, which gives an
   // empty array and true.
   if (strings == null)
      {
      types = null;
      return true;
      }
   int nUnknown = 0;
   List<T> workArr = new List<T>();
   foreach (string text in strings)
      {
      T type = function(text);
      // Unrecognised values are dropped and counted, so the output can be shorter than the input
      // and positions no longer line up. A null type is compared with unknown like any other value.
      if (EqualityComparer<T>.Default.Equals(type, unknown))
         {
         ++nUnknown;
         continue;
         }
      workArr.Add(type);
      }
   types = workArr.ToArray();
   return nUnknown == 0;
    }

/// <summary>
/// Convert types into actual strings
/// </summary>
/// <typeparam name="T">The type to convert from</typeparam>
/// <param name="types">The types to convert</param>
/// <param name="function">The type to string converter for T</param>
/// <returns>A list of strings representing the types, some of which may be null
/// if unknown</returns>
[CanBeNull]
 public static List <string>
       TypesToStrings <T>
       (
       [CanBeNull] IEnumerable <T> types,
       [NotNull] TypeToStringHandler <T> function
       )
    {
   // Null in gives null out. Each element is converted in order, and a null string from the
   // handler is kept in the list.
   if (types == null)
      return null;
   List <string> strings = new List<string>();
   foreach (T type in types)
      strings.Add(function(type));

   return strings;
    }
}
}
