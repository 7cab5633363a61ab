/*
 * Holds a column filter as a kind, a value and a filter string, read through properties; the
 * parameterless constructor gives kind None, a null value and an empty string.
 */
using System;

namespace DevExpress.XtraGrid.Columns {
	public class ColumnFilterInfo {
		internal ColumnFilterType type;
		internal object value;
		internal string filterString;
		public ColumnFilterInfo() : this(ColumnFilterType.None, null, string.Empty) {}
		public ColumnFilterInfo(ColumnFilterType type, object val, string filter) {
			this.type = type;
			this.value = val;
			this.filterString = filter;
		}
		/// <summary>
		/// The argument must not be null; values are compared with object.Equals, so two null
		/// values match.
		/// </summary>
		public bool Equals(ColumnFilterInfo filter) {
			return (filter.Type == Type) && object.Equals(filter.Value, Value) && (filter.FilterString == FilterString);
		}
		public string FilterString {
			get { return filterString; }
		}
		public ColumnFilterType Type {
			get { return type; }
		}
		public object Value {
			get { return value; }
		}
	}
}
