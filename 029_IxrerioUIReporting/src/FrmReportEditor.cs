/*
 * Hosts the report design grid inside a panel and moves it by hand with its own scroll bars, so
 * the grid can be centred, zoomed and offset by page margins. The layout and report settings
 * (margins, orientation, zoom, name, description and include/UI flags) are static, so every
 * instance of the editor shares one set of values. Initialize must run after construction: it
 * wires the grid's events, which this control mostly forwards to its own events. Zoom turns paper
 * size, margins and ZoomRatio into the grid's pixel width. grid1_SizeChanged turns the grid's size
 * into scroll ranges, and ResetGridPosition places the grid from the scroll values.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Ixrerio.Interface.ITables;
using C = Ixrerio.Data.Res.RC;
using Core.Sys;
using Ixrerio.UI.Low;
using Core.Data;
using Core.Rpt.Data;
using Rs = Ixrerio.Data.Res.RS;
using Core.UI;


namespace Ixrerio.UI.Reporting
{
    internal class FrmReportEditor : Xm8UserControl
	{
        #region Variable Definitions
        /// <summary>
        /// Disposed in Dispose only when it is not null; InitializeComponent never assigns it, so
        /// it stays null unless set elsewhere.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.HScrollBar hScrollBar1;
        private System.Windows.Forms.VScrollBar vScrollBar1;
        private System.Windows.Forms.Panel panel1;
        private XWGrid grid1;
        /// <summary>
        /// Static like the other report settings, so its value is shared by all editors;
        /// ResetSetting sets it back to false.
        /// </summary>
        public static bool ExcludeFromParentSelectionList { get; set; }
        #endregion
        #region Constructor
        public FrmReportEditor()
        {
            InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        /// <summary>
        /// Must be called once before the editor is used: it hands the state to the grid,
        /// subscribes to the grid's events and sets the starting scroll position.
        /// </summary>
        public override void Initialize(IXm8State xm8State)
		{
            base.Initialize(xm8State);
            grid1.Initialize(xm8State);
			grid1.Border = true;
			grid1.ObjectSelected += new ReportObjectSelectedEventHandler(SelectedObjects);
            grid1.EditSectionHeader += new EditSectionHeaderEventHandler(grid1_EditSectionHeader);
            grid1.GainingFocus += new System.ComponentModel.CancelEventHandler(grid1_GainingFocus);
            grid1.UndoUpdated += new UndoUpdatedEventHandler(Grid1_UndoUpdated);
            grid1.SizeChanged += new EventHandler(grid1_SizeChanged);
            
            grid1.ZoomChanged += new EventHandler(grid1_ZoomChanged);

            grid1.LineWidth = 1;
            grid1.LineColor = Color.Gray;

            // The control paints itself with double buffering, which avoids flicker while the grid
            // is moved during scrolling.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(FrmReportEditor_MouseWheel);
            // The vertical range starts at minus the top margin in pixels. Starting the value
            // there puts the grid that far below the panel's top edge, so the margin shows above
            // the first line of the report.
            vScrollBar1.Minimum = Convert.ToInt32(-1 * Converter.InchToPixels(_topMargin));
            vScrollBar1.Value = vScrollBar1.Minimum;

            ResetGridPosition();
            // The editor uses its own scroll bars; the AutoScroll set in InitializeComponent is
            // switched off here and again on every paint.
            this.AutoScroll = false;
		}

        /// <summary>
        /// The current ratio becomes the exclusive upper bound for the ZoomRatio setter. Because
        /// the limit is static, this applies to every editor, and later values at or above it are
        /// ignored.
        /// </summary>
        void grid1_ZoomChanged(object sender, EventArgs e)
        {
            _zoomInLimit = ZoomRatio;
            Zoom();
        }

        private void InitializeComponent()
        {
            this.grid1 = new XWGrid();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid1
            // 
            this.grid1.AllowDrop = true;
            this.grid1.BackColor = System.Drawing.SystemColors.Window;
            this.grid1.Location = new System.Drawing.Point(8, 8);
            this.grid1.Name = "grid1";
            this.grid1.Size = new System.Drawing.Size(536, 624);
            this.grid1.TabIndex = 0;
            this.grid1.TabStop = false;
            this.grid1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FrmReportEditor_KeyUp);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hScrollBar1.Location = new System.Drawing.Point(0, 678);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(618, 17);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vScrollBar1.LargeChange = 50;
            this.vScrollBar1.Location = new System.Drawing.Point(616, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(16, 678);
            this.vScrollBar1.SmallChange = 8;
            this.vScrollBar1.TabIndex = 2;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.grid1);
            this.panel1.Location = new System.Drawing.Point(32, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(552, 640);
            this.panel1.TabIndex = 3;
            this.panel1.Click += new System.EventHandler(this.panel1_Click);
            // 
            // FrmReportEditor
            // 
            this.AutoScroll = true;
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.AutoScrollMinSize = new System.Drawing.Size(5, 5);
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(631, 693);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.vScrollBar1);
            this.Controls.Add(this.hScrollBar1);
            this.Name = "FrmReportEditor";
            this.Text = "Report Editor";
            this.Resize += new System.EventHandler(this.FrmReportEditor_Resize);
            this.Load += new System.EventHandler(this.FrmReportEditor_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FrmReportEditor_Paint);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        #region Dispose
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
        #endregion

        #region SelectedObject
        /// <summary>
        /// Scroll ranges are recalculated before listeners are told about the selection, and focus
        /// then goes back to the grid so that key handling such as the zoom keys keeps working.
        /// </summary>
        private void SelectedObjects(object sender, ReportObjectSelectedEventArgs e)
        {
            grid1_SizeChanged(this, EventArgs.Empty);
            ReportObjectSelectedEventHandler h = ObjectSelected;
            if (h != null) { h(sender, e); }
            grid1.Focus();
        }
        #endregion

        private void FrmReportEditor_Load(object sender, EventArgs e)
        {
            Zoom();
        }

        private void FrmReportEditor_Resize(object sender, EventArgs e)
        {
            ResetGridPosition();
        }

        /// <summary>
        /// Runs on every paint, so AutoScroll stays off even if something turns it back on.
        /// </summary>
        private void FrmReportEditor_Paint(object sender, PaintEventArgs e)
        {
            this.AutoScroll = false;
        }

        #region Report Size
        static private float _zoomRatio = 1f;
        static private float _topMargin = 0.25f;
        static private float _rightMargin = 0.25f;
        static private float _leftMargin = 0.25f;
        static private float _bottomMargin = 0.25f;
        /// <summary>
        /// Per instance and taken from PageSize when the editor is created; portrait Zoom uses the
        /// width as the grid width and landscape uses the height.
        /// </summary>
        float _paperWidth = PageSize.Width;
        float _paperHeight = PageSize.Height;
        /// <summary>
        /// Grid spacing in inches, which Zoom turns into pixels for the current zoom.
        /// </summary>
        float _gridSpacing = 0.25f;
        static private PaperOrientation _orientation = PaperOrientation.Portrait;
        static private string _reportName = "";
        static private MultiLangString _reportDesc = null;
        static private TemplateTypeEnum _reportType = TemplateTypeEnum.Unknown;
        static private MultiLangString _detailInfo = null;
        static private bool _permanent = false;

        static private bool _companyTypeExclude = false;
        static private string _companyTypes = null;

        static private bool _includeSkt = true;
        static private bool _includeSplitRR = false;
        static private bool _includePrcListFiltering = false;

        static private bool _UIShowActivityFilter = false;
        static private bool _UICategoryNoShow = false;
        static private bool _UICoverageNoShow = false;
        static private bool _UIAdditionOptNoShow = false;

        static private int _version = 0;
        static private bool _includeImgs = true;
        static private bool _includeLandscape = false;

        private static bool _showGroupID = true;

        static public float LeftMargin { get { return _leftMargin; } set { _leftMargin = value; } }
        static public float RightMargin { get { return _rightMargin; } set { _rightMargin = value; } }
        static public float TopMargin { get { return _topMargin; } set { _topMargin = value; } }
        static public float BottomMargin { get { return _bottomMargin; } set { _bottomMargin = value; } }
        static public PaperOrientation Orientation { get { return _orientation; } set { _orientation = value; } }

        static public string ReportName { get { return _reportName; } set { _reportName = value; } }
        /// <summary>
        /// Created on first read, so callers never see null even when nothing has been assigned;
        /// setting null brings back a fresh empty description on the next read.
        /// </summary>
        static public MultiLangString ReportDesc { get { if (_reportDesc == null) { _reportDesc = new MultiLangString(); }return _reportDesc; } set { _reportDesc = value; } }
        static public void SetReportDesc(string cultureName, string desc) { ReportDesc.SetString(cultureName, desc); }
        static public string GetReportDesc(string cultureName) { return ReportDesc.GetString(cultureName); }

        static public TemplateTypeEnum ReportType { get { return _reportType; } set { _reportType = value; } }

        static public bool ShowGroupID { get { return _showGroupID; } }

        /// <summary>
        /// Values outside the open range from 0 to the zoom-in limit are dropped without error and
        /// the old ratio stays. Accepted values are rounded to four decimals, so 1.23456 is stored
        /// as 1.2346.
        /// </summary>
        public static float ZoomRatio { get { return _zoomRatio; } set { if (value > 0 && value < _zoomInLimit) _zoomRatio = (float)SysMath.Round((double)value, 4); } }

        private static float _zoomInLimit = 4f;

        public void CenterTokens() { grid1.CenterSelectedTokens(); }

        static public MultiLangString DetailInfo { get { if (_detailInfo == null)  { _detailInfo = new MultiLangString();  } return _detailInfo; } set { _detailInfo = value; } }
        static public bool Permanent { get { return _permanent; } set { _permanent = value; } }

        static public bool CompanyTypeExclude { get { return _companyTypeExclude; } set { _companyTypeExclude = value; } }
        [CanBeNull]
        static public string CompanyTypes { get { return _companyTypes; } set { _companyTypes = value; } }

        static public bool IncludeSkt { get { return _includeSkt; } set { _includeSkt = value; } }
        static public bool IncludeImgs { get { return _includeImgs; } set { _includeImgs = value; } }
        static public bool IncludeLandscape { get { return _includeLandscape; } set { _includeLandscape = value; } }
        static public bool IncludeSplitRR { get { return _includeSplitRR; } set { _includeSplitRR = value; } }
        static public bool IncludePriceListFiltering { get { return _includePrcListFiltering; } set { _includePrcListFiltering = value; } }

        static public bool UIShowActivityFilter { get { return _UIShowActivityFilter; } set { _UIShowActivityFilter = value; } }
        static public bool UICategoryNoShow { get { return _UICategoryNoShow; } set { _UICategoryNoShow = value; } }
        static public bool UICoverageNoShow { get { return _UICoverageNoShow; } set { _UICoverageNoShow = value; } }
        static public bool UIAdditionOptNoShow { get { return _UIAdditionOptNoShow; } set { _UIAdditionOptNoShow = value; } }

        static public int Version { get { return _version; } set { _version = value; } }

        /// <summary>
        /// The panel fills the area to the left of the vertical bar and above the horizontal bar;
        /// each expression reduces to the bar's Left or Top. A grid narrower than the panel is
        /// centred: with a 600 pixel panel and a 400 pixel grid, Left is 300 - 200 = 100. A wider
        /// grid is shifted left by the horizontal scroll value.
        /// </summary>
        private void ResetGridPosition()
        {
            int useWidth = (int)this.Width - ((int)this.Width - vScrollBar1.Left);
            int useHeight = (int)this.Height - ((int)this.Height - hScrollBar1.Top);
            panel1.Top = 0;
            panel1.Left = 0;
            panel1.Width = useWidth;
            panel1.Height = useHeight;
            if (grid1.Width < panel1.Width)
            {
                int usableWidth = panel1.Width / 2;
                grid1.Left = usableWidth - (grid1.Width / 2);
            }
            else
            {
                grid1.Left = -1 * hScrollBar1.Value;
            }
            // A negative scroll minimum gives a positive Top, which leaves the top margin visible
            // above the grid.
            grid1.Top = -1 * vScrollBar1.Value;
            // Each scroll bar is enabled only when the grid is larger than the panel in that
            // direction.
            if (grid1.Height > panel1.Height)
            {
                vScrollBar1.Enabled = true;
            }
            else
            {
                vScrollBar1.Enabled = false;
            }
            if (grid1.Width > panel1.Width) { hScrollBar1.Enabled = true; }
            else { hScrollBar1.Enabled = false; }
        }

        #endregion

        #region Zoom
        /// <summary>
        /// The _zooming flag makes nested calls return at once; grid1_SizeChanged and
        /// ResetGridPosition, both called from here, can cause further size events.
        /// </summary>
        public void Zoom()
        {
            if (_zooming) { return; }
            _zooming = true;
            this.grid1.Anchor = AnchorStyles.None;

            // The width is the paper width minus both margins, multiplied by ZoomRatio and rounded
            // up. For example, 8.5 inch paper with 0.25 inch margins gives a PageWidth of 8.0
            // inches and a pixel width of 8.0 inches of pixels times the zoom. In landscape the
            // paper height stands in for the width.
            if (_orientation == PaperOrientation.Portrait)
            {
                grid1.Width = (int)Math.Ceiling((Converter.InchToPixels(_paperWidth) - Converter.InchToPixels(_leftMargin) - Converter.InchToPixels(_rightMargin)) * ZoomRatio);
                grid1.PageWidth = _paperWidth - (_leftMargin + _rightMargin);
            }
            else
            {
                grid1.Width = (int)Math.Ceiling((Converter.InchToPixels(_paperHeight) - Converter.InchToPixels(_leftMargin) - Converter.InchToPixels(_rightMargin)) * ZoomRatio);
                grid1.PageWidth = _paperHeight - (_leftMargin + _rightMargin);
            }
            // Spacing pixels are one inch of pixels × zoom × spacing in inches. At zoom 2 with
            // 0.25 inch spacing, that is half an inch of pixels, rounded to a whole pixel.
            grid1.GridSpacing = (int)Math.Round(Converter.InchToPixels(1) * ZoomRatio * _gridSpacing, 0);
            grid1.SetHeight();
            panel1.Top = 0;
            ResetGridPosition();

            // refresh
            panel1.Refresh();
            // Recomputes the scroll ranges for the new grid size, because this call is not
            // triggered by a size event.
            grid1_SizeChanged(this, EventArgs.Empty);
            _zooming = false;
        }
        #endregion

        public void DeleteObjects()
        {
            grid1.DeleteObjects();
            // The report is marked unsaved only when the editor sits on an FrmMain; on any other
            // parent form the deletion still happens but nothing is flagged.
            FrmMain main = this.ParentForm as FrmMain;
            if (main != null)
            {
                main.SetReportSaved(false);
            }
        }

        public Section GetReport() 
        { 
            return (grid1.GetReport());
        }

        /// <summary>
        /// The first Zoom sizes the grid for the current settings before loading. The second
        /// recomputes size and scroll ranges after the report's content is in the grid. The view
        /// then scrolls back to the top, including the top margin.
        /// </summary>
        public void ReadReport(Section r)
        {
            Zoom();
            grid1.ReadReport(r);
            Zoom();

            this.Refresh();

            vScrollBar1.Value = vScrollBar1.Minimum;
            vScrollBar1_Scroll(this, new ScrollEventArgs(ScrollEventType.First, vScrollBar1.Minimum));
        }

        /// <summary>
        /// The grid's height is reset to the editor's own height, not to a page height.
        /// </summary>
        public void ClearReport() { grid1.ClearReport(); grid1.Height = this.Height; }

        /// <summary>
        /// Restores the defaults for the static settings shared by all editors. Descriptions are
        /// blanked only for the current culture, and company type settings, version, group ID
        /// display and grid spacing keep their values.
        /// </summary>
        public void ResetSetting()
        { 
            FrmReportEditor._reportName = "";
            FrmReportEditor.ReportDesc.SetString(this.Xm8State.CultureCode, "");
            FrmReportEditor._reportType = TemplateTypeEnum.Unknown;
            FrmReportEditor._zoomRatio = 1;
            FrmReportEditor._orientation = PaperOrientation.Portrait;
            float defMargin = 0.25f;
            FrmReportEditor._bottomMargin = defMargin;
            FrmReportEditor._leftMargin = defMargin;
            FrmReportEditor._rightMargin = defMargin;
            FrmReportEditor._topMargin = defMargin;
            FrmReportEditor.DetailInfo.SetString(this.Xm8State.CultureCode, "");
            _permanent = false;
            _includeSkt = true;
            _includeImgs = true;
            _includeLandscape = false;
            _includeSplitRR = false;
            _includePrcListFiltering = false;
            _UIShowActivityFilter = false;
            _UICategoryNoShow = false;
            _UICoverageNoShow = false;
            _UIAdditionOptNoShow = false;
            ExcludeFromParentSelectionList = false;
        }

        /// <summary>
        /// Snapping is switched on only for this one pass, so later moves stay unsnapped.
        /// </summary>
        public void SnapToGrid() { grid1.SnapToGrid = true; grid1.DoSnapToGrid(true, false); grid1.SnapToGrid = false; }

        public void AlignTokens(AlignMethod method) { grid1.AlignTokens(method); }
        public void Undo() { grid1.Undo(); }
        /// <summary>
        /// Flips the shared flag and returns its new value.
        /// </summary>
        public static bool ToggleShowGroupIDToGrid() { if (_showGroupID) { _showGroupID = false; return false; } else { _showGroupID = true; return true; } }

        /// <summary>
        /// Only the first changed object decides whether the report is marked unsaved, so the list
        /// must not be empty; an empty list makes the indexer throw. Objects that are on the
        /// definition never mark the report dirty.
        /// </summary>
        public void PropertyChanged(List<TokenBase> changedObjects) 
        {
            grid1.PropertyChanged();

            // mark dirty only for created sections and the items that are on those sections
            if (changedObjects[0] is Section)
            {
                if (!((Section)(changedObjects[0])).IsOnDefinition)
                {
                    FrmMain main = this.ParentForm as FrmMain;
                    if (main != null)
                    {
                        main.SetReportSaved(false);
                    }
                }
            }
            else if (changedObjects[0] is Token)
            {
                if (!((Token)(changedObjects[0])).IsOnDefinition)
                {
                    FrmMain main = this.ParentForm as FrmMain;
                    if (main != null)
                    {
                        main.SetReportSaved(false);
                    }
                }
            }
        }

        #region LoadingStatus
        bool _zooming = false;
        #endregion

        #region CanAccept Event
        public event CanAcceptEventHandler CanAcceptEvent;
        #endregion

        #region ObjectSelected Event
        public event ReportObjectSelectedEventHandler ObjectSelected;
        #endregion

        #region EditSectionHeader Event
        public event EditSectionHeaderEventHandler EditSectionHeader;
        #endregion

        #region GridGainingFocus
        public event System.ComponentModel.CancelEventHandler GridGainingFocus;
        #endregion

        #region UndoUpdated Event
        public event UndoUpdatedEventHandler UndoUpdated;

        /// <summary>
        /// Re-raises the grid's undo notification with this editor as sender.
        /// </summary>
        private void Grid1_UndoUpdated(object sender, UndoUpdatedEventArgs e)
        {
            OnUndoUpdated(e);
        }

        protected virtual void OnUndoUpdated(UndoUpdatedEventArgs e)
        {
            UndoUpdatedEventHandler h = UndoUpdated;
            if (h != null) { h(this, e); }
        }
        #endregion

        public void UpdateUndo() { grid1.UpdateUndoStack(); }

        /// <summary>
        /// Styles that match none of the three resource strings leave the current drawing flags
        /// unchanged.
        /// </summary>
        public void SetGridStyle(string style)
        {
            if (style == Rs.REP_UI_GRID_NONE)
            {
                grid1.DrawGridLines = false;
                grid1.DrawDots = false;
            }
            else if (style == Rs.REP_UI_GRID_DOTS)
            {
                grid1.DrawGridLines = false;
                grid1.DrawDots = true;
            }
            else if (style == Rs.REP_UI_GRID_LINES)
            {
                grid1.DrawGridLines = true;
                grid1.DrawDots = false;
            }
        }

        public StatusBarPanel StatusPanel { set { grid1.StatusPanel = value; } }
        public StatusBarPanel ErrorStatusPanel { set { grid1.ErrorStatusPanel = value; } }

        /// <summary>
        /// When a token is found, the first selected object is taken as the match, and its X and Y
        /// are clamped into each bar's range before being assigned. Assigning a value outside the
        /// range would throw.
        /// </summary>
        public bool SearchDataToken(string dataPath)
        {
            bool r = grid1.SearchDataToken(dataPath);
            if (r)
            {
                GUIToken t = (GUIToken)grid1.GetSelectedGUIObjects()[0];
                vScrollBar1.Value = Math.Max(vScrollBar1.Minimum, Math.Min(vScrollBar1.Maximum, (int)t.Y));
                hScrollBar1.Value = Math.Max(hScrollBar1.Minimum, Math.Min(hScrollBar1.Maximum, (int)t.X));
                ResetGridPosition();
            }
            return r;
        }

        /// <summary>
        /// The handlers share one args object, so with several subscribers the last one to set
        /// CanAccept decides. With no subscribers the answer is Unknown.
        /// </summary>
        public CanAcceptEnum CanAccept(Section destination) 
        {
            CanAcceptEventHandler h = CanAcceptEvent;
            if (h != null)
            {
                CanAcceptEventArgs e = new CanAcceptEventArgs(destination);
                h(this, e);
                return e.CanAccept;
            }
            return CanAcceptEnum.Unknown;
        }

        public UndoStack MyUndoStack { get { return grid1.MyUndoStack; } set { grid1.MyUndoStack = value; } }

        public void SetDefinitionDoc(ReportDocExt rptDocExt) { grid1.SetDefinitionDoc(rptDocExt); }

        /// <summary>
        /// The value takes effect at once without the zoom factor; the next Zoom recomputes it from
        /// the stored inches with ZoomRatio.
        /// </summary>
        public void SetGridSpacing(float spacing) 
        {
            _gridSpacing = spacing;
            grid1.GridSpacing = (int)Math.Round(GUIObject.PixelSize(spacing), 0);
        }

        public void CreateCtrlObject(Core.Rpt.Data.TokenBase obj) { grid1.CreateCtrlObject(obj); }
        /// <summary>
        /// Plus raises the zoom by 0.1, rounded to one decimal (1.0 becomes 1.1), only while it is
        /// below 2; minus lowers it by 0.1 only while it is above 0.5. The grid is redrawn only
        /// when the editor is visible; otherwise the new ratio waits for the next Zoom. The setter
        /// can still reject the value because of the zoom-in limit.
        /// </summary>
        private void FrmReportEditor_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Add)
            {
                if (FrmReportEditor.ZoomRatio < 2)
                {
                    FrmReportEditor.ZoomRatio = (float)Math.Round(FrmReportEditor.ZoomRatio + 0.1, 1);
                    if (Visible)
                    {
                        Zoom();
                    }
                }
            }
            else if (e.KeyCode == Keys.Subtract)
            {
                if (FrmReportEditor.ZoomRatio > 0.5)
                {
                    FrmReportEditor.ZoomRatio = FrmReportEditor.ZoomRatio - 0.1f;
                    if (Visible)
                    {
                        Zoom();
                    }
                }
            }
        }

        public bool CreatingLogicalSection { set { grid1.CreatingLogicalSection = value; } }

        #region Top Section
        public void AddTopSection(OpenWindow openWin, DefinitionTypeEnum type)
        {
            if (type == DefinitionTypeEnum.None) { return; }

            string type1Value = "";
            switch (type)
            {
                case DefinitionTypeEnum.Estimate:
                case DefinitionTypeEnum.EstimateFromPrjDoc:
                    type1Value = "ESTIMATE";
                    break;
                case DefinitionTypeEnum.PriceList:
                    type1Value = "PRICELIST";
                    break;
                case DefinitionTypeEnum.Image:
                    type1Value = "IMAGE";
                    break;
                case DefinitionTypeEnum.Sketch:
                    type1Value = "SKETCH";
                    break;
                case DefinitionTypeEnum.WorkOrder:
                    type1Value = "WORKORDER";
                    break;
                case DefinitionTypeEnum.BidComparison:
                    type1Value = "BIDCOMPARISON";
                    break;
                case DefinitionTypeEnum.MergedEstimateClaimManager:
                    type1Value = "MERGED ESTIMATE/CLAIMMANAGER";
                    break;
            }
            string parentNodePath = "[@Name=\"" + type1Value + "\"]";

            Section t = new Section();
            if (openWin == OpenWindow.Body)
            {
                string nodePath = "[@Name=\"BODY\"]";
                t.Name = "BODY"; t.SetDescription(this.Xm8State.CultureCode, "ReportBody");
                t.NodePath = "/TEMPLATE" + parentNodePath + "/S" + nodePath;
                // Control-down behaviour is forced only for the duration of the AddSection call
                // and then turned off again.
                grid1.IsSameAsControlDown = true;
                grid1.AddSection(t, new Point(0, 0), true); 
                grid1.IsSameAsControlDown = false;
            }
            else if (openWin == OpenWindow.Header)
            {
                string nodePath = "[@Name=\"HEADER\"]";
                t.Name = "HEADER"; t.SetDescription(this.Xm8State.CultureCode, "ReportHeader");
                t.NodePath = "/TEMPLATE" + parentNodePath + "/S" + nodePath;
                grid1.IsSameAsControlDown = true;
                grid1.AddSection(t, new Point(0, 0), true); 
                grid1.IsSameAsControlDown = false;
            }
            else if (openWin == OpenWindow.Footer)
            {
                string nodePath = "[@Name=\"FOOTER\"]";
                t.Name = "FOOTER"; t.SetDescription(this.Xm8State.CultureCode, "ReportFooter");
                t.NodePath = "/TEMPLATE" + parentNodePath + "/S" + nodePath;
                grid1.IsSameAsControlDown = true;
                grid1.AddSection(t, new Point(0, 0), true);
                grid1.IsSameAsControlDown = false;
            }
        }
        #endregion

        private void grid1_EditSectionHeader(object sender, EditSectionHeaderEventArgs e)
        {
            EditSectionHeaderEventHandler h = EditSectionHeader;
            if (h != null) { h(sender, e); }
        }

        #region Pass events from Grid
        internal void SetReadOnly(bool readOnly) { grid1.ReadOnly = readOnly; }
        /// <summary>
        /// The vertical maximum is grid height minus panel height plus the top and bottom margins
        /// in unzoomed pixels, and the minimum is minus the top margin. The horizontal margins are
        /// multiplied by ZoomRatio, so at zoom 2 the left minimum is minus twice the margin's
        /// pixels.
        /// </summary>
        void grid1_SizeChanged(object sender, EventArgs e)
        {
            //vertical scrollbar settings
            this.vScrollBar1.Maximum =
                grid1.Height - panel1.Height + Convert.ToInt32(Converter.InchToPixels(_bottomMargin) + Convert.ToInt32(Converter.InchToPixels(_topMargin)));
            vScrollBar1.Minimum = Convert.ToInt32(-1 * Converter.InchToPixels(_topMargin));

            //horizontal scrollbar settings
            double marginVal = Converter.InchToPixels(_leftMargin) * ZoomRatio;
            double wmarginVal = Converter.InchToPixels(_rightMargin) * ZoomRatio;
            hScrollBar1.Maximum = grid1.Width - panel1.Width + Convert.ToInt32(wmarginVal);
            hScrollBar1.Minimum = 0 - Convert.ToInt32(marginVal);
            ResetGridPosition();
        }

        void grid1_GainingFocus(object sender, CancelEventArgs e)
        {
            System.ComponentModel.CancelEventHandler h = GridGainingFocus;
            if (h != null)
            {
                h(this, e);
            }
        }

        /// <summary>
        /// The grid moves opposite to the scroll value; a value of 100 sets Top to -100 and shows
        /// content 100 pixels further down.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            grid1.Top = -1 * (vScrollBar1.Value);
        }

        private void hScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            grid1.Left = -1 * (hScrollBar1.Value);
        }

        /// <summary>
        /// Each wheel notch moves twice LargeChange, which is 100 pixels with the designer's 50. A
        /// value outside the scroll range makes the assignment throw, and the catch then clamps to
        /// the end in the direction of the move.
        /// </summary>
        private void FrmReportEditor_MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                int explictValue = vScrollBar1.LargeChange * 2;
                if (e.Delta < 0)
                {
                    explictValue = explictValue * -1;
                }
                if (e.Delta > 0)
                {
                    // scrolling up
                    vScrollBar1_Scroll(sender, new ScrollEventArgs(ScrollEventType.First, vScrollBar1.Value = vScrollBar1.Value - explictValue));
                }
                else
                {
                    // scrolling down
                    vScrollBar1_Scroll(sender, new ScrollEventArgs(ScrollEventType.Last, vScrollBar1.Value = vScrollBar1.Value - explictValue));
                }
            }
            catch
            {
                // The direction of the clamp follows the direction of the step that overflowed.
                if (e.Delta >= 0)
                {
                    // going up
                    vScrollBar1.Value = vScrollBar1.Minimum;
                    vScrollBar1_Scroll(sender, new ScrollEventArgs(ScrollEventType.First, vScrollBar1.Minimum));
                }
                else
                {
                    //going down
                    vScrollBar1.Value = vScrollBar1.Maximum;
                    vScrollBar1_Scroll(sender, new ScrollEventArgs(ScrollEventType.Last, vScrollBar1.Maximum));
                }
            }
        }

        internal void SetSelectedSection(string nodePath) { grid1.SetSelectedSection(nodePath);}
        internal bool SelectUngroupedTokens() { return grid1.SelectUngroupedTokens(); }
        internal bool SelectTokenBrokenPrintOnlyIfs() { return grid1.SelectBrokenTokenPrintOnlyIfs(); }
        internal bool SelectFirstBrokenSecPrintOnlyIf() { return grid1.SelectFirstBrokenSecPrintOnlyIf(); }
        /// <summary>
        /// Sets all four shared margins to zero for every editor, then re-zooms so the grid width
        /// and scroll ranges use the new margins.
        /// </summary>
        internal void FormatForText() { _rightMargin = 0; _topMargin = 0; _leftMargin = 0; _bottomMargin = 0; grid1.FormatForText(); Zoom(); }
        #endregion

        /// <summary>
        /// Clicking the empty panel area around the grid gives the grid focus.
        /// </summary>
        private void panel1_Click(object sender, EventArgs e)
        {
            this.grid1.Focus();
        }

    }
}
