/*
 * Shows and edits the pricing and depreciation settings of an item being edited, either one item
 * or a bulk selection of items. OnCreateView only finds each control and gives it a title. OnStart
 * takes the EditItemViewModel from the host activity and observes its item model and its pricing
 * and depreciation sub-models, so each emitted value refills the matching controls. Each load
 * method detaches a control's listener before writing values and attaches a new one afterwards, so
 * only user changes reach the Update calls on the view models. In bulk mode, a field whose values
 * differ across the items shows a multiple-values state instead of one value.
 */
using System;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using EldeRex.Estimate.Interfaces;
using Shared.Project.ItemEntry;
using Shared.Res;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Items.ItemDetails.ViewModels;
using EldeRex.Items.ItemDetails.ViewModels.Data;
using EldeRex.AndroidShared;
using Shared.Logging;
using Jalterel.Core.Project;
using Ixdalor.Helpers.States;


namespace EldeRex.Items.ItemDetails
{
    public class ItemPricingFragment : Android.Support.V4.App.Fragment
    {
        public const string FragmentTag = @"com.fendanex.jalterel.fragments.ItemPricingFragment";

        private EditItemViewModel _editViewModel;
        private ItemPricingViewModel _pricingViewModel;

        /// <summary>
        /// Set in OnAttach from the hosting context; attaching fails with an exception if the host
        /// does not implement IEstimateProvider.
        /// </summary>
        private IEstimateProvider _provider;


        private XactYesNoWithMultiControl _applyOverheadProfit;

        private XactYesNoWithMultiControl _taxable;
        private XactYesNoWithMultiControl _priceContractor;
        private XactYesNoWithMultiControl _creditItem;
        private XactSpinner _jobTaxTypeSpinner;

        private ItemDepreciationViewModel _depreciationViewModel;
        private XactSpinner _depreciateBySpinner;
        private XactEditPercent _depreciatePercent;
        private XactEditText _depreciateAge;
        private XactCurrencyControl _depreciateAmount;
        private XactSpinner _conditionSpinner;
        private XactSpinner _recoverableSpinner;

