/*
 * Runs an editing screen for labor supporting events: a top grid lists each event with its three
 * rate percentages, an edit pad below it holds the focused event's code, descriptions and rates,
 * and a bottom grid lists the items that use the event. Clicks, keys and focus changes mostly set
 * `_allStop` and queue a `QCmds` value, and `DoCmds` later runs only the oldest queued command.
 * The context in `_ctxt._primary` belongs to the focused event; edit-pad handlers write through it
 * into `_plDataMod` as the user types, and `_updateEdit` is raised while the code itself fills the
 * pad so those writes are skipped. Pending rate changes are settled in `CloseSptCtxt` before the
 * focus leaves an event, the list is rebuilt or the screen closes. Settling either applies the
 * changes, possibly after asking whether to keep unit prices, or rolls them back into the grid
 * row. `_ctxt._secondary` holds the focused item for navigation, and `_ctxt._temp` is used only
 * while iterating.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Ixrerio.UI.PLControls
{
	public class SupEventLab : PLScreen
	{
	#region Fields

	/// <summary>
	/// Division key passed with every code and description translation and every open call in this
	/// screen; the same value must be used when converting to and from display form so codes
	/// round-trip.
	/// </summary>
	private const string _div  = "L";

	/// <summary>
	/// Rows bound to `_sptTable`, holding display codes and the three rates; edits and rate
	/// rollbacks change these objects in place and then call `LayoutChanged` to repaint.
	/// </summary>
	private System.Collections.Generic.List<Ixrerio.Data.ProjPLShared.SupEvLab> _sptList		= null;
	/// <summary>
	/// Items of the event whose list was last built; filled by `FillCmpSptItemTable` and emptied by
	/// `ClearFields`, and `CloseSptCtxt` checks its count to decide whether prices can be affected.
	/// </summary>
	private System.Collections.Generic.List<Ixrerio.Data.ProjPLShared.SmItem> _itemList		= null;
	/// <summary>
	/// Non-generic queue of `QCmds` values; `DoCmds` dequeues one command and clears everything
	/// behind it.
	/// </summary>
	private Queue				_cmdQueue			= null;
	/// <summary>
	/// True while code writes into the edit pad, so the `TextChanged` handlers do not push that
	/// text back into the data model or record undo.
	/// </summary>
	private bool				_updateEdit			= false;
	/// <summary>
	/// Visible row count used for page keys in `ProcessEPKey`; recomputed in `_sptTable_Resize`.
	/// </summary>
	private int					_sptPageRows		= 0;
	/// <summary>
	/// Last key, last accepted code and selection length from the code box, used by
	/// `_codeEdit_TextChanged` to revert invalid text and to trim an auto-chosen suffix after
	/// Backspace.
	/// </summary>
	private Keys				_lastCodeKey		= Keys.KeyCode;
	private string				_lastCode			= "";
	private int					_lastSelLength		= 0;
	/// <summary>
	/// Control to focus when `ResetFocus` runs next; it is consumed and cleared there.
	/// </summary>
	private Control				_focus				= null;
	/// <summary>
	/// Stays true until `Initialize` ends, so column focus changes raised during setup do not
	/// switch tabs or steal focus.
	/// </summary>
	private bool				_init				= true;
	private readonly System.Collections.Generic.List<string> _spts	= new System.Collections.Generic.List<string>();
	/// <summary>
	/// Row handle that `CloseSptCtxt` writes rolled-back rates into; it must name the row that
	/// owned the primary context being closed.
	/// </summary>
	private int					_editRow			= 0;
	private ModifyCmpSpt		_modSpt				= null;
	private bool				_keepPrices			= false;
	/// <summary>
	/// Set only for the duration of `CloseSptCtxt`, where `ModProgress` reads it to apply the rate
	/// changes.
	/// </summary>
	private Ixrerio.Busi.PLData.SptLab_Context		_modSptCtxt			= null;
	/// <summary>
	/// Set by `AddSpt` so the next `RefreshEditPad` selects the new code text for overtyping;
	/// cleared there.
	/// </summary>
	private bool				_inAddMode			= false;
	/// <summary>
	/// When true, the next full rebuild or edit-pad refresh puts focus in the event search box and
	/// then clears the flag.
	/// </summary>
	private bool				_focusSearch		= false;

	private DevExpress.XtraGrid.GridControl					_sptTable;
	private DevExpress.XtraGrid.Views.Grid.GridView			_sptView;
	private DevExpress.XtraGrid.Columns.GridColumn			_sptCode;
	private System.Windows.Forms.Button						_deleteSpt;
	private System.Windows.Forms.Button						_addSpt;
	private System.Windows.Forms.Button						_editItem;
	private System.Windows.Forms.Label						_itemLbl;
	private DevExpress.XtraGrid.GridControl					_itemTable;
	private DevExpress.XtraGrid.Views.Grid.GridView			_itemView;
	private DevExpress.XtraGrid.Columns.GridColumn			_itemCode;
	private DevExpress.XtraGrid.Columns.GridColumn			_itemAct;
	private DevExpress.XtraGrid.Columns.GridColumn			_itemDesc;
	private DevExpress.XtraGrid.Columns.GridColumn			_withSC;
	private DevExpress.XtraGrid.Columns.GridColumn			_noSC;
	private DevExpress.XtraGrid.Columns.GridColumn			_newC;
	private System.Windows.Forms.TabControl					_details;
	private System.Windows.Forms.TabPage					_withSCTab;
	private System.Windows.Forms.TabPage					_noSCTab;
	private System.Windows.Forms.TabPage					_newCTab;
	private System.Windows.Forms.TextBox					_descEdit;
	private Core.UI.Extended.CalcBox						_withSCPEdit;
	private System.Windows.Forms.Label						_withSCPLbl;
	private System.Windows.Forms.Label						_withSCLbl;
	private System.Windows.Forms.Label						_withSCDescLbl;
	private System.Windows.Forms.TextBox					_noSCDesc;
	private System.Windows.Forms.Label						_noSCDescLbl;
	private System.Windows.Forms.Label						_noSCLbl;
	private Core.UI.Extended.CalcBox						_noSCPEdit;
	private System.Windows.Forms.Label						_noSCPLbl;
	private System.Windows.Forms.TextBox					_newCDesc;
	private System.Windows.Forms.Label						_newCDescLbl;
	private System.Windows.Forms.Label						_newCLbl;
	private Core.UI.Extended.CalcBox						_newCPEdit;
	private System.Windows.Forms.Label						_newCPLbl;
	private System.Windows.Forms.TextBox					_codeEdit;
	private System.Windows.Forms.Label						_codeLbl;
	private GridSearchField									_itemGSearch;
	private GridSearchField									_sptGSearch;
	private DevExpress.XtraGrid.Columns.GridColumn			_itemPrice;

	#endregion Fields

	#region Methods

	// Constructors //////////////////////////////////////////////////////////

	public SupEventLab()
	{
		InitializeComponent();
		// Runs after `InitializeComponent`, so all designer-created controls exist when their text
		// is replaced.
		Core.UI.LanguageReplacer.Replace(this);
	}

	/// <summary>
	/// Hooks the base screen's shared sorting, key and mouse handlers to both grids; item-grid
	/// Return reaches `Grid_ProcessGridKey` from `_itemView.KeyDown` here and from
	/// `_itemTable.ProcessGridKey` in the designer code.
	/// </summary>
	protected override void SetInheritedEvents()
	{
		_sptView.EndSorting					+= new EventHandler(GridView_EndSorting);
		_sptView.BeforeSort					+= new EventHandler(GridView_BeforeSort);
		_sptTable.ProcessGridKey			+= new KeyEventHandler(Grid_ProcessGridKey);
		_sptTable.MouseDown					+= new MouseEventHandler(Grid_MouseDown);
		_sptTable.MouseMove					+= new MouseEventHandler(Grid_MouseMove);
		_sptTable.MouseUp					+= new MouseEventHandler(Grid_MouseUp);
		_itemView.KeyDown					+= new KeyEventHandler(Grid_ProcessGridKey);
		_itemView.EndSorting				+= new EventHandler(GridView_EndSorting);
		_itemView.BeforeSort				+= new EventHandler(GridView_BeforeSort);
	}

	// Member Methods ////////////////////////////////////////////////////////

	public void Initialize(Ixrerio.Busi.PLData.PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates,
		Ixrerio.Interface.ITables.IXm8State xm8State)
	{
		// Must come first: `SetColumnHeadings` and everything after it read `Xm8State` and
		// `_plDataMod`, which the base call sets.
		base.Initialize(plDataMod, plPath, plDelegates, xm8State);
		SetColumnHeadings();

		_sptList						= new System.Collections.Generic.List<Ixrerio.Data.ProjPLShared.SupEvLab>();
		_itemList						= new System.Collections.Generic.List<Ixrerio.Data.ProjPLShared.SmItem>();
		_cmdQueue						= new Queue();
		// The keep-prices dialog is created once and reused for every rate change; `Dispose`
		// releases it.
		_modSpt							= new ModifyCmpSpt();
		_modSpt.Initialize(_plDataMod, Xm8State);

		// Set defaults
		_lastCodeKey					= Keys.KeyCode;
		_lastCode						= "";
		_lastSelLength					= 0;

		// Get non-standard text from configuration

		_noSCTab.Text      = Ixrerio.Busi.PL.LaborEfficienciesTextColumn.GetRSRWithBreakout(Xm8State);
		_noSCLbl.Text      = Ixrerio.Busi.PL.LaborEfficienciesText.GetRSRWithBreakout(Xm8State);

		// Set tags for percent edit boxes to differentiate
		_descEdit.Tag       = SptLab.WithSC;
		_withSCPEdit.Tag    = SptLab.WithSC;
		_noSCDesc.Tag       = SptLab.NoSC;
		_noSCPEdit.Tag      = SptLab.NoSC;
		_newCDesc.Tag       = SptLab.NewC;
		_newCPEdit.Tag      = SptLab.NewC;
		
		// Hide RSR without SC (no breakdown) if LABOR EFFICIENCIES PARAMETER NO breakdown
		CheckLCM();

			_withSCPEdit.ShowBorder = true;
			_noSCPEdit.ShowBorder   = true;
			_newCPEdit.ShowBorder   = true;

		SetMaxes();
		SetReadOnly();

		_focusSearch					= true;

		// The first list build is deferred to `DoCmds`, not done inside `Initialize`.
		_cmdQueue.Enqueue(QCmds.RefreshAll);

		// Cleared last so only later column focus changes reach `FocusColumnEdit`.
		_init							= false;
	}

	/// <summary>
	/// Sets captions and tab texts for the rate columns by labor-cost mode. In `MinimumsOnly` mode
	/// it hides the no-SC column and removes its tab. Otherwise it shows the column at index 2 and
	/// reinserts the tab at position 1, giving the order with-SC, no-SC, new. The `Contains` checks
	/// let repeated calls leave the tab set unchanged.
	/// </summary>
	private void CheckLCM()
	{
		if(_plDataMod.PL.PLDoc.PLInfo.LcmUsed == Ixrerio.Data.PLDoc.PLInfoDoc.LCMType.MinimumsOnly)
		{
			// Change lcm column headings and tabs
			_withSC.Caption    = Ixrerio.Busi.PL.LaborEfficienciesParamTextColumn.GetRSR(Xm8State) + " (%)";
			_newC.Caption      = Ixrerio.Busi.PL.LaborEfficienciesParamTextColumn.NewConstruction + " (%)";
			_withSCTab.Text    = Ixrerio.Busi.PL.LaborEfficienciesParamTextColumn.GetRSR(Xm8State);
			_withSCLbl.Text    = Ixrerio.Busi.PL.LaborEfficienciesParamText.GetRSR(Xm8State);
			_newCTab.Text      = Ixrerio.Busi.PL.LaborEfficienciesParamTextColumn.NewConstruction;
			_newCLbl.Text      = Ixrerio.Busi.PL.LaborEfficienciesParamText.NewConstruction;
			// Set default values
			_noSC.VisibleIndex = -1;
			if(_details.Controls.Contains(_noSCTab))
			{
				_details.Controls.Remove(_noSCTab);
			}
		}
		else
		{
			_withSC.Caption    = Ixrerio.Busi.PL.LaborEfficienciesTextColumn.GetRSRWithFactor(Xm8State) + " (%)";
			_newC.Caption      = Ixrerio.Busi.PL.LaborEfficienciesTextColumn.NewConstruction + " (%)";
			// Change withSC and newC tabs
			_withSCTab.Text    = Ixrerio.Busi.PL.LaborEfficienciesTextColumn.GetRSRWithFactor(Xm8State);
			_newCTab.Text      = Ixrerio.Busi.PL.LaborEfficienciesTextColumn.NewConstruction;
			_withSCLbl.Text    = Ixrerio.Busi.PL.LaborEfficienciesText.GetRSRWithFactor(Xm8State);
			_newCLbl.Text      = Ixrerio.Busi.PL.LaborEfficienciesText.NewConstruction;
			// Set default values
			_noSC.VisibleIndex = 2;
			// Add RSR 
			if(!_details.Controls.Contains(_noSCTab))
			{
				_details.Controls.Add(_noSCTab);
				_details.Controls.SetChildIndex(_noSCTab, 1);
			}
		}
	}

	/// <summary>
	/// Captions that do not depend on the labor-cost mode; `CheckLCM` sets the with-SC and
	/// new-construction captions.
	/// </summary>
	private void SetColumnHeadings()
	{
		_sptCode.Caption		= Ixrerio.Data.Res.RS.PLC_CH_CODE;
		_noSC.Caption			= Ixrerio.Busi.PL.LaborEfficienciesTextColumn.GetRSRWithBreakout(Xm8State) + " (%)";
		_itemCode.Caption		= Ixrerio.Data.Res.RS.PLC_CH_CODE;
		_itemAct.Caption		= Ixrerio.Data.Res.RS.PLC_CH_ACT;
		_itemDesc.Caption		= Ixrerio.Data.Res.RS.PLC_CH_DESC;
		_itemPrice.Caption      = Ixrerio.Data.Res.RS.PLC_CH_UNIT_PRICE;
	}

	/// <summary>
	/// `EnableEdits(true)` runs before the read-only flags so the add and delete buttons follow
	/// `_readOnly`; an empty list disables the pad again in `BuildSptList`.
	/// </summary>
	public override void SetReadOnly()
	{
		base.SetReadOnly();
		EnableEdits(true);
		_codeEdit.ReadOnly     = _readOnly;
		_descEdit.ReadOnly     = _readOnly;
		_withSCPEdit.ReadOnly  = _readOnly;
		_noSCDesc.ReadOnly     = _readOnly;
		_noSCPEdit.ReadOnly    = _readOnly;
		_newCDesc.ReadOnly     = _readOnly;
		_newCPEdit.ReadOnly    = _readOnly;
	}

	/// <summary>
	/// The event grid allows copy, cut, paste, delete and duplicate; every other view defers to the
	/// base screen's rules.
	/// </summary>
	protected override bool GridCanCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			return true;
		}

		return base.GridCanCopy(view);
	}

	protected override bool GridCanCut(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			return true;
		}

		return base.GridCanCut(view);
	}

	protected override bool GridCanPaste(DevExpress.XtraGrid.Views.Grid.GridView view, Core.Sys.XactDoc pasteDoc)
	{
		if(view == _sptView)
		{
			return true;
		}

		return base.GridCanPaste(view, pasteDoc);
	}

	protected override bool GridCanDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			return true;
		}

		return base.GridCanDelete(view);
	}

	protected override bool GridCanDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			return true;
		}

		return base.GridCanDuplicate(view);
	}

	protected override Ixrerio.Busi.Transfer.TransferContainerDoc GridCopy(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_COPYING_SUP_EV);
			return CopySpts(false);
		}

		return base.GridCopy(view);
	}

	/// <summary>
	/// Cut copies the selection first and deletes it only when the screen is writable, so a
	/// read-only cut behaves like a copy.
	/// </summary>
	protected override Ixrerio.Busi.Transfer.TransferContainerDoc GridCut(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_CUTTING_SUP_EV);
			return CopySpts(true);
		}

		return base.GridCut(view);
	}

	protected override bool GridDelete(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_DELETING_SUP_EV);
			DelSpt();
			return true;
		}

		return base.GridDelete(view);
	}

	protected override bool GridDuplicate(DevExpress.XtraGrid.Views.Grid.GridView view)
	{
		if(view == _sptView)
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_DUPING_SUP_EV);
			return DuplicateSpts();
		}

		return base.GridDuplicate(view);
	}

	/// <summary>
	/// Reloads the event list, then selects every pasted code and focuses the first one.
	/// `GetFreshData` rebuilds at once only when `_allStop` is already set; otherwise it queues the
	/// rebuild and the selection is applied to the current rows.
	/// </summary>
	protected override void GridAfterPaste(Ixrerio.Busi.Transfer.TransferContainerDoc pasteDoc)
	{
		GetFreshData();

		if(pasteDoc.SupportingEvents.LaborSupportingEvents.Count > 0)
		{
			Ixrerio.Busi.Transfer.TransferSupportingEventListDoc sptList = pasteDoc.SupportingEvents.LaborSupportingEvents;
			 
			int count			= sptList.Count;
			string fieldName	= _sptCode.FieldName;
			// Sized from `Count`; the `GetFirst`/`GetNext` loop fills one slot per returned entry.
			string[] codes		= new string[count];
			string focusKey		= "";

			Ixrerio.Busi.Transfer.TransferSupportingEventDoc sptDoc = new Ixrerio.Busi.Transfer.TransferSupportingEventDoc();
			int i				= 0;

			if(sptList.GetFirst(sptDoc))
			{
				focusKey = Xm8State.Translator.SptCodeToDisplay(_div, sptDoc.Code);
				
				do
				{
					codes[i++] = Xm8State.Translator.SptCodeToDisplay(_div, sptDoc.Code);
				}while(sptList.GetNext(sptDoc));
			}

			PLCommon.SetSelNFocus(_sptView, fieldName, codes, focusKey);
		}
	}

	/// <summary>
	/// Detaches the idle handler and disposes the keep-prices dialog before the base control is
	/// torn down.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		Idle			-= new EventHandler(CmpSpt_Idle);

		if(_modSpt != null)
		{
			_modSpt.Dispose();
			_modSpt = null;
		}

		base.Dispose(disposing);
	}

	#region Designer Generated Code
	private void InitializeComponent()
	{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SupEventLab));
			this._sptTable = new DevExpress.XtraGrid.GridControl();
			this._sptView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._sptCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._withSC = new DevExpress.XtraGrid.Columns.GridColumn();
			this._noSC = new DevExpress.XtraGrid.Columns.GridColumn();
			this._newC = new DevExpress.XtraGrid.Columns.GridColumn();
			this._deleteSpt = new System.Windows.Forms.Button();
			this._addSpt = new System.Windows.Forms.Button();
			this._editItem = new System.Windows.Forms.Button();
			this._itemLbl = new System.Windows.Forms.Label();
			this._itemTable = new DevExpress.XtraGrid.GridControl();
			this._itemView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._itemCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemAct = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this._itemPrice = new DevExpress.XtraGrid.Columns.GridColumn();
			this._details = new System.Windows.Forms.TabControl();
			this._withSCTab = new System.Windows.Forms.TabPage();
			this._withSCPEdit = new Core.UI.Extended.CalcBox();
			this._descEdit = new System.Windows.Forms.TextBox();
			this._withSCDescLbl = new System.Windows.Forms.Label();
			this._withSCLbl = new System.Windows.Forms.Label();
			this._withSCPLbl = new System.Windows.Forms.Label();
			this._noSCTab = new System.Windows.Forms.TabPage();
			this._noSCPEdit = new Core.UI.Extended.CalcBox();
			this._noSCDesc = new System.Windows.Forms.TextBox();
			this._noSCDescLbl = new System.Windows.Forms.Label();
			this._noSCLbl = new System.Windows.Forms.Label();
			this._noSCPLbl = new System.Windows.Forms.Label();
			this._newCTab = new System.Windows.Forms.TabPage();
			this._newCPEdit = new Core.UI.Extended.CalcBox();
			this._newCDesc = new System.Windows.Forms.TextBox();
			this._newCDescLbl = new System.Windows.Forms.Label();
			this._newCLbl = new System.Windows.Forms.Label();
			this._newCPLbl = new System.Windows.Forms.Label();
			this._codeEdit = new System.Windows.Forms.TextBox();
			this._codeLbl = new System.Windows.Forms.Label();
			this._itemGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			this._sptGSearch = new Ixrerio.UI.PLControls.GridSearchField();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sptTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._sptView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).BeginInit();
			this._details.SuspendLayout();
			this._withSCTab.SuspendLayout();
			this._noSCTab.SuspendLayout();
			this._newCTab.SuspendLayout();
			this.SuspendLayout();
			// 
			// _textEdit.Properties
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			// 
			// _rateEdit.Properties
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			// 
			// _dollarEdit.Properties
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			// 
			// _textROEdit.Properties
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.ReadOnly = true;
			// 
			// _checkEdit.Properties
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Center;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
			this._placeHolder.Location = new System.Drawing.Point(609, 458);
			this._placeHolder.Name = "_placeHolder";
			// 
			// _sptTable
			// 
			this._sptTable.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._sptTable.ContextMenuStrip = this._gridMenu;
			this._sptTable.EditorsRepository = this._plRepository;
			this._sptTable.Location = new System.Drawing.Point(4, 32);
			this._sptTable.MainView = this._sptView;
			this._sptTable.Name = "_sptTable";
			this._sptTable.Size = new System.Drawing.Size(528, 115);
			this._sptTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._sptTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._sptTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseImage))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._sptTable.TabIndex = 1;
			this._sptTable.Text = "Labor Supporting Events";
			this._sptTable.Resize += new System.EventHandler(this._sptTable_Resize);
			// 
			// _sptView
			// 
			this._sptView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(132352));
			this._sptView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._sptCode,
            this._withSC,
            this._noSC,
            this._newC});
			this._sptView.DefaultEdit = this._textEdit;
			this._sptView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._sptView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			this._sptView.GroupPanelText = "";
			this._sptView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._sptView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._sptView.Name = "_sptView";
			this._sptView.PrintOptions = ((DevExpress.XtraGrid.Views.Grid.PrintOptionsFlags)(131));
			this._sptView.SelectionAnchorRowHandle = -999999;
			this._sptView.UseDisabledBackColor = true;
			this._sptView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
			this._sptView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._sptView_FocusedRowChanged);
			this._sptView.KeyDown += new System.Windows.Forms.KeyEventHandler(this._sptView_KeyDown);
			this._sptView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._sptView_MouseDown);
			this._sptView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._sptView_FocusedColumnChanged);
			// 
			// _sptCode
			// 
			this._sptCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style1267", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._sptCode.Caption = "Code";
			this._sptCode.FieldName = "SptCode";
			this._sptCode.Name = "_sptCode";
			this._sptCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._sptCode.SortIndex = 0;
			this._sptCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._sptCode.VisibleIndex = 0;
			this._sptCode.Width = 82;
			// 
			// _withSC
			// 
			this._withSC.BorderStyle = new DevExpress.Utils.ViewStyle("Style1268", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._withSC.Caption = "RSR with SC (%)";
			this._withSC.FieldName = "WithSC";
			this._withSC.FormatString = "0.000";
			this._withSC.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._withSC.Name = "_withSC";
			this._withSC.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._withSC.StyleName = "JustRight";
			this._withSC.VisibleIndex = 1;
			this._withSC.Width = 139;
			// 
			// _noSC
			// 
			this._noSC.BorderStyle = new DevExpress.Utils.ViewStyle("Style1269", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._noSC.Caption = "RSR no SC (%)";
			this._noSC.FieldName = "NoSC";
			this._noSC.FormatString = "0.000";
			this._noSC.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._noSC.Name = "_noSC";
			this._noSC.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._noSC.StyleName = "JustRight";
			this._noSC.VisibleIndex = 2;
			this._noSC.Width = 139;
			// 
			// _newC
			// 
			this._newC.BorderStyle = new DevExpress.Utils.ViewStyle("Style1270", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._newC.Caption = "New Construction (%)";
			this._newC.FieldName = "NewC";
			this._newC.FormatString = "0.000";
			this._newC.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._newC.Name = "_newC";
			this._newC.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._newC.StyleName = "JustRight";
			this._newC.VisibleIndex = 3;
			this._newC.Width = 139;
			// 
			// _deleteSpt
			// 
			this._deleteSpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._deleteSpt.ContextMenu = this._emptyMenu;
			this._deleteSpt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._deleteSpt.Location = new System.Drawing.Point(542, 81);
			this._deleteSpt.Name = "_deleteSpt";
			this._deleteSpt.TabIndex = 3;
			this._deleteSpt.Text = "Delete";
			this._deleteSpt.Click += new System.EventHandler(this._deleteSpt_Click);
			// 
			// _addSpt
			// 
			this._addSpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._addSpt.ContextMenu = this._emptyMenu;
			this._addSpt.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addSpt.Location = new System.Drawing.Point(542, 52);
			this._addSpt.Name = "_addSpt";
			this._addSpt.TabIndex = 2;
			this._addSpt.Text = "Add...";
			this._addSpt.Click += new System.EventHandler(this._addSpt_Click);
			// 
			// _editItem
			// 
			this._editItem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._editItem.ContextMenu = this._emptyMenu;
			this._editItem.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._editItem.Location = new System.Drawing.Point(543, 356);
			this._editItem.Name = "_editItem";
			this._editItem.TabIndex = 25;
			this._editItem.Text = "Edit...";
			this._editItem.Click += new System.EventHandler(this._editItem_Click);
			// 
			// _itemLbl
			// 
			this._itemLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._itemLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemLbl.Location = new System.Drawing.Point(11, 296);
			this._itemLbl.Name = "_itemLbl";
			this._itemLbl.Size = new System.Drawing.Size(518, 15);
			this._itemLbl.TabIndex = 22;
			this._itemLbl.Text = "Items Using Supporting Event";
			// 
			// _itemTable
			// 
			this._itemTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._itemTable.ContextMenuStrip = this._gridMenu;
			this._itemTable.EditorsRepository = this._plRepository;
			this._itemTable.Location = new System.Drawing.Point(6, 337);
			this._itemTable.MainView = this._itemView;
			this._itemTable.Name = "_itemTable";
			this._itemTable.Size = new System.Drawing.Size(527, 127);
			this._itemTable.Styles.AddReplace("JustCenter", new DevExpress.Utils.ViewStyle("JustCenter", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Center, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("JustRight", new DevExpress.Utils.ViewStyle("JustRight", "", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText));
			this._itemTable.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyle("FocusedCell", "GridView", new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseImage))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText));
			this._itemTable.TabIndex = 24;
			this._itemTable.Text = "Items Using Supporting Event";
			this._itemTable.ProcessGridKey += new System.Windows.Forms.KeyEventHandler(this.Grid_ProcessGridKey);
			// 
			// _itemView
			// 
			this._itemView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(131328));
			this._itemView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._itemCode,
            this._itemAct,
            this._itemDesc,
            this._itemPrice});
			this._itemView.DefaultEdit = this._textEdit;
			this._itemView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._itemView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			this._itemView.GroupPanelText = "";
			this._itemView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._itemView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._itemView.Name = "_itemView";
			this._itemView.SelectionAnchorRowHandle = -999999;
			this._itemView.UseDisabledBackColor = true;
			this._itemView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags)(8198));
			this._itemView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._itemView_FocusedRowChanged);
			this._itemView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._itemView_MouseDown);
			// 
			// _itemCode
			// 
			this._itemCode.BorderStyle = new DevExpress.Utils.ViewStyle("Style1271", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemCode.Caption = "Code";
			this._itemCode.FieldName = "ItemCode";
			this._itemCode.Name = "_itemCode";
			this._itemCode.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanFiltered | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
			this._itemCode.SortIndex = 0;
			this._itemCode.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.Ascending;
			this._itemCode.VisibleIndex = 0;
			this._itemCode.Width = 124;
			// 
			// _itemAct
			// 
			this._itemAct.BorderStyle = new DevExpress.Utils.ViewStyle("Style1272", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemAct.Caption = "Act";
			this._itemAct.FieldName = "Activity";
			this._itemAct.Name = "_itemAct";
			this._itemAct.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
			this._itemAct.StyleName = "JustCenter";
			this._itemAct.VisibleIndex = 1;
			this._itemAct.Width = 50;
			// 
			// _itemDesc
			// 
			this._itemDesc.BorderStyle = new DevExpress.Utils.ViewStyle("Style1273", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemDesc.Caption = "Description";
			this._itemDesc.FieldName = "Description";
			this._itemDesc.Name = "_itemDesc";
			this._itemDesc.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
			this._itemDesc.VisibleIndex = 2;
			this._itemDesc.Width = 351;
			// 
			// _itemPrice
			// 
			this._itemPrice.BorderStyle = new DevExpress.Utils.ViewStyle("Style1274", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", ((DevExpress.Utils.StyleOptions)((((((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
            | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis) 
            | DevExpress.Utils.StyleOptions.UseDrawFocusRect) 
            | DevExpress.Utils.StyleOptions.UseFont) 
            | DevExpress.Utils.StyleOptions.UseForeColor) 
            | DevExpress.Utils.StyleOptions.UseHorzAlignment) 
            | DevExpress.Utils.StyleOptions.UseImage) 
            | DevExpress.Utils.StyleOptions.UseVertAlignment) 
            | DevExpress.Utils.StyleOptions.UseWordWrap))), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._itemPrice.Caption = "Price";
			this._itemPrice.FieldName = "Price";
			this._itemPrice.FormatString = "c";
			this._itemPrice.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._itemPrice.Name = "_itemPrice";
			this._itemPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(((DevExpress.XtraGrid.Columns.ColumnOptions.CanFiltered | DevExpress.XtraGrid.Columns.ColumnOptions.CanMoved) 
            | DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
			this._itemPrice.StyleName = "JustRight";
			this._itemPrice.Width = 100;
			// 
			// _details
			// 
			this._details.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._details.ContextMenu = this._emptyMenu;
			this._details.Controls.Add(this._withSCTab);
			this._details.Controls.Add(this._noSCTab);
			this._details.Controls.Add(this._newCTab);
			this._details.Location = new System.Drawing.Point(4, 177);
			this._details.Name = "_details";
			this._details.SelectedIndex = 0;
			this._details.Size = new System.Drawing.Size(607, 114);
			this._details.TabIndex = 6;
			// 
			// _withSCTab
			// 
			this._withSCTab.ContextMenu = this._emptyMenu;
			this._withSCTab.Controls.Add(this._withSCPEdit);
			this._withSCTab.Controls.Add(this._descEdit);
			this._withSCTab.Controls.Add(this._withSCDescLbl);
			this._withSCTab.Controls.Add(this._withSCLbl);
			this._withSCTab.Controls.Add(this._withSCPLbl);
			this._withSCTab.Location = new System.Drawing.Point(4, 22);
			this._withSCTab.Name = "_withSCTab";
			this._withSCTab.Size = new System.Drawing.Size(599, 88);
			this._withSCTab.TabIndex = 0;
			this._withSCTab.Text = "RSR with SC";
			// 
			// _withSCPEdit
			// 
			this._withSCPEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._withSCPEdit.ContextMenuStrip = this._textBoxMenu;
			this._withSCPEdit.EvaluationHandler = null;
			this._withSCPEdit.NumDecPlaces = 3;
			this._withSCPEdit.NumDigits = 3;
			this._withSCPEdit.Format = Core.MP.Model.CalcBoxFormat.Rate;
			this._withSCPEdit.Formulas = null;
			this._withSCPEdit.Functions = null;
			this._withSCPEdit.Location = new System.Drawing.Point(462, 1);
			this._withSCPEdit.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
			this._withSCPEdit.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._withSCPEdit.Name = "_withSCPEdit";
			this._withSCPEdit.Size = new System.Drawing.Size(136, 24);
			this._withSCPEdit.TabIndex = 9;
			this._withSCPEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._withSCPEdit.VarButtons = null;
			this._withSCPEdit.TextChanged += new System.EventHandler(this.Percent_TextChanged);
			this._withSCPEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AmtEdit_KeyDown);
			// 
			// _descEdit
			// 
			this._descEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._descEdit.ContextMenuStrip = this._textBoxMenu;
			this._descEdit.Location = new System.Drawing.Point(71, 28);
			this._descEdit.Multiline = true;
			this._descEdit.Name = "_descEdit";
			this._descEdit.Size = new System.Drawing.Size(526, 58);
			this._descEdit.TabIndex = 11;
			this._descEdit.Tag = "";
			this._descEdit.Text = "";
			this._descEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DescEdit_KeyDown);
			this._descEdit.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
			// 
			// _withSCDescLbl
			// 
			this._withSCDescLbl.ContextMenu = this._emptyMenu;
			this._withSCDescLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._withSCDescLbl.Location = new System.Drawing.Point(5, 31);
			this._withSCDescLbl.Name = "_withSCDescLbl";
			this._withSCDescLbl.Size = new System.Drawing.Size(67, 15);
			this._withSCDescLbl.TabIndex = 10;
			this._withSCDescLbl.Text = "Description:";
			// 
			// _withSCLbl
			// 
			this._withSCLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._withSCLbl.ContextMenu = this._emptyMenu;
			this._withSCLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._withSCLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._withSCLbl.Location = new System.Drawing.Point(5, 6);
			this._withSCLbl.Name = "_withSCLbl";
			this._withSCLbl.Size = new System.Drawing.Size(395, 15);
			this._withSCLbl.TabIndex = 7;
			this._withSCLbl.Text = "Restoration/Service/Remodel with Service Charges Factored In";
			// 
			// _withSCPLbl
			// 
			this._withSCPLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._withSCPLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._withSCPLbl.Location = new System.Drawing.Point(412, 6);
			this._withSCPLbl.Name = "_withSCPLbl";
			this._withSCPLbl.Size = new System.Drawing.Size(44, 15);
			this._withSCPLbl.TabIndex = 8;
			this._withSCPLbl.Text = "Percent:";
			this._withSCPLbl.Visible = false;
			// 
			// _noSCTab
			// 
			this._noSCTab.ContextMenu = this._emptyMenu;
			this._noSCTab.Controls.Add(this._noSCPEdit);
			this._noSCTab.Controls.Add(this._noSCDesc);
			this._noSCTab.Controls.Add(this._noSCDescLbl);
			this._noSCTab.Controls.Add(this._noSCLbl);
			this._noSCTab.Controls.Add(this._noSCPLbl);
			this._noSCTab.Location = new System.Drawing.Point(4, 22);
			this._noSCTab.Name = "_noSCTab";
			this._noSCTab.Size = new System.Drawing.Size(599, 88);
			this._noSCTab.TabIndex = 1;
			this._noSCTab.Text = "RSR no SC";
			// 
			// _noSCPEdit
			// 
			this._noSCPEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._noSCPEdit.ContextMenuStrip = this._textBoxMenu;
			this._noSCPEdit.EvaluationHandler = null;
			this._noSCPEdit.NumDecPlaces = 3;
			this._noSCPEdit.NumDigits = 3;
			this._noSCPEdit.Format = Core.MP.Model.CalcBoxFormat.Rate;
			this._noSCPEdit.Formulas = null;
			this._noSCPEdit.Functions = null;
			this._noSCPEdit.Location = new System.Drawing.Point(462, 1);
			this._noSCPEdit.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
			this._noSCPEdit.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._noSCPEdit.Name = "_noSCPEdit";
			this._noSCPEdit.Size = new System.Drawing.Size(136, 24);
			this._noSCPEdit.TabIndex = 14;
			this._noSCPEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._noSCPEdit.VarButtons = null;
			this._noSCPEdit.TextChanged += new System.EventHandler(this.Percent_TextChanged);
			this._noSCPEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AmtEdit_KeyDown);
			// 
			// _noSCDesc
			// 
			this._noSCDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._noSCDesc.ContextMenuStrip = this._textBoxMenu;
			this._noSCDesc.Location = new System.Drawing.Point(71, 28);
			this._noSCDesc.Multiline = true;
			this._noSCDesc.Name = "_noSCDesc";
			this._noSCDesc.Size = new System.Drawing.Size(526, 58);
			this._noSCDesc.TabIndex = 16;
			this._noSCDesc.Text = "";
			this._noSCDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DescEdit_KeyDown);
			this._noSCDesc.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
			// 
			// _noSCDescLbl
			// 
			this._noSCDescLbl.ContextMenu = this._emptyMenu;
			this._noSCDescLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._noSCDescLbl.Location = new System.Drawing.Point(5, 31);
			this._noSCDescLbl.Name = "_noSCDescLbl";
			this._noSCDescLbl.Size = new System.Drawing.Size(67, 15);
			this._noSCDescLbl.TabIndex = 15;
			this._noSCDescLbl.Text = "Description:";
			// 
			// _noSCLbl
			// 
			this._noSCLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._noSCLbl.ContextMenu = this._emptyMenu;
			this._noSCLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._noSCLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._noSCLbl.Location = new System.Drawing.Point(5, 6);
			this._noSCLbl.Name = "_noSCLbl";
			this._noSCLbl.Size = new System.Drawing.Size(395, 15);
			this._noSCLbl.TabIndex = 12;
			this._noSCLbl.Text = "Restoration/Service/Remodel with Service Charges Broken Out";
			// 
			// _noSCPLbl
			// 
			this._noSCPLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._noSCPLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._noSCPLbl.Location = new System.Drawing.Point(412, 6);
			this._noSCPLbl.Name = "_noSCPLbl";
			this._noSCPLbl.Size = new System.Drawing.Size(44, 15);
			this._noSCPLbl.TabIndex = 13;
			this._noSCPLbl.Text = "Percent:";
			this._noSCPLbl.Visible = false;
			// 
			// _newCTab
			// 
			this._newCTab.ContextMenu = this._emptyMenu;
			this._newCTab.Controls.Add(this._newCPEdit);
			this._newCTab.Controls.Add(this._newCDesc);
			this._newCTab.Controls.Add(this._newCDescLbl);
			this._newCTab.Controls.Add(this._newCLbl);
			this._newCTab.Controls.Add(this._newCPLbl);
			this._newCTab.Location = new System.Drawing.Point(4, 22);
			this._newCTab.Name = "_newCTab";
			this._newCTab.Size = new System.Drawing.Size(599, 88);
			this._newCTab.TabIndex = 2;
			this._newCTab.Text = "New Construction";
			// 
			// _newCPEdit
			// 
			this._newCPEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._newCPEdit.ContextMenuStrip = this._textBoxMenu;
			this._newCPEdit.EvaluationHandler = null;
			this._newCPEdit.NumDecPlaces = 3;
			this._newCPEdit.NumDigits = 3;
			this._newCPEdit.Format = Core.MP.Model.CalcBoxFormat.Rate;
			this._newCPEdit.Formulas = null;
			this._newCPEdit.Functions = null;
			this._newCPEdit.Location = new System.Drawing.Point(462, 1);
			this._newCPEdit.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
			this._newCPEdit.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._newCPEdit.Name = "_newCPEdit";
			this._newCPEdit.Size = new System.Drawing.Size(136, 24);
			this._newCPEdit.TabIndex = 19;
			this._newCPEdit.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._newCPEdit.VarButtons = null;
			this._newCPEdit.TextChanged += new System.EventHandler(this.Percent_TextChanged);
			this._newCPEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.AmtEdit_KeyDown);
			// 
			// _newCDesc
			// 
			this._newCDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._newCDesc.ContextMenuStrip = this._textBoxMenu;
			this._newCDesc.Location = new System.Drawing.Point(71, 28);
			this._newCDesc.Multiline = true;
			this._newCDesc.Name = "_newCDesc";
			this._newCDesc.Size = new System.Drawing.Size(526, 58);
			this._newCDesc.TabIndex = 21;
			this._newCDesc.Text = "";
			this._newCDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DescEdit_KeyDown);
			this._newCDesc.TextChanged += new System.EventHandler(this._descEdit_TextChanged);
			// 
			// _newCDescLbl
			// 
			this._newCDescLbl.ContextMenu = this._emptyMenu;
			this._newCDescLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newCDescLbl.Location = new System.Drawing.Point(5, 31);
			this._newCDescLbl.Name = "_newCDescLbl";
			this._newCDescLbl.Size = new System.Drawing.Size(67, 15);
			this._newCDescLbl.TabIndex = 20;
			this._newCDescLbl.Text = "Description:";
			// 
			// _newCLbl
			// 
			this._newCLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._newCLbl.ContextMenu = this._emptyMenu;
			this._newCLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newCLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._newCLbl.Location = new System.Drawing.Point(5, 6);
			this._newCLbl.Name = "_newCLbl";
			this._newCLbl.Size = new System.Drawing.Size(395, 15);
			this._newCLbl.TabIndex = 17;
			this._newCLbl.Text = "New Construction";
			// 
			// _newCPLbl
			// 
			this._newCPLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._newCPLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._newCPLbl.Location = new System.Drawing.Point(412, 6);
			this._newCPLbl.Name = "_newCPLbl";
			this._newCPLbl.Size = new System.Drawing.Size(52, 15);
			this._newCPLbl.TabIndex = 18;
			this._newCPLbl.Text = "Percent:";
			this._newCPLbl.Visible = false;
			// 
			// _codeEdit
			// 
			this._codeEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._codeEdit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._codeEdit.ContextMenuStrip = this._textBoxMenu;
			this._codeEdit.Location = new System.Drawing.Point(50, 152);
			this._codeEdit.Name = "_codeEdit";
			this._codeEdit.Size = new System.Drawing.Size(117, 20);
			this._codeEdit.TabIndex = 5;
			this._codeEdit.Text = "";
			this._codeEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._codeEdit_KeyDown);
			this._codeEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._codeEdit_KeyPress);
			this._codeEdit.TextChanged += new System.EventHandler(this._codeEdit_TextChanged);
			// 
			// _codeLbl
			// 
			this._codeLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._codeLbl.ContextMenu = this._emptyMenu;
			this._codeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._codeLbl.Location = new System.Drawing.Point(9, 155);
			this._codeLbl.Name = "_codeLbl";
			this._codeLbl.Size = new System.Drawing.Size(39, 15);
			this._codeLbl.TabIndex = 4;
			this._codeLbl.Text = "Code:";
			// 
			// _itemGSearch
			// 
			this._itemGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._itemGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._itemGSearch.GridView = this._itemView;
			this._itemGSearch.Location = new System.Drawing.Point(6, 312);
			this._itemGSearch.Name = "_itemGSearch";
			this._itemGSearch.Size = new System.Drawing.Size(527, 23);
			this._itemGSearch.TabIndex = 23;
			// 
			// _sptGSearch
			// 
			this._sptGSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this._sptGSearch.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._sptGSearch.GridView = this._sptView;
			this._sptGSearch.Location = new System.Drawing.Point(4, 6);
			this._sptGSearch.Name = "_sptGSearch";
			this._sptGSearch.Size = new System.Drawing.Size(528, 23);
			this._sptGSearch.TabIndex = 0;
			// 
			// SupEventLab
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.ContextMenu = this._emptyMenu;
			this.Controls.Add(this._sptGSearch);
			this.Controls.Add(this._itemGSearch);
			this.Controls.Add(this._codeEdit);
			this.Controls.Add(this._codeLbl);
			this.Controls.Add(this._details);
			this.Controls.Add(this._editItem);
			this.Controls.Add(this._itemLbl);
			this.Controls.Add(this._itemTable);
			this.Controls.Add(this._deleteSpt);
			this.Controls.Add(this._addSpt);
			this.Controls.Add(this._sptTable);
			this.DockPadding.All = 5;
			this.Name = "SupEventLab";
			this.Size = new System.Drawing.Size(618, 467);
			this.Idle += new System.EventHandler(this.CmpSpt_Idle);
			this.Controls.SetChildIndex(this._sptTable, 0);
			this.Controls.SetChildIndex(this._addSpt, 0);
			this.Controls.SetChildIndex(this._deleteSpt, 0);
			this.Controls.SetChildIndex(this._itemTable, 0);
			this.Controls.SetChildIndex(this._itemLbl, 0);
			this.Controls.SetChildIndex(this._editItem, 0);
			this.Controls.SetChildIndex(this._details, 0);
			this.Controls.SetChildIndex(this._codeLbl, 0);
			this.Controls.SetChildIndex(this._codeEdit, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			this.Controls.SetChildIndex(this._itemGSearch, 0);
			this.Controls.SetChildIndex(this._sptGSearch, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sptTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._sptView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._itemView)).EndInit();
			this._details.ResumeLayout(false);
			this._withSCTab.ResumeLayout(false);
			this._noSCTab.ResumeLayout(false);
			this._newCTab.ResumeLayout(false);
			this.ResumeLayout(false);

	}
	#endregion

	/// <summary>
	/// Builds a transfer document in the price list's currency from the selected event rows,
	/// converting each display code back to its stored form. Row handles are sorted descending, so
	/// entries are added from the bottom of the grid upward. When `cut` is set, deletion happens
	/// only after the document is complete.
	/// </summary>
	private Ixrerio.Busi.Transfer.TransferContainerDoc CopySpts(bool cut)
	{
		int[] selRows						= _sptView.GetSelectedRows();
		Array.Sort(selRows);
		Array.Reverse(selRows);
		int count							= selRows.Length;
		Ixrerio.Busi.PL.PriceList priceList	    = _plDataMod.PL;
		Ixrerio.Busi.Transfer.TransferContainerDoc transCont	    = new Ixrerio.Busi.Transfer.TransferContainerDoc();
		transCont.Currency	                = priceList.PLDoc.PLInfo.Currency;
		Ixrerio.Busi.Transfer.TransferSupportingEventListDoc output = transCont.SupportingEvents.LaborSupportingEvents;

		for(int i = 0; i < count; ++i)
		{
			Ixrerio.Data.ProjPLShared.SupEvLab spt = (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(selRows[i]);
			output.AddLabor(priceList, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));
		}

		if(cut && !_readOnly)
		{
			DelSpt();
		}

		return transCont;
	}

	/// <summary>
	/// Duplicates each selected event inside one undo group and appends a row per copy, with the
	/// same three rates and the new code. Row handles are captured before `ClearSelection`, and
	/// `RefreshDataSource` waits until after the loop, so the handles read in the loop stay valid
	/// while `_sptList` grows. A failed copy only warns, and the other rows continue.
	/// </summary>
	private bool DuplicateSpts()
	{
		bool dupd			= false;
		string newCode		= "";
		int[] selRows		= _sptView.GetSelectedRows();
		int count			= selRows.Length;
		System.Collections.Generic.List<string> keys	= new System.Collections.Generic.List<string>();
		
		PrepareUndo();
		_plDataMod.UndoGroupBegin(count >= 20);
		_sptView.ClearSelection();
		// The primary context is released before `DuplicateLabSpt` runs, so no open edit context
		// holds any of the events being duplicated.
		_ctxt.ClosePrimary();

		for(int i = 0; i < count; ++i)
		{
			Ixrerio.Data.ProjPLShared.SupEvLab spt = _sptView.GetRow(selRows[i]) as Ixrerio.Data.ProjPLShared.SupEvLab;

			if(spt != null)
			{
				_lastRes = _plDataMod.DuplicateLabSpt(Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode), out newCode);

				if(_lastRes == null)
				{
					keys.Add(newCode);
					_sptList.Add(new Ixrerio.Data.ProjPLShared.SupEvLab(Xm8State.Translator.SptCodeToDisplay(_div, newCode), spt.WithSC, spt.NoSC, spt.NewC));
					dupd = true;
				}
				else
				{
					Core.UI.MessageBoxOld.Warning(ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CANT_DUP_SUP_EV(spt.SptCode));
				}
			}
		}
		
		_plDataMod.UndoGroupEnd();

		if(dupd)
		{
			_sptTable.RefreshDataSource();
			_sptView.LayoutChanged();
			// Selects all new copies and focuses the code returned by the last `DuplicateLabSpt`
			// call.
			PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, keys.ToArray(), Xm8State.Translator.SptCodeToDisplay(_div, newCode));
		}

		return dupd;
	}

	/// <summary>
	/// Descriptions accept up to 1024 characters and the event code up to 10.
	/// </summary>
	private void SetMaxes()
	{
		_descEdit.MaxLength			= 1024;
		_noSCDesc.MaxLength			= 1024;
		_newCDesc.MaxLength			= 1024;
		_codeEdit.MaxLength			= 10;
	}

	/// <summary>
	/// Works in two phases. When `_allStop` is clear it only sets the flag and queues `RefreshAll`,
	/// and the queued call then rebuilds. Before rebuilding, pending rate changes are settled and
	/// the item context is closed. The search box gets focus once, if requested.
	/// </summary>
	public override void GetFreshData()
	{
		if(_allStop)
		{
			CloseSptCtxt(false);
			_ctxt.CloseSecondary();
			BuildSptList();

			if(_focusSearch)
			{
				_sptGSearch.Focus();
				_sptGSearch.SelectAll();
				_focusSearch = false;
			}

			CheckRestoreScreenState();
		}
		else
		{
			_allStop = true;
			_cmdQueue.Enqueue(QCmds.RefreshAll);
		}
	}

	/// <summary>
	/// Settles any pending rate change before the base decides whether the screen may close.
	/// </summary>
	public override bool WillClose()
	{
		CloseSptCtxt(false);
		return base.WillClose();
	}

	/// <summary>
	/// Settles pending rate changes on the focused event, then closes its primary context. On
	/// cancel or undo the changes are discarded and the model's rates are copied back into row
	/// `_editRow`. With no items using the event they are applied directly. Otherwise the stored
	/// keep-prices choice decides: when it is unset, the dialog asks; OK applies through the
	/// progress run, and Cancel rolls back as on undo.
	/// </summary>
	protected override void CloseSptCtxt(bool cancelChanges)
	{
		if(!PrimCtxt())
		{
			return;
		}

		_modSptCtxt = _plDataMod.GetSptLab(_ctxt._primary);

		if(_modSptCtxt != null && _modSptCtxt.HasRateChanges())
		{
			bool undoing;

			if(cancelChanges || _plDelegates.IsUndoing(out undoing))
			{
				_modSptCtxt.HandleRateChanges(false, EmptySptProg, false);

				Ixrerio.Data.ProjPLShared.SupEvLab spt = (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_editRow);
				spt.WithSC                         = _modSptCtxt.Rate;
				spt.NoSC                           = _modSptCtxt.RestRate;
				spt.NewC                           = _modSptCtxt.TotalRate;
				_sptView.LayoutChanged();
			}
			else
			{
				if(_itemList.Count == 0)
				{
					_lastRes = _modSptCtxt.HandleRateChanges(true, EmptySptProg, false);
				}
				else
				{
					switch(_plDelegates.GetKeepPrices())
					{
						case KeepUnitPrices.NotSet:
						{
							ClearDragIndices();
							double percent = 0;
						
							// The dialog gets the percentage from the edit box that matches the
							// active labor efficiency type; if none matches, it gets 0.
							switch(LaborEfficiency)
							{
								case Ixrerio.Data.LaborEfficienciesType.RSRWithFactor:
								{
									percent = _withSCPEdit.DoubleVal;
									break;
								}

								case Ixrerio.Data.LaborEfficienciesType.RSRWithBreakout:
								{
									percent = _noSCPEdit.DoubleVal;
									break;
								}

								case Ixrerio.Data.LaborEfficienciesType.NewConstruction:
								{
									percent = _newCPEdit.DoubleVal;
									break;
								}
							}

							_modSpt.SetCmpSpt(_modSptCtxt.Spt, Core.Data.DivTypeEnum.Labor, ModCmpSptType.ModSpt, Xm8State, percent);
							DialogResult result						= _modSpt.ShowDialog(ParentForm);
							
							if(result == DialogResult.OK)
							{
								// Stores the dialog's remember flag and choice before
								// `_keepPrices` is read for the progress run.
								RemChoice();
								_keepPrices								= _modSpt.KeepPrices;
								// `ModProgress` reads `_modSptCtxt` and `_keepPrices` during this
								// run, so both must still be set here.
								PrepProgress(false, _div, _modSptCtxt.Spt, _keepPrices, false);
								DoneProgress(_prog);
							}
							else
							{
								_modSptCtxt.HandleRateChanges(false, EmptySptProg, false);

								Ixrerio.Data.ProjPLShared.SupEvLab spt = (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_editRow);
								spt.WithSC                         = _modSptCtxt.Rate;
								spt.NoSC                           = _modSptCtxt.RestRate;
								spt.NewC                           = _modSptCtxt.TotalRate;
								_sptView.LayoutChanged();
							}

							break;
						}

						case KeepUnitPrices.KeepPrices:
						{
							_keepPrices								= true;
							PrepProgress(false, _div, _modSptCtxt.Spt, _keepPrices, false);
							DoneProgress(_prog);
							break;
						}

						default:
						{
							_keepPrices = false;
							PrepProgress(false, _div, _modSptCtxt.Spt, _keepPrices, false);
							DoneProgress(_prog);
							break;
						}
					}
				}
			}
		}

// Runs whether or not there were changes, so the primary context is closed on every path that had
// one.
_modSptCtxt		= null;
_lastRes		= _ctxt.ClosePrimary();
	}

	/// <summary>
	/// Stores the dialog's remember flag and keep-prices answer through the base overload; does
	/// nothing once the dialog has been disposed.
	/// </summary>
	private void RemChoice()
	{
		if(_modSpt == null)
		{
			return;
		}

		RemChoice(_modSpt.RememberChoice, _modSpt.KeepPrices);
	}

	/// <summary>
	/// Applies the rate changes with the `_keepPrices` field set by `CloseSptCtxt`; the
	/// `keepPrices` argument is not read, and the result is true in every case.
	/// </summary>
	protected override bool ModProgress(bool cmp, string div, System.Collections.Generic.List<string> codes, bool keepPrices)
	{
		if(_modSptCtxt != null)
		{
			_modSptCtxt.HandleRateChanges(true, _prog.SptProg, _keepPrices);
		}

		return true;
	}

	/// <summary>
	/// Clears the grid and settles the open edit. It then walks every labor event through the temp
	/// context and appends a row with the display code and three rates, stopping at the first
	/// non-null result. The temp context is closed at the end.
	/// </summary>
	private void BuildSptList()
	{
		using(new Core.Sys.WaitIndicator())
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_BUILDING_SUP_EV);
			PLCommon.ClearGridNData(_sptView);
			CloseSptCtxt(false);
			_lastRes = _plDataMod.OpenSptLab(out _ctxt._temp, null, null);

			while(_lastRes == null && TmpCtxt())
			{
				Ixrerio.Busi.PLData.SptLab_Context spt = _plDataMod.GetSptLab(_ctxt._temp);

				if(spt != null)
				{
					_sptList.Add(new Ixrerio.Data.ProjPLShared.SupEvLab(Xm8State.Translator.SptCodeToDisplay(_div, spt.Spt), spt.Rate, spt.RestRate, spt.TotalRate));
				}

				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}

			_ctxt.CloseTemp();

			if(_sptList.Count > 0)
			{
				_sptTable.DataSource        = _sptList;
				_sptTable.RefreshDataSource(); // Fix for blanks in grid
				_sptView.LayoutChanged();
				// Calls the focus handler directly for row 0 so the primary context is opened and
				// the edit pad is queued for refresh, even if the grid raised no focus event.
				_sptView_FocusedRowChanged(_sptView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
				EnableEdits(true);
			}
			else
			{
				// No events: the pad is emptied and disabled; only Add stays usable, and only when
				// the screen is writable.
				ClearFields();
				EnableEdits(false);
			}

			_sptView.FocusedColumn = _sptView.Columns[0];
			_plDelegates.StatusMsg("");
		}
	}

	private void BuildItemList()
	{
		using(new Core.Sys.WaitIndicator())
		{
			_plDelegates.StatusMsg(Ixrerio.Data.Res.RS.PL_CONTROLS_BUILDING_ITEM_LIST);
			_ctxt.CloseSecondary();
			// `_allStop` is clear only while the table fills and is set again afterwards.
			_allStop = false;
			FillItemTable();
			_allStop = true;
			_plDelegates.StatusMsg("");
		}
	}

	/// <summary>
	/// Shows the items that use the focused event. It returns early when the grid has no rows, and
	/// it disables Edit when the focused row has no code. The item and activity context is opened
	/// filtered by this division and the event's stored code, and the shared base routine fills the
	/// table.
	/// </summary>
	private void FillItemTable()
	{
		PLCommon.ClearGridNData(_itemView);

		if(_sptView.RowCount == 0)
		{
			return;
		}

		Ixrerio.Data.ProjPLShared.SupEvLab spt				= (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_sptView.FocusedRowHandle);
		
		if(spt == null || spt.SptCode == null || spt.SptCode.Length == 0)
		{
			_editItem.Enabled			= false;
			return;
		}

		Ixrerio.Busi.PLData.ItmAct_Filter filter	= default(Ixrerio.Busi.PLData.ItmAct_Filter);
		_lastRes					= _plDataMod.OpenSptItmAct(out _ctxt._temp, null, null, out filter, _div, Xm8State.Translator.SptCodeFromDisplay(_div, spt.SptCode));
		FillCmpSptItemTable(_itemView, _itemTable, _editItem, _itemList, _div, filter);
	}

	/// <summary>
	/// Runs at most one queued command per call. Only the oldest command runs and the rest are
	/// discarded: a queue of [RefreshEditPad, RefreshAll] runs RefreshEditPad and drops RefreshAll.
	/// After `Die`, the queue is only emptied, and before `Initialize` there is no queue.
	/// </summary>
	protected override void DoCmds()
	{
		if(_cmdQueue == null)
		{
			return;
		}

		if(_die)
		{
			_cmdQueue.Clear();
			return;
		}

		if(_cmdQueue.Count > 0)
		{
			// Clear() queue after running any command for efficiency.

			QCmds cmd		= (QCmds)_cmdQueue.Dequeue();
			_cmdQueue.Clear();

			switch(cmd)
			{
				case QCmds.AddSecondary:		break;
				case QCmds.DelSecondary:		break;
				case QCmds.AddTertiary:			break;
				case QCmds.DelTertiary:			break;
				case QCmds.AddPrimary:			AddSpt(); break;
				case QCmds.DelPrimary:			DelSpt(); break;
				case QCmds.Navigate:			break;
				case QCmds.CmdIEdit:			EditItem(); break;
				case QCmds.SaveData:			break;
				case QCmds.RefreshPrimary:		BuildSptList(); break;
				case QCmds.RefreshSecondary:	BuildItemList(); break;
				case QCmds.RefreshTertiary:		ResetFocus(); break;

				case QCmds.RefreshEditPad:
				{
					// Fills the pad first so `ResetFocus` and the add-mode selection act on
					// current text, then rebuilds the item list for the newly focused event.
					SetEdits();
					ResetFocus();

					if(_inAddMode)
					{
						SelectCodeEdit();
					}

					_inAddMode = false;
					BuildItemList();

					if(_focusSearch)
					{
						_sptGSearch.Focus();
						_sptGSearch.SelectAll();
						_focusSearch = false;
					}

					break;
				}

				case QCmds.RefreshAll:			GetFreshData(); break;
			}
		}
	}

	/// <summary>
	/// Button handlers only queue the command; the work runs later in `DoCmds`.
	/// </summary>
	private void _addSpt_Click(object sender, System.EventArgs e)
	{
		_allStop = true;
		_cmdQueue.Enqueue(QCmds.AddPrimary);
	}

	private void _deleteSpt_Click(object sender, System.EventArgs e)
	{
		_allStop = true;
		_cmdQueue.Enqueue(QCmds.DelPrimary);
	}

	private void _editItem_Click(object sender, System.EventArgs e)
	{
		_allStop = true;
		_cmdQueue.Enqueue(QCmds.CmdIEdit);
	}

	/// <summary>
	/// Return on the item grid opens the focused item and is marked handled; all other keys and
	/// grids go to the base handling.
	/// </summary>
	protected override void Grid_ProcessGridKey(object sender, KeyEventArgs e)
	{
		if(e.KeyCode == Keys.Return)
		{
			if(sender == _itemTable || sender == _itemView)
			{
				_allStop = true;
				_cmdQueue.Enqueue(QCmds.CmdIEdit);
				e.Handled = true;
				return;
			}
		}

		base.Grid_ProcessGridKey(sender, e);
	}

	/// <summary>
	/// A double click inside an item row opens that item; double clicks on headers or empty space
	/// are ignored.
	/// </summary>
	private void _itemView_MouseDown(object sender, MouseEventArgs e)
	{
		if(e.Clicks > 1)
		{
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = _itemView.CalcHitInfo(new Point(e.X, e.Y));
	
			if(info.InRow)
			{
				_allStop                     = true;
				_cmdQueue.Enqueue(QCmds.CmdIEdit);
			}
		}
	}

	/// <summary>
	/// Adds an event with the placeholder code. On a duplicate it retries with the model's
	/// alternative code, looping at most 10 times while a result is non-null. A new event gets
	/// empty descriptions and zero rates. The row is then selected, and the code box is prepared
	/// for overtyping.
	/// </summary>
	private void AddSpt()
	{
		PrepareUndo();
		string spt = PLCommon.NEW_SPT_STR;
		_sptView.ClearSelection();
		CloseSptCtxt(false);
		_lastRes = _plDataMod.AddSptLab(out _ctxt._primary, spt);

		for(int i = 0; _lastRes != null && i < 10; ++i)
		{
			if(_lastRes._errorNumber == Ixrerio.Busi.PLData.ContextResult.ErrorNumber.Duplicate)
			{
				spt		= ((Ixrerio.Data.PLDoc.DuplicateException)_lastRes._exception).AlternativeCode;
				_lastRes = _plDataMod.AddSptLab(out _ctxt._primary, spt);
			}
		}

		if(_lastRes == null)
		{
			Ixrerio.Busi.PLData.SptLab_Context ctxt = _plDataMod.GetSptLab(_ctxt._primary);
			_lastRes = ctxt.SetTotalDesc("");
			_lastRes = ctxt.SetTotalRate(0);
			_lastRes = ctxt.SetRestDesc("");
			_lastRes = ctxt.SetRestRate(0);
			_lastRes = ctxt.SetDesc("");
			_lastRes = ctxt.SetRate(0);
			_sptList.Add(new Ixrerio.Data.ProjPLShared.SupEvLab(spt, 0, 0, 0));
		}
		else
		{
			Core.UI.MessageBoxOld.Warning(ParentForm, Ixrerio.Data.Res.RS.PL_CONTROLS_CANT_ADD_SUP_EV);
			return;
		}
		
		if(_sptList.Count > 0)
		{
			_sptTable.DataSource        = _sptList;
			_sptTable.RefreshDataSource();
			_inAddMode                  = true;
			PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, new string[] { spt }, spt);
			EnableEdits(true);
		}
		else
		{
			ClearFields();
			EnableEdits(false);
		}

		SetItemListText();

		// Position edit cursor after successful add
		_focus		= _codeEdit;
		_lastCode	= spt;
		// Selection covers only the characters added beyond the placeholder: an alternative two
		// characters longer than the placeholder gives 2.
		_lastSelLength = spt.Length - PLCommon.NEW_SPT_STR.Length;
	}

	/// <summary>
	/// The base overload deletes the selected rows; once the grid is empty, the pad is cleared and
	/// disabled.
	/// </summary>
	private void DelSpt()
	{
		if(DelSpt(_sptView, _div, _spts, ref _keepPrices))
		{
			if(_sptView.RowCount == 0)
			{
				ClearFields();
				EnableEdits(false);
				SetItemListText();
			}
		}
	}

	/// <summary>
	/// Needs the item context opened by `_itemView_FocusedRowChanged`. `Die` stops this screen's
	/// command processing before navigating to the item screen, and the data path is disposed after
	/// `Navigate` returns.
	/// </summary>
	private void EditItem()
	{
		if(!SecCtxt())
		{
			return;
		}

		using(Ixrerio.Busi.PLData.PL_DataPath dataPath = _plDataMod.GetItm(_ctxt._secondary).GetDataPath())
		{
			Die();
			_plDelegates.Navigate(new PLPath(_plDataMod, dataPath, ScreenType.Item));
		}
	}

	/// <summary>
	/// Applies the focus request stored in `_focus` once and then clears it. The type-name test
	/// matches only the exact `TextBox` class, which gets its caret at the end. Any other control
	/// has a public method named `SelectAll` invoked by reflection when it has one.
	/// </summary>
	private void ResetFocus()
	{
		if(_focus == null)
		{
			return;
		}

		ActiveControl = _focus;
		_focus.Focus();

		if(_focus.GetType().Name == "TextBox")
		{
			((TextBox)_focus).SelectionStart = _focus.Text.Length;
		}
		else
		{
			MethodInfo method = _focus.GetType().GetMethod("SelectAll");
			
			if(method != null)
			{
				method.Invoke(_focus, null);
			}
		}

		_focus    = null;
	}

	private void ClearFields()
	{
		_codeEdit.Text				= "";
		_descEdit.Text				= "";
		_withSCPEdit.DoubleVal		= 0;
		_noSCDesc.Text				= "";
		_noSCPEdit.DoubleVal		= 0;
		_newCDesc.Text				= "";
		_newCPEdit.DoubleVal		= 0;
		_itemGSearch.Text			= "";
		_itemList.Clear();
		_itemTable.RefreshDataSource();
	}

	/// <summary>
	/// Delete needs both rows and a writable screen; Add depends only on `_readOnly`, so it stays
	/// usable on an empty list.
	/// </summary>
	private void EnableEdits(bool enable)
	{
		_codeEdit.Enabled			= enable;
		_descEdit.Enabled			= enable;
		_withSCPEdit.Enabled		= enable;
		_noSCDesc.Enabled			= enable;
		_noSCPEdit.Enabled			= enable;
		_newCDesc.Enabled			= enable;
		_newCPEdit.Enabled			= enable;
		_itemGSearch.Enabled		= enable;
		_editItem.Enabled			= enable;
		_deleteSpt.Enabled			= _readOnly ? false : enable;
		_addSpt.Enabled				= !_readOnly;
	}

	/// <summary>
	/// Fills the pad from the focused row under `_updateEdit`, so no write-back or undo is
	/// recorded. Rates come from the grid row, while the three descriptions are read from the open
	/// primary context and converted to display form; with no context they keep their old text.
	/// </summary>
	private void SetEdits()
	{
		if(_sptView.RowCount == 0)
		{
			return;
		}

		Ixrerio.Data.ProjPLShared.SupEvLab spt		= (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_sptView.FocusedRowHandle);

		if(spt != null)
		{
			_updateEdit					= true;
			_codeEdit.Text				= spt.SptCode;
			_withSCPEdit.DoubleVal		= spt.WithSC;
			_noSCPEdit.DoubleVal		= spt.NoSC;
			_newCPEdit.DoubleVal		= spt.NewC;

			if(PrimCtxt())
			{
				Ixrerio.Busi.PLData.SptLab_Context ctxt = _plDataMod.GetSptLab(_ctxt._primary);
				_descEdit.Text			= Xm8State.Translator.SptLaborDescToDisplay(ctxt.Spt, ctxt.Desc);
				_noSCDesc.Text			= Xm8State.Translator.SptLaborDescToDisplay(ctxt.Spt, ctxt.RestDesc);
				_newCDesc.Text			= Xm8State.Translator.SptLaborDescToDisplay(ctxt.Spt, ctxt.TotalDesc);
			}
			
			_updateEdit					= false;
		}

		SetItemListText();
	}

	private void SelectCodeEdit()
	{
		if(_codeEdit.Text.Length > 0)
		{
			_codeEdit.SelectAll();
		}
	}

	/// <summary>
	/// Order matters: `_editRow` first names the previous row so `CloseSptCtxt` rolls back into the
	/// row that owned the context, then it is moved to the new row, whose context opens as primary.
	/// The pad refresh is queued rather than run here.
	/// </summary>
	private void _sptView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
	{
		RestartWait();
		_allStop					= true;
		_editRow					= e.PrevFocusedRowHandle;
		CloseSptCtxt(false);
		_editRow					= e.FocusedRowHandle;
		_lastRes					= _plDataMod.OpenSptLab(out _ctxt._primary, null, Xm8State.Translator.SptCodeFromDisplay(_div, (string)_sptView.GetRowCellValue(_editRow, _sptCode)));
		_cmdQueue.Enqueue(QCmds.RefreshEditPad);
	}

	/// <summary>
	/// Maps the grid's focused column to its detail tab and edit box. With `setFocus`, the box is
	/// stored in `_focus` and `RefreshTertiary` is queued so `ResetFocus` moves focus later;
	/// without it, only the tab changes and the grid keeps focus.
	/// </summary>
	private void FocusColumnEdit(bool setFocus)
	{
		switch(_sptView.FocusedColumn.FieldName)
		{
			case "SptCode":		_focus = setFocus ? _codeEdit : null; break;
			case "WithSC":		_details.SelectedTab = _withSCTab; _focus = setFocus ? _withSCPEdit : null; break;
			case "NoSC":		_details.SelectedTab = _noSCTab;   _focus = setFocus ? _noSCPEdit : null;   break;
			case "NewC":		_details.SelectedTab = _newCTab;   _focus = setFocus ? _newCPEdit : null;   break;
		}

		if(setFocus)
		{
			_cmdQueue.Enqueue(QCmds.RefreshTertiary);
		}
		else
		{
			ActiveControl = _sptTable;
		}
	}

	private void _sptView_MouseDown(object sender, MouseEventArgs e)
	{
		if(e.Clicks > 1)
		{
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = _sptView.CalcHitInfo(new Point(e.X, e.Y));
	
			if(info.InRow)
			{
				FocusColumnEdit(true);
			}
		}
	}

	/// <summary>
	/// Return opens the edit box for the focused column; Delete and Insert go through the buttons,
	/// so a disabled button (read-only mode or no rows) makes them do nothing. Other keys fall
	/// through to the shared grid handling.
	/// </summary>
	private void _sptView_KeyDown(object sender, KeyEventArgs e)
	{
		e.Handled = true;

		switch(e.KeyCode)
		{
			case Keys.Return:	FocusColumnEdit(true); break;
			case Keys.Delete:	_deleteSpt.PerformClick(); break;
			case Keys.Insert:	_addSpt.PerformClick(); break;
			default: e.Handled = false; break;
		}

		if(!e.Handled)
		{
			Grid_ProcessGridKey(sender, e);
		}
	}

	private void _sptView_FocusedColumnChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs e)
	{
		if(!_init)
		{
			FocusColumnEdit(false);
		}
	}

	/// <summary>
	/// The item label and the item grid caption share one text, which is empty when the code box is
	/// empty.
	/// </summary>
	private void SetItemListText()
	{
		_itemLbl.Text = _codeEdit.Text.Length == 0 ? string.Empty : Ixrerio.Data.Res.RS.PL_CONTROLS_ITEMS_USING_SUP_EV(_codeEdit.Text);
		_itemTable.Text = _itemLbl.Text;
	}

	/// <summary>
	/// Writes a typed code through to the model. Text that is not a valid code is reverted to the
	/// last accepted code. On a duplicate, the model's alternative is shown with the auto-added
	/// tail selected. With the model offering "AB1" for "AB", the prefix match gives 2, the text
	/// becomes "AB1" and "1" is selected, so `_lastSelLength` is 1. Backspace then leaves "AB",
	/// which duplicates again; the alternative matches `_lastCode`, so 2 characters are cut, giving
	/// "A".
	/// </summary>
	private void _codeEdit_TextChanged(object sender, EventArgs e)
	{
		if(_updateEdit || !PrimCtxt() || (_codeEdit.Text.Length == 0)) 
		{
			return;	
		}

		if(!Ixrerio.Data.ValidData.IsValidPLCode(_codeEdit.Text))
		{
			_updateEdit = true;

			_codeEdit.Text = _lastCode;
			
			_updateEdit	= false;
			return;
		}

		string newCode = _codeEdit.Text;
		PrepareUndo();
		_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newCode));

		if(_lastRes != null && _lastRes._errorNumber == Ixrerio.Busi.PLData.ContextResult.ErrorNumber.Duplicate)
		{
			string alt = Xm8State.Translator.SptCodeToDisplay(_div, ((Ixrerio.Data.PLDoc.DuplicateException)_lastRes._exception).AlternativeCode);
			string old = Xm8State.Translator.SptCodeToDisplay(_div, ((Ixrerio.Data.PLDoc.DuplicateException)_lastRes._exception).OldCode);
			newCode    = alt; // Just in case not taken in the rest of the cases

			if((alt == _lastCode) || (old == _lastCode))
			{
				if(_lastCodeKey == Keys.Back)
				{
					newCode = newCode.Remove(newCode.Length - (_lastSelLength + 1), _lastSelLength + 1);
				}
			}

			// Second attempt; if it is also a duplicate, the model's alternative is set unchanged
			// and only converted for display.
			_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetSpt(Xm8State.Translator.SptCodeFromDisplay(_div, newCode));

			if(_lastRes != null && _lastRes._errorNumber == Ixrerio.Busi.PLData.ContextResult.ErrorNumber.Duplicate)
			{
				newCode = ((Ixrerio.Data.PLDoc.DuplicateException)_lastRes._exception).AlternativeCode;
				_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetSpt(newCode);
				newCode = Xm8State.Translator.SptCodeToDisplay(_div, newCode);
			}

			int i;

			// Finds the first position where the shown text and the chosen code differ, so only
			// the characters the model added are selected.
			for(i = 0; i < newCode.Length; i++)
			{
				if(i >= _codeEdit.Text.Length || _codeEdit.Text[i] != newCode[i])
				{
					break;
				}
			}

			_updateEdit						= true;
			_codeEdit.Text					= newCode;
			_codeEdit.SelectionStart		= i;
			_codeEdit.SelectionLength		= _codeEdit.Text.Length - i; // Go to end
			_updateEdit						= false;
		}

		SetItemListText();
		_lastCode						= newCode;
		_lastSelLength					= _codeEdit.SelectionLength;

		// Keeps the grid row in step with the accepted display code.
		Ixrerio.Data.ProjPLShared.SupEvLab spt = (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_sptView.FocusedRowHandle);
		spt.SptCode                    = newCode;
		_sptView.LayoutChanged();
	}

	/// <summary>
	/// Each keystroke in a description box records undo and writes the matching model description,
	/// chosen by the box's `Tag` and converted from display form using the event's stored code.
	/// </summary>
	private void _descEdit_TextChanged(object sender, EventArgs e)
	{
		if(_updateEdit || !PrimCtxt())
		{
			return;
		}

		PrepareUndo();
		string cmp		= _plDataMod.GetSptLab(_ctxt._primary).Spt;

		switch((SptLab)((TextBox)sender).Tag)
		{
			case SptLab.WithSC:	_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetDesc(Xm8State.Translator.SptLaborDescFromDisplay(cmp, _descEdit.Text)); break;
			case SptLab.NoSC:	_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetRestDesc(Xm8State.Translator.SptLaborDescFromDisplay(cmp, _noSCDesc.Text)); break;
			case SptLab.NewC:	_lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetTotalDesc(Xm8State.Translator.SptLaborDescFromDisplay(cmp, _newCDesc.Text)); break;
		}
	}

	/// <summary>
	/// Each change writes the rate to both the grid row and the model context. The model then
	/// reports rate changes, which `CloseSptCtxt` applies or rolls back when the event loses focus.
	/// </summary>
	private void Percent_TextChanged(object sender, EventArgs e)
	{   
		if(_updateEdit || !PrimCtxt())
		{
			return;
		}

		PrepareUndo();
		Ixrerio.Data.ProjPLShared.SupEvLab spt		= (Ixrerio.Data.ProjPLShared.SupEvLab)_sptView.GetRow(_sptView.FocusedRowHandle);
		double val					= ((Core.UI.Extended.CalcBox)sender).DoubleVal;

		switch((SptLab)((Control)sender).Tag)
		{
			case SptLab.WithSC:	spt.WithSC = val; _lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetRate(val); break;
			case SptLab.NoSC:	spt.NoSC = val;   _lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetRestRate(val); break;
			case SptLab.NewC:	spt.NewC = val;   _lastRes = _plDataMod.GetSptLab(_ctxt._primary).SetTotalRate(val); break;
		}

		_sptView.LayoutChanged();
	}

	/// <summary>
	/// Splits the focused item code into its two parts and converts each to stored form. It then
	/// opens the item as the secondary context used by `EditItem`. An empty code leaves any
	/// previous secondary context open.
	/// </summary>
	private void _itemView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
	{
		string itmCode				= (string)_itemView.GetRowCellValue(e.FocusedRowHandle, _itemCode);

		if(itmCode == null || itmCode.Length == 0)
		{
			return;
		}

		string cat;
		string sel;
		Core.Data.Item.ExtractCodePieces(itmCode, out cat, out sel);
		_ctxt.CloseSecondary();
		string catCode				= Xm8State.Translator.CatCodeFromDisplay(cat);
		_lastRes					= _plDataMod.OpenItm(out _ctxt._secondary, catCode, Xm8State.Translator.SelCodeFromDisplay(catCode, sel));
	}

	private void _codeEdit_KeyDown(object sender, KeyEventArgs e)
	{
		RestartWait();
		// Remembered for the Backspace trimming in `_codeEdit_TextChanged`, which fires after this
		// key.
		_lastCodeKey				= e.KeyCode;

		// Navigation keys handled here move through the event grid; focus is then returned to this
		// box by the following `ResetFocus`.
		PLCommon.ProcessEPKey(ref e, _sptView, _sptPageRows);

		if(e.Handled)
		{
			_focus					= _codeEdit;
		}
	}

	private void AmtEdit_KeyDown(object sender, KeyEventArgs e)
	{
		RestartWait();
		PLCommon.ProcessEPKey(ref e, _sptView, _sptPageRows);

		if(e.Handled)
		{
			_focus					= (Control)sender;
		}
	}

	private void DescEdit_KeyDown(object sender, KeyEventArgs e)
	{
		RestartWait();

		// Plain Up and Down stay in the multiline box to move the caret; with Ctrl they navigate
		// the grid.
		if((e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) && !e.Control)
		{
			return;
		}

		PLCommon.ProcessEPKey(ref e, _sptView, _sptPageRows);

		if(e.Handled)
		{
			_focus					= (Control)sender;
		}
	}

	private void _sptTable_Resize(object sender, EventArgs e)
	{
		// Integer division: at the designer height of 115, 115 / 17 = 6, minus 1 gives 5.
		_sptPageRows			= _sptTable.Height / 17 - 1;
	}

	/// <summary>
	/// Saves the active control's name, the selected and focused event codes, the detail tab and
	/// the item selection into the path so a later return can restore them.
	/// </summary>
	public override void GetScreenState()
	{
		SptLabScrState state		= new SptLabScrState();
		state.FocusCtl				= (PLCommon.GetActiveControl(this)).Name;
		PLCommon.GetSelNFocus(_sptView, _sptCode.FieldName, out state.SelSpts, out state.FocusSpt);
		state.SelSptTab				= _details.SelectedIndex;
		PLCommon.GetSelNFocus(_itemView, _itemCode.FieldName, out state.SelItms, out state.FocusItm);
		_plPath.ScreenState			= state;
	}

	/// <summary>
	/// Restores state saved by `GetScreenState`. A state of another screen type goes to the base. A
	/// pending `RedoKey` replaces the focused code in the selection, so ["W","X"] focused on "X"
	/// with RedoKey "Y" becomes ["W","Y"] focused on "Y", and it is used once. The pad and items
	/// are rebuilt at once, and then the queue is cleared so commands queued during the restore do
	/// not run later.
	/// </summary>
	public override void SetScreenState()
	{
		if(_plPath.ScreenState == null)
		{
			return;
		}
		else if(!(_plPath.ScreenState is SptLabScrState))
		{
			base.SetScreenState();
			return;
		}

		SptLabScrState state	= (SptLabScrState)_plPath.ScreenState;
		string keyCode		= state.FocusSpt;
		string[] codes		= state.SelSpts;

		if(state.RedoKey != null)
		{
			for(int i = 0, count = codes.Length; i < count; ++i)
			{
				if(codes[i] == keyCode)
				{
					codes[i] = state.RedoKey;
				}
			}

			keyCode = state.RedoKey;
			state.RedoKey = null;
		}

		PLCommon.SetSelNFocus(_sptView, _sptCode.FieldName, codes, keyCode);
		_details.SelectedIndex = state.SelSptTab;
		SetEdits();
		BuildItemList();
		PLCommon.SetSelNFocus(_itemView, _itemCode.FieldName, state.SelItms, state.FocusItm);
		SetFocusControl(state.FocusCtl);
		_cmdQueue.Clear();
	}

	/// <summary>
	/// Drops keystrokes that cannot appear in a code; text pasted or set by code is checked later
	/// in `_codeEdit_TextChanged`.
	/// </summary>
	private void _codeEdit_KeyPress(object sender, KeyPressEventArgs e)
	{
		if(!Ixrerio.Data.ValidData.IsValidCharForPLCode(e.KeyChar))
		{
			e.Handled = true;
		}
	}

	#endregion Methods
	}
}
