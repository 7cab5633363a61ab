/*
 * Adapts BottomSheetBehavior's callback to a plain delegate. Each state change is forwarded as its
 * int state, and slide offsets are ignored.
 */
using System;
using Android.Support.Design.Widget;
using Android.Views;

namespace EldeRex.Items.Suggested
{
    public class SuggestedItemsBottomSheetCallback : BottomSheetBehavior.BottomSheetCallback
    {
        readonly Action<int> _stateChanged;

        public SuggestedItemsBottomSheetCallback(Action<int> stateChanged)
        {
            _stateChanged = stateChanged;
        }

        public override void OnSlide(View bottomSheet, float slideOffset)
        {
        }

        public override void OnStateChanged(View bottomSheet, int newState)
        {
            _stateChanged?.Invoke(newState);
        }
    }
}
