using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: ContactSourceDoc
	///  Represents a collection of Contact Sources.  Represented in the XML as CSOURCES
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactSourcesDoc : XactDocContainer<ContactSourceDoc>, Jalterel.Core.Project.Contact.IContactSourcesDoc
	{               
		System.Collections.Generic.IList<Jalterel.Core.Project.Contact.IContactSourceDoc> Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactSourceDoc>.Items { get { return new XactDocList<Jalterel.Core.Project.Contact.IContactSourceDoc, ContactSourceDoc>(this); } }
		Jalterel.Core.Project.Contact.IContactSourceDoc Jalterel.Core.Pricelist.ICollectionDoc<Jalterel.Core.Project.Contact.IContactSourceDoc>.CreateItem() { return new ContactSourceDoc(); }

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ContactSourcesDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ContactSourcesDoc(ContactSourcesDoc peer) : base(peer) {}
		
		/// <summary>
		/// Creates a new ContactSourcesDoc and inserts it into the parent Doc
		/// </summary>
		/// <param name="parent">The parent XML document</param>
		public ContactSourcesDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// <summary>
		/// Copies the peer object into this object
		/// </summary>
		/// <param name="peer">The object to copy</param>
		public void Assign(ContactSourcesDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Returns a comma-delimited string containing all the Contact Sources
		/// </summary>
		public string GetDelimitedString()
		{
			// Empty collection gives an empty string. Example: sources "Web" and "Phone" give
			// "Web,Phone".
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			ContactSourceDoc source = new ContactSourceDoc();
			if (GetFirst(out source))
			{
				do
				{
					// Comma goes only between items, never leading or trailing.
					if (sb.Length > 0) sb.Append(",");
					sb.Append(source.Source);
				}
				while (GetNext(ref source));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Fills the ContactSourceDocs from the given list of sources
		/// </summary>
		/// <param name="sources">The comma-delimited list of sources</param>
		public void FillFromDelimitedString(string sources)
		{
			// Existing sources are discarded first, so this replaces the list rather than merging
			// into it.
			RemoveAllChildren();
			// Null input throws here. An empty string splits into one empty element, giving one
			// source with empty text. A source holding a comma comes back as two sources.
			string[] sourcesList = sources.Split(',');
			for (int i = 0; i < sourcesList.Length; ++i)
			{
				ContactSourceDoc source = new ContactSourceDoc();
				source.Source = sourcesList[i];
				Add(source);
			}
		}

		/// <summary>
		/// The tag used for this document in the XML 
		/// </summary>
		protected override XMLTag EleTag {get{return TAG_NAME;}}

		/// <summary>
		/// XML element name for the collection.
		/// </summary>
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CSOURCES"); //Don't certify: Tag 
	}
} //namespace Ixrerio.Data.Contact
