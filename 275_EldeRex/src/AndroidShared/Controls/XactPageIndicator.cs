/*
 * Draws a row of non-clickable radio-button dots that follows the page shown in a ViewPager.
 * SetViewPager subscribes to page changes and SetRange builds one dot per page in [min, max), so a
 * pager with an adapter must be set before SetRange or no dots are created. Dot size and spacing
 * come from XML attributes, falling back to dimension resources.
 */
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
	public class XactPageIndicator : XactControl
	{
		ViewPager _pager;
		RadioGroup _radioGroup;
		RadioButton[] _indicators;
		int _indicatorMarginHorizontal;
		int _indicatorSize;
		/// <summary>
		/// Pager position shown by the first dot; page positions are shifted by it to get a dot
		/// index.
		/// </summary>
		int _min;

		public override DataEntryType DataEntryType => DataEntryType.None;

		public XactPageIndicator(Context context) : base(context)
		{
			Initialize(null);
		}

		public XactPageIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(attrs);
		}

		public XactPageIndicator(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(attrs);
		}

		private void Initialize(IAttributeSet attrs)
		{
			var defaultMarginHorizontal = Resources.GetDimensionPixelSize(Resource.Dimension.indicator_default_margin_horizontal);
			var defaultSize = Resources.GetDimensionPixelSize(Resource.Dimension.indicator_default_size);

			var a = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactPageIndicator);

			_indicatorMarginHorizontal = a.GetDimensionPixelSize(Resource.Styleable.XactPageIndicator_indicator_margin_horizontal, defaultMarginHorizontal);
			_indicatorSize = a.GetDimensionPixelSize(Resource.Styleable.XactPageIndicator_indicator_size, defaultSize);

			a.Recycle();

			var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.XactPageIndicator, this, true);
			_radioGroup = (RadioGroup)GetChildAt(0);
		}

		private void SetSelectedIndicator(int idx)
		{
			// Indexes outside the dots, such as pages outside the set range, leave the current dot
			// checked.
			if (_indicators != null && idx < _indicators.Count() && idx >= 0)
			{
				_indicators[idx].Checked = true;
			}
		}

		/// <summary>
		/// The radio glyph is hidden and clicks disabled, so the indicator_state background draws
		/// the dot and only paging changes it.
		/// </summary>
		private RadioButton CreateIndicator()
		{
			var ret = new RadioButton(GetContext());
			ret.LayoutParameters = new RadioGroup.LayoutParams(_indicatorSize, _indicatorSize);
			((ViewGroup.MarginLayoutParams)ret.LayoutParameters).SetMargins(_indicatorMarginHorizontal, 0, _indicatorMarginHorizontal, 0);
			ret.Clickable = false;
			ret.SetButtonDrawable(Android.Resource.Color.Transparent);
			ret.SetBackgroundResource(Resource.Drawable.indicator_state);
			return ret;
		}

		public void SetViewPager(ViewPager pager)
		{
			_pager = pager;
			// Page 5 with min 3 checks dot 2. Each call to SetViewPager adds another handler to
			// the pager.
			_pager.PageSelected += (sender, e) =>
			{
				var idx = e.Position - _min;
				SetSelectedIndicator(idx);
			};
		}

		/// <summary>
		/// Old dots are always removed; with min 3 and max 7 four dots are built. indicatorPosToSet
		/// is a dot index, not a pager position.
		/// </summary>
		public void SetRange(int min, int max, int indicatorPosToSet = 0)
		{
			_min = min;
			_radioGroup.RemoveAllViews();

			if (_pager != null && _pager.Adapter != null)
			{
				_indicators = new RadioButton[max - min];
				for (int i = 0; i < _indicators.Count(); ++i)
				{
					var rb = CreateIndicator();
					_indicators[i] = rb;
					_radioGroup.AddView(rb);
				}
				SetSelectedIndicator(indicatorPosToSet);
			}
		}
	}
}
