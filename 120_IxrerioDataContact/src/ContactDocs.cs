/*
 * Declares the ContactDocs element, a ContactTypesDoc collection of ContactDoc entries; its three
 * constructors only supply the ContactDocs tag.
 */
using Core.Data;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
    public class ContactDocs : ContactTypesDoc<ContactDoc>
    {
        public ContactDocs()
			: base(TAG_NAME)
		{
		}
	
		public ContactDocs(ContactDocs peer)
			: base(peer)
		{
		}

		public ContactDocs(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ContactDocs");
    }
}
