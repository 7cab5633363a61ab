/*
 * Checkbox that shows its date control only while checked, passing errors and saved-date callbacks
 * through to that control. A user toggle reaches OnCheckedChanged, which sets visibility through
 * DisplayDate and then raises OnInspectionCheckBoxChanged.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Core.Sys;

namespace EldeRex.AndroidShared.Controls
{
	public class XactCheckboxDate : XactControl, CompoundButton.IOnCheckedChangeListener, EldeRex.AndroidShared.Interfaces.IErrorView
	{
		private CheckBox _checkBox;
		public Action<CheckBox, bool> OnInspectionCheckBoxChanged;

		/// <summary>
		/// Setting this checks the box and shows or hides DateControl. If the checked state
		/// actually changes, the listener fires and OnInspectionCheckBoxChanged is raised as well.
		/// </summary>
		public bool DisplayDate
		{
			get { return _checkBox.Checked; }
			set
			{
				_checkBox.Checked = value;
				if (value)
				{
					DateControl.Visibility = ViewStates.Visible;
				}
				else
				{
					DateControl.Visibility = ViewStates.Gone;
				}
			}
		}

		public XactDate DateControl { get; private set; }
		public string CheckBoxText 
        { 
            get { return _checkBox.Text; }
            set { _checkBox.Text = value; }
        }

		/// <summary>
		/// Returns null and ignores writes while DateControl has not been found.
		/// </summary>
		public Action<XactDate, XWDateTime> OnDateTimeSaved
		{
			get
			{
				return DateControl?.OnDateTimeSaved;
			}
			set
			{
				if (DateControl != null)
				{
					DateControl.OnDateTimeSaved = value;
				}
			}
		}

		/// <summary>
		/// Child controls are set before base and DateControl must already exist, so this works
		/// only after Initialize.
		/// </summary>
		public override bool Enabled 
		{
			get { return base.Enabled; }
			set
			{
				_checkBox.Enabled = value;
				DateControl.Enabled = value;
				base.Enabled = value;
			}
		}

		public override DataEntryType DataEntryType => DataEntryType.Touch;

		public XactCheckboxDate(Context context) : base(context)
		{
			Initialize(null);
		}

		public XactCheckboxDate(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			Initialize(attrs);
		}

		public XactCheckboxDate(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			Initialize(attrs);
		}

		private void Initialize(IAttributeSet attrs)
		{
			Orientation = Orientation.Vertical;

			((LayoutInflater)Context.GetSystemService(Context.LayoutInflaterService)).Inflate(Resource.Layout.view_xact_checkbox_date, this);

			DateControl = FindViewById<XactDate>(Resource.Id.xactDate);
			_checkBox = FindViewById<CheckBox>(Resource.Id.btnInspection);
			_checkBox.SetOnCheckedChangeListener(this);
			// Content descriptions come from styled attributes read after the views are found; the
			// array is recycled once both have been read.
			var thisControl = GetContext().ObtainStyledAttributes(attrs, Resource.Styleable.XactCheckboxDate);
			_checkBox.ContentDescription = thisControl.GetString(Resource.Styleable.XactCheckboxDate_XactCheckboxContentDescription);
			DateControl.ContentDescription = thisControl.GetString(Resource.Styleable.XactCheckboxDate_XactCheckboxDateContentDescription);
			thisControl.Recycle();

			CheckBoxText = GetXactText(attrs);
		}

		public void OnCheckedChanged(CompoundButton buttonView, bool isChecked)
		{
			// Writing the same state back through DisplayDate does not re-enter this method, since
			// CompoundButton notifies only on a change.
			DisplayDate = isChecked;
			OnInspectionCheckBoxChanged?.Invoke(_checkBox, isChecked);
		}

		public void ShowError(string msg)
		{
			DateControl.ShowError(msg);
		}

		public void HideError()
		{
			DateControl.HideError();
		}
	}
}
