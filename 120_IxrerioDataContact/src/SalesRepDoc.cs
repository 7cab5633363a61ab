using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.Contact
{
	/// <summary>
	///    parent:    ixrerio
	///    children:  ADDRESSES, TELEPHONES, EMAILS, WEBSITES?
	///  Represents a single Sales Rep to XML.  Represented in the XML as SALESREP
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SalesRepDoc : EstimatorDoc
	{  
		/// <summary>
		/// Sales reps reuse EstimatorDoc with their own type name and id "4", which keeps them
		/// apart from estimators.
		/// </summary>
		internal const string TYPE_NAME       = "SalesRep";
		internal const string SALES_REP_FIXED_ID   = "4";

		/// <summary>
		/// Base constructor for this class
		/// </summary>
		public SalesRepDoc() 
			: base(TYPE_NAME, SALES_REP_FIXED_ID){}

		/// <summary>
		/// Copy constructor for the class
		/// </summary>
		/// <param name="peer">The object to duplicate</param>
		public SalesRepDoc(SalesRepDoc peer) 
			: base(peer){}

		/// <summary>
		/// Constructor for this class as a child element in parent
		/// </summary>
		/// <param name="parent">The parent element which will be the EleDoc for this object</param>
		public SalesRepDoc(XactDoc parent) 
			: base(parent, TYPE_NAME, SALES_REP_FIXED_ID){}
	} //class
} //namespace
