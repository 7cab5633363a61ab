/*
 * Lets a user edit one estimate line item through a view model over a TransferItemDoc. Most
 * properties read and write straight through to that document, but some also do extra work:
 * setting the quantity or the calc text re-evaluates the calc, the factor is stored under an
 * activity the availability flags pick, and age rewrites the date stamp. When the
 * category/selector or item id changes, a new model is built for the new item, and user edits are
 * carried over by comparing against a throwaway model that holds the old item's defaults. Saving
 * either adds the item to every selected group (add mode) or modifies the existing item (edit
 * mode), then saves notes, flooring and the estimate. In add mode the selected groups are kept
 * current through a registered observer, which Dispose releases.
 */
using static Core.Data.CalculatorData;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.XactDocs;
using Newtonsoft.Json;
using Shared.Data;
using Shared.IoC;
using Shared.ItemSearch.SuperItems;
using Shared.Logging;
using Shared.Project.ItemEntry.Extensions;
using Shared.Res;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Xm8Operations;
using AvailableEnum = Jalterel.Core.Project.AvailableEnum;
using RS = Shared.Res.RS;
using SysMath = Core.Sys.SysMath;
using ProjExtendedPriceData = Ixrerio.Busi.EstimateData.ProjExtendedPriceData;
using ProjExtendedPriceCalculator = Ixrerio.Busi.EstimateData.ProjExtendedPriceCalculator;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Shared.Project.ItemEntry
{
    public class ItemDetailModel : AbstractItemDetailModel, ISelectedGroupsObserver, IDisposable
    {
        /// <summary>
        /// Size used for the empty parent-id arrays that every Save path assigns before doing any
        /// work, so the out parameter is never null even when saving fails early.
        /// </summary>
        private const int EmptyArraySize = 0;

        /// <summary>
        /// The document every property reads and writes; temporary and replacement models each wrap
        /// their own instance.
        /// </summary>
        private TransferItemDoc _transferItem;
        /// <summary>
        /// Only set in add mode, when the constructor registers this model with the selected-groups
        /// notifier; Dispose releases it.
        /// </summary>
        private IDisposable _selectedGroupsObserver;
        /// <summary>
        /// Stays null when the core tables or their lists are missing, because PopulateUnitsDataSet
        /// then returns before assigning it.
        /// </summary>
        private List<ListsSelectionItem> _unitItems;
        private ItemNotesModel _itemNotesModel;
        private ItemAttributesModel _itemAttributesModel;
        /// <summary>
        /// Calc text captured at construction; ValidateCalculation puts it back on the item when
        /// evaluation reports an error.
        /// </summary>
        private string _originalCalc;
        /// <summary>
        /// True when the item had a price note at construction; ActualCashValue and
        /// GetReplacementCostValue then return 0 without building extended price data. It is not
        /// recomputed if the note changes later.
        /// </summary>
        private bool _isPriceNote;

        /// <summary>
        /// Receives a title and details for each failure during save; when nothing is assigned,
        /// HandleErrorMessage drops the message.
        /// </summary>
        public Action<string, string> ErrorMessage;
        public Translator Translator
        {
            get { return _translator; }
        }

        public bool CatSelChanged { get; set; }

        public override bool ShowRemoveReplace
        {
            // "&" is the combined remove-and-replace activity, which has separate "-" and "+"
            // prices that ShouldPromptToKeepEditsWhenChangingCatSel and CopyEditsToItem both
            // check.
            get { return _transferItem.Act == "&"; }
        }

        public override bool ShowApplyFactor
        {
            get
            {
                // The factor option is offered when its flag-gated availability is on, whatever
                // the activity is.
                var applyFactorIsAvailable = _xm8ItemEntryOps.IsDefect28Su14ResetRepriceFlagSet && _xm8EstOps.IsAvailable(AvailableEnum.ApplyFactor);
                // Shown for a replace-type activity when factoring is limited to replace items, or
                // for any activity except "-" when factoring covers all but remove items; the
                // single | and & evaluate every operand instead of short-circuiting.
                var show =
                    (Activity.HasReplace(_transferItem.Act) && FactorOnlyReplaceItemsIsAvailable ||
                    _transferItem.Act != "-" && FactorAllExceptRemoveItemsIsAvailable)
                    | applyFactorIsAvailable;

                // Whatever the activity rules decide, the option is hidden unless the item's
                // coverage name counts as dwelling or other structures.
                return show & _xm8ItemEntryOps.CoverageIsDwellingOrOtherStructures(new CoverageDoc { Name = _transferItem.CoverageName });
            }
        }

        public override bool ShowApplyFactorPercent
        {
            get { return _transferItem.ApplyFactor; }
            set
            {
                _transferItem.ApplyFactor = value;
                // Turning the factor off clears the stored value through FactorValue's setter, so
                // a stale percentage does not stay on the item.
                if (!value)
                {
                    FactorValue = null;
                }
            }
        }

        public override bool IsFlooringItem
        {
            get { return _xm8ItemEntryOps.IsFlooringItem(_transferItem); }
        }

        private bool FactorOnlyReplaceItemsIsAvailable
        {
            get { return _xm8ItemEntryOps.IsDefect28Su14ResetRepriceFlagSet && _xm8EstOps.IsAvailable(AvailableEnum.FactorOnlyReplaceItems); }
        }

        private bool FactorAllExceptRemoveItemsIsAvailable
        {
            get { return _xm8ItemEntryOps.IsDefect28Su14ResetRepriceFlagSet && _xm8EstOps.IsAvailable(AvailableEnum.FactorAllExceptRemoveItems); }
        }

        public int? FactorValue
        {
            get
            {
                // The factor is read under a working activity code; the item's own activity is
                // never changed here.
                var act = _transferItem.Act;
                if (FactorOnlyReplaceItemsIsAvailable || FactorAllExceptRemoveItemsIsAvailable)
                {
                    // With either factor mode on, a remove-and-replace item keeps its factor under
                    // "+", matching where the setter writes it.
                    if (act == "&")
                    {
                        act = "+";
                    }
                }

                // Fallback order: the item's own factor for the activity, then the coverage
                // factor, then 100. For example, no item factor plus a coverage factor of 90 gives
                // 90, and neither gives 100.
                int? itemFactor = _transferItem.GetFactorForActivity(act);
                if (itemFactor.HasValue)
                {
                    return itemFactor.Value;
                }

                int? coverageFactor = _xm8ItemEntryOps.GetCoverageFactor(_transferItem.KnownCoverageID);
                return coverageFactor.HasValue ? coverageFactor.Value : 100;
            }
            set
            {
                // When only replace items are factored, the value always goes under "+", even if
                // the item's activity is something else.
                if (FactorOnlyReplaceItemsIsAvailable)
                {
                    _transferItem.SetFactorForActivity("+", value);
                }
                else if (FactorAllExceptRemoveItemsIsAvailable)
                {
                    // In all-except-remove mode, "&" stores under "+", a "-" item stores nothing,
                    // and any other activity stores under itself.
                    if (_transferItem.Act == "&")
                    {
                        _transferItem.SetFactorForActivity("+", value);
                    }
                    else if (_transferItem.Act != "-")
                    {
                        _transferItem.SetFactorForActivity(_transferItem.Act, value);
                    }
                }
                else
                    _transferItem.SetFactorForActivity(_transferItem.Act, value);
            }
        }

        public override string ActivityCode
        {
            get { return _transferItem.Act; }
            // The change goes through the item-entry operations instead of setting Act directly,
            // so the item's activity data is updated there.
            set { _xm8ItemEntryOps.UpdateTransferItemActivity(_transferItem, value); }
        }

        public override string ActivityDescription
        {
            get
            {
                // An out-of-range index, including -1 for no selection, gives an empty string
                // instead of throwing.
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
            get { return _transferItem; }
            set { _transferItem = value; }
        }

        public int RefItemId
        {
            get { return _transferItem.RefItemID; }
        }

        public override string Cat
        {
            get { return _transferItem.Cat; }
        }

        public string TranslatedCategory
        {
            get
            {
                // Category, selector, item code and description are all shown through the
                // translator, which takes a flag for whether the price list is not English-based.
                return _translator.CatCodeToDisplay(_transferItem.Cat, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            }
        }

        public string TranslatedSelector
        {
            get
            {
                return _translator.SelCodeToDisplay(_transferItem.Cat, _transferItem.Sel, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            }
        }

        public string CatSel
        {
            get
            {
                return GetCatSel(_transferItem);
            }
        }

        public string TranslatedCatSel
        {
            get
            {
                return _translator.ItemCodeToDisplay(_transferItem.GetCode(), _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            }
        }

        public PLCategoryType CategoryType
        {
            get { return ItemColorInfo.GetMatchingType(_transferItem); }
        }

        public int CategoryColor
        {
            get { return ItemColorInfo.GetMatchingColor(_transferItem); }
        }

        public string DefinitionGraphic
        {
            get
            {
                // Uses the item's own graphic if it has one, then the price-list item's graphic,
                // and otherwise an empty string, so callers never receive null.
                if (string.IsNullOrEmpty(_transferItem.DefinitionGraphic))
                {
                    Ixrerio.Data.PLDoc.ItemDoc plItem = _xm8ItemEntryOps.GetItemFromPriceList(_transferItem);
                    if (plItem == null || plItem.DefinitionGraphic == null)
                    {
                        return string.Empty;
                    }
                    return plItem.DefinitionGraphic;
                }
                else
                {
                    return _transferItem.DefinitionGraphic;
                }
            }
        }

        public string Description
        {
            get
            {
                // Without a translator the raw stored description is returned, and the setter also
                // stores the text unchanged apart from the line-break stripping.
                if (_translator == null)
                {
                    return _transferItem.Desc;
                }
                return _translator.ItemDescToDisplay(_transferItem.Cat, _transferItem.Sel, _transferItem.Desc, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            }
            set
            {
                // Null becomes empty, and carriage returns and line feeds are removed so the
                // description stays on one line. For example, "Drywall\r\npatch" becomes
                // "Drywallpatch".
                var newDesc = value ?? string.Empty;
                newDesc = newDesc.Replace("\r", "").Replace("\n", "");

                if (_translator != null)
                {
                    _transferItem.Desc = _translator.ItemDescFromDisplay(_transferItem.Cat, _transferItem.Sel, newDesc, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                }
                else
                {
                    _transferItem.Desc = newDesc;
                }
            }
        }

        public string ItemDefinition
        {
            // The concrete _translator is cast to the Ixrerio Translator type that this operation
            // takes.
            get { return _xm8ItemEntryOps.GetDefinitionAsItAppearsInThePricelist(_transferItem, (Ixrerio.Interface.ITables.Translator)_translator); }
        }

        public double Quantity
        {
            get { return _transferItem.Qty; }
            set
            {
                // Writing the quantity also replaces the calc with that number. It is formatted
                // with up to 15 decimals and no trailing zeros in the UI culture, so 12.50 becomes
                // "12.5" (or "12,5"), and it goes through CalcDescription, which marks the calc as
                // manually adjusted.
                _transferItem.Qty = value;
                CalcDescription = string.Format(CultureInfo.CurrentUICulture, "{0:0.###############}", value);
            }
        }

        public string Unit
        {
            get { return _transferItem.Unit; }
            set { _transferItem.Unit = value; }
        }

        public List<ListsSelectionItem> UnitItems
        {
            get { return _unitItems; }
        }

        /// <summary>
        /// Passed into every calc evaluation. CalcDescription sets it, so any calc typed by the
        /// user or coming from the calculator counts as manual.
        /// </summary>
        public bool ManuallyAdjustedCalc { get; set; }

        public string Calc
        {
            get { return _transferItem.Calc; }
            set
            {
                // The text is stored first and then evaluated against the selected groups; the
                // evaluation's error result is not checked here and only matters at save time.
                _transferItem.Calc = value;
                _transferItemHelper.EvaluateCalc(_transferItem, SelectedGroups, ManuallyAdjustedCalc);
            }
        }

        public string CalcDescription
        {
            get { return _translator.CalcToDisplay(Calc); }
            set
            {
                // The flag is set before Calc is assigned, so the evaluation the Calc setter
                // triggers already treats the value as manual.
                ManuallyAdjustedCalc = true;
                Calc = _translator.CalcFromDisplay(value);
            }
        }

        public double ActualCashValue
        {
            // The replacement cost total and the depreciation total both come from freshly built
            // extended price data, which throws if the item cannot be priced; price-note items
            // return 0 without pricing.
            get { return _isPriceNote ? 0 : Calculate.Acv(GetReplacementCostValue(), GetExtendedPriceData().GetDeprecTotal(), 2); }
        }

        public bool IsCustomItem { get; set; }

        public ItemNotesModel ItemNotesModel
        {
            get { return _itemNotesModel; }
        }

        public bool IsItemAdded
        {
            get
            {
                ItemDoc itemDoc;
                // True when the operations can find an existing item with this RefItemID; the
                // ItemDoc it finds is not used.
                return _xm8ItemEntryOps.GetItemDoc(RefItemId, out itemDoc);
            }
        }

        public ItemAttributesModel ItemAttributesModel
        {
            get { return _itemAttributesModel; }
        }

        public double Price
        {
            get { return GetPrice(ActivityCode); }
            set { SetPrice(ActivityCode, value); }
        }

        public double ExtendedPrice
        {
            get
            {
                // The extended price is rounded to the UI culture's currency digits, for example 2
                // for most currencies, and uses the item's current activity and quantity.
                var currencyDecimalCount = System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.CurrencyDecimalDigits;
                return _transferItem.GetExtendedPrice(_transferItem.Act, _transferItem.Qty, currencyDecimalCount);
            }
        }

        public override int SelectedLaborMinimumIndex
        {
            get
            {
                // The tuple's first part is the translated description, which is how LaborMinimums
                // is searched.
                var selectedIndex = GetSelectedLaborMinimum();
                if (selectedIndex == null)
                {
                    // No matched minimum gives index 0; a description that is not in LaborMinimums
                    // gives -1 from IndexOf.
                    return 0;
                }

                return LaborMinimums.IndexOf(selectedIndex.Item1);
            }
            set
            {
                // An out-of-range index, a description that is not in the code dictionary, or a
                // credit item all leave the current minimum unchanged.
                if (value < 0 || value >= LaborMinimums.Count)
                {
                    return;
                }
                var labMin = LaborMinimums[value];
                string selectedLaborMinimum;
                if (!GetLaborMinimums().TryGetValue(labMin, out selectedLaborMinimum))
                {
                    return;
                }
                if (_transferItem.CreditItem)
                {
                    return;
                }
                TransferMinimumDoc result;
                // The price-list default is looked up so GetMinimumFromSelectedCode can return
                // that exact document when the chosen code matches it.
                var defaultMin = _xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem);
                if (GetMinimumFromSelectedCode(selectedLaborMinimum, defaultMin, out result))
                {
                    Minimum = result;
                }
            }
        }

        public override TransferMinimumDoc Minimum
        {
            get { return _transferItem.Minimum; }
            set { _transferItem.Minimum = value; }
        }

        protected override int KnownCoverageID
        {
            get { return _transferItem.KnownCoverageID; }
            set
            {
                _transferItem.KnownCoverageID = value;
                // The coverage name is refreshed from the base model's selected coverage
                // description right after the ID changes, so the two stay paired on the item.
                _transferItem.CoverageName = SelectedCoverageDescription;
            }
        }

        protected override int KnownSubLimitCoverageID
        {
            get { return _transferItem.KnownSubLimitCoverageID; }
            set
            {
                _transferItem.KnownSubLimitCoverageID = value;
                // Zero means no sub-limit coverage, so the stored name is cleared to match.
                if (value == 0)
                {
                    _transferItem.SubLimitCoverageName = string.Empty;
                }
            }
        }

        public override bool OPable
        {
            // The getter goes through IsOPable() while the setter writes RawOPable, so the value
            // read back can differ from the value just written.
            get { return _transferItem.IsOPable(); }
            set { _transferItem.RawOPable = value; }
        }

        public override bool Taxable
        {
            get { return _transferItem.Taxable; }
            set { _transferItem.Taxable = value; }
        }

        public override int TaxJobType
        {
            get { return _transferItem.TaxJobType; }
            set { _transferItem.TaxJobType = value; }
        }

        public override bool Homeowner
        {
            get { return _transferItem.Homeowner; }
            set
            {
                _transferItem.Homeowner = value;
                // The homeowner flag is set on the item and also passed to the operations, which
                // handle any further repaired-by-homeowner changes.
                _xm8ItemEntryOps.SetTransferItemRepairedByHomeowner(_transferItem, _transferItem.Homeowner);
            }
        }

        public override bool CreditItem
        {
            get { return _transferItem.CreditItem; }
            set
            {
                _transferItem.CreditItem = value;
                // Credit items carry no labor minimum; SelectedLaborMinimumIndex also refuses to
                // set one while CreditItem is true.
                if (_transferItem.CreditItem)
                {
                    Minimum = null;
                }
            }
        }

        public override DeprecType DepreciationType
        {
            get { return ((ITransferItemDoc)_transferItem).DeprecType; }
            set { ((ITransferItemDoc)_transferItem).DeprecType = value; }
        }

        public override double DepreciationAmount
        {
            get { return _transferItem.Deprec; }
            set { _transferItem.Deprec = value; }
        }

        public override double Age
        {
            get { return _transferItem.Age; }
            set
            {
                _transferItem.Age = value;
                // The item's date stamp moves back by the age and keeps only the date part. For
                // example, age 1.5 entered in a September gives a March two years earlier.
                _transferItem.DateTimeStamp = new XWDateTime(GetDateBasedOnAge(value).Date, SaveFormat.Date);
            }
        }

        public override DeprecCondition DepreciationCondition
        {
            get { return ((ITransferItemDoc)_transferItem).DeprecCondition; }
            set { ((ITransferItemDoc)_transferItem).DeprecCondition = value; }
        }

        public override bool Recoverable
        {
            get { return _transferItem.Recoverable; }
            set { _transferItem.Recoverable = value; }
        }

        // Private Methods
        private bool PopulateUnitsDataSet(IXm8EstimateOperations xm8Ops)
        {
            // Returns false and leaves _unitItems untouched when the tables are missing; the
            // constructor ignores this result.
            if (xm8Ops.Xm8State.CoreTables == null ||
                xm8Ops.Xm8State.CoreTables.Lists == null)
            {
                return false;
            }

            _unitItems = xm8Ops.Xm8State.CoreTables.Lists.GetSelectionItems(ListsType.Units);
            return true;
        }

        public ItemDetailModel(AddItemModel addItemModel,
                               TransferItemDoc transferItem,
                               IXm8ItemEntryOperations itemEntryOps,
                               IXm8EstimateOperations estimateOps,
                               ISketchOperations sketchOperations,
                               bool isAddMode,
                               ISelectedGroupsNotifier selectionNotifier,
                               IAddedItemsManager addedItemManager,
                               ItemNotesModel itemNotesModel,
                               ItemAttributesModel itemAttributesModel,
                               TransferItemHelper transferItemHelper)
            : base(addItemModel, itemEntryOps, estimateOps, sketchOperations, isAddMode, selectionNotifier, addedItemManager, transferItemHelper)
        {
            // Units are loaded from the estimate operations as soon as the base constructor has
            // set them up.
            PopulateUnitsDataSet(_xm8EstOps);

            _transferItem = transferItem;
            // Saved before anything evaluates the calc, so a failed validation can restore the
            // text the item arrived with.
            _originalCalc = transferItem.Calc;

            // Add mode follows the live group selection through the observer; edit mode is fixed
            // to the single group that already holds the item.
            if (IsAddMode)
                _selectedGroupsObserver = _selectedGroupsNotifier.RegisterSelectedGroupsObserver(this);
            else
            {
                SelectedGroups = new List<int>() { transferItem.RefGrpID };
            }

            // The base class evaluates the loaded calc once, not treated as manual, so derived
            // values start consistent.
            EvaluateCalc(_transferItem, false);
            _itemNotesModel = itemNotesModel;
            _itemAttributesModel = itemAttributesModel;
            // The price-note flag is fixed here for the life of this model.
            _isPriceNote = !string.IsNullOrEmpty(TransferItem.PriceNote);
        }

        public bool ShouldPromptToKeepEditsWhenChangingCatSel()
        {
            // Builds a model with the price-list defaults for the current category/selector and
            // reports whether this model differs from it in any editable field or price.
            var tempModel = TempItemDetailModelForCatSel(TransferItem.Cat, TransferItem.Sel);
            if (tempModel == null)
            {
                // If the defaults cannot be loaded, nothing is worth keeping, so no prompt is
                // shown.
                return false;
            }

            // Doubles are compared exactly (any nonzero difference counts), and every field listed
            // here is one that CopyEditsToItem can carry over, except Unit, which is handled
            // separately.
            if ((Math.Abs(tempModel.Quantity - Quantity) > 0) ||
                tempModel.Calc != Calc ||
                tempModel.ActivityCode != ActivityCode ||
                tempModel.SelectedCoverageIndex != SelectedCoverageIndex ||
                tempModel.Description != Description ||
                Math.Abs(tempModel.Age - Age) > 0 ||
                Math.Abs((tempModel.DepreciationAmount - DepreciationAmount)) > 0 ||
                tempModel.DepreciationType != DepreciationType ||
                tempModel.DepreciationCondition != DepreciationCondition ||
                tempModel.Recoverable != Recoverable ||
                tempModel.SelectedLaborMinimumIndex != SelectedLaborMinimumIndex ||
                tempModel.CreditItem != CreditItem ||
                tempModel.OPable != OPable ||
                tempModel.Homeowner != Homeowner ||
                tempModel.Taxable != Taxable ||
                tempModel.Unit != Unit)
            {
                return true;
            }
            // For a remove-and-replace item both the "-" and "+" prices are checked against the
            // defaults; otherwise only the current activity's price is.
            if (ShowRemoveReplace)
            {
                if (!IsDefaultPrice("-", tempModel.TransferItem) ||
                    !IsDefaultPrice("+", tempModel.TransferItem))
                {
                    return true;
                }
            }
            else
            {
                if (!IsDefaultPrice(ActivityCode, tempModel.TransferItem))
                {
                    return true;
                }
            }
            return false;
        }

        public ItemDetailModel CreateModelWithNewCatSel(string category, string selector, bool keepEdits, bool keepDescription = false)
        {
            ItemDetailModel keepEditsModel = null;
            if (keepEdits)
            {
                // The default model for the current item is captured before the category/selector
                // changes; it is what CopyEditsToItem compares against to find user edits.
                keepEditsModel = TempItemDetailModelForCatSel(TransferItem.Cat, TransferItem.Sel);
            }
            var error = string.Empty;
            // Display values from the UI are turned back into codes before the item is looked up.
            var replacementCat = _translator.CatCodeFromDisplay(category, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            var replacementSel = _translator.SelCodeFromDisplay(replacementCat, selector, _xm8ItemEntryOps.IsPriceListNonEnglishBased);
            var newItem = Xm8ItemEntryOps.GetTransferItemFromCatSel(replacementCat, replacementSel, null, out error);
            // If the lookup reports an error, the requested codes are still written onto the
            // returned item so the new model shows what the user entered.
            if (!string.IsNullOrEmpty(error))
            {
                newItem.Cat = replacementCat;
                newItem.Sel = replacementSel;
            }
            return CreateModelWithReplacementTransferItem(newItem, keepEditsModel, keepDescription);
        }

        private ItemDetailModel CreateModelWithReplacementTransferItem(TransferItemDoc newItem, ItemDetailModel originalDefaultValues, bool keepDescription = false)
        {
            // update the IDs
            newItem.RefGrpID = TransferItem.RefGrpID;
            // The new item takes over the group, item and summary IDs, so saving it updates or
            // adds the same item slot.
            newItem.RefItemID = TransferItem.RefItemID;
            newItem.RefSumItemID = TransferItem.RefSumItemID;

            // update attributes
            _itemAttributesModel = GetReplacementAttributeModel(newItem);

            // create new model
            var detailModel = new ItemDetailModel(AddItemModel, newItem, Xm8ItemEntryOps, _xm8EstOps, _sketchOperations, IsAddMode, _selectedGroupsNotifier, _addedItemsManager, _itemNotesModel, _itemAttributesModel, _transferItemHelper);
            // The new model copies the selected groups list (the same instance, set after its
            // constructor has run), the error callback and the custom-item flag.
            detailModel.CatSelChanged = true;
            detailModel.SelectedGroups = SelectedGroups;
            detailModel.ErrorMessage = ErrorMessage;
            detailModel.IsCustomItem = IsCustomItem;

            // copy whatever edits the user made, prior to changing the cat/sel
            if (originalDefaultValues != null)
            {
                // Carrying over edits takes precedence; keepDescription only applies when no
                // defaults model was captured.
                CopyEditsToItem(detailModel, originalDefaultValues);
            }
            else if (keepDescription)
            {
                detailModel.Description = Description;
            }

            return detailModel;
        }

        public ItemDetailModel CreateModelWithId(string itemId, out string error, bool keepEdits, bool keepDescription = false)
        {
            ItemDetailModel keepEditsModel = null;
            if (keepEdits)
            {
                // Defaults are taken from the current item's price-list item id, the id
                // counterpart of the category/selector path.
                keepEditsModel = TempItemDetailModelForItemId(TransferItem.PricelistEvolutionItemId);
            }
            // The lookup error is returned to the caller through the out parameter and is not
            // checked before the new model is built.
            var newItem = Xm8ItemEntryOps.GetTransferItemFromItemId(itemId, out error);
            return CreateModelWithReplacementTransferItem(newItem, keepEditsModel, keepDescription);
        }

        private void CopyEditsToItem(ItemDetailModel detailModel, ItemDetailModel originalCatSelDefaultValues)
        {
            // A field counts as edited when this model's value differs from the old item's
            // default; only then does it replace the new item's default. For example, default calc
            // "10", user "12", new default "8" gives "12", while an unedited "10" leaves "8".
            detailModel.Calc = originalCatSelDefaultValues.Calc != Calc ? Calc : detailModel.Calc;
            detailModel.ActivityCode = originalCatSelDefaultValues.ActivityCode != ActivityCode ? ActivityCode : detailModel.ActivityCode;
            detailModel.SelectedCoverageIndex = originalCatSelDefaultValues.SelectedCoverageIndex != SelectedCoverageIndex ? SelectedCoverageIndex : detailModel.SelectedCoverageIndex;
            detailModel.Description = originalCatSelDefaultValues.Description != Description ? Description : detailModel.Description;
            detailModel.Age = Math.Abs(originalCatSelDefaultValues.Age - Age) > 0 ? Age : detailModel.Age;
            detailModel.DepreciationAmount = Math.Abs(originalCatSelDefaultValues.DepreciationAmount - DepreciationAmount) > 0 ? DepreciationAmount : detailModel.DepreciationAmount;
            detailModel.DepreciationType = originalCatSelDefaultValues.DepreciationType != DepreciationType ? DepreciationType : detailModel.DepreciationType;
            detailModel.DepreciationCondition = originalCatSelDefaultValues.DepreciationCondition != DepreciationCondition ? DepreciationCondition : detailModel.DepreciationCondition;
            detailModel.Recoverable = originalCatSelDefaultValues.Recoverable != Recoverable ? Recoverable : detailModel.Recoverable;
            // Set before CreditItem, so if credit is carried over its setter then clears any
            // minimum chosen here.
            detailModel.SelectedLaborMinimumIndex = originalCatSelDefaultValues.SelectedLaborMinimumIndex != SelectedLaborMinimumIndex ? SelectedLaborMinimumIndex : detailModel.SelectedLaborMinimumIndex;
            detailModel.CreditItem = originalCatSelDefaultValues.CreditItem != CreditItem ? CreditItem : detailModel.CreditItem;
            detailModel.OPable = originalCatSelDefaultValues.OPable != OPable ? OPable : detailModel.OPable;
            detailModel.Homeowner = originalCatSelDefaultValues.Homeowner != Homeowner ? Homeowner : detailModel.Homeowner;
            detailModel.Taxable = originalCatSelDefaultValues.Taxable != Taxable ? Taxable : detailModel.Taxable;
            // Sketch options and SKU are copied outright, not only when they differ from the
            // defaults.
            CopySketchOptions(TransferItem, detailModel.TransferItem);
            // overriden prices
            if (detailModel.ShowRemoveReplace)
            {
                // Prices are compared per activity after ActivityCode has been copied, so the new
                // model's ShowRemoveReplace reflects the carried activity.
                ReplacePrice(detailModel, "-", originalCatSelDefaultValues.TransferItem);
                ReplacePrice(detailModel, "+", originalCatSelDefaultValues.TransferItem);
            }
            else
            {
                ReplacePrice(detailModel, ActivityCode, originalCatSelDefaultValues.TransferItem);
            }
            // A description the user edited is copied raw, bypassing the translator, and keeps its
            // modified flag.
            if (TransferItem.DescModified)
            {
                detailModel.TransferItem.Desc = TransferItem.Desc;
                detailModel.TransferItem.DescModified = true;
            }

            // TW119330
            // Combine item's activities from original to replacement item
            if (originalCatSelDefaultValues.Unit != Unit)
            {
                // Only when the user changed the unit does the new item take the old unit and
                // merge the old item's activities into its own.
                detailModel.Unit = TransferItem.Unit;
                detailModel.TransferItem.CombineItemsFromSel(TransferItem);
            }
        }

        private ItemAttributesModel GetReplacementAttributeModel(TransferItemDoc newItem)
        {
            // The current attributes model is reused when its top-ranked item id matches; if there
            // is no current model, the ?. yields null, which matches only a null item id.
            if (newItem.PricelistEvolutionItemId == _itemAttributesModel?.TopRankedItemId)
            {
                return _itemAttributesModel;
            }
            // The repository comes from the IoC container each time a new super item has to be
            // found.
            var superItemRepository = IoCContainer.Instance.Resolve<ISuperItemRepository>();

            SuperItem selectedSuperItem = superItemRepository.GetFrom(newItem.PricelistEvolutionItemId);
            if (selectedSuperItem == null)
            {
                // Null means the new model has no attributes model at all.
                return null;
            }

            return new ItemAttributesModel(selectedSuperItem, newItem.PricelistEvolutionItemId);
        }

        private void CopySketchOptions(TransferItemDoc source, TransferItemDoc dest)
        {
            // TW92225
            // We want to keep the original SKU - if we don't then for instance go to "search"
            // then the user has changed a lot of fields but hasn't changed the "Category/Selector"
            // and then they save we'll update the SKU (to the wrong version of the item)
            dest.SKU = source.SKU;

            // Both option strings are parsed into name/value dictionaries.
            var sourcbrimeRelOptions = XactDoc.GetDictFromNameValStr(source.SketchOptions);

            var destSketchOptions = XactDoc.GetDictFromNameValStr(dest.SketchOptions);
            // Only options defined on the destination's item definition are copied; the
            // destination keeps any other options it had, and source options it does not define
            // are dropped.
            foreach (var option in dest.ItemDef.ItemOptionsData)
            {
                if (sourcbrimeRelOptions.ContainsKey(option.Name))
                {
                    destSketchOptions[option.Name] = sourcbrimeRelOptions[option.Name];
                }
            }
            dest.SketchOptions = XactDoc.GetNameValStrFromDict(destSketchOptions);
        }

        private void ReplacePrice(ItemDetailModel detailModel, string activityCode, TransferItemDoc defItem)
        {
            var currPrice = GetPrice(activityCode);
            // The default price is rounded with the same decimal places GetPrice uses, so
            // unchanged prices compare exactly equal.
            var defaultPrice = defItem.GetUnitPrice(activityCode, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
            if (Math.Abs(currPrice - defaultPrice) > 0)
            {
                // A price is carried over only when it differs from the old default; SetPrice
                // stores its absolute value.
                detailModel.SetPrice(activityCode, currPrice);
            }
        }

        private bool IsDefaultPrice(string activityCode, TransferItemDoc defItem)
        {
            var currPrice = GetPrice(activityCode);
            var defaultPrice = defItem.GetUnitPrice(activityCode, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
            // Any nonzero difference after rounding means the price was overridden.
            return !(Math.Abs(currPrice - defaultPrice) > 0);
        }

        public string TempItemForCalc()
        {
            var error = string.Empty;
            // Gives the price-list default calc for the current item id; the lookup error is not
            // checked.
            var newITem = Xm8ItemEntryOps.GetTransferItemFromItemId(TransferItem.PricelistEvolutionItemId, out error);
            return newITem.Calc;
        }

        private ItemDetailModel TempItemDetailModelForCatSel(string category, string selector)
        {
            var error = string.Empty;
            var transferItem = Xm8ItemEntryOps.GetTransferItemFromCatSel(category, selector, null, out error);
            // The group ID is copied so the temporary model's calc evaluation runs in the same
            // group context.
            transferItem.RefGrpID = TransferItem.RefGrpID;
            if (string.IsNullOrEmpty(error))
            {
                // The temporary model has no notifier, notes, attributes or add-item model and is
                // built in edit mode, so it registers no observer and needs no disposal.
                return new ItemDetailModel(null, transferItem, Xm8ItemEntryOps, _xm8EstOps, _sketchOperations, false, null, null, null, null, _transferItemHelper);
            }
            return null;
        }

        private ItemDetailModel TempItemDetailModelForItemId(string itemId)
        {
            var error = string.Empty;
            var transferItem = Xm8ItemEntryOps.GetTransferItemFromItemId(itemId, out error);
            transferItem.RefGrpID = TransferItem.RefGrpID;
            if (string.IsNullOrEmpty(error))
            {
                return new ItemDetailModel(null, transferItem, Xm8ItemEntryOps, _xm8EstOps, _sketchOperations, false, null, null, null, null, _transferItemHelper);
            }
            return null;
        }

        public double GetPrice(string actType)
        {
            return _transferItem.GetUnitPrice(actType, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
        }

        public void SetPrice(string actType, double value)
        {
            var oldPrice= GetPrice(actType);
            // Writing the price the item already has does nothing, so no activity is created just
            // by reading and re-writing it.
            if (oldPrice == value)
                return;

            // The activity is created if it does not exist yet, so a "-" or "+" price can be set
            // on an item that has only one of them.
            var activity = _transferItem.ItemActivities.FindActivityCreateIfNeeded(actType);
            // The sign is dropped: -12.5 is stored as 12.5. The homeowner flag and unit-price
            // decimal places are passed along.
            activity.SetUnitPrice(Math.Abs(value), _transferItem.Homeowner, _xm8ItemEntryOps.UnitPriceDecimalPlaces);
        }

        public double GetReplacementCostValue()
        {
            return _isPriceNote ? 0 : GetExtendedPriceData().GetRcvTotal();
        }

        public void UpdateCalc()
        {
            // Recomputes the calc from the sketch for this item through the sketch operations.
            _sketchOperations.UpdateEvaluatedSketchCalc(_transferItem);
        }

        public bool Save(bool force = false, bool updateFlooring = true)
        {
            // Convenience overload for callers that do not need the parent item ids used for
            // attachments.
            int[] unusedParentItemsForAttachments = null;
            return Save(out unusedParentItemsForAttachments, force, updateFlooring);
        }

        public bool Save(out int[] parentItemsForAttachments, bool force = false, bool updateFlooring = true)
        {
            // In add mode this starts as the model's own document, but SaveAddMode replaces it
            // with a per-group document on each pass.
            var groupItemDoc = _transferItem;
            parentItemsForAttachments = new int[EmptyArraySize];
            var didSave = IsAddMode
                ? SaveAddMode(out parentItemsForAttachments, groupItemDoc, force, updateFlooring)
                : SaveEditMode(out parentItemsForAttachments, groupItemDoc, force, updateFlooring);

            // After a successful save, an item already in the added-items list is refreshed there
            // with the current document.
            if (didSave && _addedItemsManager.AddedItems.Any(x => x.RefItemID == TransferItem.RefItemID))
            {
                // this item has been added already. let's update it
                _addedItemsManager.UpdateAddedItem(TransferItem);
            }

            return didSave;
        }

        private bool SaveAddMode(out int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool force, bool updateFlooring)
        {
            parentItemsForAttachments = new int[EmptyArraySize];

            // Adding with no selected group reports an error and saves nothing.
            if (SelectedGroups.Count == 0)
            {
                HandleErrorMessage(RS.ERROR, RS.NO_GROUPS_SELECTED);
                return false;
            }

            var newAttachmentParentItemIds = new List<int>();

            foreach (var item in SelectedGroups)
            {
                // On the first pass this writes the group ID onto the model's own TransferItem
                // before the helper produces the group's document.
                groupItemDoc.RefGrpID = item;

                // The helper is asked to re-evaluate the calc for each group only when the calc
                // was not entered manually.
                groupItemDoc = _transferItemHelper.GetGroupItemDoc(groupItemDoc, item, !ManuallyAdjustedCalc && IsAddMode);

                // A calc failure stops the loop at once; documents already added for earlier
                // groups stay added.
                if (!ValidateCalculation(groupItemDoc, force))
                {
                    return false;
                }

                int[] addedParentItemIds;
                var addSuccess = AddItemModel.AddItem(groupItemDoc, out addedParentItemIds, false, false);
                // A failed add reports an error but the loop goes on; notes and flooring are saved
                // only for groups that succeeded.
                if (addSuccess)
                {
                    newAttachmentParentItemIds.AddRange(addedParentItemIds);
                    DoPostSaveSucceeded(addedParentItemIds, groupItemDoc, updateFlooring);
                }
                else
                {
                    HandleErrorMessage(RS.ERROR, RS.ERROR_UNABLE_TO_ADD_ITEM);
                }
            }

            parentItemsForAttachments = newAttachmentParentItemIds.ToArray();

            // Success means at least one parent id was collected. For example, with three groups
            // and the second add failing, the result is true with the ids from the first and
            // third.
            return parentItemsForAttachments.Length != 0;
        }

        private bool SaveEditMode(out int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool force, bool updateFlooring)
        {
            parentItemsForAttachments = new int[EmptyArraySize];
            if (!ValidateCalculation(groupItemDoc, force))
            {
                return false;
            }

            // The existing item is modified in place under its own RefItemID.
            if (!_xm8ItemEntryOps.ModifyItem(groupItemDoc, false, groupItemDoc.RefItemID))
            {
                HandleErrorMessage(RS.ERROR, RS.ERROR_UNABLE_TO_MODIFY_ITEM);
                return false;
            }

            // In edit mode the only attachment parent is the item itself.
            parentItemsForAttachments = new[] { groupItemDoc.RefItemID };

            DoPostSaveSucceeded(parentItemsForAttachments, groupItemDoc, updateFlooring);

            return true;
        }

        private bool ValidateCalculation(TransferItemDoc groupItemDoc, bool force)
        {
            // A null result means the calc evaluated cleanly.
            string evalError = _transferItemHelper.EvaluateCalc(groupItemDoc, SelectedGroups, ManuallyAdjustedCalc);
            if (evalError != null)
            {
                // On error the model's own document gets its original calc back even when force is
                // set; with force the save then goes ahead anyway.
                _transferItem.Calc = _originalCalc;
                if (!force)
                {
                    HandleErrorMessage(RS.ERROR, evalError);
                    return false;
                }
            }
            return true;
        }

        private void DoPostSaveSucceeded(int[] parentItemsForAttachments, TransferItemDoc groupItemDoc, bool updateFlooring)
        {
            // save notes
            _itemNotesModel?.SaveNotes(parentItemsForAttachments);

            // The flooring update and the estimate save both depend on updateFlooring, so a false
            // value also skips saving the estimate here.
            if (updateFlooring) {
                _xm8ItemEntryOps.UpdatbrimeRelFlooringIfNeeded(groupItemDoc);
                _xm8ItemEntryOps.SaveEstimate();
            }
        }

        public bool DeleteItem()
        {
            // The estimate is saved whether or not the delete succeeded; the added-items manager
            // is refreshed only on success.
            var deleteSucessful = _xm8ItemEntryOps.DeleteItem(_transferItem.RefItemID);
            _xm8ItemEntryOps.SaveEstimate();
            if (deleteSucessful)
            {
                _addedItemsManager.UpdateAddedItems();
                _addedItemsManager.DeletedItems();
            }
            return deleteSucessful;
        }

        [Obsolete("Use CalculatorModel")]
        public VarButtons GetCalculatorVariableButtons()
            => CreateCalculatorModel().GetCalculatorVariableButtons();

        public CalculatorModel CreateCalculatorModel()
            => new CalculatorModel(
                _xm8ItemEntryOps, _xm8EstOps, _sketchOperations, _transferItem, IsAddMode, SelectedGroups)
                { SaveCalc = calc => HandleSaveCalc(calc) };

        private void HandleSaveCalc(string calc)
            => CalcDescription = calc;

        public ItemActivityModel CreateItemActivityModel(string activityType)
            => new ItemActivityModel(_transferItem, Xm8ItemEntryOps, TranslatedCatSel, activityType);

        /// <summary>
        /// Maps translated descriptions to minimum codes, which is what SelectedLaborMinimumIndex's
        /// setter looks codes up in.
        /// </summary>
        protected override Dictionary<string, string> GetLaborMinimums()
        {
            var dictionary = new Dictionary<string, string>();
            // The NONE entry maps to itself, matching the NONE check in
            // GetMinimumFromSelectedCode, which clears the minimum.
            dictionary.Add(RS.NONE, RS.NONE);
            foreach (var minimum in _xm8ItemEntryOps.Minimums)
            {
                var code = GetMinimumCode(minimum);
                var translatedDesc = _translator.ItemDescToDisplay(minimum.Category,
                                                                   minimum.Selector,
                                                                   minimum.Description,
                                                                   _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                // Two minimums that translate to the same description cannot both be keys; the
                // first one is kept and the clash is logged as a warning with both codes.
                if (dictionary.ContainsKey(translatedDesc))
                {
                    string existingCode;
                    if (!dictionary.TryGetValue(translatedDesc, out existingCode))
                    {
                        existingCode = "<ExistingCodeWasNotFound>"; // this shouldn't happen
                    }
                    var logger = IoCContainer.Instance.Resolve<IMobileLogger>();
                    logger.LogException(ExceptionLevel.Warning, new ArgumentException("translatedDesc Key already existed in dictionary."),
                        new Dictionary<string, string>()
                        {
                            { Shared.Logging.AnalyticsStrings.LoggingKey.LaborMinTranslated, translatedDesc },
                            { Shared.Logging.AnalyticsStrings.LoggingKey.LaborMinInteresting, code },
                            { Shared.Logging.AnalyticsStrings.LoggingKey.LaborMinExisting, existingCode }
                        });
                    continue; // skip dupes if encountered
                }
                dictionary.Add(translatedDesc, code);
            }

            TransferMinimumDoc defaultMinimumFromPl;
            // The item's price-list default minimum is added when no entry already uses its
            // description, so it can be chosen even if it is not among the operations' minimums.
            if (_xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem, out defaultMinimumFromPl))
            {
                var code = GetMinimumCode(defaultMinimumFromPl);
                var translatedDesc = _translator.ItemDescToDisplay(defaultMinimumFromPl.Category,
                                                                   defaultMinimumFromPl.Selector,
                                                                   defaultMinimumFromPl.Description,
                                                                   _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                if (!dictionary.ContainsKey(translatedDesc))
                {
                    dictionary.Add(translatedDesc, code);
                }
            }

            return dictionary;
        }

        protected override Tuple<string, string> GetSelectedLaborMinimum()
        {
            var selectedCode = string.Empty;
            var code = string.Empty;
            var defaultPlMinimumCode = string.Empty;
            TransferMinimumDoc defaultPlMinimum;
            // The default's code is needed to tell whether the default appears among the listed
            // minimums.
            var defaultPlMinimumExists = _xm8ItemEntryOps.GetDefaultLaborMinimumFromPL(_transferItem, out defaultPlMinimum);
            if (defaultPlMinimumExists)
            {
                defaultPlMinimumCode = GetMinimumCode(defaultPlMinimum);
            }
            var noEquivalentPlMinimum = true;

            var minimumIsNotNull = Minimum != null;
            if (minimumIsNotNull)
            {
                selectedCode = GetMinimumCode(Minimum);
            }

            // Returns the first listed minimum whose code equals the item's current minimum code,
            // as a (translated description, code) pair.
            foreach (var minimum in _xm8ItemEntryOps.Minimums)
            {
                code = GetMinimumCode(minimum);
                var translatedDesc = _translator.ItemDescToDisplay(minimum.Category,
                                                                   minimum.Selector,
                                                                   minimum.Description,
                                                                   _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                if (defaultPlMinimumExists && defaultPlMinimumCode.Equals(code))
                {
                    noEquivalentPlMinimum = false;
                }
                if (!string.IsNullOrEmpty(selectedCode) && selectedCode.Equals(code))
                {
                    return new Tuple<string, string>(translatedDesc, code);
                }
            }
            // If nothing matched, a minimum is set, and the price-list default is not among the
            // listed minimums, the default's description and code are returned. Otherwise the
            // result is null, which the index getter shows as 0.
            if (noEquivalentPlMinimum && defaultPlMinimum != null)
            {
                var translatedDesc = _translator.ItemDescToDisplay(defaultPlMinimum.Category,
                                                                   defaultPlMinimum.Selector,
                                                                   defaultPlMinimum.Description,
                                                                   _xm8ItemEntryOps.IsPriceListNonEnglishBased);
                if (minimumIsNotNull)
                {
                    return new Tuple<string, string>(translatedDesc, defaultPlMinimumCode);
                }
            }

            return null;
        }

        protected override bool GetMinimumFromSelectedCode(string selectedCode, TransferMinimumDoc defaultMin, out TransferMinimumDoc result)
        {
            result = null;

            // NONE succeeds with a null result, which clears the item's minimum.
            if (selectedCode.Equals(RS.NONE))
            {
                return true;
            }
            else if (selectedCode.Equals(GetMinimumCode(defaultMin)))
            {
                result = defaultMin;
                return true;
            }

            // Any other code is expected to hold two parts separated by '~', which the operations
            // use to look up the minimum.
            var codeParts = selectedCode.Split('~');
            return _xm8ItemEntryOps.GetLaborMinimumFromSelectedCode(codeParts[0], codeParts[1], out result);
        }

        private DateTime GetDateBasedOnAge(double age)
        {
            var date = DateTime.Now;

            // An age of zero keeps today's date.
            if (SysMath.CompareDoubles(age, 0) == 0)
            {
                return date;
            }

            // Whole years come from the integer part and months from the fraction rounded to
            // twelfths. For example, 2.5 gives 2 years and 6 months.
            int years = (int)age / 1;
            int months = (int)SysMath.Round((age % 1) * 12, 0);
            int currentYear = date.Year;
            int currentMonth = date.Month;

            // When the months reach back into the previous year, one extra year is taken. For
            // example, 6 months back from March gives September of the year before, and 0.25 years
            // from March gives December of the previous year.
            if (months >= currentMonth)
            {
                currentYear -= ++years;
                currentMonth = 12 - (months - currentMonth);
            }
            else
            {
                currentYear -= years;
                currentMonth -= months;
            }

            // Today's day of month is kept; if that day does not exist in the target month, such
            // as the 31st in a 30-day month, the current time is returned instead.
            if (CheckValidDateTime(currentYear, currentMonth, date.Day))
            {
                return new DateTime(currentYear, currentMonth, date.Day);
            }
            else
            {
                return DateTime.Now;
            }
        }

        private bool CheckValidDateTime(int year, int month, int day)
        {
            // checked to see if the date is greater than the given min datetime and less than or equal
            // to the given max datetime.
            bool status = false;
            // Year, month and day must form a real calendar date within DateTime's range.
            if (year <= DateTime.MaxValue.Year &&
                year >= DateTime.MinValue.Year &&
                month >= 1 && month <= 12 &&
                DateTime.DaysInMonth(year, month) >= day && day >= 1)
            {
                status = true;
            }
            return status;
        }

        private void HandleErrorMessage(string title, string details)
        {
            if (ErrorMessage != null)
            {
                ErrorMessage(title, details);
            }
        }

        private ProjExtendedPriceData GetExtendedPriceData()
        {
            var extPriceData = new ProjExtendedPriceData();
            // Pricing uses the estimate data that EDPL.ED exposes in the item-entry operations.
            var extPriceCalc = new ProjExtendedPriceCalculator(_xm8ItemEntryOps.EDPL.ED);

            String error;
            if (!extPriceData.GetFromTransferItem(extPriceCalc, TransferItem, out error))
            {
                // Failure throws an Exception with the error text, so ActualCashValue and
                // GetReplacementCostValue can throw for items without a price note.
                throw new Exception(error);
            }

            return extPriceData;
        }

        public void SelectedGroupsUpdated(IEnumerable<int> newSelectedGroups)
        {
            // The incoming groups are copied into a new list, so later changes to the notifier's
            // sequence do not affect this model.
            SelectedGroups = new List<int>(newSelectedGroups);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The observer registration is the only resource released; edit-mode and temporary
                // models never have one.
                _selectedGroupsObserver?.Dispose();
            }
        }
    }
}
