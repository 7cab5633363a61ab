/*
 * Binds the item-details form of the item editor to its view models: OnCreateView only finds the
 * static controls and sets their titles, and all values arrive later through observer callbacks
 * registered in OnStart and removed in OnStop. User edits flow the other way, from focus loss,
 * keyboard Done actions, spinner selections and dropdown picks into update calls on the details
 * and pricing view models. Each load callback detaches a control's listeners, writes the model's
 * values into it, then re-attaches the listeners. Advanced properties are built at runtime as
 * measurement, option or SKU controls and tracked so the next load can replace them. Choosing a
 * new selector can reload the whole item, first flushing pending edits and optionally asking
 * whether to keep them.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content.Res;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Core.Data;
using Core.Interface.ITables;
using Shared.Logging;
using Shared.Project.ItemEntry;
using Shared.Res;
using System;
using System.Collections.Generic;
using System.Linq;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Adapters;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Dialogs;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Estimate.Interfaces;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using Android.Support.Design.Widget;

namespace EldeRex.Items.ItemDetails
{
    /// <summary>
    /// Also serves as the editor's change saver: SavePendingChangesToViewModel lets the owner pull
    /// price, calculation and quantity text into the view model before it reads the item.
    /// </summary>
    public class ItemDetailsFragment : Android.Support.V4.App.Fragment, ItemOverviewFragment.IChangeSaver
    {
        public const string FragmentTag = nameof(ItemDetailsFragment);
        /// <summary>
        /// Compared against an option's Name in OnAdvancedOptionsLoaded; only an option with this
        /// exact name, no measurement flag and no choice list gets the SKU text field.
        /// </summary>
        const string Sku = "SKU";
        const string CalculatorDialogTag = nameof(CalculatorDialog);
        /// <summary>
        /// Tag for the keep-edits prompt shown by OnSelectorSelected; OnPause finds the prompt by
        /// this tag to dismiss it.
        /// </summary>
        const string KeepChangesDialogTag = "KeepChangesDialog";
        const string DescAndDefVisible = nameof(DescAndDefVisible);
        EditItemViewModel _editViewModel;
        ItemDetailsViewModel _detailsViewModel;
        ItemPricingViewModel _pricingViewModel;

        /// <summary>
        /// Taken from the host context in OnAttach; the replace and remove price rows use it to ask
        /// the manager to edit a price.
        /// </summary>
        IEstimateProvider _provider;

        TextInputLayout _categoryTil;
        TextInputLayout _selectorTil;

        XactAutoCompleteTextView _categoryRow;

        XactAutoCompleteTextView _selectorRow;

        XactEditTextWithButton _calcRow;

        XactSpinner _actSpinner;

        XactTextView _replacePriceRow;
        XactTextView _removePriceRow;
        XactCurrencyControl _priceRow;

        XactEditText _quantityRow;
        XactSpinner _unitSpinner;

        XactSpinner _coverageSpinner;
        XactSpinner _sublimitSpinner;

        ViewGroup _itemDetailLayout;
        /// <summary>
        /// Holds every control created at runtime for advanced properties, so
        /// RemoveAdvancedPropertyViews can take exactly those out of _itemDetailLayout and leave
        /// the inflated controls alone.
        /// </summary>
        List<View> _advancedViews;

        XactSpinner _laborMinimumSpinner;

        /// <summary>
        /// Set false by a selector item click so the dismiss event that follows it does not also
        /// select position 0; OnSelectorDismiss sets it back to true.
        /// </summary>
        private bool _useDismissListener = true;

        XactTextView _replacementCostValue;
        XactTextView _actualCashValue;

        /// <summary>
        /// Looked up by tag on each access, so it is null whenever no calculator dialog is attached
        /// to the fragment manager, including after the dialog closes.
        /// </summary>
        CalculatorDialog CalculatorDlg
        {
            get => FragmentManager?.FindFragmentByTag(CalculatorDialogTag) as CalculatorDialog;
        }

        /// <summary>
        /// The host must implement IEstimateProvider; any other host fails at attach time with
        /// InvalidCastException, before any view is created.
        /// </summary>
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new InvalidCastException("Failed to get the manager provider: " + context.ToString());
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The fragment is recreated on configuration changes, so no field here outlives a
            // recreation; state comes back through the view models in OnStart.
            RetainInstance = false;
        }

        /// <summary>
        /// Only looks up controls and sets static titles, hints and filters; no model data is read
        /// here, because the view models are fetched later in OnStart.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.ItemDetails, container, false);

            // Runs first because it creates _advancedViews and finds _itemDetailLayout, which the
            // advanced-option loaders and ClearFocus use.
            PrepareAdvancedOptionsView(view);
            PrepareCategoryView(view);
            PrepareSelectorView(view);
            PrepareCalculationControl(view);
            PrepareActivityControl(view);
            PrepareQuantityControl(view);
            PrepareUnitControl(view);
            PrepareReplacePriceControl(view);
            PrepareRemovePriceControl(view);
            PreparePriceControl(view);
            PrepareCoverageControl(view);
            PrepareSublimitControl(view);
            CreateLaborMininumsControl(view);
            PrepareReplacementCostValueControl(view);
            PrepareActualCashValueControl(view);

            return view;
        }

        /// <summary>
        /// Each observer below is registered with this fragment as owner and matched by a
        /// RemoveObservers call in OnStop; a new observed value needs an entry in both places, or
        /// observers pile up across start and stop cycles.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            NavigationLogger.EnteredPage(NavigationPage.ItemsDetails);

            // The view models come from the hosting activity, so they outlive this fragment and
            // are shared with the other editor screens.
            _editViewModel = Activity.GetViewModel<EditItemViewModel>();
            _editViewModel.ItemModel.Observe(this, OnItemLoaded);

            _detailsViewModel = _editViewModel.SingleDetailsViewModel;
            _detailsViewModel.Categories.Observe(this, OnCategoriesLoaded);
            _detailsViewModel.Selectors.Observe(this, OnSelectorsLoaded);
            _detailsViewModel.AdvancedPropertiesModel.Observe(this, OnAdvancedOptionsLoaded);
            _detailsViewModel.Price.Observe(this, OnPriceLoaded);
            _detailsViewModel.RemovePrice.Observe(this, OnRemovePriceLoaded);
            _detailsViewModel.ReplacePrice.Observe(this, OnReplacePriceLoaded);
            _detailsViewModel.Sublimits.Observe(this, OnSublimitsLoaded);
            _detailsViewModel.CalcData.Observe(this, OnQuantityAndCalcLoaded);
            _detailsViewModel.CatData.Observe(this, OnCategoryLoaded);
            _detailsViewModel.SelData.Observe(this, OnSelectorLoaded);
            _detailsViewModel.ReplacementCostValue.Observe(this, OnReplacementCostValueLoaded);
            _detailsViewModel.ActualCashValue.Observe(this, OnActualCashValueLoaded);
            _detailsViewModel.Unit.Observe(this, OnUnitLoaded);

            _pricingViewModel = _editViewModel.PricingViewModel;
            _pricingViewModel.LaborMinsData.Observe(this, OnLaborMinimumsLoaded);
        }

        /// <summary>
        /// An open keep-changes prompt from OnSelectorSelected is dismissed when the fragment
        /// pauses.
        /// </summary>
        public override void OnPause()
        {
            base.OnPause();

            (FragmentManager.FindFragmentByTag(KeepChangesDialogTag) as DialogFragment)?.Dismiss();

            // If the user is still in the category or selector field, focus moves to the details
            // layout and the soft keyboard closes.
            if (_categoryRow.HasFocus || _selectorRow.HasFocus)
            {
                ClearFocus();
            }
        }

        /// <summary>
        /// Price is always written; quantity is written only when UpdateCalc returns false, so a
        /// calculation the view model accepts stands in for the quantity text.
        /// </summary>
        void SaveEditTextData()
        {
            _detailsViewModel.UpdatePrice(_priceRow.CurrencyAmount);

            if (!SaveCalc())
            {
                SaveQuantity();
            }
        }

        /// <summary>
        /// Logs leaving the page, then detaches every observer that OnStart registered.
        /// </summary>
        public override void OnStop()
        {
            base.OnStop();
            NavigationLogger.LeftPage(NavigationPage.ItemsDetails);
            // SimilarItemCount is never observed here. This removes the observers registered in
            // OnStart under this fragment as owner; OnStart registers them again.
            _detailsViewModel.SimilarItemCount.RemoveObservers(this);
            _editViewModel.ItemModel.RemoveObservers(this);
            _detailsViewModel.Categories.RemoveObservers(this);
            _detailsViewModel.Selectors.RemoveObservers(this);
            _detailsViewModel.AdvancedPropertiesModel.RemoveObservers(this);
            _detailsViewModel.Price.RemoveObservers(this);
            _detailsViewModel.RemovePrice.RemoveObservers(this);
            _detailsViewModel.ReplacePrice.RemoveObservers(this);
            _detailsViewModel.Sublimits.RemoveObservers(this);
            _detailsViewModel.CalcData.RemoveObservers(this);
            _detailsViewModel.CatData.RemoveObservers(this);
            _detailsViewModel.SelData.RemoveObservers(this);
            _detailsViewModel.ReplacementCostValue.RemoveObservers(this);
            _detailsViewModel.ActualCashValue.RemoveObservers(this);
            _detailsViewModel.Unit.RemoveObservers(this);
            _pricingViewModel.LaborMinsData.RemoveObservers(this);
        }

        /// <summary>
        /// Entry point for the owning screen through the IChangeSaver interface; it flushes the
        /// editable text fields that otherwise save only on focus loss or the Done key.
        /// </summary>
        public void SavePendingChangesToViewModel()
        {
            SaveEditTextData();
        }

        /// <summary>
        /// The runtime controls belong to the view hierarchy being destroyed, so the list is
        /// emptied; OnCreateView creates a fresh list for the next view.
        /// </summary>
        public override void OnDestroyView()
        {
            _advancedViews.Clear();
            base.OnDestroyView();
        }

        #region Create Views

        /// <summary>
        /// The replacement cost and actual cash value rows are disabled, display-only fields filled
        /// by their observers.
        /// </summary>
        private void PrepareReplacementCostValueControl(View view)
        {
            _replacementCostValue = view.FindViewById<XactTextView>(Resource.Id.frag_itemdetails_replacementcostvalue);
            _replacementCostValue.Title = Ixrerio.Data.Res.RS.PTD_RCV;
            _replacementCostValue.Enabled = false;
        }

        private void PrepareActualCashValueControl(View view)
        {
            _actualCashValue = view.FindViewById<XactTextView>(Resource.Id.frag_itemdetails_actualcashvalue);
            _actualCashValue.Title = Ixrerio.Data.Res.RS.ACTUAL_CASH_VALUE;
            _actualCashValue.Enabled = false;
        }

        private void PrepareAdvancedOptionsView(View view)
        {
            _advancedViews = new List<View>();
            _itemDetailLayout = view.FindViewById<ViewGroup>(Resource.Id.frag_itemdetails_detailsLayout);
        }

        private void PrepareCategoryView(View view)
        {
            _categoryTil = view.FindViewById<TextInputLayout>(Resource.Id.frag_details_til_category);
            _categoryTil.Hint = Ixrerio.Data.Res.RS.CATEGORY;
            _categoryRow = view.FindViewById<XactAutoCompleteTextView>(Resource.Id.frag_item_category);
        }

        private void PrepareSelectorView(View view)
        {
            _selectorTil = view.FindViewById<TextInputLayout>(Resource.Id.frag_details_til_selector_code);
            _selectorTil.Hint = Ixrerio.Data.Res.RS.SELECTOR;
            _selectorRow = view.FindViewById<XactAutoCompleteTextView>(Resource.Id.frag_item_selector_code);
        }

        /// <summary>
        /// InputFilterAllCaps upper-cases every character the user types into the calculation
        /// field.
        /// </summary>
        private void PrepareCalculationControl(View view)
        {
            _calcRow = view.FindViewById<XactEditTextWithButton>(Resource.Id.frag_item_calc);
            _calcRow.Title = Ixrerio.Data.Res.RS.CALCULATION;
            _calcRow.InputFilters = new IInputFilter[] { new InputFilterAllCaps() };
        }

        private void PrepareActivityControl(View view)
        {
            _actSpinner = view.FindViewById<XactSpinner>(Resource.Id.frag_itemdetails_activity);
            _actSpinner.Title = Ixrerio.Data.Res.RS.ACTIVITY;
        }

        private void PrepareQuantityControl(View view)
        {
            _quantityRow = view.FindViewById<XactEditText>(Resource.Id.frag_item_quantity);
            _quantityRow.Title = Shared.Res.RS.QUANTITY;
        }

        private void PrepareUnitControl(View view)
        {
            _unitSpinner = view.FindViewById<XactSpinner>(Resource.Id.frag_item_packsize);
            _unitSpinner.Title = Shared.Res.RS.UNIT;
        }

        /// <summary>
        /// Clicking the replace price row asks the provider's manager to edit the "+" price; if the
        /// provider or its manager is null the click does nothing. The same code "+" is the
        /// activity code that makes this row visible in SetPricingVisibility.
        /// </summary>
        private void PrepareReplacePriceControl(View view)
        {
            _replacePriceRow = view.FindViewById<XactTextView>(Resource.Id.frag_item_replace);
            _replacePriceRow.SetListener(new XactTextView.Listener
            {
                OnClickAction = sender => _provider?.ProvideManager()?.EditItemPrice("+")
            });
        }

        /// <summary>
        /// Same as the replace row, but passes "-", the activity code for which
        /// SetPricingVisibility shows this row.
        /// </summary>
        private void PrepareRemovePriceControl(View view)
        {
            _removePriceRow = view.FindViewById<XactTextView>(Resource.Id.frag_item_remove);
            _removePriceRow.SetListener(new XactTextView.Listener
            {
                OnClickAction = sender => _provider?.ProvideManager()?.EditItemPrice("-")
            });
        }

        private void PreparePriceControl(View view)
        {
            _priceRow = view.FindViewById<XactCurrencyControl>(Resource.Id.frag_item_price);
            _priceRow.Title = Shared.Res.RS.LBL_PRICE;
        }

        private void PrepareCoverageControl(View view)
        {
            _coverageSpinner = view.FindViewById<XactSpinner>(Resource.Id.frag_itemdetails_coverage);
            _coverageSpinner.Title = Shared.Res.RS.LBL_COVERAGE;
        }

        private void PrepareSublimitControl(View view)
        {
            _sublimitSpinner = view.FindViewById<XactSpinner>(Resource.Id.frag_itemdetails_sublimit);
            _sublimitSpinner.Title = Shared.Res.RS.SUBLIMITS;
        }

        /// <summary>
        /// Builds one measurement control for an advanced option, adds it to the layout and records
        /// it in _advancedViews.
        /// </summary>
        private void AddMeasurementView(ViewGroup layout,
                                           IOptionData item,
                                           ViewGroup.LayoutParams layoutParams,
                                           ItemAdvancedPropertiesModel advancedPropertiesModel)
        {
            var measurement = new XactMeasurementControl(layout.Context, null, Resource.Style.equal_wide_left);

            // With no properties model, or no stored value for the key, the control starts at 0
            // and in non-metric units.
            var measurementValue = advancedPropertiesModel?.GetMeasurementForKey(item.Name) ?? 0;
            var title = _detailsViewModel.GetItemUINameTranslation(item);
            measurement.Init(
                measurementValue,
                advancedPropertiesModel?.IsMetric ?? false,
                title,
                -1,
                -1);

            // The option's Name is the key in the view model, so a change is written back only
            // when the name is non-empty.
            measurement.SetOnMeasurementChangedListener(new XactMeasurementListener
            {
                OnMeasurementChangeAction = newMeasurement =>
                {
                    if (!string.IsNullOrEmpty(item.Name))
                    {
                        _detailsViewModel?.UpdateMeasurementForKey(item.Name, newMeasurement);
                    }
                }
            });

            measurement.Enabled = true;
            measurement.LayoutParameters = layoutParams;
            layout.AddView(measurement);

            // Tracking the control lets the next OnAdvancedOptionsLoaded remove it before building
            // the new set.
            _advancedViews.Add(measurement);
        }

        /// <summary>
        /// Builds a choice spinner for an advanced option whose Options list is non-empty; the
        /// spinner shows translated choices, and the view model stores the chosen position by the
        /// option's Name.
        /// </summary>
        private void AddOptionsView(ViewGroup layout,
                                           IOptionData item,
                                           ViewGroup.LayoutParams layoutParams,
                                           ItemAdvancedPropertiesModel advancedPropertiesModel)
        {
            var spinner = new XactSpinner(layout.Context, null, Resource.Style.equal_wide_left);
            spinner.Title = _detailsViewModel.GetItemUINameTranslation(item);
            spinner.SetOptions(_detailsViewModel.GetItemOptionTranslation(item));

            // Falls back to the first choice when the properties model is null.
            var spinnerIndex = advancedPropertiesModel?.GetSelectedIndexForKey(item.Name) ?? 0;
            spinner.SetSelection(spinnerIndex);

            spinner.Enabled = true;
            // The listener is attached after the initial selection is set, and reports the
            // position within the translated option list.
            spinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (sender, value, position) => _detailsViewModel.UpdateAdvancedPropertyOption(item.Name, position)
            });

            spinner.LayoutParameters = layoutParams;
            layout.AddView(spinner);

            _advancedViews.Add(spinner);
        }

        /// <summary>
        /// Builds the SKU text field; its value is written to the view model both when the field
        /// loses focus and when the keyboard's Done action fires.
        /// </summary>
        private void AddSkuView(ViewGroup layout,
                                           IOptionData item,
                                           ViewGroup.LayoutParams layoutParams,
                                           ItemAdvancedPropertiesModel advancedPropertiesModel)
        {
            var sku = new XactEditText(layout.Context, null, Resource.Style.equal_wide_left);
            sku.Title = _detailsViewModel.GetItemUINameTranslation(item);

            sku.Text = advancedPropertiesModel?.SKU;
            sku.Enabled = true;

            // Binds to the XactEditText overload of OnSKUFocusChange.
            sku.SetFocusListener(new XactEditTextFocusListener
            {
                OnFocusChangeAction = OnSKUFocusChange
            });

            // Done saves the current text right away, without waiting for focus to leave the
            // field.
            sku.AddOnEditorActionListener(new XactEditTextEditorActionListener
            {
                ConsumableAction = ImeAction.Done,
                OnEditorAction = sender =>
                {
                    _detailsViewModel.UpdateSKU((sender as XactEditText)?.Text);
                }
            });

            sku.LayoutParameters = layoutParams;

            if (layoutParams is Com.Google.Android.Flexbox.FlexboxLayout.LayoutParams)
            {
                // Add some top padding so that this view align with the top of measurement views
                sku.SetPadding(sku.PaddingLeft, sku.PaddingTop + (int)Resources.GetDimension(Resource.Dimension.top_padding_for_sku), sku.PaddingRight, sku.PaddingBottom);
            }

            layout.AddView(sku);

            _advancedViews.Add(sku);
        }

        #endregion

        #region Load Views

        /// <summary>
        /// Fills the activity spinner with the item's available descriptions and writes the chosen
        /// index back through UpdateActivityIndex.
        /// </summary>
        private void LoadActivityIntoView(ItemDetailModel singleItem)
        {
            _actSpinner.SetOptions(singleItem.AvailableActivityDescriptions);

            // An empty stored description falls back to the first available one; with no available
            // descriptions FirstOrDefault gives null.
            var selectedActivity = !string.IsNullOrEmpty(singleItem.ActivityDescription) ? singleItem.ActivityDescription : singleItem.AvailableActivityDescriptions.FirstOrDefault();
            _actSpinner.SetSelection(selectedActivity);

            _actSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (sender, value, position) =>
                {
                    _detailsViewModel.UpdateActivityIndex(position);
                }
            });
        }

        /// <summary>
        /// Coverage and sublimit visibility depend on the current project's ShouldShowCoverages
        /// flag, not on this item.
        /// </summary>
        private void LoadCoveragesIntoView(ItemDetailModel singleItem)
        {
            // The spinner gets a hint and the item's coverage list, and the stored description is
            // selected; OnCoverageSelected skips the deselected hint entry.
            if (ModelManager.CurrentProjectModel.ShouldShowCoverages)
            {
                _coverageSpinner.HasHint = true;
                _coverageSpinner.SetOptions(singleItem.Coverages);
                _coverageSpinner.SetSelection(singleItem.SelectedCoverageDescription);
                _coverageSpinner.SetListener(new XactSpinnerActionListener
                {
                    OnItemSelectedAction = (sender, value, position) => OnCoverageSelected(position)
                });
            }
            else
            {
                // Both spinners are hidden here; OnSublimitsLoaded sets the sublimit spinner's
                // visibility again whenever it runs, so the final state depends on which callback
                // runs last.
                _coverageSpinner.Visibility = ViewStates.Gone;
                _sublimitSpinner.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Fills the calculation field from the view model's data.
        /// </summary>
        private void LoadCalculationIntoView(ICalculationData data)
        {
            // Listeners are detached while Text and Enabled are set from the model, so no handler
            // treats the model's own value as a user edit; SetCalcListeners re-attaches them.
            _calcRow.SetListener(null);
            _calcRow.SetFocusListener(null);
            _calcRow.EditText.SetOnEditorActionListener(null);

            _calcRow.Text = data.Calculation;
            _calcRow.Enabled = data.CalcEnabled;

            // After this, the calculation is saved on the button's calculator result, on focus
            // loss and on Done.
            SetCalcListeners();
        }

        private void SetCalcListeners()
        {
            _calcRow.SetListener(new XactEditTextWithButtonListener
            {
                OnButtonClickAction = OnClickCalcButton
            });

            _calcRow.SetFocusListener(new XactEditTextWithButtonFocusListener
            {
                OnFocusChangeAction = (sender, hasFocus) => OnCalcFocusChange(hasFocus)
            });

            _calcRow.EditText.SetOnEditorActionListener(new EditorActionListener
            {
                ConsumableAction = ImeAction.Done,
                OnEditorAction = () => SaveCalc()
            });
        }

        /// <summary>
        /// Fills the quantity field and chooses whether it is shown.
        /// </summary>
        private void LoadQuantityIntoView(ICalculationData data)
        {
            _quantityRow.SetFocusListener(null);
            // The field is hidden only when the calculation is exactly "FLR_RPL" and the quantity
            // is zero or negative; with that calculation, quantity 0 hides it and quantity 2 shows
            // it, and any other calculation always shows it.
            if (data.Calculation.Equals("FLR_RPL") && data.Quantity <= 0)
                _quantityRow.Visibility = ViewStates.Gone;
            else
                _quantityRow.Visibility = ViewStates.Visible;

            _quantityRow.Text = data.Quantity.ToString();

            // Re-attaches the focus listener removed above and adds a Done action that saves the
            // quantity.
            SetQuantityListeners();
        }

        private void SetQuantityListeners()
        {
            _quantityRow.SetFocusListener(new XactEditTextFocusListener
            {
                OnFocusChangeAction = (sender, hasFocus) => OnQuantityFocusChange(hasFocus)
            });
            _quantityRow.AddOnEditorActionListener(new XactEditTextEditorActionListener
            {
                ConsumableAction = ImeAction.Done,
                OnEditorAction = sender => SaveQuantity()
            });
        }

        #endregion

        #region Property Change Handlers

        /// <summary>
        /// Only single-item models carry activity and coverage data; any other
        /// AbstractItemDetailModel subtype leaves those spinners untouched.
        /// </summary>
        private void OnItemLoaded(AbstractItemDetailModel item)
        {
            if (item is ItemDetailModel singleItem)
            {
                LoadActivityIntoView(singleItem);
                LoadCoveragesIntoView(singleItem);
            }
        }

        /// <summary>
        /// Mirrors the loader pattern: detach all four listeners, write the text, close any
        /// dropdown, then reconnect the listeners only when the category may be edited.
        /// </summary>
        private void OnCategoryLoaded(ICategoryData data)
        {
            // Setting Text on an autocomplete field can filter its adapter; with the listeners
            // gone, that cannot be taken for a user pick.
            _categoryRow.SetOnEditorActionListener(null);
            _categoryRow.SetOnDismissListener(null);
            _categoryRow.OnItemClickListener = null;
            _categoryRow.OnFocusChangeListener = null;
            _categoryRow.Text = data.Category;
            _categoryRow.DismissDropDown();

            // A disabled category keeps its listeners detached and greys out the surrounding input
            // layout.
            if (data.IsEnabled) SetCategoryListeners();
            else _categoryTil.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the unit list on each load, with the listener removed while options and
        /// selection are set.
        /// </summary>
        private void OnUnitLoaded(IUnitData unitData)
        {
            _unitSpinner.SetListener(null);
            // Each entry reads "code - description"; a code "SF" with description "square feet"
            // shows as "SF - square feet".
            _unitSpinner.SetOptions(unitData.UnitNames.Select(x => string.Concat(x.Code, " - ", x.Desc)).ToList());
            // Matches by code against SelectedUnitName; FindIndex gives -1 when no code matches,
            // and that value goes to SetSelection as is.
            _unitSpinner.SetSelection(unitData.UnitNames.FindIndex(x => x.Code == unitData.SelectedUnitName));
            _unitSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (sender, value, position) =>
                {
                    _detailsViewModel.UpdateUnitByIndex(position);
                }
            });
        }

        /// <summary>
        /// Wires how a category gets chosen: Done and a dropdown dismiss while focused both take
        /// adapter position 0, a click while focused takes the clicked position, and gaining focus
        /// moves the cursor to the end of the text.
        /// </summary>
        private void SetCategoryListeners()
        {
            _categoryRow.SetOnEditorActionListener(new EditorActionListener
            {
                ConsumableAction = ImeAction.Done,
                OnEditorAction = () => OnCategorySelected(0)
            });
            _categoryRow.SetOnDismissListener(new DismissListener
            {
                OnDismissAction = () => OnCategoryDismiss()
            });
            _categoryRow.OnItemClickListener = new AdapterClickListener
            {
                OnClick = OnCategoryClick
            };
            _categoryRow.OnFocusChangeListener = new ViewFocusChangeListener
            {
                OnFocusChangeAction = (View v, bool hasFocus) => OnCategoryFocusChange()
            };
        }

        /// <summary>
        /// Same detach, fill and reconnect pattern as OnCategoryLoaded, with a third state: when
        /// IsVisible is false the whole input layout is hidden and no listeners are attached.
        /// </summary>
        private void OnSelectorLoaded(ISelectorData data)
        {
            _selectorRow.OnFocusChangeListener = null;
            _selectorRow.OnItemClickListener = null;
            _selectorRow.SetOnEditorActionListener(null);
            _selectorRow.SetOnDismissListener(null);
            _selectorRow.Text = data.Selector;
            _selectorRow.DismissDropDown();

            if (!data.IsVisible)
            {
                _selectorTil.Visibility = ViewStates.Gone;
            }
            else if (data.IsEnabled)
            {
                SetSelectorListeners();
            }
            else
            {
                _selectorTil.Enabled = false;
            }

            // For a new item the current category text and the selector are applied right away,
            // without edits kept, which reloads the item through the edit view model and clears
            // focus.
            if (data.IsNewItem)
            {
                OnConfirmItemChanges(false, _categoryRow.Text, data.Selector);
            }
        }

        private void SetSelectorListeners()
        {
            _selectorRow.OnFocusChangeListener = new ViewFocusChangeListener
            {
                OnFocusChangeAction = (View v, bool hasFocus) => OnSelectorFocusChange()
            };
            _selectorRow.OnItemClickListener = new AdapterClickListener
            {
                OnClick = OnSelectorClick
            };
            _selectorRow.SetOnEditorActionListener(new EditorActionListener
            {
                ConsumableAction = ImeAction.Done,
                OnEditorAction = () => OnSelectorSelected(0)
            });
            _selectorRow.SetOnDismissListener(new DismissListener
            {
                OnDismissAction = () => OnSelectorDismiss()
            });
        }

        /// <summary>
        /// The listener is removed while options are replaced and re-attached in both branches, so
        /// even a hidden spinner has a listener.
        /// </summary>
        private void OnSublimitsLoaded(ISublimitsData sublimitsData)
        {
            _sublimitSpinner.SetListener(null);

            if (sublimitsData.SublimitNames.Any())
            {
                _sublimitSpinner.Visibility = ViewStates.Visible;
                _sublimitSpinner.SetOptions(sublimitsData.SublimitNames);
                _sublimitSpinner.SetSelection(sublimitsData.SelectedSublimitName);
            }
            else
            {
                _sublimitSpinner.Visibility = ViewStates.Gone;
            }

            // OnSublimitSelected ignores the spinner's deselected option.
            _sublimitSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (sender, value, position) => OnSublimitSelected(position)
            });
        }

        /// <summary>
        /// Rebuilds all advanced-property controls from the model; the checks run in order, so an
        /// option flagged as a measurement always becomes a measurement control even if it also has
        /// choices.
        /// </summary>
        private void OnAdvancedOptionsLoaded(ItemAdvancedPropertiesModel advancedPropertiesModel)
        {
            // Every runtime control takes the calculation row's layout parameters, so they match
            // its size in whatever layout type _itemDetailLayout uses; AddSkuView checks for
            // flexbox parameters.
            var layoutParams = _calcRow.LayoutParameters;
            // Removing the previous set first keeps a second load from stacking duplicate
            // controls.
            RemoveAdvancedPropertyViews();
            // Options that are not measurements, have no choices and are not named "SKU" produce
            // no control.
            foreach (var option in advancedPropertiesModel.ItemOptionsList)
            {
                if (option.Measurement)
                {
                    AddMeasurementView(_itemDetailLayout, option, layoutParams, advancedPropertiesModel);
                }
                else if (option.Options.Any())
                {
                    AddOptionsView(_itemDetailLayout, option, layoutParams, advancedPropertiesModel);
                }
                else if (option.Name == Sku)
                {
                    AddSkuView(_itemDetailLayout, option, layoutParams, advancedPropertiesModel);
                }
            }
        }

        /// <summary>
        /// Null-safe on the layout, but it always empties the tracking list, so the views are
        /// forgotten even if they could not be removed.
        /// </summary>
        private void RemoveAdvancedPropertyViews()
        {
            foreach (var view in _advancedViews)
            {
                _itemDetailLayout?.RemoveView(view);
            }
            _advancedViews.Clear();
        }

        /// <summary>
        /// Each load installs a new adapter; OnCategorySelected reads the chosen CatSel back out of
        /// this adapter by position.
        /// </summary>
        private void OnCategoriesLoaded(List<CatSel> catSels)
        {
            _categoryRow.Adapter = new CatSelListAdapter(Activity, 0, catSels);
        }

        private void OnSelectorsLoaded(List<CatSel> catSels)
        {
            _selectorRow.Adapter = new CatSelListAdapter(Activity, 0, catSels);
        }

        /// <summary>
        /// Quantity is loaded before the calculation field, and both come from the same data
        /// object.
        /// </summary>
        private void OnQuantityAndCalcLoaded(ICalculationData data)
        {
            LoadQuantityIntoView(data);
            LoadCalculationIntoView(data);
        }

        /// <summary>
        /// Each price callback recomputes which price rows are shown, because the activity code may
        /// have changed along with the price.
        /// </summary>
        private void OnPriceLoaded(double price)
        {
            SetPricingVisibility();
            _priceRow.CurrencyAmount = price;
        }

        private void OnReplacePriceLoaded(string price)
        {
            SetPricingVisibility();
            _replacePriceRow.Text = price;
        }

        private void OnRemovePriceLoaded(string price)
        {
            SetPricingVisibility();
            _removePriceRow.Text = price;
        }

        private void OnReplacementCostValueLoaded(string price)
        {
            _replacementCostValue.Text = price;
        }

        private void OnActualCashValueLoaded(string price)
        {
            _actualCashValue.Text = price;
        }

        /// <summary>
        /// Shows one group of price rows, chosen by the view model's activity code: "&amp;" shows
        /// both the remove and replace rows, "-" only the remove row, "+" only the replace row, and
        /// any other code, null included, only the editable price field.
        /// </summary>
        void SetPricingVisibility()
        {
            var replacePriceVisibility = ViewStates.Gone;
            var removePriceVisibility = ViewStates.Gone;
            var priceVisibility = ViewStates.Gone;

            var actCode = _detailsViewModel.ActivityCode;
            // A null code matches no case and falls to default, so the editable price field is
            // shown.
            switch (actCode)
            {
                case "&":
                    removePriceVisibility = ViewStates.Visible;
                    replacePriceVisibility = ViewStates.Visible;
                    break;
                case "-":
                    removePriceVisibility = ViewStates.Visible;
                    break;
                case "+":
                    replacePriceVisibility = ViewStates.Visible;
                    break;
                default:
                    priceVisibility = ViewStates.Visible;
                    break;
            }

            _removePriceRow.Visibility = removePriceVisibility;
            _replacePriceRow.Visibility = replacePriceVisibility;
            _priceRow.Visibility = priceVisibility;
        }

        #endregion

        #region Change Listeners

        /// <summary>
        /// Reloads the item for the given category and selector; keepEdits true asks the edit view
        /// model to carry the current edits over. Focus is then cleared so the keyboard closes.
        /// </summary>
        private void OnConfirmItemChanges(bool keepEdits, string category, string selector)
        {
            _editViewModel.LoadItemDetailModelWithCategorySelector(keepEdits, category, selector);
            ClearFocus();
        }

        /// <summary>
        /// A position is written only when the spinner is not on its deselected hint entry.
        /// </summary>
        private void OnCoverageSelected(int position)
        {
            if (!_coverageSpinner.IsDeselectedOption())
            {
                _detailsViewModel.UpdateCoverageIndex(position);
            }
        }

        private void OnSublimitSelected(int position)
        {
            if (!_sublimitSpinner.IsDeselectedOption())
            {
                _detailsViewModel.UpdateSublimitIndex(position);
            }
        }

        /// <summary>
        /// Leaving the quantity field saves its text, the same as pressing Done.
        /// </summary>
        private void OnQuantityFocusChange(bool hasFocus)
        {
            if (!hasFocus)
            {
                SaveQuantity();
            }
        }

        /// <summary>
        /// Leaving the field saves the SKU, the same as the Done action set up in AddSkuView.
        /// </summary>
        private void OnSKUFocusChange(XactEditText sender, bool hasFocus)
        {
            if (!hasFocus)
            {
                _detailsViewModel.UpdateSKU(sender.Text);
            }
        }

        private void OnSKUFocusChange(XactEditTextWithButton sender, bool hasFocus)
        {
            if (!hasFocus)
            {
                _detailsViewModel.UpdateSKU(sender.Text);
            }
        }

        private void OnCalcFocusChange(bool hasFocus)
        {
            if (!hasFocus)
            {
                SaveCalc();
            }
        }

        /// <summary>
        /// The tag lookup through CalculatorDlg means repeated taps open at most one calculator
        /// dialog.
        /// </summary>
        private void OnClickCalcButton()
        {
            // The dialog starts from the current calculation text and the item's containing group
            // ids; its save callback is OnCalcSaveButtonClicked.
            if (CalculatorDlg == null)
            {
                var containingGroupIds = _detailsViewModel.GetContainingGroupIds();
                var myCalc = CalculatorDialog.Create(_calcRow.Text, Shared.Res.RS.SAVE, containingGroupIds);
                myCalc.SaveCalcAction = OnCalcSaveButtonClicked;
                myCalc.Show(FragmentManager, CalculatorDialogTag);
            }
        }

        /// <summary>
        /// The text is taken from the dialog's CalcText, not from the calcValue argument, and is
        /// applied only while the dialog is still attached; it is then saved at once.
        /// </summary>
        private void OnCalcSaveButtonClicked(string calcValue)
        {
            if (CalculatorDlg != null)
            {
                _calcRow.Text = CalculatorDlg.CalcText;
                SaveCalc();
            }
        }

        /// <summary>
        /// Gaining focus puts the cursor at the end of the existing category text.
        /// </summary>
        private void OnCategoryFocusChange()
        {
            if (_categoryRow.HasFocus)
            {
                _categoryRow.SetSelection(_categoryRow.Text.Length);
            }
        }

        /// <summary>
        /// A dropdown click counts only while the category field has focus.
        /// </summary>
        private void OnCategoryClick(int position)
        {
            if (_categoryRow.HasFocus)
            {
                OnCategorySelected(position);
            }
        }

        /// <summary>
        /// Closing the dropdown while still focused takes the first suggestion, so typed text
        /// resolves to adapter position 0.
        /// </summary>
        private void OnCategoryDismiss()
        {
            if (_categoryRow.HasFocus)
            {
                OnCategorySelected(0);
            }
        }

        /// <summary>
        /// Saves the chosen category code, then clears the selector and moves focus to it so a
        /// selector is chosen next.
        /// </summary>
        private void OnCategorySelected(int position)
        {
            // Assumes the adapter set by OnCategoriesLoaded holds an item at this position.
            var catSel = (CatSel)(_categoryRow.Adapter as CatSelListAdapter).GetItem(position);
            _detailsViewModel.UpdateCategory(catSel.Code);
            // Checks the selector field itself; OnSelectorLoaded hides _selectorTil, not this
            // field.
            if (_selectorRow.Visibility == ViewStates.Visible)
            {
                _selectorRow.RequestFocus();
                _selectorRow.Text = string.Empty;
                _selectorRow.RequestFocus();
            }
        }

        /// <summary>
        /// Runs on focus loss, the opposite of the category handler, and moves the cursor to the
        /// end of the selector text.
        /// </summary>
        private void OnSelectorFocusChange()
        {
            if (!_selectorRow.HasFocus)
            {
                _selectorRow.SetSelection(_selectorRow.Text.Length);
            }
        }

        /// <summary>
        /// A click closes the dropdown and triggers a dismiss; clearing the flag first keeps that
        /// dismiss from selecting position 0 over the clicked item. For a click at position 3,
        /// position 3 is applied and the dismiss only resets the flag.
        /// </summary>
        private void OnSelectorClick(int position)
        {
            _useDismissListener = false;
            if (_selectorRow.HasFocus)
            {
                OnSelectorSelected(position);
            }
        }

        /// <summary>
        /// A dismiss with no click before it, while the field is focused, selects the first
        /// suggestion; in every other case the flag is reset for the next dropdown.
        /// </summary>
        private void OnSelectorDismiss()
        {
            if (_selectorRow.HasFocus && _useDismissListener)
            {
                OnSelectorSelected(0);
            }
            else
            {
                _useDismissListener = true;
            }
        }

        /// <summary>
        /// Applies a selector pick only when its code differs from the view model's current
        /// selector, so choosing the same selector again does nothing.
        /// </summary>
        private void OnSelectorSelected(int position)
        {
            var catSel = (CatSel)(_selectorRow.Adapter as CatSelListAdapter).GetItem(position);
            if (_detailsViewModel.Selector != catSel.Code)
            {
                _detailsViewModel.UpdateSelector(catSel.Code);
                // Pending price, calculation and quantity text is flushed into the view model
                // before the item may be reloaded.
                SaveEditTextData();
                // Category and selector are captured in locals so the dialog callbacks use these
                // values even if the fields change before a button is pressed.
                var cat = _categoryRow.Text;
                var sel = catSel.Code;
                // When the view model asks for a prompt, Yes reloads with edits kept and No
                // reloads without them; otherwise the item reloads without edits straight away.
                if (_detailsViewModel.ShouldPromptForCatSelChanges())
                {
                    var dialog = XactMessageDialogFragment.CreateDismissing(
                        null,
                        Shared.Res.RS.APPLY_ITEM_DETAIL_CHANGE_TO_THIS_ITEM,
                        Shared.Res.RS.YES,
                        Shared.Res.RS.NO);
                    dialog.OnNegativeButton = (Android.OS.Bundle callbackData)
                        => OnConfirmItemChanges(false, cat, sel);
                    dialog.OnPositiveButton = (callbackData)
                        => OnConfirmItemChanges(true, cat, sel);
                    dialog.Show(FragmentManager, KeepChangesDialogTag);
                }
                else
                {
                    OnConfirmItemChanges(false, cat, sel);
                }
            }
        }

        void CreateLaborMininumsControl(View parentView)
        {
            _laborMinimumSpinner = parentView.FindViewById<XactSpinner>(Resource.Id.frag_itemdetails_laborminimum);
            _laborMinimumSpinner.Title = Shared.Res.RS.LABOR_MINIMUM;
        }

        /// <summary>
        /// Hides the labor minimum spinner when the pricing data says not to show it; otherwise
        /// fills it.
        /// </summary>
        void OnLaborMinimumsLoaded(ILaborMinimumsData laborMinData)
        {
            if (laborMinData.ShowLaborMinimums)
            {
                LoadLaborMinsIntoView(laborMinData);
            }
            else
            {
                _laborMinimumSpinner.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// The listener is removed while options are set and re-attached at the end, so loading
        /// never reports a selection back.
        /// </summary>
        void LoadLaborMinsIntoView(ILaborMinimumsData laborMinData)
        {
            _laborMinimumSpinner.SetListener(null);

            _laborMinimumSpinner.Visibility = ViewStates.Visible;
            // When the item carries several labor minimums, the spinner starts on a deselected
            // entry labeled with the multiple-values text and shows no hint; a single value
            // selects SelectedLaborMinimumIndex instead.
            if (laborMinData.IsMultiValue)
            {
                _laborMinimumSpinner.HasHint = false;
                _laborMinimumSpinner.SetOptions(laborMinData.LaborMinimums, Ixdalor.Helpers.States.SpinnerSelectionState.HasInitialDeselectedOption, Shared.Res.RS.MULTIPLE_VALUES);
            }
            else
            {
                _laborMinimumSpinner.HasHint = true;
                _laborMinimumSpinner.SetOptions(laborMinData.LaborMinimums);
                _laborMinimumSpinner.SetSelection(laborMinData.SelectedLaborMinimumIndex);
            }

            _laborMinimumSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (spinner, value, position) => _pricingViewModel.UpdateLaborMinIndex(position)
            });
        }

        #endregion

        /// <summary>
        /// Moves focus onto the details layout, which ends editing in any field, and closes the
        /// soft keyboard.
        /// </summary>
        private void ClearFocus()
        {
            _itemDetailLayout.RequestFocus();
            UiDisplayUtil.CloseSoftKeyboard(Activity, _itemDetailLayout);
        }

        /// <summary>
        /// Passes the raw text to the view model and returns its result.
        /// </summary>
        private bool SaveQuantity()
        {
            return _detailsViewModel.UpdateQuantity(_quantityRow.Text);
        }


        /// <summary>
        /// Returns the view model's result; SaveEditTextData saves quantity only when this is
        /// false.
        /// </summary>
        private bool SaveCalc()
        {
            return _detailsViewModel.UpdateCalc(_calcRow.Text);
        }
    }
}
