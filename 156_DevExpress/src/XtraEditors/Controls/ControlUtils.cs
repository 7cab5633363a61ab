/*
 * Small data holders for the date, lookup and user editors. DateTextSizes measures a two-digit
 * width and a line height with a ViewStyle, and keeps the localized Today and Clear captions. An
 * exception and two EventArgs classes carry lookup types and new-value data to their handlers. The
 * search criterion classes pair a match test with a FirstEl..LastEl range and a Step, and
 * incremental matching falls back to the exact test when auto-complete is off. TableInfo and
 * RowInfo hold a lookup table's columns, indexes, search state and per-row display strings.
 */
using System;
using System.Collections;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraEditors.Persistent;

namespace DevExpress.XtraEditors.Controls {

	//date edit ---------------------------------
	public class DateTextSizes {
		public int dateWidth, textHeight;
		public string todayText, clearText;

		/// <summary>
		/// Both captions are read from the active localizer only when the instance is constructed.
		/// </summary>
		public DateTextSizes() {
			dateWidth = textHeight = 0;
			todayText = Localizer.Active.GetLocalizedString(StringId.DateEditToday);
			clearText = Localizer.Active.GetLocalizedString(StringId.DateEditClear);
		}

		/// <summary>
		/// Measures with the given style the width of the two-digit sample "33" and the height of
		/// "Wg", truncating to int (e.g. 14.7 becomes 14). A null style leaves both previous values
		/// unchanged.
		/// </summary>
		public void Recalc(Graphics g, ViewStyle style) {
			if(style == null) return;
			dateWidth = (int)style.CalcTextSize(g, "33", 0).Width;
			textHeight = (int)style.CalcTextSize(g, "Wg", 0).Height;
		}
	}

	//look up edit ---------------------------------
	public class InvalidLookUpEditValueTypeException : Exception {
		protected Type editValueType;
		protected Type keyFieldType;
		/// <summary>
		/// Both types are stored for handlers to inspect, and the message comes from the active
		/// localizer at construction.
		/// </summary>
		public InvalidLookUpEditValueTypeException(Type editValueType, Type keyFieldType) 
			: base(Localizer.Active.GetLocalizedString(StringId.LookUpInvalidKeyValueType)) {
			this.editValueType = editValueType;
			this.keyFieldType = keyFieldType;
		}
		public System.Type EditValueType { get { return editValueType; } }
		public System.Type KeyFieldType { get { return keyFieldType; } }
	}

	//user edit ---------------------------------
	public class GetNotInListValueEventArgs : System.EventArgs {
		protected string fieldName;
		protected int rowIndex;
		protected object val;

		public GetNotInListValueEventArgs(string fieldName, int rowIndex) {
			this.fieldName = fieldName;
			this.rowIndex = rowIndex;
			val = null;
		}

		public string FieldName { get { return fieldName; } }
		public int RowIndex { get { return rowIndex; } }
		public object Value { get { return val; } set { val = value; } }
	}
	public class ProcessNewValueEventArgs : System.EventArgs {
		protected object displayValue;
		protected bool handled;

		public ProcessNewValueEventArgs(object displayValue) {
			this.displayValue = displayValue;
			handled = false;
		}

		public object DisplayValue { get { return displayValue; } }
		public bool Handled { get { return handled; } set { handled = value; } }
	}

	//lookup edit ---------------------------------
	internal struct LookUpSearchInfo {
		public int columnIndex;
		public string searchValue;

		public LookUpSearchInfo(int index) {
			columnIndex = index;
			searchValue = string.Empty;
		}
		/// <summary>
		/// Returns the column to 0, not to the index passed to the constructor, and empties the
		/// search text.
		/// </summary>
		public void Reset() {
			columnIndex = 0;
			searchValue = string.Empty;
		}
	}

