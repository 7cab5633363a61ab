/*
 * Design surface for a report template: it wraps the report's Section and Token data in a tree of
 * GUISection and GUIToken objects rooted at _topSection, paints a grid under them, and lets mouse,
 * keys, menus and drag-and-drop select, move, resize, snap, group, wrap and delete them.
 * Grid_MouseDown picks a mode, Grid_MouseMove applies it while queueing bounds to repaint, and
 * Grid_MouseUp commits it or, on a Cursors.No state, pops the undo snapshot and restores saved
 * bounds. Undo rebuilds the tree from a popped root Section through AddSection and AddChildren.
 * Initialize must run before painting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Core.Data;
using Core.UI.Extended;
using Core.Rpt.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Core.UI;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.UI.Reporting
{
    /// <summary>
    /// Owns one report layout. _guiObjects holds the roots of the GUI tree and _topSection is the
    /// normal root. The selection is either _selectedSection or the ordered _selectedTokens list.
    /// Painting, hit testing and snapping walk the GUI tree, while data edits go to the Section and
    /// Token objects reached through MySection and MyToken.
    /// </summary>
    internal class XWGrid : Control
    {
        private const DashStyle lineStyle = DashStyle.Solid;

        /// <summary>
        /// Pen width in pixels for the four outline lines drawGrid paints when Border is true;
        /// borderStyle below sets their dash pattern.
        /// </summary>
        private const int borderWidth = 3;
        private const DashStyle borderStyle = DashStyle.Solid;

        /// <summary>
        /// Side in pixels of each of the eight square handles painted by the two DrawHandle
        /// overloads. Section handles sit inside the section's bounds; token handles sit just
        /// outside the token's bounds.
        /// </summary>
        internal const int HANDLE_SIZE = 5;
        /// <summary>
        /// Spacing passed to RepositionChildren, both from FixBaseObjects when _needReposition is
        /// set and from SearchDataToken before its search.
        /// </summary>
        private const float REPOSITION_SPACING = .0001f;

        /// <summary>
        /// Container that owns the hover timer created in InitializeComponent; Dispose releases it
        /// together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised through OnObjectSelected when the selection or a selected object's bounds change,
        /// carrying the data objects returned by GetSelectedObjects.
        /// </summary>
        internal event ReportObjectSelectedEventHandler ObjectSelected;
        /// <summary>
        /// Raised from FixBaseObjects after it lowers FrmReportEditor.ZoomRatio because the content
        /// grew too tall.
        /// </summary>
        internal event EventHandler ZoomChanged;
        /// <summary>
        /// Raised by mi_Click from the section menus so the host can edit or create the selected
        /// section's header.
        /// </summary>
        internal event EditSectionHeaderEventHandler EditSectionHeader;
        /// <summary>
        /// Raised by UpdateUndoStack with the stack's count after each push attempt, so listeners
        /// can enable or disable an undo command.
        /// </summary>
        internal event UndoUpdatedEventHandler UndoUpdated;
        /// <summary>
        /// Raised from Grid_MouseDown when the control is clicked without focus; a handler that
        /// sets Cancel makes that click do nothing at all.
        /// </summary>
        internal event System.ComponentModel.CancelEventHandler GainingFocus;

        /// <summary>
        /// Client-space cursor point captured when the section header menu opens; mi_InsertBlank
        /// reads it because by the time the item is clicked the cursor is over the menu.
        /// </summary>
        private System.Drawing.Point _menuMousePosition;

        // Private vars
        private float _pagePWidth = 8; // Inches
        /// <summary>
        /// PageWidth reads and writes this field or _pagePWidth depending on the current paper
        /// orientation, so each orientation keeps its own width.
        /// </summary>
        private float _pageLWidth = 10.5f; // Inches

        /// <summary>
        /// When true, drawGrid adds an outline along the four control edges.
        /// </summary>
        private bool border;
        /// <summary>
        /// Set after moves, resizes, additions and key steps; the next FixBaseObjects call, made
        /// from OnPaint, runs RepositionChildren once and clears it.
        /// </summary>
        private bool _needReposition;
        /// <summary>
        /// Section or token resize in progress; set on mouse-down over a handle and cleared in
        /// Grid_MouseUp. While set, FixBaseObjects and DoSnapToGrid do nothing.
        /// </summary>
        private bool _resizing;
        /// <summary>
        /// Section or token drag in progress; set on mouse-down over a token or a section label, or
        /// by the label menu, and cleared in Grid_MouseUp.
        /// </summary>
        private bool _moving;
        /// <summary>
        /// Pixel step for arrow-key moves and resizes; raised to 10 or to the grid spacing by
        /// KeyMove and KeySize, and put back to 1 when an arrow key is released.
        /// </summary>
        private int _keyMove = 1;
        /// <summary>
        /// Distance in pixels between grid points; drawGrid, the snap methods, VerifyObjectPosition
        /// and snapped key steps all use it.
        /// </summary>
        private int _gridSpacing = 25;
        /// <summary>
        /// When true, snapping after a drop, drag or key step runs over the whole GUI tree;
        /// otherwise the static _snapCurrentObjects can snap just the selection.
        /// </summary>
        private bool _snapToGrid;
        /// <summary>
        /// Type of the first data format seen in Grid_DragEnter; Grid_DragDrop switches on its Name
        /// to decide which token or section to add.
        /// </summary>
        private Type _dragObjectType;
        /// <summary>
        /// The one selected section, or null. Its HasFocus flag and its handles are driven by
        /// SetSelectedSection and UnSelectSection.
        /// </summary>
        private GUISection _selectedSection;
        /// <summary>
        /// Root list of the GUI tree: normally _topSection, plus sections AddSection places where
        /// no section contains the drop point. Hit tests, painting and whole-tree snapping start
        /// here.
        /// </summary>
        private List<GUIObject> _guiObjects = new List<GUIObject>();
        /// <summary>
        /// Selected tokens in selection order. The last entry is the anchor: AlignTokens copies its
        /// edges, DrawHandle paints its handles in the border color, and a plain click on it keeps
        /// the rest of the selection.
        /// </summary>
        private List<GUIObject> _selectedTokens = new List<GUIObject>();
        /// <summary>
        /// Bounds of the selected section before the current move, resize or key step; used to put
        /// the section back when the step is rejected.
        /// </summary>
        private RectangleF _sectionOrigPosition;
        /// <summary>
        /// Bounds of each selected token before the current operation, matched by index with
        /// _selectedTokens. ResetTokensToPrevious and HaveSelectedTokensMoved read both lists in
        /// step, so this one must hold at least as many entries.
        /// </summary>
        private List<RectangleF> _tokenOrigPositions = new List<RectangleF>();
        /// <summary>
        /// Mouse point where a token drag started; Grid_MouseMove offsets every token from its
        /// saved position by the distance from this point.
        /// </summary>
        private PointF _lastTokenPos;
        /// <summary>
        /// Bounds of the token whose handle was grabbed, kept up to date during the resize;
        /// ResizeTokens measures each mouse step against its edges.
        /// </summary>
        private RectangleF _tokenResizeMaster = new RectangleF();
        /// <summary>
        /// Which token handle is being dragged; KeySize also sets it so ResizeSnapToGrid knows
        /// which dimension to snap.
        /// </summary>
        private ResizeMode _tokenResizeMode = ResizeMode.None;
        /// <summary>
        /// Same as _tokenResizeMode but for the selected section.
        /// </summary>
        private ResizeMode _sectionResizeMode = ResizeMode.None;
        /// <summary>
        /// Color of grid dots or lines; the LineColor setter repaints.
        /// </summary>
        private Color lineColor = Color.Black;
        private int lineWidth = 2;
        /// <summary>
        /// Color of the border lines, of section handles and of the anchor token's handles.
        /// </summary>
        private readonly Color borderColor = Color.Black;
        /// <summary>
        /// Rubber-band selection in progress, started by a left click inside a section body and
        /// ended in Grid_MouseUp.
        /// </summary>
        private bool _selectingTokens;
        /// <summary>
        /// Shared state passed to every GUI object and to the tooltip; it also supplies the culture
        /// code for descriptions and whether metric units are in use.
        /// </summary>
        private IXm8State _xm8State;
        /// <summary>
        /// Fixed corner of the rubber band, where the mouse was pressed.
        /// </summary>
        private Point _initialSelectionPoint = new Point(0, 0);
        /// <summary>
        /// Current rubber band, kept with non-negative width and height whichever way the mouse
        /// moves from the fixed corner.
        /// </summary>
        private Rectangle _selectingRectangle = new Rectangle();
        /// <summary>
        /// Hover tooltip; created in Initialize, drawn last in OnPaint and filled by the hover
        /// timer.
        /// </summary>
        private TokenToolTip _toolTip;
        /// <summary>
        /// Lines versus dots is decided together with _drawDots in drawGrid.
        /// </summary>
        private bool _drawGridLines = true;
        /// <summary>
        /// Object waiting to be placed: a copied token or section, or the object used while
        /// creating a logical section. While set, the next click inside a selected section places a
        /// copy, and Grid_MouseMove shows placement cursors.
        /// </summary>
        private TokenBase _ctrlObject;
        /// <summary>
        /// Definition document used by IsTopLevel and by GetTopSection to rebuild BODY, HEADER or
        /// FOOTER sections from their node paths.
        /// </summary>
        private Core.Rpt.Data.ReportDocExt _definitionDocExt;
        /// <summary>
        /// Snapshots of the root Section pushed by UpdateUndoStack and popped by Undo or by
        /// rejected drags and moves.
        /// </summary>
        private UndoStack _undoStack = new UndoStack();
        /// <summary>
        /// Last section whose label hover state was changed, so leaving it can turn that state off
        /// and repaint it.
        /// </summary>
        private GUISection _hoveringSection;
        /// <summary>
        /// Polling timer for the tooltip; each tick compares the cursor with _hoverPoint to detect
        /// a pause.
        /// </summary>
        private System.Windows.Forms.Timer _hoverCalc;
        /// <summary>
        /// Last mouse position seen by Grid_MouseMove; the hover timer hit-tests at this point.
        /// </summary>
        private Point _lastMousePos = new Point(0, 0);
        /// <summary>
        /// Cursor position at the previous timer tick. A tooltip appears only when two ticks in a
        /// row see the same point.
        /// </summary>
        private Point _hoverPoint = new Point(0, 0);
        /// <summary>
        /// Section under the cursor during drag-over; kept from the previous event when the object
        /// under the cursor is a token.
        /// </summary>
        private GUISection _draggingSection;
        /// <summary>
        /// Offset in inches that AddChildren adds to each token's Top while it folds stripped
        /// sections into their parent; shared across its recursive calls and reset to 0 by several
        /// callers before use.
        /// </summary>
        private float _changeTop;
        /// <summary>
        /// Root GUI section; not drawn as a section itself, stretched to the control size, and
        /// parent of the report's sections.
        /// </summary>
        private GUISection _topSection;
        /// <summary>
        /// Static, so the setting is shared by every grid instance: when true, snapping acts only
        /// on the current selection.
        /// </summary>
        private static bool _snapCurrentObjects;
        /// <summary>
        /// Context menu for a token selection. Setup adds its items in a fixed order and
        /// _groupMenu_Popup enables them by index, so the two must change together.
        /// </summary>
        private System.Windows.Forms.ContextMenu _groupMenu;
        /// <summary>
        /// Guard that makes OnPaint do nothing while a paint is already running or while ReadReport
        /// loads a report.
        /// </summary>
        private bool _drawing;
        /// <summary>
        /// Menu listing zero-top sections, built by SetupLabelMenu.
        /// </summary>
        private System.Windows.Forms.ContextMenu _labelMenu;
        /// <summary>
        /// Optional panel for position read-outs; every write checks it for null.
        /// </summary>
        private System.Windows.Forms.StatusBarPanel _statusPanel;
        /// <summary>
        /// Optional panel for drop rejection messages; also checked for null before each write.
        /// </summary>
        private System.Windows.Forms.StatusBarPanel _errorMessagePanel;
        /// <summary>
        /// With grid lines on, turning dots off switches drawGrid from dots inside the clip area to
        /// full-length lines over the whole control.
        /// </summary>
        private bool _drawDots = true;
        /// <summary>
        /// Sections listed in _labelMenu, reached through the indexes in _labelMenuExtraData.
        /// </summary>
        private List<GUISection> _zeroSections = new List<GUISection>(0);
        /// <summary>
        /// Menu for logical sections; item 0 removes the section and item 1 creates or edits its
        /// header, with the text of item 1 updated on each popup.
        /// </summary>
        private System.Windows.Forms.ContextMenu _removeLogicalSecMenu;
        /// <summary>
        /// Logical-section creation mode: the first click in a selected section stores
        /// _logicalStart, the second stores _logicalEnd and calls CreateLogicalSection.
        /// </summary>
        private bool _creatingLogicalSection;
        /// <summary>
        /// Logical section that RemoveLogicalSection will unwrap.
        /// </summary>
        private GUISection _removeLogicalSection;
        /// <summary>
        /// For each _labelMenu item, the index into _zeroSections it acts on; a logical section
        /// gets two items pointing at the same index.
        /// </summary>
        private List<Int32> _labelMenuExtraData = new List<Int32>(0);
        /// <summary>
        /// Rebuilt from scratch in _sectionHeaderMenu_Popup each time it opens.
        /// </summary>
        private System.Windows.Forms.ContextMenu _sectionHeaderMenu;
        /// <summary>
        /// Blocks editing: drag-over refuses drops, mouse moves only track the position, key moves,
        /// sizing, alignment, centring and deletion return early, and CreateCtrlObject ignores new
        /// pending objects.
        /// </summary>
        private bool _readOnly;
        /// <summary>
        /// When true, AddChildren and AddSection fold ordinary sections into their parent and keep
        /// only their contents; operations that must keep the structure set it false and set it
        /// back afterwards.
        /// </summary>
        private bool _stripSections = true;
        /// <summary>
        /// First corner of a pending logical section; (0,0) means not yet set.
        /// </summary>
        private PointF _logicalStart = new Point(0, 0);
        private PointF _logicalEnd = new Point(0, 0);
        /// <summary>
        /// Handle color for selected tokens other than the anchor.
        /// </summary>
        private readonly Color _inactiveColor = Color.Silver;
        /// <summary>
        /// Set by FormatForText and cleared at the end of the next paint; while set,
        /// GUITextToken_ResizeToFont shows no warning.
        /// </summary>
        private bool _formattingForText;

        /// <summary>
        /// Time of the last press; Grid_MouseMove ignores movement for 500 ms after it while the
        /// button is down.
        /// </summary>
        private DateTime _mouseDownTime;
        /// <summary>
        /// True between press and release; only then does the 500 ms delay in Grid_MouseMove apply.
        /// </summary>
        private bool _mouseDown;
        /// <summary>
        /// Makes a drag push one undo snapshot, on its first processed mouse move, instead of one
        /// per move; reset on mouse-up.
        /// </summary>
        private bool _haveUpdatedUndoForMoveResize;

        #region Properties

        /// <summary>
        /// Write-only; _readOnly lists what it blocks.
        /// </summary>
        internal bool ReadOnly
        {
            set { _readOnly = value; }
        }

        /// <summary>
        /// Turns on two-click logical-section creation. Grid_MouseDown only collects the points
        /// while _ctrlObject is also non-null.
        /// </summary>
        internal bool CreatingLogicalSection
        {
            set { _creatingLogicalSection = value; }
        }

        /// <summary>
        /// Exposed so the host can share or replace the stack; Undo and rejected drags pop from
        /// whichever stack is set here.
        /// </summary>
        internal UndoStack MyUndoStack
        {
            get { return _undoStack; }
            set { _undoStack = value; }
        }

        internal StatusBarPanel StatusPanel
        {
            set { _statusPanel = value; }
        }

        internal StatusBarPanel ErrorStatusPanel
        {
            set { _errorMessagePanel = value; }
        }

        /// <summary>
        /// Static toggle for snapping only the selection, checked by mouse-up, drops, key steps and
        /// AddToken together with SnapToGrid.
        /// </summary>
        internal static bool SnapCurrentObjects
        {
            get { return _snapCurrentObjects; }
            set { _snapCurrentObjects = value; }
        }

        /// <summary>
        /// Repaints at once so the grid shows the new color.
        /// </summary>
        internal Color LineColor
        {
            set { lineColor = value; Refresh(); }
        }

        internal int LineWidth
        {
            set { lineWidth = value; Refresh(); }
        }

        internal int GridSpacing
        {
            get { return _gridSpacing; }
            set { _gridSpacing = value; }
        }

        internal bool Border
        {
            set { border = value; Refresh(); }
        }

        internal Color BorderColor
        {
            get { return borderColor; }
        }

        internal bool DrawGridLines
        {
            set { _drawGridLines = value; }
        }

        /// <summary>
        /// Pushes an undo snapshot only when snapping goes from off to on, so the layout before
        /// later snaps can be restored; turning it off, or setting it on again, pushes nothing.
        /// </summary>
        internal bool SnapToGrid
        {
            set
            {
                if (!_snapToGrid)
                {
                    if (value)
                    {
                        UpdateUndoStack();
                    }
                }
                _snapToGrid = value;
            }
        }

        /// <summary>
        /// Set to F2 by Grid_KeyUp just before it raises ObjectSelected, so handlers can tell an F2
        /// request from a plain selection; cleared on mouse-down and at the start of every key-up.
        /// </summary>
        internal Keys LastKeyPressed { get; private set; }

        internal bool DrawDots
        {
            set { _drawDots = value; }
        }

        /// <summary>
        /// Width in inches for the current orientation. FixBaseObjects limits the root to it and
        /// stretches full-width sections when it changes.
        /// </summary>
        internal float PageWidth
        {
            get
            {
                if (Core.Rpt.Data.OrientationData.orientationType == Core.Rpt.Data.PaperOrientation.Portrait)
                {
                    return _pagePWidth;
                }
                else
                {
                    return _pageLWidth;
                }
            }
            set
            {
                if (Core.Rpt.Data.OrientationData.orientationType == Core.Rpt.Data.PaperOrientation.Portrait)
                {
                    _pagePWidth = value;
                }
                else
                {
                    _pageLWidth = value;
                }
            }
        }

        private bool _sameAsControlDown = false;
        /// <summary>
        /// Lets the host make IsControlDown report true without the key held; each IsControlDown
        /// check then behaves as with Control pressed, though the placement check in Grid_MouseDown
        /// reads Control.ModifierKeys directly.
        /// </summary>
        internal bool IsSameAsControlDown
        {
            get { return _sameAsControlDown; }
            set { _sameAsControlDown = value; }
        }
        /// <summary>
        /// The control-key check is always true while IsSameAsControlDown is set. Code checking
        /// IsControlDown == false then never runs unless that flag is cleared.
        /// </summary>
        internal bool IsControlDown
        {
            get { return (ModifierKeys == Keys.Control) || IsSameAsControlDown; }
        }

        /// <summary>
        /// Exact match: Shift together with Control does not count; IsControlShiftDown covers that
        /// combination.
        /// </summary>
        internal static bool IsShiftDown
        {
            get { return (ModifierKeys == Keys.Shift); }
        }

        internal static bool IsControlShiftDown
        {
            get { return (ModifierKeys == (Keys.Control | Keys.Shift)); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Only builds components and wires events; Initialize must be called before the control
        /// paints, because OnPaint draws the tooltip created there.
        /// </summary>
        internal XWGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the shared state, creates the tooltip and runs Setup, which appends the menu
        /// items; calling it twice would append them again.
        /// </summary>
        internal void Initialize(IXm8State xm8State)
        {
            _xm8State = xm8State;
            _toolTip = new TokenToolTip(xm8State);
            Setup();
        }

        /// <summary>
        /// Creates the timer and the four context menus and wires the mouse, key, drag and resize
        /// handlers of the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._hoverCalc = new System.Windows.Forms.Timer(this.components);
            this._groupMenu = new System.Windows.Forms.ContextMenu();
            this._labelMenu = new System.Windows.Forms.ContextMenu();
            this._removeLogicalSecMenu = new System.Windows.Forms.ContextMenu();
            this._sectionHeaderMenu = new System.Windows.Forms.ContextMenu();
            // 
            // _hoverCalc
            // 
            this._hoverCalc.Tick += new System.EventHandler(this._hoverCalc_Tick);
            // 
            // _groupMenu
            // 
            this._groupMenu.Popup += new System.EventHandler(this._groupMenu_Popup);
            // 
            // _labelMenu
            // 
            this._labelMenu.Popup += new System.EventHandler(this._labelMenu_Popup);
            // 
            // _sectionHeaderMenu
            // 
            this._sectionHeaderMenu.Popup += new System.EventHandler(this._sectionHeaderMenu_Popup);
            // 
            // Grid
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Grid_DragEnter);
            this.Resize += new System.EventHandler(this.Grid_Resize);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseUp);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyUp);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Grid_DragDrop);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid_KeyDown);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.Grid_DragOver);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid_MouseDown);

        }

        /// <summary>
        /// Refreshes the list of tokens a label or numeric token may refer to before raising
        /// ObjectSelected. Only the first selected object is examined, and the exact type name is
        /// compared, so derived types with other names are skipped.
        /// </summary>
        protected virtual void OnObjectSelected(ReportObjectSelectedEventArgs e)
        {
            if (e.NumObjects > 0)
            {
                if (e.SelectedObjects[0].GetType().Name == "LabelToken")
                {
                    LabelToken lt = (LabelToken)e.SelectedObjects[0];
                    GetTokenNamesInCurrentSection(lt);
                }
                else if (e.SelectedObjects[0].GetType().Name == "NumericToken")
                {
                    NumericToken nt = (NumericToken)e.SelectedObjects[0];
                    GetTokenNamesInCurrentSection(nt);
                    ReportDocExt.GetTokenPercentageOfDesc(nt);
                }
            }
            if (ObjectSelected != null)
            {
                ObjectSelected(this, e);
            }
        }

        protected virtual void OnUndoUpdate(UndoUpdatedEventArgs e)
        {
            if (UndoUpdated != null)
            {
                UndoUpdated(this, e);
            }
        }

        /// <summary>
        /// Arrow keys, plain or with Shift, are claimed as input keys so they reach Grid_KeyDown
        /// for moving and sizing instead of moving focus. Other combinations, Control+Shift+arrow
        /// among them, keep the base behaviour.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Right:
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Shift | Keys.Right:
                case Keys.Shift | Keys.Left:
                case Keys.Shift | Keys.Up:
                case Keys.Shift | Keys.Down:
                    return true;
                default:
                    return base.IsInputKey(keyData);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Paint order: root positions are adjusted first, then the grid, the logical-section
        /// guide, every root object, section and token handles, the rubber band and the tooltip, so
        /// later items draw over earlier ones. _drawing keeps a nested paint from running while one
        /// is under way.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_drawing == false)
            {
                if (_topSection != null)
                {
                    // The resize-to-font handler is attached to the section tree on every paint
                    // while FrmMain.ReportSaved is false.
                    if (!GetReportSaved()) // Only do this when we open a report
                    {
                        _topSection.SetResizeToFontHandler(new ResizeTokenToFontEventHandler(this.GUITextToken_ResizeToFont));
                    }
                }

                // Anti-aliased text for every object drawn below.
                e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                _drawing = true;
                // The clip rectangle is published through a static on GUIObject before any Draw
                // call, so it applies to this paint only.
                GUIObject.DRAWING_BOUNDRIES = new RectangleF(
                    e.ClipRectangle.X,
                    e.ClipRectangle.Y,
                    e.ClipRectangle.Width,
                    e.ClipRectangle.Height);
                FixBaseObjects(); // should be called before we draw objects as this will
                // mark wheter a section is built from a child doc
                drawGrid(e);

                // Draw the creation boundry if existing
                if (_creatingLogicalSection)
                {
                    // A stored start point is shown as a 4-pixel violet line across the control at
                    // its Y. A start with Y of exactly 0 counts as not set.
                    if(_logicalStart.Y != 0)
                    {
                        using (SolidBrush b = new SolidBrush(Color.Violet))
                        using (Pen p = new Pen(b, 4))
                        {
                            e.Graphics.DrawLine(p, 0, _logicalStart.Y, Width, _logicalStart.Y);
                        }
                    }
                }

                foreach (GUIObject go in _guiObjects)
                {
                    // If the section does not have room for all the children, we need to
                    // resize the section so that we can see all the stuff.
                    GUISection gs = go as GUISection;
                    if ((gs != null) && (gs.MySection != null))
                    {
                        // Example: a section 100 pixels tall whose children total 130 is grown
                        // through ResizeToContents before it is drawn.
                        if (go.Height < Section.TotalHeight(gs.MySection.Children))
                        {
                            gs.MySection.ResizeToContents();
                        }
                    }
                    go.Draw(e.Graphics);
                }
                // Handles are drawn after every object so nothing covers them; drawing them also
                // stores the handle rectangles that HandleHover tests on later mouse events.
                if ((_selectedSection != null) && _selectedSection.DrawSection)
                {
                    DrawHandle(_selectedSection, e.Graphics);
                }
                if (_selectedTokens.Count > 0)
                {
                    DrawHandle(e.Graphics);
                }
                // The rubber band outline is drawn over everything but the tooltip.
                if (_selectingTokens)
                {
                    e.Graphics.DrawRectangle(Pens.LightGray, _selectingRectangle);
                }
                _toolTip.Show(e.Graphics);
                _drawing = false;
                // Resetting here ends the warning suppression that FormatForText started.
                _formattingForText = false;
            }
        }

        /// <summary>
        /// Inserts a quarter inch of space at the point where the section header menu opened. A
        /// blue guide line is drawn straight onto the window, and the final Refresh paints over it.
        /// </summary>
        private void mi_InsertBlank(object sender, EventArgs e)
        {
            Point p = this._menuMousePosition;
            GUIObject go = GetFirstObjectOnPoint(p);
            if (go != null)
            {
                using (Graphics g = Graphics.FromHwnd(this.Handle))
                {
                    using (Pen pen = new Pen(Brushes.DodgerBlue, 1))
                    {
                        g.DrawLine(pen, 0, p.Y, go.Width, p.Y);
                        GUISection gSec = go as GUISection;
                        // Only direct children of the hit section lying below the click line are
                        // shifted; if none lie below, the section grows instead. Example: click at
                        // Y 200 with children at Y 150 and 260 moves only the second, by
                        // InchToPixels(0.25).
                        if (gSec != null)
                        {
                            int numOfItemsBelowLine = 0;
                            foreach (GUIObject gobj in gSec.Children)
                            {
                                if (gobj.Y > p.Y)
                                {
                                    gobj.Y += Converter.InchToPixels(0.25f);
                                    numOfItemsBelowLine++;
                                }
                            }
                            
                            if (numOfItemsBelowLine == 0)
                            {
                                go.Height += Converter.InchToPixels(0.25f);
                            }
                        }
                    }
                }
            }
            // The report is marked unsaved even when no object was under the point.
            this.SetReportSaved(false);
            this.Refresh();
        }

        /// <summary>
        /// Opens header editing for the selected section; the event args are disposed once the
        /// handlers return.
        /// </summary>
        private void mi_Click(object sender, EventArgs e)
        {
            if (_selectedSection != null)
            {
                using (EditSectionHeaderEventArgs editE = new EditSectionHeaderEventArgs(_selectedSection))
                {
                    OnEditSectionHeader(editE);
                }
            }
        }

        /// <summary>
        /// Starts every mouse operation. Pending-placement cancel, focus and the group menu come
        /// first; then handle grabs win over plain hits, a click on a section picks between label
        /// button, label drag, context menus and rubber band, and a click on a token updates the
        /// selection and starts a drag. Pending objects are placed last, into the selected section.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseEventArgs e)
        {
            // This will happen when the user changes the size of a token to invalid stuff.
            // In that case we need to revert to the old value
            if (_ctrlObject != null)
            {
                // Grid_MouseMove shows Cursors.No when the object under the cursor cannot take the
                // pending object; clicking then cancels the placement instead of placing it.
                if (Cursor == Cursors.No)
                {
                    _ctrlObject = null;
                    return;
                }
            }

            // Recorded for the 500 ms delay in Grid_MouseMove.
            _mouseDown = true;
            _mouseDownTime = DateTime.Now;

            // refocus when clicked on
            if (!Focused)
            {
                // Only raised when the control does not yet have focus.
                if (GainingFocus != null)
                {
                    System.ComponentModel.CancelEventArgs ce = new System.ComponentModel.CancelEventArgs();
                    GainingFocus(this, ce);
                    if (ce.Cancel) return;
                }
            }

            // Clears the position read-out; it is refilled when a token or section is selected.
            SetStatusPanelText(" -, - ");
            // A right-click anywhere, while tokens from one section are selected, opens the
            // grouping menu and does nothing else.
            if (e.Button == MouseButtons.Right &&
                _selectedTokens.Count > 0 &&
                AllTokensInSameSection() &&
                _readOnly == false)
            {
                _groupMenu.Show(this, new Point(e.X, e.Y));
                return;
            }

            // Cleared so an earlier F2 does not carry over into this selection's ObjectSelected.
            LastKeyPressed = Keys.None;
            Point cp = new Point(e.X, e.Y);
            // A press that arrives while a drag or resize is still flagged starts nothing new.
            if (!_resizing && !_moving)
            {
                List<GUIObject> guiObjects = new List<GUIObject>();

                ResizeMode checkIfResizing;
                // Save On File: First, did the user click on a handle for a selected object?
                if (_selectedSection != null)
                {
                    // Handles of the current selection are tested before the hit test, so a grab
                    // on a handle that overlaps another object still resizes.
                    checkIfResizing = _selectedSection.HandleHover(cp);
                    if (checkIfResizing != ResizeMode.None)
                    {
                        _resizing = true;
                        _sectionResizeMode = checkIfResizing;
                        return;
                    }
                }
                else if (_selectedTokens.Count > 0)
                {
                    foreach (GUIToken t in _selectedTokens)
                    {
                        ResizeMode tResizeMode = t.HandleHover(cp);
                        if (tResizeMode != ResizeMode.None)
                        {
                            // The grabbed token's bounds become the reference for ResizeTokens;
                            // the other selected tokens follow the same deltas.
                            _tokenResizeMaster = new RectangleF(t.X, t.Y, t.Width, t.Height);
                            _resizing = true;
                            _tokenResizeMode = tResizeMode;
                            return;
                        }
                    }
                }

                // Innermost object under the point, as ordered by GUIObject's comparison.
                GUIObject guiObj = GetFirstObjectOnPoint(cp);

                // Did the user click on an object?
                if (guiObj != null)
                {
                    // Save on File: is the click inside of a section?
                    GUISection sec = guiObj as GUISection;
                    if (sec != null)
                    {
                        // Clicking any part of a section drops the token selection.
                        ClearTokens();

                        // Was the handle to delete/restore a section?
                        if (sec.Label.OnButton(cp))
                        {
                            // The first click on the label button selects the section; a click
                            // while it already has focus toggles the label state.
                            if (!sec.HasFocus)
                            {
                                SetSelectedSection(sec);
                                _sectionOrigPosition = new RectangleF(sec.X, sec.Y, sec.Width, sec.Height);
                                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                            }
                            else
                            {
                                sec.Label.ToggleLabelState();
                                RefreshProperly(sec);
                            }
                        }
                        // Was the handle to move a section on the label?
                        else if (sec.Label.OnLabel(cp))
                        {
                            // Left-drag on the label moves the section unless Control is held;
                            // _sectionOrigPosition becomes the rollback point.
                            if (IsControlDown == false && e.Button == MouseButtons.Left)
                            {
                                _moving = true;
                                SetSelectedSection(sec);
                                _sectionOrigPosition = new RectangleF(sec.X, sec.Y, sec.Width, sec.Height);
                            }
                            else if (e.Button == MouseButtons.Right && IsControlDown == false)
                            {
                                ClearTokens();
                                int guiIndex = 0;
                                for (; guiIndex < guiObjects.Count; guiIndex++)
                                {
                                    if (guiObjects[guiIndex] is GUISection && guiObjects[guiIndex].MySection.Top == 0)
                                    {
                                        SetupLabelMenu((GUISection)guiObjects[guiIndex], cp);
                                        break;
                                    }
                                }
                                return;
                            }
                        }
                        else
                        {
                            // Save on File: if we click on a logical section the menu to create
                            // a section header should come up
                            if (e.Button == MouseButtons.Right && sec.MySection.IsLogicalSection)
                            {

                                // Assigned directly, so HasFocus and the status panel stay as they
                                // were; the menu's popup reads this section to label its header
                                // item.
                                _removeLogicalSection = sec;
                                _selectedSection = sec;
                                _removeLogicalSecMenu.Show(this, cp);
                                RefreshProperly(sec);
                                return;
                            }
                            else if (e.Button == MouseButtons.Right)
                            {
                                // Right-click elsewhere in an ordinary section opens the header
                                // menu, which its Popup handler rebuilds.
                                SetSelectedSection(sec);
                                _sectionHeaderMenu.Show(this, new Point(cp.X, cp.Y));
                                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                                return;
                            }
                            else
                            {
                                // A left click in the body selects the section and starts a
                                // zero-size rubber band at the click point; Grid_MouseMove grows
                                // it.
                                SetSelectedSection(sec);
                                _selectingTokens = true;
                                _selectingRectangle = new Rectangle(cp.X, cp.Y, 0, 0);
                                _initialSelectionPoint = cp;
                                _sectionOrigPosition = new RectangleF(sec.X, sec.Y, sec.Width, sec.Height);
                                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                            }
                        }
                    }
                    else
                    {
                        // Save on File: this is in fact a token if we get here
                        GUIToken gt = guiObj as GUIToken;
                        if (gt != null)
                        {
                            if (gt.MyToken != null)
                            {
                                // Save on File: we do not allow eval tokens to be moved
                                if (gt.MyToken.IsEvalToken)
                                {
                                    return;
                                }

                                // Save On File: we do not allow invisible tokens to be moved
                                if (gt.MyToken.NotShowOnUI && !FrmMain.CanModifyPermanentTemplates)
                                {
                                    return;
                                }
                            }

                            // Without Control, a click on a token other than the anchor replaces
                            // the selection; a click on the anchor keeps the rest and re-adds it
                            // at the end. With Control, a token already selected is moved to the
                            // end and becomes the anchor. Example: selection [A, B], Control-click
                            // A gives [B, A].
                            if (IsControlDown == false)
                            {
                                if (_selectedTokens.Count > 0)
                                {
                                    // Another token was clicked, drop the previous selection
                                    if (gt != _selectedTokens[_selectedTokens.Count - 1])
                                    {
                                        ClearTokens();
                                    }
                                    else // this is a component we are reclicking on, just remove the element
                                    {
                                        _selectedTokens.Remove(guiObj);
                                    }
                                }
                            }
                            UnSelectSection(); // Save on File: the section cannot be selected

                            if (_selectedTokens.Contains(guiObj))
                            {
                                _selectedTokens.Remove(guiObj);
                            }
                            _selectedTokens.Add(guiObj);

                            // The position read-out is shown for a single token only.
                            if (_selectedTokens.Count == 1)
                            {
                                SetStatusPanelText(gt);
                            }
                            // Snapshot of every selected token's bounds and of the press point,
                            // which drag deltas and rollback use.
                            SetOrigTokenPositions();
                            _lastTokenPos = cp;
                            _moving = true;
                            List<TokenBase> selectedTokens = GetSelectedObjects();
                            OnObjectSelected(new ReportObjectSelectedEventArgs(selectedTokens));
                            RefreshProperly(_selectedTokens);
                        }
                    }
                }

                // Placement of a pending object runs after the hit handling, into whatever section
                // is selected now.
                if (_selectedSection != null)
                {
                    if (_ctrlObject != null)
                    {
                        // Custom sections refuse placement, and the whole pending state, including
                        // logical-section creation, is dropped.
                        if (_selectedSection.CustomSection)
                        {
                            MessageBoxOld.WarningNoParent(RS.REP_UI_GC_MODIFY_CUSTOM_SEC);
                            _ctrlObject = null;
                            _logicalStart = new Point(0, 0);
                            _logicalEnd = new Point(0, 0);
                            _creatingLogicalSection = false;
                            _selectingTokens = false;
                            return;
                        }

                        Token tok = _ctrlObject as Token;
                        if (tok != null && _creatingLogicalSection == false)
                        {
                            // A copy is placed so the pending object stays reusable; it takes the
                            // section's node path before AddToken gives it a unique name.
                            Token newTok = (Token)tok.Copy();
                            newTok.NodePath = _selectedSection.MySection.NodePath; 
                            if (AddToken(newTok, cp) == true)
                            {
                                // Label text, description and node path segment are then derived
                                // from the final name.
                                GetNextValidTokenNameInCurrentSection(newTok);
                                // This reads the keyboard directly, not IsControlDown. Without
                                // Control, placement ends after one click, except that placing a
                                // Begin control token leaves a new End token pending so the next
                                // click places its partner. With Control held the same object
                                // stays pending.
                                if ((Control.ModifierKeys & System.Windows.Forms.Keys.Control) != Keys.Control)
                                {
                                    ControlToken ctok = _ctrlObject as ControlToken;
                                    if (ctok != null && ctok.TypeOfControl == ControlType.Begin)
                                    {
                                        ControlToken ncTok = new ControlToken(true) { TypeOfControl = ControlType.End };
                                        _ctrlObject = ncTok;
                                    }
                                    else
                                    {
                                        _ctrlObject = null;
                                    }
                                }
                                SetReportSaved(false);
                            }
                            else
                            {
                                // A rejected placement also clears the pending object.
                                _ctrlObject = null;
                            }
                        }
                        else if (_creatingLogicalSection == true)
                        {
                            // The first click stores the start; the second stores the end and
                            // widens both to the selected section's full width before creating the
                            // logical section, so only the Y values of the clicks matter.
                            if (_logicalStart.X == 0 && _logicalStart.Y == 0)
                            {
                                _logicalStart = cp;
                            }
                            else
                            {
                                _logicalEnd = cp;
                                _logicalStart.X = _selectedSection.X;
                                _logicalEnd.X = _selectedSection.X + _selectedSection.Width;
                                CreateLogicalSection();
                                _selectingTokens = false;
                                SetReportSaved(false);
                                RefreshProperly(_selectedSection);
                            }
                        }
                        else if (_ctrlObject is Section)
                        {
                            // Pasting a section keeps its structure: stripping is off during
                            // AddSection and restored afterwards. The parent grows by the new
                            // section's height first, and the node path is built under the
                            // parent's path with the section's name.
                            bool tempStrip = _stripSections;
                            _stripSections = false;
                            Section ns = (Section)_ctrlObject.Copy();
                            GUISection parent = _selectedSection;
                            ns.NodePath = parent.MySection.NodePath + "/S[@Name=\"" + ns.Name + "\"]";
                            parent.Height = parent.Height + GUIObject.PixelSize(ns.Height);
                            AddSection(ns, cp, false);
                            FixBaseObjects();
                            Refresh();
                            _ctrlObject = null;
                            _stripSections = tempStrip;
                            SetReportSaved(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives hover feedback when idle and applies whichever drag is flagged: section move,
        /// section resize, token move, token resize or rubber band. Old and new bounds are queued
        /// in _refreshObjects and repainted together; an invalid state is shown only by Cursors.No,
        /// which Grid_MouseUp treats as a rollback.
        /// </summary>
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (_mouseDown)
            {
                // Example: with the button down, a move 300 ms after the press returns here and
                // changes nothing; from 500 ms on, moves are processed.
                TimeSpan ts = DateTime.Now.Subtract(_mouseDownTime);
                if ((int)ts.TotalMilliseconds < 500)
                {
                    return;
                }
            }

            // Any movement away from the last hover point hides a visible tooltip: copies before
            // and after clearing the text are queued so its old area repaints, and the timer is
            // enabled again.
            if (e.X != _hoverPoint.X ||
                e.Y != _hoverPoint.Y)
            {
                // Save on File: clear tool tip because you moved measurement
                if (this._toolTip.Text.Length > 0)
                {
                    _refreshObjects.Add(_toolTip.Copy());
                    _toolTip.Text = "";
                    _refreshObjects.Add(_toolTip.Copy());
                    RefreshQueuedObjects();
                    _hoverCalc.Enabled = true;
                }
            }

            // A read-only grid only tracks the position for the tooltip.
            if (_readOnly)
            {
                _lastMousePos = new Point(e.X, e.Y);
                return;
            }

            // Idle hover: cursor feedback only, nothing moves.
            if (!_resizing && !_moving && !_selectingTokens)
            {
                Point cp = new Point(e.X, e.Y);
                
                if (_selectedSection != null)
                {
                    // A selected section's handles decide the cursor before anything under the
                    // point.
                    ResizeMode checkResizing = _selectedSection.HandleHover(cp);
                    if (checkResizing != ResizeMode.None)
                    {
                        SetCursor(checkResizing);
                        return;
                    }
                }
                else if (_selectedTokens.Count > 0)
                {
                    // Each selected token's handles are tried in order; the first hit sets a
                    // resize cursor and returns, otherwise the cursor ends at the default.
                    foreach (GUIToken t in _selectedTokens)
                    {
                        ResizeMode tResizeMode = t.HandleHover(cp);
                        SetCursor(tResizeMode);
                        if (tResizeMode != ResizeMode.None)
                        {
                            return;
                        }
                    }
                }
                GUIObject go = GetFirstObjectOnPoint(cp);
                if (go != null)
                {
                    // With a pending object, hovering anything whose Name is not FOOTER, HEADER or
                    // BODY shows the up arrow. Over those three, only logical-section creation in
                    // BODY or a pending section gets the up arrow; anything else gets Cursors.No,
                    // which makes the next click cancel.
                    if (_ctrlObject != null && go.Name != "FOOTER" &&
                        go.Name != "HEADER" && go.Name != "BODY")
                    {
                        Cursor = Cursors.UpArrow;
                        return;
                    }
                    else
                    {
                        if (_ctrlObject != null &&
                            go.Name == "BODY" && _creatingLogicalSection)
                        {
                            Cursor = Cursors.UpArrow;
                        }
                        else if (_ctrlObject != null && _ctrlObject is Section)
                        {
                            Cursor = Cursors.UpArrow;
                        }
                        else if (_ctrlObject != null)
                        {
                            Cursor = Cursors.No;
                        }

                        // Handle showing the deletion mini-frame
                        GUISection gs = go as GUISection;
                        // Hovering a section's label or label button sets the label's hover state
                        // and remembers the section.
                        if (gs != null)
                        {
                            if (gs.Label.OnLabel(cp) == true || gs.Label.OnButton(cp) == true)
                            {
                                if (gs.Label.IsHovering == false)
                                {
                                    gs.Label.IsHovering = true;
                                    RefreshProperly(gs);
                                }
                                else
                                {
                                    gs.Label.IsHovering = false;
                                }
                                _hoveringSection = gs;
                            }
                            else
                            {
                                // Leaving the label clears the hover state of the last hovered
                                // section, and the cursor shows any handle under the point.
                                if (_hoveringSection != null && _hoveringSection.Label.IsHovering)
                                {
                                    _hoveringSection.Label.IsHovering = false;
                                    RefreshProperly(_hoveringSection);
                                }

                                ResizeMode resize = gs.HandleHover(cp);
                                SetCursor(resize);
                                _hoveringSection = gs;
                            }
                        }
                        else if (go is GUIToken && _ctrlObject != null)
                        {
                            Cursor = Cursors.Default;
                        }
                        else if (_hoveringSection != null && _hoveringSection.Label.IsHovering)
                        {
                            _hoveringSection.Label.IsHovering = false;
                            RefreshProperly(_hoveringSection);
                        }
                    }
                }
                else
                {
                    // Outside every object, logical-section creation shows Cursors.No.
                    if (_creatingLogicalSection)
                    {
                        Cursor = Cursors.No;
                    }
                }
            }
            else if (_moving && _selectedSection != null && _readOnly == false)
            {
                // One undo snapshot per drag, taken on its first processed move.
                if (!_haveUpdatedUndoForMoveResize)
                {
                    _haveUpdatedUndoForMoveResize = true;
                    UpdateUndoStack();
                }
                Cursor = Cursors.Hand;

                // Nested sections are checked against their parent; root sections only vertically
                // against the control.
                if (_selectedSection.Parent != null)
                {
                    _refreshObjects.Add(_selectedSection.Copy());
                    // With Shift the section moves only vertically. Going above the parent's top
                    // shows Cursors.No; going past the parent's bottom grows the parent's Section
                    // to its children's total height. The parent is queued too so its new size
                    // repaints.
                    if (IsShiftDown)
                    {
                        _selectedSection.Y = e.Y;

                        // Save on File: section is going up off the grid
                        if (e.Y < _selectedSection.Parent.Y)
                        {
                            Cursor = Cursors.No;
                        }
                        // Save on File: increas the size of the section you are placing this in
                        else if ((e.Y + _selectedSection.Height) >
                            _selectedSection.Parent.Y + _selectedSection.Parent.Height)
                        {
                            _selectedSection.Parent.MySection.Height =
                                Section.TotalHeight(_selectedSection.Parent.MySection.Children);
                        }
                        _selectedSection.Y = e.Y;
                        SetStatusPanelText(_selectedSection);
                        _refreshObjects.Add(_selectedSection.Copy());
                        _refreshObjects.Add(_selectedSection.Parent);
                    }
                    else
                    {
                        // Free move: the position is applied even outside the parent, but
                        // Cursors.No marks it so mouse-up restores the saved bounds.
                        _refreshObjects.Add(_selectedSection.Copy());
                        if (e.Y < _selectedSection.Parent.Y ||
                            e.X < _selectedSection.Parent.X)
                        {
                            Cursor = Cursors.No;
                        }
                        else if ((e.Y + _selectedSection.Height) >
                            _selectedSection.Parent.Y + _selectedSection.Parent.Height ||
                            (e.X + _selectedSection.Width) >
                            _selectedSection.Parent.X + _selectedSection.Parent.Width)
                        {
                            Cursor = Cursors.No;
                        }
                        _selectedSection.Y = e.Y;
                        _selectedSection.X = e.X;
                        SetStatusPanelText(_selectedSection);
                        _refreshObjects.Add(_selectedSection.Copy());
                    }
                }
                else
                {
                    // Save On File: our UI allows for some positioning in the y offsets, this should not be changing unless we have
                    // a legit position and height thats all
                    if (e.Y > 0 && (_selectedSection.Height + e.Y) < Height)
                    {
                        // A root section moves only while its top stays below 0 and its bottom
                        // above the control's height; otherwise it stays put and the cursor shows
                        // Cursors.No.
                        _selectedSection.Y = e.Y;
                        SetStatusPanelText(_selectedSection);
                        _refreshObjects.Add(_selectedSection.Copy());
                    }
                    else
                    {
                        Cursor = Cursors.No;
                    }
                }
                RefreshQueuedObjects();
            }
            else if (_resizing && _selectedSection != null)
            {
                if (!_haveUpdatedUndoForMoveResize)
                {
                    _haveUpdatedUndoForMoveResize = true;
                    UpdateUndoStack();
                }
                _refreshObjects.Add(_selectedSection.Copy());
                // The grabbed edge follows the mouse; InvalidResize then decides whether the new
                // bounds are shown as rejected.
                ResizeSection(new Point(e.X, e.Y));
                SetCursor(_sectionResizeMode);
                if (_selectedSection.InvalidResize(new Point(e.X, e.Y), _sectionResizeMode))
                {
                    Cursor = Cursors.No;
                }
                RefreshQueuedObjects();
            }
            else if (_moving && _selectedTokens.Count > 0)
            {
                if (!_haveUpdatedUndoForMoveResize)
                {
                    _haveUpdatedUndoForMoveResize = true;
                    UpdateUndoStack();
                }

                Cursor = Cursors.Hand;

                // Each token goes to its saved start position plus the mouse offset from the
                // press, not to its last position plus the newest step, so rounding does not build
                // up. Example: saved X 40, press at X 100, mouse now at X 130 gives X 70.
                for (int i = 0; i < _selectedTokens.Count && i < _tokenOrigPositions.Count; i++)
                {
                    float curX = _selectedTokens[i].X;
                    float curY = _selectedTokens[i].Y;
                    RectangleF r = _tokenOrigPositions[i];
                    PointF orig = new PointF(r.X, r.Y);
                    _selectedTokens[i].X = orig.X + (e.X - _lastTokenPos.X);
                    _selectedTokens[i].Y = orig.Y + (e.Y - _lastTokenPos.Y);
                    if (curX != _selectedTokens[i].X && curY != _selectedTokens[i].X)
                    {
                        // A plain GUIObject with the old bounds is queued so the area the token
                        // left is repainted.
                        GUIObject cachedOrigLocation = new GUIObject(_xm8State);
                        cachedOrigLocation.X = curX;
                        cachedOrigLocation.Y = curY;
                        cachedOrigLocation.Width = _selectedTokens[i].Width;
                        cachedOrigLocation.Height = _selectedTokens[i].Height;

                        _refreshObjects.Add(_selectedTokens[i].Copy());
                        _refreshObjects.Add(cachedOrigLocation);
                    }
                }

                // Save on File: if any one of the tokens is in an invalid position
                foreach (GUIToken t in _selectedTokens)
                {
                    // One invalid token marks the whole drag as rejected; mouse-up then restores
                    // every selected token.
                    if (t.InvalidPosition())
                    {
                        Cursor = Cursors.No;
                        break;
                    }
                }
                if (_selectedTokens.Count == 1)
                {
                    SetStatusPanelText((GUIToken)_selectedTokens[0]);
                }
                RefreshQueuedObjects();
            }
            else if (_resizing && _selectedTokens.Count > 0) // Resize a selected GUITokens
            {
                if (!_haveUpdatedUndoForMoveResize)
                {
                    _haveUpdatedUndoForMoveResize = true;
                    UpdateUndoStack();
                }

                // All selected tokens take the same position and size deltas measured on the
                // grabbed token.
                ResizeTokens(new Point(e.X, e.Y));
                SetCursor(_tokenResizeMode);

                // Save on File: again, look at all the tokens and decide if they are
                // valid or not, not just the one token
                foreach (GUIToken t in _selectedTokens)
                {
                    _refreshObjects.Add(t.Copy());
                    if (t.InvalidPosition())
                    {
                        Cursor = Cursors.No;
                        break;
                    }
                }

                // The tokens themselves go to the front of the queue so the repainted union starts
                // with their new bounds.
                _refreshObjects.InsertRange(0, _selectedTokens);
                RefreshQueuedObjects();
                SetStatusPanelText((GUIToken)_selectedTokens[0]);
            }
            else if (_selectingTokens)
            {
                // The rubber band also pushes one undo snapshot, on its first processed move.
                if (!_haveUpdatedUndoForMoveResize)
                {
                    _haveUpdatedUndoForMoveResize = true;
                    UpdateUndoStack();
                }
                // The band is normalised from the fixed corner. Example: corner (200,100) and
                // mouse (150,180) give X 150, Width 50, Y 100, Height 80.
                if (_initialSelectionPoint.X > e.X)
                {
                    _selectingRectangle.X = e.X;
                    _selectingRectangle.Width = _initialSelectionPoint.X - e.X;
                }
                else
                {
                    _selectingRectangle.X = _initialSelectionPoint.X;
                    _selectingRectangle.Width = e.X - _initialSelectionPoint.X;
                }

                if (_initialSelectionPoint.Y > e.Y)
                {
                    _selectingRectangle.Y = e.Y;
                    _selectingRectangle.Height = _initialSelectionPoint.Y - e.Y;
                }
                else
                {
                    _selectingRectangle.Y = _initialSelectionPoint.Y;
                    _selectingRectangle.Height = e.Y - _initialSelectionPoint.Y;
                }

                // Without Control, the selection is rebuilt from scratch on every move, so tokens
                // leave it when the band shrinks away from them.
                if (IsControlDown == false)
                {
                    ClearTokens();
                }
                SelectTokens(_guiObjects);
                RefreshProperly(_selectingRectangle);
            }

            // Kept for the hover timer's hit test.
            _lastMousePos.X = e.X;
            _lastMousePos.Y = e.Y;
        }

        /// <summary>
        /// Ends whichever operation Grid_MouseDown started. A No cursor rolls the change back;
        /// otherwise the report is marked unsaved, listeners are told, and a reposition is
        /// requested for the next paint. Snapping runs last, after the drag flags are cleared.
        /// </summary>
        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            // Save on File: used later, remember that guiObjects (the state of the screen previously), cant know
            // what its position was being able to apply a snap to grid affect which can move the object
            bool origMoving = _moving;
            bool origResizing = _resizing;

            // A drag that ended on an invalid spot leaves the No cursor. The undo snapshot pushed
            // when the drag began is dropped in the branch-specific rollback below.
            _mouseDown = false;
            // Cleared here so the next drag pushes its own snapshot.
            _haveUpdatedUndoForMoveResize = false;

            if (_moving && _selectedSection != null)
            {
                // Save on File: the user can still cancel this operation even after they were warned,
                // so lets only show this if they have not hit the cancel button!
                if (_selectedSection.GroupID > 0 && _selectedSection.Y != _sectionOrigPosition.Y && Cursor != Cursors.No)
                {
                    // Moving a grouped section vertically asks for confirmation; answering No
                    // turns the move into a rejected one.
                    DialogResult userResult =
                        MessageBoxOld.YesNoQuestion(this, RS.REP_UI_GC_BREAK_SEC_GROUP_MSG);

                    if (userResult == System.Windows.Forms.DialogResult.No)
                    {
                        Cursor = Cursors.No;
                    }
                }

                // All four bounds come back from _sectionOrigPosition.
                if (Cursor == Cursors.No)
                {
                    _undoStack.Pop();
                    _selectedSection.X = _sectionOrigPosition.X;
                    _selectedSection.Y = _sectionOrigPosition.Y;
                    _selectedSection.Width = _sectionOrigPosition.Width;
                    _selectedSection.Height = _sectionOrigPosition.Height;
                }
                else
                {
                    SetReportSaved(false);
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                    _needReposition = true;
                }
                // The current bounds become the rollback point for the next operation, whether or
                // not this one was kept.
                _sectionOrigPosition = new RectangleF(_selectedSection.X, _selectedSection.Y,
                    _selectedSection.Width, _selectedSection.Height);
                _moving = false;
                Cursor = Cursors.Default;
                this.Refresh();
            }
            else if (_resizing && _selectedSection != null)
            {
                if (Cursor == Cursors.No)
                {
                    _undoStack.Pop();
                    ResetSectionPosition(_selectedSection, _sectionOrigPosition);
                }
                else
                {
                    SetReportSaved(false);
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                    _needReposition = true;
                }
                _sectionOrigPosition = new RectangleF(_selectedSection.X, _selectedSection.Y, _selectedSection.Width, _selectedSection.Height);
                _resizing = false;
                Cursor = Cursors.Default;
            }
            else if (_moving && _selectedTokens.Count > 0)
            {
                // A token click that ended without movement changes nothing, because
                // HaveSelectedTokensMoved compares X and Y against the saved positions.
                if (Cursor == Cursors.No)
                {
                    _undoStack.Pop();
                    ResetTokensToPrevious();
                }
                else if (HaveSelectedTokensMoved())
                {
                    SetReportSaved(false);
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                    _needReposition = true;
                }
                _moving = false;
                Cursor = Cursors.Default;
            }
            else if (_resizing && _selectedTokens.Count > 0)
            {
                if (Cursor == Cursors.No)
                {
                    _undoStack.Pop();
                    ResetTokensToPrevious();
                }
                else
                {
                    SetReportSaved(false);
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                    _needReposition = true;
                }
                _resizing = false;
                // The resize reference is cleared and the new bounds are saved as the baseline for
                // the next operation.
                _tokenResizeMaster = new Rectangle();
                Cursor = Cursors.Default;
                _tokenOrigPositions.Clear();
                SetOrigTokenPositions();
            }
            else if (_selectingTokens)
            {
                // Focus is taken so arrow keys and Delete reach this control's key handlers for
                // the new selection.
                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                _selectingTokens = false;
                _selectingRectangle = new Rectangle(0, 0, 0, 0);
                Focus();
            }
            // DoSnapToGrid does nothing while _moving or _resizing is set, so each branch above
            // clears its flag first; the values captured on entry tell it which snap to run.
            if (_snapToGrid || _snapCurrentObjects)
            {
                DoSnapToGrid(origMoving, origResizing);

            }
            // Final reset for the cases no branch handled.
            _resizing = false;
            _moving = false;
            Refresh();
        }

        /// <summary>
        /// Restores every selected token from _tokenOrigPositions by index and leaves _lastTokenPos
        /// at the last token's restored top-left corner.
        /// </summary>
        private void ResetTokensToPrevious()
        {
            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                GUIToken t = (GUIToken)_selectedTokens[i];
                RectangleF r = _tokenOrigPositions[i];
                t.X = r.X;
                t.Y = r.Y;
                t.Width = r.Width;
                t.Height = r.Height;
                _lastTokenPos = new PointF(t.X, t.Y);
            }
        }

        /// <summary>
        /// Collects every object under the point, recursing only into objects that contain it, so a
        /// child lying outside its parent's bounds cannot be hit. Returns null when nothing is
        /// there.
        /// </summary>
        private GUIObject GetFirstObjectOnPoint(Point p)
        {
            List<GUIObject> inPoints = new List<GUIObject>();
            foreach (GUIObject g in _guiObjects)
            {
                inPoints.AddRange(Contains(g, p));
            }

            if (inPoints.Count > 0)
            {
                // save on file: get the object with the highest Z array
                inPoints.Sort();
                // After the ascending sort, the reversal puts the object that sorts last at index
                // 0.
                inPoints.Reverse();
                return inPoints[0];
            }
            return null;
        }

        /// <summary>
        /// Remembers the type of the dragged data for Grid_DragDrop. A read-only grid sets no
        /// effect but still records the type; data that cannot be read also gets no effect.
        /// </summary>
        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
            if (_readOnly)
            {
                e.Effect = DragDropEffects.None;
            }
            string[] s = e.Data.GetFormats();
            if (s.Length > 0)
            {
                try
                {
                    // Only the first format is read.
                    object t = e.Data.GetData(s[0]);
                    _dragObjectType = t.GetType();
                }
                catch
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Sets the drop effect and the error panel while dragging. The section under the cursor is
        /// checked through CanAccept, which the parent FrmReportEditor answers; with nothing under
        /// the cursor, the drop is allowed when the form accepts an empty destination or the
        /// dragged data is a main section.
        /// </summary>
        private void Grid_DragOver(object sender, DragEventArgs e)
        {
            if (_readOnly)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // Null unless the dragged data is a Section.
            Section destination = (Section)e.Data.GetData(new Section().GetType());
            List<GUIObject> guiObjects = new List<GUIObject>();
            // Drag coordinates arrive in screen space.
            Point gridPoint = PointToClient(new Point(e.X, e.Y));
            foreach (GUIObject g in _guiObjects)
            {
                guiObjects.AddRange(Contains(g, gridPoint));
            }

            if (guiObjects.Count > 0)
            {
                guiObjects.Sort();
                guiObjects.Reverse();
                GUISection guiObj = guiObjects[0] as GUISection;
                // When the innermost object is a token the previous _draggingSection is kept, so
                // hovering a token does not change which section is asked.
                if (guiObj != null && guiObj != _draggingSection)
                {
                    _draggingSection = guiObj;
                }

                CanAcceptEnum accept = CanAccept(_draggingSection.MySection);
                if (accept == CanAcceptEnum.Accept)
                {
                    SetCopyEffect(e);
                }
                else
                {
                    SetNoneEffect(e, accept);
                }
            }
            else
            {
                CanAcceptEnum accept = CanAccept(null);
                if (accept == CanAcceptEnum.Accept)
                {
                    SetCopyEffect(e);
                }
                else if (destination != null)
                {
                    if (IsMainSection(destination))
                    {
                        SetCopyEffect(e);
                    }
                    else
                    {
                        SetNoneEffect(e, accept);
                    }
                }
                else
                {
                    SetNoneEffect(e, accept);
                }
            }
        }

        /// <summary>
        /// An accepted drop clears any earlier rejection message.
        /// </summary>
        private void SetCopyEffect(DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
            SetErrorStatusPanelText("");
        }
        /// <summary>
        /// A rejected drop shows the reason from GetCanAcceptErrorString; Unknown and unmapped
        /// results leave the panel empty.
        /// </summary>
        private void SetNoneEffect(DragEventArgs e, CanAcceptEnum accept)
        {
            e.Effect = DragDropEffects.None;
            SetErrorStatusPanelText(GetCanAcceptErrorString(accept));
        }

        /// <summary>
        /// Adds the dropped token or section at the drop point. Drops are refused with a warning
        /// until the report has a name, and an undo snapshot is pushed before the report is
        /// touched.
        /// </summary>
        private void Grid_DragDrop(object sender, DragEventArgs e)
        {
            if (FrmReportEditor.ReportName.Length == 0)
            {
                MessageBoxOld.WarningNoParent(RS.REP_UI_GC_MI_OPEN_NEW_TEMPLATE);
                return;
            }

            UpdateUndoStack();

            Point p = new Point(e.X, e.Y);
            // Screen to client, since hit tests use client coordinates.
            p = PointToClient(p);
            if (_dragObjectType != null) // This should be set from DragEnter
            {
                SetReportSaved(false);
                // The type name recorded in Grid_DragEnter selects the cast; type names not listed
                // here add nothing.
                switch (_dragObjectType.Name)
                {
                    case "TextToken":
                        AddToken((TextToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "Section":
                        // With addDefault true, AddSection ends with an empty section on both
                        // paths: without Control it swaps in a copy with no children, with Control
                        // it clears the dropped object's own children.
                        AddSection((Section)e.Data.GetData(_dragObjectType), p, true);
                        break;
                    case "LineToken":
                        AddToken((LineToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "CheckToken":
                        AddToken((CheckToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "GraphicToken":
                        AddToken((GraphicToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "DateToken":
                        AddToken((DateToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "DateTimeToken":
                        AddToken((DateTimeToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "LabelToken":
                        AddToken((LabelToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "TimeToken":
                        AddToken((TimeToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "NumericToken":
                        AddToken((NumericToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "ControlToken":
                        AddToken((ControlToken)e.Data.GetData(_dragObjectType), p);
                        break;
                    case "SketchToken":
                        AddToken((SketchToken)e.Data.GetData(_dragObjectType), p);
                        break;
                }
                // New objects are snapped as a move.
                if (_snapToGrid || _snapCurrentObjects)
                {
                    DoSnapToGrid(true, false);
                }
                _lastMousePos.X = e.X;
                _lastMousePos.Y = e.Y;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Key releases: F2 re-raises the selection with LastKeyPressed set, Delete deletes, arrow
        /// releases reset the step and the repeat counter and end the held-key undo run, and Escape
        /// cancels a pending object or ends a section move.
        /// </summary>
        private void Grid_KeyUp(object sender, KeyEventArgs e)
        {
            LastKeyPressed = Keys.None;
            switch (e.KeyCode)
            {
                case Keys.F2:
                    if (_selectedTokens.Count > 0)
                    {
                        LastKeyPressed = Keys.F2;
                        OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                        RefreshProperly(_selectedTokens);
                    }
                    else if (_selectedSection != null)
                    {
                        LastKeyPressed = Keys.F2;
                        OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                    }
                    break;
                case Keys.Delete:
                    _arrowKeyDown = false;
                    DeleteObjects();
                    break;
                case Keys.Up:
                    // Resetting the counter and step makes the next press start again at one
                    // pixel, and the next arrow step pushes a fresh undo snapshot.
                    _arrowKeyDown = false;
                    _keyMove = 1;
                    _keyIncrement = 0;
                    break;
                case Keys.Down:
                    _arrowKeyDown = false;
                    _keyMove = 1;
                    _keyIncrement = 0;
                    break;
                case Keys.Right:
                    _arrowKeyDown = false;
                    _keyMove = 1;
                    _keyIncrement = 0;
                    break;
                case Keys.Left:
                    _arrowKeyDown = false;
                    _keyMove = 1;
                    _keyIncrement = 0;
                    break;
                case Keys.Escape:
                    // Escape first drops a pending object; during logical-section creation it also
                    // discards the stored points and repaints to remove the guide line.
                    if (_ctrlObject != null && _creatingLogicalSection == false)
                    {
                        _ctrlObject = null;
                        Cursor = Cursors.Default;
                    }
                    else if (_ctrlObject != null)
                    {
                        _ctrlObject = null;
                        _logicalStart = new Point(0, 0);
                        _logicalEnd = new Point(0, 0);
                        Refresh();
                    }
                    else if (_moving && _selectedSection != null)
                    {
                        // A section move in progress is ended as if the left button were released
                        // at the current cursor point.
                        Point cp;
                        cp = new Point(Cursor.Position.X, Cursor.Position.Y);
                        cp = PointToClient(cp);
                        Grid_MouseUp(this, new MouseEventArgs(MouseButtons.Left,
                            1, cp.X, cp.Y, 0));
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves a single-token selection to the next or previous token among its parent section's
        /// direct children, wrapping around and skipping child sections. Example: children [T0, S1,
        /// T2] with T2 selected; forward gives T0, and backward from T0 gives T2. With one token in
        /// the section nothing changes.
        /// </summary>
        private void SelectNextToken(bool reverse)
        {
            if (_selectedTokens.Count == 1)
            {
                GUISection parentSec = _selectedTokens[0].Parent as GUISection;
                if (parentSec != null)
                {
                    int index = parentSec.Children.IndexOf(_selectedTokens[0]);
                    GUIToken stoken = null;
                    if (reverse == false)
                    {
                        int startIndex = index + 1;
                        if (startIndex == parentSec.Children.Count)
                        {
                            startIndex = 0;
                        }
                        // The loop stops when it comes back to the starting index.
                        while (startIndex != index && startIndex < parentSec.Children.Count)
                        {
                            GUIToken gutoken = parentSec.Children[startIndex] as GUIToken;
                            if (gutoken != null)
                            {
                                stoken = gutoken;
                                break;
                            }
                            startIndex++;

                            if (startIndex == parentSec.Children.Count && 
                                startIndex != index)
                            {
                                startIndex = 0;
                            }
                         }
                    }
                    else
                    {
                        int startIndex = index -1;
                        if (startIndex < 0)
                        {
                            startIndex = parentSec.Children.Count - 1;
                        }
                        while (startIndex != index && startIndex > -1)
                        {
                            GUIToken gutoken = parentSec.Children[startIndex] as GUIToken;
                            if (gutoken != null)
                            {
                                stoken = gutoken;
                                break;
                            }
                            startIndex--;

                            if (startIndex < 0 && startIndex != index)
                            {
                                startIndex = parentSec.Children.Count - 1;
                            }
                        }
                    }

                    // SetSelectedToken raises ObjectSelected and repaints.
                    if (stoken != null)
                    {
                        SetSelectedToken(stoken);
                    }
                }
            }
        }

        /// <summary>
        /// Control+C turns the selected token, or a selected section whose DataPath has no '?',
        /// into the pending object for the next click; the clipboard is not used. Arrow keys move
        /// the selection, or with Shift or Control+Shift resize it.
        /// </summary>
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C)
            {
                if (e.Modifiers == Keys.Control)
                {
                    // Only a single selected token can be copied; the selection is cleared first.
                    if (_selectedTokens.Count == 1)
                    {
                        Token st = _selectedTokens[0].MyToken;
                        ClearTokens();
                        CreateCtrlObject(st.Copy());
                    }
                    if (_selectedSection != null)
                    {
                        Section ss = _selectedSection.MySection;
                        // A section whose DataPath contains '?' is not copied.
                        if (ss.DataPath.IndexOf('?') < 0)
                        {
                            UnSelectSection();
                            CreateCtrlObject(ss.Copy());
                        }
                    }
                }
            }
            else
            {
                switch (e.KeyCode)
                {
                    case Keys.Up:
                        if (IsShiftDown || IsControlShiftDown)
                        {
                            KeySize(Keys.Up);
                        }
                        else
                        {
                            KeyMove(Keys.Up);
                        }
                        break;
                    case Keys.Down:
                        if (IsShiftDown || IsControlShiftDown)
                        {
                            KeySize(Keys.Down);
                        }
                        else
                        {
                            KeyMove(Keys.Down);
                        }
                        break;
                    case Keys.Right:
                        if (IsShiftDown || IsControlShiftDown)
                        {
                            KeySize(Keys.Right);
                        }
                        else
                        {
                            KeyMove(Keys.Right);
                        }
                        break;
                    case Keys.Left:
                        if (IsShiftDown || IsControlShiftDown)
                        {
                            KeySize(Keys.Left);
                        }
                        else
                        {
                            KeyMove(Keys.Left);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Keeps the root section at the origin and grows its Section to fit the children's total
        /// width and height; it does not shrink them.
        /// </summary>
        private void Grid_Resize(object sender, EventArgs e)
        {
            if (_topSection != null)
            {
                _topSection.X = 0;
                _topSection.Y = 0;
                if (_topSection.MySection.Width < Section.TotalWidth(_topSection.MySection.Children))
                {
                    _topSection.MySection.AdjustWidth();
                }

                float sHeight = Section.TotalHeight(_topSection.MySection.Children);
                if (_topSection.MySection.Height < sHeight)
                {
                    _topSection.MySection.Height = sHeight;
                }
            }
        }

        /// <summary>
        /// Shows a tooltip when the cursor has stayed on the same point for a whole timer interval
        /// and none is showing. The hit test uses the last mouse-move position, starts at the
        /// root's children and picks the object that sorts last. Labels show their current value,
        /// other tokens their localized description.
        /// </summary>
        private void _hoverCalc_Tick(object sender, EventArgs e)
        {
            Point cp;
            cp = new Point(Cursor.Position.X, Cursor.Position.Y);
            cp = PointToClient(cp);
            // Save on File: show the tool tip only if the point was not changed and the tool tip
            // is not shown yet. The token must also not be being moved, otherwise
            // lots of annoying tooltips would still popup.

            if (cp.Y == _hoverPoint.Y && cp.X == _hoverPoint.X &&
                _toolTip.Text.Length == 0)
            {
                // A pause during a move forces a full repaint.
                if (_moving)
                {
                    this.Refresh();
                }
                List<GUIObject> guiObjects = new List<GUIObject>();
                if (!_resizing && !_moving)
                {
                    if (_topSection != null)
                    {
                        foreach (GUIObject g in _topSection.Children)
                        {
                            guiObjects.AddRange(Contains(g, _lastMousePos));
                        }

                        if (guiObjects.Count > 0)
                        {
                            guiObjects.Sort();
                            guiObjects.Reverse();
                            GUIObject guiObj = guiObjects[0];
                            GUIToken gutok = guiObj as GUIToken;
                            if (gutok != null)
                            {
                                // Save on File: do not show tokens that we do not want seen, just
                                // like in the mousedown and move events.
                                if (gutok.MyToken != null)
                                {
                                    if (gutok.MyToken.IsEvalToken || gutok.MyToken.NotShowOnUI && !FrmMain.CanModifyPermanentTemplates)
                                    {
                                        _toolTip.Text = "";
                                        return;
                                    }
                                }
                                if (guiObj is GUILabelToken)
                                {
                                    _toolTip.Text = gutok.MyToken.CurrentValue;
                                }
                                else
                                {
                                    _toolTip.Text = Report.GetDisplayString(
                                        gutok.MyToken.Description,
                                        _xm8State.CultureCode);
                                }
                                _toolTip.FixSize(Graphics.FromHwnd(Handle));
                                _toolTip.Y = cp.Y - _toolTip.Height;
                                // Horizontal placement: left edge at the cursor when the tip is
                                // wider than the space to its left, right edge at the cursor when
                                // wider than the space to its right, otherwise centred. Example:
                                // width 120 on a 1000-pixel control; cursor X 80 gives X 80,
                                // cursor X 950 gives X 830, cursor X 500 gives X 440.
                                if (_toolTip.Width > cp.X)
                                {
                                    _toolTip.X = cp.X;
                                }
                                else if (_toolTip.Width > Width - cp.X)
                                {
                                    _toolTip.X = cp.X - _toolTip.Width;
                                }
                                else
                                {
                                    _toolTip.X = (int)(cp.X - _toolTip.Width / 2);
                                }

                                // The tip sits above the cursor unless that would go past the top;
                                // then its top is at the cursor.
                                if (_toolTip.Y < 0)
                                {
                                    _toolTip.Y = cp.Y;
                                }

                                if (_toolTip.Text.Length > 0)
                                {
                                    RefreshProperly(_toolTip);
                                }
                            }
                        }
                    }
                }
            }

            // Updated on every tick, so a pause is detected when two ticks in a row see the same
            // point.
            _hoverPoint = cp;
        }

        /// <summary>
        /// Tab and Shift+Tab, for the two message codes checked here, cycle the token selection and
        /// are reported as handled, so they do not move focus away from the grid.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x100 || msg.Msg == 0x0104)
            {
                Keys key = (keyData);

                switch (key)
                {
                    case (Keys.Tab):
                        {
                            SelectNextToken(false);
                            return true;
                        }
                    case (Keys.Tab | Keys.Shift):
                        {
                            SelectNextToken(true);
                            return true;
                        }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Items follow the order in Setup: 0 GroupTokens, 1 UnGroupToken, 2 UnGroupAll, 3
        /// GroupTokensInLogicalSection and, when present, 4 InspectDataPath. The first three are
        /// disabled here and enabled again by the rules below.
        /// </summary>
        private void _groupMenu_Popup(object sender, EventArgs e)
        {
            _groupMenu.MenuItems[0].Enabled = false;
            _groupMenu.MenuItems[1].Enabled = false;
            _groupMenu.MenuItems[2].Enabled = false;
            // Grouping needs at least two tokens.
            if (_selectedTokens.Count > 1)
            {
                _groupMenu.MenuItems[0].Enabled = true;
            }
            // Ungrouping one token needs exactly one selected token that has a group.
            if (_selectedTokens.Count == 1)
            {
                if (AreAnyGrouped(_selectedTokens))
                {
                    _groupMenu.MenuItems[1].Enabled = true;
                }
            }
            // Ungroup-all needs a group shared by the selection; zero ids are passed over until a
            // group is seen. Example: ids [0, 5, 5] qualify, ids [5, 0] do not.
            if (AreAnyGrouped(_selectedTokens))
            {
                if (AreAllInSameGroup(_selectedTokens))
                {
                    _groupMenu.MenuItems[2].Enabled = true;
                }
            }
            // Logical-section wrapping needs two or more tokens from one section.
            if (_selectedTokens.Count > 1)
            {
                if (AllTokensInSameSection())
                {
                    _groupMenu.MenuItems[3].Enabled = true;
                }
            }
            if (_groupMenu.MenuItems.Count > 4)
            {
                // Only allowed for a single selected token
                _groupMenu.MenuItems[4].Enabled = (_selectedTokens.Count == 1);
            }
        }

        // Label Menu Click Items
        private void _labelMenu_Popup(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Selects the zero-top section chosen in the label menu and sets _moving, so it follows
        /// the cursor through Grid_MouseMove until the next mouse-up.
        /// </summary>
        private void _labelMenu_Clicked(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            // Maps the item position to an index into _zeroSections.
            int zeroSectionIndex = _labelMenuExtraData[mi.Index];
            if (_zeroSections[zeroSectionIndex] != null)
            {
                _moving = true;
                SetSelectedSection(_zeroSections[zeroSectionIndex]);
            }
        }

        /// <summary>
        /// Unwraps the chosen logical section. Stripping is turned off for the unwrap and set to
        /// true afterwards, whatever it was before.
        /// </summary>
        private void _labelMenuRemove_Clicked(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            int zeroSectionIndex = _labelMenuExtraData[mi.Index];
            if (_zeroSections[zeroSectionIndex] != null)
            {
                SetSelectedSection(_zeroSections[zeroSectionIndex]);
                _removeLogicalSection = _zeroSections[zeroSectionIndex];
                _stripSections = false;
                RemoveLogicalSection(this, new EventArgs());
                _stripSections = true;
            }
        }

        /// <summary>
        /// Rebuilt on every popup. The header item, labelled edit or create by whether the section
        /// has a header, is added when the root is not a special section or is BODY.
        /// Remove-wrapping is offered for ordinary sections; with template rights, special, main or
        /// iterative sections other than BODY get both remove and add wrapping. Insert-blank comes
        /// last.
        /// </summary>
        private void _sectionHeaderMenu_Popup(object sender, EventArgs e)
        {
            // Saved for mi_InsertBlank.
            _menuMousePosition = PointToClient(new Point(Cursor.Position.X, Cursor.Position.Y));
            if (_selectedSection != null)
            {
                _sectionHeaderMenu.MenuItems.Clear();
                string menuName = RS.REP_UI_GC_MI_ACC_EDIT_SEC_HEAD;
                if (_selectedSection.SectionHeader == null)
                {
                    menuName = RS.REP_UI_GC_MI_ACC_CREATE_SEC_HEAD;
                }

                // save on file: the ext top level sections cannot exist without section headers!!!
                MenuItem m = new MenuItem(menuName);
                m.Click += new EventHandler(mi_Click);
                if (SpecialSectionNames.IsSpecialSection(_topSection.MySection.Name) == false ||
                    _topSection.MySection.Name == "BODY")
                {
                    _sectionHeaderMenu.MenuItems.Add(m);
                }

                if (SpecialSectionNames.IsSpecialSection(_selectedSection.MySection.Name) == false &&
                    IsMainSection(_selectedSection.MySection) == false &&
                    _selectedSection.MySection.IsIterative == false)
                {
                    _sectionHeaderMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_REM_SEC_WRAP,
                        new EventHandler(RemoveSectionWrapping)));
                }
                // Allow for adding and removing wrappers in body, only in custom
                else if (FrmMain.CanModifyPermanentTemplates && _selectedSection.MySection.Name != "BODY")
                {
                    _sectionHeaderMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_REM_SEC_WRAP,
                        new EventHandler(RemoveSectionWrapping)));
                    _sectionHeaderMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_ADD_SEC_WRAP,
                        new EventHandler(WrapSectionInLogicalSection)));
                }
                m = new MenuItem(RS.REP_UI_GC_INSERT_BLANK_SPACE);
                m.Click += new EventHandler(mi_InsertBlank);
                _sectionHeaderMenu.MenuItems.Add(m);
            }
        }

        internal virtual void OnEditSectionHeader(EditSectionHeaderEventArgs e)
        {
            // Invokes the delegates.
            if (EditSectionHeader != null)
            {
                EditSectionHeader(this, e);
            }
        }

        // This event is all to notify a user that a resize in the wrong direction for a
        // token is about to fail because the section its in is not big enough to 
        // handle it.  A resize in the wrong direction is the same as translating while resizing.
        // Translating here will also pick up the fact that a user cannot move a token that 
        // doesn't fit no matter how much space is inside the section, therefore the name.
        private void GUITextToken_ResizeToFont(object sender, ResizeToFontEventArgs e)
        {
            // Warnings appear only when no drag or resize is running and FormatForText is not in
            // progress; the message shows the token's current height and the requested size in
            // display units, with wording chosen by whether metric units are in use.
            if (!_moving &&
                !_resizing &&
                !this._formattingForText)
            {
                if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.MetricUnits))
                {
                    MessageBoxOld.Warning(this, RS.REP_UI_GC_TOK_SIZE_TOO_SMALL_UK(
                        FrmMain.GetMeasurementToDisplay(_xm8State, GUIObject.UnitSize(e.EventToken.Height)),
                        FrmMain.GetMeasurementToDisplay(_xm8State, e.NewSize)));
                }
                else
                {
                    MessageBoxOld.Warning(this, RS.REP_UI_GC_TOK_SIZE_TOO_SMALL(
                        FrmMain.GetMeasurementToDisplay(_xm8State, GUIObject.UnitSize(e.EventToken.Height)),
                        FrmMain.GetMeasurementToDisplay(_xm8State, e.NewSize)));
                }
            }
        }

        /// <summary>
        /// Removes the selected section and moves its children up into the parent at the same page
        /// positions. Group ids that also occur among the parent's children are resolved first,
        /// with one GroupMerge dialog per clashing id.
        /// </summary>
        private void RemoveSectionWrapping(object sender, EventArgs e)
        {
            if (_selectedSection != null)
            {
                SetReportSaved(false);

                // if we have the same group ids in the parent and our selected to be deleted section
                // just warn the user and change all the ids to be the same, or his or her data will be
                // effected
                if (_selectedSection.Children.Count > 0)
                {
                    List<int> selectedGroups = new List<int>();
                    List<int> parentGroups = new List<int>();
                    // Distinct non-zero group ids among the section's direct children.
                    GetSectionGroupIDs(_selectedSection, selectedGroups);
                    // no groups in our selection?  go on through, deleting the section is all good
                    if (selectedGroups.Count > 0)
                    {
                        // get all of the groups in the parent, if we have group collisions with our ids
                        // to be deleted and groups in the parent section we need to resolve the collisions,
                        // otherwise the compiled template as an xml file will not be accurately represented
                        GetSectionGroupIDs((GUISection)_selectedSection.Parent, parentGroups);

                        // the list tells us whether or not we changed the group ids already.  if we do not
                        // then we will allow the user to modify the groups from within the selected section to
                        // be deleted and those groups outside, the group id check was done at the beginning first
                        // of course
                        List<bool> updatedList = new List<bool>();
                        // One flag per child, so a child renumbered once is not renumbered again
                        // when its new id also clashes. Example: ids 2 and 3 both clash; 2 becomes
                        // 3 first, and the later pass for 3 skips the children already changed.
                        for (int i = 0; i < _selectedSection.Children.Count; i++)
                        {
                            updatedList.Add(false);
                        }

                        foreach (int id1 in selectedGroups)
                        {
                            foreach (int id2 in parentGroups)
                            {
                                if (id1 == id2)
                                {
                                    int newGroupID;
                                    using (GroupMerge merge = new GroupMerge())
                                    {
                                        merge.Initialize(id1, parentGroups);
                                        merge.ShowDialog();
                                        newGroupID = merge.ResultID;
                                    }

                                    // -1 from the dialog asks for a fresh id: the parent's highest
                                    // token group id plus one.
                                    if (newGroupID == -1)
                                    {
                                        newGroupID = GetNextGroupID((GUISection)_selectedSection.Parent);
                                    }

                                    // Choosing the same id keeps the two groups merged.
                                    if (id1 != newGroupID)
                                    {
                                        ReplaceSectionGroupID(_selectedSection, id1, newGroupID, updatedList);
                                    }
                                }
                            }
                        }
                        updatedList.Clear();
                    }

                    selectedGroups.Clear();
                    parentGroups.Clear();
                }

                using (WaitIndicator wi = new WaitIndicator())
                {
                    GUISection gParent = (GUISection)_selectedSection.Parent;
                    // each token or section must have its top and left attributes moved up, so that when we add
                    // the tokens up a level, the tokens do not remain in the same position, AND are not moved
                    // further down
                    Core.Rpt.Data.TokenBaseList selectedChildren = new Core.Rpt.Data.TokenBaseList(_selectedSection.Children.Count);
                    // Each child's Top and Left get the section's own Top and Left added, so their
                    // positions stay the same once they belong to the parent. Children must be
                    // tokens or sections; any other type fails the cast.
                    foreach (TokenBase tb in _selectedSection.MySection.Children)
                    {
                        Token t = tb as Token;
                        if (t != null)
                        {
                            t.Top = t.Top + _selectedSection.MySection.Top;
                            t.Left = t.Left + _selectedSection.MySection.Left;
                            selectedChildren.Add(t);
                        }
                        else
                        {
                            Section sec = (Section)tb;
                            sec.Top = sec.Top + _selectedSection.MySection.Top;
                            sec.Left = sec.Left + _selectedSection.MySection.Left;
                            selectedChildren.Add(sec);
                        }
                    }
                    // The GUI section is removed before the children are re-added with stripping
                    // off, so nested sections keep their own structure.
                    gParent.RemoveChild(_selectedSection);
                    bool origStrip = _stripSections;
                    _stripSections = false;
                    AddChildren(gParent, selectedChildren, false);
                    _stripSections = origStrip;
                    _selectedSection.Dispose();
                    _selectedSection = null;
                    RefreshProperly(gParent);
                    SetReportSaved(false);
                }
            }
        }

        /// <summary>
        /// Opens the data path browser for one selected token with a non-empty DataPath; anything
        /// else shows a warning.
        /// </summary>
        private void InspectDataPath(object sender, EventArgs e)
        {
            if (_selectedTokens.Count == 1)
            {
                GUIToken gt = _selectedTokens[0] as GUIToken;
                if (gt != null && gt.MyToken.DataPath.Length > 0)
                {
                    using (FrmABIDBrowser browser = new FrmABIDBrowser())
                    {
                        browser.InitialDataPath = gt.MyToken.DataPath;
                        browser.ShowDialog(this);
                    }
                    return;
                }
            }
            MessageBoxOld.WarningNoParent("Invalid token selected.");
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Moves the selection by an arrow key. The step is the grid spacing, doubled with Control,
        /// when only the selection snaps; otherwise it is 1 pixel, becoming 10 with Control or
        /// after eleven repeats and staying 10 until the key is released.
        /// </summary>
        private void KeyMove(Keys k)
        {
            if (_readOnly)
            {
                return;
            }
            _needReposition = true;
            int horizontal = 0;
            int vertical = 0;
            if (_snapCurrentObjects)
            {
                _keyMove = _gridSpacing;
                if (IsControlDown)
                {
                    _keyMove *= 2;
                }
            }
            else
            {
                // Example: after a key-up resets the counter to 0, presses 1 to 11 move 1 pixel
                // each and press 12 onward moves 10 pixels.
                _keyIncrement++;
                if (_keyIncrement > 11 || IsControlDown)
                {
                    _keyMove = 10;
                }
            }

            switch (k)
            {
                case Keys.Up:
                    vertical = _keyMove * -1;
                    break;
                case Keys.Down:
                    vertical = _keyMove;
                    break;
                case Keys.Left:
                    horizontal = _keyMove * -1;
                    break;
                case Keys.Right:
                    horizontal = _keyMove;
                    break;
            }

            // A selected section moves as a whole; a rejected step restores it through
            // FinishSectionManipulations.
            if (_selectedSection != null)
            {
                bool bad = false;
                _selectedSection.Y += vertical;
                _selectedSection.X += horizontal;

                // Grouped sections skip the bounds checks below; for them the break-group
                // confirmation depends on the selected tokens.
                if (_selectedSection.GroupID > 0)
                {
                    if (AreAnyGrouped(_selectedTokens) && HaveSelectedTokensMoved())
                    {
                        DialogResult userResult =
                            MessageBoxOld.YesNoQuestion(this, RS.REP_UI_GC_BREAK_SEC_GROUP_MSG);

                        if (userResult == System.Windows.Forms.DialogResult.No)
                        {
                            bad = true;
                        }
                    }
                }
                else if (_selectedSection.Y + vertical < 0)
                {
                    bad = true;
                }
                else
                {
                    // InBoundries decides validity for an ungrouped section.
                    bad = !_selectedSection.InBoundries();
                }

                FinishSectionManipulations(bad);
            }
            else
            {
                // Section is not selected we have selected tokens, maybe

                ManipulateTokenPosOrSize(horizontal, vertical, false);
                // CheckTokenPositions already restores the tokens when the step is invalid.
                bool b = CheckTokenPositions();
                if (!b && HaveSelectedTokensMoved())
                {
                    SetReportSaved(false);
                    // One undo snapshot per held key; Grid_KeyUp ends the run.
                    if (_arrowKeyDown == false)
                    {
                        UpdateUndoStack();
                        _arrowKeyDown = true;
                    }
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                }
            }
            Refresh();
            // Selection-only snapping runs after the repaint, as a move.
            if (_snapCurrentObjects)
            {
                DoSnapToGrid(true, false);
            }
        }

        /// <summary>
        /// Commits or rolls back one keyboard step on the selected section and saves its bounds as
        /// the new rollback point either way.
        /// </summary>
        private void FinishSectionManipulations(bool bad)
        {
            if (bad)
            {
                // An invalid key move or resize restores the bounds saved before this step.
                ResetSectionPosition(_selectedSection, _sectionOrigPosition);
            }
            else
            {
                SetReportSaved(false);
                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                if (_arrowKeyDown == false)
                {
                    UpdateUndoStack();
                    _arrowKeyDown = true;
                }
            }
            _sectionOrigPosition = new RectangleF(_selectedSection.X, _selectedSection.Y,
                _selectedSection.Width, _selectedSection.Height);
        }

        // Save on File: replaced verticalMove and horizotalMove and its all the same.
        private void ManipulateTokenPosOrSize(int horiz, int vert, bool size)
        {
            // Saves the current bounds first, so HaveSelectedTokensMoved and the rollback compare
            // against the state before this step.
            SetOrigTokenPositions();

            for (int i = 0; i < _selectedTokens.Count && i < _tokenOrigPositions.Count; i++)
            {
                GUIToken gt = (GUIToken)_selectedTokens[i];
                // Size steps change Width and Height only; the top-left corner stays put.
                if (size)
                {
                    gt.Width += horiz;
                    gt.Height += vert;
                }
                else
                {
                    gt.X += horiz;
                    gt.Y += vert;
                }
            }
        }

        /// <summary>
        /// Arrow presses counted since the last arrow key-up; KeyMove switches to 10-pixel steps
        /// once it passes 11.
        /// </summary>
        private int _keyIncrement = 1;
        /// <summary>
        /// True from the first committed arrow step until key-up, so a held key pushes a single
        /// undo snapshot.
        /// </summary>
        private bool _arrowKeyDown;
        /// <summary>
        /// Resizes the selection by an arrow key: Up and Left shrink, Down and Right grow. The step
        /// is the grid spacing, doubled with Control+Shift, when only the selection snaps;
        /// otherwise 10 with Control+Shift, else the current _keyMove.
        /// </summary>
        private void KeySize(Keys k)
        {
            if (_readOnly) { return; }
            _needReposition = true;
            int horiz = 0;
            int vert = 0;
            if (_snapCurrentObjects)
            {
                _keyMove = _gridSpacing;
                if (IsControlShiftDown)
                {
                    _keyMove = _gridSpacing * 2;
                }
            }
            else
            {
                if (IsControlShiftDown)
                {
                    _keyMove = 10;
                }
            }

            switch (k)
            {
                case Keys.Up:
                    vert = _keyMove * -1;
                    break;
                case Keys.Down:
                    vert = _keyMove;
                    break;
                case Keys.Left:
                    horiz = _keyMove * -1;
                    break;
                case Keys.Right:
                    horiz = _keyMove;
                    break;
            }

            if (_selectedSection != null)
            {
                // The section grows from its top-left; validity is tested with InvalidResize as a
                // bottom-edge drag.
                _selectedSection.Height += vert;
                _selectedSection.Width += horiz;
                bool bad = _selectedSection.InvalidResize(
                    new Point((int)_selectedSection.X, (int)(_selectedSection.Y + _selectedSection.Height + vert)), ResizeMode.MiddleBottom);

                FinishSectionManipulations(bad);
            }
            else
            {
                ManipulateTokenPosOrSize(horiz, vert, true);
                bool b = CheckTokenPositions();
                // HaveSelectedTokensMoved compares X and Y only, so a pure size step never passes
                // it; the separate check below still marks the report unsaved whenever the new
                // sizes are valid.
                if (!b && HaveSelectedTokensMoved())
                {
                    if (!_arrowKeyDown)
                    {
                        UpdateUndoStack();
                        _arrowKeyDown = true;
                    }
                    OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                }
                if(!b)
                {
                    SetReportSaved(false);
                }
            }
            Refresh();
            if (_snapCurrentObjects)
            {
                // The arrow picks the edge, so ResizeSnapToGrid snaps only height for Up and Down
                // and only width for Left and Right.
                ResizeMode rm = ResizeMode.None;
                switch (k)
                {
                    case Keys.Up:
                        rm = ResizeMode.MiddleTop;
                        break;
                    case Keys.Down:
                        rm = ResizeMode.MiddleBottom;
                        break;
                    case Keys.Left:
                        rm = ResizeMode.MiddleLeft;
                        break;
                    case Keys.Right:
                        rm = ResizeMode.MiddleRight;
                        break;
                }

                if (_selectedSection != null)
                {
                    _sectionResizeMode = rm;
                }
                else
                {
                    _tokenResizeMode = rm;
                }
                DoSnapToGrid(false, true);
            }
        }

        /// <summary>
        /// Rejects the step, and restores every selected token, when any token reports an invalid
        /// position or has a corner inside a sibling section of its parent. Returns true when
        /// rejected.
        /// </summary>
        private bool CheckTokenPositions()
        {
            bool bad = false;

            foreach (GUIToken gt in _selectedTokens)
            {
                if (gt.InvalidPosition())
                {
                    bad = true;
                    break;
                }
                else
                {
                    GUISection s = gt.Parent as GUISection;
                    if (s != null)
                    {
                        foreach (GUIObject g in s.Children)
                        {
                            GUISection gsCheck = g as GUISection;
                            if (gsCheck != null)
                            {
                                RectangleF secRec = new RectangleF(gsCheck.X, gsCheck.Y,
                                    gsCheck.Width, gsCheck.Height);

                                PointF topLeft = new PointF(gt.X, gt.Y);
                                PointF bottomLeft = new PointF(gt.X,
                                    (float)Math.Round(gt.Y + gt.Height, 1));

                                // Right-side corners are pulled in by 0.1 and rounded to one
                                // decimal, so a token ending exactly at a sibling's left edge does
                                // not count as overlapping. Example: X 10 and Width 40 give a
                                // right corner at 49.9, outside a section starting at X 50.
                                PointF topRight = new PointF((float)Math.Round(gt.X + gt.Width - .1, 1),
                                    gt.Y);
                                PointF bottomRight = new PointF((float)Math.Round(gt.X + gt.Width - .1, 1),
                                    (float)Math.Round(gt.Y + gt.Height, 1));

                                if (secRec.Contains(topLeft) || secRec.Contains(bottomLeft) ||
                                    secRec.Contains(bottomRight) || secRec.Contains(topRight))
                                {
                                    bad = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            if (bad)
            {
                ResetTokensToPrevious();
            }
            return bad;
        }

        private static void ResetSectionPosition(GUISection section, RectangleF originalPosition)
        {
            section.X = originalPosition.X;
            section.Y = originalPosition.Y;
            section.Width = originalPosition.Width;
            section.Height = originalPosition.Height;
        }

        /// <summary>
        /// Wraps the objects of one section that fall inside the rectangle between _logicalStart
        /// and _logicalEnd in a new logical section. Both points must lie over the same innermost
        /// section; the new section becomes its child, takes the children whose top-left corner is
        /// inside the rectangle, and ends up selected.
        /// </summary>
        private void CreateLogicalSection()
        {
            Section logicalSection;
            GUISection guiLogicalSec;
            float logicalSY;
            float logicalSHeight;
            float logicalSX;
            float logicalSWidth;
            List<GUIObject> container;
            List<GUIObject> startPointSections;
            List<GUIObject> endPointSections;
            GUIObject baseStartSection;            

            // Creation mode and the pending object end here even if the checks below fail.
            _creatingLogicalSection = false;
            _ctrlObject = null;

            // The rectangle is normalised, so the two points can come in either order.
            if (_logicalEnd.Y < _logicalStart.Y)
            {
                logicalSY = _logicalEnd.Y;
                logicalSHeight = _logicalStart.Y - _logicalEnd.Y;
            }
            else
            {
                logicalSY = _logicalStart.Y;
                logicalSHeight = _logicalEnd.Y - _logicalStart.Y;
            }

            if (_logicalEnd.X < _logicalStart.X)
            {
                logicalSX = _logicalEnd.X;
                logicalSWidth = _logicalStart.X - _logicalEnd.X;
            }
            else
            {
                logicalSX = _logicalStart.X;
                logicalSWidth = _logicalEnd.X - _logicalStart.X;
            }

            logicalSection = new Section();
            logicalSection.IsLogicalSection = true;
            guiLogicalSec = new GUISection(_xm8State);
            guiLogicalSec.MySection = logicalSection;
            guiLogicalSec.X = logicalSX;
            guiLogicalSec.SetBothY(logicalSY);
            guiLogicalSec.SetBothHeight(logicalSHeight);
            guiLogicalSec.Width = logicalSWidth;

            container = new List<GUIObject>();
            startPointSections = new List<GUIObject>();
            endPointSections = new List<GUIObject>();

            // Sections under each point, from the roots down.
            foreach (GUIObject g in _guiObjects)
            {
                container.AddRange(Contains(g, _logicalStart));
            }

            foreach (GUIObject g in container)
            {
                if (g is GUISection)
                {
                    startPointSections.Add(g);
                }
            }

            container = new List<GUIObject>();
            foreach (GUIObject g in _guiObjects)
            {
                container.AddRange(Contains(g, _logicalEnd));
            }

            foreach (GUIObject g in container)
            {
                if (g is GUISection)
                {
                    endPointSections.Add(g);
                }
            }

            // The points are cleared before validation, so a failed attempt leaves nothing
            // pending.
            _logicalEnd = new Point(0, 0);
            _logicalStart = new Point(0, 0);
            startPointSections.Sort();
            endPointSections.Sort();
            // After sorting, the last entry is the innermost section under each point. Both points
            // need at least one section under them.
            if (startPointSections.Count == 0 || endPointSections.Count == 0)
            {
                MessageBoxOld.Warning(this, RS.REP_UI_GC_LOGICAL_SEC_SPAN_SEC);
                return;
            }
            baseStartSection = startPointSections[startPointSections.Count - 1];
            GUIObject baseEndSection = endPointSections[endPointSections.Count - 1];
            if (baseStartSection != baseEndSection)
            {
                MessageBoxOld.Warning(this, RS.REP_UI_GC_LOGICAL_SEC_SPAN_SEC);
                return;
            }
            // The undo snapshot is pushed only after the checks pass.
            UpdateUndoStack();
            startPointSections.Sort();
            GUIObject topMostContainer = startPointSections[startPointSections.Count - 1];
            // One Z level above the container, with the moved children one level above that.
            guiLogicalSec.Z = topMostContainer.Z + 1;
            guiLogicalSec.MySection.Name = "LOGICAL_SECTION"; 
            guiLogicalSec.MySection.SetDescription(_xm8State.CultureCode, RS.REP_UI_GC_LOGICAL_SEC);
            guiLogicalSec.Parent = topMostContainer as GUISection;
            // Y is made relative to the container.
            float relativeSecY = guiLogicalSec.Parent.Y;
            guiLogicalSec.Y = guiLogicalSec.Y - relativeSecY;
            List<GUIObject> selectedObjects = new List<GUIObject>();
            RectangleF logicalSecRect;
            if (guiLogicalSec.Parent != null)
            {
                guiLogicalSec.MySection.DefaultFont = topMostContainer.MySection.DefaultFont;
                logicalSecRect = new RectangleF(logicalSX, logicalSY, logicalSWidth, logicalSHeight);
                GUISection parentSection = guiLogicalSec.Parent as GUISection;
                int numPreviousLogicalSections = 0;
                foreach (GUIObject child in parentSection.Children)
                {
                    if (child is GUISection && child.Name.StartsWith("LOGICAL_SECTION"))
                    {
                        numPreviousLogicalSections++;
                    }
                }
                // Names are numbered from the count of existing logical siblings plus one.
                // Example: one LOGICAL_SECTION already present gives LOGICAL_SECTION_2 and a
                // description ending in 2; with none present the plain name is kept.
                if (numPreviousLogicalSections > 0)
                {
                    numPreviousLogicalSections++;
                    guiLogicalSec.MySection.Name = guiLogicalSec.MySection.Name + "_" + 
                        numPreviousLogicalSections;
                    guiLogicalSec.MySection.SetDescription(_xm8State.CultureCode,
                        guiLogicalSec.MySection.GetDescription(_xm8State.CultureCode) + " " +
                        numPreviousLogicalSections);
                }

                for (int i = 0; i < parentSection.Children.Count; i++)
                {
                    GUIObject go = parentSection.Children[i];
                    PointF gPoint = new PointF(go.X, go.Y);
                    // Only the top-left corner is tested, so an object partly outside the
                    // rectangle is still taken in.
                    if (logicalSecRect.Contains(gPoint))
                    {
                        selectedObjects.Add(parentSection.Children[i]);
                        parentSection.RemoveChild(parentSection.Children[i]);
                        // Step back after the removal so the next child is not skipped.
                        i--;
                    }
                }

                foreach (GUIObject obj in selectedObjects)
                {
                    obj.Z = guiLogicalSec.Z + 1;
                    obj.Y = obj.Y - (guiLogicalSec.Y - relativeSecY);
                    obj.X = obj.X - guiLogicalSec.X;
                    GUIToken objToken = obj as GUIToken;
                    if (objToken != null)
                    {
                        guiLogicalSec.AddChild(objToken);
                    }
                    else
                    {
                        GUISection objSection = obj as GUISection;
                        if (objSection != null)
                        {
                            guiLogicalSec.AddChild(objSection);
                        }
                    }
                }

                // Height is the larger of the drawn rectangle and the children's total height.
                guiLogicalSec.Height = GUISection.TotalHeight(guiLogicalSec.Children) > logicalSHeight ?
                    GUISection.TotalHeight(guiLogicalSec.Children) : logicalSHeight;
                parentSection.AddChild(guiLogicalSec);
                RefreshProperly(guiLogicalSec);
                SetSelectedSection(guiLogicalSec);
                SetReportSaved(false);
            }
        }

        /// <summary>
        /// Puts the selected tokens in one new group. The token with the lowest Z, the first one on
        /// ties, marks the base level; tokens whose parent section sits at that Z give the id to
        /// that section instead. Example: A has Z 2 in section S1 with Z 1, B has Z 3 in S2 with Z
        /// 2; A gets the id and S2 gets it instead of B.
        /// </summary>
        private void GroupTokens(object sender, EventArgs e)
        {
            int groupedZ = -1;
            GUIToken groupedGTT = null;
            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                GUIToken gutok = _selectedTokens[i] as GUIToken;
                if (groupedZ > gutok.Z || groupedZ == -1)
                {
                    groupedZ = (int)Math.Round(gutok.Z);
                    groupedGTT = gutok;
                }
            }

            GUISection parent = null;
            if (groupedGTT.Parent is GUISection)
            {
                parent = (GUISection)groupedGTT.Parent;
            }

            if (parent != null)
            {
                // GetNextGroupID looks only at token ids in that section.
                int groupId = GetNextGroupID(parent);
                for (int i = 0; i < _selectedTokens.Count; i++)
                {
                    GUIToken gutok = _selectedTokens[i] as GUIToken;
                    if (gutok != null)
                    {
                        GUISection s = gutok.Parent as GUISection;
                        if (s != null)
                        {
                            SetReportSaved(false);
                            if (s.Z == groupedZ)
                            {
                                s.GroupID = groupId;
                            }
                            else
                            {
                                gutok.GroupID = groupId;
                            }
                        }
                    }
                }
                RefreshProperly(_selectedTokens);
            }
        }

        /// <summary>
        /// Clears the group id of the one selected token.
        /// </summary>
        private void UnGroupToken(object sender, EventArgs e)
        {
            if (_selectedTokens.Count == 1)
            {
                SetReportSaved(false);
                _selectedTokens[0].GroupID = 0;
            }
            RefreshProperly(_selectedTokens[0]);
        }

        /// <summary>
        /// Clears the id of every token and section in the first selected token's parent that
        /// shares its group id, then repaints that parent's children.
        /// </summary>
        private void UnGroupAll(object sender, EventArgs e)
        {
            GUISection s = _selectedTokens[0].Parent as GUISection;
            int gid = _selectedTokens[0].GroupID;

            for (int i = 0; i < s.Children.Count; i++)
            {
                if (s.Children[i] is GUIToken && gid == s.Children[i].GroupID)
                {
                    SetReportSaved(false);
                    s.Children[i].GroupID = 0;
                }
                if (s.Children[i] is GUISection && s.Children[i].GroupID == gid)
                {
                    SetReportSaved(false);
                    s.Children[i].GroupID = 0;
                }
                _refreshObjects.Add(s.Children[i]);
            }
            // Refresh only section we change
            RefreshQueuedObjects();
        }
        /// <summary>
        /// Builds a logical section around the selected section. The points are pushed 0.001
        /// outside its corners, so both fall outside the section itself, while its top-left corner
        /// lies inside the rectangle and it moves into the new logical section.
        /// </summary>
        private void WrapSectionInLogicalSection(object sender, EventArgs e)
        {
            _logicalStart = new PointF(_selectedSection.X - .001f, _selectedSection.Y - .001f);
            _logicalEnd = new PointF(_selectedSection.X + _selectedSection.Width + .001f,
                _selectedSection.Y + _selectedSection.Height + .001f);
            CreateLogicalSection();
        }

        /// <summary>
        /// Accumulates a bounding box over tokens: minX and minY are the smallest left and top,
        /// maxWidth and maxHeight are the largest right and bottom edges, not sizes. A minX of -1
        /// marks the first call. Example: tokens at (10,20) 30x5 and (50,10) 20x5 give 10, 10, 70,
        /// 25.
        /// </summary>
        public static void GetLogicalSectionDimensions(GUIToken g,
            ref float minX, ref float minY,
            ref float maxWidth, ref float maxHeight)
        {
            bool isFirstIteration = minX == -1 ? true : false;
            float newWidth = g.Width + g.X;
            float newHeight = g.Y + g.Height;
            if (isFirstIteration || g.X < minX)
            {
                minX = g.X;
            }
            if (isFirstIteration || newWidth > maxWidth)
            {
                maxWidth = newWidth;
            }
            if (isFirstIteration || g.Y < minY)
            {
                minY = g.Y;
            }
            if (isFirstIteration || newHeight > maxHeight)
            {
                maxHeight = newHeight;
            }
        }

        /// <summary>
        /// Wraps the selected tokens in a logical section sized to their bounding box, rounded
        /// outward to whole pixels, then tightens it so its origin meets the nearest child.
        /// </summary>
        private void GroupTokensInLogicalSection(object sender, EventArgs e)
        {
            float selectMinX = -1;
            float selectMinY = -1;
            float selectMaxWidth = -1;
            float selectMaxHeight = -1;

            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                GUIToken g = (GUIToken)_selectedTokens[i];
                GetLogicalSectionDimensions(g, ref selectMinX, ref selectMinY,
                    ref selectMaxWidth, ref selectMaxHeight);
            }

            _logicalStart = new Point((int)Math.Floor(selectMinX), (int)Math.Floor(selectMinY));
            _logicalEnd = new Point((int)Math.Ceiling(selectMaxWidth), (int)Math.Ceiling(selectMaxHeight));
            CreateLogicalSection();
            // CreateLogicalSection selects the new section when it succeeds; its children are read
            // as tokens here.
            if (_selectedSection != null)
            {
                selectMinX = -1;
                selectMinY = -1;
                selectMaxWidth = -1;
                selectMaxHeight = -1;
                for (int i = 0; i < _selectedSection.Children.Count; i++)
                {
                    GUIToken g = (GUIToken)(_selectedSection.Children[i]);
                    GetLogicalSectionDimensions(g, ref selectMinX, ref selectMinY,
                        ref selectMaxWidth, ref selectMaxHeight);
                }

                // Turns the nearest child's position into an offset from the section's origin; the
                // children move back by it and the section forward by it.
                selectMinX -= _selectedSection.X;
                selectMinY -= _selectedSection.Y;
                for (int i = 0; i < _selectedSection.Children.Count; i++)
                {
                    GUIToken g = (GUIToken)(_selectedSection.Children[i]);
                    g.X -= selectMinX;
                    g.Y -= selectMinY;
                }
                _selectedSection.X += selectMinX;
                _selectedSection.Y += selectMinY;
            }
        }

        /// <summary>
        /// True when the group ids agree, ignoring zero ids until the first non-zero one; the ids
        /// are read from _selectedTokens at each index of the list passed in.
        /// </summary>
        private bool AreAllInSameGroup(List<GUIObject> tokens)
        {
            int groupId = 0;
            bool areAllSame = true;
            for (int i = 0; i < tokens.Count; i++)
            {
                if (groupId == 0)
                {
                    groupId = _selectedTokens[i].GroupID;
                }
                else if (groupId != _selectedTokens[i].GroupID)
                {
                    areAllSame = false;
                    break;
                }
            }

            return areAllSame;
        }

        /// <summary>
        /// True as soon as one entry has a positive group id; false for an empty list.
        /// </summary>
        private static bool AreAnyGrouped(List<GUIObject> tokens)
        {
            bool anyGrouped = false;
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].GroupID > 0)
                {
                    anyGrouped = true;
                    break;
                }
            }

            return anyGrouped;
        }

        /// <summary>
        /// True when any selected token's X or Y differs from its saved position according to
        /// SysMath.CompareFloats; sizes are not compared.
        /// </summary>
        private bool HaveSelectedTokensMoved()
        {
            bool b = false;

            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                GUIToken gt = (GUIToken)_selectedTokens[i];
                RectangleF orig = _tokenOrigPositions[i];
                if (SysMath.CompareFloats(gt.X, orig.X) != 0 || SysMath.CompareFloats(gt.Y, orig.Y) != 0)
                {
                    b = true;
                    break;
                }
            }

            return b;
        }

        /// <summary>
        /// Disposes the entries that implement IDisposable; emptying the list is left to the
        /// caller.
        /// </summary>
        private static void DisposeObjectsProper(List<GUIObject> list)
        {
            foreach(GUIObject gItem in list)
            {
                IDisposable disposable = gItem as IDisposable;
                if(disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        #endregion

        #region Private GUI Methods
        /// <summary>
        /// Finishes construction once the shared state exists. Painting is owner-drawn and
        /// double-buffered, and resizing does not repaint the whole control. The menu items are
        /// added in the order the Popup handlers index.
        /// </summary>
        private void Setup()
        {
            // Creates the window handle now; the hover timer and mi_InsertBlank draw through
            // Graphics.FromHwnd on it.
            CreateControl();

            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            SetStyle(ControlStyles.ResizeRedraw, false);
            ResizeRedraw = false;

            _groupMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_GM_GROUP_SELECTED, new EventHandler(this.GroupTokens)));
            _groupMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_GM_UNGROUP_SELECTED, new EventHandler(this.UnGroupToken)));
            _groupMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_GM_UNGROUP_ALL, new EventHandler(this.UnGroupAll)));
            _groupMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_GM_ENCOMPASS_LOGICAL,
                new EventHandler(this.GroupTokensInLogicalSection)));
            // The fifth group-menu item exists only with template rights, which is why
            // _groupMenu_Popup checks the item count.
            if (FrmMain.CanModifyPermanentTemplates)
            {
                _groupMenu.MenuItems.Add(new MenuItem("Inspect with ABID Browser",
                    new EventHandler(InspectDataPath)));
            }


            _removeLogicalSecMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_GM_REMOVE_LOGICAL,
                new EventHandler(this.RemoveLogicalSection)));
            _removeLogicalSecMenu.MenuItems.Add(new MenuItem(RS.REP_UI_GC_MI_CREATE_SEC_HEAD, 
                new EventHandler(mi_Click)));
            _removeLogicalSecMenu.Popup += new EventHandler(_removeLogicalSecMenu_Popup);
            _hoverCalc.Enabled = true;
            _toolTip.MyToken = new Token();
        }

        private void drawGrid(PaintEventArgs e)
        {
            int yDraw = e.ClipRectangle.Y;
            int hDraw = e.ClipRectangle.Height;
            int xDraw = e.ClipRectangle.X;
            int wDraw = e.ClipRectangle.Width;
            int dotSize = 1;

            if (_drawGridLines && !_drawDots)
            {
                dotSize = _gridSpacing;
                hDraw = Height;
                wDraw = Width;
                xDraw = 0;
                yDraw = 0;
            }

            if ((_drawGridLines == true) ||
                (_drawDots == true))
            {
                float numXGrids = Width / _gridSpacing;
                float numYGrids = Height / _gridSpacing;
                int repeatWidth = 0;
                Graphics g = e.Graphics;
                using (Pen p = new Pen(lineColor, lineWidth))
                using (SolidBrush sb = new SolidBrush(lineColor))
                {
                    // Save On File: might want to pull this out of here and maybe make it a resource so that
                    // it only gets allocated once to support all paint events
                    p.DashStyle = DashStyle.Solid;

                    List<Rectangle> recs = new List<Rectangle>();
                    for (int i = 0; i <= numXGrids; i++)
                    {
                        int repeatHeight = 0;
                        if (repeatWidth >= xDraw && repeatWidth <= wDraw + xDraw)
                        {
                            for (int j = 0; j <= numYGrids; j++)
                            {
                                if (repeatHeight >= yDraw && repeatHeight <= hDraw + yDraw)
                                {
                                    recs.Add(new Rectangle(repeatWidth, repeatHeight, dotSize, 1));
                                    if (_drawGridLines)
                                    {
                                        recs.Add(new Rectangle(repeatWidth, repeatHeight, 1, dotSize));
                                    }
                                }

                                repeatHeight += _gridSpacing;
                            }
                        }
                        repeatWidth += _gridSpacing;
                    }

                    if (recs.Count > 0)
                    {
                        Rectangle[] rec = new Rectangle[recs.Count];
                        for (int i = 0; i < recs.Count; i++)
                        {
                            rec[i] = recs[i];
                        }
                        g.FillRectangles(sb, rec);
                    }
                }
            }
            if (border == true)
            {
                using (Pen p = new Pen(borderColor, borderWidth))
                {
                    p.DashStyle = borderStyle;
                    Graphics g = e.Graphics;
                    g.DrawLine(p, new Point(0, 0), new Point(0, Height - 1));
                    g.DrawLine(p, new Point(0, 0), new Point(Width - 1, 0));
                    g.DrawLine(p, new Point(0, Height - 1), new Point(Width - 1, Height - 1));
                    g.DrawLine(p, new Point(Width - 1, 0), new Point(Width - 1, Height - 1));
                }
            }
        }

        private void DrawHandle(GUISection gs, Graphics g)
        {
            if (gs.Collapsed == false)
            {
                using (SolidBrush b = new SolidBrush(borderColor))
                {
                    int xMiddle = (int)(gs.Width / 2.0f) - HANDLE_SIZE / 2;
                    int yMiddle = (int)(gs.Height / 2.0f) - HANDLE_SIZE / 2;
                    RectangleF r;

                    r = new RectangleF(
                        (gs.X),
                        (gs.Y),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(0, r);

                    r = new RectangleF(
                        (gs.X + gs.Width - HANDLE_SIZE),
                        (gs.Y),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(1, r);

                    r = new RectangleF(
                        (gs.X),
                        (gs.Y + gs.Height - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(2, r);

                    r = new RectangleF(
                        (gs.X + gs.Width - HANDLE_SIZE),
                        (gs.Y + gs.Height - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(3, r);

                    r = new RectangleF(
                        (gs.X),
                        (gs.Y + yMiddle),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(4, r);

                    r = new RectangleF(
                        (gs.X + gs.Width - HANDLE_SIZE),
                        (gs.Y + yMiddle),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(5, r);

                    r = new RectangleF(
                        (gs.X + xMiddle),
                        (gs.Y),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(6, r);

                    r = new RectangleF(
                        (gs.X + xMiddle),
                        (gs.Y + gs.Height - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gs.SetHandle(7, r);
                }
            }
        }

        private void UnSelectSection()
        {
            if (_selectedSection != null)
            {
                _refreshObjects.Add(_selectedSection.Copy());
                _selectedSection.HasFocus = false;
                _selectedSection = null;
                RefreshQueuedObjects();
            }
        }

        // NOTE: the indexes must match those in ResizeMode
        private void DrawHandle(Graphics g)
        {
            foreach (GUIToken gt in _selectedTokens)
            {
                Color color = gt == _selectedTokens[_selectedTokens.Count - 1] ?
                    BorderColor : _inactiveColor;
                int xMiddle = (int)(gt.Width / 2.0f) - HANDLE_SIZE / 2;
                int yMiddle = (int)(gt.Height / 2.0f) - HANDLE_SIZE / 2;
                using (SolidBrush b = new SolidBrush(color))
                {
                    RectangleF r;

                    r = new RectangleF(
                        (float)(gt.X - HANDLE_SIZE),
                        (float)(gt.Y - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(0, r);
                    r = new RectangleF(
                        (float)(gt.X + gt.Width),
                        (float)(gt.Y - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(1, r);
                    r = new RectangleF(
                        (float)(gt.X - HANDLE_SIZE),
                        (float)(gt.Y + gt.Height),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(2, r);
                    r = new RectangleF(
                        (float)(gt.X + gt.Width),
                        (float)(gt.Y + gt.Height),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(3, r);

                    r = new RectangleF(
                        (float)gt.X - HANDLE_SIZE,
                        (float)(gt.Y + yMiddle),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(4, r);

                    r = new RectangleF(
                        (float)(gt.X + gt.Width),
                        (float)(gt.Y + yMiddle),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(5, r);

                    r = new RectangleF(
                        (float)(gt.X + xMiddle),
                        (float)(gt.Y - HANDLE_SIZE),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(6, r);

                    r = new RectangleF(
                        (float)(gt.X + xMiddle),
                        (float)(gt.Y + gt.Height),
                        HANDLE_SIZE,
                        HANDLE_SIZE);
                    g.FillRectangle(b, r);
                    gt.SetHandle(7, r);
                }
            }
        }

        private void SelectTokens(List<GUIObject> o)
        {
            Rectangle gausss;

            // Recursive find selected items
            foreach (GUIObject g in o)
            {
                // Save on File: you can only select tokens
                if (g is GUIToken)
                {
                    gausss = new Rectangle((int)g.X, (int)g.Y, (int)g.Width, (int)g.Height);

                    if (_selectingRectangle.IntersectsWith(gausss))
                    {
                        UnSelectSection();
                        _selectedTokens.Add(g);
                        SetOrigTokenPositions();
                    }
                }
                else if (g is GUISection)
                {
                    SelectTokens(g.Children);
                }
            }
        }

        private CanAcceptEnum CanAccept(Section destination)
        {
            if (Parent is FrmReportEditor)
            {
                return ((FrmReportEditor)Parent).CanAccept(destination);
            }
            else if (Parent.Parent != null && Parent.Parent is FrmReportEditor)
            {
                return ((FrmReportEditor)Parent.Parent).CanAccept(destination);
            }
            return CanAcceptEnum.Unknown;
        }

        private void MovingDoSnapToGrid(List<GUIObject> objects)
        {
            int minX;
            int maxX;
            int minWidthBound;
            int maxWidthBound;
            float leftDif;
            float rightDif;
            float leftMinBound;
            float rightMaxBound;
            int minY;
            int maxY;
            int minHeightBound;
            int maxHeightBound;
            float topDif;
            float bottomDif;
            float topBound;
            float bottomBound;
            foreach (GUIObject bt in objects)
            {
                minX = Convert.ToInt32(Math.Round(bt.X, 0));
                maxX = minX;
                minWidthBound = Convert.ToInt32(Math.Round(bt.X + bt.Width, 0));
                maxWidthBound = minWidthBound;
                while ((minX % _gridSpacing) != 0 && minX > 0)
                {
                    minX--;
                }
                while ((maxX % _gridSpacing) != 0 && maxX < Width)
                {
                    maxX++;
                }
                while ((minWidthBound % _gridSpacing) != 0 && minWidthBound > 0)
                {
                    minWidthBound--;
                }
                while ((maxWidthBound % _gridSpacing) != 0 && maxWidthBound < Width)
                {
                    maxWidthBound++;
                }

                leftDif = bt.X - minX;
                rightDif = maxX - bt.X;
                leftMinBound = bt.X + bt.Width - minWidthBound;
                rightMaxBound = maxWidthBound - (bt.X + bt.Width);
                if (leftDif < rightDif && leftDif < leftMinBound && leftDif < rightMaxBound)
                {
                    // use min
                    bt.X = (float)minX;
                }
                else if (rightDif < leftMinBound && rightDif < rightMaxBound)
                {
                    // use max
                    bt.X = (float)maxX;
                }
                else if (leftMinBound < rightMaxBound)
                {
                    // use left min bound
                    bt.X = (float)(minWidthBound) - bt.Width;
                }
                else
                {
                    // use right max bound
                    bt.X = (float)(maxWidthBound) - bt.Width;
                }

                // repeat for y

                minY = Convert.ToInt32(Math.Round(bt.Y, 0));
                maxY = minY;
                minHeightBound = Convert.ToInt32(Math.Round(bt.Y + bt.Height, 0));
                maxHeightBound = minHeightBound;
                while ((minY % _gridSpacing) != 0 && minY > 0)
                {
                    minY--;
                }
                while ((maxY % _gridSpacing) != 0 && maxY < Height)
                {
                    maxY++;
                }
                while ((minHeightBound % _gridSpacing) != 0 && minHeightBound > 0)
                {
                    minHeightBound--;
                }
                while ((maxHeightBound % _gridSpacing) != 0 && maxHeightBound < Height)
                {
                    maxHeightBound++;
                }

                topDif = bt.Y - minY;
                bottomDif = maxY - bt.Y;
                topBound = bt.Y + bt.Height - minHeightBound;
                bottomBound = maxHeightBound - (bt.Y + bt.Height);
                if (topDif < bottomDif && topDif < topBound && topDif < bottomBound)
                {
                    // use min
                    bt.Y = (float)minY;
                }
                else if (bottomDif < topBound && bottomDif < bottomBound)
                {
                    // use max
                    bt.Y = (float)maxY;
                }
                else if (topBound < bottomBound)
                {
                    // use top min bound
                    bt.Y = (float)(minHeightBound) - bt.Height;
                }
                else
                {
                    // use bottom max bound
                    bt.Y = (float)(maxHeightBound) - bt.Height;
                }

                if (bt is GUIToken)
                {
                    VerifyObjectPosition(bt);
                }

                if (bt.Children.Count > 0 && _snapToGrid)
                {
                    MovingDoSnapToGrid(bt.Children);
                }
                _refreshObjects.Add(bt);
            }
        }

        private void ResizeSnapToGrid(List<GUIObject> objects)
        {
            float selMod;
            GUISection s;
            foreach (GUIObject go in objects)
            {
                selMod = go.Width % _gridSpacing;
                s = go as GUISection;
                if (isResizingWidth(s == null)) // Save on File: the bool is true for a token, false for a section
                {
                    if (selMod > _gridSpacing / 2)
                    {
                        // snap to max
                        go.Width += _gridSpacing - selMod;
                    }
                    else if (go.Width < _gridSpacing)
                    {
                        go.Width = _gridSpacing;
                    }
                    else if (selMod != 0)
                    {
                        // snap to min
                        go.Width -= selMod;
                    }
                }
                if (isResizingHeight(s == null))
                {
                    selMod = go.Height % _gridSpacing;
                    if (selMod > _gridSpacing / 2)
                    {
                        // snap to max
                        go.Height += _gridSpacing - selMod;
                    }
                    else if (go.Height < _gridSpacing)
                    {
                        go.Height = _gridSpacing;
                    }
                    else if (selMod != 0)
                    {
                        // snap to min
                        go.Height -= selMod;
                    }
                }

                if (go.Children.Count > 0 && _snapToGrid)
                {
                    ResizeSnapToGrid(go.Children);
                }
                _refreshObjects.Add(go);
            }
        }

        private bool isResizingWidth(bool isToken)
        {
            if (isToken)
            {
                return _tokenResizeMode != ResizeMode.MiddleBottom &&
                    _tokenResizeMode != ResizeMode.MiddleTop && _tokenResizeMode != ResizeMode.None;
            }
            return _sectionResizeMode != ResizeMode.MiddleBottom &&
                _sectionResizeMode != ResizeMode.MiddleTop && _sectionResizeMode != ResizeMode.None;
        }

        private bool isResizingHeight(bool isToken)
        {
            if (isToken)
            {
                return _tokenResizeMode != ResizeMode.MiddleLeft &&
                    _tokenResizeMode != ResizeMode.MiddleRight && _tokenResizeMode != ResizeMode.None;
            }
            return _sectionResizeMode != ResizeMode.MiddleLeft &&
                _sectionResizeMode != ResizeMode.MiddleRight && _sectionResizeMode != ResizeMode.None;
        }

        private void Remove(GUIObject remove, List<GUIObject> objects)
        {
            foreach (GUIObject o in objects)
            {
                if (o == remove)  // recurse and find object we are trying to remove
                {
                    GUISection gs = o as GUISection;
                    if (gs != null)
                    {
                        if (gs.MySection.Parent != null) // Save on File: added this, it errors when you try to remove top sections
                        {
                            gs.MySection.Parent.Children.Remove(gs.MySection);
                        }

                        if (gs.Name == "SECTION_HEADER") // Save on File: added this, it was not removing section headers from top lvl sections
                        {
                            if(gs.MySection.Parent != null)
                            {
                                gs.MySection.Parent.SectionHeader = null;
                            }
                            _topSection.MySection.Children.Remove(gs.MySection);
                        }

                    }
                    else
                    {
                        GUIToken gt = o as GUIToken;
                        if (gt != null && gt.MyToken.Parent != null) // Save on File: added this, it caused errors when deleting tokens on a report template that had been opened, but was not yet or newly saved
                        {
                            gt.MyToken.Parent.Children.Remove(gt.MyToken);
                        }
                    }
                    objects.Remove(remove);
                    break;
                }
                else if (o.Children.Count > 0)
                {
                    Remove(remove, o.Children);
                }
            }
        }

        private void ClearTokens()
        {
            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                _refreshObjects.Add(_selectedTokens[i].Copy());
            }
            _selectedTokens.Clear();
            _tokenOrigPositions.Clear();
            RefreshQueuedObjects();
        }

        private void SetOrigTokenPositions()
        {
            _tokenOrigPositions.Clear();
            foreach (GUIToken gt in _selectedTokens)
            {
                RectangleF r = new RectangleF(gt.X, gt.Y, gt.Width, gt.Height);
                _tokenOrigPositions.Add(r);
            }
        }

        private void SetCursor(ResizeMode r)
        {
            switch (r)
            {
                case ResizeMode.UpRight:
                case ResizeMode.DownLeft:
                    Cursor = Cursors.SizeNESW;
                    break;
                case ResizeMode.UpLeft:
                case ResizeMode.DownRight:
                    Cursor = Cursors.SizeNWSE;
                    break;
                case ResizeMode.MiddleLeft:
                case ResizeMode.MiddleRight:
                    Cursor = Cursors.SizeWE;
                    break;
                case ResizeMode.MiddleTop:
                case ResizeMode.MiddleBottom:
                    Cursor = Cursors.SizeNS;
                    break;
                default:
                    if (this._ctrlObject == null)
                    {
                        Cursor = Cursors.Default;
                    }
                    break;
            }
        }

        private void ResizeSection(Point p)
        {
            float x = 0, y = 0, w = 0, h = 0;
            switch (_sectionResizeMode)
            {
                case ResizeMode.UpLeft:
                    x = p.X - _selectedSection.X;
                    w = x * -1;
                    y = p.Y - _selectedSection.Y;
                    h = y * -1;
                    break;
                case ResizeMode.MiddleTop:
                    y = p.Y - _selectedSection.Y;
                    h = y * -1;
                    break;
                case ResizeMode.UpRight:
                    w = p.X - (_selectedSection.X + _selectedSection.Width);
                    y = p.Y - _selectedSection.Y;
                    h = y * -1;
                    break;
                case ResizeMode.MiddleRight:
                    w = p.X - (_selectedSection.X + _selectedSection.Width);
                    break;
                case ResizeMode.DownRight:
                    w = p.X - (_selectedSection.X + _selectedSection.Width);
                    h = p.Y - (_selectedSection.Y + _selectedSection.Height);
                    break;
                case ResizeMode.MiddleBottom:
                    h = p.Y - (_selectedSection.Y + _selectedSection.Height);
                    break;
                case ResizeMode.DownLeft:
                    x = p.X - _selectedSection.X;
                    w = x * -1;
                    h = p.Y - (_selectedSection.Y + _selectedSection.Height);
                    break;
                case ResizeMode.MiddleLeft:
                    x = p.X - _selectedSection.X;
                    w = x * -1;
                    break;
            }
            _selectedSection.X += x;
            _selectedSection.Y += y;
            _selectedSection.Width += w;
            _selectedSection.Height += h;
        }

        private void ResizeTokens(Point p)
        {
            float x = 0, y = 0, w = 0, h = 0;
            switch (_tokenResizeMode)
            {
                case ResizeMode.UpLeft:
                    x = p.X - _tokenResizeMaster.X;
                    w = x * -1;
                    y = p.Y - _tokenResizeMaster.Y;
                    h = y * -1;
                    break;
                case ResizeMode.MiddleTop:
                    y = p.Y - _tokenResizeMaster.Y;
                    h = y * -1;
                    break;
                case ResizeMode.UpRight:
                    w = p.X - (_tokenResizeMaster.X + _tokenResizeMaster.Width);
                    y = p.Y - _tokenResizeMaster.Y;
                    h = y * -1;
                    break;
                case ResizeMode.MiddleRight:
                    w = p.X - (_tokenResizeMaster.X + _tokenResizeMaster.Width);
                    break;
                case ResizeMode.DownRight:
                    w = p.X - (_tokenResizeMaster.X + _tokenResizeMaster.Width);
                    h = p.Y - (_tokenResizeMaster.Y + _tokenResizeMaster.Height);
                    break;
                case ResizeMode.MiddleBottom:
                    h = p.Y - (_tokenResizeMaster.Y + _tokenResizeMaster.Height);
                    break;
                case ResizeMode.DownLeft:
                    x = p.X - _tokenResizeMaster.X;
                    w = x * -1;
                    h = p.Y - (_tokenResizeMaster.Y + _tokenResizeMaster.Height);
                    break;
                case ResizeMode.MiddleLeft:
                    x = p.X - _tokenResizeMaster.X;
                    w = x * -1;
                    break;
            }
            if ((_tokenResizeMaster.Width < 5 && w < 0) ||
                (_tokenResizeMaster.Height < 5 && h < 0))
            {
                return;
            }
            _tokenResizeMaster.X += x;
            _tokenResizeMaster.Y += y;
            _tokenResizeMaster.Height += h;
            _tokenResizeMaster.Width += w;

            foreach (GUIToken gt in _selectedTokens)
            {
                gt.TranslatePosition(x, y);
                gt.TranslateSize(w, h);
            }
        }

        private bool AllTokensInSameSection()
        {
            bool same = false;
            if (_selectedTokens.Count > 0)
            {
                same = true;

                GUIObject lastParent = _selectedTokens[0].Parent;
                foreach (GUIObject g in _selectedTokens)
                {
                    if (g.Parent != lastParent)
                    {
                        same = false;
                        break;
                    }
                }
            }

            return same;
        }

        private static string GetUniqueTokenName(GUISection parent, Token t)
        {
            int curNum = 1;
            string baseName = t.Name;
            string baseType = t.GetType().Name;
            if (baseName.Length == 0)
            {
                baseName = "ctrl" + baseType + curNum;
            }

            string uniqueName = baseName;
            while (parent.ContainTokenWithName(uniqueName))
            {
                uniqueName = baseName;
                curNum++;
                baseName = "ctrl" + baseType + curNum;
            }

            return uniqueName;
        }

        private static string GetUniqueTokenDesc(GUISection parent, Token t)
        {
            if (t.Description.StartsWith(Report.RESOURCE_CONSTANT))
            {
                return t.Description;
            }

            string uniqueName = t.Description;
            if (uniqueName.Length == 0)
            {
                uniqueName = t.Name.Length > 0 ? t.Name : t.GetType().ToString();
            }
            int i = 1;
            while (parent.ContainTokenWithDesc(uniqueName))
            {
                uniqueName = t.Description + i;
                i++;
            }

            return uniqueName;
        }

        private static string GetUniqueSectionName(GUISection parent, Section s)
        {
            string baseName = s.Name;
            if (baseName.Length == 0)
            {
                baseName = s.GetType().ToString();
            }

            string uniqueName = baseName;
            int i = 1;
            while (parent.ContainSectionWithName(uniqueName))
            {
                uniqueName = s.Name + i;
                i++;
            }

            return uniqueName;
        }

        private string GetUniqueSectionDesc(GUISection parent, Section s)
        {
            string baseDesc = s.GetDescription(_xm8State.CultureCode);
            
            if (baseDesc.Length==0)
            {
                baseDesc = s.Name.Length > 0 ? s.Name : s.GetType().ToString();
            }

            string uniqueDesc = baseDesc;
            int i = 1;
            while (parent.ContainSectionWithDesc(uniqueDesc))
            {
                uniqueDesc = s.GetDescription(_xm8State.CultureCode) + i.ToString();
                i++;
            }

            return uniqueDesc;
        }

        private static void FixTokenNames(GUISection s, TokenBaseList objectsToAdd)
        {
            foreach (TokenBase tb in objectsToAdd)
            {
                Token t = tb as Token;
                if (t != null)
                {
                    string newName = GetUniqueTokenName(s, t);
                    string newDesc = GetUniqueTokenDesc(s, t);
                    if (newName != t.Name)
                    {
                        foreach (TokenBase t2 in objectsToAdd)
                        {
                            LabelToken ltok = t2 as LabelToken;
                            if (ltok != null)
                            {
                                if (ltok.AssociatedTokenName == t.Name)
                                {
                                    ltok.AssociatedTokenName = newName;
                                    ltok.AssociatedTokenDesc = newDesc;
                                }
                            }
                        }
                        t.Name = newName;
                        t.Description = newDesc;
                        FixTokenNames(s, objectsToAdd);
                        break;
                    }
                }
            }
        }

        private void AddChildren(GUISection s, TokenBaseList tempChildren, bool addDefault)
        {
            TokenBaseList children = new TokenBaseList(tempChildren);
            FixTokenNames(s, children);
            foreach (TokenBase tb in children)
            {
                Token t = tb as Token;
                if (t != null)
                {
                    t.Top = t.Top + _changeTop;
                    if (addDefault == false)
                    {
                        GUIToken g = new GUIToken(_xm8State);

                        switch (t.Type)
                        {
                            case TokenType.Check:
                                {
                                    GUICheck gCHeck = new GUICheck(_xm8State);
                                    gCHeck.MyToken = t;
                                    gCHeck.MyToken.Parent = s.MySection;
                                    gCHeck.Parent = s;
                                    g = gCHeck;
                                }
                                break;
                            case TokenType.Graphic:
                                {
                                    GUIGraphic gg = new GUIGraphic(_xm8State);
                                    gg.MyToken = t;
                                    gg.MyToken.Parent = s.MySection;
                                    gg.Parent = s;
                                    g = gg;
                                }
                                break;
                            case TokenType.Sketch:
                                {
                                    GUISketch gs = new GUISketch(_xm8State);
                                    gs.MyToken = t;
                                    gs.MyToken.Parent = s.MySection;
                                    gs.Parent = s;
                                    g = gs;
                                }
                                break;
                            case TokenType.Line:
                                {
                                    GUILine gl = new GUILine(_xm8State);
                                    gl.MyToken = t;
                                    gl.MyToken.Parent = s.MySection;
                                    gl.Parent = s;
                                    g = gl;
                                }
                                break;
                            case TokenType.Label:
                                {
                                    GUILabelToken gl = new GUILabelToken(_xm8State);
                                    gl.MyToken = t;
                                    gl.MyToken.Parent = s.MySection;
                                    gl.Parent = s;
                                    g = gl;
                                }
                                break;
                            case TokenType.Numeric:
                                {
                                    GUINumericToken gnt = new GUINumericToken(_xm8State);
                                    gnt.MyToken = t;
                                    gnt.MyToken.Parent = s.MySection;
                                    gnt.Parent = s;
                                    g = gnt;
                                }
                                break;
                            case TokenType.Date:
                                {
                                    GUIDateToken dt = new GUIDateToken(_xm8State);
                                    dt.MyToken = t;
                                    dt.MyToken.Parent = s.MySection;
                                    dt.Parent = s;
                                    g = dt;
                                }
                                break;
                            case TokenType.Time:
                                {
                                    GUITimeToken tt = new GUITimeToken(_xm8State);
                                    tt.MyToken = t;
                                    tt.MyToken.Parent = s.MySection;
                                    tt.Parent = s;
                                    g = tt;
                                }
                                break;
                            case TokenType.DateTime:
                                {
                                    GUIDateTimeToken dtt = new GUIDateTimeToken(_xm8State);
                                    dtt.MyToken = t;
                                    dtt.MyToken.Parent = s.MySection;
                                    dtt.Parent = s;
                                    g = dtt;
                                }
                                break;
                            case TokenType.Control:
                                {
                                    GUIControlToken tt = new GUIControlToken(_xm8State);
                                    tt.MyToken = t;
                                    tt.MyToken.Parent = s.MySection;
                                    tt.Parent = s;
                                    g = tt;
                                }
                                break;
                            case TokenType.Text:
                                {
                                    GUITextToken dtt = new GUITextToken(_xm8State);
                                    dtt.MyToken = t;
                                    dtt.MyToken.Parent = s.MySection;
                                    dtt.Parent = s;
                                    g = dtt;
                                }
                                break;
                            default:
                                {
                                    g.MyToken = t;
                                    g.MyToken.Parent = s.MySection;
                                    g.Parent = s;
                                }
                                break;
                        }

                        g.X = GUIObject.PixelSize(t.Left) + s.X;
                        g.Z = s.Z + 1;
                        if (s.Children.Contains(g) == false)
                        {
                            s.AddChild(g);
                        }
                        s.MySection.FixSize();
                    }
                }
                else
                {
                    Section for_real = tb as Section;
                    if (for_real != null)
                    {
                        GUISection nextS;
                        float tempChangeTop=0;
                        bool resetChange = false;

                        if (addDefault == false)
                        {
                            if (IsMainSection(for_real) ||
                                for_real.IsIterative == true ||
                                _stripSections == false)
                            {
                                nextS = new GUISection(_xm8State);
                                for_real.Top = for_real.Top + _changeTop;
                                nextS.MySection = for_real;
                                nextS.Z = s.Z + 1;

                                if (nextS.Width == 0)
                                {
                                    nextS.Width = Width;
                                }
                                nextS.Parent = s;
                                nextS.MySection.Parent = s.MySection;
                                s.AddChild(nextS);
                                s.MySection.FixSize();
                                tempChangeTop = _changeTop; // Save On File: save off this top so that we can set _changeTop back
                                // the initial section must bring it back to 0 before we continue
                                _changeTop = _changeTop - for_real.Top;
                                if (_changeTop < 0)
                                {
                                    _changeTop = 0;
                                }
                            }
                            else
                            {                                
                                s.MySection.Children.Remove(for_real);
                                nextS = s;
                                _changeTop = _changeTop + for_real.Top;
                                resetChange = true;
                            }

                            // Save on File: when stripping sections, tokens are brought forward one level up.
                            // The children have to be ordered by Y before they are added so that the lower
                            // sections are on top of the first ones when drawing.
                            Section.SortObjectsByY(for_real.Children, true);
                            AddChildren(nextS, for_real.Children, false);
                            if (tempChangeTop > _changeTop)
                            {
                                _changeTop = tempChangeTop;
                            }

                            if (resetChange == true)
                            {
                                _changeTop -= for_real.Top;
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// This is used to position top level objects in the proper places on screen.
        /// Graphical top sections can be null in a readonly window, we want the body to be displayed
        /// in this case.
        /// </summary>
        private void FixBaseObjects()
        {
            if (_moving == false && _resizing == false)
            {
                if (_topSection != null)
                {
                    float totalHeight = _topSection.Height;
                    _topSection.MySection.FixSize();

                    _topSection.MySection.SetMaxWidth(GUIObject.PixelSize(PageWidth));

                    if (SysMath.CompareFloats(_topSection.Height, totalHeight) == 1)
                    {
                        _topSection.Height += GUIObject.PixelSize(3);
                    }

                    if (SysMath.CompareFloats(_topSection.MySection.Width, PageWidth) != 0)
                    {
                        UpdateSectionWidthsToPageWidth(_topSection.MySection, _topSection.MySection.Width, PageWidth);
                    }

                    if (_needReposition)
                    {
                        // were doing this due to the fact that selectiing stuff, adding stuff,
                        // after re adding and building tokens each token is 10e-8 off so it
                        // will not qualify as X % GridSpacing = 0 which we need.
                        _topSection.RepositionChildren(REPOSITION_SPACING);
                        _needReposition = false;
                    }
                }

                // resize the window if we scroll below or overflow on bottom
                if (_topSection != null)
                {
                    int newSize = (int)Math.Round(GUISection.TotalHeight(_topSection.Children), 0);
                    if (newSize == 0)
                    {
                        _topSection.Height = 60;
                        newSize = 60;
                    }
                    if (Height != newSize + 20)
                    {
                        if (_topSection.Height != 96 || _topSection.Children.Count != 0)
                        {
                            Height = newSize + 20;
                            // 32767 being our XRC max...
                            if (Height >= 32767)
                            {
                                float z = 31767.0f / (float)((float)newSize / (float)FrmReportEditor.ZoomRatio);
                                if (z < FrmReportEditor.ZoomRatio)
                                {
                                    FrmReportEditor.ZoomRatio = z;
                                    if (ZoomChanged != null) { ZoomChanged(this, EventArgs.Empty); }
                                }
                            }
                            OnSizeChanged(EventArgs.Empty);
                        }
                    }
                }
            }
        }

        private static void UpdateSectionWidthsToPageWidth(Section s,
            float prevWidth, float newWidth)
        {
            if (SysMath.CompareFloats(s.Width, prevWidth) == 0)
            {
                s.Width = newWidth;
            }

            foreach (TokenBase tb in s.Children)
            {
                Section cs = tb as Section;
                if (cs != null && SysMath.CompareFloats(cs.Width, prevWidth) == 0)
                {
                    UpdateSectionWidthsToPageWidth(cs, prevWidth, newWidth);
                }
            }
        }

        private void GetNextValidTokenNameInCurrentSection(Token tok)
        {
            int curNum = 1;
            string baseName = tok.Name;
            string baseType = tok.GetType().Name;
            if (baseType == "LabelToken")
            {
                LabelToken lt = tok as LabelToken;
                if (lt != null)
                {
                    string labelText = ((LabelToken)tok).GetText(_xm8State.CultureCode);
                    if (labelText.StartsWith("ctrl") || labelText.Length == 0)
                    {
                        lt.SetText(_xm8State.CultureCode, baseName);
                    }
                }
            }
            else if (tok is CheckToken)
            {
                tok.Description = RS.REP_UI_GC_CB(curNum);
            }
            else
            {
                ControlToken ltok = tok as ControlToken;
                if (ltok != null)
                {
                    if (ltok.TypeOfControl == ControlType.Begin)
                    {
                        tok.Description = RS.REP_UI_GC_ST_BEGIN;
                    }
                    else
                    {
                        tok.Description = RS.REP_UI_GC_ST_END;
                    }
                    tok.Description += " StickyTag" + curNum;
                }
                else
                {
                    tok.Description = tok.Description;
                }
            }
            tok.Name = baseName;

            // Hack to get the associated label name to match the new ctrl token name.
            int nameStart = tok.NodePath.IndexOf("/TOKEN[@Name=\"");
            if (nameStart == -1)
            {
                tok.NodePath = tok.NodePath + "/TOKEN[@Name=\"" + baseName + "\"]";
            }
            else
            {
                tok.NodePath = tok.NodePath.Substring(0, nameStart + "/TOKEN[@Name=\"".Length - 1) + baseName + "\"]";
            }
        }

        private static void GetTokenNamesInCurrentSection(NumericToken tok)
        {
            List<Core.Rpt.Data.Token> allTokens = new List<Core.Rpt.Data.Token>();
            List<Core.Rpt.Data.Token> allUnfilteredTokens = new List<Core.Rpt.Data.Token>();
            int index = 0;
            for (Section s = tok.Parent; s != null; s = s.Parent)
            {
                for (int i = 0; i < s.Children.Count; i++)
                {
                    if (s.Children[i].GetType().Name == "NumericToken")
                    {
                        // Save on File: the tokens of the own section are offered first, the tokens of the
                        // parent sections are collected without duplicates.
                        Core.Rpt.Data.Token tokenToAdd = (Core.Rpt.Data.Token)s.Children[i];
                        if (tokenToAdd.Name.Length > 0
                           && tok.Name != tokenToAdd.Name
                           && tokenToAdd.UserCreated == false
                           && tokenToAdd.DataPath.Length > 0)
                        {
                            bool tokenExists = false;

                            if (index == 0)
                            {
                                allTokens.Add(tokenToAdd);
                            }
                            else
                            {
                                for (int j = 0; j < allUnfilteredTokens.Count; j++)
                                {
                                    Core.Rpt.Data.Token t = allUnfilteredTokens[j];
                                    if (tokenToAdd.Name == t.Name)
                                    {
                                        tokenExists = true;
                                        break;
                                    }
                                }
                                if (!tokenExists)
                                {
                                    allUnfilteredTokens.Add(tokenToAdd);
                                }
                            }
                        }
                    }
                }
                if (index == 0)
                {
                    tok.SetSelectableTokens(allTokens);
                    for (int i = 0; i < allTokens.Count; i++)
                    {
                        allUnfilteredTokens.Add(allTokens[i]);
                    }

                }
                index++;
            }

            tok.SetSelectableTokens2(allUnfilteredTokens);
        }

        private static void GetTokenNamesInCurrentSection(LabelToken tok)
        {
            List<Token> allTokens = new List<Token>();

            if (tok.Parent != null)
            {
                for (int i = 0; i < tok.Parent.Children.Count; i++)
                {
                    if (tok.Parent.Children[i] is Token)
                    {
                        Token t = (Token)tok.Parent.Children[i];
                        string type = t.GetType().Name;
                        if (t.Name.Length > 0 && type != "LabelToken" && type != "LineToken" &&
                            type != "CheckToken" && type != "ControlToken")
                        {
                            allTokens.Add(t);
                        }
                    }
                }
            }

            tok.SetSelectableTokens(allTokens);
        }

        private bool IsTopLevel(Section s)
        {
            if ((_definitionDocExt != null) &&
                (ReportDocExt.IsTopGroupNode(s.NodePath)))
            {
                return true;
            }
            return false;
        }

        private bool IsMainSection(Section s)
        {
            if (_topSection != null)
            {
                return ReportDoc.IsMainSectionNode(_topSection.MySection.NodePath, s.NodePath);
            }
            else
            {
                return ReportDoc.IsMainSectionNode(this.GetTopSection(s).NodePath, s.NodePath);
            }
        }

        private static int GetNextGroupID(GUISection s)
        {
            int maxId = 0;
            foreach (GUIObject g in s.Children)
            {
                GUIToken gg = g as GUIToken;
                if (gg != null && gg.GroupID > maxId)
                {
                    maxId = gg.GroupID;
                }
            }
            maxId++;
            return maxId;
        }

        private void SetStatusPanelText(GUIToken t)
        {
            if (_statusPanel != null)
            {
                float top = FrmMain.GetMeasurementToDisplay(_xm8State, t.MyToken.Top);
                float left = FrmMain.GetMeasurementToDisplay(_xm8State, t.MyToken.Left);
                if (_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.MetricUnits))
                {
                    _statusPanel.Text = top + " cm," + left + " cm";
                }
                else
                {
                    _statusPanel.Text = top + "\"," + left + "\"";
                }
            }
        }

        private void SetStatusPanelText(GUISection s)
        {
            if (_statusPanel != null)
            {
                float top = FrmMain.GetMeasurementToDisplay(_xm8State, s.MySection.Top);
                _statusPanel.Text = top + "\"";
            }
        }

        private void SetStatusPanelText(string s)
        {
            if (_statusPanel != null)
            {
                _statusPanel.Text = s;
            }
        }

        private void SetErrorStatusPanelText(string s)
        {
            if (_errorMessagePanel != null)
            {
                _errorMessagePanel.Text = s;
            }
        }

        private void SelectToken(List<GUIObject> objToSearch, string dataPath)
        {
            _selectedTokens.Clear();
            for (int i = 0; i < objToSearch.Count && _selectedTokens.Count < 1; i++)
            {
                GUIObject go = objToSearch[i];
                GUIToken gt = go as GUIToken;
                if (gt != null)
                {
                    if (gt.MyToken.DataPath == dataPath)
                    {
                        _selectedTokens.Add(go);
                        return;
                    }
                }
                else
                {
                    GUISection gs = go as GUISection;
                    if (gs != null)
                    {
                        SelectToken(gs.Children, dataPath);
                    }
                }
            }
        }

        private void SetupLabelMenu(GUISection gs, Point p)
        {
            // Save on File: start looking for zero sections at the top most section with a top of zero
            for (;
                gs.MySection.Top == 0 && gs.Parent != null && gs.Parent is GUISection;
                gs = (GUISection)gs.Parent)  
            {
            }

            _zeroSections = gs.GetZeroSections();
            _labelMenuExtraData.Clear();
            if (_zeroSections.Count > 0)
            {
                _zeroSections.Add(gs);
                _labelMenu.MenuItems.Clear();
                for (int i = 0; i < _zeroSections.Count; i++)
                {
                    GUISection gsLabel = _zeroSections[i];
                    string label = gsLabel.LabelText;
                    if (label.Length == 0)
                    {
                        label = gsLabel.MySection.Name;
                    }
                    if (!SpecialSectionNames.IsSpecialSection(gsLabel.MySection))
                    {
                        MenuItem m = new MenuItem(RS.REP_UI_GC_MI_MOVE(label),
                            new EventHandler(_labelMenu_Clicked));
                        _labelMenu.MenuItems.Add(m);
                        _labelMenuExtraData.Add(i);
                        if (gsLabel.MySection.IsLogicalSection)
                        {
                            m = new MenuItem(RS.REP_UI_GC_MI_REMOVE_LOGICAL_SEC(label),
                                new EventHandler(_labelMenuRemove_Clicked));
                            _labelMenu.MenuItems.Add(m);
                            _labelMenuExtraData.Add(i);
                        }
                    }
                }
                _labelMenu.Show(this, p);
            }
        }

        private void RemoveLogicalSection(object sender, EventArgs e)
        {
            UpdateUndoStack();
            if (_removeLogicalSection != null)
            {
                _changeTop = 0;
                GUISection gParent = (GUISection)_removeLogicalSection.Parent;

                // each token or section must have its top and left attributes moved up, so that when we add
                // the tokens up a level, the tokens do not remain in the same position, AND are not moved
                // further down
                Core.Rpt.Data.TokenBaseList selectedChildren = 
                    new Core.Rpt.Data.TokenBaseList(_removeLogicalSection.Children.Count);
                foreach (TokenBase tb in _removeLogicalSection.MySection.Children)
                {
                    Token t = tb as Token;
                    if (t != null)
                    {
                        if (t.IsEvalToken == false)
                        {
                            t.Top = t.Top + _removeLogicalSection.MySection.Top;
                            t.Left = t.Left + _removeLogicalSection.MySection.Left;
                            selectedChildren.Add(t);
                        }
                    }
                    else
                    {
                        Section sec = tb as Section;
                        if (sec != null)
                        {
                            sec.Top = sec.Top + _removeLogicalSection.MySection.Top;
                            sec.Left = sec.Left + _removeLogicalSection.MySection.Left;
                            selectedChildren.Add(sec);
                        }
                    }
                }
                _stripSections = false;
                gParent.RemoveChild(_removeLogicalSection);
                AddChildren(gParent, selectedChildren, false);
                _removeLogicalSection.Dispose();
                _removeLogicalSection = null;
                _stripSections = true;
                RefreshProperly(gParent);
                SetReportSaved(false);
            }
        }

        private void RefreshProperly(RectangleF rec)
        {
            if (rec.X > 0 || rec.Y > 0 ||
                rec.Width > 0 || rec.Height > 0)
            {
                if (rec.X < Width)
                {
                    float extraSpace = 15;
                    if (_moving || _resizing)
                    {
                        extraSpace *= 6;
                    }
                    float doubleSpace = 2 * extraSpace;
                    Rectangle refreshRect = 
                        new Rectangle(Convert.ToInt32(rec.X - extraSpace), 
                            Convert.ToInt32(rec.Y - extraSpace),
                            Convert.ToInt32(rec.Width + doubleSpace),
                            Convert.ToInt32(rec.Height + doubleSpace));
                    this.Invalidate(refreshRect, true);
                }
            }
        }

        private void RefreshProperly(GUIObject obj)
        {
            RectangleF refRec = new RectangleF(obj.X, obj.Y, obj.Width, obj.Height);
            RefreshProperly(refRec);
        }

        private void RefreshProperly(List<GUIObject> objects)
        {
            if (objects.Count > 1)
            {
                float minX = 0;
                float minY = 0;
                float maxWidth = 0;
                float maxHeight = 0;
                for (int i = 0; i < objects.Count; i++)
                {
                    if (objects[i] is GuiCenteringRect)
                    {
                        GuiCenteringRect objSec = (GuiCenteringRect)objects[i];
                        if (i == 0)
                        {
                            minX = objSec.X;
                            minY = objSec.Y;
                            maxWidth = objSec.Width + minX;
                            maxHeight = objSec.Height + minY;
                        }
                        else
                        {
                            if (objSec.X < minX)
                            {
                                minX = objSec.X;
                            }
                            if (objSec.Y < minY)
                            {
                                minY = objSec.Y;
                            }
                            if (objSec.Y + objSec.Height > maxHeight)
                            {
                                maxHeight = objSec.Y + objSec.Height;
                            }
                            if (objSec.X + objSec.Width > maxWidth)
                            {
                                maxWidth = objSec.X + objSec.Width;
                            }
                        }
                    }
                    if (objects[i].MySection != null || objects[i].MyToken != null)
                    {
                        GUIObject objSec = objects[i];
                        if (i == 0)
                        {
                            minX = objSec.X;
                            minY = objSec.Y;
                            maxWidth = objSec.Width + minX;
                            maxHeight = objSec.Height + minY;
                        }
                        else
                        {
                            if (objSec.X < minX)
                            {
                                minX = objSec.X;
                            }
                            if (objSec.Y < minY)
                            {
                                minY = objSec.Y;
                            }
                            if (objSec.Y + objSec.Height > maxHeight)
                            {
                                maxHeight = objSec.Y + objSec.Height;
                            }
                            if (objSec.X + objSec.Width > maxWidth)
                            {
                                maxWidth = objSec.X + objSec.Width;
                            }
                        }
                    }
                }

                RectangleF refRec = new RectangleF(minX, minY, maxWidth - minX, maxHeight - minY);
                RefreshProperly(refRec);
            }
            else
            {
                if (objects.Count == 1)
                {
                    RefreshProperly(objects[0]);
                }
            }
        }
        List<GUIObject> _refreshObjects = new List<GUIObject>();
        private void RefreshQueuedObjects()
        {
            RefreshProperly(_refreshObjects);
            _refreshObjects.Clear();
        }

        private static void GetSectionGroupIDs(GUISection s, List<int> IDs)
        {
            int mostCurrentGroup = 0;
            IDs.Clear();

            foreach (GUIObject o in s.Children)
            {
                GUIToken gt = o as GUIToken;
                if (gt != null)
                {
                    mostCurrentGroup = gt.GroupID;
                }
                else
                {
                    GUISection gsec = o as GUISection;
                    if (gsec != null)
                    {
                        mostCurrentGroup = gsec.GroupID;
                    }
                }

                if (mostCurrentGroup != 0)
                {
                    bool contains = false;
                    foreach (int i in IDs)
                    {
                        if (i == mostCurrentGroup)
                        {
                            contains = true;
                            break;
                        }
                    }

                    if (!contains)
                    {
                        IDs.Add(mostCurrentGroup);
                    }
                }
            }
        }

        private void ReplaceSectionGroupID(GUISection s, int oldID, int newID, List<bool> updatedList)
        {
            int index = 0;

            foreach (GUIObject o in s.Children)
            {
                GUIToken gt = o as GUIToken;
                if (gt != null)
                {
                    if ((updatedList[index] == false) && (gt.GroupID == oldID))
                    {
                        gt.GroupID = newID;
                        updatedList[index] = true;
                    }
                }
                else
                {
                    GUISection gsec = o as GUISection;
                    if (gsec != null)
                    {
                        if ((updatedList[index] == false) && (gsec.GroupID == oldID))
                        {
                            gsec.GroupID = newID;
                            updatedList[index] = true;
                        }
                    }
                }

                index++;
            }
            RefreshProperly(s);
        }

        private static List<GUIObject> FindUngroupedTokens(GUISection g)
        {
            List<GUIObject> tokens = new List<GUIObject>();

            foreach (GUIObject o in g.Children)
            {
                if (o is GUIToken && o.MyToken.IsEvalToken == false && o.GroupID == 0)
                {
                    tokens.Add(o);
                }
                else
                {
                    GUISection gsec = o as GUISection;
                    if (gsec != null)
                    {
                        tokens.AddRange(FindUngroupedTokens(gsec));
                    }
                }
            }

            return tokens;
        }

        private static List<GUIObject> FindBrokenTokenPrintOnlyIfs(GUISection s)
        {
            List<GUIObject> gClones = new List<GUIObject>();
            foreach (GUIObject o in s.Children)
            {
                GUIToken gt = o as GUIToken;
                if (gt != null)
                {
                    Token t = o.MyToken;
                    if (t.IsEvalToken && t.IsIterative && t.ParentDataPath.Length == 0)
                    {
                        GUIObject containedInToken = o.Parent;
                        if (containedInToken != null && o.Parent is GUIToken)
                        {
                            if (gClones.Contains(containedInToken) == false)
                            {
                                gClones.Add(containedInToken);
                            }
                        }
                    }

                    foreach (Token possibleIterativeClone in t.Children)
                    {
                        if (possibleIterativeClone.IsEvalToken && possibleIterativeClone.IsIterative &&
                            possibleIterativeClone.ParentDataPath.Length == 0)
                        {
                            if (gClones.Contains(o) == false)
                            {
                                gClones.Add(o);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    GUISection gsec = o as GUISection;
                    if (gsec != null)
                    {
                        gClones.AddRange(FindBrokenTokenPrintOnlyIfs(gsec));
                    }
                }
            }

            return gClones;
        }

        private static GUISection FindFirstBrokenSecPrintOnlyIf(GUISection g)
        {
            foreach (GUIObject o in g.Children)
            {
                if (o is GUIToken)
                {
                    Token t = o.MyToken;
                    if (t.IsEvalToken && t.IsIterative && t.ParentDataPath.Length == 0)
                    {
                        GUIObject containedInToken = o.Parent;
                        if (containedInToken != null && o.Parent is GUISection)
                        {
                            return (GUISection)o.Parent;
                        }
                    }
                }
                else
                {
                    GUISection gsec = o as GUISection;
                    if (gsec != null)
                    {
                        GUISection foundSection = FindFirstBrokenSecPrintOnlyIf(gsec);
                        if (foundSection != null)
                        {
                            return foundSection;
                        }
                    }
                }
            }

            return null;
        }



        private static bool GetReportSaved()
        {
            return FrmMain.ReportSaved;
        }

        private void SetReportSaved(bool saved)
        {
            FrmMain frmParent = this.Parent.Parent.Parent.Parent as FrmMain;
            if (frmParent != null)
            {
                frmParent.SetReportSaved(saved);
            }
        }
        #endregion
        #region Public Methods

        internal bool SearchDataToken(string dataPath)
        {
            bool b = false;
            if (_topSection != null)
            {
                _topSection.RepositionChildren(REPOSITION_SPACING);
                SelectToken(_topSection.Children, dataPath);
                if (_selectedTokens.Count >= 1)
                {
                    b = true;
                    RefreshProperly(_selectedTokens);
                }
            }
            return b;
        }
        internal void UpdateUndoStack()
        {
            if (_topSection != null)
            {
                _undoStack.Push(_topSection.MySection);
            }
            OnUndoUpdate(new UndoUpdatedEventArgs(_undoStack.Count));
        }

        internal void DoSnapToGrid(bool moving, bool resizing)
        {
            if (_resizing == false && _moving == false)
            {
                _refreshObjects.Clear();

                if (_snapToGrid == true)
                {
                    if (resizing == true)
                    {
                        ResizeSnapToGrid(_guiObjects);
                        MovingDoSnapToGrid(_guiObjects);
                    }
                    else if (moving == true)
                    {
                        MovingDoSnapToGrid(_guiObjects);
                    }
                }
                else if (_snapCurrentObjects == true)
                {
                    if (_selectedTokens.Count > 0)
                    {
                        if (resizing == true)
                        {
                            ResizeSnapToGrid(_selectedTokens);
                            MovingDoSnapToGrid(_selectedTokens);
                        }
                        else if (moving == true)
                        {
                            MovingDoSnapToGrid(_selectedTokens);
                        }
                    }
                    else if (_selectedSection != null)
                    {
                        List<GUIObject> ss = new List<GUIObject>(1);
                        ss.Add(_selectedSection);
                        if (resizing == true)
                        {
                            ResizeSnapToGrid(ss);
                            MovingDoSnapToGrid(ss);
                        }
                        else if (moving == true)
                        {
                            MovingDoSnapToGrid(ss);
                        }
                    }
                }

                RefreshQueuedObjects();
            }
        }

        internal void AddSection(Section s, Point p, bool addDefault)
        {
            List<GUIObject> objectsToCheck = new List<GUIObject>();
            List<GUISection> possibleParents = new List<GUISection>();

            s.Top = Converter.PixelsToInch(p.Y);

            foreach (GUIObject o in _guiObjects)
            {
                objectsToCheck = Contains(o, p);
                foreach (GUIObject newObj in objectsToCheck)
                {
                    GUISection gs = newObj as GUISection;
                    if (gs != null)
                    {
                        possibleParents.Add(gs);
                    }
                }
            }

            if (IsControlDown == false && addDefault == true)
            {
                Section clear = (Section)s.Copy();
                clear.Children.Clear();
                s = clear;
            }
            else if (IsControlDown == true)
            {
                s.Children.Clear();
            }

            Section.SortObjectsByY(s.Children, true);
            if (_topSection == null)
            {
                if (IsTopLevel(s))
                {
                    _topSection = new GUISection(_xm8State);
                    _topSection.DrawSection = false;
                    ResetTopSection();
                    _topSection.MySection = s;
                    _guiObjects.Add(_topSection);
                    if (IsControlDown == false)
                    {
                        AddChildren(_topSection, s.Children, addDefault);
                    }
                }
                else
                {
                    _topSection = new GUISection(_xm8State);
                    _topSection.MySection = this.GetTopSection(s);
                    _topSection.MySection.Height = Converter.PixelsToInch(Height);
                    _topSection.MySection.Children.Clear();
                    _topSection.DrawSection = false;
                    ResetTopSection();
                    _guiObjects.Add(_topSection);
                    AddSection(s, p, true);
                }
            }
            else
            {
                // The reason this is in here is to make sure the top section is adjusted to the max size
                // incase it needs to be. It was at the beginning, but we need to do it before we check
                // for if a the child objects are inside the boundries OR still the right size for the window
                _topSection.Height = Height;
                _topSection.Width = Width;
                _topSection.Y = 0;
                _topSection.X = 0;

                if (s.Width == 0)
                {
                    s.Width = GUIObject.UnitSize(Width);
                }
                GUISection gs = new GUISection(_xm8State, GUIObject.PixelSize(s.Height),
                    GUIObject.PixelSize(s.Width), p.Y,
                    s.GetDescription(_xm8State.CultureCode), s);
                gs.X = p.X;
                if (possibleParents.Count < 1)
                {
                    if (IsTopLevel(s) || SpecialSectionNames.IsSpecialSection(s.Name))
                    {
                        if (IsControlDown == false)
                        {
                            AddChildren(_topSection, s.Children, addDefault);
                        }
                        return;
                    }
                    _guiObjects.Add(gs);
                    if (IsControlDown == false)
                    {
                        _changeTop = 0;
                        AddChildren(gs, s.Children, addDefault);
                    }
                }
                else
                {
                    possibleParents.Sort();
                    GUISection containerObj = possibleParents[possibleParents.Count - 1];
                    gs.Z = containerObj.Z + 1;
                    if (gs.X + gs.Width > containerObj.Width)
                    {
                        gs.X = 0;
                        gs.Width = containerObj.Width;
                    }

                    s.Name = GetUniqueSectionName(containerObj, s);
                    s.SetDescription(_xm8State.CultureCode, GetUniqueSectionDesc(containerObj, s));

                    GUISection addTarget;
                    if (SpecialSectionNames.IsSpecialSection(s.Name) || IsMainSection(s) ||
                        s.IsIterative == true || s.CustomSection || IsControlDown == true ||
                        _stripSections == false || s.HasChildren == false)
                    {
                        gs.Y -= containerObj.Y;
                        containerObj.AddChild(gs);
                        addTarget = gs;
                        _changeTop = 0;
                    }
                    else
                    {
                        addTarget = containerObj;
                        _changeTop = gs.MySection.Top;
                        Section.SortObjectsByY(s.Children, true);
                        if (s.Children.Count > 0)
                        {
                            if (s.Children[0] is Token)
                            {
                               _changeTop = (s.Children[0].Top + Converter.PixelsToInch(p.Y)) - Converter.PixelsToInch(containerObj.Y);
                            }
                            else if (s.Children[0] is Section)
                            {
                                _changeTop = (s.Children[0].Top + Converter.PixelsToInch(p.Y)) - Converter.PixelsToInch(containerObj.Y);
                            }
                        }
                        // Save on File: we need to provide this offset while adding AND the changed value
                        // needs to be the one applied to our section
                        _changeTop = gs.MySection.Top;
                    }

                    if (IsControlDown == false)
                    {
                        AddChildren(addTarget, s.Children, addDefault);
                    }
                    containerObj.MySection.FixSize();
                    addTarget.MySection.AlignOrientAttributes();
                    RefreshProperly(addTarget);
                }

                if (_snapToGrid || _snapCurrentObjects)
                {
                    DoSnapToGrid(true, false);
                }
                UnSelectSection();
                ClearTokens();
                OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
                _needReposition = true;
            }
        }

        private void ResetTopSection()
        {
            _topSection.DrawSection = false;
            _topSection.X = 0;
            _topSection.Y = 0;
            _topSection.Z = 0;
            _topSection.Width = Width;
            _topSection.Height = Height;
        }

        internal bool AddToken(Token t, Point p)
        {
            if (_topSection == null)
            {
                return false;
            }
            List<GUIObject> possibleParents = new List<GUIObject>();
            foreach (GUIObject o in _guiObjects)
            {
                possibleParents.AddRange(Contains(o, p));
            }
            
            // The order of these really kinda matters.  The LineToken *is* the LabelToken.
            // if youve got a line, you need to check for the LINE first.
            GUIToken g;
            if (t is LineToken)
            {
                LineToken tok = t as LineToken;
                g = new GUILine(_xm8State, p.X, p.Y,
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is CheckToken)
            {
                CheckToken tok = t as CheckToken;
                g = new GUICheck(_xm8State, p.X, p.Y,
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));

            }
            else if (t is GraphicToken)
            {
                GraphicToken tok = t as GraphicToken;
                g = new GUIGraphic(_xm8State, p.X, p.Y,
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is LabelToken)
            {
                LabelToken tok = t as LabelToken;
                g = new GUILabelToken(_xm8State, p.X, p.Y,
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is DateToken)
            {
                DateToken tok = t as DateToken;
                g = new GUIDateToken(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is DateTimeToken)
            {
                DateTimeToken tok = t as DateTimeToken;
                g = new GUIDateTimeToken(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is NumericToken)
            {
                NumericToken tok = t as NumericToken;
                g = new GUINumericToken(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is TimeToken)
            {
                TimeToken tok = t as TimeToken;
                g = new GUITimeToken(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is ControlToken)
            {
                ControlToken tok = t as ControlToken;
                g = new GUIControlToken(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is TextToken)
            {
                TextToken tok = t as TextToken;
                g = new GUITextToken(_xm8State, p.X, p.Y,
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else if (t is SketchToken)
            {
                SketchToken tok = t as SketchToken;
                g = new GUISketch(_xm8State, p.X, p.Y, 
                    GUIObject.PixelSize(tok.Width), GUIObject.PixelSize(tok.Height));
            }
            else
            {
                g = new GUIToken(_xm8State);
            }

            g.MyToken = t;

            if (possibleParents.Count < 1)
            {
                return false;
            }
            possibleParents.Sort();

            GUIObject containerObj = possibleParents[possibleParents.Count - 1];
            g.Z = containerObj.Z + 1;

            GUISection parent = containerObj as GUISection;
            if (parent != null)
            {
                if ((_ctrlObject != null || CanAccept(parent.MySection) == CanAcceptEnum.Accept))
                {
                    if (_ctrlObject != null)
                    {
                        if (parent.MySection.Name == "FOOTER" ||
                                parent.MySection.Name == "HEADER")
                        {
                            return false;
                        }
                    }

                    t.Name = GetUniqueTokenName(parent, t);
                    t.Description = GetUniqueTokenDesc(parent, t);
                    g.Name = t.Name;
                    g.Description = t.Description;
                    parent.AddChild(g);
                    g.MyToken.Parent = parent.MySection;
                    g.X = p.X;
                    g.Y = p.Y;
                    containerObj.MySection.FixSize();
                }
            }
            else if (containerObj is GUIToken)
            {
                containerObj.AddChild(g);
            }
            if (_snapToGrid || _snapCurrentObjects)
            {
                DoSnapToGrid(true, false);
            }

            for (int i = 0; i < _selectedTokens.Count; i++)
            {
                _refreshObjects.Add(_selectedTokens[i].Copy());
            }
            // Save on File: a newly inserted token is not tied to a node path of the definition yet,
            // so the include is cleared
            g.MyToken.Include = null;
            g.X = p.X;
            g.Y = p.Y;
            g.MyToken.AlignOrientAttributes();
            _refreshObjects.Add(g.Copy());
            g.MyToken.IsOnDefinition = false;
            RefreshProperly(_refreshObjects);
            ClearTokens();
            _selectedTokens.Add(g);
            OnObjectSelected(new ReportObjectSelectedEventArgs(GetSelectedObjects()));
            _needReposition = true;
            return true;
        }

        internal static List<GUIObject> Contains(GUIObject guiObject, PointF p)
        {
            List<GUIObject> objectsInPoint = new List<GUIObject>();
            if (guiObject == null)
            {
                return objectsInPoint;
            }
            if (guiObject.Contains(p))
            {
                objectsInPoint.Add(guiObject);
                foreach (GUIObject o in guiObject.Children)
                {
                    objectsInPoint.AddRange(Contains(o, p));
                }
            }
            return objectsInPoint;
        }

        internal void Undo()
        {
            Section restoredTop = _undoStack.Pop();
            if (restoredTop != null)
            {
                // gets rid of old version of GUI objects, and doesnt screw up our current tokens
                // in our printing XML document.
                if (_topSection != null)
                {
                    _topSection.Dispose();
                    _topSection = null;
                }
                _changeTop = 0;
                TokenBaseList children = new TokenBaseList(restoredTop.Children);
                restoredTop.Children.Clear();
                ClearReport(true);
                UnSelectSection();
                ClearTokens();
                _stripSections = false;

                AddSection(restoredTop, new Point((int)Math.Round(Converter.InchToPixels(restoredTop.Top), 0), 0), false);
                AddChildren(_topSection, children, false);
                _stripSections = true;
                Refresh();
            }
        }

        internal void AlignTokens(AlignMethod method)
        {
            if (_readOnly)
            {
                return;
            }
            if (_selectedTokens.Count < 1)
            {
                return;
            }

            GUIToken anchor;
            float center;
            bool updatePosition = false;
            bool updateSize = false;

            switch (method)
            {
                case AlignMethod.AlignBottom:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Top = anchor.MyToken.Top + anchor.MyToken.Height - g.MyToken.Height;
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.AlignTop:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Top = anchor.MyToken.Top;
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.AlignLeft:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Left = anchor.MyToken.Left;
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.AlignRight:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Left = anchor.MyToken.Left + anchor.MyToken.Width - g.MyToken.Width;
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.CenterHorizontal:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    center = anchor.MyToken.Width / 2.0f + anchor.MyToken.Left;
                    foreach (GUIToken g in _selectedTokens)
                    {
                        float gCenter = g.MyToken.Width / 2.0f + g.MyToken.Left;
                        g.MyToken.Left = g.MyToken.Left + (center - gCenter);
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.CenterVertical:
                    if (AllTokensInSameSection())
                    {
                        anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                        center = anchor.MyToken.Height / 2.0f + anchor.MyToken.Top;
                        foreach (GUIToken g in _selectedTokens)
                        {
                            float gCenter = g.MyToken.Height / 2.0f + g.MyToken.Top;
                            g.MyToken.Top = g.MyToken.Top + (center - gCenter);
                        }
                    }
                    updatePosition = true;
                    break;
                case AlignMethod.SizeHeight:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Height = anchor.MyToken.Height;
                    }
                    updateSize = true;
                    break;
                case AlignMethod.SizeWidth:
                    anchor = (GUIToken)_selectedTokens[_selectedTokens.Count - 1];
                    foreach (GUIToken g in _selectedTokens)
                    {
                        g.MyToken.Width = anchor.MyToken.Width;
                    }
                    updateSize = true;
                    break;
            }
            if (_snapToGrid || _snapCurrentObjects)
            {
                DoSnapToGrid(updatePosition, updateSize);
            }
            SetReportSaved(false);
            Refresh();
        }

        internal List<GUIObject> GetSelectedGUIObjects()
        {
            List<GUIObject> selectedObjects = new List<GUIObject>();
            if (_selectedTokens.Count > 0)
            {
                foreach (GUIToken g in _selectedTokens)
                {
                    selectedObjects.Add(g);
                }
            }
            else if (_selectedSection != null)
            {
                selectedObjects.Add(_selectedSection);
            }
            return selectedObjects;
        }

        internal List<TokenBase> GetSelectedObjects()
        {
            List<TokenBase> selectedObjects = new List<TokenBase>();
            if (_selectedTokens.Count > 0)
            {
                foreach (GUIToken g in _selectedTokens)
                {
                    selectedObjects.Add(g.MyToken);
                }
            }
            else if (_selectedSection != null)
            {
                selectedObjects.Add(_selectedSection.MySection);
            }
            return selectedObjects;
        }

        internal Section GetReport()
        {
            Section p;
            if (_topSection != null)
            {
                p = (Section)_topSection.MySection.Copy();
            }
            else
            {
                p = new Section();
            }

            if (FrmMain.CanModifyPermanentTemplates)
            {
                int bodyCount = GetBodyCount(p);
                if (bodyCount > 1)
                {
                    MessageBoxOld.SeriousError(this, RS.IXRERIO_REP_UI_MORE_THAN_ONE_BODY);
                }
            }

            return p;
        }

        internal void PropertyChanged()
        {
            UpdateUndoStack();
            Refresh();
        }

        internal void DeleteObjects()
        {
            if (_readOnly)
            {
                return;
            }

            Section s;
            Token t;
            using (WaitIndicator wi = new WaitIndicator())
            {
                if (_selectedSection != null)
                {
                    if (_selectedSection.Name == "BODY")
                    {
                        MessageBoxOld.WarningNoParent(RS.REP_UI_BODY_DEL_WARNING);
                        return;
                    }
                    _refreshObjects.Add(_selectedSection.Copy());
                    UpdateUndoStack();
                    if (_selectedSection == _topSection)
                    {
                        _topSection = null;
                    }
                    Remove(_selectedSection, _guiObjects);
                    UnSelectSection();
                    SetReportSaved(false);
                }
                else if (_selectedTokens.Count > 0)
                {
                    bool badIterative = false;
                    bool hasControlToken = ContainsControlToken(_selectedTokens);
                    if (hasControlToken && _selectedTokens.Count != 2)
                    {
                        badIterative = true;
                    }
                    else
                        if (hasControlToken && _selectedTokens.Count == 2)
                        {
                            GUIControlToken ctrl1 = _selectedTokens[0] as GUIControlToken;
                            GUIControlToken ctrl2 = _selectedTokens[1] as GUIControlToken;
                            if (ctrl1 == null || ctrl2 == null)
                            {
                                badIterative = true;
                            }
                            else
                                if (!((((ControlToken)ctrl1.MyToken).TypeOfControl == ControlType.Begin &&
                                    ((ControlToken)ctrl2.MyToken).TypeOfControl == ControlType.End) ||
                                    (((ControlToken)ctrl1.MyToken).TypeOfControl == ControlType.End &&
                                    ((ControlToken)ctrl2.MyToken).TypeOfControl == ControlType.Begin)))
                                {
                                    badIterative = true;
                                }

                        }

                    if (badIterative)
                    {
                        MessageBoxOld.WarningNoParent("Control tokens must be deleted in BEGIN and END pairs.");
                        return;
                    }

                    UpdateUndoStack();
                    foreach (GUIToken g in _selectedTokens)
                    {
                        _refreshObjects.Add(g.Copy());
                        t = g.MyToken;
                        s = g.Parent.MySection;
                        for (int i = 0; i < s.Children.Count; i++)
                        {
                            // Save On File: label tokens can be associated with a token, clear that association
                            if (s.Children[i] is LabelToken)
                            {
                                if (((LabelToken)(s.Children[i])).AssociatedTokenName
                                    == t.Name)
                                {
                                    ((LabelToken)(s.Children[i])).AssociatedTokenName = "";
                                    ((LabelToken)(s.Children[i])).AssociatedTokenDesc = "<NONE>";
                                }
                            }
                        }
                        Remove(g, _guiObjects);
                    }
                    ClearTokens();
                    SetReportSaved(false);
                }

                OnObjectSelected(new ReportObjectSelectedEventArgs());
                RefreshQueuedObjects();
            }
        }

        private static bool ContainsControlToken(List<GUIObject> tokens)
        {
            bool contains = false;
            foreach (GUIObject g in tokens)
            {
                if (g is GUIControlToken)
                {
                    contains = true;
                    break;
                }
            }

            return contains;
        }

        internal void ReadReport(Section report)
        {
            _drawing = true;
            if (report == null)
            {
                return;
            }

            _stripSections = false;
            // Save on File: templates may contain more than one body section.  We need to fix template errors
            // like this as the compiled byte array is what the UI is based on.
            if (FrmMain.CanModifyPermanentTemplates)
            {
                int bodyCount = GetBodyCount(report);
                if (bodyCount > 1)
                {
                    MessageBoxOld.SeriousError(this, RS.IXRERIO_REP_UI_MORE_THAN_ONE_BODY + "  " + RS.IXRERIO_REP_UI_MORE_THAN_ONE_BODY_FIXING);

                    do
                    {
                        RemoveBodySections(report);
                        bodyCount = GetBodyCount(report);
                    } while (bodyCount > 1);

                    SetReportSaved(false);
                }
            }

            AddSection(report, new Point(180, 
                (int)Math.Round(GUIObject.PixelSize(report.Top), 0)), false);
            _stripSections = true;
            _drawing = false;
            Refresh();
        }

        private static void RemoveBodySections(Section sec)
        {
            foreach (TokenBase tb in sec.Children)
            {
                Section t = tb as Section;
                if (t != null)
                {
                    if (t.Name == "BODY")
                    {
                        foreach (TokenBase tn in t.Children)
                        {
                            Token tk = tn as Token;
                            Section ts = tn as Section;
                            if (tk != null)
                            {
                                tk.Top = tk.Top + t.Top;
                                t.Parent.Add(tk);
                            }
                            else if (ts != null)
                            {
                                ts.Top = ts.Top + t.Top;
                                t.Parent.Add(ts);
                            }
                        }
                        t.Parent.Remove(t);
                        break;
                    }
                    else
                    {
                        RemoveBodySections(t);
                    }
                }
            }
        }

        private static int GetBodyCount(Section s)
        {
            int count = s.Name == "BODY" ? 1 : 0;
            foreach (TokenBase tb in s.Children)
            {
                Section ts = tb as Section;
                if (ts != null)
                {
                    count += GetBodyCount(ts);
                }
            }
            return count;
        }

        internal void ClearReport()
        {
            ClearReport(false);
        }

        internal void ClearReport(bool saveUndo)
        {
            _topSection = null;
            _toolTip.Text = "";
            DisposeObjectsProper(_guiObjects);
            _guiObjects.Clear();
            ClearTokens();
            UnSelectSection();
            _changeTop = 0;
            if (!saveUndo)
            {
                _undoStack.Clear();
            }
        }

        internal void VerifyObjectPosition(GUIObject o)
        {
            GUIToken gt = o as GUIToken;
            if (gt != null)
            {
                if (!gt.IsValidPosition())
                {
                    gt.X = gt.X - GridSpacing;
                }
                if (!gt.IsValidPosition())
                {
                    gt.X = gt.X + GridSpacing;
                    gt.Y = gt.Y - GridSpacing;
                }
                if (!gt.IsValidPosition())
                {
                    gt.X = gt.X - GridSpacing;
                }
            }
        }

        internal void SetDefinitionDoc(Core.Rpt.Data.ReportDocExt rptDocExt)
        {
            _definitionDocExt = rptDocExt;
        }

        internal void CreateCtrlObject(TokenBase obj)
        {
            if (_readOnly == false)
            {
                _ctrlObject = obj;
            }
        }
        /// <summary>
        /// Walks up the node path of the given section until the BODY, HEADER or FOOTER
        /// section is reached and builds that section from the definition document.
        /// </summary>
        internal Section GetTopSection(Section childSection)
        {
            string nodePath = childSection.NodePath;
            Section result = null;
            do
            {
                if (nodePath.EndsWith("S[@Name=\"BODY\"]"))
                {
                    Element bodyNode = _definitionDocExt.Doc.SelectSingleNode(nodePath) as Element;
                    result = ReportDocExt.FillSectionFromNode(bodyNode, false);
                    nodePath = "";
                }
                else if (nodePath.EndsWith("S[@Name=\"HEADER\"]"))
                {
                    Element headerNode = _definitionDocExt.Doc.SelectSingleNode(nodePath) as Element;
                    result = ReportDocExt.FillSectionFromNode(headerNode, false);
                    nodePath = "";
                }
                else if (nodePath.EndsWith("S[@Name=\"FOOTER\"]"))
                {
                    Element footerNode = _definitionDocExt.Doc.SelectSingleNode(nodePath) as Element;
                    result = ReportDocExt.FillSectionFromNode(footerNode, false);
                    nodePath = "";
                }
                else
                {
                    // Find the next parent by taking off the last path segment.
                    int indexToParentNode = nodePath.LastIndexOf('/');
                    if (indexToParentNode == -1) return null;
                    nodePath = nodePath.Substring(0, indexToParentNode);
                }
            } while (nodePath.Length != 0);
            return result;
        }

        internal void CenterSelectedTokens()
        {
            if (_readOnly) { return; }
            if (_selectedTokens.Count > 0)
            {
                foreach (GUIObject o in _selectedTokens)
                {
                    GUIToken tok = o as GUIToken;
                    if (tok != null)
                    {
                        GuiCenteringRect snappo = new GuiCenteringRect(_xm8State, tok.X, tok.Y, tok.Width, tok.Height);
                        _refreshObjects.Add(snappo);
                        tok.X = Width / 2 - tok.Width / 2.0f;
                    }
                }
                RefreshProperly(_selectedTokens);
                RefreshQueuedObjects();
            }
            else if (_selectedSection != null)
            {
                _selectedSection.X = (float)(Width / 2 - _selectedSection.Width / 2.0f);
                RefreshProperly(_selectedSection);
            }
        }

        internal bool SelectUngroupedTokens()
        {
            if (_topSection == null)
            {
                return false;
            }

            if (_selectedSection == null)
            {
                _selectedSection = _topSection;
            }

            List<GUIObject> ungrouped = FindUngroupedTokens(_selectedSection);
            if (ungrouped.Count > 0)
            {
                UnSelectSection();
                ClearTokens();
                _selectedTokens.AddRange(ungrouped);
                return true;
            }
            return false;
        }

        internal bool SelectBrokenTokenPrintOnlyIfs()
        {
            if (_topSection == null)
            {
                return false;
            }

            if (_selectedSection == null)
            {
                _selectedSection = _topSection;
            }

            List<GUIObject> ungrouped = FindBrokenTokenPrintOnlyIfs(_selectedSection);
            if (ungrouped.Count > 0)
            {
                UnSelectSection();
                ClearTokens();
                _selectedTokens.AddRange(ungrouped);
                return true;
            }
            return false;
        }

        internal bool SelectFirstBrokenSecPrintOnlyIf()
        {
            if (_topSection == null)
            {
                return false;
            }

            if (_selectedSection == null)
            {
                _selectedSection = _topSection;
            }

            GUISection theFoundSec = FindFirstBrokenSecPrintOnlyIf(_selectedSection);
            if (theFoundSec != null)
            {
                UnSelectSection();
                ClearTokens();
                _selectedSection = theFoundSec;
                return true;
            }
            return false;
        }

        internal void SetSelectedSection(GUISection s)
        {
            if (s != null)
            {
                if (_selectedSection != null)
                {
                    _selectedSection.HasFocus = false;
                }
                _selectedSection = s;
                _selectedSection.HasFocus = true;
                SetStatusPanelText(s);
                RefreshProperly(_selectedSection);
            }
        }

        internal void SetSelectedToken(GUIToken g)
        {
            ClearTokens();
            _selectedTokens.Add(g);
            SetStatusPanelText(g);
            SetOrigTokenPositions();
            List<TokenBase> selectedTokens = GetSelectedObjects();
            OnObjectSelected(new ReportObjectSelectedEventArgs(selectedTokens));
            RefreshProperly(_selectedTokens);
        }

        internal void SetSelectedSection(string nodePath)
        {
            GUISection selSection = _topSection.FindSectionByNodePath(nodePath);
            selSection.HasFocus = true;
            SetSelectedSection(selSection);
        }
        private void _removeLogicalSecMenu_Popup(object sender, EventArgs e)
        {
            if (_selectedSection != null)
            {
                if (_selectedSection.SectionHeader != null)
                {
                    _removeLogicalSecMenu.MenuItems[1].Text = RS.REP_UI_GC_MI_EDIT_SEC_HEAD;
                }
                else
                {
                    _removeLogicalSecMenu.MenuItems[1].Text = RS.REP_UI_GC_MI_CREATE_SEC_HEAD;
                }
            }
        }

        internal void FormatForText()
        {
            if (_topSection != null)
            {
                this._formattingForText = true;
                UpdateUndoStack();
                _topSection.FormatForText();
                SetReportSaved(false);
            }
        }

        internal void SetHeight()
        {
        }

        internal static string GetCanAcceptErrorString(CanAcceptEnum e)
        {
            switch (e)
            {
                case CanAcceptEnum.DropIntoCustom:
                    return RS.REP_UI_GC_DROP_CUSTOM_SEC;
                case CanAcceptEnum.EmptyDestination:
                    return RS.REP_UI_GC_DROP_EMPTY_GRID;
                case CanAcceptEnum.EstimateComparison:
                    return RS.REP_UI_GC_DROP_EST_COMP;
                case CanAcceptEnum.IterativeDoesntMatch:
                    return RS.REP_UI_GC_ITER_NO_MATCH;
                case CanAcceptEnum.OneFirstPageFooter:
                    return RS.REP_UI_GC_ONE_FP_FOOTER;
                case CanAcceptEnum.OneFirstPageHeader:
                    return RS.REP_UI_GC_ONE_FP_HEADER;
                case CanAcceptEnum.OneReportFooter:
                    return RS.REP_UI_GC_ONE_RP_FOOTER;
                case CanAcceptEnum.OneReportHeader:
                    return RS.REP_UI_GC_ONE_RP_HEADER;

                default:
                    return "";
            }

        }
        #endregion
    }
}
