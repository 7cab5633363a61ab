/*
 * Edits an incomplete estimate line item held in _model.Item. The user can change its category and
 * selector, which are converted between display and stored codes by _model.Translator, and can
 * also change its unit cost and quantity. A category change resets the selector to MISC. A new
 * selector asks Edpl for a default variation and merges it into the item, using LineItemData and
 * extended-price data that are created on first use. Unit cost and quantity stay in presenter
 * fields until OK, where they are range-checked, copied to the model and saved with Result.OK;
 * Cancel closes without writing anything.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class IncompleteItemPresenter : PresenterDialog<IncompleteItemModel>
    {
        #region Presenter Properties

        private const string MISC_SELECTOR = "MISC";
        /// <summary>
        /// The limits are symmetric. Unit prices from -99999999.99 to 99999999.99 pass, and
        /// quantities from -9999999.99 to 9999999.99 pass.
        /// </summary>
        private const double MAX_UNIT_PRICE = 99999999.99;
        private const double MAX_QUANTITY = 9999999.99;

        /// <summary>
        /// The price-list suggester, line item data and price calculator fields are each filled on
        /// the first read of their property and reused afterwards.
        /// </summary>
        private PlAutoSuggest _plSuggest;

        /// <summary>
        /// Only the Category setter writes this field. The Category getter does not read it and
        /// looks the category up from Item.Cat instead.
        /// </summary>
        private CategoryInfo _category;
        /// <summary>
        /// Holds the last selector text written to DisplaySelector, even text that was rejected.
        /// The getter shows that text in preference to the item's translated selector.
        /// </summary>
        private string _displaySelector;
        private LineItemData _lineItemData;
        private ProjExtendedPriceData _extendedPriceData;
        private ProjExtendedPriceCalculator _priceCalculator;
        private double _unitCost = 0;
        private double _quantity = 0;

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        #endregion

        public IncompleteItemPresenter(IncompleteItemModel model) : 
            base(model)
        {
            // Initialize starting values
            UnitCost = _model.UnitCost;
            Quantity = _model.Quantity;

            OkCommand = new RelayCommand(OnOk);
            // Cancel calls CloseWindow directly, leaving the model, its item and its DialogResult
            // unchanged.
            CancelCommand = new RelayCommand(CloseWindow);
        }

        public override void Initialized()
        {
        }

        #region Properties

        public string ItemText
        {
            get
            {
                return Item.Desc;
            }
        }

        public BatchObservableCollection<CategoryInfo> CategoryCollection
        {
            get { return _model.CategoryCollection; }
        }

        public PlAutoSuggest PlSuggest
        {
            get { return _plSuggest ?? (_plSuggest = new PlAutoSuggest(_model.Edpl, true)); }
        }

        public CategoryInfo Category
        {
            get
            {
                // The lookup matches the display form of Item.Cat against each DisplayCode, and
                // returns null when no CategoryInfo in the collection has that code.
                return CategoryCollection.FirstOrDefault(cat => cat.DisplayCode == _model.Translator.CatCodeToDisplay(Item.Cat));
            }
            set
            {
                _category = value;
                SetCategory(_category.DisplayCode);
                UpdateUI();
            }
        }

        public string DisplayCategory
        {
            get
            {
                // The getter returns the stored category code unchanged, while the setter's value
                // is treated as a display code and converted inside SetCategory.
                return Item.Cat;
            }
            set
            {
                SetCategory(value);
                UpdateUI();
            }
        }
        private void SetCategory(string value)
        {

            // Empty input and an unchanged category are ignored. Otherwise the selector is reset
            // to MISC directly, without a default-variation lookup, so an old selector is never
            // left paired with a different category.
            if (!string.IsNullOrEmpty(value) && Item.Cat != _model.Translator.CatCodeFromDisplay(value))
            {
                Item.Cat = _model.Translator.CatCodeFromDisplay(value);
                Item.Sel = MISC_SELECTOR;
            }
        }

        public string DisplaySelector
        {
            get { return _displaySelector ?? _model.Translator.SelCodeToDisplay(Item.Cat, Item.Sel); }
            set
            {
                _displaySelector = value;
                // The translated selector is checked as the concatenation of category and
                // selector. For example, category X with selector Y must find "XY" in the price
                // list's complete item list, and a rejected value changes nothing on the item.
                string sel = _model.Translator.SelCodeFromDisplay(Item.Cat, value);
                if (!IsValidCatSel(Item.Cat, sel))
                {
                    return;
                }

                // A non-empty selector is upper-cased before it is applied. An empty one is routed
                // through the SelectorInfo overload using the item's current category and its
                // selector or MISC.
                if (!string.IsNullOrWhiteSpace(sel))
                {
                    sel = sel.ToUpper();
                    SetSelector(sel);
                }
                else
                {
                    SetSelector(new SelectorInfo(Item.Cat, Item.Sel ?? MISC_SELECTOR, string.Empty, -1));
                }
                UpdateUI();
            }
        }

        private void SetSelector([CanBeNull] SelectorInfo newSelector)
        {
            if (newSelector == null) return;
            // The category is applied first, so a category change resets Sel to MISC before the
            // new selector is compared with it.
            SetCategory(_model.Translator.CatCodeToDisplay(newSelector.Category));
            SetSelector(_model.Translator.SelCodeFromDisplay(newSelector.Category, newSelector.DisplaySelector));
        }

        private void SetSelector([CanBeNull] string newSelector)
        {
            if (string.IsNullOrWhiteSpace(newSelector)) return;
            // Re-applying the current selector returns early and skips the price-list lookup.
            if (newSelector == Item.Sel) return;

            var defaultItem = TransferItemDoc.Create();
            // When no default variation is found, only Sel changes, and the unit and other item
            // fields keep their values.
            if (_model.Edpl.GetDefaultVariation(defaultItem, Item.RefGrpID, Item.Cat, newSelector, Item.Act, 0))
            {
                // The user's description and the item's reference ids are copied onto the default
                // so they survive the merge. The unit is taken from the default.
                defaultItem.Desc = Item.Desc;
                defaultItem.DescModified = Item.DescModified;
                Item.Unit = defaultItem.Unit;
                defaultItem.CombineItemsFromSel(Item);
                defaultItem.RefItemID = Item.RefItemID;
                defaultItem.RefSumItemID = Item.RefSumItemID;

                // The merge runs on a clone, and its result is copied back through
                // CloneReferenceFrom, so the model keeps holding the same Item object.
                var originalItem = Item.Clone();

                LineItemData.PrepareAndUpdateTrItemDoc(ref originalItem, defaultItem, null, _model.Translator, 
                    GetExtendedPriceData());

                Item.CloneReferenceFrom(originalItem);
            }

            // Sel is set last in every path that gets past the early returns, so the merge cannot
            // leave a different selector on the item.
            Item.Sel = newSelector;
        }

        private void UpdateUI()
        {
            OnChange(() => Category);
            OnChange(() => DisplayCategory);
            OnChange(() => DisplaySelector);
        }

        private bool IsValidCatSel(string cat, string sel)
        {
            // MISC always passes. Any other selector has to exist in the price list's complete
            // item list.
            if (sel != MISC_SELECTOR && !_model.Edpl.PL.GetCompleteItemList().Contains(cat + sel))
                return false;
            return true;
        }

        #region LineItemData
        [NotNull]
        public LineItemData LineItemData
        {
            get
            {
                // The line item data is built once, with zero flags and edit mode, summaries
                // disabled, a fresh starting transfer item and group marks built from the
                // estimate's.
                return _lineItemData ?? (_lineItemData
                                        = new LineItemData(_model.Edpl)
                                        {
                                            Flags = 0,
                                            ItemEditMode = 0,
                                            IsSummaryDisabled = true,
                                            StartingTransferItem = TransferItemDoc.Create(),
                                            GroupMarks = new GroupMarks(_model.Edpl.ED.EstItemsGroupMarks)
                                        });
            }
        }
        #endregion

        #region ProjExtendedPriceData
        [NotNull]
        public ProjExtendedPriceData GetExtendedPriceData()
        {
            // The price data is read from Item only on the first call. Later calls reuse the same
            // object and only call RefreshData on the calculator.
            if (_extendedPriceData == null)
            {
                _extendedPriceData = new ProjExtendedPriceData();
                string lineItemInfo;
                _extendedPriceData.GetFromTransferItem(PriceCalculator, Item, out lineItemInfo);
            }
            PriceCalculator.RefreshData();
            return _extendedPriceData;
        }
        #endregion

        #region ProjExtendedPriceCalculator
        private ProjExtendedPriceCalculator PriceCalculator
        {
            get { return _priceCalculator ?? (_priceCalculator = new ProjExtendedPriceCalculator(_model.Edpl.ED)); }
        }
        #endregion

        #region TransferItemDoc
        private TransferItemDoc Item
        {
            get { return _model.Item; }
            set { _model.Item = value; }
        }
        #endregion

        [NotNull]
        public double UnitCost
        {
            get { return _unitCost; }
            set
            {
                // A notification is raised only when CompareDoubles reports a difference, so
                // writing the same value again is silent.
                if (_unitCost.CompareDoubles(value) != 0)
                {
                    _unitCost = value;
                    OnChange(() => UnitCost);
                }
            }
        }

        [NotNull]
        public double Quantity
        {
            get { return _quantity; }
            set
            {
                if (_quantity.CompareDoubles(value) != 0)
                {
                    _quantity = value;
                    OnChange(() => Quantity);
                }
            }
        }

        private void SaveItem()
        {
            // The edited values reach the model only here, after validation has succeeded.
            _model.UnitCost = UnitCost;
            _model.Quantity = Quantity;
            _model.SaveItem();
        }

        private bool Validate()
        {
            // The && short-circuits, so when the unit price fails, the quantity is not checked and
            // only one warning is shown.
            if (ValidateUnitPrice() && VaildateQuantity())
            {
                return true;
            }
            return false;
        }

        private bool ValidateUnitPrice()
        {
            double value = UnitCost;
            if (value > MAX_UNIT_PRICE ||
                value < -MAX_UNIT_PRICE)
            {
                SendWarning(RS.VALUE_MUST_BE_BETWEEN__ + (-MAX_UNIT_PRICE) + " "
                    + RS.AND + " " + MAX_UNIT_PRICE);
                return false;
            }
            return true;
        }

        private bool VaildateQuantity()
        {
            // This checks the edited Quantity field that SaveItem writes to the model.
            double value = Quantity;
            if (value > MAX_QUANTITY ||
                value < -MAX_QUANTITY)
            {
                SendWarning(RS.VALUE_MUST_BE_BETWEEN__ + (-MAX_QUANTITY) + " "
                    + RS.AND + " " + MAX_QUANTITY);
                return false;
            }
            return true;
        }

        private void OnOk()
        {
            // When validation fails, the window stays open after the warning and nothing is
            // written to the model.
            if (Validate())
            {
                SaveItem();
                _model.DialogResult = Result.OK;
                CloseWindow();
            }
        }
        #endregion
    }
}
