/*
 * Wraps one culture entry as a selectable language row. The selection flag is read from and
 * written to the wrapped culture's DoSearch, each change is passed to the callback with the
 * culture's name, and the shown name is the native culture name without its last parenthesized
 * part.
 */
using System;
using System.Globalization;
using Core.Data.XCMil;
using Core.Sys;
using Telerik.Windows.Controls;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class AvailableLanguageViewModel : ViewModelBase
    {
        public MilCulture MILCulture { get; }

        private readonly Action<string, bool> _onLanguageCheckedChanged;
        private readonly CultureInfo _cultureInfo;

        public AvailableLanguageViewModel(MilCulture milCulture, Action<string, bool> onLanguageCheckedChanged)
        {
            MILCulture = milCulture;
            _cultureInfo = new CultureInfo(MILCulture.CultureName);
            _onLanguageCheckedChanged = onLanguageCheckedChanged;
        }

        public string LanguageName => StripCultureNameCountry(_cultureInfo.NativeName);

        public bool IsSelected
        {
            get { return MILCulture.DoSearch; }
            set
            {
                MILCulture.DoSearch = value;
                SysAction.RunAction(_onLanguageCheckedChanged, _cultureInfo.Name, value);
            }
        }

        public bool IsEnabled => !MILCulture.IsPreferred;

        private string StripCultureNameCountry(string cultureDisplayName)
        {
            // For "Abc (Def)" the last '(' is at index 4, so Substring(0, 3) returns "Abc" and the
            // space is dropped as well. A name with no '(' (-1), or with '(' at index 0, is
            // returned unchanged.
            var parenPosition = cultureDisplayName.LastIndexOf('(');
            if (parenPosition < 1)
                return cultureDisplayName;
            return cultureDisplayName.Substring(0, parenPosition - 1);
        }
    }
}
