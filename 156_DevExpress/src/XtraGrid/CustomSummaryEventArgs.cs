/*
 * Event arguments for custom summary calculation: the row handle and field value being visited,
 * plus a public TotalValue field that a handler can overwrite with the running result. The second
 * type lets a handler set whether a summary exists for a group.
 */
using System;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraGrid {
	public class CustomSummaryEventArgs : EventArgs {
		public object TotalValue;
		internal object fieldValue;
		internal int rowHandle;
		int groupRowHandle;
		public CustomSummaryEventArgs(int rowHandle, object totalValue, object fieldValue, int groupRowHandle) {
			this.groupRowHandle = groupRowHandle;
			this.rowHandle = rowHandle;
			this.fieldValue = fieldValue;
			this.TotalValue = totalValue;
		}
		public int GroupRowHandle { get { return groupRowHandle;} }
		public object FieldValue { get { return fieldValue; } }
		public int RowHandle { get { return rowHandle; } }
		/// <summary>
		/// A negative group handle means a group summary and zero means the total summary, so at
		/// most one flag is true and a positive handle reports neither.
		/// </summary>
		public virtual bool IsGroupSummary { get { return GroupRowHandle < 0; } }
		public virtual bool IsTotalSummary { get { return GroupRowHandle == 0; } }
	}
	public class CustomSummaryExistEventArgs : EventArgs {
		bool exists;
		int groupRowHandle;
		public CustomSummaryExistEventArgs(int groupRowHandle, bool exists) {
			this.groupRowHandle = groupRowHandle;
			this.exists = exists;
		}
		public virtual bool Exists { get { return exists; } set { exists = value; } }
		public virtual int GroupRowHandle { get { return groupRowHandle; } }
		public virtual bool IsGroupSummary { get { return GroupRowHandle < 0; } }
		public virtual bool IsTotalSummary { get { return GroupRowHandle == 0; } }
	}
}
