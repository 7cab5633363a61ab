/*
 * Shows one piece of text in an inflated layout. The text is read from the control's XML
 * attributes at construction and can be changed later through Text, and the control counts as a
 * touch-entry control.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
    public class XactCreateCustomItemView : XactControl
    {
        private TextView _createCustomItemText;

        public string Text
        {
            get
            {
                return _createCustomItemText.Text;
            }
            set
            {
                _createCustomItemText.Text = value;
            }
        }

        public XactCreateCustomItemView(Context context) : base(context)
        {
            Initialize(context, null);
        }

        public XactCreateCustomItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize(context, attrs);
        }

        public XactCreateCustomItemView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            Initialize(context, attrs);
        }

        public override DataEntryType DataEntryType
        {
            get { return DataEntryType.Touch; }
        }

        private void Initialize(Context context, IAttributeSet attrs)
        {
            // Inflates with this control as the root, so the layout's views become its children
            // before the text view is looked up.
            View.Inflate(context, Resource.Layout.xact_create_custom_item, this);
            _createCustomItemText = FindViewById<TextView>(Resource.Id.CreateCustomItemTextView);
            // Reads the text attribute through the base helper; Text can replace it afterwards.
            Text = GetXactText(attrs);
        }
    }
}
