using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: ContractorDoc
	///  Represents a collection of Contractors.  Represented in the XML as Contractors
	/// </summary>
	public class ContractorsDoc : CompanyTypesDoc<ContractorDoc>
	{               
		/// <summary>
		/// Basic constructor
		/// </summary>
		public ContractorsDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">The peer object to copy</param>
		public ContractorsDoc(ContractorsDoc peer) : base(peer) {}
		
		/// <summary>
		/// Creates a new ContractorsDoc and inserts it into the parent Doc
		/// </summary>
		/// <param name="parent">The parent XML document</param>
		public ContractorsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// <summary>
		/// XML element name for the contractor collection; it must match stored documents.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("Contractors"); //Don't certify: Tag 
	}
} //namespace Ixrerio.Data.Contact
