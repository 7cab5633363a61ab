/*
 * Turns rows of a spreadsheet template, loaded as a DataSet, into ExcelRowMIL objects. Initialize
 * must run first: it records the data row count and builds ColumnToPropertyMap by matching the
 * names in the version's column enum to MILColMaster, then lets a subclass add more columns.
 * DataRowToMilRow walks that map for each row and routes every cell through SetCorrectProperty,
 * whose lenient parse helpers turn unparseable numbers into 0 instead of throwing. Subclasses pick
 * the query text, header row and column enum for their template version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Busi {
	internal abstract class TemplateRowParser : ITemplateRowParser {
		protected Dictionary<DataColumn, MILColMaster> ColumnToPropertyMap = new Dictionary<DataColumn, MILColMaster>();
		/// <summary>
		/// Header text for each note column, keyed like ColumnToPropertyMap; DataRowToMilRow looks
		/// up every Note-mapped column here, so such a column needs an entry.
		/// </summary>
		protected Dictionary<DataColumn, String> _noteHeaders;
		#region TemplateRowParser Constructors
		protected TemplateRowParser() {
		}
		#endregion
		#region Version Specificity
		public abstract Int32 HeaderRow { get; }

		/// <summary>
		/// _noteHeaders is created before the map is built because the subclass hook in
		/// GeneratePropertyMap adds to it. RowCount excludes header rows: 100 table rows with
		/// HeaderRow 7 gives 93.
		/// </summary>
		public virtual void Initialize(DataSet data) {
			_noteHeaders = new Dictionary<DataColumn, string>();
			if (data != null) {
				RowCount = data.Tables[0].Rows.Count - HeaderRow;
			}
			GeneratePropertyMap(data);
		}

		protected virtual Type ColumnEnum { get { return typeof(MILCol_Unknown); } }

		private void GeneratePropertyMap(DataSet dataSet) {
			DataColumnCollection columns = dataSet.Tables[0].Columns;

			// An enum value is mapped only when its name also parses as a MILColMaster name, and
			// its integer value is the column index, so a value of 3 maps the fourth column. Two
			// enum values with the same number would hit the same column and make Add throw.
			foreach (object obj in Enum.GetValues(ColumnEnum)) {
				if (obj != null) {
					MILColMaster colEnum;
					if (Enum.TryParse(obj.ToString(), out colEnum)) {
						ColumnToPropertyMap.Add(columns[(Int32)obj], colEnum);
					}
				}
			}

			GeneratePropertyMap(dataSet, HeaderRow);
		}

		protected virtual void GeneratePropertyMap([NotNull] DataSet dataSet, Int32 headerRow) { }
		#endregion
		#region Misc
		public virtual string QuryString { get { return @"SELECT * FROM [Contents List$A1:Q9999]"; } }

		public virtual int EmptyRowTolerance { get { return 50; } }

		public int RowCount { get; protected set; }
		#endregion
		#region SafeParses
		private const Double EPSILON = 0.0001;

		/// <summary>
		/// Parses the value's text with the current culture; null or unparseable input returns 0
		/// with hasValue false, so callers can tell a real 0 from a missing one.
		/// </summary>
		private static Double DoubleSafeParse(object thing, out bool hasValue) {
			hasValue = false;
			if (thing != null) {
				Double parsedValue;
				if (Double.TryParse(thing.ToString(), out parsedValue)) {
					hasValue = true;
					return parsedValue;
				}
			}
			return 0.0;
		}

		private static Double DoubleSafeParse(object thing) {
			bool hasValue;
			return DoubleSafeParse(thing, out hasValue);
		}

		private static Int32 IntSafeParse(object value) {
			if (value != null) {
				Int32 result;
				if (Int32.TryParse(value.ToString(), out result)) {
					return result;
				}
			}
			return 0;
		}

		private bool _triedToGetCulture;
		private CultureInfo _spreadsheetCulture;

		/// <summary>
		/// The current culture is tried first. If that fails, every specific culture is tried as
		/// currency, and the helper remembers the first one that works in _spreadsheetCulture. The
		/// flag is set only when that search finds nothing; after that only the remembered culture
		/// is tried, and text it can't parse gives 0.
		/// </summary>
		private Double CurrencySafeParse(object value) {
			Double result;
			if (value == null) {
				return 0.0;
			}
			string thingString = value.ToString();
			if (Double.TryParse(thingString, out result)) {
				return result;
			}
			if (!_triedToGetCulture) {
				decimal decresult = 0;
				IEnumerable<CultureInfo> specificCultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);
				if (specificCultures.Any((cultureInfo) => CurrencySafeParse(thingString, cultureInfo, out decresult))) {
					return (double)decresult;
				}
				_triedToGetCulture = true;
			}
			if (_spreadsheetCulture != null) {
				decimal result2;
				if (CurrencySafeParse(thingString, _spreadsheetCulture, out result2)) {
					return (double)result2;
				}
			}
			return 0.0;
		}

		private bool CurrencySafeParse(string value, CultureInfo cultureInfo, out decimal result) {
			if (decimal.TryParse(value, NumberStyles.Currency, cultureInfo, out result)) {
				_spreadsheetCulture = cultureInfo;
				return true;
			}
			return false;
		}
		#endregion
		#region Setting your values!
		/// <summary>
		/// Returns false only for an empty Brand, ModelNumber or Description, which DataRowToMilRow
		/// counts. A DBNull cell's ToString is empty, so a blank cell in those columns counts too.
		/// </summary>
		private bool SetCorrectProperty(ExcelRowMIL row, MILColMaster property, object value) {
			switch (property) {
				case MILColMaster.Number: {
						row.Number = IntSafeParse(value);
						return true;
					}
				case MILColMaster.RoomName: {
						row.RoomName = value.ToString();
						return true;
					}
				case MILColMaster.Brand: {
						if (String.IsNullOrEmpty(value.ToString())) {
							return false;
						}
						row.Brand = value.ToString();
						return true;
					}
				case MILColMaster.ModelNumber: {
						if (String.IsNullOrEmpty(value.ToString())) {
							return false;
						}
						row.ModelNumber = value.ToString();
						return true;
					}
				case MILColMaster.Description: {
						if (String.IsNullOrEmpty(value.ToString())) {
							return false;
						}
						row.Description = value.ToString();
						return true;
					}
				case MILColMaster.QuantityLost:
				{
					row.QuantityLost = DoubleSafeParse(value);
					return true;
				}
				// HasAge is set even when the text doesn't parse, so a non-numeric age reads as 0
				// with HasAge true.
				case MILColMaster.AgeYears: {
						row.HasAge = true;
						row.AgeYears = DoubleSafeParse(value);
						return true;
					}
				case MILColMaster.AgeMonths: {
						row.HasAge = true;
						row.AgeMonths = DoubleSafeParse(value);
						return true;
					}
				case MILColMaster.RCost: {
						row.RCost = CurrencySafeParse(value);
						return true;
					}
				case MILColMaster.RCostSource: {
						row.RCostSource = value.ToString();
						return true;
					}
				case MILColMaster.OCost: {
						// Need to protect against OCost values that are exorbitantly large before being used to calc Deprec%
						bool hasOCost;
						// HasOCost records only whether the text parsed, so 123456789012 is stored
						// as 99999999.99 with HasOCost true.
						row.OCost = Math.Min(DoubleSafeParse(value, out hasOCost), 99999999.99);
						row.HasOCost = hasOCost;
						return true;
					}
				case MILColMaster.ValueAtLoss: {
						bool hasValueAtLoss;
						row.ValueAtLoss = DoubleSafeParse(value, out hasValueAtLoss);
						row.HasValueAtLoss = hasValueAtLoss;
						return true;
					}
				case MILColMaster.OCostSource: {
						row.OCostSource = value.ToString();
						return true;
					}
				case MILColMaster.PayMethod: {
						row.PayMethod = value.ToString();
						return true;
					}
				case MILColMaster.Cat: {
						row.Cat = value.ToString();
						return true;
					}
				case MILColMaster.LifeExpectancy: {
						bool hasLifeExp;
						row.LifeExpectancy = DoubleSafeParse(value, out hasLifeExp);
						row.HasLifeExp = hasLifeExp;
						return true;
					}
				case MILColMaster.Use: {
						row.Use = (value ?? "").ToString();
						// HasUse is true only for a non-empty string cell; a numeric cell still
						// fills Use with its text but leaves HasUse false.
						row.HasUse = value is String && !string.IsNullOrEmpty((String)value);
						return true;
					}
				case MILColMaster.DeprecPercent: {
						bool hasDepr;
						double value2 = DoubleSafeParse(value, out hasDepr);
						// A value with a long decimal like:
						// 28.713207547169811320754716981131
						// will break everything because it results in a 
						// value that falls outside of what the db supports, 8 digits plus 2.
						//
						// Rather than reject the value altogether we just round to 0 decimal places
						// and import what we can.
						value2 = SysMath.Round(value2, 0);
						// A parsed 0, or a value that rounds to 0, is treated as absent by
						// clearing HasDepr.
						if (Math.Abs(value2 - 0.0d) < EPSILON) {
							hasDepr = false;
						}
						row.DeprecPercent = value2;
						row.HasDepr = hasDepr;
						return true;
					}
				case MILColMaster.Note: {
						row.Notes = value.ToString();
						return true;
					}
				case MILColMaster.TotalCost: {
					return true;
				}
				default:
					throw new ArgumentOutOfRangeException("property");
			}
		}
		#endregion

		/// <summary>
		/// Note columns are joined as header:value pairs separated by a comma and space, e.g.
		/// Color:Red, Serial:X1, and set once after the loop. The failure count is never reset, so
		/// a third empty required field anywhere in the row returns null at once.
		/// </summary>
		public virtual ExcelRowMIL DataRowToMilRow(DataRow dataRow) {
			var row = new ExcelRowMIL();
			string notes = string.Empty;
			int failedReadsInARow = 0;
			foreach (var keyValuePair in ColumnToPropertyMap) {
				if (keyValuePair.Value == MILColMaster.Note) {
					if (!string.IsNullOrEmpty(dataRow[keyValuePair.Key].ToString())) {
						notes += (notes.Length > 0 ? ", " : "") + _noteHeaders[keyValuePair.Key] + ":" + dataRow[keyValuePair.Key];
					}
				} else if (!SetCorrectProperty(row, keyValuePair.Value, dataRow[keyValuePair.Key])) {
					failedReadsInARow++;
				}

				if (failedReadsInARow >= 3) {
					return null;
				}
			}
			if (!string.IsNullOrWhiteSpace(notes)) {
				SetCorrectProperty(row, MILColMaster.Note, notes);
			}
			return row;
		}
	}
}
