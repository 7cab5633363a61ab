/*
 * A singleton ILanguageSwitch whose SwitchLanguage changes nothing itself. It calls the callback
 * synchronously with true when the requested specific culture differs from Cultures.Current, and
 * with false otherwise.
 */
using System;
using Core.Sys;

namespace Ixrerio.Busi
{
    public class LanguageSwitcher : ILanguageSwitch
    {
        private LanguageSwitcher()
        {
        }

        private static LanguageSwitcher _instance = new LanguageSwitcher();

        public static LanguageSwitcher Instance
        {
            get { return _instance; }
        }

        public void SwitchLanguage(CultureItem language, Action<bool> onSwitchComplete)
        {
            var newCulture = language.SpecificCulture;
            if (Cultures.Current != newCulture)
                onSwitchComplete(true);
            else
                onSwitchComplete(false);
        }
    }
}
