/*
 * Holds one email address as the address attribute of an element whose tag defaults to EMAIL.
 * ContactMethodsDoc uses the internal constructor to create the same kind of element under
 * ALTEMAIL. EleTag returns the stored tag, so each element is written under its own name.
 */
using System;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
    public class EmailDoc : XactDoc, Jalterel.Core.Project.Contact.IEmailDoc
    {
        public EmailDoc()
			: base(TAG_NAME)
		{
		}

        public EmailDoc([NotNull] EmailDoc peer)
			: base(peer)
		{
		}
	
		public EmailDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// An email element under another tag (ContactMethodsDoc's ALTEMAIL).
		/// </summary>
		internal EmailDoc([NotNull] XactDoc parent, XMLTag tag)
			: base(parent, tag)
		{
			_tag = tag;
		}

		/// <summary>
		/// Stays EMAIL for the public constructors. The internal constructor overwrites it with the
		/// tag it is given.
		/// </summary>
		private readonly XMLTag _tag = TAG_NAME;
	
		public void Assign([NotNull] EmailDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Only the address is copied. The copy is built with the public constructor, so it carries
		/// the EMAIL tag even when copied from an ALTEMAIL element.
		/// </summary>
		[NotNull]
        public EmailDoc Copy()
		{
			EmailDoc emailDoc;
			EmailDoc newEmailDoc = new EmailDoc();
			newEmailDoc.Address = this.Address;

			emailDoc = newEmailDoc;

			return emailDoc;
		}

		protected override XMLTag EleTag
		{
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
			get { return _tag; }
		}

        public string Address
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return (this.ReadString(ATTR_ADDRESS));}
            set { this.Write(ATTR_ADDRESS, value); }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EMAIL");
		internal static readonly XMLTag	ATTR_ADDRESS = XMLTagStrings.GetTag("address");
    }
}
