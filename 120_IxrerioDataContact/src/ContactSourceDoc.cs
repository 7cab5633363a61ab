using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: CSOURCES
	///     children: (None)
	///  Represents a single contact Source to XML.  Represented in the XML as CSOURCE
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContactSourceDoc : XactDocContained, Jalterel.Core.Project.Contact.IContactSourceDoc
	{               
		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ContactSourceDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ContactSourceDoc(ContactSourceDoc peer) : base(peer) {}
		
		/// <summary>
		/// Readback the name of the html link for this contact source
		/// </summary>
		/// <returns>The name of this link</returns>
		public override string GetKey()
		{
			// The source string is the key, so the base container looks sources up by their text.
			return Source;
		}

		/// <summary>
		/// Copies the peer object into this object
		/// </summary>
		/// <param name="peer">The object to copy</param>
		public void Assign(ContactSourceDoc peer)
		{
			// Copies only what the base copies.
			base.Assign(peer);
		}

		/// <summary>
		/// The tag used for this document in the XML 
		/// </summary>
		protected override XMLTag EleTag {get{return TAG_NAME;}}

		/// <summary>
		/// The Source/Link for this contact
		/// </summary>
		public string Source
		{
			// Stored as written; the text should hold no comma, because ContactSourcesDoc joins
			// and splits the list on commas.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, 
					 Use = SchemaUsage.required, RequiresReview = true)]
			get {return ReadString(ATTR_SOURCE);}
			set {Write(ATTR_SOURCE, value);}
		}

		/// <summary>
		/// XML element and attribute names; changing them breaks reading of existing documents.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("CSOURCE"); //Don't certify: Tag 
		internal static readonly XMLTag ATTR_SOURCE = XMLTagStrings.GetTag("source"); //Don't certify: Tag
	}
} //namespace Ixrerio.Data.Contact
