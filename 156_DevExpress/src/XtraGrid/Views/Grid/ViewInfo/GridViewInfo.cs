/*
 * Data holders for a grid view's layout: rectangles for the view's regions, plus per-row,
 * per-cell, per-column and per-footer records, hit-test results and drag-arrow positions. They are
 * mutable bags of fields with little behavior. Their constructors reset them to empty rectangles,
 * zero, false, null or fixed marker values. GridViewRects, GridRowFooters, GridRowFooterInfo and
 * GridHitInfo expose Clear so one instance can be reset and reused. Each GridRowInfo owns a
 * GridRowFooters list and keeps its cells, lines and indents in untyped ArrayLists.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Scrolling;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.XtraGrid.Views.BandedGrid.Registrator;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Controls;
using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Drawing;
using DevExpress.Images;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Controls;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Frames;
using DevExpress.Skins;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	#region GridViewRects
	/// <summary>
	/// Screen areas of the view, plus three integer measures. Clone copies all sixteen fields into
	/// a new instance. Rectangle is a value type, so the clone shares no state with the source.
	/// </summary>
	public class GridViewRects : ICloneable {
		public Rectangle ClipRectangle;
		public Rectangle Window;
		public Rectangle Client;
		public Rectangle Header;
		public Rectangle GroupPanel;
		public Rectangle ColumnPanel;
		public Rectangle Rows;
		public Rectangle FilterPanel;
		public Rectangle Footer;
		public Rectangle NewItem;
        public int ColumnTotalWidth;
		public int IndicatorWidth;
		public int RowsTotalHeight;
		public Rectangle FooterTotal;
		public Rectangle NewItemTotal;
		public Rectangle EmptyRows;

		public GridViewRects() {
			Clear();
		}
		
		public void Clear(){
			Client = Rectangle.Empty;
			// Client is set first and the chain copies it into every other rectangle, so all of
			// them become Rectangle.Empty; moving this line after the first would copy whatever
			// Client held before.
			Header = FilterPanel = ClipRectangle = Window = EmptyRows = GroupPanel = ColumnPanel = Rows = Footer = NewItem = FooterTotal = NewItemTotal = Client;
			ColumnTotalWidth = 0;
            IndicatorWidth = 0;
            RowsTotalHeight = 0;
		}

		/// <summary>
		/// Both properties take the indicator strip off the column panel; with ColumnPanel.Left 10,
		/// Width 300 and IndicatorWidth 20, ColumnPanelLeft is 30 and ColumnPanelWidth 280, and the
		/// width goes negative if IndicatorWidth exceeds the panel width.
		/// </summary>
		public int ColumnPanelLeft { get { return ColumnPanel.Left + IndicatorWidth; } }
		public int ColumnPanelWidth { get { return ColumnPanel.Width - IndicatorWidth; } }

		#region ICloneable Members
		public object Clone() {
			GridViewRects r = new GridViewRects();
			r.Client = Client;
			r.ClipRectangle = ClipRectangle;
			r.ColumnPanel = ColumnPanel;
			r.ColumnTotalWidth = ColumnTotalWidth;
			r.EmptyRows = EmptyRows;
			r.FilterPanel = FilterPanel;
			r.Footer = Footer;
			r.FooterTotal = FooterTotal;
			r.GroupPanel = GroupPanel;
			r.IndicatorWidth = IndicatorWidth;
			r.NewItem = NewItem;
			r.NewItemTotal = NewItemTotal;
			r.Rows = Rows;
            r.RowsTotalHeight = RowsTotalHeight;
			r.Window = Window;
            r.Header = Header;
            return r;
		}
		#endregion
	}
	#endregion
	#region GridCellInfo
	/// <summary>
	/// Layout record for a single cell; the parameterless constructor gives a null column, row
	/// handle 0, an empty rectangle and no style.
	/// </summary>
	public class GridCellInfo {
		public Rectangle CellRect;
		public Rectangle CellValueRect;
		public Rectangle CellIndentRect;
		public Rectangle CellButtonRect;
		public GridColumnInfo ColumnInfo;
		public int RowHandle;
        public object CellValue;
		public DevExpress.Utils.ViewStyle Style;
		public DevExpress.Utils.ViewStyle RealStyle;
		public PersistentBaseEdit Persistent;
		public BaseEditViewInfo ViewInfo;

		public GridCellInfo() : this(null, 0, Rectangle.Empty, null) {}
		public GridCellInfo(GridColumnInfo column, int rowHandle, Rectangle rect, DevExpress.Utils.ViewStyle style) {
			Persistent = null;
			ViewInfo = null;
            CellValue = null;
			// The value area starts as the whole cell, while the indent and button areas start
			// empty.
			CellValueRect = CellRect = rect;
			CellIndentRect = CellButtonRect = Rectangle.Empty;
			RowHandle = rowHandle;
			ColumnInfo = column;
			// The style passed in is kept as RealStyle, and Style stays null until something
			// assigns it.
			RealStyle = style;
			Style = null;
		}
	}
	#endregion
	#region LineInfo
	/// <summary>
	/// A rectangle with a style, used for lines stored in a row; the two constructors differ only
	/// in taking a Rectangle or its four coordinates.
	/// </summary>
	internal class LineInfo {
		public Rectangle Rect;
		public DevExpress.Utils.ViewStyle Style;

		public LineInfo(Rectangle r, DevExpress.Utils.ViewStyle lineStyle) {
			Rect = r;
			Style = lineStyle;
		}

		public LineInfo(int x, int y, int width, int height, DevExpress.Utils.ViewStyle lineStyle) {
			Rect = new Rectangle(x, y, width, height);
			Style = lineStyle;
		}
	}
	#endregion
	#region GridRowInfo
	/// <summary>
	/// Layout record for one row. Lines receives LineInfo entries through AddLineInfo; Cells and
	/// Indents are plain lists with no type checking.
	/// </summary>
	public class GridRowInfo {
		public GridRowFooters RowFooters;
		public ConditionInfo ConditionInfo;

		public ArrayList Cells;
		public ArrayList Lines;
		public ArrayList Indents;

		public Rectangle RowRect;
		public Rectangle TotalRowRect;
		public Rectangle ButtonRect;
		public Rectangle DataRect;
		public Rectangle PreviewRect;
		public Rectangle IndentRect;
		public Rectangle DetailRect;
		public Rectangle DetailIndentRect;
		public Rectangle DetailIndicatorRect;
		public Rectangle IndicatorRect;

		public int RowHandle;
		public int VisibleIndex;
		public bool IsGroupRow, IsNewItemRow, GroupExpanded, 
			IsMasterRow, MasterRowExpanded, IsMasterRowEmpty;

		public bool HideFooter;

		public int Level;
		public int Indent, PreviewIndent;

		public string DisplayText;
		public string PreviewText;
		public DevExpress.Utils.ViewStyle Style;
		public DevExpress.Utils.ViewStyle PreviewStyle;
		public GridRowInfo() {
			ConditionInfo = new ConditionInfo();
			Cells = new ArrayList();
			Lines = new ArrayList();
			Indents = new ArrayList();
			RowRect = Rectangle.Empty;
			RowFooters = new GridRowFooters();
			// Every area copies RowRect, which was set to Rectangle.Empty just above; that
			// assignment must stay first or these would copy a default value instead.
			DetailIndicatorRect = IndicatorRect = PreviewRect = DetailIndentRect = TotalRowRect = DetailRect = IndentRect = DataRect = ButtonRect = RowRect;
			IsGroupRow = false; 
			IsNewItemRow = false;
			MasterRowExpanded = GroupExpanded = false;
			IsMasterRow = false; 
			// IsMasterRowEmpty starts true, unlike the other flags, which all start false.
			IsMasterRowEmpty = true;
			HideFooter = false;
			RowHandle = 0;
			Level = 0;
			PreviewIndent = Indent = 0;
			VisibleIndex = 0;
			PreviewStyle = Style = null;
		}

		/// <summary>
		/// Both overloads wrap the arguments in a LineInfo and append it to Lines. LineInfo is
		/// internal, so code outside the assembly sees these entries only as object.
		/// </summary>
		public void AddLineInfo(int x, int y, int width, int height, DevExpress.Utils.ViewStyle lineStyle) {
			Lines.Add(new LineInfo(x, y, width, height, lineStyle));
		}

		public void AddLineInfo(Rectangle r, DevExpress.Utils.ViewStyle lineStyle) {
			Lines.Add(new LineInfo(r, lineStyle));
		}
	}
	#endregion
	#region GridRowsInfo
	/// <summary>
	/// Holds row records in an untyped list that starts empty.
	/// </summary>
	public class GridRowsInfo {
		public ArrayList Rows;

		public GridRowsInfo() {
			Rows = new ArrayList();
		}
	}
	#endregion
	#region BaseObjectInfo
	/// <summary>
	/// Base for small hit or paint objects that only need bounds. GridColumnButton adds nothing to
	/// it, and GridColumnSortShape adds a sort order starting at None.
	/// </summary>
	public class BaseObjectInfo {
		public Rectangle Bounds;

		public BaseObjectInfo() {
			Bounds = Rectangle.Empty;
		}
	}
	#region GridColumnButton
	public class GridColumnButton : BaseObjectInfo {
		public GridColumnButton() {}
	}
	#endregion
	#region GridColumnSortShape
	public class GridColumnSortShape : BaseObjectInfo {
		public ColumnSortOrder SortOrder;

		public GridColumnSortShape() {
			SortOrder = ColumnSortOrder.None;
		}
	}
	#endregion
	#endregion
	#region GridColumnInfo
	/// <summary>
	/// Fields are internal, so only code in this assembly can set them; the public properties give
	/// read-only access elsewhere. A new instance is a Column-type entry with Near text alignment
	/// and no column.
	/// </summary>
	public class GridColumnInfo {
		internal Rectangle bounds, captionRect;
		internal GridColumn column;
		public DevExpress.Utils.ViewStyle Style;
		private ArrayList columnObjects;
		internal bool inGroup;
		internal DevExpress.Utils.HorzAlignment defaultCellTextAlignment;
		internal GridColumnInfoType type;
		public GridColumnInfo() {
			columnObjects = new ArrayList();
			column = null;
			inGroup = false;
			captionRect = bounds = Rectangle.Empty;
			type = GridColumnInfoType.Column;
			Style = null;
			defaultCellTextAlignment = HorzAlignment.Near;
		}

		public GridColumnInfoType Type { get { return type; } }
		/// <summary>
		/// Returns the live list, not a copy, so callers that add to it change this column info.
		/// </summary>
		public ArrayList ColumnObjects { get { return columnObjects; } }
		public GridColumn Column { get { return column; } }
		public Rectangle CaptionRect { get { return captionRect; } }
		public Rectangle Bounds { get { return bounds; } }
		public bool InGroup { get { return inGroup; } }
		public DevExpress.Utils.HorzAlignment DefaultCellTextAlignment {
			get {
				return defaultCellTextAlignment;
			}
		}
	}
	#region GridColumnsInfo
	public class GridColumnsInfo {
		public ArrayList Columns;
		public GridColumnsInfo() {
			this.Columns = new ArrayList();
		}
		/// <summary>
		/// Counts only entries whose Type is Column, so it can be smaller than Columns.Count. It
		/// walks the whole list on every call. A null entry throws NullReferenceException, and an
		/// entry of another type throws InvalidCastException.
		/// </summary>
		public int ColumnsCount {
			get {
				int result = 0;
				foreach(GridColumnInfo info in this.Columns) 
				{
					if(info.Type == GridColumnInfoType.Column) result ++;
				}
				return result;
			}
		}
	}
	#endregion
	#endregion
	#region FooterCellInfo
	/// <summary>
	/// A footer cell starts visible, with empty text, no value and no column.
	/// </summary>
	public class FooterCellInfo {
		public bool Visible;
		public string Text;
		public Rectangle CellRect;
		public GridColumnInfo ColumnInfo;
		public object Value;

		public FooterCellInfo() {
			Visible = true;
			Text = "";
			Value = null;
			CellRect = Rectangle.Empty;
			ColumnInfo = null;
		}
	}
	#endregion
	#region GridRowFooters
	/// <summary>
	/// An ArrayList of row footers that also carries their combined height, count and bounds.
	/// </summary>
	public class GridRowFooters : ArrayList {
		public int RowFootersHeight;
		public int RowFooterCount;
		public Rectangle RowFootersRect;

		public GridRowFooters() {
			Clear();
		}

		/// <summary>
		/// Removes the footer infos and resets the footer height, count and bounds to zero and empty.
		/// </summary>
		public virtual void Clear() {
			base.Clear();
			RowFootersRect = Rectangle.Empty;
			RowFootersHeight = 0;
			RowFooterCount = 0; 
		}

		/// <summary>
		/// Read-only typed indexer that hides the base one. An entry that is not a
		/// GridRowFooterInfo reads as null instead of throwing.
		/// </summary>
		public GridRowFooterInfo this[int index] { get { return base[index] as GridRowFooterInfo; } }
	}
	#endregion
	#region GridRowFooterInfo
	/// <summary>
	/// Cells must be created before Clear runs, because Clear calls Cells.Clear; reversing the two
	/// constructor lines would throw NullReferenceException.
	/// </summary>
	public class GridRowFooterInfo {
		public int Indent;
		public int Level;
		public int RowHandle;
		public ArrayList Cells;
		public Rectangle RowRect;
		public Rectangle IndicatorRect;
		
		public GridRowFooterInfo() {
			Cells = new ArrayList();
			Clear();
		}
		public virtual void Clear() {
			Level = Indent = 0;
			IndicatorRect = RowRect = Rectangle.Empty;
			RowHandle = -999999;
			Cells.Clear();
		}
	}
	#endregion
	#region GridHitInfo
	/// <summary>
	/// Result of locating a point in the view. Clear sets the point to (-1000, -1000), which
	/// IsValid treats as no result.
	/// </summary>
	public class GridHitInfo {
		public GridColumn Column;
		public int RowHandle;
		public GridHitTest HitTest;
		public Point HitPoint;
		public GridHitInfo() {
			Clear();
		}
		public void Clear() {
			Column = null;
			RowHandle = -1;
			HitTest = GridHitTest.None;
			HitPoint = new Point(-1000, -1000);
		}
		/// <summary>
		/// Only X is checked, so any point whose X is not -1000 counts as valid even if Y is -1000,
		/// and a real hit at X -1000 counts as invalid.
		/// </summary>
		public bool IsValid { get { return HitPoint.X != -1000; } }

		/// <summary>
		/// Each predicate first requires IsValid. A group panel column hit is both InGroupPanel and
		/// InGroupColumn. InColumn also needs a non-null Column, while InColumnPanel accepts edges
		/// and the empty panel without one.
		/// </summary>
		public bool InGroupPanel { get { return IsValid && (HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn || HitTest == GridHitTest.GroupPanelColumnFilterButton);  } }
		public bool InGroupColumn { get { return IsValid && (HitTest == GridHitTest.GroupPanelColumn || HitTest == GridHitTest.GroupPanelColumnFilterButton);  } }
		public bool InColumn { get { return IsValid  && Column != null && (HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnFilterButton);  } }
		public bool InColumnPanel { get { return IsValid  && (HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnEdge || HitTest == GridHitTest.ColumnPanel || HitTest == GridHitTest.ColumnFilterButton);  } }
		public bool InRowCell { get { return IsValid && (HitTest == GridHitTest.RowCell || HitTest == GridHitTest.CellButton);  } }
		/// <summary>
		/// InRow covers ten hit kinds, including cells, cell buttons, preview, indicator, detail
		/// areas and edges, so every InRowCell hit is also InRow.
		/// </summary>
		public bool InRow { get { return IsValid  && (HitTest == GridHitTest.Row || HitTest == GridHitTest.RowCell || HitTest == GridHitTest.RowPreview || HitTest == GridHitTest.RowGroupButton || HitTest == GridHitTest.RowIndicator || HitTest == GridHitTest.CellButton || HitTest == GridHitTest.RowDetail || HitTest == GridHitTest.RowDetailIndicator || HitTest == GridHitTest.RowDetailEdge || HitTest == GridHitTest.RowEdge);  } }
	}
	#endregion
	#region GridArrowsInfo
	/// <summary>
	/// Positions of two arrows and their area, plus a target index. A new instance is not valid and
	/// has NewIndex -1.
	/// </summary>
	internal class GridArrowsInfo {
		public bool Valid, InGroup;
		public int NewIndex;
		public Rectangle Arrow1, Arrow2, Rect;
		public GridArrowsInfo() {
			Rect = Arrow2 = Arrow1 = Rectangle.Empty;
			Valid = false;
			InGroup = false;
			NewIndex = -1;
		}
		/// <summary>
		/// InGroup is not compared, so two infos that differ only there count as equal. A null
		/// argument throws NullReferenceException.
		/// </summary>
		public bool IsEqual(GridArrowsInfo info) {
			return Rect == info.Rect && Arrow1 == info.Arrow1 && Arrow2 == info.Arrow2 && NewIndex == info.NewIndex && Valid == info.Valid;
		}
	}
	#endregion
}
