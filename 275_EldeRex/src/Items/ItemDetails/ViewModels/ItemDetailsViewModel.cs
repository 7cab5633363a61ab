/*
 * Drives the item detail screen for one item detail model by publishing its category, selector,
 * unit, calculation, pricing, sublimit, image and advanced-property state as live data.
 * UpdateItemModel must run first, since it stores the model and posts every stream. The public
 * Update methods write one changed field into the model and re-post only the streams that depend
 * on it. Quantity and calculation edits first re-evaluate the model's calc, and they post only if
 * that evaluation changes something. A debounced, cancellable background search reports how many
 * similar items match a typed description.
 */
using Android.Net;
using Core.Data;
using Core.Interface.ITables;
using Shared.Project;
using Shared.Project.ItemEntry;
using Shared.Res;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Shared.ItemSearch;
using Uri = Android.Net.Uri;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class ItemDetailsViewModel
    {
        private const double DoublePrecision = 0.0001;
        private const string DefaultUnit = "EA";

		public ILiveData<List<CatSel>> Categories => _categories;
		
		public ILiveData<List<CatSel>> Selectors => _selectors;
		
		public ILiveData<Uri> ImageUri => _imageUri;

		public ILiveData<ISublimitsData> Sublimits => _sublimits;

		public ILiveData<ItemAdvancedPropertiesModel> AdvancedPropertiesModel => _advancedPropertiesModel;

		public ILiveData<string> RemovePrice => _removePrice;

		public ILiveData<string> ReplacePrice => _replacePrice;

		public ILiveData<double> Price => _price;

		public ILiveData<ICalculationData> CalcData => _calcData;

		public ILiveData<ICategoryData> CatData => _catData;

		public ILiveData<ISelectorData> SelData => _selData;

		public ILiveData<int> SimilarItemCount => _similarItemCount;

		public ILiveData<string> ReplacementCostValue => _replacementCostValue;

		public ILiveData<string> ActualCashValue => _actualCashValue;

		public ILiveData<IUnitData> Unit => _unit;

		public string ActivityCode => _singleItem.ActivityCode;

		public string Selector => _selData.GetValue()?.Selector;

		private readonly MutableLiveData<ICategoryData> _catData =
			new MutableLiveData<ICategoryData>();

		private readonly MutableLiveData<ISelectorData> _selData =
			new MutableLiveData<ISelectorData>();

		private readonly MutableLiveData<List<CatSel>> _categories =
			new MutableLiveData<List<CatSel>>();

		private readonly MutableLiveData<List<CatSel>> _selectors =
			new MutableLiveData<List<CatSel>>();

		private readonly MutableLiveData<Uri> _imageUri =
			new MutableLiveData<Uri>();

		private readonly MutableLiveData<ISublimitsData> _sublimits =
			new MutableLiveData<ISublimitsData>();

		private readonly MutableLiveData<ItemAdvancedPropertiesModel> _advancedPropertiesModel =
			new MutableLiveData<ItemAdvancedPropertiesModel>();

		private readonly MutableLiveData<string> _removePrice =
			new MutableLiveData<string>();

		private readonly MutableLiveData<string> _replacePrice =
			new MutableLiveData<string>();

		private readonly MutableLiveData<double> _price =
			new MutableLiveData<double>();

		private readonly MutableLiveData<ICalculationData> _calcData =
			new MutableLiveData<ICalculationData>();
		
		private readonly SingleLiveEvent<int> _similarItemCount =
			new SingleLiveEvent<int>();

		private readonly MutableLiveData<string> _replacementCostValue =
			new MutableLiveData<string>();

		private readonly MutableLiveData<string> _actualCashValue =
			new MutableLiveData<string>();

		private readonly MutableLiveData<IUnitData> _unit =
			new MutableLiveData<IUnitData>();

        /// <summary>
        /// Stored by UpdateItemModel; nearly every public method dereferences it, so they require
        /// that call first.
        /// </summary>
        private ItemDetailModel _singleItem;
        private readonly PLItemSearchModel _searchModel;

		/// <summary>
		/// Source of the search currently in flight, or null; SearchByDescription cancels it before
		/// starting another.
		/// </summary>
		private CancellationTokenSource _cancellationTokenSource;

        private readonly string _currencySymbol;

        private readonly ItemModelFactory _modelFactory;

        public ItemDetailsViewModel()
        {
            // Construction needs a current project, because currency symbol, model factory and
            // search model all come from it.
            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();
            
			_modelFactory = ModelManager.CurrentProjectModel.ItemModelFactory;

            _searchModel = _modelFactory.CreatePLItemSearchModel();
        }

        public void UpdateItemModel(ItemDetailModel detailModel)
        {
            // A null model is ignored and the previous one, if any, stays in use.
            if (detailModel == null)
            {
                return;
            }

            _singleItem = detailModel;

            if (string.IsNullOrEmpty(_singleItem.Calc))
            {
                _singleItem.UpdateCalc();
            }

            // Non-custom items reset the similar-item count to 0.
            if (!_singleItem.IsCustomItem)
            {
                _similarItemCount.PostValue(0);
            }

            PostPricing();
			PostImage();
			PostCategories();
			// Selectors are built for the model's own category so the list matches the category
			// posted just after.
			PostSelectors(detailModel.Cat);
			PostAdvancedModel();
			PostSublimits();
			PostCalculation();
			PostCategory();
			PostSelector();
			PostUnit();
		}

		public void UpdateCoverageIndex(int index)
		{
#pragma warning disable 4014
			// Runs on the thread pool without being awaited. The index check and the sublimit post
			// happen later than the call returns.
			Task.Run(delegate
#pragma warning restore 4014
			{
                if (index != _singleItem.SelectedCoverageIndex)
				{
                    _singleItem.SelectedCoverageIndex = index;
					PostSublimits();
				}
			});
		}

		public void UpdateSublimitIndex(int index)
		{
#pragma warning disable 4014
			Task.Run(delegate
#pragma warning restore 4014
			{
                if (index != _singleItem.SelectedSubLimitCoverageIndex)
				{
                    _singleItem.SelectedSubLimitCoverageIndex = index;
					PostSublimits();
				}
			});
		}

		public void UpdateCategory(string category)
		{
			PostCategory(category);
			PostSelectors(category);

            // A custom item's selector is reset to the misc selector and flagged as new whenever
            // its category changes.
            if (_singleItem.IsCustomItem)
            {
                PostSelector(RS.MISC, true);
            }
        }

		public void UpdateSelector(string code)
		{
			PostSelector(code);
		}

		public void UpdateMeasurementForKey(string key, double measurementValue)
		{
			_advancedPropertiesModel.GetValue()?.UpdateMeasurementForKey(key, measurementValue);
		}

		public void UpdateAdvancedPropertyOption(string optionName, int position)
		{
			var advancedPropertiesModel = _advancedPropertiesModel.GetValue();
			// The calc is re-evaluated only when the option's selected index actually changes;
			// nothing is posted afterwards.
			if (!string.IsNullOrEmpty(optionName) && advancedPropertiesModel != null && advancedPropertiesModel.GetSelectedIndexForKey(optionName) != position)
			{
				advancedPropertiesModel?.UpdateSelectedIndexForKey(optionName, position);
				_singleItem.EvaluateCalc(_singleItem.TransferItem);
			}
		}

		public void UpdateSKU(string sku)
		{
			// Throws NullReferenceException if no advanced-properties model has been set yet.
			_advancedPropertiesModel.GetValue().SKU = sku;
		}

		public void UpdateDescription(string description)
		{
            _singleItem.Description = description;
		}

		public void UpdatePrice(double currencyAmount)
		{
            // The "&", "-" and "+" activity codes show formatted replace/remove prices instead of
            // a single price, so direct price edits are ignored for them.
            if (_singleItem.ActivityCode != "&" &&
                _singleItem.ActivityCode != "-" &&
                _singleItem.ActivityCode != "+")
            {
                _singleItem.SetPrice(_singleItem.ActivityCode, currencyAmount);
                PostPricing();
            }
		}

        public void UpdatePricing()
        {
            PostPricing();
        }

        public bool UpdateQuantity(string quantityString)
        {
            double oldQuantity = _singleItem.Quantity;

			// Returns false when the text does not parse or the value is within 0.0001 of the old
			// one. Example: old 10 and input "10.00005" differ by 0.00005, so nothing is written.
			if (double.TryParse(quantityString, out double newQuantity) && !AreRelativelyEqual(newQuantity, oldQuantity))
			{
				string oldCalcDescription = _singleItem.CalcDescription;
				_singleItem.Quantity = newQuantity;

				// Evaluation may rewrite quantity and calc description, so the post below compares
				// against both old values. The method still returns true when nothing changed and
				// nothing was posted.
				_singleItem.EvaluateCalc(_singleItem.TransferItem);

				if (!_singleItem.CalcDescription.Equals(oldCalcDescription, StringComparison.OrdinalIgnoreCase) ||
					!AreRelativelyEqual(_singleItem.Quantity, oldQuantity))
				{
                    PostCalculation();
                    PostPricing();
				}

				return true;
			}

			return false;
		}

		public bool UpdateCalc(string calc)
		{
			string oldCalc = _singleItem.CalcDescription;

			// Case-insensitive, so "10 sf" over "10 SF" returns false without writing. A null calc
			// throws here.
			if (!calc.Equals(oldCalc, StringComparison.OrdinalIgnoreCase))
			{
				double oldQuantity = _singleItem.Quantity;
				_singleItem.CalcDescription = calc;

				_singleItem.EvaluateCalc(_singleItem.TransferItem);

				// Unlike the skip check above, this comparison is case-sensitive, so an evaluation
				// that only changes letter case still posts.
				if (_singleItem.CalcDescription != oldCalc ||
					!AreRelativelyEqual(_singleItem.Quantity, oldQuantity))
				{
					PostCalculation();
                    PostPricing();
				}

				return true;
			}

			return false;
		}

        public bool UpdateUnitByIndex(int index)
        {
            // Returns true only for an in-range index whose unit code differs from the current
            // unit; PostUnit then re-posts the unit list.
            if (index >= 0 && index < _singleItem.UnitItems.Count && _singleItem.Unit != _singleItem.UnitItems[index].Code)
            {
                _singleItem.Unit = _singleItem.UnitItems[index].Code;
				PostUnit();
				return true;
            }

			return false;
        }

        /// <summary>
        /// Uses a fixed absolute tolerance, not one scaled to the values: 1.00005 and 1.0 are
        /// equal, 1.0002 and 1.0 are not.
        /// </summary>
        private bool AreRelativelyEqual(double lhs, double rhs) => Math.Abs(lhs - rhs) <= DoublePrecision;

		public void UpdateActivityIndex(int index)
		{
            if (index != _singleItem.SelectedActivityIndex)
			{
                // A new activity changes which prices apply and rebuilds the advanced-properties
                // model for it.
                _singleItem.SelectedActivityIndex = index;
                PostPricing();
				PostAdvancedModel();
			}
		}

		public string GetItemUINameTranslation(IOptionData item)
		{
			// Falls back to the raw UI name when no advanced model exists or the translation
			// returns null.
			return _advancedPropertiesModel.GetValue()?.Translator.ItemDefToDisplay(item.UIName) ?? item.UIName;
		}

		public int[] GetContainingGroupIds()
		{
			int refGroup = _singleItem.TransferItem.RefGrpID;

			// In edit mode the item belongs only to its own reference group; in add mode it goes
			// into every group currently selected in the sketch.
			if (!_singleItem.IsAddMode)
			{
				return new int[] { refGroup };
			}

			return ModelManager.CurrentProjectModel.SketchOperations.GetSelectedGroups().ToArray();
		}

		public string[] GetItemOptionTranslation(IOptionData item)
		{
			var advancedPropertiesModel = _advancedPropertiesModel.GetValue();
			string[] optionNames = new string[item.Options.Length];
			for (int i = 0; i < item.Options.Length; i++)
			{
				// When no advanced model exists, each entry stays null.
				optionNames[i] = advancedPropertiesModel?.Translator.ItemDefToDisplay(item.Options[i]);
			}

			return optionNames;
		}
		
		private void TranslateUnits()
		{
			// Rewrites codes and descriptions of the model's unit items in place, then converts
			// the selected unit to its display code.
			foreach (ListsSelectionItem itm in _singleItem.UnitItems)
			{
				itm.Desc = ModelManager.TranslatorModel.UnitDescToDisplay(itm.Code, itm.Desc);
				itm.Code = ModelManager.TranslatorModel.UnitCodeToDisplay(itm.Code);
			}

			_singleItem.Unit = _singleItem.Translator.UnitCodeToDisplay(_singleItem.Unit, _singleItem.Xm8ItemEntryOps.IsPriceListNonEnglishBased);
		}

        public bool ShouldPromptForCatSelChanges()
        {
		    return _singleItem.ShouldPromptToKeepEditsWhenChangingCatSel();
        }
		
		public void SearchByDescription(string description)
		{
			_cancellationTokenSource?.Cancel();

			// Blank text clears both the current items and the previous results instead of
			// searching.
			if (string.IsNullOrWhiteSpace(description))
			{
				_searchModel.ClearPLSearchItems();
                _searchModel.ClearPreviousResults();
				return;
			}

#pragma warning disable 4014
            Task.Run(() => SearchForSimilarItemsAsync(description));
#pragma warning restore 4014
        }

		private async Task SearchForSimilarItemsAsync(string description)
        {
			_cancellationTokenSource = new CancellationTokenSource();
			var token = _cancellationTokenSource.Token;

			try
			{
				// Introduce a short delay so that the search won't happen as the user is actively typing.
				await Task.Delay(500);
				await _searchModel.PLSearchAsync(description, token);
			}
            catch (ItemSearchTableNotFoundException)
            {
                _searchModel.ClearPLSearchItems();
                _searchModel.ClearPreviousResults();
            }
			catch (OperationCanceledException)
			{
				return;
			}

			var count = _searchModel.PLSearchResults.Count();

			// A count is posted only when it is positive and this search was not cancelled after
			// it finished.
			if (!token.IsCancellationRequested && count > 0)
			{
				_similarItemCount.PostValue(count);
			}

			_cancellationTokenSource = null;
		}

		private void PostCategories()
		{
			List<string> categoryCodes = _singleItem.Xm8ItemEntryOps.GetTranslatedCategoriesFromPricelist();
			List<string> categoryDescs = new List<string>();
			categoryCodes.ForEach(cat => categoryDescs.Add(_singleItem.Xm8ItemEntryOps.GetCategoryDescription(cat)));

			// The list always starts with the user-category entry with an empty description, then
			// adds code/description pairs matched by index.
			List<CatSel> categories = new List<CatSel>
			{
				new CatSel(RS.USR, string.Empty)
			};

            for (int i = 0; i < categoryCodes.Count; i++)
            {
                categories.Add(new CatSel(categoryCodes[i], categoryDescs[i]));
            }

			_categories.PostValue(categories);
        }

        private void PostSelector(string selector = null, bool isNewItem = false)
        {
            _selData.PostValue(new SelectorData
            {
                Selector = selector ?? _singleItem.TranslatedSelector,
                IsEnabled = !_singleItem.IsAddMode || !_singleItem.IsCustomItem,
                IsVisible = !_singleItem.IsCustomItem,
                IsNewItem = isNewItem
            });
        }

		private void PostSelectors(string category)
		{
			List<string> selectorCodes = _singleItem.Xm8ItemEntryOps.GetTranslatedSelectorsFromPricelistForCategory(category);
			List<string> selectorDescs = new List<string>();
            selectorCodes.ForEach(sel => selectorDescs.Add(_singleItem.Xm8ItemEntryOps.GetSelectorDescription(category, sel)));

			// The list always starts with the misc selector entry, so it is never empty even when
			// the category has no selectors.
			List<CatSel> selectors = new List<CatSel>
			{
				new CatSel(RS.MISC, string.Empty)
			};

            for (int i = 0; i < selectorCodes.Count; i++)
            {
                selectors.Add(new CatSel(selectorCodes[i], selectorDescs[i]));
            }

			_selectors.PostValue(selectors);
        }

		private void PostImage()
		{
			// Icon resolution runs unawaited on the thread pool, and the URI is posted whenever it
			// completes.
			Task.Run(async () =>
			{
                Uri uri = await ItemUtil.ResolveTransferItemIconUri(_singleItem.TransferItem);
				_imageUri.PostValue(uri);
			});
		}
		
		private void PostAdvancedModel()
		{
            ItemAdvancedPropertiesModel model = _modelFactory.CreateItemAdvancedPropertiesModel(_singleItem.TransferItem);
            _advancedPropertiesModel.PostValue(model);
		}

        private void PostPricing()
        {
            string activityCode = ActivityCode;
            switch (activityCode)
            {
                // "&" posts both replace and remove prices, "-" and "+" post one each, and any
                // other code posts the raw numeric price. Replacement cost and actual cash value
                // follow in every case.
                case "&":
                    _replacePrice.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.GetPrice("+"), _currencySymbol));
                    _removePrice.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.GetPrice("-"), _currencySymbol));
                    break;
                case "-":
                    _removePrice.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.GetPrice("-"), _currencySymbol));
                    break;
                case "+":
                    _replacePrice.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.GetPrice("+"), _currencySymbol));
                    break;
                default:
                    _price.PostValue(_singleItem.GetPrice(ActivityCode));
                    break;
            }

            _replacementCostValue.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.GetReplacementCostValue(), _currencySymbol));
            _actualCashValue.PostValue(CurrencyUtil.GetFormattedCurrency(_singleItem.ActualCashValue, _currencySymbol));
        }

		private void PostCategory(string category = null)
		{
			// Unlike the selector, the category is enabled when editing or when adding a custom
			// item.
			_catData.PostValue(new CategoryData
			{
				Category = category ?? _singleItem.TranslatedCategory,
				IsEnabled = !_singleItem.IsAddMode || _singleItem.IsCustomItem
			});
		}

		private void PostSublimits()
		{
			_sublimits.PostValue(new SublimitsData
			{
				SublimitNames = _singleItem.Sublimits,
				SelectedSublimitName = _singleItem.SelectedSubLimitCoverageDescription
			});
		}

		private void PostUnit()
		{
            TranslateUnits();
			_unit.PostValue(new UnitData
			{
				UnitNames = _singleItem.UnitItems,
				SelectedUnitName = _singleItem.Unit
			});
		}

        private void PostCalculation()
		{
			// The calculation can be edited only when at most one group is selected.
			_calcData.PostValue(new CalculationData
			{
				Calculation = _singleItem.CalcDescription,
				CalcEnabled = _singleItem.SelectedGroups.Count <= 1,
				Quantity = _singleItem.Quantity
			});
		}
	}
}
