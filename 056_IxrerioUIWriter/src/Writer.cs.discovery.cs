using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Runtime.CompilerServices;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.MP;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.XactNet.Presenter;
using Ixrerio.MP.XactNet.Model;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.UI.DataTransfer;
using Ixrerio.UI.EWD;

namespace Ixrerio.UI.Writer
{
	/// <summary>
	/// Summary description for Writer.
	/// </summary>
	public abstract class Writer : Core.UI.FormBase, IWriter
	{
		private const int WM_ACTIVATE = 0x0006;
		private const int WM_NCPAINT = 0x0085;

		private AttachmentsDoc	_originalAttachments = null;
		private ProjectSetting	_originalSettings = null;
		protected IEstimateManager _emDel;
		protected EDPL _edpl;
		protected AccessType _accessLevel;
		protected SystemSettingsDoc _systemSettingsDoc;
		protected bool _timeIntSet;
		protected bool _dateIntSet;
		protected WriterChild _nowShowing;
		protected int _suspendUpdateCount;
		protected bool _noSave;
		protected bool _writerClosed;
		protected bool _isClosing;
		protected bool _forceClose;
		protected bool _isHidden;
		protected Xm8WindowState _savedWindowState;
		protected bool _totalsCalculationException;
		protected int _totalUpdateErrorCount;
		protected bool _hasExclusiveTask;
		private string _disposedProjCode;
		private string _disposedProfileCode;
		protected bool _openedXC;
		protected bool _onMenuPopup;
		private static Hashtable _allCreatedMenuItems;

		public bool IsHidden {
			get { return _isHidden; }
			set { _isHidden = value; }
		}

		// constructor for the base class.
		protected Writer() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Timers created by the designer are stopped until the form first goes idle after
			// Load; the date and reminder timers are enabled in the designer.
			StopAllTimers(true);
			if(WaitIndicator.WaitImpl == null)
				WaitIndicator.WaitImpl = new WaitIndicatorImpl();
		}

		/// <summary>
		/// Inits the Writer for a new estimate
		/// </summary>
		public bool InitNew(EDPL edpl, IEstimateManager estManDel) {
			Reset(edpl, estManDel);
			return DerivedInitNew();
		}

		private List<string> LoadReqDefaultData(string profileCode) {
			List<string> reqData = new List<string>();
			IXm8State xm8State = _edpl.ED.Xm8State;
			// The callback may run after this method has returned, in which case the caller sees
			// the empty list created above and never the fetched one; the result only counts if
			// the request completes before the return.
			XnetXm8Utils.GetRequestDataAsync(profileCode, ((ICoreState)xm8State).CompanyType, RequestItemType.Estimate, ((ICoreState)xm8State).CoreTables.GlobalData, (success, list) => { if (success) reqData = list; });
			return reqData;
		}

		private void Reset(EDPL edpl, IEstimateManager estManDel) {
			ShowInTaskbar = true;
			_miAbout.Text = RS.WR_ABOUT(ApplicationData.GetApplicationForDisplay());
			_emDel = estManDel;
			SetupDelegates(estManDel);
			Microsoft.Win32.SystemEvents.TimeChanged+= new EventHandler(SystemEvents_TimeChanged);
			_edpl = edpl;
			_originalSettings = new ProjectSetting(_edpl.ED.Setting);
			_originalAttachments = _edpl.ED.Attachments.CreateCopyWithoutExtFiles();
			_systemSettingsDoc = _edpl.ED.Xm8State.SystemSettings;
			// Read-only takes precedence; otherwise a completed estimate gets Admin access and
			// everything else Batch. SetInitialStatus may change this later.
			_accessLevel = edpl.ED.IsReadOnly() ? AccessType.READ_ONLY 
				: _edpl.ED.IsComplete() || _edpl.ED.Info.Status == ProjectStatus.AccessComplete ? AccessType.COMPLETED 
				: AccessType.READ_WRITE;
			string claim = _edpl.ED.Adm.CoverageLossInfo.Claim;
			// The Request Data item is enabled only if this list is non-empty when it returns,
			// alongside an assignment, a claim number that is not blank once dashes are stripped,
			// a transaction ID and a known company type.
			List<string> reqData = LoadReqDefaultData(ProfileCode);
			claim = claim.Replace("-", "");
			_miRequestData.Enabled = _edpl.ED.Info.IsAsgn 
				&& claim.Trim().Length > 0 
				&& _edpl.ED.XNetInfo.TransactionID.Length > 0 
				&& reqData.Count > 0 
				&& ((ICoreState)_edpl.ED.Xm8State).CompanyType != CompanyTypeEnum.Unknown;
			SetInitialStatus();
			SetupMenus();
			SetHelpMenu();
			SetLanguageMenu();
			SetupEWDEvents();
			InitUI();
			UpdateTitle();
		}

		// function used to init estimate window.
		// initialize a AddOn Writer with this.
		// return false if fails, else return true.
		public virtual bool Init(EDPL edpl, IEstimateManager estManDel) 
		{
			Reset(edpl, estManDel);
			return DerivedInit();
		}

		// winproc override
		protected override void WndProc(ref Message m)
		{
			switch(m.Msg)
			{
				case WM_ACTIVATE: // if we are getting activated
					// Each activation switches the shared target time zone back to this
					// estimate's, because another window may have changed it.
					if(_edpl!=null)
						Core.Sys.TimeZonesInfo.SwitchTargetTimeZone( _edpl.ED.GMTOffset, _edpl.ED.TZApply );
					break;
				case WM_NCPAINT:
					// WM_NCPAINT is swallowed while menu items are being rebuilt inside a popup
					// handler, so the frame is not repainted partway through.
					if(_onMenuPopup)
					{
						m.Result = System.IntPtr.Zero;
						return;
					}
					break;
			}
			base.WndProc (ref m);
		}

		public virtual void UpdateWin(int win)
		{
		}

		// Close and save data.
		public virtual bool Close(bool save)
		{ 
			return false; 
		}


		// AddOn Initializations
		protected virtual bool DerivedInit() 
		{ 
			return false;
		}
		protected virtual bool DerivedInitNew() 
		{ 
			return false;
		}

		protected virtual void DerivedSetupDelegates() 
		{
		}

		// handle events from the core data
		protected virtual void UIExchange_EstUICommunicate(object sender, EstUICommunicateEventArgs e) 
		{
		}

		/// <summary>
		/// save data from the writer to the EDPL
		/// </summary>
		/// <returns>Returns true if successful.</returns>
		protected virtual bool SaveData() 
		{ 
			return false;
		}

		/// <summary>
		/// Build Menus for Writer and Add on writers
		/// </summary>
		protected virtual void SetupMenus()
		{
		}

		/// <summary>
		/// Save As for internal and external saveAs functionality
		/// </summary>
		protected virtual void DoSaveAs()
		{
		}

		public virtual bool GoStatus()
		{
			return true;
		}

		public virtual bool GoAdminDownload()
		{
			return true;
		}

		/// <summary>
		/// DestroyDelegate
		/// </summary>
		protected virtual void DerivedDestroyDelegates() 
		{
		}

		protected virtual void UpdateTitle() 
		{ 
		}

		#region abstracts
		protected virtual void _miPrint_Click(object sender, System.EventArgs e) 
		{ 
		}

		// Pure virtual
		public abstract int RepriceProcess(string oldPLCode, bool fromMIL);

		protected virtual WriterDelegates WDelegates
		{
			get
			{
				return null;
			}
		} 
		#endregion

		#region Form Generated Code
		private IContainer components;

		// We put all of the a/o writer menus into this menu
		// and only one writer is every active at a time.
		protected MainMenu _menu;

		// The Language menu
		protected MenuItem _miLanguage;

		// Help menu
		protected MenuItem _miHelp;

		// help files
		protected MenuItem _mi247;
		protected MenuItem _miFendanex;
		protected MenuItem _miXactNet;
		protected MenuItem _miAbout;

		// panel on the top with the applications logo
		protected System.Windows.Forms.Panel _logoToolPnl;

		protected System.Windows.Forms.Panel _childPnl;
		protected System.Windows.Forms.MenuItem _miHelpSep1;
		protected System.Windows.Forms.MenuItem _miEstimate;
		protected System.Windows.Forms.MenuItem _miView;
		protected System.Windows.Forms.MenuItem _miTotalBar;
		protected System.Windows.Forms.MenuItem _miTools;
		protected System.Windows.Forms.MenuItem _miCalculator;
		protected System.Windows.Forms.MenuItem _miWindow;
		protected System.Windows.Forms.MenuItem _miViewSep1;
		protected System.Windows.Forms.Timer _date;

		protected System.Windows.Forms.MenuItem _miExit;
		protected System.Windows.Forms.MenuItem _miEstSep4;
		protected System.Windows.Forms.MenuItem _miRequestData;
		protected System.Windows.Forms.MenuItem _miEstSep3;
		protected System.Windows.Forms.MenuItem _miChangeStatus;

