/*
 * Shows the project's grand-total breakdown (labor, material, equipment, other, taxes, subtotals,
 * adjustment, deductible and grand total) next to an editable list of comparable estimates. The
 * hosting activity provides the model through IGrandTotalAdustmentModel in OnAttach. OnStart fills
 * the amounts and rebuilds one row per comparable estimate, and it skips both when there is no
 * model. Tapping the Add label or a row opens ComparableEstimateEditDialog. Its OnSave, OnDelete
 * and OnDismiss callbacks change the model first and then apply the same change to the row views.
 * Each row's Tag holds its index in the model's list, so row order and list order must stay in
 * step.
 */
using System.Collections.Generic;
using Android.Support.V4.App;

using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Shared.Project;
using Shared.Util;

using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;

namespace EldeRex.GrandTotal
{
    /// <summary>
    /// Also acts as the click handler for the Add label and every row, and as the dialog's
    /// listener.
    /// </summary>
    public class ComparableAndCalculationFragment : Fragment,
        View.IOnClickListener,
        ComparableEstimateEditDialog.IComparableEstimateDialogListener
    {
        /// <summary>
        /// Shared by the add, update and delete failure logs.
        /// </summary>
        private const string LogTag = "ComparableViewError";

        /// <summary>
        /// Caption views for the calculation table; their text is set by SetCalculationLabelText.
        /// </summary>
        private TextView _tvLaborLabel;
        private TextView _tvMaterialLabel;
        private TextView _tvEquipmentLabel;
        private TextView _tvOtherLabel;
        private TextView _tvTaxesLabel;
        private TextView _tvSubtotalBeforeAdjustmentLabel;
        private TextView _tvAdjustmentLabel;
        private TextView _tvSubtotalAfterAdjustmentLabel;
        private TextView _tvExcessDeductionLabel;
        private TextView _tvGrandTotalLabel;

        /// <summary>
        /// Value views for the calculation table, filled by LoadCalculations and partly by
        /// GrandTotalValueChanged.
        /// </summary>
        private TextView _tvLaborAmount;
        private TextView _tvMaterialAmount;
        private TextView _tvEquipmentAmount;
        private TextView _tvOtherAmount;
        private TextView _tvTaxesAmount;
        private TextView _tvSubtotalBeforeAdjustmentAmount;
        private TextView _tvAdjustmentAmount;
        private TextView _tvSubtotalAfterAdjustmentAmount;
        private TextView _tvExcessDeductionAmount;
        private TextView _tvGrandTotalAmount;

        /// <summary>
        /// Read once when the view is created, then reused to format every amount and row.
        /// </summary>
        private string _currencySymbol;

        /// <summary>
        /// Container of comparable rows; the child at position i is the row for estimate i in the
        /// model list.
        /// </summary>
        private LinearLayout _comparableSection;
        private TextView _comparableAdd;

        /// <summary>
        /// Set only when the host implements the interface, and cleared on detach; while null,
        /// OnStart does nothing.
        /// </summary>
        private IGrandTotalAdustmentModel _modelListener;

        /// <summary>
        /// Blocks a second dialog from quick repeated taps; set in OnClick and cleared when the
        /// dialog reports OnDismiss.
        /// </summary>
        private bool _isShowingDialog;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The instance is kept across configuration changes, so fields such as
            // _isShowingDialog survive. OnCreateView still runs again and binds fresh views.
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentGrandTotalAdjustments, container, false);

            SetSectionLabelText(Resource.Id.txtHdrComparableEstimated, Shared.Res.RS.GTA_COMPARABLE_ESTIMATES_BEFORE_EXCESS, view);
            SetSectionLabelText(Resource.Id.txtHdrCalculations, Shared.Res.RS.GTA_CALCULATIONS, view);

            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();

            _tvLaborLabel = (TextView)view.FindViewById(Resource.Id.txtCalcLaborLabel);
            _tvMaterialLabel = (TextView)view.FindViewById(Resource.Id.txtCalcMaterialLabel);
            _tvEquipmentLabel = (TextView)view.FindViewById(Resource.Id.txtCalcEquipmentLabel);
            _tvOtherLabel = (TextView)view.FindViewById(Resource.Id.txtCalcOtherLabel);
            _tvTaxesLabel = (TextView)view.FindViewById(Resource.Id.txtCalcTaxesLabel);
            _tvSubtotalBeforeAdjustmentLabel = (TextView)view.FindViewById(Resource.Id.txtCalcSubTotalLabel);
            _tvAdjustmentLabel = (TextView)view.FindViewById(Resource.Id.txtCalcAdjustmentLabel);
            _tvSubtotalAfterAdjustmentLabel = (TextView)view.FindViewById(Resource.Id.txtCalcSubTotal2Label);
            _tvExcessDeductionLabel = (TextView)view.FindViewById(Resource.Id.txtCalcDeductibleLabel);
            _tvGrandTotalLabel = (TextView)view.FindViewById(Resource.Id.txtCalcGrandTotalLabel);

