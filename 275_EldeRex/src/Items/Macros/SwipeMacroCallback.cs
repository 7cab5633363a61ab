/*
 * Lets macro rows in a RecyclerView be swiped left, without removing the row. When the swipe
 * completes, the row snaps back to its place and fades in over 150 ms. Then the adapter rebinds
 * that row and the listener is told which macro was swiped. Only MacroViewHolder rows respond to
 * the gesture. Swipe drawing moves the row's MacroContainer rather than the whole item view.
 */
using System;

using Android.Animation;
using Android.Graphics;
using Android.Views.Animations;
using Android.Support.V7.Widget;
using Android.Support.V7.Widget.Helper;

namespace EldeRex.Items.Macros
{
	/// <summary>
	/// Swipe callback to handle removal of macros.
	/// </summary>
	public class SwipeMacroCallback : ItemTouchHelper.Callback
	{
		/// <summary>
		/// Called after the fade-in ends, with the holder's MacroName and IsUserMacro.
		/// </summary>
		public interface IOnMacroSwipedListener
		{
			void OnMacroSwiped(string macroCode, bool isUserMacro);
		}
		/// <summary>
		/// Adapts Java animator callbacks to a delegate; only the end of the animation is
		/// forwarded.
		/// </summary>
		private class MacroFadeAnimationListener : Java.Lang.Object, Animator.IAnimatorListener
		{
			public delegate void OnFadeAnimationEnd(MacroViewHolder macroViewHolder);

			private MacroViewHolder _macroViewHolder;
			private OnFadeAnimationEnd _onAnimationEnd;

			public MacroFadeAnimationListener(MacroViewHolder macroViewHolder, OnFadeAnimationEnd onAnimationEnd)
			{
				_macroViewHolder = macroViewHolder;
				_onAnimationEnd = onAnimationEnd;
			}

			public void OnAnimationCancel(Animator animation)
			{
				// no-op
			}

			public void OnAnimationEnd(Animator animation)
			{
				_onAnimationEnd?.Invoke(_macroViewHolder);
			}

			public void OnAnimationRepeat(Animator animation)
			{
				// no-op
			}

			public void OnAnimationStart(Animator animation)
			{
				// no-op
			}
		}

		private const string ProgressDialogTag = "ProgressDialog";
		private const string MacroErrorDialogTag = "ErrorDialog";

		private readonly RecyclerView.Adapter _adapter;

		private IOnMacroSwipedListener _swipedListener;

		/// <summary>
		/// Swipe is enabled for the whole list; GetMovementFlags narrows it to macro rows.
		/// </summary>
		public override bool IsItemViewSwipeEnabled { get { return true; } }

		public SwipeMacroCallback(RecyclerView.Adapter adapter, IOnMacroSwipedListener swipedListener)
		{
			_adapter = adapter;
			_swipedListener = swipedListener;
		}

		public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
		{
			if (viewHolder is MacroViewHolder)
			{
				// No drag directions and only the left swipe direction; other view holders get
				// zero flags and cannot be moved.
				return MakeMovementFlags(0, ItemTouchHelper.Left);
			}
			return MakeMovementFlags(0, 0);
		}

		/// <summary>
		/// Returning false declines every move, and GetMovementFlags enables no drag directions.
		/// </summary>
		public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
		{
			// This method is for row reordering, which we are not using.
			return false;
		}

		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
		{
			var macroViewHolder = viewHolder as MacroViewHolder;
			if (macroViewHolder == null)
			{
				return;
			}

			if (direction == ItemTouchHelper.Left)
			{
				// The container is put back at its place and made fully transparent. The alpha
				// animation from 0 to 1 then makes the row reappear instead of leaving the list.
				macroViewHolder.MacroContainer.TranslationX = 0;
				macroViewHolder.MacroContainer.Alpha = 0;
				ObjectAnimator alphaAnimator = ObjectAnimator.OfFloat(macroViewHolder.MacroContainer, "Alpha", new float[] { 0, 1 });
				alphaAnimator.SetInterpolator(new AccelerateDecelerateInterpolator());
				// The fade-in lasts 150 milliseconds; the swiped listener is called only when it
				// ends.
				alphaAnimator.SetDuration(150);
				alphaAnimator.AddListener(new MacroFadeAnimationListener(macroViewHolder, OnAddFadeAnimationEnd));
				alphaAnimator.Start();
			}
		}

		public override void OnChildDraw(Canvas cValue, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
		{
			var macroViewHolder = viewHolder as MacroViewHolder;
			if (macroViewHolder != null && actionState == ItemTouchHelper.ActionStateSwipe)
			{
				// Once OnSwiped has reset the container to 0, draws with isCurrentlyActive false
				// leave it there instead of applying dX. This keeps the row from sliding out
				// again.
				if (!(macroViewHolder.MacroContainer.TranslationX == 0 && !isCurrentlyActive))
				{
					macroViewHolder.MacroContainer.TranslationX = dX;
				}
			}
			else
			{
				// Non-macro rows and non-swipe actions use the default ItemTouchHelper drawing.
				base.OnChildDraw(cValue, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
			}
		}

		private void OnAddFadeAnimationEnd(MacroViewHolder macroViewHolder)
		{
			// Rebinding the row at its adapter position lets the adapter redraw it after the
			// swipe.
			_adapter.NotifyItemChanged(macroViewHolder.AdapterPosition);
			_swipedListener?.OnMacroSwiped(macroViewHolder.MacroName, macroViewHolder.IsUserMacro);
		}
	}
}
