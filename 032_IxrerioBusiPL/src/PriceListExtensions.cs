/*
 * Adds two PriceList helpers: one reads the non-English flag and treats a missing list as
 * non-English, and one builds a PriceListKey from an instance number and the document's name and
 * culture.
 */
using Ixrerio.Interface.ITables;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Pricelist.Extensions;

namespace Ixrerio.Busi.PL
{
    public static class PriceListExtensions
    {
        public static bool NonEnglishBasedPL(this PriceList pricelist)
        {
            return pricelist == null ? true : pricelist.IsNonEnglishBasedPL;
        }

        public static PriceListKey GetPLKey (this PriceList pricelist, int instance)
        {
            var doc = pricelist?.PLDoc;
            // Returns null when either the list or its PLDoc is missing.
            return doc == null ? null : new PriceListKey (instance, doc.PLInfo.Name, doc.PLInfo.Culture);
        }
    }
}
