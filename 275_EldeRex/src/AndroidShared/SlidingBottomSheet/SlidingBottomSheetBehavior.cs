using Android.Support.Design.Widget;
using Android.Views;

namespace EldeRex.AndroidShared.SlidingBottomSheet
{
    /// <summary>
    /// The details drawer's bottom-sheet behaviour (collapsed, half expanded, expanded). Setting
    /// State tells the sheet's callback of the change, as the media activities expect.
    /// </summary>
    public class SlidingBottomSheetBehavior : CoordinatorLayout.Behavior
    {
        public const int StateDragging = 1;
        public const int StateSettling = 2;
        public const int StateExpanded = 3;
        public const int StateCollapsed = 4;
        public const int StateHidden = 5;
        public const int StateHalfExpanded = 6;

        int _state = StateCollapsed;
        SlidingSheetCallback _callback;
        View _sheet;

        /// <summary>The behaviour of the sheet view, attached to its layout params when it has none yet.</summary>
        public static SlidingBottomSheetBehavior From(View view)
        {
            var layoutParams = view.LayoutParameters as CoordinatorLayout.LayoutParams;
            var behavior = layoutParams?.Behavior as SlidingBottomSheetBehavior;
            if (behavior == null)
            {
                behavior = new SlidingBottomSheetBehavior();
                if (layoutParams != null)
                    layoutParams.Behavior = behavior;
            }
            behavior._sheet = view;
            return behavior;
        }

        public int State
        {
            get => _state;
            set
            {
                if (_state == value)
                    return;
                _state = value;
                if (_sheet != null)
                    _callback?.OnStateChanged(_sheet, value);
            }
        }

        public void SetSlidingSheetCallback(SlidingSheetCallback callback) => _callback = callback;

        public abstract class SlidingSheetCallback : Java.Lang.Object
        {
            public abstract void OnSlide(View bottomSheet, float slideOffset);
            public abstract void OnStateChanged(View bottomSheet, int newState);
        }
    }
}
