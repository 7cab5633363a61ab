using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	/// 	parent:    ixrerio
	/// 	children:  
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ReferenceDoc : CompanyTypeDoc<ReferenceDoc>, Jalterel.Core.Project.Contact.IReferenceDoc
	{  
		/// <summary>
		/// Type name and fixed id given to the base; "5" must stay distinct from other contact type
		/// ids.
		/// </summary>
		internal const string TYPE_NAME       = "Reference";
		internal const string REFERENCE_FIXED_ID   = "5";

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public ReferenceDoc() 
			: base(TYPE_NAME, REFERENCE_FIXED_ID){}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public ReferenceDoc(ReferenceDoc peer) 
			: base(peer){}

		/// <summary>
		/// Constructor for this class as a child element in parent
		/// </summary>
		/// <param name="parent">The parent element which will be the EleDoc for this object</param>
		public ReferenceDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, REFERENCE_FIXED_ID){}
	} //class
} //namespace
