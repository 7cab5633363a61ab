/*
 * Draws a row of sheared, parallelogram-shaped header cells, one for each row of a DataTable whose
 * "Filtered" column is true, starting from the room at the scroller's value. It turns mouse input
 * into hover highlighting, a room menu, expand/collapse clicks, auto-scrolling and range selection
 * events. Painting goes OnPaint, then DrawImage, then DrawRoom for each room, then DrawControls,
 * and it recomputes _fullyVisibleRooms and _allRightRoomsVisible. HitTest and the scroll button
 * rectangles read those values, so hit testing follows the last paint. Mouse handlers call
 * HitTest, update the hover fields through UpdateHoveredTargets, and invalidate only when
 * something changed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using DevExpress.XtraEditors;
using System.Drawing.Drawing2D;

namespace XV.UI {
	public delegate void RoomHeaderEventHandler();
	/// <summary>
	/// roomVisibleIndex is the position among the drawn rooms, so 0 is the room at the scroller's
	/// value; x and y are control coordinates.
	/// </summary>
	public delegate void RoomHeaderShowMenuHandler(int roomVisibleIndex, int x, int y);
	/// <summary>
	/// Both indexes are group indexes, meaning visible position plus scroller value; the end is -1
	/// when no room is hovered.
	/// </summary>
	public delegate void RoomHeaderSelectionHandler(int selStartGrpIdx, int selEndGrpIdx, bool doSelection);

	/// <summary>
	/// Draws the sheared room column headers shown above the grid.
	/// </summary>
	public class RoomHeaderControl : System.Windows.Forms.Control {

		/// <summary>
		/// Alpha of the Window-colored overlay painted over rooms whose "Visible" column is false.
		/// </summary>
		public const int DIM_ALPHA = 165;		// about 65% opaque
		/// <summary>
		/// Width of each expand/collapse cell; HitTest's literal thresholds 25 and 50 are one and
		/// two of these widths.
		/// </summary>
		public const int CONTROL_WIDTH = 25;	// Width of button column
		
		private const int ROOM_NAME_TEXT_TOP_OFFSET = 5;
		private const int ROOM_NAME_TEXT_LEFT_OFFSET = 15;
		private const int PATH_TEXT_RIGHT_OFFSET = 6;

		private const int MENU_ICON_RECT_LEFT_OFFSET = 3;
		private const int MENU_ICON_RECT_TOP_OFFSET = 4;
		private const int MENU_ICON_RECT_WIDTH = 10;
		private const int MENU_ICON_RECT_HEIGHT = 13;
		private const int MENU_ICON_WIDTH = 6;
		private const int MENU_ICON_HEIGHT = 12;

		/// <summary>
		/// Indexes into the four-point arrays built by GetRoomPoints and GetControlPts; this order
		/// traces the parallelogram's outline for FillPolygon.
		/// </summary>
		private const int POINT_BOTTOM_LEFT	= 0;
		private const int POINT_TOP_LEFT	= 1;
		private const int POINT_TOP_RIGHT	= 2;
		private const int POINT_BOTTOM_RIGHT= 3;

		#region Members
		private DataTable _groupsTable;
		private RoomHeaderScroller _scroller = null;
		private ToolTip _toolTip;

		/// <summary>
		/// Pixel x of the first drawn room's bottom-left corner; the expand/collapse cells sit to
		/// the left of it.
		/// </summary>
		private int _firstVisibleRoomXOffset;
		private int _roomWidth;
		private int _connectedGridHeaderHeight;
		/// <summary>
		/// Horizontal distance the top edge of every cell is shifted right relative to its bottom
		/// edge.
		/// </summary>
		private int _shear;
		private double _shearAngleDeg;
		private double _shearAngleRad;
		private bool _scrollBtnVisible = false;
		private bool _collapseBtnsVisible;
		/// <summary>
		/// Also decides whether the scroller's Maximum and LargeChange are driven from this control
		/// and whether scroll buttons are drawn.
		/// </summary>
		private bool _disconnected;	// when true, shift from header connected to the grid's columns
		private bool _showMenuIcon;

		/// <summary>
		/// Count of drawn rooms whose "Visible" column is true, rebuilt in every paint and used as
		/// the width of the hit-testable room area.
		/// </summary>
		private int _fullyVisibleRooms;
		/// <summary>
		/// Set false during a paint once a room falls past the right edge; RightScrollActive
		/// depends on it.
		/// </summary>
		private bool _allRightRoomsVisible;

		private bool _collapseBtnEnabled;	// when true, left arrow button is enabled
		private bool _expandBtnEnabled;		// when true, right arrow button is enabled
		/// <summary>
		/// Position among drawn rooms under the pointer, or -1 when none is under it.
		/// </summary>
		private int	_hoveredRoomVisibleIdx;
		/// <summary>
		/// Room position whose hover highlight is suppressed; OnMouseUp sets it after a drag in
		/// disconnected mode, and UpdateHoveredRoom clears it.
		/// </summary>
		private int _disabledHoverRoomVisibleIdx;
		private bool _hoverCollapseColumns;	// when true, mouse is over the collapse button
		private bool _hoverExpandColumns;	// when true, mouse is over the expand button
		private bool _hoverLeftScroll;
		private bool _hoverRightScroll;
		private bool _hoverRoomMenuIcon;

		/// <summary>
		/// Group index where a left-button drag began, or -1 when no drag is in progress; a value
		/// of 0 or more means a selection is running.
		/// </summary>
		private int _dragSelStartGrpIndex;

		public Font FontRoom = new Font("Tahoma", 8.25f);
		public Font FontLvl = new Font("Tahoma", 8.25f, FontStyle.Bold);
		public Font FontPath = new Font("Tahoma", 6.0f);

		public Color BackgroundColor;

		public Pen LinePenLvl;
		public Pen LinePenRoom;
		public Pen LinePenHoveredLvl;
		public Pen LinePenHoveredRoom;

		public Brush BackBrushLvl;
		public Brush BackBrushRoom;
		public Brush BackBrushSelectedLvl;
		public Brush BackBrushSelectedRoom;
		public Brush BackBrushHoveredLvl;
		public Brush BackBrushHoveredRoom;

		public Brush ForeBrushLvl;
		public Brush ForeBrushRoom;
		public Brush ForeBrushSelectedLvl;
		public Brush ForeBrushSelectedRoom;
		public Brush ForeBrushHoveredLvl;
		public Brush ForeBrushHoveredRoom;

		private Timer _roomMenuTimer;
		private Timer _scrollTimer;
		/// <summary>
		/// Direction the scroll timer moves on each tick while a drag is held past an edge.
		/// </summary>
		private bool _scrollLeft;

		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Width change gathered while disconnected; OnResize steps the scroller back one room once
		/// it reaches RoomWidth.
		/// </summary>
		private int widthResizeAccumulator;

		#endregion

		/// <summary>
		/// OUT_OF_BOUNDS is outside the control, apart from the connected grid-header band. NONE is
		/// inside the control but off the sheared strip. The two OUT_OF_BOUNDS_*_SCROLL values are
		/// inside the strip, left of the first room or right of the last fully visible room, and
		/// drive auto-scroll during a drag.
		/// </summary>
		public enum HitTestResultEnum {
			OUT_OF_BOUNDS,
			NONE,
			ROOM_COLUMN,
			ROOM_MENU_ICON,
			EXPAND_BUTTON,
			COLLAPSE_BUTTON,
			LEFT_SCROLL,
			RIGHT_SCROLL,
			OUT_OF_BOUNDS_LEFT_SCROLL,
			OUT_OF_BOUNDS_RIGHT_SCROLL
		}

		#region Constructor/Destructor
		/// <summary>
		/// This constructor attaches no scroller, so Scroller stays null until another constructor
		/// path sets it.
		/// </summary>
		public RoomHeaderControl() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			ConstructorInit();
		}

		/// <summary>
		/// Subscribes to the scroller's Scroll so disconnected headers repaint as it moves; Dispose
		/// removes the handler.
		/// </summary>
		public RoomHeaderControl(int width, int height, DataTable groupsTable, 
			RoomHeaderScroller roomScroller) {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			ConstructorInit();
			
			Width = width;
			Height = height;
			_groupsTable = groupsTable;
			_scroller = roomScroller;
			_scroller.Scroll += new System.Windows.Forms.ScrollEventHandler(_scroller_Scroll);
		}

		/// <summary>
		/// The -1 values mark "no room", "no disabled room" and "no drag". The 45 degrees and PI/4
		/// are the same angle, and the Shear setter replaces both.
		/// </summary>
		private void ConstructorInit() {
			_roomWidth = -1;
			_shearAngleDeg = 45;
			_shearAngleRad = Math.PI/4;
			_hoveredRoomVisibleIdx = -1;
			_disabledHoverRoomVisibleIdx = -1;
			_dragSelStartGrpIndex = -1;

			// ensure control fully redraws each time it is resized
			base.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			UpdateStyles();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Only the three fonts, the scroller handler and the designer container are released;
			// the public pens and brushes assigned by callers are not disposed here.
			if(disposing) {
				if(FontRoom != null) 	{
					FontRoom.Dispose(); 	FontRoom = null; 	}
				if(FontLvl != null) 	{
					FontLvl.Dispose(); 		FontLvl = null; 	}
				if(FontPath != null) 	{
					FontPath.Dispose(); 	FontPath = null; 	}
				if (_scroller != null) {
					// Removing a new delegate instance works because delegates compare equal by
					// target and method.
					_scroller.Scroll -= new ScrollEventHandler(_scroller_Scroll);
				}
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this._toolTip = new System.Windows.Forms.ToolTip(this.components);
			this._roomMenuTimer = new System.Windows.Forms.Timer(this.components);
			this._scrollTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _toolTip
			// 
			this._toolTip.AutomaticDelay = 1000;
			this._toolTip.AutoPopDelay = 5000;
			this._toolTip.InitialDelay = 1000;
			this._toolTip.ReshowDelay = 200;
			this._toolTip.ShowAlways = true;
			// 
			// _roomMenuTimer
			// 
			this._roomMenuTimer.Interval = 250;
			this._roomMenuTimer.Tick += new System.EventHandler(this._roomMenuTimer_Tick);
			// 
			// _scrollTimer
			// 
			this._scrollTimer.Interval = 150;
			this._scrollTimer.Tick += new System.EventHandler(this._scrollTimer_Tick);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties
		/// <summary>
		/// DrawImage and DrawRoom cast columns directly: "Filtered", "IsLevel", "Selected" and
		/// "Visible" as bool, and "Name" and "Path" as string.
		/// </summary>
		public DataTable GroupTable {
			set {
				_groupsTable = value;
			}
		}

		public RoomHeaderScroller Scroller {
			get {
				return _scroller;
			}
		}

		/// <summary>
		/// Setting this repaints, and it moves every room, control cell and scroll button with it.
		/// </summary>
		public int FirstRoomOffset {
			get {
				return _firstVisibleRoomXOffset;
			}
			set {
				_firstVisibleRoomXOffset = value;
				Invalidate();
			}
		}

		public int RoomWidth {
			get {
				return _roomWidth;
			}
			set {
				_roomWidth = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Height of the grid header band below the control; when connected, HitTest treats that
		/// band as part of the room columns. Setting it does not repaint.
		/// </summary>
		public int ConnectedGridHeaderHeight {
			get {
				return _connectedGridHeaderHeight;
			}
			set {
				_connectedGridHeaderHeight = value;
			}
		}


		public int FullyVisibleRooms {
			get {
				return _fullyVisibleRooms;
			}
		}

		/// <summary>
		/// Expand/collapse cells are shown only while connected.
		/// </summary>
		public bool ColumnsDisconnected {
			get {
				return _disconnected;
			}
			set {
				_disconnected = value;
				CollapseBtnsVisible = !_disconnected;
			}
		}

		public bool ShowRoomMenuIcon {
			get {
				return _showMenuIcon;
			}
			set {
				_showMenuIcon = value;
			}
		}

		/// <summary>
		/// True when disconnected and the last paint stopped before drawing every room.
		/// </summary>
		public bool RightScrollActive {
			get {
				return _disconnected && !_allRightRoomsVisible;
			}
		}
		
		/// <summary>
		/// True when disconnected and scrolled past the first room; this reads _scroller, so it
		/// needs one attached.
		/// </summary>
		public bool LeftScrollActive {
			get {
				return _disconnected && _scroller.Value > 0;
			}
		}

		/// <summary>
		/// Height is set to the shear first, and the angle is then computed from the height the
		/// control actually took; both angle fields must agree because drawing uses degrees and
		/// geometry uses radians.
		/// </summary>
		public int Shear {
			get {
				return _shear;
			}
			set {
				_shear = value;
				Height = value;
				_shearAngleRad = Math.Atan2(Height, _shear);
				_shearAngleDeg = _shearAngleRad / Math.PI * 180;
				Invalidate();
			}
		}

		public bool CollapseBtnsVisible {
			get {
				return _collapseBtnsVisible;
			}
			set {
				_collapseBtnsVisible = value;
				Invalidate();
			}
		}

		public bool CollapseBtnEnabled {
			get {
				return _collapseBtnEnabled;
			}
			set {
				_collapseBtnEnabled = value;
				Invalidate();
			}
		}

		public bool ExpandBtnEnabled {
			get {
				return _expandBtnEnabled;
			}
			set {
				_expandBtnEnabled = value;
				Invalidate();
			}
		}

		public int DisabledHoverVisibleIdx {
			set {
				_disabledHoverRoomVisibleIdx = value;
			}
		}

		/// <summary>
		/// Acts only on a change of state: entering the icon starts the 250 ms menu timer, whose
		/// tick opens the room menu, and leaving stops it. OnShowRoomMenu resets this, so the menu
		/// opens once each time the pointer enters the icon.
		/// </summary>
		private bool HoverMenuIcon {
			set {
				// is the mouse changing state?
				if (_hoverRoomMenuIcon != value) {
					_hoverRoomMenuIcon = value;

					// if mouse is no longer hovering of menu icon, kill the timer
					if (!_hoverRoomMenuIcon) {
						_roomMenuTimer.Stop();
					}
						// or, ensure the timer is running
					else {
						_roomMenuTimer.Start();
					}
				}
			}
		}

		public bool ScrollBtnsVisible {
			get {
				return _scrollBtnVisible;
			}
			set {
				_scrollBtnVisible = value;
				Invalidate();
			}
		}

		#endregion

		#region Events
		[Category("Action"), Description("Triggered when user press EXPAND button.")]
		public event RoomHeaderEventHandler ExpandBtnClicked;
		[Category("Action"), Description("Triggered when user press COLLAPSE button.")]
		public event RoomHeaderEventHandler CollapseBtnClicked;
		[Category("Action"), Description("Triggered when user right clicks on a hovered room.")]
		public event RoomHeaderShowMenuHandler ShowRoomMenu;
		[Category("Action"), Description("Triggered when user selection a range of rooms by either a click or a drag range")]
		public event RoomHeaderSelectionHandler RoomSelection;

		/// <summary>
		/// Converts the end from a visible position to a group index; for example scroller value 3
		/// and hovered position 2 give 5, and -1 stays -1.
		/// </summary>
		private void OnRoomSelection(int selStartGrpIdx, int selEndRoomIdx, bool doSelection) {
			int selEndGrpIdx = (selEndRoomIdx < 0) ? -1 : (selEndRoomIdx + _scroller.Value);
			if (RoomSelection != null) {
				RoomSelection(selStartGrpIdx, selEndGrpIdx, doSelection);
			}
		}

		/// <summary>
		/// Clears the hover flag and repaints before raising the event, so the button does not stay
		/// highlighted after the click.
		/// </summary>
		private void OnExpandBtnClicked() {
			_hoverExpandColumns = false;
			Invalidate();
			if (ExpandBtnClicked != null) {
				ExpandBtnClicked();
			}
		}

		private void OnCollapseBtnClicked() {
			_hoverCollapseColumns = false;
			Invalidate();
			if (CollapseBtnClicked != null) {
				CollapseBtnClicked();
			}
		}


		private void _roomMenuTimer_Tick(object sender, EventArgs e) {
			OnShowRoomMenu();
		}

		/// <summary>
		/// Moves the scroller one room per 150 ms tick in the direction chosen by OnMouseMove.
		/// </summary>
		private void _scrollTimer_Tick(object sender, EventArgs e) {
			if (_scrollLeft) {
				_scroller.ScrollLeftOne();
			} else {
				_scroller.ScrollRightOne();
			}
		}
		
		/// <summary>
		/// Places the menu at the icon's right edge. With FirstRoomOffset 50, hovered position 2,
		/// RoomWidth 40, Height 60 and 45 degrees, the shear offset at y=4 is 56, giving x =
		/// 50+80+3+10+56 = 199 and y = 4.
		/// </summary>
		private void OnShowRoomMenu() {
			HoverMenuIcon = false;

			int iconY = MENU_ICON_RECT_TOP_OFFSET;
			int x =
				FirstRoomOffset +
				(_hoveredRoomVisibleIdx * RoomWidth) +
				MENU_ICON_RECT_LEFT_OFFSET +
				MENU_ICON_RECT_WIDTH +
				GetShearXOffset(iconY);

			OnShowRoomMenu(x, iconY);
		}

		/// <summary>
		/// Raises nothing when no room is hovered.
		/// </summary>
		private void OnShowRoomMenu(int x, int y) {
			if (_hoveredRoomVisibleIdx >= 0 && ShowRoomMenu != null) {
				ShowRoomMenu(_hoveredRoomVisibleIdx, x, y);
			}
		}

		/// <summary>
		/// Only disconnected headers follow the scroller here.
		/// </summary>
		private void _scroller_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e) {
			if (_disconnected) {
				Invalidate();
			}
		}


		#endregion
		/// <summary>
		/// Walks every row and counts the filtered ones in roomCount. Rooms up to the scroller's
		/// value are skipped, and the rest are drawn at consecutive positions from 0 until DrawRoom
		/// reports one off the right edge. Counting continues after that, so roomCount ends as the
		/// total number of filtered rooms.
		/// </summary>
		protected void DrawImage(Graphics g) {
			// do nothing if there is no table
			if (_groupsTable == null) {
				return;
			}

			g.Clear(BackgroundColor);

			// create room
			int position = 0;
			int roomCount = 0;

			_allRightRoomsVisible = true;
			_fullyVisibleRooms = 0;

			// Controls are drawn only when the table has rows.
			if (_groupsTable.Rows.Count > 0) {
				foreach (DataRow groupRow in _groupsTable.Rows) {
					// only draw filtered rooms
					if (!(bool)groupRow["Filtered"]) {
						continue;
					}

					roomCount++;

					// once a room falls out of bounds, skip the remaining rooms
					if (_allRightRoomsVisible && roomCount > _scroller.Value) {
						int roomIdx = position + _scroller.Value;
						// During a drag, every position between the drag start and the hovered
						// position is highlighted too. With drag start 5, scroller 3 and hovered
						// position 4, positions 2 to 4 are highlighted, since position 2 is group
						// 5.
						bool sel = (_dragSelStartGrpIndex > -1);
						bool hovered =
							(_hoveredRoomVisibleIdx == position) ||
							(sel && roomIdx >= _dragSelStartGrpIndex &&
									position <= _hoveredRoomVisibleIdx) ||
							(sel && roomIdx <= _dragSelStartGrpIndex &&
									position >= _hoveredRoomVisibleIdx);

						// When the hovered position matches the disabled one, the whole
						// highlighted range loses its hover look.
						if (DrawRoom(g, groupRow, position,
								(hovered && (_hoveredRoomVisibleIdx != _disabledHoverRoomVisibleIdx)),
								(_showMenuIcon && _hoveredRoomVisibleIdx == position && !sel))) { // don't show_menu_icon if selection in progress
							position++;
						} else {
							_allRightRoomsVisible = false;
						}
					}
				}

				DrawControls(g);
			}

			// Passes the first room's offset and the pixel width of the rooms counted as fully
			// visible in this paint.
			_scroller.SetScrollPos(_firstVisibleRoomXOffset, _roomWidth * _fullyVisibleRooms);

			// While disconnected, the scroller's range is the total filtered room count and a page
			// is the number of rooms just drawn.
			if (ColumnsDisconnected) {
				_scroller.Maximum = roomCount;
				_scroller.LargeChange = position;
			}

		}

		/// <summary>
		/// Draws an individual room column header
		/// </summary>
		/// <returns>False if out of bounds</returns>
		protected bool DrawRoom(Graphics g, DataRow groupRow, int position, bool hovered, bool drawMenuIcon) {
			// The room's bottom-left x is the first room's offset plus one RoomWidth per position.
			int x0 = _firstVisibleRoomXOffset;
			x0 += position * _roomWidth;
			Point[] pts = GetRoomPoints(x0);

			// Disconnected mode tests the top-left corner, which lies _shear further right, so a
			// room whose top would be clipped is left undrawn; connected mode only needs the
			// bottom-left corner inside the width.
			if (ColumnsDisconnected && pts[POINT_TOP_LEFT].X > Width) {
				return false;
			}

			// leave out of bounds roomers
			if (pts[POINT_BOTTOM_LEFT].X > Width) {
				return false;
			}

			// The row's "Visible" column becomes isFullyVisible, which both dims the room and
			// decides whether it counts toward _fullyVisibleRooms.
			DrawRoom(g, pts, (bool)groupRow["IsLevel"], (bool)groupRow["Selected"],
				hovered, drawMenuIcon, false, (bool)groupRow["Visible"],
				(string)groupRow["Name"], (string)groupRow["Path"]);

			return true;

		}

		/// <summary>
		/// For example, x0=50, shear 60, RoomWidth 40 and Height 60 give (50,60), (110,0), (150,0)
		/// and (90,60).
		/// </summary>
		protected Point[] GetRoomPoints(int x0) {
			Point[] pts = new Point[4];
			pts[POINT_BOTTOM_LEFT].X = x0;
			pts[POINT_BOTTOM_LEFT].Y = Height;
			pts[POINT_TOP_LEFT].X = x0 + _shear;
			pts[POINT_TOP_LEFT].Y = 0;
			pts[POINT_TOP_RIGHT] = pts[POINT_TOP_LEFT];
			pts[POINT_TOP_RIGHT].Offset(_roomWidth, 0);
			pts[POINT_BOTTOM_RIGHT] = pts[POINT_BOTTOM_LEFT];
			pts[POINT_BOTTOM_RIGHT].Offset(_roomWidth, 0);

			return pts;
		}

		protected void DrawRoom(Graphics g, Point[] pts, bool isLevel,
			bool isSelected, bool isHovered, bool drawMenuIcon, bool isFocus,
			bool isFullyVisible, string text, string path){

			Brush backBrush;
			Brush foreBrush;
			Pen linePen;
			Font font;

			// Hover wins over selection; a selected cell keeps the normal line pen and gets only
			// the selected brushes.
			if (isLevel) {
				font = FontLvl;
				if (isHovered) {
					backBrush = BackBrushHoveredLvl;
					foreBrush = ForeBrushHoveredLvl;
					linePen = LinePenHoveredLvl;
				} else if (isSelected) {
					backBrush = BackBrushSelectedLvl;
					foreBrush = ForeBrushSelectedLvl;
					linePen = LinePenLvl;
				} else {
					backBrush = BackBrushLvl;
					foreBrush = ForeBrushLvl;
					linePen = LinePenLvl;
				}
			} else {
				font = FontRoom;
				if (isHovered) {
					backBrush = BackBrushHoveredRoom;
					foreBrush = ForeBrushHoveredRoom;
					linePen = LinePenHoveredRoom;
				} else if (isSelected) {
					backBrush = BackBrushSelectedRoom;
					foreBrush = ForeBrushSelectedRoom;
					linePen = LinePenRoom;
				} else {
					backBrush = BackBrushRoom;
					foreBrush = ForeBrushRoom;
					linePen = LinePenRoom;
				}
			}

			g.FillPolygon(backBrush,pts);
			g.DrawLine(linePen, pts[POINT_BOTTOM_LEFT], pts[POINT_TOP_LEFT]);	// side line
			g.DrawLine(linePen, pts[POINT_TOP_RIGHT], pts[POINT_BOTTOM_RIGHT]);	// other side line
			if (isHovered) {
				g.DrawLine(linePen, pts[POINT_TOP_RIGHT].X - 1, pts[POINT_TOP_RIGHT].Y, 
					pts[POINT_BOTTOM_RIGHT].X - 1, pts[POINT_BOTTOM_RIGHT].Y);	// other side line -- hover highlight
			}
			if (isLevel) {
				g.DrawLine(SystemPens.ControlLight, pts[POINT_BOTTOM_LEFT].X + 1, pts[POINT_BOTTOM_LEFT].Y,
					pts[POINT_TOP_LEFT].X + 1, pts[POINT_TOP_LEFT].Y);			// highlight
			}

			// The container restores the graphics state at EndContainer, although the rotation is
			// also reset explicitly after the text.
			GraphicsContainer gContainer = g.BeginContainer();	// save original rotated state

			SizeF textSize = g.MeasureString (text, font);

			// Length of the sheared side edge, Height divided by the cosine of the angle; at 45
			// degrees and Height 60 it is about 85. The path text is trimmed to fit it.
			int xMax = Convert.ToInt32(Height / Math.Cos((float)_shearAngleRad));

			string pathLayerText;

			// The tooltip shows the path above the name on two lines, or just the name when the
			// path is empty.
			if (isHovered) {
				pathLayerText = path;
				if (pathLayerText.Length > 0) {
					pathLayerText += "\n" + text;
				} else {
					pathLayerText = text;
				}
				_toolTip.SetToolTip(this, pathLayerText);
			}

			// The origin moves to the bottom-left corner and is rotated counter-clockwise by the
			// shear angle, so the text runs up along the cell's left edge.
			g.TranslateTransform( pts[POINT_BOTTOM_LEFT].X, pts[POINT_BOTTOM_LEFT].Y );  // init height
			g.RotateTransform( - (float) _shearAngleDeg );	// Rotate horz line to the shear angle
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			int textLift = 0;
			int textOffset = 0;
		
			if (path.Length > 0) {
				SizeF size2 = g.MeasureString(path, FontPath);

				// Drops leading segments up to each " - " and prefixes "- " until the path fits or
				// no separator is left, so "A - B - C" becomes "- B - C" and then "- C".
				while (size2.Width > xMax - PATH_TEXT_RIGHT_OFFSET) {
					int idx = path.IndexOf(" - ");
					if (idx < 0) {
						break;
					}
					path = "- " + path.Substring(idx + 3);
					size2 = g.MeasureString(path, FontPath);
				}

				g.DrawString(path, FontPath, foreBrush, ROOM_NAME_TEXT_LEFT_OFFSET, ROOM_NAME_TEXT_TOP_OFFSET);
				// With a path drawn, the name moves one line of its own font further along the
				// rotated y axis and is indented by one more text offset.
				textLift = font.Height;
				textOffset = ROOM_NAME_TEXT_LEFT_OFFSET;
			}

			g.DrawString(text, font, foreBrush, ROOM_NAME_TEXT_LEFT_OFFSET + textOffset, ROOM_NAME_TEXT_TOP_OFFSET + textLift);

			g.ResetTransform();

			// The icon is a back-brush square at y=4 on the sheared left edge, overlaid by a black
			// triangle 12 pixels tall pointing right.
			if (drawMenuIcon) {

				#region Draw Shear Menu Icon
				Rectangle rect = new Rectangle();
				rect.X = pts[POINT_BOTTOM_LEFT].X +
					GetShearXOffset(MENU_ICON_RECT_TOP_OFFSET) +
					MENU_ICON_RECT_LEFT_OFFSET;
				rect.Y = MENU_ICON_RECT_TOP_OFFSET;
				rect.Height = MENU_ICON_RECT_HEIGHT;
				rect.Width = MENU_ICON_RECT_WIDTH;

				g.FillRectangle(backBrush, rect);
				
				Point[] shearRectPts = new Point[3];
				shearRectPts[0] = rect.Location;
				shearRectPts[0].Offset(2, 0);
				shearRectPts[1] = shearRectPts[0];
				shearRectPts[1].Offset(0, MENU_ICON_HEIGHT);
				shearRectPts[2] = shearRectPts[0];
				shearRectPts[2].Offset(6, 6);

				using (SolidBrush textBrush = new SolidBrush(Color.Black)) {
					g.FillPolygon(textBrush, shearRectPts);
				}
				#endregion
			}

			#region Draw if not fully displayed
			// The dim overlay is alpha 165 of the Window color; only undimmed rooms increase
			// _fullyVisibleRooms.
			if (!isFullyVisible) {
				g.CompositingMode = CompositingMode.SourceOver;
				g.FillPolygon(new SolidBrush(Color.FromArgb(DIM_ALPHA,
						SystemColors.Window)), pts);
			} else {
				_fullyVisibleRooms++;
			}
			#endregion Draw if not fully displayed

			g.EndContainer(gContainer);

		}

		#region draw controls
		/// <summary>
		/// Control index 1, the expand cell, sits directly left of FirstRoomOffset and index 2, the
		/// collapse cell, one width further left, matching HitTest's 25 and 50 thresholds.
		/// </summary>
		protected void DrawControls(Graphics g) {
			if (CollapseBtnsVisible) {
				Point[] shearPts = GetControlPts(1);
				DrawControl(shearPts, g, Ixrerio.Data.Res.RS.EWD2_EXPAND_ALL, (ExpandBtnEnabled == false), _hoverExpandColumns);
				Rectangle buttonPts = GetColumnExpandButtonRect(1);
				BaseGridDrawing.DrawChevronButton(buttonPts, g, false, true, 
					ExpandBtnEnabled && _hoverExpandColumns, true, true, BackBrushHoveredRoom);

				shearPts = GetControlPts(2);
				DrawControl(shearPts, g, Ixrerio.Data.Res.RS.EWD2_COLLAPSE, (CollapseBtnEnabled == false), _hoverCollapseColumns);
				buttonPts = GetColumnExpandButtonRect(2);
				BaseGridDrawing.DrawChevronButton(buttonPts, g, false, false,
					CollapseBtnEnabled && _hoverCollapseColumns, true, true, BackBrushHoveredRoom);
			}

			if (ColumnsDisconnected) {
				if (LeftScrollActive) {
					DrawScrollBtn(false, g);
				}
				if (RightScrollActive) {
					DrawScrollBtn(true, g);
				}
			}

		}

		/// <summary>
		/// Same parallelogram as a room, but CONTROL_WIDTH wide and placed cntrlIndex widths left
		/// of the first room.
		/// </summary>
		protected Point[] GetControlPts(int cntrlIndex) {
			int x0 = FirstRoomOffset;

			Point[] pts = new Point[4];
			pts[POINT_BOTTOM_LEFT].X = x0 - (CONTROL_WIDTH * cntrlIndex);
			pts[POINT_BOTTOM_LEFT].Y = Height;
			pts[POINT_TOP_LEFT].X = x0 - (CONTROL_WIDTH * cntrlIndex) + _shear;
			pts[POINT_TOP_LEFT].Y = 0;
			pts[POINT_TOP_RIGHT] = pts[POINT_TOP_LEFT];
			pts[POINT_TOP_RIGHT].Offset(CONTROL_WIDTH, 0);
			pts[POINT_BOTTOM_RIGHT] = pts[POINT_BOTTOM_LEFT];
			pts[POINT_BOTTOM_RIGHT].Offset(CONTROL_WIDTH, 0);

			return pts;
		}


		/// <summary>
		/// The fill appears only when enabled and hovered. DrawLines draws the outline through the
		/// four points without closing it, so the bottom edge is left open.
		/// </summary>
		protected void DrawControl(Point[] pts, Graphics g, string text, bool disabled, bool highLight) {
			if (!disabled) {
				if (highLight) {
					g.FillPolygon(BackBrushHoveredRoom, pts);
				}
			}
			g.DrawLines(SystemPens.ControlDarkDark, pts);

			g.TranslateTransform( pts[POINT_BOTTOM_LEFT].X, pts[POINT_BOTTOM_LEFT].Y );  // init height
			g.RotateTransform( -(float) _shearAngleDeg );	// Rotate horz line to the shear angle
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			Brush foreBrush = disabled ? SystemBrushes.ControlDark : ForeBrushRoom;

			g.DrawString(text, FontRoom, foreBrush, 12.0f, 2.0f);
			g.ResetTransform();
		}

		/// <summary>
		/// A 15-pixel square at the cell's top-left corner, nudged 2 left and 1 up.
		/// </summary>
		protected Rectangle GetColumnExpandButtonRect(int cntrlIndex) {
			Point[] buttonPts = GetControlPts(cntrlIndex);
			Rectangle rect = new Rectangle(buttonPts[POINT_TOP_LEFT], new Size(ROOM_NAME_TEXT_LEFT_OFFSET, ROOM_NAME_TEXT_LEFT_OFFSET));
			rect.Offset(-2, -1);
			return rect;
		}

		protected void DrawScrollBtn(bool right, Graphics g) {
			BaseGridDrawing.DrawHScrollButton(right ? GetRightScrollBtnRect() : GetLeftScrollBtnRect(), g, right, 
				(right ? _hoverRightScroll : _hoverLeftScroll), BackBrushHoveredLvl, 
				SystemPens.ControlDarkDark, SystemPens.Highlight);
		}

		/// <summary>
		/// A 15-pixel square at the bottom edge just left of the first room.
		/// </summary>
		protected Rectangle GetLeftScrollBtnRect() {
			return new Rectangle(FirstRoomOffset - ROOM_NAME_TEXT_LEFT_OFFSET, Height - ROOM_NAME_TEXT_LEFT_OFFSET, 
				ROOM_NAME_TEXT_LEFT_OFFSET, ROOM_NAME_TEXT_LEFT_OFFSET);
		}

		/// <summary>
		/// A 15-pixel square at the bottom edge, 15 pixels right of the last fully visible room.
		/// </summary>
		protected Rectangle GetRightScrollBtnRect() {
			return new Rectangle(FirstRoomOffset + FullyVisibleRooms * RoomWidth + ROOM_NAME_TEXT_LEFT_OFFSET, Height - ROOM_NAME_TEXT_LEFT_OFFSET,
				ROOM_NAME_TEXT_LEFT_OFFSET, ROOM_NAME_TEXT_LEFT_OFFSET);
		}
		#endregion

		#region Overridden paint Events
		protected override void OnPaint(PaintEventArgs pe) {
			// process image
			// and draw the image if in data mode
			DrawImage(pe.Graphics);

			// call the base after we are drawn
			base.OnPaint(pe);
		}

		protected override void OnPaintBackground(PaintEventArgs pevent) {
			base.OnPaintBackground(pevent);
		}


		#endregion

		#region Mouse Events
		/// <summary>
		/// The menu icon opens the menu for any button. The other targets react only to the left
		/// button, and expand/collapse only when enabled. Scroll buttons are reported pressed to
		/// the scroller and released in OnMouseUp.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			int hoveredRoomVisibleIdx;
			HitTestResultEnum result = this.HitTest(e.X, e.Y, out hoveredRoomVisibleIdx);
			switch (result) {
				case HitTestResultEnum.ROOM_MENU_ICON:
					OnShowRoomMenu();
					break;
				case HitTestResultEnum.ROOM_COLUMN:
					if (e.Button == MouseButtons.Left) {
						// MouseDownOnRoom takes the start from the hover position recorded by the
						// last mouse move, not from its argument.
						MouseDownOnRoom(hoveredRoomVisibleIdx);
					}
					break;
				case HitTestResultEnum.EXPAND_BUTTON:
					if (ExpandBtnEnabled && e.Button == MouseButtons.Left) {
						OnExpandBtnClicked();
					}
					break;
				case HitTestResultEnum.COLLAPSE_BUTTON:
					if (CollapseBtnEnabled && e.Button == MouseButtons.Left) {
						OnCollapseBtnClicked();
					}
					break;
				case HitTestResultEnum.RIGHT_SCROLL:
					if (e.Button == MouseButtons.Left) {
						_scroller.RightButton(true);
					}
					break;
				case HitTestResultEnum.LEFT_SCROLL:
					if (e.Button == MouseButtons.Left) {
						_scroller.LeftButton(true);
					}
					break;
				case HitTestResultEnum.NONE:
				case HitTestResultEnum.OUT_OF_BOUNDS:
					break;
			}
			base.OnMouseDown(e);
		}

		/// <summary>
		/// Ending a drag releases capture, clears the tooltip and raises RoomSelection, selecting
		/// only if a room is under the pointer. In disconnected mode the released room paints
		/// without hover until the pointer moves on.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e) {
			if (e.Button == MouseButtons.Left && _dragSelStartGrpIndex >= 0) {
				// release capture
				if (Capture) {
					Capture = false;
				}
				// Clear toolTip
				_toolTip.SetToolTip(this, "");
				OnRoomSelection(_dragSelStartGrpIndex, _hoveredRoomVisibleIdx, (_hoveredRoomVisibleIdx >= 0));
				if (_disconnected) {
					_disabledHoverRoomVisibleIdx = _hoveredRoomVisibleIdx;
					Invalidate();
				}
			} else if (e.Button == MouseButtons.Right) {
				OnShowRoomMenu(e.X, e.Y);
			}

			// Every button release stops auto-scroll, ends any drag and releases both scroll
			// buttons on the scroller.
			_scrollTimer.Stop();
			_dragSelStartGrpIndex = -1;
			_scroller.LeftButton(false);
			_scroller.RightButton(false);
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Capture is taken over any hotspot so moves outside the control still arrive; with no
		/// drag, leaving the client area releases it.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e) {
			bool hasCaptured = Capture;

			if (hasCaptured && _dragSelStartGrpIndex < 0) {
				// if mouse is past control edge, release capture
				if (!ClientRectangle.Contains(e.X, e.Y)) {
					// Connected hover on a room survives moving below the control, because the
					// grid header band still counts as that room.
					if (ColumnsDisconnected || _hoveredRoomVisibleIdx < 0 || e.Y < 0) {
						if (UpdateHoveredTargets(-1, false, false, false, false, false)) {
							Invalidate();
						}
					}
					Capture = false;
					base.OnMouseMove(e);
					return;
				}
			}

			int hoveredRoomVisibleIndex;
			HitTestResultEnum result = HitTest(e.X, e.Y, out hoveredRoomVisibleIndex);

			bool needsInvalidate = false;

			// During a drag only rooms and the edge zones matter: entering a room stops
			// auto-scroll, and an edge zone starts the timer once.
			if (_dragSelStartGrpIndex >= 0) {
				// code triggered below mouse down over a room
				switch (result) {
					case HitTestResultEnum.ROOM_COLUMN:
						_scrollTimer.Stop();
						needsInvalidate = UpdateHoveredTargets(hoveredRoomVisibleIndex, false, false, false, false, false);
						break;
					case HitTestResultEnum.OUT_OF_BOUNDS_LEFT_SCROLL:
						_scrollLeft = true;
						if (!_scrollTimer.Enabled) {
							_scrollTimer.Start();
						}
						break;
					case HitTestResultEnum.OUT_OF_BOUNDS_RIGHT_SCROLL:
						_scrollLeft = false;
						if (!_scrollTimer.Enabled) {
							_scrollTimer.Start();
						}
						break;
				}
			} else {
				switch (result) {
					case HitTestResultEnum.ROOM_MENU_ICON:
						HoverMenuIcon = true;
						needsInvalidate = UpdateHoveredTargets(hoveredRoomVisibleIndex, true, false, false, false, false);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.ROOM_COLUMN:
						HoverMenuIcon = false;
						needsInvalidate = UpdateHoveredTargets(hoveredRoomVisibleIndex, false, false, false, false, false);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.EXPAND_BUTTON:
						needsInvalidate = UpdateHoveredTargets(-1, false, true, false, false, false);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.COLLAPSE_BUTTON:
						needsInvalidate = UpdateHoveredTargets(-1, false, false, true, false, false);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.LEFT_SCROLL:
						needsInvalidate = UpdateHoveredTargets(-1, false, false, false, true, false);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.RIGHT_SCROLL:
						needsInvalidate = UpdateHoveredTargets(-1, false, false, false, false, true);
						if (!hasCaptured) {
							Capture = true;
						}
						break;
					case HitTestResultEnum.NONE:
						needsInvalidate = UpdateHoveredTargets(-1, false, false, false, false, false);
						if (hasCaptured) {
							Capture = false;
						}
						break;
					// Also catches the edge zones when no drag is running. Connected mode keeps
					// the hovered room here and clears only the button hovers.
					case HitTestResultEnum.OUT_OF_BOUNDS:
					default:
						if (hasCaptured) {
							Capture = false;
						}
						if (ColumnsDisconnected) {
							needsInvalidate = UpdateHoveredTargets(-1, false, false, false, false, false);
						} else {
							needsInvalidate = UpdateHoveredControls(false, false, false, false);
						}
						break;
				}
			}
			if (needsInvalidate) {
				Invalidate();
			}
			base.OnMouseMove(e);
		}
		#endregion

		protected override void OnResize(EventArgs args) {
			base.OnResize(args);
			int width = Width;	// copy so we can compare after resize
			int height = Height;  // copy so we can compare after resize

			// The total is clamped at zero; reaching one RoomWidth steps the scroller back one
			// room if it can and then resets.
			if (ColumnsDisconnected) {
				int widthResizeDelta = width - Width;
				widthResizeAccumulator += widthResizeDelta;
				if (widthResizeAccumulator < 0) {
					widthResizeAccumulator = 0;
				} else if (widthResizeAccumulator >= RoomWidth) {
					if (_scroller.Value > 0) {
						_scroller.Value--;
					}
					widthResizeAccumulator = 0;
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Horizontal distance from the bottom-left corner to the cell's left edge at height y;
		/// with Height 60 and 45 degrees, y=4 gives 56 and y=Height gives 0.
		/// </summary>
		private int GetShearXOffset(int y) {
			return (int) ((Height - y) / Math.Tan(_shearAngleRad));
		}

		private bool UpdateHoveredTargets(int hoveredRoomVisibleIndex, bool newMenuIcon,
				bool newExpandColumns, bool newCollapseColumns, bool newLeftScroll,
				bool newRightScroll) {

			// A hover change raises RoomSelection with doSelection false, letting listeners follow
			// the range while dragging. A menu-icon change alone does not make the result true.
			bool anyHoveredTargetChanged = UpdateHoveredRoom(hoveredRoomVisibleIndex, true);

			HoverMenuIcon = newMenuIcon;

			if (UpdateHoveredControls(newExpandColumns, newCollapseColumns,
					newLeftScroll, newRightScroll)) {
				anyHoveredTargetChanged = true;
			}
			return anyHoveredTargetChanged;
		}

		private bool UpdateHoveredControls(bool newExpandColumns, bool newCollapseColumns, 
				bool newLeftScroll, bool newRightScroll) {

			bool anyHoveredTargetChanged = (
				_hoverExpandColumns != newExpandColumns ||
				_hoverCollapseColumns != newCollapseColumns ||
				_hoverLeftScroll != newLeftScroll ||
				_hoverRightScroll != newRightScroll);

			_hoverExpandColumns = newExpandColumns;
			_hoverCollapseColumns = newCollapseColumns;
			_hoverLeftScroll = newLeftScroll;
			_hoverRightScroll = newRightScroll;

			return anyHoveredTargetChanged;
		}

		/// <summary>
		/// Converts the hovered position into a group index by adding the scroller value, and
		/// captures the mouse so the drag keeps receiving moves.
		/// </summary>
		public void MouseDownOnRoom(int roomVisibleIndex) {
			_dragSelStartGrpIndex = _hoveredRoomVisibleIdx + _scroller.Value;
			Capture = true;
		}

		public bool UpdateHoveredRoom(int hoveredRoomVisibleIndex, bool triggerEventIfChanged) {
			if (_hoveredRoomVisibleIdx != hoveredRoomVisibleIndex) {
				// if the disabled row wasn't reset to -1 in hover leave event, verify if it should be
				if (_disabledHoverRoomVisibleIdx != _hoveredRoomVisibleIdx) {
					_disabledHoverRoomVisibleIdx = -1;
				}

				_hoveredRoomVisibleIdx = hoveredRoomVisibleIndex;
				_toolTip.SetToolTip(this, "");
				if (triggerEventIfChanged) {
					OnRoomSelection(_dragSelStartGrpIndex, _hoveredRoomVisibleIdx, false);
				}
				return true;
			}
			return false;
		}

		public bool ResetHoverTargets() {
			return UpdateHoveredTargets(-1, false, false, false, false, false);
		}

		/// <summary>
		/// Scroll buttons are tested first in raw coordinates. x is then shifted left by the shear
		/// at y, which maps the point onto the bottom edge. For example, Height 60 at 45 degrees
		/// and y=30 shift x=120 to 90; with FirstRoomOffset 50 and RoomWidth 40 that is room 1.
		/// </summary>
		public HitTestResultEnum HitTest(int x, int y, out int hoveredRoomVisibleIdx) {
			hoveredRoomVisibleIdx = -1;
			if (x > 0 && x < Width) {
				if (y > 0 && y < Height) {
					// y is also within the shear
					if (LeftScrollActive) {
						Rectangle rect = GetLeftScrollBtnRect();
						if (rect.Contains(x, y)) {
							return HitTestResultEnum.LEFT_SCROLL;
						}
					}
					if (RightScrollActive) {
						Rectangle rect = GetRightScrollBtnRect();
						if (rect.Contains(x, y)) {
							return HitTestResultEnum.RIGHT_SCROLL;
						}
					}
					x -= GetShearXOffset(y);
					if (x > 0 && x < Width) {
						// X is also in the shear
						// when the room headers are connected to the grid, the scrolled
						// columns are hidden,
						//  and the hidden space will initially be  = to FirstRoomOffset

						// when the room headers are found beyond the FirstRoomOffset, we're in
						//  the visible room headers
						if (x < FirstRoomOffset) {
							if (CollapseBtnsVisible) {
								// One and two control widths left of the first room: expand first,
								// then collapse; anything further left is the left auto-scroll
								// zone.
								if (FirstRoomOffset - x < 25) {
									return HitTestResultEnum.EXPAND_BUTTON;
								} else if (FirstRoomOffset - x < 50) {
									return HitTestResultEnum.COLLAPSE_BUTTON;
								}
							}
							return HitTestResultEnum.OUT_OF_BOUNDS_LEFT_SCROLL;
						} else if (x < FirstRoomOffset + FullyVisibleRooms * RoomWidth) {
							hoveredRoomVisibleIdx = (x - FirstRoomOffset) / RoomWidth;

							// The icon band is y from 5 to 16 inclusive, inside the drawn square.
							if (_showMenuIcon && y > MENU_ICON_RECT_TOP_OFFSET &&
									y <  MENU_ICON_RECT_TOP_OFFSET + MENU_ICON_HEIGHT + 1) {

								// check to see if on a shear icon
								int leftMenuPos = hoveredRoomVisibleIdx * RoomWidth +
										FirstRoomOffset + MENU_ICON_RECT_LEFT_OFFSET +
										(int) ((y - MENU_ICON_RECT_TOP_OFFSET) / Math.Tan(_shearAngleRad));
						
								// The icon square is drawn at the shear offset for y=4; in the
								// shifted x space that lies (y-4)/tan further right, which
								// leftMenuPos adds.
								if (x > leftMenuPos &&
										x < leftMenuPos + MENU_ICON_RECT_WIDTH) {
									// x and y are in the rect of the hover menu icon
									return HitTestResultEnum.ROOM_MENU_ICON;
								}
							}
							return HitTestResultEnum.ROOM_COLUMN;
						} else {
							return HitTestResultEnum.OUT_OF_BOUNDS_RIGHT_SCROLL;
						}
					}
					return HitTestResultEnum.NONE;
				} else if (!_disconnected && _connectedGridHeaderHeight > 0 &&
						x > FirstRoomOffset &&
						x < FirstRoomOffset + FullyVisibleRooms * RoomWidth &&
						y > Height && y < Height + _connectedGridHeaderHeight) {
					// x and y are in the grid's header region
					hoveredRoomVisibleIdx = (x - FirstRoomOffset) / RoomWidth;
					// Below a connected header, no shear applies, so the room is the one straight
					// above the point.
					return HitTestResultEnum.ROOM_COLUMN;		// even though it's the grid's region
				}
			}
			return HitTestResultEnum.OUT_OF_BOUNDS;
		}
	}
}
