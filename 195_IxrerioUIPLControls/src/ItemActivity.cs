/*
 * Loads and shows one activity in a tabbed editing screen, taking either the header-activity
 * branch or the item-activity branch depending on the path's screen type. Initialize stores the
 * data module, path and callbacks, prepares captions, limits and read-only state, then calls Init.
 * Init reads the activity code from the path and calls GetFreshData. GetFreshData opens the
 * current context if needed, fills the definition, phase and price fields, and hands the assembly
 * list to FillAsmTable. FillAsmTable opens each component and supporting event in the shared
 * temporary context slot and closes it before the next one. SwitchItm reuses the same screen for a
 * different path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.UI;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.ProjPLShared;
using Core.UI;
using Core.UI.Extended;
using Core.Data;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.PLAB;
using Ixrerio.MP.Global;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.PLControls {
	public partial class ItemActivity : PLScreen {
		/// <summary>
		/// True when the path's screen type is HeaderActivity; it picks the header or item branch
		/// in GetFreshData and in SetCurrCtxt.
		/// </summary>
		private bool _isHeading;
		private string _cat = "";//.................. category
		private string _sel = "";//.................. selector
		/// <summary>
		/// Activity code, taken from the last key of the data path each time Init runs.
		/// </summary>
		private string _act;//....................... activity code
		/// <summary>
		/// Rows bound to _asmTable; FillAsmTable appends one Asm per material, labor and equipment
		/// assembly.
		/// </summary>
		private List<Asm>		_asmList		= new List<Asm>();
		private List<SupEv>		_sptEquList		= new List<SupEv>();
		private List<SupEv>		_sptLabList		= new List<SupEv>();
		private List<SupEv>		_sptMatList		= new List<SupEv>();
		private List<Comp>		_cmpEquList		= new List<Comp>();
		private List<Comp>		_cmpLabList		= new List<Comp>();
		private List<Comp>		_cmpMatList		= new List<Comp>();
		private List<SmSalesTax> _taxList = new List<SmSalesTax>();
		private string			_lastAsmType;
		/// <summary>
		/// Set to true at the start of GetFreshData and back to false once a load finishes.
		/// </summary>
		private bool			_updating		= false;
		private bool			_equBuilt		= false;
		private bool			_labBuilt		= false;
		private bool			_matBuilt		= false;
		private bool			_addMode		= false;
		/// <summary>
		/// While this is true, GetFreshData does not replay the jurisdiction selection change after
		/// a load.
		/// </summary>
		private bool			_firstTimeTax	= true;
		/// <summary>
		/// Callback passed into Initialize and stored here.
		/// </summary>
		private ActTypeChgDelegate	ActTypeChg;

		private IContainer components;
		private ComboBox _type;
		private Label _phaseLbl;
		private ComboBox _phase;
		private Label _title;
		private TabControl _actTabs;
		private TabPage _definition;
		private TabPage _asmInfo;
		private TabPage _sptEvents;
		private Label _activityLbl;
		private Label _activity;
		private Label _typeLbl;
		private Label _materialLbl;
		private Label _equipmentLbl;
		private Label _retailLaborLbl;
		private Label _marketConditionsLbl;
		private Label _replacePriceLbl;
		private CalcBox _mat;
		private CalcBox _equipment;
		private CalcBox _retailLab;
		private CalcBox _marketConditions;
		private CalcBox _replacePrice;
		private NoFlickerGroupBox _matExp;
		private Label _matPlus;
		private Label _nonContractorLbl;
		private Label _contractorLbl;
		private NoFlickerGroupBox _laborExp;
		private Label _laborPlus2;
		private Label _overheadLbl;
		private Label _laborPlus1;
		private Label _burdenLbl;
		private Label _wageLbl;
		private CalcBox _nonContractor;
		private CalcBox _contractor;
		private CalcBox _wage;
		private CalcBox _burden;
		private CalcBox _overhead;
		private CalcBox _ppu;
		private CalcBox _yield;
		private CalcBox _compPrc;
		private NoFlickerGroupBox _assemblyGrp;
		private Button _addAsm;
		private Button _deleteAsm;
		private DevExpress.XtraGrid.GridControl _asmTable;
		private DevExpress.XtraGrid.Columns.GridColumn AsmType;
		private DevExpress.XtraGrid.Columns.GridColumn CompCode;
		private DevExpress.XtraGrid.Columns.GridColumn CompPrice;
		private DevExpress.XtraGrid.Columns.GridColumn DirectYield;
		private DevExpress.XtraGrid.Columns.GridColumn SptEvent;
		private DevExpress.XtraGrid.Columns.GridColumn Yield;
		private DevExpress.XtraGrid.Columns.GridColumn PPU;
		private DevExpress.XtraGrid.Views.Grid.GridView _asmView;
		private Line _equalsLine;
		private TextBox _supportEvents;
		private Label _asmTypeLbl;
		private ComboBox _asmType;
		private Label _compPrcLbl;
		private Label _descLbl;
		private Label _directYieldLbl;
		private Label _yieldLbl;
		private Label _yieldDef;
		private CalcBox _directYield;
		private Label _desc;
		private Label _ppuDef;
		private Label _PPULbl;
		private Label _supEventPer;
		private Arrow _matArrow;
		private Arrow _labArrow;
		private DevExpress.XtraGrid.GridControl _taxTable;
		private DevExpress.XtraGrid.Views.Grid.GridView _taxView;
		private DevExpress.XtraGrid.Columns.GridColumn _taxName;
		private DevExpress.XtraGrid.Columns.GridColumn _taxRate;
		private DevExpress.XtraGrid.Columns.GridColumn _taxAmt;
		private DevExpress.XtraGrid.Columns.GridColumn _taxBase;
		private DevExpress.XtraEditors.LookUpEdit _spt;
		private DevExpress.XtraEditors.LookUpEdit _cmp;
		private Label _compUnit;
		private ComboBox _juris;
		private Label _jurisLbl;
		private Label _totSTLbl;
		private Label _unUnitLbl;
		private TabPage _salesTaxes;
		private CalcBox _salesTax;
		private CalcBox _untaxedPrice;
		private CalcBox _taxedPrice;
		private Button _print;
		private Label _inheritedMsg;
		private Label _taxedPriceLbl;
		private ComboBox _jobType;
		private Label _jobTypeLbl;
		private LinkLabel _supEventLbl;
		private LinkLabel _compCodeLbl;
		private TableLayoutPanel _definitionFieldTable;
		private Label _notesLbl;
		private Label _includesLbl;
		private TextBox _includes;
		private Label _excludesLbl;
		private TextBox _excludes;
		private Label _qualityLbl;
		private TextBox _quality;
		private Label _referenceLbl;
		private TextBox _reference;
		private Label _greenLbl;
		private TextBox _green;
		private TextBox _notes;
		private Panel _definitionFieldTableWrapper;
		private GraphicBox _xm8Graphic;

		/// <summary>
		/// Runs InitializeComponent before LanguageReplacer so that every control already exists
		/// when its text is replaced.
		/// </summary>
		public ItemActivity() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		/// <summary>
		/// Attaches the base screen's sort handlers to both grid views, and key and mouse handlers
		/// to the assembly grid only.
		/// </summary>
		protected override void SetInheritedEvents() {
			_asmView.EndSorting += new System.EventHandler(GridView_EndSorting);
			_asmView.BeforeSort += new System.EventHandler(GridView_BeforeSort);
			_asmTable.ProcessGridKey += new KeyEventHandler(_asmTable_ProcessGridKey);
			_asmTable.MouseUp += new MouseEventHandler(Grid_MouseUp);
			_asmTable.MouseMove += new MouseEventHandler(Grid_MouseMove);
			_asmTable.MouseDown += new MouseEventHandler(Grid_MouseDown);
			_taxView.EndSorting += new System.EventHandler(GridView_EndSorting);
			_taxView.BeforeSort += new System.EventHandler(GridView_BeforeSort);
		}

		/// <summary>
		/// Order matters: the base Initialize must run first because later steps use _plDataMod,
		/// and Init(false) runs last because it fills the combos and loads the data that the
		/// earlier setup prepares the controls for.
		/// </summary>
		public void Initialize(PL_Data2 plDataMod, PLPath plPath, PLDelegates plDelegates, Ixrerio.Interface.ITables.IXm8State xm8State, ActTypeChgDelegate actTypeChg) {
			Initialize(plDataMod, plPath, plDelegates, xm8State);
			SetColumnHeadings();
			AlignControls();
			ActTypeChg = actTypeChg;
			_xm8Graphic.Init(_plDataMod, true);
			SetMaxes();
			_directYield.ShowBorder = true;
			SetReadOnly();
			Init(false);
		}

		/// <summary>
		/// The lookup list fields are indexed by the names CmpCode, Description, Price, SptCode and
		/// Percent, so those names must match the lookup data; price and percent show three
		/// decimals ("n3") and are right-aligned (Far).
		/// </summary>
		private void SetColumnHeadings() {
			AsmType.Caption			= RS.PLC_CH_TYPE;
			CompCode.Caption		= RS.PLC_CH_COMPONENT;
			CompPrice.Caption		= RS.PLC_CH_COMP_D;
			DirectYield.Caption		= RS.PLC_CH_DIRECT_YIELD;
			SptEvent.Caption		= RS.PLC_CH_SPT_P;
			Yield.Caption			= RS.PLC_CH_YIELD;
			PPU.Caption				= RS.PLC_CH_PPU;
			_cmp.Properties.LookUpData.ListFields["CmpCode"].Caption = RS.PLC_CH_CMP;
			_cmp.Properties.LookUpData.ListFields["Description"].Caption = RS.PLC_CH_DESC;
			_cmp.Properties.LookUpData.ListFields["Price"].Caption = RS.PLC_CH_PRICE;
			_cmp.Properties.LookUpData.ListFields["Price"].FormatString = "n3";
			_cmp.Properties.LookUpData.ListFields["Price"].Alignment = System.Drawing.StringAlignment.Far;
			_spt.Properties.LookUpData.ListFields["SptCode"].Caption = RS.PLC_CH_SPT;
			_spt.Properties.LookUpData.ListFields["Description"].Caption = RS.PLC_CH_DESC;
			_spt.Properties.LookUpData.ListFields["Percent"].Caption = RS.PLC_CH_P_RATE;
			_spt.Properties.LookUpData.ListFields["Percent"].FormatString = "n3";
			_spt.Properties.LookUpData.ListFields["Percent"].Alignment = System.Drawing.StringAlignment.Far;
		}

		/// <summary>
		/// Vertically centres each labor and contractor label on the middle of its CalcBox.
		/// </summary>
		private void AlignControls() {
			MiscUI.AlignControls(_contractor,		new Control[] { _contractorLbl }, AlignType.VMiddle);
			MiscUI.AlignControls(_nonContractor,	new Control[] { _nonContractorLbl }, AlignType.VMiddle);
			MiscUI.AlignControls(_wage,				new Control[] { _wageLbl }, AlignType.VMiddle);
			MiscUI.AlignControls(_burden,			new Control[] { _burdenLbl }, AlignType.VMiddle);
			MiscUI.AlignControls(_overhead,			new Control[] { _overheadLbl }, AlignType.VMiddle);
		}

		/// <summary>
		/// The base call runs first; then combos and buttons are disabled, while text boxes are set
		/// to ReadOnly rather than disabled, so their text can still be selected and copied.
		/// </summary>
		public override void SetReadOnly() {
			base.SetReadOnly();
			_type.Enabled			= !_readOnly;
			_phase.Enabled			= !_readOnly;
			_addAsm.Enabled			= !_readOnly;

			_deleteAsm.Enabled = !_readOnly;
			_includes.ReadOnly = _readOnly;
			_excludes.ReadOnly = _readOnly;
			_quality.ReadOnly = _readOnly;
			_reference.ReadOnly = _readOnly;
			_green.ReadOnly = _readOnly;
			_notes.ReadOnly = _readOnly;
			_asmType.Enabled		= !_readOnly;
			_cmp.Properties.ReadOnly = _readOnly;
			_spt.Properties.ReadOnly = _readOnly;
			_directYield.ReadOnly = _readOnly;
			_equipment.ReadOnly = _readOnly;
			_marketConditions.ReadOnly = _readOnly;
			_replacePrice.ReadOnly	= _readOnly;
		}

		/// <summary>
		/// Limits each of the six definition text fields to 2048 characters.
		/// </summary>
		private void SetMaxes() {
			_includes.MaxLength			= 2048;
			_excludes.MaxLength			= 2048;
			_quality.MaxLength			= 2048;
			_reference.MaxLength		= 2048;
			_green.MaxLength			= 2048;
			_notes.MaxLength			= 2048;
		}

		/// <summary>
		/// When switching, SetCombos is skipped because the combos were already filled by the first
		/// Init; CancelAdd runs before the load so that add mode does not carry over.
		/// </summary>
		private void Init(bool switching) {
			_isHeading = _plPath.ScrType == ScreenType.HeaderActivity;
			_act = PLCommon.GetLastKey(_plPath.DataPath);
			SetVis();
			if(!switching)
				SetCombos();
			CancelAdd();
			GetFreshData();
		}

		/// <summary>
		/// Closes every open context before Init, so the CurrCtxt check in GetFreshData fails and
		/// SetCurrCtxt reopens the context for the new path; _restoreState makes the load end by
		/// restoring the saved screen state.
		/// </summary>
		public void SwitchItm(PLPath path) {
			_plPath = path;
			_ctxt.CloseAll();
            _restoreState = true;
			Init(true);
		}

		/// <summary>
		/// Reopens the current context only when it is not valid, then fills the screen from either
		/// the header activity or the item activity, followed by the assembly grid, prices and
		/// dependent combos.
		/// </summary>
		public override void GetFreshData() {
            // The current context is reopened only if it is not already current.
            if (!CurrCtxt())
                SetCurrCtxt();

			_updating = true; //kluge to prevent enabling/disabling of fields when adding asm
			// Resets the type combo to its first entry before the fields are filled.
			_type.SelectedIndex = 0;
			ActivityInstance act;
			AssemblyList asm;
			if(_isHeading) {
				HdrAct_Context hdrActCtxt = _plDataMod.GetHdrAct(_ctxt._current);
				if(hdrActCtxt == null)
					return;
                act = hdrActCtxt.MyActivityInstance;
                if (act == null)
                    return;

				string actCode = Xm8State.Translator.ActCodeToDisplay(hdrActCtxt.Act);
				_asmTable.Text = RS.PL_CONTROLS_ASM_TABLE(_plPath.DispHdr, actCode);
				_activity.Text = Xm8State.Translator.ActCodeToDisplay(act.Act) + "  (" + Xm8State.Translator.ActDescToDisplay(act.Act, act.Info.Desc) + ")";
				_title.Text = RS.PL_CONTROLS_DEFAULT_ACT(actCode, _plPath.DispHdr);
				_replacePriceLbl.Text = RS.PL_CONTROLS__PRICE(PLCommon.GetShortActName(hdrActCtxt.Act));
				int index;
				// The first lookup finds the index of the default phase. Item 0 is renamed to
				// PLConst.Def followed by that phase's text, or by NONE_STR when the index is 0 or
				// lower; for example, index 3 gives Def plus the text of item 3. The second lookup
				// then sets the selected phase.
				_plDataMod.LookupPhaseIndex(false, hdrActCtxt.PhaseDefault, out index);
				_phase.Items[0] = PLConst.Def + (index > 0 ? (string)_phase.Items[index] : PLConst.NONE_STR);
				_plDataMod.LookupPhaseIndex(hdrActCtxt.PhaseIsDefault, hdrActCtxt.Phase, out index);
				_phase.SelectedIndex = index;
				_includes.Text = hdrActCtxt.DefIncludes;
				_excludes.Text = hdrActCtxt.DefExcludes;
				_quality.Text = hdrActCtxt.DefQuality;
				_reference.Text = hdrActCtxt.DefReference;
				_green.Text = hdrActCtxt.DefGreen;
				_notes.Text = hdrActCtxt.DefNotes;
				_xm8Graphic.DefinitionGraphic = hdrActCtxt.DefinitionGraphic;
				asm = hdrActCtxt.FullAssemblyList;
			}
			else {
				ItmAct_Context itmActCtxt = _plDataMod.GetItmAct(_ctxt._current);
				if(itmActCtxt == null)
					return;
				// A null result from OpenItm is treated as success. The item is opened in the
				// temporary slot only to read its category, selector and description, and that
				// slot is then closed.
				if((_lastRes = _plDataMod.OpenItm(out _ctxt._temp, itmActCtxt.Cat, itmActCtxt.Sel)) == null) {
					Itm_Context itmCtxt = _plDataMod.GetItm(_ctxt._temp); // get item ctxt to get name and desc
					act = itmActCtxt.MyActivityInstance;
					_ctxt.CloseTemp();
					if(act == null)
						return;
					// The item code is built from the item's category and selector and then
					// translated for display.
					string actCode = Xm8State.Translator.ActCodeToDisplay(itmActCtxt.Act), itemCode = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(itmCtxt.Cat, itmCtxt.Sel));
					_asmTable.Text = RS.PL_CONTROLS_ASM_TABLE(itemCode, actCode);
					_activity.Text = Xm8State.Translator.ActCodeToDisplay(act.Act) + "  (" + Xm8State.Translator.ActDescToDisplay(act.Act, act.Info.Desc) + ")";
					_title.Text = Xm8State.Translator.ItemCodeToDisplay(Core.Data.Item.BuildCode(itmCtxt.Cat, itmCtxt.Sel)) + "   " + Xm8State.Translator.ItemDescToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmCtxt.Desc);
					_replacePriceLbl.Text = RS.PL_CONTROLS__PRICE(PLCommon.GetShortActName(itmActCtxt.Act));
					int index;
					_plDataMod.LookupPhaseIndex(false, itmActCtxt.PhaseDefault, out index);
					// Same default-phase labelling as in the header branch, here based on the item
					// activity's phase fields.
					_phase.Items[0] = PLConst.Def + (index > 0 ? (string)_phase.Items[index] : PLConst.NONE_STR);
					_plDataMod.LookupPhaseIndex(itmActCtxt.PhaseIsDefault, itmActCtxt.Phase, out index);
					_phase.SelectedIndex = index;
					_includes.Text = Xm8State.Translator.ItemActDefnIncludedToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefIncludes);
					_excludes.Text = Xm8State.Translator.ItemActDefnExcludedToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefExcludes);
                    _quality.Text = Xm8State.Translator.ItemActDefnQualityToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefQuality);
                    _reference.Text = Xm8State.Translator.ItemActDefnReferenceToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefReference);
                    _green.Text = Xm8State.Translator.ItemActDefnGreenToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefGreen);
					_notes.Text = Xm8State.Translator.ItemActDefnNotesToDisplay(itmCtxt.Cat, itmCtxt.Sel, itmActCtxt.Act, itmActCtxt.DefNotes);
					_xm8Graphic.DefinitionGraphic = itmActCtxt.DefinitionGraphic;
					asm = itmActCtxt.FullAssemblyList;
				}
				else {
					// When the item cannot be opened, the temporary slot is closed and the load
					// stops with the fields left unchanged.
					_ctxt.CloseTemp();
					return;
				}
			}
			SetAsmTypeEnabling();
			FillAsmTable(asm);
			// If the activity has no prices, the price fields are cleared instead of filled.
			if (act.Prices != null) {
				SetActivityFields(act);
			}
			else
				ClearActivityFields();

			SetMaxVals();
			// The type combo and its label are shown only for activities whose info marks them as
			// referenceable.
			if (act.Info.Referenceable) {
				_type.Visible = true;
				_typeLbl.Visible = true;
			}
			else {
				_type.Visible = false;
				_typeLbl.Visible = false;
			}

			SetDepCombos();
			// After the first tax load, the jurisdiction handler is called again so the tax grid
			// is recomputed for the newly loaded activity.
			if (!_firstTimeTax)
				_juris_SelectedIndexChanged(_juris, EventArgs.Empty);
			_updating = false;
			CheckRestoreScreenState();
		}

		/// <summary>
		/// Closes the current context before opening a new one, either the header activity by
		/// header chain and activity code, or the item activity by the category and selector read
		/// from the path; the result is kept in _lastRes.
		/// </summary>
		private void SetCurrCtxt() {
			_ctxt.CloseCurrent();
			if(_isHeading) {
				_lastRes = _plDataMod.OpenHdrAct(out _ctxt._current, null, _plPath.HdrChain, _act);
			}
			else {
				_plPath.GetCatSel(out _cat, out _sel);
				_lastRes = _plDataMod.OpenItmAct(out _ctxt._current, null, _cat, _sel, _act);
			}
		}

		/// <summary>
		/// Adds rows in three passes, materials, then labor, then equipment, tagged MAT, RLB and
		/// EQU. Each pass opens the component, and then any supporting event, in the single
		/// temporary slot, reads it and closes it at once, since the next open reuses that slot.
		/// </summary>
		private void FillAsmTable(AssemblyList asm) {
			PLCommon.ClearGridNData(_asmView);
			int numMats = asm.MaterialAssemblyCount;
			int numLabs = asm.LaborAssemblyCount;
			int numEqus = asm.EquipmentAssemblyCount;
			double sptPerc = 0, yield = 0, ppu = 0;
			string sptDesc;
			string unit;
			for(int i = 0; i < numMats; ++i) {
				AssemblyInstance assemblyInstance = asm.MatAsmList[i];
				_lastRes = _plDataMod.OpenCmpMat(out _ctxt._temp, null, assemblyInstance.contents.component);
				CmpMat_Context cmp = _plDataMod.GetCmpMat(_ctxt._temp);
				_ctxt.CloseTemp();
				SptMat_Context spt = null;
				sptDesc = assemblyInstance.contents.supportingEvent;
				// A null or empty supporting event code shows NONE_STR and leaves spt null, so its
				// percent is 0 and the yield and price per unit depend on the direct yield alone.
				if(sptDesc != null && sptDesc.Length > 0) {
					_lastRes = _plDataMod.OpenSptMat(out _ctxt._temp, null, assemblyInstance.contents.supportingEvent);
					spt = _plDataMod.GetSptMat(_ctxt._temp);
					_ctxt.CloseTemp();
					sptDesc = Xm8State.Translator.SptCodeToDisplay("M", sptDesc);
				}
				else
					sptDesc = PLConst.NONE_STR;
				sptPerc = spt == null ? 0 : spt.Rate;
				// Yield combines the direct yield with the supporting event percent; the price per
				// unit uses the component's unit price, with false as the last flag for materials
				// and true for labor.
				yield = Calculate.Yield(assemblyInstance.contents.directYield, sptPerc);
				ppu = Calculate.AsmPricePerUnit(cmp.UnitPrice, assemblyInstance.contents.directYield, sptPerc, true, false);
				unit = cmp.Unit;
				_asmList.Add(new Asm("MAT",
				                       Xm8State.Translator.CmpCodeToDisplay("M", assemblyInstance.contents.component), Xm8State.Translator.CmpDescToDisplay("M", cmp.Cmp, cmp.Desc),
				                       cmp.UnitPrice, Xm8State.Translator.UnitCodeToDisplay(unit),
				                       assemblyInstance.contents.directYield, sptDesc, sptPerc, spt == null ? "" : Xm8State.Translator.SptDescToDisplay("M", spt.Spt, spt.Desc),
				                       assemblyInstance.definedFromParent, yield, ppu));
			}
			for(int i = 0; i < numLabs; ++i) {
				AssemblyInstance assemblyInstance = asm.LabAsmList[i];
				_lastRes = _plDataMod.OpenCmpLab(out _ctxt._temp, null, assemblyInstance.contents.component);
				CmpLab_Context cmp = _plDataMod.GetCmpLab(_ctxt._temp);
				_ctxt.CloseTemp();
				SptLab_Context spt = null;
				sptDesc = assemblyInstance.contents.supportingEvent;
				if(!string.IsNullOrEmpty(sptDesc)) {
					_lastRes = _plDataMod.OpenSptLab(out _ctxt._temp, null, assemblyInstance.contents.supportingEvent);
					spt = _plDataMod.GetSptLab(_ctxt._temp);
					_ctxt.CloseTemp();
					sptDesc = Xm8State.Translator.SptCodeToDisplay("L", sptDesc);
				}
				else
					sptDesc = PLConst.NONE_STR;
				// For labor, the unit price is computed from the component's base, markup and
				// burden instead of a stored unit price.
				double baseLab = Ixrerio.Busi.Monetary.Calculate.Lab(cmp.Base, cmp.Markup, cmp.Burden);
				// The labor supporting event percent depends on the labor efficiency mode, through
				// GetLaborRate.
				sptPerc = spt == null ? 0 : GetLaborRate(spt);
				yield = Calculate.Yield(assemblyInstance.contents.directYield, sptPerc);
				ppu = Calculate.AsmPricePerUnit(baseLab, assemblyInstance.contents.directYield, sptPerc, true, true);
				unit = cmp.Unit;
				_asmList.Add(new Asm("RLB",
				                       Xm8State.Translator.CmpCodeToDisplay("L", assemblyInstance.contents.component), Xm8State.Translator.CmpDescToDisplay("L", cmp.Cmp, cmp.Desc),
				                       baseLab, Xm8State.Translator.UnitCodeToDisplay(unit),
				                       assemblyInstance.contents.directYield, sptDesc, sptPerc, spt == null ? "" : Xm8State.Translator.SptDescToDisplay("L", spt.Spt, GetLaborDesc(spt)),
				                       assemblyInstance.definedFromParent, yield, ppu));
			}
			for(int i = 0; i < numEqus; ++i) {
				AssemblyInstance assemblyInstance = asm.EquAsmList[i];
				_lastRes = _plDataMod.OpenCmpEqu(out _ctxt._temp, null, assemblyInstance.contents.component);
				CmpEqu_Context cmp = _plDataMod.GetCmpEqu(_ctxt._temp);
				_ctxt.CloseTemp();
				SptEqu_Context spt = null;
				sptDesc = assemblyInstance.contents.supportingEvent;
				if(sptDesc != null && sptDesc.Length > 0) {
					// Unlike the material and labor passes, this open passes the raw code held in
					// sptDesc; it is only replaced by its display form after the context is
					// closed.
					_lastRes = _plDataMod.OpenSptEqu(out _ctxt._temp, null, sptDesc);
					spt = _plDataMod.GetSptEqu(_ctxt._temp);
					_ctxt.CloseTemp();
					sptDesc = Xm8State.Translator.SptCodeToDisplay("E", sptDesc);
				}
				else
					sptDesc = PLConst.NONE_STR;
				sptPerc = spt == null ? 0 : spt.Rate;
				yield = Calculate.Yield(assemblyInstance.contents.directYield, sptPerc);
				ppu = Calculate.AsmPricePerUnit(cmp.UnitPrice, assemblyInstance.contents.directYield, sptPerc, true, false);
				unit = cmp.Unit;
				_asmList.Add(new Asm("EQU",
				                       Xm8State.Translator.CmpCodeToDisplay("E", assemblyInstance.contents.component), Xm8State.Translator.CmpDescToDisplay("E", cmp.Cmp, cmp.Desc),
				                       cmp.UnitPrice, Xm8State.Translator.UnitCodeToDisplay(unit),
				                       assemblyInstance.contents.directYield, sptDesc, sptPerc, spt == null ? "" : Xm8State.Translator.SptDescToDisplay("E", spt.Spt, spt.Desc),
				                       assemblyInstance.definedFromParent, yield, ppu));
			}
			// With at least one row, the grid is bound and the focused-row handler is called
			// directly for row 0 to fill the assembly detail fields; delete stays disabled in
			// read-only mode. With no rows, the fields are cleared and disabled.
			if(_asmList.Count > 0) {
				_asmTable.DataSource = _asmList;
				_asmTable.RefreshDataSource();
				EnableAsmFields(true);
				_deleteAsm.Enabled = !_readOnly;
				_asmView_FocusedRowChanged(this, new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, 0));
				_asmView.SelectRow(0);
			}
			else {
				ClearAsmFields();
				EnableAsmFields(false);
				_deleteAsm.Enabled = false;
			}
		}

		/// <summary>
		/// RSRWithBreakout uses RestRate, RSRWithFactor uses Rate, and any other labor efficiency
		/// mode uses TotalRate.
		/// </summary>
		private double GetLaborRate(Ixrerio.Busi.PLData.SptLab_Context sptCtxt) {
			if(LaborEfficiency == LaborEfficienciesType.RSRWithBreakout)
				return sptCtxt.RestRate;
			else if(LaborEfficiency == LaborEfficienciesType.RSRWithFactor)
				return sptCtxt.Rate;
			else
				return sptCtxt.TotalRate;
		}
	}
}
