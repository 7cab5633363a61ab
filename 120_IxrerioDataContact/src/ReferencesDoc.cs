using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: ReferenceDoc
	///  Represents a collection of References.  Represented in the XML as REFERENCES
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ReferencesDoc : CompanyTypesDoc<ReferenceDoc>
	{               
		/// <summary>
		/// Basic constructor
		/// </summary>
		public ReferencesDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">The peer object to copy</param>
		public ReferencesDoc(ReferencesDoc peer) : base(peer) {}
		
		/// <summary>
		/// Creates a new ReferencesDoc and inserts it into the parent Doc
		/// </summary>
		/// <param name="parent">The parent XML document</param>
		public ReferencesDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// <summary>
		/// XML element name for the reference collection; it must match stored documents.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("References"); //Don't certify: Tag 
	}
} //namespace Ixrerio.Data.Contact
