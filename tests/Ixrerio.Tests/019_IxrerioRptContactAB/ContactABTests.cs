/*
 * Checks ContactAB answering report questions about a ContactDoc. The filter chain starts at the
 * contact and can continue to an address chosen by PRIMARY, and the question id picks the field.
 * The Contact helper builds a named contact with or without one primary home address.
 */
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Rpt.ContactAB;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;

namespace Ixrerio.Tests
{
    public class ContactABTests
    {
        private static ContactDoc Contact(bool withAddress)
        {
            var contact = new ContactDoc { Name = "Ann Lee" };
            if (withAddress)
                contact.Addresses.Add(new AddressDoc { Type = "Home", Street = "1 Main St", City = "Springfield", State = "IL", Primary = true });
            return contact;
        }

        /// <summary>
        /// When next is given, it is chained below the contact filter, so the question is asked at
        /// that level instead of about the contact itself.
        /// </summary>
        private static ABStatus Ask(ContactDoc contact, ABID question, out object answer, ABPair next = null)
        {
            // A report question about a contact; no phone is asked, so no program state is needed.
            var filter = new ABPair((int)ABID.CONTACT, "") { Next = next };
            return new ContactAB(null).GetValueFromContact(contact, filter, new ABQuestion((int)question), out answer);
        }

        [Fact]
        public void AContactsNameAndOneLineAddressAreAnswered()
        {
            object answer;
            Assert.Equal(ABStatus.OK, Ask(Contact(true), ABID.NAME, out answer));
            Assert.Equal("Ann Lee", answer);

            Assert.Equal(ABStatus.OK, Ask(Contact(true), ABID.FORMATTED_ADDR, out answer, new ABPair((int)ABID.ADDRESS, "PRIMARY")));
            Assert.StartsWith("Ann Lee; 1 Main St", (string)answer);
        }

        [Fact]
        public void WithoutAnAddressTheOneLineFormIsJustTheNameAndOtherFieldsAreNotFound()
        {
            object answer;
            // With no address, the one-line form falls back to the name alone, while a single
            // address field such as City reports NotFound.
            Assert.Equal(ABStatus.OK, Ask(Contact(false), ABID.FORMATTED_ADDR, out answer, new ABPair((int)ABID.ADDRESS, "PRIMARY")));
            Assert.Equal("Ann Lee", answer);
            Assert.Equal(ABStatus.NotFound, Ask(Contact(false), ABID.CITY, out answer, new ABPair((int)ABID.ADDRESS, "PRIMARY")));
        }
    }
}
