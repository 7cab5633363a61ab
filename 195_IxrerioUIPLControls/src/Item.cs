/*
 * Edits one price-list record, either a heading or an item, by loading it from `_plDataMod` into
 * the screen's controls and writing each user change back through setters on the open context.
 * `Initialize` sets up the calculator, graphic box and tag pages, then `Init` either starts add
 * mode or calls `GetFreshData`, which opens `_ctxt._current` through `SetCurrCtxt` and fills every
 * control. In add mode, typing into the heading, category, labor minimum or selector calls
 * `CreateItm`, which adds the record and then reloads the screen as an ordinary edit. The fields
 * `_updating`, `_ctxt`, `_plPath` and the `_last*` values are shared by all handlers. `_updating`
 * stops handlers from writing back while code fills controls, and the `_last*` values let a
 * refused change be reverted. Each handler that writes to the model calls `PrepareUndo` first.
 * Activity rows navigate to the activity screens through `_plDelegates`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Persistent;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Core.Sys.Drawing;
using Core.UI;
using Core.UI.Reporting;
using Core.UI.Extended;
using Sketch.Interface;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.PLData;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.CovLoss.Model;
using Ixrerio.MP.CovLoss.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.PL.Model;
using Ixrerio.MP.PL.Presenter;
using Ixrerio.Rpt.PLAB;
using Ixrerio.UI.Global;
using Ixrerio.UI.PrintLib;
using Ixrerio.UI.ProjPLShared;

namespace Ixrerio.UI.PLControls
{
	/// <summary>
	/// Screen control for a heading or an item. It relies on the inherited `_ctxt`, `_plDataMod`,
	/// `_plPath`, `_readOnly`, `CurrCtxt`, `TmpCtxt` and `PrepareUndo` for all access to the model.
	/// </summary>
	public class Item : PLScreen
	{
		/// <summary>
		/// Sentinel key meaning no labor minimum group is chosen. `RefreshLaborMinGroups` adds it
		/// as its own lookup row with an empty ID, `FindLabMinCodeFromID` returns it for empty or
		/// unmatched IDs, and `GetLabMin` passes it through unchanged with `isDef` false.
		/// </summary>
		private const string NO_LAB_MIN_SELECTED = "{None}";
		public delegate void ItmAddedDelegate(string name);

		/// <summary>
		/// Used by `_actView_CustomDrawCell`: red text marks an unused activity row, and green
		/// marks a hard cost, market or unit price cell whose `*Differs` flag is set.
		/// </summary>
		public static Color COLOR_UNUSED = Color.Red;
		public static Color COLOR_DIFFER = Color.Green;

		/// <summary>
		/// Callback given to `Initialize`. `CreateItm` invokes it with the new item or heading code
		/// only after a successful add. It may be null, so it is called with `?.`.
		/// </summary>
		private ItmAddedDelegate ItmAdded;
		private bool _isMetric;
		private bool _isHeading;
		private bool _addMode;
		/// <summary>
		/// Link kinds passed to the links view in `CreateTagPages`, which restricts the Links tab
		/// to these two entries.
		/// </summary>
		private List<string> _linkFilter = new List<string>(new [] { "PLSIM", "PLREL" });
		/// <summary>
		/// `_dsLabs` is the list bound to the labor minimum lookup. `_labs` indexes the same row
		/// objects by labor minimum key. The entry under "" is the default row, whose code and
		/// description `GetFreshData` rewrites for each record.
		/// </summary>
		private List<SmLabMin> _dsLabs = new List<SmLabMin>();
		private SysSortedList<string, SmLabMin> _labs =
			new SysSortedList<string, SmLabMin>();
		/// <summary>
		/// Unit rows bound to the `_unit` lookup, plus the same rows keyed by stored unit code. The
		/// "" entry is the default row that shows the inherited unit.
		/// </summary>
		private List<Unit> _dsUnits = new List<Unit>();
		private SysSortedList<string, Unit> _units =
			new SysSortedList<string, Unit>();
		/// <summary>
		/// Category rows bound to the `_category` lookup, plus the same rows keyed by stored
		/// category code. The "" entry is the default row, prefixed with `PLConst.Def`.
		/// </summary>
		private List<SmCat> _dsCats = new List<SmCat>();
		private SysSortedList<string, SmCat> _cats =
			new SysSortedList<string, SmCat>();
		/// <summary>
		/// Last category and labor minimum values the screen accepted. Change handlers compare
		/// against them to skip events that change nothing, and write them back into the lookup
		/// when a change is refused.
		/// </summary>
		private string _lastCat = "";
		private string _lastLabMin = "";
		/// <summary>
		/// `_actList` holds the rows for non-calculated activities shown in `_actTable`.
		/// `_actFList` holds the rows for calculated activities shown in `_actFTable`.
		/// `FillActTable` rebuilds both.
		/// </summary>
		private List<ActivityRow> _actList;
		private List<ActivityRow> _actFList;
		/// <summary>
		/// `_defCalcStr` is the default-calculation radio button's original caption, captured once
		/// in `Initialize` and used by `BuildCalcStr` as the prefix. `_lastCalcStr` keeps the
		/// entered formula while "use default" is selected, so switching back restores it.
		/// </summary>
		private string _defCalcStr;
		private string _lastCalcStr;
		/// <summary>
		/// True while code, not the user, is changing control values. Every change handler returns
		/// early on it, so filling the screen neither writes to the model nor pushes undo.
		/// </summary>
		private bool _updating;
		/// <summary>
		/// State of the heading box recorded by `_heading_KeyDown` and `_Heading_TextChanged`.
		/// Duplicate-name handling uses it to trim a suggested name when the user was backspacing.
		/// </summary>
		private string _lastHead;
		private Keys _lastHeadKey;
		private int _lastHeadSelLength;
		private ElementHost _ehLinksHost;
		private ElementHost _ehTagsHost;

		/// <summary>
		/// Same as the heading state above, but for the selector box, used by
		/// `_selector_TextChanged`.
		/// </summary>
		private string _lastSel;
		private Keys _lastSelKey;
		private int _lastSelSelLength;
		private System.ComponentModel.IContainer components;
		private Label _title;
		private Label _headingLbl;
		private TextBox _heading;
		private LinkLabel _categoryLbl;
		private LookUpEdit _category;
		private Label _descriptionLbl;
		private TextBox _descEdit;
		private NoFlickerGroupBox _priceAttrib;
		private ComboBox _usage;
		private ComboBox _tax;
		private ComboBox _onp;
		private Label _taxLbl;
		private Label _usageLbl;
		private Label _onpLbl;
		private NoFlickerGroupBox _calcGrp;
		private LinkLabel _unitLbl;
		private RadioButton _defCalc;
		private Label _selectorLbl;
		private TextBox _selector;
		private SmartComboBox _defAct;
		private Label _defActLbl;
		private LookUpEdit _unit;
		private TabControl _itemTabs;
		private TabPage _actPriceTable;
		private TabPage _graphic;
		private DevExpress.XtraGrid.GridControl _actTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _actView;
		private Button _actDel;
		private Button _actEdit;
		private GridColumn Symbol;
		private GridColumn Description;
		private GridColumn Link;
		private GridColumn HardCost;
		private GridColumn Market;
		private GridColumn UnitPrice;
		private RadioButton _enterCalc;
		private CalcBox _calc;
		private DevExpress.XtraGrid.GridControl _actFTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _actFView;
		private GridColumn _fSymbol;
		private GridColumn _fActivity;
		private GridColumn _fLink;
		private GridColumn _fHardCost;
		private GridColumn _fMarket;
		private GridColumn _fUnitPrice;
		private NoFlickerGroupBox _depGrp;
		private CheckBox _defDep;
		private CalcBox _lifeExpectancy;
		private CalcBox _depMax;
		private Label _lifeExpectancyLbl;
		private TabPage _tabSketch;
		private Label _depMaxLbl;
		private PictureBox _sktGraphic;
		private SketchOptionEditor _sketchOptions;
		private Label _invalidCalcLbl;
		private CheckBox _chkXVACV;
		private RadioButton _xm8GraphicRB;
		private RadioButton _customGraphicRB;
		private GraphicBox _graphicBox;
		private CheckBox _ignorePrint;
		private LinkLabel _labMinGrpLbl;
		private LookUpEdit _laborMinGroup;
		private NumericUpDown _udSearchFactor;
		private Label _lblSearchFactor;
		private TabPage _tabLinks;
		private TabPage _tabTags;
		private TagCollectionModel _tagsModel;
		private Button button1;

		/// <summary>
		/// `LanguageReplacer` runs after `InitializeComponent` so that every designer control
		/// already exists when its text is replaced.
		/// </summary>
		public Item()
		{
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Hooks the base screen's grid mouse handlers to the activity grid. The
		/// calculated-activity grid gets no such handlers.
		/// </summary>
		protected override void SetInheritedEvents()
		{
			_actTable.MouseUp			+= Grid_MouseUp;
			_actTable.MouseMove			+= Grid_MouseMove;
			_actTable.MouseDown			+= Grid_MouseDown;
		}

		/// <summary>
		/// Must be called once before the screen is used. It configures the controls that depend on
		/// `xm8State`, removes tabs for features that are not available, and finishes with
		/// `Init(false)` to load combos and data.
		/// </summary>
		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates,
			[NotNull] IXm8State xm8State, bool add, ItmAddedDelegate itmAddDel)
		{
			base.Initialize(plDataMod, plPath, plDelegates, xm8State);

			// The metric flag selects the calculator's variable buttons here and the sketch option
			// units in `LoadSketchProps`.
			_isMetric =  xm8State.IsGlobalVersion;
			SetColumnHeadings();
			CalculatorData.Formulas curForms =
				Ixrerio.Data.ProjPLShared.Calculator.Formulas;
			// Formula shortcuts are offered only when the `CalcFormulas` feature is available;
			// otherwise the calculator gets null.
			var fRecs = xm8State.IsAvailable(
				AvailableEnum.CalcFormulas) ?
				Xm8State.Translator.CalcFormulaListToDisplay(curForms) : null;

			var varBtns = Ixrerio.Data.ProjPLShared.Calculator.GetVarButtons(_isMetric,
				xm8State.IsAvailable(AvailableEnum.GrossLivingArea));
			ItmAdded = itmAddDel;

			_addMode = add;
			_calc.Text = "";
			// The same syntax-check handler is used later by `ValidateCalc` and the
			// invalid-calculation dialog, so formulas are checked the same way on the screen and
			// in the dialog.
			_calc.EvaluationHandler = new CalcSyntaxCheckHandler();
			_calc.VarButtons = Xm8State.Translator.VarButtonsToDisplay(varBtns);
			_calc.Formulas = fRecs;
			_calc.MaxLength = 80;

			// The graphic box needs the data model before its change event is subscribed.
			// `_graphicBox_DefinitionGraphicChanged` stores user edits to the open record.
			_graphicBox.Initialize(_plDataMod, Xm8State, false);
			_graphicBox.DefinitionGraphicChanged += _graphicBox_DefinitionGraphicChanged;

			// Without the `XactLinks` feature the Links and Tags tabs are removed and `_tagsModel`
			// stays null, which is why later code checks it for null before use.
			if (!xm8State.IsAvailable(AvailableEnum.XactLinks))
			{
				if(_tabTags != null)
					_itemTabs.TabPages.Remove(_tabTags);
				if(_tabLinks != null)
					_itemTabs.TabPages.Remove(_tabLinks);
			}
			else
				CreateTagPages();

			_selector.MaxLength = 10;
			_defCalcStr = _defCalc.Text;
			_lastCalcStr = "";
			// The activity lists must exist before `Init`, because `ClearFields` and
			// `FillActTable` clear and refill them.
			_actList = new List<ActivityRow>();
			_actFList = new List<ActivityRow>();
			// In the `PL_EWD2_STYLE` layout the O&P label gets a resource text and the usage combo
			// and its label are hidden.
			if (xm8State.IsAvailable(AvailableEnum.PL_EWD2_STYLE))
			{
				_onpLbl.Text = RS.EWD2_M_M;
				_usage.Visible = false;
				_usageLbl.Visible = false;
			}
			SetMaxes();
			SetReadOnly();
			// Called with false so that `SetCombos` fills the lookups and combos once. Later calls
			// from `SwitchItm` reuse them.
			Init(false);

			// The sketch tab starts out removed when the `Sketch` feature is unavailable.
			// `GetFreshData` adds it back for items only when the feature is available.
			if (!xm8State.IsAvailable(AvailableEnum.Sketch))
				_itemTabs.Controls.Remove(_tabSketch);

			// Remove dependency settings from table and remodeler when new flag is not present.
			if (BuildType.IsRemodeler(BuildType.Product) ||
				(!string.IsNullOrEmpty(xm8State.ProfileCode) &&
				!xm8State.IsAvailable(AvailableEnum.PL_ITEM_DEPENDENCIES)))
				_depGrp.Hide();

			// The labor minimum group controls are hidden when the price list's LCM type is
			// `BSCOnly`.
			_labMinGrpLbl.Visible = _laborMinGroup.Visible =
				!(_plDataMod.PL.PLDoc.PLInfo.LcmUsed == PLInfoDoc.LCMType.BSCOnly);
		}

		/// <summary>
		/// Replaces the designer's captions with resource strings. The lookup columns are found by
		/// field name, so these keys must match the `FieldName` values set in
		/// `InitializeComponent`.
		/// </summary>
		private void SetColumnHeadings()
		{
			Symbol.Caption = RS.PLC_CH_SYMBOL;
			Description.Caption = RS.PLC_CH_DESC;
			HardCost.Caption = RS.PLC_CH_HARD_COST;
			Market.Caption = RS.PLC_CH_MARKET_CONDITIONS;
			UnitPrice.Caption = RS.PLC_CH_UNTAXED_UP;
			_category.Properties.LookUpData.ListFields["CatCode"].Caption = RS.PLC_CH_CODE;
			_category.Properties.LookUpData.ListFields["Description"].Caption = RS.PLC_CH_DESC;
			_unit.Properties.LookUpData.ListFields["Code"].Caption = RS.PLC_CH_CODE;
			_unit.Properties.LookUpData.ListFields["Desc"].Caption = RS.PLC_CH_DESC;
			_laborMinGroup.Properties.LookUpData.ListFields["Key"].Caption = RS.PLC_CH_CODE;
			_laborMinGroup.Properties.LookUpData.ListFields["Description"].Caption = RS.PLC_CH_DESC;
		}

		/// <summary>
		/// Mirrors `_readOnly` onto every editor. The lookups also get the read-only style
		/// controller. The method ends with `SetActBtnState` because whether the activity buttons
		/// are enabled depends on `_readOnly`.
		/// </summary>
		public override void SetReadOnly()
		{
			base.SetReadOnly();

			_heading.ReadOnly = _readOnly;
			_category.Properties.ReadOnly = _readOnly;
			_category.Properties.StyleController = _readOnly ? _devROStyle : null;
			_selector.ReadOnly = _readOnly;
			_defAct.ReadOnly = _readOnly;
			_descEdit.ReadOnly = _readOnly;
			_onp.Enabled = !_readOnly;
			_tax.Enabled = !_readOnly;
			_usage.Enabled = !_readOnly;
			_defCalc.Enabled = !_readOnly;
			_enterCalc.Enabled = !_readOnly;
			_calc.ReadOnly = _readOnly;
			_unit.Properties.ReadOnly = _readOnly;
			_unit.Properties.StyleController = _readOnly ? _devROStyle : null;
			_defDep.Enabled = !_readOnly;
			_lifeExpectancy.Enabled = !_readOnly;
			_depMax.Enabled = !_readOnly;
			_ignorePrint.Enabled = !_readOnly;
			_udSearchFactor.Enabled = !_readOnly;
			_lblSearchFactor.Enabled = !_readOnly;
			_graphicBox.ReadOnly = _readOnly;
			_customGraphicRB.Enabled = !_readOnly;
			_xm8GraphicRB.Enabled = !_readOnly;
			_laborMinGroup.Properties.ReadOnly = _readOnly;
			_laborMinGroup.Properties.StyleController = _readOnly ? _devROStyle : null;
			_sketchOptions.ReadOnly = _readOnly;
			
			SetActBtnState();
		}

		/// <summary>
		/// Builds one tags model and presenter that are shared by the WPF Links and Tags views,
		/// each placed in an `ElementHost`. A non-null `_tagsModel` means this already ran, so a
		/// second call only logs and returns.
		/// </summary>
		private void CreateTagPages()
		{
			if(_tagsModel != null)
			{
				Log.WriteLog(LogLevel.Error, "Failed to dispose of element hosts before re-instantiating");
				return;
			}

			_tagsModel = new TagCollectionModel(_plDataMod.PL, null, _readOnly);
			// The model calls `SaveItemTags` before it saves tags, which lets this screen refuse
			// the save or push undo first.
			_tagsModel.PreSaveTags = SaveItemTags;

			var tagsPresenter = new TagCollectionPresenter(_tagsModel);

			_ehLinksHost = new ElementHost();
			_ehLinksHost.Dock = DockStyle.Fill;
			_ehLinksHost.ImeMode = ImeMode.NoControl;
			_ehLinksHost.Name = "_ehLinksHost";
			// The hosts are created even when a tab page is null; they are then only left without
			// a parent.
			if (_tabLinks != null)
			{
				_tabLinks.SuspendLayout();
				_tabLinks.Controls.Add(_ehLinksHost);
				_tabLinks.ResumeLayout(false);
			}

			_ehTagsHost = new ElementHost();
			_ehTagsHost.Dock = DockStyle.Fill;
			_ehTagsHost.ImeMode = ImeMode.NoControl;
			_ehTagsHost.Name = "_ehLinksHost";
			if (_tabTags != null)
			{
				_tabTags.SuspendLayout();
				_tabTags.Controls.Add(_ehTagsHost);
				_tabTags.ResumeLayout(false);
			}

			var linksView = new LinkContainerView();
			_ehLinksHost.Child = linksView;
			// The links view also receives `_linkFilter`, so it shows only those link kinds.
			linksView.Initialize(tagsPresenter, _linkFilter);

			var tagsView = new TagContainerView();
			_ehTagsHost.Child = tagsView;
			tagsView.Initialize(tagsPresenter);

			// The presenter is told it is initialized only after both views are attached to it.
			tagsPresenter.Initialized();
		}

		/// <summary>
		/// Returning false cancels a tag save while controls are being filled, when no record is
		/// open, or on a heading; otherwise undo is pushed before the model saves.
		/// </summary>
		private bool SaveItemTags()
		{
			if(_updating || !CurrCtxt() || _isHeading)
				return false;

			PrepareUndo();
			return true;
		}

		/// <summary>
		/// A record that is open gets its calculation validated, with a dialog if needed, before
		/// the base class decides whether the screen may close.
		/// </summary>
		public override bool WillClose()
		{
			if (CurrCtxt())
			{
				ValidateCalc(true);
			}

			return base.WillClose();
		}

		/// <summary>
		/// Printing uses the priced activity grid as the main view and the calculated activity grid
		/// as the secondary view.
		/// </summary>
		protected override void DoPrintGridChanges()
		{
			base.DoPrintGridChanges ();

			_gridPrinting.GridView = _actView;
			_gridPrinting.SecondaryView = _actFView;
		}

		// <summary>
		// Sets the maximum characters that can be entered for controls which have a
		// restriction that cannot normally be set from the designer.
		// </summary>
		private void SetMaxes()
		{
			_heading.MaxLength = 30;
			_selector.MaxLength = 10;
			_descEdit.MaxLength = 256;
		}

		/// <summary>
		/// Sets the heading/item mode from the path's screen type and shows the matching controls.
		/// Combos are loaded only when `switching` is false. Add mode stops after preparing an
		/// empty form; otherwise controls are re-enabled and the record is loaded.
		/// </summary>
		private void Init(bool switching)
		{
			_isHeading = _plPath.ScrType == ScreenType.Header;
			SetVis();
			if(!switching)
				SetCombos();
			if(_addMode)
			{
				InitAddMode();
				return;
			}
			PLCommon.EnableControls(Controls, true);
			SetReadOnly();
			GetFreshData();
		}

		/// <summary>
		/// Prepares an empty form for a new record. All controls are disabled, and each caller
		/// enables only the fields allowed first. The default category and labor minimum rows are
		/// filled from the parent heading so that "use default" shows what the new record would
		/// inherit.
		/// </summary>
		private void InitAddMode()
		{
			PLCommon.EnableControls(Controls, false);
			ClearFields();
			SmCat smCat;
			// The "" default rows may not exist yet, so they are created here and added to both
			// the keyed map and the bound list.
			if (!_cats.TryGetValue("", out smCat))
			{
				smCat = new SmCat();
				_cats.Add("", smCat);
				_dsCats.Add(smCat);
			}
			SmLabMin smLabMin;
			if (!_labs.TryGetValue("", out smLabMin))
			{
				smLabMin = new SmLabMin();
				_labs.Add("", smLabMin);
				_dsLabs.Add(smLabMin);
			}
			var cat = "";
			var desc = "";
			string labGrp;
			string labMinKey = "";
			var labMinDesc = "";
			if (_isHeading)
			{
				_headingLbl.Enabled = true;
				_heading.Enabled = true;
				// Opens the parent heading named by `_plPath` into the temporary context. If this
				// fails, `cat`, `desc`, `labMinKey` and `labMinDesc` stay empty.
				_lastRes = _plDataMod.OpenHdr(out _ctxt._temp, null, _plPath.HdrChain, _plPath.Key);
				if (_lastRes == null && TmpCtxt())
				{
					Hdr_Context hdrCtx = _plDataMod.GetHdr(_ctxt._temp);
					cat = hdrCtx.Cat;
					CategoryDoc catDoc;
					if (_plDataMod.PL.PLDoc.Categories.Get(cat, out catDoc))
						desc = catDoc.Desc;
					labGrp = hdrCtx.LabMinGrp;
					labMinKey = FindLabMinCodeFromID(labGrp);
					PlMinimumDoc plMinDoc;
					if (_plDataMod.PL.PLDoc.Minimums.Get(labMinKey, out plMinDoc))
						labMinDesc = plMinDoc.Description;
				}
			}
			else
			{
				// For a new item, category and labor minimum are the first editable fields (unless
				// read-only). For a new heading, the heading box is enabled instead.
				_category.Enabled = !_readOnly;
				_laborMinGroup.Enabled = !_readOnly;
				_lastRes = _plDataMod.OpenHdr(out _ctxt._temp, null, _plPath.HdrChain, _plPath.Key);
				if (_lastRes == null && TmpCtxt())
				{
					Hdr_Context hdrCtx = _plDataMod.GetHdr(_ctxt._temp);
					cat = hdrCtx.Cat;
					CategoryDoc catDoc;
					if (_plDataMod.PL.PLDoc.Categories.Get(cat, out catDoc))
						desc = catDoc.Desc;
					labGrp = hdrCtx.LabMinGrp;
					labMinKey = FindLabMinCodeFromID(labGrp);
					PlMinimumDoc plMinDoc;
					if (_plDataMod.PL.PLDoc.Minimums.Get(labMinKey, out plMinDoc))
						labMinDesc = plMinDoc.Description;
				}
			}
			// The `PLConst.Def` prefix is what `GetCat` and `GetLabMin` later test to treat a
			// selection as "use default". For example, an inherited category "ABC" gives the
			// default row code `PLConst.Def` + "ABC".
			smCat.CatCode = PLConst.Def + cat;
			smCat.Description = desc;
			smLabMin.LbrMinCat = PLConst.Def + labMinKey;
			smLabMin.Description = labMinDesc;
			// The temporary context is closed whether or not the parent heading was opened.
			_ctxt.CloseTemp();
			_actTable.Text = "";
			_actFTable.Text = "";
		}

		/// <summary>
		/// Same as the two-argument form with `add` false, which loads an existing record.
		/// </summary>
		public void SwitchItm(PLPath path)
		{
			SwitchItm(path, false);
		}

		/// <summary>
		/// Points the screen at another record. Every open context is closed first so that
		/// `GetFreshData` opens the new one. `_restoreState` asks `CheckRestoreScreenState` to
		/// reapply the saved screen state afterwards.
		/// </summary>
		public void SwitchItm(PLPath path, bool add)
		{
			_addMode = add;
			_plPath = path;
			_ctxt.CloseAll();
			_restoreState = true;
			Init(true);
		}

		/// <summary>
		/// Clears every field under `_updating`, so the `TextChanged` and `ValueChanged` handlers
		/// fired by the clearing write nothing to the model.
		/// </summary>
		private void ClearFields()
		{
			_updating = true;
			_heading.Text = "";
			SetTitle();
			_category.Properties.LookUpData.KeyValue = null;
			_laborMinGroup.Properties.LookUpData.KeyValue = null;
			_selector.Text = "";
			_descEdit.Text = "";
			_onp.SelectedIndex = 0;
			_tax.SelectedIndex = 0;
			_usage.SelectedIndex = 0;
			_defAct.SelectedIndex = 0;
			_unit.Properties.LookUpData.KeyValue = null;
			_calc.Text = "";
			_graphicBox.Clear();
			_actList.Clear();
			_actFList.Clear();
			_actTable.RefreshDataSource();
			_actFTable.RefreshDataSource();
			_updating = false;
		}

		/// <summary>
		/// Loads the open record into the controls. It does nothing in add mode. If no record is
		/// open, it opens one from `_plPath`; if that also fails, it returns and leaves the
		/// controls as they were.
		/// </summary>
		public override void GetFreshData()
		{
			if (_addMode)
			{
				return;
			}

			if (!CurrCtxt())
			{
				SetCurrCtxt();
				if (!CurrCtxt())
				{
					return;
				}
			}
			_updating = true;
			int intDef;
			int intCur;
			string[] vals;

			if (_isHeading)
			{
				// Header branch. Headings have no selector and no search factor or sketch, and
				// their category is shown by its heading name.
				var hdrCtx = _plDataMod.GetHdr(_ctxt._current);
				_heading.Text = Xm8State.Translator.CatCodeToDisplay(hdrCtx.Name);
				SetTitle();
				SmCat comboVal = _cats[""];
				// Rewrites the "" default category row to show the inherited category. An empty
				// default shows `PLConst.Def` alone with no description.
				comboVal.CatCode = hdrCtx.CatDefault == "" ? PLConst.Def : PLConst.Def + Xm8State.Translator.CatCodeToDisplay(hdrCtx.CatDefault);
				comboVal.Description = hdrCtx.CatDefault == "" ? "" : _cats[hdrCtx.CatDefault].Description;
				_category.Properties.LookUpData.KeyValue = hdrCtx.CatIsDefault? comboVal.CatCode : Xm8State.Translator.CatCodeToDisplay(hdrCtx.Cat);
				_selector.Text = "";
				_descEdit.Text = hdrCtx.Desc; 
				// Each tri-state combo is filled the same way. First the default entry's index and
				// the index of the concrete entry equal to the default value are found. The
				// default entry's text is then set to `PLConst.Def` plus that concrete entry's
				// text. Finally either the default entry or the record's own value is selected.
				// For example, if the default is index 0 and the inherited value sits at index 2
				// with text "X", item 0 becomes `PLConst.Def` + "X".
				_plDataMod.LookupOPIndex(true,	hdrCtx.OPableDefault, out intDef);
				_plDataMod.LookupOPIndex(false,	hdrCtx.OPableDefault, out intCur);
				_onp.Items[intDef] = PLConst.Def + _onp.Items[intCur];
				_plDataMod.LookupOPIndex(hdrCtx.OPableIsDefault, hdrCtx.OPable, out intCur);
				_onp.SelectedIndex = intCur;
				_plDataMod.LookupTaxTypeIndex(true, hdrCtx.TaxableDefault, out intDef);
				_plDataMod.LookupTaxTypeIndex(false, hdrCtx.TaxableDefault, out intCur);
				_tax.Items[intDef] = PLConst.Def + _tax.Items[intCur];
				_plDataMod.LookupTaxTypeIndex(hdrCtx.TaxableIsDefault, hdrCtx.Taxable, out intCur);
				_tax.SelectedIndex = intCur;
				_plDataMod.LookupCoverageIndex(true, hdrCtx.CoverageDefault, out intDef);
				_plDataMod.LookupCoverageIndex(false, hdrCtx.CoverageDefault, out intCur);
				_usage.Items[intDef] = PLConst.Def + _usage.Items[intCur];
				_plDataMod.LookupCoverageIndex(hdrCtx.CoverageIsDefault, hdrCtx.Coverage, out intCur);
				_usage.SelectedIndex = intCur;
				_plDataMod.LookupDefActIndex(true, hdrCtx.DefActDefault, out intDef);
				_plDataMod.LookupDefActIndex(false, hdrCtx.DefActDefault, out intCur);
				// The default activity uses a two-column row: the code with the `PLConst.Def`
				// prefix, and the description of the activity that is inherited.
				_defAct.GetDataRow(intCur, out vals);
				_defAct.SetDataRow(intDef, new string[2] { PLConst.Def+vals[0], Xm8State.Translator.ActDescToDisplay(hdrCtx.DefAct, Act.GetActivityDescription(vals[0]))} );
				_plDataMod.LookupDefActIndex(hdrCtx.DefActIsDefault, hdrCtx.DefAct, out intCur);
				_defAct.SelectedIndex = intCur;
				// The default unit row copies its description from `_units` only when the
				// inherited code is one of the loaded units.
				Unit comboUnitVal = _units[""];
				if(hdrCtx.UnitDefault == "")
				{
					comboUnitVal.Code = PLConst.Def;
					comboUnitVal.Desc = "";
				}
				else
				{
					var unit = hdrCtx.UnitDefault;
					comboUnitVal.Code = PLConst.Def + Xm8State.Translator.UnitCodeToDisplay(unit);
					if (_units.TryGetValue(hdrCtx.UnitDefault, out Unit units))
						comboUnitVal.Desc = units.Desc;
				}

				var unitVal = hdrCtx.Unit;
				_unit.Properties.LookUpData.KeyValue = hdrCtx.UnitIsDefault ? comboUnitVal.Code :
					Xm8State.Translator.UnitCodeToDisplay(unitVal);

				var calc = hdrCtx.CalcDefault;
				// The default radio's caption shows the inherited formula, for example "Use
				// &Default (…)".
				_defCalc.Text = BuildCalcStr(Xm8State.Translator.CalcToDisplay(calc));
				if(hdrCtx.CalcIsDefault)
				{	
					_defCalc.Checked = true;
					_calc.Enabled = false;
					_calc.Text = "";
				}
				else
				{
					_enterCalc.Checked = true;
					_calc.Enabled = true;
					calc = hdrCtx.Calc;
					_calc.Text = Xm8State.Translator.CalcToDisplay(calc);
				}
				// With inherited depreciation, the boxes show the default values and are locked.
				// Otherwise they show the record's own values and are editable.
				if (hdrCtx.LifeExpectancyIsDefault)
				{
					_defDep.Checked = true;
					_lifeExpectancy.ReadOnly = true;
					_depMax.ReadOnly = true;

					_lifeExpectancy.DoubleVal = hdrCtx.LifeExpectancyDefault;
					_depMax.DoubleVal = hdrCtx.MaxDeprecPercentDefault;
				}
				else
				{
					_defDep.Checked = false;
					_lifeExpectancy.ReadOnly = false;
					_depMax.ReadOnly = false;

					_lifeExpectancy.DoubleVal = hdrCtx.LifeExpectancy;
					_depMax.DoubleVal = hdrCtx.MaxDeprecPercent;
				}
				_chkXVACV.Checked = hdrCtx.XVACV;

				DefinitionGraphic definitionGraphic = hdrCtx.ItemDefinitionGraphic;

				_graphicBox.DefinitionGraphic = definitionGraphic;

				// The radio button follows where the stored graphic comes from. Setting it during
				// `_updating` makes `GraphicRBCheckedChanged` return without changing anything.
				if (definitionGraphic.GraphicSource == GraphicSource.Custom)
					_customGraphicRB.Checked = true;
				else
					_xm8GraphicRB.Checked = true;
				// Headings never show the sketch tab. `SetSktGraphic(null)` also disposes the icon
				// left from an item.
				_itemTabs.Controls.Remove(_tabSketch);
				SetSktGraphic(null);

				_lblSearchFactor.Visible = false;
				_udSearchFactor.Visible = false;

				// Link and tag editing is disabled for headings; the tags model is also cleared
				// below.
				_tabTags.Enabled = false;
				_tabLinks.Enabled = false;
				SmLabMin comboLabMinVal = _labs[""];
				// A heading with no inherited labor minimum shows a bare `PLConst.Def` default
				// row. Its description comes from `_labs` only when that ID is also a key there.
				if (hdrCtx.LabMinGrpDefault == "")
				{
					comboLabMinVal.LbrMinCat = PLConst.Def;
					comboLabMinVal.Description = "";
				}
				else
				{
					comboLabMinVal.LbrMinCat = PLConst.Def + FindLabMinCodeFromID(hdrCtx.LabMinGrpDefault);
					comboLabMinVal.Description =
						_labs.ContainsKey(hdrCtx.LabMinGrpDefault) ?
						_labs[hdrCtx.LabMinGrpDefault].Description : "";
				}
				_laborMinGroup.Properties.LookUpData.KeyValue = FindLabMinCodeFromID(hdrCtx.LabMinGrp);
				if(_tagsModel != null)
					_tagsModel.Item = null;
			}
			else
			{
				// Item branch. It mirrors the heading branch but uses the translator's
				// item-specific conversions, which take the category and selector, for the
				// selector and description.
				var itmCtx = _plDataMod.GetItm(_ctxt._current);
				_heading.Text = "";
				SetTitle();
				SmCat comboVal = _cats[""];
				comboVal.CatCode = itmCtx.CatDefault == "" ? PLConst.Def : PLConst.Def + Xm8State.Translator.CatCodeToDisplay(itmCtx.CatDefault);
				comboVal.Description = itmCtx.CatDefault == "" ? "" : _cats[itmCtx.CatDefault].Description;
				_category.Properties.LookUpData.KeyValue = itmCtx.CatIsDefault ? comboVal.CatCode : Xm8State.Translator.CatCodeToDisplay(itmCtx.Cat);
				_selector.Text = Xm8State.Translator.SelCodeToDisplay(itmCtx.Cat, itmCtx.Sel);
				_descEdit.Text = Xm8State.Translator.ItemDescToDisplay(itmCtx.Cat, itmCtx.Sel, itmCtx.Desc);
				_plDataMod.LookupOPIndex(true,	itmCtx.OPableDefault, out intDef);
				_plDataMod.LookupOPIndex(false,	itmCtx.OPableDefault, out intCur);
				_onp.Items[intDef] = PLConst.Def + _onp.Items[intCur];
				_plDataMod.LookupOPIndex(itmCtx.OPableIsDefault, itmCtx.OPable, out intCur);
				_onp.SelectedIndex = intCur;
				_plDataMod.LookupTaxTypeIndex(true, itmCtx.TaxableDefault, out intDef);
				_plDataMod.LookupTaxTypeIndex(false, itmCtx.TaxableDefault, out intCur);
				_tax.Items[intDef] = PLConst.Def + _tax.Items[intCur];
				_plDataMod.LookupTaxTypeIndex(itmCtx.TaxableIsDefault, itmCtx.Taxable, out intCur);
				_tax.SelectedIndex = intCur;
				_plDataMod.LookupCoverageIndex(true, itmCtx.CoverageDefault, out intDef);
				_plDataMod.LookupCoverageIndex(false, itmCtx.CoverageDefault, out intCur);
				_usage.Items[intDef] = PLConst.Def + _usage.Items[intCur];
				_plDataMod.LookupCoverageIndex(itmCtx.CoverageIsDefault, itmCtx.Coverage, out intCur);
				_usage.SelectedIndex = intCur;
				_plDataMod.LookupDefActIndex(true, itmCtx.DefActDefault, out intDef);
				_plDataMod.LookupDefActIndex(false, itmCtx.DefActDefault, out intCur);
				_defAct.GetDataRow(intCur, out vals);
				_defAct.SetDataRow(intDef, new string[] {PLConst.Def + vals[0], Xm8State.Translator.ActDescToDisplay(itmCtx.DefAct, Act.GetActivityDescription(vals[0]))} );
				_plDataMod.LookupDefActIndex(itmCtx.DefActIsDefault, itmCtx.DefAct, out intCur);
				_defAct.SelectedIndex = intCur;
				Unit comboUnitVal = _units[""];
				if(itmCtx.UnitDefault == "")
				{
					comboUnitVal.Code = PLConst.Def;
					comboUnitVal.Desc = "";
				}
				else
				{
					var unit = itmCtx.UnitDefault;
					comboUnitVal.Code = PLConst.Def + Xm8State.Translator.UnitCodeToDisplay(unit);
					if (_units.TryGetValue(itmCtx.UnitDefault, out Unit units))
						comboUnitVal.Desc = units.Desc;
				}

				var unitVal = itmCtx.Unit;
				_unit.Properties.LookUpData.KeyValue = itmCtx.UnitIsDefault ? comboUnitVal.Code :
					Xm8State.Translator.UnitCodeToDisplay(unitVal);

				var calc = itmCtx.CalcDefault;
				_defCalc.Text = BuildCalcStr(Xm8State.Translator.CalcToDisplay(calc));
				if(itmCtx.CalcIsDefault)
				{	
					_defCalc.Checked = true;
					_calc.Enabled = false;
				}
				else
				{
					_enterCalc.Checked = true;
					_calc.Enabled = true;
					calc = itmCtx.Calc;
					_calc.Text = Xm8State.Translator.CalcToDisplay(calc);
				}
				if (itmCtx.LifeExpectancyIsDefault)
				{
					_defDep.Checked = true;
					_lifeExpectancy.ReadOnly = true;
					_depMax.ReadOnly = true;

					_lifeExpectancy.DoubleVal = itmCtx.LifeExpectancyDefault;
					_depMax.DoubleVal = itmCtx.MaxDeprecPercentDefault;
				}
				else
				{
					_defDep.Checked = false;
					_lifeExpectancy.ReadOnly = false;
					_depMax.ReadOnly = false;

					_lifeExpectancy.DoubleVal = itmCtx.LifeExpectancy;
					_depMax.DoubleVal = itmCtx.MaxDeprecPercent;
				}
				_chkXVACV.Checked = itmCtx.XVACV;
				// The check box is the inverse of the stored `ShowPrefix` flag.
				_ignorePrint.Checked = !itmCtx.ShowPrefix;

				DefinitionGraphic definitionGraphic = itmCtx.ItemDefinitionGraphic;

				_graphicBox.DefinitionGraphic = definitionGraphic;

				if (definitionGraphic.GraphicSource == GraphicSource.Custom)
					_customGraphicRB.Checked = true;
				else
					_xm8GraphicRB.Checked = true;

				// The sketch tab is put back for items when the sketch feature is available. Tags, if
				// shown, are removed and re-added so they stay after the sketch tab.
				if (!_itemTabs.Controls.Contains(_tabSketch) && Xm8State.IsAvailable(AvailableEnum.Sketch))
				{
					var hadTags = _tabTags != null && _itemTabs.Controls.Contains(_tabTags);
					if(hadTags)
						_itemTabs.Controls.Remove(_tabTags); // Make sure the tags are still after the sketch tab.
					// The sketch tab is appended, and Tags, if it was removed above, is appended
					// again after it.
					_itemTabs.Controls.Add(_tabSketch);
					if(hadTags)
						_itemTabs.Controls.Add(_tabTags);
				}
				LoadSketchProps(itmCtx.PLItemTags, itmCtx.SketchProperties);

				// The search factor exists only for items, so it is shown again after a heading
				// hid it.
				_lblSearchFactor.Visible = true;
				_udSearchFactor.Visible = true;
				_udSearchFactor.Value = itmCtx.SearchFactor;

				_tabLinks.Enabled = true;
				_tabTags.Enabled = true;
				SmLabMin comboLabMinVal = _labs[""];
				if (itmCtx.LabMinGrpDefault == "")
				{
					// An item with no inherited labor minimum shows the no-group sentinel as its
					// default row, prefixed with `PLConst.Def`.
					comboLabMinVal.LbrMinCat = PLConst.Def + NO_LAB_MIN_SELECTED;
					comboLabMinVal.Description = RS.PL_CONTROLS_NO_LAB_MIN;
				}
				else
				{
					var labMinKey = FindLabMinCodeFromID(itmCtx.LabMinGrpDefault);
					comboLabMinVal.LbrMinCat = PLConst.Def + labMinKey;
					comboLabMinVal.Description =_labs[labMinKey].Description;
				}
				// The record's own group ID is turned back into a lookup key by
				// `FindLabMinCodeFromID`. An unknown ID therefore displays as the no-group
				// sentinel.
				_laborMinGroup.Properties.LookUpData.KeyValue = itmCtx.LabMinGrpIsDefault ? comboLabMinVal.LbrMinCat : FindLabMinCodeFromID(itmCtx.LabMinGrp);
				if(_tagsModel != null)
					_tagsModel.Item = itmCtx;
			}
			// The activity tables, grid titles and buttons are refreshed while `_updating` is
			// still set. Saved selection and focus are restored last, on the filled grid.
			FillActTable();
			SetGridNames();
			SetActBtnState();
			_updating = false;
			CheckRestoreScreenState();
		}

		/// <summary>
		/// Resets the sketch options editor and icon, then fills them only when both tags and
		/// properties are present. Options appear only if the definition has editable ones. The
		/// icon is shown only for an `IconID` inside the image list. For example, -1, or a value
		/// equal to the image count, leaves it blank.
		/// </summary>
		private void LoadSketchProps(TagCollection tags, string props)
		{
			_sketchOptions.ReadOnly = _readOnly;
			_sketchOptions.ClearAll();
			SetSktGraphic(null);
			
			if (tags != null && props != null)
			{
				var itemDef = new Sketch.Interface.ItemDef2(tags, props, ItemOptionList2.PL_ITEMS_TABLE);
				if (itemDef.HasItemEditableOptions)
				{
					_sketchOptions.AssignData(itemDef.ItemOptionsData, ItemOptionList2.PL_ITEMS_TABLE, _isMetric);
					_sketchOptions.DeserializeOptions(props);
				}

				if (itemDef.IconID >= 0 && itemDef.IconID < Images.GetImageList().Images.Count)
					SetSktGraphic(Images.GetImageList().Images[itemDef.IconID]);
			}
		}

		/// <summary>
		/// A heading can be created once it has both a name and a category, and an item once it has
		/// both a category and a selector. In read-only mode nothing can be created.
		/// </summary>
		private bool CanCreateItm()
		{
			if(_readOnly)
				return false;

			var emCode = _category.Properties.LookUpData.KeyValue != null && _category.Properties.LookUpData.KeyValue.ToString().Length > 0;
			if(_isHeading && _heading.Text.Length > 0 && emCode)
				return true;
			else if(!_isHeading && emCode && _selector.Text.Length > 0)
				return true;
			return false;
		}

		/// <summary>
		/// Adds the new heading or item from the add-mode fields. If the first add reports a
		/// duplicate, it retries once with the alternative code the model suggested. On success it
		/// leaves add mode and reloads the screen from the new record's path. It returns true only
		/// in that case.
		/// </summary>
		private bool CreateItm()
		{
			if(!CanCreateItm() || !_addMode)
				return false;

			PL_DataPath newItmPath = null;
			var displayItem = "";
			var displayDesc = "";
			// The new record is added under the heading chain derived from the current tree path.
			var curChain = PLPath.GetHdrChain(_plPath.TreePath);
			PrepareUndo();
			bool isDef;
			var cat = GetCat(out isDef);
			if(_isHeading)
			{
				_lastRes = _plDataMod.AddHdr(out _ctxt._current, curChain, Xm8State.Translator.CatCodeFromDisplay(_heading.Text));
				// On a duplicate name, the heading box is given the suggested code under
				// `_updating`, so `_Heading_TextChanged` does not re-enter, and the add is tried
				// once more.
				if(_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					_updating = true;
					var code = ((DuplicateException) _lastRes._exception).AlternativeCode;
					_heading.Text = Xm8State.Translator.CatCodeToDisplay(code);
					_updating = false;
					_lastRes = _plDataMod.AddHdr(out _ctxt._current, curChain, Xm8State.Translator.CatCodeFromDisplay(_heading.Text));
				}
				if(CurrCtxt())
				{
					if(isDef)
						_plDataMod.GetHdr(_ctxt._current).SetCatIsDefault(true);
					else
						_plDataMod.GetHdr(_ctxt._current).SetCat(cat);
					displayDesc = _heading.Text;
					displayItem = Xm8State.Translator.CatCodeFromDisplay(displayDesc);
					newItmPath = _plDataMod.GetHdr(_ctxt._current).GetDataPath();
				}
			}
			else
			{
				_lastRes = _plDataMod.AddItm(out _ctxt._current, curChain, cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
				if(_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
				{
					string alt, old, altSel;
					// The alternative selector comes from the suggested code. The old code is
					// split too, but only its category part is kept in `alt`.
					Core.Data.Item.ExtractCodePieces(((DuplicateException) _lastRes._exception).AlternativeCode, out alt, out altSel);
					Core.Data.Item.ExtractCodePieces(((DuplicateException) _lastRes._exception).OldCode, out alt, out old);
					altSel = Xm8State.Translator.SelCodeToDisplay(alt, altSel);
					// `lim` is the length of the shared prefix between the typed selector and the
					// suggestion. The rest is selected so the next key replaces it. For example,
					// typed "AB" and suggestion "AB1" give `lim` 2 with "1" selected.
					var lim = 0;
					for(; lim < altSel.Length; lim++)
					{
						if(lim >= _selector.Text.Length || _selector.Text[lim] != altSel[lim])
							break;
					}
					_updating = true;
					_selector.Text = altSel;
					_selector.SelectionStart = lim;
					_selector.SelectionLength = _selector.Text.Length - lim;
					_updating = false;
					_lastRes = _plDataMod.AddItm(out _ctxt._current, curChain, cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
				}
				if(CurrCtxt())
				{
					if(isDef)
						_plDataMod.GetItm(_ctxt._current).SetCatIsDefault(true);
					displayItem = Core.Data.Item.BuildCode(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
					displayDesc = Xm8State.Translator.ItemCodeToDisplay(displayItem);
					newItmPath = _plDataMod.GetItm(_ctxt._current).GetDataPath();
				}
			}

			// Success: leave add mode, rename the current node, tell the owner through `ItmAdded`,
			// re-enable the controls, and reload from a path built for the new record. The `using`
			// block disposes the data path after both `PLPath` objects are made from it.
			if(_lastRes == null && CurrCtxt())
			{
				_addMode = false;
				_plDelegates.SetCurrNodeName(displayItem, displayDesc);
				_plDelegates.EndNameChanges();
				ItmAdded?.Invoke(displayItem);
				PLCommon.EnableControls(Controls, true);
				SetVis();
				SetReadOnly();
				using(PL_DataPath path = newItmPath)
				{
					_plPath = new PLPath(_plDataMod, path, _plPath.ScrType);
					GetFreshData();
					
					var plp = new PLPath(_plDataMod, path, _plPath.ScrType);
					_plDelegates.ChgCurrPath(plp);
					// Records the category now shown, so the next category change compares against
					// the real value.
					_lastCat = _category.Properties.LookUpData.KeyValue as string;
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Replaces `_ctxt._current` with the record named by `_plPath`: the heading by chain and
		/// key, or the item by category and selector. A failure is left in `_lastRes`, and
		/// `CurrCtxt` then reports false.
		/// </summary>
		private void SetCurrCtxt()
		{
			_ctxt.CloseCurrent();
			if(_isHeading)
			{
				_lastRes = _plDataMod.OpenHdr(out _ctxt._current, null, _plPath.HdrChain, _plPath.Key);
				return;
			}
			_plPath.GetCatSel(out var cat, out var sel);
			_lastRes = _plDataMod.OpenItm(out _ctxt._current, cat, sel);
		}

		/// <summary>
		/// Loads every lookup and combo from the data model. The order of each combo's entries must
		/// match the index mapping used by the `Lookup*Index` and `Lookup*Values` calls, because
		/// the handlers pass `SelectedIndex` straight to them.
		/// </summary>
		private void SetCombos()
		{
			RefreshCats();
			_defAct.Clear();
			string[] vals = _plDataMod.GetDefActChoices(false);
			var arrVal = new string[vals.Length, 2];
			// The first default activity choice is the default slot. It is kept untranslated with
			// no description, because `GetFreshData` overwrites it for each record.
			arrVal[0, 0] = vals[0];
			arrVal[0, 1] = string.Empty;
			for (int i = 1; i < vals.Length; i++)
			{
				arrVal[i, 0] = Xm8State.Translator.ActCodeToDisplay(vals[i]);
				arrVal[i, 1] = Xm8State.Translator.ActDescToDisplay(vals[i], Act.GetActivityDescription(vals[i]));
			}
			_defAct.Data = arrVal;
			RefreshUnits();
			_onp.Items.Clear();
			vals = _plDataMod.GetOPChoices();
			foreach (string val in vals)
			{
				_onp.Items.Add(val);
			}
			_tax.Items.Clear();
			vals = _plDataMod.GetTaxTypeChoices();
			foreach (string val in vals)
			{
				_tax.Items.Add(val);
			}
			_usage.Items.Clear();
			vals = _plDataMod.GetUsageChoices();
			foreach (string val in vals)
			{
				_usage.Items.Add(val);
			}
			RefreshLaborMinGroups();
		}

		/// <summary>
		/// Rebuilds the category rows from the model while keeping the text of the "" default row.
		/// That row is placed first, then each category found by walking the temporary context with
		/// `OpenCat` and `OpenNext` until the walk fails.
		/// </summary>
		private void RefreshCats()
		{
			SmCat comboDefVal;
			_cats.TryGetValue("", out comboDefVal);
			_cats.Clear();
			_dsCats.Clear();

			SmCat smCat = new SmCat();
			_cats.Add("", smCat);
			_dsCats.Add(smCat);

			_lastRes = _plDataMod.OpenCat(out _ctxt._temp, null, null);
			while(_lastRes == null && TmpCtxt())
			{
				Cat_Context catCtx = _plDataMod.GetCat(_ctxt._temp);
				smCat = new SmCat(Xm8State.Translator.CatCodeToDisplay(catCtx.Cat), Xm8State.Translator.CatDescToDisplay(catCtx.Cat, catCtx.Desc));
				_cats.Add(catCtx.Cat, smCat);
				_dsCats.Add(smCat);
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}
			_category.Properties.LookUpData.DataSource = _dsCats;
			SmCat comboVal;
			// The old default row's code and description are copied onto the new row, so a reload
			// does not blank the default that is on screen.
			if(_cats.TryGetValue("", out comboVal) && comboDefVal != null)
			{
				comboVal.CatCode = comboDefVal.CatCode;
				comboVal.Description = comboDefVal.Description;
			}
		}

		/// <summary>
		/// Rebuilds the unit rows from `GetUnitChoices`, keyed by stored code, with translated
		/// text. When there are no choices, only the previous default row (or a blank one) is kept,
		/// and the lookup's data source is left unchanged.
		/// </summary>
		private void RefreshUnits()
		{
			Unit comboDefVal;
			_units.TryGetValue("", out comboDefVal);
			_units.Clear();
			_dsUnits.Clear();

			var unitVals = _plDataMod.GetUnitChoices(true, true);
			if(unitVals != null)
			{
				foreach (var val in unitVals)
				{
					PLCommon.ParseUnit(val, out var unitCode, out var unitDesc);
					var unit = new Unit(Xm8State.Translator.UnitCodeToDisplay(unitCode), Xm8State.Translator.UnitDescToDisplay(unitCode, unitDesc));
					_units.Add(unitCode, unit);
					_dsUnits.Add(unit);
				}
				_unit.Properties.LookUpData.DataSource = _dsUnits;
			}
			else
			{
				var defUnit = comboDefVal ?? new Unit("", "");
				_units.Add("", defUnit);
				_dsUnits.Add(defUnit);
			}

			// The saved default text is copied back only when the rebuilt map has a "" key.
			if(_units.TryGetValue("", out var comboVal) && comboDefVal != null)
			{
				comboVal.Code = comboDefVal.Code;
				comboVal.Desc = comboDefVal.Desc;
			}
		}

		/// <summary>
		/// Rebuilds the labor minimum rows, saving the default row's text around the rebuild. The
		/// rows are the "" default, the no-group sentinel (empty ID), and each labor minimum from
		/// the model keyed by its key. The bound list is then filled in the map's enumeration
		/// order.
		/// </summary>
		private void RefreshLaborMinGroups()
		{
			SmLabMin comboDefVal;
			_labs.TryGetValue("", out comboDefVal);
			_labs.Clear();
			_dsLabs.Clear();

			SmLabMin smLabMin = new SmLabMin();
			_labs.Add("", smLabMin);
			smLabMin = new SmLabMin();
			smLabMin.LbrMinCat = NO_LAB_MIN_SELECTED;
			smLabMin.Description = RS.PL_CONTROLS_NO_LAB_MIN;
			smLabMin.ID = "";
			_labs.Add(NO_LAB_MIN_SELECTED, smLabMin);

			_lastRes = _plDataMod.OpenLbrMin(out _ctxt._temp, null, null);
			while(_lastRes == null && TmpCtxt())
			{
				LabMin_Context labMinCtx = _plDataMod.GetLbrMin(_ctxt._temp);
				smLabMin = new SmLabMin(
					Xm8State.Translator.CatCodeToDisplay(labMinCtx.Category),
					Xm8State.Translator.SelCodeToDisplay(labMinCtx.Category, labMinCtx.Selector),
					Xm8State.Translator.CatDescToDisplay(labMinCtx.Category, labMinCtx.Description),
					labMinCtx.ID);
				_labs.Add(labMinCtx.Key, smLabMin);
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}
			foreach (KeyValuePair<string, SmLabMin> pair in _labs)
			{
				_dsLabs.Add(pair.Value);
			}
			_laborMinGroup.Properties.LookUpData.DataSource = _dsLabs;
			SmLabMin comboVal;
			if (_labs.TryGetValue("", out comboVal) && comboDefVal != null)
			{
				comboVal.LbrMinCat = comboDefVal.LbrMinCat;
				comboVal.Description = comboDefVal.Description;
			}
		}

		/// <summary>
		/// Heading mode shows the heading name and title and hides the selector and ignore-print
		/// box; item mode does the reverse. The `XVACV` box appears only under the
		/// `ShowPLInlineDeprec` debug flag.
		/// </summary>
		private void SetVis()
		{
			if (_isHeading)
			{
				_headingLbl.Visible = true;
				_heading.Visible = true;
				_title.Visible = true;
				_selectorLbl.Visible = false;
				_selector.Visible = false;
				_ignorePrint.Visible = false;
			}
			else
			{
				_headingLbl.Visible = false;
				_heading.Visible = false;
				_title.Visible = false;
				_selectorLbl.Visible = true;
				_selector.Visible = true;
				_ignorePrint.Visible = true;
			}
			_chkXVACV.Visible = DebugMode.ShowPLInlineDeprec;
		}

		/// <summary>
		/// The heading title is a resource sentence built from the trimmed heading name. Items have
		/// no title.
		/// </summary>
		private void SetTitle()
		{
			if (_isHeading)
			{
				string title = _heading.Text;
				title = title.Trim();
				_title.Text = RS.PL_CONTROLS_DEF_VALS_FOR_ALL_(title);
			}
			else
				_title.Text = "";
		}

		/// <summary>
		/// Disposes the icon currently shown before showing the new one, which may be null.
		/// </summary>
		private void SetSktGraphic(Image image)
		{
			if(_sktGraphic.Image != null)
				_sktGraphic.Image.Dispose();
			
			_sktGraphic.Image = image;
		}

		private string GetCat()
		{
			bool isDef;
			return GetCat(out isDef);
		}

		private string GetCat(out bool isDef)
		{
			string desc;
			return GetCat(out isDef, out desc);
		}

		private string GetCat(out bool isDef, out string desc)
		{
			return GetCat(out isDef, out desc, true);
		}

		/// <summary>
		/// Reads the selected category. Null gives "" with `isDef` false. A value starting with
		/// `PLConst.Def` is the default row: the prefix is removed and the description comes from
		/// the "" row. Any other value takes its description from `_cats`, or empty when unknown.
		/// With `translate` set, the code is converted from display to stored form. For example,
		/// `PLConst.Def` + "ABC" gives "ABC" with `isDef` true.
		/// </summary>
		private string GetCat(out bool isDef, out string desc, bool translate)
		{
			var val = _category.Properties.LookUpData.KeyValue as string;
			if (val == null)
			{
				isDef = false;
				val = "";
				desc = "";
			}
			else
			{
				isDef = val.IndexOf(PLConst.Def) == 0;
				if (isDef)
				{
					val = val.Replace(PLConst.Def, "");
					desc = _cats[""].Description;
				}
				else
				{
					var key = Xm8State.Translator.CatCodeFromDisplay(val);
					desc = _cats.ContainsKey(key) ? _cats[key].Description : string.Empty;
				}

				if (translate) val = Xm8State.Translator.CatCodeFromDisplay(val);
			}

			return val;
		}

		/// <summary>
		/// Returns the selected labor minimum key, never null.
		/// </summary>
		[NotNull]
		private string GetLabMin()
		{
			bool isDef;
			return GetLabMin(out isDef);
		}

		/// <summary>
		/// Null gives "", and the sentinel is returned as is, both with `isDef` false. A default
		/// value loses its `PLConst.Def` prefix. A specific value is split into category and
		/// selector, each is converted from display form, and the code is rebuilt.
		/// </summary>
		[NotNull]
		private string GetLabMin(out bool isDef)
		{
			var val = _laborMinGroup.Properties.LookUpData.KeyValue as string;
			if (val == null)
			{
				isDef = false;
				val = "";
			}
			else if (val == NO_LAB_MIN_SELECTED)
			{
				isDef = false;
			}
			else
			{
				isDef = val.IndexOf(PLConst.Def) == 0;
				if (isDef)
				{
					val = val.Replace(PLConst.Def, "");
				}
				else
				{
					string cat, selector;
					Core.Data.Item.ExtractCodePieces(val, out cat, out selector);
					cat = Xm8State.Translator.CatCodeFromDisplay(cat);
					selector = Xm8State.Translator.SelCodeFromDisplay(cat, selector);
					val = Core.Data.Item.BuildCode(cat, selector);
				}
			}

			return val;
		}

		/// <summary>
		/// Finds the labor minimum key for a stored group ID by walking every labor minimum in the
		/// temporary context and returning the first whose ID matches. Empty input, the sentinel,
		/// or no match all give the sentinel.
		/// </summary>
		[NotNull]
		private string FindLabMinCodeFromID([NotNull] string id)
		{
			if(id == NO_LAB_MIN_SELECTED || string.IsNullOrEmpty(id))
				return NO_LAB_MIN_SELECTED;

			_lastRes = _plDataMod.OpenLbrMin(out _ctxt._temp, null, null);
			while(_lastRes == null && TmpCtxt())
			{
				LabMin_Context labMinCtx = _plDataMod.GetLbrMin(_ctxt._temp);
				if(labMinCtx.ID == id)
					return labMinCtx.Key;
				_lastRes = _plDataMod.OpenNext(ref _ctxt._temp, null);
			}
			return NO_LAB_MIN_SELECTED;
		}

		/// <summary>
		/// Rebuilds both activity grids from the open record's full activity list. Calculated
		/// activities go to the lower grid and the rest to the upper grid. An activity with no
		/// prices gets "--" in every price column. `GoAct`, `SetActBtnState` and `_ActDel_Click`
		/// rely on that "--" in `HardCost` to tell that an activity has no prices. A null list
		/// leaves the grids unchanged.
		/// </summary>
		private void FillActTable()
		{
			Ixrerio.Busi.PL.ActivityList actList;
			if(_isHeading)
				actList = _plDataMod.GetHdr(_ctxt._current).FullActivityList;
			else
				actList = _plDataMod.GetItm(_ctxt._current).FullActivityList;
			if(actList == null)
				return;

			_actList.Clear();
			_actFList.Clear();
			for(int i=0; i<actList.ActivityCount; i++)
			{
				var instance = actList.ActList[i];
				if(instance.Empty)
				{
					var actInfo = instance.Info;
					if (actInfo.IsCalculated)
					{
						_actFList.Add(new ActivityRow(Xm8State.Translator.ActCodeToDisplay(instance.Act), Xm8State.Translator.ActDescToDisplay(instance.Act, instance.Info.Desc), "--", "--", "--", "--"));
					}
					else
					{
						_actList.Add(new ActivityRow(Xm8State.Translator.ActCodeToDisplay(instance.Act), Xm8State.Translator.ActDescToDisplay(instance.Act, instance.Info.Desc), "--", "--", "--", "--"));
					}
				}
				else
				{
					double markPct;
					// Market conditions as a share of the total, with 0 for a zero total to avoid
					// dividing by zero. For example, market 25 on a total of 200 gives 0.125,
					// shown with "p3" as 12.500 %.
					markPct =
						instance.Prices.Total == 0 ? 0.0 :
							(instance.Prices.MarketConditions / instance.Prices.Total);
					var actInfo = instance.Info;
					if (actInfo.IsCalculated)
					{
						_actFList.Add(new ActivityRow(Xm8State.Translator.ActCodeToDisplay(instance.Act), Xm8State.Translator.ActDescToDisplay(instance.Act, instance.Info.Desc), "--", instance.Prices.HardCosts.ToString("n2"), RS.PL_CONTROLS_MARKET_CONDITIONS(instance.Prices.MarketConditions.ToString("n2"), markPct.ToString("p3")), instance.Prices.Total.ToString("n2")));
					}
					else {
						_actList.Add(new ActivityRow(Xm8State.Translator.ActCodeToDisplay(instance.Act), Xm8State.Translator.ActDescToDisplay(instance.Act, instance.Info.Desc), "--", instance.Prices.HardCosts.ToString("n2"), RS.PL_CONTROLS_MARKET_CONDITIONS(instance.Prices.MarketConditions.ToString("n2"), markPct.ToString("p3")), instance.Prices.Total.ToString("n2")));
					}
				}
			}
			// A list is bound only when it has rows. `RefreshDataSource` below then redraws
			// whichever list is bound.
			if(_actList.Count > 0)
				_actTable.DataSource = _actList;
			_actView.Columns["Symbol"].Caption = "";

			if(_actFList.Count > 0)
				_actFTable.DataSource = _actFList;
			_actFView.ClearSelection();

			_actTable.RefreshDataSource();
			_actFTable.RefreshDataSource();
		}

		/// <summary>
		/// Reloads the sketch tab from the open record: an empty editor for headings, and the
		/// item's tags and properties for items.
		/// </summary>
		private void SetSktProps()
		{
			if(_updating || !CurrCtxt())
				return;

			if(_isHeading)
			{
				LoadSketchProps(null, null);
			}
			else
			{
				Itm_Context itm = _plDataMod.GetItm(_ctxt._current);
				LoadSketchProps(itm.PLItemTags, itm.SketchProperties);
			}
		}

		/// <summary>
		/// Both grid titles use the category code as displayed (not translated) joined with the
		/// selector text.
		/// </summary>
		private void SetGridNames()
		{
			bool isDef;
			string desc;
			var title = RS.PL_CONTROLS_ACTS_FOR(Core.Data.Item.BuildCode(GetCat(out isDef, out desc, false), _selector.Text));
			_actTable.Text = title;
			_actFTable.Text = title;
		}

		/// <summary>
		/// Saves which control has focus, the selected and focused activity symbols, and the
		/// selected tab into `_plPath`, so `SetScreenState` can restore them.
		/// </summary>
		public override void GetScreenState()
		{
			var state = new MainItmScrState();
			state.ItemScreen = ItmScr.Main;
			state.FocusCtl = PLCommon.GetActiveControl(this).Name;
			// The enterCalc control is hidden by the _calc, which we really want to refocus
			if(state.FocusCtl == _enterCalc.Name)
				state.FocusCtl = _calc.Name;
			PLCommon.GetSelNFocus(_actView, "Symbol", out state.SelActs, out state.FocusAct);
			state.SelTab = _itemTabs.SelectedIndex;
			_plPath.ScreenState = state;
		}
		
		/// <summary>
		/// A state from another screen type is handed to the base class. Otherwise the grid
		/// selection, tab and focus are restored in that order.
		/// </summary>
		public override void SetScreenState()
		{
			if(_plPath.ScreenState == null)
				return;
			if(!(_plPath.ScreenState is MainItmScrState))
			{
				base.SetScreenState();
				return;
			}
			var state = (MainItmScrState)_plPath.ScreenState;
			PLCommon.SetSelNFocus(_actView, "Symbol", state.SelActs, state.FocusAct);
			_itemTabs.SelectedIndex = state.SelTab;
			SetFocusControl(state.FocusCtl);
		}

		/// <summary>
		/// Adds the focused activity, which has no prices yet, to the heading or item and opens its
		/// screen. A heading's activity chain is its parent chain plus its own key. If the add
		/// fails, the temporary context is closed and nothing happens. Undo is pushed before the
		/// add.
		/// </summary>
		private void AddEditAct()
		{
			PrepareUndo();
			PL_DataPath newActPath;
			var gridRow = (ActivityRow) _actView.GetRow(_actView.FocusedRowHandle);
			var act = Xm8State.Translator.ActCodeFromDisplay(gridRow.Symbol);
			var scrType = PLCommon.GetDefActScrType(_isHeading, act);
			bool isDef;
			var cat = GetCat(out isDef);
			if(_isHeading)
			{
				var h_chain = new string[_plPath.HdrChain.Length + 1];
				Array.Copy(_plPath.HdrChain, h_chain, _plPath.HdrChain.Length);
				h_chain[h_chain.Length - 1] = _plPath.Key;
				_lastRes = _plDataMod.AddHdrAct(out _ctxt._temp, h_chain, act);
				if(_lastRes == null && TmpCtxt())
				{
					HdrAct_Context ctx = _plDataMod.GetHdrAct(_ctxt._temp);
					newActPath = ctx.GetDataPath();
				}
				else
				{
					_ctxt.CloseTemp();
					return;
				}
			}
			else
			{
				_lastRes = _plDataMod.AddItmAct(out _ctxt._temp, cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text), act);
				if(_lastRes == null && TmpCtxt())
				{
					ItmAct_Context ctx = _plDataMod.GetItmAct(_ctxt._temp);
					newActPath = ctx.GetDataPath();
				}
				else
				{
					_ctxt.CloseTemp();
					return;
				}
			}
			// Every context is closed before navigating away, and the data path is disposed once
			// the new `PLPath` is built.
			using(PL_DataPath path = newActPath)
			{
				var plp = new PLPath(_plDataMod, path, scrType);
				_ctxt.CloseAll();
				_plDelegates.Navigate(plp);
			}
		}

		/// <summary>
		/// Opens the focused activity that already exists and navigates to the heading-activity or
		/// item-activity screen. If the open fails, the screen stays where it is.
		/// </summary>
		private void EditAct()
		{
			PL_DataPath sepActPath;
			var gridRow = (ActivityRow) _actView.GetRow(_actView.FocusedRowHandle);
			var act = Xm8State.Translator.ActCodeFromDisplay(gridRow.Symbol);
			ScreenType scrType;
			if(_isHeading)
			{
				var h_chain = new string[_plPath.HdrChain.Length + 1];
				Array.Copy(_plPath.HdrChain, h_chain, _plPath.HdrChain.Length);
				h_chain[h_chain.Length - 1] = _plPath.Key;
				_lastRes = _plDataMod.OpenHdrAct(out _ctxt._temp, null, h_chain, act);
				if(_lastRes == null && TmpCtxt())
				{
					HdrAct_Context ctx = _plDataMod.GetHdrAct(_ctxt._temp);
					sepActPath = ctx.GetDataPath();
					scrType = ScreenType.HeaderActivity;
				}
				else
				{
					_ctxt.CloseTemp();
					return;
				}
			}
			else
			{
				var cat = GetCat();
				_lastRes = _plDataMod.OpenItmAct(out _ctxt._temp, null, cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text), act);
				if(_lastRes == null && TmpCtxt())
				{
					ItmAct_Context ctx = _plDataMod.GetItmAct(_ctxt._temp);
					sepActPath = ctx.GetDataPath();
					scrType = ScreenType.ItemActivity;
				}
				else
				{
					_ctxt.CloseTemp();
					return;
				}
			}
			using(PL_DataPath path = sepActPath)
			{
				var plp = new PLPath(_plDataMod, path, scrType);
				_ctxt.CloseAll();
				_plDelegates.Navigate(plp);
			}
		}

		/// <summary>
		/// Shared by the Edit button, the Enter key and double-click. A row showing "--" as hard
		/// cost is added; any other row is edited.
		/// </summary>
		private void GoAct()
		{
			var gridRow = (ActivityRow) _actView.GetRow(_actView.FocusedRowHandle);
			if(gridRow == null)
				return;
			_plDelegates.EndNameChanges();
			if(gridRow.HardCost == "--")
				AddEditAct();
			else
				EditAct();
		}

		/// <summary>
		/// Sets the activity buttons from the focused row. With no rows, both are disabled. Under
		/// category "DMO", only the "-" row can be acted on. An unpriced row offers Add; a priced
		/// row offers Edit and, when writable, Remove. Edit stays enabled for viewing in read-only
		/// mode.
		/// </summary>
		private void SetActBtnState()
		{
			if(_actView.RowCount == 0)
			{
				_actEdit.Text = RS.PL_CONTROLS_EDIT;
				_actDel.Enabled = false;
				_actEdit.Enabled = false;
				return;
			}
			var gridRow = (ActivityRow)_actView.GetRow(_actView.FocusedRowHandle);
			if(gridRow == null || (GetCat() == "DMO" && gridRow.Symbol != "-"))
			{
				_actDel.Enabled = false;
				_actEdit.Enabled = false;
				return;
			}
			if(gridRow.HardCost == "--")
			{
				_actEdit.Text = RS.PL_CONTROLS_ADD;
				_actDel.Enabled = false;
				_actEdit.Enabled = !_readOnly;
				return;
			}
			_actEdit.Text = RS.PL_CONTROLS_EDIT;
			_actDel.Enabled = !_readOnly;
			_actEdit.Enabled = true;
		}

		//return true if control contains valid calculator input
		private bool ValidateCalc(bool showMsg)
		{
			var calcText = _calc.Text;
			calcText = Xm8State.Translator.CalcFromDisplay(calcText);

			if(Ixrerio.Data.ProjPLShared.Calculator.IsValidFormula(calcText))
			{
				_invalidCalcLbl.Hide();
				_toolTip.SetToolTip(_invalidCalcLbl, string.Empty);
				return true;
			}
			try
			{
				Evaluator.Calculate(calcText, _calc.EvaluationHandler);
				_invalidCalcLbl.Hide();
				_toolTip.SetToolTip(_invalidCalcLbl, string.Empty);
				return true;
			}
			catch (EvaluatorErrorException ex)
			{
				var invalid = true;
				if (showMsg)
				{
					using (var invalidCalc = new InvalidCalc())
					{
						invalidCalc.Initialize(_calc.Text, ex.ErrorString, _calc.EvaluationHandler,
							_calc.VarButtons, _calc.Formulas, RS.PL_CONTROLS_CALC, Xm8State);
						if (invalidCalc.ShowDialog(ParentForm) == DialogResult.OK)
						{
							invalid = false;
							// `_updating` is cleared while the corrected text is set, and its
							// earlier value is restored afterwards.
							var updating = _updating;
							_updating = false;
							_calc.Text = invalidCalc.CalcStr;
							calcText = Xm8State.Translator.CalcFromDisplay(_calc.Text);

							if(_isHeading)
								_plDataMod.GetHdr(_ctxt._current).SetCalc(calcText);
							else
								_plDataMod.GetItm(_ctxt._current).SetCalc(calcText);

							_updating = updating;
						}
						else
						{
							var updating = _updating;
							_updating = true;
							_calc.Text = _isHeading ?
		                       Xm8State.Translator.CalcToDisplay(_plDataMod.GetHdr(_ctxt._current).Calc) :
		                       Xm8State.Translator.CalcToDisplay(_plDataMod.GetItm(_ctxt._current).Calc);
							_updating = updating;
						}
					}
				}

				if (invalid)
				{
					_invalidCalcLbl.Show();
					_toolTip.SetToolTip(_invalidCalcLbl, ex.ErrorString);
					return false;
				}
				_invalidCalcLbl.Hide();
				_toolTip.SetToolTip(_invalidCalcLbl, string.Empty);
				return true;
			}
		}

		/// <summary>
		/// Builds the default radio caption from the inherited formula. An empty formula shows the
		/// "none" resource text, as in `_defCalcStr` + " (" + none + ")".
		/// </summary>
		private string BuildCalcStr(string calc)
		{
			if (calc.Length == 0)
				calc = RS.PL_CONTROLS_NONE;

			return _defCalcStr + " (" + calc + ")";
		}

		/// <summary>
		/// Null means use the inherited group; any other string is stored as the group ID.
		/// </summary>
		private static void SetLabMinGrp([NotNull] Itm_Context ctx, [CanBeNull] string lab)
		{
			if(lab == null)
				ctx.SetLabMinGrpToDefault();
			else
				ctx.SetLabMinGrp(lab);
		}

		/// <summary>
		/// Runs for both graphic radio buttons. Custom makes the box editable on the record's
		/// stored graphic. The built-in choice clears the record's custom graphic and shows the
		/// inherited one. An inherited default whose source is custom is shown as the built-in
		/// default item graphic instead.
		/// </summary>
		private void GraphicRBCheckedChanged(object sender, EventArgs e)
		{
			if (_updating || !CurrCtxt())
				return;

			Itm_Context ctx = _isHeading ? _plDataMod.GetHdr(_ctxt._current) : _plDataMod.GetItm(_ctxt._current);
			_graphicBox.Custom = false;
			if (_customGraphicRB.Checked)
			{
				_graphicBox.Custom = true;
				_graphicBox.DefinitionGraphic = ctx.ItemDefinitionGraphic;
			}
			else
			{
				ctx.SetCustomDefinitionGraphic(null);

				var definitionGraphic = ctx.ItemDefinitionGraphic;

				if (definitionGraphic.IsDefault && definitionGraphic.GraphicSource == GraphicSource.Custom)
					definitionGraphic = new DefinitionGraphic(Ixrerio.Data.MiscStrings.PLDefaultItemGraphic, Ixrerio.Data.MiscStrings.PLDefaultItemGraphic, GraphicSource.Ixrerio, false);

				_graphicBox.DefinitionGraphic = definitionGraphic;
			}
		}

		/// <summary>
		/// Handles heading name edits. It hides the box for items, enables the category only once
		/// an add-mode heading has a name, and tries `CreateItm` in add mode. Otherwise it renames
		/// the heading, resolving duplicates through the model's suggestions, and updates the
		/// title, node name and path.
		/// </summary>
		private void _Heading_TextChanged(object sender, EventArgs e)
		{
			if(!_isHeading)
			{
				_heading.Visible = false;
				return;
			}

			if (_heading.Text.Length == 0 && _addMode)
			{
				_category.Enabled = false;
			}
			else
			{
				_category.Enabled = !_readOnly;
			}

			if(_updating || _heading.Text.Length == 0)
			{
				SetTitle();
				return;
			}
			if(_addMode)
			{
				if(CreateItm()) {
					SetTitle();
					return;
				}
			}
			if(!CurrCtxt())
				return;
			string text = _heading.Text;
			PrepareUndo();
			var catStr =  Xm8State.Translator.CatCodeFromDisplay(text);
			_lastRes = _plDataMod.GetHdr(_ctxt._current).SetName(catStr);
			if(_lastRes != null)
			{
				ContextResult.ErrorNumber err = _lastRes._errorNumber;
				if(err == ContextResult.ErrorNumber.Duplicate)
				{
					string cat, old;
					// On a duplicate, the suggested name is taken. If the suggestion relates to
					// the previous name and the last key was Backspace, it loses
					// `_lastHeadSelLength` + 1 trailing characters. For example, "ABC1" with a
					// selection length of 1 becomes "AB". If that still clashes, the model's next
					// alternative is used as is.
					int lim;
					cat = Xm8State.Translator.CatCodeToDisplay(((DuplicateException)_lastRes._exception).AlternativeCode);
					old = Xm8State.Translator.CatCodeToDisplay(((DuplicateException)_lastRes._exception).OldCode);
					text = cat;
					if(cat == _lastHead || old == _lastHead)
					{
						if(_lastHeadKey == Keys.Back)
							text = text.Remove(text.Length - (this._lastHeadSelLength + 1), this._lastHeadSelLength + 1);
					}
					catStr = Xm8State.Translator.CatCodeFromDisplay(text);
					_lastRes = _plDataMod.GetHdr(_ctxt._current).SetName(catStr);
					if(_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
					{
						catStr = ((DuplicateException)_lastRes._exception).AlternativeCode;
						_lastRes = _plDataMod.GetHdr(_ctxt._current).SetName(catStr);
						text = Xm8State.Translator.CatCodeToDisplay(catStr);
					}
					// The shared prefix stays as typed and the rest is selected, so typing
					// overwrites the suggested tail.
					for(lim = 0; lim < text.Length; lim++)
					{
						if(lim >= _heading.Text.Length || _heading.Text[lim] != text[lim])
							break;
					}
					_updating = true;
					_heading.Text = text;
					_heading.SelectionStart = lim;
					_heading.SelectionLength = _heading.Text.Length - lim;
					_updating = false;
				}
			}
			// Remembers this name and selection for the next duplicate check, then updates the
			// title, the node name and `_plPath` to the renamed heading.
			_lastHead = text;
			_lastHeadSelLength = _heading.SelectionLength;
			SetTitle();
			_plDelegates.SetCurrNodeName(catStr, text);
			using(PL_DataPath path = _plDataMod.GetHdr(_ctxt._current).GetDataPath())
			{
				_plPath = new PLPath(_plDataMod, path, _plPath.ScrType);
				var plp = new PLPath(_plDataMod, path, _plPath.ScrType);
				_plDelegates.ChgCurrPath(plp);
			}
		}

		private void _ActEdit_Click(object sender, System.EventArgs e)
		{
			GoAct();
		}

		private void _actTable_ProcessGridKey(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Return)
			{
				GoAct();
				e.Handled = true;
			}
		}

		/// <summary>
		/// A double-click on a data row opens its activity. Clicks on headers or empty space are
		/// ignored.
		/// </summary>
		private void _actView_MouseDown(object sender, MouseEventArgs e)
		{
			if(e.Clicks > 1)
			{
				GridHitInfo hitInfo = _actView.CalcHitInfo(new Point(e.X, e.Y));

				if(hitInfo.InRow)
					GoAct();
			}
		}

		/// <summary>
		/// Removes the prices of the selected activities in one undo group. Only rows that had
		/// prices are deleted from the model. The grid rows are then reset to "--" in place instead
		/// of being reloaded. Each selected row handle is used directly as an index into
		/// `_actList`.
		/// </summary>
		private void _ActDel_Click(object sender, System.EventArgs e)
		{
			int[] rows = _actView.GetSelectedRows();
			PrepareUndo();
			_plDataMod.UndoGroupBegin(false);
			for(int i=0; i<rows.Length; i++)
			{
				var gridRow = _actList[rows[i]];
				var act = Xm8State.Translator.ActCodeFromDisplay(gridRow.Symbol);
				if(gridRow.HardCost != "--")
				{
					if(_isHeading)
					{
						_plDataMod.OpenHdrAct(out _ctxt._temp, null, PLPath.GetHdrChain(_plPath.TreePath), act);
						_plDataMod.DeleteCurrent(ref _ctxt._temp);
					}
					else
					{
						string cat, sel;
						_plPath.GetCatSel(out cat,  out sel);
						_plDataMod.OpenItmAct(out _ctxt._temp, null, cat, sel, act);
						_plDataMod.DeleteCurrent(ref _ctxt._temp);
					}
				}
				gridRow.Link = "--";
				gridRow.HardCost = "--";
				gridRow.Market = "--";
				gridRow.UnitPrice = "--";
			}
			_plDataMod.UndoGroupEnd();
			_actView.LayoutChanged();
			_actDel.Enabled = false;
			_actEdit.Text = RS.PL_CONTROLS_ADD;
		}

		/// <summary>
		/// With one row selected, the usual button logic applies. With several rows, Remove is
		/// enabled if any of them has prices (unless read-only), and Edit is disabled.
		/// </summary>
		private void _actView_SelectionChanged(object sender,
			DevExpress.XtraGrid.SelectionChangedEventArgs e)
		{
			int[] rows = _actView.GetSelectedRows();
			if(rows == null)
				return;
			if(rows.Length == 1)
			{
				SetActBtnState();
				return;
			}
			var mayBeDeleted = false;
			for(int i=0; i<rows.Length; i++)
			{
				ActivityRow gridRow = (ActivityRow) _actView.GetRow(rows[i]);
				if(gridRow.HardCost != "--")
				{
					mayBeDeleted = true;
					break;
				}
			}
			_actDel.Enabled = mayBeDeleted && !_readOnly;
			_actEdit.Enabled = false;
		}

		private void _heading_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Remembers the key so that duplicate handling in `_Heading_TextChanged` can tell
			// whether the user was backspacing.
			_lastHeadKey = e.KeyCode;
		}

		private void _heading_KeyPress(object sender,
			System.Windows.Forms.KeyPressEventArgs e)
		{
			// Whitespace and surrogate characters are rejected from heading names.
			if(Char.IsSurrogate(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar))
				e.Handled = true;
		}

		/// <summary>
		/// Switching to an entered formula restores the text typed earlier and focuses the box, but
		/// only for a user action. Switching to default saves the text and empties the box.
		/// </summary>
		private void _enterCalc_CheckedChanged(object sender, EventArgs e)
		{
			if(_enterCalc.Checked)
			{
				_calc.Enabled = true;
				_calc.Text = _lastCalcStr;
				if(!_updating)
					_calc.Focus();
			}
			else
			{
				_lastCalcStr = _calc.Text;
				_calc.Text = "";
				_calc.Enabled = false;
			}
		}

		/// <summary>
		/// Handles a category choice. It only records the value while `_updating` is set. In add
		/// mode, the selector is enabled once a category exists and `CreateItm` is tried. A
		/// category change that would conflict is refused with a warning, and the previous value is
		/// restored under `_updating`. An accepted change is stored and the node and path are
		/// refreshed.
		/// </summary>
		private void _category_ValueChanged(object sender, EventArgs e)
		{
			if(_updating)
			{
				_lastCat = _category.Properties.LookUpData.KeyValue as string;
				return;
			}
			if(_addMode)
			{
				if (_category.Properties.LookUpData.KeyValue == null || _category.Properties.LookUpData.KeyValue.ToString().Length == 0)
				{
					_selector.Enabled = false;
					_selectorLbl.Enabled = false;
					return;
				}
				if(!_isHeading)
				{
					_selector.Enabled = true;
					_selectorLbl.Enabled = true;
				}
				if(CreateItm())
				{
					return;
				}
			}
			// Nothing is done without an open record, with no value, or when the value equals the
			// one last accepted.
			if(!CurrCtxt() || _category.Properties.LookUpData.KeyValue == null || _category.Properties.LookUpData.KeyValue.ToString() == _lastCat)
				return;
			bool isDef;
			var cat = GetCat(out isDef);
			if(_isHeading)
			{
				Hdr_Context ctx = _plDataMod.GetHdr(_ctxt._current);
				// A heading must resolve to a category; an empty value is refused.
				if(cat.Length == 0)
				{
					MessageBoxOld.Warning(ParentForm, RS.PLC_NO_DEF_CAT);
					_updating = true;
					_category.Properties.LookUpData.KeyValue = _lastCat;
					_updating = false;
					return;
				}
				List<string> details = new List<string>();
				bool canChg;
				// A change to the default or to the current inherited category is always allowed.
				// Otherwise `CanChangeCat` decides and lists the blocking items, which are
				// appended to the warning.
				if(isDef)
					canChg = ctx.CatDefault == cat || ctx.CanChangeCat(ctx.CatDefault, out details);
				else
					canChg = (ctx.CatIsDefault && ctx.CatDefault == cat) || ctx.CanChangeCat(cat, out details);
				if(!canChg)
				{
					var msg = RS.PL_CONTROLS_CANT_CHANGE_CAT;
					foreach (string item in details)
					{
						msg += item + " ";
					}
					MessageBoxOld.Warning(ParentForm, msg);
					_updating = true;
					_category.Properties.LookUpData.KeyValue = _lastCat;
					_updating = false;
					return;
				}
				// Category "DMO" is refused while the record has a "+" or "R" activity.
				if(cat == "DMO" && (ctx.FullActivityList.GetActivity("+") != null ||
					ctx.FullActivityList.GetActivity("R") != null))
				{
					MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CHG_DMO);
					_updating = true;
					_category.Properties.LookUpData.KeyValue = _lastCat;
					_updating = false;
					return;
				}
			}
			else
			{
				Itm_Context ctx = _plDataMod.GetItm(_ctxt._current);
				bool canChg;
				ItemDoc temp;
				// For an item, the change is allowed only when no item with the new category and
				// the same selector exists, unless it is just a switch to or from the default
				// category.
				if(isDef)
					canChg = ctx.CatDefault == cat || !_plDataMod.PL.GetItem(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text), out temp);
				else
					canChg = (ctx.CatIsDefault && ctx.CatDefault == cat) || !_plDataMod.PL.GetItem(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text), out temp);
				if(!canChg)
				{
					var msg = RS.PL_CONTROLS_CANT_CHANGE_CAT + Core.Data.Item.BuildCode(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
					MessageBoxOld.Warning(ParentForm, msg);
					_updating = true;
					_category.Properties.LookUpData.KeyValue = _lastCat;
					_updating = false;
					return;
				}
				if(cat == "DMO")
				{
					if(ctx.FullActivityList.GetActivity("+") != null || ctx.FullActivityList.GetActivity("R") != null)
					{
						MessageBoxOld.Warning(ParentForm, RS.PL_CONTROLS_CHG_DMO);
						_updating = true;
						_category.Properties.LookUpData.KeyValue = _lastCat;
						_updating = false;
						return;
					}
				}
			}
			PrepareUndo();
			if(isDef)
			{
				if(_isHeading)
					_plDataMod.GetHdr(_ctxt._current).SetCatIsDefault(true);
				else
					_plDataMod.GetItm(_ctxt._current).SetCatIsDefault(true);
			}
			else if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).SetCat(cat);
			else
				_plDataMod.GetItm(_ctxt._current).SetCat(cat);
			// Headings refresh their child nodes. Items rename their node and rebuild `_plPath`,
			// because the item code includes the category.
			if(_isHeading)
				_plDelegates.RefreshNodes(RefNodes.CurrentSub);
			else
			{
				var name = Core.Data.Item.BuildCode(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
				_plDelegates.SetCurrNodeName(name, Xm8State.Translator.ItemCodeToDisplay(name));
				using(PL_DataPath path = _plDataMod.GetItm(_ctxt._current).GetDataPath())
				{
					_plPath = new PLPath(_plDataMod, path, _plPath.ScrType);
					var plp = new PLPath(_plDataMod, path, _plPath.ScrType);
					_plDelegates.ChgCurrPath(plp);
				}
			}
			_lastCat = _category.Properties.LookUpData.KeyValue as string;
		}

		/// <summary>
		/// Handles a labor minimum group choice. It follows the category pattern, but headings may
		/// not choose the default group, and a specific choice stores that row's group ID.
		/// </summary>
		private void _laborMinGroup_ValueChanged(object sender, EventArgs e)
		{
			if(_updating)
			{
				_lastLabMin = _laborMinGroup.Properties.LookUpData.KeyValue as string;
				return;
			}
			if(_addMode)
			{
				if(CreateItm()) {
					return;
				}
			}
			if(!CurrCtxt() || _laborMinGroup.Properties.LookUpData.KeyValue == null || _laborMinGroup.Properties.LookUpData.KeyValue.ToString() == _lastLabMin)
				return;
			bool isDef;
			var minGrp = GetLabMin(out isDef);
			if(_isHeading)
			{
				if(isDef)
				{
					MessageBoxOld.Warning(ParentForm, RS.PLC_NO_DEF_LABMIN);
					_updating = true;
					_laborMinGroup.Properties.LookUpData.KeyValue = _lastLabMin;
					_updating = false;
					return;
				}
			}
			PrepareUndo();
			if(isDef)
				SetLabMinGrp(_isHeading ? _plDataMod.GetHdr(_ctxt._current) : _plDataMod.GetItm(_ctxt._current), null);
			else
			{
				SmLabMin smLabMin;
				_labs.TryGetValue(minGrp, out smLabMin);
				SetLabMinGrp(_isHeading ? _plDataMod.GetHdr(_ctxt._current) : _plDataMod.GetItm(_ctxt._current), smLabMin.ID);
			}
			_lastLabMin = _laborMinGroup.Properties.LookUpData.KeyValue as string;
		}

		/// <summary>
		/// Handles selector edits on items. In add mode it tries `CreateItm`. An invalid code
		/// reverts to the last accepted text. Otherwise the new selector is stored, resolving
		/// duplicates like the heading handler, and the title, node name and path are refreshed.
		/// </summary>
		private void _selector_TextChanged(object sender, EventArgs e)
		{
			if(_updating || _isHeading || _selector.Text.Length == 0)
				return;
			if(_addMode)
			{
				if(CreateItm())
					return;
			}
			if(!CurrCtxt())
				return;
			if(!ValidData.IsValidPLCode(_selector.Text))
			{
				_updating = true;
				_selector.Text = _lastSel;
				_updating = false;
				return;
			}
			var cat = GetCat();
			var text = _selector.Text;
			PrepareUndo();
			_lastRes = _plDataMod.GetItm(_ctxt._current).SetSel(Xm8State.Translator.SelCodeFromDisplay(cat, text));
			if(_lastRes != null)
			{
				ContextResult.ErrorNumber err = _lastRes._errorNumber;
				if(err == ContextResult.ErrorNumber.Duplicate)
				{
					Core.Data.Item.ExtractCodePieces(((DuplicateException)_lastRes._exception).AlternativeCode, out cat, out var alt);
					Core.Data.Item.ExtractCodePieces(((DuplicateException)_lastRes._exception).OldCode, out cat, out var old);
					alt = Xm8State.Translator.SelCodeToDisplay(cat, alt);
					old = Xm8State.Translator.SelCodeToDisplay(cat, old);
					text = alt;
					if(alt == _lastSel || old == _lastSel)
					{
						if(_lastSelKey == Keys.Back)
							text = text.Remove(text.Length - (this._lastSelSelLength + 1), this._lastSelSelLength + 1);
					}
					_lastRes = _plDataMod.GetItm(_ctxt._current).SetSel(Xm8State.Translator.SelCodeFromDisplay(cat, text));
					if(_lastRes != null && _lastRes._errorNumber == ContextResult.ErrorNumber.Duplicate)
					{
						// A second duplicate falls back to the model's alternative code, which is
						// split to take the selector that is stored and shown.
						text = ((DuplicateException)_lastRes._exception).AlternativeCode;
						Core.Data.Item.ExtractCodePieces(text, out cat, out text);
						_lastRes = _plDataMod.GetItm(_ctxt._current).SetSel(text);
						text = Xm8State.Translator.SelCodeToDisplay(cat, text);
					}
					var lim = 0;
					for(; lim < text.Length; lim++)
					{
						if(lim >= _selector.Text.Length || _selector.Text[lim] != text[lim])
							break;
					}
					_updating = true;
					_selector.Text = text;
					_selector.SelectionStart = lim;
					_selector.SelectionLength = _selector.Text.Length - lim;
					_updating = false;
				}
			}
			_lastSel = text;
			_lastSelSelLength = _selector.SelectionLength;
			SetTitle();
			var name = Core.Data.Item.BuildCode(cat, Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text));
			_plDelegates.SetCurrNodeName(name, Xm8State.Translator.ItemCodeToDisplay(name));
			using(PL_DataPath path = _plDataMod.GetItm(_ctxt._current).GetDataPath())
			{
				_plPath = new PLPath(_plDataMod, path, _plPath.ScrType);
				var plp = new PLPath(_plDataMod, path, _plPath.ScrType);
				_plDelegates.ChgCurrPath(plp);
			}
		}

		private void _selector_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			_lastSelKey = e.KeyCode;
		}

		private void _selector_KeyPress(object sender,
			System.Windows.Forms.KeyPressEventArgs e)
		{
			// Characters that are not valid in a price-list code are dropped as they are typed.
			if(!ValidData.IsValidCharForPLCode(e.KeyChar))
				e.Handled = true;
		}

		private void _actView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Selected rows keep the grid's selection colors; only unselected rows are recolored.
			int[] rows = _actView.GetSelectedRows();
			if(PLCommon.InArray(rows, e.RowHandle))
				return;

			ActivityRow row = (ActivityRow) _actView.GetRow(e.RowHandle);
			if(row.Unused)
				e.Style.ForeColor = COLOR_UNUSED;
			else if((e.Column == HardCost && row.HardCostDiffers) ||
				(e.Column == Market && row.MarketDiffers) ||
				(e.Column == UnitPrice && row.UnitPriceDiffers))
				e.Style.ForeColor = COLOR_DIFFER; 
		}

		/// <summary>
		/// Maps the selected index to either "use default" or a specific activity through
		/// `LookupDefActValues`, and stores it on the heading or item. An index of -1 (no
		/// selection) is ignored.
		/// </summary>
		private void _defAct_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _defAct.SelectedIndex == -1)
				return;
			PrepareUndo();
			bool isDef;
			string act;
			_plDataMod.LookupDefActValues(_defAct.SelectedIndex, out isDef, out act);
			if(_isHeading)
			{
				if(isDef)
					_plDataMod.GetHdr(_ctxt._current).SetDefActIsDefault(true);
				else
					_plDataMod.GetHdr(_ctxt._current).SetDefAct(act);
			}
			else
			{
				if(isDef)
					_plDataMod.GetItm(_ctxt._current).SetDefActIsDefault(true);
				else
					_plDataMod.GetItm(_ctxt._current).SetDefAct(act);
			}
		}

		/// <summary>
		/// Heading descriptions are stored as typed. Item descriptions are converted from display
		/// form using the item's stored category and selector.
		/// </summary>
		private void _description_TextChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt())
				return;
			PrepareUndo();
			if(_isHeading)
			{
				_plDataMod.GetHdr(_ctxt._current).SetDesc(_descEdit.Text);
			}
			else
			{
				var cat = GetCat();
				var code = Xm8State.Translator.SelCodeFromDisplay(cat, _selector.Text);
				_plDataMod.GetItm(_ctxt._current).SetDesc(Xm8State.Translator.ItemDescFromDisplay(cat, code, _descEdit.Text));
			}
		}

		/// <summary>
		/// Same index-to-value pattern as the default activity, applied to the O&amp;P setting.
		/// </summary>
		private void _onp_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _onp.SelectedIndex == -1)
				return;
			PrepareUndo();
			bool isDef;
			bool onp;
			_plDataMod.LookupOPValues(_onp.SelectedIndex, out isDef, out onp);
			if(_isHeading)
			{
				if(isDef)
					_plDataMod.GetHdr(_ctxt._current).SetOPableIsDefault(true);
				else
					_plDataMod.GetHdr(_ctxt._current).SetOPable(onp);
			}
			else
			{
				if(isDef)
					_plDataMod.GetItm(_ctxt._current).SetOPableIsDefault(true);
				else
					_plDataMod.GetItm(_ctxt._current).SetOPable(onp);
			}
		}

		/// <summary>
		/// Same index-to-value pattern, applied to the tax type.
		/// </summary>
		private void _tax_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _tax.SelectedIndex == -1)
				return;
			PrepareUndo();
			bool isDef;
			bool tax;
			_plDataMod.LookupTaxTypeValues(_tax.SelectedIndex, out isDef, out tax);
			if(_isHeading)
			{
				if(isDef)
					_plDataMod.GetHdr(_ctxt._current).SetTaxableIsDefault(true);
				else 
					_plDataMod.GetHdr(_ctxt._current).SetTaxable(tax);
			}
			else
			{
				if(isDef)
					_plDataMod.GetItm(_ctxt._current).SetTaxableIsDefault(true);
				else
					_plDataMod.GetItm(_ctxt._current).SetTaxable(tax);
			}
		}

		/// <summary>
		/// Same index-to-value pattern, applied to the coverage type shown as usage.
		/// </summary>
		private void _usage_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _usage.SelectedIndex == -1)
				return;
			PrepareUndo();
			bool isDef;
			CovBaseType cov;
			_plDataMod.LookupCoverageValue(_usage.SelectedIndex, out isDef, out cov);
			if(_isHeading)
			{
				if(isDef)
					_plDataMod.GetHdr(_ctxt._current).SetCoverageIsDefault(true);
				else
					_plDataMod.GetHdr(_ctxt._current).SetCoverage(cov);
			}
			else
			{
				if(isDef)
					_plDataMod.GetItm(_ctxt._current).SetCoverageIsDefault(true);
				else
					_plDataMod.GetItm(_ctxt._current).SetCoverage(cov);
			}
		}

		/// <summary>
		/// Leaving the calculator with a record open validates it and shows the correction dialog
		/// if needed.
		/// </summary>
		private void _calc_Leave(object sender, EventArgs e)
		{
			if (CurrCtxt())
			{
				ValidateCalc(true);
			}
		}

		/// <summary>
		/// Stores the formula only when it is entered (not default), not empty, and valid without a
		/// dialog. Invalid text waits for `_calc_Leave`.
		/// </summary>
		private void _calc_ValueChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _calc.Text.Length == 0 || !_enterCalc.Checked || !ValidateCalc(false))
				return;
			
			PrepareUndo();
			var calcText = _calc.Text;
			calcText = Xm8State.Translator.CalcFromDisplay(calcText);
			if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).SetCalc(calcText);
			else
				_plDataMod.GetItm(_ctxt._current).SetCalc(calcText);
		}

		/// <summary>
		/// Only the check event sets "use default". Unchecking comes from `_enterCalc`, whose
		/// formula is stored by `_calc_ValueChanged`.
		/// </summary>
		private void _defCalc_CheckedChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || !_defCalc.Checked)
				return;
			PrepareUndo();
			if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).SetCalcIsDefault(true);
			else
				_plDataMod.GetItm(_ctxt._current).SetCalcIsDefault(true);
		}

		/// <summary>
		/// A unit value beginning with `PLConst.Def` is the default row and sets "use default";
		/// anything else is converted from display form and stored.
		/// </summary>
		private void _unit_ValueChanged(object sender, EventArgs e)
		{
			var unit = _unit.Properties.LookUpData.KeyValue as string;
			if(_updating || !CurrCtxt() ||  unit == null)
				return;
			PrepareUndo();
			var isDef = unit.IndexOf(PLConst.Def) == 0;
			string unitVal;
			if(_isHeading)
			{
				if(isDef)
					_plDataMod.GetHdr(_ctxt._current).SetUnitIsDefault(true);
				else
				{
					unitVal = Xm8State.Translator.UnitCodeFromDisplay(unit);
					_plDataMod.GetHdr(_ctxt._current).SetUnit(unitVal);
				}
			}
			else
			{
				if(isDef)
					_plDataMod.GetItm(_ctxt._current).SetUnitIsDefault(true);
				else
				{
					unitVal = Xm8State.Translator.UnitCodeFromDisplay(unit);
					_plDataMod.GetItm(_ctxt._current).SetUnit(unitVal);
				}
			}
		}

		/// <summary>
		/// Stores the graphic the user chose and moves the radio buttons to match its source.
		/// </summary>
		private void _graphicBox_DefinitionGraphicChanged(object sender, DefinitionGraphicChangedEventArgs definitionGraphicChangedEventArgs)
		{
			if(_updating || !CurrCtxt())
				return;

			DefinitionGraphic definitionGraphic = definitionGraphicChangedEventArgs.DefinitionGraphic;

			PrepareUndo();
			if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).ItemDefinitionGraphic = definitionGraphic;
			else
				_plDataMod.GetItm(_ctxt._current).ItemDefinitionGraphic = definitionGraphic;
			
			if (definitionGraphic.GraphicSource == GraphicSource.Custom)
				_customGraphicRB.Checked = true;
			else
				_xm8GraphicRB.Checked = true;
		}

		/// <summary>
		/// Switches depreciation between inherited and own values in one undo group. Checking
		/// stores "use default" for both fields and shows the defaults under `_updating`, so the
		/// value handlers do not store them as explicit values. Unchecking stores the values
		/// currently shown as the record's own.
		/// </summary>
		private void _defDep_CheckedChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt())
				return;
			PrepareUndo();
			_plDataMod.UndoGroupBegin(false);
			if(_isHeading)
			{
				Hdr_Context ctx = _plDataMod.GetHdr(_ctxt._current);

				if (_defDep.Checked)
				{
					ctx.SetLifeExpectancyIsDefault(true);
					ctx.SetMaxDeprecPercentIsDefault(true);
					_lifeExpectancy.ReadOnly = true;
					_depMax.ReadOnly= true;
					_updating = true;
					_lifeExpectancy.DoubleVal = ctx.LifeExpectancyDefault;
					_depMax.DoubleVal = ctx.MaxDeprecPercentDefault;
					_updating = false;
				}
				else
				{
					_lifeExpectancy.ReadOnly = false;
					_depMax.ReadOnly = false;
					ctx.SetLifeExpectancy(_lifeExpectancy.DoubleVal);
					ctx.SetMaxDeprecPercent(_depMax.DoubleVal);
				}
			}
			else
			{
				Itm_Context ctx = _plDataMod.GetItm(_ctxt._current);

				if (_defDep.Checked)
				{
					ctx.SetLifeExpectancyIsDefault(true);
					ctx.SetMaxDeprecPercentIsDefault(true);
					_lifeExpectancy.ReadOnly = true;
					_depMax.ReadOnly= true;
					_updating = true;
					_lifeExpectancy.DoubleVal = ctx.LifeExpectancyDefault;
					_depMax.DoubleVal = ctx.MaxDeprecPercentDefault;
					_updating = false;
				}
				else
				{
					_lifeExpectancy.ReadOnly = false;
					_depMax.ReadOnly = false;
					ctx.SetLifeExpectancy(_lifeExpectancy.DoubleVal);
					ctx.SetMaxDeprecPercent(_depMax.DoubleVal);
				}
			}
			_plDataMod.UndoGroupEnd();
		}

		/// <summary>
		/// Steps a depreciation box with the keyboard unless it is locked. Up and Down always step.
		/// Add and Subtract step only while the value is inside `MaxValue` and `MinValue`; for
		/// example, Add at 100 with a maximum of 100 does nothing.
		/// </summary>
		private void _dep_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			var dep = sender as CalcBox;
			if (dep != null)
			{
				CalcBox calc = dep;
				if (calc.ReadOnly || _readOnly)
					return;
				if (e.KeyCode == Keys.Up || (e.KeyCode == Keys.Add && calc.IntVal < calc.MaxValue))
				{
					calc.IntVal++;
				}
				else if (e.KeyCode == Keys.Down || (e.KeyCode == Keys.Subtract && calc.IntVal > calc.MinValue))
				{
					calc.IntVal--;
				}
			}
		}

		/// <summary>
		/// Stores the life expectancy on the open heading or item.
		/// </summary>
		private void _depYear_ValueChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt())
				return;
			PrepareUndo();
			if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).SetLifeExpectancy(_lifeExpectancy.DoubleVal);
			else
				_plDataMod.GetItm(_ctxt._current).SetLifeExpectancy(_lifeExpectancy.DoubleVal);
		}

		/// <summary>
		/// Stores the maximum depreciation percent on the open heading or item.
		/// </summary>
		private void _depMax_ValueChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt())
				return;
			PrepareUndo();
			if(_isHeading)
				_plDataMod.GetHdr(_ctxt._current).SetMaxDeprecPercent(_depMax.DoubleVal);
			else
				_plDataMod.GetItm(_ctxt._current).SetMaxDeprecPercent(_depMax.DoubleVal);
		}

		/// <summary>
		/// Stores the item's search factor. The control's range is set in `InitializeComponent`.
		/// </summary>
		private void _udSearchFactor_ValueChanged(object sender, EventArgs e)
		{
			if(_updating || !CurrCtxt() || _isHeading)
				return;
			PrepareUndo();
			_plDataMod.GetItm(_ctxt._current).SetSearchFactor((int)_udSearchFactor.Value);
		}

		private void _udSearchFactor_KeyUp(object sender, KeyEventArgs e)
		{
			// Also called on key release, so typed digits are stored without waiting for the
			// control to commit its value.
			_udSearchFactor_ValueChanged(sender, null);
		}

		private void _ignorePrint_CheckedChanged(object sender, EventArgs e)
		{
			// Items only; the check box is stored inverted as `ShowPrefix`.
			if (_updating || !CurrCtxt() || _isHeading)
				return;
			PrepareUndo();
			_plDataMod.GetItm(_ctxt._current).SetShowPrefix(!_ignorePrint.Checked);
		}

		/// <summary>
		/// Merges the editor's option values into the item's stored sketch properties. Values from
		/// the editor win, and stored keys the editor does not have are kept. For example, editor
		/// {A:5} over stored {A:1, B:2} gives {A:5, B:2}. Undo is pushed even for headings, which
		/// then return without writing.
		/// </summary>
		private void _sketchOptions_PropertyValueChanged(object sender, Core.UI.PropertyValueChangedEventArgs e)
		{
			if(_updating || !CurrCtxt())
				return;
			PrepareUndo();
			if(_isHeading)
				return;

			Dictionary<string, object> sktHash = _sketchOptions.GetHash();
			
			string props = _plDataMod.GetItm(_ctxt._current).SketchProperties;

			if (props != null)
			{
				Dictionary<string, string> hashOptionList = XactDoc.GetDictFromNameValStr(props);

				foreach (var pair in hashOptionList)
				{
					if (!sktHash.ContainsKey(pair.Key))
						sktHash[pair.Key] = pair.Value;
				}
			}

			_plDataMod.GetItm(_ctxt._current).SetSketchProperties(XactDoc.GetNameValObjFromDict(sktHash));
		}

		/// <summary>
		/// Also wired to the selector's `Leave` event; ends the pending node-name change in both
		/// cases.
		/// </summary>
		private void _heading_Leave(object sender, EventArgs e)
		{
			if(_plDelegates != null)
				_plDelegates.EndNameChanges();
		}

		private void _itemTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			// On the sketch tab, the options editor is visible only for items and follows
			// `_readOnly`, and it is reloaded from the record. Any tab change also saves the tags.
			if(_itemTabs.SelectedTab == _tabSketch)
			{
				bool readOnly = !_readOnly;
				_sketchOptions.Visible = !_isHeading;
				_sketchOptions.ReadOnly = !readOnly;
				SetSktProps();
			}

			if(_tagsModel != null)
				_tagsModel.SaveTags();
		}

		/// <summary>
		/// Opens the unit list dialog on the current unit's stored code. A code chosen in a
		/// writable screen is set on the lookup, which fires `_unit_ValueChanged` to store it. Any
		/// other outcome puts back the original display value.
		/// </summary>
		private void _unitLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var flags = default(SmartListModel.SLFlags);
			if(_readOnly)
				flags |= SmartListModel.SLFlags.SL_READ_ONLY;
			var txtval_orig = _unit.Properties.LookUpData.KeyValue as string;
			var txtval = txtval_orig;
			txtval = Xm8State.Translator.UnitCodeFromDisplay(txtval);
			var presenter = new UnitOfMeasureSLModel(_plDataMod.Xm8State.CoreTables.Lists, 
				txtval, flags, Xm8State);
			var currModel = new UnitOfMeasureSLPresenter(presenter);
			var view = new UnitOfMeasureSLView();
			view.Initialize(currModel);
			view.SetOwner(this);
			view.ShowDialog();
			var accepted = presenter.DialogAccepted;
			if(accepted && !_readOnly && txtval_orig != presenter.SelectedCode)
			{
				txtval = presenter.SelectedCode;
				_unit.Properties.LookUpData.KeyValue = Xm8State.Translator.UnitCodeToDisplay(txtval);
			}
			else
				_unit.Properties.LookUpData.KeyValue = txtval_orig;
		}

		/// <summary>
		/// Navigates to the category screen, focusing and selecting this record's category in its
		/// display form.
		/// </summary>
		private void _categoryLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var catScrState = new CatScrState();
			bool isDef;
			string desc;
			var cat = GetCat(out isDef, out desc, false);
			catScrState.FocusCat = cat;
			catScrState.SelCats = new [] {cat};
			catScrState.FocusCtl = "_codeEdit";
			var plp = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.Cat), ScreenType.Cat);
			plp.ScreenState = catScrState;
			_plDelegates.Navigate(plp);
		}

		/// <summary>
		/// Navigates to the labor minimum screen, focusing and selecting this record's labor
		/// minimum key.
		/// </summary>
		private void _labMinGrpLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var labScrState = new LabMinScrState();
			var labMin = GetLabMin();
			labScrState.FocusLabMin = labMin;
			labScrState.SelLabMins = new [] {labMin};
			labScrState.FocusCtl = "_catEdit";
			var plp = new PLPath(_plDataMod, PLPath.GetTreePath(_plDataMod, ScreenType.LaborMinimums), ScreenType.LaborMinimums);
			plp.ScreenState = labScrState;
			_plDelegates.Navigate(plp);
		}


		/// <summary>
		/// Reapplies the read-only state to the lookup after its popup closes.
		/// </summary>
		private void _unit_CloseUp(object sender, CloseUpEventArgs e)
		{
			_unit.Properties.ReadOnly = _readOnly;
		}

		private void _category_CloseUp(object sender, CloseUpEventArgs e)
		{
			_category.Properties.ReadOnly = _readOnly;
		}

		private void _laborMinGroup_CloseUp(object sender, CloseUpEventArgs e)
		{
			_laborMinGroup.Properties.ReadOnly = _readOnly;
		}

		/// <summary>
		/// For items, opens the sketch object editor on the item's tags and sketch properties. If
		/// the user accepts, the options are saved into both and both are written back to the item.
		/// </summary>
		void EditItemPropertiesClick(object sender, EventArgs e)
		{
			if (_isHeading)
				return;

			var model = new EditSketchObjectModel();
			var presenter = new EditSketchObjectPresenter(model);
			var view = new EditSketchObject();
			view.Initialize(presenter);
			view.SetOwner(this);

			Itm_Context itemContext = _plDataMod.GetItm(_ctxt._current);

			view.ReadOnly = _readOnly;
			view.Itemdef2 = new Sketch.Interface.ItemDef2(itemContext.PLItemTags, itemContext.SketchProperties, ItemOptionList2.PL_ITEMS_TABLE);

			view.ShowDialog();

			if (model.Accepted)
			{
				view.SaveOptions();

				string properties = itemContext.SketchProperties;
				var tags = itemContext.PLItemTags;
				view.Itemdef2.SaveToTags(tags, ref properties);
				itemContext.SetPLItemTags(tags);
				itemContext.SetSketchProperties(properties);
			}
		}

		/// <summary>
		/// Unhooks the tags model before the controls go away. For each WPF host, the child's
		/// `SizeChanged` subscription to the host's method named
		/// `childFrameworkElement_SizeChanged` is removed, then the child is detached. An event
		/// subscription keeps its target reachable, so removing it lets the child and the host be
		/// released separately. The hosts themselves are disposed after the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			if(_tagsModel != null)
			{
				_tagsModel.Item = null;
				_tagsModel.PreSaveTags = null;
				_tagsModel = null;
			}
			if (_ehLinksHost != null)
			{
				var feLink = _ehLinksHost.Child as System.Windows.FrameworkElement;
				if (feLink != null)
				{
					var onSizeChanged = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(
						typeof(System.Windows.SizeChangedEventHandler), _ehLinksHost, "childFrameworkElement_SizeChanged");

					feLink.SizeChanged -= onSizeChanged;
				}
				_ehLinksHost.Child = null;
			}
			if (_ehTagsHost != null)
			{
				var feTag = _ehTagsHost.Child as System.Windows.FrameworkElement;
				if (feTag != null)
				{
					var onSizeChanged = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(
						typeof(System.Windows.SizeChangedEventHandler), _ehTagsHost, "childFrameworkElement_SizeChanged");

					feTag.SizeChanged -= onSizeChanged;
				}
				_ehTagsHost.Child = null;
			}
			base.Dispose(disposing);
			if(_ehLinksHost != null)
			{
				_ehLinksHost.Dispose();
				_ehLinksHost.Parent = null;
				_ehLinksHost = null;
			}
			if(_ehTagsHost != null)
			{
				_ehTagsHost.Dispose();
				_ehTagsHost.Parent = null;
				_ehTagsHost = null;
			}
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: creates and places every control, binds the lookups' key and display
		/// fields, and wires all the event handlers above. The final `SetChildIndex` calls with 0
		/// set the stacking order, and the last call puts a control on top.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof (Item));
			var columnfilterinfo13 = new ColumnFilterInfo();
			var columnfilterinfo14 = new ColumnFilterInfo();
			var columnfilterinfo15 = new ColumnFilterInfo();
			var columnfilterinfo16 = new ColumnFilterInfo();
			var columnfilterinfo17 = new ColumnFilterInfo();
			var columnfilterinfo18 = new ColumnFilterInfo();
			var columnfilterinfo19 = new ColumnFilterInfo();
			var columnfilterinfo20 = new ColumnFilterInfo();
			var columnfilterinfo21 = new ColumnFilterInfo();
			var columnfilterinfo22 = new ColumnFilterInfo();
			var columnfilterinfo23 = new ColumnFilterInfo();
			var columnfilterinfo24 = new ColumnFilterInfo();
			var editorButton1 = new EditorButton();
			var lookUpColumnInfo1 = new LookUpColumnInfo();
			var lookUpColumnInfo2 = new LookUpColumnInfo();
			var editorButton3 = new EditorButton();
			var lookUpColumnInfo5 = new LookUpColumnInfo();
			var lookUpColumnInfo6 = new LookUpColumnInfo();
			var editorButton2 = new EditorButton();
			var lookUpColumnInfo3 = new LookUpColumnInfo();
			var lookUpColumnInfo4 = new LookUpColumnInfo();
			_title = new Label();
			_headingLbl = new Label();
			_heading = new TextBox();
			_categoryLbl = new LinkLabel();
			_category = new LookUpEdit();
			_descriptionLbl = new Label();
			_descEdit = new TextBox();
			_priceAttrib = new NoFlickerGroupBox();
			_usage = new ComboBox();
			_tax = new ComboBox();
			_onp = new ComboBox();
			_taxLbl = new Label();
			_usageLbl = new Label();
			_onpLbl = new Label();
			_ignorePrint = new CheckBox();
			_calcGrp = new NoFlickerGroupBox();
			_invalidCalcLbl = new Label();
			_enterCalc = new RadioButton();
			_defCalc = new RadioButton();
			_calc = new CalcBox();
			_unitLbl = new LinkLabel();
			_selectorLbl = new Label();
			_selector = new TextBox();
			_defAct = new SmartComboBox();
			_defActLbl = new Label();
			_unit = new LookUpEdit();
			_itemTabs = new TabControl();
			_actPriceTable = new TabPage();
			_actFTable = new DevExpress.XtraGrid.GridControl();
			_actFView = new DevExpress.XtraGrid.Views.Grid.GridView();
			_fSymbol = new GridColumn();
			_fActivity = new GridColumn();
			_fLink = new GridColumn();
			_fHardCost = new GridColumn();
			_fMarket = new GridColumn();
			_fUnitPrice = new GridColumn();
			_actDel = new Button();
			_actEdit = new Button();
			_actTable = new DevExpress.XtraGrid.GridControl();
			_actView = new DevExpress.XtraGrid.Views.Grid.GridView();
			Symbol = new GridColumn();
			Description = new GridColumn();
			Link = new GridColumn();
			HardCost = new GridColumn();
			Market = new GridColumn();
			UnitPrice = new GridColumn();
			_graphic = new TabPage();
			_customGraphicRB = new RadioButton();
			_xm8GraphicRB = new RadioButton();
			_graphicBox = new GraphicBox();
			_tabSketch = new TabPage();
			button1 = new Button();
			_sketchOptions = new SketchOptionEditor();
			_sktGraphic = new PictureBox();
			_tabLinks = new TabPage();
			_tabTags = new TabPage();
			_depGrp = new NoFlickerGroupBox();
			_depMax = new CalcBox();
			_lifeExpectancy = new CalcBox();
			_defDep = new CheckBox();
			_lifeExpectancyLbl = new Label();
			_depMaxLbl = new Label();
			_chkXVACV = new CheckBox();
			_udSearchFactor = new NumericUpDown();
			_lblSearchFactor = new Label();
			_labMinGrpLbl = new LinkLabel();
			_laborMinGroup = new LookUpEdit();
			((ISupportInitialize) (_textEdit)).BeginInit();
			((ISupportInitialize) (_rateEdit)).BeginInit();
			((ISupportInitialize) (_dollarEdit)).BeginInit();
			((ISupportInitialize) (_textROEdit)).BeginInit();
			((ISupportInitialize) (_checkEdit)).BeginInit();
			((ISupportInitialize) (_timer)).BeginInit();
			((ISupportInitialize) (_category)).BeginInit();
			_priceAttrib.SuspendLayout();
			_calcGrp.SuspendLayout();
			((ISupportInitialize) (_unit)).BeginInit();
			_itemTabs.SuspendLayout();
			_actPriceTable.SuspendLayout();
			((ISupportInitialize) (_actFTable)).BeginInit();
			((ISupportInitialize)(_actFView)).BeginInit();
			((ISupportInitialize) (_actTable)).BeginInit();
			((ISupportInitialize)(_actView)).BeginInit();
			_graphic.SuspendLayout();
			_tabSketch.SuspendLayout();
			((ISupportInitialize) (_sktGraphic)).BeginInit();
			_depGrp.SuspendLayout();
			((ISupportInitialize) (_udSearchFactor)).BeginInit();
			((ISupportInitialize) (_laborMinGroup)).BeginInit();
			SuspendLayout();
			// 
			// _textEdit
			// 
			_textEdit.Properties.AllowFocused = false;
			_textEdit.Properties.BorderStyle = BorderStyles.NoBorder;
			_textEdit.Properties.ContextMenu = null;
			// 
			// _rateEdit
			// 
			_rateEdit.Properties.AllowFocused = false;
			_rateEdit.Properties.BorderStyle = BorderStyles.NoBorder;
			_rateEdit.Properties.ContextMenu = null;
			_rateEdit.Properties.ContextMenuStrip = _textBoxMenu;
			_rateEdit.Properties.Format = ((System.IFormatProvider) (resources.GetObject("_rateEdit.Properties.Format")));
			_rateEdit.Properties.FormatString = "0.000";
			// 
			// _dollarEdit
			// 
			_dollarEdit.Properties.AllowFocused = false;
			_dollarEdit.Properties.BorderStyle = BorderStyles.NoBorder;
			_dollarEdit.Properties.ContextMenu = null;
			_dollarEdit.Properties.ContextMenuStrip = _textBoxMenu;
			_dollarEdit.Properties.Format = ((System.IFormatProvider) (resources.GetObject("_dollarEdit.Properties.Format")));
			_dollarEdit.Properties.FormatString = "0.00";
			// 
			// _textROEdit
			// 
			_textROEdit.Properties.AllowFocused = false;
			_textROEdit.Properties.BorderStyle = BorderStyles.NoBorder;
			_textROEdit.Properties.ContextMenu = null;
			_textROEdit.Properties.ContextMenuStrip = _textBoxMenu;
			_textROEdit.Properties.ReadOnly = true;
			// 
			// _checkEdit
			// 
			_checkEdit.Properties.AllowFocused = false;
			_checkEdit.Properties.BorderStyle = BorderStyles.NoBorder;
			_checkEdit.Properties.CheckAlign = DevExpress.XtraEditors.Controls.CheckAlignStyles.TopLeft;
			_checkEdit.Properties.CheckStyle = CheckStyles.Standard;
			_checkEdit.Properties.ContextMenu = _emptyMenu;
			_checkEdit.Properties.ContextMenuStrip = null;
			// 
			// _timer
			// 
			_timer.Enabled = false;
			// 
			// _placeHolder
			// 
			_placeHolder.BackColor = SystemColors.Window;
			_placeHolder.Location = new Point(616, 456)
			;
			// 
			// _title
			// 
			_title.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
			_title.ContextMenu = _emptyMenu;
			_title.FlatStyle = FlatStyle.System;
			_title.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
			_title.Location = new Point(5, 26)
			;
			_title.Name = "_title";
			_title.Size = new Size(681, 23)
			;
			_title.TabIndex = 2;
			_title.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _headingLbl
			// 
			_headingLbl.ContextMenu = _emptyMenu;
			_headingLbl.FlatStyle = FlatStyle.System;
			_headingLbl.Location = new Point(6, 7)
			;
			_headingLbl.Name = "_headingLbl";
			_headingLbl.Size = new Size(82, 15)
			;
			_headingLbl.TabIndex = 0;
			_headingLbl.Text = "Heading Name:";
			_headingLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _heading
			// 
			_heading.ContextMenuStrip = _textBoxMenu;
			_heading.Location = new Point(96, 4)
			;
			_heading.Name = "_heading";
			_heading.Size = new Size(168, 20)
			;
			_heading.TabIndex = 1;
			_heading.TextChanged += _Heading_TextChanged;
			_heading.KeyDown += _heading_KeyDown;
			_heading.KeyPress += _heading_KeyPress;
			_heading.Leave += _heading_Leave;
			// 
			// _categoryLbl
			// 
			_categoryLbl.ContextMenu = _emptyMenu;
			_categoryLbl.FlatStyle = FlatStyle.System;
			_categoryLbl.Location = new Point(6, 55)
			;
			_categoryLbl.Name = "_categoryLbl";
			_categoryLbl.Size = new Size(57, 15)
			;
			_categoryLbl.TabIndex = 3;
			_categoryLbl.TabStop = true;
			_categoryLbl.Text = "Category:";
			_categoryLbl.TextAlign = ContentAlignment.MiddleLeft;
			_categoryLbl.LinkClicked += _categoryLbl_LinkClicked;
			// 
			// _category
			// 
			_category.Enabled = true;
			_category.Location = new Point(75, 52)
			;
			_category.Name = "_category";
			editorButton1.Caption = "";
			editorButton1.Image = null;
			editorButton1.Kind = unchecked (((ButtonPredefines) (-1)));
			_category.Properties.Buttons.Add(editorButton1);
			_category.Properties.ContextMenuStrip = null;
			_category.Properties.LookUpData.DisplayField = "CatCode";
			_category.Properties.LookUpData.KeyField = "CatCode";
			lookUpColumnInfo1.Alignment = StringAlignment.Near;
			lookUpColumnInfo1.Caption = "Code";
			lookUpColumnInfo1.FieldName = "CatCode";
			lookUpColumnInfo1.FormatString = "";
			lookUpColumnInfo1.FormatType = LookUpFormatType.None;
			lookUpColumnInfo1.Visible = true;
			lookUpColumnInfo1.Width = 80;
			lookUpColumnInfo2.Alignment = StringAlignment.Near;
			lookUpColumnInfo2.Caption = "Description";
			lookUpColumnInfo2.FieldName = "Description";
			lookUpColumnInfo2.FormatString = "";
			lookUpColumnInfo2.FormatType = LookUpFormatType.None;
			lookUpColumnInfo2.Visible = true;
			lookUpColumnInfo2.Width = 240;
			_category.Properties.LookUpData.ListFields.AddRange(new[] {lookUpColumnInfo1, lookUpColumnInfo2});
			_category.Properties.NullString = "";
			_category.Properties.PopupWidth = 322;
			_category.Size = new Size(96, 21)
			;
			_category.TabIndex = 4;
			_category.CloseUp += _category_CloseUp;
			_category.ValueChanged += _category_ValueChanged;
			// 
			// _descriptionLbl
			// 
			_descriptionLbl.ContextMenu = _emptyMenu;
			_descriptionLbl.FlatStyle = FlatStyle.System;
			_descriptionLbl.Location = new Point(6, 82)
			;
			_descriptionLbl.Name = "_descriptionLbl";
			_descriptionLbl.Size = new Size(65, 15)
			;
			_descriptionLbl.TabIndex = 9;
			_descriptionLbl.Text = "Description:";
			_descriptionLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _descEdit
			// 
			_descEdit.ContextMenuStrip = _textBoxMenu;
			_descEdit.Location = new Point(75, 79)
			;
			_descEdit.Name = "_descEdit";
			_descEdit.Size = new Size(609, 20)
			;
			_descEdit.TabIndex = 10;
			_descEdit.TextChanged += _description_TextChanged;
			// 
			// _priceAttrib
			// 
			_priceAttrib.ContextMenu = _emptyMenu;
			_priceAttrib.Controls.Add(_usage);
			_priceAttrib.Controls.Add(_tax);
			_priceAttrib.Controls.Add(_onp);
			_priceAttrib.Controls.Add(_taxLbl);
			_priceAttrib.Controls.Add(_usageLbl);
			_priceAttrib.Controls.Add(_onpLbl);
			_priceAttrib.FlatStyle = FlatStyle.System;
			_priceAttrib.Location = new Point(6, 104)
			;
			_priceAttrib.Name = "_priceAttrib";
			_priceAttrib.Size = new Size(214, 99)
			;
			_priceAttrib.TabIndex = 11;
			_priceAttrib.TabStop = false;
			_priceAttrib.Text = "Price Attributes";
			// 
			// _usage
			// 
			_usage.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_usage.ContextMenu = _emptyMenu;
			_usage.DropDownStyle = ComboBoxStyle.DropDownList;
			_usage.Location = new Point(66, 72)
			;
			_usage.Name = "_usage";
			_usage.Size = new Size(142, 21)
			;
			_usage.TabIndex = 5;
			_usage.SelectedIndexChanged += _usage_SelectedIndexChanged;
			// 
			// _tax
			// 
			_tax.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_tax.ContextMenu = _emptyMenu;
			_tax.DropDownStyle = ComboBoxStyle.DropDownList;
			_tax.Location = new Point(66, 46)
			;
			_tax.Name = "_tax";
			_tax.Size = new Size(142, 21)
			;
			_tax.TabIndex = 3;
			_tax.SelectedIndexChanged += _tax_SelectedIndexChanged;
			// 
			// _onp
			// 
			_onp.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_onp.ContextMenu = _emptyMenu;
			_onp.DropDownStyle = ComboBoxStyle.DropDownList;
			_onp.Location = new Point(66, 20)
			;
			_onp.Name = "_onp";
			_onp.Size = new Size(142, 21)
			;
			_onp.TabIndex = 1;
			_onp.SelectedIndexChanged += _onp_SelectedIndexChanged;
			// 
			// _taxLbl
			// 
			_taxLbl.ContextMenu = _emptyMenu;
			_taxLbl.FlatStyle = FlatStyle.System;
			_taxLbl.Location = new Point(8, 50)
			;
			_taxLbl.Name = "_taxLbl";
			_taxLbl.Size = new Size(57, 15)
			;
			_taxLbl.TabIndex = 2;
			_taxLbl.Text = "Tax:";
			_taxLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _usageLbl
			// 
			_usageLbl.ContextMenu = _emptyMenu;
			_usageLbl.FlatStyle = FlatStyle.System;
			_usageLbl.Location = new Point(8, 76)
			;
			_usageLbl.Name = "_usageLbl";
			_usageLbl.Size = new Size(57, 15)
			;
			_usageLbl.TabIndex = 4;
			_usageLbl.Text = "Usage:";
			_usageLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _onpLbl
			// 
			_onpLbl.ContextMenu = _emptyMenu;
			_onpLbl.FlatStyle = FlatStyle.System;
			_onpLbl.Location = new Point(8, 24)
			;
			_onpLbl.Name = "_onpLbl";
			_onpLbl.Size = new Size(57, 15)
			;
			_onpLbl.TabIndex = 0;
			_onpLbl.Text = "O&&P:";
			_onpLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _ignorePrint
			// 
			_ignorePrint.ContextMenu = _emptyMenu;
			_ignorePrint.FlatStyle = FlatStyle.System;
			_ignorePrint.Location = new Point(8, 208)
			;
			_ignorePrint.Name = "_ignorePrint";
			_ignorePrint.Size = new Size(122, 16)
			;
			_ignorePrint.TabIndex = 16;
			_ignorePrint.Text = "Ignore Print Act Prefix";
			_ignorePrint.CheckedChanged += _ignorePrint_CheckedChanged;
			// 
			// _calcGrp
			// 
			_calcGrp.ContextMenu = _emptyMenu;
			_calcGrp.Controls.Add(_invalidCalcLbl);
			_calcGrp.Controls.Add(_enterCalc);
			_calcGrp.Controls.Add(_defCalc);
			_calcGrp.Controls.Add(_calc);
			_calcGrp.FlatStyle = FlatStyle.System;
			_calcGrp.Location = new Point(228, 104)
			;
			_calcGrp.Name = "_calcGrp";
			_calcGrp.Size = new Size(200, 99)
			;
			_calcGrp.TabIndex = 12;
			_calcGrp.TabStop = false;
			_calcGrp.Text = "Calculation";
			// 
			// _invalidCalcLbl
			// 
			_invalidCalcLbl.AutoSize = true;
			_invalidCalcLbl.ContextMenu = _emptyMenu;
			_invalidCalcLbl.FlatStyle = FlatStyle.System;
			_invalidCalcLbl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte) (0)));
			_invalidCalcLbl.ForeColor = Color.Red;
			_invalidCalcLbl.Location = new Point(136, 44)
			;
			_invalidCalcLbl.Name = "_invalidCalcLbl";
			_invalidCalcLbl.Size = new Size(53, 13)
			;
			_invalidCalcLbl.TabIndex = 2;
			_invalidCalcLbl.Text = "(Invalid)";
			_invalidCalcLbl.TextAlign = ContentAlignment.MiddleLeft;
			_invalidCalcLbl.Visible = false;
			// 
			// _enterCalc
			// 
			_enterCalc.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_enterCalc.ContextMenu = _emptyMenu;
			_enterCalc.FlatStyle = FlatStyle.System;
			_enterCalc.Location = new Point(7, 43)
			;
			_enterCalc.Name = "_enterCalc";
			_enterCalc.Size = new Size(121, 16)
			;
			_enterCalc.TabIndex = 1;
			_enterCalc.Text = "Enter &Calculation";
			_enterCalc.CheckedChanged += _enterCalc_CheckedChanged;
			// 
			// _defCalc
			// 
			_defCalc.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_defCalc.ContextMenu = _emptyMenu;
			_defCalc.FlatStyle = FlatStyle.System;
			_defCalc.Location = new Point(7, 19)
			;
			_defCalc.Name = "_defCalc";
			_defCalc.Size = new Size(187, 16)
			;
			_defCalc.TabIndex = 0;
			_defCalc.Text = "Use &Default";
			_defCalc.CheckedChanged += _defCalc_CheckedChanged;
			// 
			// _calc
			// 
			_calc.Anchor = ((AnchorStyles) (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_calc.ContextMenuStrip = _textBoxMenu;
			_calc.Format = CalcBoxFormat.Number;
			_calc.Location = new Point(6, 69)
			;
			_calc.MaxValue = new Decimal(new[] {1316134911, 2328, 0, 131072});
			_calc.MinValue = new Decimal(new[] {0, 0, 0, 0});
			_calc.Name = "_calc";
			_calc.NumDecPlaces = 2;
			_calc.NumDigits = 10;
			_calc.Size = new Size(187, 24)
			;
			_calc.TabIndex = 3;
			_calc.TextAlign = HorizontalAlignment.Right;
			_calc.ValueChanged +=_calc_ValueChanged;
			_calc.Leave += _calc_Leave;
			// 
			// _unitLbl
			// 
			_unitLbl.ContextMenu = _emptyMenu;
			_unitLbl.FlatStyle = FlatStyle.System;
			_unitLbl.Location = new Point(436, 112)
			;
			_unitLbl.Name = "_unitLbl";
			_unitLbl.Size = new Size(48, 15)
			;
			_unitLbl.TabIndex = 13;
			_unitLbl.TabStop = true;
			_unitLbl.Text = "Unit:";
			_unitLbl.TextAlign = ContentAlignment.MiddleLeft;
			_unitLbl.LinkClicked += _unitLbl_LinkClicked;
			// 
			// _selectorLbl
			// 
			_selectorLbl.ContextMenu = _emptyMenu;
			_selectorLbl.FlatStyle = FlatStyle.System;
			_selectorLbl.Location = new Point(202, 56)
			;
			_selectorLbl.Name = "_selectorLbl";
			_selectorLbl.Size = new Size(49, 15)
			;
			_selectorLbl.TabIndex = 5;
			_selectorLbl.Text = "Selector:";
			_selectorLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _selector
			// 
			_selector.CharacterCasing = CharacterCasing.Upper;
			_selector.ContextMenuStrip = _textBoxMenu;
			_selector.Location = new Point(260, 52)
			;
			_selector.Name = "_selector";
			_selector.Size = new Size(106, 20)
			;
			_selector.TabIndex = 6;
			_selector.TextChanged += _selector_TextChanged;
			_selector.KeyDown += _selector_KeyDown;
			_selector.KeyPress += _selector_KeyPress;
			_selector.Leave += _heading_Leave;
			// 
			// _defAct
			// 
			_defAct.ColumnWidths = new[] {50, 138};
			_defAct.ContextMenu = _emptyMenu;
			_defAct.DropDownWidth = 195;
			_defAct.DroppedDown = false;
			_defAct.Location = new Point(488, 52)
			;
			_defAct.Name = "_defAct";
			_defAct.ReadOnly = false;
			_defAct.SelectedIndex = -1;
			_defAct.SelectedItem = null;
			_defAct.SelectedKey = null;
			_defAct.SelectedText = "";
			_defAct.SelectedValue = null;
			_defAct.Size = new Size(74, 21)
			;
			_defAct.TabIndex = 8;
			_defAct.SelectedIndexChanged += _defAct_SelectedIndexChanged;
			// 
			// _defActLbl
			// 
			_defActLbl.ContextMenu = _emptyMenu;
			_defActLbl.FlatStyle = FlatStyle.System;
			_defActLbl.Location = new Point(372, 56)
			;
			_defActLbl.Name = "_defActLbl";
			_defActLbl.Size = new Size(107, 13)
			;
			_defActLbl.TabIndex = 7;
			_defActLbl.Text = "Default Activity:";
			_defActLbl.TextAlign = ContentAlignment.TopRight;
			// 
			// _unit
			// 
			_unit.Enabled = true;
			_unit.Location = new Point(488, 109)
			;
			_unit.Name = "_unit";
			editorButton3.Caption = "";
			editorButton3.Image = null;
			editorButton3.Kind = unchecked (((ButtonPredefines) (-1)));
			_unit.Properties.Buttons.Add(editorButton3);
			_unit.Properties.ContextMenuStrip = null;
			_unit.Properties.DropDownRows = 12;
			_unit.Properties.LookUpData.DisplayField = "Code";
			_unit.Properties.LookUpData.KeyField = "Code";
			lookUpColumnInfo5.Alignment = StringAlignment.Near;
			lookUpColumnInfo5.Caption = "Code";
			lookUpColumnInfo5.FieldName = "Code";
			lookUpColumnInfo5.FormatString = "";
			lookUpColumnInfo5.FormatType = LookUpFormatType.None;
			lookUpColumnInfo5.Visible = true;
			lookUpColumnInfo5.Width = 60;
			lookUpColumnInfo6.Alignment = StringAlignment.Near;
			lookUpColumnInfo6.Caption = "Description";
			lookUpColumnInfo6.FieldName = "Desc";
			lookUpColumnInfo6.FormatString = "";
			lookUpColumnInfo6.FormatType = LookUpFormatType.None;
			lookUpColumnInfo6.Visible = true;
			lookUpColumnInfo6.Width = 120;
			_unit.Properties.LookUpData.ListFields.AddRange(new[] {lookUpColumnInfo5, lookUpColumnInfo6});
			_unit.Properties.NullString = "";
			_unit.Properties.PopupWidth = 196;
			_unit.Size = new Size(90, 21)
			;
			_unit.TabIndex = 47;
			_unit.TabStop = false;
			_unit.CloseUp += _unit_CloseUp;
			_unit.ValueChanged +=_unit_ValueChanged;
			// 
			// _itemTabs
			// 
			_itemTabs.Controls.Add(_actPriceTable);
			_itemTabs.Controls.Add(_graphic);
			_itemTabs.Controls.Add(_tabSketch);
			_itemTabs.Controls.Add(_tabLinks);
			_itemTabs.Controls.Add(_tabTags);
			_itemTabs.Location = new Point(5,233)
			;
			_itemTabs.Name = "_itemTabs";
			_itemTabs.SelectedIndex = 0;
			_itemTabs.Size = new Size(677, 254)
			;
			_itemTabs.TabIndex = 17;
			_itemTabs.SelectedIndexChanged += _itemTabs_SelectedIndexChanged;
			// 
			// _actPriceTable
			// 
			_actPriceTable.BackColor = SystemColors.Window;
			_actPriceTable.ContextMenu = _emptyMenu;
			_actPriceTable.Controls.Add(_actFTable);
			_actPriceTable.Controls.Add(_actDel);
			_actPriceTable.Controls.Add(_actEdit);
			_actPriceTable.Controls.Add(_actTable);
			_actPriceTable.Location = new Point(4, 22)
			;
			_actPriceTable.Name = "_actPriceTable";
			_actPriceTable.Size = new Size(669, 228)
			;
			_actPriceTable.TabIndex = 0;
			_actPriceTable.Text = "Activity Price Table";
			_actPriceTable.UseVisualStyleBackColor = true;
			// 
			// _actFTable
			// 
			_actFTable.Anchor = ((AnchorStyles) (((AnchorStyles.Bottom | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_actFTable.ContextMenuStrip = _gridMenu;
			_actFTable.EditorsRepository = _plRepository;
			_actFTable.Location = new Point(5, 122)
			;
			_actFTable.MainView = _actFView;
			_actFTable.Name = "_actFTable";
			_actFTable.Size = new Size(659, 71)
			;
			_actFTable.TabIndex = 1;
			_actFTable.TabStop = false;
			_actFTable.Text = "Item Activities";
			// 
			// _actFView
			// 
			_actFView.BehaviorOptions = 0;
			_actFView.Columns.AddRange(new[] {_fSymbol, _fActivity, _fLink, _fHardCost, _fMarket, _fUnitPrice});
			_actFView.DefaultEdit = _textEdit;
			_actFView.DisabledBackColor = SystemColors.Control;
			_actFView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			_actFView.GroupPanelText = "";
			_actFView.HorzScrollVisibility = ScrollVisibility.Never;
			_actFView.MenuOptions = 0;
			_actFView.Name = "_actFView";
			_actFView.SelectionAnchorRowHandle = -999999;
			_actFView.UseDisabledBackColor = true;
			_actFView.VertScrollTipFieldName = null;
			_actFView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags) (DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth));
			// 
			// _fSymbol
			// 
			_fSymbol.BorderStyle = new ViewStyle("Style19", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fSymbol.FieldName = "Symbol";
			_fSymbol.FilterInfo = columnfilterinfo13;
			_fSymbol.Name = "_fSymbol";
			_fSymbol.Options = DevExpress.XtraGrid.Columns.ColumnOptions.NonEditing;
			_fSymbol.StyleName = "JustCenter";
			_fSymbol.VisibleIndex = 0;
			_fSymbol.Width = 30;
			// 
			// _fActivity
			// 
			_fActivity.BorderStyle = new ViewStyle("Style20", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fActivity.FieldName = "Description";
			_fActivity.FilterInfo = columnfilterinfo14;
			_fActivity.Name = "_fActivity";
			_fActivity.Options = 0;
			_fActivity.VisibleIndex = 1;
			_fActivity.Width = 133;
			// 
			// _fLink
			// 
			_fLink.BorderStyle = new ViewStyle("Style21", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fLink.FieldName = "Link";
			_fLink.FilterInfo = columnfilterinfo15;
			_fLink.Name = "_fLink";
			_fLink.Options = 0;
			_fLink.Width = 109;
			// 
			// _fHardCost
			// 
			_fHardCost.BorderStyle = new ViewStyle("Style22", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fHardCost.FieldName = "HardCost";
			_fHardCost.FilterInfo = columnfilterinfo16;
			_fHardCost.Name = "_fHardCost";
			_fHardCost.Options = 0;
			_fHardCost.StyleName = "JustRight";
			_fHardCost.VisibleIndex = 2;
			_fHardCost.Width = 81;
			// 
			// _fMarket
			// 
			_fMarket.BorderStyle = new ViewStyle("Style23", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fMarket.FieldName = "Market";
			_fMarket.FilterInfo = columnfilterinfo17;
			_fMarket.Name = "_fMarket";
			_fMarket.Options = 0;
			_fMarket.StyleName = "JustRight";
			_fMarket.VisibleIndex = 3;
			_fMarket.Width = 108;
			// 
			// _fUnitPrice
			// 
			_fUnitPrice.BorderStyle = new ViewStyle("Style24", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			_fUnitPrice.FieldName = "UnitPrice";
			_fUnitPrice.FilterInfo = columnfilterinfo18;
			_fUnitPrice.Name = "_fUnitPrice";
			_fUnitPrice.Options = 0;
			_fUnitPrice.StyleName = "JustRight";
			_fUnitPrice.VisibleIndex = 4;
			_fUnitPrice.Width = 88;
			// 
			// _actDel
			// 
			_actDel.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			_actDel.ContextMenu = _emptyMenu;
			_actDel.FlatStyle = FlatStyle.System;
			_actDel.Location = new Point(135, 199)
			;
			_actDel.Name = "_actDel";
			_actDel.Size = new Size(75, 23)
			;
			_actDel.TabIndex = 3;
			_actDel.Text = "Remove";
			_actDel.Click += _ActDel_Click;
			// 
			// _actEdit
			// 
			_actEdit.Anchor = ((AnchorStyles) ((AnchorStyles.Bottom | AnchorStyles.Left)));
			_actEdit.ContextMenu = _emptyMenu;
			_actEdit.FlatStyle = FlatStyle.System;
			_actEdit.Location = new Point(30, 199)
			;
			_actEdit.Name = "_actEdit";
			_actEdit.Size = new Size(75, 23)
			;
			_actEdit.TabIndex = 2;
			_actEdit.Text = "Edit...";
			_actEdit.Click += _ActEdit_Click;
			// 
			// _actTable
			// 
			_actTable.Anchor = ((AnchorStyles) ((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			_actTable.ContextMenuStrip = _gridMenu;
			_actTable.EditorsRepository = _plRepository;
			_actTable.Location = new Point(5, 8)
			;
			_actTable.MainView = _actView;
			_actTable.Name = "_actTable";
			_actTable.Size = new Size(659, 113)
			;
			_actTable.TabIndex = 0;
			_actTable.Text = "Item Activities";
			_actTable.ProcessGridKey += _actTable_ProcessGridKey;
			// 
			// _actView
			// 
			_actView.BehaviorOptions = ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags) ((DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.NO_ITERATOR_COLUMN_SELECTED_MESSAGE | DevExpress.XtraGrid.Views.Grid.BehaviorOptionsFlags.MouseRightSelectsRow)));
			_actView.Columns.AddRange(new[] { Symbol, Description, Link, HardCost, Market, UnitPrice});
			_actView.DefaultEdit = _textEdit;
			_actView.DisabledBackColor = SystemColors.Control;
			_actView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			_actView.GroupPanelText = "";
			_actView.HorzScrollVisibility = ScrollVisibility.Never;
			_actView.MenuOptions = 0;
			_actView.Name = "_actView";
			_actView.SelectionAnchorRowHandle = -999999;
			_actView.UseDisabledBackColor = true;
			_actView.ViewOptions = ((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags) (((DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.EnableAppearanceEvenRow | DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ColumnAutoWidth) 
				| DevExpress.XtraGrid.Views.Grid.ViewOptionsFlags.ShowIndicator)));
			_actView.CustomDrawCell += _actView_CustomDrawCell;
			_actView.SelectionChanged +=_actView_SelectionChanged;
			_actView.KeyDown += _actTable_ProcessGridKey;
			_actView.MouseDown +=_actView_MouseDown;
			// 
			// Symbol
			// 
			Symbol.BorderStyle = new ViewStyle("Style25", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			Symbol.FieldName = "Symbol";
			Symbol.FilterInfo = columnfilterinfo19;
			Symbol.MinWidth = 30;
			Symbol.Name = "Symbol";
			Symbol.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) ((((DevExpress.XtraGrid.Columns.ColumnOptions.CanResized | DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly) 
				| DevExpress.XtraGrid.Columns.ColumnOptions.CanShowEditor) 
				| DevExpress.XtraGrid.Columns.ColumnOptions.CanSorted)));
			Symbol.StyleName = "Center";
			Symbol.VisibleIndex = 0;
			Symbol.Width = 30;
			// 
			// Description
			// 
			Description.BorderStyle = new ViewStyle("Style26", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			Description.Caption = "Activity";
			Description.FieldName = "Description";
			Description.FilterInfo = columnfilterinfo20;
			Description.MinWidth = 80;
			Description.Name = "Description";
			Description.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) (DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly));
			Description.StyleName = "Left";
			Description.VisibleIndex = 1;
			Description.Width = 166;
			// 
			// Link
			// 
			Link.BorderStyle = new ViewStyle("Style27", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			Link.Caption = "Link";
			Link.FieldName = "Link";
			Link.FilterInfo = columnfilterinfo21;
			Link.Name = "Link";
			Link.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) (DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly));
			Link.StyleName = "Left";
			Link.Width = 109;
			// 
			// HardCost
			// 
			HardCost.BorderStyle = new ViewStyle("Style28", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			HardCost.Caption = "Hard Cost";
			HardCost.FieldName = "HardCost";
			HardCost.FilterInfo = columnfilterinfo22;
			HardCost.MinWidth = 80;
			HardCost.Name = "HardCost";
			HardCost.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) (DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly));
			HardCost.StyleName = "Right";
			HardCost.VisibleIndex = 2;
			HardCost.Width = 130;
			// 
			// Market
			// 
			Market.BorderStyle = new ViewStyle("Style29", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			Market.Caption = "Market Conditions";
			Market.FieldName = "Market";
			Market.FilterInfo = columnfilterinfo23;
			Market.MinWidth = 80;
			Market.Name = "Market";
			Market.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) (DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly));
			Market.StyleName = "Right";
			Market.VisibleIndex = 3;
			Market.Width = 130;
			// 
			// UnitPrice
			// 
			UnitPrice.BorderStyle = new ViewStyle("Style30", null, new Font("Microsoft Sans Serif", 8F), "", ((StyleOptions)1023), true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Default, null, Color.DarkGray, SystemColors.WindowText);
			UnitPrice.Caption = "Untaxed Unit Price";
			UnitPrice.FieldName = "UnitPrice";
			UnitPrice.FilterInfo = columnfilterinfo24;
			UnitPrice.MinWidth = 80;
			UnitPrice.Name = "UnitPrice";
			UnitPrice.Options = ((DevExpress.XtraGrid.Columns.ColumnOptions) (DevExpress.XtraGrid.Columns.ColumnOptions.ReadOnly));
			UnitPrice.StyleName = "Right";
			UnitPrice.VisibleIndex = 4;
			UnitPrice.Width = 130;
			// 
			// _graphic
			// 
			_graphic.BackColor = SystemColors.Window;
			_graphic.ContextMenu = _emptyMenu;
			_graphic.Controls.Add(_customGraphicRB);
			_graphic.Controls.Add(_xm8GraphicRB);
			_graphic.Controls.Add(_graphicBox);
			_graphic.Location = new Point(4, 22)
			;
			_graphic.Name = "_graphic";
			_graphic.Size = new Size(669, 228)
			;
			_graphic.TabIndex = 1;
			_graphic.Text = "Graphic";
			_graphic.UseVisualStyleBackColor = true;
			// 
			// _customGraphicRB
			// 
			_customGraphicRB.AutoSize = true;
			_customGraphicRB.Location = new Point(8, 30)
			;
			_customGraphicRB.Name = "_customGraphicRB";
			_customGraphicRB.Size = new Size(125, 17)
			;
			_customGraphicRB.TabIndex = 4;
			_customGraphicRB.Text = "Use Custom Graphic:";
			_customGraphicRB.UseVisualStyleBackColor = true;
			_customGraphicRB.CheckedChanged += GraphicRBCheckedChanged;
			// 
			// _xm8GraphicRB
			// 
			_xm8GraphicRB.AutoSize = true;
			_xm8GraphicRB.Checked = true;
			_xm8GraphicRB.Location = new Point(8, 7)
			;
			_xm8GraphicRB.Name = "_xm8GraphicRB";
			_xm8GraphicRB.Size = new Size(137, 17)
			;
			_xm8GraphicRB.TabIndex = 3;
			_xm8GraphicRB.TabStop = true;
			_xm8GraphicRB.Text = "Use Jalterel Graphic:";
			_xm8GraphicRB.UseVisualStyleBackColor = true;
			_xm8GraphicRB.CheckedChanged += GraphicRBCheckedChanged;
			// 
			// _graphicBox
			// 
			_graphicBox.Location = new Point(351, 7)
			;
			_graphicBox.Name = "_graphicBox";
			_graphicBox.ReadOnly = false;
			_graphicBox.Size = new Size(211, 218)
			;
			_graphicBox.TabIndex = 5;

			// 
			// _tabSketch
			// 
			_tabSketch.BackColor = SystemColors.Window;
			_tabSketch.Controls.Add(button1);
			_tabSketch.Controls.Add(_sketchOptions);
			_tabSketch.Controls.Add(_sktGraphic);
			_tabSketch.Location = new Point(4, 22)
			;
			_tabSketch.Name = "_tabSketch";
			_tabSketch.Size = new Size(669, 228)
			;
			_tabSketch.TabIndex = 2;
			_tabSketch.Text = "Sketch Properties";
			_tabSketch.UseVisualStyleBackColor = true;
			// 
			// button1
			// 
			button1.Location = new Point(17, 16)
			;
			button1.Name = "button1";
			button1.Size = new Size(162, 23)
			;
			button1.TabIndex = 82;
			button1.Text = "Edit Item Properties";
			button1.UseVisualStyleBackColor = true;
			button1.Click +=EditItemPropertiesClick;
			// 
			// _sketchOptions
			// 
			_sketchOptions.AllowNone = false;
			_sketchOptions.Location = new Point(196, 16)
			;
			_sketchOptions.Name = "_sketchOptions";
			_sketchOptions.Size = new Size(470, 208)
			;
			_sketchOptions.TabIndex = 5;
			_sketchOptions.PropertyValueChanged +=_sketchOptions_PropertyValueChanged;
			// 
			// _sktGraphic
			// 
			_sktGraphic.Location = new Point(87, 104)
			;
			_sktGraphic.Name = "_sktGraphic";
			_sktGraphic.Size = new Size(32, 32)
			;
			_sktGraphic.SizeMode = PictureBoxSizeMode.StretchImage;
			_sktGraphic.TabIndex = 81;
			_sktGraphic.TabStop = false;
			// 
			// _tabLinks
			// 
			_tabLinks.Location = new Point(4, 22)
			;
			_tabLinks.Name = "_tabLinks";
			_tabLinks.Size = new Size(669, 228)
			;
			_tabLinks.TabIndex = 3;
			_tabLinks.Text = "Links";
			_tabLinks.UseVisualStyleBackColor = true;
			// 
			// _tabTags
			// 
			_tabTags.Location = new Point(4, 22)
			;
			_tabTags.Name = "_tabTags";
			_tabTags.Size = new Size(669, 228)
			;
			_tabTags.TabIndex = 4;
			_tabTags.Text = "Tags";
			_tabTags.UseVisualStyleBackColor = true;
			// 
			// _depGrp
			// 
			_depGrp.ContextMenu = _emptyMenu;
			_depGrp.Controls.Add(_depMax);
			_depGrp.Controls.Add(_lifeExpectancy);
			_depGrp.Controls.Add(_defDep);
			_depGrp.Controls.Add(_lifeExpectancyLbl);
			_depGrp.Controls.Add(_depMaxLbl);
			_depGrp.FlatStyle = FlatStyle.System;
			_depGrp.Location = new Point(437, 137)
			;
			_depGrp.Name = "_depGrp";
			_depGrp.Size = new Size(245, 66)
			;
			_depGrp.TabIndex = 15;
			_depGrp.TabStop = false;
			_depGrp.Text = "Depreciation";
			// 
			// _depMax
			// 
			_depMax.ContextMenuStrip = _textBoxMenu;
			_depMax.Format = CalcBoxFormat.Number;
			_depMax.Location = new Point(184, 40)
			;
			_depMax.MaxValue = new Decimal(new[] {100, 0, 0, 0});
			_depMax.MinValue = new Decimal(new[] {0, 0, 0, 0});
			_depMax.Name = "_depMax";
			_depMax.NumDecPlaces = 0;
			_depMax.NumDigits = 3;
			_depMax.RightToLeft = RightToLeft.No;
			_depMax.ShowCalcButton = false;
			_depMax.Size = new Size(55, 23)
			;
			_depMax.TabIndex = 4;
			_depMax.TextAlign = HorizontalAlignment.Right;
			_depMax.ValueChanged +=_depMax_ValueChanged;
			_depMax.KeyDown +=_dep_KeyDown;
			// 
			// _lifeExpectancy
			// 
			_lifeExpectancy.ContextMenuStrip = _textBoxMenu;
			_lifeExpectancy.Format = CalcBoxFormat.Number;
			_lifeExpectancy.Location = new Point(92, 40)
			;
			_lifeExpectancy.MaxValue = new Decimal(new[] {100000000, 0, 0, 0});
			_lifeExpectancy.MinValue = new Decimal(new[] {0, 0, 0, 0});
			_lifeExpectancy.Name = "_lifeExpectancy";
			_lifeExpectancy.NumDecPlaces = 2;
			_lifeExpectancy.NumDigits = 9;
			_lifeExpectancy.ShowCalcButton = false;
			_lifeExpectancy.Size = new Size(55, 23)
			;
			_lifeExpectancy.TabIndex = 2;
			_lifeExpectancy.TextAlign = HorizontalAlignment.Right;
			_lifeExpectancy.ValueChanged +=_depYear_ValueChanged;
			_lifeExpectancy.KeyDown +=_dep_KeyDown;
			// 
			// _defDep
			// 
			_defDep.FlatStyle = FlatStyle.System;
			_defDep.Location = new Point(8, 17)
			;
			_defDep.Name = "_defDep";
			_defDep.Size = new Size(160, 18)
			;
			_defDep.TabIndex = 0;
			_defDep.Text = "Use Default";
			_defDep.CheckedChanged += _defDep_CheckedChanged;
			// 
			// _lifeExpectancyLbl
			// 
			_lifeExpectancyLbl.ContextMenu = _emptyMenu;
			_lifeExpectancyLbl.FlatStyle = FlatStyle.System;
			_lifeExpectancyLbl.Location = new Point(8, 44)
			;
			_lifeExpectancyLbl.Name = "_lifeExpectancyLbl";
			_lifeExpectancyLbl.Size = new Size(82, 15)
			;
			_lifeExpectancyLbl.TabIndex = 1;
			_lifeExpectancyLbl.Text = "Life Expectancy:";
			_lifeExpectancyLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _depMaxLbl
			// 
			_depMaxLbl.ContextMenu = _emptyMenu;
			_depMaxLbl.FlatStyle = FlatStyle.System;
			_depMaxLbl.Location = new Point(155, 44)
			;
			_depMaxLbl.Name = "_depMaxLbl";
			_depMaxLbl.Size = new Size(28, 15)
			;
			_depMaxLbl.TabIndex = 3;
			_depMaxLbl.Text = "Max:";
			_depMaxLbl.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// _chkXVACV
			// 
			_chkXVACV.Enabled = false;
			_chkXVACV.FlatStyle = FlatStyle.System;
			_chkXVACV.Location = new Point(514, 208)
			;
			_chkXVACV.Name = "_chkXVACV";
			_chkXVACV.Size = new Size(170, 16)
			;
			_chkXVACV.TabIndex = 7;
			_chkXVACV.Text = "Include in Straight Line Deprec.";
			// 
			// _udSearchFactor
			// 
			_udSearchFactor.Location = new Point(224, 206)
			;
			_udSearchFactor.Maximum = new Decimal(new[] {50, 0, 0, 0});
			_udSearchFactor.Minimum = new Decimal(new[] {50, 0, 0, -2147483648});
			_udSearchFactor.Name = "_udSearchFactor";
			_udSearchFactor.Size = new Size(39, 20)
			;
			_udSearchFactor.TabIndex = 53;
			_udSearchFactor.TextAlign = HorizontalAlignment.Right;
			_udSearchFactor.ValueChanged +=_udSearchFactor_ValueChanged;
			_udSearchFactor.KeyUp += _udSearchFactor_KeyUp;
			// 
			// _lblSearchFactor
			// 
			_lblSearchFactor.AutoSize = true;
			_lblSearchFactor.Location = new Point(147, 209)
			;
			_lblSearchFactor.Name = "_lblSearchFactor";
			_lblSearchFactor.Size = new Size(77, 13)
			;
			_lblSearchFactor.TabIndex = 52;
			_lblSearchFactor.Text = "Search Factor:";
			// 
			// _labMinGrpLbl
			// 
			_labMinGrpLbl.ContextMenu = _emptyMenu;
			_labMinGrpLbl.FlatStyle = FlatStyle.System;
			_labMinGrpLbl.Location = new Point(280, 208)
			;
			_labMinGrpLbl.Name = "_labMinGrpLbl";
			_labMinGrpLbl.Size = new Size(120, 15)
			;
			_labMinGrpLbl.TabIndex = 3;
			_labMinGrpLbl.TabStop = true;
			_labMinGrpLbl.Text = "Labor Minimum Group:";
			_labMinGrpLbl.TextAlign = ContentAlignment.MiddleLeft;
			_labMinGrpLbl.LinkClicked += _labMinGrpLbl_LinkClicked;
			// 
			// _laborMinGroup
			// 
			_laborMinGroup.Enabled = true;
			_laborMinGroup.Location = new Point(400, 206)
			;
			_laborMinGroup.Name = "_laborMinGroup";
			editorButton2.Caption = "";
			editorButton2.Image = null;
			editorButton2.Kind = unchecked (((ButtonPredefines) (-1)));
			_laborMinGroup.Properties.Buttons.Add(editorButton2);
			_laborMinGroup.Properties.ContextMenuStrip = null;
			_laborMinGroup.Properties.LookUpData.DisplayField = "Key";
			_laborMinGroup.Properties.LookUpData.KeyField = "Key";
			lookUpColumnInfo3.Alignment = StringAlignment.Near;
			lookUpColumnInfo3.Caption = "Code";
			lookUpColumnInfo3.FieldName = "Key";
			lookUpColumnInfo3.FormatString = "";
			lookUpColumnInfo3.FormatType = LookUpFormatType.None;
			lookUpColumnInfo3.Visible = true;
			lookUpColumnInfo3.Width = 80;
			lookUpColumnInfo4.Alignment = StringAlignment.Near;
			lookUpColumnInfo4.Caption = "Description";
			lookUpColumnInfo4.FieldName = "Description";
			lookUpColumnInfo4.FormatString = "";
			lookUpColumnInfo4.FormatType = LookUpFormatType.None;
			lookUpColumnInfo4.Visible = true;
			lookUpColumnInfo4.Width = 240;
			_laborMinGroup.Properties.LookUpData.ListFields.AddRange(new[] {lookUpColumnInfo3, lookUpColumnInfo4});
			_laborMinGroup.Properties.NullString = "";
			_laborMinGroup.Properties.PopupWidth = 322;
			_laborMinGroup.Size = new Size(96, 21)
			;
			_laborMinGroup.TabIndex = 4;
			_laborMinGroup.CloseUp += _laborMinGroup_CloseUp;
			_laborMinGroup.ValueChanged +=_laborMinGroup_ValueChanged;
			// 
			// Item
			// 
			AutoScroll = true;
			AutoScrollMargin = new Size(3, 3)
			;
			Controls.Add(_laborMinGroup);
			Controls.Add(_labMinGrpLbl);
			Controls.Add(_udSearchFactor);
			Controls.Add(_lblSearchFactor);
			Controls.Add(_ignorePrint);
			Controls.Add(_depGrp);
			Controls.Add(_itemTabs);
			Controls.Add(_unit);
			Controls.Add(_defAct);
			Controls.Add(_defActLbl);
			Controls.Add(_chkXVACV);
			Controls.Add(_selector);
			Controls.Add(_selectorLbl);
			Controls.Add(_unitLbl);
			Controls.Add(_calcGrp);
			Controls.Add(_priceAttrib);
			Controls.Add(_descEdit);
			Controls.Add(_descriptionLbl);
			Controls.Add(_category);
			Controls.Add(_heading);
			Controls.Add(_headingLbl);
			Controls.Add(_title);
			Controls.Add(_categoryLbl);
			Name = "Item";
			Size = new Size(691, 492)
			;
			Controls.SetChildIndex(_categoryLbl, 0);
			Controls.SetChildIndex(_title, 0);
			Controls.SetChildIndex(_headingLbl, 0);
			Controls.SetChildIndex(_heading, 0);
			Controls.SetChildIndex(_category, 0);
			Controls.SetChildIndex(_descriptionLbl, 0);
			Controls.SetChildIndex(_descEdit, 0);
			Controls.SetChildIndex(_priceAttrib, 0);
			Controls.SetChildIndex(_calcGrp, 0);
			Controls.SetChildIndex(_unitLbl, 0);
			Controls.SetChildIndex(_selectorLbl, 0);
			Controls.SetChildIndex(_selector, 0);
			Controls.SetChildIndex(_chkXVACV, 0);
			Controls.SetChildIndex(_defActLbl, 0);
			Controls.SetChildIndex(_defAct, 0);
			Controls.SetChildIndex(_unit, 0);
			Controls.SetChildIndex(_itemTabs, 0);
			Controls.SetChildIndex(_depGrp, 0);
			Controls.SetChildIndex(_ignorePrint, 0);
			Controls.SetChildIndex(_placeHolder, 0);
			Controls.SetChildIndex(_lblSearchFactor, 0);
			Controls.SetChildIndex(_udSearchFactor, 0);
			Controls.SetChildIndex(_labMinGrpLbl, 0);
			Controls.SetChildIndex(_laborMinGroup, 0);
			((ISupportInitialize) (_textEdit)).EndInit();
			((ISupportInitialize) (_rateEdit)).EndInit();
			((ISupportInitialize) (_dollarEdit)).EndInit();
			((ISupportInitialize) (_textROEdit)).EndInit();
			((ISupportInitialize) (_checkEdit)).EndInit();
			((ISupportInitialize) (_timer)).EndInit();
			((ISupportInitialize) (_category)).EndInit();
			_priceAttrib.ResumeLayout(false);
			_calcGrp.ResumeLayout(false);
			_calcGrp.PerformLayout();
			((ISupportInitialize) (_unit)).EndInit();
			_itemTabs.ResumeLayout(false);
			_actPriceTable.ResumeLayout(false);
			((ISupportInitialize) (_actFTable)).EndInit();
			((ISupportInitialize)(_actFView)).EndInit();
			((ISupportInitialize) (_actTable)).EndInit();
			((ISupportInitialize)(_actView)).EndInit();
			_graphic.ResumeLayout(false);
			_graphic.PerformLayout();
			_tabSketch.ResumeLayout(false);
			((ISupportInitialize) (_sktGraphic)).EndInit();
			_depGrp.ResumeLayout(false);
			((ISupportInitialize) (_udSearchFactor)).EndInit();
			((ISupportInitialize) (_laborMinGroup)).EndInit();
			ResumeLayout(false);
			PerformLayout();

		}
		#endregion
	}
}
