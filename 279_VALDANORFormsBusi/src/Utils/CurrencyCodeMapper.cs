/*
 * Maps an ISO currency code to the symbol of the first specific culture region that uses it, plus
 * a fixed entry for CLF. GetSymbol throws KeyNotFoundException for codes not in the map.
 */
using System.Collections.Generic;
using System.Linq;

namespace VALDANOR.Forms.Busi.Utils
{
    public static class CurrencyCodeMapper
    {
        private static readonly Dictionary<string, string> SymbolsByCode;

        public static string GetSymbol(string code)
            => SymbolsByCode[code];

        static CurrencyCodeMapper()
        {
            SymbolsByCode = new Dictionary<string, string>();

            var regions = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures)
                .Select(x => new System.Globalization.RegionInfo(x.Name)).ToList();

            foreach (var region in regions)
            {
                // Later regions that share a code keep the first region's symbol.
                if (!SymbolsByCode.ContainsKey(region.ISOCurrencySymbol))
                {
                    SymbolsByCode.Add(region.ISOCurrencySymbol, region.CurrencySymbol);
                }
            }

            SymbolsByCode.Add("CLF", "CLF");
        }
    }
}
