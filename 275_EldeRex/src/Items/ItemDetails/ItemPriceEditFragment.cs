/*
 * Edits the price components of one item activity: material, vendor material, equipment, labor,
 * adjustment and total, plus unit price with tax and a read-only sales tax. OnCreateView binds the
 * currency fields and registers this fragment as their focus listener. OnStart observes the item
 * model, and OnItemLoaded builds ItemActModel from it and fills every field. An edit is committed
 * when its field loses focus, when Done is pressed or when the fragment stops. Each commit pushes
 * the value into ItemActModel, then either reloads all fields from the model or, if the setter
 * refuses, restores the edited field. Commits need OnItemLoaded to have set ItemActModel first.
 */
using Android.Views;
using Android.Widget;
using System;
using System.Linq;
using System.Collections.Generic;
using Android.OS;
using EldeRex.AndroidShared.Controls;
using Shared.Project.ItemEntry;
using EldeRex.Sketch;
using Android.Views.InputMethods;
using Shared.Res;
using EldeRex.AndroidShared.Extensions;
using Shared.Logging;
using EldeRex.AndroidShared.Utilities;
using EldeRex.Items.ItemDetails.ViewModels;
using Shared;
using Widget = Android.Support.Design.Widget;

namespace EldeRex.Items.ItemDetails
{
    public class ItemPriceEditFragment : EditItemFragment, VelroFenEditTextFocusListener, VelroFenEditTextChangeListener, VelroFenEditTextEditorActionListener
    {
        public const string FragmentTag = "ItemPriceEditFragmentTag";
        const string ActivityKey = FragmentTag + ".ItemPriceEditRecreationActivityKey";
        /// <summary>
        /// The activity code stored by CreateArguments. "+" selects the replace price title and
        /// allows the vendor material field to show.
        /// </summary>
        string _activityCode => Arguments.GetString(ActivityKey);

        ItemActivityModel ItemActModel { get; set; }
        private XactCurrencyControl _material;
        private XactCurrencyControl _equipment;
        private XactCurrencyControl _labor;
        private XactCurrencyControl _adjustment;
        private XactCurrencyControl _totalPrice;
        private XactCurrencyControl _materialVendorPrice;
        private XactCurrencyControl _salesTax;
        private XactCurrencyControl _unitPriceWithTax;
        /// <summary>
        /// Snapshot of the sketch selections, compared in OnSketchSelectionChanged to detect a real
        /// change.
        /// </summary>
        List<int> _previousSketchSelections;
        TextEditorActionHelper _actionHelper;
        /// <summary>
        /// Set by every commit, even a refused one, and reported by ItemHasChanges.
        /// </summary>
        bool _priceChanged;
        ItemDetailModel ItemDetail { get; set; }
        public override int ContentDescriptionResId => Resource.String.ItemPriceEdit;
        public override string Tag => FragmentTag;

        public static Bundle CreateArguments(string activity)
        {
            Bundle args = new Bundle();
            args.PutString(ActivityKey, activity);
            return args;
        }

        public ItemPriceEditFragment() : base()
        {
            IsSubFragment = true;
        }

        ItemDetailsViewModel _detailViewModel;
        /// <summary>
        /// The vendor material field appears only while editing an item flagged IsLanneraItem for the
        /// "+" activity.
        /// </summary>
        bool IsMaterialVendorPriceVisible => (EditViewModel?.IsEditing ?? false) && (ItemActModel?.IsLanneraItem ?? false) && _activityCode == "+";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.item_price_edit, container, false);

