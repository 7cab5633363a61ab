/*
 * Describes the subrogation section of a claim summary: a name and RTF text stored as attributes,
 * plus address and contact-method lists held as child documents. The two child wrappers follow the
 * same pattern as VIClaimSummaryDoc. Each is built on its first get with this document as parent
 * and cached in a field. Setting one passes the value to Assign on that wrapper.
 * DestroySubElements drops both so they are rebuilt on the next access.
 */
using Core.Sys;
using System;
using Ixrerio.Data.Contact;
namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations=true)]
	public class VISubrogationDoc : XactDoc
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VI_SUBROGATION");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_RTF_DATA = XMLTagStrings.GetTag("rtfData");
		private AddressesDoc _addresses;
		private ContactMethodsDoc _contactMethods;
		/// <summary>
		/// Never returns null, because the wrapper is created here on first read. The setter goes
		/// through this getter, so it also works before any read.
		/// </summary>
		public AddressesDoc Addresses
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._addresses == null)
					this._addresses = new AddressesDoc(this);
				return this._addresses;
			}
			set
			{
				this.Addresses.Assign(value);
			}
		}
		public ContactMethodsDoc ContactMethods
		{
			[SchemaMethod(Recurrance=Recurrance.One, RequiresReview=true, SchemaType=SchemaType.Element)]
			get
			{
				if (this._contactMethods == null)
					this._contactMethods = new ContactMethodsDoc(this);
				return this._contactMethods;
			}
			set
			{
				this.ContactMethods.Assign(value);
			}
		}
		public string Name
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_NAME);
			}
			set
			{
				this.Write(ATTR_NAME, value);
			}
		}
		public string RTFData
		{
			[SchemaMethod(RequiresReview=true, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, Use=SchemaUsage.optional)]
			get
			{
				return this.ReadString(ATTR_RTF_DATA);
			}
			set
			{
				this.Write(ATTR_RTF_DATA, value);
			}
		}
		public VISubrogationDoc() : 
				base(VISubrogationDoc.TAG_NAME)
		{
		}
		public VISubrogationDoc(VISubrogationDoc peer) : 
				base(peer)
		{
		}
		public VISubrogationDoc(XactDoc parent) : 
				base(parent, VISubrogationDoc.TAG_NAME)
		{
		}
		/// <summary>
		/// Both cached fields must be cleared here. A field left set would keep being returned by
		/// its getter instead of a fresh wrapper.
		/// </summary>
		protected override void DestroySubElements()
		{
			this._addresses = null;
			this._contactMethods = null;
		}
	}
}
