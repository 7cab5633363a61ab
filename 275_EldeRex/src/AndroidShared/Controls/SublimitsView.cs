/*
 * A compound view that shows a sublimits caption and a text line listing sublimit names. Every
 * constructor inflates the layout and keeps the text view, which SetSublimits fills later.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Shared;
using Shared.Project;
using System.Collections.Generic;
using System.Linq;
using Res = Shared.Res;

namespace EldeRex.AndroidShared.Controls
{
	public class SublimitsView : RelativeLayout
	{
		TextView _text;

		public SublimitsView(Context context) : base(context)
		{
			Initialize();
		}

		public SublimitsView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize();
		}

		public SublimitsView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize();
		}

		/// <summary>
		/// Names are joined with a comma and a space, so A and B give "A, B". A null or empty
		/// sequence shows Res.RS.NONE.
		/// </summary>
		public void SetSublimits(IEnumerable<SubLimitModel> sublimits)
		{
			if (sublimits != null && sublimits.Any())
			{
				_text.Text = string.Join(", ", sublimits.Select(x => x.Name));
			}
			else
			{
				_text.Text = Res.RS.NONE;
			}
		}

		void Initialize()
		{
			var view = (LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService);
			// Attaches the inflated layout to this view. The returned view is used to find the
			// caption and text views.
			var actionbar = view.Inflate(Resource.Layout.SubLimitView, this, true);

			actionbar.FindViewById<TextView>(Resource.Id.title).Text = Res.RS.SUBLIMITS;
			_text = actionbar.FindViewById<TextView>(Resource.Id.text);
		}
	}
}
