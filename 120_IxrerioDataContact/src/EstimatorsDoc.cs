using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///     parent: contact
	///     children: EstimatorDoc
	///  Represents a collection of Estimators.  Represented in the XML as ESTIMATORS
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class EstimatorsDoc : ContactTypesDoc<EstimatorDoc>
	{               
		/// <summary>
		/// Basic constructor
		/// </summary>
		public EstimatorsDoc() : base(TAG_NAME) {}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="peer">The peer object to copy</param>
		public EstimatorsDoc(EstimatorsDoc peer) : base(peer) {}
		
		/// <summary>
		/// Creates a new EstimatorsDoc and inserts it into the parent Doc
		/// </summary>
		/// <param name="parent">The parent XML document</param>
		public EstimatorsDoc(XactDoc parent) : base(parent, TAG_NAME) {}

		/// <summary>
		/// XML element name for the estimator collection; changing it breaks reading of existing
		/// documents.
		/// </summary>
		internal static readonly XMLTag TAG_NAME    = XMLTagStrings.GetTag("Estimators"); //Don't certify: Tag 
	}
} //namespace Ixrerio.Data.Contact
