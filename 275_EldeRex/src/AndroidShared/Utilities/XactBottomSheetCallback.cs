/*
 * Forwards the sliding sheet's slide offsets and state changes to the delegates given at
 * construction; a null delegate makes that event a no-op.
 */
using System;
using Android.Views;
using EldeRex.AndroidShared.SlidingBottomSheet;


namespace EldeRex.AndroidShared.Utilities
{
    public class XactBottomSheetCallback : SlidingBottomSheetBehavior.SlidingSheetCallback
    {
        readonly Action<View, float> _onSlide;
        readonly Action<View, int> _onStateChanged;

        /// <summary>
        /// Leaves both delegates null, so every event is ignored.
        /// </summary>
        private XactBottomSheetCallback() { }

        public XactBottomSheetCallback(Action<View, float> onSlide, Action<View, int> onStateChanged)
        {
            _onSlide = onSlide;
            _onStateChanged = onStateChanged;
        }

        public override void OnSlide(View bottomSheet, float slideOffset) => _onSlide?.Invoke(bottomSheet, slideOffset);

        public override void OnStateChanged(View bottomSheet, int newState) => _onStateChanged?.Invoke(bottomSheet, newState);
    }
}
