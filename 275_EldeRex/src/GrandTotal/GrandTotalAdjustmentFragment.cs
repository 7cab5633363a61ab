/*
 * Shows and edits the adjusted grand total through an amount field, a percent field, a slider, and
 * plus and minus buttons that step by 50. It gets the model from the host context in OnAttach and
 * fills the views from it in OnStart. Each input handler writes the new value to the model, tells
 * the host through IOnGrandTotalChangedListener, and then updates the other inputs from the
 * model's result. Tolerances of 0.01 on amounts and 0.5 on percents stop those updates from
 * echoing back into the model. The host drives enabling, disabling and button alpha from the
 * bottom-sheet state, and receives taps through OnGrandTotalClick and OnPeakClick.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Shared.Project;
using Shared.Res;
using Shared.Util;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Controls;
using Java.Lang;

namespace EldeRex.GrandTotal
{
    public class GrandTotalAdjustmentFragment : Fragment, View.IOnClickListener, View.IOnFocusChangeListener, Android.Text.ITextWatcher, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Implemented by the hosting activity, which relays the change to its other fragment.
        /// </summary>
        public interface IOnGrandTotalChangedListener
        {
            void OnGrandTotalChanged();
        }

        private ImageView _expandCollapseArrow;
        private ImageView _decrementTotal;
        private ImageView _incrementTotal;
        private EditText _grandTotal;
        private XactEditPercent _percentAdjusted;
        /// <summary>
        /// Obtained from the host in OnAttach and cleared in OnDetach; handlers reached after that
        /// point would fail on it.
        /// </summary>
        private IGrandTotalAdustmentModel _modelListener;
        private IOnGrandTotalChangedListener _grandTotalChangedListener;
        private TextView _originalEstimate;
        private TextView _comparableEstimateAvg;
        private XactGrandTotalSlider _grandTotalSlider;
        private TextView _household;
        private TextView _contractor;
        private string _currencySymbol;

        /// <summary>
        /// Step applied by the plus and minus buttons, in currency units.
        /// </summary>
        private const int IncrementAmount = 50;
        private const int MinPercentageAdjusted = -100;
        /// <summary>
        /// The upper bound is int.MaxValue, so in practice there is no upper percent limit.
        /// </summary>
        private const int MaxPercentageAdjusted = int.MaxValue;

        /// <summary>
        /// Called when grand total is clicked. Will be ignored if it is null
        /// </summary>
        public Action<View> OnGrandTotalClick { get; set; }

        /// <summary>
        /// Called when peak down/up is clicked. Will be ignored if it is null
        /// </summary>
        public Action<View> OnPeakClick { get; set; }

        /// <summary>
        /// The frame, the amount field and both buttons all use this fragment as their click
        /// listener, so OnClick tells them apart by view.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.GrandTotalAdjustment, container, false);

            // Read once per view creation and used both to format values and to parse the typed
            // text.
            _currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();

            view.FindViewById(Resource.Id.AdjustedGrandTotalFrame).SetOnClickListener(this);
            _decrementTotal = view.FindViewById<ImageView>(Resource.Id.GrandTotalDecrement);
            _decrementTotal.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.Xact_FloodsightAction)));
            _decrementTotal.SetOnClickListener(this);
            _incrementTotal = view.FindViewById<ImageView>(Resource.Id.GrandTotalIncrement);
            _incrementTotal.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.Xact_FloodsightAction)));
            _incrementTotal.SetOnClickListener(this);
            _expandCollapseArrow = view.FindViewById<ImageView>(Resource.Id.expand_collapse_arrow);
            _grandTotal = view.FindViewById<EditText>(Resource.Id.AdjustedGrandTotal);
            _grandTotal.SetOnEditorActionListener(this);
            _grandTotal.SetOnClickListener(this);
            _percentAdjusted = view.FindViewById<XactEditPercent>(Resource.Id.PercentAdjusted);
            // Focus changes on the percent field go to the XactEditPercent overload of
            // OnFocusChange below.
            _percentAdjusted.OnPercentFocusChange = OnFocusChange;
            _percentAdjusted.MinPercentage = MinPercentageAdjusted;
            _percentAdjusted.MaxPercentage = MaxPercentageAdjusted;
            _originalEstimate = view.FindViewById<TextView>(Resource.Id.BaseGrandTotal);
            _comparableEstimateAvg = view.FindViewById<TextView>(Resource.Id.ComparableEstimatesAvg);
            _grandTotalSlider = view.FindViewById<XactGrandTotalSlider>(Resource.Id.GrandTotalSlider);
            _grandTotalSlider.GrandTotalUpdated = GrandTotalSliderUpdated;
            _household = view.FindViewById<TextView>(Resource.Id.HouseholdGrandTotal);
            _contractor = view.FindViewById<TextView>(Resource.Id.ContractorGrandTotal);

            LocalizeLabels(view);

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Either listener stays null when the host does not implement its interface.
            if (context is IGrandTotalAdustmentModel listener)
            {
                _modelListener = listener;
            }

            _grandTotalChangedListener = context as IOnGrandTotalChangedListener;
        }

        public override void OnStart()
        {
            base.OnStart();

            // The comparable-average callback is set only while the fragment is started. It is
            // assigned rather than added, so it replaces any earlier handler on the model.
            if (_modelListener != null && _modelListener.GTAModel != null)
            {
                _modelListener.GTAModel.ComparableAverageChanged = ComparableAverageChanged;
                InitFromModel();
            }
        }

        public override void OnStop()
        {
            base.OnStop();

            if (_modelListener != null && _modelListener.GTAModel != null)
            {
                _modelListener.GTAModel.ComparableAverageChanged = null;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _modelListener = null;
        }

        /// <summary>
        /// The views are filled before the text and percent listeners are attached at the end, so
        /// on the first start the initial values do not run the update handlers.
        /// </summary>
        private void InitFromModel()
        {
            GrandTotalAdjustmentModel grandTotalModel = _modelListener.GTAModel;
            _grandTotal.Text = grandTotalModel.AdjustedGrandTotal.GetFormattedCurrency(_currencySymbol, 2);

            if (UserRightsUtil.CanAdjustGrandTotal)
            {
                double homedowner = grandTotalModel.HomeownerTotal;
                double contractor = grandTotalModel.ContractorTotal;

                _percentAdjusted.Percentage = grandTotalModel.PercentAdjusted;
                _originalEstimate.Text = grandTotalModel.BaseGrandTotal.GetFormattedCurrency(_currencySymbol, 2);
                _comparableEstimateAvg.Text = grandTotalModel.ComparableAverage.GetFormattedCurrency(_currencySymbol, 2);
                _grandTotalSlider.SetAllValues(grandTotalModel.HomeownerTotal, grandTotalModel.ContractorTotal, grandTotalModel.AdjustedGrandTotal,
                                               grandTotalModel.BaseGrandTotal, grandTotalModel.ComparableAverage);
                _household.Text = homedowner.GetFormattedCurrency(_currencySymbol, 2);
                _contractor.Text = contractor.GetFormattedCurrency(_currencySymbol, 2);

                // The slider is only enabled when the homeowner and contractor totals differ.
                if (homedowner != contractor)
                {
                    _grandTotalSlider.Enabled = true;
                }
                else
                {
                    _grandTotalSlider.Enabled = false;
                }

                _percentAdjusted.OnPercentTextChanged = OnTextChange;
                _grandTotal.AddTextChangedListener(this);

            }
        }

        /// <summary>
        /// Ignores moves within a cent of the model's value; for example, 1000.004 against 1000.00
        /// does nothing. The slider itself is not written back.
        /// </summary>
        private void GrandTotalSliderUpdated(double grandTotal)
        {
            if (System.Math.Abs(grandTotal - _modelListener.GTAModel.AdjustedGrandTotal) > 0.01)
            {
                _modelListener.GTAModel.SetAdjustedGrandTotalAmt(grandTotal);
                _grandTotalChangedListener?.OnGrandTotalChanged();

                // Setting the text fires OnTextChanged and so GrandTotalUpdated, which returns
                // without changes when the parsed value is within 0.01 of the model.
                _grandTotal.Text = CurrencyUtil.ToString(_modelListener.GTAModel.AdjustedGrandTotal);
                _percentAdjusted.Percentage = _modelListener.GTAModel.PercentAdjusted;
            }
        }

        private void PercentAdjustedUpdated(double percentage)
        {
            // The field shows whole percents, so the rounded value it echoes back after the model
            // sets it (at most half a point off) is ignored, while a newly typed percent applies.
            if (System.Math.Abs(percentage - _modelListener.GTAModel.PercentAdjusted) > 0.5)
            {
                // The model is updated first, so the host, the slider and the text all see the
                // model's result rather than the raw percent.
                _modelListener.GTAModel.SetAdjustedGrandTotalPercent(percentage);
                _grandTotalChangedListener?.OnGrandTotalChanged();
                _grandTotalSlider.SetGrandTotal(_modelListener.GTAModel.AdjustedGrandTotal);
                _grandTotal.Text = CurrencyUtil.ToString(_modelListener.GTAModel.AdjustedGrandTotal);
            }
        }

        /// <summary>
        /// Used for typed text and the plus and minus buttons. It updates the slider and percent
        /// but not the amount text, so what the user is typing is not overwritten.
        /// </summary>
        private void GrandTotalUpdated(double grandTotal)
        {
            if (System.Math.Abs(grandTotal - _modelListener.GTAModel.AdjustedGrandTotal) > 0.01)
            {
                _modelListener.GTAModel.SetAdjustedGrandTotalAmt(grandTotal);
                _grandTotalChangedListener?.OnGrandTotalChanged();

                _grandTotalSlider.SetGrandTotal(_modelListener.GTAModel.AdjustedGrandTotal);
                _percentAdjusted.Percentage = _modelListener.GTAModel.PercentAdjusted;
            }
        }

        private void LocalizeLabels(View view)
        {
            view.FindViewById<TextView>(Resource.Id.AdjustedGrandTotalLabel).Text = RS.GTA_GRAND_TOTAL;
            view.FindViewById<TextView>(Resource.Id.BaseGrandTotalLabel).Text = RS.ORIGINAL_ESTIMATE;
            view.FindViewById<TextView>(Resource.Id.ComparableEstimatesAvgLabel).Text = RS.GTA_COMPARABLE_ESTIMATES;
            view.FindViewById<TextView>(Resource.Id.HouseholdGTALabel).Text = RS.GTA_HOUSEHOLD;
            view.FindViewById<TextView>(Resource.Id.ContractorGTALabel).Text = RS.CONTRACTOR;
            view.FindViewById<TextView>(Resource.Id.PercentDiffLabel).Text = RS.GTA_PERCENT_ADJUSTED;
        }

        private void ComparableAverageChanged()
        {
            // Guards against a model callback that arrives after OnDetach has cleared the
            // listener.
            if (_modelListener != null)
            {
                double comparableEstimateAvg = _modelListener.GTAModel.ComparableAverage;
                _comparableEstimateAvg.Text = CurrencyUtil.ToString(comparableEstimateAvg);
                _grandTotalSlider.SetComparableEstimateAvg(comparableEstimateAvg);
            }
        }

        public void OnClick(View v)
        {
            if (v.Id == Resource.Id.AdjustedGrandTotalFrame)
            {
                OnPeakClick?.Invoke(v);
            }
            else if (v == _grandTotal)
            {
                OnGrandTotalClick?.Invoke(v);
                // While the sheet is collapsed the field is not focusable, so after the host
                // handles the click the field is enabled and focused directly.
                if (!v.Focusable)
                {
                    EnableGrandTotal();
                    _grandTotal.RequestFocus();
                }
            }
            else
            {
                // Steps from the parsed on-screen text rather than the model: a field showing
                // 1,000.00 with the plus button gives 1,050. The text is then reformatted, because
                // GrandTotalUpdated leaves it alone.
                double incOrDec = (v == _incrementTotal) ? IncrementAmount : -IncrementAmount;
                GrandTotalUpdated(CurrencyUtil.DoubleValueOf(_grandTotal.Text, _currencySymbol) + incOrDec);
                _grandTotal.Text = _modelListener.GTAModel.AdjustedGrandTotal.GetFormattedCurrency(_currencySymbol, 2);
            }
        }

        /// <summary>
        /// Called when the sheet collapses: the arrow points up, the amount field cannot take
        /// focus, and the buttons ignore taps.
        /// </summary>
        public void DisableGrandTotal()
        {
            _expandCollapseArrow.SetImageResource(Resource.Drawable.ExpandUpArrow);

            _grandTotal.Focusable = false;
            _grandTotal.FocusableInTouchMode = false;
            _decrementTotal.Clickable = false;
            _incrementTotal.Clickable = false;
        }

        /// <summary>
        /// Also registers this fragment as the amount field's focus listener, which
        /// DisableGrandTotal leaves in place.
        /// </summary>
        public void EnableGrandTotal()
        {
            _expandCollapseArrow.SetImageResource(Resource.Drawable.ExpandDownArrow);

            _grandTotal.Focusable = true;
            _grandTotal.FocusableInTouchMode = true;
            _grandTotal.OnFocusChangeListener = this;
            _decrementTotal.Clickable = true;
            _incrementTotal.Clickable = true;
        }

        /// <summary>
        /// offset comes from the sheet's slide: 0 makes the buttons invisible and 1 makes them
        /// fully opaque.
        /// </summary>
        public void SetDecrementIncrementAlpha(float offset)
        {
            _decrementTotal.Alpha = offset;
            _incrementTotal.Alpha = offset;
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            var inputMethodManager = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
            if (hasFocus)
            {
                inputMethodManager.ShowSoftInput(v, ShowFlags.Forced);
                // With no model listener the lifted comparison is false. A total of 0.001 or less
                // clears the field to just the currency symbol so typing starts after it.
                if (_modelListener?.GTAModel.AdjustedGrandTotal <= 0.001)
                {
                    _grandTotal.Text = _currencySymbol;
                }
                _grandTotal.SetSelection(_grandTotal.Text.Length);
            }
            else
            {
                // On focus loss the keyboard is hidden and the field is reformatted to two
                // decimals from the model.
                inputMethodManager.HideSoftInputFromWindow(v.WindowToken, HideSoftInputFlags.None);
                if (_modelListener?.GTAModel != null)
                {
                    _grandTotal.Text = _modelListener.GTAModel.AdjustedGrandTotal.GetFormattedCurrency(_currencySymbol, 2);
                }
            }
        }

        public void AfterTextChanged(Android.Text.IEditable s)
        {
            // Not needed
        }

        public void BeforeTextChanged(ICharSequence s, int start, int count, int after)
        {
            // Not needed
        }

        public void OnTextChanged(ICharSequence s, int start, int before, int count)
        {
            // Each keystroke parses the whole field and pushes the value to the model, subject to
            // the 0.01 tolerance.
            GrandTotalUpdated(CurrencyUtil.DoubleValueOf(s.ToString(), _currencySymbol));
        }

        public bool OnEditorAction(TextView v, ImeAction actionId, KeyEvent e)
        {
            // Done reformats the field from the model; returning false leaves the editor's default
            // handling of the action in place.
            if (actionId == ImeAction.Done)
            { 
                if (_modelListener?.GTAModel != null)
                {
                    _grandTotal.Text = _modelListener.GTAModel.AdjustedGrandTotal.GetFormattedCurrency(_currencySymbol, 2);
                }
            }
            return false;
        }

        public void OnFocusChange(XactEditPercent sender, bool hasFocus)
        {
            // Percent edits are committed again when the percent field loses focus, in addition to
            // the per-change updates.
            if (sender == _percentAdjusted && !hasFocus)
            {
                PercentAdjustedUpdated(_percentAdjusted.Percentage);
            }
        }

        public void OnTextChange(XactEditPercent sender, double percentage)
        {
            // Runs for each change to the percent text once InitFromModel has attached this
            // handler.
            if (sender == _percentAdjusted)
            {
                PercentAdjustedUpdated(percentage);
            }
        }
    }
}