        public override void OnAttach(Android.Content.Context context)
        {
            base.OnAttach(context);
            // The "as" cast yields null rather than throwing, so the explicit check below turns a
            // wrong host type into an InvalidCastException whose message includes the context.
            _provider = context as IEstimateProvider;
            if (_provider == null)
            {
                throw new System.InvalidCastException(@"Failed to get the manager provider: " + context);
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // With RetainInstance false, the fragment instance is not kept across activity
            // recreation, so its controls and observers are built again.
            RetainInstance = false;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment returns the view and does not add it to
            // the container itself.
            View rootView = inflater.Inflate(Resource.Layout.xaml_item_pricing, container, false);
            // These calls only bind the controls and set static titles and hints; the values
            // arrive later through the observers registered in OnStart, which rely on every
            // control field already being assigned here.
            CreateOverheadControl(rootView);
            CreateTaxableControl(rootView);
            CreateContractorControl(rootView);
            CreateCreditItemControl(rootView);
            CreateJobTaxTypeControl(rootView);
            CreateDepreciateBySpinner(rootView);
            CreatePercentageControl(rootView);
            CreateAmountControl(rootView);
            CreateAgeControl(rootView);
            CreateConditionSpinner(rootView);
            CreateRecoverableSpinner(rootView);
            return rootView;
        }

        public override void OnStart()
        {
            base.OnStart();

            NavigationLogger.EnteredPage(NavigationPage.ItemPricing);

            // The view model is fetched again on each start, and observers are registered with
            // this fragment as the owner.
            _editViewModel = Activity.GetViewModel<EditItemViewModel>();
            _editViewModel.ItemModel.Observe(this, OnItemLoaded);

            _pricingViewModel = _editViewModel.PricingViewModel;
            _pricingViewModel.TaxData.Observe(this, OnTaxDataLoaded);
            _pricingViewModel.OverheadProfitData.Observe(this, OnOverheadAndProfitLoaded);

            _depreciationViewModel = _editViewModel.DepreciationViewModel;
            _depreciationViewModel.DepreciateByAge.Observe(this, OnAgeLoaded);
            _depreciationViewModel.DepreciateByAmount.Observe(this, OnAmountLoaded);
            _depreciationViewModel.DepreciateByPercent.Observe(this, OnPercentLoaded);
        }

        public override void OnStop()
        {
            base.OnStop();

            NavigationLogger.LeftPage(NavigationPage.ItemPricing);
        }

        /// <summary>
        /// Only the taxable, contractor and credit item controls have separate bulk and single-item
        /// loaders; the remaining four loaders take the abstract model and handle both cases
        /// themselves.
        /// </summary>
        private void OnItemLoaded(AbstractItemDetailModel detailModel)
        {
            // A model matching neither case skips the three type-specific loaders but still runs
            // the shared ones below.
            switch (detailModel)
            {
                case BulkEditItemDetailModel bulkModel:
                    LoadBulkTaxableIntoView(bulkModel);
                    LoadBulkContractorIntoView(bulkModel);
                    LoadBulkCreditItemIntoView(bulkModel);
                    break;
                case ItemDetailModel singleItemModel:
                    LoadTaxableIntoView(singleItemModel);
                    LoadContractorIntoView(singleItemModel);
                    LoadCreditItemIntoView(singleItemModel);
                    break;
            }

            LoadDepreciateByIntoView(detailModel);
            LoadConditionIntoView(detailModel);
            LoadRecoverableIntoView(detailModel);
            LoadJobTaxTypeIntoView(detailModel);
        }

        #region Overhead and Profit

        private void CreateOverheadControl(View parentView)
        {
            _applyOverheadProfit = parentView.FindViewById<XactYesNoWithMultiControl>(Resource.Id.fragment_item_pricing_overheadApplyAndProfitControl);
            _applyOverheadProfit.Title = RS.APPLY_O_AND_P;
           // Visibility is decided once, when the view is created: the control is hidden only when
           // every add-on is zero and per-item overhead and profit is not available in the
           // estimate's Xm8 state; otherwise it is shown.
           _applyOverheadProfit.Visibility = ModelManager.CurrentProjectModel.EDPL.ED.IsAddonsAllZero() && !new Shared.Xm8Operations.Xm8EstimateOperations(ModelManager.CurrentProjectModel.EDPL.ED.Xm8State).IsAvailable(AvailableEnum.PER_ITEM_OP) ? ViewStates.Gone : ViewStates.Visible;

        }

        private void LoadOverheadIntoView(IOverheadProfitData data)
        {
            // The listener is cleared first so the values written below do not call
            // OnOverheadCheckedChanged.
            _applyOverheadProfit.SetListener(null);
            // While multiple values are selected, YesSelected is left as it is and the multi state
            // shown through MultipleValuesExist stands in for it.
            if (!data.IsMultiValueSelected)
            {
                _applyOverheadProfit.YesSelected = data.ApplyOverheadAndProfit;
            }

            // Two separate flags: HasMultiValue sets whether the control starts in the multi
            // state, and IsMultiValueSelected sets whether that state is currently chosen.
            _applyOverheadProfit.InitialStateIsMulti = data.HasMultiValue;
            _applyOverheadProfit.MultipleValuesExist = data.IsMultiValueSelected;
            _applyOverheadProfit.Enabled = data.ApplyOverheadAndProfitEnabled;

            _applyOverheadProfit.SetListener(new XactYesNoWithMultiControlListener
            {
                OnChangeAction = (state, sender) =>
                {
                    OnOverheadCheckedChanged(state);
                }
            });
        }

        private void OnOverheadCheckedChanged(bool? state)
        {
            // Changes reach the view model only while the control is both visible and enabled.
            if (_applyOverheadProfit.Visibility == ViewStates.Visible && _applyOverheadProfit.Enabled)
            {
                _pricingViewModel.UpdateApplyOverheadAndProfit(state);
            }
        }

        private void OnOverheadAndProfitLoaded(IOverheadProfitData data)
        {
            LoadOverheadIntoView(data);
        }

        #endregion //Overhead and Profit

        #region Taxable

        private void CreateTaxableControl(View parentView)
        {
            _taxable = parentView.FindViewById<XactYesNoWithMultiControl>(Resource.Id.fragment_item_pricing_taxableControl);
            _taxable.Title = RS.TAXABLE;
        }

        /// <summary>
        /// The single-item path sets no multi-value flags because one item has exactly one value.
        /// </summary>
        private void LoadTaxableIntoView(ItemDetailModel singleItem)
        {
            _taxable.SetListener(null);
            _taxable.YesSelected = singleItem.Taxable;
            _taxable.SetListener(new XactYesNoWithMultiControlListener
            {
                OnChangeAction = (state, sender) =>
                {
                    _pricingViewModel.UpdateTaxable(state);
                }
            });
        }

        private void LoadBulkTaxableIntoView(BulkEditItemDetailModel bulkItem)
        {
            _taxable.SetListener(null);
            // Same pattern as overhead: a concrete value is written only when the taxable field is
            // not in its multiple-values state.
            if (!bulkItem.IsMultiValueSelected(ItemDetailField.Taxable))
            {
                _taxable.YesSelected = bulkItem.Taxable;
            }

            _taxable.InitialStateIsMulti = bulkItem.IsFieldMultiValue(ItemDetailField.Taxable);
            _taxable.MultipleValuesExist = bulkItem.IsMultiValueSelected(ItemDetailField.Taxable);
            _taxable.SetListener(new XactYesNoWithMultiControlListener
            {
                OnChangeAction = (state, sender) =>
                {
                    _pricingViewModel.UpdateTaxable(state);
                }
            });
        }

        #endregion //Taxable

        #region Contractor

        private void CreateContractorControl(View parentView)
        {
            _priceContractor = parentView.FindViewById<XactYesNoWithMultiControl>(Resource.Id.fragment_item_pricing_contractorControl);
            _priceContractor.Title = RS.CONTRACTOR_PRICE;
        }

        private void LoadContractorIntoView(ItemDetailModel singleItem)
        {
            _priceContractor.SetListener(null);
            // The control shows contractor pricing, which is the inverse of the model's Homeowner
            // flag: Homeowner true shows No.
            _priceContractor.SetSelected(!singleItem.Homeowner, false);
            _priceContractor.SetListener(new XactYesNoWithMultiControlListener
            {
                OnChangeAction = (state, sender) =>
                {
                    OnContractorPricingCheckChanged(state);
                }
            });
        }

        private void LoadBulkContractorIntoView(BulkEditItemDetailModel bulkItem)
        {
            _priceContractor.SetListener(null);
            if (!bulkItem.IsMultiValueSelected(ItemDetailField.ContractorPrice))
            {
                // Also inverted here: Homeowner false shows Yes.
                _priceContractor.YesSelected = !bulkItem.Homeowner;
            }

            _priceContractor.InitialStateIsMulti = bulkItem.IsFieldMultiValue(ItemDetailField.ContractorPrice);
            _priceContractor.MultipleValuesExist = bulkItem.IsMultiValueSelected(ItemDetailField.ContractorPrice);
            _priceContractor.SetListener(new XactYesNoWithMultiControlListener
            {
                OnChangeAction = (state, sender) => { OnContractorPricingCheckChanged(state); }
            });
        }

        private void OnContractorPricingCheckChanged(bool? state)
        {
            // The view model is updated first, including with null, which is the multi-value
            // state.
            _pricingViewModel.UpdateContractorPrice(state);

            // The confirmation toast appears only for a definite choice: true shows the contractor
            // price label, false the homeowner price label.
            if (state != null)
            {
                string lblPricing = (bool)state ? RS.CONTRACTOR_PRICE : RS.HOMEOWNER_PRICE;
                UiDisplayUtil.MakeCenteredToast(Activity, lblPricing, ToastLength.Short).Show();
            }
        }

        #endregion //Contractor

        #region Credit Item

        private void CreateCreditItemControl(View parentView)
        {
            _creditItem = parentView.FindViewById<XactYesNoWithMultiControl>(Resource.Id.fragment_item_pricing_creditItemControl);
            _creditItem.Title = RS.CREDIT_ITEM;
            // Hidden by default; the load methods show it only when depreciation is available in
            // the estimate's Xm8 state.
            _creditItem.Visibility = ViewStates.Gone;
        }

        private void LoadCreditItemIntoView(ItemDetailModel singleItem)
        {
            _creditItem.SetListener(null);
            // When depreciation is not available, the control stays hidden and is set to No, and
            // no listener is attached, so it sends no updates.
            if (ModelManager.CurrentProjectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Depreciation))
            {
                _creditItem.Visibility = ViewStates.Visible;
                _creditItem.YesSelected = singleItem.CreditItem;
                _creditItem.SetListener(new XactYesNoWithMultiControlListener
                {
                    OnChangeAction = (state, sender) => { OnCreditItemCheckChanged(state); }
                });
            }
            else
            {
                _creditItem.NoSelected = true;
            }
        }

