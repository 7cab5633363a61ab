/*
 * Building an AddressItem for a USA address, with empty country and state lookups, leaves the
 * document's state at UT and shows 84604 as PostCode.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.MP.Contact.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    public class AddressItemTests
    {
        [Fact]
        public void AnAddressWhoseCountryHasNoStateListKeepsItsStateAndPostCode()
        {
            var doc = new AddressDoc { Country = CountryType.USA, State = "UT", Postal = "84604" };

            var item = new AddressItem(doc, "Home", new Dictionary<CountryType, string>(),
                new Dictionary<CountryType, ObservableCollection<StateInfo>>());

            Assert.Equal("UT", doc.State);
            Assert.Equal("84604", item.PostCode);
        }
    }
}
