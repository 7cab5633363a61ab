using Core.Sys.ScaledXML;
using Core.Sys;
using System;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using CountryType = Jalterel.Core.Project.CountryType;

namespace Ixrerio.Data.ComponentDiscounts
{
    /// <summary>
    /// Top of the discount tree: country entries contain state entries, which contain discount
    /// entries.
    /// </summary>
    public class ComponentDiscountsDoc : XactDocContainer<CountryComponentDiscountDoc>
    {
        private static readonly XMLTag TAG_ID = (XMLTagStrings.GetTag("COMPONENT_DISCOUNTS"));

        public ComponentDiscountsDoc()
            : base(TAG_ID)
        {
        }

        /// <summary>
        /// An exact state match returns at once. Otherwise the last "00" entry seen in a matching
        /// country or in CountryType.All is used. Null state gives null, as does no match and no
        /// default. Document order decides which "00" wins.
        /// </summary>
        public StateComponentDiscountsDoc GetComponentDiscountsByCountryState(CountryType country, string state)
        {
            if (string.IsNullOrEmpty(state))
                return null;

            StateComponentDiscountsDoc defaultLocation = null;
            foreach (CountryComponentDiscountDoc countryComponentDoc in this)
            {
                if (countryComponentDoc.Country != country && countryComponentDoc.Country != CountryType.All)
                    continue;

                foreach (StateComponentDiscountsDoc stateComponentDoc in countryComponentDoc)
                {
                    // The state comparison ignores case, so "tx" matches "TX".
                    if (stateComponentDoc.State.Equals(state, StringComparison.OrdinalIgnoreCase))
                    {
                        return stateComponentDoc;
                    }
                    if (stateComponentDoc.State.Equals("00", StringComparison.OrdinalIgnoreCase))
                    {
                        defaultLocation = stateComponentDoc;
                    }
                }
            }
            return defaultLocation;
        }
    }
}
