/*
 * Keeps GridRow objects in list order while a Hashtable indexes the same rows by RowHandle. The
 * three-argument Add fills both, and the Clear and removal overrides keep the table in step, so
 * RowByHandle returns null once a row is gone.
 */
using System.Collections;
namespace DevExpress.XtraGrid.Views.Grid {
	public class GridRows : ArrayList {
		private Hashtable hash;
		internal GridRows() {
			hash = new Hashtable();
		}
		public GridRow this[int index] { get { return base[index] as GridRow; } }
		public override void Clear() {
			base.Clear();
			hash.Clear();
		}
		public override void RemoveAt(int index) {
			object item = base[index];
			base.RemoveAt(index);
			Unmap(item);
		}
		public override void Remove(object obj) {
			int index = IndexOf(obj);
			if(index >= 0) RemoveAt(index);
		}
		public override void RemoveRange(int index, int count) {
			// The range is copied first, because its items are still needed for unmapping after
			// the base removal.
			object[] removed = GetRange(index, count).ToArray();
			base.RemoveRange(index, count);
			foreach(object item in removed) Unmap(item);
		}
		private void Unmap(object item) {
			GridRow row = item as GridRow;
			// Drops the table entry only when it maps to this very row instance, leaving any other
			// row stored under that handle alone.
			if(row != null && hash[row.RowHandle] == row) hash.Remove(row.RowHandle);
		}
		public GridRow Add(int rowHandle, int vIndex, int level) {
			GridRow row = new GridRow(rowHandle, vIndex, level);
			this.Add(row);
			// A handle already in the table makes Hashtable.Add throw ArgumentException.
			hash.Add(rowHandle, row);
			return row;
		}
		public GridRow RowByHandle(int rowHandle) {
			return hash[rowHandle] as GridRow;
		}
	}

	public class GridRow {
		public int VisibleIndex, RowHandle, Level;
		public GridRow () : this(0, 0, 0){}
		public GridRow (int rowHandle, int visibleIndex, int level) {
			VisibleIndex = visibleIndex;
			Level = level;
			RowHandle = rowHandle;
		}
	}
}
