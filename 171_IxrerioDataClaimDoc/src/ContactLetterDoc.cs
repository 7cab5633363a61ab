/*
 * Holds a contact letter made of an addressTo attribute, the letter body as editor text in a child
 * element, and an AddressDoc child. The address is created under this document on first access and
 * cached until DestroySubElements clears it. Setting Address passes the value to the cached
 * child's Assign, so the child object stays the same.
 */
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactLetterDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IContactLetterDoc
	{
		/// <summary>
		/// The interface view returns the same cached AddressDoc as the public Address property.
		/// </summary>
		Jalterel.Core.Project.Contact.IAddressDoc Jalterel.Core.Project.ClaimDoc.IContactLetterDoc.Address { get { return Address; } }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CONTACT_LETTER");

		internal static readonly XMLTag ATTR_ADDRESS_TO = XMLTagStrings.GetTag("addressTo");
		internal static readonly XMLTag ATTR_LETTER_RTF = XMLTagStrings.GetTag("letterRtf");

		#region Construction

		public ContactLetterDoc()
			: base(TAG_NAME) { }
		public ContactLetterDoc(ContactLetterDoc peer)
			: base(peer) { }
		public ContactLetterDoc(XactDoc parent)
			: base(parent, TAG_NAME) { }

		#endregion

		#region Schema

		public string AddressTo
		{
			[SchemaMethod(
				SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.required,
				RequiresReview = true)]
			get { return this.ReadString(ATTR_ADDRESS_TO); }
			set { this.Write(ATTR_ADDRESS_TO, value); }
		}
		public string LetterRtf
		{
			[SchemaMethod(
				SchemaType = SchemaType.Element,
				TypeOfData = TypeOfData.type_string,
				Recurrance = Recurrance.One,
				RequiresReview = true)]
			get { return this.ReadEditorText(ATTR_LETTER_RTF); }
			set { this.WriteEditorText(ATTR_LETTER_RTF, value); }
		}

		private AddressDoc _addressDoc;
		/// <summary>
		/// A read creates the address under this document on first access. The setter reads first,
		/// so it also creates the child before Assign runs.
		/// </summary>
		public AddressDoc Address { [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)] get { if (this._addressDoc == null) this._addressDoc = new AddressDoc(this); return this._addressDoc; } set { this.Address.Assign(value); } }

		#endregion

		#region Overridden
		protected override XMLTag EleTag { get { return TAG_NAME; } }
		/// <summary>
		/// Only the cached address is dropped here; the next Address read makes a new one.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._addressDoc = null;
		}
		#endregion

	}
}
