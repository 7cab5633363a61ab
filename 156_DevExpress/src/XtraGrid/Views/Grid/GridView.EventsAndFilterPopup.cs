/*
 * Holds part of GridView: the static keys for its events, default print styles, style name tables,
 * an empty-row hit test, the event accessors, the FilterPopup form and GridSummaryComparer. Every
 * event accessor here stores and removes its handler in the component's Events list under its own
 * static key object, so one list serves all these events. FilterPopup is a small top-level window
 * around a list box whose first four items are fixed choices; Escape, losing focus or releasing
 * the mouse in it calls back into GridView.HideFilterPopup. GridSummaryComparer orders
 * DictionaryEntry values by the Index of their GridSummaryItem key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Repository;
namespace DevExpress.XtraGrid.Views.Grid {
	#region GridView
	public partial class GridView : ColumnView {
		#region Events
			/// <summary>
			/// Each of these objects serves only as an identity key for Events.AddHandler and
			/// Events.RemoveHandler; they are matched by reference, and their contents are never
			/// read.
			/// </summary>
			static readonly object customDrawHeader = new object();
			static readonly object customDrawGroupPanel = new object();
			static readonly object customDrawColumnHeader = new object();
			static readonly object customDrawRowIndicator = new object();
			static readonly object customDrawCell = new object();
			static readonly object customDrawRowFooterCell = new object();
			static readonly object customDrawFooterCell = new object();
			static readonly object customDrawRowPreview = new object();
			static readonly object customDrawGroupRow = new object();
			static readonly object customDrawRowFooter = new object();
			static readonly object customDrawFooter = new object();
			static readonly object groupLevelStyle = new object();
			static readonly object rowCellStyle = new object();
			static readonly object masterRowEmpty = new object();
			static readonly object masterRowOnExpanding = new object();
			static readonly object masterRowOnExpanded = new object();
			static readonly object masterRowOnCollapsing = new object();
			static readonly object masterRowOnCollapsed = new object();
			static readonly object groupRowExpanding = new object();
			static readonly object groupRowExpanded = new object();
			static readonly object groupRowCollapsing = new object();
			static readonly object groupRowCollapsed = new object();
			static readonly object masterRowGetLevelDefaultView = new object();
			static readonly object masterRowGetChildList = new object();
			static readonly object masterRowGetRelationName = new object();
			static readonly object masterRowGetRelationCount = new object();
			static readonly object leftCoordChanged = new object();
			static readonly object topRowChanged = new object();
			static readonly object columnFilterChanged = new object();
			static readonly object selectionChanged = new object();			
			static readonly object customRowCellEdit = new object();
			static readonly object gridMenuItemClick = new object();
			static readonly object showGridMenu = new object();
			static readonly object showFilterPopupListBox = new object();
			static readonly object customFilterDialog = new object();
			static readonly object calcRowHeight = new object();
			static readonly object customSummaryCalculate = new object();
			static readonly object customSummaryExists = new object();
			static readonly object calcPreviewText = new object();
			static readonly object calcVertScrollTip = new object();
			static readonly object beforeRowSelect = new object();
			static readonly object populateNullCell = new object();
		#endregion Events
		#region Print Defaults
		/// <summary>
		/// Eight print styles, each with a style name, fore color, back color and horizontal
		/// alignment; all but "Lines" also give vertical alignment, the default options, three
		/// flags and an empty string, passed through to StyleDefaults unchanged.
		/// </summary>
		static DevExpress.Utils.StyleDefaults[] defaultPrintStyles = new DevExpress.Utils.StyleDefaults[] {
																												new DevExpress.Utils.StyleDefaults("HeaderPanel", Color.Black, Color.Silver, HorzAlignment.Center, VertAlignment.Center, DevExpress.Utils.ViewStyle.DefaultStyleOptions, false, false, true, ""),
																												new DevExpress.Utils.StyleDefaults("Row", Color.Black, Color.White, HorzAlignment.Default, VertAlignment.Center, DevExpress.Utils.ViewStyle.DefaultStyleOptions, false, false, false, ""),
																												new DevExpress.Utils.StyleDefaults("GroupRow", Color.Black, Color.Gainsboro, HorzAlignment.Near, VertAlignment.Center, DevExpress.Utils.ViewStyle.DefaultStyleOptions, false, false, true, ""),
																												new DevExpress.Utils.StyleDefaults("Lines", Color.DarkGray, Color.DarkGray, HorzAlignment.Default),
																												new DevExpress.Utils.StyleDefaults("Preview", Color.DimGray, Color.White, HorzAlignment.Near, VertAlignment.Top, DevExpress.Utils.ViewStyle.DefaultStyleOptions, true, false, true, ""),
																												new DevExpress.Utils.StyleDefaults("FilterPanel", Color.White, Color.Gray, HorzAlignment.Near, VertAlignment.Top, DevExpress.Utils.ViewStyle.DefaultStyleOptions, true, false, true, ""),
																												new DevExpress.Utils.StyleDefaults("FooterPanel", Color.Black, Color.DarkGray, HorzAlignment.Far, VertAlignment.Center, DevExpress.Utils.ViewStyle.DefaultStyleOptions, true, false, true, ""),
																												new DevExpress.Utils.StyleDefaults("GroupFooter", Color.Black, Color.LightGray, HorzAlignment.Far, VertAlignment.Center, DevExpress.Utils.ViewStyle.DefaultStyleOptions, false, false, true, "")
																											 };
		#endregion
		#region Collectors
		/// <summary>
		/// Twenty-five style names, in this fixed order.
		/// </summary>
		static string[] defaultStyleNames = new string[] {
															"HeaderPanel", "GroupPanel",  "FooterPanel",  "Row",
															"GroupRow",    "EvenRow",     "OddRow",       "HorzLine",
															"VertLine",    "Preview",     "PressedColumn","FocusedRow", 
															"FocusedCell", "GroupButton", "DetailTip",  "FocusedGroup", 
															"FilterPanel", "GroupFooter", "Empty",        "SelectedRow",
															"HideSelectionRow", "ColumnFilterButton", "ColumnFilterButtonPressed", "FilterButton", 
															"FilterButtonPressed"};
		/// <summary>
		/// Six row-related names, each of which also appears in defaultStyleNames.
		/// </summary>
		internal static string[] rowStyleNames = new string[] { "EvenRow", "OddRow", "FocusedCell", "FocusedRow", "SelectedRow", "HideSelectionRow" };
		#endregion
	    #region Init
		/// <summary>
		/// True only when ViewInfo's hit test at p gives GridHitTest.EmptyRow; p is passed to
		/// CalcHitInfo unchanged, so it must be in the coordinates that CalcHitInfo works in.
		/// </summary>
		public bool IsEmptyRow(Point p) {
			return ViewInfo.CalcHitInfo(p).HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.EmptyRow;
		}
		#endregion
		#region Events
		/// <include file='Doc/GridView.xml' path='doc/GridView/MasterRowGetRelationCount/event[@Name="GridView"]/*'/>
		[Category("MasterDetail")]
		public event MasterRowGetRelationCountEventHandler MasterRowGetRelationCount { add { Events.AddHandler(masterRowGetRelationCount, value); } remove { Events.RemoveHandler(masterRowGetRelationCount, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CustomRowCellEdit/event[@Name="GridView"]/*'/>
		[Category("Editor")]
		public event CustomRowCellEditEventHandler CustomRowCellEdit 	{ add { Events.AddHandler(customRowCellEdit, value); } remove { Events.RemoveHandler(customRowCellEdit, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/LeftCoordChanged/event[@Name="GridView"]/*'/>
		[ Category("Property Changed") ]
		public event EventHandler LeftCoordChanged						{ add { Events.AddHandler(leftCoordChanged, value); } remove { Events.RemoveHandler(leftCoordChanged, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/TopRowChanged/event[@Name="GridView"]/*'/>
		[Category("Property Changed")]
		public event EventHandler TopRowChanged							{ add { Events.AddHandler(topRowChanged, value); } remove { Events.RemoveHandler(topRowChanged, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/ColumnFilterChanged/event[@Name="GridView"]/*'/>
		[Category("Property Changed")]
		public event EventHandler ColumnFilterChanged					{ add { Events.AddHandler(columnFilterChanged, value); } remove { Events.RemoveHandler(columnFilterChanged, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/SelectionChanged/event[@Name="GridView"]/*'/>
		[Category("Property Changed")]
		public event SelectionChangedEventHandler SelectionChanged		{ add { Events.AddHandler(selectionChanged, value); } remove { Events.RemoveHandler(selectionChanged, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/GridMenuItemClick/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event GridMenuItemClickEventHandler GridMenuItemClick	{ add { Events.AddHandler(gridMenuItemClick, value); } remove { Events.RemoveHandler(gridMenuItemClick, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/ShowGridMenu/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event GridMenuEventHandler ShowGridMenu					{ add { Events.AddHandler(showGridMenu, value); } remove { Events.RemoveHandler(showGridMenu, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/ShowFilterPopupListBox/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event FilterPopupListBoxEventHandler ShowFilterPopupListBox { add { Events.AddHandler(showFilterPopupListBox, value); } remove { Events.RemoveHandler(showFilterPopupListBox, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CustomFilterDialog/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event CustomFilterDialogEventHandler CustomFilterDialog	{ add { Events.AddHandler(customFilterDialog, value); } remove { Events.RemoveHandler(customFilterDialog, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CalcRowHeight/event[@Name="GridView"]/*'/>
		public event RowHeightEventHandler CalcRowHeight				 { add { Events.AddHandler(calcRowHeight, value); } remove { Events.RemoveHandler(calcRowHeight, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CustomSummaryCalculate/event[@Name="GridView"]/*'/>
		public event CustomSummaryEventHandler CustomSummaryCalculate	 { add { Events.AddHandler(customSummaryCalculate, value); } remove { Events.RemoveHandler(customSummaryCalculate, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CustomSummaryExists/event[@Name="GridView"]/*'/>
		public event CustomSummaryExistEventHandler CustomSummaryExists	 { add { Events.AddHandler(customSummaryExists, value); } remove { Events.RemoveHandler(customSummaryExists, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CalcPreviewText/event[@Name="GridView"]/*'/>
		public event CalcPreviewTextEventHandler CalcPreviewText		 { add { Events.AddHandler(calcPreviewText, value); } remove { Events.RemoveHandler(calcPreviewText, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/CalcVertScrollTip/event[@Name="GridView"]/*'/>
		public event CalcPreviewTextEventHandler CalcVertScrollTip		 { add { Events.AddHandler(calcVertScrollTip, value); } remove { Events.RemoveHandler(calcVertScrollTip, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/GroupRowExpanded/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event RowEventHandler GroupRowExpanded					{ add { Events.AddHandler(groupRowExpanded, value); } remove { Events.RemoveHandler(groupRowExpanded, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/GroupRowCollapsed/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event RowEventHandler GroupRowCollapsed					{ add { Events.AddHandler(groupRowCollapsed, value); } remove { Events.RemoveHandler(groupRowCollapsed, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/GroupRowCollapsing/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event RowAllowEventHandler GroupRowCollapsing			{ add { Events.AddHandler(groupRowCollapsing, value); } remove { Events.RemoveHandler(groupRowCollapsing, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/GroupRowExpanding/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event RowAllowEventHandler GroupRowExpanding				{ add { Events.AddHandler(groupRowExpanding, value); } remove { Events.RemoveHandler(groupRowExpanding, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/BeforeRowSelect/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event BeforeRowSelectEventHandler BeforeRowSelect			{ add { Events.AddHandler(beforeRowSelect, value); } remove { Events.RemoveHandler(beforeRowSelect, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/PopulateNullCell/event[@Name="GridView"]/*'/>
		[Category("Behavior")]
		public event PopulateNullCellEventHandler PopulateNullCell			{ add { Events.AddHandler(populateNullCell, value); } remove { Events.RemoveHandler(populateNullCell, value); } }
		/// <include file='Doc/GridView.xml' path='doc/GridView/BeforeSort/event[@Name="GridView"]/*'/>
		[Category("Sorting")]
		public event EventHandler BeforeSort {add { Events.AddHandler(beforeSort, value); } remove { Events.RemoveHandler(beforeSort, value); } } static readonly object beforeSort = new object();
		#endregion
		#region FilterPopup
		/// <summary>
		/// Top-level tool window for choosing a filter value for one column; it sends the chosen
		/// index and item back to GridView through HideFilterPopup.
		/// </summary>
		internal class FilterPopup : Form {
			GridView gridView;
			public ListBox ListBox;
			/// <summary>
			/// Column the popup filters; focus loss and mouse up pass it to HideFilterPopup, while
			/// Escape passes null.
			/// </summary>
			internal GridColumn column;
			internal FilterPopup(GridView gridView, GridColumn column) {
				this.column = column;
				this.ListBox = new ListBox();
				// With IntegralHeight off, the list box keeps the exact height it is given instead
				// of snapping to whole rows.
				this.ListBox.IntegralHeight = false;
				this.ListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
				// The list box starts with empty bounds and no dock, so it shows nothing until its
				// bounds are set.
				this.ListBox.Bounds = Rectangle.Empty;
				this.ListBox.Font = this.Font;
				// The first four items are fixed choices at indexes 0 to 3, and each wraps an
				// inner FilterItem whose value is the same number, 0 for "(All)" up to 3 for
				// "(NonBlanks)".
				this.ListBox.Items.Add(new FilterItem("(All)", new FilterItem("", 0)));
				this.ListBox.Items.Add(new FilterItem("(Custom)", new FilterItem("", 1)));
				this.ListBox.Items.Add(new FilterItem("(Blanks)", new FilterItem("", 2)));
				this.ListBox.Items.Add(new FilterItem("(NonBlanks)", new FilterItem("", 3)));
				this.MinimumSize = new Size(10, 10);
				this.gridView = gridView;
				this.StartPosition = FormStartPosition.Manual;
				// The form starts at (-1000,-1000) with a 10 by 10 size, so it stays out of sight
				// until it is moved and resized.
				this.Location = new Point(-1000, -1000);
				this.Size = new Size(10, 10);
				this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
				this.ShowInTaskbar = false;
				this.TopMost = true;
				this.TopLevel = true;
				// With no control box the sizable tool window frame has no close or system
				// buttons, so the handlers below are the only ways the popup closes itself.
				this.ControlBox = false;
				this.Controls.Add(ListBox);
				// Escape, focus loss and mouse up in the list box all route to HideFilterPopup.
				this.ListBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
				this.ListBox.LostFocus += new EventHandler(this.OnLostFocus);
				this.ListBox.MouseUp += new MouseEventHandler(this.OnListBoxMouseUp);
			}
			private GridView GridView { get { return gridView; }}
		
			public bool IsFilterFocused {
				// True while either the form or its list box has focus.
				get { return this.Focused || ListBox.Focused; }
			}
			protected override bool IsInputKey(Keys keyData){
				// Returning true for every key makes the form treat all keys, including arrows,
				// Tab and Escape, as input keys instead of dialog navigation keys.
				return true;
			}
			protected void OnKeyDown(object sender, KeyEventArgs e) {
				if(e.KeyCode == Keys.Escape) {
					// Escape closes the popup with a null column.
					GridView.HideFilterPopup(null);
				}
			}
			protected void OnLostFocus(object sender, System.EventArgs e) {
				// Focus moving from the form into its own list box also raises LostFocus, so the
				// popup is hidden only when the list box is not the focused control.
				if(!ListBox.Focused) {
					GridView.HideFilterPopup(column);
				}
			}
			protected void OnListBoxMouseUp(object sender, MouseEventArgs e) {
				// A mouse up that arrives while the form is being disposed is ignored, so
				// HideFilterPopup is not called from a dying popup.
				if(this.Disposing) return;
				// SelectedIndex is -1 and SelectedItem is null when nothing is selected; indexes 0
				// to 3 mean the fixed choices added in the constructor.
				GridView.HideFilterPopup(column, ListBox.SelectedIndex, ListBox.SelectedItem);
			}
			protected override void OnLostFocus(EventArgs e) {
				// The form's own LostFocus goes through the same handler as the list box's
				// LostFocus.
				OnLostFocus(this, e);
			}
			internal void SetMinSizes() {
				// Setting both limits to the current size stops the user from resizing the popup
				// any further.
				this.MinimumSize = this.MaximumSize = this.Size;
			}
		}
		#endregion
		#region GridSummaryComparer
		/// <summary>
		/// IComparer for sorting summary entries by their item index.
		/// </summary>
		class GridSummaryComparer : IComparer  {
			#region IComparer Members
			int IComparer.Compare(object a, object b) {
				// The same reference, including two nulls, compares equal; a single null sorts
				// before any entry.
				if ( a == b ) return 0; 
				if (a == null) return -1; if (b == null) return 1;
				// Each argument must be a boxed DictionaryEntry whose Key is a GridSummaryItem; a
				// wrong type fails the unboxing cast, and a key of another type leaves ai or bi
				// null.
				GridSummaryItem ai =  (((DictionaryEntry)a).Key as GridSummaryItem);
				GridSummaryItem bi = (((DictionaryEntry)b).Key as GridSummaryItem);
				// Indexes 3 and 1 give a positive result, so the item with index 1 sorts first.
				return Comparer.Default.Compare(ai.Index, bi.Index);
			}
			#endregion	
		}
		#endregion
	}
	#endregion
}
