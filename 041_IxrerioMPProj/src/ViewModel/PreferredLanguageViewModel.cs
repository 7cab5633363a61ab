/*
 * Presents one culture as a language option, showing its native name without the trailing country
 * part.
 */
using Core.Data.XCMil;

namespace Ixrerio.MP.Proj.ViewModel
{
    using System.Globalization;
    using Telerik.Windows.Controls;

    public class PreferredLanguageViewModel : ViewModelBase
    {
        private readonly CultureInfo _cultureInfo;

        public PreferredLanguageViewModel(MilCulture milCulture, string groupName)
        {
            MILCulture = milCulture;
            // The culture name comes from the MilCulture. An unknown name makes the CultureInfo
            // constructor throw CultureNotFoundException.
            _cultureInfo = new CultureInfo(MILCulture.CultureName);
            GroupName = groupName;
        }

        public MilCulture MILCulture { get; private set; }

        public string LanguageName
        {
            get { return StripCultureNameCountry(_cultureInfo.NativeName); }
        }

        public bool IsSelected
        {
            // This is read live from the culture object each time, and no change notification is
            // raised here.
            get { return MILCulture.IsPreferred; }
        }

        public string GroupName { get; private set; }

        private static string StripCultureNameCountry(string cultureDisplayName)
        {
            // The name is cut one character before the last '(' to drop the separating space.
            // Example: "Deutsch (Deutschland)" has '(' at index 8 and becomes "Deutsch". No
            // bracket (-1), or a bracket at index 0, returns the text unchanged.
            int lastIndexOfBracket = cultureDisplayName.LastIndexOf('(');
            if (lastIndexOfBracket < 1)
            {
                return cultureDisplayName;
            }
            return cultureDisplayName.Substring(0, lastIndexOfBracket - 1);
        }
    }
}
