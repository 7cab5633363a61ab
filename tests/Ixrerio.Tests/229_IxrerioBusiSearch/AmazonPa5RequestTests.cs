/*
 * Checks how a PA5 search response in JSON becomes search results. Only new offers priced in USD
 * are kept, while the total still counts every item in the response. An offer's highest price
 * fills the result's high price.
 */
using System.Linq;
using Core.Data;
using Core.Data.Search;
using Ixrerio.Busi.Search.AmazonPa5;
using Xunit;

namespace Ixrerio.Tests
{
    public class AmazonPa5RequestTests
    {
        /// <summary>
        /// Builds one item's JSON. The page URL is the title without spaces and the brand is always
        /// Acme. Amount is written with the invariant culture so the JSON gets a decimal point;
        /// DisplayAmount uses the current culture.
        /// </summary>
        static string Item(string title, string condition, string currency, double amount) =>
            "{\"DetailPageURL\":\"https://www.amazon.com/dp/" + title.Replace(" ", "") + "\"," +
            "\"ItemInfo\":{\"Title\":{\"DisplayValue\":\"" + title + "\"},\"ByLineInfo\":{\"Brand\":{\"DisplayValue\":\"Acme\"}}}," +
            "\"Offers\":{\"Summaries\":[{\"Condition\":{\"Value\":\"" + condition + "\"}," +
            "\"LowestPrice\":{\"Amount\":" + amount.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",\"Currency\":\"" + currency + "\",\"DisplayAmount\":\"$" + amount + "\"}}]}}";

        [Fact]
        public void OnlyNewOffersInTheSearchCountrysCurrencyBecomeResults()
        {
            // Three items: a new USD offer, a used USD offer and a new EUR offer; only the first
            // should become a result.
            var response = "{\"SearchResult\":{\"Items\":[" +
                           Item("Cordless drill", "New", "USD", 89.99) + "," +
                           Item("Used drill", "Used", "USD", 40) + "," +
                           Item("Import drill", "New", "EUR", 70) + "]}}";
            bool enough;
            int total;

            // Start index is 0; enough and total come back as out parameters.
            var results = new AmazonPa5Request().GetResultsFromResponse(response, 0, new SearchOptions { SearchString = "drill" }, out enough, out total);

            var item = Assert.Single(results.Cast<SearchResultItem>());
            Assert.Equal("Cordless drill", item.Description);
            Assert.Equal("Acme", item.Manufacturer);
            Assert.Equal(89.99, item.Price);
            Assert.Equal(SearchResultItem.SourceEnum.Amazon, item.Source);
            // Total counts all three items in the response, not just the one kept, and enough
            // comes back true.
            Assert.Equal(3, total);
            Assert.True(enough);
        }

        [Fact]
        public void AnOffersHighestPriceBecomesTheResultsPriceHigh()
        {
            // One summary with both a lowest and a highest price: LowestPrice must give Price, and
            // HighestPrice must give PriceHigh.
            var response = "{\"SearchResult\":{\"Items\":[{\"ItemInfo\":{\"Title\":{\"DisplayValue\":\"Cordless drill\"}}," +
                           "\"Offers\":{\"Summaries\":[{\"Condition\":{\"Value\":\"New\"}," +
                           "\"LowestPrice\":{\"Amount\":89.99,\"Currency\":\"USD\",\"DisplayAmount\":\"$89.99\"}," +
                           "\"HighestPrice\":{\"Amount\":129.5,\"Currency\":\"USD\",\"DisplayAmount\":\"$129.50\"}}]}}]}}";
            bool enough;
            int total;

            var results = new AmazonPa5Request().GetResultsFromResponse(response, 0, new SearchOptions { SearchString = "drill" }, out enough, out total);

            var item = Assert.Single(results.Cast<SearchResultItem>());
            Assert.Equal(89.99, item.Price);
            Assert.Equal(129.5, item.PriceHigh);
        }
    }
}
