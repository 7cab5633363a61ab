/*
 * Checkbox control with a label and an error line, inflated into a vertical layout. A tap anywhere
 * on the control toggles the box, hides the error and notifies the listener. SaveProperty writes
 * the label back into a bound property.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using EldeRex.AndroidShared.Interfaces;
using EldeRex.AndroidShared.Utilities;
using Sketch.Busi;
using System.Collections.Generic;
using View = Android.Views.View;

namespace EldeRex.AndroidShared.Controls
{
	public class XactCheckBox : XactControl, View.IOnClickListener, ISavablePropertyView, IErrorView
	{
		private CheckBox _checkBox;
		private TextView _errorText;
		private VelroFenCheckBoxListener _listener;

		public bool Checked
		{
			get { return _checkBox.Checked; }
			set { _checkBox.Checked = value; }
		}

		public string Text
		{
			get { return _checkBox.Text; }
			set { _checkBox.Text = value; }
		}

		/// <summary>
		/// Disabling also unchecks the box and stops the container from taking clicks; enabling
		/// leaves the checked state unchanged.
		/// </summary>
		public override bool Enabled
		{
			get { return _checkBox.Enabled; }
			set
			{
				Clickable = value;
				_checkBox.Enabled = value;
				if (!_checkBox.Enabled)
				{
					_checkBox.Checked = false;
				}
			}
		}

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		private Dictionary<string, object> _tags = new Dictionary<string, object>();

		public XactCheckBox(Context context) : base(context)
		{
			Initialize(context, null);
		}

		public XactCheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(context, attrs);
		}

		public XactCheckBox(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(context, attrs);
		}

		private void Initialize(Context context, IAttributeSet attrs)
		{
			// The styled array is recycled right after the content description is read, as
			// TypedArray requires.
			TypedArray ta = context.ObtainStyledAttributes(attrs, Resource.Styleable.XactCheckBox);
			string contentDescText = ta.GetString(Resource.Styleable.XactCheckBox_XactContentDescription);
			ta.Recycle();

			Orientation = Android.Widget.Orientation.Vertical;

			((LayoutInflater)context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.view_xact_check_box, this);

			// Children are taken by position, so the layout must hold the checkbox first and the
			// error text second.
			_checkBox = (CheckBox)GetChildAt(0);
            Clickable = true;
			_checkBox.ContentDescription = contentDescText;
			// The container listens to its own clicks, so every tap on it goes through OnClick.
			SetOnClickListener(this);

			_errorText = (TextView)GetChildAt(1);

			Text = XactUiTextUtil.GetXactText(context, attrs);
		}

		public void OnClick(View view)
		{
			Checked = !Checked;

			HideError();

			if (_listener != null)
			{
				_listener.OnClick(this);
			}
		}

		public void SetListener(VelroFenCheckBoxListener listener)
		{
			_listener = listener;
		}

		#region ISavablePropertyView
		/// <summary>
		/// Acts only when Prop is set and its value is a string that differs from the label Text.
		/// It then writes Text and calls HandleChange if one is assigned; for example, "Yes"
		/// against a label of "No" writes "No".
		/// </summary>
		public void SaveProperty()
		{
			if (Prop != null)
			{
				if (Prop.Value is string && !string.Equals((string)Prop.Value, Text))
				{
					Prop.Value = Text;
					if (HandleChange != null)
					{
						HandleChange(Prop);
					}
				}
			}
		}

		public HandlePropertyChangeDelegate HandleChange { get; set; }
		public Property Prop { get; set; }
		#endregion

		public void ShowError(string msg)
		{
			_errorText.Visibility = ViewStates.Visible;
			_errorText.Text = msg;
		}

		public void HideError()
		{
			_errorText.Visibility = ViewStates.Gone;
		}
	}
}
