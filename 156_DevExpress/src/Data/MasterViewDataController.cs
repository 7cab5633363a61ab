/*
 * Tracks expanded detail views of master rows. Each DetailInfo is tied to a master row handle, a
 * relation and an optional controller component. Row insertions and deletions shift the stored
 * master handles so details stay on their rows. PushDetail and PopDetail let one detail be lifted
 * out while its row moves and reattached under the new handle. Child lists come from the data
 * manager first, then from the adapter's relation list.
 */
namespace DevExpress.Data {
	using System.Collections;
	using System.ComponentModel;
	using DevExpress.Data;
	using DevExpress.XtraGrid;

	#region MasterViewDataController class
	public abstract class MasterViewDataController : CustomDataController {
		/// <summary>
		/// Expanded details; removing one through RemoveDetailInfo also disposes its controller.
		/// </summary>
		DetailInfos detailInfos;
		/// <summary>
		/// Detail set aside by PushDetail until PopDetail re-adds it; null when none is pending.
		/// </summary>
		DetailInfo stackDetail;
		public MasterViewDataController(DataManager manager) : base(manager) {
			detailInfos = new DetailInfos();
		}

		public object GetDetailDataViewController(int rowHandle) {
			DetailInfo info = detailInfos.FindRowHandle(rowHandle, -1);
			if(info == null) return null;
			return info.Controller;
		}

		/// <summary>
		/// Walks backwards because each removal shrinks the same collection.
		/// </summary>
		public override void CollapseAllDetails() {
			for(int i = detailInfos.Count-1; i > -1; i--) {
				DetailInfo info = (DetailInfo)detailInfos[i];
				RemoveDetailInfo(info);
			}
		}

		public override void CollapseDetails(int rowHandle) {
			DetailInfo info = detailInfos.FindRowHandle(rowHandle, -1);
			if(info == null) return;
			RemoveDetailInfo(info);
		}

		public override void CollapseDetails(object controller) {
			DetailInfo info = detailInfos.FindController(controller);
			if(info == null) return;
			RemoveDetailInfo(info);
		}

		/// <summary>
		/// Reuses a detail already found for the row; otherwise creates one, which yields null for
		/// group rows.
		/// </summary>
		public DetailInfo ExpandDetail(int rowHandle, int relationIndex, object controller) {
			DetailInfo info = detailInfos.FindRowHandle(rowHandle, -1);
			if(info != null) return info;
			return CreateChildDataView(rowHandle, relationIndex, controller);
		}
		/// <summary>
		/// Meant to be followed by PopDetail with the row's new handle; calling PushDetail again
		/// first drops the pending detail from tracking.
		/// </summary>
		protected override void PushDetail(int rowHandle) {
			stackDetail = null;
			DetailInfo info = detailInfos.FindRowHandle(rowHandle, -1);
			if(info == null) return;
			stackDetail = info;
			detailInfos.Remove(info);
		}

		protected override void PopDetail(int rowHandle) {
			if(stackDetail == null) return;
			stackDetail.MasterRowHandle = rowHandle;
			detailInfos.Add(stackDetail);
			stackDetail = null;
		}

		/// <summary>
		/// On delete, the row's own detail is collapsed first, then every detail at or after the
		/// handle shifts by one. E.g. deleting row 3 moves a detail at row 5 to 4, while an add at
		/// 3 moves it to 6.
		/// </summary>
		protected override void UpdateDetails(int rowHandle, bool added) {
			int i = (added) ? 1 : -1;
			if(!added) CollapseDetails(rowHandle);
			for(int n = detailInfos.Count - 1; n >= 0; n--) {
				DetailInfo info = detailInfos[n] as DetailInfo;
				if(info.MasterRowHandle >= rowHandle) info.MasterRowHandle += i;
			}
		}
		
		/// <summary>
		/// The controller is cast to Component for disposal, so any non-null controller has to be a
		/// Component.
		/// </summary>
		protected virtual void DoRemoveDetailInfo(DetailInfo di) {
			detailInfos.Remove(di);
			if(di.Controller != null) ((Component)di.Controller).Dispose();
		}
		
		protected void RemoveDetailInfo(DetailInfo di) {
			if(di != null) DoRemoveDetailInfo(di);
		}
		
		protected DetailInfo CreateChildDataView(int rowHandle, int relationIndex, object controller) {
			if(IsGroupRow(rowHandle)) return null;
			DetailInfo info = new DetailInfo(GetMasterRowObject(rowHandle), GetChildDataView(rowHandle, relationIndex), controller, rowHandle, relationIndex);
			detailInfos.Add(info);
			return info;
		}

		public virtual bool IsMasterRow(int rowHandle) {
			if(IsGroupRow(rowHandle)) return false;
			return true;
		}
		public override bool IsMasterDataView { get { return IsReady && DataAdapter.RelationList != null && DataAdapter.RelationList.RelationCount > 0; } }
		/// <summary>
		/// The data manager is asked for the child list first; the adapter's relation list is used
		/// only when that returns null.
		/// </summary>
		internal virtual IList GetChildDataView(int rowHandle, int relationIndex) {
			int listRow = DataAdapter.GetRowHandle(rowHandle);
			if(!IsMasterRow(listRow)) return null;
			IList list = DataManager.GetChildDataView(rowHandle, relationIndex);
			if(list != null) return list;
			if(DataAdapter.RelationList == null) return null;
			return DataAdapter.RelationList.GetDetailList(listRow, relationIndex);
		}
		protected virtual object GetMasterRowObject(int rowHandle) {
			rowHandle = DataAdapter.GetRowHandle(rowHandle);
			return DataAdapter.GetRow(rowHandle);
		}
		/// <summary>
		/// Relation indexes at or beyond RelationCount, and group rows, count as empty.
		/// </summary>
		public virtual bool IsMasterRowEmpty(int rowHandle, int relationIndex) {
			int listRow = DataAdapter.GetRowHandle(rowHandle);
			if(relationIndex >= RelationCount || !IsMasterRow(listRow)) return true;
			return DataAdapter.RelationList.IsMasterRowEmpty(listRow, relationIndex);
		}
		public virtual int RelationCount { get { if(!IsMasterDataView) return 0; return DataAdapter.RelationList.RelationCount; } }
		public virtual string GetRelationName(int index, int relationIndex) {
			if(RelationCount <= 0) return "";
			return DataAdapter.RelationList.GetRelationName(DataAdapter.GetRowHandle(index), relationIndex);
		}
		public bool IsExistDetailDataView(int rowHandle, int relationIndex) {
			return detailInfos.IsExistsRowView(rowHandle, relationIndex);
		}
		public bool IsExistDetailDataView(int rowHandle) {
			return detailInfos.IsExistsRowView(rowHandle, -1);
		}
	}
	#endregion
}
