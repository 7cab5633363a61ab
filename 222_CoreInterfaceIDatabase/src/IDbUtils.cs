/*
 * Static helpers for database code: trimming pasted search words, moving a model term between
 * search text and a separate string, converting DataRow cells into .NET values with fixed DBNull
 * defaults, turning underscore names into display text, and mapping strings to typed arrays. Every
 * ColumnAs method hands its cell to the matching ObjectTo converter, which holds the actual rules.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Core.Sys;

//----------------------------------------------------------------------------------------------------------------------------

namespace Core.Interface.IDatabase
{
	public class IDbUtils
	{
		/// <summary>
		/// Parameterless delegates that type ITable's insert, update, delete and change events.
		/// </summary>
		public delegate void	AfterInsert		();
		public delegate void	AfterUpdate		();
		public delegate void	AfterDelete		();
		public delegate void	AfterChange		();

		//--------------------------------------------------------------------------------

		public static RecycleBinErrorHandler RecycleBinError;

		//--------------------------------------------------------------------------------

		[NotNull] private static readonly char[] _removeStarting = { ',', ':', ';', '(', ')' };
		/// <summary>
		/// The trailing set also drops '.', so "  (abc).  " normalizes to "abc": outer spaces are
		/// trimmed, then '(' from the front, then '.' and ')' from the back.
		/// </summary>
		[NotNull] private static readonly char[] _removeTrailing = { ',', ':', ';', '(', ')', '.' };

		public delegate T StringToTypeHandler<T>([CanBeNull] string text);

		//--------------------------------------------------------------------------------
		// NormalizeSearchWord - Discards some characters that are included inadvertently when cutting and pasting
		//--------------------------------------------------------------------------------

		[NotNull]
		public static string NormalizeSearchWord([NotNull] string s) { return s.Trim().TrimStart(_removeStarting).TrimEnd(_removeTrailing); }

		//--------------------------------------------------------------------------------
		// SplitOutModel
		//--------------------------------------------------------------------------------

		public static string SplitOutModel([NotNull] string s, out string modelString)
		{
			// Quoted form: for "pump #:'AB 12' red" the tag is at 5 and the closing quote at 13,
			// so modelString is "AB 12" and the result is "pump red".
			modelString = string.Empty;

			// SIMILAR CASE TO CASE BELOW #############################################################################

			// Model enclosed in single quotes
			int startModel = s.IndexOf(MODEL_NUMBER_BEGIN);
			// The quoted tag is tried first because it starts with MODEL_NUMBER_PREFIX; if it is
			// found without a closing quote, the unquoted branch is skipped and s comes back
			// unchanged.
			if (startModel >= 0)
			{
				// Skip over the begin tag
				int modelPos = startModel + MODEL_NUMBER_BEGIN.Length;

				if (modelPos < s.Length)
				{
					// Find ending delimiter
					int endModels = s.IndexOf(MODEL_NUMBER_END, modelPos);

					if (endModels >= 0)
					{
						// Get the characters representing the model
						modelString = s.Substring(modelPos, endModels - modelPos);

						return s.Substring(0, startModel).TrimEnd(' ') + s.Substring(endModels + 1);
					}
				}
			}

			// SIMILAR CASE TO CASE ABOVE #############################################################################

			// If it's not enclosed in single quotes, we're going to assume it is a one-word search term
			else if ((startModel = s.IndexOf(MODEL_NUMBER_PREFIX)) >= 0)
			{
				// Skip over the begin tag
				int modelPos = startModel + MODEL_NUMBER_PREFIX.Length;

				// Unquoted form: for "valve #:X12, more" the scan stops at the space at 12, the
				// comma is trimmed to give "X12", endModels moves back to 11, and the result is
				// "valve, more".
				if (modelPos < s.Length)
				{
					// Find ending delimiter - SPACE or EOS
					int endModels = s.IndexOfAny(_wordDelimiters, modelPos);
					if (endModels < 0) endModels = s.Length;
					string s2 = s.Substring(modelPos, endModels - modelPos);

					// chop off trailing character
					modelString = s2.TrimEnd(_removeTrailing);

					// Put the trailing characters back
					endModels -= s2.Length - modelString.Length;

					return s.Substring(0, startModel).TrimEnd(' ') + (endModels < s.Length ? s.Substring(endModels) : string.Empty);
				}
			}

			// No tag, or a tag with nothing usable after it: s is returned unchanged with an empty
			// modelString.
			return s;
		}

		//--------------------------------------------------------------------------------

		[NotNull] private static readonly char[] _wordDelimiters = { ' ', ';', '(', ')' };

		//--------------------------------------------------------------------------------

		[NotNull] private const string MODEL_NUMBER_BEGIN = "#:'";
		[NotNull] private const char MODEL_NUMBER_END = '\'';
		[NotNull] public const string MODEL_NUMBER_PREFIX = "#:";

		//--------------------------------------------------------------------------------

		[NotNull]
		public static string AddModelFormatting([NotNull] string model)
		{
			// Counterpart to SplitOutModel: quotes the model only when it holds a word delimiter,
			// e.g. "AB 12" gives "#:'AB 12'" and "X12" gives "#:X12", since the unquoted scan
			// would stop at the space.
			return model.IndexOfAny(_wordDelimiters) >= 0 ? MODEL_NUMBER_BEGIN + model + MODEL_NUMBER_END : MODEL_NUMBER_PREFIX + model;
		}

		//--------------------------------------------------------------------------------

		public static string ColumnAsString([NotNull] DataRow row, [NotNull] string columnName) { return ColumnAsString(row, columnName, false); }

		/// <summary>
		/// Each ColumnAs method reads the cell by name and defers to the matching ObjectTo
		/// converter for DBNull defaults and type rules.
		/// </summary>
		public static string ColumnAsString([NotNull] DataRow row, [NotNull] string columnName, bool allowNull)
		{
			return ObjectToString(row[columnName], allowNull);
		}

		public static int ColumnAsInteger([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToInteger(row[columnName]);
		}

		public static long ColumnAsLong([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToLong(row[columnName]);
		}

		public static DateTime ColumnAsDateTime([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToDateTime(row[columnName]);
		}

		public static XWDateTime ColumnAsXDateTime([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToXDateTime(row[columnName]);
		}

		public static bool ColumnAsBoolean([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToBoolean(row[columnName]);
		}

		public static decimal ColumnAsDecimal([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToDecimal(row[columnName]);
		}

		public static double ColumnAsDouble([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToDouble(row[columnName]);
		}

		public static byte[] ColumnAsBlob([NotNull] DataRow row, [NotNull] string columnName)
		{
			return ObjectToBlob(row[columnName]);
		}

		//--------------------------------------------------------------------------------

		public static string ObjectToString(object obj, bool allowNull)
		{
			// DBNull gives null only when allowNull is set, otherwise an empty string; booleans
			// become "Y" or "N", the letters ObjectToBoolean reads back.
			if (obj == DBNull.Value) return allowNull ? null : string.Empty;

			string retVal = obj as string;
			if (retVal != null) return retVal;
			if (obj is bool) return (bool)obj ? "Y" : "N";

			return System.Convert.ToString(obj);
		}

		public static int ObjectToInteger(object obj)
		{
			// DBNull reads as 0; other values go through Convert.ToInt32, which throws on strings
			// that are not whole numbers or on out-of-range values, and rounds halves to even,
			// e.g. 2.5 gives 2.
			if (obj == DBNull.Value) return 0;
			if (obj is int) return (int)obj;

			return System.Convert.ToInt32(obj);
		}

		public static long ObjectToLong(object obj)
		{
			if (obj == DBNull.Value) return 0;
			if (obj is long) return (long)obj;

			return System.Convert.ToInt64(obj);
		}

		public static DateTime ObjectToDateTime(object obj)
		{
			// DBNull and blank strings both read as DateTime.MinValue.
			if (obj == DBNull.Value) return DateTime.MinValue;

			string s = obj as string;
			if (s != null && s.Trim().Length == 0) return DateTime.MinValue;

			return System.Convert.ToDateTime(obj);
		}

		public static XWDateTime ObjectToXDateTime(object obj)
		{
			// DBNull reads as null; strings are trimmed and parsed by XWDateTime.FromDb,
			// XWDateTime values pass through, and anything else is converted to DateTime and
			// wrapped with DB_8601_NO_MILLSECS.
			if (obj == DBNull.Value) return null;

			string s = obj as string;
			if (s != null) return XWDateTime.FromDb(s.Trim());

			XWDateTime xdt = obj as XWDateTime;
			if (xdt != null) return xdt;

			return new XWDateTime(System.Convert.ToDateTime(obj), SaveFormat.DB_8601_NO_MILLSECS);
		}

		public static bool ObjectToBoolean(object obj)
		{
			if (obj == DBNull.Value) return false;

			// Only exact "Y", exact "N" and blank strings are handled here; others, such as "y",
			// fall through to Convert.ToBoolean, which takes "True" or "False" in any case and
			// throws on the rest.
			string s = obj as string;
			if (s != null) { 
				if (s == "Y") return true;
				if (s == "N" || s.Trim().Length == 0) return false;
			}

			return System.Convert.ToBoolean(obj);
		}

		public static decimal ObjectToDecimal(object obj)
		{
			if (obj == DBNull.Value) return 0;
			if (obj is decimal) return (decimal)obj;

			return System.Convert.ToDecimal(obj);
		}

		public static double ObjectToDouble(object obj)
		{
			if (obj == DBNull.Value) return 0;
			if (obj is double) return (double)obj;

			return System.Convert.ToDouble(obj);
		}

		public static byte[] ObjectToBlob(object obj)
		{
			// DBNull reads as null; an XactDoc is saved to bytes and a failed save throws; any
			// other value must already be a byte array or the cast throws.
			if (obj == DBNull.Value) return null;

			byte[] x;
			if (obj != null && obj is XactDoc)
				if (((XactDoc)obj).Save(out x, true)) return x;
				else throw new Exception("Could not save XactDoc object to byte array.");

			return (byte[])obj;
		}

		//--------------------------------------------------------------------------------

		[NotNull]
		public static string NameToDisplay([NotNull] string name)
		{
			// Starts true so the first character is capitalized; each underscore becomes a space
			// and capitalizes the next character, others keep their case, e.g. "base_instance"
			// gives "Base Instance" with the same length.
			bool wasDelimiter = true;
			char[] cArr = new char[name.Length];

			// Iterate over all the characters in the string
			for (int i = 0; i < name.Length; ++i)
			{
				// Grab the next character to work on
				char c = name[i];

				// Convert delimiter to space, ensure next character is capitalized
				if (c == '_') { cArr[i] = ' '; wasDelimiter = true; }

				// Capitalize next character, if previous character was a delimiter
				else { cArr[i] = wasDelimiter ? char.ToUpper(c) : c; wasDelimiter = false; }
			}

			return new string(cArr);
		}

		//--------------------------------------------------------------------------------
		// StringsToTypes
		//--------------------------------------------------------------------------------

		[CanBeNull]
		public static bool StringsToTypes<T>([CanBeNull] IEnumerable<string> strings, [NotNull] StringToTypeHandler<T> function, [CanBeNull] T unknown, [CanBeNull] out T[] types)
		{
			// A null input is not a failure: types is null and the result is true.
			if (strings == null) { types = null; return true; }

			int unknowns = 0;
			List<T> list = new List<T>();

			foreach (string s in strings)
			{
				T res = function(s);

				// Results equal to unknown are counted and left out, so the array can be shorter
				// than the input; a null result is compared like any other.
				if (EqualityComparer<T>.Default.Equals(res, unknown)) ++unknowns; else list.Add(res);
			}

			types = list.ToArray();

            // True only when nothing mapped to unknown; types is filled either way, e.g.
            // "1","x","3" with -1 returned for "x" and unknown -1 gives [1, 3] and false.
            return unknowns == 0;
		}
	}
}
