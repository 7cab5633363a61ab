/*
 * Checks that the signed Amazon search URL escapes reserved characters inside each parameter value
 * and writes the price with a decimal point even under a French culture.
 */
using System.Globalization;
using System.Threading;
using Core.Data.Search;
using Core.Sys;
using Ixrerio.Busi.Search.Amazon;
using Xunit;

namespace Ixrerio.Tests
{
    public class AmazonHelperTests
    {
        [Fact]
        public void TheSignedSearchKeepsTheKeywordsPriceAndBrowserValuesInTheirOwnParameters()
        {
            var options = new SearchOptions { SearchString = "nuts & bolts" };
            options.AddPriceRangeFilter(12.5m, 0m);
            string url = null;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // fr-FR would write 12,50, so the later assert on 12.50 shows the price ignores the
            // thread culture; finally puts the culture back even if the call throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
            try
            {
                new AmazonHelper().GetSearchUrl(options, CountryType.USA, false, true, 1, signed => url = signed, "g=1", "show&x=1");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Contains("&Keywords=nuts%20%26%20bolts&", url);
            Assert.Contains("&MinimumPrice=12.50&", url);
            Assert.Contains("&searchGuid=g%3D1&", url);
            Assert.Contains("&CallBack=show%26x%3D1&", url);
            // The callback's x=1 must stay escaped, so no separate x parameter may appear.
            Assert.DoesNotContain("&x=", url);
        }
    }
}
