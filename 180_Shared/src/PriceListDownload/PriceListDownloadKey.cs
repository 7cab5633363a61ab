/*
 * Identifies a price list download in one of three forms: country and postal code, country and
 * region, or price list code and culture. It renders the key as text or as a display label. The
 * static Create methods fill one form through the private setters. When several parts are set,
 * postal code takes precedence over region, and region over code.
 */
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Shared.PriceListDownload
{
    public class PriceListDownloadKey
    {
        public string Code { get; private set; }
        public string Culture { get; private set; }
        public string PostalCode { get; private set; }
        public string Country { get; private set; }
        public string Region { get; private set; }

        /// <summary>
        /// A null plKey leaves every property null, which is how the static factories start before
        /// setting their own fields.
        /// </summary>
        public PriceListDownloadKey(PriceListKey plKey)
        {
            if (plKey == null)
                return;

            Code = plKey.Name;
            Culture = plKey.Culture;
        }

        public override string ToString()
        {
            if (PostalCode != null)
                return string.Format("P|{0}|{1}", Country ?? "<null>", PostalCode);
            if (Region != null)
                return string.Format("R|{0}|{1}", Country ?? "<null>", Region);
            if (Code != null)
                return string.Format("C|{0}|{1}", Code ?? "<null>", Culture);
            return "";
        }

        /// <summary>
        /// Lowercased form of ToString used as a key. For example, CreatePostal("NL", "1234AB")
        /// gives "P|NL|1234AB" and then "p|nl|1234ab". A key with nothing set gives an empty
        /// string.
        /// </summary>
        public string ToKey()
        {
            return ToString()?.ToLower();
        }

        public string ToDisplay()
        {
            if (PostalCode != null)
                return PostalCode;
            if (Region != null)
                return Region;
            if (Code != null)
                return SysFormat.TextWithOptionalQualifier(Code, Culture);
            return "";
        }

        public static PriceListDownloadKey CreatePostal(string country, string postalCode)
        {
            return new PriceListDownloadKey(null) { Country = country, PostalCode = postalCode };
        }

        public static PriceListDownloadKey CreateRegion(string country, string region)
        {
            return new PriceListDownloadKey(null) { Country = country, Region = region };
        }

        public static PriceListDownloadKey Create(string code, string culture)
        {
            return new PriceListDownloadKey(null) { Code = code, Culture = culture };
        }
    }
}
