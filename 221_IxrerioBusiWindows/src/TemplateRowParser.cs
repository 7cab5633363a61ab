/*
 * Turns one row of raw cell values into an ExcelRowMIL. DataRowToMilRow walks the version's column
 * list in order and pairs each entry with the cell at the same index. SetCorrectProperty converts
 * each cell with lenient parsers that fall back to 0 or an empty string instead of throwing.
 * Currency parsing keeps per-instance culture state across cells.
 */
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Ixrerio.Busi.Windows
{
	#region Type - TemplateRowParser

	public class TemplateRowParser
	{
		#region Protected Data Members

		protected Dictionary<DataColumn, ContentsImportColumns> ColumnToPropertyMap = new Dictionary<DataColumn, ContentsImportColumns>();

		#endregion

		#region Properties

		public int EmptyRowTolerance
		{
			get { return 50; }
		}

		#endregion

		#region Static Methods

		/// <summary>
		/// Only a null reference counts as missing; any other value, even one whose text is empty,
		/// sets hasValue.
		/// </summary>
		private static string StringSafeParse(object thing, out bool hasValue)
		{
			hasValue = false;
			if (thing != null)
			{
				hasValue = true;
				return thing.ToString();
			}
			return string.Empty;
		}
		private static string StringSafeParse(object thing)
		{
			bool hasValue;
			return StringSafeParse(thing, out hasValue);
		}

		/// <summary>
		/// Parses in the current culture; null or unparsable text gives 0, and only the flag tells
		/// that apart from a real 0.
		/// </summary>
		private static double DoubleSafeParse(object thing, out bool hasValue)
		{
			hasValue = false;
			double result;
			if (thing != null && double.TryParse(thing.ToString(), out result))
			{
				hasValue = true;
				return result;
			}
			return 0;
		}
		private static double DoubleSafeParse(object thing)
		{
			bool hasValue;
			return DoubleSafeParse(thing, out hasValue);
		}

		/// <summary>
		/// Integer parse only, so text such as 3.0 fails and gives 0.
		/// </summary>
		private static int IntSafeParse(object value)
		{
			int result;
			if (value != null && int.TryParse(value.ToString(), out result))
			{
				return result;
			}
			return 0;
		}

		/// <summary>
		/// Set once a scan of all specific cultures fails; after that only the remembered culture
		/// is retried.
		/// </summary>
		private bool triedToGetCulture;
		private CultureInfo _spreadsheetCulture;

		/// <summary>
		/// Tries in order: a plain double parse, SysConvert's helper, a scan of every specific
		/// culture while no scan has failed, and then the remembered culture. A successful scan
		/// leaves the flag false, so a later unparseable value scans again. Returns 0.0 when every
		/// attempt fails.
		/// </summary>
		private double CurrencySafeParse(object value)
		{
			if (value == null)
			{
				return 0.0;
			}
			string thingString = value.ToString();
			double result;
			if (double.TryParse(thingString, out result))
			{
				return result;
			}
			if (SysConvert.TryParseCurrencyWithUnknownCulture(thingString, out result))
			{
				return result;
			}
			if (!triedToGetCulture)
			{
				decimal res = 0;
				if (CultureInfo.GetCultures(CultureTypes.SpecificCultures).Any(cultureInfo => CurrencySafeParse(thingString, cultureInfo, out res)))
				{
					return (double)res;
				}
				triedToGetCulture = true;
			}
			if(_spreadsheetCulture != null)
			{
				decimal res;
				if(CurrencySafeParse(thingString, _spreadsheetCulture, out res))
				{
					return (double)res;
				}
			}
			return 0.0;
		}

		/// <summary>
		/// Any stops at the first culture that succeeds, so that culture is the one stored in
		/// _spreadsheetCulture.
		/// </summary>
		private bool CurrencySafeParse(string value, CultureInfo cultureInfo, out decimal result)
		{
			if (decimal.TryParse(value, NumberStyles.Currency, cultureInfo, out result))
			{
				_spreadsheetCulture = cultureInfo;
				return true;
			}
			return false;
		}

		//return false indicates a failure, true on a success
		private bool SetCorrectProperty(ExcelRowMIL row, ContentsImportColumns property, object value)
		{
			// Only Brand, ModelNumber and Description can make this false, and only when their
			// value is null.
			bool returnValue = true;
			switch (property)
			{
				case ContentsImportColumns.Number:
					row.Number = IntSafeParse(value);
					break;
				case ContentsImportColumns.RoomName:
					row.RoomName = StringSafeParse(value);
					break;
				case ContentsImportColumns.Brand:
					row.Brand = StringSafeParse(value, out returnValue);
					break;
				case ContentsImportColumns.ModelNumber:
					row.ModelNumber = StringSafeParse(value, out returnValue);
					break;
				case ContentsImportColumns.Description:
					row.Description = StringSafeParse(value, out returnValue);
					break;
				case ContentsImportColumns.QuantityLost:
					row.QuantityLost = DoubleSafeParse(value);
					break;
				case ContentsImportColumns.AgeYears:
					// HasAge is set whenever an age column exists, even if its cell parses to 0.
					row.HasAge = true;
					row.AgeYears = DoubleSafeParse(value);
					break;
				case ContentsImportColumns.AgeMonths:
					row.HasAge = true;
					row.AgeMonths = DoubleSafeParse(value);
					break;
				case ContentsImportColumns.RCost:
					row.RCost = CurrencySafeParse(value);
					break;
				case ContentsImportColumns.Use:
					row.Use = StringSafeParse(value);
					row.HasUse = !string.IsNullOrEmpty(row.Use);
					break;
				case ContentsImportColumns.Note:
					row.Notes = StringSafeParse(value);
					break;
				case ContentsImportColumns.OriginalVendor:
					row.OriginalVendor = StringSafeParse(value);
					break;
				case ContentsImportColumns.TotalCost:
					break;
				default:
					throw new ArgumentOutOfRangeException("property");
			}
			return returnValue;
		}

		/// <summary>
		/// This will return null if three or more of the row's brand, model number or description values are missing.
		/// </summary>
		public virtual ExcelRowMIL DataRowToMilRow(object[] dataRow, IContentsImportVersionData versionData)
		{
			// dataRow must hold at least as many cells as Columns has entries. Example: Brand and
			// ModelNumber null with a Description present gives bailCount 2, and the row is
			// returned.
			var row = new ExcelRowMIL();
			int bailCount = 0, currentColumn = 0;
			foreach (var property in versionData.Columns)
			{
				if(!SetCorrectProperty(row, property, dataRow[currentColumn++]))
				{
					bailCount++;
				}
				if(bailCount >= 3)
				{
					return null;
				}
			}
			return row;
		}
		#endregion
	}
	#endregion
}