		protected System.Windows.Forms.MenuItem _miEstSep2;
		protected System.Windows.Forms.MenuItem _miReprice;
		protected System.Windows.Forms.MenuItem _miEstSep1;
		protected System.Windows.Forms.MenuItem _miSaveAs;
		protected System.Windows.Forms.MenuItem _miSave;
		protected ContextMenu _viewMenu;
		protected ContextMenu _toolsMenu;
		protected System.Windows.Forms.Timer _focusTmr;
		protected System.Windows.Forms.Timer _backupTimer;
		protected MenuItem _miPrint;
		protected Panel _toolPnl;
		private Timer _reminderTimer;
		protected Panel _rttImagePnl;
		protected StatusStrip _totalBar;
		protected ToolStripStatusLabel _total;
		public CustomToolStrip _tsLanguage;
		private ToolStripButton _btnSaveAndExit;
		public ToolStripSeparator _tssImagesSE;
		public ToolStripButton _btnImages;
		public ToolStripSeparator _tssPrintImages;
		public ToolStripButton _btnPrint;
		protected ToolStripStatusLabel _lblDate;
		protected ToolStripStatusLabel _lblStatus;
		protected ToolStripStatusLabel _lblProfile;
		protected ToolStripStatusLabel _lblHint;
		protected ToolStripStatusLabel _lblLanguage;
		protected ToolStripStatusLabel _lblCompMax;
		protected ToolStripStatusLabel _lblJobType;
		protected SplitContainer _splitContainer;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._menu = new System.Windows.Forms.MainMenu(this.components);
			this._miLanguage = new System.Windows.Forms.MenuItem();
			this._miHelp = new System.Windows.Forms.MenuItem();
			this._mi247 = new System.Windows.Forms.MenuItem();
			this._miFendanex = new System.Windows.Forms.MenuItem();
			this._miXactNet = new System.Windows.Forms.MenuItem();
			this._miHelpSep1 = new System.Windows.Forms.MenuItem();
			this._miAbout = new System.Windows.Forms.MenuItem();
			this._logoToolPnl = new System.Windows.Forms.Panel();
			this._toolPnl = new System.Windows.Forms.Panel();
			this._rttImagePnl = new System.Windows.Forms.Panel();
			this._tsLanguage = new Core.UI.CustomToolStrip();
			this._btnSaveAndExit = new System.Windows.Forms.ToolStripButton();
			this._tssImagesSE = new System.Windows.Forms.ToolStripSeparator();
			this._btnImages = new System.Windows.Forms.ToolStripButton();
			this._tssPrintImages = new System.Windows.Forms.ToolStripSeparator();
			this._btnPrint = new System.Windows.Forms.ToolStripButton();
			this._childPnl = new System.Windows.Forms.Panel();
			this._miEstimate = new System.Windows.Forms.MenuItem();
			this._miSave = new System.Windows.Forms.MenuItem();
			this._miSaveAs = new System.Windows.Forms.MenuItem();
			this._miEstSep1 = new System.Windows.Forms.MenuItem();
			this._miPrint = new System.Windows.Forms.MenuItem();
			this._miReprice = new System.Windows.Forms.MenuItem();
			this._miEstSep2 = new System.Windows.Forms.MenuItem();
			this._miChangeStatus = new System.Windows.Forms.MenuItem();
			this._miEstSep3 = new System.Windows.Forms.MenuItem();
			this._miRequestData = new System.Windows.Forms.MenuItem();
			this._miEstSep4 = new System.Windows.Forms.MenuItem();
			this._miExit = new System.Windows.Forms.MenuItem();
			this._miView = new System.Windows.Forms.MenuItem();
			this._miTotalBar = new System.Windows.Forms.MenuItem();
			this._miViewSep1 = new System.Windows.Forms.MenuItem();
			this._miTools = new System.Windows.Forms.MenuItem();
			this._miCalculator = new System.Windows.Forms.MenuItem();
			this._miWindow = new System.Windows.Forms.MenuItem();
			this._date = new System.Windows.Forms.Timer(this.components);
			this._viewMenu = new System.Windows.Forms.ContextMenu();
			this._toolsMenu = new System.Windows.Forms.ContextMenu();
			this._focusTmr = new System.Windows.Forms.Timer(this.components);
			this._backupTimer = new System.Windows.Forms.Timer(this.components);
			this._reminderTimer = new System.Windows.Forms.Timer(this.components);
			this._totalBar = new System.Windows.Forms.StatusStrip();
			this._lblCompMax = new System.Windows.Forms.ToolStripStatusLabel();
			this._total = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblDate = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblJobType = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblProfile = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblHint = new System.Windows.Forms.ToolStripStatusLabel();
			this._lblLanguage = new System.Windows.Forms.ToolStripStatusLabel();
			this._splitContainer = new System.Windows.Forms.SplitContainer();
			this._logoToolPnl.SuspendLayout();
			this._toolPnl.SuspendLayout();
			this._rttImagePnl.SuspendLayout();
			this._tsLanguage.SuspendLayout();
			this._totalBar.SuspendLayout();
			this._splitContainer.Panel1.SuspendLayout();
			this._splitContainer.Panel2.SuspendLayout();
			this._splitContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// _miLanguage
			// 
			this._miLanguage.Index = -1;
			this._miLanguage.MergeOrder = 99;
			this._miLanguage.Text = "&Language";
			// 
			// _miHelp
			// 
			this._miHelp.Index = -1;
			this._miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._mi247,
				this._miFendanex,
				this._miXactNet,
				this._miHelpSep1,
				this._miAbout});
			this._miHelp.MergeOrder = 99;
			this._miHelp.Text = "&Help";
			// 
			// _mi247
			// 
			this._mi247.Index = 0;
			this._mi247.MergeOrder = 2;
			this._mi247.Text = "24/7 Online Support";
			this._mi247.Click += new System.EventHandler(this._mi247_Click);
			// 
			// _miFendanex
			// 
			this._miFendanex.Index = 1;
			this._miFendanex.MergeOrder = 2;
			this._miFendanex.Text = "Fendanex";
			this._miFendanex.Click += new System.EventHandler(this._miFendanex_Click);
			// 
			// _miXactNet
			// 
			this._miXactNet.Index = 2;
			this._miXactNet.MergeOrder = 2;
			this._miXactNet.Text = "LordeVex";
			this._miXactNet.Click += new System.EventHandler(this._miXactNet_Click);
			// 
			// _miHelpSep1
			// 
			this._miHelpSep1.Index = 3;
			this._miHelpSep1.MergeOrder = 2;
			this._miHelpSep1.Text = "-";
			// 
			// _miAbout
			// 
			this._miAbout.Index = 4;
			this._miAbout.MergeOrder = 3;
			this._miAbout.Text = "About {0}...";
			this._miAbout.Click += new System.EventHandler(this._miAbout_Click);
			// 
			// _logoToolPnl
			// 
			this._logoToolPnl.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._logoToolPnl.Controls.Add(this._toolPnl);
			this._logoToolPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this._logoToolPnl.Location = new System.Drawing.Point(0, 0);
			this._logoToolPnl.Name = "_logoToolPnl";
			this._logoToolPnl.Size = new System.Drawing.Size(972, 34);
			this._logoToolPnl.TabIndex = 0;
			// 
			// _toolPnl
			// 
			this._toolPnl.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._toolPnl.Controls.Add(this._rttImagePnl);
			this._toolPnl.Dock = System.Windows.Forms.DockStyle.Top;
			this._toolPnl.Location = new System.Drawing.Point(0, 0);
			this._toolPnl.Name = "_toolPnl";
			this._toolPnl.Size = new System.Drawing.Size(972, 34);
			this._toolPnl.TabIndex = 1;
			// 
			// _rttImagePnl
			// 
			this._rttImagePnl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._rttImagePnl.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._rttImagePnl.Controls.Add(this._tsLanguage);
			this._rttImagePnl.Location = new System.Drawing.Point(686, 8);
			this._rttImagePnl.Name = "_rttImagePnl";
			this._rttImagePnl.Size = new System.Drawing.Size(285, 25);
			this._rttImagePnl.TabIndex = 0;
			// 
			// _tsLanguage
			// 
			this._tsLanguage.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this._tsLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tsLanguage.Font = new System.Drawing.Font("Arial", 9F);
			this._tsLanguage.GripMargin = new System.Windows.Forms.Padding(0);
			this._tsLanguage.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this._tsLanguage.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._btnSaveAndExit,
				this._tssImagesSE,
				this._btnImages,
				this._tssPrintImages,
				this._btnPrint});
			this._tsLanguage.Location = new System.Drawing.Point(0, 0);
			this._tsLanguage.Name = "_tsLanguage";
			this._tsLanguage.Padding = new System.Windows.Forms.Padding(0);
			this._tsLanguage.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this._tsLanguage.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._tsLanguage.Size = new System.Drawing.Size(285, 25);
			this._tsLanguage.TabIndex = 1;
			this._tsLanguage.Paint += new System.Windows.Forms.PaintEventHandler(this._tsLanguage_Paint);
			// 
			// _btnSaveAndExit
			// 
			this._btnSaveAndExit.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._btnSaveAndExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btnSaveAndExit.Font = new System.Drawing.Font("Arial", 8F);
			this._btnSaveAndExit.ForeColor = System.Drawing.SystemColors.ControlText;
			this._btnSaveAndExit.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._btnSaveAndExit.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnSaveAndExit.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
			this._btnSaveAndExit.Name = "_btnSaveAndExit";
			this._btnSaveAndExit.Size = new System.Drawing.Size(66, 22);
			this._btnSaveAndExit.Text = "Save && Exit";
			this._btnSaveAndExit.ToolTipText = "Save & Exit";
			this._btnSaveAndExit.Click += new System.EventHandler(this._btnSaveAndExit_Click);
			// 
			// _tssImagesSE
			// 
			this._tssImagesSE.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._tssImagesSE.AutoSize = false;
			this._tssImagesSE.Name = "_tssImagesSE";
			this._tssImagesSE.Size = new System.Drawing.Size(3, 25);
			// 
			// _btnImages
			// 
			this._btnImages.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._btnImages.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btnImages.Font = new System.Drawing.Font("Arial", 8F);
			this._btnImages.ForeColor = System.Drawing.SystemColors.ControlText;
			this._btnImages.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._btnImages.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnImages.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
			this._btnImages.Name = "_btnImages";
			this._btnImages.Size = new System.Drawing.Size(45, 22);
			this._btnImages.Text = "Images";
			// 
			// _tssPrintImages
			// 
			this._tssPrintImages.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._tssPrintImages.AutoSize = false;
			this._tssPrintImages.Name = "_tssPrintImages";
			this._tssPrintImages.Size = new System.Drawing.Size(3, 25);
			// 
			// _btnPrint
			// 
			this._btnPrint.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this._btnPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this._btnPrint.Font = new System.Drawing.Font("Arial", 8F);
			this._btnPrint.ForeColor = System.Drawing.SystemColors.ControlText;
			this._btnPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this._btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this._btnPrint.Margin = new System.Windows.Forms.Padding(1, 1, 0, 2);
			this._btnPrint.Name = "_btnPrint";
			this._btnPrint.Size = new System.Drawing.Size(32, 22);
			this._btnPrint.Text = "Print";
			// 
			// _childPnl
			// 
			this._childPnl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._childPnl.Location = new System.Drawing.Point(0, 0);
			this._childPnl.Name = "_childPnl";
			this._childPnl.Size = new System.Drawing.Size(972, 618);
			this._childPnl.TabIndex = 15;
			// 
			// _miEstimate
			// 
			this._miEstimate.Index = -1;
			this._miEstimate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
				this._miSave,
				this._miSaveAs,
				this._miEstSep1,
				this._miPrint,
				this._miReprice,
				this._miEstSep2,
				this._miChangeStatus,
				this._miEstSep3,
				this._miRequestData,
				this._miEstSep4,
				this._miExit});
			this._miEstimate.MergeOrder = 2;
			this._miEstimate.Text = "Es&timate";
			this._miEstimate.Popup += new System.EventHandler(this._miEstimate_Popup);
			// 
			// _miSave
			// 
			this._miSave.Index = 0;
			this._miSave.MergeOrder = 2;
			this._miSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this._miSave.Text = "&Save";
			this._miSave.Click += new System.EventHandler(this._miSave_Click);
			// 
			// _miSaveAs
			// 
			this._miSaveAs.Index = 1;
			this._miSaveAs.MergeOrder = 2;
			this._miSaveAs.Text = "Save &As...";
			this._miSaveAs.Click += new System.EventHandler(this._miSaveAs_Click);
			// 
			// _miEstSep1
			// 
			this._miEstSep1.Index = 2;
			this._miEstSep1.MergeOrder = 2;
			this._miEstSep1.Text = "-";
			// 
			// _miPrint
			// 
			this._miPrint.Index = 3;
			this._miPrint.MergeOrder = 4;
			this._miPrint.Shortcut = System.Windows.Forms.Shortcut.ShiftF7;
			this._miPrint.Text = "&Print...";
			this._miPrint.Click += new System.EventHandler(this._miPrint_Click);
			// 
			// _miReprice
			// 
			this._miReprice.Index = 4;
			this._miReprice.MergeOrder = 4;
			this._miReprice.Text = "&Reprice...";
			this._miReprice.Click += new System.EventHandler(this._miReprice_Click);
			// 
			// _miEstSep2
			// 
			this._miEstSep2.Index = 5;
			this._miEstSep2.MergeOrder = 5;
			this._miEstSep2.Text = "-";
			// 
			// _miChangeStatus
			// 
			this._miChangeStatus.Index = 6;
			this._miChangeStatus.MergeOrder = 7;
			this._miChangeStatus.Text = "&Change Status...";
			this._miChangeStatus.Click += new System.EventHandler(this._miChangeStatus_Click);
			// 
			// _miEstSep3
			// 
			this._miEstSep3.Index = 7;
			this._miEstSep3.MergeOrder = 7;
			this._miEstSep3.Text = "-";
			// 
			// _miRequestData
			// 
			this._miRequestData.Index = 8;
			this._miRequestData.MergeOrder = 8;
			this._miRequestData.Text = "&Request Data...";
			this._miRequestData.Click += new System.EventHandler(this._miRequestData_Click);
			// 
			// _miEstSep4
			// 
			this._miEstSep4.Index = 9;
			this._miEstSep4.MergeOrder = 8;
			this._miEstSep4.Text = "-";
			// 
			// _miExit
			// 
			this._miExit.Index = 10;
			this._miExit.MergeOrder = 10;
			this._miExit.Text = "E&xit";
			this._miExit.Click += new System.EventHandler(this._miExit_Click);
			// 
			// _miView
			// 
			this._miView.Index = -1;
			this._miView.MergeOrder = 6;
			this._miView.Text = "&View";
			this._miView.Popup += new System.EventHandler(this._miView_Popup);
			// 
			// _miTotalBar
			// 
			this._miTotalBar.Index = -1;
			this._miTotalBar.Text = "Status &Bar";
			this._miTotalBar.Click += new System.EventHandler(this._miTotalBar_Click);
			// 
			// _miViewSep1
			// 
			this._miViewSep1.Index = -1;
			this._miViewSep1.Text = "-";
			// 
			// _miTools
			// 
			this._miTools.Index = -1;
			this._miTools.MergeOrder = 9;
			this._miTools.Text = "T&ools";
			this._miTools.Popup += new System.EventHandler(this._miTools_Popup);
			// 
			// _miCalculator
			// 
			this._miCalculator.Index = -1;
			this._miCalculator.MergeOrder = 2;
			this._miCalculator.Text = "&Calculator...";
			this._miCalculator.Click += new System.EventHandler(this._miCalculator_Click);
			// 
			// _miWindow
			// 
			this._miWindow.Index = -1;
			this._miWindow.MergeOrder = 11;
			this._miWindow.Text = "&Window";
			this._miWindow.Popup += new System.EventHandler(this._miWindow_Popup);
			// 
			// _date
			// 
			this._date.Enabled = true;
			this._date.Interval = 1000;
			this._date.Tick += new System.EventHandler(this._date_Tick);
			// 
			// _focusTmr
			// 
			this._focusTmr.Tick += new System.EventHandler(this._focusTmr_Tick);
			// 
			// _backupTimer
			// 
			this._backupTimer.Tick += new System.EventHandler(this._backupTimer_Tick);
			// 
			// _reminderTimer
			// 
			this._reminderTimer.Enabled = true;
			this._reminderTimer.Interval = 60000;
			this._reminderTimer.Tick += new System.EventHandler(this._reminderTimer_Tick);
			// 
			// _totalBar
			// 
			this._totalBar.BackColor = System.Drawing.SystemColors.Control;
			this._totalBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this._lblCompMax,
				this._total,
				this._lblDate,
				this._lblJobType,
				this._lblStatus,
				this._lblProfile,
				this._lblHint,
				this._lblLanguage});
			this._totalBar.Location = new System.Drawing.Point(0, 652);
			this._totalBar.Name = "_totalBar";
			this._totalBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._totalBar.Size = new System.Drawing.Size(972, 24);
			this._totalBar.TabIndex = 11;
			this._totalBar.Paint += new System.Windows.Forms.PaintEventHandler(this._totalBar_Paint);
			// 
			// _lblCompMax
			// 
			this._lblCompMax.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblCompMax.Enabled = false;
			this._lblCompMax.IsLink = true;
			this._lblCompMax.Name = "_lblCompMax";
			this._lblCompMax.Size = new System.Drawing.Size(70, 19);
			this._lblCompMax.Text = "Maximums";
			this._lblCompMax.Visible = false;
			this._lblCompMax.Click += new System.EventHandler(this._lblCompMax_Click);
			// 
			// _total
			// 
			this._total.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._total.Name = "_total";
			this._total.Padding = new System.Windows.Forms.Padding(3, 0, 3, 0);
			this._total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._total.Size = new System.Drawing.Size(94, 19);
			this._total.Text = "Sub Total: 0.00";
			// 
			// _lblDate
			// 
			this._lblDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblDate.Name = "_lblDate";
			this._lblDate.Size = new System.Drawing.Size(64, 19);
			this._lblDate.Text = "datetime1";
			// 
			// _lblJobType
			// 
			this._lblJobType.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblJobType.Name = "_lblJobType";
			this._lblJobType.Size = new System.Drawing.Size(51, 19);
			this._lblJobType.Text = "General";
			// 
			// _lblStatus
			// 
			this._lblStatus.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblStatus.Name = "_lblStatus";
			this._lblStatus.Size = new System.Drawing.Size(48, 19);
			this._lblStatus.Text = "status1";
			// 
			// _lblProfile
			// 
			this._lblProfile.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblProfile.Name = "_lblProfile";
			this._lblProfile.Size = new System.Drawing.Size(51, 19);
			this._lblProfile.Text = "profile1";
			// 
			// _lblHint
			// 
			this._lblHint.Name = "_lblHint";
			this._lblHint.Size = new System.Drawing.Size(0, 19);
			// 
			// _lblLanguage
			// 
			this._lblLanguage.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this._lblLanguage.Name = "_lblLanguage";
			this._lblLanguage.Size = new System.Drawing.Size(66, 19);
			this._lblLanguage.Text = "language1";
			// 
			// _splitContainer
			// 
			this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
			this._splitContainer.Location = new System.Drawing.Point(0, 34);
			this._splitContainer.Name = "_splitContainer";
			this._splitContainer.Panel1.Controls.Add(this._childPnl);
			this._splitContainer.Panel1MinSize = 665;
			this._splitContainer.Panel2Collapsed = true;
			this._splitContainer.Panel2MinSize = 140;
			this._splitContainer.Size = new System.Drawing.Size(972, 618);
			this._splitContainer.SplitterDistance = 749;
			this._splitContainer.TabIndex = 0;
			// 
			// Writer
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(972, 676);
			this.Controls.Add(this._splitContainer);
			this.Controls.Add(this._logoToolPnl);
			this.Controls.Add(this._totalBar);
			this.Menu = this._menu;
			this.MinimumSize = new System.Drawing.Size(980, 710);
			this.Name = "Writer";
			this.Text = "Jalterel -";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Writer_Closing);
			this.Load += new System.EventHandler(this.Writer_Load);
			this.Resize += new System.EventHandler(this.Writer_Resize);
			this._logoToolPnl.ResumeLayout(false);
			this._toolPnl.ResumeLayout(false);
			this._rttImagePnl.ResumeLayout(false);
			this._rttImagePnl.PerformLayout();
			this._tsLanguage.ResumeLayout(false);
			this._tsLanguage.PerformLayout();
			this._totalBar.ResumeLayout(false);
			this._totalBar.PerformLayout();
			this._splitContainer.Panel1.ResumeLayout(false);
			this._splitContainer.Panel2.ResumeLayout(false);
			this._splitContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Properties
		bool IWriter.IsHandleCreated
		{
			get { return this.IsHandleCreated; }
		}

		bool IWriter.Disposing
		{
			get { return this.Disposing; }
		}

		bool IWriter.IsDisposed
		{
			get { return this.IsDisposed; }
		}

		void IWriter.Close()
		{
			this.Close();
		}

		/// <summary>
		/// Returns the name of the open project.
		/// </summary>
		public string ProjName
		{
			get
			{
				if(_edpl!=null)
					return _edpl.ED.Info.ProjCode;
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the profile code of the open project.
		/// </summary>
		public string ProfileCode
		{
			get
			{
				if(_edpl!=null)
					return _edpl.ED.Info.ProfileCode;
				return string.Empty;
			}
		}

		/// <summary>
		/// True while _isClosing.
		/// </summary>
		public bool IsClosing
		{
			get { return _isClosing; }
		}

		/// <summary>
		/// While true, the writer close event will be called w/o serial data save.
		/// </summary>
		public bool IsForceClose
		{
			get { return _forceClose; }
			set { _forceClose = value; }
		}

		/// <summary>
		/// True while any child window is open.
		/// </summary>
		public bool HasActiveTask
		{
			get
			{
				return HasModalChild();
			}
		}

		/// <summary>
		/// test if modified
		/// </summary>
		/// <returns>true or false</returns>
		public virtual bool IsModified
		{
			get
			{
				return _edpl.ED.Changed;
			}
		}

		/// <summary>
		/// Test if project is still alive or is it closing.
		/// </summary>
		public string GetProjCode() 
		{
			// After close, this returns the code captured at close time, even once _edpl has been
			// cleared.
			if(_disposedProjCode != null)
				return _disposedProjCode;

			if(_edpl!=null)
				return _edpl.ED.Info.ProjCode;

			return string.Empty;
		}

		/// <summary>
		/// Is true while exclusive task is in progress
		/// </summary>
		public bool HasExclusiveTask {
			get { return _hasExclusiveTask; }
			set { _hasExclusiveTask = value; }
		}

		public virtual bool IsSafeToClose(out bool cancelled) 
		{ 
			cancelled = false;
			return true;
		}

		/// <summary>
		/// used to close a AddOn Writer or Writer from another 
		/// method and not have any save prompts.
		/// </summary>
		public virtual void ForceCloseWithoutSave() 
		{
		}

		public virtual void ForceDefaultCloseWithoutSave() 
		{
		}

		/// <summary>
		/// save data from the writer to the disk
		/// </summary>
		public virtual void Save() 
		{
		}

		// save data as...
		public virtual void SaveAs() 
		{
		}

		/// <summary>
		/// make a Quick Copy
		/// </summary>
		public virtual void QuickCopy() 
		{
		}

		// close the Writer without saving the data
		public virtual void CloseWithoutSave() 
		{
		}

		/// <summary>
		/// save data and then close the Writer.
		/// This is the same as the Writer Close event
		/// but with public access.
		/// </summary>
		public virtual void SaveAndClose() 
		{
		}

		public virtual void Clone(string newProfile, string newProjCode) 
		{
		}

		public void BeginUpdate() 
		{
			_suspendUpdateCount++;
		}

		public void EndUpdate() 
		{
			// The counter never drops below zero, and the view is refreshed on every EndUpdate,
			// even inside a nested update.
			if(_suspendUpdateCount>0)
				_suspendUpdateCount--;
			DoUpdate(true);
		}

		/// <summary>
		/// Close the EWD.  This method is called when the EWD is part of a class that does not really
		/// close the EWD, like when a project is downloaded to the desktop version.
		/// </summary>
		/// <returns>True if the EWD is closed, otherwise false.</returns>
		public bool CloseWriter() 
		{
			// Only the focus timer is stopped here; the date, reminder and backup timers keep
			// running. If the close does not complete, the finally block restarts it.
			StopAllTimers(); // By stopping all timers first, there won't be any race condition.

			try
			{
				_isClosing = true;
				// A forced close or a read-only estimate skips all prompts and validation and goes
				// straight to recording the codes and releasing the price list locks.
				if(IsForceClose == false && _edpl.ED.IsReadOnly() == false)
				{
					if (_nowShowing == null || _nowShowing.EndEdit())
					{
						if(_edpl.ED.Changed && !_noSave)
						{
							DialogResult res = MessageBoxOld.YesNoCancelQuestion(this, RS.IDS_MSG_PROJ_DIFF_SAVE);
							if(res == DialogResult.Yes)
							{
								bool closing = true;
								// ValidateFields can set closing to false when the user chooses
								// not to close on data that cannot be saved; in that case the
								// close is abandoned. If closing stays true, invalid data is
								// discarded and only print settings and attachments are saved.
								if(ValidateFields(ref closing))
								{
									if(!SaveData())
										return false;
								}
								else
								{
									if(!closing)
										return false;
									UpdateBeforeClose();
								}
							}
							else if(res == DialogResult.Cancel) 
								return false;
							else 
								UpdateBeforeClose();
						}
						else 
							UpdateBeforeClose();
					}
					else
					{
						if (MessageBoxOld.YesNoQuestion(this, RS.WR_INVALID_CLOSE, MessageBoxDefaultButton.Button2) == DialogResult.No)
							return false;
					}
				}

				// The codes are kept after close so that GetProjCode and the timed backup removal
				// in Dispose still work once _edpl is cleared.
				_disposedProjCode = _edpl.ED.Info.ProjCode;
				_disposedProfileCode = _edpl.ED.Info.ProfileCode;

#if false // No version of Ixrerio.Busi.EDPL holds ClearPLLocks (077 keeps only the price-list-change lock, which its owner releases).
				_edpl.ClearPLLocks();
#endif

				_writerClosed = true;

				// Matches the handler added in Reset; SystemEvents is static, so an undetached
				// handler would keep this form reachable. Dispose removes it again, which does
				// nothing if it is already gone.
				Microsoft.Win32.SystemEvents.TimeChanged-= new EventHandler(SystemEvents_TimeChanged);


				return true;
			}
			finally
			{
				// _writerClosed is set only on the successful path, so every early return (Cancel,
				// save failure, a refused invalid close) resets _isClosing and resumes the timer.
				if (!_writerClosed)
				{
					_isClosing = false;
					StartAllTimers();
				}
			}
		}

		private void UpdateBeforeClose()
		{
			SavePrintChangesIfNeeded();
			JalterelMessage.Instance().UpdateProjectSL(_edpl.ED.Info.ProfileCode, _edpl.ED.Info.ProjCode, false);
		}

		/// <summary>
		/// Removes the reference to the delegate class.
		/// </summary>
		public void ResetEstimateWriterDelegate() 
		{
			_emDel = null;
		}

		/// <summary>
		/// get the access level
		/// </summary>
		public AccessType GetAccess() 
		{
			if(_edpl.ED.IsReadOnly())
				return AccessType.READ_ONLY;
			return _accessLevel;
		}

		/// <summary>
		/// clears all the saved window positions back to the defaults
		/// </summary>
		public void ClearWindowPositions() 
		{
			_edpl.ED.Xm8State.ClearWindowPositions();
		}

		/// <summary>
		/// set data changes
		/// </summary>
		public virtual void SetChanges(EstChangeFlags changes, bool force) 
		{
			if(changes == EstChangeFlags.Status)
			{
				ResetAccess();
				foreach(WriterChild child in _childPnl.Controls) 
				{
					child.Changes |= changes;
					child.RefreshData();
				}
				ProjInfoDoc info = _edpl.ED.Info;
				string msg = ProjInfoDoc.ProjectStatusString(info.Status, info.IsAsgn, false, info.IsQRAsgn, info.Collaborate, info.ProgressLock);
				_lblStatus.Text = string.Format("{0}:   {1}", RS.GLOBAL_STATUS, msg);
			}
		}

		/// <summary>
		/// set Language menu visibility
		/// </summary>
		public void SetLanguageMenuVisible(bool isVisible) 
		{
			_miLanguage.Visible = isVisible;
		}

		#endregion

		#region Protected Internal
		protected void CheckForEstimateOutsideSmartListFilter()
		{
		}

		/// <summary>
		/// toggle the Write menu tick
		/// </summary>
		/// <param name="on">true or false</param>
		protected virtual void RTTChanging(bool on)
		{
		}

		/// <summary>
		/// Restore user interface settings.
		/// </summary>
		protected virtual void RestoreUISettings() 
		{
		}

		public virtual bool DoPreSaveCheck(out bool skipMiniUpdate) 
		{
			skipMiniUpdate = false;
			return true;
		}
		#endregion

		#region Virtual

		/// <summary>
		/// Adds last menu items.
		/// </summary>
		protected virtual void SetHelpMenu() 
		{
			if(_edpl.ED.Xm8State.IsAvailable(AvailableEnum.Disconn)) 
			{ // Not available, remove the help menu.
				// When Disconn is available, all online help links are removed. The 24/7 support
				// link is also removed for nl-NL.
				_miHelp.MenuItems.Remove(_miHelpSep1);
				_miHelp.MenuItems.Remove(_mi247);
				_miHelp.MenuItems.Remove(_miXactNet);
				_miHelp.MenuItems.Remove(_miFendanex);
					
			} 
			else if(_edpl.ED.Xm8State.CultureCode == "nl-NL") 
			{
				_miHelp.MenuItems.Remove(_mi247);
			}

			//place the available flags selector on the help menu when in debug mode
			if(Core.Data.DebugMode.SetAvail)
			{
				MenuItem _miBreakpt = new MenuItem("Set Available Flags...", 
					new EventHandler(SetAvailFlags), Shortcut.CtrlF12);
				_miHelp.MenuItems.Add(_miBreakpt);
			}
		}

		/// <summary>
		/// read the last writer pos.
		/// </summary>
		protected void SetWindowState() 
		{
			WindowInfo xWinInfo = _edpl.ED.UI.WriterWinInfo;
			if (xWinInfo.WindowState == WindowInfo.WindowInfoState.Maximized)
			{ // if nothing saved or data window was maximized
				WindowState = FormWindowState.Maximized;
				return;
			}

			int x = xWinInfo.Rectangle.Left;
			int y = xWinInfo.Rectangle.Top;

			Left = x;
			Top = y;
			Width = xWinInfo.Rectangle.Width;
			Height = xWinInfo.Rectangle.Height;

			// figure out if the window fits on the screen
			Rectangle rc = Screen.GetWorkingArea(this);

			if (x<0)
				x = 0;
			if (y<0)
				y = 0;
			// The window is moved back by as much as it overhangs the working area. For example,
			// x=900 with width 980 on a 1600-wide screen gives x=520. If it is still negative, the
			// window is larger than the screen, so it is maximized.
			if (x+Width > rc.Width)
				x = x - (x+Width - rc.Width);
			if (y+Height > rc.Height)
				y = y - (y+Height - rc.Height);
			if (x<0 || y<0)
			{ // if still outide the screen.
				WindowState = FormWindowState.Maximized;
				return;
			}
			Left = x;
			Top = y;
		}

		protected virtual void FillMasterInfo() 
		{
			// A hidden writer does not save its size, so the stored position keeps the last
			// visible layout.
			if (_isHidden)
				return;

			WindowInfo xInfo = new WindowInfo(Left, Top, Width, Height, 
				(WindowState == FormWindowState.Maximized)
					? WindowInfo.WindowInfoState.Maximized
					: WindowInfo.WindowInfoState.Normal);
			_edpl.ED.UI.WriterWinInfo = xInfo;
			if (_nowShowing != null)
			{
				_edpl.ED.UI.LastActiveWin = _nowShowing.WinID;
				// The last claim window is recorded only when the current child has one (ID above
				// zero).
				if (_nowShowing.ClaimWinID > 0)
					_edpl.ED.UI.LastActiveClaimWin = _nowShowing.ClaimWinID;
			}
		}

		/// <summary>
		/// update the Gui with data changes.
		/// </summary>
		/// <param name="forceRefresh"></param>
		protected virtual void DoUpdate(bool forceRefresh) 
		{ 
		}
		
		/// <summary>
		/// set data changes
		/// </summary>
		protected void SetChanges(EstChangeFlags changes) 
		{
			SetChanges(changes, false);
		}

		/// <summary>
		/// update the inspection icon
		/// </summary>
		protected virtual void UpdateInspection() 
		{
		}

		/// <summary>
		/// Update the limits icon.
		/// </summary>
		protected virtual void UpdateLimits() 
		{
		}

		/// <summary>
		/// Update the component maximums icon.
		/// </summary>
		protected virtual void UpdateComponentMax() 
		{
		}

		/// <summary>
		/// This is fired when clicked from LimitsToolbar directly
		/// and not from the Core EWD UpdateLimits.
		/// </summary>
		protected virtual void LimitsClicked() 
		{
		}

		/// <summary>
		/// This is fired when the inspection indicator is clicked directly.
		/// </summary>
		protected virtual void InspectionClicked() 
		{
		}

		/// <summary>
		/// This is fired when clicked from MaximumsToolbar directly
		/// and not from the Core EWD UpdateLimits.
		/// </summary>
		protected virtual void MaximumsClicked() 
		{
		}
		#endregion

		#region Private

		protected void UpdateModified() 
		{
			// update the modified date/time
			_edpl.ED.Info.DateTimeLastModified = new XWDateTime(true, SaveFormat.Utc);
			string GMTOffset;
			bool TZApply;
			_edpl.ED.GetZipGmtOffset(out GMTOffset, out TZApply);
			_edpl.ED.Info.GMTOffset = GMTOffset;
		}

		/// <summary>
		/// close writer and save
		/// </summary>
		protected void SaveExit() 
		{
			_isClosing = true;
			bool closing = true;

			if (_nowShowing == null || _nowShowing.EndEdit())
			{
				// Save is attempted only when validation passes. When validation fails but the
				// user agrees to close anyway, closing stays true and the form closes without
				// saving.
				if( ValidateFields(ref closing) && !SaveData())
					closing = false;
				if(closing)
				{
					// _noSave stops the Closing handler from asking again whether to save the data
					// just written.
					_noSave = true;
					// The side panel width is stored before Close, while the split container still
					// exists.
					_edpl.ED.Xm8State.UserSettings.RTTWidth = _splitContainer.SplitterDistance;
					Close();
				}
				else
					_isClosing = false;
			}
			else
			{
				if (MessageBoxOld.YesNoQuestion(this, RS.WR_INVALID_CLOSE, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
				{
					_noSave = true;
					// _forceClose makes CloseWriter skip the save prompt on the way out.
					_forceClose = true;
					_edpl.ED.Xm8State.UserSettings.RTTWidth = _splitContainer.SplitterDistance;
					Close();
				}
				else 
					_isClosing = false;
			}
		}

		protected virtual bool ValidateFields(ref bool closing) 
		{
			if(_nowShowing == null) return true;
			bool cantSave = false;
			bool valid = _nowShowing.ValidateFields(ref cantSave);
			if(cantSave)
			{
				// When closing, answering Yes to the cannot-save question keeps the window open;
				// answering No lets validation pass so the close goes ahead without that data.
				if(closing)
				{
					if(MessageBoxOld.YesNoQuestion(this, RS.IDS_MSG_EST_CANT_SAVE) == DialogResult.Yes) 
 						closing = false;
					else
						valid = true;
				}
				else MessageBoxOld.Warning(this, RS.IDS_MSG_INVALID_DATA_EXISTS);
			}
			// Claim forms are checked only when field validation passed, and they may change
			// closing as well.
			if(valid)
				valid = _nowShowing.ValidateClaimForms(ref closing);
			return valid;
		}

		protected void SetAccess(AccessType accessLevel) 
		{
			_accessLevel = accessLevel;
		}

		/// <summary>
		/// Set the various things on the status bar.
		/// </summary>
		protected void SetStatusBar() 
		{
			if(_edpl.ED.Xm8State.LanguageMethods.GetAvailableLanguages(false).Count > 1) 
				_lblLanguage.Text = RS.STATUSBAR_LANGUAGE(_edpl.ED.Xm8State.LanguageMethods.GetCurrentLanguageName());
			else
				_lblLanguage.Visible = false;

			// profile
			string title = SysString.NoMnemonic(Core.Data.Language.GetTranslatedProfileName(_edpl.ED.Xm8Tables.ProfileName));
			_lblProfile.Text = string.Format("{0}   {1}", RS.STATUSBAR_PROFILE, title);

			// status
			ProjInfoDoc info = _edpl.ED.Info;
			string msg = ProjInfoDoc.ProjectStatusString(info.Status, info.IsAsgn, false, info.IsQRAsgn, info.Collaborate, info.ProgressLock);
			_lblStatus.Text = string.Format("{0}:   {1}", RS.GLOBAL_STATUS, msg);

			_lblJobType.Visible = false;
			if(info.IsAsgn) {
				string jobType = _edpl.ED.XNetInfo.RotationTrade;
				if(jobType.ToUpper() =="EMERGENCY") {
					_lblJobType.Visible = true;
					_lblJobType.ForeColor = Color.Red;
					_lblJobType.Text = string.Format("{0}:   {1}", RS.PLC_CH_JOB_TYPE, RS.CLMDOC_EMERGENCY);
				} 
				else if(jobType.ToUpper() =="GENERAL") {
					_lblJobType.Visible = true;
					_lblJobType.Text = string.Format("{0}:   {1}", RS.PLC_CH_JOB_TYPE, RS.SETUP_SYSTEM_GENERAL);
				}
			}
			if(!_edpl.ED.Xm8State.IsAvailable(AvailableEnum.MiniUpdate))
				_lblProfile.Visible = false;
		}

		/// <summary>
		/// update the project admin and status bar with completed status.
		/// </summary>
		/// <param name="complete">true or false</param>
		public void SetEstimateCompletedStatus(bool complete) 
		{
			// The read-only check applies only when completing. Reopening always sets Batch, even
			// for a read-only estimate.
			if(complete)
			if(GetAccess() == AccessType.READ_ONLY)
				return;

			_accessLevel = complete ? AccessType.COMPLETED : AccessType.READ_WRITE;
			SetChanges(EstChangeFlags.Status, true);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(!base.IsDisposed)
				{
					Microsoft.Win32.SystemEvents.TimeChanged-= new EventHandler(SystemEvents_TimeChanged);
					if(_edpl != null)
					{
						EstBackup.RemoveTimedBackup(_disposedProjCode, _disposedProfileCode);
						_edpl.ED.UIExchange.EstUICommunicate -= new EstUICommunicateEventHandler(UIExchange_EstUICommunicate);
						_edpl = null;
					}
					RemoveClicks();
					if(_tsLanguage != null)
					{
						_tsLanguage.Paint -= new PaintEventHandler(_tsLanguage_Paint);
						_tsLanguage.Dispose();
						_tsLanguage = null;
					}
					if(_rttImagePnl != null) 
					{
						_rttImagePnl.Dispose();
						_rttImagePnl = null;
					}
					DisposeTimers();
					DestroyDelegates();
					if(_viewMenu != null)
					{
						_viewMenu.Dispose();
						_viewMenu = null;
					}
					if(_toolsMenu != null)
					{
						_toolsMenu.Dispose();
						_toolsMenu = null;
					}
					if(_childPnl != null)
					{
						_childPnl.Controls.Clear();
						_childPnl.Dispose();
						_childPnl = null;
					}
					DisposeMenu();
					_emDel = null;
					_nowShowing = null;
					_originalAttachments = null;
					_originalSettings = null;
					_systemSettingsDoc = null;
					if(components != null) 
						components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Interface properties
		public Xm8WindowState SavedWindowState
		{
			get
			{
				return _savedWindowState;
			}
			set
			{
				_savedWindowState = value;
			}
		}

		public Xm8WindowState CurWindowState 
		{
			get
			{
				switch(WindowState)
				{
					case FormWindowState.Maximized: return Xm8WindowState.Maximized;
					case FormWindowState.Minimized: return Xm8WindowState.Minimized;
					default: return Xm8WindowState.Normal;
				}
			}
			set
			{
				switch(value)
				{
					case Xm8WindowState.Maximized: WindowState = FormWindowState.Maximized; break;
					case Xm8WindowState.Minimized: WindowState = FormWindowState.Minimized; break;
					default: WindowState = FormWindowState.Normal; break;
				}
			}
		}
		#endregion

		protected bool IsAvailable(Core.Interface.ITables.AvailableEnum feature)
		{
			return _edpl.ED.Xm8State.IsAvailable(feature);
		}

		#region Language and Currency
		/// <summary>
		/// Causes all parts of Ixrerio to change language
		/// </summary>
		/// <param name="culture">Storage representation of culture similar to en-GB or ja-JP</param>
		protected virtual void ChangeLanguage(string culture) { }

		protected virtual void ChangeCurrency(CurrencyDoc currency) { }

		protected virtual void SetLanguageMenu() 
		{
			//remove the existing language menu items
			for(int ndx=_miLanguage.MenuItems.Count-1; ndx>=0; --ndx)
			{
				MenuItem mi = _miLanguage.MenuItems[ndx];
				mi.Click -= new EventHandler(Language_Click);
				mi.Dispose();
			}
			_miLanguage.MenuItems.Clear();

			//create new menu items
			foreach(LanguageRecord rec in _edpl.ED.Xm8State.LanguageMethods.GetAvailableLanguages(false)) 
			{
				MenuItem mi = new MenuItem() { Text = rec.NativeName, 
					Checked = string.Compare(Cultures.Current, rec.Code, true) == 0, 
					Tag = rec.Code};
				mi.Click += new EventHandler(Language_Click);
				_miLanguage.MenuItems.Add(mi);
			}
			// The panel is sized to fit the toolbar so that its right-anchored buttons stay in
			// view.
			_rttImagePnl.Width = _tsLanguage.Width + 1;
			_miAbout.Text = RS.WR_ABOUT(ApplicationData.GetApplicationForDisplay());
		}
		#endregion

		#region Private
		private void SetupDelegates(IEstimateManager emDel) {
			WriterDelegates del = WDelegates;
			if(del != null)
			{
				del.StatusMsg = new StatusMsgDelegate(StatusMsg);
				del.UpdateModified = new UpdateModifiedDateDelegate(UpdateModified);
				del.PriceListChanged = new PriceListChangedDelegate(WriterPrmWin.PriceListChanged);
				del.SaveExit = new SaveExitDelegate(SaveExit);
				del.GetAccess = new GetAccessDelegate(GetAccess);
				del.BeginUpdate = new BeginUpdateDelegate(BeginUpdate);
				del.EndUpdate = new EndUpdateDelegate(EndUpdate);
				del.ChangeCurrency = new ChangeCurrencyDelegate(ChangeCurrency);

				if(emDel != null)
				{
					del.UpdatePLSL = new VoidDelegate(JalterelMessage.Instance().RefreshPriceList);
					del.UpdateXNet = new VoidDelegate(JalterelMessage.Instance().RefreshXactNet);
				}
				DerivedSetupDelegates();
			}
		}

		private void DestroyDelegates() 
		{
			WriterDelegates del = WDelegates;
			if(del != null)
			{
				del.StatusMsg = null;
				del.UpdateModified = null;
				del.PriceListChanged = null;
				del.SaveExit = null;
				del.GetAccess = null;
				del.UpdateXNet = null;
				del.UpdatePLSL = null;
				del.BeginUpdate = null;
				del.EndUpdate = null;
				del.ChangeCurrency = null;
				DerivedDestroyDelegates();
			}
		}

		/// <summary>
		/// Set GUI to code defaults after all changes have been loaded.
		/// </summary>
		private void InitUI() 
		{
			_totalBar.LayoutStyle = ToolStripLayoutStyle.StackWithOverflow;
			_lblLanguage.Alignment = ToolStripItemAlignment.Right;
			_total.Alignment = ToolStripItemAlignment.Right;
			_lblDate.Alignment = ToolStripItemAlignment.Right;
			_lblJobType.Alignment = ToolStripItemAlignment.Right;
			_lblStatus.Alignment = ToolStripItemAlignment.Right;
			_lblProfile.Alignment = ToolStripItemAlignment.Right;
			_lblHint.Alignment = ToolStripItemAlignment.Right;
			_lblCompMax.Alignment = ToolStripItemAlignment.Right;
			SetStatusBar();

			// set the date & time
			string strDateTime = new XWDateTime(DateTime.Now, SaveFormat.DateTime).ToLongDateWithoutDOWString();
			_lblDate.Text = strDateTime;

			if(_openedXC) {
				_miSaveAs.Visible = false;
			}

			// Set to false if we don't need language translation menu.
			_miLanguage.Visible = _edpl.ED.Xm8State.LanguageMethods.GetAvailableLanguages(false).Count > 1;
		}

		/// <summary>
		/// setup the events for this ewd.
		/// </summary>
		private void SetupEWDEvents() 
		{	
			if(_edpl == null) return;
			_edpl.ED.UIExchange.EstUICommunicate += new EstUICommunicateEventHandler(UIExchange_EstUICommunicate);
		}

		private static bool IsStatusCompleted(ProjectStatus estStatus)
		{
			return estStatus == ProjectStatus.Completed || estStatus == ProjectStatus.AccessComplete
				|| estStatus == ProjectStatus.ReadyComplete || estStatus == ProjectStatus.PendingComplete
				|| estStatus == ProjectStatus.IcePendingComplete
				|| estStatus == ProjectStatus.TrialComplete || estStatus == ProjectStatus.IceTrialComplete;
		}

		private void ResetAccess() 
		{
			ProjectStatus estStatus = _edpl.ED.Info.Status;

			// Statuses not listed here leave the access level unchanged.
			if(IsStatusCompleted(estStatus))
				_accessLevel = AccessType.COMPLETED;
			else if(estStatus == ProjectStatus.Archived) 
				_accessLevel = AccessType.READ_ONLY;
			else if(estStatus == ProjectStatus.Open) 
				_accessLevel = AccessType.READ_WRITE;
		}

		/// <summary>
		/// Sets the initial access level and status of the opened estimate.
		/// </summary>
		private void SetInitialStatus() 
		{
			ProjectStatus estStatus = _edpl.ED.Info.Status;

			// Statuses that mark an estimate as pending or saved from screen, and assignment
			// review or monitor statuses, are moved to Open when the estimate is opened. A
			// monitored assignment has its external files touched first.
			if(IsStatusCompleted(estStatus)) 
				SetEstimateCompletedStatus(true);
			else if(estStatus == ProjectStatus.Archived) 
				_accessLevel = AccessType.READ_ONLY;
			else if(estStatus == ProjectStatus.RoofEstimatePending) 
				_edpl.ED.Info.Status = ProjectStatus.Open;
			else if(estStatus == ProjectStatus.SavedScreen) 
				_edpl.ED.Info.Status = ProjectStatus.Open;
			else if(_edpl.ED.Info.IsAsgn) 
			{
				if(_edpl.ED.Info.RoofVendor) 
					_accessLevel = AccessType.READ_ONLY;
				if(_edpl.ED.Info.Status == ProjectStatus.IceMonitor) 
					_edpl.ED.TouchAllExternalFiles();
				if(_edpl.ED.Info.Status == ProjectStatus.IceReview || _edpl.ED.Info.Status == ProjectStatus.IceMonitor) 
					_edpl.ED.Info.Status = ProjectStatus.Open;
			}
		}

		private void SystemEvents_TimeChanged(object sender, EventArgs e) {
			RefreshTime();
		}

		protected void RefreshTime() {
			// Clearing both flags and dropping back to 1000 ms makes the date timer re-sync to the
			// next midnight on its next tick, after the system clock has moved.
			_timeIntSet = false;
			_dateIntSet = false;
			_date.Interval = 1000;
		}

		/// <summary>
		/// Set the text in the hint of the status bar to be the msg.
		/// </summary>
		/// <param name="msg">Current string to show in the status bar.</param>
		private void StatusMsg(string msg) 
		{
			_lblHint.Text = msg;
		}

		private void RemoveClicks() 
		{
			if(_mi247 != null) 
				_mi247.Click -= new System.EventHandler(_mi247_Click);
			if(_miFendanex != null) 
				_miFendanex.Click -= new System.EventHandler(_miFendanex_Click);
			if(_miXactNet != null) 
				_miXactNet.Click -= new System.EventHandler(_miXactNet_Click);
			if(_miAbout != null) 
				_miAbout.Click -= new System.EventHandler(_miAbout_Click);
			if(_btnSaveAndExit != null) 
				_btnSaveAndExit.Click -=new EventHandler(_btnSaveAndExit_Click);
			if(_miSave != null) 
				_miSave.Click -= new System.EventHandler(_miSave_Click);
			if(_miSaveAs != null) 
				_miSaveAs.Click -= new System.EventHandler(_miSaveAs_Click);
			if(_miPrint != null) 
				_miPrint.Click -= new System.EventHandler(_miPrint_Click);

			if(_miReprice != null) 
				_miReprice.Click -= new EventHandler(_miReprice_Click);

			if(_miChangeStatus != null) 
				_miChangeStatus.Click -= new EventHandler(_miChangeStatus_Click);
			if(_miRequestData != null) 
				_miRequestData.Click -= new EventHandler(_miRequestData_Click);

			if(_miExit != null) 
				_miExit.Click -= new System.EventHandler(_miExit_Click);
			if(_miTotalBar != null) 
				_miTotalBar.Click -= new EventHandler(_miTotalBar_Click);
			if(_miCalculator != null) 
				_miCalculator.Click -= new EventHandler(_miCalculator_Click);
			if(_lblCompMax != null) 
				_lblCompMax.Click -= new EventHandler(_lblCompMax_Click);
		}

		/// <summary>
		/// disposes the menu...because of some .Net weirdness, it must be done independently of
		/// the dispose pattern established elsewhere, otherwise the menu keeps the writer object
		/// alive indefinitely.
		/// </summary>
		private void DisposeMenu() 
		{
			if(_miLanguage != null) 
			{
				foreach(MenuItem miChild in _miLanguage.MenuItems)
					miChild.Click -= new EventHandler(Language_Click);
				_miLanguage.Dispose();
				_miLanguage = null;
			}

			// clear the static table of created menu items kept by MenuItem
			Type type;
			FieldInfo field;

			if(_allCreatedMenuItems == null) 
			{
				type = typeof(MenuItem);
				// This is a private framework field; if it is not found, _allCreatedMenuItems
				// stays null.
				field = type.GetField("allCreatedMenuItems", BindingFlags.Static | BindingFlags.NonPublic);
				if(field != null) _allCreatedMenuItems = (Hashtable)field.GetValue(null);
			}

			// MenuItem keeps every created item in a static table found by reflection. Clearing it
			// lets this writer's menu items, and so the writer, be collected. This also clears
			// items that belong to other forms.
			_allCreatedMenuItems.Clear();

			if(_menu != null) 
			{
				_menu.Dispose();
				_menu = null;
			}
		}

		private void SavePrintChangesIfNeeded() 
		{
			// if the screen has made print setting changes and attachments changes we need to save these now
			bool bSaveSettings = !_originalSettings.Equals(_edpl.ED.Setting);
			bool bSaveAttachments = !_originalAttachments.Equals(_edpl.ED.Attachments);
			string strReason = null;
			if(bSaveAttachments || bSaveSettings) 
			{
				IEstimate xEstimateTable = _edpl.ED.Xm8Tables.Estimate;
				EstData vars = new EstData(_edpl.ED.Xm8State);
				if(xEstimateTable.SelectDoc(_edpl.ED.Info.ProfileCode, _edpl.ED.Info.ProjCode, vars, true, out strReason)) 
				{
					if(bSaveSettings) 
					{
						ProjectSetting ps = new ProjectSetting();
						ps.CloneReferenceFrom(_edpl.ED.Setting);
						vars.Setting = ps;
					}
					if(bSaveAttachments) 
					{
						AttachmentsDoc attachments  = new AttachmentsDoc();
						attachments.CloneReferenceFrom(_edpl.ED.Attachments);
						vars.Attachments = attachments;
					}
					SaveWorkEstimate(vars.Xm8State, vars, ref strReason);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void SaveWorkEstimate(IXm8State xm8State, EstimateDoc estDoc, ref string reason)
		{
			XfrUtils.SaveWorkEstimate(xm8State, estDoc, null, null, ref reason);
		}

		/// <summary>
		/// Dispose of all writer timers.
		/// </summary>
		private void DisposeTimers() 
		{
			if(_focusTmr != null)
			{
				_focusTmr.Tick -= new EventHandler(_focusTmr_Tick);
				_focusTmr.Dispose();
				_focusTmr = null;
			}
			if(_date != null)
			{
				_date.Tick -= new EventHandler(_date_Tick);
				_date.Dispose();
				_date = null;
			}
			if(_reminderTimer != null)
			{
				_reminderTimer.Tick -= new EventHandler(_reminderTimer_Tick);
				_reminderTimer.Dispose();
				_reminderTimer = null;
			}
			if(_backupTimer != null)
			{
				_backupTimer.Tick -= new EventHandler(_backupTimer_Tick);
				_backupTimer.Dispose();
				_backupTimer = null;
			}
		}

		/// <summary>
		/// Stop running timers.  Timers running in the base class are stopped here.
		/// </summary>
		protected void StopAllTimers() 
		{
			StopAllTimers(false);
		}

		private void StopAllTimers(bool includeIntervalSensitive) 
		{
			StopTimer(_focusTmr);

			if(includeIntervalSensitive)
			{
				StopTimer(_date);
				StopTimer(_reminderTimer);
				StopTimer(_backupTimer);
			}
		}

		/// <summary>
		/// Restart running timers.  Timers running in the base class are restarted here.
		/// </summary>
		protected void StartAllTimers() 
		{
			StartAllTimers(false);
		}

		private void StartAllTimers(bool includeIntervalSensitive) 
		{
			StartTimer(_focusTmr);

			if(includeIntervalSensitive)
			{
				StartTimer(_date);
				StartTimer(_reminderTimer);
				// Backups run only if the project default interval in minutes is positive; for
				// example 5 gives 5 * 60000 = 300000 ms. A zero interval leaves backups off.
				int backupInterval = _edpl != null ? _edpl.ED.Xm8State.ProjDefaults.BackupInterval : 0;
				if (backupInterval > 0 && _backupTimer != null) 
				{
					_backupTimer.Interval = backupInterval * 60000;
					_backupTimer.Start();
				}
			}
		}

		private static void StopTimer(Timer timer)
		{
			if(timer != null)
				timer.Stop();
		}

		private static void StartTimer(Timer timer)
		{
			if(timer != null)
				timer.Start();
		}

		#region timer event handlers
		private void _focusTmr_Tick(object sender, System.EventArgs e)
		{
			if (!DesignMode)
			{
				if (_nowShowing != null) 
					_nowShowing.Focus();
				_focusTmr.Stop();
			}
		}

		private void _backupTimer_Tick(object sender, EventArgs e) 
		{
			if (!DesignMode) 
			{
				EstData est = _edpl.ED;
				try 
				{
					string failureReason;
					// A backup is written only when the estimate is editable and changed. On
					// failure the timer stays stopped unless the user chooses to keep trying.
					if (!est.IsReadOnly() && est.Changed && !EstBackup.WriteTimedBackup(est, est.Info.ProfileCode, out failureReason))
					{
						_backupTimer.Stop();
						if (MessageBoxOld.YesNoQuestion(this, RS.PLWRITER_TIMED_BACKUP(failureReason)) == DialogResult.Yes)
							_backupTimer.Start();
					}
				}
				catch(Exception exc) 
				{
					// This rebuilds the exception with a note of which reference was null, to help
					// diagnose failures that occur inside the handler.
					string message = "";
					if(_edpl == null)
						message = "_ewd is null\n";
					else if(est == null)
						message = "_ewd.ED is null\n";
					else if(est.Info == null)
						message = "_ewd.ED.Info is null\n";
					else if(est.Info.ProfileCode == null)
						message = "_ewd.ED.Info.ProfileCode is null\n";
					if(RS.PLWRITER_TIMED_BACKUP(string.Empty) == null)
						message += "RS.PLWRITER_TIMED_BACKUP(string.Empty) is null\n";
					if(_backupTimer == null)
						message += "_backupTimer is null\n";
					message += "in _backupTimer_Tick event handler";
					throw new Exception(message, exc);
				}
			}
		}

		private void _reminderTimer_Tick(object sender, EventArgs e)
		{
			if(!DesignMode && _edpl != null)
			{
				// The timer is disabled while the modal reminder dialog is open, so ticks cannot
				// stack up behind it.
				_reminderTimer.Enabled = false;
				bool reenable = true;

				// Process reminders
				List<ReminderSelectionItem> items;
				if(Reminder.HasItems(_edpl.ED.Xm8Tables.Reminder, out items))
				{
					using(Reminder xReminder = new Reminder())
					{
						xReminder.Initialize(_edpl.ED.Xm8Tables, _edpl.ED.Translator);
						xReminder.Populate(items);
						if(xReminder.ShowDialog(this) == DialogResult.OK)
						{
							// The snooze value is in minutes; for example 10 gives 600000 ms. Zero
							// leaves the reminder timer off for the rest of the session.
							int snoozeInterval = 60000 * xReminder.SnoozeInterval;
							if(snoozeInterval == 0)
								reenable = false;
							else
								_reminderTimer.Interval = snoozeInterval;
						}
					}
				}

				if(reenable)
					_reminderTimer.Enabled = true;
			}
		}

		private void _date_Tick(object sender, System.EventArgs e)
		{
			if (!DesignMode)
			{
				// set the date & time
				XWDateTime xDateTime = new XWDateTime(DateTime.Now, SaveFormat.DateTime);
				string strDateTime = xDateTime.ToLongDateWithoutDOWString();
				_lblDate.Text = strDateTime;
				if (_dateIntSet)
					return;
				// First tick after startup or a clock change runs at the 1000 ms interval, so the
				// next one is scheduled for the coming midnight; for example at 18:00 the interval
				// becomes 86400000 - 64800000 = 21600000 ms (6 hours). The tick after that fixes
				// the interval at a full day and sets _dateIntSet so later ticks only refresh the
				// label.
				if (_date.Interval == 1000) 
					_date.Interval = 86400000 - (int)xDateTime.DateTime.TimeOfDay.TotalMilliseconds;
				else 
				{
					_dateIntSet = true;
					_date.Interval = 86400000;
				}
			}
		}
		#endregion
		#endregion

		#region MenuItem Event Handlers
		private void _mi247_Click(object sender, EventArgs e) 
		{
			string url = Urls.GetURL(UrlEnum.Support, UrlPrefixEnum.Support4, _edpl.ED.Xm8State.InstanceProduct);
			string reason;
			App.LaunchAppForFile(url, out reason);
		}

		private void _miFendanex_Click(object sender, EventArgs e) 
		{
			string url = Urls.GetURL(UrlEnum.HomePage, UrlPrefixEnum.Support4, _edpl.ED.Xm8State.InstanceProduct);
			string reason;
			App.LaunchAppForFile(url, out reason);
		}

		private void _miXactNet_Click(object sender, EventArgs e) 
		{
			string url = Urls.GetURL(UrlEnum.Fendanex, UrlPrefixEnum.Support4, _edpl.ED.Xm8State.InstanceProduct);
			string reason;
			App.LaunchAppForFile(url, out reason);
		}

		private void _miAbout_Click(object sender, EventArgs e) 
		{
			AboutPresenter presenter = new AboutPresenter(new AboutModel(_edpl.ED.Xm8State, GetXactNetAddress()));
			AboutDialog dialog = new AboutDialog();
			dialog.Initialize(presenter);
			dialog.SetOwner(this);
			dialog.ShowDialog();
		}

		[NotNull]
		private string GetXactNetAddress()
		{
			bool temporary;
			string xactNetAddress = IniFileRecord.GetXactNetAddress(_edpl.ED.Xm8State.CoreTables, out temporary);
			if(!string.IsNullOrEmpty(xactNetAddress))
			{
				// The ampersand is doubled so the menu or label shows it literally instead of
				// treating it as a mnemonic.
				string htmlEncoded = xactNetAddress.Replace("&", "&&");
				if(temporary)
					htmlEncoded += string.Format(" ({0})", Core.Data.Res.RS.TEMPORARY);
				return htmlEncoded;
			}

			return string.Empty;
		}

		private void _miSave_Click(object sender, EventArgs e) 
		{
			bool closing = false;
			if (!_nowShowing.EndEdit() || !ValidateFields(ref closing))
				return;
			SaveData();
		}

		private void _miSaveAs_Click(object sender, EventArgs e)  
		{
			bool closing = false;
			if (!_nowShowing.EndEdit() || !ValidateFields(ref closing))
				return;
			DoSaveAs();
		}

		private void _miReprice_Click(object sender, EventArgs e) 
		{
			RepriceProcess(null, false);
		}

		private void _miChangeStatus_Click(object sender, EventArgs e) 
		{
			GoStatus();
		}

		private void _miRequestData_Click(object sender, EventArgs e) 
		{
			if(_edpl == null || _edpl.ED == null) return;
			IXm8State xm8State = _edpl.ED.Xm8State;
			if(XactNetConnect.HasRegistered(null, xm8State)) 
			{
				RequestFormView form = new RequestFormView();
				XnetConnectResults results = _emDel != null ? _emDel.XnetConnectResults : new XnetConnectResults();
				RequestFormPresenter presenter = new RequestFormPresenter(new Ixrerio.MP.VelmeRo.Model.RequestFormModel(_edpl.ED, RequestItemType.Estimate, new Ixrerio.MP.XactNet.ViewModels.XnetCommunicationViewModel(xm8State, results)))
					{
						IsInsideEstimate = true
					};
				form.Initialize(presenter);
				form.SetOwner(this);
				form.ShowDialog();
			}
		}

		private void _miExit_Click(object sender, EventArgs e) 
		{
			if(CloseWriter()) 
				Close();
		}

		private void _miTotalBar_Click(object sender, EventArgs e) 
		{
			_totalBar.Visible = !_totalBar.Visible;
			SetTotalBar();
		}
		#endregion

		private void SetTotalBar() 
		{
			_edpl.ED.UI.IsTotalBarOn = _totalBar.Visible;
		}

		/// <summary>
		///	adds the debug flags selection
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SetAvailFlags(object sender, EventArgs e) 
		{
			try 
			{
				ShowSetAvailFlags();
			} 
			catch(FileNotFoundException exc) 
			{
				MessageBoxOld.SeriousError(this, exc.Message + "\nPlace Ixrerio.UI.Debugging.dll in the core directory.");
			}
		}

		private void ShowSetAvailFlags()
		{
#if false // Xm8DebuggingForm is Ixrerio.UI.Debugging.dll's, which no part holds.
			using(Xm8DebuggingForm dlg = new Xm8DebuggingForm())
			{
				dlg.Initialize(_edpl.ED.Xm8State);

				if(dlg.ShowDialog() == DialogResult.OK) 
					ChangeLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
			}
#endif
		}

		protected virtual void _miCalculator_Click(object sender, EventArgs e) { }

		private void Language_Click(object sender, EventArgs e) 
		{
			MenuItem mi = sender as MenuItem;
			if(mi != null)
				ChangeLang(mi.Tag as string);
		}

		private void ChangeLang(string culture) 
		{
			// Choosing the language already in use does nothing; the comparison ignores case.
			if(string.Compare(Cultures.Current, culture, true) == 0) return;
			ChangeLanguage(culture);
		}

		private void _miEstimate_Popup(object sender, EventArgs e)
		{
			_onMenuPopup = true;
			// Save needs write access and Reprice needs Batch access. Change Status also stays
			// enabled for a trial completion that has a transaction ID.
			AccessType accessLevel = GetAccess();
			_miSave.Enabled = accessLevel != AccessType.READ_ONLY;
			_miReprice.Enabled = accessLevel == AccessType.READ_WRITE;
			ProjectStatus status = _edpl.ED.Info.Status;
			if(status == ProjectStatus.TrialComplete && _edpl.ED.XNetInfo.TransactionID.Length > 0)
				_miChangeStatus.Enabled = true;
			else
				_miChangeStatus.Enabled = accessLevel != AccessType.READ_ONLY;
			_onMenuPopup = false;
		}

		protected virtual void _miWindow_Popup(object sender, System.EventArgs e) { }

		protected virtual void _miView_Popup(object sender, System.EventArgs e) 
		{
			_onMenuPopup = true;
			_nowShowing.PopupView();
			// The View and Tools menus are rebuilt on every popup from the shared menu plus the
			// current child's menu, and hidden when both are empty.
			_miView.MenuItems.Clear();
			_miView.MergeMenu(_viewMenu);
			_miView.MergeMenu(_nowShowing._viewMenu);
			_miView.Visible = _miView.MenuItems.Count > 0;
			_miTotalBar.Checked = _totalBar.Visible;
			_onMenuPopup = false;
		}

		protected virtual void _miTools_Popup(object sender, System.EventArgs e) 
		{
			_onMenuPopup = true;
			_nowShowing.PopupTools();
			_miTools.MenuItems.Clear();
			_miTools.MergeMenu(_toolsMenu);
			_miTools.MergeMenu(_nowShowing._toolsMenu);
			_miTools.Visible = _miTools.MenuItems.Count > 0;
			_onMenuPopup = false;
		}

		private void _btnSaveAndExit_Click(object sender, EventArgs e)
		{
			SaveExit();
		}

		private void _tsLanguage_Paint(object sender, PaintEventArgs e) 
		{
			using(LinearGradientBrush brush = new LinearGradientBrush(_tsLanguage.DisplayRectangle,_toolPnl.BackColor, _toolPnl.BackColor, LinearGradientMode.Vertical))
			{
				e.Graphics.FillRectangle(brush, _tsLanguage.DisplayRectangle);
			}
		}

		private void _totalBar_Paint(object sender, PaintEventArgs e) 
		{
			LinearGradientBrush brush = new LinearGradientBrush(_totalBar.DisplayRectangle, Color.FromKnownColor(KnownColor.ControlLightLight), Color.FromKnownColor(KnownColor.Control), LinearGradientMode.Vertical);
			Graphics graphics= e.Graphics;
			graphics.FillRectangle(brush, _totalBar.DisplayRectangle);
			brush.Dispose();
		}

		private void _lblCompMax_Click(object sender, System.EventArgs e)
		{
			MaximumsClicked();
		}

		private void Writer_Load(object sender, EventArgs e)
		{
			if (!base.DesignMode && !Design.DesignTime) 
			{
				SetLanguageMenu();
				RestoreUISettings();
				if(_edpl != null && _edpl.ED.Info.Unopened) {
					_edpl.ED.Info.Unopened = false;
					_edpl.SaveAsync((retVal, error) => { if(!string.IsNullOrEmpty(error)) MessageBoxOld.SeriousError(this, error); });
				}

				// The handler removes itself, so the timers are started only once, on the first
				// idle after load.
				Application.Idle += Application_Idle;
			}
		}
		private void Application_Idle(object sender, EventArgs e) 
		{
			Application.Idle -= Application_Idle;
			StartAllTimers(true);
		}

		private void Writer_Closing(object sender, CancelEventArgs e) 
		{
			if (!_writerClosed)
			{
				// Closes started by Close() or the window frame go through CloseWriter; if they
				// are cancelled, the flags set by SaveExit are cleared so the next attempt prompts
				// as usual.
				e.Cancel = !CloseWriter();
				if (e.Cancel)
				{
					_noSave = false;
					_forceClose = false;
				}
			}
		}

		private void Writer_Resize(object sender, EventArgs e) 
		{
			// Once the form is too narrow for the minimum left panel plus the right panel, the
			// left panel becomes the fixed one, so the right panel takes the shrinkage.
			_splitContainer.FixedPanel = _splitContainer.Width < _splitContainer.Panel1MinSize + _splitContainer.SplitterWidth + _splitContainer.Panel2.Width 
				? FixedPanel.Panel1 : FixedPanel.Panel2;
		}
	}
}
