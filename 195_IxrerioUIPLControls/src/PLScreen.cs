using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using System.IO;
using System.Reflection;

using Ixrerio.Busi.PL;
using Core.Interface.ITables;
using Core.Sys;
using static Core.Sys.NumberFormats;
using Core.Data;
using Core.UI;
using Core.UI.Reporting;
using Core.UI.Extended;
using Ixrerio.Busi;
using Ixrerio.Busi.PLData;
using static Ixrerio.Busi.PL.PriceList;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.UI.Low;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using NetSpell.SpellChecker;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Summary description for PLScreen.
	/// </summary>
	public class PLScreen : Xm8UserControl
	{
		protected const bool _excelAvailable = false;

		#region members

		private const int SHIFT_ALLOWANCE = 4;

		protected bool _allStop;
		protected bool _die;
		protected bool _readOnly;

		protected CtlContexts _ctxt;
		protected ContextResult _lastRes;
		protected PL_Data2 _plDataMod;

		protected PLDelegates _plDelegates;
        protected PersistentRepository _plRepository;
        protected RepositoryItemTextEdit _textEdit;
        protected RepositoryItemTextEdit _rateEdit;
        protected RepositoryItemTextEdit _dollarEdit;
        protected RepositoryItemTextEdit _textROEdit;
        protected RepositoryItemCheckEdit _checkEdit;
        protected System.Timers.Timer _timer;
        protected bool _doneWaiting;
        protected bool _restartedWait;

        /// <summary>
        /// This needs to be public in order to get a Com Type Library Generated
        /// </summary>
        public Label _placeHolder;
		protected PLPath _plPath;
		protected bool _restoreState;

        protected ContextMenu _emptyMenu;
        protected static StyleController _devROStyle;

        protected ContextMenuStrip _textBoxMenu;
        protected ToolStripMenuItem _tbmiCut;
        protected ToolStripMenuItem _tbmiCopy;
        protected ToolStripMenuItem _tbmiPaste;
        protected ToolStripMenuItem _tbmiDelete;
        protected ToolStripSeparator _tbmiSep1;
        protected ToolStripMenuItem _tbmiSpellChk;
		protected TransferContainerDoc _pasteDoc;

        protected GridPrinting _gridPrinting;

        protected Duplicate _dupFrm;
        protected ModifyCmpSpt _modFrm;
        protected Progress _prog;
        protected ComponentModifyProgressNotify EmptyCmpProg;
        protected SupportingEventModifyProgressNotify EmptySptProg;

        protected int[] _sortSelRows;
        protected int _sortFocusRow;

        protected int MAX_RATE_DIG;
        protected int MAX_RATE_DEC;
        protected int MAX_AMT_DIG;
        protected int MAX_AMT_DEC;
        protected ToolTip _toolTip;
        protected int _dragStartRowIndex = -1;
        protected int _oldDragStartRowIndex = -1;
        protected int _oldDragEndRowIndex = -1;
        protected Point _gMousePt = new Point(-1, -1);
        protected Point _gMouseDownPt = new Point(-1, -1);
        protected GridHitInfo _gridHitInfo;

		protected bool _disposing;

		// Paste handling variables.
		private AskPasteQuestionCmp _pasteCmpResolution;
        private AskPasteQuestionSpt _pasteSptResolution;
        private ConflictResolutionFunc _pasteResolution;
		private bool _pasteAll;
		private bool _priceAll;
        private DuplicateResolutionAnswer _pasteRes;
		private bool _pasteKeepPrices;

		// Spell check related item.
		private Control _spellCtl;
        private Spelling _speller;
        protected ContextMenuStrip _gridMenu;
        private ToolStripMenuItem _miExcel;
        private ToolStripSeparator _miSendBreak;
        private ToolStripMenuItem _miPrintPreview;
        private ToolStripMenuItem _miPrint;
        private ToolStripSeparator _miPrintBreak;
        private ToolStripMenuItem _miSelect;
        private ToolStripMenuItem _miCount;
        private ToolStripMenuItem _miInvert;
        private ToolStripMenuItem _miCut;
        private ToolStripMenuItem _miCopy;
        private ToolStripMenuItem _miPaste;
        private ToolStripMenuItem _miDuplicate;
        private MenuStrip _plscreenDummyMenuStrip;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem _miDelete;
		#endregion members

		#region constructors

		static PLScreen()
		{
			_devROStyle = new StyleController();
			_devROStyle.BackColor = SystemColors.Control;
		}

		protected PLScreen()
		{
			InitializeComponent();
		}
		#endregion constructors

		#region properties

        public event EventHandler Idle
        {
            add { Application.Idle += value; }
            remove { Application.Idle -= value; }
        }

		public bool InitState
		{
			get { return _restoreState; }
			set { _restoreState = value; }
		}
		#endregion properties

		/// <summary>
		/// The startup screen calls this.
		/// </summary>
		/// <param name="plDataMod">The controller class, backpointer, whatever you call it.</param>
		/// <param name="plPath">The PL Path object. Holds the screen type and TreeView path.</param>
		/// <param name="plDelegates">Some delegates for accessing Status bars and stuff.</param>
		/// <param name="xm8State">The Open Ixrerio State object.</param>
		public void Initialize(
			PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, Ixrerio.Interface.ITables.IXm8State xm8State)
		{
			// Call functions in the derived screen class that will hook up
			// the screen class function to the events.  Do this here.
			// Do this first, because the base class Initialize() calls Populate() (if the state is valid).
			// The Populate() can fire "re-populate" events.
			SetInheritedEvents();
		
			// Do the base initialization.
			base.Initialize(xm8State);
            PopulateContextMenuStrips();

            // _allStop stays true until a derived screen clears it, so no fill loop runs during
            // setup.
            _allStop = true;

			_plDataMod = plDataMod;
			_readOnly = this._plDataMod.IsReadOnly || !this._plDataMod.UserCanModify;
			_ctxt = new CtlContexts(plDataMod);

			_plPath = plPath;
			_restoreState = (_plPath.ScreenState != null);

			_plDelegates = plDelegates;

			// Reset the status bar.
			_plDelegates.StatusMsg("");

			// Set the docking value of this user control.
			this.Dock = DockStyle.Fill;

			// This tells the derived class what screen type I am.
			// Must set this before fetching data.
			this.Tag = _plPath.ScrType;

            _timer.Interval = 100;

            _pasteCmpResolution = new AskPasteQuestionCmp(this.PasteCmpResolution);
            _pasteSptResolution = new AskPasteQuestionSpt(this.PasteSptResolution);
            _pasteResolution = new ConflictResolutionFunc(this.PasteResolution);

            _prog = new Progress();
            // The owner is the parent form at the time of this call. If the control is not yet
            // parented, this is null.
            _prog.Owner = ParentForm;
			EmptyCmpProg = new ComponentModifyProgressNotify(EmptyCmpProgress);
            EmptySptProg = new SupportingEventModifyProgressNotify(EmptySptProgress);

            MAX_RATE_DEC = 3;
            MAX_RATE_DIG = 3;
            MAX_AMT_DEC = 3;
            MAX_AMT_DIG = 9;
		}

        private void PopulateContextMenuStrips()
        {
            _gridMenu.Items.Clear();
            _gridMenu.Items.AddRange(new ToolStripItem[] {
                _miDuplicate,
                _miCut,
                _miCopy,
                _miPaste,
                _miDelete,
                _miCount,
                _miSelect,
                _miInvert,
                _miPrintBreak,
                _miPrint,
                _miPrintPreview,
                _miSendBreak,
                _miExcel});


            _textBoxMenu.Items.Clear();
            _textBoxMenu.Items.AddRange(new ToolStripItem[] {
                _tbmiCut,
                _tbmiCopy,
                _tbmiPaste,
		        _tbmiDelete });
            // The spell-check entry is added to the menu only when that feature is available.
            if (Xm8State.IsAvailable(AvailableEnum.SpellChecker))
            {
                _textBoxMenu.Items.AddRange(new ToolStripItem[] {
                    _tbmiSep1,
                    _tbmiSpellChk });
            }
        }

		public virtual void SwitchScreen(PLPath plPath)
		{
			_plPath = plPath;
			GetFreshData();
		}

		/// <summary>
		/// Overrideable function. Does a Get Fresh Data.
		/// </summary>
		public virtual void GetFreshData()
		{
		}

		/// <summary>
		/// Overrideable function.
		/// </summary>
		public virtual void DoScreenCmds()
		{
		}

		/// <summary>
		/// Overrideable function. Set the screen read only.
		/// </summary>
		public virtual void SetReadOnly()
		{
		}

		/// <summary>
		/// Function to be overridden in derived classes to
		/// bind functions in the derived class to the events.
		/// </summary>
		protected virtual void SetInheritedEvents()
		{
			// Nothing to do here for base class.
		}

        #region IDisposable Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
				// This is set first so that the idle handler stops starting the timer while
				// members are being disposed.
				_disposing = true;

			    if (_textBoxMenu != null) _textBoxMenu.Dispose();
                if (_textEdit != null) _textEdit.Dispose();
                if (_rateEdit != null) _rateEdit.Dispose();
                if (_textROEdit != null) _textROEdit.Dispose();
                if (_checkEdit != null) _checkEdit.Dispose();
                if (_dollarEdit != null) _dollarEdit.Dispose();
                if (_plRepository != null) _plRepository.Dispose();

                if (_emptyMenu != null) _emptyMenu.Dispose();
                
                if (_gridPrinting != null) _gridPrinting.Dispose();

                if (_timer != null)
                {
                    _timer.Stop();
                    // The handler is removed before disposal so that a pending tick cannot call
                    // into the disposed screen.
                    _timer.Elapsed -= new ElapsedEventHandler(_timer_Elapsed);
                    _timer.Dispose();
                }
				if (_ctxt != null)
				{
					_ctxt.CloseAll();
					_ctxt.Dispose();
					_ctxt = null;
				}
                if (_dupFrm != null)
                {
                    _dupFrm.Dispose();
                    _dupFrm = null;
                }
                if (_modFrm != null)
                {
                    _modFrm.Dispose();
                    _modFrm = null;
                }
                if (_prog != null)
                {
                    _prog.Dispose();
                    _prog = null;
                }

                if (_speller != null)
                {
                    _speller.MisspelledWord -= new Spelling.MisspelledWordEventHandler(this._speller_MisspelledWord);
                    _speller.EndOfText -= new Spelling.EndOfTextEventHandler(this._speller_EndOfText);
                    _speller.DoubledWord -= new Spelling.DoubledWordEventHandler(this._speller_DoubledWord);

                    _speller.Dispose();
                    _speller = null;
                }

				if (_toolTip != null)
				{
					_toolTip.RemoveAll();
					_toolTip.Dispose();
				}

                if (components != null)
                    components.Dispose();

				// Clear this out to clean up leaks
				_pasteCmpResolution = null;
				_pasteSptResolution = null;
                _pasteResolution = null;
				_plDataMod = null;
                _plDelegates = null;
                _plPath = null;
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer Code
		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PLScreen));
            this._plRepository = new DevExpress.XtraEditors.Repository.PersistentRepository();
            this._textEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._textBoxMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._tbmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this._tbmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._tbmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this._tbmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._tbmiSep1 = new System.Windows.Forms.ToolStripSeparator();
            this._tbmiSpellChk = new System.Windows.Forms.ToolStripMenuItem();
            this._rateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._dollarEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._textROEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._checkEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._emptyMenu = new System.Windows.Forms.ContextMenu();
            this._timer = new System.Timers.Timer();
            this._placeHolder = new System.Windows.Forms.Label();
            this._gridMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._miDuplicate = new System.Windows.Forms.ToolStripMenuItem();
            this._miCut = new System.Windows.Forms.ToolStripMenuItem();
            this._miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this._miPaste = new System.Windows.Forms.ToolStripMenuItem();
            this._miDelete = new System.Windows.Forms.ToolStripMenuItem();
            this._miCount = new System.Windows.Forms.ToolStripMenuItem();
            this._miSelect = new System.Windows.Forms.ToolStripMenuItem();
            this._miInvert = new System.Windows.Forms.ToolStripMenuItem();
            this._miPrintBreak = new System.Windows.Forms.ToolStripSeparator();
            this._miPrint = new System.Windows.Forms.ToolStripMenuItem();
            this._miPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this._miSendBreak = new System.Windows.Forms.ToolStripSeparator();
            this._miExcel = new System.Windows.Forms.ToolStripMenuItem();
            this._gridPrinting = new Core.UI.Reporting.GridPrinting();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            this._plscreenDummyMenuStrip = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
            this._textBoxMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
            this._gridMenu.SuspendLayout();
            this._plscreenDummyMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _plRepository
            // 
            this._plRepository.Items.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._textEdit,
            this._rateEdit,
            this._dollarEdit,
            this._textROEdit,
            this._checkEdit});
            // 
            // _textEdit
            // 
            this._textEdit.Name = "_textEdit";
            this._textEdit.Properties.AllowFocused = false;
            this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textEdit.Properties.ContextMenu = null;
            this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            // 
            // _textBoxMenu
            // 
            this._textBoxMenu.Name = "_textBoxMenu";
            this._textBoxMenu.Size = new System.Drawing.Size(151, 120);
            this._textBoxMenu.Opened += new System.EventHandler(this._textBoxMenu_Opened);
            // 
            // _tbmiCut
            // 
            this._tbmiCut.Name = "_tbmiCut";
            this._tbmiCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this._tbmiCut.Size = new System.Drawing.Size(150, 22);
            this._tbmiCut.Text = "Cu&t";
            this._tbmiCut.Click += new System.EventHandler(this._tbmiCut_Click);
            // 
            // _tbmiCopy
            // 
            this._tbmiCopy.Name = "_tbmiCopy";
            this._tbmiCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this._tbmiCopy.Size = new System.Drawing.Size(150, 22);
            this._tbmiCopy.Text = "&Copy";
            this._tbmiCopy.Click += new System.EventHandler(this._tbmiCopy_Click);
            // 
            // _tbmiPaste
            // 
            this._tbmiPaste.Name = "_tbmiPaste";
            this._tbmiPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this._tbmiPaste.Size = new System.Drawing.Size(150, 22);
            this._tbmiPaste.Text = "&Paste";
            this._tbmiPaste.Click += new System.EventHandler(this._tbmiPaste_Click);
            // 
            // _tbmiDelete
            // 
            this._tbmiDelete.Name = "_tbmiDelete";
            this._tbmiDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this._tbmiDelete.Size = new System.Drawing.Size(150, 22);
            this._tbmiDelete.Text = "&Delete";
            this._tbmiDelete.Click += new System.EventHandler(this._tbmiDelete_Click);
            // 
            // _tbmiSep1
            // 
            this._tbmiSep1.Name = "_tbmiSep1";
            this._tbmiSep1.Size = new System.Drawing.Size(147, 6);
            // 
            // _tbmiSpellChk
            // 
            this._tbmiSpellChk.Name = "_tbmiSpellChk";
            this._tbmiSpellChk.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this._tbmiSpellChk.Size = new System.Drawing.Size(150, 22);
            this._tbmiSpellChk.Text = "&Spell Check";
            this._tbmiSpellChk.Click += new System.EventHandler(this._tbmiSpellChk_Click);
            // 
            // _rateEdit
            // 
            this._rateEdit.Name = "_rateEdit";
            this._rateEdit.Properties.AllowFocused = false;
            this._rateEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._rateEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._rateEdit.Properties.ContextMenu = null;
            this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
            this._rateEdit.Properties.FormatString = "0.000";
            this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            this._rateEdit.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._rateEdit_ValueChanging);
            // 
            // _dollarEdit
            // 
            this._dollarEdit.Name = "_dollarEdit";
            this._dollarEdit.Properties.AllowFocused = false;
            this._dollarEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._dollarEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._dollarEdit.Properties.ContextMenu = null;
            this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
            this._dollarEdit.Properties.FormatString = "0.00";
            this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            this._dollarEdit.ValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this._dollarEdit_ValueChanging);
            // 
            // _textROEdit
            // 
            this._textROEdit.Name = "_textROEdit";
            this._textROEdit.Properties.AllowFocused = false;
            this._textROEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._textROEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._textROEdit.Properties.ContextMenu = null;
            this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
            this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
            this._textROEdit.Properties.ReadOnly = true;
            this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            // 
            // _checkEdit
            // 
            this._checkEdit.Name = "_checkEdit";
            this._checkEdit.Properties.AllowFocused = false;
            this._checkEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
            | DevExpress.XtraEditors.Controls.BorderSide.Right) 
            | DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
            this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Center;
            this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
            this._checkEdit.Properties.ContextMenu = this._emptyMenu;
            this._checkEdit.Properties.ContextMenuStrip = null;
            this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
            this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
            // 
            // _timer
            // 
            this._timer.AutoReset = false;
            this._timer.SynchronizingObject = this;
            this._timer.Elapsed += new System.Timers.ElapsedEventHandler(this._timer_Elapsed);
            // 
            // _placeHolder
            // 
            this._placeHolder.Enabled = false;
            this._placeHolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._placeHolder.Location = new System.Drawing.Point(598, 438);
            this._placeHolder.Name = "_placeHolder";
            this._placeHolder.Size = new System.Drawing.Size(1, 1);
            this._placeHolder.TabIndex = 46;
            // 
            // _gridMenu
            // 
            this._gridMenu.Name = "_gridMenu";
            this._gridMenu.Size = new System.Drawing.Size(180, 280);
            this._gridMenu.Opened += new System.EventHandler(this._gridMenu_Opened);
            // 
            // _miDuplicate
            // 
            this._miDuplicate.Name = "_miDuplicate";
            this._miDuplicate.Size = new System.Drawing.Size(179, 22);
            this._miDuplicate.Text = "Duplicate";
            this._miDuplicate.Click += new System.EventHandler(this._miDuplicate_Click);
            // 
            // _miCut
            // 
            this._miCut.Name = "_miCut";
            this._miCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this._miCut.Size = new System.Drawing.Size(179, 22);
            this._miCut.Text = "Cut";
            this._miCut.Click += new System.EventHandler(this._miCut_Click);
            // 
            // _miCopy
            // 
            this._miCopy.Name = "_miCopy";
            this._miCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this._miCopy.Size = new System.Drawing.Size(179, 22);
            this._miCopy.Text = "Copy";
            this._miCopy.Click += new System.EventHandler(this._miCopy_Click);
            // 
            // _miPaste
            // 
            this._miPaste.Name = "_miPaste";
            this._miPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this._miPaste.Size = new System.Drawing.Size(179, 22);
            this._miPaste.Text = "Paste";
            this._miPaste.Click += new System.EventHandler(this._miPaste_Click);
            // 
            // _miDelete
            // 
            this._miDelete.Name = "_miDelete";
            this._miDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this._miDelete.Size = new System.Drawing.Size(179, 22);
            this._miDelete.Text = "Delete";
            this._miDelete.Click += new System.EventHandler(this._miDelete_Click);
            // 
            // _miCount
            // 
            this._miCount.Name = "_miCount";
            this._miCount.Size = new System.Drawing.Size(179, 22);
            this._miCount.Text = "Ite&m Count...";
            this._miCount.Click += new System.EventHandler(this._miCount_Click);
            // 
            // _miSelect
            // 
            this._miSelect.Name = "_miSelect";
            this._miSelect.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this._miSelect.Size = new System.Drawing.Size(179, 22);
            this._miSelect.Text = "Selec&t All";
            this._miSelect.Click += new System.EventHandler(this._miSelect_Click);
            // 
            // _miInvert
            // 
            this._miInvert.Name = "_miInvert";
            this._miInvert.Size = new System.Drawing.Size(179, 22);
            this._miInvert.Text = "&Invert Selection";
            this._miInvert.Click += new System.EventHandler(this._miInvert_Click);
            // 
            // _miPrintBreak
            // 
            this._miPrintBreak.Name = "_miPrintBreak";
            this._miPrintBreak.Size = new System.Drawing.Size(176, 6);
            // 
            // _miPrint
            // 
            this._miPrint.Name = "_miPrint";
            this._miPrint.Size = new System.Drawing.Size(179, 22);
            this._miPrint.Text = "Print List...";
            this._miPrint.Click += new System.EventHandler(this._miPrint_Click);
            // 
            // _miPrintPreview
            // 
            this._miPrintPreview.Name = "_miPrintPreview";
            this._miPrintPreview.Size = new System.Drawing.Size(179, 22);
            this._miPrintPreview.Text = "Print Preview...";
            this._miPrintPreview.Click += new System.EventHandler(this._miPrintPreview_Click);
            // 
            // _miSendBreak
            // 
            this._miSendBreak.Name = "_miSendBreak";
            this._miSendBreak.Size = new System.Drawing.Size(176, 6);
            // 
            // _miExcel
            // 
            this._miExcel.Name = "_miExcel";
            this._miExcel.Size = new System.Drawing.Size(179, 22);
            this._miExcel.Text = "Send T&o Excel";
            this._miExcel.Click += new System.EventHandler(this._miExcel_Click);
            // 
            // _gridPrinting
            // 
            this._gridPrinting.GridView = null;
            this._gridPrinting.SecondaryView = null;
            // 
            // _plscreenDummyMenuStrip
            // 
            this._plscreenDummyMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this._tbmiCut,
            this._tbmiCopy,
            this._tbmiPaste,
            this._tbmiDelete,
            this._tbmiSep1,
            this._tbmiSpellChk,
            this._miDuplicate,
            this._miCut,
            this._miCopy,
            this._miPaste,
            this._miDelete,
            this._miCount,
            this._miSelect,
            this._miInvert,
            this._miPrintBreak,
            this._miPrint,
            this._miPrintPreview,
            this._miSendBreak,
            this._miExcel});
            this._plscreenDummyMenuStrip.Location = new System.Drawing.Point(5, 5);
            this._plscreenDummyMenuStrip.Name = "_plscreenDummyMenuStrip";
            this._plscreenDummyMenuStrip.Size = new System.Drawing.Size(590, 24);
            this._plscreenDummyMenuStrip.TabIndex = 47;
            this._plscreenDummyMenuStrip.Text = "menuStrip1";
            this._plscreenDummyMenuStrip.Visible = false;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(113, 20);
            this.toolStripMenuItem1.Text = "toolStripMenuItem1";
            // 
            // PLScreen
            // 
            this.AutoScrollMargin = new System.Drawing.Size(5, 5);
            this.Controls.Add(this._plscreenDummyMenuStrip);
            this.Controls.Add(this._placeHolder);
            this.Name = "PLScreen";
            this.Padding = new System.Windows.Forms.Padding(5);
            this.Size = new System.Drawing.Size(600, 440);
            ((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
            this._textBoxMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
            this._gridMenu.ResumeLayout(false);
            this._plscreenDummyMenuStrip.ResumeLayout(false);
            this._plscreenDummyMenuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion Designer Code

		#region functions

		#region core status handling

		protected LaborEfficienciesType LaborEfficiency
		{
			get { return _plDelegates.GetLaborEfficiencies(); }
			set { _plDelegates.SetLaborEfficiencies(value); }
		}

		public void Die()
		{
			_allStop = true;
			_die = true;
		}

		public virtual bool WillClose()
		{
			_allStop = true;
			return true;
		}
		#endregion core status handling

		#region Progress dialog notification methods

		private static void EmptyCmpProgress(COMPONENT_MODIFY_STEP step, int processedCount, int totalCount)
		{
		}

		private static void EmptySptProgress(SUPPORTING_EVENT_MODIFY_STEP step, int processedCount, int totalCount)
		{
		}

		#endregion Progress dialog notification methods

		#region Grid helpers

		/// <summary>
		/// Helper function to fill in the Item grid.
		/// </summary>
		protected void FillCmpSptItemTable(
			GridView itemView,
			GridControl itemTable,
			Button editItem,
			List<Ixrerio.Data.ProjPLShared.SmItem> itemList,
			string div,
			ItmAct_Filter filter)
		{
			DateTime prev = DateTime.Now;
			TimeSpan span = new TimeSpan(0, 0, 0, 0, 500);

			// Fill the display list, show the item list periodically.
			Application.DoEvents();
			// The loop keeps going while a temporary context is open, or while the last open
			// reported NotFound. A NotFound entry is passed over without being added.
			while ((TmpCtxt() || ((_lastRes != null) && _lastRes._errorNumber == ContextResult.ErrorNumber.NotFound)) && !_allStop)
			{
				if (TmpCtxt())
				{
					ItmAct_Context ia = _plDataMod.GetItmAct(_ctxt._temp);
					string itemCode = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(ia.Cat, ia.Sel));
					itemList.Add(new SmItem(itemCode, Xm8State.Translator.ActCodeToDisplay(ia.Act), Xm8State.Translator.ItemDescToDisplay(ia.Cat, ia.Sel, ia.Desc), ia.Price));
				}

				_lastRes = _plDataMod.OpenNextItmAct(ref _ctxt._temp, filter);
				DateTime curr = DateTime.Now;
				TimeSpan diff = curr - prev;
				// The grid is redrawn at most about every 500 ms while loading, so large lists
				// show progress without a refresh per row.
				if (diff > span)
				{
					// Set the data source.
					if (itemList.Count > 0) itemTable.DataSource = itemList;

					// Refresh the display.
					itemTable.RefreshDataSource();

					// Must DoEvents in order to re-draw the grid.
					Application.DoEvents();

					prev = curr;
				}
			}
			_ctxt.CloseTemp();

			// If anything is there put it in the output table.
			if (!_allStop && !_die)
			{
				if (itemList.Count > 0)
				{
					itemTable.DataSource = itemList;
					editItem.Enabled = true;
				}
				else
				{
					editItem.Enabled = false;
				}
				itemTable.RefreshDataSource();

				// Move to the first row and select that row.
				if (itemList.Count > 0)
				{
					itemView.MoveFirst();
					itemView.ResetFocusedRow();
					itemView.SelectRow(itemView.FocusedRowHandle);
				}
			}
		}
		#endregion Grid helpers

		#region Paste Handling

		public bool PasteNonItemsToPL(TransferContainerDoc doc)
		{
			// Get out if readonly.
			if (_readOnly) return false;

			// The non-component lists are pasted first, before components and supporting events.
			// Each list is pasted only when it holds entries.
			if (doc.Jurisdictions.Count > 0)
			{
				_plDataMod.PasteJuris(doc, _pasteResolution);
			}
			if (doc.SalesTaxItemLists.Count > 0)
			{
				_plDataMod.PasteTaxList(doc, _pasteResolution);
			}
			if (doc.Categories.Count > 0)
			{
				_plDataMod.PasteCat(doc, _pasteResolution);
			}

			// Paste Components.
			_pasteAll = false;
			_priceAll = false;
            _pasteRes = DuplicateResolutionAnswer.Clone;
			_pasteKeepPrices = false;
			if (doc.Components.MaterialComponents.Count > 0)
			{
				_plDataMod.PasteCmpMat(doc, _pasteCmpResolution);
			}
			if (doc.Components.LaborComponents.Count > 0)
			{
				_plDataMod.PasteCmpLab(doc, _pasteCmpResolution);
			}
			if (doc.Components.EquipmentComponents.Count > 0)
			{
				_plDataMod.PasteCmpEqu(doc, _pasteCmpResolution);
			}

			// Paste Supporting Events.
			_pasteAll = false;
			_priceAll = false;
            _pasteRes = DuplicateResolutionAnswer.Clone;
			_pasteKeepPrices = false;
			if (doc.SupportingEvents.MaterialSupportingEvents.Count > 0)
			{
				_plDataMod.PasteSptMat(doc, _pasteSptResolution);
			}
			if (doc.SupportingEvents.LaborSupportingEvents.Count > 0)
			{
				_plDataMod.PasteSptLab(doc, _pasteSptResolution);
			}
			if (doc.SupportingEvents.EquipmentSupportingEvents.Count > 0)
			{
				_plDataMod.PasteSptEqu(doc, _pasteSptResolution);
			}

			// Paste Labor Minimums
			if (doc.Minimums.GetCount() > 0)
			{
				_plDataMod.PasteLbrMin(doc, _pasteResolution);
			}
			return true;
		}

		/// <summary>
		/// AutoReset is false, so each tick fires once. A RestartWait during the wait uses up one
		/// tick, and the idle handler then starts the timer again before DoCmds is allowed to run.
		/// </summary>
		private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!_restartedWait)
            {
                _doneWaiting = true;
            }
            else
            {
                _restartedWait = false;
            }
        }

        protected void RestartWait()
        {
            _restartedWait = true;
        }

		protected bool CurrCtxt()
		{
			return (_ctxt._current != -1);
		}

		protected bool PrimCtxt()
		{
			return (_ctxt._primary != -1);
		}

		protected bool SecCtxt()
		{
			return (_ctxt._secondary != -1);
		}

		protected bool TerCtxt()
		{
			return (_ctxt._tertiary != -1);
		}

		protected bool TmpCtxt()
		{
			return (_ctxt._temp != -1);
		}

		protected bool IsCtxtValid(int ctxt)
		{
			return (ctxt != -1);
		}

		protected ContextResult CloseCtxt(ref int ctxt)
		{
			if (ctxt != -1)
			{
				return _plDataMod.Close(ref ctxt);
			}
			return null;
		}

        protected virtual void _rateEdit_ValueChanging(object sender, ChangingEventArgs e)
        {
            string newValue = e.NewValue.ToString();
            int len = newValue.Length;
            // An empty entry becomes 0.0 instead of being rejected, so clearing the cell leaves a
            // zero rate.
            if (len == 0)
            {
                e.NewValue = 0.0;
                return;
            }

            string sep = NumFmt.PercentDecimalSeparator;
            int esize1 = newValue.IndexOf(sep);
            int esize2 = newValue.LastIndexOf(sep);
            // The value is rejected if it holds more than one separator, more than MAX_RATE_DIG
            // digits before the separator, or more than MAX_RATE_DEC digits after it. With 3 and
            // 3, "12.345" passes, while "1234" and "1.2345" are cancelled.
            if ((esize1 != esize2)
                || ((esize1 < 0) && (len > MAX_RATE_DIG))
                || (esize1 > MAX_RATE_DIG)
                || ((esize1 >= 0) && (((len - esize1) - 1) > MAX_RATE_DEC)))
            {
                e.Cancel = true;
                return;
            }
            for (int i = 0; i < newValue.Length; ++i )
            {
                // Any character that is not a digit must occur in the separator string, otherwise
                // the change is cancelled. This rejects a minus sign and group separators.
                if (!char.IsDigit(newValue[i]))
                {
                    if (sep.IndexOf(newValue[i]) < 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        protected virtual void _dollarEdit_ValueChanging(object sender, ChangingEventArgs e)
        {
            string newValue = e.NewValue.ToString();
            int len = newValue.Length;
            // An empty amount becomes 0.0 rather than being rejected.
            if (len == 0)
            {
                e.NewValue = 0.0;
                return;
            }

            string sep = NumFmt.CurrencyDecimalSeparator;
            int esize1 = newValue.IndexOf(sep);
            int esize2 = newValue.LastIndexOf(sep);
            // This is the same rule as the rate editor, using the currency separator and the
            // amount limits. With 9 and 3, "123456789.125" passes, while "1234567890" is
            // cancelled.
            if ((esize1 != esize2)
                || ((esize1 < 0) && (len > MAX_AMT_DIG))
                || (esize1 > MAX_AMT_DIG)
                || ((esize1 >= 0) && (((len - esize1) - 1) > MAX_AMT_DEC)))
            {
                e.Cancel = true;
                return;
            }
            for (int i = 0; i < newValue.Length; ++i)
            {
                if (!char.IsDigit(newValue[i]))
                {
                    if (sep.IndexOf(newValue[i]) < 0)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

		/// <summary>
		/// Sets the focused control in the screen.
		/// </summary>
		/// <param name="ctlName"></param>
		public virtual void SetFocusControl(string ctlName)
		{
			Control ctl = PLCommon.FindControl(base.Controls, ctlName);
			if (ctl != null)
			{
				ctl.Focus();
			}
		}

		/// <summary>
		/// Function to store the screen state so that it can be
		/// re-established after an operation.
		/// </summary>
		public virtual void PrepareUndo()
		{
			// Get the current Screen state.
			GetScreenState();

			// Create this guy, but set the focused control before we restore it
			// after the undo.
			PLPath newPath = new PLPath(_plDataMod, _plPath.TreePath, _plPath.ScrType);
	
			// The state is cloned, so later screen changes do not alter what the undo restores.
			if ((_plPath.ScreenState != null) && (_plPath.ScreenState is PLScrState))
			{
				newPath.ScreenState = ((PLScrState)_plPath.ScreenState).Clone();
			}

			// Set it on the undo list.
			_plDataMod.SetUndoListExtraData(newPath);
		}

		#region Delete/Delete/Delete/Delete/Delete/Delete/Delete

		/// <summary>
		/// This is a working placeholder until this can be overridden in the
		/// derived classes as it should. The function doesn't really do anything
		/// in this class but it's here to act as a "template" for the derived
		/// class function.
		/// </summary>
		protected virtual void DoCmds()
		{
		}

		/// <summary>
		/// This is another placeholder function. It doesn't really do anything
		/// in this class but it's here to act as a "template" for the derived class
		/// function.
		/// </summary>
		protected virtual void CloseCmpCtxt(bool cancelChanges)
		{
		}

		/// <summary>
		/// And one more...
		/// </summary>
		/// <param name="cancelChanges"></param>
		protected virtual void CloseLbrMinCtxt(bool cancelChanges)
		{
		}

		/// <summary>
		/// And the last one...
		/// </summary>
		/// <param name="cancelChanges"></param>
		protected virtual void CloseSptCtxt(bool cancelChanges)
		{
		}

		/// <summary>
		/// Progress worker for a delete. It sends the codes to the matching division delete, and an
		/// empty list or an unknown division returns false without changes.
		/// </summary>
		protected bool DelProgress(bool cmp, string div, List<string> codes, bool keepPrices)
		{
			// If nothing old, get out here.
			if (codes.Count == 0) return false;

			if (cmp)
			{
				switch (div)
				{
					case "L":
						return _plDataMod.DeleteCmpLab(_prog.CmpProg, codes, keepPrices);
					case "M":
						return _plDataMod.DeleteCmpMat(_prog.CmpProg, codes, keepPrices);
					case "E":
						return _plDataMod.DeleteCmpEqu(_prog.CmpProg, codes, keepPrices);
				}
			}
			else
			{
				switch (div)
				{
					case "L":
						return _plDataMod.DeleteSptLab(_prog.SptProg, codes, keepPrices);
					case "M":
						return _plDataMod.DeleteSptMat(_prog.SptProg, codes, keepPrices);
					case "E":
						return _plDataMod.DeleteSptEqu(_prog.SptProg, codes, keepPrices);
				}
			}
			return false;
		}

		protected virtual bool ModProgress(bool cmp, string div, List<string> codes, bool keepPrices)
		{
			return true;
		}

		protected bool PrepProgress(bool cmp, string div, string code, bool keepPrices, bool del)
		{
			List<string> codes = new List<string>();

			codes.Add(code);
			return PrepProgress(cmp, div, codes, keepPrices, del);
		}

		/// <summary>
		/// Builds the status text, runs the delete or modify worker inside the modal progress
		/// dialog, and returns true only for a DialogResult of OK. The parent form stays disabled
		/// until DoneProgress runs.
		/// </summary>
		protected bool PrepProgress(bool cmp, string div, List<string> codes, bool keepPrices, bool del)
		{
			string job;
			// A single code names the item in the message. Any other count uses the generic plural
			// message.
			if (codes.Count != 1)
			{
				job = cmp ? (del ? RS.PL_CONTROLS_DEL_COMPS : RS.PL_CONTROLS_MOD_COMPS) : (del ? RS.PL_CONTROLS_DEL_SUP_EVS : RS.PL_CONTROLS_MOD_SUP_EVS);
			}
			else
			{
				string item = cmp ? Xm8State.Translator.CmpCodeToDisplay(div, codes[0]) : Xm8State.Translator.SptCodeToDisplay(div, codes[0]);
				job = cmp ? (del ? RS.PL_CONTROLS_DEL_COMP(item) : RS.PL_CONTROLS_MOD_COMP(item)) : (del ? RS.PL_CONTROLS_DEL_SUP_EV_(item) : RS.PL_CONTROLS_MOD_SUP_EV_(item));
			}
			_plDelegates.StatusMsg(job);

			// Setup and show the progress dialog.
			StartDelegate deleg;
			if (del)
			{
				deleg = new StartDelegate(this.DelProgress);
			}
			else
			{
				deleg = new StartDelegate(this.ModProgress);
			}

			_prog.Reset(job, deleg, cmp, div, codes, keepPrices);

			// Disable the main form until this is done.
			if (ParentForm != null)
			{
				ParentForm.Enabled = false;
			}

			return (_prog.ShowDialog(this) == DialogResult.OK);
		}

        private bool DoAnyItemsUseCmp(string div, string cmp)
        {
            switch (div)
            {
                case "L":
                    return _plDataMod.DoAnyItemsUseLabCmp(cmp);
                case "M":
                    return _plDataMod.DoAnyItemsUseMatCmp(cmp);
                case "E":
                    return _plDataMod.DoAnyItemsUseEquCmp(cmp);
            }
            return false;
        }

        protected bool DelCmp(GridView gridView, string div, List<string> codes, ref bool keepPrices)
        {
            if (_modFrm == null)
            {
                _modFrm = new ModifyCmpSpt();
                _modFrm.Initialize(_plDataMod, Xm8State);
            }

            // Don't want any ongoing actions now.
            CloseCmpCtxt(true);

            // Get the selected rows.
            int[] sel_rows;
            int num_selected_rows, orig_last_row;
            if (!PLCommon.GetGridSel(gridView, out sel_rows, out num_selected_rows, out orig_last_row))
            {
                return false;
            }

            List<int> delRows = new List<int>();
            codes.Clear();
            List<string> emptyCmp = new List<string>();
            // A stored keep-prices preference means no item needs the dialog, and every code goes
            // into one batch delete.
            bool keepAll = (_plDelegates.GetKeepPrices() != KeepUnitPrices.NotSet);
            bool done = false;
            // The screen state is captured before the undo group opens, so an undo can restore
            // focus.
            PrepareUndo();
            // All deletes from this selection share one undo group. UndoGroupEnd must run on every
            // path that gets past GetGridSel.
            _plDataMod.UndoGroupBegin(true);

            // Loop through the selection and see if there is a need to post the message.
            for (int idx = 0; ((idx < num_selected_rows) && !done); ++idx)
            {
                // Is this the last one in the group? Skip this on each loop.
                bool notLast = (idx != (num_selected_rows - 1));

                // Grab the item and tie it off.
                Comp cmpObj = (Comp)gridView.GetRow(sel_rows[idx]);
                string cmpCodeKey = Xm8State.Translator.CmpCodeFromDisplay(div, cmpObj.CmpCode);

                // Must I worry about components?
                if (!keepAll)
                {
                    // Need to post the message to remember anything?
                    if (DoAnyItemsUseCmp(div, cmpCodeKey))
                    {
                        _modFrm.SetCmpSpt(cmpCodeKey, Core.Data.DivType.GetDivTypeEnum(div), ModCmpSptType.DelCmp, Xm8State, 0.0, notLast);
                        DialogResult res = _modFrm.ShowDialog(ParentForm);
                        switch (res)
                        {
                            case DialogResult.Cancel:
                                // Go to the next one.
                                break;

                            case DialogResult.OK:
                                // A specific selection.
                                codes.Clear();
                                codes.Add(cmpCodeKey);
                                RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
                                keepPrices = _modFrm.KeepPrices;
                                // An OK answer deletes this one component at once. Its row is
                                // marked for removal only if the progress dialog returns OK.
                                if (PrepProgress(true, div, cmpCodeKey, keepPrices, true)) delRows.Add(sel_rows[idx]);
                                DoneProgress(_prog);
                                codes.Clear();
                                break;

                            case DialogResult.Yes:
                                // All things from this point forwards.
                                RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
                                codes.Clear();
                                codes.Add(cmpCodeKey);
                                // A Yes answer queues this code for the batch delete. Later rows
                                // skip the dialog because keepAll is now true.
                                delRows.Add(sel_rows[idx]);
                                keepAll = true;
                                break;

                            case DialogResult.Abort:
                                // Stop Now.
                                codes.Clear();
                                done = true;
                                break;
                        }
                    }
                    else
                    {
                        emptyCmp.Add(cmpCodeKey);
                        delRows.Add(sel_rows[idx]);
                    }
                }
                else
                {
                    codes.Add(cmpCodeKey);
                    delRows.Add(sel_rows[idx]);
                }
            }

            // Add in items to delete that are not used.
            if (codes.Count > 0)
            {
                // Usually the preference was just stored by RemChoice. When Remember was unchecked
                // it is NotSet, and the last dialog answer is used instead.
                switch (_plDelegates.GetKeepPrices())
                {
                    case KeepUnitPrices.NotSet:
                        keepPrices = _modFrm.KeepPrices;
                        break;
                    case KeepUnitPrices.KeepPrices:
                        keepPrices = true;
                        break;
                    case KeepUnitPrices.ChangePrices:
                    default:
                        keepPrices = false;
                        break;
                }
                PrepProgress(true, div, codes, keepPrices, true);
                DoneProgress(_prog);
                codes.Clear();
            }

            if (emptyCmp.Count > 0)
            {
                switch (div)
                {
                    case "L":
                        _plDataMod.DeleteCmpLab(EmptyCmpProg, emptyCmp, false);
                        break;
                    case "M":
                        _plDataMod.DeleteCmpMat(EmptyCmpProg, emptyCmp, false);
                        break;
                    case "E":
                        _plDataMod.DeleteCmpEqu(EmptyCmpProg, emptyCmp, false);
                        break;
                }
            }
            _plDataMod.UndoGroupEnd();

            // Reset the selection and Post the code to delete it from the components grid.
            gridView.ClearSelection();
            gridView.FocusedRowHandle = 0;
            // When nothing was deleted, the remembered row moves up one so the focus lands on a
            // row that exists.
            if ((delRows.Count == 0) && (orig_last_row > 0) && (orig_last_row < gridView.RowCount))
            {
                --orig_last_row;
            }
            PLCommon.PostDelSel(gridView, orig_last_row, delRows);
            return true;
        }

        private bool DoAnyItemsUseSpt(string div, string spt)
        {
            switch (div)
            {
                case "L":
                    return _plDataMod.DoAnyItemsUseLabSpt(spt);
                case "M":
                    return _plDataMod.DoAnyItemsUseMatSpt(spt);
                case "E":
                    return _plDataMod.DoAnyItemsUseEquSpt(spt);
            }
            return false;
        }

        protected bool DelSpt(GridView gridView, string div, List<string> codes, ref bool keepPrices)
        {
            if (_modFrm == null)
            {
                _modFrm = new ModifyCmpSpt();
                _modFrm.Initialize(_plDataMod, Xm8State);
            }

            // Don't want any ongoing actions now.
            CloseSptCtxt(true);

            // Get the selected rows.
            int[] sel_rows;
            int num_selected_rows, orig_last_row;
            if (!PLCommon.GetGridSel(gridView, out sel_rows, out num_selected_rows, out orig_last_row))
            {
                return false;
            }

            List<int> delRows = new List<int>();
            codes.Clear();
            List<string> emptySpt = new List<string>();
            bool keepAll = (_plDelegates.GetKeepPrices() != KeepUnitPrices.NotSet);
            bool done = false;
            PrepareUndo();

            // Loop through the selection and see if there is a need to post the message.
            gridView.ClearSelection();
            gridView.FocusedRowHandle = 0;
            _plDataMod.UndoGroupBegin(true);
            for (int idx = 0; ((idx < num_selected_rows) && !done); ++idx)
            {
                // Is this the last one in the group? Skip this on each loop.
                bool notLast = (idx != (num_selected_rows - 1));

                // Grab the item and tie it off.
                string sptCode = (div == "L") ?
                    ((SupEvLab)gridView.GetRow(sel_rows[idx])).SptCode :
                    ((SupEv)gridView.GetRow(sel_rows[idx])).SptCode;

                string sptCodeKey = Xm8State.Translator.SptCodeFromDisplay(div, sptCode);

                // Do I have to ask?
                if (!keepAll)
                {
                    // Need to post the message to remember anything?
                    if (DoAnyItemsUseSpt(div, sptCodeKey))
                    {
                        _modFrm.SetCmpSpt(sptCodeKey, Core.Data.DivType.GetDivTypeEnum(div), ModCmpSptType.DelSpt, Xm8State, 0.0, notLast);
                        DialogResult res = _modFrm.ShowDialog(ParentForm);
                        switch (res)
                        {
                            case DialogResult.Cancel:
                                // Go to the next one.
                                break;

                            case DialogResult.OK:
                                // A specific selection.
                                codes.Clear();
                                codes.Add(sptCodeKey);
                                RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
                                keepPrices = _modFrm.KeepPrices;
                                if (PrepProgress(false, div, sptCodeKey, keepPrices, true)) delRows.Add(sel_rows[idx]);
                                DoneProgress(_prog);
                                codes.Clear();
                                break;

                            case DialogResult.Yes:
                                // All things from this point forwards.
                                RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
                                codes.Clear();
                                codes.Add(sptCodeKey);
                                delRows.Add(sel_rows[idx]);
                                keepAll = true;
                                break;

                            case DialogResult.Abort:
                                // Stop Now.
                                codes.Clear();
                                done = true;
                                break;
                        }
                    }
                    else
                    {
                        emptySpt.Add(sptCodeKey);
                        delRows.Add(sel_rows[idx]);
                    }
                }
                else
                {
                    codes.Add(sptCodeKey);
                    delRows.Add(sel_rows[idx]);
                }
            }

            // Add in items to delete that are not used.
            if (codes.Count > 0)
            {
                switch (_plDelegates.GetKeepPrices())
                {
                    case KeepUnitPrices.NotSet:
                        keepPrices = _modFrm.KeepPrices;
                        break;
                    case KeepUnitPrices.KeepPrices:
                        keepPrices = true;
                        break;
                    case KeepUnitPrices.ChangePrices:
                    default:
                        keepPrices = false;
                        break;
                }
                PrepProgress(false, div, codes, keepPrices, true);
                DoneProgress(_prog);
            }

            if (emptySpt.Count > 0)
            {
                switch (div)
                {
                    case "L":
                        _plDataMod.DeleteSptLab(EmptySptProg, emptySpt, false);
                        break;
                    case "M":
                        _plDataMod.DeleteSptMat(EmptySptProg, emptySpt, false);
                        break;
                    case "E":
                        _plDataMod.DeleteSptEqu(EmptySptProg, emptySpt, false);
                        break;
                }
            }

            _plDataMod.UndoGroupEnd();
            PLCommon.PostDelSel(gridView, orig_last_row, delRows);

            return true;
        }
		#endregion Delete/Delete/Delete/Delete/Delete/Delete/Delete

		/// <summary>
		/// Helper function drives timer when idle.
		/// </summary>
		protected void CmpSpt_Idle(object sender, EventArgs e)
		{
            // No further work is started once Dispose has begun, since the timer may already be
            // disposed.
            if (_disposing) return;
			// A running timer means the wait is still in progress. Otherwise DoCmds runs only
			// after a full tick has passed with no restart.
			if (_timer.Enabled) return;
			if (_doneWaiting)
			{
                DoCmds();
                _doneWaiting = false;
			}
			else
			{
				_timer.Start();
			}
		}

		public virtual void CheckRestoreScreenState()
		{
			if (_restoreState)
			{
				// The state is restored once, and the flag is cleared so later calls leave the
				// focus alone.
				SetScreenState();
				_restoreState = false;
			}
		}

		/// <summary>
		/// This function gets you the current state of the screen.
		/// </summary>
		public virtual void GetScreenState()
		{
			// Put the above code into an object and attach it to the PLPath node.
			PLScrState scrState = new PLScrState();

			// Only the name of the focused control is saved, and SetScreenState finds it again by
			// that name.
			scrState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			_plPath.ScreenState = scrState;
			return;
		}

		/// <summary>
		/// This function sets the screen state.
		/// </summary>
		public virtual void SetScreenState()
		{
			// No screen state to set.
			if (_plPath.ScreenState == null)
				return;

			// Has the correct type of extra data attached.
			if (_plPath.ScreenState is PLScrState)
			{
				SetFocusControl(((PLScrState)_plPath.ScreenState).FocusCtl);
				return;
			}
		}

		#endregion core functions

		#region TextBox Context Menu Items

        private void _tbmiCut_Click(object sender, EventArgs e)
        {
            if (_readOnly) return;
            Control ctl = null;
            // The control that opened the menu is used first. Keyboard shortcuts without an open
            // menu fall back to the deepest active control.
            if (((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip != null)
            {
                ctl = ((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip.SourceControl;
            }
            if (ctl == null)
            {
                ctl = GetActiveControl();
            }
            MethodInfo m = ctl.GetType().GetMethod("Cut");
            if (m != null)
            {
                m.Invoke(ctl, null);
            }
        }

        private void _tbmiCopy_Click(object sender, EventArgs e)
        {
            Control ctl = null;
            if (((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip != null)
            {
                ctl = ((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip.SourceControl;
            }
            if (ctl == null)
            {
                ctl = GetActiveControl();
            }
            MethodInfo m = ctl.GetType().GetMethod("Copy");
            if (m != null)
            {
                m.Invoke(ctl, null);
            }
        }

        private void _tbmiPaste_Click(object sender, EventArgs e)
        {
            if (_readOnly) return;
            Control ctl = null;
            if (((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip != null)
            {
                ctl = ((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip.SourceControl;
            }
            if (ctl == null)
            {
                ctl = GetActiveControl();
            }
            // Only the parameterless Paste overload is looked up, because some controls have more
            // than one.
            MethodInfo m = ctl.GetType().GetMethod("Paste", Type.EmptyTypes);
            if (m != null)
            {
                m.Invoke(ctl, null);
            }
        }

        private void _tbmiDelete_Click(object sender, EventArgs e)
        {
            if (_readOnly) return;
            Control ctl = null;
            if (((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip != null)
            {
                ctl = ((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip.SourceControl;
            }
            if (ctl == null)
            {
                ctl = GetActiveControl();
            }
            if (ctl is NumberBox)
            {
                NumberBox nb = ctl as NumberBox;
                if (nb.ReadOnly) return;
                nb.DoDelete();
            }
            else if (ctl is TextBoxBase)
            {
                TextBoxBase tb = ctl as TextBoxBase;
                if (tb.ReadOnly) return;
                // With no selection, Delete removes the single character after the caret, as the
                // Delete key does. At the end of the text it does nothing.
                if (tb.SelectionLength > 0)
                {
                    tb.SelectedText = "";
                }
                else if (tb.SelectionStart < tb.Text.Length)
                {
                    int pos = tb.SelectionStart;
                    tb.Text = tb.Text.Remove(pos, 1);
                    tb.SelectionStart = pos;
                }
            }
            else
            {
                PropertyInfo pi = ctl.GetType().GetProperty("SelectedText");
                if (pi != null)
                {
                    if (((string)pi.GetValue(ctl, null)).Length > 0)
                    {
                        pi.SetValue(ctl, "", null);
                    }
                    else
                    {
                        // Fall back to text box method.
                        int pos = -1;
                        string txt = "";
                        pi = ctl.GetType().GetProperty("SelectionStart");
                        if (pi != null)
                        {
                            pos = (int)pi.GetValue(ctl, null);
                        }
                        PropertyInfo pj = ctl.GetType().GetProperty("Text");
                        if (pj != null)
                        {
                            txt = (string)pj.GetValue(ctl, null);
                        }
                        // The reflection fallback changes text only when both the caret position
                        // and the text could be read and the caret lies inside the text.
                        if ((pos >= 0) && (txt.Length > 0) && (pos < txt.Length))
                        {
                            txt = txt.Remove(pos, 1);

                            if (pj != null)
                            {
                                pj.SetValue(ctl, txt, null);
                            }
                            if (pi != null)
                            {
                                pi.SetValue(ctl, pos, null);
                            }
                        }
                    }
                }
            }
        }

        private void _tbmiSpellChk_Click(object sender, EventArgs e)
        {
            if (_readOnly) return;
            Control ctl = null;
			ToolStrip ts = ((ToolStripMenuItem)sender).GetCurrentParent();
            if (ts != null && ts.ContextMenuStrip != null)
            {
                ctl = ((ToolStripMenuItem)sender).GetCurrentParent().ContextMenuStrip.SourceControl;
            }
            if (ctl == null)
            {
                ctl = GetActiveControl();
            }

            _spellCtl = ctl;
            if (_speller == null)
            {
                _speller = new Spelling();
                _speller.SetDictionary();

                _speller.MisspelledWord += new Spelling.MisspelledWordEventHandler(this._speller_MisspelledWord);
                _speller.EndOfText += new Spelling.EndOfTextEventHandler(this._speller_EndOfText);
                _speller.DoubledWord += new Spelling.DoubledWordEventHandler(this._speller_DoubledWord);
            }
            // The checker works on a copy of the text. Each event writes the corrected copy back
            // to the source control.
            _speller.Text = _spellCtl.Text;
            _speller.SuggestionForm.ShowDialog(ParentForm);
        }

        private void _speller_DoubledWord(object sender, SpellingEventArgs args)
        {
            if ( _spellCtl != null ) _spellCtl.Text = _speller.Text;
        }

        private void _speller_EndOfText(object sender, EventArgs args )
        {
            if ( _spellCtl != null ) _spellCtl.Text = _speller.Text;
        }

        private void _speller_MisspelledWord(object sender, SpellingEventArgs args)
        {
            if ( _spellCtl != null ) _spellCtl.Text = _speller.Text;
        }

        private void _textBoxMenu_Opened(object sender, EventArgs e)
        {
            Control ctl = ((ContextMenuStrip)sender).SourceControl;
            if (ctl.Enabled)
            {
                ctl.Focus();
            }
            PropertyInfo pi = ctl.GetType().GetProperty("Multiline");
            // Spell check is offered only for multiline text controls and never for NumberBox.
            if ((pi != null) && (bool)pi.GetValue(ctl, null) && !(ctl is NumberBox))
            {
                _tbmiSep1.Visible = true;
                _tbmiSpellChk.Visible = true;
            }
            else
            {
                _tbmiSep1.Visible = false;
                _tbmiSpellChk.Visible = false;
            }
            bool ro = this._readOnly;
            bool sel = false;
			PersistentBaseEdit pbe;
            if (!ro)
            {
                pi = ctl.GetType().GetProperty("ReadOnly");
                // Some controls have no ReadOnly property, so the read-only flag is read from
                // their Properties object instead.
                if (pi != null)
                {
                    ro = (bool)pi.GetValue(ctl, null);
                }
                else
                {
                    pi = ctl.GetType().GetProperty("Properties", typeof(PersistentBaseEdit));
                    if (pi != null)
                    {
                        pbe = (PersistentBaseEdit)pi.GetValue(ctl, null);
                        ro = pbe.ReadOnly;
                    }
                }
                pi = ctl.GetType().GetProperty("SelectedText");
                if (pi != null)
                {
                    sel = ((string)pi.GetValue(ctl, null)).Length > 0;
                }
            }
            bool craz = (ctl.Enabled && !ro);
            foreach (ToolStripItem item in _textBoxMenu.Items)
            {
                item.Enabled = craz;
            }

            if (craz)
            {
                // Edit menu. Write access clipboard.
                bool pasted = false;
                // Reading the clipboard can throw while another process holds it. In that case
                // Paste is simply left disabled.
                try
                {
                    IDataObject iData = Clipboard.GetDataObject();
                    if (iData != null)
                    {
                        string txt = iData.GetData(typeof(string)) as string;
                        if ((txt != null) && (txt.Length > 0))
                        {
                            pasted = true;
                        }
                    }
                }
                catch { }
                // Edit menu.
                _tbmiCopy.Enabled = sel;
                _tbmiCut.Enabled = sel;
                _tbmiDelete.Enabled = sel;
                _tbmiPaste.Enabled = pasted;
                _tbmiSpellChk.Enabled = true;

            }
            else
            {
                if (ctl.Enabled)
                {
                    _tbmiCopy.Enabled = sel;
                    _tbmiCut.Enabled = false;
                    _tbmiDelete.Enabled = false;
                    _tbmiPaste.Enabled = false;
                    _tbmiSpellChk.Enabled = false;
                }
                else
                {
                    _tbmiCopy.Enabled = false;
                    _tbmiCut.Enabled = false;
                    _tbmiDelete.Enabled = false;
                    _tbmiPaste.Enabled = false;
                    _tbmiSpellChk.Enabled = false;
                }
            }
        }
		#endregion TextBox Context Menu Items

		#region Paste Helpers

        protected void RemChoice(bool remember, bool keepPrices)
        {
            if (remember)
            {
                if (keepPrices)
                {
                    _plDelegates.SetKeepPrices(KeepUnitPrices.KeepPrices);
                }
                else
                {
                    _plDelegates.SetKeepPrices(KeepUnitPrices.ChangePrices);
                }
            }
            else
            {
                _plDelegates.SetKeepPrices(KeepUnitPrices.NotSet);
            }
        }

		/// <summary>
		/// Handles the duplicate resolution for paste.
		/// </summary>
		/// <param name="type"></param>
		/// <param name="dispCode"></param>
		/// <param name="toAll"></param>
		/// <returns></returns>
		private DuplicateResolutionAnswer ProcessDupResAnswer(string type, string dispCode, out bool toAll)
		{
			toAll = false;
			DuplicateResolutionAnswer answer = DuplicateResolutionAnswer.Clone;
			PasteDuplicates dp = _plDelegates.GetPasteDuplicates();
			switch (dp)
			{
				case PasteDuplicates.Clone:
					answer = DuplicateResolutionAnswer.Clone;
					break;
				case PasteDuplicates.Replace:
					answer = DuplicateResolutionAnswer.Replace;
					break;
				case PasteDuplicates.Skip:
					answer = DuplicateResolutionAnswer.UseOriginal;
					break;
				default:
					// _pasteAll is set from the "all" box of the duplicate dialog. After that, the
					// saved answer is reused without showing the dialog again.
					if (_pasteAll)
					{
						answer = _pasteRes;
					}
					else
					{
						if (_dupFrm == null) _dupFrm = new Duplicate();
						_dupFrm.Init(_plDelegates, type, dispCode);
						DialogResult res = _dupFrm.ShowDialog(this);
						// _pasteAll is taken before the result is switched on, so an Abort still
						// records the "all" checkbox.
						_pasteAll = _dupFrm.All;
						switch (res)
						{
							case DialogResult.No:
								answer = DuplicateResolutionAnswer.Clone;
								break;
							case DialogResult.Yes:
								answer = DuplicateResolutionAnswer.Replace;
								break;
							case DialogResult.Abort:
                                // An Abort reports toAll as true so the caller stops. The stored
                                // paste-duplicate preference is not updated on this path.
                                toAll = true;
                                return DuplicateResolutionAnswer.AbortProcess;
							case DialogResult.Cancel:
								answer = DuplicateResolutionAnswer.UseOriginal;
								break;
						}
						_plDelegates.SetPasteDuplicates(_dupFrm.PasteDuplicate);
					}
					break;
			}
			return answer;
		}

		protected virtual DuplicateResolutionAnswer PasteCmpResolution(
			ComponentDoc cmpDoc, out bool toAll, out bool keepUnitPrices, out ComponentModifyProgressNotify notify)
		{
			keepUnitPrices = false;
			notify = null;

			double amt = 0.0;
			string type = RS.PL_CONTROLS_CMP;
			string pDiv = "";
			if (cmpDoc is MaterialComponentDoc)
			{
				type = RS.PL_CONTROLS_MAT_COMP;
				amt = ((MaterialComponentDoc)cmpDoc).UnitPrice;
				pDiv = "M";
			}
			else if (cmpDoc is LaborComponentDoc)
			{
				type = RS.PL_CONTROLS_LABOR_COMP;
				LaborComponentDoc n = cmpDoc as LaborComponentDoc;
				double labBrd = Ixrerio.Busi.Monetary.Calculate.CmpLabBrd(
					n.LabBase, _plDataMod.PL.BurdenTaxAccum, n.WorkersCompType, n.WorkersCompAmount, n.FringeBenefitsAmount, n.FringeBenefitsPercent, n.GeneralLiabilityPercent);
				amt = Ixrerio.Busi.Monetary.Calculate.Lab(n.LabBase, n.LabMarkup, labBrd);
				pDiv = "L";
			}
			else if (cmpDoc is EquipmentComponentDoc)
			{
				type = RS.PL_CONTROLS_EQUIP_COMP;
				amt = ((EquipmentComponentDoc)cmpDoc).UnitPrice;
				pDiv = "E";
			}

			string dispCode = Xm8State.Translator.CmpCodeToDisplay(pDiv, cmpDoc.Code);
            DuplicateResolutionAnswer dr = ProcessDupResAnswer(type, dispCode, out toAll);
			if (toAll) return dr;

			KeepUnitPrices keepPrices = _plDelegates.GetKeepPrices();
			switch (keepPrices)
			{
				case KeepUnitPrices.KeepPrices:
					keepUnitPrices = true;
					break;

				case KeepUnitPrices.ChangePrices:
					// Set to false above.
					break;

				case KeepUnitPrices.NotSet:
				default:
					// If toAll, the user answered No to the question previously, use the previous response.
					if (_priceAll)
					{
						keepUnitPrices = _pasteKeepPrices;
					}
					else
					{
						if (_modFrm == null)
						{
							_modFrm = new ModifyCmpSpt();
							_modFrm.Initialize(_plDataMod, Xm8State);
						}

                        _modFrm.SetCmpSpt(cmpDoc.Code, Core.Data.DivType.GetDivTypeEnum(cmpDoc.Div), ModCmpSptType.ModCmp, Xm8State, amt);
						DialogResult res = _modFrm.ShowDialog(ParentForm);
						switch (res)
						{
							case DialogResult.Cancel:
								// Skip this component, don't paste it.
								dr = DuplicateResolutionAnswer.UseOriginal;
								break;
							case DialogResult.Abort:
								// Stop right now, get out.
								toAll = true;
								return DuplicateResolutionAnswer.AbortProcess;
							case DialogResult.OK:
								// I selected an option but NOT all components.
								break;
							case DialogResult.Yes:
								// All components from here on will be done this way. Apply prices to them.
								_priceAll = true;
								break;
						}
						// RemChoice clears the stored preference back to NotSet when Remember is
						// unchecked. That makes the next paste ask again.
						RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
						keepUnitPrices = _modFrm.KeepPrices;
					}
					break;
			}
			// toAll is reported as true only when both the duplicate answer and the price answer
			// apply to all. The caller then reuses this answer for the remaining components
			// without asking again.
			toAll = _pasteAll ? _priceAll : false;
			// The answers are saved so that later calls with _pasteAll or _priceAll set can reuse
			// them.
			_pasteKeepPrices = keepUnitPrices;
			_pasteRes = dr;
			return dr;
		}

		protected virtual DuplicateResolutionAnswer PasteSptResolution(
			SupportingEventDoc sptDoc, out bool toAll, out bool keepUnitPrices, out SupportingEventModifyProgressNotify notify)
		{
			keepUnitPrices = false;
			notify = null;

			string type = RS.PL_CONTROLS_SPT;
			string pDiv = "";
			double amt = sptDoc.Rate;
			string key = sptDoc.Code;
			if (sptDoc is MaterialSupportingEventDoc)
			{
				type = RS.PL_CONTROLS_MAT_SUP_EVENT;
				pDiv = "M";
			}
			else if (sptDoc is LaborSupportingEventDoc)
			{
				type = RS.PL_CONTROLS_LABOR_SUP_EVENT;
				pDiv = "L";
			}
			else if (sptDoc is EquipmentSupportingEventDoc)
			{
				type = RS.PL_CONTROLS_EQUP_SUP_EVENT;
				pDiv = "E";
			}

			string dispCode = Xm8State.Translator.SptCodeToDisplay(pDiv, key);
            DuplicateResolutionAnswer dr = ProcessDupResAnswer(type, dispCode, out toAll);
			if (toAll) return dr;

			KeepUnitPrices keepPrices = _plDelegates.GetKeepPrices();
			switch (keepPrices)
			{
				case KeepUnitPrices.KeepPrices:
					keepUnitPrices = true;
					break;

				case KeepUnitPrices.ChangePrices:
					// Set to false above.
					break;

				case KeepUnitPrices.NotSet:
				default:
					// Use the pasteAll answers.
					if (_priceAll)
					{
						keepUnitPrices = _pasteKeepPrices;
					}
					else
					{
						if (_modFrm == null)
						{
							_modFrm = new ModifyCmpSpt();
							_modFrm.Initialize(_plDataMod, Xm8State);
						}
						_modFrm.SetCmpSpt(key, Core.Data.DivType.GetDivTypeEnum(sptDoc.Div), ModCmpSptType.ModSpt, Xm8State, amt);
						DialogResult res = _modFrm.ShowDialog(ParentForm);
						switch (res)
						{
							case DialogResult.Cancel:
								// Skip this supporting event, don't paste it.
								dr = DuplicateResolutionAnswer.UseOriginal;
								break;
							case DialogResult.Abort:
								// Stop right now, get out.
								toAll = true;
								return DuplicateResolutionAnswer.AbortProcess;
							case DialogResult.OK:
								// I selected an option but NOT all supporting events.
								break;
							case DialogResult.Yes:
								// All supporting events from here on will be done this way. Apply prices to them.
								_priceAll = true;
								break;
						}
						RemChoice(_modFrm.RememberChoice, _modFrm.KeepPrices);
						keepUnitPrices = _modFrm.KeepPrices;
					}
					break;
			}
			// This follows the same rule as components: the answer is reused for all items only
			// when both the duplicate and the price answers were given for all.
			toAll = _pasteAll ? _priceAll : false;
			_pasteKeepPrices = keepUnitPrices;
			_pasteRes = dr;
			return dr;
		}

		/// <summary>
		/// Undoes what PrepProgress set up. The form is enabled again after DoEvents lets the
		/// hidden dialog repaint away.
		/// </summary>
		protected void DoneProgress(Progress prog)
		{
			if (prog != null) prog.Hide();
			Application.DoEvents();
			Form par = ParentForm;
			if (par != null)
			{
				par.Enabled = true;
				par.BringToFront();
			}
			_plDelegates.StatusMsg("");
			Cursor = Cursors.Default;
		}

		protected virtual DuplicateResolutionAnswer PasteResolution(string type, string item, out bool toAll)
		{
			toAll = false;
            DuplicateResolutionAnswer answer = DuplicateResolutionAnswer.Clone;
			PasteDuplicates dp = _plDelegates.GetPasteDuplicates();
			switch (dp)
			{
				case PasteDuplicates.Clone:
					answer = DuplicateResolutionAnswer.Clone;
					break;
				case PasteDuplicates.Replace:
					answer = DuplicateResolutionAnswer.Replace;
					break;
				case PasteDuplicates.Skip:
					answer = DuplicateResolutionAnswer.UseOriginal;
					break;
				default:
					if (_dupFrm == null) _dupFrm = new Duplicate();
					_dupFrm.Init(_plDelegates, type, Xm8State.Translator.ItemCodeToDisplay(item));
					DialogResult res = _dupFrm.ShowDialog(this);
					switch (res)
					{
						case DialogResult.No:
							answer = DuplicateResolutionAnswer.Clone;
							break;
						case DialogResult.Yes:
							answer = DuplicateResolutionAnswer.Replace;
							break;
						case DialogResult.Abort:
                            toAll = true;
                            return DuplicateResolutionAnswer.AbortProcess;
						case DialogResult.Cancel:
							answer = DuplicateResolutionAnswer.UseOriginal;
							break;
					}
					_plDelegates.SetPasteDuplicates(_dupFrm.PasteDuplicate);
					// For jurisdictions, tax lists, categories and minimums, the "all" flag comes
					// straight from the dialog. No prices are involved here.
					toAll = _dupFrm.All;
					break;
			}
			return answer;
		}
		#endregion Paste Helpers

		#region Get grid selected object item.

		protected virtual TransferContainerDoc GridCopy(GridView view)
		{
			return null;
		}

		protected virtual TransferContainerDoc GridCut(GridView view)
		{
			return null;
		}

		protected virtual bool GridPaste(GridView view, TransferContainerDoc doc)
		{
			TransferItemDoc dummy;
			if (doc.Items.GetFirstItem(out dummy))
			{
				MessageBoxOld.Warning(this, RS.PL_CONTROLS_PASTE_TREE);
				return false;
			}
			return PasteNonItemsToPL(doc);
		}

		protected virtual bool GridDelete(GridView view)
		{
			return false;
		}

		protected virtual bool GridDuplicate(GridView view)
		{
			return false;
		}

		protected virtual bool GridCanCopy(GridView view)
		{
			return false;
		}

		protected virtual bool GridCanCut(GridView view)
		{
			return false;
		}

		protected virtual bool GridCanPaste(GridView view, XactDoc pasteDoc)
		{
			return false;
		}

		protected virtual bool GridCanDelete(GridView view)
		{
			return false;
		}

		protected virtual bool GridCanDuplicate(GridView view)
		{
			return false;
		}

		protected virtual void GridAfterPaste(TransferContainerDoc pasteDoc)
		{
		}

		protected virtual void DoPrintGridChanges()
		{
		}

		#endregion Get grid selected object item.

		#region item selection

		private Control GetActiveControl()
		{
			Control curr = ActiveControl;
			// The lookup walks down through nested containers to the innermost focused control. It
			// stops if a container reports itself, which would otherwise loop.
			while (curr is IContainerControl)
			{
				Control ctl = ((IContainerControl)curr).ActiveControl;
				if ((ctl == null) || ctl.Equals(curr)) break;
				curr = ctl;
			}
			if (curr == null) return this;
			return curr;
		}
		#endregion item selection

		#region Sort Save

		protected void GridView_BeforeSort(object sender, EventArgs e)
		{
			GridView grid = sender as GridView;
			// Selection and focus are saved before a sort, because sorting changes row handles.
			if (grid != null) PLCommon.GetSelNFocus(grid, out _sortSelRows, out _sortFocusRow);
		}

		protected void GridView_EndSorting(object sender, EventArgs e)
		{
			GridView grid = sender as GridView;
			if (grid != null) PLCommon.SetSelNFocus(grid, _sortSelRows, _sortFocusRow);
			_sortSelRows = null;
			_sortFocusRow = 0;
		}

		#endregion Sort Save

		#region Drag Over Help

		protected void Grid_MouseDown(object sender, MouseEventArgs e)
		{
			GridControl uGrid = sender as GridControl;
			if (uGrid == null) return;

			GridView gridView = (GridView)uGrid.DefaultView;
			uGrid.Focus();

			Point gMouseDownPt = new Point(e.X, e.Y);
			_gMouseDownPt = gMouseDownPt;
			_gMousePt = gMouseDownPt;
			_gridHitInfo = gridView.CalcHitInfo(gMouseDownPt);

			if (e.Button == MouseButtons.Left)
			{
				// Only a left press starts a drag range. Old start and end are both set to the
				// press row, so the first move compares against a one-row range.
				_dragStartRowIndex = _gridHitInfo.RowHandle;
				_oldDragEndRowIndex = _dragStartRowIndex;
				_oldDragStartRowIndex = _dragStartRowIndex;
			}
		}

		protected void Grid_MouseMove(object sender, MouseEventArgs e)
		{
			GridControl uGrid = sender as GridControl;
			if (uGrid == null) return;

			GridView gridView = (GridView)uGrid.DefaultView;
			_gMousePt = new Point(e.X, e.Y);
			GridHitInfo info = gridView.CalcHitInfo(_gMousePt);

			// Drag Selection Handling
			if (_dragStartRowIndex != -1)
			{
				// The drag selection only starts changing rows once the pointer has moved more
				// than SHIFT_ALLOWANCE pixels on either axis from the press point. For example, a
				// press at (100,50) and a move to (103,54) is still a click, but a move to
				// (105,50) starts a drag.
				if ((Math.Abs(_gMousePt.X - _gMouseDownPt.X) > SHIFT_ALLOWANCE)
					|| (Math.Abs(_gMousePt.Y - _gMouseDownPt.Y) > SHIFT_ALLOWANCE))
				{
					// The range is normalised so that start is at most end. This makes dragging
					// upward work the same as dragging downward. For example, a press on row 7 and
					// a drag to row 3 gives the range 3..7.
					int newDragStart = Math.Min(_dragStartRowIndex, info.RowHandle);
					int newDragEnd = Math.Max(_dragStartRowIndex, info.RowHandle);

					// Negative handles, such as the area outside the rows or a group row, end the
					// range update. The previous range stays selected until the pointer reaches a
					// data row again.
					if ((newDragStart >= 0) && (newDragEnd >= 0))
					{
						if ((newDragStart != _oldDragStartRowIndex) || (newDragEnd != _oldDragEndRowIndex))
						{
							int n;
							// Select new rows.
							for (n = newDragStart; n <= newDragEnd; ++n)
							{
								// Only rows outside the previous range are selected here. Rows
								// that were already selected by this drag are not touched again.
								if ((n < _oldDragStartRowIndex) || (n > _oldDragEndRowIndex))
								{
									if ((gridView.IsRowVisible(n) != RowVisibleState.Hidden)
										&& (!gridView.IsGroupRow(n)))
									{
										gridView.SelectRow(n);
										if (gridView.IsRowVisible(n) != RowVisibleState.Visible)
										{
											gridView.MakeRowVisible(n, false);
										}
									}
								}
							}
							// Deselect old rows.
							for (n = _oldDragStartRowIndex; n <= _oldDragEndRowIndex; ++n)
							{
								// Rows that were in the previous range but are outside the new one
								// are unselected. This lets the selection shrink when the pointer
								// moves back toward the start row.
								if ((n < newDragStart) || (n > newDragEnd))
								{
									if ((gridView.IsRowVisible(n) == RowVisibleState.Visible)
										&& (!gridView.IsGroupRow(n)))
									{
										gridView.UnselectRow(n);
									}
								}
							}
							// The stored range is updated only after both loops have run. Both
							// loops compare against the old bounds, so updating it earlier would
							// break the comparison.
							_oldDragEndRowIndex = newDragEnd;
							_oldDragStartRowIndex = newDragStart;
						}
					}
				}
			}
		}

		protected void Grid_MouseUp(object sender, MouseEventArgs e)
		{
			ClearDragIndices();
		}

		protected void ClearDragIndices()
		{
			_dragStartRowIndex = -1;
			_oldDragStartRowIndex = -1;
			_oldDragEndRowIndex = -1;
		}

        protected virtual void Grid_ProcessGridKey(object sender, KeyEventArgs e)
        {
            GridView gridView = sender as GridView;
            if (gridView == null) return;

            if ((e.Modifiers == Keys.None) && (e.KeyCode == Keys.F2))
            {
                // Show the incremental search.
                GridSearch gs = _plDelegates.GetGridSearchForm();
                Rectangle r = gridView.GetDataRect(gridView.FocusedRowHandle);
                gs.Initialize(gridView, new Point(r.Left, r.Bottom));
                gs.Show();
                e.Handled = true;
            }
        }

        #endregion Drag Over Help

		#region Context Menu Item handling

		private bool CheckGridPaste(GridView view)
		{
			_pasteDoc = new TransferContainerDoc();
			// Paste is allowed only for a clipboard document that holds no tree items. The loaded
			// document is kept for the click handler.
			if (XactClipboard.LoadXactDocFromClipboard(_pasteDoc, true))
			{
				TransferItemDoc dummy;
				if (!_pasteDoc.Items.GetFirstItem(out dummy))
				{
					return GridCanPaste(view, _pasteDoc);
				}
			}
			_pasteDoc = null;
			return false;
		}

        private void _gridMenu_Opened(object sender, EventArgs e)
        {
            DoScreenCmds();
            bool allowSel = false;
            bool canCopy = false;
            bool canCut = false;
            bool canDup = false;
            bool canPaste = false;
            bool canDel = false;
			bool getPrint = false;

            _pasteDoc = null;
            GridView uGrid = GetGridView();
            if (uGrid != null)
            {
                if (uGrid.SelectedRowsCount > 0)
                {
                    canCopy = GridCanCopy(uGrid);
                    canCut = !_readOnly && GridCanCut(uGrid);
                    canDup = !_readOnly && GridCanDuplicate(uGrid);
                    canDel = !_readOnly && GridCanDelete(uGrid);
                }
                // Select All and Invert are offered only for views whose behavior allows
                // selection.
                allowSel = (uGrid.BehaviorOptions
				  & DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.MultiSelect) != 0;
                canPaste = !_readOnly && CheckGridPaste(uGrid);
                _miDuplicate.Enabled = (uGrid.SelectedRowsCount == 1);

				getPrint = (uGrid.RowCount > 0);
            }
			_miSelect.Enabled = allowSel;
			_miInvert.Enabled = allowSel;
			_miDuplicate.Visible = canDup;
			_miCut.Visible = canCut;
			_miCopy.Visible = canCopy;
			_miPaste.Visible = canPaste;
			_miDelete.Visible = canDel;
			_miPrint.Enabled = getPrint;
			_miPrintPreview.Enabled = getPrint;
			_miPrintBreak.Visible = _miPrint.Visible || _miPrintPreview.Visible;
			_miExcel.Visible = false;
			_miExcel.Enabled = getPrint;
			_miSendBreak.Visible = _miExcel.Visible;
        }

        private void _miDuplicate_Click(object sender, EventArgs e)
        {
            if (_readOnly)
            {
                _miDuplicate.Visible = false;
                return;
            }
            GridView gv = GetGridView();
            if (gv != null)
            {
                using (new WaitIndicator())
                {
                    GridDuplicate(gv);
                    _plDelegates.StatusMsg("");
                }
            }
        }

        private void _miCut_Click(object sender, EventArgs e)
        {
            if (_readOnly)
            {
                _miCut.Visible = false;
                return;
            }
            GridView gv = GetGridView();
            if (gv == null) return;
            using (new WaitIndicator())
            {
                TransferContainerDoc toClip = GridCut(gv);
                if (toClip != null)
                {
                    // The save is tried a second time if the first attempt fails.
                    if (!XactClipboard.SaveXactDocToClipboard(toClip, true, null))
                    {
                        XactClipboard.SaveXactDocToClipboard(toClip, true, null);
                    }
                }
                _plDelegates.StatusMsg("");
            }
        }

        private void _miCopy_Click(object sender, EventArgs e)
        {
			GridView gv = GetGridView();
			if (gv == null) return;

			using (new WaitIndicator())
			{
				TransferContainerDoc toClip = GridCopy(gv);
				if (toClip != null)
				{
					if (!XactClipboard.SaveXactDocToClipboard(toClip, true, null))
					{
						XactClipboard.SaveXactDocToClipboard(toClip, true, null);
					}
				}
				_plDelegates.StatusMsg("");
			}
		}

        private void _miPaste_Click(object sender, EventArgs e)
        {
            if (_readOnly)
            {
                _miPaste.Enabled = false;
                return;
            }

            GridView gv = GetGridView();
            if ((gv != null) && (_pasteDoc != null))
            {
                // A paste from a list in a different currency may be refused here. The held
                // document is then dropped.
                if (!ClipBoardUtils.IsCurrencyValidForPaste(this, Xm8State.CurrencyInfo.Currencies, _pasteDoc.Currency, _plDataMod.PL.PLDoc.PLInfo.Currency))
                {
                    _pasteDoc = null;
                    return;
                }
                using (new WaitIndicator())
                {
                    Enabled = false;
                    GridPaste(gv, _pasteDoc);
                    Enabled = true;
                    _plDelegates.StatusMsg("");
                }
                GridAfterPaste(_pasteDoc);
                _pasteDoc = null;
            }
        }

        private void _miDelete_Click(object sender, EventArgs e)
        {
            if (_readOnly)
            {
                _miDelete.Visible = false;
                return;
            }
            GridView gv = GetGridView();
            if (gv != null)
            {
                using (new WaitIndicator())
                {
                    GridDelete(gv);
                    _plDelegates.StatusMsg("");
                }
            }
        }

        private void _miExcel_Click(object sender, EventArgs e)
        {
        }

        private void _miCount_Click(object sender, EventArgs e)
        {
            GridView uGrid = GetGridView();
            if (uGrid != null)
            {
                // The row handle is zero-based, so one is added for display. Negative handles such
                // as group rows show as 0.
                int focused = uGrid.FocusedRowHandle + 1;
                if (focused < 0) focused = 0;
#if false // ItemCount, the dialog that shows the counts, is in no part.
                using (ItemCount quant = new ItemCount())
                {
                    quant.Initialize(uGrid.RowCount, uGrid.SelectedRowsCount, focused);
                    quant.ShowDialog(ParentForm);
                }
#endif
            }
        }

        private void _miSelect_Click(object sender, EventArgs e)
        {
            GridView uGrid = GetGridView();
            if (uGrid != null)
                uGrid.SelectAll();
        }

        private void _miInvert_Click(object sender, EventArgs e)
        {
            GridView uGrid = GetGridView();
            if ((uGrid != null) && (uGrid.RowCount > 0))
            {
                for (int i = 0; i < uGrid.RowCount; ++i)
                {
                    uGrid.InvertRowSelection(i);
                }
            }
        }

        private void PrintReport(bool print)
        {
            GridView v;
            string t, fileName;
            using (WaitIndicator w = new WaitIndicator())
            {
                v = GetGridView();
                if (v != null)
                {
                    _gridPrinting.GridView = v;
                    _gridPrinting.SecondaryView = null;
                    DoPrintGridChanges();
                    t = v.GridControl.Text;
                    fileName = t;
                    // The grid text gives the file name with invalid characters removed. If
                    // nothing is left, a fixed name is used.
                    if (t.Length > 0) SysFile.StripInvalidFileName(ref t);
                    if (t.Length == 0) t = "IXRERIO_PL_REPORT";
                    _gridPrinting.SendToPDF(new String[] { this.GetPrintTitle(), fileName }, t, print);
                    ApplicationData.Collect = true;
                }
            }
        }

        private void _miPrint_Click(object sender, EventArgs e)
        {
			PrintReport(true);
        }

        private void _miPrintPreview_Click(object sender, EventArgs e)
        {
			PrintReport(false);
		}

        private GridView GetGridView()
        {
            Control c = GetActiveControl();
            if ((c is GridControl) && (((GridControl)c).DefaultView is GridView))
            {
                GridView v = (GridView)((GridControl)c).DefaultView;
                return v;
            }
            return null;
        }

        private string GetPrintTitle()
        {
            string s = "";
            switch (LaborEfficiency)
            {
                case LaborEfficienciesType.RSRWithBreakout:
                    s = LaborEfficienciesTextColumn.GetRSRWithBreakout(Xm8State);
                    break;

                case LaborEfficienciesType.RSRWithFactor:
                    s = LaborEfficienciesTextColumn.GetRSRWithFactor(Xm8State);
                    break;

                case LaborEfficienciesType.None:
                    s = LaborEfficienciesTextColumn.NewConstruction;
                    break;
            }
            return RS.PL_CONTROLS_IXRERIO_PL(ApplicationData.GetApplicationForDisplay(), _plDataMod.GetPL().Name, s);
        }

		#endregion Context Menu Item handling

		#endregion functions
	}
}
