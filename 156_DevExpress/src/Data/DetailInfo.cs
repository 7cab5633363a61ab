/*
 * Keeps the link between a master row (its handle and row view) and one of its relations, holding
 * the detail list and the object that controls it. DetailInfos is an ArrayList of these records,
 * searched linearly by master handle and relation, by controller or by row view, returning the
 * first match in list order. ColumnSortInfo pairs a column handle with a sort order.
 */
namespace DevExpress.Data{
	using System.Collections;
	public class DetailInfo {
		internal DetailInfo(object mrv, IList ddv, object co, int masterRowHandle, int relationIndex) {
			controller = co;
			detailList = ddv;
			masterRowView = mrv;
			this.masterRowHandle = masterRowHandle;
			this.relationIndex = relationIndex;
		}
		object controller;
		System.Collections.IList detailList;
		object masterRowView;
		int masterRowHandle;
		int relationIndex;

		public object Controller { get { return controller; }}
		public object DetailList { get { return detailList; }}
		public object MasterRowView { get { return masterRowView; }}
		/// <summary>
		/// The only settable member, so a record can follow its master row when handles are
		/// renumbered.
		/// </summary>
		public int MasterRowHandle { get { return masterRowHandle; }  set { masterRowHandle = value; }}
		public int RelationIndex { get { return relationIndex; }}
	}
	public class DetailInfos : ArrayList {
		/// <summary>
		/// A relationIndex of -1 matches any relation, so the first record for the master row wins.
		/// </summary>
		public virtual DetailInfo FindRowHandle(int masterRowHandle, int relationIndex) {
			foreach(DetailInfo info in this) {
				if(info.MasterRowHandle == masterRowHandle)
					if(relationIndex == -1 || info.RelationIndex == relationIndex)
						return info;
			}
			return null;
		}
		/// <summary>
		/// Matching is by reference, and a null argument returns null without scanning.
		/// </summary>
		public virtual DetailInfo FindController(object obj) {
			if(obj == null) return null;
			foreach(DetailInfo info in this) {
				if(info.Controller == obj) return info;
			}
			return null;
		}

		/// <summary>
		/// The row view is compared by reference with the stored object.
		/// </summary>
		public virtual DetailInfo FindRowView(System.Data.DataRowView drv) {
			if(drv == null) return null;
			foreach(DetailInfo info in this) {
				if(info.MasterRowView == drv) return info;
			}
			return null;
		}
		public virtual bool IsExistsRowView(int rowHandle, int relationIndex) {
			return FindRowHandle(rowHandle, relationIndex) != null;
		}
		public virtual bool IsExistsRowView(int rowHandle) {
			return FindRowHandle(rowHandle, -1) != null;
		}
	}

	public class ColumnSortInfo {
		public DevExpress.XtraGrid.ColumnSortOrder Order;
		public int ColumnHandle;
		public ColumnSortInfo(int columnHandle, DevExpress.XtraGrid.ColumnSortOrder order) {
			Order = order;
			ColumnHandle = columnHandle;
		}
	}
}
