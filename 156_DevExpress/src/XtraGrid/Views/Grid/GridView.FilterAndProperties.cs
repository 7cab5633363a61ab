/*
 * Implements the GridView's column filtering, draw and style event raising, and a set of view
 * properties. Clicking a column's filter button shows a popup list built from the column's unique
 * values; the item picked there is turned into a ColumnFilterInfo, or opens a custom filter
 * dialog. ApplyColumnsFilter then joins the filters of every column into the data controller's
 * RowFilter. The stopFilterPopupColumn field is shared by HideFilterPopup and ShowFilterPopup:
 * when the popup is closed by clicking the same column's filter button, the show request that
 * follows is ignored. Most property setters clamp their input, return early when nothing changed,
 * and otherwise call LayoutChanged.
 */
namespace DevExpress.XtraGrid.Views.Grid {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Reflection;
	using System.Windows.Forms;
	using DevExpress.Data;
	using DevExpress.Data.Filtering;
	using DevExpress.Data.Browsing;
	using DevExpress.Data.Browsing.Design;
	using DevExpress.Utils;
	using DevExpress.Utils.Serializing.Helpers;
	using DevExpress.Utils.Serializing;
	using DevExpress.Utils.Design;
	using DevExpress.Utils.Editors;
	using DevExpress.Utils.Drawing;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Printing;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using DevExpress.XtraGrid.Views.Grid.Drawing;
	using DevExpress.XtraGrid.Views.Grid.Handler;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraEditors.Designer;
	using DevExpress.XtraEditors.Repository;
	using DevExpress.XtraEditors.ViewInfo;
	using DevExpress.XtraEditors;
	using DevExpress.XtraPrinting;
	using DevExpress.XtraTab;
	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Localization;
	using DevExpress.XtraPrinting.Localization;
	using DevExpress.XtraGrid.Filter;
	using DevExpress.Utils.Win;

