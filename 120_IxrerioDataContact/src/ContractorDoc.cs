using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	/// 	parent:    ixrerio
	/// 	children:  
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ContractorDoc : CompanyTypeDoc<ContractorDoc>, Jalterel.Core.Project.Contact.IContractorDoc
	{  
		/// <summary>
		/// Type name and fixed id are passed to the base on every new contractor; the id "6" must
		/// stay distinct from the other contact types.
		/// </summary>
		internal const string TYPE_NAME       = "Contractor";
		internal const string CONTRACTOR_FIXED_ID   = "6";

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ContractorDoc() 
			: base(TYPE_NAME, CONTRACTOR_FIXED_ID){}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ContractorDoc(ContractorDoc peer) 
			: base(peer){}

		/// <summary>
		/// Constructor for this class as a child element in parent
		/// </summary>
		/// <param name="parent">The parent element which will be the EleDoc for this object</param>
		public ContractorDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, CONTRACTOR_FIXED_ID){}
	} //class
} //namespace
