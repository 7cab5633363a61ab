/*
 * Groups state-level discount containers under one country, taken from the country attribute.
 * ComponentDiscountsDoc.GetComponentDiscountsByCountryState compares Country against the requested
 * country or CountryType.All.
 */
using Core.Sys.ScaledXML;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using CountryType = Jalterel.Core.Project.CountryType;
using CountryCode = Jalterel.Core.Project.Busi.CountryCode;

namespace Ixrerio.Data.ComponentDiscounts
{
    public class CountryComponentDiscountDoc : XactDocContainer<StateComponentDiscountsDoc>
    {
        private static readonly XMLTag TAG_ID = (XMLTagStrings.GetTag("COMPONENT_DISCOUNT_COUNTRY"));
        private static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");

        public CountryComponentDiscountDoc()
            : base(TAG_ID)
        {
        }

        public override string GetKey()
        {
            // The key is rebuilt from the parsed Country through CountryCode.GetCode instead of
            // being the attribute text itself.
            return CountryCode.GetCode(Country);
        }

        public CountryType Country => CountryCode.GetFromCode(ReadString(ATTR_COUNTRY));
    }
}
