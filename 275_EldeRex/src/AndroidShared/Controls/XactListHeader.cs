/*
 * Shows a full-width header bar that inflates the list_header layout and shows one text line. The
 * text comes from GetXactText with the constructor's attributes, which are null for the
 * context-only constructor. It reports no data entry type.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
    public class XactListHeader : XactControl
    {
        private TextView _textView;

		#region Constructor
		public XactListHeader(Context context) : base(context)
        {
            this.Initialize(context, null);
        }

        public XactListHeader(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.Initialize(context, attrs);
        }

        public XactListHeader(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            this.Initialize(context, attrs);
        }

        #endregion // Constructor

        #region Initialize

        private void Initialize(Context context, IAttributeSet attrs)
        {
            this.Orientation = Orientation.Vertical;
            context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.list_header, this,true);
			// Must come before Text is set on the next line, because the setter dereferences the
			// text view without a check.
			this._textView = (TextView)this.GetChildAt(0);
            this.Text = GetXactText(attrs);
            this.SetBackgroundResource(Resource.Color.toolbarBackgroundColor);
            // Replaces any layout parameters so the header fills its parent's width and wraps its
            // height.
            this.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        }
        #endregion
        #region Properties

        public string            Text          
        { 
            get
            {
                // Null until Initialize has run, for example during the base constructor, so a
                // read then gives an empty string instead of throwing.
                if (this._textView == null)
                {
                    return string.Empty;
                }

                return this._textView.Text;
            }
            set
            {
				this._textView.Text = value;
            }
        }

        public override DataEntryType DataEntryType => DataEntryType.None;

        #endregion // Properties
    }
}
