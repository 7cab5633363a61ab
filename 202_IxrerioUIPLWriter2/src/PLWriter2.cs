/*
 * A price-list editing form. The constructor builds the controls and applies language text.
 * Initialize must run next: it works out edit and save-as rights from the user's profiles, sets up
 * the labor-efficiency menu, starts the timers, creates the backup folder and points the shared
 * delegate bundle at this form's handlers. GetOptions fills _optData before InitLaborEfficiency
 * and the backup timer read it. Dispose undoes the Idle subscription, the timer and menu handlers
 * and the owned dialogs and forms, then clears a private menu-item table inside WinForms through
 * reflection.
 */
namespace Ixrerio.UI.PLWriter2
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.UI;
    using Core.UI.Extended;
    using Ixrerio.Busi.PL;
    using Ixrerio.Busi.PLData;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.UI.Global;
    using Ixrerio.UI.Low;
    using Ixrerio.UI.PLControls;

    
    public partial class PLWriter2 : Xm8Form
    {
        #region fields


        private const int LNK_HSPC = 3;

        private const int LNK_VSPC = 2;

        private const int LNK_HEIGHT = 20;

        private const int LNK_DEF_HEIGHT = 22;

        private const int LNK_RMARGIN = 25;

        /// <summary>
        /// Milliseconds between _clock ticks, applied in Initialize: 500 ms gives two ticks per
        /// second.
        /// </summary>
        private const int CLOCK_INT = 500;

        private bool _needToSaveOptions;

        private bool _needToInit;

        private bool _needToChangeName;

        private bool _needToChangeNode;

        private string _newNodeName;

        private string _newNodeText;

        private bool _focusPLScreen;

        private string _focusField;

        /// <summary>
        /// A 9-point generic sans-serif font owned by the form; Dispose releases it when disposing
        /// is true.
        /// </summary>
        private Font _linkFont = new Font(FontFamily.GenericSansSerif, 9f);

        private readonly PathList _plForwardList = new PathList();

        private readonly PathList _plBackList = new PathList();

        private SearchResults _searchResults;

        private bool _canEdit;

        private bool _canSaveAs;

        /// <summary>
        /// Bundle of callbacks handed to other price-list code; Initialize points each one at a
        /// method of this form.
        /// </summary>
        private readonly PLDelegates _plDelegates = new PLDelegates();

        private PL_Data2 _plDataMod;

        private PLPath _currPath;

        private bool _updating;

        private PLPath _navPath;

        /// <summary>
        /// Set in Initialize to the price list's name plus ".xml" when the name is not empty.
        /// </summary>
        private string _priceListFile;

        private bool _compressed;

        private bool _addingHdr;

        private bool _addingItm;

        private bool _restartedWait;

        private bool _doneWaiting;

        private bool _resizingLinks;

        /// <summary>
        /// Filled by GetOptions during Initialize; its SaveToDisk, BackupInterval and
        /// LaborEfficiencies values drive setup, and Dispose disposes it.
        /// </summary>
        private OptData _optData;

        /// <summary>
        /// Folder from Paths.BackupPath, which Initialize creates if it does not exist yet.
        /// </summary>
        private string _backupPath;

        private Queue _cmdQueue = new Queue();

        private List<PLTreeNode> _pasteRemoveNodes = new List<PLTreeNode>();

        private bool _pasteAll;

        private DuplicateResolutionAnswer _allDupRes;

        private DuplicateResolution _pasteDuplicateResolution;

        private string _pasteNodeCode;

        private Duplicate _dupFrm;

        private bool _undoing;

        private bool _redo;

        private readonly bool _debug;

        private readonly bool _sa;

        private bool _readOnly;

        private bool _noSave;

        private FormWindowState _savedWindowState;

        private DuplicateException.DuplicateType _pasteType;

        private bool _pasteOnlyOne;

        private GridSearch _searchForm;

        private Control _curCtrl;
        
        /// <summary>
        /// Static cache of the Hashtable read by reflection from a private static field of
        /// System.Windows.Forms.MenuItem, shared by every instance of this form.
        /// </summary>
        private static Hashtable allCreatedMenuItems;

        private EventHandler _firstHandler;

        private EventHandler _secondHandler;

        private MenuStrip _plMenu;
        private ToolStripMenuItem _mhFile;
        private ToolStripMenuItem _miOpen;
        private ToolStripMenuItem _miSave;
        private ToolStripMenuItem _miSaveAs;
        private ToolStripMenuItem _miSaveExit;
        private ToolStripSeparator _msFile1;
        private ToolStripMenuItem _miExit;
        private ToolStripMenuItem _mhEdit;
        private ToolStripMenuItem _miUndo;
        private ToolStripMenuItem _miRedo;
        private ToolStripSeparator _msEdit1;
        private ToolStripSeparator _msEdit3;
        private ToolStripMenuItem _miFind;
        private ToolStripMenuItem _mhView;
        private ToolStripMenuItem _miClock;
        private ToolStripMenuItem _mhHelp;
        private ToolStripMenuItem _miOptions;
        private ToolStripMenuItem _miDummy;
        private StatusBar _plStatus;
        private StatusBarPanel _statMsg;
        private StatusBarPanel _statTime;
        private StatusBarPanel _statSpc1;
        private NoFlickerTreeView _plTree;
        private Splitter _plSplitter;
        private Panel _plMainPnl;
        private Panel _plWS;
        private SaveFileDialog _saveDlg;
        private OpenFileDialog _openDlg;
        private ToolTip _toolTips;
        private System.Windows.Forms.Timer _clock;
        private System.Windows.Forms.Timer _refTimer;
        private System.Windows.Forms.Timer _backupTimer;
        private System.ComponentModel.IContainer components;
        private Panel _navPnl;
        private Panel _navLinks;
        private ContextMenuStrip _treeMenu;
        private ToolStripMenuItem _mitDelete;
        private ToolStripMenuItem _mitInsHdr;
        private ToolStripMenuItem _mitAttHdr;
        private ToolStripMenuItem _mitInsItm;
        private ToolStripMenuItem _mitAttItm;
        private ToolStripMenuItem _mitDuplicate;
        private ToolStripMenuItem _mitCut;
        private ToolStripMenuItem _mitCopy;
        private ToolStripMenuItem _mitPasteIns;
        private ToolStripMenuItem _mitPasteAtt;
        private ToolStripSeparator _mitSep1;
        private ToolStripSeparator _sepExpCol;
        private ToolStripMenuItem _mitCollapseAll;
        private ToolStripMenuItem _mitCollapse;
        private ToolStripMenuItem _mitExpandAll;
        private ToolStripSeparator _miAboutSep;
        private ToolStripMenuItem _miAbout;
        private ToolStripMenuItem _mi247;
        private ToolStripMenuItem _miFendanex;
        private ToolStripMenuItem _miVelmeRo;
        private ToolStripSeparator _msFile2;
        private ToolStripMenuItem _miPrint;
        private ContextMenuStrip _editMenu;
        private ContextMenuStrip _cmLaborEff;
        private ToolStripMenuItem _miFactoredIn;
        private ToolStripMenuItem _miBrokenOut;
        private ToolStripMenuItem _miNewConstruction;
        private ToolStripButton _tbBack;
        private ToolStripButton _tbForward;
        private ToolStrip _tsTools;
        private ToolStripButton _tbPrint;
        private ToolStripButton _tbSaveExit;
        private ToolStripSplitButton _tbLaborEff;
        private ToolStripSeparator _tbSep1;
        private ToolStripSeparator _tbSep2;
        private ToolStripSeparator _tbSep3;
        private MenuStrip _tsDummyMenuStripForLanguageInit;
        private StatusBarPanel _statLaborEff;
        private ToolStripMenuItem _fillTagsDebugToolStripMenuItem;
        private ToolStripMenuItem _miTagsEdit;
        private ToolStripMenuItem _mitExpand;

        #endregion


        #region initialization


        public PLWriter2()
        {
            _debug = false;
            _sa = false;

            InitializeComponent();
            // Must run after InitializeComponent, because _tsTools only exists once the designer
            // code has built it.
            ToolStripTextBoxDisposeHelper.CreateToolStripDisposeHelpers(_tsTools);
            base.ReplaceLanguage();
            // Runs after ReplaceLanguage, so the translated About text is the format string and
            // must hold a {0} placeholder for the application's display name.
            _miAbout.Text = string.Format(_miAbout.Text, ApplicationData.GetApplicationForDisplay());
            _fillTagsDebugToolStripMenuItem.Visible = false;
            _miTagsEdit.Visible = false;
        }


        public void Initialize(PL_Data2 plDataMod, Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            base.Initialize(xm8State);

            AddMenuItemsToTreeMenu();

            ShowInTaskbar = true;

            _clock.Interval = CLOCK_INT;
            _refTimer.Interval = 100;

            _plDataMod = plDataMod;

            // Edit rights need the price list's profile code to be in the list of profiles that
            // allow editing price lists; save-as rights are checked the same way against a
            // separate permission.
            _canEdit = Xm8State.GetProfilesWithAvailable(AvailableEnum.EditPriceLists).Contains(plDataMod.PL.PLDoc.PLInfo.ProfileCode);
            _canSaveAs = Xm8State.GetProfilesWithAvailable(AvailableEnum.PLTSaveAs).Contains(plDataMod.PL.PLDoc.PLInfo.ProfileCode);

            // A price list marked ProtectModify can never be edited, even by a profile that has
            // edit rights.
            if (_canEdit && _plDataMod.PL.PLDoc.PLInfo.ProtectModify) {
                _canEdit = false;
            }
            
            // Runs after _canEdit and _canSaveAs are final, because the read-only state is derived
            // from them.
            SetReadOnly();

            // True only when the price list's LCM type is MinimumsOnly; it decides which set of
            // labor-efficiency texts the menu uses.
            bool lcmUsed = ((_plDataMod.PL.PLDoc.PLInfo.LcmUsed == PLInfoDoc.LCMType.MinimumsOnly));

            // The break-out choice is offered only when the feature is available and MinimumsOnly
            // is not in use; otherwise it is hidden, and InitLaborEfficiency maps a saved
            // break-out option to the factored-in choice.
            if (xm8State.IsAvailable(AvailableEnum.PL_PRICE_LIST_LABOR_EFFICIENCY_PRICES__BREAK_OUT) && lcmUsed == false) {
                _miBrokenOut.Text = LaborEfficienciesText.GetRSRWithBreakout(Xm8State);
            } else {
                _miBrokenOut.Visible = false;
            }

            _miFactoredIn.Text = lcmUsed ? LaborEfficienciesParamText.GetRSR(Xm8State) : LaborEfficienciesText.GetRSRWithFactor(Xm8State);
            _miNewConstruction.Text = lcmUsed ? LaborEfficienciesParamText.NewConstruction : LaborEfficienciesText.NewConstruction;

            // Application.Idle is a static event and keeps a reference to this form, so Dispose
            // unsubscribes it whatever the disposing flag is.
            Application.Idle += PLWriter2_Idle;

            // Must precede the reads of _optData below and in InitLaborEfficiency.
            GetOptions();

            if (_optData.SaveToDisk) {
                if (_sa || _debug) {
                    _miOpen.Visible = true;
                    _miOpen.Enabled = true;
                }
            }

            if (_optData.BackupInterval > 0) {
                // BackupInterval is in minutes: 5 gives 300000 ms. The checked multiply throws
                // OverflowException instead of wrapping for very large values. A value of zero or
                // less leaves the backup timer stopped.
                _backupTimer.Interval = checked(_optData.BackupInterval * 60000);
                _backupTimer.Start();
            }

            InitLaborEfficiency();

            _backupPath = Paths.BackupPath;
            if (!Directory.Exists(_backupPath)) {
                Directory.CreateDirectory(_backupPath);
            }

            _plDelegates.Navigate = Navigate;
            _plDelegates.StatusMsg = StatusMsg;
            _plDelegates.RefreshNodes = RefreshNodes;
            _plDelegates.SetCurrNodeName = SetCurrNodeName;
            _plDelegates.ChgCurrPath = ChgCurrPath;
            _plDelegates.ChgPLName = ChgPLName;
            _plDelegates.EndNameChanges = EndNameChanges;
            _plDelegates.DelItmNode = DelItmNode;
            _plDelegates.GetKeepPrices = GetKeepPrices;
            _plDelegates.SetKeepPrices = SetKeepPrices;
            _plDelegates.SetSearchCriteria = SetSearchCriteria;
            _plDelegates.GetSearchCriteria = GetSearchCriteria;
            _plDelegates.SetSearchResults = SetSearchResults;
            _plDelegates.GetSearchResults = GetSearchResults;
            _plDelegates.GetPasteDuplicates = GetPasteDuplicates;
            _plDelegates.SetPasteDuplicates = SetPasteDuplicates;
            _plDelegates.IsUndoing = IsUndoing;
            _plDelegates.SetReadOnly = SetReadOnlyScr;
            _plDelegates.GetLaborEfficiencies = GetLaborEfficiencies;
            _plDelegates.SetLaborEfficiencies = SetLaborEfficiencies;
            _plDelegates.SetFocusPLScreen = SetFocusPLScreen;
            _plDelegates.GetGridSearchForm = GetGridSearchForm;
            _plDelegates.ChangeCat = ChangeCat;

            // Kept in a field so that the paste code can call the duplicate-resolution handler
            // through _pasteDuplicateResolution.
            _pasteDuplicateResolution = PasteDuplicateResolution;

            // Registered with components, so disposing the container also releases the tooltip;
            // Dispose releases it explicitly as well.
            _toolTips = new ToolTip(components) { AutoPopDelay = 5000, InitialDelay = 1000, ReshowDelay = 500, ShowAlways = true };

            if (!string.IsNullOrEmpty(_plDataMod.GetPL().Name)) {
                _priceListFile = _plDataMod.GetPL().Name + ".xml";
                // Flags that the named price list still needs its deferred setup; an unnamed price
                // list leaves this false and _priceListFile null.
                _needToInit = true;
            }

            RemoveHelpMenuItemsIfNecessary();
        }


        /// <summary>
        /// Picks the labor-efficiency mode from the saved options, stores it on the price-list
        /// document, ticks the matching menu item and shows that item's text in the status bar.
        /// </summary>
        private void InitLaborEfficiency()
        {
            string text = string.Empty;

            LaborEfficienciesType laborEfficiency = _optData.LaborEfficiencies;
            //if the option is RSRBreakout but break out isn't used, it should be displayed as RSR Factored in
            if (laborEfficiency == LaborEfficienciesType.RSRWithBreakout && _plDataMod.PL.PLDoc.PLInfo.LcmUsed == PLInfoDoc.LCMType.MinimumsOnly) {
                // Example: a saved RSRWithBreakout on a MinimumsOnly price list becomes
                // RSRWithFactor, so _miFactoredIn is checked and its text is shown.
                laborEfficiency = LaborEfficienciesType.RSRWithFactor;
            }

            _plDataMod.PL.PLDoc.LaborEfficienciesType = laborEfficiency;

            // A mode outside these three cases checks no item and leaves the status text empty.
            switch (laborEfficiency) {
                case LaborEfficienciesType.RSRWithFactor:
                    _miFactoredIn.Checked = true;
                    text = _miFactoredIn.Text;
                    break;
                case LaborEfficienciesType.RSRWithBreakout:
                    _miBrokenOut.Checked = true;
                    text = _miBrokenOut.Text;
                    break;
                case LaborEfficienciesType.NewConstruction:
                    _miNewConstruction.Checked = true;
                    text = _miNewConstruction.Text;
                    break;
            }
            StatusLaborEfficiencyText(text);
        }


        #endregion


		protected override void Dispose(bool disposing)
		{
			// Runs outside the disposing check, because the static Idle event would otherwise keep
			// calling into this form after it is torn down.
			System.Windows.Forms.Application.Idle -= new System.EventHandler(this.PLWriter2_Idle);

			// The file dialogs are released on both the disposing and the finalizer path.
			if (this._openDlg != null) {
				this._openDlg.Dispose();
				this._openDlg = null;
			}

			if (this._saveDlg != null) {
				this._saveDlg.Dispose();
				this._saveDlg = null;
			}

			if (disposing) {
				this._secondHandler = null;
				this._firstHandler = null;

				if (this._linkFont != null) {
					this._linkFont.Dispose();
					this._linkFont = null;
				}

				if (this._toolTips != null) {
					this._toolTips.RemoveAll();
					this._toolTips.Dispose();
					this._toolTips = null;
				}

				if (this._clock != null) {
					// Each timer is stopped and its Tick handler removed before it is disposed, so
					// no tick reaches a form that is being torn down.
					this._clock.Stop();
					this._clock.Tick -= new System.EventHandler(this._Clock_Tick);
					this._clock.Dispose();
					this._clock = null;
				}

				if (this._refTimer != null) {
					this._refTimer.Stop();
					this._refTimer.Tick -= new System.EventHandler(this._refTimer_Tick);
					this._refTimer.Dispose();
					this._refTimer = null;
				}

				if (this._backupTimer != null) {
					this._backupTimer.Stop();
					this._backupTimer.Tick -= new System.EventHandler(this._backupTimer_Tick);
					this._backupTimer.Dispose();
					this._backupTimer = null;
				}

				if (this._editMenu != null) {
					this._editMenu.Dispose();
					this._editMenu = null;
				}

				if (this._treeMenu != null) {
					// The Opened handler is removed before the menu is disposed.
					this._treeMenu.Opened -= new System.EventHandler(this._treeMenu_Opened);

					this._treeMenu.Dispose();
					this._treeMenu = null;
				}

				if (this._plMenu != null) {
					this._plMenu.Dispose();
					this._plMenu = null;
				}

				if (this._optData != null) {
					this._optData.Dispose();
					this._optData = null;
				}

				// components is disposed here but not set to null.
				if (this.components != null) {
					this.components.Dispose();
				}

				if ((this._dupFrm != null)) {
					this._dupFrm.Dispose();
					this._dupFrm = null;
				}

				if ((this._searchForm != null)) {
					// A visible search form is hidden before it is disposed.
					if (this._searchForm.Visible) {
						this._searchForm.Hide();
					}
					this._searchForm.Dispose();
					this._searchForm = null;
				}

				// Runs last in the managed cleanup, after all menus owned by this form have been
				// disposed.
				DisposeMenuItems();
			}

			base.Dispose(disposing);
		}


		/// <summary>
		/// On its first call, reads the private static "allCreatedMenuItems" Hashtable from
		/// System.Windows.Forms.MenuItem by reflection and caches it in the static field. Each call
		/// then empties that shared table for the whole process, not just for this form.
		/// </summary>
		private static void DisposeMenuItems()
		{
			if ((allCreatedMenuItems == null)) {
				Type type = typeof(System.Windows.Forms.MenuItem);

				System.Reflection.FieldInfo fieldInfo = type.GetField("allCreatedMenuItems", (System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic));
				allCreatedMenuItems = (System.Collections.Hashtable)fieldInfo.GetValue(null);
			}
			allCreatedMenuItems.Clear();
		}
    }
}
