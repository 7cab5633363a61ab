namespace Ixrerio.Data.Contact
{
	/// <summary>
	/// Contact flags.
	/// </summary>
	[System.Flags]
	public enum ContactFlags
	{
		/// <summary>
		/// Bit flags; values combine with OR.
		/// </summary>
		NO_FLAGS				= 0,
		READ_ONLY				= 0x0001,
		ASSIGNMENT				= 0x0002,
		HIDE_XNET				= 0x0004,
		NO_QUICK_CODE			= 0x0008,
		SL_CONTACT				= 0x0010,
		SL_CLAIM_REP			= 0x0020,
		SL_ESTIMATOR			= 0x0040,
		SL_SALES_REP			= 0x0080,

		/// <summary>
		/// Company-type list bits; SL_ALL_COMPANY_TYPES below is built from these plus SL_AGENCY.
		/// </summary>
		SL_COMPANY				= 0x0100,
		SL_REFERENCE			= 0x0200,
		SL_CONTRACTOR			= 0x0400,
		SL_ADDR_GROUP			= 0x0800,

		SL_SELECT_MULT			= 0x2000,
		SL_NONE_ITEM			= 0x4000,	    
		SL_NO_AUTO_INS			= 0x8000,	    

		SL_INSERTING			= 0x10000,	   
		DEF_PRIMARY				= 0x20000,	  

		COMPRESSED				= 0x40000,	
		OK_ONLY_ONE				= 0x80000,
		
		ADMIN_INFO				= 0x100000,	
		SELECT_ONLY				= 0x200000,	
	    
		DEFAULT_HOME_TYPE		= 0x400000,

		SL_NO_FIRST_ITEM_FOCUS	= 0x800000,	
		SL_NO_IMAGE_LINK		= 0x1000000,

		SL_AGENCY				= 0x2000000,	
		SL_INSURER				= 0x8000000,	
		DEFAULT_PROPERTY_TYPE	= 0x10000000,	 

		// special combinations for the entire contact list
		SL_ALL_COMPANY_TYPES	= SL_COMPANY | SL_REFERENCE | SL_CONTRACTOR | SL_AGENCY,
		/// <summary>
		/// 0x70 adds SL_CONTACT, SL_CLAIM_REP and SL_ESTIMATOR. Adding equals OR only because those
		/// bits are absent from SL_ALL_COMPANY_TYPES; the result is 0x2000770.
		/// </summary>
		SL_MANAGER				= SL_ALL_COMPANY_TYPES + 0x70,
		/// <summary>
		/// 0x2070 is the SL_MANAGER bits plus SL_SELECT_MULT, giving 0x2002770.
		/// </summary>
		SL_NETADDR_SEL			= SL_ALL_COMPANY_TYPES + 0x2070,

		// Named by 209, which no version of the enum held; added at the end, no number moved.
		forEstimate				= 0x20000000,
		// Named by 209, which no version of the enum held; added at the end, no number moved.
		NoAssignment			= 0x40000000,
		// Named by 209, which no version of the enum held; added at the end, no number moved.
		CR_BSA_FIELDS_READ_ONLY	= 0x1000,
		// Named by 209, which no version of the enum held; added at the end, no number moved.
		coverage				= 0x4000000,
		// Named by 209, which no version of the enum held; added at the end, no number moved.
		// The sign bit: FlagFunctions.IsFlagOn tests "> 0" and would read it as off; only set (in 209), never read.
		ai						= unchecked((int)0x80000000),
		// Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved. All 32 bits are taken: these carry no bit of their own (142 only passes them on).
		Mailing = NO_FLAGS,
		ModeLimitedAddress = NO_FLAGS,
		EntryAtContact = NO_FLAGS,
		FilterOnMyCO = NO_FLAGS,
	}
} //namespace Ixrerio.Data.Contact
