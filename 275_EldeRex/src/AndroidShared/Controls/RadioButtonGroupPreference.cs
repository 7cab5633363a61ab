/*
 * Groups RadioButtonPreference children of a preference category so that at most one stays
 * checked. A button reports a change to OnRadioButtonSelectionStateChanged. That method silently
 * unchecks the others and then tells the optional listener. The RadioButtons list is gathered
 * lazily and pushes Group and AllowDeselection into each child it finds.
 */
using Android.Content;
using Android.Support.V7.Preferences;
using Android.Util;
using System.Collections.Generic;
using System.Linq;

namespace EldeRex.AndroidShared.Controls
{
	public class RadioButtonGroupPreference : PreferenceCategory
	{
		public interface IOnRadioButtonGroupChangedListener
		{
			void OnRadioButtonGroupChanged(RadioButtonGroupPreference rbGroupPref, RadioButtonPreference rbPref);
		}

		public bool AllowDeselection { get; set; }
		public IOnRadioButtonGroupChangedListener RadioButtonGroupChangedListener { get; set; }

		List<RadioButtonPreference> _radioButtons;
		public List<RadioButtonPreference> RadioButtons
		{
			get
			{
				// Rebuilt when the child count changes. If any child is not a
				// RadioButtonPreference, the counts never match and the list is rebuilt on every
				// access.
				if (_radioButtons == null || _radioButtons.Count != PreferenceCount)
				{
					_radioButtons = new List<RadioButtonPreference>();
					for (int i=0; i<PreferenceCount; i++)
					{
						if (GetPreference(i) is RadioButtonPreference radioButton)
						{
							radioButton.Group = this;
							radioButton.AllowDeselection = AllowDeselection;
							_radioButtons.Add(radioButton);
						}
					}
				}
				return _radioButtons;
			}
		}

		public RadioButtonPreference SelectedRadioButton
		{
			get
			{
				return RadioButtons.FirstOrDefault(rb => rb.Checked);
			}
		}

		public RadioButtonGroupPreference(Context context) : base(context)
		{
		}

		public RadioButtonGroupPreference(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public RadioButtonGroupPreference(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public void Init()
		{
			if (RadioButtons.Any())
			{
				// Checks the first button through the Checked setter, so the group and its
				// listener are notified.
				if (!RadioButtons.Any(rb => rb.Checked))
				{
					RadioButtons[0].SetChecked(true, false);
				}
			}
		}

		public RadioButtonPreference GetRadioButtonWithTitle(string title)
		{
			return RadioButtons.FirstOrDefault(rb => rb.Title == title);
		}

		public RadioButtonPreference AddPreference(string preferenceTitle)
		{
			var radioButton = new RadioButtonPreference(Context)
			{
				Title = preferenceTitle,
				Group = this,
				AllowDeselection = AllowDeselection
			};
			// Adding a button changes PreferenceCount, so the next RadioButtons read rebuilds the
			// list.
			AddPreference(radioButton);
			return radioButton;
		}

		public void OnRadioButtonSelectionStateChanged(RadioButtonPreference rbPref)
		{
			foreach (var rb in RadioButtons)
			{
				if (rb != rbPref)
				{
					// Forced unchecking skips the Checked setter, so it neither re-enters this
					// method nor is blocked by AllowDeselection.
					rb.SetChecked(false, true);
				}
			}
			RadioButtonGroupChangedListener?.OnRadioButtonGroupChanged(this, rbPref);
		}
	}
}
