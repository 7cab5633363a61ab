/*
 * Sets a view's visibility from a flag and returns that same flag, so the call can be used inline
 * in conditions.
 */
using Android.Views;

namespace EldeRex.AndroidShared.Utilities
{
	public static class ViewExtensions
	{
		public static bool SetVisibleOrGone(this View view, bool isVisible)
		{
			view.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone;

			return isVisible;
		}

		/// <summary>
		/// Invisible still reserves the view's layout space, unlike Gone.
		/// </summary>
		public static bool SetVisibleOrInvisible(this View view, bool isVisible)
		{
			view.Visibility = isVisible ? ViewStates.Visible : ViewStates.Invisible;

			return isVisible;
		}
	}
}
