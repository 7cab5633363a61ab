/*
 * A preference row shown as a radio button that can belong to a RadioButtonGroupPreference.
 * Setting Checked goes through the group so the sibling buttons are cleared. SetChecked with force
 * writes the base state without notifying anyone.
 */
using Android.Content;
using Android.Support.V7.Preferences;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EldeRex.AndroidShared.Controls
{
	public class RadioButtonPreference : TwoStatePreference
	{
		public RadioButtonGroupPreference Group { get; set; }
		public bool AllowDeselection { get; set; }

		public RadioButtonPreference(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			DisableDependentsState = false;
			IconSpaceReserved = true;

			LayoutResource = Resource.Layout.RadioButtonPreference;
			WidgetLayoutResource = Resource.Layout.RadioButton;

			SetChecked(false);
		}

		public RadioButtonPreference(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
		{
		}

		public RadioButtonPreference(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		public RadioButtonPreference(Context context) : this(context, null)
		{
		}

		public override bool Checked
		{
			get
			{
				return base.Checked;
			}
			set
			{
				// Unchecking is ignored unless AllowDeselection is set. Any accepted change,
				// including unchecking, notifies the group.
				if (value || AllowDeselection)
				{
					base.Checked = value;
					Group?.OnRadioButtonSelectionStateChanged(this);
				}
			}
		}

		public override void OnBindViewHolder(PreferenceViewHolder holder)
		{
			base.OnBindViewHolder(holder);

			holder.DividerAllowedAbove = false;
			holder.DividerAllowedBelow = false;

			var radioButtonLayout = holder.FindViewById(Resource.Id.radio);
			if (radioButtonLayout != null && radioButtonLayout is ICheckable radioButton)
			{
				// Copies the stored state onto the radio widget on each bind.
				radioButton.Checked = base.Checked;
			}

			SyncSummaryView(holder);
		}

		/// <summary>
		/// With force, the base state is written directly; without it, the Checked setter's rules
		/// and group notification apply.
		/// </summary>
		public void SetChecked(bool newValue, bool force = true)
		{
			if (force)
			{
				base.Checked = newValue;
			}
			else
			{
				Checked = newValue;
			}
		}

		public void Toggle()
		{
			// With AllowDeselection off, toggling a checked button leaves it checked.
			Checked = !Checked;
		}
	}
}
