/*
 * Stores a contact's dated entries as CDATE elements inside a CDATES container, each entry holding
 * a type string and a date attribute. ContactDateDoc keys each entry by its Type.
 * ContactDatesDoc.Add passes that same value to Remove and then puts the new entry first among the
 * children. The explicit interface members convert between System.DateTime and the stored
 * XWDateTime, and they hand out a list view over the container.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	[ClassCertified(NoMonetaryCalculations = true)]
    public class ContactDateDoc : XactDocContained, Jalterel.Core.Project.Contact.IContactDateDoc
    {
        /// <summary>
        /// The interface sees a plain DateTime. Setting it wraps the value in an XWDateTime with
        /// SaveFormat.Date before it is written to the date attribute.
        /// </summary>
        System.DateTime Jalterel.Core.Project.Contact.IContactDateDoc.Date { get { return Date.DateTime; } set { Date = new XWDateTime(value, SaveFormat.Date); } }

        public ContactDateDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactDateDoc(ContactDateDoc peer)
			: base(peer)
		{
		}

		public void Assign(ContactDateDoc peer)
		{
            base.Assign(peer);
        }

		protected override XMLTag EleTag
		{
            [SchemaMethodAttribute(ExcludeFromSchema = true)]
			get { return TAG_NAME; }
        }

        /// <summary>
        /// The key is the Type attribute, which is the same value ContactDatesDoc.Add passes to
        /// Remove before it inserts.
        /// </summary>
        public override string GetKey()
        {
		    return this.Type;
        }

        public string Type
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return this.ReadString(ATTR_TYPE);}
            set { this.Write(ATTR_TYPE, value); }
        }

        public XWDateTime Date
        {
            [SchemaMethodAttribute(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
		    get {return this.ReadDate(ATTR_DATE);}
            set { this.Write(ATTR_DATE, value); }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CDATE");
        internal static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
        internal static readonly XMLTag ATTR_DATE = XMLTagStrings.GetTag("date");
    }
	
	[ClassCertified(NoMonetaryCalculations = true)]
    public class ContactDatesDoc : XactDocContainer<ContactDateDoc>, Jalterel.Core.Project.Contact.IContactDatesDoc
    {
        System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IContactDateDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactDateDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IContactDateDoc, ContactDateDoc>(this); } }
        Jalterel.Core.Project.Contact.IContactDateDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactDateDoc>.CreateItem() { return new ContactDateDoc(); }

        public ContactDatesDoc()
			: base(TAG_NAME)
		{
		}
	
		public ContactDatesDoc(ContactDatesDoc peer)
			: base(peer)
		{
		}

		public ContactDatesDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public void Assign(ContactDatesDoc peer)
		{
            base.Assign(peer);
        }

		/// <summary>
		/// Calls Remove with the new entry's Type, then inserts the entry before the current first
		/// child, or appends it when there is no child. The most recently added entry therefore
		/// comes first. Example: adding type A and then type B leaves B ahead of A.
		/// </summary>
		public void Add(ContactDateDoc dateDoc)
		{
			base.Remove(dateDoc.Type);

			ContactDateDoc remDateDoc = new ContactDateDoc();
			// remDateDoc is a scratch wrapper passed to GetFirstChild. When a first child exists,
			// it becomes the anchor for AddChildBefore.
			if(base.GetFirstChild(remDateDoc))
			{
				base.AddChildBefore(remDateDoc, dateDoc);
			}
			else
			{
		    	base.AppendChild(dateDoc);
			}
		}

        protected override XMLTag EleTag
		{
            get { return TAG_NAME; }
        }

		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CDATES");
    }
}
