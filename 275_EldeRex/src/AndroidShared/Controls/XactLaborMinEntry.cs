/*
 * Shows one labor minimum item as a touch row with a title, a two-line amount text, a menu button
 * and a view switcher. Initialize inflates the row layout into the control and takes its views by
 * child index, so the layout's structure must match. Setting Model refreshes the text, and setting
 * Enabled updates the child views. Clicks on the row and on the menu button go through one OnClick
 * to the listener.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using Shared.Res;
using Shared.Project;
using Shared.Util;

namespace EldeRex.AndroidShared.Controls
{
	public class XactLaborMinEntry : LinearLayout, View.IOnClickListener, IDataEntryType
	{
		private ImageButton _buttonMenu;
		private TextView    _title;
		private TextView    _laborMinText;
		private ViewSwitcher _viewSwitcher;

        private LaborMinimumItem _model;
        /// <summary>
        /// Optional; every call on it is null-conditional, so clicks before SetListener are
        /// dropped.
        /// </summary>
        private VelroFenLaborMinListener _listener;

        private bool _enabled;

		#region Properties

		public int            EntryId { get; set; }
		public string         Type    { get; set; }
		/// <summary>
		/// Assigning refreshes the text at once, so a null value throws in UpdateLaborMinText, and
		/// Initialize must already have found the views.
		/// </summary>
		public LaborMinimumItem Model   
        {
            get { return _model;}
            set
            {
                _model = value;
                UpdateLaborMinText();
            }
        }

        public override bool Enabled
        {
            get { return _enabled; }
            set
            {
                _enabled = value;
                Enable(_enabled);
            }
        }

        public DataEntryType DataEntryType => DataEntryType.Touch;

        #endregion // Properties

        #region Constructors

        public XactLaborMinEntry(Context context) : base(context)
		{
			this.Initialize(context);
        }

		public XactLaborMinEntry(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			this.Initialize(context);
		}

		public XactLaborMinEntry(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			this.Initialize(context);
		}

        public void SetListener(VelroFenLaborMinListener listener)
        {
            _listener = listener;
        }

        #endregion // Constructors

        #region Initialize
        private void Initialize(Context context)
		{            
            _enabled = true;
            Orientation = Orientation.Vertical;
			// attachToRoot is true, so the inflated views become this control's children. The
			// title is at 0, the header is at 1 (holding the amount text and, at its index 2, the
			// menu button), and the switcher is at 2.
			context.GetSystemService(Context.LayoutInflaterService).JavaCast<LayoutInflater>().Inflate(Resource.Layout.labor_min_entry, this, true);
            _title       = (TextView)GetChildAt(0);
            var header   = (LinearLayout)GetChildAt(1);
            var subHeader= (LinearLayout)header.GetChildAt(0);
            _laborMinText= (TextView)subHeader.GetChildAt(0);
            _buttonMenu  = (ImageButton)header.GetChildAt(2);
            _buttonMenu.SetOnClickListener(this);
            _viewSwitcher = (ViewSwitcher)GetChildAt(2);
            // Reads the theme's selectable item background; the TypedArray is recycled once the
            // drawable is taken.
            var attrs = new[] { Android.Resource.Attribute.SelectableItemBackground };
            var ta = Context.ObtainStyledAttributes(attrs);
            this.Background = ta.GetDrawable(0);
            ta.Recycle();
            // The row and the menu button share this listener; OnClick tells them apart by
            // reference.
            this.SetOnClickListener(this);
		}
        #endregion

		private void UpdateLaborMinText()
        {
            _title.Text = _model.TranslatedDescription;

            string currencySymbol = ModelManager.CurrentProjectModel.Pricing.GetCurrentCurrencySymbol();

            // Builds two lines, base amount then adjusted amount, each with two decimals and the
            // current project's currency symbol.
            _laborMinText.Text = RS.BASE_AMOUNT + " " + CurrencyUtil.GetFormattedCurrency(_model.BaseAmount, currencySymbol, 2) + "\n" +
                RS.ADJUSTED_AMOUNT + " " + CurrencyUtil.GetFormattedCurrency(_model.AdjustedValue, currencySymbol, 2);
        }

        private void Enable(bool value)
        {
            _title.Enabled = value;
            _laborMinText.Enabled = value;
            // The switcher shows child 0 while enabled and child 1 while disabled.
            _viewSwitcher.DisplayedChild = value ? 0 : 1;
        }

        // click labor min menu button, click labor min
		public void OnClick(View v)
        {
            // The menu button forwards even when disabled; only a click on the row itself is gated
            // by Enabled.
            if (v == _buttonMenu)
            {
                _listener?.OnMenuClick(this, _buttonMenu);
            }
            else
            {
                if (Enabled)
                {
                    _listener?.OnLaborMinClick(this);
                }
            }
        }
	}
}
