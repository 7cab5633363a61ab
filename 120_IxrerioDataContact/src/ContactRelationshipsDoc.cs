using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: ContactRelationshipDoc
	///  Represents a collection of Contact Relationship Blocks.  
	///  Represented in the XML as CRELATIONSHIPS
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactRelationshipsDoc : XactDocContainer<ContactRelationshipDoc>, Jalterel.Core.Project.Contact.IContactRelationshipsDoc
	{               
		System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IContactRelationshipDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactRelationshipDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IContactRelationshipDoc, ContactRelationshipDoc>(this); } }
		Jalterel.Core.Project.Contact.IContactRelationshipDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactRelationshipDoc>.CreateItem() { return new ContactRelationshipDoc(); }

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ContactRelationshipsDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ContactRelationshipsDoc(ContactRelationshipsDoc peer) : base(peer) {}
		
		/// <summary>
		/// Creats a new ContactRelationshipsDoc and inserts it into the parent Doc
		/// </summary>
		/// <param name="parent">The parent XML document</param>
		public ContactRelationshipsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// <summary>
		/// Copies the peer object into this object
		/// </summary>
		/// <param name="peer">The object to copy</param>
		public void Assign(ContactRelationshipsDoc peer)
		{
			// Copies only what the base container copies.
			base.Assign(peer);
		}

		/// <summary>
		/// Adds the given Contact Relationship Doc at the front of the list of Contact Relationship Docs,
		/// replacing any existing one with the same type
		/// </summary>
		/// <param name="relationshipDoc">The relationship to add</param>
		public void Add(ContactRelationshipDoc relationshipDoc)
		{
			// remove the existing relationship doc with this type -- there should not be duplicates.
			base.Remove(relationshipDoc.Type);

			// Scratch doc that receives the first child, if there is one, so the new relationship
			// can be placed before it.
			ContactRelationshipDoc businessContactRelationshipDoc = new ContactRelationshipDoc();
			// New relationships go to the front. An empty list has no first child, so the
			// relationship is appended instead.
			if (GetFirstChild(businessContactRelationshipDoc))
			{
				AddChildBefore(businessContactRelationshipDoc, relationshipDoc);
			}
			else
			{
				AppendChild(relationshipDoc);
			}
		}

		/// <summary>
		/// The tag used for this document in the XML 
		/// </summary>
		protected override XMLTag EleTag {get{return TAG_NAME;}}
	      
		/// <summary>
		/// XML element name for the collection; it must match stored documents.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("CRELATIONSHIPS"); //Don't certify: Tag 
	}
} //namespace Ixrerio.Data.Contact
