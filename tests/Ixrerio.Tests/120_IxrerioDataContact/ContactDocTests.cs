/*
 * Round-trips contact documents through their XML and drives them through the interface aliased as
 * IContact. The first test saves a contact with an address, a home phone and an email, then loads
 * the result into a fresh ContactDoc and checks each field. It also saves that copy again and
 * compares the two outputs as text. The second test creates items through the interface's
 * CreateItem and reads them back through the concrete types. The third test pins how an address's
 * Format follows its Country.
 */
using System.Linq;
using System.Text;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Xunit;
using IContact = Jalterel.Core.Project.Contact.IContactDoc;

namespace Ixrerio.Tests
{
    public class ContactDocTests
    {
        [Fact]
        public void ContactWithAddressAndPhoneReadsBackFromItsXml()
        {
            var contact = new ContactDoc { Name = "Ann Lee" };
            contact.Addresses.Add(new AddressDoc { Type = AddressDoc.HomeType, Street = "12 Elm St", City = "Springfield", State = "IL", Postal = "62704", Country = CountryType.USA });
            var phone = new PhoneDoc { Type = PhoneDoc.HomeType, PhoneUnformatted = "2175550123", Extension = "12" };
            contact.ContactMethods.AddPhone(phone);
            contact.ContactMethods.Email.Address = "ann@example.com";
            byte[] xml;
            Assert.True(contact.Save(out xml, false));

            var copy = new ContactDoc();
            Assert.True(copy.Load(xml, false));
            Assert.Equal("Ann Lee", copy.Name);
            AddressDoc address;
            Assert.True(copy.Addresses.GetFirst(out address));
            Assert.Equal("12 Elm St", address.Street);
            Assert.Equal("Springfield", address.City);
            Assert.Equal("62704", address.Postal);
            Assert.Equal(CountryType.USA, address.Country);
            PhoneDoc readPhone;
            // The phone is found again by its type, so the home type set before saving is what
            // locates it after loading.
            Assert.True(copy.ContactMethods.GetPhone(PhoneDoc.HomeType, out readPhone));
            Assert.Equal("2175550123", readPhone.PhoneUnformatted);
            Assert.Equal("12", readPhone.Extension);
            Assert.Equal("ann@example.com", copy.ContactMethods.Email.Address);
            byte[] again;
            Assert.True(copy.Save(out again, false));
            // A second save of the loaded copy must give the same text as the first, so Load and
            // Save neither lose nor reorder anything for these fields.
            Assert.Equal(Encoding.UTF8.GetString(xml), Encoding.UTF8.GetString(again));
        }

        [Fact]
        public void JalterelsContactExtensionsWorkOnTheDocuments()
        {
            var contact = new ContactDoc();
            IContact doc = contact;
            var home = doc.Addresses.CreateItem();
            home.Type = AddressDoc.HomeType;
            home.City = "Springfield";
            Assert.True(doc.Addresses.Add(home));
            var cell = doc.ContactMethods.CreateItem();
            cell.Type = PhoneDoc.CellType;
            cell.Phone = "217-555-0199";
            // The cell item goes straight into the Items list rather than through AddPhone, yet
            // PhoneCount below still counts it, so ContactDoc's count reads the same list the
            // interface exposes.
            doc.ContactMethods.Items.Add(cell);
            contact.ContactMethods.Email.Address = "ann@example.com";

            AddressDoc stored;
            Assert.True(contact.Addresses.GetFirst(out stored));
            Assert.Equal("Springfield", stored.City);
            Assert.Equal(PhoneDoc.CellType, doc.ContactMethods.Items.Single().Type);
            Assert.Equal(1, contact.ContactMethods.PhoneCount);
        }

        [Theory]
        [InlineData(CountryType.UK, AddressFormats.NorthAmerica, AddressFormats.CanadaFormat)]
        [InlineData(CountryType.USA, AddressFormats.UK, AddressFormats.UK)]
        public void AddressFormatFollowsTheCountryForUkLayoutCountries(CountryType country, AddressFormats stored, AddressFormats expected)
        {
            // Reading Format does not simply return the stored value: with a UK country a stored
            // NorthAmerica format reads back as CanadaFormat, while with a USA country a stored UK
            // format reads back unchanged.
            var address = new AddressDoc { Country = country, Format = stored };
            Assert.Equal(expected, address.Format);
        }
    }
}
