/*
 * A DrawerLayout that switches off the built-in scrim and paints its own over the content view.
 * Its opacity follows how far the most-open drawer is open, which is read by reflection in
 * ComputeScroll. Between FragmentChangeStarted and FragmentChangeEnded, the scrim does not fade as
 * a drawer closes. It animates towards the transparent_black colour and blocks taps until
 * RemoveScrim fades it out. When a removal animation ends or is cancelled, Initialize runs again
 * and hides the scrim.
 */
using Android.Content;
using Android.Animation;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Util;
using Android.Views;
using System;
using Jalterel.Core.Calculations;

namespace EldeRex.AndroidShared.Controls
{
	public class ProgressDrawerLayout : DrawerLayout, ValueAnimator.IAnimatorUpdateListener, Animator.IAnimatorListener
	{
		/// <summary>
		/// Scrim alpha for a fully open drawer; ComputeScroll scales it by the open fraction.
		/// </summary>
		private const int DefaultAlpha = 153;
		/// <summary>
		/// Starting length of the FragmentChangeStarted animation. FragmentChangeEnded replaces it
		/// with the measured length of the last fragment change.
		/// </summary>
		private const long DefaultAnimationBeforeScrimRemovalDuration = 1000;
		private const long DefaultScrimRemovalAnimationDuration = 300;

		private long _animationBeforeScrimRemovalDuration = DefaultAnimationBeforeScrimRemovalDuration;
		private bool _shouldDrawScrim;
		private float _previousDrawerOpenCloseAnimationFraction;
		private Paint _scrimPaint;
		private bool _changingFragments;
		private Java.Lang.Reflect.Field _onScreenField;
		private DateTime _timeFragmentChangeStarted;
		private ValueAnimator _scrimAnimation;

		public ProgressDrawerLayout(Context context) : base(context)
		{
			Initialize();
		}
		public ProgressDrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}
		public ProgressDrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// Resets the scrim to hidden with full default alpha and makes DrawerLayout's own scrim
		/// transparent, so only this class's scrim shows. It does not reset the measured
		/// pre-removal duration.
		/// </summary>
		private void Initialize()
		{
			_previousDrawerOpenCloseAnimationFraction = 0.0f;
			_shouldDrawScrim = false;
			_scrimPaint = new Paint()
			{
				Color = new Color((int)Color.Black)
				{
					A = DefaultAlpha
				}
			};
			_changingFragments = false;
			// Each drawer's open fraction lives in the private onScreen field, so it is read
			// through reflection.
			_onScreenField = Java.Lang.Class.FromType(typeof(DrawerLayout.LayoutParams)).GetDeclaredField("onScreen");
			_onScreenField.Accessible = true;
			SetScrimColor((int)Color.Transparent);
		}

		/// <summary>
		/// The scrim is drawn right after the content view, so it covers the content but stays
		/// under drawers drawn later.
		/// </summary>
		protected override bool DrawChild(Canvas canvas, View child, long drawingTime)
		{
			var result = base.DrawChild(canvas, child, drawingTime);
			if (_shouldDrawScrim && IsContentView(child))
			{
				canvas.DrawRect(0, 0, Width, Height, _scrimPaint);
			}
			return result;
		}

		public override void ComputeScroll()
		{
			base.ComputeScroll();

			// While a colour animation runs, it owns the paint colour, so the drawer-driven update
			// is skipped.
			if (_scrimAnimation?.IsRunning == true)
			{
				return;
			}

			var openedAmount = 0.0f;

			for (var i = 0; i < ChildCount; i++)
			{
				var childView = GetChildAt(i);
				var lp = (LayoutParams)childView.LayoutParameters;
				var onScreen = ((Java.Lang.Float)_onScreenField.Get(lp)).FloatValue();

				// Keeps the largest fraction over all children, from 0 when closed to 1 when fully
				// open.
				openedAmount = Math.Max(openedAmount, onScreen);
			}
			// During a fragment change the scrim holds the last fraction instead of fading as the
			// drawer closes.
			if (_changingFragments && openedAmount < _previousDrawerOpenCloseAnimationFraction)
			{
				openedAmount = _previousDrawerOpenCloseAnimationFraction;
			}
			_shouldDrawScrim = !SysMath.IsZero(openedAmount);
			// Example: a fraction of 0.5 gives alpha 153 * 0.5 = 76.5, which is truncated to 76.
			_scrimPaint.Color = new Color((int)_scrimPaint.Color)
			{
				A = (byte)(DefaultAlpha * openedAmount)
			};
			_previousDrawerOpenCloseAnimationFraction = openedAmount;
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
			// Consumes a down touch while the scrim shows during a fragment change, so the content
			// beneath cannot be tapped.
			return base.OnInterceptTouchEvent(ev) || ev.Action == MotionEventActions.Down && _shouldDrawScrim && _changingFragments;
		}