            _material = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_material_edit);
            _materialVendorPrice = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_material_vendor_edit);
            _equipment = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_equipment_edit);
            _labor = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_labor_edit);
            _adjustment = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_adjustments_edit);
            _totalPrice = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_total_edit);
            _unitPriceWithTax = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_replace_unit_edit);
            _salesTax = view.FindViewById<XactCurrencyControl>(Resource.Id.pricing_replace_tax_edit);

            // Negative values are allowed only for the adjustment, so only it shows its minus
            // before the prefix. Sales tax gets no focus listener, so it never commits.
            _adjustment.AllowNegativeValue = true;
            _material.SetFocusListener(this);
            _materialVendorPrice.SetFocusListener(this);
            _equipment.SetFocusListener(this);
            _labor.SetFocusListener(this);
            _adjustment.SetFocusListener(this);
            _totalPrice.SetFocusListener(this);
            _unitPriceWithTax.SetFocusListener(this);

            var layout = view.FindViewById<LinearLayout>(Resource.Id.pricing_edit_layout);
            // The helper is given this fragment and the pricing layout, and is disposed in
            // OnDestroyView.
            _actionHelper = new TextEditorActionHelper(layout, this);

            return view;
        }

        public override void OnDestroyView()
        {
            _actionHelper?.Dispose();
            base.OnDestroyView();
        }

        public override void OnStart()
        {
            base.OnStart();

            EditViewModel = Activity.GetViewModel<EditItemViewModel>();
            EditViewModel.ItemModel.Observe(this, OnItemLoaded);

            _detailViewModel = EditViewModel.SingleDetailsViewModel;

            // Requires the host activity to be a SketchActivity; any other host makes this cast
            // throw.
            _previousSketchSelections = ((SketchActivity)Activity).CurrentSelections;
        }

        private void OnItemLoaded(AbstractItemDetailModel itemModel)
        {
            // Only an ItemDetailModel is handled. Any other model type leaves ItemActModel and the
            // fields as they were.
            if (itemModel is ItemDetailModel dtlModel)
            {
                ItemDetail = dtlModel;
                ItemActModel = ItemDetail.CreateItemActivityModel(_activityCode);
                _adjustment.Title = ItemDetail.Homeowner ? RS.HOMEOWNER_ADJUSTMENT : RS.MARKET_CONDITIONS;

                _totalPrice.Title = GetPriceTitle();
                _totalPrice.CurrencyAmount = ItemActModel.GetPrice();

                _salesTax.Title = RS.GTA_TAXES;
                _unitPriceWithTax.Title = RS.UNIT_PRICE_WITH_TAX;
                _unitPriceWithTax.CurrencyAmount = ItemActModel.GetUnitAndTaxAmount();

                // Component values are filled before the enabled and visible states are applied.
                UpdateComponentCurrencyFields();

                UpdateEnabled();
                UpdateVisibility();
            }
        }

        public override void OnStop()
        {
            // Commits whichever field still has focus as if it lost focus, so an edit is not lost
            // on leave. The sales tax field is not in this list. With nothing focused,
            // control is null and no update matches.
            var control = new[] { _labor, _material, _materialVendorPrice, _equipment, _adjustment, _totalPrice, _unitPriceWithTax }.FirstOrDefault(x => x.HasFocus);
            // With nothing focused, control is null and UpdateFieldValue matches no field.
            OnFocusChange(control, false);

            _detailViewModel?.UpdatePricing();
            base.OnStop();
        }

        public override bool OnBackButton()
        {
            SaveData();
            _provider?.ProvideManager()?.FinishEditingPrice();
            return false;
        }

        protected override void LoadItemData()
        {
            HasOptionsMenu = false;
            UpdateToolbar();
        }

        protected override void SaveItemData()
        {
        }

        /// <summary>
        /// Marks the back action as confirmed on every call, then reports whether any commit ran.
        /// </summary>
        protected override bool ItemHasChanges()
        {
            _backConfirmed = true;
            return _priceChanged;
        }

        private void UpdateVisibility()
        {
            // The unit price with tax and sales tax rows appear only for replace-only contents
            // items.
            _materialVendorPrice.SetVisibility(IsMaterialVendorPriceVisible);
            _unitPriceWithTax.SetVisibility(ItemActModel.IsReplaceOnlyContentsItem);
            _salesTax.SetVisibility(ItemActModel.IsReplaceOnlyContentsItem);
        }

        /// <summary>
        /// Only material, equipment and labor follow the model's flags. Sales tax is always
        /// read-only, and the remaining fields keep their current state.
        /// </summary>
        private void UpdateEnabled()
        {
            _material.Enabled = ItemActModel.IsMaterialEnabled;
            _equipment.Enabled = ItemActModel.IsEquipmentEnabled;
            _labor.Enabled = ItemActModel.IsLaborEnabled;

            _salesTax.Enabled = false;
        }

        private void UpdateComponentCurrencyFields()
        {
            _material.CurrencyAmount = ItemActModel.GetMaterialAmount();
            _materialVendorPrice.CurrencyAmount = ItemActModel.GetMaterialVendorAmount();
            _equipment.CurrencyAmount = ItemActModel.GetEquipmentAmount();
            _labor.CurrencyAmount = ItemActModel.GetLaborAmount();
            _adjustment.CurrencyAmount = ItemActModel.GetSoftAmount();
            _salesTax.CurrencyAmount = ItemActModel.SalesTax;
            _unitPriceWithTax.CurrencyAmount = ItemActModel.GetUnitAndTaxAmount();
        }

        /// <summary>
        /// On success, all component fields are reloaded but the total keeps the typed amount. If
        /// the model refuses, the total shows the model's price again.
        /// </summary>
        private void TotalPriceChanged()
        {
            _priceChanged = true;
            if (!ItemActModel.SetPrice(_totalPrice.CurrencyAmount))
            {
                _totalPrice.CurrencyAmount = ItemActModel.GetPrice();
            }
            else
            {
                UpdateComponentCurrencyFields();
            }
        }

        /// <summary>
        /// Sets the price of the relevant component. Then it populates all of the
        /// other relevant EditText values based on the current state of the ItemActivityModel instance.
        /// </summary>
        private void PriceChanged(XactCurrencyControl control, Func<double, bool> SetPrice, Func<double> GetPrice)
        {
            _priceChanged = true;
            if (!SetPrice(control.CurrencyAmount))
            {
                control.CurrencyAmount = GetPrice();
                return;
            }

            _totalPrice.CurrencyAmount = ItemActModel.GetPrice();
            UpdateComponentCurrencyFields();
        }

        /// <summary>
        /// Dispatches by reference. A sender that matches no field, such as null or sales tax, does
        /// nothing. The vendor edit is logged even when the setter refuses.
        /// </summary>
        private void UpdateFieldValue(VelroFenEditText sender)
        {
            if (sender == _material)
            {
                PriceChanged(_material, ItemActModel.SetMaterialAmount, ItemActModel.GetMaterialAmount);
            }
            else if (sender == _materialVendorPrice)
            {
                PriceChanged(_materialVendorPrice, ItemActModel.SetMaterialVendorAmount, ItemActModel.GetMaterialVendorAmount);
                ItemsLogger.MaterialVendorPriceEdited();
            }
            else if (sender == _equipment)
            {
                PriceChanged(_equipment, ItemActModel.SetEquipmentAmount, ItemActModel.GetEquipmentAmount);
            }
            else if (sender == _labor)
            {
                PriceChanged(_labor, ItemActModel.SetLaborAmount, ItemActModel.GetLaborAmount);
            }
            else if (sender == _adjustment)
            {
                PriceChanged(_adjustment, ItemActModel.SetSoftAmount, ItemActModel.GetSoftAmount);
            }
            else if (sender == _totalPrice)
            {
                TotalPriceChanged();
            }
            else if (sender == _unitPriceWithTax)
            {
                PriceChanged(_unitPriceWithTax, ItemActModel.SetUnitAndTaxAmount, ItemActModel.GetUnitAndTaxAmount);
            }
        }

        /// <summary>
        /// A positive adjustment always passes. Otherwise price minus the magnitude minus the
        /// current soft amount must stay at or above 0. With price 100 and soft 20, -80 passes (0)
        /// and -90 fails (-10).
        /// </summary>
        private bool ValidateAdjustment()
        {
            return _adjustment.CurrencyAmount > 0 || 0 <= ItemActModel.GetPrice() - Math.Abs(_adjustment.CurrencyAmount) - ItemActModel.GetSoftAmount();
        }

        string GetPriceTitle()
        {
            return _activityCode == "+" ? RS.TOTAL_REPLACE_PRICE : RS.TOTAL_REMOVE_PRICE;
        }

        public override void OnSketchSelectionChanged(List<int> newSelections)
        {
            // Computed before the null check, so a null list returns early without updating the
            // snapshot or calling the base.
            var selectionsChanged = _previousSketchSelections == null ||
                newSelections == null ||
                !_previousSketchSelections.SequenceEqual(newSelections);

            if (_previousSketchSelections == null || newSelections == null)
                return;

            _previousSketchSelections = newSelections;
            base.OnSketchSelectionChanged(newSelections);

            // While editing an existing item, a changed selection closes this screen through the
            // activity's back handling. Equal selections only refresh the snapshot.
            if (!EditViewModel.IsAdding && selectionsChanged)
            {
                ((SketchActivity)Activity).OnBackPressed();
            }
        }

        public void OnFocusChange(XactEditText sender, bool hasFocus)
        {
            // The adjustment listens for changes only while focused. When unfocused, the model
            // reloads that write its CurrencyAmount during other commits do not trigger
            // validation.
            if (sender == _adjustment)
            {
                _adjustment.SetChangeListener(hasFocus ? this : null);
            }

            // Losing focus is the commit point for every field. Enabled states are reapplied after
            // each focus change.
            if (!hasFocus)
            {
                UpdateFieldValue(sender);
            }

            UpdateEnabled();
        }

        public void OnChange(XactEditText sender)
        {
            if (sender == _adjustment)
            {
                // An invalid adjustment is clamped to minus (price - soft amount). With price 100
                // and soft 20 it becomes -80, which then passes validation.
                if (!ValidateAdjustment())
                {
                    // The listener is detached around the write so that setting the value does not
                    // call back into this method.
                    _adjustment.SetChangeListener(null);
                    _adjustment.CurrencyAmount = -1 * (ItemActModel.GetPrice() - ItemActModel.GetSoftAmount());
                    _adjustment.SetChangeListener(this);
                }
            }
        }

        public void OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            // Only Done commits the field and hides the keyboard. Other editor actions are
            // ignored.
            if (actionId == ImeAction.Done)
            {
                UpdateFieldValue(sender);
                UpdateEnabled();
                (Activity?.GetSystemService(Android.Content.Context.InputMethodService) as InputMethodManager)
                    ?.HideSoftInputFromWindow(View.WindowToken, 0);
            }
        }
    }
}
