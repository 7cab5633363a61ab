/*
 * Holds the editable state behind the line-item detail view, keeping everything in one
 * TransferItemDoc and passing most work to the item-entry and estimate operation objects. Property
 * getters read the transfer item and setters write it, and several setters also update related
 * fields, such as calc text, the repricing flag, the date stamp or the coverage name. When the
 * category/selector or item id changes, a new model is built around a fresh transfer item, and
 * fields the user edited are copied over by comparing them with a throwaway model of the old
 * item's defaults. Save adds one item per selected group in add mode, or modifies the existing
 * item in edit mode, and then saves notes and the estimate. In add mode the model registers as a
 * selected-groups observer, so Dispose must be called to unregister it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static Core.Data.CalculatorData;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Shared.Data;
using Shared.IoC;
using Shared.ItemSearch.SuperItems;
using Shared.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;
using ItemDoc = Ixrerio.Data.ProjDoc.ItemDoc;
using SysMath = Core.Sys.SysMath;

namespace Shared.Project.ItemEntry
{
    public class ItemDetailModel : AbstractItemDetailModel, ISelectedGroupsObserver, IDisposable
    {
        #region Member Variables

        private const int EmptyArraySize = 0; //The ARP wants an empty array of ints.

        /// <summary>
        /// The single document every property reads and writes; replacement models get a new one
        /// rather than changing this reference.
        /// </summary>
        private TransferItemDoc _transferItem;
        /// <summary>
        /// Registration handle returned by the selected-groups notifier in add mode; it stays null
        /// in edit mode and is released by Dispose.
        /// </summary>
        private IDisposable _selectedGroupsObserver;
        /// <summary>
        /// Unit choices from the core lists table; left null when that table is not loaded.
        /// </summary>
        private List<ListsSelectionItem> _unitItems;
        private ItemNotesModel _itemNotesModel;
        private ItemAttributesModel _itemAttributesModel;

        /// <summary>
        /// Calc text captured at construction, so a failed calc validation can put the transfer
        /// item back to it.
        /// </summary>
        private string _originalCalc;
        /// <summary>
        /// Set once in the constructor from whether the item carries a price note; when true, RCV
        /// and ACV report 0 without running the extended-price calculator.
        /// </summary>
        private bool _isPriceNote;

        /// <summary>
        /// Receives a title and a message for every save or validation failure; it may be left
        /// unset, in which case errors are dropped.
        /// </summary>
        public Action<string, string> ErrorMessage;

        #endregion

        #region Public Members

        public Translator Translator => _translator;

        public bool CatSelChanged { get; set; }

        public override bool ShowRemoveReplace => _transferItem.Act == "&";

        /// <summary>
        /// True when the reset-reprice defect flag and its availability are both on, or when the
        /// activity is "+" or "&amp;" and factor-only replace is available, and in either case only
        /// when the item's coverage counts as dwelling or other structures.
        /// </summary>
        public override bool ShowApplyFactor => (((_xm8ItemEntryOps.IsDefect28Su14ResetRepriceFlagSet && _xm8EstOps.IsAvailable(AvailableEnum.Defect28Su14ResetReprice)) || ((_transferItem.Act == "+" || _transferItem.Act == "&") && FactorOnlyReplaceItemsIsAvailable)) && _xm8ItemEntryOps.CoverageIsDwellingOrOtherStructures(new CoverageDoc() { Name = _transferItem.CoverageName }));

        public override bool ShowApplyFactorPercent
        {
            get => _transferItem.ApplyFactor;
            // Turning the option off also clears the stored factor through FactorValue, so no
            // factor remains once the percent field is hidden.
            set
            {
                _transferItem.ApplyFactor = value;
                if (!value) { FactorValue = null; }
            }
        }

        public override bool IsFlooringItem => _xm8ItemEntryOps.IsFlooringItem(_transferItem);

        /// <summary>
        /// Both the reset-reprice flag and the FactorOnlyReplaceItems availability must be on.
        /// </summary>
        private bool FactorOnlyReplaceItemsIsAvailable => _xm8ItemEntryOps.IsDefect28Su14ResetRepriceFlagSet && _xm8EstOps.IsAvailable(AvailableEnum.FactorOnlyReplaceItems);

        public int? FactorValue
        {
            // A stored factor for the activity wins, then the coverage factor, then 100. For
            // example, with factor-only replace available, act "&" and no factor stored under "+",
            // a coverage factor of 80 gives 80, and no coverage factor gives 100.
            get
            {
                string actToCheck = _transferItem.Act;
                // Under factor-only replace, "&" items keep their factor on the "+" activity, so
                // the read has to use the same key as the setter.
                if (FactorOnlyReplaceItemsIsAvailable && actToCheck == "&")
                {
                    actToCheck = "+";
                }

                int? factor = _transferItem.GetFactorForActivity(actToCheck);
                if (factor.HasValue)
                {
                    return factor.Value;
                }

                // if there is no stored factor, then get it from the coverage type
                int? covFactor = _xm8ItemEntryOps.GetCoverageFactor(_transferItem.KnownCoverageID);
                return (covFactor.HasValue) ? covFactor.Value : 100;
            }

            set
            {
                // Under factor-only replace the factor is always written to "+", whatever the
                // current activity, which matches the getter's "&" to "+" mapping.
                if (FactorOnlyReplaceItemsIsAvailable)
                {
                    _transferItem.SetFactorForActivity("+", value);
                }
                else
                {
                    _transferItem.SetFactorForActivity(_transferItem.Act, value);
                }
            }
        }

        public override string ActivityCode
        {
            get { return _transferItem.Act; }
            // The change goes through the operations object instead of assigning Act directly, so
            // any work tied to an activity change happens there.
            set { _xm8ItemEntryOps.UpdateTransferItemActivity(_transferItem, value); }
        }

        public override string ActivityDescription
        {
            get
            {
                // Guards an unselected (-1) or stale index that lies past the available
                // descriptions.
                if (SelectedActivityIndex >= AvailableActivityDescriptions.Count || SelectedActivityIndex < 0)
                {
                    return string.Empty;
                }

                return AvailableActivityDescriptions[SelectedActivityIndex];
            }
        }

        protected override IEnumerable<string> GetLegalActivities()
        {
            return _xm8ItemEntryOps.GetLegalActivities(_transferItem);
        }

        public TransferItemDoc TransferItem
        {
            get => _transferItem;
            set => _transferItem = value;
        }

        public int RefItemId => _transferItem.RefItemID;

        public override string Cat => _transferItem.Cat;

        public string TranslatedCategory => _translator.CatCodeToDisplay(_transferItem.Cat, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

        public string TranslatedSelector => _translator.SelCodeToDisplay(_transferItem.Cat, _transferItem.Sel, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

        public string CatSel => GetCatSel(_transferItem);

        public string TranslatedCatSel => _translator.ItemCodeToDisplay(_transferItem.GetCode(), _xm8ItemEntryOps.IsPriceListNonEnglishBased);

        public PLCategoryType CategoryType => ItemColorInfo.GetMatchingType(_transferItem);

        public int CategoryColor => ItemColorInfo.GetMatchingColor(_transferItem);

        public string DefinitionGraphic
        {
            get
            {
                // A stored graphic on the transfer item wins; if it is empty, the price-list
                // item's graphic is used, and an empty string comes back when neither exists.
                if (string.IsNullOrEmpty(_transferItem.DefinitionGraphic))
                {
                    var itemDoc = _xm8ItemEntryOps.GetItemFromPriceList(_transferItem);

                    if (itemDoc == null || itemDoc.DefinitionGraphic == null)
                    {
                        return string.Empty;
                    }

                    return itemDoc.DefinitionGraphic;
                }

                return _transferItem.DefinitionGraphic;
            }
        }

        public string Description
        {
            // Without a translator the raw stored description is shown unchanged.
            get => _translator == null ? _transferItem.Desc : _translator.ItemDescToDisplay(_transferItem.Cat, _transferItem.Sel, _transferItem.Desc, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            set
            {
                // A null value becomes empty, and CR and LF are stripped so the description stays
                // on one line; the text is converted back from display form before it is stored.
                var newDescription = value ?? string.Empty;
                newDescription = newDescription.Replace("\r", "");
                newDescription = newDescription.Replace("\n", "");

                if (_translator != null)
                {
                    _transferItem.Desc = _translator.ItemDescFromDisplay(_transferItem.Cat, _transferItem.Sel, newDescription, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                }
                else
                {
                    _transferItem.Desc = newDescription;
                }
            }
        }

        /// <summary>
        /// Built from the price-list definition and passed through the translator for display.
        /// </summary>
        public string ItemDefinition => _xm8ItemEntryOps.GetDefinitionAsItAppearsInThePricelist(_transferItem, _translator);

        public double Quantity
        {
            get { return _transferItem.Qty; }
            set
            {
                // Assigning CalcDescription goes on to the Calc setter, which re-evaluates the
                // calc against the selected groups. With an invariant-style culture, 2.5 becomes
                // the calc "2.5", and 3 becomes "3" with no trailing zeros.
                _transferItem.Qty = value;
                // Setting the quantity replaces the calculation with the quantity formatted in the
                // UI culture, without rounding. This also marks the calc as manually adjusted.
                CalcDescription = string.Format(CultureInfo.CurrentUICulture, "{0:0.###############}", value);
            }
        }

        public string Unit
        {
            get { return _transferItem.Unit; }
            set { _transferItem.Unit = value; }
        }

        /// <summary>
        /// May be null if the core lists table was missing when the model was built.
        /// </summary>
        public List<ListsSelectionItem> UnitItems => _unitItems;

        /// <summary>
        /// Set by CalcDescription; once true, add-mode saves stop asking the group helper to
        /// recompute the calc for each group.
        /// </summary>
        public bool ManuallyAdjustedCalc { get; set; }

        public string Calc
        {
            get => _transferItem.Calc;
            set
            {
                // Every write re-evaluates the calc against the current selected groups, so
                // SelectedGroups should be set before Calc where both change.
                _transferItem.Calc = value;
                _transferItemHelper.EvaluateCalc(_transferItem, SelectedGroups, ManuallyAdjustedCalc);
            }
        }

        public string CalcDescription
        {
            // Read and write both go through the translator, so callers see display-form calc text
            // while the document keeps its internal form.
            get => _translator.CalcToDisplay(Calc);
            set
            {
                // The flag is raised before Calc is assigned, so the evaluation in the Calc setter
                // already treats this calc as manual.
                ManuallyAdjustedCalc = true;
                Calc = _translator.CalcFromDisplay(value);
            }
        }

        /// <summary>
        /// Price-note items report 0. Otherwise RCV and the depreciation total both come from
        /// GetExtendedPriceData, which throws if the extended-price calculation fails.
        /// </summary>
        public double ActualCashValue => _isPriceNote ? 0 : Calculate.Acv(GetReplacementCostValue(), GetExtendedPriceData().GetDeprecTotal(), 2);

        public bool IsCustomItem { get; set; }

        public ItemNotesModel ItemNotesModel => _itemNotesModel;

        /// <summary>
        /// True when the estimate already holds an item with this RefItemID; the found document
        /// itself is not used.
        /// </summary>
        public bool IsItemAdded
        {
            get
            {
                ItemDoc itemDoc;
                return _xm8ItemEntryOps.GetItemDoc(RefItemId, out itemDoc);
            }
        }

        public ItemAttributesModel ItemAttributesModel => _itemAttributesModel;

        /// <summary>
        /// Price always refers to the current activity; for "&amp;" items callers use GetPrice and
        /// SetPrice with "-" and "+" directly.
        /// </summary>
        public double Price
        {
            get { return GetPrice(ActivityCode); }
            set { SetPrice(ActivityCode, value); }
        }

        public double ExtendedPrice
        { 
            get
            {
                // Rounds to the UI culture's currency digits, for example 2 for a culture whose
                // currency has cents.
                int decimalPlaces = CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
                return _transferItem.GetExtendedPrice(_transferItem.Act, _transferItem.Qty, decimalPlaces);
            }
        }

        public override int SelectedLaborMinimumIndex
        {
            // Returns 0 when no selected minimum can be resolved; otherwise the description's
            // position in LaborMinimums.
            get
            {
                var selectedLaborMinimum = GetSelectedLaborMinimum();

                if (selectedLaborMinimum == null)
                {
                    return 0;
                }

                return LaborMinimums.IndexOf(selectedLaborMinimum.Item1);
            }
            set
            {
                // An out-of-range index, a description with no code, or a credit item leaves
                // Minimum unchanged. Credit items never take a minimum, which matches the
                // CreditItem setter clearing it.
                if (value < 0 || value >= LaborMinimums.Count)
                {
                    return;
                }

                string laborMinimum = LaborMinimums[value];
                string laborMinCode;

                if (!GetLaborMinimums().TryGetValue(laborMinimum, out laborMinCode))
                {
                    return;
                }

                if (_transferItem.CreditItem)
                {
                    return;
                }

                TransferMinimumDoc result;
                var defaultMin = _xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem);

                // Minimum is written only when the code resolves; a "None" selection resolves to
                // null and so clears the minimum.
                if (GetMinimumFromSelectedCode(laborMinCode, defaultMin, out result))
                {
                    Minimum = result;
                }
            }
        }

        public override TransferMinimumDoc Minimum
        {
            get
            {
                return _transferItem.Minimum;
            }

            set
            {
                _transferItem.Minimum = value;
            }
        }

        protected override int KnownCoverageID
        {
            get => _transferItem.KnownCoverageID;
            set
            {
                _transferItem.KnownCoverageID = value;
                // Keeps the stored coverage name in step with the id, using the description the
                // base class currently has selected.
                _transferItem.CoverageName = SelectedCoverageDescription;
            }
        }

        protected override int KnownSubLimitCoverageID
        {
            get => _transferItem.KnownSubLimitCoverageID;
            set
            {
                _transferItem.KnownSubLimitCoverageID = value;

                // Id 0 means no sub-limit coverage, so the stale name is cleared; other ids leave
                // the name as it is.
                if (value == 0)
                {
                    _transferItem.SubLimitCoverageName = string.Empty;
                }
            }
        }

        public override bool OPable
        {
            // The getter goes through IsOPable() while the setter writes RawOPable, so the value
            // read back may differ from the value written.
            get { return _transferItem.IsOPable(); }
            set { _transferItem.RawOPable = value; }
        }

        public override bool Taxable
        {
            get => _transferItem.Taxable;
            set => _transferItem.Taxable = value;
        }

        public override int TaxJobType
        {
            get => _transferItem.TaxJobType;
            set => _transferItem.TaxJobType = value;
        }

        public override bool Homeowner
        {
            get => _transferItem.Homeowner;
            set
            {
                _transferItem.Homeowner = value;
                // The operations object is told the new homeowner state after the flag is stored,
                // so it works from the updated document.
                _xm8ItemEntryOps.SetTransferItemRepairedByHomeowner(_transferItem, _transferItem.Homeowner);
            }
        }

        public override bool CreditItem
        {
            get => _transferItem.CreditItem;
            set
            {
                _transferItem.CreditItem = value;

                // Credit items cannot carry a labor minimum, so marking an item as credit drops
                // any minimum it had.
                if (_transferItem.CreditItem)
                {
                    Minimum = null;
                }
            }
        }

        public override DeprecType DepreciationType
        {
            get => ((ITransferItemDoc)_transferItem).DeprecType;
            set => ((ITransferItemDoc)_transferItem).DeprecType = value;
        }

        public override double DepreciationAmount
        {
            get => _transferItem.Deprec;
            set => _transferItem.Deprec = value;
        }

        public override double Age
        {
            get => _transferItem.Age;
            set
            {
                _transferItem.Age = value;
                // Age also moves the item's date stamp back by that many years and months from
                // today; see GetDateBasedOnAge.
                _transferItem.DateTimeStamp = new XWDateTime(GetDateBasedOnAge(value).Date, SaveFormat.Date);
            }
        }

        public override DeprecCondition DepreciationCondition
        {
            get => ((ITransferItemDoc)_transferItem).DeprecCondition;
            set => ((ITransferItemDoc)_transferItem).DeprecCondition = value;
        }

        public override bool Recoverable
        {
            get => _transferItem.Recoverable;
            set => _transferItem.Recoverable = value;
        }

        /// <summary>
        /// Returns false and leaves _unitItems null when the core tables or their lists are not
        /// loaded; the constructor carries on in either case.
        /// </summary>
        private bool PopulateUnitsDataSet(IXm8EstimateOperations xm8Ops)
        {
            if (xm8Ops.Xm8State.CoreTables == null || xm8Ops.Xm8State.CoreTables.Lists == null)
            {
                return false;
            }

            _unitItems = xm8Ops.Xm8State.CoreTables.Lists.GetSelectionItems(ListsType.Units);

            return true;
        }

        /// <summary>
        /// AddItemModel, the notifier, the added-items manager and the notes and attributes models
        /// may all be null for the throwaway default models built by the Temp* helpers, which use
        /// edit mode so no observer is registered.
        /// </summary>
        public ItemDetailModel(AddItemModel addItemModel, TransferItemDoc transferItem, IXm8ItemEntryOperations itemEntryOps, IXm8EstimateOperations estimateOps, bool isAddMode, ISelectedGroupsNotifier selectionNotifier, IAddedItemsManager addedItemManager, ItemNotesModel itemNotesModel, ItemAttributesModel itemAttributesModel) 
                                : base(addItemModel, itemEntryOps, estimateOps, isAddMode, selectionNotifier, addedItemManager)
        {
            // Runs before _transferItem is set; it only needs the estimate operations that the
            // base constructor has already stored.
            PopulateUnitsDataSet(_xm8EstOps);

            _transferItem = transferItem;
            _originalCalc = transferItem.Calc;

            if (IsAddMode)
            {
                // In add mode the selected groups come from the notifier, which calls
                // SelectedGroupsUpdated on later changes.
                _selectedGroupsObserver = _selectedGroupsNotifier.RegisterSelectedGroupsObserver(this);
            }
            else
            {
                // In edit mode the item belongs to exactly one group, its own RefGrpID.
                SelectedGroups = new List<int> { transferItem.RefGrpID };
            }

            // Evaluates the starting calc as not manually adjusted, so the item begins with the
            // calc it came with.
            EvaluateCalc(_transferItem, false);
            _itemNotesModel = itemNotesModel;
            _itemAttributesModel = itemAttributesModel;
            _isPriceNote = !string.IsNullOrEmpty(TransferItem.PriceNote);
        }

        /// <summary>
        /// Builds a fresh default model for the current category/selector and compares every
        /// user-editable field with it. Any difference, including a non-default unit price, means
        /// the user has edited something worth keeping. Returns false if the defaults cannot be
        /// loaded.
        /// </summary>
        public bool ShouldPromptToKeepEditsWhenChangingCatSel()
        {
            var temporaryDetailModel = TempItemDetailModelForCatSel(TransferItem.Cat, TransferItem.Sel);

            return
                temporaryDetailModel != null &&
                ((Math.Abs(temporaryDetailModel.Quantity - Quantity) > 0.0 ||
                temporaryDetailModel.Calc != Calc) ||
                temporaryDetailModel.ActivityCode != ActivityCode ||
                temporaryDetailModel.SelectedCoverageIndex != SelectedCoverageIndex ||
                temporaryDetailModel.Description != Description ||
                Math.Abs(temporaryDetailModel.Age - Age) > 0.0 ||
                Math.Abs(temporaryDetailModel.DepreciationAmount - DepreciationAmount) > 0.0 ||
                temporaryDetailModel.DepreciationType != DepreciationType ||
                temporaryDetailModel.DepreciationCondition != DepreciationCondition ||
                temporaryDetailModel.Recoverable != Recoverable ||
                temporaryDetailModel.SelectedLaborMinimumIndex != SelectedLaborMinimumIndex ||
                temporaryDetailModel.CreditItem != CreditItem ||
                temporaryDetailModel.OPable != OPable ||
                temporaryDetailModel.Homeowner != Homeowner ||
                temporaryDetailModel.Taxable != Taxable ||
                temporaryDetailModel.Unit != Unit ||
                (ShowRemoveReplace ? (!IsDefaultPrice("-", temporaryDetailModel.TransferItem) || !IsDefaultPrice("+", temporaryDetailModel.TransferItem)) : !IsDefaultPrice(ActivityCode, temporaryDetailModel.TransferItem)));
        }

        public ItemDetailModel CreateModelWithNewCatSel(string category, string selector, bool keepEdits, bool keepDescription = false)
        {
            ItemDetailModel originalItemDetailModelForCatSel = null;

            // The defaults for the old category/selector must be captured before the switch,
            // because CopyEditsToItem uses them to tell edited fields from defaults.
            if (keepEdits)
            {
                originalItemDetailModelForCatSel = TempItemDetailModelForCatSel(TransferItem.Cat, TransferItem.Sel);
            }

            string errorMessage;

            // The category is converted from display form first, because the selector conversion
            // needs the category code.
            var cat = _translator.CatCodeFromDisplay(category, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            var sel = _translator.SelCodeFromDisplay(cat, selector, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

            var newTransferItem = _xm8ItemEntryOps.GetTransferItemFromCatSel(cat, sel, null, out errorMessage);

            // On a lookup error the item still takes the requested codes, so the new model shows
            // what the user asked for.
            if (!string.IsNullOrEmpty(errorMessage))
            {
                newTransferItem.Cat = cat;
                newTransferItem.Sel = sel;
            }

            return CreateModelWithReplacementTransferItem(newTransferItem, originalItemDetailModelForCatSel, keepDescription);
        }

        /// <summary>
        /// Keeps the group, item and summary-item reference ids, so the replacement still points at
        /// the same estimate slot. It also changes this model's own attributes model as a side
        /// effect.
        /// </summary>
        private ItemDetailModel CreateModelWithReplacementTransferItem(TransferItemDoc newItem, ItemDetailModel originalDefaultValues, bool keepDescription = false)
        {
            newItem.RefGrpID = TransferItem.RefGrpID;
            newItem.RefItemID = TransferItem.RefItemID;
            newItem.RefSumItemID = TransferItem.RefSumItemID;

            _itemAttributesModel = GetReplacementAttributeModel(newItem);

            var newModel = new ItemDetailModel(AddItemModel, newItem, Xm8ItemEntryOps, _xm8EstOps, IsAddMode, _selectedGroupsNotifier, _addedItemsManager, _itemNotesModel, _itemAttributesModel);
            newModel.CatSelChanged = true;

            // Group selection, error handler and custom-item flag carry over so the new model
            // behaves like the one it replaces.
            newModel.SelectedGroups = SelectedGroups;
            newModel.ErrorMessage = ErrorMessage;
            newModel.IsCustomItem = IsCustomItem;

            // Copying edits covers the description too, so keepDescription only matters when edits
            // are not kept.
            if (originalDefaultValues != null)
            {
                CopyEditsToItem(newModel, originalDefaultValues);
            }
            else if (keepDescription)
            {
                newModel.Description = Description;
            }

            return newModel;
        }

        /// <summary>
        /// The old item's defaults are loaded by its price-list evolution id, not its
        /// category/selector, to match how the new item is looked up.
        /// </summary>
        public ItemDetailModel CreateModelWithId(string itemId, bool keepEdits, bool keepDescription = false)
        {
            ItemDetailModel originalItemDetailModelForItemDescription = null;

            if (keepEdits)
            {
                originalItemDetailModelForItemDescription = TempItemDetailModelForItemId(TransferItem.PricelistEvolutionItemId);
            }

            string errorMessage;
            var newTransferItem = Xm8ItemEntryOps.GetTransferItemFromItemId(itemId, out errorMessage);

            return CreateModelWithReplacementTransferItem(newTransferItem, originalItemDetailModelForItemDescription, keepDescription);
        }

        /// <summary>
        /// Copies a field from this model only when it differs from the old item's default, meaning
        /// the user changed it; other fields keep the new item's defaults. For example, a default
        /// quantity of 0 with a current quantity of 12 gives the new model 12. Each assignment runs
        /// through the target's setters, so their side effects apply, such as Quantity rewriting
        /// Calc.
        /// </summary>
        private void CopyEditsToItem(ItemDetailModel detailModel, ItemDetailModel originalCatSelDefaultValues)
        {
            detailModel.Quantity = Math.Abs(originalCatSelDefaultValues.Quantity - Quantity) > 0.0 ? Quantity : detailModel.Quantity;
            detailModel.Calc = originalCatSelDefaultValues.Calc != Calc ? Calc : detailModel.Calc;
            detailModel.ActivityCode = originalCatSelDefaultValues.ActivityCode != ActivityCode ? ActivityCode : detailModel.ActivityCode;
            detailModel.SelectedCoverageIndex = originalCatSelDefaultValues.SelectedCoverageIndex != SelectedCoverageIndex ? SelectedCoverageIndex : detailModel.SelectedCoverageIndex;
            detailModel.Description = originalCatSelDefaultValues.Description != Description ? Description : detailModel.Description;
            detailModel.Age = Math.Abs(originalCatSelDefaultValues.Age - Age) > 0.0 ? Age : detailModel.Age;
            detailModel.DepreciationAmount = Math.Abs(originalCatSelDefaultValues.DepreciationAmount - DepreciationAmount) > 0.0 ? DepreciationAmount : detailModel.DepreciationAmount;
         
            detailModel.DepreciationType = originalCatSelDefaultValues.DepreciationType != DepreciationType ? DepreciationType : detailModel.DepreciationType;
            detailModel.DepreciationCondition = originalCatSelDefaultValues.DepreciationCondition != DepreciationCondition ? DepreciationCondition : detailModel.DepreciationCondition;
            detailModel.Recoverable = originalCatSelDefaultValues.Recoverable != Recoverable ? Recoverable : detailModel.Recoverable;
            detailModel.SelectedLaborMinimumIndex = originalCatSelDefaultValues.SelectedLaborMinimumIndex != SelectedLaborMinimumIndex ? SelectedLaborMinimumIndex : detailModel.SelectedLaborMinimumIndex;
            detailModel.CreditItem = originalCatSelDefaultValues.CreditItem != CreditItem ? CreditItem : detailModel.CreditItem;
            detailModel.OPable = originalCatSelDefaultValues.OPable != OPable ? OPable : detailModel.OPable;
            detailModel.Homeowner = originalCatSelDefaultValues.Homeowner != Homeowner ? Homeowner : detailModel.Homeowner;
            detailModel.Taxable = originalCatSelDefaultValues.Taxable != Taxable ? Taxable : detailModel.Taxable;

            CopySketchOptions(TransferItem, detailModel.TransferItem);

            // The price check uses the new model's activity to decide whether to copy both remove
            // and replace prices.
            if (detailModel.ShowRemoveReplace)
            {
                ReplacePrice(detailModel, "-", originalCatSelDefaultValues.TransferItem);
                ReplacePrice(detailModel, "+", originalCatSelDefaultValues.TransferItem);
            }
            else
            {
                ReplacePrice(detailModel, ActivityCode, originalCatSelDefaultValues.TransferItem);
            }

            // A user-modified description is copied raw, skipping the translator, and keeps its
            // modified flag so later processing treats it as user text.
            if (TransferItem.DescModified)
            {
                detailModel.TransferItem.Desc = TransferItem.Desc;
                detailModel.TransferItem.DescModified = true;
            }

            // A changed unit is copied, and the item then combines its own data with the old
            // item's through CombineItemsFromSel, using the old defaults as reference.
            if (originalCatSelDefaultValues.Unit != Unit)
            {
                detailModel.Unit = TransferItem.Unit;
                detailModel.TransferItem.CombineItemsFromSel(TransferItem, Xm8ItemEntryOps.EDPL.ED.EstimateDoc, originalCatSelDefaultValues.TransferItem);
            }
        }

        private ItemAttributesModel GetReplacementAttributeModel(TransferItemDoc newItem)
        {
            // The current attributes model is reused when it already describes the new item's
            // top-ranked id, which avoids a repository lookup.
            if (newItem.PricelistEvolutionItemId == _itemAttributesModel?.TopRankedItemId)
            {
                return _itemAttributesModel;
            }

            var superItemRepository = IoCContainer.Instance.Resolve<ISuperItemRepository>();
            var retrievedItem = superItemRepository.GetFrom(newItem.PricelistEvolutionItemId);

            if (retrievedItem == null)
            {
                // Returns null when the repository has no entry for the item id, so the new model
                // has no attributes model.
                return null;
            }

            return new ItemAttributesModel(retrievedItem, newItem.PricelistEvolutionItemId);
        }

        /// <summary>
        /// The SKU always carries over, but sketch options are copied only for names that the
        /// destination item's definition declares. Options the destination does not support are
        /// dropped, and destination entries with no source value stay as they were.
        /// </summary>
        private void CopySketchOptions(TransferItemDoc source, TransferItemDoc dest)
        {
            dest.SKU = source.SKU;
            var srcOptions = XactDoc.GetDictFromNameValStr(source.SketchOptions);
            var dstOptions = XactDoc.GetDictFromNameValStr(dest.SketchOptions);

            foreach (var option in dest.ItemDef.ItemOptionsData)
            {
                if (srcOptions.ContainsKey(option.Name))
                {
                    dstOptions[option.Name] = srcOptions[option.Name];
                }
            }

            dest.SketchOptions = XactDoc.GetNameValStrFromDict(dstOptions);
        }

        private void ReplacePrice(ItemDetailModel detailModel, string activityCode, TransferItemDoc defItem)
        {
            double price = GetPrice(activityCode);
            double defPrice = defItem.GetUnitPrice(activityCode, _xm8ItemEntryOps.UnitPriceDecimalPlaces);

            // Any difference from the rounded default price counts as an edit; only then is the
            // price set on the new model.
            if (Math.Abs(price - defPrice) > 0.0)
            {
                detailModel.SetPrice(activityCode, price);
            }
        }

        private bool IsDefaultPrice(string activityCode, TransferItemDoc defItem)
        {
            double price = GetPrice(activityCode);
            double defPrice = defItem.GetUnitPrice(activityCode, _xm8ItemEntryOps.UnitPriceDecimalPlaces);

            // True only when the current price exactly equals the default item's price at the same
            // unit-price rounding.
            return !(Math.Abs(price - defPrice) > 0.0);
        }

        private ItemDetailModel TempItemDetailModelForCatSel(string category, string selector)
        {
            string errorMessage;
            var newTransferItem = Xm8ItemEntryOps.GetTransferItemFromCatSel(category, selector, null, out errorMessage);
            // RefGrpID is set before construction because an edit-mode model takes its selected
            // group from the item.
            newTransferItem.RefGrpID = TransferItem.RefGrpID;

            // Null on a lookup error, which callers read as "no defaults to compare".
            return string.IsNullOrEmpty(errorMessage) ? new ItemDetailModel(null, newTransferItem, Xm8ItemEntryOps, _xm8EstOps, false, null, null, null, null) : null;
        }

        private ItemDetailModel TempItemDetailModelForItemId(string itemId)
        {
            string errorMessage;
            var newTransferItem = Xm8ItemEntryOps.GetTransferItemFromItemId(itemId, out errorMessage);
            newTransferItem.RefGrpID = TransferItem.RefGrpID;

            return string.IsNullOrEmpty(errorMessage) ? new ItemDetailModel(null, newTransferItem, Xm8ItemEntryOps, _xm8EstOps, false, null, null, null, null) : null;
        }

        public double GetPrice(string actType)
        {
            return _transferItem.GetUnitPrice(actType, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
        }

        public void SetPrice(string actType, double value)
        {
            // An unchanged price is skipped so no activity entry is created needlessly.
            if (GetPrice(actType) == value)
            {
                return;
            }

            // Negative input is stored as its absolute value, so -12.5 is saved as 12.5. The
            // activity entry is created if the item had none for this activity type, and the
            // homeowner flag is passed along with the price.
            var absValue = Math.Abs(value); 
            _transferItem.ItemActivities.FindActivityCreateIfNeeded(actType).SetUnitPrice(absValue, _transferItem.Homeowner, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
        }

        public double GetReplacementCostValue()
        {
            // Throws, through GetExtendedPriceData, if the extended-price calculation fails,
            // except for price-note items, which return 0.
            return _isPriceNote ? 0 : GetExtendedPriceData().GetRcvTotal();
        }

        public void UpdateCalc()
        {
            _xm8ItemEntryOps.UpdateEvaluatedSketchCalc(_transferItem);
        }

        public bool Save(bool force = false, bool updateFlooring = true)
        {
            // Convenience overload that discards the parent ids collected for attachments.
            int[] parents;
            return Save(out parents, force, updateFlooring);
        }

        public bool Save(out int[] parentItemsForAttachments, bool force = false, bool updateFlooring = true)
        {
            TransferItemDoc itemDoc = _transferItem;

            // The out array is set to empty up front so callers get a non-null array on any
            // failure path.
            parentItemsForAttachments = new int[EmptyArraySize];

            bool success = IsAddMode ?
                SaveAddMode(out parentItemsForAttachments, itemDoc, force, updateFlooring) :
                SaveEditMode(out parentItemsForAttachments, itemDoc, force, updateFlooring);

            // The added-items list is refreshed only for an item it already tracks.
            if (success && _addedItemsManager.AddedItems.Any(x => x.RefItemID == TransferItem.RefItemID))
            {
                _addedItemsManager.UpdateAddedItem(TransferItem);
            }

            return success;
        }

        private bool SaveAddMode(out int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool force, bool updateFlooring)
        {
            parentItemsForAttachments = new int[EmptyArraySize];

            // With no selected groups nothing can be added, so the save fails with an error
            // message.
            if (SelectedGroups.Count == 0)
            {
                HandleErrorMessage(RS.ERROR, RS.NO_GROUPS_SELECTED);
                return false;
            }

            List<int> parentItemsTemp = new List<int>();

            // Each iteration feeds the previous group's document into GetGroupItemDoc. A calc
            // failure stops the loop, but items already added for earlier groups stay in the
            // estimate.
            foreach (int groupId in SelectedGroups)
            {
                groupItemDoc.RefGrpID = groupId;
                // The per-group calc is recomputed only when the user has not typed a calc by
                // hand.
                groupItemDoc = _transferItemHelper.GetGroupItemDoc(groupItemDoc, groupId, !ManuallyAdjustedCalc && IsAddMode);
                if (!ValidateCalculation(groupItemDoc, force))
                {
                    return false;
                }

                if (AddItemModel.AddItem(groupItemDoc, out int[] parentRefItems, false, false))
                {
                    parentItemsTemp.AddRange(parentRefItems);
                    ItemAdded?.Invoke(groupItemDoc);
                    DoPostSaveSucceeded(parentRefItems, groupItemDoc, updateFlooring);
                }
                else
                {
                    // A failed add for one group is reported, and the loop goes on to the
                    // remaining groups.
                    HandleErrorMessage(RS.ERROR, RS.ERROR_UNABLE_TO_ADD_ITEM);
                }
            }

            parentItemsForAttachments = parentItemsTemp.ToArray();
            // Success means at least one group produced parent ids; if every add failed, the save
            // reports failure.
            return parentItemsForAttachments.Length != 0;
        }

        private bool SaveEditMode(out int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool force, bool updateFlooring)
        {
            parentItemsForAttachments = new int[EmptyArraySize];

            // In edit mode there is one item, so a single validation covers the save.
            if (!ValidateCalculation(groupItemDoc, force))
            {
                return false;
            }

            if (_xm8ItemEntryOps.ModifyItem(groupItemDoc, removeExistingDescription: false, parentItemRefId: groupItemDoc.RefItemID))
            {
                // Since we use the same transfer item for both edit and add mode, using the ref id of the group item will create orphaned children,
                // so we must pass in the ref id of the item we want to modify as a parent.
                parentItemsForAttachments = new int[1] { groupItemDoc.RefItemID };
                DoPostSaveSucceeded(parentItemsForAttachments, groupItemDoc, updateFlooring);
                return true;
            }
            else
            {
                HandleErrorMessage(RS.ERROR, RS.ERROR_UNABLE_TO_MODIFY_ITEM);
                return false;
            }
        }

        /// <summary>
        /// Re-evaluates the calc. On an error message the shared transfer item's calc goes back to
        /// the value captured at construction. With force set the save goes on anyway and no
        /// message is raised.
        /// </summary>
        private bool ValidateCalculation(TransferItemDoc groupItemDoc, bool force)
        {
            string message = _transferItemHelper.EvaluateCalc(groupItemDoc, SelectedGroups, ManuallyAdjustedCalc);

            if (message != null)
            {
                _transferItem.Calc = _originalCalc;

                if (!force)
                {
                    HandleErrorMessage(RS.ERROR, message);
                    return false;
                }
            }

            return true;
        }

        private void DoPostSaveSucceeded(int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool updateFlooring)
        {
            // Notes are attached to the parent ids from the save and skipped when no notes model
            // was supplied.
            _itemNotesModel?.SaveNotes(parentItemsForAttachments);
            // The related-flooring update and the estimate save run only when the caller asks for
            // them.
            if (updateFlooring)
            {
                _xm8ItemEntryOps.UpdatbrimeRelFlooringIfNeeded(groupItemDoc);
                _xm8ItemEntryOps.SaveEstimate();
            }
        }

        public bool DeleteItem()
        {
            // The estimate is saved whether or not the delete succeeded; added-items bookkeeping
            // is refreshed only on success.
            var result = _xm8ItemEntryOps.DeleteItem(_transferItem.RefItemID);
            _xm8ItemEntryOps.SaveEstimate();

            if (result)
            {
                _addedItemsManager.UpdateAddedItems();
                _addedItemsManager.DeletedItems();
            }

            return result;
        }

        [Obsolete("Use CalculatorModel")]
        public VarButtons GetCalculatorVariableButtons()
        {
            return CreateCalculatorModel().GetCalculatorVariableButtons();
        }

        public CalculatorModel CreateCalculatorModel()
        {
            // The calculator writes its result back through HandleSaveCalc, so a calc saved there
            // counts as manually adjusted.
            return new CalculatorModel(_xm8ItemEntryOps, _xm8EstOps, _transferItem, IsAddMode, SelectedGroups) { SaveCalc = HandleSaveCalc };
        }

        private void HandleSaveCalc(string calc)
        {
            // Goes through CalcDescription so the text is converted from display form and flagged
            // as manual.
            CalcDescription = calc;
        }

        public ItemActivityModel CreateItemActivityModel(string activityType)
        {
            return new ItemActivityModel(_transferItem, Xm8ItemEntryOps, TranslatedCatSel, activityType);
        }

        /// <summary>
        /// Maps each displayed description to its minimum code. "None" always comes first, then the
        /// estimate's minimums, then the price-list default if it is not already among them.
        /// Descriptions must be unique, since Dictionary.Add throws on a duplicate key.
        /// </summary>
        protected override Dictionary<string, string> GetLaborMinimums()
        {
            string code = string.Empty;
            string defaultMinimumCode = string.Empty;

            TransferMinimumDoc defMin;
            bool hasDefaultMinimum = _xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem, out defMin);

            if (hasDefaultMinimum)
            {
                defaultMinimumCode = GetMinimumCode(defMin);
            }

            bool addDefault = true;

            var laborMinimums = new Dictionary<string, string>();
            laborMinimums.Add(RS.NONE, RS.NONE);

            foreach (var minimum in _xm8ItemEntryOps.Minimums)
            {
                code = GetMinimumCode(minimum);

                var laborMinimumDescription = _translator.ItemDescToDisplay(minimum.Category, minimum.Selector, minimum.Description, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

                laborMinimums.Add(laborMinimumDescription, code);

                // The default minimum is added again only when no listed minimum has the same
                // code.
                if (hasDefaultMinimum && defaultMinimumCode.Equals(code))
                {
                    addDefault = false;
                }
            }

            if (addDefault && defMin != null)
            {
                var laborMinimumDescription = _translator.ItemDescToDisplay(defMin.Category, defMin.Selector, defMin.Description, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                laborMinimums.Add(laborMinimumDescription, defaultMinimumCode);
            }

            return laborMinimums;
        }

        /// <summary>
        /// Returns the description and code of the list entry whose code matches the item's current
        /// minimum. If the item has a minimum that matches no listed entry and the price-list
        /// default is not listed either, the default is returned. Returns null when the item has no
        /// minimum or nothing applies.
        /// </summary>
        protected override Tuple<string, string> GetSelectedLaborMinimum()
        {
            string selectedCode = string.Empty;
            string code = string.Empty;
            string defaultMinimumCode = string.Empty;

            TransferMinimumDoc defMin;
            bool hasDefaultMinimum = _xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem, out defMin);

            if (hasDefaultMinimum)
            {
                defaultMinimumCode = GetMinimumCode(defMin);
            }

            bool addDefault = true;
            // Without a current minimum, selectedCode stays empty and no listed entry can match.
            bool hasMinimum = Minimum != null;

            if (hasMinimum)
            {
                selectedCode = GetMinimumCode(Minimum);
            }

            foreach (var minimum in _xm8ItemEntryOps.Minimums)
            {
                code = GetMinimumCode(minimum);

                var laborMinimumDescription = _translator.ItemDescToDisplay(minimum.Category, minimum.Selector, minimum.Description, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

                if (hasDefaultMinimum && defaultMinimumCode.Equals(code))
                {
                    addDefault = false;
                }

                if (!string.IsNullOrEmpty(selectedCode) && selectedCode.Equals(code))
                {
                    return new Tuple<string, string>(laborMinimumDescription, code);
                }
            }

            if (addDefault && defMin != null)
            {
                var laborMinimumDescription = _translator.ItemDescToDisplay(defMin.Category, defMin.Selector, defMin.Description, _xm8ItemEntryOps.IsPriceListNonEnglishBased);

                // The default is reported only when the item actually has a minimum set.
                if (hasMinimum)
                {
                    return new Tuple<string, string>(laborMinimumDescription, defaultMinimumCode);
                }
            }

            return null;
        }

        /// <summary>
        /// "None" succeeds with a null result, which clears the minimum. A code equal to the
        /// default's code returns the default object itself. Any other code is split on the
        /// delimiter, and its first two parts are passed to the operations lookup.
        /// </summary>
        protected override bool GetMinimumFromSelectedCode(string selectedCode, TransferMinimumDoc defaultMin, out TransferMinimumDoc result)
        {
            result = null;

            if (selectedCode.Equals(RS.NONE))
            {
                return true;
            }

            if (selectedCode.Equals(GetMinimumCode(defaultMin)))
            {
                result = defaultMin;
                return true;
            }

            string[] split = selectedCode.Split(Constants.MINIMUM_CODE_DELIMITER);
            return _xm8ItemEntryOps.GetLaborMinimumFromSelectedCode(split[0], split[1], ref result);
        }

        /// <summary>
        /// Returns today's date moved back by the whole years of age and its fraction as rounded
        /// months. For example, age 2.5 in month 3 gives 2 years and 6 months; since 6 &gt;= 3 the
        /// subtraction borrows a year, so the year drops by 3 and the month becomes 12 - (6 - 3) =
        /// 9.
        /// </summary>
        private DateTime GetDateBasedOnAge(double age)
        {
            var currentDate = DateTime.Now;

            // An age of 0 returns the current date and time unchanged.
            if (SysMath.CompareDoubles(age, 0d) == 0)
            {
                return currentDate;
            }

            int subYears = (int)age / 1;

            // The fraction is rounded to whole months, so a fraction near 1 can yield 12 months;
            // the borrow branch then handles it, since month is never above 12.
            int subMonths = (int)SysMath.Round((age % 1d) * 12d, 0);

            int year = currentDate.Year;
            int month = currentDate.Month;

            // If subtracting the months puts us in a previous year,
            // subtract 1 from the number of years to subtract.
            if (subMonths >= month)
            {
                year -= ++subYears;
                month = 12 - (subMonths - month);
            }
            else
            {
                year -= subYears;
                month -= subMonths;
            }

            // The current day may not exist in the target month, such as day 31 in a 30-day month;
            // the result then falls back to the current date and time.
            if (CheckValidDateTime(year, month, currentDate.Day))
            {
                return new DateTime(year, month, currentDate.Day);
            }
            else
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Checks year against the DateTime range, month between 1 and 12, and day between 1 and
        /// that month's length.
        /// </summary>
        private bool CheckValidDateTime(int year, int month, int day)
        {
            bool result = false;

            if (year <= DateTime.MaxValue.Year &&
                year >= DateTime.MinValue.Year &&
                month >= 1 &&
                month <= 12 &&
                DateTime.DaysInMonth(year, month) >= day &&
                day >= 1)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Forwards to ErrorMessage when it is set; otherwise the message is dropped.
        /// </summary>
        private void HandleErrorMessage(string title, string details)
        {
            ErrorMessage?.Invoke(title, details);
        }

        /// <summary>
        /// Runs the project extended-price calculator over the transfer item and its container. On
        /// failure it throws a plain Exception carrying the calculator's error text, so RCV and ACV
        /// callers must be ready for it.
        /// </summary>
        private ProjExtendedPriceData GetExtendedPriceData()
        {
            ProjExtendedPriceData extPriceTotals = new ProjExtendedPriceData();
            ProjExtendedPriceCalculator pepCalculator = new ProjExtendedPriceCalculator(_xm8ItemEntryOps.EDPL.ED);
            string errorStr;

            var success = extPriceTotals.GetFromTransferItem(pepCalculator, (ITransferContainerWithItem) new TransferContainerWithItem(TransferItem, TransferItem.Container), out errorStr);

            if (!success)
            {
                throw new Exception(errorStr);
            }

            return extPriceTotals;
        }

        /// <summary>
        /// Observer callback from the notifier; it stores a copy so later changes to the caller's
        /// collection do not reach this model.
        /// </summary>
        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            SelectedGroups = new List<int>(newSelectedGroups);
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Standard dispose pattern: unregisters from the selected-groups notifier and suppresses
        /// finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null in edit mode and in the throwaway default models, which never register.
                _selectedGroupsObserver?.Dispose();
            }
        }

        #endregion
    }
}
