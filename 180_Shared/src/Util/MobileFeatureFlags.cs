using System;
using Shared.Data;
using Shared.Interfaces;
using Shared.Res;
using Jalterel.Core.Project;
using StringComparison = System.StringComparison;
// The item's source, as ItemColorInfo takes it (Core.Data's).
using SourceEnum = Core.Data.SearchResultItem.SourceEnum;

namespace Shared.Util
{
    public static class MobileFeatureFlags
    {
        public static bool StateFieldIsVisible(CountryType countryType)
        {
            return !RegionUtil.IsGlobal || (countryType == CountryType.Unitedstates || countryType == CountryType.Canada || countryType == CountryType.Mexico || countryType == CountryType.Australia);
        }

        public static bool PostalFieldIsVisible(CountryType countryType)
        {
            return countryType != CountryType.Canada;
        }

        public static bool Street3IsVisible(CountryType countryType)
        {
            return RegionUtil.IsGlobal && countryType != CountryType.Mexico;
        }

        public static bool HasPagerPhoneType(string cultureCode)
        {
			return cultureCode != null && !cultureCode.StartsWith("de", StringComparison.CurrentCultureIgnoreCase);
		}

		public static bool HasLegalNoteSection(string culture)
		{
			if (string.IsNullOrEmpty(culture)){
				return false;
			}
			return culture == "de-DE";
		}

        public static bool ShowCatSel(IPreferences pref, string desc, SourceEnum source)
        {
            if (string.IsNullOrEmpty(desc))
            {
                return true; // Username jobs, anchor, cost jobs, etc...
            }
            else if (ItemColorInfo.IsAmazonOrEbayOrNexTag(source) || source == SourceEnum.GeneralQuoteItems)
            {
                // Do not show saletax and catsel for Nextag, Ebay and Amazon items in Mobile
                // Do not show saletax and catsel for generic items in Mobile
                return false;
            }

            return pref.ShowCatSel;
        }
    }
}
