/*
 * Base for preference screens. Its helpers find a preference in the inflated PreferenceScreen by a
 * string-resource key, set its title and value, and register this fragment as its click or change
 * listener. Subclasses must inflate their screen in OnCreatePreferences before calling the
 * helpers. A key that is not on the screen makes FindPreference return null, and the next property
 * set throws.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Support.V4.Content;
using Android.Support.V7.Preferences;
using Android.Views;
using Android.Widget;
using Shared.Res;


namespace EldeRex.UserSettings
{
	public abstract class AbstractPreferenceFragment : PreferenceFragmentCompat, Preference.IOnPreferenceChangeListener, Preference.IOnPreferenceClickListener
	{
		public abstract override void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

		public abstract bool OnPreferenceClick(Preference preference);

		public abstract bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue);

		protected PreferenceCategory SetupPreferenceCategory(int keyId, string title = null)
		{
			string key = Resources.GetString(keyId);
			PreferenceCategory preferenceCategory = (PreferenceCategory)PreferenceScreen.FindPreference(key);
			preferenceCategory.Title = title;

			return preferenceCategory;
		}

		protected Preference SetupTextPreference(int keyId, string title, string summary = null)
		{
			string key = Resources.GetString(keyId);
			Preference preference = PreferenceScreen.FindPreference(key);
			preference.Title = title;
			// Plain text preferences report clicks, not value changes, so only the click listener
			// is wired here.
			preference.OnPreferenceClickListener = this;
			preference.Summary = summary;

			return preference;
		}

		protected Preference SetupTextPreferenceWithIcon(int keyId, string title, string summary, int iconResId, int iconColorResId)
		{
			Preference preference = SetupTextPreference(keyId, title, summary);

			// Mutate gives this drawable its own state, so tinting it does not recolor other users
			// of the same icon resource.
			var icon = ContextCompat.GetDrawable(preference.Context, iconResId).Mutate();
			icon.SetTint(ContextCompat.GetColor(preference.Context, iconColorResId));
			preference.Icon = icon;

			return preference;
		}

		protected CheckBoxPreference SetupCheckBoxPreference(int keyId, string title, bool isChecked = false)
		{
			string key = Resources.GetString(keyId);
			CheckBoxPreference preference = (CheckBoxPreference)PreferenceScreen.FindPreference(key);
			preference.Title = title;
			// Checkboxes report toggles through the change listener. The subclass's
			// OnPreferenceChange decides whether the new value is kept.
			preference.OnPreferenceChangeListener = this;
			preference.Checked = isChecked;

			return preference;
		}

		protected EditTextPreference SetupEditTextPreference(int keyId, string title, string text = null)
		{
			string key = Resources.GetString(keyId);
			EditTextPreference preference = (EditTextPreference)PreferenceScreen.FindPreference(key);
			preference.Title = title;
			preference.Text = text;
			// The summary copies the text only at setup. It is not updated when the value changes
			// later.
			preference.Summary = text;
			preference.OnPreferenceChangeListener = this;

			return preference;
		}
	}
}
