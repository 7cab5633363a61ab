/*
 * Drives the grid from an arbitrary list through ListDataAdapter, taking permissions from the
 * list's binding interfaces and columns from its property descriptors. Adding and editing need an
 * IBindingList, while deleting also works for a writable plain IList. Sorting is offered when the
 * list does not sort itself or says it can. It also requires rows, or a list that describes its
 * own properties.
 */
namespace DevExpress.Data {
	using System.ComponentModel;
	using DevExpress.XtraGrid;

	public class ListDataContoller : MasterViewDataController {
		public ListDataContoller(DataManager manager) : base(manager) {}
		public ListDataAdapter DataAdapter { get { return base.DataAdapter as ListDataAdapter; } }

		public override bool AllowNew { get { return IsReady ? (DataAdapter.BindingList != null ? DataAdapter.BindingList.AllowNew : false) : false; } }
		public override bool AllowEdit { get { return IsReady ? (DataAdapter.BindingList != null ? DataAdapter.BindingList.AllowEdit : false) : false; } }
		public override bool AllowDelete {
			get {
				if(!IsReady) return false;
				if(DataAdapter.BindingList != null) return DataAdapter.BindingList.AllowRemove;
				if(DataAdapter.List != null) return !DataAdapter.List.IsReadOnly;
				return false;
			}
		}
		public override bool IsReady { get { return DataAdapter.List != null; } }
		public override bool CanFilter { get { return DataAdapter.XtraRowFilter != null; } }
		protected override CustomDataAdapter CreateDataAdapter() {
			return new ListDataAdapter(this);
		}
		public override bool CanSort {
			get {
				if(IsReady && (DataAdapter.XtraSortable == null || DataAdapter.XtraSortable.SupportsSorting)) {
					if(DataRowCount > 0 || DataAdapter.List is ITypedList) return true;
				}
				return false;
			}
		}
		public override bool CanSortColumn(int columnHandle) {
			return CanSort && (DataAdapter.XtraSortable == null || DataAdapter.XtraSortable.CanSortColumn(Columns[columnHandle].PropertyDescriptor));
		}


		/// <summary>
		/// Column handles equal descriptor positions n, and each column keeps its descriptor for
		/// reading and writing values.
		/// </summary>
		protected override void LoadColumnDefinitions() {
			if(!IsReady) return;
			Columns.Clear();
			PropertyDescriptorCollection descriptors = this.Properties;
			if(descriptors == null) return;
			for(int n = 0; n < descriptors.Count; n++) {
				PropertyDescriptor descriptor = descriptors[n];
				DataColumnInfo info = this.CreateDataColumnInfo();
				info.Init(new DataColumnInitInfo(descriptor, descriptor.Name, descriptor.DisplayName, descriptor.PropertyType, descriptor.IsReadOnly, n));
				Columns.Add(info);
			}
		}
		/// <summary>
		/// Descriptors are chosen in priority order: IXtraList columns, then ITypedList properties,
		/// then the data manager's item properties, then the properties of the first item. An empty
		/// list offering none of these yields null, which leaves no columns.
		/// </summary>
		protected virtual PropertyDescriptorCollection Properties {
			get {
				if(IsReady) {
					if(DataAdapter.List is IXtraList) return (DataAdapter.List as IXtraList).GetColumns();
					if(DataAdapter.List is ITypedList) return (DataAdapter.List as ITypedList).GetItemProperties(null);
					PropertyDescriptorCollection properties = DataManager.DataSourceItemProperties;
					if(properties != null) return properties;
					if((DataAdapter.List != null) && (DataAdapter.TotalRowCount > 0)) {
						properties = TypeDescriptor.GetProperties(DataAdapter.GetRow(0));
						if((properties == null) || (properties.Count == 0)) return null;
						return properties;
					}
				}
				return null;
			}
		}
	}
}
