/*
 * Wraps one labor minimum's MinimumDoc as a bindable row for LaborMinimumsPresenter. Most
 * properties read and write the document directly, while the priced totals (RCV, ACV,
 * depreciation, sales tax, O&P) are display values kept in fields. Every setter goes through
 * OnChange, which reruns UpdateMinimumDocCalculatedValues before raising PropertyChanged unless
 * IsUpdatingTransferDoc is set. That method gives a new document its line number, ID and coverage,
 * registers it with the estimate, recalculates the adjusted amount, may ask the presenter to
 * remove the row, and prices the row through a transfer item. The constructor computes none of
 * this; InitializeRow does the first calculation.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Core.Interface.ITables;
using Core.MP.XactNet;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Monetary;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LaborMinimumsRow : INotifyPropertyChanged
    {
        #region private data members
        /// <summary>
        /// Both pricing objects are built once per row and reused by every recalculation; the price
        /// data object is refilled from each new transfer item.
        /// </summary>
        private readonly ProjExtendedPriceCalculator _projectExtenderPriceCalculator;
        private readonly ProjExtendedPriceData _projectExtendedPriceData;
        private readonly EstData _estData;
        private readonly Translator _translator;
        private CategoryInfo _category;
        private ObservableCollection<CategoryInfo> _categoryCollection;
        private ObservableCollection<SelectorInfo> _selectorCollection;
        private SelectorInfo _selector;
        private CoverageDataRow _coverage;
        private ObservableCollection<CoverageDataRow> _coverageCollection;
        /// <summary>
        /// _acv, _depreciation and _opAmount hold currency text already formatted for display, not
        /// numbers.
        /// </summary>
        private string _acv;
        private double _salesTax;
        private double _rcv;
        private string _depreciation;
        private double _adjustedAmount;
        /// <summary>
        /// While true, the Category and Selector getters do not build values from the document.
        /// </summary>
        private bool _isNewRow;
        private bool _isAmountLocked;
        private string _opAmount;
        private bool _isReadOnly;
        #endregion
        #region public properties

        #region presenter declarations
        [NotNull]
        public LaborMinimumsPresenter LaborMinimumsPresenter { get; private set; }
        #endregion

        #region data declarations
        public MinimumDoc MinimumDoc { get; private set; }
        #endregion

        #endregion

        #region constructor
        public LaborMinimumsRow(
            [NotNull] MinimumDoc doc,
            EstData estData,
            [NotNull] LaborMinimumsPresenter labMinsPresenter)
        {
            // The guard is raised so the IsReadOnly assignment below only raises PropertyChanged
            // and does not run UpdateMinimumDocCalculatedValues from inside the constructor.
            IsUpdatingTransferDoc = true;
            MinimumDoc = doc;
            LaborMinimumsPresenter = labMinsPresenter;
            _estData = estData;
            _translator = estData.Translator;
            _projectExtenderPriceCalculator = new ProjExtendedPriceCalculator(_estData);
            _projectExtendedPriceData = new ProjExtendedPriceData();
            // ItemLabor is read once here from QuickLookup by document ID; nothing in this class
            // sets it again.
            ItemLabor = _estData.QuickLookup.QLLbMins.GetItemLaborAmount(MinimumDoc.ID);
            IsReadOnly = _estData.IsReadOnlyStatus();
            IsUpdatingTransferDoc = false;
        }
        /// <summary>
        /// Performs the first full calculation, which returns at once if the row has no selector or
        /// category yet.
        /// </summary>
        public void InitializeRow()
        {
            UpdateMinimumDocCalculatedValues();
        }
        #endregion

        #region public methods and properties

        #region product category
        public CategoryInfo Category
        {
            get
            {
                // The value is built lazily on the first read for rows that are not new. If the
                // code is found neither in the estimate nor in the price list, the value stays
                // null and the lookup is retried on the next read.
                if (_category == null && !IsNewRow)
                {
                    var catCode = MinimumDoc.Category;
                    CategoryDoc categoryDoc;

                    // GetCategoryDoc may add a category document to the estimate as a side effect
                    // of this read.
                    if (GetCategoryDoc(catCode, out categoryDoc) && categoryDoc != null)
                    {
                        _category = new CategoryInfo
                        {
                            Code = catCode,
                            DisplayCode = _translator.CatCodeToDisplay(catCode),
                            Desc = categoryDoc.Desc,
                            DisplayDesc = _translator.CatDescToDisplay(catCode, categoryDoc.Desc)
                        };
                    }
                }

                return _category;
            }
            set
            {
                // Any real change, including the first assignment, clears the selector. Outside a
                // recalculation, the Selector setter then also switches UsesOP and IsTaxIncluded
                // back to true.
                if (_category == null || !_category.Equals(value))
                {
                    Selector = null;
                }

                // The old code is captured before the field is overwritten, so the old category
                // can be offered for removal once the document points at the new one.
                var prevCatCode = (_category == null ? "" : _category.Code);

                _category = value;

                if (_category != null)
                {
                    MinimumDoc.Category = _category.Code;
                    _estData.RemoveCategoryIfNotReferenced(prevCatCode);
                    SelectorCollection.Clear();
                    // Selectors come from the presenter's CategorySelectors map, keyed by
                    // CategoryInfo, so the lookup relies on CategoryInfo equality. The first
                    // listed selector becomes current, or none if the list is empty or the
                    // category has no entry.
                    if (LaborMinimumsPresenter.CategorySelectors.ContainsKey(_category))
                    {
                        var selectors = LaborMinimumsPresenter.CategorySelectors[_category];
                        foreach (var selector in selectors)
                        {
                            SelectorCollection.Add(selector);
                        }

                        Selector = selectors.FirstOrDefault();
                    }
                    else
                    {
                        Selector = null;
                    }
                }

                // Setting a null category leaves the document's category code and the selector
                // list as they were.
                OnChange("Category");
            }
        }

        public ObservableCollection<CategoryInfo> CategoryCollection
        {
            get { return _categoryCollection; }
            set
            {
                _categoryCollection = value;
                OnChange("CategoryCollection");
            }
        }
        #endregion

        #region selector
        public ObservableCollection<SelectorInfo> SelectorCollection
        {
            get { return _selectorCollection; }
            set
            {
                _selectorCollection = value;
                OnChange("SelectorCollection");
            }
        }

        public SelectorInfo Selector
        {
            get
            {
                // Only documents that already have an ID, which is assigned by the first
                // calculation, rebuild a selector from their stored codes, description and amount.
                // New rows and documents with ID 0 stay null.
                if (_selector == null && !IsNewRow && MinimumDoc.ID > 0)
                {
                    _selector = new SelectorInfo(
                        _translator.SelCodeToDisplay(MinimumDoc.Category, MinimumDoc.Selector),
                        _translator.ItemDescToDisplay(MinimumDoc.Category, MinimumDoc.Selector,
                                                      MinimumDoc.Description),
                        MinimumDoc.Amount);
                }
                return _selector;
            }
            set
            {
                #region Originally "Selector"
                _selector = value;
                // Outside a recalculation this is treated as a user choice: the selector's unit
                // price becomes the base amount, which also marks the amount modified, and O&P and
                // tax are switched back on.
                if (!IsUpdatingTransferDoc)
                {
                    if (_selector != null)
                    {
                        BaseAmount = _selector.UnitPriceAmount;
                    }
                    UsesOP = true;
                    IsTaxIncluded = true;
                }
                // Each setter used in this path runs its own recalculation through OnChange.
                // Passes triggered before MinimumDoc.Selector is written still price the
                // document's old selector code; the later Description and Selector notifications
                // see the new one.
                if (_selector != null)
                {
                    var catCode = Category.Code;
                    MinimumDoc.Selector = _translator.SelCodeFromDisplay(catCode, _selector.DisplaySelector);
                    Description = _selector.Description;

                    //probably do not need the rest of this, the doc would be created when the category is chosen
                    CategoryDoc categoryDoc;
                    // Only the side effect matters here: a category document missing from the
                    // estimate is copied in from the price list. The return value is ignored.
                    GetCategoryDoc(catCode, out categoryDoc);
                }

                OnChange("Selector");
                #endregion
            }
        }

        /// <summary>
        /// Looks in the estimate's categories first. Failing that, it builds a CategoryDoc from the
        /// presenter's price list through a transfer category. It returns false when neither source
        /// knows the code.
        /// </summary>
        private bool GetCategoryDoc([NotNull] string catCode, [CanBeNull] out CategoryDoc catDoc)
        {
            var categories = _estData.Categories;
            if (categories.Get(catCode, out catDoc))
                return true;

            TransferCategoryDoc transferCatDoc;
            if (TransferItemDoc.CreateCatDoc(LaborMinimumsPresenter.EstDataPL.PL, catCode, out transferCatDoc))
            {
                catDoc = new CategoryDoc();
                transferCatDoc.FillProjCat(catDoc);
                // The new document is added to the estimate so later lookups of the same code find
                // it without going back to the price list.
                categories.Add(catDoc);
                return true;
            }

            return false;
        }
        #endregion

        #region coverage
        public CoverageDataRow Coverage
        {
            get
            {
                return _coverage;
            }
            set
            {
                _coverage = value;
                // The coverage and sublimit IDs are copied into the document before PWI is
                // reconciled. An unset PWI flag is switched on only when the new coverage allows
                // PWI and every item attached to this minimum is PWI.
                if (_coverage != null)
                {
                    //get new coverage ids
                    var newCovID = _coverage.CoverageID;
                    var curPwi = PWI;
                    var newPwi = _estData.CoverageAllowsPwi(newCovID);

                    MinimumDoc.CoverageID = newCovID;
                    MinimumDoc.SublimitID = _coverage.SubCoverageID;

                    //if the current pwi selection is about to be overridden, we need
                    //to refresh the value. example: pwi is checked and we switch from
                    //dwelling to O&P. the pwi selection needs to be reset.
                    if (curPwi && !newPwi)
                    {
                        PWI = false;
                    }
                    else if (!curPwi && _estData.QuickLookup.AreItemsAttachedToLaborMinAllPwi(MinimumDoc.ID))
                    {
                        //not currently flagged as pwi, but all attached items are, and we can set it
                        if (newPwi)
                        {
                            PWI = true;
                        }
                    }
                }
                else
                {
                    //probably the coverage info is off because there are no items
                    //attached to the minimum and there is no import data indicating
                    //the coverage. Need to get the location's primary coverage
                    int coverageID, sublimitID;
                    // With no row chosen, the IDs already on the document are passed through
                    // ResolveUnknownCoverageIDs, and the resolved pair is written back.
                    _estData.ResolveUnknownCoverageIDs(
                        MinimumDoc.CoverageID,
                        string.Empty,
                        CovBaseType.Other,
                        MinimumDoc.SublimitID,
                        string.Empty,
                        false,
                        out coverageID,
                        out sublimitID);

                    MinimumDoc.CoverageID = coverageID;
                    MinimumDoc.SublimitID = sublimitID;
                }
                OnChange("Coverage");
            }
        }

        public ObservableCollection<CoverageDataRow> CoverageCollection
        {
            get
            {
                return _coverageCollection;
            }
            set
            {
                _coverageCollection = value;
                OnChange("CoverageCollection");
            }
        }
        #endregion

        #region is tax included
        public bool IsTaxIncluded
        {
            get
            {
                return MinimumDoc.Taxable;
            }
            set
            {
                MinimumDoc.Taxable = value;
                OnChange("IsTaxIncluded");
            }
        }
        #endregion

        #region acv
        public string ACV
        {
            get
            {
                return _acv;
            }
            set
            {
                _acv = value;
                OnChange("ACV");
            }
        }
        #endregion

        #region sales tax
        public double SalesTax
        {
            get
            {
                return _salesTax;
            }
            set
            {
                _salesTax = value;
                OnChange("SalesTax");
            }
        }
        #endregion

        #region rcv
        public double RCV
        {
            get
            {
                return _rcv;
            }
            set
            {
                _rcv = value;
                OnChange("RCV");
            }
        }
        #endregion

        #region base amount
        public double BaseAmount
        {
            // BaseAmount is the document's Amount. Every set, even to the same value, marks
            // AmountModified.
            get { return MinimumDoc.Amount; }
            set
            {
                MinimumDoc.Amount = value;
                MinimumDoc.AmountModified = true;
                OnChange("BaseAmount");
            }
        }
        #endregion

        #region line number
        public int LineNumber
        {
            get
            {
                return MinimumDoc.LineNumber;
            }
            set
            {
                MinimumDoc.LineNumber = value;
                OnChange("LineNumber");
            }
        }
        #endregion

        #region depreciation
        public string Depreciation
        {
            get
            {
                return _depreciation;
            }
            set
            {
                _depreciation = value;
                OnChange("Depreciation");
            }
        }

        public double DepreciationPercent
        {
            get
            {
                return MinimumDoc.DepreciationPercent;
            }
            set
            {
                MinimumDoc.DepreciationPercent = value;
                OnChange("DepreciationPercent");
            }
        }

        public bool DepreciationEnabled
        {
            get
            {
                return !MinimumDoc.PWI;
            }
        }
        #endregion

        #region is upadting transfer doc
        /// <summary>
        /// OnChange reads this flag: while it is true, changes still raise PropertyChanged but do
        /// not trigger a recalculation. The constructor and UpdateMinimumDocCalculatedValues raise
        /// it around their own property writes.
        /// </summary>
        public bool IsUpdatingTransferDoc { get; set; }
        #endregion

        #region is removed
        /// <summary>
        /// This is read right after asking the presenter to remove the row; nothing in this class
        /// sets it.
        /// </summary>
        public bool IsRemoved { get; set; }
        #endregion

        /// <summary>
        /// Recomputes everything derived from the document. It reads the selector and category,
        /// which may build them lazily, and bails out if either is missing.
        /// </summary>
        private void UpdateMinimumDocCalculatedValues()
        {
            if (Selector == null || Category == null)
                return;

            // For example, with LastLineNumber 7 and a row at 0, both become 8; checked throws on
            // int overflow. The guard is not raised yet, so this setter re-enters the method once,
            // and that pass sees a non-zero line number and takes no second number.
            if (LineNumber == 0)
            {
                var info = _estData.Info;
                LineNumber = info.LastLineNumber = checked(info.LastLineNumber + 1);
            }

            IsUpdatingTransferDoc = true;
            // ID 0 marks a document not yet in the estimate. It gets the next free minimum ID, the
            // default coverage for unknown IDs, and is then added to the price list minimums and
            // to QuickLookup with its amount and apply flag.
            if (MinimumDoc.ID == 0)
            {
                //need to create the new LMPDoc then it can be attached to the project doc
                int coverageID, sublimitID;
                MinimumDoc.ID = _estData.EmbeddedPL.Minimums.GetNextAvailableID();

                _estData.ResolveUnknownCoverageIDs(0,
                                                  String.Empty,
                                                  CovBaseType.Other,
                                                  0,
                                                  String.Empty,
                                                  false,
                                                  out coverageID,
                                                  out sublimitID);

                // If no row matches the resolved pair, a null is set, and the Coverage setter
                // resolves the IDs again from the document.
                Coverage = CoverageCollection.FirstOrDefault(covRow => covRow.CoverageID == coverageID && covRow.SubCoverageID == sublimitID);
                _estData.EmbeddedPL.Minimums.Add(MinimumDoc);
                _estData.QuickLookup.AddLaborMinimum(MinimumDoc.ID, MinimumDoc.Amount, MinimumDoc.Apply);
            }
            ///Need to recalulate the adjustmount here. The estimate pl amount could change for certain conditions.
            _estData.QuickLookup.RecalculateLaborMinimumAdjustedAmount(MinimumDoc.ID);
            AdjustedAmount = _estData.QuickLookup.GetLaborMinAdjustedAmount(MinimumDoc.ID, false);

            // An applied minimum whose adjusted amount compares equal to zero under
            // SysMath.CompareDoubles is handed to the presenter for removal. Pricing is skipped
            // only if the presenter marked the row removed.
            if (ApplyMinimum && SysMath.CompareDoubles(AdjustedAmount, 0.0) == 0)
            {
                LaborMinimumsPresenter.RemoveLaborMinimum(this);

                if (IsRemoved)
                {
                    return;
                }
            }

            var transferItem = TransferItemDoc.Create();
            // The transfer item carries the adjusted amount, not the base amount, plus a flag from
            // Xm8State for PRICE_DETNCODE availability.
            transferItem.GetFromLaborMinimum(_estData, MinimumDoc, AdjustedAmount, _estData.Xm8State.IsAvailable(AvailableEnum.PRICE_DETNCODE));

            string errLoc;
            if (_projectExtendedPriceData.GetFromTransferItem(_projectExtenderPriceCalculator, transferItem, out errLoc))
            {
                var depreciation = _projectExtendedPriceData.GetDeprecTotal();
                // The currency text uses the current culture with two decimals, so a depreciation
                // of 12.5 shows as ($12.50) under a US culture.
                Depreciation = String.Format("({0})", depreciation.ToString("c2"));
                RCV = _projectExtendedPriceData.GetRcvTotal();
                ACV = Calculate.Acv(RCV, depreciation, 2).ToString("c2");
                SalesTax = _projectExtendedPriceData.GetTaxTotal();

                var opData = _projectExtendedPriceData.GetItem();
                // When the price data has no item, O&P shows zero in the same currency format.
                OPAmount = opData != null ? opData.GetAddonsTotal().ToString("c2") : 0.0.ToString("c2");
            }

            // The estimate is marked changed even when pricing fails and the totals keep their
            // previous text.
            _estData.Changed = true;

            IsUpdatingTransferDoc = false;
        }

        /// <summary>
        /// This builds a transfer item for each item QuickLookup lists as attached to this minimum,
        /// keyed by that item's ID. It returns an empty dictionary when the lookup fails.
        /// </summary>
        public Dictionary<int, TransferItemDoc> GetItemsIncludedInMinimum()
        {


            var dictionary = new Dictionary<int, TransferItemDoc>();

            Dictionary<int, QuickLookupLbMinItemInfo> items;
            if (_estData.QuickLookup.GetLaborMinimumItems(MinimumDoc.ID, out items))
            {
                foreach (var kvp in items)
                {
                    var transferItemDoc = TransferItemDoc.Create();
                    transferItemDoc.GetFromLinObj(_estData, kvp.Key, null);
                    dictionary.Add(kvp.Key, transferItemDoc);
                }
            }

            return dictionary;
        }
        #region description
        public string Description
        {
            get
            {
                // Each read converts the stored description to display form through the
                // translator; the setter converts back and marks the description modified.
                return _translator.ItemDescToDisplay(MinimumDoc.Category, MinimumDoc.Selector, MinimumDoc.Description);
            }
            set
            {
                MinimumDoc.Description = _translator.ItemDescFromDisplay(MinimumDoc.Category,
                                                                           MinimumDoc.Selector, value);
                MinimumDoc.DescModified = true;
                OnChange("Description");
            }
        }
        #endregion

        #region recoverable
        public bool Recoverable
        {
            get
            {
                return MinimumDoc.Recoverable;
            }
            set
            {
                MinimumDoc.Recoverable = value;
                OnChange("Recoverable");
            }
        }
        #endregion

        #region adjusted amount
        public double AdjustedAmount
        {
            get { return _adjustedAmount; }
            set
            {
                //this property is updated with the actual labor amount calculated when the user changes
                //the amount field using the number keypad
                _adjustedAmount = value;
                OnChange("AdjustedAmount");
            }
        }

        public double ItemLabor
        {
            get; private set;
        }

        public bool IsNewRow
        {
            get
            {
                return _isNewRow;
            }
            set
            {
                _isNewRow = value;
                // An empty property name tells listeners that all properties may have changed,
                // since IsNewRow affects what the lazy getters return.
                OnChange("");
            }
        }

        #endregion

        #region amount lock
        public bool IsAmountLocked
        {
            get
            {
                return _isAmountLocked;
            }
            set
            {
                _isAmountLocked = value;
                // Locking snapshots the current AdjustedAmount into the document; unlocking
                // removes it.
                if (_isAmountLocked)
                {
                    MinimumDoc.SetLockedAmount(AdjustedAmount);
                }
                else
                {
                    MinimumDoc.RemoveLockedAmount();
                }
                OnChange("IsAmountLocked");
                // IsBaseAmountReadOnly is derived from this flag, so it is announced too.
                OnChange("IsBaseAmountReadOnly");
            }
        }
        #endregion

        #region O & P
        public bool UsesOP
        {
            get
            {
                return MinimumDoc.OPable;
            }
            set
            {
                MinimumDoc.OPable = value;
                OnChange("UsesOP");
            }
        }

        public string OPAmount
        {
            get
            {
                return _opAmount;
            }
            set
            {
                _opAmount = value;
                OnChange("OPAmount");
            }
        }

        #endregion

        #region apply minimum
        public bool ApplyMinimum
        {
            get { return MinimumDoc.Apply; }
            set
            {
                // The write and the notification happen only on a real change, which avoids a
                // needless recalculation.
                if (MinimumDoc.Apply != value)
                {
                    MinimumDoc.Apply = value;
                    OnChange("ApplyMinimum");
                }
            }
        }
        #endregion

        /// <summary>
        /// Besides leaving the document alone, this raises no PropertyChanged and runs no
        /// recalculation, so IsBaseAmountReadOnly changes without notice.
        /// </summary>
        public void SetLock(bool locked)
        {
            _isAmountLocked = locked; // Don't set the doc like the property so it's not recalulated.
        }
        #region pwi
        public bool PWI
        {
            get
            {
                return MinimumDoc.PWI;
            }
            set
            {
                // Like ApplyMinimum, the flag is written and announced only when it actually
                // changes.
                if (MinimumDoc.PWI != value)
                {
                    MinimumDoc.PWI = value;
                    OnChange("PWI");
                }
            }
        }
        #endregion

        #region IsReadOnly
        /// <summary>
        /// Gets and sets the flag indicating if the row is read only
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }

            private set
            {
                _isReadOnly = value;
                OnChange("IsReadOnly");
                // The setter is private and, in this class, is called only from the constructor.
                OnChange("IsBaseAmountReadOnly");
            }
        }
        #endregion

        #region IsBaseAmountReadOnly
        /// <summary>
        /// Gets the flag indicating if the amount control is read only
        /// </summary>
        public bool IsBaseAmountReadOnly
        {
            get { return IsAmountLocked || IsReadOnly; }
        }
        #endregion

        #endregion

        #region property change logic
        /// <summary>
        /// The recalculation runs before listeners are told, so a bound view rereading properties
        /// sees the updated totals.
        /// </summary>
        private void OnChange(string propertyName)
        {
            if (!IsUpdatingTransferDoc)
            {
                UpdateMinimumDocCalculatedValues();
            }

            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
