/*
 * Shows one line of header text inflated from the section_header layout and reports taps anywhere
 * on the header to the listener set through SetListener.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
	public class XactSectionHeader : XactControl, View.IOnClickListener
	{
		private TextView _text;
		private VelroFenSectionHeaderListener _listener;

		public XactSectionHeader(Context context) : base(context)
		{
			Initialize(context, null);
		}

		public XactSectionHeader(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs);
		}

		public XactSectionHeader(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs);
		}

		private void Initialize(Context context, IAttributeSet attrs)
		{
			// The text attribute is read before inflating but assigned only after _text is found,
			// because the Text setter writes directly to _text.
			var text = GetXactText(attrs);

			Orientation = Orientation.Vertical;

			var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			inflater.Inflate(Resource.Layout.section_header, this, true);
			_text = (TextView)GetChildAt(0);

			Text = text;

			SetOnClickListener(this);
		}

		public void SetListener(VelroFenSectionHeaderListener listener)
		{
			_listener = listener;
		}

		public string Text
		{
			// Returns an empty string until inflation has set _text.
			get => _text == null ? string.Empty : _text.Text;
			set => _text.Text = value;
		}

		public override DataEntryType DataEntryType => DataEntryType.None;

		public void OnClick(View v)
		{
			// A tap does nothing when no listener is set.
			_listener?.OnClick(this);
		}
	}
}
