using Android.Animation;
using Android.Support.Design.Widget;
using Java.Lang;
using System;

namespace EldeRex.AndroidShared.Utilities
{
    /// <summary>
    /// Moves the button with an animator that supplies integer Y values.
    /// </summary>
    public class FabVerticalAnimator : Java.Lang.Object, ValueAnimator.IAnimatorUpdateListener
    {
        private readonly FloatingActionButton _fab;

        private readonly float _originalY;

        private readonly float _maxYDifference;

        public FabVerticalAnimator(FloatingActionButton fab, float maxYDifference = 110)
        {
            _fab = fab;

            _originalY = fab.GetY();

            _maxYDifference = maxYDifference;
        }

        public void OnAnimationUpdate(ValueAnimator animation)
        {
            // The cast assumes an int animator, which fails with ValueAnimator.OfFloat.
            var val = (int)animation.AnimatedValue;

            var yDiff = _originalY - val;

            //This fix is for keyboards with predictive text suggestion, where the app occasionally moves the fab 10 points
            //above it's normal position. This is a workaround and not a fix for the overall issue.
            if (System.Math.Abs(yDiff) <= _maxYDifference)
            {
                //Buttons should not trump the control set bar when moving up
                if (_originalY >= val) 
                {
                    _fab.SetY((int)animation.AnimatedValue);
                }
            }
        }
    }
}
