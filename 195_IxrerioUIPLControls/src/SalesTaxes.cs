/*
 * Edits sales taxes as two linked grids: jurisdictions on top, and below them the taxes of the
 * focused jurisdiction, plus a panel of controls for the focused tax. Focusing a jurisdiction
 * opens the primary context and rebuilds the job-type choices and the tax grid. Focusing a tax
 * opens the secondary context and fills the panel. Each edit runs between PrepareUndo and
 * UndoGroupEnd, is written to the data module through the open context, and is then copied into
 * the bound Jurisdiction or SalesTax row. The _updateEdit and _updateJuris flags are raised while
 * the code itself fills controls, so that the change handlers skip the write-back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;


namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Screen class; it relies on base members such as _ctxt, _plDataMod, _readOnly, PrimCtxt and
	/// SecCtxt for context handling and read-only state.
	/// </summary>
	public class SalesTaxes : PLScreen
	{
		#region Variables

		/// <summary>
		/// Set once in Initialize from the document. When true, the tax-list combo holds exceptions
		/// plus a leading none entry instead of item lists, and the Items combo is hidden.
		/// </summary>
		private bool _useTaxableDefaults;

		#region Controls

		private Core.UI.NoFlickerGroupBox _jurisdictionsGrp;
		private Core.UI.NoFlickerGroupBox _taxesGrp;

		// Jurisdictions Grid
		private DevExpress.XtraGrid.GridControl _jurisTable;
		/// <summary>
		/// The jurisdiction view is bound to _jurisList. Its Default column is toggled in
		/// _jurisView_MouseDown, and its Name column is edited in place through _textEdit.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView _jurisView;
		private DevExpress.XtraGrid.Columns.GridColumn _jurisDef;
		private DevExpress.XtraGrid.Columns.GridColumn _jurisName;

		// Taxes Grid
		private DevExpress.XtraGrid.GridControl _taxTable;
		/// <summary>
		/// The tax view is bound to _taxesList. All its columns except Name are read-only in the
		/// grid; values change through the panel controls below it.
		/// </summary>
		private DevExpress.XtraGrid.Views.Grid.GridView _taxView;
		private DevExpress.XtraGrid.Columns.GridColumn _taxOrder;
		private DevExpress.XtraGrid.Columns.GridColumn _taxName;
		private DevExpress.XtraGrid.Columns.GridColumn _taxBase;
		private DevExpress.XtraGrid.Columns.GridColumn _taxRate;
		private DevExpress.XtraGrid.Columns.GridColumn _taxOP;
		private DevExpress.XtraGrid.Columns.GridColumn _taxJob;

		private System.Windows.Forms.Button _delJuris;
		private System.Windows.Forms.Button _addJuris;
		private System.Windows.Forms.Button _delTax;
		private System.Windows.Forms.Button _addTax;

		private System.Windows.Forms.Label _typeLbl;
		private System.Windows.Forms.Label _rateLbl;
		private System.Windows.Forms.TextBox _type;
		private CalcBox _rate;
		private System.Windows.Forms.Label _baseLbl;
		private System.Windows.Forms.Label _resultLbl;
		private System.Windows.Forms.Label _taxTypeLbl;
		private System.Windows.Forms.Label _jobTypeLbl;
		private System.Windows.Forms.ComboBox _taxType;
		private System.Windows.Forms.ComboBox _jobType;
		private Core.UI.Extended.CalcBox _base;
		private System.Windows.Forms.TextBox _result;
		private System.Windows.Forms.Label _itemsLbl;
		private System.Windows.Forms.Label _listLbl;
		private System.Windows.Forms.Button _taxLists;
		private System.Windows.Forms.ComboBox _itemsToTax;
		private System.Windows.Forms.ComboBox _taxList;
		#endregion Controls

		/// <summary>
		/// Grid data sources. They are rebuilt from the data module by BuildJurisList and
		/// BuildTaxList and edited in place by the handlers so the grids redraw without a reload.
		/// </summary>
		private List<Jurisdiction> _jurisList;
		private List<SalesTax> _taxesList;

		/// <summary>
		/// Raised while code assigns the panel controls, so that their changed-events do not write
		/// the same values back to the data module or open undo groups.
		/// </summary>
		private bool _updateEdit;
		/// <summary>
		/// Same guard as _updateEdit, for the jurisdiction name editor and the Default checkbox.
		/// </summary>
		private bool _updateJuris;
		/// <summary>
		/// Tracks whether EnableEdits last enabled the panel, so SetEdits only toggles it when the
		/// state actually changes.
		/// </summary>
		private bool _editsEnabled;

		/// <summary>
		/// Visible row counts computed on resize. They are passed to PLCommon.ProcessEPKey so page
		/// keys pressed in the panel move the tax grid by a page.
		/// </summary>
		private int _jurisPageRows;
		private int _taxPageRows;

		/// <summary>
		/// Last accepted jurisdiction name, the length of the auto-selected suffix, and the last
		/// key pressed in the name editor. Together they let a duplicate-name retry undo a
		/// backspace over that suffix.
		/// </summary>
		private string _lastJuris;
		private int _lastJurisSelLength;
		private Keys _lastJurisKey;
		/// <summary>
		/// Same bookkeeping as the jurisdiction fields above, for the tax Type text box.
		/// </summary>
		private string _lastTax;
		private int _lastTaxSelLength;
		private Keys _lastTaxKey;
		private System.Windows.Forms.Button _taxJobType;
		private System.Windows.Forms.Button _downBtn;
		private System.Windows.Forms.Button _upBtn;
		private Panel _jobTypePnl;

		/// <summary>
		/// The SalesTax row currently shown in the panel. Set by SetEdits and updated in place by
		/// each panel handler.
		/// </summary>
		private SalesTax _taxRow;
		/// <summary>
		/// Whether OVERHEAD and PROFIT may be offered as variables in the Base formula editor; see
		/// GetVarList.
		/// </summary>
		private bool _useOnP;

		#endregion Variables

		#region Construction and Destruction

		/// <summary>
		/// The designer builds the controls first, so LanguageReplacer can then replace their
		/// texts.
		/// </summary>
		public SalesTaxes()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Routes the base class's sort, key and mouse handlers to both grids. Keys are caught both
		/// on the view's KeyDown and on the grid control's ProcessGridKey, and both go to the same
		/// handler.
		/// </summary>
		protected override void SetInheritedEvents()
		{
			_jurisView.EndSorting += GridView_EndSorting;
			_jurisView.BeforeSort += GridView_BeforeSort;

			_jurisView.KeyDown += Grid_ProcessGridKey;
			_jurisTable.ProcessGridKey += Grid_ProcessGridKey;
			_jurisTable.MouseUp += Grid_MouseUp;
			_jurisTable.MouseMove += Grid_MouseMove;
			_jurisTable.MouseDown += Grid_MouseDown;

			_taxView.EndSorting += GridView_EndSorting;
			_taxView.BeforeSort += GridView_BeforeSort;

			_taxView.KeyDown += Grid_ProcessGridKey;
			_taxTable.ProcessGridKey += Grid_ProcessGridKey;
			_taxTable.MouseUp += Grid_MouseUp;
			_taxTable.MouseMove += Grid_MouseMove;
			_taxTable.MouseDown += Grid_MouseDown;
		}

		/// <summary>
		/// Setup order matters: base.Initialize provides the data module; SetReadOnly runs before
		/// the lists exist; the Base formula box gets its evaluator and variable list; the combos
		/// are filled; and only then does GetFreshData load the grids, whose rows use the combo
		/// items.
		/// </summary>
		public void Initialize(Ixrerio.Busi.PLData.PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, IXm8State xm8State)
		{
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			// Cached for the life of the screen. It decides between exceptions and item lists in
			// SetCombos, BuildTaxList, AddTax and the combo handlers.
			_useTaxableDefaults = plDataMod.PL.PLDoc.IsTaxableDefaultVersion();

			SetColumnHeadings();

			// OVERHEAD/PROFIT variables are allowed only outside remodeler builds, and only when
			// the state has no profile code or the profile grants OverheadAndProfit.
			_useOnP = !BuildType.IsRemodeler(BuildType.Product) && (string.IsNullOrEmpty(xm8State.ProfileCode) || xm8State.IsAvailable(AvailableEnum.OverheadAndProfit));

			SetReadOnly();

			_jurisList = new List<Jurisdiction>();
			_taxesList = new List<SalesTax>();

			// The Base box accepts formulas. Its function list is the valid sales-tax variables,
			// shown in display form.
			_base.EvaluationHandler = new EvalHandlerAllVarsLegalHandler(EvaluatorFlags.SendToken);
			_base.Functions = GetVarList();
			_base.NoParensOnFunctions = true;

			_lastJuris = "";

			SetMaxes();
			SetCombos();

			GetFreshData();

            //Check culture and adjust width of "Job Types" button for es-MX, fr-CA and nl-NL
            if (string.Compare(Xm8State.CultureCode, "es-MX", true) == 0 ||
                string.Compare(Xm8State.CultureCode, "fr-CA", true) == 0 ||
                string.Compare(Xm8State.CultureCode, "nl-NL", true) == 0)
            {
                // Widens the Job Types button by 9 pixels (75 to 84) and moves it 5 pixels left,
                // so its right edge moves 4 pixels past the other buttons' edge.
                _taxJobType.Width = 84;
                _taxJobType.Left -= 5;
            }

			// In exceptions mode the list label and button are relabelled and the Items row is
			// hidden. When the job-type label is not visible, the list controls move up into the
			// job-type row.
			if (_useTaxableDefaults)
			{
				_listLbl.Text = RS.EXCEPTION;
				_taxLists.Text = RS.VIEW_EDIT_EXCEPTIONS;

				_itemsLbl.Visible = false;
				_itemsToTax.Visible = false;

				if (!_jobTypeLbl.Visible)
				{
					_listLbl.Top = _jobTypeLbl.Top;
					_taxList.Top = _jobType.Top;
					_taxLists.Top = _jobType.Top;
				}
			}
		}

		/// <summary>
		/// Builds the formula variable list for the Base box. Without an active translation the
		/// shared ValidVars list is returned unfiltered. With translation, each variable is
		/// converted to its display code and OVERHEAD/PROFIT are dropped unless _useOnP.
		/// </summary>
		private List<string> GetVarList()
		{
			List<string> varList = Ixrerio.Data.ProjPLShared.SalesTaxDoc.ValidVars;

			if (!Xm8State.Translator.TranslationActive)
				return varList;

			List<string> translatedList = new List<string>();
			string translation;

			foreach (string variable in varList)
			{
				if (_useOnP || (variable != "OVERHEAD" && variable != "PROFIT"))
				{
					translation = variable;
					translation = Xm8State.Translator.VarCodeToDisplay(translation);
					translatedList.Add(translation);
				}
			}

			return translatedList;
		}

		private void SetColumnHeadings()
		{
			_jurisDef.Caption = RS.PLC_CH_DEFAULT;
			_jurisName.Caption = RS.PLC_CH_JURISDICTION;
			_taxOrder.Caption = RS.PLC_CH_ORDER;
			_taxName.Caption = RS.PLC_CH_TYPE;
			_taxBase.Caption = RS.PLC_CH_BASE;
			_taxRate.Caption = RS.PLC_CH_P_RATE;
			_taxOP.Caption = RS.PLC_CH_TAX_TYPE;
		}

		/// <summary>
		/// Empties and releases the two row lists before the base class disposes the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_jurisList != null)
				{
					_jurisList.Clear();
					_jurisList = null;
				}
				if (_taxesList != null)
				{
					_taxesList.Clear();
					_taxesList = null;
				}
			}
			base.Dispose(disposing);
		}

		#endregion Construction and Destruction

		#region GUI

		/// <summary>
		/// Applies the read-only state to buttons, text boxes and combos. In read-only mode it also
		/// removes EditorShowOnMouseUp from the jurisdiction grid, so a click cannot open the name
		/// editor.
		/// </summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();

			_upBtn.Enabled = !_readOnly;
			_downBtn.Enabled = !_readOnly;

			_type.ReadOnly = _readOnly;
			_rate.ReadOnly = _readOnly;
			_base.ReadOnly = _readOnly;
			_result.ReadOnly = _readOnly;

			_addJuris.Enabled = !_readOnly;
			_delJuris.Enabled = !_readOnly;
			_taxJobType.Enabled = !_readOnly;
			_addTax.Enabled = !_readOnly;
			_delTax.Enabled = !_readOnly;
			_itemsToTax.Enabled = !_readOnly;
			_jobType.Enabled = !_readOnly;
			_taxType.Enabled = !_readOnly;
			_taxList.Enabled = !_readOnly;

			if (_readOnly)
				_jurisView.BehaviorOptions &= ~BehaviorOptionsFlags.EditorShowOnMouseUp;
			else
				_jurisView.BehaviorOptions |= BehaviorOptionsFlags.EditorShowOnMouseUp;
		}

		/// <summary>
		/// Returns true if we can toggle between copy and paste while the mouse is over the given view.  Do not change the
		/// copy/paste focus.  This method is used when we need to know if the edit menu options can change without the active control
		/// changing.
		/// </summary>
		protected override bool GridCanCopy(GridView view)
		{
			// Copy and duplicate on the jurisdiction grid need at least one row. Cut and paste are
			// always allowed there. The tax grid supports only delete, and every other view falls
			// back to the base class.
			if (view == _jurisView && _jurisView.RowCount > 0)
				return true;

			return base.GridCanCopy(view);
		}

		protected override bool GridCanCut(GridView view)
		{
			if (view == _jurisView)
				return true;

			return base.GridCanCut(view);
		}

		protected override bool GridCanPaste(GridView view, XactDoc pasteDoc)
		{
			if (view == _jurisView)
				return true;

			return base.GridCanPaste(view, pasteDoc);
		}

		protected override bool GridCanDelete(GridView view)
		{
			if (view == _jurisView || view == _taxView)
				return true;

			return base.GridCanDelete(view);
		}

		protected override bool GridCanDuplicate(GridView view)
		{
			if (view == _jurisView && _jurisView.RowCount > 0)
				return true;

			return base.GridCanDuplicate(view);
		}

		/// <summary>
		/// Copy, cut, delete and duplicate on the jurisdiction grid post a status message and then
		/// run the matching operation here. Delete on the tax grid runs DelTax. Any other view is
		/// passed to the base class.
		/// </summary>
		protected override TransferContainerDoc GridCopy(GridView view)
		{
			if (view == _jurisView)
			{
				_plDelegates.StatusMsg.Invoke(RS.PL_CONTROLS_COPYING_JURIS);
				return CopyJuris(false);
			}

			return base.GridCopy(view);
		}

		protected override TransferContainerDoc GridCut(GridView view)
		{
			if (view == _jurisView)
			{
				_plDelegates.StatusMsg.Invoke(RS.PL_CONTROLS_CUTTING_JURIS);
				return CopyJuris(true);
			}

			return base.GridCut(view);
		}

		protected override bool GridDelete(GridView view)
		{
			if (view == _jurisView)
			{
				_plDelegates.StatusMsg.Invoke(RS.PL_CONTROLS_DELETING_JURIS);
				DelJuris();
				return true;
			}
			if (view == _taxView)
			{
				_plDelegates.StatusMsg.Invoke(RS.PL_CONTROLS_DELETING_STAX);
				DelTax();
				return true;
			}
			return base.GridDelete(view);
		}

		protected override bool GridDuplicate(GridView view)
		{
			if (view == _jurisView)
			{
				_plDelegates.StatusMsg.Invoke(RS.PL_CONTROLS_DUPING_JURIS);
				return DuplicateJuris();
			}
			return base.GridDuplicate(view);
		}

		/// <summary>
		/// After a paste the data module may hold new jurisdictions and taxes, so both grids are
		/// reloaded from scratch.
		/// </summary>
		protected override void GridAfterPaste(TransferContainerDoc pasteDoc)
		{
			GetFreshData();
		}

		/// <summary>
		/// Opens an undo group and stamps the sales-tax section as modified. Every caller must
		/// close the group with _plDataMod.UndoGroupEnd, and AddTax(false) relies on the group its
		/// caller opened.
		/// </summary>
		public override void PrepareUndo()
		{
			base.PrepareUndo();
			_plDataMod.UndoGroupBegin(false);
			_plDataMod.GetPL().SetSalesTaxesModified(new XWDateTime(true));
		}

		#endregion GUI

		#region Designer-generated Code

		/// <summary>
		/// Designer layout: both grids with their columns and buttons, the panel controls for the
		/// focused tax, and the job-type panel that holds the Job Type label and combo.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SalesTaxes));
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo1 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo2 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo3 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo4 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo5 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo6 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo7 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			DevExpress.XtraGrid.Columns.ColumnFilterInfo columnFilterInfo8 = new DevExpress.XtraGrid.Columns.ColumnFilterInfo();
			this._jurisdictionsGrp = new Core.UI.NoFlickerGroupBox();
			this._taxJobType = new System.Windows.Forms.Button();
			this._delJuris = new System.Windows.Forms.Button();
			this._addJuris = new System.Windows.Forms.Button();
			this._jurisTable = new DevExpress.XtraGrid.GridControl();
			this._jurisView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._jurisDef = new DevExpress.XtraGrid.Columns.GridColumn();
			this._jurisName = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxesGrp = new Core.UI.NoFlickerGroupBox();
			this._downBtn = new System.Windows.Forms.Button();
			this._upBtn = new System.Windows.Forms.Button();
			this._delTax = new System.Windows.Forms.Button();
			this._addTax = new System.Windows.Forms.Button();
			this._taxTable = new DevExpress.XtraGrid.GridControl();
			this._taxView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this._taxOrder = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxName = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxBase = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxRate = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxOP = new DevExpress.XtraGrid.Columns.GridColumn();
			this._taxJob = new DevExpress.XtraGrid.Columns.GridColumn();
			this._typeLbl = new System.Windows.Forms.Label();
			this._rateLbl = new System.Windows.Forms.Label();
			this._type = new System.Windows.Forms.TextBox();
			this._rate = new Core.UI.Extended.CalcBox();
			this._baseLbl = new System.Windows.Forms.Label();
			this._resultLbl = new System.Windows.Forms.Label();
			this._base = new Core.UI.Extended.CalcBox();
			this._result = new System.Windows.Forms.TextBox();
			this._taxTypeLbl = new System.Windows.Forms.Label();
			this._jobTypeLbl = new System.Windows.Forms.Label();
			this._taxType = new System.Windows.Forms.ComboBox();
			this._jobType = new System.Windows.Forms.ComboBox();
			this._itemsToTax = new System.Windows.Forms.ComboBox();
			this._itemsLbl = new System.Windows.Forms.Label();
			this._taxList = new System.Windows.Forms.ComboBox();
			this._listLbl = new System.Windows.Forms.Label();
			this._taxLists = new System.Windows.Forms.Button();
			this._jobTypePnl = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).BeginInit();
			this._jurisdictionsGrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._jurisTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._jurisView)).BeginInit();
			this._taxesGrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._taxTable)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._taxView)).BeginInit();
			this._jobTypePnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _textEdit
			// 
			this._textEdit.Properties.AllowFocused = false;
			this._textEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
				| DevExpress.XtraEditors.Controls.BorderSide.Right) 
				| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._textEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
			this._textEdit.Properties.ContextMenu = null;
			this._textEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._textEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
			this._textEdit.ValueChanged += new System.EventHandler(this._textEdit_ValueChanged);
			this._textEdit.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textEdit_KeyDown);
			// 
			// _rateEdit
			// 
			this._rateEdit.Properties.AllowFocused = false;
			this._rateEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
				| DevExpress.XtraEditors.Controls.BorderSide.Right) 
				| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._rateEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._rateEdit.Properties.CharacterCasing = CharacterCasing.Normal;
			this._rateEdit.Properties.ContextMenu = null;
			this._rateEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._rateEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_rateEdit.Properties.Format")));
			this._rateEdit.Properties.FormatString = "0.000";
			this._rateEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._rateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._rateEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
			// 
			// _dollarEdit
			// 
			this._dollarEdit.Properties.AllowFocused = false;
			this._dollarEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
				| DevExpress.XtraEditors.Controls.BorderSide.Right) 
				| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._dollarEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._dollarEdit.Properties.CharacterCasing = CharacterCasing.Normal;
			this._dollarEdit.Properties.ContextMenu = null;
			this._dollarEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._dollarEdit.Properties.Format = ((System.IFormatProvider)(resources.GetObject("_dollarEdit.Properties.Format")));
			this._dollarEdit.Properties.FormatString = "0.00";
			this._dollarEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._dollarEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._dollarEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
			// 
			// _textROEdit
			// 
			this._textROEdit.Properties.AllowFocused = false;
			this._textROEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
				| DevExpress.XtraEditors.Controls.BorderSide.Right) 
				| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._textROEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._textROEdit.Properties.CharacterCasing = CharacterCasing.Normal;
			this._textROEdit.Properties.ContextMenu = null;
			this._textROEdit.Properties.ContextMenuStrip = this._textBoxMenu;
			this._textROEdit.Properties.MaskData.MaskType = DevExpress.XtraEditors.Controls.MaskType.None;
			this._textROEdit.Properties.ReadOnly = true;
			this._textROEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
			this._textROEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
			// 
			// _checkEdit
			// 
			this._checkEdit.Properties.AllowFocused = false;
			this._checkEdit.Properties.BorderSides = ((DevExpress.XtraEditors.Controls.BorderSide)((((DevExpress.XtraEditors.Controls.BorderSide.Left | DevExpress.XtraEditors.Controls.BorderSide.Top) 
				| DevExpress.XtraEditors.Controls.BorderSide.Right) 
				| DevExpress.XtraEditors.Controls.BorderSide.Bottom)));
			this._checkEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this._checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.Left;
			this._checkEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Standard;
			this._checkEdit.Properties.ContextMenu = this._emptyMenu;
			this._checkEdit.Properties.ContextMenuStrip = null;
			this._checkEdit.Properties.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
			this._checkEdit.Properties.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Override;
			// 
			// _timer
			// 
			this._timer.Enabled = false;
			// 
			// _placeHolder
			// 
            this._placeHolder.Location = new System.Drawing.Point(616, 431);
			// 
			// _jurisdictionsGrp
			// 
			this._jurisdictionsGrp.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._jurisdictionsGrp.ContextMenu = this._emptyMenu;
			this._jurisdictionsGrp.Controls.Add(this._taxJobType);
			this._jurisdictionsGrp.Controls.Add(this._delJuris);
			this._jurisdictionsGrp.Controls.Add(this._addJuris);
			this._jurisdictionsGrp.Controls.Add(this._jurisTable);
			this._jurisdictionsGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._jurisdictionsGrp.Location = new System.Drawing.Point(4, 5);
			this._jurisdictionsGrp.Name = "_jurisdictionsGrp";
			this._jurisdictionsGrp.Size = new System.Drawing.Size(617, 158);
			this._jurisdictionsGrp.TabIndex = 0;
			this._jurisdictionsGrp.TabStop = false;
			this._jurisdictionsGrp.Text = "Jurisdictions";
			// 
			// _taxJobType
			// 
			this._taxJobType.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this._taxJobType.ContextMenu = this._emptyMenu;
			this._taxJobType.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxJobType.Location = new System.Drawing.Point(532, 128);
			this._taxJobType.Name = "_taxJobType";
			this._taxJobType.Size = new System.Drawing.Size(75, 23);
			this._taxJobType.TabIndex = 4;
			this._taxJobType.Text = "Job Types";
			this._taxJobType.Click += new System.EventHandler(this._taxJobType_Click);
			// 
			// _delJuris
			// 
			this._delJuris.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._delJuris.ContextMenu = this._emptyMenu;
			this._delJuris.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._delJuris.Location = new System.Drawing.Point(532, 67);
			this._delJuris.Name = "_delJuris";
			this._delJuris.Size = new System.Drawing.Size(75, 23);
			this._delJuris.TabIndex = 3;
			this._delJuris.Text = "Delete";
			this._delJuris.Click += new System.EventHandler(this._delJuris_Click);
			// 
			// _addJuris
			// 
			this._addJuris.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._addJuris.ContextMenu = this._emptyMenu;
			this._addJuris.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addJuris.Location = new System.Drawing.Point(532, 38);
			this._addJuris.Name = "_addJuris";
			this._addJuris.Size = new System.Drawing.Size(75, 23);
			this._addJuris.TabIndex = 2;
			this._addJuris.Text = "Add";
			this._addJuris.Click += new System.EventHandler(this._addJuris_Click);
			// 
			// _jurisTable
			// 
			this._jurisTable.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._jurisTable.ContextMenuStrip = this._gridMenu;
			this._jurisTable.EditorsRepository = this._plRepository;
			this._jurisTable.Location = new System.Drawing.Point(5, 16);
			this._jurisTable.MainView = this._jurisView;
			this._jurisTable.Name = "_jurisTable";
			this._jurisTable.Size = new System.Drawing.Size(519, 136);
			this._jurisTable.TabIndex = 1;
			this._jurisTable.Text = "Jurisdictions";
			this._jurisTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Visible;
			this._jurisTable.Resize += new System.EventHandler(this._jurisTable_Resize);
			// 
			// _jurisView
			// 
			this._jurisView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags)(2239760));
			this._jurisView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.NoBorder;
			this._jurisView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._jurisDef,
            this._jurisName});
			this._jurisView.DefaultEdit = this._textEdit;
			this._jurisView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._jurisView.DoubleClickEdit = true;
			this._jurisView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			this._jurisView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
			this._jurisView.GroupPanelText = "";
			this._jurisView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._jurisView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._jurisView.Name = "_jurisView";
			this._jurisView.SelectionAnchorRowHandle = -999999;
			this._jurisView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this._jurisView.UseDisabledBackColor = true;
			this._jurisView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			this._jurisView.ViewOptions = (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags) ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.Editable | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.BestFitColumns) 
				| DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableViewContextMenu);
			this._jurisView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._jurisView_FocusedRowChanged);
			this._jurisView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this._jurisView_CellValueChanged);
			this._jurisView.MouseDown += new System.Windows.Forms.MouseEventHandler(this._jurisView_MouseDown);
			// 
			// _jurisDef
			// 
			this._jurisDef.BorderStyle = new DevExpress.Utils.ViewStyle("Style378", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._jurisDef.Caption = "Default";
			this._jurisDef.ColumnEdit = this._checkEdit;
			this._jurisDef.FieldName = "Default";
			this._jurisDef.FilterInfo = columnFilterInfo1;
			this._jurisDef.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._jurisDef.Name = "_jurisDef";
			this._jurisDef.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(88));
			this._jurisDef.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._jurisDef.VisibleIndex = 0;
			this._jurisDef.Width = 50;
			// 
			// _jurisName
			// 
			this._jurisName.BorderStyle = new DevExpress.Utils.ViewStyle("Style379", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._jurisName.Caption = "Jurisdiction";
			this._jurisName.ColumnEdit = this._textEdit;
			this._jurisName.FieldName = "Name";
			this._jurisName.FilterInfo = columnFilterInfo2;
			this._jurisName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._jurisName.Name = "_jurisName";
			this._jurisName.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)(152));
			this._jurisName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._jurisName.VisibleIndex = 1;
			this._jurisName.Width = 431;
			// 
			// _taxesGrp
			// 
			this._taxesGrp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._taxesGrp.ContextMenu = this._emptyMenu;
			this._taxesGrp.Controls.Add(this._downBtn);
			this._taxesGrp.Controls.Add(this._upBtn);
			this._taxesGrp.Controls.Add(this._delTax);
			this._taxesGrp.Controls.Add(this._addTax);
			this._taxesGrp.Controls.Add(this._taxTable);
			this._taxesGrp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxesGrp.Location = new System.Drawing.Point(4, 168);
			this._taxesGrp.Name = "_taxesGrp";
			this._taxesGrp.Size = new System.Drawing.Size(617, 155);
			this._taxesGrp.TabIndex = 5;
			this._taxesGrp.TabStop = false;
			this._taxesGrp.Text = "Taxes";
			// 
			// _downBtn
			// 
			this._downBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._downBtn.ContextMenu = this._emptyMenu;
			this._downBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._downBtn.Location = new System.Drawing.Point(532, 125);
			this._downBtn.Name = "_downBtn";
			this._downBtn.Size = new System.Drawing.Size(75, 23);
			this._downBtn.TabIndex = 10;
			this._downBtn.Text = "Move Down";
			this._toolTip.SetToolTip(this._downBtn, "Move the selected Sales Tax down");
			this._downBtn.Click += new System.EventHandler(this._downBtn_Click);
			// 
			// _upBtn
			// 
			this._upBtn.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._upBtn.ContextMenu = this._emptyMenu;
			this._upBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._upBtn.Location = new System.Drawing.Point(532, 96);
			this._upBtn.Name = "_upBtn";
			this._upBtn.Size = new System.Drawing.Size(75, 23);
			this._upBtn.TabIndex = 9;
			this._upBtn.Text = "Move Up";
			this._toolTip.SetToolTip(this._upBtn, "Move the selected Sales Tax up");
			this._upBtn.Click += new System.EventHandler(this._upBtn_Click);
			// 
			// _delTax
			// 
			this._delTax.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._delTax.ContextMenu = this._emptyMenu;
			this._delTax.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._delTax.Location = new System.Drawing.Point(532, 67);
			this._delTax.Name = "_delTax";
			this._delTax.Size = new System.Drawing.Size(75, 23);
			this._delTax.TabIndex = 8;
			this._delTax.Text = "Delete";
			this._delTax.Click += new System.EventHandler(this._delTax_Click);
			// 
			// _addTax
			// 
			this._addTax.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this._addTax.ContextMenu = this._emptyMenu;
			this._addTax.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._addTax.Location = new System.Drawing.Point(532, 38);
			this._addTax.Name = "_addTax";
			this._addTax.Size = new System.Drawing.Size(75, 23);
			this._addTax.TabIndex = 7;
			this._addTax.Text = "Add";
			this._addTax.Click += new System.EventHandler(this._addTax_Click);
			// 
			// _taxTable
			// 
			this._taxTable.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this._taxTable.ContextMenuStrip = this._gridMenu;
			this._taxTable.EditorsRepository = this._plRepository;
			this._taxTable.Location = new System.Drawing.Point(5, 16);
			this._taxTable.MainView = this._taxView;
			this._taxTable.Name = "_taxTable";
			this._taxTable.Size = new System.Drawing.Size(519, 133);
			this._taxTable.TabIndex = 6;
			this._taxTable.Text = "Sales Taxes";
			this._taxTable.XPThemeSupport = DevExpress.Utils.XPThemeSupport.Visible;
			this._taxTable.Resize += new System.EventHandler(this._taxTable_Resize);
			// 
			// _taxView
			// 
			this._taxView.BehaviorOptions = (DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags) ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.EditorShowOnEnter | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.DontLoseCurrentCellValueOnMove)); 
			this._taxView.BorderStyle = DevExpress.XtraGrid.Views.Grid.ViewBorderStyle.NoBorder;
			this._taxView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._taxOrder,
            this._taxName,
            this._taxBase,
            this._taxRate,
            this._taxOP,
            this._taxJob});
			this._taxView.DefaultEdit = this._textEdit;
			this._taxView.DisabledBackColor = System.Drawing.SystemColors.Control;
			this._taxView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this._taxView.GroupFooterShowMode = DevExpress.XtraGrid.Views.Grid.GroupFooterShowMode.VisibleIfExpanded;
			this._taxView.GroupPanelText = "";
			this._taxView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this._taxView.MenuOptions = DevExpress.XtraGrid.Views.Grid.MenuOptionsFlags.None;
			this._taxView.Name = "_taxView";
			this._taxView.SelectionAnchorRowHandle = -999999;
			this._taxView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this._taxView.UseDisabledBackColor = true;
			this._taxView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
			this._taxView.ViewOptions = (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags) ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.Editable | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.BestFitColumns) 
				| DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableViewContextMenu);
			this._taxView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this._taxView_FocusedRowChanged);
			this._taxView.FocusedColumnChanged += new DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventHandler(this._taxView_FocusedColumnChanged);
			// 
			// _taxOrder
			// 
			this._taxOrder.BorderStyle = new DevExpress.Utils.ViewStyle("Style380", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxOrder.Caption = "Order";
			this._taxOrder.FieldName = "Order";
			this._taxOrder.FilterInfo = columnFilterInfo3;
			this._taxOrder.FormatString = "0";
			this._taxOrder.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._taxOrder.Name = "_taxOrder";
			this._taxOrder.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._taxOrder.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxOrder.StyleName = "JustCenter";
			this._taxOrder.Width = 40;
			// 
			// _taxName
			// 
			this._taxName.BorderStyle = new DevExpress.Utils.ViewStyle("Style381", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxName.Caption = "Type";
			this._taxName.FieldName = "Name";
			this._taxName.FilterInfo = columnFilterInfo4;
			this._taxName.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._taxName.Name = "_taxName";
			this._taxName.Options = DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter;
			this._taxName.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxName.VisibleIndex = 0;
			this._taxName.Width = 122;
			// 
			// _taxBase
			// 
			this._taxBase.BorderStyle = new DevExpress.Utils.ViewStyle("Style382", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxBase.Caption = "Base";
			this._taxBase.FieldName = "Base";
			this._taxBase.FilterInfo = columnFilterInfo5;
			this._taxBase.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._taxBase.Name = "_taxBase";
			this._taxBase.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._taxBase.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxBase.VisibleIndex = 1;
			this._taxBase.Width = 80;
			// 
			// _taxRate
			// 
			this._taxRate.BorderStyle = new DevExpress.Utils.ViewStyle("Style383", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxRate.Caption = "% Rate";
			this._taxRate.FieldName = "Rate";
			this._taxRate.FilterInfo = columnFilterInfo6;
			this._taxRate.FormatString = "0.000";
			this._taxRate.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.Numeric;
			this._taxRate.Name = "_taxRate";
			this._taxRate.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._taxRate.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxRate.StyleName = "JustRight";
			this._taxRate.VisibleIndex = 2;
			this._taxRate.Width = 80;
			// 
			// _taxOP
			// 
			this._taxOP.BorderStyle = new DevExpress.Utils.ViewStyle("Style384", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxOP.Caption = "Tax Type";
			this._taxOP.FieldName = "TaxOP";
			this._taxOP.FilterInfo = columnFilterInfo7;
			this._taxOP.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._taxOP.Name = "_taxOP";
			this._taxOP.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._taxOP.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxOP.VisibleIndex = 3;
			this._taxOP.Width = 80;
			// 
			// _taxJob
			// 
			this._taxJob.BorderStyle = new DevExpress.Utils.ViewStyle("Style385", null, new System.Drawing.Font("Microsoft Sans Serif", 8F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor | DevExpress.Utils.StyleOptions.UseDrawEndEllipsis | DevExpress.Utils.StyleOptions.UseDrawFocusRect | DevExpress.Utils.StyleOptions.UseFont | DevExpress.Utils.StyleOptions.UseForeColor | DevExpress.Utils.StyleOptions.UseHorzAlignment | DevExpress.Utils.StyleOptions.UseImage | DevExpress.Utils.StyleOptions.UseWordWrap | DevExpress.Utils.StyleOptions.UseVertAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, System.Drawing.Color.DarkGray, System.Drawing.SystemColors.WindowText);
			this._taxJob.Caption = "Job Type";
			this._taxJob.FieldName = "Job";
			this._taxJob.FilterInfo = columnFilterInfo8;
			this._taxJob.FormatType = DevExpress.XtraGrid.Columns.FormatTypeEnum.None;
			this._taxJob.Name = "_taxJob";
			this._taxJob.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions)((DevExpress.XtraGrid.Columns.ColumnOptions.CanFilter | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly)));
			this._taxJob.SortOrder = DevExpress.XtraGrid.ColumnSortOrder.None;
			this._taxJob.Width = 80;
			// 
			// _typeLbl
			// 
			this._typeLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._typeLbl.ContextMenu = this._emptyMenu;
			this._typeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._typeLbl.Location = new System.Drawing.Point(8, 334);
			this._typeLbl.Name = "_typeLbl";
			this._typeLbl.Size = new System.Drawing.Size(62, 15);
			this._typeLbl.TabIndex = 11;
			this._typeLbl.Text = "Type:";
			// 
			// _rateLbl
			// 
			this._rateLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._rateLbl.ContextMenu = this._emptyMenu;
			this._rateLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rateLbl.Location = new System.Drawing.Point(393, 334);
			this._rateLbl.Name = "_rateLbl";
			this._rateLbl.Size = new System.Drawing.Size(62, 15);
			this._rateLbl.TabIndex = 13;
			this._rateLbl.Text = "Rate:";
			// 
			// _type
			// 
			this._type.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._type.ContextMenuStrip = this._textBoxMenu;
			this._type.Location = new System.Drawing.Point(72, 332);
			this._type.Name = "_type";
			this._type.Size = new System.Drawing.Size(266, 20);
			this._type.TabIndex = 12;
			this._type.TextChanged += new System.EventHandler(this._type_TextChanged);
			this._type.KeyDown += new System.Windows.Forms.KeyEventHandler(this._type_KeyDown);
			// 
			// _rate
			// 
			this._rate.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._rate.ContextMenuStrip = this._textBoxMenu;
			this._rate.Format = Core.MP.Model.CalcBoxFormat.Rate;
			this._rate.Location = new System.Drawing.Point(457, 329);
			this._rate.MaxValue = new decimal(new int[] {
            999999,
            0,
            0,
            131072});
			this._rate.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._rate.Name = "_rate";
			this._rate.NumDecPlaces = 3;
			this._rate.NumDigits = 3;
			this._rate.Size = new System.Drawing.Size(104, 24);
			this._rate.TabIndex = 14;
			this._rate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._rate.ValueChanged += new System.EventHandler(this._rate_ValueChanged);
			this._rate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Calc_KeyDown);
			// 
			// _baseLbl
			// 
			this._baseLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._baseLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._baseLbl.Location = new System.Drawing.Point(8, 363);
			this._baseLbl.Name = "_baseLbl";
			this._baseLbl.Size = new System.Drawing.Size(62, 15);
			this._baseLbl.TabIndex = 15;
			this._baseLbl.Text = "Base:";
			// 
			// _resultLbl
			// 
			this._resultLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._resultLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._resultLbl.Location = new System.Drawing.Point(8, 389);
			this._resultLbl.Name = "_resultLbl";
			this._resultLbl.Size = new System.Drawing.Size(62, 15);
			this._resultLbl.TabIndex = 19;
			this._resultLbl.Text = "Result:";
			// 
			// _base
			// 
			this._base.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._base.ContextMenuStrip = this._textBoxMenu;
			this._base.Format = Core.MP.Model.CalcBoxFormat.Number;
			this._base.Location = new System.Drawing.Point(72, 357);
			this._base.MaxValue = new decimal(new int[] {
            1316134911,
            2328,
            0,
            131072});
			this._base.MinValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
			this._base.Name = "_base";
			this._base.NumDecPlaces = 2;
			this._base.NumDigits = 10;
			this._base.Size = new System.Drawing.Size(133, 24);
			this._base.TabIndex = 16;
			this._base.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._base.ValueChanged += new System.EventHandler(this._base_ValueChanged);
			this._base.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Calc_KeyDown);
			// 
			// _result
			// 
			this._result.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._result.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._result.ContextMenuStrip = this._textBoxMenu;
			this._result.Location = new System.Drawing.Point(72, 386);
			this._result.Name = "_result";
			this._result.Size = new System.Drawing.Size(133, 20);
			this._result.TabIndex = 20;
			this._result.TextChanged += new System.EventHandler(this._result_TextChanged);
			this._result.KeyDown += new System.Windows.Forms.KeyEventHandler(this._result_KeyDown);
			// 
			// _taxTypeLbl
			// 
			this._taxTypeLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._taxTypeLbl.ContextMenu = this._emptyMenu;
			this._taxTypeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxTypeLbl.Location = new System.Drawing.Point(217, 363);
			this._taxTypeLbl.Name = "_taxTypeLbl";
			this._taxTypeLbl.Size = new System.Drawing.Size(82, 15);
			this._taxTypeLbl.TabIndex = 17;
			this._taxTypeLbl.Text = "Tax Type:";
			// 
			// _jobTypeLbl
			// 
			this._jobTypeLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._jobTypeLbl.ContextMenu = this._emptyMenu;
			this._jobTypeLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._jobTypeLbl.Location = new System.Drawing.Point(4, 5);
			this._jobTypeLbl.Name = "_jobTypeLbl";
			this._jobTypeLbl.Size = new System.Drawing.Size(82, 15);
			this._jobTypeLbl.TabIndex = 21;
			this._jobTypeLbl.Text = "Job Type:";
			// 
			// _taxType
			// 
			this._taxType.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._taxType.ContextMenu = this._emptyMenu;
			this._taxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._taxType.Location = new System.Drawing.Point(301, 359);
			this._taxType.Name = "_taxType";
			this._taxType.Size = new System.Drawing.Size(139, 21);
			this._taxType.TabIndex = 18;
			this._taxType.SelectedIndexChanged += new System.EventHandler(this._taxType_SelectedIndexChanged);
			this._taxType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo_KeyDown);
			// 
			// _jobType
			// 
			this._jobType.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._jobType.ContextMenu = this._emptyMenu;
			this._jobType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._jobType.Location = new System.Drawing.Point(88, 1);
			this._jobType.Name = "_jobType";
			this._jobType.Size = new System.Drawing.Size(139, 21);
			this._jobType.TabIndex = 22;
			this._jobType.SelectedIndexChanged += new System.EventHandler(this._jobType_SelectedIndexChanged);
			this._jobType.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo_KeyDown);
			// 
			// _itemsToTax
			// 
			this._itemsToTax.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._itemsToTax.ContextMenu = this._emptyMenu;
			this._itemsToTax.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._itemsToTax.Location = new System.Drawing.Point(72, 413);
			this._itemsToTax.Name = "_itemsToTax";
			this._itemsToTax.Size = new System.Drawing.Size(133, 21);
			this._itemsToTax.TabIndex = 24;
			this._itemsToTax.SelectedIndexChanged += new System.EventHandler(this._itemsToTax_SelectedIndexChanged);
			this._itemsToTax.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo_KeyDown);
			// 
			// _itemsLbl
			// 
			this._itemsLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._itemsLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._itemsLbl.Location = new System.Drawing.Point(8, 417);
			this._itemsLbl.Name = "_itemsLbl";
			this._itemsLbl.Size = new System.Drawing.Size(62, 15);
			this._itemsLbl.TabIndex = 23;
			this._itemsLbl.Text = "Items:";
			// 
			// _taxList
			// 
			this._taxList.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._taxList.ContextMenu = this._emptyMenu;
			this._taxList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._taxList.Location = new System.Drawing.Point(301, 413);
			this._taxList.Name = "_taxList";
			this._taxList.Size = new System.Drawing.Size(139, 21);
			this._taxList.TabIndex = 26;
			this._taxList.SelectedIndexChanged += new System.EventHandler(this._taxList_SelectedIndexChanged);
			this._taxList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo_KeyDown);
			// 
			// _listLbl
			// 
			this._listLbl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._listLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._listLbl.Location = new System.Drawing.Point(217, 417);
			this._listLbl.Name = "_listLbl";
			this._listLbl.Size = new System.Drawing.Size(82, 15);
			this._listLbl.TabIndex = 25;
			this._listLbl.Text = "Tax List:";
			// 
			// _taxLists
			// 
			this._taxLists.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._taxLists.ContextMenu = this._emptyMenu;
			this._taxLists.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._taxLists.Location = new System.Drawing.Point(457, 412);
			this._taxLists.Name = "_taxLists";
			this._taxLists.Size = new System.Drawing.Size(163, 23);
			this._taxLists.TabIndex = 27;
			this._taxLists.Text = "View/Edit Tax &Lists...";
			this._taxLists.Click += new System.EventHandler(this._taxLists_Click);
			// 
			// _jobTypePnl
			// 
			this._jobTypePnl.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this._jobTypePnl.Controls.Add(this._jobType);
			this._jobTypePnl.Controls.Add(this._jobTypeLbl);
			this._jobTypePnl.Location = new System.Drawing.Point(213, 385);
			this._jobTypePnl.Name = "_jobTypePnl";
			this._jobTypePnl.Size = new System.Drawing.Size(242, 25);
			this._jobTypePnl.TabIndex = 50;
			// 
			// SalesTaxes
			// 
			this.AutoScroll = true;
			this.AutoScrollMargin = new System.Drawing.Size(3, 3);
			this.ContextMenu = this._emptyMenu;
			this.Controls.Add(this._jobTypePnl);
			this.Controls.Add(this._taxList);
			this.Controls.Add(this._taxLists);
			this.Controls.Add(this._listLbl);
			this.Controls.Add(this._itemsToTax);
			this.Controls.Add(this._itemsLbl);
			this.Controls.Add(this._taxType);
			this.Controls.Add(this._taxTypeLbl);
			this.Controls.Add(this._result);
			this.Controls.Add(this._base);
			this.Controls.Add(this._resultLbl);
			this.Controls.Add(this._baseLbl);
			this.Controls.Add(this._type);
			this.Controls.Add(this._taxesGrp);
			this.Controls.Add(this._rate);
			this.Controls.Add(this._typeLbl);
			this.Controls.Add(this._rateLbl);
			this.Controls.Add(this._jurisdictionsGrp);
			this.Name = "SalesTaxes";
			this.Size = new System.Drawing.Size(625, 440);
			this.Controls.SetChildIndex(this._jurisdictionsGrp, 0);
			this.Controls.SetChildIndex(this._rateLbl, 0);
			this.Controls.SetChildIndex(this._typeLbl, 0);
			this.Controls.SetChildIndex(this._rate, 0);
			this.Controls.SetChildIndex(this._taxesGrp, 0);
			this.Controls.SetChildIndex(this._type, 0);
			this.Controls.SetChildIndex(this._baseLbl, 0);
			this.Controls.SetChildIndex(this._resultLbl, 0);
			this.Controls.SetChildIndex(this._base, 0);
			this.Controls.SetChildIndex(this._result, 0);
			this.Controls.SetChildIndex(this._taxTypeLbl, 0);
			this.Controls.SetChildIndex(this._taxType, 0);
			this.Controls.SetChildIndex(this._itemsLbl, 0);
			this.Controls.SetChildIndex(this._itemsToTax, 0);
			this.Controls.SetChildIndex(this._listLbl, 0);
			this.Controls.SetChildIndex(this._taxLists, 0);
			this.Controls.SetChildIndex(this._taxList, 0);
			this.Controls.SetChildIndex(this._jobTypePnl, 0);
			this.Controls.SetChildIndex(this._placeHolder, 0);
			((System.ComponentModel.ISupportInitialize)(this._textEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._rateEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dollarEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._textROEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._checkEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._timer)).EndInit();
			this._jurisdictionsGrp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._jurisTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._jurisView)).EndInit();
			this._taxesGrp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._taxTable)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._taxView)).EndInit();
			this._jobTypePnl.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Designer-generated Code

		#region Ops

		/// <summary>
		/// Collects the names of the selected jurisdictions and hands them to the data module,
		/// which fills the transfer container. For a cut, the grid is rebuilt afterwards because
		/// the data module has removed those jurisdictions.
		/// </summary>
		private TransferContainerDoc CopyJuris(bool cut)
		{
			int[] sel = _jurisView.GetSelectedRows();

			// Copy things in front to back order
			Array.Sort(sel);
			// Sorted then reversed, the row handles run from highest to lowest. For example, a
			// selection of {4, 1, 2} becomes {1, 2, 4} and then {4, 2, 1}.
			Array.Reverse(sel);

			int count = sel.Length;
			string[] juris = new string[count];
			Jurisdiction thisJuris;

			for (int i = 0; i < count; i++)
			{
				thisJuris = (Jurisdiction)_jurisView.GetRow(sel[i]);
				juris[i] = thisJuris.Name;
			}

			TransferContainerDoc container;
			_plDataMod.CopyJuris(juris, out container, cut);
			if (cut)
				BuildJurisList();

			return container;
		}

		/// <summary>
		/// The 40-character limit on _textEdit caps jurisdiction names typed in the grid, matching
		/// the limit on the tax Type box.
		/// </summary>
		private void SetMaxes()
		{
			_type.MaxLength = 40;
			_base.MaxLength = 256;
			_result.MaxLength = 20;

			_textEdit.Properties.MaxLength = 40;
		}

		/// <summary>
		/// Adds a jurisdiction named NEW_JURIS_STR and selects it. If the name is taken, it retries
		/// with the DuplicateException's AlternativeCode, up to 10 times. It then adds a first tax
		/// inside the same undo group, so one undo removes both, and opens the name editor.
		/// </summary>
		private void AddJuris()
		{
			PrepareUndo();
			string newName = PLCommon.NEW_JURIS_STR;
			_jurisView.ClearSelection();
			_ctxt.ClosePrimary();

			_lastRes = _plDataMod.AddJuris(out _ctxt._primary, newName);

			// Try to add the jurisdiction 10 times, if we fail then let the user know about it
			for (int i = 0; _lastRes != null && i < 10; ++i)
			{
				if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					// Found duplicate, update the name to the new name and try again
					newName = ((DuplicateException)_lastRes._exception).AlternativeCode;
					_lastRes = _plDataMod.AddJuris(out _ctxt._primary, newName);
				}
			}

			// If there is an error, display error message
			if (_lastRes != null)
			{
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_JURIS);
				return;
			}

			// If what we're doing is valid, or if the exceptions etc worked out, we can continue the process
			_jurisList.Add(new Jurisdiction(false, newName));

			// Show the new row in the grid
			if (_jurisList.Count > 0)
			{
				_jurisTable.DataSource = _jurisList;
				_jurisTable.RefreshDataSource();
				PLCommon.SetSelNFocus(_jurisView, _jurisName.FieldName, new string[] { newName }, newName);
				_delJuris.Enabled = !_readOnly;
			}

			_jurisView.FocusedColumn = _jurisView.Columns["Name"];
			_lastJuris = newName;
			// Length of whatever the duplicate retries appended to the default name. If the
			// accepted name is 2 characters longer than NEW_JURIS_STR, this is 2. The backspace
			// handling in _textEdit_ValueChanged uses it.
			_lastJurisSelLength = newName.Length - PLCommon.NEW_JURIS_STR.Length;

			// Passes false because the undo group opened above must also cover the new tax.
			AddTax(false);

			_plDataMod.UndoGroupEnd();
			_jurisTable.Focus();
			_jurisView.ShowEditor();
		}

		/// <summary>
		/// Duplicates each selected jurisdiction through the data module and appends the copy to
		/// the grid list. A failure shows a warning for that row. Since success is reassigned on
		/// every row, the refresh and the return value follow the outcome of the last selected row.
		/// </summary>
		private bool DuplicateJuris()
		{
			bool success = false;
			string newName = "";

			int[] selRows = _jurisView.GetSelectedRows();
			int selCount = selRows.Length;

			List<string> selectList = new List<string>();

			PrepareUndo();
			_jurisView.ClearSelection();
			_ctxt.ClosePrimary();

			for (int i = 0; i < selCount; i++)
			{
				string juris = _jurisView.GetRowCellDisplayText(selRows[i], _jurisName);
				_lastRes = _plDataMod.DuplicateJuris(juris, out newName);
				if (_lastRes == null)
				{
					selectList.Add(newName);
					_jurisList.Add(new Jurisdiction(false, newName));
					success = true;
				}
				else
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_DUP_JURIS);
					success = false;
				}
			}

			_plDataMod.UndoGroupEnd();

			if (success)
			{
				_jurisTable.RefreshDataSource();
				_jurisView.LayoutChanged();
				PLCommon.SetSelNFocus(_jurisView, _jurisName.FieldName, selectList.ToArray(), newName);
			}

			return success;
		}

		/// <summary>
		/// Deletes every selected jurisdiction in one undo group. Each one is opened by name in the
		/// temp context and deleted there. PostDelSel then restores the selection around the old
		/// focused visible row.
		/// </summary>
		private void DelJuris()
		{
			_ctxt.ClosePrimary();

			// Grid sel will be set to top row if out of range on end.  If it returns false, we had no rows
			int[] sel;
			int selCount, focusedVisibleRow;
			if (!PLCommon.GetGridSel(_jurisView, out sel, out selCount, out focusedVisibleRow))
				return;

			List<int> selectList = new List<int>();

			PrepareUndo();
			_jurisView.ClearSelection();

			// We'll use the order at the time of initial selection
			_jurisView.FocusedRowHandle = 0;

			// Delete the jurisdictions
			for (int i = 0; i < selCount; ++i)
			{
				Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(sel[i]);

				_lastRes = _plDataMod.OpenJuris(out _ctxt._temp, null, juris.Name);
				_plDataMod.DeleteCurrent(ref _ctxt._temp);

				selectList.Add(sel[i]);
			}

			_plDataMod.UndoGroupEnd();

			PLCommon.PostDelSel(_jurisView, focusedVisibleRow, selectList);

			if (_jurisView.RowCount == 0)
				_delJuris.Enabled = false;
		}

		/// <summary>
		/// Reloads _jurisList by walking the primary context from the first jurisdiction with
		/// OpenNext. The Default flag comes from IsPrimary. It then calls the focused-row handler
		/// for row 0, which reopens the primary context and builds the job types and taxes.
		/// </summary>
		private void BuildJurisList()
		{
			PLCommon.ClearGridNData(_jurisView);
			_ctxt.ClosePrimary();

			_lastRes = _plDataMod.OpenJuris(out _ctxt._primary, null, null);
			while (PrimCtxt())
			{
				Jurisdiction juris = new Jurisdiction(_plDataMod.GetJuris(_ctxt._primary).IsPrimary, _plDataMod.GetJuris(_ctxt._primary).Name);
				_jurisList.Add(juris);
				_lastRes = _plDataMod.OpenNext(ref _ctxt._primary, null);
			}

			if (_jurisList.Count > 0)
			{
				_jurisTable.DataSource = _jurisList;
				_jurisTable.RefreshDataSource();
				_delJuris.Enabled = !_readOnly;
			}
			else
			{
				_delJuris.Enabled = false;
			}

			_jurisView.LayoutChanged();
			if (_jurisView.RowCount > 0)
			{
				_jurisView.FocusedColumn = _jurisName;
				// Called directly rather than through the grid event, so the primary context, job
				// types and tax grid always follow the freshly loaded rows.
				_jurisView_FocusedRowChanged(_jurisView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
			}
		}

		/// <summary>
		/// Adds a tax named NEW_TAX_STR to the focused jurisdiction, retrying with AlternativeCode
		/// on duplicates up to 10 times. The new row takes order Count + 1 and is focused. The
		/// direct call to the focused-row handler opens its secondary context and fills the panel.
		/// </summary>
		private void AddTax(bool doUndo)
		{
			if (!PrimCtxt())
				return;

			string newType = PLCommon.NEW_TAX_STR;

			if (doUndo)
				PrepareUndo();

			_taxView.ClearSelection();
			_ctxt.CloseSecondary();

			// The jurisdiction name is read from the grid, not from the context, so the tax goes
			// to the jurisdiction the user sees focused.
			string juris = _jurisView.GetRowCellDisplayText(_jurisView.FocusedRowHandle, _jurisName);

			_lastRes = _plDataMod.AddSTax(out _ctxt._secondary, juris, newType);

			// Try to add the sales tax 10 times, if we fail then let the user know about it
			for (int i = 0; _lastRes != null && i < 10; ++i)
			{
				if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					// Found duplicate, update the name to the new name and try again
					newType = ((DuplicateException)_lastRes._exception).AlternativeCode;
					_lastRes = _plDataMod.AddSTax(out _ctxt._secondary,
						(_jurisView.GetRowCellValue(_jurisView.FocusedRowHandle,
						_jurisView.Columns[_jurisName.FieldName]) as string), newType);
				}
			}

			if (doUndo)
				_plDataMod.UndoGroupEnd();

			// If there is an error, display error message
			if (_lastRes != null || !SecCtxt())
			{
				MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CANT_ADD_TAX);
				return;
			}

			// If what we're doing is valid, or if the exceptions etc worked out, we can continue the process
			STax_Context strans = _plDataMod.GetSTax(_ctxt._secondary);

			// The TaxList index is the position in the combo of the exceptions name or the item
			// list. In exceptions mode, index 0 is the leading none entry added by SetCombos.
			_taxesList.Add(new SalesTax(_taxesList.Count + 1, newType, newType, strans.Base, strans.Rate,
				strans.Result, (int)strans.TaxOP, (int)strans.TaxJobType, (int)strans.ItemsToTax,
				PLCommon.GetSelIdx(_taxList.Items, _useTaxableDefaults ? strans.ExceptionsName : strans.ItemList)));

			// Show the new row in the grid
			if (_taxesList.Count > 0)
			{
				_taxTable.DataSource = _taxesList;
				_taxTable.RefreshDataSource();
				PLCommon.SetSelNFocus(_taxView, _taxName.FieldName, new string[] { newType }, newType);
				_delTax.Enabled = !_readOnly;
				_taxView_FocusedRowChanged(_taxView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
			}

			_lastTax = newType;
			_lastTaxSelLength = newType.Length - PLCommon.NEW_TAX_STR.Length;
		}

		/// <summary>
		/// Deletes the selected taxes of the focused jurisdiction, each opened by its stored
		/// description. Afterwards every entry of _taxesList is renumbered from 1. If orders 1, 3
		/// remain after deleting 2, they become 1, 2. When no rows remain, the panel is disabled
		/// and cleared.
		/// </summary>
		private void DelTax()
		{
			if (!PrimCtxt())
				return;

			_ctxt.CloseSecondary();

			// Grid sel will be set to top row if out of range on end.  If it returns false, we had no rows.
			int[] sel;
			int selCount, focusedVisibleRow;
			if (!PLCommon.GetGridSel(_taxView, out sel, out selCount, out focusedVisibleRow))
				return;

			List<int> selectList = new List<int>();

			string juris = (string)_jurisView.GetRowCellValue(_jurisView.FocusedRowHandle, _jurisName);

			PrepareUndo();
			_taxView.ClearSelection();

			// We'll use the order at the time of initial selection
			_taxView.FocusedRowHandle = 0;

			// Delete taxes
			for (int i = 0; i < selCount; ++i)
			{
				SalesTax tax = (SalesTax)_taxView.GetRow(sel[i]);

				_lastRes = _plDataMod.OpenSTax(out _ctxt._temp, null, juris, Xm8State.Translator.SalesTaxDescFromDisplay(tax.Name));
				_plDataMod.DeleteCurrent(ref _ctxt._temp);

				selectList.Add(sel[i]);
			}

			_plDataMod.UndoGroupEnd();

			PLCommon.PostDelSel(_taxView, focusedVisibleRow, selectList);

			// We may need to fix the priority order of the rest of the taxes now
			selCount = _taxesList.Count;
			for (int i = 0; i < selCount; ++i)
			{
				_taxesList[i].Order = i + 1;
			}

			_taxView.LayoutChanged();
			_taxView.ResetFocusedRow();
			if (_taxView.RowCount == 0)
				EnableEdits(false);
		}

		/// <summary>
		/// Rebuilds _taxesList from the secondary context for the focused jurisdiction, numbering
		/// rows 1, 2, 3 in the stored order. Names and bases are converted to display form, and
		/// RealName keeps the stored type. With no primary context the grid is left empty and the
		/// panel disabled.
		/// </summary>
		private void BuildTaxList()
		{
			_delTax.Enabled = false;

			PLCommon.ClearGridNData(_taxView);
			_ctxt.CloseSecondary();

			if (PrimCtxt())
			{
				_lastRes = _plDataMod.OpenSTax(out _ctxt._secondary, null,
					_jurisView.GetRowCellDisplayText(_jurisView.FocusedRowHandle, _jurisName), null);
				int i = 0;
				while (SecCtxt())
				{
					STax_Context tax = _plDataMod.GetSTax(_ctxt._secondary);
					_taxesList.Add(new SalesTax(++i, Xm8State.Translator.SalesTaxDescToDisplay(tax.Type), tax.Type,
						Xm8State.Translator.SalesTaxBaseToDisplay(tax.Base), tax.Rate, tax.Result,
						(int)tax.TaxOP, (int)tax.TaxJobType, (int)tax.ItemsToTax,
						PLCommon.GetSelIdx(_taxList.Items, _useTaxableDefaults ? tax.ExceptionsName : tax.ItemList)));
					_lastRes = _plDataMod.OpenNext(ref _ctxt._secondary, null);
				}

				if (_taxesList.Count > 0)
				{
					_taxTable.DataSource = _taxesList;
					_taxTable.RefreshDataSource();
					_delTax.Enabled = !_readOnly;
				}
			}

			_taxView.LayoutChanged();
			if (_taxView.RowCount > 0)
			{
				_taxView_FocusedRowChanged(_taxView, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
			}
			else
			{
				EnableEdits(false);
			}
		}

		/// <summary>
		/// Fills the combos once. OPChoices and JobChoices are also assigned to static SalesTax
		/// fields, which the tax rows use to show these columns as text. In exceptions mode, none
		/// is inserted before the exception names, so index 0 means no exception.
		/// </summary>
		private void SetCombos()
		{
			// get the combobox options
			string[] choices = _plDataMod.GetTaxOPChoices();
			if (choices != null)
			{
				_taxType.Items.AddRange(choices);
				Ixrerio.Data.ProjPLShared.SalesTax.OPChoices = choices;
			}

			// If no primary context is open yet, SetJobTypes returns early and the job-type combo
			// is filled later, when a jurisdiction row gains focus.
			SetJobTypes();

			choices = _plDataMod.GetItemsToTaxChoices();
			if (choices != null)
				_itemsToTax.Items.AddRange(choices);

			if (_useTaxableDefaults)
			{
				// Always add None option for exceptions
				_taxList.Items.Add(Core.Data.Res.RS.GTNONELT);

				choices = _plDataMod.GetExceptionChoices();
			}
			else
			{
				choices = _plDataMod.GetSTaxItemListChoices();
			}

			if (choices != null)
				_taxList.Items.AddRange(choices);
		}

		/// <summary>
		/// Reloads jurisdictions, which also builds the taxes for row 0. It builds the taxes again
		/// and then reapplies any saved selection and focus.
		/// </summary>
		public override void GetFreshData()
		{
			BuildJurisList();
			BuildTaxList();
			CheckRestoreScreenState();
		}

		#endregion Ops

		#region Edit Logic

		/// <summary>
		/// Enables the panel only when not read-only. Disabling also blanks every field and sets
		/// each combo index to -1 under _updateEdit, so no handler writes the blanks to the data.
		/// </summary>
		private void EnableEdits(bool enable)
		{
			_type.Enabled = _readOnly ? false : enable;
			_rate.Enabled = _readOnly ? false : enable;
			_base.Enabled = _readOnly ? false : enable;
			_result.Enabled = _readOnly ? false : enable;

			_taxType.Enabled = _readOnly ? false : enable;
			_jobType.Enabled = _readOnly ? false : enable;
			_itemsToTax.Enabled = _readOnly ? false : enable;
			_taxList.Enabled = _readOnly ? false : enable;

			if (!enable)
			{
				_updateEdit = true;
				_upBtn.Enabled = false;
				_downBtn.Enabled = false;

				_type.Text = "";
				_rate.Text = "";
				_base.Text = "";
				_result.Text = "";
				_taxType.SelectedIndex = -1;
				_jobType.SelectedIndex = -1;
				_itemsToTax.SelectedIndex = -1;
				_taxList.SelectedIndex = -1;
				_updateEdit = false;
			}

			_editsEnabled = enable;
		}

		/// <summary>
		/// Syncs the panel with the focused tax. Without a secondary context or a focused row the
		/// panel is disabled. Otherwise Move Up is enabled for orders above 1 and Move Down for
		/// orders below Count, and the fields are filled under _updateEdit.
		/// </summary>
		private void SetEdits()
		{
			// If we don't have a secondary context then we don't need to continue.
			if (!SecCtxt())
			{
				if (_editsEnabled)
					EnableEdits(false);

				return;
			}

			// Make sure the edits are everything is enabled
			if (!_editsEnabled)
				EnableEdits(true);

			// set the row as a SalesTax
			_taxRow = (SalesTax)_taxView.GetRow(_taxView.FocusedRowHandle);
			if (_taxRow == null)
			{
				if (_editsEnabled)
					EnableEdits(false);

				return;
			}

			// Disable Move Up / Move Down if there is only 1 row
			if (_taxesList.Count <= 1)
			{
				_upBtn.Enabled = false;
				_downBtn.Enabled = false;
			}
			else
			{
				// Disable Move Up / Move Down to reflect the current state
				_upBtn.Enabled = (_editsEnabled && !_readOnly && _taxRow.Order > 1);
				_downBtn.Enabled = (_editsEnabled && !_readOnly && _taxRow.Order < _taxesList.Count);
			}

			_updateEdit = true;
			_type.Text = _taxRow.Name;
			// Rate is shown with three decimals, matching the grid's 0.000 format.
			_rate.Text = _taxRow.Rate.ToString("n3");
			_base.Text = _taxRow.Base;
			_result.Text = _taxRow.Result;
			_taxType.SelectedIndex = _taxRow.TaxType;
			_jobType.SelectedIndex = _taxRow.JobType;
			_itemsToTax.SelectedIndex = _taxRow.ItemsToTax;
			_taxList.SelectedIndex = _taxRow.TaxList;
			_updateEdit = false;
		}

		/// <summary>
		/// Reloads the job-type choices for the jurisdiction in the primary context. When it uses
		/// tax job types, entries 1 and 2 take its own labels and the job-type panel is enabled;
		/// otherwise the panel is disabled. The previous selected index is restored under
		/// _updateEdit.
		/// </summary>
		private void SetJobTypes()
		{
			if (!PrimCtxt())
				return;

			int oldJobType = _jobType.SelectedIndex;
			_updateEdit = true;

			_jobType.Items.Clear();
			string[] choices = _plDataMod.GetTaxJobTypeChoices();

			Juris_Context context = _plDataMod.GetJuris(_ctxt._primary);
			if (context.UseTaxJobType)
			{
				choices[1] = context.TaxLabel1;
				choices[2] = context.TaxLabel2;
				_jobTypePnl.Enabled = true;
			}
			else
			{
				_jobTypePnl.Enabled = false;
			}

			_jobType.Items.AddRange(choices);

			_jobType.SelectedIndex = oldJobType;

			Ixrerio.Data.ProjPLShared.SalesTax.JobChoices = choices;

			_updateEdit = false;
		}

		private void ResetJobTypesForTaxes()
		{
		}

		#endregion Edit Logic

		#region GUI Event Handlers

		private void _addJuris_Click(object sender, System.EventArgs e)
		{
			AddJuris();
		}

		private void _delJuris_Click(object sender, System.EventArgs e)
		{
			DelJuris();
		}

		private void _addTax_Click(object sender, System.EventArgs e)
		{
			AddTax(true);
		}

		private void _delTax_Click(object sender, System.EventArgs e)
		{
			DelTax();
		}

		/// <summary>
		/// Reopens the primary context on the newly focused jurisdiction and remembers its name for
		/// restoring blanked edits. With no rows the context stays closed, and the job types and
		/// tax list then empty out.
		/// </summary>
		private void _jurisView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			_ctxt.ClosePrimary();

			if (_jurisView.RowCount > 0)
			{
				Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(e.FocusedRowHandle);
				_lastJuris = juris.Name;

				_lastRes = _plDataMod.OpenJuris(out _ctxt._primary, null, juris.Name);
			}

			SetJobTypes();
			BuildTaxList();
		}

		/// <summary>
		/// Reopens the secondary context on the focused tax. The grid shows display names, so the
		/// name is converted back to the stored description before opening. SetEdits then refreshes
		/// the panel.
		/// </summary>
		private void _taxView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			_ctxt.CloseSecondary();

			if (_taxesList.Count > 0)
			{
				Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(_jurisView.FocusedRowHandle);
				SalesTax tax = (SalesTax)_taxView.GetRow(_taxView.FocusedRowHandle);

				if (juris != null && tax != null)
					_lastRes = _plDataMod.OpenSTax(out _ctxt._secondary, null, juris.Name, Xm8State.Translator.SalesTaxDescFromDisplay(tax.Name));
			}

			SetEdits();
		}

		/// <summary>
		/// Ends this screen and closes every context before navigating to the exceptions list or
		/// the tax list screen, whichever matches the document mode.
		/// </summary>
		private void _taxLists_Click(object sender, System.EventArgs e)
		{
			Die();

			_ctxt.CloseAll();

			string path;
			if (_useTaxableDefaults)
			{
				path = PLPath.GetTreePath(_plDataMod, ScreenType.ExceptionsList);
				_plDelegates.Navigate(new PLPath(_plDataMod, path, ScreenType.ExceptionsList));
			}
			else
			{
				path = PLPath.GetTreePath(_plDataMod, ScreenType.STaxList);
				_plDelegates.Navigate(new PLPath(_plDataMod, path, ScreenType.STaxList));
			}
		}

		#endregion GUI Event Handlers

		#region Resize

		private void _jurisTable_Resize(object sender, System.EventArgs e)
		{
			// Integer division, less one. A grid 136 pixels high gives 136 / 17 = 8, so 7 page
			// rows.
			_jurisPageRows = _jurisTable.Height / 17 - 1;
		}

		private void _taxTable_Resize(object sender, System.EventArgs e)
		{
			_taxPageRows = _taxTable.Height / 17 - 1;
		}

		#endregion Resize

		#region Item Change Handlers

		/// <summary>
		/// Changes which items the focused tax applies to. Choosing All outside exceptions mode
		/// clears and disables the tax-list combo and sets the row's TaxList to -1. Any other
		/// choice needs a list: if none exists, it offers to create one and jump to it, or else
		/// reverts to index 0. If the row has no list, the first one is picked.
		/// </summary>
		private void _itemsToTax_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if we don't have a secondary context then we don't need to do anything
			if (!SecCtxt())
				return;

			// Keeps the incoming guard value so the nested index changes below can restore it.
			bool updated = _updateEdit;
			Ixrerio.Data.ProjPLShared.SalesTaxDoc.ItemsToTaxType newType = (Ixrerio.Data.ProjPLShared.SalesTaxDoc.ItemsToTaxType)_itemsToTax.SelectedIndex;

			// If we changed from something = (Almost) all to none
			if (newType == Ixrerio.Data.ProjPLShared.SalesTaxDoc.ItemsToTaxType.All && !_useTaxableDefaults)
			{
				_taxList.Enabled = false;
				_updateEdit = true;
				_taxList.SelectedIndex = -1;
				_updateEdit = updated;
				_taxRow.TaxList = -1;
			}
			else
			{
				// Check to see if there are legal choices
				if (_taxList.Items.Count == 0)
				{
					// On Yes, this creates a new item list, points this tax at it in one undo
					// group, and navigates to the tax list screen with focus requested there. No
					// further handler code runs for this screen.
					if (!_useTaxableDefaults && MessageBoxOld.YesNoQuestion(this, RS.PL_CONTROLS_NO_TAX_AVAIL) == DialogResult.Yes)
					{
						PrepareUndo();
						_ctxt.CloseTemp();
						_lastRes = _plDataMod.AddSTaxItemList(out _ctxt._temp, PLCommon.NEW_TAX_LIST_STR);
						_ctxt.CloseTemp();

						_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetItemsToTax(newType);
						_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetItemList(PLCommon.NEW_TAX_LIST_STR);

						_plDataMod.UndoGroupEnd();

						_plDelegates.Navigate(new PLPath(_plDataMod,
							PLPath.GetTreePath(_plDataMod, ScreenType.STaxList), ScreenType.STaxList));

						TaxLists._focus = true;
						_plDelegates.SetFocusPLScreen();

						return;
					}

					_updateEdit = true;
					// Declined, or in exceptions mode with no choices: the combo goes back to
					// index 0 under _updateEdit, and nothing is written.
					_itemsToTax.SelectedIndex = 0;
					_updateEdit = false;
					return;
				}
				else
				{
					_taxList.Enabled = !_readOnly;
					if (_taxRow.TaxList == -1)
					{
						_updateEdit = false;
						_taxList.SelectedIndex = 0;
						_updateEdit = updated;
						_taxRow.TaxList = 0;
					}
				}
			}

			// if we're not ignoring the event then update the row and set the document to modified
			if (!_updateEdit)
			{
				// Inform the sales tax that we're changing itemsToTax
				PrepareUndo();
				_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetItemsToTax(newType);
				if (newType == Ixrerio.Data.ProjPLShared.SalesTaxDoc.ItemsToTaxType.All && !_useTaxableDefaults)
					_plDataMod.GetSTax(_ctxt._secondary).SetItemList("");

				_plDataMod.UndoGroupEnd();

				_taxRow.ItemsToTax = _itemsToTax.SelectedIndex;
			}
		}

		/// <summary>
		/// Records the key for the backspace handling in _type_TextChanged. Navigation keys are
		/// forwarded to the tax grid, and when the grid handled one, focus returns to the box with
		/// the caret at the end.
		/// </summary>
		private void _type_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_lastTaxKey = e.KeyCode;
			PLCommon.ProcessEPKey(ref e, _taxView, _taxPageRows);
			if (e.Handled)
			{
				((TextBox)sender).Focus();
				((TextBox)sender).SelectionStart = ((TextBox)sender).Text.Length;
			}
		}

		private void Calc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			PLCommon.ProcessEPKey(ref e, _taxView, _taxPageRows);
			if (e.Handled)
			{
				((CalcBox)sender).Focus();
				((CalcBox)sender).SelectAll();
			}
		}

		private void _result_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			PLCommon.ProcessEPKey(ref e, _taxView, _taxPageRows);
			if (e.Handled)
			{
				((TextBox)sender).Focus();
				((TextBox)sender).SelectAll();
			}
		}

		private void Check_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			PLCommon.ProcessEPKey(ref e, _taxView, _taxPageRows);
		}

		/// <summary>
		/// Only Ctrl combinations are forwarded to grid navigation, so plain arrow keys still
		/// change the combo selection.
		/// </summary>
		private void Combo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Control)
				PLCommon.ProcessEPKey(ref e, _taxView, _taxPageRows);
		}

		/// <summary>
		/// Renames the focused tax as the user types. On a duplicate, the data module's alternative
		/// name is used, with one more retry. The box is then rewritten and the part after the
		/// common prefix is selected. Empty text is ignored, so a tax name can never be blanked.
		/// </summary>
		private void _type_TextChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !PrimCtxt() || _type.Text.Length == 0)
				return;

			string alt = "", old = "";
			string newName = _type.Text;

			PrepareUndo();
			_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetType(Xm8State.Translator.SalesTaxDescFromDisplay(newName));
			if (_lastRes != null)
			{
				if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					alt = Xm8State.Translator.SalesTaxDescToDisplay(((DuplicateException)_lastRes._exception).AlternativeCode);
					old = Xm8State.Translator.SalesTaxDescToDisplay(((DuplicateException)_lastRes._exception).OldCode);

					newName = alt;
					// If the clash involves the name accepted on the last keystroke and the key
					// was Backspace, the last _lastTaxSelLength + 1 characters are removed. For a
					// 10-character alternative with a selection length of 2, Remove(7, 3) keeps
					// the first 7 characters.
					if (alt == _lastTax || old == _lastTax)
					{
						if (_lastTaxKey == Keys.Back)
							newName = newName.Remove(newName.Length - (_lastTaxSelLength + 1), _lastTaxSelLength + 1);
					}

					if (newName.Length > 0)
					{
						_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetType(Xm8State.Translator.SalesTaxDescFromDisplay(newName));
						if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate) // Take a second round
						{
							// The second alternative code is already in stored form, so it is set
							// directly and only then converted for display.
							newName = ((DuplicateException)_lastRes._exception).AlternativeCode;
							_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetType(newName);
							newName = Xm8State.Translator.SalesTaxDescToDisplay(newName);
						}
					}
					else
					{
						_lastRes = _plDataMod.GetSTax(_ctxt._secondary).SetType(Xm8State.Translator.SalesTaxDescFromDisplay(alt));
					}

					int i;
					// i ends as the length of the shared prefix. If the box holds Ab and the
					// accepted name is Abc, i is 2, and c becomes the selected text that the next
					// keystroke replaces.
					for (i = 0; i < newName.Length; i++)
					{
						if (i >= _type.Text.Length || _type.Text[i] != newName[i])
							break;
					}

					_updateEdit = true;
					_type.Text = newName;
					_type.SelectionStart = i;
					_type.SelectionLength = newName.Length - i;
					_updateEdit = false;
				}
			}
			_plDataMod.UndoGroupEnd();

			// Update this tax to the new name
			_lastTax = newName;
			_lastTaxSelLength = _type.SelectionLength;

			// RealName holds the stored description, which DelTax and the focused-row handler do
			// not use; they convert Name back instead.
			_taxRow.Name = newName;
			_taxRow.RealName = Xm8State.Translator.SalesTaxDescFromDisplay(newName);
			_taxView.LayoutChanged();
		}

		private void _rate_ValueChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			_plDataMod.GetSTax(_ctxt._secondary).SetRate(_rate.DoubleVal);
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.Rate = _rate.DoubleVal;

			_taxView.LayoutChanged();
		}

		/// <summary>
		/// Evaluates the Base formula in stored form and returns false on any evaluator error,
		/// whatever the dialog outcome. With showMsg, OK in InvalidCalc writes the corrected
		/// formula to the box and the data, and Cancel restores the stored base.
		/// </summary>
		private bool ValidateBase(bool showMsg) // should be called just before leaving base edit box (like in a LostFocus event)
		{
			try
			{
				Evaluator.Calculate(Xm8State.Translator.SalesTaxBaseFromDisplay(_base.Text), _base.EvaluationHandler);
			}
			catch(EvaluatorErrorException e)
			{
				if (showMsg)
				{
					using (InvalidCalc invalid = new InvalidCalc())
					{
						invalid.Initialize(_base.Text, e.ErrorString, _base.EvaluationHandler, _base.VarButtons,
							_base.Formulas, RS.PL_CONTROLS_BASE, Xm8State);
						if (invalid.ShowDialog(this.ParentForm) == DialogResult.OK)
						{
							bool updated = _updateEdit;
							_updateEdit = false;
							_base.Text = invalid.CalcStr;
							_plDataMod.GetSTax(_ctxt._secondary).SetBase(Xm8State.Translator.SalesTaxBaseFromDisplay(_base.Text));
							_updateEdit = updated;
						}
						else
						{
							bool updated = _updateEdit;
							_updateEdit = true;
							_base.Text = Xm8State.Translator.SalesTaxBaseToDisplay(_plDataMod.GetSTax(_ctxt._secondary).Base);
							_updateEdit = updated;
						}
					}
				}
				return (false);
			}
			return(true);
		}

		/// <summary>
		/// Stores the base in stored form and keeps the typed display text in the row, the same
		/// form BuildTaxList shows.
		/// </summary>
		private void _base_ValueChanged(object sender, System.EventArgs e)
		{

			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			_plDataMod.GetSTax(_ctxt._secondary).SetBase(Xm8State.Translator.SalesTaxBaseFromDisplay(_base.Text));
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.Base = _base.Text;

			_taxView.LayoutChanged();
		}

		private void _result_TextChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			_plDataMod.GetSTax(_ctxt._secondary).SetResult(_result.Text);
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.Result = _result.Text;

			_taxView.LayoutChanged();
		}

		/// <summary>
		/// The combo index is cast straight to TaxOPType, so the order of GetTaxOPChoices must
		/// match that enum. The job-type and items combos rely on the same rule for their enums.
		/// </summary>
		private void _taxType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			_plDataMod.GetSTax(_ctxt._secondary).SetTaxOP((Ixrerio.Data.ProjPLShared.SalesTaxDoc.TaxOPType)_taxType.SelectedIndex);
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.TaxType = _taxType.SelectedIndex;

			_taxView.LayoutChanged();
		}

		private void _jobType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			_plDataMod.GetSTax(_ctxt._secondary).SetTaxJobType((Ixrerio.Data.ProjPLShared.SalesTaxDoc.TaxJobType)_jobType.SelectedIndex);
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.JobType = _jobType.SelectedIndex;

			_taxView.LayoutChanged();
		}

		/// <summary>
		/// Stores the selected name as the exceptions name or the item list, depending on the mode,
		/// and keeps the index in the row.
		/// </summary>
		private void _taxList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateEdit || !SecCtxt())
				return;

			PrepareUndo();
			if (_useTaxableDefaults)
				_plDataMod.GetSTax(_ctxt._secondary).SetExceptionsName((string)_taxList.SelectedItem);
			else
				_plDataMod.GetSTax(_ctxt._secondary).SetItemList((string)_taxList.SelectedItem);
			_plDataMod.UndoGroupEnd();

			// Update the row
			_taxRow.TaxList = _taxList.SelectedIndex;

			_taxView.LayoutChanged();
		}

		/// <summary>
		/// Toggles the Default column for the clicked row. Turning it on first clears IsPrimary on
		/// every jurisdiction, in the data and in _jurisList, so at most one is default. Turning it
		/// off clears only the clicked one. Afterwards the primary context is left open on the
		/// clicked jurisdiction.
		/// </summary>
		private void _jurisView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateJuris || _readOnly || !PrimCtxt() || _jurisView.RowCount == 0)
				return;

			// if we're not the left mouse button, get out
			if (e.Button != System.Windows.Forms.MouseButtons.Left)
				return;

			// get the hit information
			DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hit = _jurisView.CalcHitInfo(new System.Drawing.Point(e.X, e.Y));

			// if we're not over a row in the default column, get out
			if (!hit.InRowCell || hit.Column != _jurisDef)
				return;

			// Since we're going to change what the edit is displaying,
			// close the current editor, if there is one, so we don't
			// give a false representation of what's happening.
			_jurisView.CloseEditor();

			Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(hit.RowHandle);
			_ctxt.ClosePrimary();
			PrepareUndo();

			bool newVal = !juris.Default;
			if (newVal)
			{
				// Close temporary context since we use it elsewhere
				_ctxt.CloseTemp();
				// Set all primary flags to false, then set the flag we want by reopening by name
				_lastRes = _plDataMod.OpenJuris(out _ctxt._temp, null, null);
				while (TmpCtxt())
				{
					_plDataMod.GetJuris(_ctxt._temp).SetIsPrimary(false);
					_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
				}
				_ctxt.CloseTemp();
				for (int i = 0; i < _jurisList.Count; i++)
				{
					_jurisList[i].Default = false;
				}
			}

			// Fetch the row and update it
			_lastRes = _plDataMod.OpenJuris(out _ctxt._primary, null, juris.Name);
			if (_lastRes != null || !PrimCtxt())
			{
				_plDataMod.UndoGroupEnd();
				return;
			}

			_plDataMod.GetJuris(_ctxt._primary).SetIsPrimary(newVal);
			_plDataMod.UndoGroupEnd();
			juris.Default = newVal;
			_jurisView.LayoutChanged();
		}

		private void _textEdit_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_lastJurisKey = e.KeyCode;
		}

		/// <summary>
		/// Renames the focused jurisdiction as the name editor changes. Duplicates follow the same
		/// alternative-name, backspace and prefix-selection rules as the tax Type box. The row is
		/// updated under _updateJuris, and the editor is reopened so the selection shows.
		/// </summary>
		private void _textEdit_ValueChanged(object sender, System.EventArgs e)
		{
			// if we don't need to do anything, return out
			if (_updateJuris || !PrimCtxt())
				return;

			Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(_jurisView.FocusedRowHandle);
			DevExpress.XtraEditors.TextEdit edit = (DevExpress.XtraEditors.TextEdit)_jurisView.ActiveEditor;

			if (juris == null || edit == null || edit.Text.Length == 0)
				return;

			string alt = "", old = "";

			// The edit box may have an extra space from a ctrl+c/ctrl+x then ctrl+v
			edit.EditValue = edit.EditValue.ToString().Trim().Replace("|", "");

			// Read back after the cleanup, so the name sent to the data module has no surrounding
			// spaces and no '|' characters.
			string newName = edit.EditValue.ToString();

			PrepareUndo();
			_lastRes = _plDataMod.GetJuris(_ctxt._primary).SetName(newName);
			if (_lastRes != null)
			{
				if (_lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					alt = ((DuplicateException)_lastRes._exception).AlternativeCode;
					old = ((DuplicateException)_lastRes._exception).OldCode;

					newName = alt;
					if (alt == _lastJuris || old == _lastJuris)
					{
						if (_lastJurisKey == Keys.Back)
						{
							newName = newName.Remove(newName.Length - (_lastJurisSelLength + 1), _lastJurisSelLength + 1);
						}
					}
					_lastRes = _plDataMod.GetJuris(_ctxt._primary).SetName(newName);
					if (_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
					{
						newName = ((DuplicateException)_lastRes._exception).AlternativeCode;
						_lastRes = _plDataMod.GetJuris(_ctxt._primary).SetName(newName);
					}

					int i;
					for (i = 0; i < newName.Length; ++i)
					{
						if (i >= edit.Text.Length || edit.Text[i] != newName[i])
							break;
					}

					_updateJuris = true;
					juris.Name = newName;
					_jurisView.LayoutChanged();
					_jurisView.ShowEditor();
					edit.SelectionStart = i;
					edit.SelectionLength = edit.Text.Length - i;
					_updateJuris = false;
				}
			}
			_plDataMod.UndoGroupEnd();

			// Update this jurisdiction to the new name
			_lastJuris = newName;
			// Taken from the editor after any reselection. With no duplicate it is whatever the
			// user currently has selected.
			_lastJurisSelLength = edit.SelectionLength;
		}

		/// <summary>
		/// Edits whether the focused jurisdiction uses separate tax job types, along with their
		/// labels and codes. If turning the setting off is refused, a warning is shown and labels
		/// and codes are left unchanged. The job-type combo is reloaded after OK either way.
		/// </summary>
		private void _taxJobType_Click(object sender, System.EventArgs e)
		{
			if (!PrimCtxt())
			{
				_taxJobType.Enabled = false;
				return;
			}

			Juris_Context context = _plDataMod.GetJuris(_ctxt._primary);
			using (TaxJobType tjt = new TaxJobType())
			{
				tjt.Initialize(context.UseTaxJobType, context.TaxLabel1,
					context.TaxLabel2, context.TaxCode1, context.TaxCode2);
				if (tjt.ShowDialog(ParentForm) == DialogResult.OK)
				{
					_lastRes = context.SetUseTaxJobType(tjt.MultTypes);
					if (_lastRes == null)
					{
						context.SetTaxLabel1(tjt.Tax1);
						context.SetTaxLabel2(tjt.Tax2);
						context.SetTaxCode1(tjt.Code1);
						context.SetTaxCode2(tjt.Code2);
					}
					else
					{
						MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_JOBTYPE_IN_USE);
					}
					SetJobTypes();
					ResetJobTypesForTaxes();
				}
			}
		}

		private void _taxView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
		{
		}

		#endregion Item Change Handlers

		#region State

		/// <summary>
		/// Saves the focused control, the selected and focused jurisdiction names, the focused
		/// jurisdiction column (Default if none) and the selected and focused tax names into the
		/// path, so SetScreenState can restore them.
		/// </summary>
		public override void GetScreenState()
		{
			SalesTaxScrState screenState = new SalesTaxScrState();
			screenState.FocusCtl = PLCommon.GetActiveControl(this).Name;
			PLCommon.GetSelNFocus(_jurisView, _jurisName.FieldName, out screenState.SelJuris, out screenState.FocusJuris);

			if (_jurisView.FocusedColumn != null)
				screenState.JurCol = _jurisView.FocusedColumn.Name;
			else
				screenState.JurCol = _jurisDef.Name;

			PLCommon.GetSelNFocus(_taxView, _taxName.FieldName, out screenState.SelTaxes, out screenState.FocusTax);

			_plPath.ScreenState = screenState;
		}

		/// <summary>
		/// Restores a saved state. State of another type goes to the base class. When RedoKey is
		/// set, every selected key equal to the focused key is replaced by RedoKey, for
		/// jurisdictions or taxes according to RedoPrimary, and RedoKey is cleared so this happens
		/// only once.
		/// </summary>
		public override void SetScreenState()
		{
			if (_plPath.ScreenState == null)
				return;

			if (!(_plPath.ScreenState is SalesTaxScrState))
			{
				base.SetScreenState();
				return;
			}

			SalesTaxScrState screenState = (SalesTaxScrState)_plPath.ScreenState;

			string focusJuris = screenState.FocusJuris;
			string[] selJuris = screenState.SelJuris;
			string focusTax = screenState.FocusTax;
			string[] selTaxes = screenState.SelTaxes;

			// Replace a given key with a new key if it exists in the sel list
			if (screenState.RedoKey != null)
			{
				if (screenState.RedoPrimary && selJuris != null)
				{
					int count = selJuris.Length;
					for (int i = 0; i < count; i++)
					{
						if (selJuris[i] == focusJuris) selJuris[i] = screenState.RedoKey;
					}
					focusJuris = screenState.RedoKey;
				}
				else if (!screenState.RedoPrimary && selTaxes != null)
				{
					int count = selTaxes.Length;
					for (int i = 0; i < count; i++)
					{
						if (selTaxes[i] == focusTax) selTaxes[i] = screenState.RedoKey;
					}
					focusTax = screenState.RedoKey;
				}
				screenState.RedoKey = null;
			}

			PLCommon.SetSelNFocus(_jurisView, _jurisName.FieldName, selJuris, focusJuris);
			_jurisView.FocusedColumn = _jurisView.Columns.ColumnByName(screenState.JurCol);

			// Taxes are rebuilt after the jurisdiction focus is restored, so the saved tax names
			// are matched against the right jurisdiction.
			BuildTaxList();

			PLCommon.SetSelNFocus(_taxView, _taxName.FieldName, selTaxes, focusTax);

			SetFocusControl(screenState.FocusCtl);
		}

		/// <summary>
		/// Builds a state that opens this screen on one jurisdiction and one tax with the tax grid
		/// focused. An empty string leaves that part unset.
		/// </summary>
		public static object CreateScreenState(string juris, string tax)
		{
			SalesTaxScrState ss = new SalesTaxScrState();

			if (juris.Length > 0)
			{
				ss.FocusJuris = juris;
				ss.SelJuris = new string[] { juris };
			}

			if (tax.Length > 0)
			{
				ss.FocusTax = tax;
				ss.SelTaxes = new string[] { tax };
			}

			ss.FocusCtl = "_taxTable";
			ss.JurCol = "_jurisDef";
			return ss;
		}

		#endregion State

		#region Grid Events

		// We don't allow you to remove the name of the juris with any means.
		// Not even thru a grid or spreadsheet
		private void _jurisView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// A blanked jurisdiction name is put back to the last accepted name.
			if (e.Column == _jurisName)
			{
				Jurisdiction juris = (Jurisdiction)_jurisView.GetRow(e.RowHandle);

				if (juris.Name.Length == 0)
				{
					juris.Name = _lastJuris;
					_jurisView.LayoutChanged();
				}
			}
		}

		#endregion Grid Events

		#region Up/Down Buttons

		private void _upBtn_Click(object sender, System.EventArgs e)
		{
			ChangeTaxOrder(true);
		}

		private void _downBtn_Click(object sender, System.EventArgs e)
		{
			ChangeTaxOrder(false);
		}

		/// <summary>
		/// Moves the focused tax by one place. Order is 1-based, and the target is passed as a
		/// 0-based index. Order 3 moving up gives 1, and order 2 moving down gives 2. A target
		/// below 0 or past Count - 1 is ignored. The data module may adjust the index, and that
		/// value is then used to refocus the rebuilt grid.
		/// </summary>
		private void ChangeTaxOrder(bool up)
		{
			// Guard
			if (!SecCtxt() || _taxRow == null)
				return;

			int currOrder = _taxRow.Order;

			// Validate
			if (up) currOrder -= 2;
			if (currOrder < 0 || currOrder > _taxesList.Count - 1)
				return;

			PrepareUndo();

			// Main operation
			_plDataMod.GetJuris(_ctxt._primary).SetSalesTaxOrder(_taxRow.Name, ref currOrder);

			_plDataMod.UndoGroupEnd();

			// Update UI
			BuildTaxList();
			// BuildTaxList numbers rows in stored order, so the index returned in currOrder is
			// also the row handle of the moved tax.
			_taxView.FocusedRowHandle = currOrder;
			_taxView.ClearSelection();
			_taxView.SelectRow(currOrder);
		}
	
		#endregion Up/Down Buttons
    }
}