            // Must come after the label views are found above, or their Text setters would hit
            // null references.
            SetCalculationLabelText();

            _tvLaborAmount = (TextView)view.FindViewById(Resource.Id.txtCalcLaborAmount);
            _tvMaterialAmount = (TextView)view.FindViewById(Resource.Id.txtCalcMaterialAmount);
            _tvEquipmentAmount = (TextView)view.FindViewById(Resource.Id.txtCalcEquipmentAmount);
            _tvOtherAmount = (TextView)view.FindViewById(Resource.Id.txtCalcOtherAmount);
            _tvTaxesAmount = (TextView)view.FindViewById(Resource.Id.txtCalcTaxesAmount);
            _tvSubtotalBeforeAdjustmentAmount = (TextView)view.FindViewById(Resource.Id.txtCalcSubTotalAmount);
            _tvAdjustmentAmount = (TextView)view.FindViewById(Resource.Id.txtCalcAdjustmentAmount);
            _tvSubtotalAfterAdjustmentAmount = (TextView)view.FindViewById(Resource.Id.txtCalcSubTotal2Amount);
            _tvExcessDeductionAmount = (TextView)view.FindViewById(Resource.Id.txtCalcDeductibleAmount);
            _tvGrandTotalAmount = (TextView)view.FindViewById(Resource.Id.txtCalcGranTotalAmount);

            _comparableSection = view.FindViewById<LinearLayout>(Resource.Id.layComparableEstimateSection);
            _comparableAdd = view.FindViewById<TextView>(Resource.Id.lblAddComparable);