        private void LoadBulkCreditItemIntoView(BulkEditItemDetailModel bulkItem)
        {
            _creditItem.SetListener(null);
            // When depreciation is unavailable, the bulk path writes nothing and attaches no
            // listener, and the control keeps its hidden state.
            if (ModelManager.CurrentProjectModel.EstimateData.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Depreciation))
            {
                _creditItem.Visibility = ViewStates.Visible;
                if (!bulkItem.IsMultiValueSelected(ItemDetailField.CreditItem))
                {
                    _creditItem.YesSelected = bulkItem.CreditItem;
                }

                _creditItem.InitialStateIsMulti = bulkItem.IsFieldMultiValue(ItemDetailField.CreditItem);
                _creditItem.MultipleValuesExist = bulkItem.IsMultiValueSelected(ItemDetailField.CreditItem);
                _creditItem.SetListener(new XactYesNoWithMultiControlListener
                {
                    OnChangeAction = (state, sender) => { OnCreditItemCheckChanged(state); }
                });
            }
        }

        private void OnCreditItemCheckChanged(bool? state)
        {
            _pricingViewModel.UpdateCreditItem(state);
        }

        #endregion //Credit Item

        #region Job Tax Type
        private void CreateJobTaxTypeControl(View parentView)
        {
            _jobTaxTypeSpinner = parentView.FindViewById<XactSpinner>(Resource.Id.fragment_item_pricing_jobTaxType);
            _jobTaxTypeSpinner.Title = RS.JOB_TAX_TYPE;
        }


