/*
 * Shows one violation message as a horizontal row with a tinted icon and text, where a tap
 * anywhere on the row invokes ViolationClicked. Initialize inflates the layout, tints the icon
 * with the violation colour, loads the text from the XML attributes and makes the row itself
 * clickable.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Support.V4.Content;
using System;
using EldeRex.AndroidShared.Extensions;
using EldeRex.AndroidShared.Utilities;

namespace EldeRex.AndroidShared.Controls
{
    public class XactViolationTextView : XactControl, View.IOnClickListener
    {
        private TextView _text;

        public Action<XactViolationTextView> ViolationClicked { get; set; }

        public string Text
        {
            get { return _text.Text; }
            set { _text.Text = value; }
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        public XactViolationTextView(Context context) : base(context)
        {
        }

        public XactViolationTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public XactViolationTextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
        }

        protected override void Initialize(IAttributeSet attrs, int defStyle)
        {
            Orientation = global::Android.Widget.Orientation.Horizontal;

            var inflater = (LayoutInflater)GetContext().GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.xact_layout_violation_text_view, this, true);

            var imageView = (ImageView)GetChildAt(0);
            // SrcIn keeps the icon's shape and replaces its colours with the violation colour.
            imageView.SetColorFilter(new global::Android.Graphics.PorterDuffColorFilter(new global::Android.Graphics.Color(ContextCompat.GetColor(Context, Resource.Color.violationImageColor)), global::Android.Graphics.PorterDuff.Mode.SrcIn));
            _text = (TextView)GetChildAt(1);

            // The click listener is on the whole row, not on the text view.
            SetOnClickListener(this);
            Text = GetXactText(attrs);
            Clickable = true;
        }

        public void OnClick(View view)
        {
            // Turning Clickable off suppresses the callback; with no handler assigned, a tap does
            // nothing.
            if(Clickable && ViolationClicked != null)
            {
                ViolationClicked(this);
            }
        }
    }
}
