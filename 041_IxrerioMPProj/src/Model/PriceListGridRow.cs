/*
 * A grid row for a price list. It holds display text: name or location, date, culture with a short
 * language name, and a type label. A second constructor makes a row with only a name and empty
 * text fields.
 */
using System.Globalization;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Proj.Model
{
    public class PriceListGridRow : NotifyingData
    {
        /// <summary>
        /// If fendanex then show location else the name.
        /// </summary>
        public bool IsFendanexPriceList { get; set; }
        
        /// <summary>
        /// Fendanex lists show their location (taken from the description) in this column; other
        /// lists show their name.
        /// </summary>
        public string LocationOrName => IsFendanexPriceList ? Location : Name;
        
        public string Name { get; set; }
        
        public string Location { get; set; }

        public string Date { get; set; }

        public string Culture { get; set; }

        public string Language => GetDisplayNameForCulture(Culture);
        
        public string Type { get; set; }

        public PriceListGridRow(PriceListSelectionItem priceList)
        {
            IsFendanexPriceList = priceList.FendanexPricing;
            
            Name = priceList.Name;
            Location = priceList.Description;
            // The creation time is reduced to its date and formatted as a two-digit day, an
            // abbreviated month name and a four-digit year, using the current culture.
            Date = priceList.Created.Date.ToString("dd MMM yyyy");
            Culture = priceList.Culture;
            Type = GetPlType(priceList);
        }

        public PriceListGridRow(string name)
        {
            IsFendanexPriceList = false;
            
            Name = name;
            Location = "";
            Date = "";
            Culture = "";
            Type = "";
        }

        /// <summary>
        /// Fendanex lists with a non-blank profile code are labelled custom, and those with a blank
        /// code show the product company name. Other lists are labelled read-only when their flags
        /// mark them protected, and get no label otherwise.
        /// </summary>
        private static string GetPlType([NotNull] PriceListSelectionItem item)
        {
            if (item.FendanexPricing)
            {
                if (item.ProfileCode.Trim().Length > 0)
                {
                    return RS.PL_UI_CUSTOM;
                }
                return ApplicationData.GetProductCompanyName();
            }

            return PriceListSelectionItem.IsProtectModify(item.Flags) ? RS.PL_UI_READ_ONLY : "";
        }

        private static string GetDisplayNameForCulture(string plCulture)
        {
            // Empty or null cultures, such as those of name-only rows, produce an empty language.
            if (!plCulture.IsNullOrEmpty())
            {
                return CreateAbbreviatedDisplayName(CultureInfo.GetCultureInfo(plCulture));
            }
            return "";
        }

        /// <summary>
        /// Recursion climbs to the neutral parent for the language name and appends the second
        /// dash-separated part of the name. For "en-US", the parent "en" gives its display name,
        /// which is English in an English UI, and the result is "English (US)".
        /// </summary>
        private static string CreateAbbreviatedDisplayName([NotNull] CultureInfo culture)
        {
            if (culture.IsNeutralCulture)
            {
                return culture.DisplayName;
            }
            
            string firstLanguage = CreateAbbreviatedDisplayName(culture.Parent);
            string country = culture.Name.Split('-')[1];

            return $"{firstLanguage} ({country})";
        }
    }
}