        private void LoadJobTaxTypeIntoView(AbstractItemDetailModel detailModel)
        {
            // When the item does not carry multiple tax job types, the spinner is left untouched;
            // whether it is shown is decided separately in OnTaxDataLoaded.
            if (!detailModel.ContainsMultipleTaxJobTypes)
            {
                return;
            }

            _jobTaxTypeSpinner.SetListener(null);
            // For a bulk selection whose job tax types differ, the options are set with an initial
            // deselected entry labelled as multiple values and no hint; otherwise the item's
            // current TaxJobType is selected.
            if (detailModel is BulkEditItemDetailModel bulkModel && bulkModel.IsMultiValueSelected(ItemDetailField.TaxJobType))
            {
                _jobTaxTypeSpinner.HasHint = false;
                _jobTaxTypeSpinner.SetOptions(detailModel.MultipleJobTaxTypeLabels,SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
            }
            else
            {
                _jobTaxTypeSpinner.HasHint = true;
                _jobTaxTypeSpinner.SetOptions(detailModel.MultipleJobTaxTypeLabels);
                _jobTaxTypeSpinner.SetSelection(detailModel.TaxJobType);
            }

            _jobTaxTypeSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (spinner, value, position) =>
                {
                    // The raw spinner position is passed on, and the view model interprets it.
                    _pricingViewModel.UpdateTaxJobType(position);
                }
            });
        }

        #endregion // Job Tax Type

        /// <summary>
        /// The job tax type spinner is shown only when the tax data reports both multiple job types
        /// and a Taxable value of true. For example, Taxable true with multiple types shows it,
        /// while Taxable false or null hides it.
        /// </summary>
        private void OnTaxDataLoaded(ITaxData taxData)
        {
            if (taxData.Taxable != null)
            {
                _jobTaxTypeSpinner.Visibility = taxData.ContainsMultipleTaxJobTypes == true
                                                        && taxData.Taxable == true
                                                            ? ViewStates.Visible
                                                            : ViewStates.Gone;
            }
            else
            {
                _jobTaxTypeSpinner.Visibility = ViewStates.Gone;
            }
        }

        #region Condition and Recoverable

        private void CreateRecoverableSpinner(View view)
        {
            _recoverableSpinner = view.FindViewById<XactSpinner>(Resource.Id.fragment_item_pricing_recoverable);
            _recoverableSpinner.Title = RS.LBL_DEPRECIATION;
        }

        private void LoadRecoverableIntoView(AbstractItemDetailModel itemModel)
        {
            _recoverableSpinner.SetListener(null);

            if (itemModel is BulkEditItemDetailModel bulkModel &&
                bulkModel.IsMultiValueSelected(ItemDetailField.Depreciation))
            {
                _recoverableSpinner.HasHint = false;
                _recoverableSpinner.SetOptions(bulkModel.AvailableDepreciationOptions, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
            }
            else
            {
                _recoverableSpinner.HasHint = true;
                _recoverableSpinner.SetOptions(itemModel.AvailableDepreciationOptions);
                // The current value is selected by its label, not by index.
                _recoverableSpinner.SetSelection(itemModel.Recoverable ? RS.RECOVERABLE : RS.NON_RECOVERABLE);
            }

            _recoverableSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (spinner, value, position) =>
                {
                    // The selection is mapped back by comparing the label with RS.RECOVERABLE, so
                    // any other option, including a multiple-values entry, is sent as
                    // non-recoverable.
                    _depreciationViewModel.UpdateRecoverable(value == RS.RECOVERABLE);
                }
            });
        }

        private void CreateConditionSpinner(View view)
        {
            _conditionSpinner = view.FindViewById<XactSpinner>(Resource.Id.fragment_item_pricing_condition);
            _conditionSpinner.Title = RS.CONDITION;
        }

        private void LoadConditionIntoView(AbstractItemDetailModel itemModel)
        {
            _conditionSpinner.SetListener(null);

            // The "as" cast gives null for a single-item model, and IsConditionMultiSelect returns
            // false for null, so single items always take the plain path.
            if (IsConditionMultiSelect(itemModel as BulkEditItemDetailModel))
            {
                _conditionSpinner.HasHint = false;
                _conditionSpinner.SetOptions(itemModel.AvailableDepreciationConditions, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
            }
            else
            {
                _conditionSpinner.HasHint = true;
                _conditionSpinner.SetOptions(itemModel.AvailableDepreciationConditions);
                _conditionSpinner.SetSelection(itemModel.SelectedDepreciationConditionIndex);
            }

            _conditionSpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (spinner, value, position) =>
                {
                    _depreciationViewModel.UpdateConditionByIndex(position);
                }
            });
        }

        private static bool IsConditionMultiSelect(BulkEditItemDetailModel bulkModel)
        {
            return bulkModel != null && bulkModel.IsMultiValueSelected(ItemDetailField.Condition);
        }

        #endregion //Condition and Recoverable

        #region Depreciate By

        private void CreateDepreciateBySpinner(View view)
        {
            _depreciateBySpinner = view.FindViewById<XactSpinner>(Resource.Id.fragment_item_pricing_depreciateBy);
            _depreciateBySpinner.Title = RS.DEPRECIATE_BY;
        }

        private void LoadDepreciateByIntoView(AbstractItemDetailModel itemModel)
        {
            _depreciateBySpinner.SetListener(null);

            // Captured by the listener below and passed on with each selection. It is true only
            // when the list was built with the extra deselected multiple-values entry at its
            // start.
            bool hasOptionCountChanged = false;
            if (itemModel is BulkEditItemDetailModel bulkModel && bulkModel.IsMultiValueSelected(ItemDetailField.DepreciateBy))
            {
                hasOptionCountChanged = true;
                _depreciateBySpinner.HasHint = false;
                _depreciateBySpinner.SetOptions(itemModel.AvailableDepreciationTypes, SpinnerSelectionState.HasInitialDeselectedOption, RS.MULTIPLE_VALUES);
            }
            else
            {
                _depreciateBySpinner.HasHint = true;
                _depreciateBySpinner.SetOptions(itemModel.AvailableDepreciationTypes);
                // Single-item and uniform bulk models select by index, unlike the recoverable
                // spinner, which selects by label.
                _depreciateBySpinner.SetSelection(itemModel.SelectedDepreciationTypeIndex);
            }

            _depreciateBySpinner.SetListener(new XactSpinnerActionListener
            {
                OnItemSelectedAction = (spinner, value, position) =>
                {
                    _depreciationViewModel.UpdateDepreciateByIndex(position, hasOptionCountChanged);
                }
            });
        }

        #endregion //Depreciate By

        #region Percentage
        private void CreatePercentageControl(View view)
        {
            _depreciatePercent = view.FindViewById<XactEditPercent>(Resource.Id.fragment_item_pricing_percentage);
            _depreciatePercent.InitialHint = RS.MULTIPLE_VALUES;
            _depreciatePercent.Title = RS.DEPR_PERCENTAGE;
        }

        private void OnPercentLoaded(IDepreciateByPercentData data)
        {
            _depreciatePercent.SetChangeListener(null);

            // Visibility comes from the data on every emission, so switching the Depreciate By
            // type shows or hides this field.
            _depreciatePercent.SetVisibleOrGone(data.IsVisible);
            // Text is rewritten only for a single value that differs from the control's parsed
            // percentage by more than 0.001. For example, data 12.5 against a control showing 12.5
            // leaves the text as typed, while data 10 against 12.5 replaces it. In the multi-value
            // case the text is left alone, and the initial hint shows multiple values.
            if (!data.IsMultiValue && Math.Abs(data.Percentage - _depreciatePercent.Percentage) > 0.001)
            {
                _depreciatePercent.Text = data.Percentage.ToString();
            }

            _depreciatePercent.SetChangeListener(new XactEditTextChangeListener
            {
                OnChangeAction = sender =>
                {
                    // The control's parsed Percentage is sent, not its raw text.
                    _depreciationViewModel.UpdateDepreciationPercent(_depreciatePercent.Percentage);
                }
            });
        }

        #endregion //Percentage

        #region Amount
        private void CreateAmountControl(View view)
        {
            _depreciateAmount = view.FindViewById<XactCurrencyControl>(Resource.Id.fragment_item_pricing_depreciationAmount);
            _depreciateAmount.InitialHint = RS.MULTIPLE_VALUES;
            _depreciateAmount.Title = RS.DEPRECIATE_BY_AMOUNT;
        }

        private void OnAmountLoaded(IDepreciateByAmountData data)
        {
            _depreciateAmount.SetChangeListener(null);

            _depreciateAmount.SetVisibleOrGone(data.IsVisible);
            // Same tolerance rule as the percentage: the amount is written only when it differs
            // from the control's current amount by more than 0.001.
            if (!data.IsMultiValue && Math.Abs(data.Amount - _depreciateAmount.CurrencyAmount) > 0.001)
            {
                _depreciateAmount.CurrencyAmount = data.Amount;
            }

            _depreciateAmount.SetChangeListener(new XactEditTextChangeListener
            {
                OnChangeAction = sender =>
                {
                    _depreciationViewModel.UpdateDepreciationAmount(_depreciateAmount.CurrencyAmount);
                }
            });
        }

        #endregion //Amount

        #region Age
        private void CreateAgeControl(View view)
        {
            _depreciateAge = view.FindViewById<XactEditText>(Resource.Id.fragment_item_pricing_age);
            // The number input filter limits what can be typed into the age field.
            _depreciateAge.InputFilters = new IInputFilter[] { new NumberInputFilter() };
            _depreciateAge.InitialHint = RS.MULTIPLE_VALUES;
            _depreciateAge.Title = RS.AGE_IN_YEARS;
        }

        private void OnAgeLoaded(IDepreciateByAgeData data)
        {
            _depreciateAge.SetChangeListener(null);

            _depreciateAge.SetVisibleOrGone(data.IsVisible);
            // Compared as strings: Age 5 against text "5" leaves the field alone, while text "05"
            // is rewritten to "5".
            if (!data.IsMultiValue && data.Age.ToString() != _depreciateAge.Text)
            {
                _depreciateAge.Text = data.Age.ToString();
            }

            _depreciateAge.SetChangeListener(new XactEditTextChangeListener
            {
                OnChangeAction = sender =>
                {
                    // Unlike percent and amount, the raw text is passed on, and the view model
                    // turns it into an age.
                    _depreciationViewModel.UpdateDepreciationAge(sender.Text);
                }
            });
        }

        #endregion //Age
    }
}