	public abstract class LookUpAutoSearchCriterion {
		public abstract bool Satisfy(object value);
		public abstract string SearchFor { get; }
		public abstract string SearchHit { get; set; }
		public abstract int FirstEl { get; }
		public abstract int LastEl { get; }
		public abstract int Step { get; }
	}

	internal class LookUpAutoSearchCriterionExactEntrance : LookUpAutoSearchCriterion {
		protected string searchFor;
		protected string hit;
		protected int firstEl;
		protected int lastEl;
		protected int step;

		/// <summary>
		/// When caseSensitiveSearch is false the stored text is lower-cased once here, using the
		/// current culture. SearchHit is not set and starts null.
		/// </summary>
		internal LookUpAutoSearchCriterionExactEntrance(string searchFor, bool caseSensitiveSearch, int firstEl, int lastEl, int step) {
			this.searchFor = (caseSensitiveSearch)? searchFor: searchFor.ToLower();
			this.firstEl = firstEl;
			this.lastEl = lastEl;
			this.step = step;
		}
		/// <summary>
		/// Compares value.ToString() to the stored text with ordinal string equality; a null value
		/// throws NullReferenceException.
		/// </summary>
		public override bool Satisfy(object value) {
			return value.ToString() == searchFor;
		}
		public override string SearchFor { get { return searchFor; } }
		public override string SearchHit { get { return hit; } set { hit = value; } }
		public override int FirstEl { get { return firstEl; } }
		public override int LastEl { get { return lastEl; } }
		public override int Step { get { return step; } }
	}

	internal class LookUpAutoSearchCriterionIncrementalEntrance : LookUpAutoSearchCriterionExactEntrance {
		internal bool autoComplete;

		internal LookUpAutoSearchCriterionIncrementalEntrance(string searchFor, bool caseSensitiveSearch, bool autoComplete, int firstEl, int lastEl, int step) 
			: base(searchFor, caseSensitiveSearch, firstEl, lastEl, step) {
			this.autoComplete = autoComplete;
		}
		/// <summary>
		/// With autoComplete the stored text need only be a prefix, so searching "ab" matches
		/// "abc". Without it, "abc" fails and only "ab" itself matches through the exact test.
		/// </summary>
		public override bool Satisfy(object value) {
			if(autoComplete) {
				return value.ToString().StartsWith(searchFor);
			}
			return base.Satisfy(value);
		}
	}

	//table field builder
	internal class TableInfo {
		public int 
			VisibleRowCount,						// number of visible rows
			RowHeight,								// height of each row
			ValueIndex,								// value column index
			DisplayColumnIndex;						// displayed column index
		public FieldsList Columns;					// columns list
		public ArrayList Indexes;
		public const int MinColumnWidth = 5;		// minimum column width
 		public LookUpSearchInfo SearchInfo;

		public TableInfo() {
			VisibleRowCount = 0;
			RowHeight = 0;

			Columns = new FieldsList();
			Indexes = new ArrayList();
			SearchInfo = new LookUpSearchInfo(0);
			Clear();
		}
		/// <summary>
		/// Resets only the two indexes to -1 and empties Columns; VisibleRowCount, RowHeight,
		/// Indexes and SearchInfo keep their values.
		/// </summary>
		public void Clear() {
			ValueIndex = -1;
			DisplayColumnIndex = -1;
			Columns.Clear();
		}
	}

	internal class RowInfo {	// class defines row information: row index in table, strings to display list
		public int RowIndex;		// row index in table
		public ArrayList Cells;		// strings to display list

		public RowInfo() {
			RowIndex = -1;
			Cells = new ArrayList();
		}
		/// <summary>
		/// An out-of-range index gives an empty string, e.g. index 2 with two cells. A cell that is
		/// not a string gives null through the as cast.
		/// </summary>
		public string this[int cellIndex] { get { if(cellIndex < 0 || cellIndex > Cells.Count-1) return string.Empty; return (Cells[cellIndex] as string); } }
	}
}