	public partial class GridView : ColumnView {
		/// <summary>
		/// Returns early when no handler is attached, using the same check that
		/// CanRaiseCustomDrawCell exposes to callers.
		/// </summary>
		internal void RaiseCustomDrawCell(RowCellCustomDrawEventArgs e) {
			if(!CanRaiseCustomDrawCell) return;
			RowCellCustomDrawEventHandler handler = (RowCellCustomDrawEventHandler)Events[customDrawCell];
			if(handler != null) handler(this, e);
		}
		internal void RaiseCustomDrawGroupRow(RowCustomDrawEventArgs e) {
			RowCustomDrawEventHandler handler = (RowCustomDrawEventHandler)Events[customDrawGroupRow];
			if(handler != null) handler(this, e);
		}
		internal void RaiseCustomDrawRowPreview(RowCustomDrawEventArgs e) {
			RowCustomDrawEventHandler handler = (RowCustomDrawEventHandler)Events[customDrawRowPreview];
			if(handler != null) handler(this, e);
		}
		internal void RaisePopulateNullCell(PopulateNullCellEventArgs e) {
			PopulateNullCellEventHandler handler = (PopulateNullCellEventHandler)Events[populateNullCell];
			if(handler != null) handler(this, e);
		}
		/// <summary>
		/// True only when a CustomDrawCell handler is attached, so callers can test it before
		/// preparing draw arguments.
		/// </summary>
		internal bool CanRaiseCustomDrawCell { get { return Events[customDrawCell] != null; } }
		/// <summary>
		/// Reuses the single styleEventArgs field on every call rather than allocating new
		/// arguments. The handler's chosen style is copied back into the ref parameter right after
		/// the call, before the shared instance can be changed again.
		/// </summary>
		protected virtual void RaiseGetRowCellStyle(int rowHandle, GridColumn column, ref ViewStyle cellStyle) {
			RowCellStyleEventHandler handler = (RowCellStyleEventHandler)Events[rowCellStyle];
			if(handler == null) return;
			styleEventArgs.CellStyle = cellStyle;
			styleEventArgs.rowHandle = rowHandle;
			styleEventArgs.column = column;
			handler(this, styleEventArgs);
			cellStyle = styleEventArgs.CellStyle;
		}
		/// <summary>
		/// Uses the column's own editor, or DefaultEdit when the column has none. A
		/// CustomRowCellEdit handler may swap it for another item. If the handler sets the item to
		/// null, the default is put back, so with a non-null column the result is never null.
		/// </summary>
		protected override RepositoryItem GetRowCellRepositoryItem(int rowHandle, GridColumn column) {
			if(column == null) return null;
			RepositoryItem res = column.ColumnEdit;
			if(res == null) res = DefaultEdit;
			CustomRowCellEditEventHandler handler = (CustomRowCellEditEventHandler)Events[customRowCellEdit];
			if(handler != null) {
				CustomRowCellEditEventArgs e = new CustomRowCellEditEventArgs(rowHandle, column, res);
				handler(this, e);
				if(e.RepositoryItem == null) e.RepositoryItem = res;
				return e.RepositoryItem;
			}
			return res;
		}
		/// <summary>
		/// If the left button is down over this same column's filter button, this close was caused
		/// by clicking that button. Recording the column in stopFilterPopupColumn makes the
		/// ShowFilterPopup call from the same click return instead of reopening the popup.
		/// </summary>
		internal virtual void HideFilterPopup(GridColumn column) {
			if (column != null && ControlUtils.MouseButtons == MouseButtons.Left) {
				GridHitInfo hit = CalcHitInfo(GridControl.PointToClient(Control.MousePosition));
				if (hit.HitTest == GridHitTest.ColumnFilterButton && hit.Column == column) stopFilterPopupColumn = column;
			}
			HideFilterPopup(column, -1, null);
		}
		/// <summary>
		/// Always disposes and clears the popup. A filter is applied only when a real index is
		/// passed; -1 means the popup was closed without a choice.
		/// </summary>
		internal virtual void HideFilterPopup(GridColumn column, int selectedIndex, object selectedItem) {
			if(filterPopup != null) filterPopup.Dispose();
			filterPopup = null;
			if(selectedIndex != -1) ApplyColumnFilter(column, selectedIndex, selectedItem as FilterItem);
		}
		/// <summary>
		/// A value-type filter that has no filter string gets one built from its value. This way
		/// the AND-joined RowFilter made later in ApplyColumnsFilter never contains an empty part
		/// for it.
		/// </summary>
		protected override void ApplyColumnFilter(GridColumn column, ColumnFilterInfo newInfo) {
			if (newInfo != null) {
				if (newInfo.FilterString == null || newInfo.FilterString.Length == 0) {
					if (newInfo.Type == ColumnFilterType.Value) {
						newInfo.filterString = DataController.CalcColumnFilterStringByValue(column.ColumnHandle, newInfo.Value, true);
					}
				}
			}
			// An unchanged filter returns here, so the header repaint and the filter rebuild below
			// are skipped.
			if(newInfo.Equals(column.FilterInfo)) return;
			column.filterInfo = newInfo;
			InvalidateColumnHeader(null);
			// Rebuilds the row filter from every column, not only this one, so the other columns'
			// filters stay in force.
			ApplyColumnsFilter(false);
		}
		/// <summary>
		/// The UseNewCustomFilterDialog behavior option selects FilterCustomDialog2, which is also
		/// given the view's full column collection.
		/// </summary>
		protected virtual FilterCustomDialog CreateCustomFilterDialog(GridColumn column) {
			if(!IsBehaviorOption(BehaviorOptionsFlags.UseNewCustomFilterDialog))
				return new FilterCustomDialog(column);
			return new FilterCustomDialog2(column, Columns);
		}
		/// <summary>
		/// Checks IXtraList first, then ITypedList, then a plain IList. For an IList the properties
		/// come from its first element. An empty list, a non-list, or an element with no properties
		/// gives null.
		/// </summary>
		protected virtual PropertyDescriptorCollection GetSourceProperties(object list) {
			if(list is IXtraList) return (list as IXtraList).GetColumns();
			if(list is ITypedList) return (list as ITypedList).GetItemProperties(null);
			IList ilist = list as IList;
			if(ilist != null && ilist.Count > 0) {
				PropertyDescriptorCollection res = TypeDescriptor.GetProperties(ilist[0]);
				if(res == null || res.Count == 0) return null;
				return res;
			}
			return null;
		}
		/// <summary>
		/// The incoming selectedIndex is only checked for being negative and is then replaced. An
		/// item whose Value is itself a FilterItem supplies a code from that inner item's Value;
		/// any other item becomes 1000, an ordinary value filter. Code 0 clears the filter and code
		/// 1 opens the custom dialog. Codes 2 and 3 make a value filter with a null value, and 3
		/// also passes false as the last argument when the filter string is built. For example, an
		/// item holding the value 5 gives code 1000 and a filter on 5.
		/// </summary>
		internal virtual void ApplyColumnFilter(GridColumn column, int selectedIndex, FilterItem listBoxItem) {
			if(selectedIndex < 0 || listBoxItem == null) return;
			ColumnFilterInfo result = new ColumnFilterInfo();
			if(listBoxItem.Value is FilterItem) selectedIndex = (int)(listBoxItem.Value as FilterItem).Value;
			else selectedIndex = 1000;
			if(selectedIndex == 0) result.type = ColumnFilterType.None;
			if(selectedIndex == 1) {
				CustomFilterDialogEventArgs e = new CustomFilterDialogEventArgs(column, result);
				CustomFilterDialogEventHandler handler = (CustomFilterDialogEventHandler)Events[customFilterDialog];
				if(handler != null) handler(this, e);
				// If no handler marks the event handled, the built-in dialog is shown modally.
				// result is then set to null, so nothing is applied from here afterwards.
				if(!e.Handled) {
					CreateCustomFilterDialog(column).ShowDialog();
					result = null;
				}
				else  {
					result = e.FilterInfo;
				}
			}
			if(selectedIndex > 1) {
				result.type = ColumnFilterType.Value;
				result.value = listBoxItem.Value;
				if(selectedIndex == 2 || selectedIndex == 3) result.value = null;
				result.filterString = DataController.CalcColumnFilterStringByValue(column.ColumnHandle, result.Value, selectedIndex != 3);
			}
			if (result != null) ApplyColumnFilter(column, result);
		}
		/// <summary>
		/// With clear set, every column's filter is reset and str stays empty, so RowFilter becomes
		/// "". Otherwise the filter strings of all columns whose type isn't None are joined with
		/// AND. For example, two filtered columns with "[A] = 1" and "[B] = 2" give "[A] = 1 AND
		/// [B] = 2".
		/// </summary>
		internal virtual void ApplyColumnsFilter(bool clear) {
			string str = "";
			foreach(GridColumn column in Columns) {
				if(clear) column.filterInfo = new ColumnFilterInfo();
				else {
					if(column.FilterInfo.Type == ColumnFilterType.None) continue;
					if (str.Length > 0) str += " AND ";
					str += column.FilterInfo.FilterString; 
				}
			}
			// Setting RowFilter sits between BeginUpdate and EndUpdate. The finally block keeps
			// the update calls paired even if the assignment throws.
			BeginUpdate();
			try {
				DataController.RowFilter = str;
			} finally {
				EndUpdate();
			}
			RaiseColumnFilterChanged();
		}
		/// <summary>
		/// A request for the column whose button just closed the popup is consumed once and
		/// ignored. Any other request clears the marker and closes the current popup first.
		/// </summary>
		internal virtual void ShowFilterPopup(GridColumn column, GridColumnInfo ci) {
			if(stopFilterPopupColumn == column) {
				stopFilterPopupColumn = null;
				return;
			}
			stopFilterPopupColumn = null;
			HideFilterPopup(null);
			if(!DataController.IsReady) return ;
			filterPopup = new FilterPopup(this, column);
			// Holding Shift has the same effect as the ShowAllTableValuesInFilterPopup option.
			bool allTableValues = IsBehaviorOption(BehaviorOptionsFlags.ShowAllTableValuesInFilterPopup) || Control.ModifierKeys == Keys.Shift;
			object[] res = DataController.GetUniqueColumnValues(column.ColumnHandle, FilterPopupMaxRecordsCount, allTableValues);
			if(res != null) {
				// Null values are skipped. When the column's editor view info exists, each value
				// is shown as the editor would display it, and the column's format is copied over
				// only if Format or CustomFormat is set. Otherwise the value's ToString text is
				// shown.
				BaseEditViewInfo info = CreateColumnEditViewInfo(column, InvalidRowHandle);
				filterPopup.ListBox.BeginUpdate();
				foreach(object val in res) {
					if (val == null) continue;
					FilterItem item;
					if(info != null) {
						if(column.Format != null || column.CustomFormat != null) {
							info.Format = column.Format;
							info.CustomFormat = column.CustomFormat;
							info.FormatString = column.FormatString;
						}
						info.EditValue = val;
						item = new FilterItem(info.DisplayText, val);
					}
					else item = new FilterItem(val.ToString(), val);
					filterPopup.ListBox.Items.Add(item);
				}
				filterPopup.ListBox.EndUpdate();
			}
			// This handler runs after the list is filled, so it can add or remove items. If the
			// list ends up empty, the popup is created but never shown.
			FilterPopupListBoxEventHandler fpeh = (FilterPopupListBoxEventHandler)Events[showFilterPopupListBox];
			if(fpeh != null) fpeh(this, new FilterPopupListBoxEventArgs(column, filterPopup.ListBox));
			if(filterPopup.ListBox.Items.Count == 0) return;
			filterPopup.ListBox.CreateControl();
			if (ci == null) ci = ViewInfo.GetGridColumnInfo(column);
			if(ci == null) return;
			// The popup is shown and focused before it is sized. Sizing measures the list's items,
			// and the list's control was created just above.
			filterPopup.Show();
			filterPopup.ListBox.Focus();
			Size sz = CalcFilterPopupSize(ci.Bounds.Width);
			// A scroll bar is expected only when there are more items than FilterPopupRowCount, so
			// its width is added only then.
			if(filterPopup.ListBox.Items.Count > FilterPopupRowCount) sz.Width += SystemInformation.VerticalScrollBarWidth; 
			filterPopup.ListBox.ClientSize = sz;
			filterPopup.ClientSize = filterPopup.ListBox.Size;
			filterPopup.SetMinSizes();
			// Two candidate anchors are handed to ControlUtils.CalcLocation: the point just below
			// the header, and a point 4 pixels above its top.
			Point p1 = GridControl.PointToScreen(new Point(ci.Bounds.X, ci.Bounds.Top - 4));
			Point p2 = GridControl.PointToScreen(new Point(ci.Bounds.X, ci.Bounds.Bottom));
			filterPopup.Location = ControlUtils.CalcLocation(p2, p1, filterPopup.ClientSize);
		}
		/// <summary>
		/// The height covers between 1 and FilterPopupRowCount rows, sized by the first item's
		/// rectangle. The width is the widest item text plus 2, capped at 600, but never narrower
		/// than w. For example, with FilterPopupRowCount 20, 35 items 16 pixels high, a widest text
		/// of 150.4 and w = 100, the result is Size(152, 320). The cap is applied before the
		/// Math.Max with w, so a column wider than 600 still sets the width.
		/// </summary>
		internal Size CalcFilterPopupSize(int w) {
			int count = Math.Min(FilterPopupRowCount, filterPopup.ListBox.Items.Count);
			if(count < 1) count = 1;
			Rectangle rItem = filterPopup.ListBox.GetItemRectangle(0);
			int h = count * rItem.Height;
			int width = 0;
			using(Graphics gr = GridControl.CreateGraphics()) {
				for(int n = 0; n < filterPopup.ListBox.Items.Count; n++) {
					object val = filterPopup.ListBox.Items[n];
					if(val == null) continue;
					width = Math.Max(width, Convert.ToInt32(gr.MeasureString(val.ToString(), filterPopup.ListBox.Font).Width) + 2);
				}
			}
			if(width > 600) width = 600;
			return new Size(Math.Max(width, w), h);
		}
		[DefaultValue(12)]
		[Category("Appearance")]
		[Localizable(true), XtraSerializableProperty]
		public virtual int IndicatorWidth {
			get { return indicatorWidth; }
			set {
				// Values below 4 are raised to 4.
				if(value < 4) value = 4;
				if(IndicatorWidth == value) return;
				indicatorWidth = value;
				LayoutChanged();
			}
		}
		[DefaultValue(-1)]
		[Category("Appearance")]
		[Localizable(true), XtraSerializableProperty]
		public virtual int ColumnPanelRowHeight {
			get { return columnPanelRowHeight; }
			set {
				// Any value below -1 is clamped to -1, which is also the default.
				if(value < -1) value = -1;
				if(ColumnPanelRowHeight == value) return;
				columnPanelRowHeight = value;
				LayoutChanged();
			}
		}
		[DefaultValue(ScrollVisibility.Auto), XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public ScrollVisibility HorzScrollVisibility {
			get { return horzScrollVisibility; }
			set {
				if(HorzScrollVisibility == value) return;
				horzScrollVisibility = value;
				LayoutChanged();
			}
		}
		[DefaultValue(ScrollVisibility.Auto), XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public ScrollVisibility VertScrollVisibility {
			get { return vertScrollVisibility; }
			set {
				if(VertScrollVisibility == value) return;
				vertScrollVisibility = value;
				LayoutChanged();
			}
		}
		[DefaultValue(-1), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public int RowHeight {
			get { return rowHeight; }
			set {
				// Negative values collapse to -1, the default, and values above 200 are capped at
				// 200.
				if(value < 0) value = -1;
				if(value > 200) value = 200;
				if(RowHeight != value) {
					rowHeight = value;
					LayoutChanged();
				}
			}
		}
		[DefaultValue(-1), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public int GroupRowHeight {
			get { return groupRowHeight; }
			set {
				// Same clamping as RowHeight, but the upper limit is 100.
				if(value < 0) value = -1;
				if(value > 100) value = 100;
				if(GroupRowHeight != value) {
					groupRowHeight = value;
					LayoutChanged();
				}
			}
		}
		[DefaultValue(7), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public int CustomizationRowCount {
			get { return customizationRowCount; }
			// Clamped to 3..30. A change resizes an open customization form instead of calling
			// LayoutChanged.
			set {
				if(value < 3) value = 3;
				if(value > 30) value = 30;
				if(customizationRowCount != value) {
					customizationRowCount = value;
					if(CustomizationForm != null) CustomizationForm.UpdateSize();
				}
			}
		}
		[DefaultValue("{0}: {1} {2}"), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public string GroupFormat {
			get { return groupFormat; }
			set { 
				if(GroupFormat != value) {
					groupFormat = value;
					LayoutChanged();
				}
			}
		}
		[DefaultValue("")]
		[TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid.Design")]
		[XtraSerializableProperty]
		[Category("Appearance")]
		public string VertScrollTipFieldName { 
			get { return vertScrollTipFieldName; }
			set {
				// Null is stored as "", so the getter never returns null. Changing this property
				// doesn't call LayoutChanged.
				if(value == null) value = "";
				if(VertScrollTipFieldName == value) return;
				vertScrollTipFieldName = value;
			}
		}
		[DefaultValue("")]
		[Category("Appearance")]
		[TypeConverter("DevExpress.XtraGrid.TypeConverters.FieldNameTypeConverter, DevExpress.XtraGrid.Design")]
		[XtraSerializableProperty]
		public string PreviewFieldName {
			get { return previewFieldName; }
			// Null is stored as "". previewFieldHandle is reset to -1 whenever the name changes,
			// so it has to be looked up again for the new field.
			set {
				if(value == null) value = "";
				if(PreviewFieldName == value) return;
				previewFieldName = value;
				previewFieldHandle = -1;
				LayoutChanged();
			}
		}
		[DefaultValue("Drag a column header here to group by that column"), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public string GroupPanelText {
			get { return groupPanelText; }
			set {
				if(GroupPanelText == value) return;
				groupPanelText = value;
				LayoutChanged();
			}
		}
		[DefaultValue(GroupFooterShowMode.VisibleIfExpanded), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public GroupFooterShowMode GroupFooterShowMode {
			get { return groupFooterShowMode; }
			set {
				if(value == GroupFooterShowMode) return;
				groupFooterShowMode = value;
				LayoutChanged();
			}
		}
		[DefaultValue(1), XtraSerializableProperty]
		[Category("Appearance")]
		[Localizable(true)]
		public int PreviewLineCount {
			get { return previewLineCount; }
			set {
				// Values below 1 are raised to 1.
				if(value < 1) value = 1;
				if(previewLineCount != value) {
					previewLineCount = value;
					LayoutChanged();
				}
			}
		}
		internal virtual bool ShouldSerializeViewOptions() { return ViewOptions != DefaultViewOptions; }
		[Editor(typeof(AttributesEditor), typeof(UITypeEditor)), XtraSerializableProperty]
		[Category("Appearance"), Localizable(true)]
		public ViewOptionsFlags ViewOptions { 
			get { return viewOptions; }
			// DataManager.ShowNewItemRow is synced from the new flags before the layout is
			// recalculated.
			set {
				if(ViewOptions != value) {
					viewOptions = value;
					DataManager.ShowNewItemRow = IsShowNewItemRow;
					LayoutChanged();
				}
			}
		}
		internal virtual bool ShouldSerializeMenuOptions() { return MenuOptions != DefaultMenuOptions; }
		[Editor(typeof(AttributesEditor), typeof(UITypeEditor))]
		[XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public MenuOptionsFlags MenuOptions {
			// Only stores the flags. No layout update is triggered.
			get { return menuOptions; }
			set {
				if(MenuOptions != value) {
					menuOptions = value;
				}
			}
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(false)]
		public ViewStyleHashtable PrintStyles { get { return printStyles; } }
		[Editor("DevExpress.XtraGrid.Utils.GridStylesEditor, DevExpress.XtraGrid.Design", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("Appearance"), Browsable(false)]
		public override ViewStyles ViewStyles { get { return viewStyles; } }
		[DefaultValue(-1), XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public int BestFitMaxRowCount {
			get { return bestFitMaxRowCount; }
			// Any negative value is stored as -1. The setter calls neither a change check nor
			// LayoutChanged.
			set {
				if(value < 0) value = -1;
				bestFitMaxRowCount = value;
			}
		}
		[DefaultValue(-1), XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public int FilterPopupMaxRecordsCount {
			get { return filterPopupMaxRecordsCount; }
			// Passed as the record limit to GetUniqueColumnValues when the filter popup is filled.
			// Negative input is stored as -1, the default.
			set {
				if(value < 0) value = -1;
				filterPopupMaxRecordsCount = value;
			}
		}
		[DefaultValue(20), XtraSerializableProperty]
		[Category("Behavior"), Localizable(true)]
		public int FilterPopupRowCount {
			get { return filterPopupRowCount; }
			// Clamped to 4..100. CalcFilterPopupSize uses it as the maximum number of visible
			// rows, and ShowFilterPopup compares against it to decide on a scroll bar.
			set {
				if(value < 4) value = 4;
				if(value > 100) value = 100;
				filterPopupRowCount = value;
			}
		}
		[Browsable(false)]
		public int FilteredColumnsCount { 
			// Recounted on each read by scanning every column for a filter type other than None.
			get {
				int cnt = 0;
				foreach(GridColumn column in Columns) {
					if(column.FilterInfo.Type != ColumnFilterType.None) cnt++;
				}
				return cnt;
			}
		}
		[Browsable(false)]
		public string RowFilter { 
			get {
				// Returns "" instead of querying the data controller when it isn't ready.
				if(!DataController.IsReady) return "";
				return DataController.RowFilter;
			}
		}
		[Browsable(false)]
		public override bool IsEditing { 
			get { return State == GridState.Editing; }
		}
		[Browsable(false)]
		public override bool CanShowEditor { 
			get { return IsBehaviorOption(BehaviorOptionsFlags.Editable) && base.CanShowEditor; } 
		}
		[Browsable(false)]
		public CustomizationForm CustomizationForm { 
			get { return customizationForm; }
		}
		[Browsable(false)]
		public virtual int DefaultRelationIndex { 
			get { return 0; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override object EditingValue {
			// Null unless the view is in the Editing state and an editor exists.
			get {
				if(!IsEditing || ActiveEditor == null) return null;
				return base.EditingValue;
			}
			set {
				base.EditingValue = value;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override GridColumn FocusedColumn { 
			get { return _focusedColumn; }
			// The editor is closed before the focused column changes, so any open edit ends in the
			// old column. The view info of both the old cell and the new cell in the focused row
			// is updated, and only then is the change event raised.
			set {
				if(FocusedColumn == value) return;
				GridColumn oldFocusedColumn = _focusedColumn;
				CloseEditor();
				_focusedColumn = value;
				if(value != null) MakeColumnVisible(value);
				InvalidateRow(FocusedRowHandle);
				UpdateCellViewInfo(FocusedRowHandle, oldFocusedColumn, Point.Empty);
				UpdateCellViewInfo(FocusedRowHandle, _focusedColumn, Point.Empty);
				DoFocusedColumnChanged(oldFocusedColumn, FocusedColumn);
			}
		}
		[Browsable(false)]
		public bool FocusedRowModified { get { return EditingValueModified | DataManager.IsEditingMode; } }
		[Browsable(false)]
		public bool IsAutoCalcPreviewLineCount { get { return (ViewOptions & ViewOptionsFlags.AutoCalcPreviewLineCount) != 0; } }
		[Browsable(false)]
		public bool IsAutoWidth { get { return (ViewOptions & ViewOptionsFlags.AutoWidth) != 0; } }
		[Browsable(false)]
		public override bool IsFocusedView { 
			get { 
				// The view counts as focused only when it is the grid's keyboard focus view. In
				// addition, the grid, its editor, or the filter popup's list must hold the focus.
				if(GridControl.KeyboardFocusView == this && (GridControl.Focused || IsEditorFocused || (filterPopup != null && filterPopup.IsFilterFocused))) return true; 
				return false;
			}
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsMultiSelect { get { return IsBehaviorOption(BehaviorOptionsFlags.MultiSelect); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowColumns {  get { return IsViewOption(ViewOptionsFlags.ShowColumns); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowDetailButtons { 
			get { return IsBehaviorOption(BehaviorOptionsFlags.EnableMasterViewMode) && IsViewOption(ViewOptionsFlags.ShowDetailButtons) && GetRelationCount(InvalidRowHandle) > 0; } 
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowFilterPanel { get { return IsViewOption(ViewOptionsFlags.ShowFilterPanel) && (FilteredColumnsCount > 0 || DataController.RowFilter.Length > 0); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowFooter {  get { return IsViewOption(ViewOptionsFlags.ShowFooter); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowGroupedColumns { get { return IsViewOption(ViewOptionsFlags.ShowGroupedColumns); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowGroupPanel { get { return IsViewOption(ViewOptionsFlags.ShowGroupPanel);  } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowHorzLines { get { return IsViewOption(ViewOptionsFlags.ShowHorzLines); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowIndicator { get { return IsViewOption(ViewOptionsFlags.ShowIndicator); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  bool IsShowNewItemRow { get { return IsViewOption(ViewOptionsFlags.ShowNewItemRow); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowPreview { get { return IsViewOption(ViewOptionsFlags.ShowPreview); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsShowVertLines { get { return IsViewOption(ViewOptionsFlags.ShowVertLines); } }
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsSingleFocusStyle { get { return IsViewOption(ViewOptionsFlags.SingleFocusStyle); } }
		[Browsable(false)]
		public override bool IsZoomedView { 
			// True only for a detail view that the grid currently uses as its default view.
			get { return IsDetailView && GridControl.DefaultView == this; }
		}
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public  int LeftCoord {
			get { return leftCoord; }
			set {
				// Clamped to 0..ColumnTotalWidth, with the upper bound applied first. The editor
				// is closed before the horizontal offset changes, and DoLeftCoordChanged runs only
				// on an actual change.
				if(value > ViewInfo.ViewRects.ColumnTotalWidth) value = ViewInfo.ViewRects.ColumnTotalWidth;
				if(value < 0) value = 0;
				if(LeftCoord != value) {
					CloseEditor();
					leftCoord = value;
					DoLeftCoordChanged();
				}
			}
		}
	}
}
