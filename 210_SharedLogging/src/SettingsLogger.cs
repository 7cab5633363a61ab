/*
 * Static helpers that each build one AnalyticsEvent, add at most one parameter and log it. The
 * setting, language and region helpers use the Setting category, while login, logout, easter egg
 * and help use Feature.
 */
namespace Shared.Logging
{
	public static class SettingsLogger
	{
		private const string Toggle = "Toggled To";
		private const string Language = "Language Code";
		private const string Region = "Region";

		public static void SettingChanged(Setting setting, bool isOn)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Setting, setting);
			evt.AddParameter(Toggle, isOn.ToString());
			evt.Log();
		}

		public static void LanguageChanged(string cultureCode)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Setting, Logging.Setting.ChangeLanguage);
			evt.AddParameter(Language, cultureCode);
			evt.Log();
		}

		public static void RegionChanged(Region region)
		{
			var evt = new AnalyticsEvent(AnalyticsEventType.Setting, Logging.Setting.ChangeRegion);
			// Here Region is this class's const key "Region", while the parameter's type Region is
			// the class of the same name.
			evt.AddParameter(Region, region.Value);
			evt.Log();
		}

		public static void LoggedIn()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Logging.Setting.LogIn).Log();
		}

		public static void LoggedOut()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Logging.Setting.LogOut).Log();
		}

		public static void EasterEggToggled()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Logging.Setting.ToggleEasterEgg).Log();
		}

		public static void HelpOpened()
		{
			new AnalyticsEvent(AnalyticsEventType.Feature, Logging.Setting.OpenHelp).Log();
		}
	}
}
