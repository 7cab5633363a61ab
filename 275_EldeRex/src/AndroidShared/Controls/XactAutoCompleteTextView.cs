/*
 * Autocomplete field that filters at any text length, including empty, and reruns filtering on its
 * current text whenever it gains focus with an adapter set, so suggestions can appear before
 * anything is typed.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Support.V4.Content;
using Android.Support.V4.Widget;
using Android.Views.InputMethods;
using Android.Text;

namespace EldeRex.AndroidShared.Controls
{
	public class XactAutoCompleteTextView : Android.Support.V7.Widget.AppCompatAutoCompleteTextView
	{
		public XactAutoCompleteTextView(Context context) : base(context)
		{
		}

		public XactAutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public XactAutoCompleteTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		/// <summary>
		/// Returning true drops the minimum-length threshold, so an empty field still filters.
		/// </summary>
		public override bool EnoughToFilter()
		{
			return true;
		}

		protected override void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
		{
			base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);

			if (gainFocus && Adapter != null)
			{
				PerformFiltering(Text, 0);
			}
		}
	}
}
