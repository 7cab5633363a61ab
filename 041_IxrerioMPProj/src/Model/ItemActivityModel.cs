/*
 * Backs an item-activity editing form. It holds the cost boxes, the assembly-item list and the
 * sales-tax list, and sends display text to the view through optional callbacks. The constructor
 * works on trItemDoc.Clone() with its quantity set to 1, builds the sub-models and computes
 * extended-price data; SetFormInfo then fills the costs, the type choices and the tax rows. User
 * edits arrive through CalcBoxModel ValueChanged handlers and internal request methods, which
 * write to the activity or assembly document, reprice where needed and re-read the boxes. The
 * shared _updating flag makes the handlers ignore box writes made while another step of this class
 * is running.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjPLShared.Model;
using Ixrerio.Busi.Monetary;
using SalesTaxDoc = Ixrerio.Data.ProjPLShared.SalesTaxDoc;

namespace Ixrerio.MP.Proj.Model
{
    public class ItemActivityModel : IModel
    {
        #region const
        private const int QTY = 1;
        /// <summary>
        /// Tax rates are stored as percentages and FillSalesTaxes divides by this, so a rate of
        /// 8.25 becomes a factor of 0.0825.
        /// </summary>
        private const double PERCENT_DIVISOR = 100.0;
        #region ActionCallbacks
        /// <summary>
        /// View hooks that may be left unassigned: the one-argument ones are called through
        /// RunOneParamAction, which does nothing when the hook is null.
        /// </summary>
        public Action ShowAssemblyItemDisplay;
        public Action FocusAssemblyItemType;
        public Action FocusAssemblyItemSpt;
        /// <summary>
        /// SetCmpText and SetSptText are events, not plain delegates; FillCmpSpt raises both with
        /// an empty string whenever the division type changes.
        /// </summary>
        internal event Action<string> SetCmpText;
        public Action<DivTypeEnum> SetTypeText;
        public Action<string> SetCompPriceText;
        public Action<string> SetUnitText;
        internal event Action<string> SetSptText;
        public Action<string> SetSupEvPctText;
        public Action<string> SetSupEvDescriptionText;
        public Action<string> SetYieldText;
        public Action<string> SetPricePerUnitText;
        public Action<string> SetDescriptionText;
        public Action<string> SetBSCText;
        public Action<string> SetUnitPrice;
        public Action<string> SetTaxedUnitPrice;
        public Action<bool> SetTypeReadOnly;
        public Action<bool> SetCmpReadOnly;
        public Action<bool> SetSptReadOnly;
        /// <summary>
        /// Receives a map from translated display name to division type, built by FillDivTypeCB.
        /// </summary>
        public Action<IDictionary<string,DivTypeEnum>> SetAvailableTypes;
        #endregion
        #endregion
        #region fields
        private PriceList _pl;
        private ProjectDoc _projDoc;
        private LaborEfficienciesType _labEfType;
        /// <summary>
        /// Filled by CalculateTaxes in the constructor and read by FillSalesTaxes, which takes each
        /// tax's base from it by index.
        /// </summary>
        private ExtendedPriceData _extPriceData = new ExtendedPriceData();
        /// <summary>
        /// Per-division caches of display codes built by BuildCmpSptList; FillCmpSpt copies the
        /// pair matching the chosen type into CmpAvailableFields and SptAvailableFields, and each
        /// spt list starts with NONE_STRING.
        /// </summary>
        private List<string> _sptEquList = new List<string>();
        private List<string> _sptLabList = new List<string>();
        private List<string> _sptMatList = new List<string>();
        private List<string> _cmpEquList = new List<string>();
        private List<string> _cmpLabList = new List<string>();
        private List<string> _cmpMatList = new List<string>();
        /// <summary>
        /// The assembly currently shown in the info panel, set by FillAssemblyInfo and
        /// AssemblyInfo_CmpSelection_Solidified; while it is null, spt and yield edits are ignored.
        /// </summary>
        private TransferItemAssemblyDoc _trItmAsmDoc;
        /// <summary>
        /// True while this class writes to cost boxes or assembly fields; every ValueChanged
        /// handler and DoNewSpt returns early while it is set, so one write does not set off
        /// another handler.
        /// </summary>
        private bool _updating;
        /// <summary>
        /// Display text for having no spt. It heads every spt list, and DoNewSpt treats it as
        /// clearing the supporting event.
        /// </summary>
        internal string NONE_STRING = RS.EWD2_SPT_NONE;
        /// <summary>
        /// False until FillSalesTaxes has handed its first row collection to TaxSmartList; later
        /// calls clear and refill that same collection in place.
        /// </summary>
        private bool _taxDataSet;
        /// <summary>
        /// _cmp and _spt hold display strings, not raw codes; they are compared with the
        /// available-field lists and translated back to codes when needed.
        /// </summary>
        private string _cmp;
        private string _spt;
        /// <summary>
        /// While this is true, spt editing is locked and GetSupportingEventSelectModel returns
        /// null.
        /// </summary>
        private bool _sptReadOnly;
        /// <summary>
        /// Backing field for AsmItemType; FillDivTypeCB writes it directly to reset the type
        /// without refilling the code lists.
        /// </summary>
        private DivTypeEnum _type;
        #endregion
        #region properties
        /// <summary>
        /// Assignment order matters: InitSubModels reads ReadOnly, Homeowner, EDPL, _pl,
        /// TransferItem and TransferItemActivityDoc, so those are set first. CalculateTaxes needs
        /// _labEfType and UseMarginAndMarkup, so it runs last. A false result from the tax
        /// calculation only sets ErrorMessage.
        /// </summary>
        public ItemActivityModel([NotNull]IXm8State xm8State, bool readOnly, [NotNull]TransferItemDoc trItemDoc, TransferItemActivityDoc trActDoc,
            PriceList pl, [NotNull]EDPL edPL)
        {
            Title = RS.EWD2_ITEM_ACT_INFO_TITLE;
            Xm8State = xm8State;
            ReadOnly = readOnly;
            CmpAvailableFields = new ObservableCollection<string>();
            SptAvailableFields = new ObservableCollection<string>();
            // The form edits the result of trItemDoc.Clone(), not trItemDoc itself.
            TransferItem = trItemDoc.Clone();
            //For viewing purposes items should always have a quantity of one
            TransferItem.Qty = QTY;
            Homeowner = TransferItem.Homeowner;
            TransferItemActivityDoc = trActDoc;
            _pl = pl;
            EDPL = edPL;
            this.InitSubModels();
            _projDoc = edPL.ED;
            _labEfType = _projDoc.LaborEfficienciesType;
            ShowGreenItems = xm8State.IsAvailable(AvailableEnum.ShowGreenItems);
            // The base service charge is shown only when the estimate's labor cost model is BSC.
            ShowBaseServiceCharge = this.EDPL.ED.Prm.LaborCostModel == LCMChoice.BSC;
            UseMarginAndMarkup = xm8State.IsAvailable(AvailableEnum.MarginMarkup);
            CalculateTaxes();
        }

        /// <summary>
        /// Creates the smart lists, then each cost box with its allowed range. Every box except
        /// CalcBoxLaborBurden gets a ValueChanged handler; the burden box stays read-only and is
        /// only written from the activity document.
        /// </summary>
        private void InitSubModels()
        {
            this.InitializeSmartLists();
            // Direct yield starts read-only; FillAssemblyInfo and the cmp selection handlers
            // unlock it while an assembly is being edited or added.
            CalcBoxDirectYield = new CalcBoxModel
            {
                MaxValue = 9999999.999,
                MinValue = 0.0,
                Format = CalcBoxFormat.Number,
                ReadOnly = true
            };
            CalcBoxDirectYield.ValueChanged += this.CalcBoxDirectYield_ValueChanged;
            CalcBoxMaterialCost = new CalcBoxModel //PrjDetailMatCost
            {
                MaxValue = 999999999.99,
                MinValue = 0.0
            };
            CalcBoxMaterialCost.ValueChanged += this.MaterialCost_ValueChanged;
            CalcBoxEquipmentCost = new CalcBoxModel //PrjDetailEquipCost
            {
                MaxValue = 99999999999.0,
                MinValue = 0.0
            };
            CalcBoxEquipmentCost.ValueChanged += this.EquipCost_ValueChanged;
            CalcBoxLaborCost = new CalcBoxModel //ProjDetailWorkersComp
            {
                MaxValue = 9999999.99,
                MinValue = 0.0
            };
            CalcBoxLaborCost.ValueChanged += this.LaborCost_ValueChanged;
            // Soft cost is the only box that accepts negatives from the start; SetTotal later
            // replaces its minimum with the negated sum of material, labor and equipment.
            CalcBoxSoftCost = new CalcBoxModel //PrjDetailSoftCost
            {
                MaxValue = 999999999.99,
                MinValue = -999999999.99
            };
            CalcBoxSoftCost.ValueChanged += this.SoftCost_ValueChanged;
            CalcBoxReplacePrice = new CalcBoxModel   //PrjDetailReplacePrice
            {
                MaxValue = 9999999999.99,
                MinValue = 0.0
            };
            CalcBoxReplacePrice.ValueChanged += this.ReplacePrice_ValueChanged;
            CalcBoxContractor = new CalcBoxModel
            {
                MaxValue = 999999999999.99,
                MinValue = 0.0
            };
            CalcBoxContractor.ValueChanged += this.Contractor_ValueChanged;
            CalcBoxNonContractor = new CalcBoxModel
            {
                MaxValue = 999999999999.99,
                MinValue = 0.0
            };
            CalcBoxNonContractor.ValueChanged += this.NonContractor_ValueChanged;
            CalcBoxWorkersWage = new CalcBoxModel
            {
                MaxValue = 99999999.99,
                MinValue = 0.0
            };
            CalcBoxWorkersWage.ValueChanged += this.WorkersWage_ValueChanged;
            // SetLaborOverhead and WorkersWage_ValueChanged later replace this minimum with the
            // negative sum of wage and burden.
            CalcBoxLaborOverhead = new CalcBoxModel
            {
                MaxValue = 99999999.99,
                MinValue = 0.0
            };
            CalcBoxLaborOverhead.ValueChanged += this.LaborOverhead_ValueChanged;
            CalcBoxLaborBurden = new CalcBoxModel
            {
                MaxValue = 99999999.99,
                MinValue = 0.0,
                ReadOnly = true
            };
        }

        [NotNull]
        internal TransferItemDoc TransferItem { get; private set; }
        public AssemblyItemsModel AssemblyItems { get; protected set; }
        internal CalcBoxModel CalcBoxDirectYield { get; private set; }
        internal CalcBoxModel CalcBoxMaterialCost { get; private set; }
        internal CalcBoxModel CalcBoxEquipmentCost { get; private set; }
        internal CalcBoxModel CalcBoxLaborCost { get; private set; }
        internal CalcBoxModel CalcBoxSoftCost { get; private set; }
        internal CalcBoxModel CalcBoxReplacePrice { get; private set; }
        internal CalcBoxModel CalcBoxContractor { get; private set; }
        internal CalcBoxModel CalcBoxNonContractor { get; private set; }
        internal CalcBoxModel CalcBoxWorkersWage { get; private set; }
        internal CalcBoxModel CalcBoxLaborBurden { get; private set; }
        internal CalcBoxModel CalcBoxLaborOverhead { get; private set; }
        /// <summary>
        /// True from AddNewAssemblyRequested until a component is committed, another row is
        /// selected or an edit is requested. It controls which used components are filtered out and
        /// which fields unlock.
        /// </summary>
        internal bool Adding { get; private set; }
        /// <summary>
        /// Within this class only CalculateTaxes sets it, and only when the extended-price data
        /// could not be built.
        /// </summary>
        public string ErrorMessage { get; internal set; }
        public bool Homeowner { get; private set; }
        public bool ReadOnly { get; private set; }
        public bool ShowBaseServiceCharge { get; private set; }
        public bool ShowGreenItems { get; private set; }
        public bool DialogAccepted { get; set; }
        public SmartListModel TaxSmartList { get; private set; }
        public TransferItemActivityDoc TransferItemActivityDoc { get; private set; }
        internal bool UseMarginAndMarkup { get; private set; }

        #region PropInformation
        internal EDPL EDPL { get; private set; }
        internal IXm8State Xm8State { get; private set; }
        internal int SelectedPhase { get; set; }
        internal Ixrerio.Interface.ITables.Translator Translator { get { return this.EDPL.Translator; } }
        internal string Title { get; private set; }
        /// <summary>
        /// Null writes are ignored; other values go to AssemblyInfo_CmpSelection_Changed, which
        /// stores them only when they differ from _cmp.
        /// </summary>
        internal string SelectedCmp
        {
            get { return _cmp; }
            set
            {
                if (value != null)
                {
                    this.AssemblyInfo_CmpSelection_Changed(value);
                }
            }
        }
        /// <summary>
        /// Null writes are ignored; a changed value is stored and applied to the current assembly
        /// through DoNewSpt.
        /// </summary>
        internal string SelectedSpt
        {
            get { return _spt; }
            set
            {
                if (value != null)
                {
                    this.AssemblyInfo_SptSelection_Changed(value);
                }
            }
        }
        internal ObservableCollection<string> CmpAvailableFields { get; private set; }
        internal ObservableCollection<string> SptAvailableFields { get; private set; }
        /// <summary>
        /// Setting a different type refills the cmp and spt choice lists and empties _cmp and _spt;
        /// setting the same type does nothing.
        /// </summary>
        internal DivTypeEnum AsmItemType
        {
            get { return _type; }
            private set
            {
                if (value != _type)
                {
                    _type = value;
                    this.FillCmpSpt(_type);
                }
            }
        }
        #endregion
        #endregion
        #region methods
        /// <summary>
        /// Calls a one-argument view hook only when it is assigned, so the model also runs with no
        /// view attached.
        /// </summary>
        private static void RunOneParamAction<T>(Action<T> action, T arg)
        {
            if (action != null)
            {
                action(arg);
            }
        }

        #region Methods
        #region Init
        /// <summary>
        /// AssemblyItems is told whether a price list was supplied; in read-only or homeowner mode
        /// the list is locked.
        /// </summary>
        private void InitializeSmartLists()
        {
            this.InitializeTaxSmartList();
            AssemblyItems = new AssemblyItemsModel(this.EDPL.ED.Xm8State, TransferItemActivityDoc, TransferItem, EDPL.ED, _pl != null);
            this.AssemblyItems.ButtonListDockingSide = SmartListModel.ButtonListDockSide.Bottom;
            this.AssemblyItems.DeleteKeyEnabled = false;
            if (ReadOnly || Homeowner)
            {
                AssemblyItems.ReadOnly = true;
            }
        }

        private void InitializeTaxSmartList()
        {
            // ExportColumnHeaders, ExportHiddenColumns: no such flags in 196, nothing reads them.
            var flags = SmartListModel.SLFlags.UseAutoFit;
            // The tax list is locked under the same read-only or homeowner condition as the
            // assembly list.
            if (ReadOnly || Homeowner)
            {
                flags |= SmartListModel.SLFlags.SL_READ_ONLY;
            }
            TaxSmartList = new SmartListModel
            {
                AllowMultipleSelection = false,
                AlwaysExportColumns = null,
                ButtonListDockingSide = SmartListModel.ButtonListDockSide.Bottom,
                ShowButtonsPanel = false,
                DeleteKeyEnabled = false,
                Flags = flags,
                NoneItemText = String.Empty
            };
            TaxSmartList.RemoveCutCopyPasteDuplicate();
            this.InitTaxSmartListColumns();
        }

        #endregion


        /// <summary>
        /// Builds an ExtendedPriceCalculator from the estimate's flags and unit-price decimals,
        /// chooses the add-on method, loads the sales taxes, then has _extPriceData compute from
        /// the working item. The per-tax bases stored there are what FillSalesTaxes reads later.
        /// </summary>
        private void CalculateTaxes()
        {
            var ed = EDPL.ED;
            var prm = ed.Prm;
            var xtdPriceCalc = new ExtendedPriceCalculator(ed.IsDefect49996FlagSet(), ed.IsDefect51664FlagSet(),
                ed.IsDefect27_2ResetRepriceFlagSet(), ed.IsRoundTaxesAndAddonsPerItemFlagSet(), ed.QuickLookup.UnitPriceDecPlaces,
                ed.IsDefect28ResetRepriceFlagSet());
            //setting xtdPriceCalcAddons
            var addons = new ExtendedPriceAddons();
            // Margin and markup replace overhead and profit only when that feature is available;
            // Prm.IsMargin then picks which of the two percentages applies.
            if (UseMarginAndMarkup)
            {
                addons.Method = prm.IsMargin ? AddonsMethod.Margin : AddonsMethod.Markup;
                addons.MarginPercent = prm.Margin;
                addons.MarkupPercent = prm.Markup;
            }
            else
            {
                addons.Method = AddonsMethod.OP;
                addons.OverheadPercent = prm.Overhead;
                addons.ProfitPercent = prm.Profit;
                addons.CumulativeOP = prm.CumulativeOP;
            }
            xtdPriceCalc.Addons = addons;
            xtdPriceCalc.SetSalesTaxes(prm.SalesTaxes);

            string errMsg;
            // A false return is reported only by copying errMsg into ErrorMessage; the tax data is
            // then whatever _extPriceData holds.
            bool success = _extPriceData.GetFromTransferItem(xtdPriceCalc, TransferItem,
                ed.Prm.UsingTaxableDefaultsPricelist, TransferItemActivityDoc.Act, true, true, true, true, _labEfType, out errMsg);
            if (!success)
            {
                ErrorMessage = errMsg;
            }
        }

        /// <summary>
        /// Fills the cost information in the ItemActivityForm
        /// </summary>
        /// <param name="setTotal">Indicates whether Total should be filled</param>
        private void FillCostInformation(bool setTotal)
        {
            // A division type that some assembly already uses locks its cost boxes whatever
            // ReadOnly says. For example, with one material assembly present, contractor,
            // non-contractor and material total all become read-only.
            bool useMaterial, useLabor, useEquip;
            this.TransferItemActivityDoc.ItemAssemblies.DivTypesUsed(out useMaterial, out useLabor, out useEquip);
            // Saves the caller's _updating value and restores it at the end, so a call made while
            // a handler holds the flag leaves the flag set afterwards.
            bool readOnly = _updating;
            _updating = true;
            CalcBoxContractor.ReadOnly = useMaterial || ReadOnly;
            CalcBoxNonContractor.ReadOnly = useMaterial || ReadOnly;
            CalcBoxMaterialCost.ReadOnly = useMaterial || ReadOnly;
            CalcBoxContractor.DoubleVal = TransferItemActivityDoc.MatCS;
            CalcBoxNonContractor.DoubleVal = TransferItemActivityDoc.MatNCS;
            CalcBoxMaterialCost.DoubleVal = TransferItemActivityDoc.MatTotal;
            CalcBoxEquipmentCost.ReadOnly = useEquip || ReadOnly;
            CalcBoxEquipmentCost.DoubleVal = TransferItemActivityDoc.Equipment;
            // Labor boxes are also locked for homeowners, whose burden and overhead are shown as
            // zero.
            CalcBoxWorkersWage.ReadOnly = useLabor || ReadOnly || Homeowner;
            CalcBoxLaborOverhead.ReadOnly = useLabor || ReadOnly || Homeowner;
            CalcBoxLaborCost.ReadOnly = useLabor || ReadOnly || Homeowner;
            CalcBoxWorkersWage.DoubleVal = TransferItemActivityDoc.LabBase;
            CalcBoxLaborBurden.DoubleVal = Homeowner ? 0.0 : TransferItemActivityDoc.LabBurden;
            // Overhead goes through SetLaborOverhead so its minimum is computed from the wage and
            // burden just written; those two must be set before this line.
            this.SetLaborOverhead(Homeowner ? 0.0 : TransferItemActivityDoc.LabMarkup);
            CalcBoxLaborCost.DoubleVal = TransferItemActivityDoc.GetLabTotal(TransferItem.Homeowner);
            CalcBoxSoftCost.ReadOnly = ReadOnly;
            // The same box shows HomeownerAdjustment for homeowners and MarketConditions
            // otherwise; SoftCost_ValueChanged writes back to the matching field.
            CalcBoxSoftCost.DoubleVal = Homeowner ? TransferItemActivityDoc.HomeownerAdjustment : TransferItemActivityDoc.MarketConditions;
            CalcBoxReplacePrice.ReadOnly = ReadOnly;
            // Callers pass false when the replace-price box holds a value the user just typed, so
            // that value is not overwritten here.
            if (setTotal)
            {
                SetTotal();
            }
            _updating = readOnly;
        }

        /// <summary>
        /// Lets overhead go negative only down to minus wage plus burden. With wage 40 and burden
        /// 10 the minimum is -50, which keeps the three together at zero or above.
        /// </summary>
        private void SetLaborOverhead(double labMarkup)
        {
            CalcBoxLaborOverhead.MinValue = -(CalcBoxWorkersWage.DoubleVal + CalcBoxLaborBurden.DoubleVal);
            CalcBoxLaborOverhead.DoubleVal = labMarkup;
        }


        /// <summary>
        /// Shows the activity's unit price in the replace-price box and sets the soft-cost minimum
        /// to the negated direct-cost sum. Material 100, labor 50 and equipment 25 give -175, so
        /// soft cost can at most cancel those three costs.
        /// </summary>
        private void SetTotal()
        {
            CalcBoxReplacePrice.DoubleVal = TransferItemActivityDoc.GetUnitPrice(true, TransferItem.Homeowner, TransferItem.CreditItem,
                EDPL.ED.QuickLookup.UnitPriceDecPlaces);
            double tot = TransferItemActivityDoc.MatTotal + TransferItemActivityDoc.GetLabTotal(TransferItem.Homeowner) +
                         TransferItemActivityDoc.Equipment;
            tot *= -1;
            CalcBoxSoftCost.MinValue = tot;
        }

        /// <summary>
        /// Builds one row per sales tax in the estimate's order. The loop index i is both the row
        /// number and the index passed to GetTaxBase, so the i-th tax here is paired with the i-th
        /// stored base. Amount is base times rate over 100: a base of 200 at 8.25 gives 16.5. The
        /// view then gets the replace price and the replace price plus all amounts.
        /// </summary>
        private void FillSalesTaxes()
        {
            ObservableCollection<SmartListRow> taxData;
            // The first call creates a new collection and hands it to the list at the end; later
            // calls clear the list's own collection and refill it.
            if (!_taxDataSet)
            {
                taxData = new ObservableCollection<SmartListRow>();
            }
            else
            {
                taxData = TaxSmartList.ListData;
                taxData.Clear();
            }
            #region build rows
            var taxes = this.EDPL.ED.SalesTaxes;
            double taxSum = 0.0;
            int i = 0;
            SalesTaxDoc xactDoc;
            if (taxes.GetFirst(out xactDoc))
            {
                do
                {
                    double newTaxBase = _extPriceData.GetTaxBase(ExtendedPriceData.TaxType.TaxTotal, i);
                    double rate = xactDoc.Rate;
                    double newTaxAmt = newTaxBase * (rate / PERCENT_DIVISOR);
                    taxSum += newTaxAmt;
                    string type = Xm8State.Translator.SalesTaxDescToDisplay(xactDoc.Type);

                    // Base is formatted with two decimals and rate and amount with three; the row
                    // receives them as strings.
                    var row = new SalesTaxRow(i.ToString(), type, newTaxBase.ToString("n2"), rate.ToString("n3"), newTaxAmt.ToString("n3"));
                    taxData.Add(row);
                    i++;
                } while (taxes.GetNext(ref xactDoc));
            }
            RunOneParamAction(SetUnitPrice, CalcBoxReplacePrice.DoubleVal.ToString("c2"));
            RunOneParamAction(SetTaxedUnitPrice, (taxSum + CalcBoxReplacePrice.DoubleVal).ToString("c2"));
            #endregion
            if (!_taxDataSet)
            {
                // SetListData is called only once; later refills go through the collection the
                // list already holds.
                TaxSmartList.SetListData(taxData);
                _taxDataSet = true;
            }
        }
        /// <summary>
        /// Columns are added in the same order as the SalesTaxRow constructor arguments: row
        /// number, type, base, rate, amount.
        /// </summary>
        private void InitTaxSmartListColumns()
        {
            var rowNum = new SmartListColumn("RowNum", "RowNum", typeof(int), false, false, false, false, false, true);
            TaxSmartList.ColumnsList.Add(rowNum);

            var type = new SmartListColumn("Type", RS.GLOBAL_TYPE, typeof(string), true, true, false, true, true, true)
            {
                AutoWidth = true
            };
            TaxSmartList.ColumnsList.Add(type);

            var taxBase = new SmartListColumn("TaxBase", RS.TAX_BASE, typeof(string), false, false, false, true, true, true)
            {
                AutoWidth = true
            };
            TaxSmartList.ColumnsList.Add(taxBase);

            var taxRate = new SmartListColumn("TaxRate", RS.TAX_RATE_PCT, typeof(string), false, false, false, true, true, true)
            {
                AutoWidth = true
            };
            TaxSmartList.ColumnsList.Add(taxRate);

            var taxTotal = new SmartListColumn("TaxAmount", RS.TAX_AMOUNT, typeof(string), false, false, false, true, true, true)
            {
                AutoWidth = true
            };
            TaxSmartList.ColumnsList.Add(taxTotal);
        }

        /// <summary>
        /// Clears and fills the _cmpAvaialbleFields and _sptAvailableFields lists based on the division type
        /// </summary>
        /// <param name="divType">DivTypeEnum</param>
        private void FillCmpSpt(DivTypeEnum divType)
        {
            // Changing type empties the current cmp and spt and tells the view. It then collects
            // each distinct component code that this activity's assemblies already use in the
            // chosen division; BuildCmpSptList leaves those out of the cmp list while adding, so
            // the same component is not offered again.
            _cmp = _spt = string.Empty;
            RunOneParamAction(SetCmpText, _cmp);
            RunOneParamAction(SetSptText, _spt);
            string div = DivType.GetDivTypeCode(divType);
            SysDictionary<string> cmpDict = new SysDictionary<string>();
            TransferItemAssemblyDoc asm;
            if (TransferItemActivityDoc.ItemAssemblies.GetFirst(out asm))
            {
                do
                {
                    if (div == asm.Component.Div)
                    {
                        string cmpCode = asm.Component.Code;
                        if (!cmpDict.Contains(cmpCode))
                            cmpDict.Add(cmpCode);
                    }
                } while (TransferItemActivityDoc.ItemAssemblies.GetNext(ref asm));
            }
            BuildCmpSptList(divType, cmpDict);
            // Unknown matches no case, so the observable lists keep their previous contents; Labor
            // and HomeownerLabor share the labor lists.
            switch (divType)
            {
                case DivTypeEnum.Equipment:
                    SetObservableCollection(CmpAvailableFields, _cmpEquList);
                    SetObservableCollection(SptAvailableFields, _sptEquList);
                    break;
                case DivTypeEnum.HomeownerLabor:
                case DivTypeEnum.Labor:
                    SetObservableCollection(CmpAvailableFields, _cmpLabList);
                    SetObservableCollection(SptAvailableFields, _sptLabList);
                    break;
                case DivTypeEnum.Material:
                    SetObservableCollection(CmpAvailableFields, _cmpMatList);
                    SetObservableCollection(SptAvailableFields, _sptMatList);
                    break;
            }
        }

        /// <summary>
        /// Refills the existing collection instead of replacing it, so anything bound to
        /// CmpAvailableFields or SptAvailableFields keeps the same instance.
        /// </summary>
        private static void SetObservableCollection<T>(ObservableCollection<T> obsCollection, List<T> list)
        {
            obsCollection.Clear();
            foreach (T item in list)
            {
                obsCollection.Add(item);
            }
        }


        #region Fill
        /// <summary>
        /// Shows NONE_STRING when there is no assembly, the component is not labor, or the labor
        /// component is a homeowner one; otherwise it shows a not-applied message or the translated
        /// BSC description.
        /// </summary>
        private void FillBSC(TransferItemAssemblyDoc asmDoc)
        {
            if (asmDoc != null && asmDoc.Component is TransferLaborComponentDoc)
            {
                var cmp = (TransferLaborComponentDoc)asmDoc.Component;
                if (cmp.IsHomeowner)
                {
                    RunOneParamAction(SetBSCText, NONE_STRING);
                }
                else if (!cmp.BSCApplies)
                {
                    RunOneParamAction(SetBSCText, RS.EWD2_BSC_NOT_APPLIED);
                }
                else
                {
                    string bsc = cmp.BSCDesc;
                    string bscForDisp = this.Translator.CmpBSCDescToDisplay(cmp.Code, bsc);
                    RunOneParamAction(SetBSCText, bscForDisp);
                }
            }
            else
            {
                RunOneParamAction(SetBSCText, NONE_STRING);
            }
        }

        /// <summary>
        /// Without an assembly or a supporting event the text is NONE_STRING. Division L uses the
        /// labor-specific translation, and every other division uses the generic one keyed by
        /// division.
        /// </summary>
        private void FillSupportingEvents(TransferItemAssemblyDoc asmDoc)
        {
            if (asmDoc != null && asmDoc.SuppEvent != null)
            {
                string sptDesc = asmDoc.GetSptDesc();
                string desc;
                TransferComponentDoc cmp = asmDoc.Component;
                string div = cmp.Div;
                if (div == "L")
                {
                    var transferLabCmp = new TransferLaborComponentDoc();
                    transferLabCmp.CloneReferenceFrom(cmp);
                    desc = Translator.SptLaborDescToDisplay(asmDoc.SuppEvent.Code, sptDesc);
                }
                else
                    desc = Translator.SptDescToDisplay(div, asmDoc.SuppEvent.Code, sptDesc);
                RunOneParamAction(SetSupEvDescriptionText, desc);
            }
            else
            {
                RunOneParamAction(SetSupEvDescriptionText, NONE_STRING);
            }
        }
        /// <summary>
        /// Sends one assembly's values, or blanks for null, to the view and the yield box, then
        /// makes that assembly current. AsmItemType is set before _cmp and _spt because a type
        /// change runs FillCmpSpt, which empties both; the other order would lose the values just
        /// shown. Type and cmp always end read-only, while spt and yield are editable only when
        /// editing is true and the form is not read-only.
        /// </summary>
        private void FillAssemblyInfo(TransferItemAssemblyDoc asmDoc, bool editing)
        {
            bool readOnly = _updating;
            _updating = true;
            if (asmDoc != null)
            {
                TransferComponentDoc cmp = asmDoc.Component;
                double directYield = asmDoc.DirectYield;
                // Without a supporting event the rate stays 0 and the spt text is NONE_STRING.
                double sptRate = 0.0;
                string spt = NONE_STRING;
                string div = cmp.Div;
                if (asmDoc.SuppEvent != null)
                {
                    sptRate = asmDoc.GetSptRate();
                    string sptCode = asmDoc.GetSptCode();
                    spt = Translator.SptCodeToDisplay(div, sptCode);
                }
                string cmpCode = Translator.CmpCodeToDisplay(div, cmp.Code);
                string desc = Translator.CmpDescToDisplay(div, cmp.Code, cmp.Desc);
                string unit = cmp.Unit;
                unit = Translator.UnitCodeToDisplay(unit);
                AsmItemType = DivType.GetDivTypeEnum(div, true);
                RunOneParamAction(SetTypeText, AsmItemType);
                _cmp = cmpCode;
                RunOneParamAction(SetCmpText, cmpCode);
                // Prices are shown as currency with three decimals, and the unit is prefixed with
                // a slash.
                RunOneParamAction(SetCompPriceText, asmDoc.ComputeUnitPrice(Homeowner).ToString("c3"));
                RunOneParamAction(SetUnitText, "/" + unit);
                CalcBoxDirectYield.DoubleVal = directYield;
                _spt = spt;
                RunOneParamAction(SetSptText, spt);
                RunOneParamAction(SetSupEvPctText, '(' + sptRate.ToString("n3") + ')');
                RunOneParamAction(SetYieldText, Calculate.Yield(directYield, sptRate).ToString("n3"));
                RunOneParamAction(SetPricePerUnitText, asmDoc.ComputePricePerUnit(Homeowner).ToString("c3"));
                RunOneParamAction(SetDescriptionText, desc);
            }
            else
            {
                AsmItemType = DivTypeEnum.Unknown;
                RunOneParamAction(SetTypeText, AsmItemType);
                _cmp = string.Empty;
                RunOneParamAction(SetCmpText, string.Empty);
                RunOneParamAction(SetCompPriceText, string.Empty);
                RunOneParamAction(SetUnitText, string.Empty);
                // A cleared panel leaves yield at 1.0, which is the value a newly added assembly
                // takes unless the user changes the box.
                CalcBoxDirectYield.DoubleVal = 1.0;
                _spt = string.Empty;
                RunOneParamAction(SetSptText, string.Empty);
                RunOneParamAction(SetSupEvPctText, string.Empty);
                RunOneParamAction(SetYieldText, string.Empty);
                RunOneParamAction(SetPricePerUnitText, string.Empty);
                RunOneParamAction(SetDescriptionText, string.Empty);
            }
            _trItmAsmDoc = asmDoc;
            CalcBoxDirectYield.ReadOnly = ReadOnly || !editing;
            RunOneParamAction(SetTypeReadOnly, true);
            RunOneParamAction(SetCmpReadOnly, true);
            _sptReadOnly = ReadOnly || !editing;
            RunOneParamAction(SetSptReadOnly, _sptReadOnly);
            _updating = readOnly;
        }

        #endregion

        #region Events

        /// <summary>
        /// Reprices the activity from its assemblies, then recomputes labor burden against the
        /// project document. Handlers call it after changes to assemblies or wage, before
        /// re-reading the boxes.
        /// </summary>
        private void ResetItemFromComponents()
        {
            TransferItemActivityDoc.RepriceFromComponents(EDPL.ED.QuickLookup.UnitPriceDecPlaces);
            TransferItemActivityDoc.RecomputeLabBurForProjItemAct(_projDoc);
        }

        /// <summary>
        /// Fills the SmartListControl's codes for the AssemblyInfo SmartListControls
        /// </summary>
        /// <param name="div">DivTypeEnum</param>
        /// <param name="filter">Component codes already used</param>
        private void BuildCmpSptList(DivTypeEnum div, [NotNull]SysDictionary<string> filter)
        {
            // Without a price list the method returns at once, and the cached lists keep their
            // previous contents.
            if (_pl == null)
            {
                return;
            }
            switch (div)
            {
                case DivTypeEnum.Equipment:
                    #region DivTypeEnum.Equipment
                    _cmpEquList.Clear();
                    EquipmentComponentDoc eqCmpDoc;
                    if (_pl.PLDoc.Components.EquipmentComponents.GetFirst(out eqCmpDoc))
                    {
                        do
                        {
                            // The used-code filter applies only while adding; otherwise every
                            // component of the division is listed.
                            if (!Adding || !filter.Contains(eqCmpDoc.Code))
                            {
                                _cmpEquList.Add(Translator.CmpCodeToDisplay("E", eqCmpDoc.Code));
                            }
                        } while (_pl.PLDoc.Components.EquipmentComponents.GetNext(ref eqCmpDoc));
                    }
                    _sptEquList.Clear();
                    _sptEquList.Add(NONE_STRING);
                    EquipmentSupportingEventDoc equipSptDoc;
                    if (_pl.PLDoc.SupportingEvents.EquipmentSupportingEvents.GetFirst(out equipSptDoc))
                    {
                        do
                        {
                            _sptEquList.Add(Translator.SptCodeToDisplay("E", equipSptDoc.Code));
                        } while (_pl.PLDoc.SupportingEvents.EquipmentSupportingEvents.GetNext(ref equipSptDoc));
                    }
                    #endregion
                    break;
                // HomeownerLabor reads the same labor components and events, translated under
                // division L.
                case DivTypeEnum.Labor:
                case DivTypeEnum.HomeownerLabor:
                    #region DivTypeEnum.Labor or DivTypeEnum.Hauling
                    _cmpLabList.Clear();
                    LaborComponentDoc labCmpDoc;
                    if (_pl.PLDoc.Components.LaborComponents.GetFirst(out labCmpDoc))
                    {
                        do
                        {
                            if (!Adding || !filter.Contains(labCmpDoc.Code))
                            {
                                _cmpLabList.Add(Translator.CmpCodeToDisplay("L", labCmpDoc.Code));
                            }
                        } while (_pl.PLDoc.Components.LaborComponents.GetNext(ref labCmpDoc));
                    }
                    _sptLabList.Clear();
                    _sptLabList.Add(NONE_STRING);
                    LaborSupportingEventDoc labSptDoc;
                    if (_pl.PLDoc.SupportingEvents.LaborSupportingEvents.GetFirst(out labSptDoc))
                    {
                        do
                        {
                            _sptLabList.Add(Translator.SptCodeToDisplay("L", labSptDoc.Code));
                        } while (_pl.PLDoc.SupportingEvents.LaborSupportingEvents.GetNext(ref labSptDoc));
                    }
                    #endregion
                    break;
                case DivTypeEnum.Material:
                    #region DivTypeEnum.Material
                    _cmpMatList.Clear();
                    MaterialComponentDoc matCmpDoc;
                    if (_pl.PLDoc.Components.MaterialComponents.GetFirst(out matCmpDoc))
                    {
                        do
                        {
                            if (!Adding || !filter.Contains(matCmpDoc.Code))
                            {
                                _cmpMatList.Add(Translator.CmpCodeToDisplay("M", matCmpDoc.Code));
                            }
                        } while (_pl.PLDoc.Components.MaterialComponents.GetNext(ref matCmpDoc));
                    }
                    _sptMatList.Clear();
                    _sptMatList.Add(NONE_STRING);
                    MaterialSupportingEventDoc matSptDoc;
                    if (_pl.PLDoc.SupportingEvents.MaterialSupportingEvents.GetFirst(out matSptDoc))
                    {
                        do
                        {
                            _sptMatList.Add(Translator.SptCodeToDisplay("M", matSptDoc.Code));
                        } while (_pl.PLDoc.SupportingEvents.MaterialSupportingEvents.GetNext(ref matSptDoc));
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Handles the AssemblyInfo_SptSelection_Changed event.
        /// Launches when a Support Event is selected through the combobox in the UI
        /// </summary>
        private void DoNewSpt()
        {
            // Ignored while another step holds _updating or when no assembly is current. An empty
            // value, NONE_STRING, or text not in the available list removes the supporting event;
            // any other text is translated back to a code and looked up.
            if (_updating || _trItmAsmDoc == null)
            {
                return;
            }
            string sptDisp = _spt;
            if (sptDisp.Length == 0 || sptDisp == NONE_STRING || !SptAvailableFields.Contains(_spt))
            {
                _trItmAsmDoc.SuppEvent = null;
            }
            else
            {
                string div = _trItmAsmDoc.Component.Div;
                string spt = Translator.SptCodeFromDisplay(div, sptDisp);
                _trItmAsmDoc.SuppEvent = this.FindSptEventInTable(div, spt);
            }
            // Refreshes the panel, the selected list row and the prices in that order; repricing
            // before FillCostInformation makes the boxes show the new totals.
            FillAssemblyInfo(_trItmAsmDoc, true);
            FillSupportingEvents(_trItmAsmDoc);
            FillBSC(_trItmAsmDoc);
            AssemblyItems.UpdateSelectedRow(_trItmAsmDoc);
            ResetItemFromComponents();
            FillCostInformation(true);
        }

        /// <summary>
        /// Division H is looked up under L. The project document's own event is used before the
        /// price list's, and the result is null when neither has it.
        /// </summary>
        private TransferSupportingEventDoc FindSptEventInTable(string divKey, string spt)
        {
            string key = divKey == "H" ? "L" : divKey;
            SuppEventDoc doc;
            if (_projDoc.Get(key, spt, out doc))
            {
                return TransferSupportingEventDoc.GetFromProj(doc);
            }
            if (EDPL.PL != null)
            {
                return TransferSupportingEventDoc.GetFromPL(EDPL.PL, key, spt);
            }
            return null;
        }

        /// <summary>
        /// Offers every division type except Unknown, and HomeownerLabor only for homeowner items,
        /// keyed by translated name; Dictionary.Add throws if two types translate to the same name.
        /// _type is reset without the setter, so the code lists are not refilled here.
        /// </summary>
        private void FillDivTypeCB()
        {
            _type = DivTypeEnum.Unknown;
            var divTypes = SysEnum<DivTypeEnum>.GetValues(typeof(DivTypeEnum));
            var availableDivTypes = new Dictionary<string, DivTypeEnum>(divTypes.Length);
            foreach (DivTypeEnum divType in divTypes)
            {
                if (divType == DivTypeEnum.Unknown)
                    continue;
                if (divType == DivTypeEnum.HomeownerLabor && !Homeowner)
                    continue;
                var div = DivType.GetDivString(divType);
                string displayTypeName = Translator.DivTypeToDisplay(div);
                availableDivTypes.Add(displayTypeName, divType);
            }
            RunOneParamAction(SetAvailableTypes, availableDivTypes);
        }


        /// <summary>
        /// Writes the new overhead into the document, then shows the recomputed labor total and
        /// unit price; unlike the wage handler it does not reprice first.
        /// </summary>
        private void LaborOverhead_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            TransferItemActivityDoc.LabMarkup = CalcBoxLaborOverhead.DoubleVal;
            CalcBoxLaborCost.DoubleVal = TransferItemActivityDoc.GetLabTotal(TransferItem.Homeowner);
            SetTotal();
            _updating = false;
        }


        /// <summary>
        /// After repricing, burden may change, so the overhead minimum is recomputed from the new
        /// wage and burden and a current overhead below it is raised to it.
        /// </summary>
        private void WorkersWage_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            TransferItemActivityDoc.LabBase = CalcBoxWorkersWage.DoubleVal;
            //We need to reprice Labor Burden.
            this.ResetItemFromComponents();
            CalcBoxLaborBurden.DoubleVal = Homeowner ? 0.0 : TransferItemActivityDoc.LabBurden;
            //LaborBurden and/or WorkersWage have changed so we need to recalc the minValue for the Overhead.
            double newMin = -(CalcBoxWorkersWage.DoubleVal + CalcBoxLaborBurden.DoubleVal);
            // Example: wage 40 and burden 10 give -50; an overhead of -60 is raised to -50 in both
            // the box and the document, while -30 is left alone.
            CalcBoxLaborOverhead.MinValue = newMin;
            //Is the LaborOverhead value under the new min value?
            if (SysMath.CompareDoubles(CalcBoxLaborOverhead.DoubleVal, newMin) < 0)
            {
                //It is, so we need to fix the model with the new value.
                CalcBoxLaborOverhead.DoubleVal = newMin;
                TransferItemActivityDoc.LabMarkup = newMin;
            }
            CalcBoxLaborCost.DoubleVal = TransferItemActivityDoc.GetLabTotal(TransferItem.Homeowner);
            SetTotal();
            _updating = false;
        }

        /// <summary>
        /// Material total is read back from the document after contractor is set, so the total box
        /// shows however the document combines the two material parts.
        /// </summary>
        private void Contractor_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            TransferItemActivityDoc.MatCS = CalcBoxContractor.DoubleVal;
            CalcBoxMaterialCost.DoubleVal = TransferItemActivityDoc.MatTotal;
            SetTotal();
            _updating = false;
        }

        private void NonContractor_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            TransferItemActivityDoc.MatNCS = CalcBoxNonContractor.DoubleVal;
            CalcBoxMaterialCost.DoubleVal = TransferItemActivityDoc.MatTotal;
            SetTotal();
            _updating = false;
        }


        /// <summary>
        /// Works by difference: if the document's unit price is 120 and the user types 150, 30 is
        /// passed to AddToTotal with the activity. FillCostInformation(false) then re-reads the
        /// boxes without overwriting the typed price.
        /// </summary>
        private void ReplacePrice_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            int ddec = EDPL.ED.QuickLookup.UnitPriceDecPlaces;
            double diff = CalcBoxReplacePrice.DoubleVal - TransferItemActivityDoc.GetUnitPrice(true, TransferItem.Homeowner,
                TransferItem.CreditItem, ddec);
            TransferItem.AddToTotal(diff, TransferItemActivityDoc, ddec);
            FillCostInformation(false);
            // For IsFromMIL items the first assembly is shown again and the assembly table
            // refreshed; if there is no assembly, the panel is cleared.
            if (TransferItem.IsFromMIL)
            {
                TransferItemAssemblyDoc asm;
                TransferItemActivityDoc.ItemAssemblies.GetFirst(out asm);
                FillAssemblyInfo(asm, false);
                AssemblyItems.RefreshItemTable();
            }
            _updating = false;
        }


        /// <summary>
        /// Only the replace price is re-read; the other cost boxes keep their values.
        /// </summary>
        private void SoftCost_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            if (Homeowner)
            {
                TransferItemActivityDoc.HomeownerAdjustment = CalcBoxSoftCost.DoubleVal;
            }
            else
            {
                TransferItemActivityDoc.MarketConditions = CalcBoxSoftCost.DoubleVal;
            }
            CalcBoxReplacePrice.DoubleVal = TransferItemActivityDoc.GetUnitPrice(true, TransferItem.Homeowner, TransferItem.CreditItem,
                EDPL.ED.QuickLookup.UnitPriceDecPlaces);
            _updating = false;
        }

        /// <summary>
        /// Handles the DirectYield_ValueChanged event.
        /// Launches when the DirectYield value is changed through the KeyPad in the UI
        /// </summary>
        private void CalcBoxDirectYield_ValueChanged(object sender, EventArgs e)
        {
            // Acts only when the box is editable, no update is running and an assembly is current.
            // Unlike the other handlers it does not set _updating itself; FillAssemblyInfo and
            // FillCostInformation set it around their own writes.
            if (!CalcBoxDirectYield.ReadOnly && !_updating && _trItmAsmDoc != null)
            {
                _trItmAsmDoc.DirectYield = CalcBoxDirectYield.DoubleVal;
                //Changes LaborBurden so we need to get the new value.
                //Reset the TransferItem based on ItemAsms.
                FillAssemblyInfo(_trItmAsmDoc, true);
                ResetItemFromComponents();
                AssemblyItems.UpdateSelectedRow(_trItmAsmDoc);
                FillCostInformation(true);
            }
        }

        /// <summary>
        /// Splits a typed material total into contractor and non-contractor parts, keeping
        /// non-contractor unless the total falls below it. With non-contractor 100, a total of 150
        /// makes contractor 50; a total of 60 gives a diff of -40, so contractor becomes 0 and
        /// non-contractor 60.
        /// </summary>
        private void MaterialCost_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            double diff = CalcBoxMaterialCost.DoubleVal - TransferItemActivityDoc.MatNCS;
            if (SysMath.IsNegative(diff))
            {
                double newnc = TransferItemActivityDoc.MatNCS + diff;
                CalcBoxContractor.DoubleVal = 0.0;
                CalcBoxNonContractor.DoubleVal = newnc;
                TransferItemActivityDoc.MatCS = 0.0;
                TransferItemActivityDoc.MatNCS = newnc;
            }
            else
            {
                CalcBoxContractor.DoubleVal = diff;
                TransferItemActivityDoc.MatCS = diff;
            }
            SetTotal();
            _updating = false;
        }

        /// <summary>
        /// Solves the typed labor total for overhead by subtracting burden and wage: total 100,
        /// burden 10 and wage 40 give 50. The labor box itself is re-read later by
        /// LaborCost_ValueSolidified.
        /// </summary>
        private void LaborCost_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            double diff = CalcBoxLaborCost.DoubleVal - CalcBoxLaborBurden.DoubleVal - CalcBoxWorkersWage.DoubleVal;
            TransferItemActivityDoc.LabMarkup = diff;
            this.SetLaborOverhead(diff);
            ResetItemFromComponents();
            SetTotal();
            _updating = false;
        }

        private void EquipCost_ValueChanged(object sender, EventArgs e)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            TransferItemActivityDoc.Equipment = CalcBoxEquipmentCost.DoubleVal;
            SetTotal();
            _updating = false;
        }

        /// <summary>
        /// Reads the user's EstimateUI settings. When no stored document exists, the callback gets
        /// a new settings object with ExpandItemActivityDetails false; otherwise it gets the stored
        /// bytes converted back.
        /// </summary>
        internal void GetEstimateUISettingsDocAsync([NotNull]Action<EstimateUISettingsDoc> OnComplete)
        {
            var userData = this.Xm8State.CoreTables.UserData;
            userData.GetAsync(this.Xm8State.UserCode, UserDataType.EstimateUI, null, result =>
            {
                byte[] doc = result.Doc;
                if (doc == null)
                {
                    OnComplete(new EstimateUISettingsDoc
                    {
                        ExpandItemActivityDetails = false
                    });
                    return;
                }
                OnComplete(SysConvert.ConvertDocFromByteArray<EstimateUISettingsDoc>(doc));
            });
        }
        /// <summary>
        /// Serializes with XactDoc.Save and stores the result under the user's code; if
        /// serialization fails nothing is stored, and the completion result is not examined.
        /// </summary>
        internal void SaveEstimateUISettingsAsync([NotNull]EstimateUISettingsDoc estimateSettings)
        {
            var userData = this.Xm8State.CoreTables.UserData;
            byte[] userDoc;
            if (!XactDoc.Save(estimateSettings, out userDoc))
            {
                return;
            }
            userData.AddOrUpdateAsync(null, this.Xm8State.UserCode, UserDataType.EstimateUI, userDoc, 
                success => { } );
        }

        /// <summary>
        /// Clears the assembly panel and leaves no current assembly, so spt and yield edits are
        /// ignored until another one is shown.
        /// </summary>
        internal void ResetAssemblyInfo()
        {
            this.FillAssemblyInfo(null, false);
        }

        /// <summary>
        /// Passes the project's ApportionSoftCosts setting and the unit-price decimals to the
        /// activity document and returns its result.
        /// </summary>
        internal bool ApportionSoftCosts()
        {
            var evd = EDPL.ED;
            return TransferItemActivityDoc.ApportionSoftCosts(evd, TransferItem, _projDoc.Prm.ApportionSoftCosts, true, evd.QuickLookup.UnitPriceDecPlaces);
        }

        /// <summary>
        /// Rewrites the labor total into its box while holding _updating, so LaborCost_ValueChanged
        /// does not treat the write as a new entry.
        /// </summary>
        internal void LaborCost_ValueSolidified()
        {
            _updating = true;
            CalcBoxLaborCost.DoubleVal = TransferItemActivityDoc.GetLabTotal(TransferItem.Homeowner);
            _updating = false;
        }
        /// <summary>
        /// Unlocks spt and yield only for a new choice that is non-empty and in the offered list,
        /// made while adding in an editable form. Any other text, including a partial entry, locks
        /// them and leaves type editable only while adding.
        /// </summary>
        private void AssemblyInfo_CmpSelection_Changed([NotNull]string selection)
        {
            if (selection == _cmp)
            {
                return;
            }
            _cmp = selection;
            if (Adding && !ReadOnly && selection.Length > 0 && CmpAvailableFields.Contains(selection))
            {
                RunOneParamAction(SetTypeReadOnly, true);
                _sptReadOnly = false;
                RunOneParamAction(SetSptReadOnly, false);
                CalcBoxDirectYield.ReadOnly = false;
            }
            else
            {
                RunOneParamAction(SetTypeReadOnly, !Adding);
                _sptReadOnly = true;
                RunOneParamAction(SetSptReadOnly, true);
                CalcBoxDirectYield.ReadOnly = true;
            }
        }

        /// <summary>
        /// Commits a chosen component while adding. It looks the component up in the price list
        /// under the current type's division code, creates a new assembly and builds its component.
        /// A labor component takes the efficiency of a matching project component when one exists
        /// and the project default otherwise. Yield comes from the yield box; then add mode ends
        /// and DoNewSpt applies the current spt choice to the new assembly.
        /// </summary>
        internal void AssemblyInfo_CmpSelection_Solidified(string selection)
        {
            selection = selection ?? string.Empty;
            _cmp = selection;
            if (!Adding || selection.Length <= 0 || !CmpAvailableFields.Contains(selection))
            {
                return;
            }
            RunOneParamAction(SetCmpReadOnly, true);
            Ixrerio.Data.PLDoc.ComponentDoc cmpDoc;
            string divKey = DivType.GetDivTypeCode(AsmItemType);
            _pl.GetComponent(divKey, EDPL.Translator.CmpCodeFromDisplay(divKey, selection), out cmpDoc);
            _trItmAsmDoc = TransferItemActivityDoc.ItemAssemblies.CreateNewAssembly();
            if (cmpDoc is Ixrerio.Data.PLDoc.LaborComponentDoc)
            {
                LaborEfficienciesType efType = _labEfType;
                Ixrerio.Data.ProjDoc.ComponentDoc foundCmp;
                if (_projDoc != null && _projDoc.Components.GetFirstFromDivAndCode("L", cmpDoc.Code, out foundCmp))
                {
                    efType = foundCmp.LaborEfficiency;
                }
                _trItmAsmDoc.Component = TransferLaborComponentDoc.CreateFromPL((Ixrerio.Data.PLDoc.LaborComponentDoc)cmpDoc, efType, _pl);
            }
            else
            {
                _trItmAsmDoc.Component = TransferComponentDoc.CreateFromPL(cmpDoc, _pl);
            }
            _trItmAsmDoc.DirectYield = CalcBoxDirectYield.DoubleVal;
            AssemblyItems.AddAssemblyItemRow(_trItmAsmDoc);
            FillCostInformation(true);
            Adding = false;
            DoNewSpt();
        }

        /// <summary>
        /// Unknown leaves the type and lists untouched; the cmp field is editable only while adding
        /// a known type in an editable form.
        /// </summary>
        internal void AssemblyInfo_Type_Changed(DivTypeEnum newType)
        {
            if (newType != AsmItemType)
            {
                if (newType != DivTypeEnum.Unknown)
                {
                    AsmItemType = newType;
                    FillCmpSpt(AsmItemType);
                }
                RunOneParamAction(SetCmpReadOnly, !Adding || newType == DivTypeEnum.Unknown || ReadOnly);
            }
        }

        /// <summary>
        /// Ignored while already adding or read-only. The panel is cleared before Adding is set, so
        /// the type becomes Unknown and the used-code filter applies from the next type choice,
        /// when Adding is already true.
        /// </summary>
        internal void AddNewAssemblyRequested()
        {
            if (Adding || ReadOnly)
            {
                return;
            }
            this.FillAssemblyInfo(null, false);
            Adding = true;
            this.ResetItemFromComponents();
            SysAction.RunAction(FocusAssemblyItemType);
            RunOneParamAction(SetTypeReadOnly, false);
        }

        /// <summary>
        /// Leaving add mode shows the selected row again. Homeowner items stop there; others unlock
        /// spt and yield unless the form is read-only, then move focus to spt.
        /// </summary>
        internal void EditSelectedAssemblyRequested()
        {
            if (Adding)
            {
                Adding = false;
                this.AssemblyItemSelectedChanged();
                RunOneParamAction(SetTypeReadOnly, true);
            }
            if (Homeowner)
            {
                return;
            }
            _sptReadOnly = ReadOnly;
            RunOneParamAction(SetSptReadOnly, _sptReadOnly);
            CalcBoxDirectYield.ReadOnly = ReadOnly;
            SysAction.RunAction(FocusAssemblyItemSpt);
        }

        /// <summary>
        /// Does nothing without a selected row. Otherwise it zeros the document's labor, material
        /// and equipment figures for each type that ComponentTypesUsed reports, removes the row,
        /// reprices, refreshes the boxes and clears the panel.
        /// </summary>
        internal void DeleteSelectedAssemblyRequested()
        {
            string code = AssemblyItems.GetSelectedRowCode();
            if (string.IsNullOrEmpty(code))
            {
                return;
            }
            bool useMaterial, useLabor, useEquip;
            TransferItemActivityDoc.ComponentTypesUsed(out useLabor, out useMaterial, out useEquip);
            if(useLabor)
            {
                TransferItemActivityDoc.LabBase = TransferItemActivityDoc.LabMarkup = TransferItemActivityDoc.LabBurden = 0.0;
            }
            if(useMaterial)
            {
                TransferItemActivityDoc.MatCS = TransferItemActivityDoc.MatNCS = 0.0;
            }
            if(useEquip)
            {
                TransferItemActivityDoc.Equipment = 0.0;
            }
            AssemblyItems.DeleteSelectedCode(code);
            ResetItemFromComponents();
            FillCostInformation(true);
            FillAssemblyInfo(null, false);
        }

        /// <summary>
        /// Any selection change ends add mode. The selected row code is compared with
        /// AssemblyItemsModel.BuildCode for each assembly; on a match FillAssemblyInfo makes that
        /// assembly current, so the next two calls read it through _trItmAsmDoc. With no match the
        /// panel keeps its previous contents.
        /// </summary>
        internal void AssemblyItemSelectedChanged()
        {
            if (AssemblyItems.SuppressSLSelectionChanged)
            {
                //Library detected multiple selections. Suppress this event and stop processing.
                return;
            }
            if (Adding)
            {
                Adding = false; //We are not adding anymore
            }
            string code = AssemblyItems.GetSelectedRowCode();
            if (string.IsNullOrEmpty(code))
            {
                //No row is selected
                return;
            }
            TransferItemAssemblyDoc asmDoc;
            if (!TransferItemActivityDoc.ItemAssemblies.GetFirst(out asmDoc))
            {
                //Nothing to select, exit
                return;
            }
            do
            {
                string ck = AssemblyItemsModel.BuildCode(asmDoc);
                if (ck == code)
                {
                    //We found the code, let's fill the data
                    FillAssemblyInfo(asmDoc, false);
                    FillSupportingEvents(_trItmAsmDoc);
                    FillBSC(_trItmAsmDoc);
                    break;
                }
            } while (TransferItemActivityDoc.ItemAssemblies.GetNext(ref asmDoc));
        }


        /// <summary>
        /// A repeated value is ignored, so setting the same text again does not reprice.
        /// </summary>
        private void AssemblyInfo_SptSelection_Changed(string selection)
        {
            if (selection == _spt)
            {
                return;
            }
            _spt = selection;
            DoNewSpt();
        }

        /// <summary>
        /// Returns null unless adding in an editable form. The current cmp is passed as already
        /// selected only when it is one of the offered codes.
        /// </summary>
        [CanBeNull]
        internal ComponentSelectModel GetComponentSelectModel()
        {
            if (ReadOnly || !Adding)
            {
                return null;
            }
            var alreadySelecteds = new CmpKeys();
            if (CmpAvailableFields.Contains(_cmp))
            {
                alreadySelecteds.Add(DivType.GetDivTypeCode(AsmItemType), _cmp);
            }
            return new ComponentSelectModel(_pl, alreadySelecteds, SmartListModel.SLFlags.SL_NONE /* ExclusiveSelection: one pick, 196's default */, AsmItemType,
                    Xm8State, this.EDPL.ED.Prm.LaborCostModel == LCMChoice.BSC);
        }

        /// <summary>
        /// Returns null when read-only or when spt is locked. The current spt is passed as already
        /// selected when the current cmp is in the offered list. Equipment and material get their
        /// own models; labor, homeowner labor and Unknown all use the labor model.
        /// </summary>
        [CanBeNull]
        internal SupportingEventSelectModel GetSupportingEventSelectModel()
        {
            if (ReadOnly || _sptReadOnly)
            {
                return null;
            }
            var alreadySelecteds = new SptKeys();
            if (CmpAvailableFields.Contains(_cmp))
            {
                alreadySelecteds.Add(DivType.GetDivTypeCode(AsmItemType), _spt);
            }
            switch (AsmItemType)
            {
                case DivTypeEnum.Equipment:
                    return new EquipmentSupEventSelectModel(_pl, alreadySelecteds, SmartListModel.SLFlags.SL_NONE /* ExclusiveSelection: one pick, 196's default */, 
                        _labEfType, Xm8State);
                case DivTypeEnum.Material:
                    return new MaterialSupEventSelectModel(_pl, alreadySelecteds, SmartListModel.SLFlags.SL_NONE /* ExclusiveSelection: one pick, 196's default */, 
                        _labEfType, Xm8State);
                default:
                    return new LaborSupEventSelectModel(_pl, alreadySelecteds, SmartListModel.SLFlags.SL_NONE /* ExclusiveSelection: one pick, 196's default */, 
                        _labEfType, Xm8State);
            }
        }
        #endregion

        #endregion
        /// <summary>
        /// Order matters: FillCostInformation(true) sets the replace price that FillSalesTaxes then
        /// reports as the untaxed and taxed unit prices, and FillDivTypeCB resets the type between
        /// the two calls.
        /// </summary>
        internal void SetFormInfo()
        {
            PhaseItem phase = null;
            SelectedPhase = TransferItemActivityDoc.PhaseID;
            if (Xm8State.PhaseHash.ContainsKey(SelectedPhase))
            {
                phase = Xm8State.PhaseHash[SelectedPhase];
            }
            if (phase == null)
            {
                SelectedPhase = 112; //if there is none use uncategorized
            }
            FillCostInformation(true);
            FillDivTypeCB();
            FillSalesTaxes();
        }
        #endregion
    }
}