            // With adjust rights the Add label is active and the comparable dividers are hidden.
            // Without them the whole comparable section and the calculation dividers are hidden,
            // leaving only the read-only totals.
            if (UserRightsUtil.CanAdjustGrandTotal)
            {
                _comparableAdd.Text = Shared.Res.RS.ADD;
                _comparableAdd.SetOnClickListener(this);

                view.FindViewById(Resource.Id.divComparableTop).Visibility = ViewStates.Gone;
                view.FindViewById(Resource.Id.divComparableBottom).Visibility = ViewStates.Gone;
            }
            else
            {
                view.FindViewById(Resource.Id.txtHdrComparableEstimated).Visibility = ViewStates.Gone;
                view.FindViewById(Resource.Id.lblAddComparable).Visibility = ViewStates.Gone;
                _comparableSection.Visibility = ViewStates.Gone;

                view.FindViewById(Resource.Id.divCalculationsTop).Visibility = ViewStates.Gone;
                view.FindViewById(Resource.Id.dvdCalculationsBottom).Visibility = ViewStates.Gone;
                view.FindViewById(Resource.Id.divCalculationsRight).Visibility = ViewStates.Gone;
            }

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // If the host does not implement the interface, the listener stays null and the
            // fragment shows no data.
            if (context is IGrandTotalAdustmentModel grandTotalModel)
            {
                _modelListener = grandTotalModel;
            }
        }

        public override void OnStart()
        {
            base.OnStart();

            // Runs after OnCreateView, so the views exist. Each start reloads the amounts and
            // rebuilds the rows from the model, which picks up changes made while the fragment was
            // stopped.
            if (_modelListener == null || _modelListener.GTAModel == null)
            {
                return;
            }

            LoadCalculations();

            CreateComparablesFromList();
        }

        public override void OnDetach()
        {
            base.OnDetach();

            // Drops the host reference so a detached fragment does not reach into an old activity.
            _modelListener = null;
        }

        /// <summary>
        /// Refreshes only the adjustment and the adjusted subtotal and leaves the other amounts as
        /// they are; without a model it returns quietly.
        /// </summary>
        public void GrandTotalValueChanged()
        {
            var gtaModel = _modelListener?.GTAModel;
            if (gtaModel is null) return;

            _tvAdjustmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Adjustment, _currencySymbol);
            _tvSubtotalAfterAdjustmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.SubtotalAfterAdjustment, _currencySymbol);
        }

        private void SetSectionLabelText(int resId, string displayText, View view)
        {
            view.FindViewById<XactSectionHeader>(resId).Text = displayText;
        }

        private void SetCalculationLabelText()
        {
            var gtaModel = _modelListener?.GTAModel;

            _tvLaborLabel.Text = Shared.Res.RS.GTA_LABOR;
            _tvMaterialLabel.Text = Shared.Res.RS.GTA_MATERIAL;
            _tvEquipmentLabel.Text = Shared.Res.RS.GTA_EQUIPMENT;
            _tvOtherLabel.Text = Shared.Res.RS.OTHER;
            _tvTaxesLabel.Text = Shared.Res.RS.GTA_TAXES;
            _tvSubtotalBeforeAdjustmentLabel.Text = Shared.Res.RS.GTA_SUBTOTAL_AFTER_TAXES;
            _tvAdjustmentLabel.Text = Shared.Res.RS.GTA_ADJUSTMENT;
            // With adjust rights this row reads as a plain subtotal; without them it reuses the
            // after-taxes caption.
            _tvSubtotalAfterAdjustmentLabel.Text = UserRightsUtil.CanAdjustGrandTotal ? Shared.Res.RS.GTA_SUBTOTAL : Shared.Res.RS.GTA_SUBTOTAL_AFTER_TAXES;
            _tvExcessDeductionLabel.Text = Shared.Res.RS.DEDUCTIBLE;
            _tvGrandTotalLabel.Text = Shared.Res.RS.GTA_GRAND_TOTAL;
        }

        /// <summary>
        /// Formats each model total with the cached currency symbol; without a model the amount
        /// views keep their previous text.
        /// </summary>
        private void LoadCalculations()
        {
            var gtaModel = _modelListener?.GTAModel;
            if (gtaModel is null) return;

            _tvLaborAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Labor, _currencySymbol);
            _tvMaterialAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Material, _currencySymbol);
            _tvEquipmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Equipment, _currencySymbol);
            _tvOtherAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Other, _currencySymbol);
            _tvTaxesAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Taxes, _currencySymbol);
            _tvSubtotalBeforeAdjustmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Subtotal, _currencySymbol);
            _tvAdjustmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Adjustment, _currencySymbol);
            _tvSubtotalAfterAdjustmentAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.SubtotalAfterAdjustment, _currencySymbol);
            _tvExcessDeductionAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.Excess, _currencySymbol);
            _tvGrandTotalAmount.Text = CurrencyUtil.GetFormattedCurrency(gtaModel.BaseGrandTotal, _currencySymbol);
        }

        /// <summary>
        /// A tag of -1 means a new estimate, so the name is null and the amount is NaN, which the
        /// dialog treats as empty. Any other tag indexes the model's comparable list directly.
        /// </summary>
        private void ShowComparableEstimateDialog(int callerTag)
        {
            var isEditing = callerTag > -1;
            var estimateName = isEditing
                ? _modelListener.GTAModel.GetComparableEstimates()[callerTag].EstimateName
                : null;
            var estimateAmount = isEditing
                ? _modelListener.GTAModel.GetComparableEstimates()[callerTag].EstimateAmount
                : double.NaN;

            var dialog = ComparableEstimateEditDialog.Create(callerTag, estimateName, estimateAmount);
            dialog.SetComparableEstimateDialogListener(this);
            // UniqueStringId is the fragment manager tag for this dialog.
            dialog.Show(FragmentManager, dialog.UniqueStringId);
        }

        /// <summary>
        /// The model is updated first, and the row is added only if the model reports success. The
        /// new row takes the last list index; for example, with two estimates the count becomes 3,
        /// so newIndex is 2 and the row's Tag is 2.
        /// </summary>
        private void AddComparableEstimate(string estimateName, double estimateAmount)
        {
            var gtaModel = _modelListener.GTAModel;
            if (gtaModel == null)
            {
                Log.Error(LogTag, "Failed to add comparable estimate");
                return;
            }

            var success = gtaModel.AddComparableEstimate(estimateName, estimateAmount);
            if (!success)
            {
                Log.Error(LogTag, "Failed to add comparable estimate");
                return;
            }

            var comparableEstimates = gtaModel.GetComparableEstimates();
            var newIndex = comparableEstimates.Count - 1;
            var comparableView = CreateComparableEstimateRow(comparableEstimates[newIndex], newIndex);
            _comparableSection.AddView(comparableView);

            // Hides the Add label once the list reaches MaxComparables.
            ShowAddButton(comparableEstimates.Count < gtaModel.MaxComparables);
        }

        /// <summary>
        /// Relies on view position matching list index, so the child at index is the row being
        /// edited. Only its two text views are rewritten, and its Tag stays the same.
        /// </summary>
        private void UpdateComparableEstimate(int index, string estimateName, double estimateAmount)
        {
            var gtaModel = _modelListener.GTAModel;
            if (gtaModel == null)
            {
                Log.Error(LogTag, "Failed to update comparable estimate");
                return;
            }

            var success = gtaModel.UpdateComparableEstimate(index, estimateName, estimateAmount);
            if (!success)
            {
                Log.Error(LogTag, "Failed to update comparable estimate");
                return;
            }

            var estimateRowView = _comparableSection.GetChildAt(index);
            estimateRowView.FindViewById<TextView>(Resource.Id.tvComparableEstimate).Text = estimateName;
            estimateRowView.FindViewById<TextView>(Resource.Id.tvComparableAmount).Text = CurrencyUtil.GetFormattedCurrency(estimateAmount, _currencySymbol);
        }

        /// <summary>
        /// The row is inflated without a parent; the caller adds it. Tag stores the list index that
        /// OnClick passes to the dialog.
        /// </summary>
        private View CreateComparableEstimateRow(ComparableEstimate estimate, int tag)
        {
            View estimateRowView = LayoutInflater.From(Activity).Inflate(Resource.Layout.RowComparableEstimate, null);
            estimateRowView.Tag = tag;
            estimateRowView.FindViewById<TextView>(Resource.Id.tvComparableEstimate).Text = estimate.EstimateName;
            estimateRowView.FindViewById<TextView>(Resource.Id.tvComparableAmount).Text = CurrencyUtil.GetFormattedCurrency(estimate.EstimateAmount, _currencySymbol);
            estimateRowView.SetOnClickListener(this);
            return estimateRowView;
        }

        /// <summary>
        /// Clears existing rows first so repeated OnStart calls do not duplicate them, even when
        /// the model is missing.
        /// </summary>
        private void CreateComparablesFromList()
        {
            ClearComparableEstimateViews();

            var gtaModel = _modelListener.GTAModel;
            if (gtaModel == null)
            {
                return;
            }

            List<ComparableEstimate> comparableEstimates = gtaModel.GetComparableEstimates();
            for (int i = 0; i < comparableEstimates.Count; i += 1)
            {
                View comparableView = CreateComparableEstimateRow(comparableEstimates[i], i);
                _comparableSection.AddView(comparableView);
            }

            ShowAddButton(comparableEstimates.Count < gtaModel.MaxComparables);
        }

        /// <summary>
        /// Removes the model entry first and the row only on success, so the views never drop a row
        /// the model still holds.
        /// </summary>
        private void RemoveComparableEstimate(int callerTag)
        {
            var gtaModel = _modelListener.GTAModel;
            if (gtaModel == null)
            {
                Log.Error(LogTag, "Failed to delete comparable estimate index " + callerTag);
                return;
            }

            var success = gtaModel.RemoveEstimateAt(callerTag);
            if (!success)
            {
                Log.Error(LogTag, "Failed to delete comparable estimate index " + callerTag);
                return;
            }

            // Later rows shift down by one. For example, with rows 0–3, removing 1 moves old rows
            // 2 and 3 to positions 1 and 2, and the loop below sets their tags to 1 and 2.
            _comparableSection.RemoveViewAt(callerTag);

            // Set the tags to correct index after the resync
            for (int i = callerTag; i < _comparableSection.ChildCount; i += 1)
            {
                _comparableSection.GetChildAt(i).Tag = i;
            }

            // Removing an estimate can bring the count back under the maximum, so the Add label
            // may reappear.
            ShowAddButton(gtaModel.GetComparableEstimates().Count < gtaModel.MaxComparables);
        }

        private void ClearComparableEstimateViews()
        {
            _comparableSection.RemoveAllViews();
        }

        /// <summary>
        /// Visible only when there is room for another estimate and the user has adjust rights.
        /// </summary>
        private void ShowAddButton(bool show)
        {
            // Hide comparable added views if we are at the max and user has
            // rights to see the comparable views
            _comparableAdd.Visibility = (show && UserRightsUtil.CanAdjustGrandTotal) ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// The Add label opens the dialog in add mode (-1); a row passes its Tag, unboxed to its
        /// index.
        /// </summary>
        public void OnClick(View v)
        {
            if (!_isShowingDialog)
            {
                _isShowingDialog = true;
                ShowComparableEstimateDialog(v == _comparableAdd ? -1 : (int)v.Tag);
            }
        }

        /// <summary>
        /// Negative tags come from add mode; others are indexes of existing estimates.
        /// </summary>
        public void OnSave(int callerTag, string comparableEstimateName, double comparableEstimateAmount)
        {
            if (callerTag < 0)
            {
                AddComparableEstimate(comparableEstimateName, comparableEstimateAmount);
            }
            else
            {
                UpdateComparableEstimate(callerTag, comparableEstimateName, comparableEstimateAmount);
            }
        }

        public void OnDelete(int callerTag)
        {
            RemoveComparableEstimate(callerTag);
        }

        /// <summary>
        /// Clears the guard so the next tap can open a dialog.
        /// </summary>
        public void OnDismiss()
        {
            _isShowingDialog = false;
        }
    }
}
