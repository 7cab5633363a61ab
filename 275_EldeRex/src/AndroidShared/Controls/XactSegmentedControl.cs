/*
 * A labelled two-button toggle in which selecting one button deselects the other, swapping each
 * button's background between a normal and a selected drawable. Colours and drawables come from
 * styled attributes with fallbacks, and the left button starts selected. The selection survives
 * save and restore because the base state is wrapped in a bundle, and taps update the selection
 * before the listener is told.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
	public class XactSegmentedControl : RelativeLayout, View.IOnClickListener
	{
		/// <summary>
		/// Bundle keys for the left-selection flag and the wrapped base state.
		/// </summary>
		private const string LeftSelectedKey = "LeftSelected";
		private const string BaseParcelableKey = "BaseParcelable";

		private TextView _label;
		private TextView _leftButton;
		private TextView _rightButton;

		private VelroFenSegmentedControlClickListener _clickListener;

		private Drawable _buttonDrawable;
		private Drawable _buttonSelectedDrawable;

		public string LabelText
		{
			set => _label.Text = value;
		}

		public string LeftButtonText
		{
			set => _leftButton.Text = value;
		}

		public string RightButtonText
		{
			set => _rightButton.Text = value;
		}

		/// <summary>
		/// Setting either property sets both buttons, so exactly one is selected; setting
		/// LeftButtonSelected to false selects the right button.
		/// </summary>
		public bool LeftButtonSelected
		{
			get => _leftButton.Selected;
			set
			{
				UpdateSegmentedButtonSelectionState(_leftButton, value);
				UpdateSegmentedButtonSelectionState(_rightButton, !value);
			}
		}

		public bool RightButtonSelected
		{
			get => _rightButton.Selected;
			set
			{
				UpdateSegmentedButtonSelectionState(_rightButton, value);
				UpdateSegmentedButtonSelectionState(_leftButton, !value);
			}
		}

		public XactSegmentedControl(Context context) : base(context)
		{
			Initialize(context, null, -1);
		}

		public XactSegmentedControl(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs, -1);
		}

		public XactSegmentedControl(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs, defStyle);
		}

		protected override IParcelable OnSaveInstanceState()
		{
			var bundle = new Bundle();
			bundle.PutParcelable(BaseParcelableKey, base.OnSaveInstanceState());
			// Only the left flag is stored because the right button's state is always its
			// opposite.
			bundle.PutBoolean(LeftSelectedKey, LeftButtonSelected);
			return bundle;
		}

		protected override void OnRestoreInstanceState(IParcelable state)
		{
			// A state that is not a bundle goes to the base unchanged; a bundle is unwrapped so
			// the base receives the state it saved itself.
			if (state is Bundle bundle)
			{
				LeftButtonSelected = bundle.GetBoolean(LeftSelectedKey);
				state = bundle.GetParcelable(BaseParcelableKey) as IParcelable;
			}
			base.OnRestoreInstanceState(state);
			RequestLayout();
		}

		private void Initialize(Context context, IAttributeSet attrs, int defStyle)
		{
			var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
			var layout = inflater.Inflate(Resource.Layout.segmented_control, this, true);

			// Missing attributes fall back to black button text, the xactBlack label colour, and
			// the outlined and selected segment drawables. Recycle releases the typed array once
			// every value has been read.
			var styledAttrs = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactSegmentedControl);
			var buttonTextColor = styledAttrs.GetColor(Resource.Styleable.XactSegmentedControl_button_text_color, (int)Color.Black);
			var labelTextColor = styledAttrs.GetColor(Resource.Styleable.XactSegmentedControl_label_title_text_color, ContextCompat.GetColor(context, Resource.Color.xactBlack));
			_buttonDrawable = styledAttrs.GetDrawable(Resource.Styleable.XactSegmentedControl_button_drawable) ?? ContextCompat.GetDrawable(Context, Resource.Drawable.segmented_control_segment_bg_outlined);
			_buttonSelectedDrawable = styledAttrs.GetDrawable(Resource.Styleable.XactSegmentedControl_button_selected_drawable) ?? ContextCompat.GetDrawable(Context, Resource.Drawable.segmented_control_segment_bg_selected);
			styledAttrs.Recycle();

			_label = layout.FindViewById<TextView>(Resource.Id.xact_segmented_control_label);
			_label.SetTextColor(labelTextColor);

			_leftButton = layout.FindViewById<TextView>(Resource.Id.xact_segmented_control_left);
			_leftButton.SetOnClickListener(this);
			_leftButton.SetTextColor(buttonTextColor);

			_rightButton = layout.FindViewById<TextView>(Resource.Id.xact_segmented_control_right);
			_rightButton.SetOnClickListener(this);
			_rightButton.SetTextColor(buttonTextColor);

			// Going through the property also gives both buttons their first backgrounds.
			LeftButtonSelected = true;
		}

		private void UpdateSegmentedButtonSelectionState(TextView button, bool isSelected)
		{
			// Both buttons share the same two drawable instances.
			button.Background = isSelected ? _buttonSelectedDrawable : _buttonDrawable;
			button.Selected = isSelected;
		}

		public void OnClick(View v)
		{
			// The selection changes first, so a listener that reads LeftButtonSelected sees the
			// new value. Tapping a button that is already selected still notifies the listener.
			if (v == _leftButton)
			{
				LeftButtonSelected = true;
				_clickListener?.OnLeftButtonClicked();
			}
			else if (v == _rightButton)
			{
				RightButtonSelected = true;
				_clickListener?.OnRightButtonClicked();
			}
		}

		public void SetClickListener(VelroFenSegmentedControlClickListener clickListener)
		{
			_clickListener = clickListener;
		}

		/// <summary>
		/// Gets one callback per tap, naming the side that was tapped.
		/// </summary>
		public interface VelroFenSegmentedControlClickListener
		{
			void OnLeftButtonClicked();
			void OnRightButtonClicked();
		}
	}
}