		/// <summary>
		/// Animates from the current scrim colour to the transparent_black resource colour, keeping
		/// the current alpha. No end listener is passed, so when this animation finishes the scrim
		/// stays in place.
		/// </summary>
		public void FragmentChangeStarted()
		{
			_changingFragments = true;
			_timeFragmentChangeStarted = DateTime.Now;

			var transparent = _scrimPaint.Color;
			var fullAlpha = new Color(ContextCompat.GetColor(Context, Resource.Color.transparent_black))
			{
				A = _scrimPaint.Color.A
			};

			StartScrimColorAnimation(transparent, fullAlpha, _animationBeforeScrimRemovalDuration, null, this);
		}

		public void FragmentChangeEnded(long delay = 0)
		{
			if (!_changingFragments)
			{
				return;
			}

			// Stores how long this change took as the next FragmentChangeStarted duration, for
			// example 450 ms elapsed gives 450.
			if (_timeFragmentChangeStarted != DateTime.MinValue)
			{
				_animationBeforeScrimRemovalDuration = (long)(DateTime.Now - _timeFragmentChangeStarted).TotalMilliseconds;
			}

			RemoveScrim(true, delay);
		}

		/// <summary>
		/// The animated path fades to transparent over 300 ms after the delay, then OnAnimationEnd
		/// resets the state. The other path resets it at once.
		/// </summary>
		public void RemoveScrim(bool animate, long delay = 0)
		{
			if (animate)
			{
				StartScrimColorAnimation(_scrimPaint.Color, Color.Transparent, DefaultScrimRemovalAnimationDuration, this, this, delay);
			}
			else
			{
				Initialize();
			}
		}

		/// <summary>
		/// The content view is the child whose layout gravity is NoGravity, while drawers carry a
		/// gravity.
		/// </summary>
		bool IsContentView(View child)
		{
			return ((LayoutParams)child.LayoutParameters).Gravity == (int)GravityFlags.NoGravity;
		}

		private void StartScrimColorAnimation(Color fromColor, Color toColor, long durationMilliseconds, Animator.IAnimatorListener animatorListener, ValueAnimator.IAnimatorUpdateListener updateListener, long delay = 0)
		{
			// Listeners are detached before Cancel, so cancelling the old animation does not reach
			// OnAnimationCancel and reset the scrim.
			if (_scrimAnimation != null)
			{
				_scrimAnimation.RemoveAllListeners();
				_scrimAnimation.RemoveAllUpdateListeners();
				
				_scrimAnimation.Cancel();
			}
			// Animates the Paint's color property, interpolating in ARGB.
			_scrimAnimation = ObjectAnimator.OfArgb(_scrimPaint, "color", (int)fromColor, (int)toColor);
			_scrimAnimation.SetDuration(durationMilliseconds);
			_scrimAnimation.StartDelay = delay;
			if (animatorListener != null)
			{
				_scrimAnimation.AddListener(animatorListener);
			}
			if (updateListener != null)
			{
				_scrimAnimation.AddUpdateListener(updateListener);
			}
			_scrimAnimation.Start();
		}

		/// <summary>
		/// Each frame triggers a redraw so DrawChild paints the new colour.
		/// </summary>
		public void OnAnimationUpdate(ValueAnimator animation)
		{
			Invalidate();
		}

		/// <summary>
		/// Only animations started by RemoveScrim have this class as listener, so only they reset
		/// the state here.
		/// </summary>
		public void OnAnimationCancel(Animator animation)
		{
			Initialize();
		}

		public void OnAnimationEnd(Animator animation)
		{
			Initialize();
		}

		public void OnAnimationRepeat(Animator animation)
		{
		}

		public void OnAnimationStart(Animator animation)
		{
		}
	}
}
