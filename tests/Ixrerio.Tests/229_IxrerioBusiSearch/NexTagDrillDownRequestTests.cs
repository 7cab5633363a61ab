/*
 * Checks the non-public static GetDrillDownResults of the NexTag drill-down request through
 * reflection. An offer tag with no seller element must still become a result with an empty vendor,
 * and the offer before it must keep its seller.
 */
using System.Collections.Generic;
using System.Reflection;
using Core.Data;
using Xunit;

namespace Ixrerio.Tests
{
    public class NexTagDrillDownRequestTests
    {
        [Fact]
        public void AnOfferWithoutASellerGivesAnEmptyVendorAndTheOtherOffersStay()
        {
            var xml = "<product-results xmlns=\"http://namespace.nextag.com/business-objects\"><product-title>" +
                      "<manufacturer-name>Acme</manufacturer-name><tags>" +
                      "<tag><product-name>Cordless drill</product-name><price>$89.99</price><click-url>http://a</click-url>" +
                      "<seller><name>Tool Shop</name></seller></tag>" +
                      "<tag><product-name>Cordless drill</product-name><price>$79.99</price><click-url>http://b</click-url></tag>" +
                      "</tags></product-title></product-results>";
            // The type is found by name in the assembly that holds SearchRequest; if the type or
            // method is renamed, these lookups give null.
            var type = typeof(Ixrerio.Busi.Search.SearchRequest).Assembly.GetType("Ixrerio.Busi.Search.NexTag.NexTagDrillDownRequest");
            var method = type.GetMethod("GetDrillDownResults", BindingFlags.Static | BindingFlags.NonPublic);

            // The arguments are the XML text and an app value; results come back in the order of
            // the tags.
            var results = (List<SearchResultItem>)method.Invoke(null, new object[] { xml, "APP" });

            Assert.Equal(2, results.Count);
            Assert.Equal("Tool Shop", results[0].Vendor);
            Assert.Equal(string.Empty, results[1].Vendor);
            Assert.Equal(79.99, results[1].Price);
        }
    }
}
