/*
 * Logs settings changes and account actions. Toggles, language and region go under the Setting
 * category. Login, logout, easter-egg and help events pass Setting values under the Feature
 * category.
 */
using Sketch;
using Shared;

namespace Shared.Logging
{
	public static class SettingsLogger
	{
		#region Constants
		const string Toggle = "Toggled To";
		const string Language = "Language Code";
		const string Region = "Region";
		#endregion

		#region Public Methods
		public static void SettingChanged(Setting setting, bool isOn)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Setting, setting, false);
			// isOn becomes "True" or "False" under the Toggled To key.
			analyticsEvent.AddParameter(Toggle, isOn.ToString());
			analyticsEvent.Log();
		}

		public static void LanguageChanged(string cultureCode)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Setting, Setting.ChangeLanguage, false);
			analyticsEvent.AddParameter(Language, cultureCode);
			analyticsEvent.Log();
		}

		public static void RegionChanged(Region region)
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Setting, Setting.ChangeRegion, false);
			// SettingsLogger.Region names the key constant; the parameter's Region type has the
			// same name.
			analyticsEvent.AddParameter(SettingsLogger.Region, region.Value);
			analyticsEvent.Log();
		}

		public static void LoggedIn()
		{
			// Uses the Feature category with a Setting value, so these events are not grouped with
			// the settings changes above.
			new AnalyticsEvent(AnalyticsEventType.Feature, Setting.LogIn, false).Log();
		}

		public static void LoggedOut()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Setting.LogOut, false).Log();
		}

		public static void EasterEggToggled()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Setting.ToggleEasterEgg, false).Log();
		}

		public static void HelpOpened()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Setting.OpenHelp, false).Log();
		}
		#endregion
	}
}
