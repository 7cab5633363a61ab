/*
 * Shows a grand total as a seek bar position between a minimum and a maximum amount, with two
 * arrow markers along the bar for an original estimate and a comparable-estimate average. Amounts
 * map to a 0–100 percent progress and back. The setters accept only non-negative values that
 * differ from the current one, and they redraw only what changed. Dragging the bar recomputes the
 * total and reports it through GrandTotalUpdated, while changes made in code do not raise it.
 * Arrow positions need the bar's measured width, so they are recalculated whenever the layout
 * changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using System;

namespace EldeRex.AndroidShared.Controls
{
    public class XactGrandTotalSlider : RelativeLayout, SeekBar.IOnSeekBarChangeListener, IDataEntryType
    {
        /// <summary>
        /// Called with the new amount only when the user drags the bar.
        /// </summary>
        public Action<double> GrandTotalUpdated { get; set; }

        private ImageView _origEstimateArrow;
        private ImageView _comparableEstimateArrow;
        private SeekBar _grandTotalSeekbar;

        private double _grandTotal;
        private double _origEstimate;
        private double _comparableEstimateAvg;
        private double _minAmount;
        private double _maxAmount;

        /// <summary>
        /// Keeps the inner seek bar's enabled state matched with this control's.
        /// </summary>
        public override bool Enabled
        {
            get => base.Enabled;
            set
            {
                _grandTotalSeekbar.Enabled = value;
                base.Enabled = value;
            }
        }

        public DataEntryType DataEntryType => DataEntryType.Touch;

        public XactGrandTotalSlider(Context context) : base(context)
        {
            Init(context);
        }

        public XactGrandTotalSlider(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        /// <summary>
        /// Moves the bar without raising GrandTotalUpdated. The percent is truncated, so 74.9
        /// becomes progress 74.
        /// </summary>
        public void SetGrandTotal(double grandTotal)
        {
            if (VerifyAndUpdateAmount(ref _grandTotal, grandTotal))
            {
                _grandTotalSeekbar.Progress = (int)CalculatePercent(_grandTotal);
            }
        }

        public void SetComparableEstimateAvg(double comparableEstimateAvg)
        {
            if (VerifyAndUpdateAmount(ref _comparableEstimateAvg, comparableEstimateAvg))
            {
                UpdateComparableEstimateAvgPosition();
            }
        }

        /// <summary>
        /// Updates all five amounts, then recalculates the bar and both arrows once if any of them
        /// changed; rejected or unchanged values leave their fields as they were.
        /// </summary>
        public void SetAllValues(double minAmount, double maxAmount, double grandTotal, double origEstimate, double comparableEstimateAvg)
        {
            bool needsCalculation = false;
            VerifyAndUpdateAmount(ref _minAmount, minAmount, ref needsCalculation);
            VerifyAndUpdateAmount(ref _maxAmount, maxAmount, ref needsCalculation);
            VerifyAndUpdateAmount(ref _grandTotal, grandTotal, ref needsCalculation);
            VerifyAndUpdateAmount(ref _origEstimate, origEstimate, ref needsCalculation);
            VerifyAndUpdateAmount(ref _comparableEstimateAvg, comparableEstimateAvg, ref needsCalculation);

            if (needsCalculation)
            {
                _grandTotalSeekbar.Progress = (int)CalculatePercent(_grandTotal);
                UpdateOrigEstimatePosition();
                UpdateComparableEstimateAvgPosition();
            }
        }

        private void Init(Context context)
        {
            View rootView = ((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService))
                .Inflate(Resource.Layout.grand_total_slider_content, this, true);
            _origEstimateArrow = rootView.FindViewById<ImageView>(Resource.Id.origEstimateArrow);
            _comparableEstimateArrow = rootView.FindViewById<ImageView>(Resource.Id.comparableEstimateArrow);
            _grandTotalSeekbar = rootView.FindViewById<SeekBar>(Resource.Id.grandTotalSeekbar);
            _grandTotalSeekbar.SetOnSeekBarChangeListener(this);
            // Raises the bar above the arrow images in the inflated layout so it is drawn over
            // them.
            _grandTotalSeekbar.BringToFront();
            SetSeekbarColor();
        }

        /// <summary>
        /// Tints the thumb and the progress layer with the app green. A StateListDrawable is tinted
        /// only through its current state's LayerDrawable, and other drawable types keep their
        /// progress color.
        /// </summary>
        private void SetSeekbarColor()
        {
            _grandTotalSeekbar.Thumb.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.xactBackgroundGreen)), PorterDuff.Mode.SrcIn);
            Drawable progressDrawable = _grandTotalSeekbar.ProgressDrawable;
            if (progressDrawable is LayerDrawable layerDrawable)
            {
                SetProgressLayerToGreen(layerDrawable);
            }
            else if (progressDrawable is StateListDrawable stateDrawable)
            {
                Drawable currDrawable = stateDrawable.Current;
                if (currDrawable is LayerDrawable currLayerDrawable)
                {
                    SetProgressLayerToGreen(currLayerDrawable);
                }
            }
        }

        private void SetProgressLayerToGreen(LayerDrawable layer)
        {
            Drawable dr = layer.FindDrawableByLayerId(Android.Resource.Id.Progress);
            dr?.SetColorFilter(new Color(ContextCompat.GetColor(Context, Resource.Color.xactBackgroundGreen)), PorterDuff.Mode.SrcIn);
        }

        /// <summary>
        /// Rejects negative amounts and values equal to the current one; returns true only when the
        /// field was changed.
        /// </summary>
        private bool VerifyAndUpdateAmount(ref double amount, double newAmount)
        {
            if (!amount.Equals(newAmount) && newAmount >= 0)
            {
                amount = newAmount;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Accumulating form used by SetAllValues: it sets the flag on a change and never clears
        /// it.
        /// </summary>
        private void VerifyAndUpdateAmount(ref double amount, double newAmount, ref bool calculationNeeded)
        {
            if (VerifyAndUpdateAmount(ref amount, newAmount))
            {
                calculationNeeded = true;
            }
        }

        /// <summary>
        /// Gives the percent of an amount between min and max, clamped to 0–100: min 1000, max 3000
        /// and amount 2500 give 75. Returns 0 when min equals max or max is 0, which also avoids
        /// dividing by zero.
        /// </summary>
        private double CalculatePercent(double amount)
        {
            if (_minAmount.Equals(_maxAmount) || _maxAmount.Equals(0))
            {
                return 0;
            }
            return Math.Max(0, Math.Min(100, (amount - _minAmount) / (_maxAmount - _minAmount) * 100));
        }

        /// <summary>
        /// Inverse of CalculatePercent, without clamping: progress 75 over a range of 1000–3000
        /// gives 2500.
        /// </summary>
        private double GetAmountFromSeekBarProgress(int progress)
        {
            return progress / 100.0 * (_maxAmount - _minAmount) + _minAmount;
        }

        private void UpdateOrigEstimatePosition()
        {
            UpdateArrowImageViewPosition(_origEstimateArrow, _origEstimate);
        }

        /// <summary>
        /// The arrow is hidden when the average is 0; negative values never reach the field.
        /// </summary>
        private void UpdateComparableEstimateAvgPosition()
        {
            if (_comparableEstimateAvg > 0)
            {
                _comparableEstimateArrow.Visibility = ViewStates.Visible;
                UpdateArrowImageViewPosition(_comparableEstimateArrow, _comparableEstimateAvg);
            }
            else
            {
                _comparableEstimateArrow.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Sets the arrow's left margin so its centre sits over the amount's spot on the track. A
        /// 500 px bar with 20 px padding on each side leaves a 460 px track, so 50% gives 230 + 20
        /// − 12 for a 24 px arrow, a margin of 238. Adding 0.5 rounds the track position to the
        /// nearest pixel. Does nothing before the bar has a width; OnLayout calls it again later.
        /// </summary>
        private void UpdateArrowImageViewPosition(ImageView arrow, double amount)
        {
            int seekBarWidth = _grandTotalSeekbar.Width;
            if (seekBarWidth > 0)
            {
                int seekbarPaddingLeft = _grandTotalSeekbar.PaddingLeft;
                seekBarWidth -= _grandTotalSeekbar.PaddingRight + seekbarPaddingLeft;

                float percent = (float)CalculatePercent(amount) /100;
                int offset = (int)(arrow.Width / 2.0f);
                int margin = (int)(seekBarWidth * percent + 0.5f) + seekbarPaddingLeft - offset;
                ViewGroup.MarginLayoutParams layoutParams = (ViewGroup.MarginLayoutParams)arrow.LayoutParameters;
                layoutParams.LeftMargin = margin;
                arrow.LayoutParameters = layoutParams;
            }
        }

        /// <summary>
        /// Only a changed layout repositions the arrows, because the track width they depend on is
        /// known only after layout.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);
            if (changed)
            {
                UpdateOrigEstimatePosition();
                UpdateComparableEstimateAvgPosition();
            }
        }

        /// <summary>
        /// Only user drags update the stored total and notify. Progress set by SetGrandTotal or
        /// SetAllValues arrives here with fromUser false.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            if (fromUser)
            {
                _grandTotal = GetAmountFromSeekBarProgress(progress);
                GrandTotalUpdated?.Invoke(_grandTotal);
            }
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }
    }
}
