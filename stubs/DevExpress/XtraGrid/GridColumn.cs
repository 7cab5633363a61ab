// Stand-in, written for this project: a column of a grid view, with the members that the
// project's grid code (GridView, GridColumns, menus, painter, summaries) and its callers use.
// Position, grouping, sorting and filtering are kept by the owning view; the column asks the view
// and passes changes to it. Not the vendor's code.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns {
	// Orders columns for rebuilding the view's grouping and sorting: grouped columns by group
	// index, then sorted columns by sort index, then the rest in collection order.
	public class ColumnSortIndexComparer : System.Collections.IComparer {
		public int Compare(object a, object b) {
			GridColumn ca = (GridColumn)a, cb = (GridColumn)b;
			int ra = Rank(ca), rb = Rank(cb);
			if(ra != rb) return ra.CompareTo(rb);
			if(ra == 0 && ca.groupIndex != cb.groupIndex) return ca.groupIndex.CompareTo(cb.groupIndex);
			if(ra == 1 && ca.sortIndex != cb.sortIndex) return ca.sortIndex.CompareTo(cb.sortIndex);
			return ca.AbsoluteIndex.CompareTo(cb.AbsoluteIndex);
		}
		static int Rank(GridColumn c) {
			if(c.groupIndex >= 0) return 0;
			if(c.sortIndex >= 0 || c.sortOrder != ColumnSortOrder.None) return 1;
			return 2;
		}
	}

	[ToolboxItem(false), DesignTimeVisible(false)]
	public class GridColumn : Component {
		public const int DefaultWidth = 75;
		public const int DefaultMinWidth = 20;

		internal GridColumns columns;
		internal string name = string.Empty;
		internal int absoluteIndex = -1;
		internal int groupIndex = -1;
		internal int sortIndex = -1;
		internal int visibleIndex = -1;
		internal ColumnSortOrder sortOrder = ColumnSortOrder.None;
		internal int width = DefaultWidth;
		internal int visibleWidth = DefaultWidth;
		internal ColumnFilterInfo filterInfo = new ColumnFilterInfo();
		internal bool sortedBeforeGrouping;
		string fieldName = string.Empty;
		string caption = string.Empty;
		int minWidth = DefaultMinWidth;
		ColumnOptions options = ColumnOptions.CanSorted | ColumnOptions.CanGrouped | ColumnOptions.CanMoved |
			ColumnOptions.CanResized | ColumnOptions.CanFocused | ColumnOptions.CanFiltered | ColumnOptions.ShowInCustomizationForm;
		RepositoryItem columnEdit;
		IFormatProvider format, customFormat;
		string formatString = string.Empty;
		FormatTypeEnum formatType = FormatTypeEnum.None;
		ViewStyle style;
		string styleName = string.Empty;
		bool noCaption;
		GridColumnSummaryItem summaryItem;

		public GridColumn() {
			summaryItem = new GridColumnSummaryItem();
			summaryItem.ShowInColumn = this;
		}

		[Browsable(false)]
		public ColumnView ColumnView { get { return columns == null ? null : columns.ColumnView; } }
		[Browsable(false)]
		public GridColumns Collection { get { return columns; } }

		public string Name {
			get { return Site != null ? Site.Name : name; }
			set { name = value == null ? string.Empty : value; }
		}
		public string FieldName {
			get { return fieldName; }
			set {
				if(value == null) value = string.Empty;
				if(fieldName == value) return;
				fieldName = value;
				Changed();
			}
		}
		public string Caption {
			get { return caption; }
			set {
				if(value == null) value = string.Empty;
				if(caption == value) return;
				caption = value;
				Changed();
			}
		}
		[DefaultValue(false)]
		public bool NoCaption { get { return noCaption; } set { if(noCaption == value) return; noCaption = value; Changed(); } }

		// The handle of the data field the column shows, or -1 while no field matches.
		[Browsable(false)]
		public int ColumnHandle {
			get {
				ColumnView view = ColumnView;
				if(view == null || view.DataController == null || !view.DataController.IsReady) return -1;
				return view.DataController.Columns.GetColumnHandle(FieldName);
			}
		}
		[Browsable(false)]
		public Type ColumnType {
			get {
				int handle = ColumnHandle;
				if(handle < 0) return typeof(object);
				Type t = ColumnView.DataController.Columns[handle].Type;
				return t == null ? typeof(object) : t;
			}
		}
		// The position of the column in its collection.
		[Browsable(false)]
		public int AbsoluteIndex {
			get {
				if(columns == null) return -1;
				if(absoluteIndex < 0) absoluteIndex = columns.IndexOf(this);
				return absoluteIndex;
			}
		}

		public int VisibleIndex {
			get { return visibleIndex; }
			set {
				if(ColumnView == null) { visibleIndex = value < 0 ? -1 : value; return; }
				ColumnView.SetColumnVisibleIndexCore(this, value);
			}
		}
		public int GroupIndex {
			get { return ColumnView == null ? groupIndex : ColumnView.GetColumnGroupIndexCore(this); }
			set {
				if(ColumnView == null) { groupIndex = value < 0 ? -1 : value; return; }
				ColumnView.SetColumnGroupIndexCore(this, value);
			}
		}
		public ColumnSortOrder SortOrder {
			get { return ColumnView == null ? sortOrder : ColumnView.GetColumnSortOrderCore(this); }
			set {
				if(ColumnView == null) { sortOrder = value; return; }
				ColumnView.SetColumnSortOrderCore(this, value);
			}
		}
		[Browsable(false)]
		public int SortIndex {
			get { return ColumnView == null ? sortIndex : ColumnView.GetColumnSortIndexCore(this); }
			set { sortIndex = value < 0 ? -1 : value; }
		}

		public int Width {
			get { return width; }
			set {
				if(value < MinWidth) value = MinWidth;
				if(width == value) return;
				width = value;
				if(ColumnView != null) ColumnView.OnColumnSizeChangedCore(this);
			}
		}
		// The width the column is shown with; it differs from Width while the view stretches its
		// columns to fit.
		[Browsable(false)]
		public int VisibleWidth { get { return visibleWidth; } }
		public int MinWidth {
			get { return minWidth; }
			set {
				if(value < 0) value = 0;
				if(minWidth == value) return;
				minWidth = value;
				if(width < minWidth) Width = minWidth;
			}
		}

		public ColumnOptions Options {
			get { return options; }
			set {
				if(options == value) return;
				options = value;
				Changed();
			}
		}
		public bool IsOption(ColumnOptions option) { return (options & option) != 0; }
		// Cells of a read-only column open no editor; a read-only data field makes the column read-only too.
		[Browsable(false)]
		public bool ReadOnly {
			get {
				if(IsOption(ColumnOptions.ReadOnly) || IsOption(ColumnOptions.NonEditing)) return true;
				int handle = ColumnHandle;
				return handle >= 0 && ColumnView.DataController.Columns[handle].ReadOnly;
			}
		}

		public ColumnFilterInfo FilterInfo {
			get { return filterInfo; }
			set {
				if(value == null) value = new ColumnFilterInfo();
				if(ColumnView == null) { filterInfo = value; return; }
				ColumnView.ApplyColumnFilterCore(this, value);
			}
		}
		public void ClearFilter() { FilterInfo = new ColumnFilterInfo(); }

		// The editor the column's cells use; null means the view's default editor.
		public RepositoryItem ColumnEdit {
			get { return columnEdit; }
			set {
				if(columnEdit == value) return;
				columnEdit = value;
				Changed();
			}
		}
		[Browsable(false)]
		public PersistentBaseEdit ColumnEditProperties {
			get {
				if(ColumnEdit != null) return ColumnEdit.Properties;
				ColumnView view = ColumnView;
				return view == null || view.DefaultEdit == null ? null : view.DefaultEdit.Properties;
			}
		}

		public IFormatProvider Format { get { return format; } set { format = value; Changed(); } }
		public IFormatProvider CustomFormat { get { return customFormat; } set { customFormat = value; Changed(); } }
		public string FormatString { get { return formatString; } set { formatString = value == null ? string.Empty : value; Changed(); } }
		public FormatTypeEnum FormatType { get { return formatType; } set { formatType = value; Changed(); } }

		// The column's own cell style; null means the view's row styles.
		public ViewStyle Style {
			get {
				if(style == null && styleName.Length > 0 && ColumnView != null && ColumnView.GridControl != null)
					return ColumnView.GridControl.Styles[styleName];
				return style;
			}
			set { style = value; Changed(); }
		}
		// The name of a style of the grid control used as the column's style.
		public string StyleName { get { return styleName; } set { styleName = value == null ? string.Empty : value; Changed(); } }
		// Kept for designer code that assigns the style through this name. Read with no style set (Core.UI.WinForms
		// (182) sets the column's border colour on it), it gives a style of its own, which the stand-in does not draw.
		ViewStyle borderStyle;
		public ViewStyle BorderStyle { get { return Style ?? (borderStyle ?? (borderStyle = new ViewStyle())); } set { Style = value; } }

		// The total summary of this column.
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridColumnSummaryItem SummaryItem { get { return summaryItem; } }
		// The text of the column's total summary, or "" when it has none.
		[Browsable(false)]
		public string SummaryText {
			get {
				if(summaryItem.SummaryType == SummaryItemType.None) return string.Empty;
				return summaryItem.GetDisplayText(summaryItem.SummaryValue, false);
			}
		}

		// Widens or narrows the column to fit its header and cells.
		public void BestFit() {
			ColumnView view = ColumnView;
			if(view == null || !view.CanResizeColumn(this)) return;
			Width = Math.Max(view.GetColumnMinWidthCore(this), view.CalcColumnBestWidthCore(this));
		}

		// Copies the settings of this column to another one.
		public virtual void AssignTo(GridColumn column) {
			if(column == null) return;
			column.FieldName = FieldName;
			column.Caption = Caption;
			column.name = name;
			column.NoCaption = NoCaption;
			column.minWidth = MinWidth;
			column.width = Width;
			column.visibleWidth = VisibleWidth;
			column.Options = Options;
			column.ColumnEdit = ColumnEdit;
			column.Format = Format;
			column.CustomFormat = CustomFormat;
			column.FormatString = FormatString;
			column.FormatType = FormatType;
			column.style = style;
			column.StyleName = StyleName;
			column.visibleIndex = visibleIndex;
			column.groupIndex = GroupIndex;
			column.sortOrder = SortOrder;
			column.summaryItem.Assign(summaryItem);
		}

		void Changed() {
			if(columns != null) columns.Changed(this);
		}

		protected override void Dispose(bool disposing) {
			if(disposing && columns != null) {
				columns.DeleteColumn(this);
				columns = null;
			}
			base.Dispose(disposing);
		}

		public override string ToString() { return Caption.Length > 0 ? Caption : FieldName; }
	}
}
