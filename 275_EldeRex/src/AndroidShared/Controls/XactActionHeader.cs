/*
 * A header control that puts a caller-supplied view beside an XactActionButton and forwards button
 * clicks to an optional VelroFenActionHeaderListener. Initialize inflates the header layout and
 * inserts the nested view into the row that holds the button. It then tints the second child to
 * match the row's background and applies any XML attributes. The margins, icon, icon tint and
 * button visibility can also be changed later.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Controls;
using Android.Graphics.Drawables;
using Android.Graphics;
using Android.Support.V4.Content;

namespace EldeRex.AndroidShared.Controls
{
	public class XactActionHeader : XactControl, View.IOnClickListener
	{
		View _nestedView;
		public XactActionButton ActionButton { get; private set; }

		VelroFenActionHeaderListener _actionBtnListener;

		public View NestedView
		{
			get
			{
				return _nestedView;
			}
		}

		/// <summary>
		/// Headers created in code pass their content description directly; the attribute
		/// constructors read it from XML instead.
		/// </summary>
		public XactActionHeader(Context context, View nestedView, string contentDescription) : base(context)
		{
			Initialize(context, null, nestedView, contentDescription);
		}

		public XactActionHeader(Context context, IAttributeSet attrs, View nestedView) : base(context, attrs)
		{
			Initialize(context, attrs, nestedView);
		}

		public XactActionHeader(Context context, IAttributeSet attrs, int defStyle, View nestedView) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs, nestedView);
		}

		void Initialize(Context context, IAttributeSet attrs, View nestedView, string contentDescription = null)
		{
			Orientation = Orientation.Vertical;

			_nestedView = nestedView;

			var view = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
			view.Inflate(Resource.Layout.XactActionHeader, this, true);

			var attributesView = (LinearLayout)GetChildAt(0);
			// The action button must be the first child of the first row.
			ActionButton = (XactActionButton)((ViewGroup)attributesView).GetChildAt(0);
			// Zero width with weight 1 lets the row give the nested view the space the button
			// leaves. The view is then inserted at the button's index, ahead of the button.
			_nestedView.LayoutParameters = new LinearLayout.LayoutParams(0, LayoutParams.WrapContent, 1);
			_nestedView.SetPadding(0, 0, 0, Resources.GetDimensionPixelSize(Resource.Dimension.standard_padding_and_margin));
			((ViewGroup)attributesView).AddView(_nestedView, ((ViewGroup)attributesView).IndexOfChild(ActionButton));

			var anchorView = (ImageView)GetChildAt(1);
			// The row background must be a ColorDrawable, or this cast throws. Its colour tints
			// the anchor image so the two match.
			var commonBackgroundColor = ((ColorDrawable)attributesView.Background).Color;
			anchorView.Background.SetColorFilter(commonBackgroundColor, PorterDuff.Mode.Multiply);

			if (attrs != null)
			{
				var typedArray = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactActionHeader);
				// When attributes exist, the XML content description replaces any passed one,
				// possibly with null.
				contentDescription = typedArray.GetString(Resource.Styleable.XactActionHeader_contentDescription);
				// GetResourceId is used for the icon and colour ids; -1 means not set.
				var iconResourceId = typedArray.GetResourceId(Resource.Styleable.XactActionHeader_image, -1);
				var headerBackgroundId = typedArray.GetResourceId(Resource.Styleable.XactActionHeader_headerBackground, -1);
				var showActionButton = typedArray.GetBoolean(Resource.Styleable.XactActionHeader_isActionButtonVisible, true);

				typedArray.Recycle();

				if (iconResourceId != -1)
				{
					SetActionIcon(iconResourceId);
				}

				if (headerBackgroundId != -1)
				{
					// The headerBackground colour is used to tint the action icon.
					SetActionIconColor(headerBackgroundId);
				}

				// The button shows by default when the attribute is missing.
				ActionButton.Visibility = showActionButton ? ViewStates.Visible : ViewStates.Gone;
			}

			// For example, a description of notes gives notes_button, and a null description gives
			// _button.
			ActionButton.ContentDescription = $"{contentDescription}_button";
			ActionButton.SetOnClickListener(this);
		}

		/// <summary>
		/// Dimensions are truncated to whole pixels. The nested view gets all four margins, while
		/// the button gets a zero left margin.
		/// </summary>
		public override void SetMarginsFromDimensionResources(int leftDimensionId, int topDimensionId, int rightDimensionId, int bottomDimensionId)
		{
			int left = (int)Resources.GetDimension(leftDimensionId);
			int top = (int)Resources.GetDimension(topDimensionId);
			int right = (int)Resources.GetDimension(rightDimensionId);
			int bottom = (int)Resources.GetDimension(bottomDimensionId);
			((LinearLayout.LayoutParams)_nestedView.LayoutParameters).SetMargins(left, top, right, bottom);
			((LinearLayout.LayoutParams)ActionButton.LayoutParameters).SetMargins(0, top, right, bottom);
		}

		/// <summary>
		/// Resolves the colour resource id first, then applies it as a multiply tint on the
		/// button's icon.
		/// </summary>
		public void SetActionIconColor(int colorId)
		{
			ActionButton.SetImageColor(new Color(ContextCompat.GetColor(Context, colorId)));
		}

		public void SetActionIconColor(Color color)
		{
			ActionButton.SetImageColor(color);
		}

		public void SetActionIcon(int resourceId)
		{
			ActionButton.ImageId = resourceId;
		}

		public void SetActionListener(VelroFenActionHeaderListener listener)
		{
			_actionBtnListener = listener;
		}

		public void HideActionButton()
		{
			ActionButton.Visibility = ViewStates.Gone;
		}

		public void ShowActionButton()
		{
			ActionButton.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// Only clicks on the action button reach the listener, and nothing happens until
		/// SetActionListener has supplied one.
		/// </summary>
		public void OnClick(View view)
		{
			if (view == ActionButton && _actionBtnListener != null)
			{
				_actionBtnListener.OnActionButtonClick(ActionButton);
			}
		}

		public override DataEntryType DataEntryType
		{
			get
			{
				return EldeRex.AndroidShared.Controls.DataEntryType.Compound;
			}
		}
	}
}
