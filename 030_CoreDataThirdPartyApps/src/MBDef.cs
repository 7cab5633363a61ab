/*
 * Collects the constants used to build and read MBXML request documents: command request ids,
 * default ids, field length and decimal limits, status and API result codes, and the element names
 * for sessions, commands and records. Its static methods map TransferTypeEnum to element names and
 * recognise the sentinel strings that stand in for a failed or cancelled client or job id. The
 * struct has no instance fields, so every member is reached through the type name.
 */
namespace Core.Data.ThirdPartyApps
{
    public struct MBDef
    {
		/// <summary>
		/// Holds only space and tab; line breaks are not included. The array is public and not
		/// readonly, so any code can change its entries.
		/// </summary>
		public static char[] WHITE_SPACE_CHARS = new char[] { ' ', '\t' };

		/// <summary>
		/// A bare file name with no folder part.
		/// </summary>
		public const string						LOG_FILENAME				= "MBCOM.LOG";

		// comand ids (arbitrary, used by api)
		public const string           CONNECT_TEST_ID             = "1000";
		/// <summary>
		/// Every command id differs from the others and is a string, so a new command should take
		/// an unused value.
		/// </summary>
		public const string           ADD_REQUEST_ID              = "2000";
		public const string           QUERY_REQUEST_ID            = "3000";
		public const string           MODIFY_REQUEST_ID           = "4000";
		public const string           SQL_QUERY_REQUEST_ID        = "5000";
		public const string           DEL_REQUEST_ID              = "6000";
        public const string           GET_COMPANIES_ID            = "7000";

		// MB defaults
		public const string           DEFAULT_REQUEST_ID          = "1";

        // Jalterel defaults
        public const string           DEFAULT_BSC_PHASE_ID        = "0";
        /// <summary>
        /// All the default phase and bid item ids are "0".
        /// </summary>
        public const string           DEFAULT_FEES_PHASE_ID       = "0";
        public const string           DEFAULT_BIDITEM_ID          = "0";
        public const string			  PROPOSALBASIS_COSTCODE	  = "1";

        /// <summary>
        /// These are ints, unlike the string ids beside them, so they can be used in arithmetic.
        /// </summary>
        public const int              DEFAULT_BSC_COST_CODE_OFFSET    = 5;
        public const int              DEFAULT_FEES_COST_CODE_OFFSET = 6;
        public const int              DEFAULT_COST_CODE_INCREMENT    = 10;



        /// <summary>
        /// The leading "0" in this text matches the default phase ids above.
        /// </summary>
        public const string           DEFAULT_PHASE_NAME          = "0-None(default phase)";
        
        public const string			  JOB_STATUS_BID				= "1";

		// cost codes (material, labor, ...) use ids 1, 2, 3,... 5
		// (these correspond to each row in the table)

		// we know the cost codes at compile time, so use defines instead of determining at runtime
        public const string           COST_TYPE_MATERIAL_ID       = "1";
        /// <summary>
        /// CostDivTypeEnum has no subcontract member, although this cost type id exists.
        /// </summary>
        public const string           COST_TYPE_LABOR_ID          = "2";
        public const string           COST_TYPE_EQUIP_ID          = "3";
        public const string           COST_TYPE_SUBCONTRACT_ID          = "4";
        public const string           COST_TYPE_OTHER_ID          = "5";

		// MB max lengths (update as needed)
		public const int			  SHORT_NAME_MAX			  = 15;
		/// <summary>
		/// Longest text accepted for each field; for example, a 40-character long name is over
		/// LONG_NAME_MAX of 30.
		/// </summary>
		public const int			  LONG_NAME_MAX				  = 30;
		public const int			  ADDRESS_MAX				  = 30;
		public const int			  CITY_MAX					  = 25;
		public const int			  TKF_DESC_MAX				  = 75;
		public const int			  COSTCODE_DESC_MAX			  = 30;
		public const int			  EMAIL_MAX					  = 30;

		public const int			  PHONE_EXT_MAX				  = 6;

        public const int              CRNCY_MAX_LENGTH            = 12;
        public const int              CRNCY_DECIMAL_DIGITS        = 2;
        public const int              QTY_MAX_LENGTH              = 12;
        public const int              QTY_DECIMAL_DIGITS          = 2;
	    /// <summary>
	    /// Takeoff quantities keep four decimal places, while other quantities keep two.
	    /// </summary>
	    public const int			  QTY_DECIMAL_DIGITS_TKF      = 4;
        public const int              PRCNT_MAX_LENGTH            = 6;
        public const int              PRCNT_DECIMAL_DIGITS        = 2;
        public const int              PROP_DESC_MAX_LENGTH        = 30;
        /// <summary>
        /// Counting the dot, 8 characters with 4 decimals leave at most 3 integer digits; for
        /// example, "100.0000" is exactly 8 characters.
        /// </summary>
        public const int              TAXRATE_MAX_LENGTH          = 8;     // includes decimal dot
        public const int              TAXRATE_DECIMAL_DIGITS      = 4;
        public const int              MAX_COMMENT_WORD_LENGTH     = 20;

		/// <summary>
		/// HRESULTs are held as signed ints, so failure codes appear as negative numbers. Two
		/// separate values share the not-started name.
		/// </summary>
		public const int			  COM_HRESULT_SUCCESS		  = 0;
		public const int			  COM_HRESULT_ERROR			  = -1;
		public const int			  COM_HRESULT_API_NOT_STARTED = -2146959355;
		public const int			  COM_HRESULT_API_NOT_STARTED2 = -2147417851;

		// status codes
		public const int              STATUS_GENERAL_ERROR        = -1;
        /// <summary>
        /// Zero is success and -1 is a general error; the other statuses are spaced 10 apart.
        /// </summary>
        public const int              STATUS_NO_ERROR             = 0;
        public const int              STATUS_USER_CANCELED        = 10;
        public const int              STATUS_ALREADY_INITED       = 20;
        public const int              STATUS_NO_CONNECTION        = 30;


		// MB error codes
        public const int              STAUS_SQL_PARSE_FAILURE     = 12604;


		// from sdk
        public const int              APISTATUS_OK                        = 0;
        /// <summary>
        /// By their names, 10000–10005 concern user and login checks, 10600–10607 concern the XML
        /// document, session and company nodes, and values from 11001 upward concern individual
        /// records.
        /// </summary>
        public const int              APISTATUS_INTERNAL_ERROR            = 10000;
        public const int              APISTATUS_INVALID_USER_PASSWORD     = 10001;
        public const int              APISTATUS_MISSING_USERNAME          = 10002;
        public const int              APISTATUS_MISSING_USERNODE          = 10003;
        public const int              APISTATUS_SUPERVISOR_NOTALLOWED     = 10004;
        public const int              APISTATUS_NOT_API_USER              = 10005;
        public const int              APISTATUS_INVALID_XML               = 10600;
        public const int              APISTATUS_SCHEMA_VALIDATION_FAIL    = 10601;
        public const int              APISTATUS_VERSION_MISMATCH          = 10602;
        public const int              APISTATUS_MISSING_SESSIONNODE       = 10603;
        public const int              APISTATUS_MISSING_COMPANY           = 10604;
        public const int              APISTATUS_MISSING_COMPANYNODE       = 10605;
        public const int              APISTATUS_INVALID_COMPANY           = 10606;
        public const int              APISTATUS_NO_MBXML_REQUEST          = 10607;
        public const int              APISTATUS_DUPLICATE_ID              = 11001;
        public const int              APISTATUS_CANNOT_ADD_DUPLICATE_TKF  = 12000;
        public const int              APISTATUS_OBJECT_SECURITY_NOT_ENABLED = 12806;
        public const int              APISTATUS_VALIDATION_FAILED_FIELD   = 14050;
        public const int              APISTATUS_INVALID_FOREIGN_KEY       = 14051;

        /// <summary>
        /// These strings are stored in place of a real client or job id; ClientIDIsError and
        /// JobIDIsError test for them.
        /// </summary>
        public const string           SET_CLIENTID_ERROR          = "ClientID_Error";
        public const string           SET_CLIENTID_CANCEL         = "ClientID_Cancel";
        public const string           SET_JOBID_ERROR             = "JobID_Error";
        public const string           SET_JOBID_CANCEL            = "JobID_Cancel";


		// doc tags (sdk documented)
		public const string			  DOC_TAG_API				  = "api:MBXML";

		/// <summary>
		/// Elements for the session block and the company and user inside it.
		/// </summary>
		public const string			  DOC_TAG_SESSION			  = "MBXMLSession";
		public const string			  DOC_TAG_COMPANY			  = "Company";
		public const string			  DOC_TAG_USER				  = "User";

		public const string			  DOC_TAG_MSGS				  = "MBXMLMsgs";
		/// <summary>
		/// Postfixes that go after another tag name, one for requests and one for responses.
		/// </summary>
		public const string			  DOC_TAG_RQ_POSTFIX		  = "Rq";
		public const string			  DOC_TAG_RS_POSTFIX		  = "Rs";

		/// <summary>
		/// Attribute names for the id of a request and of a message set.
		/// </summary>
		public const string			  DOC_TAG_REQUESTID			  = "requestID";
		public const string			  DOC_TAG_MESSAGE_SETID       = "messageSetID";

		// commands
		public const string			  DOC_TAG_ADD				  = "Add";
		/// <summary>
		/// Command element names, alongside DOC_TAG_ADD.
		/// </summary>
		public const string			  DOC_TAG_QRY				  = "Qry";
		public const string			  DOC_TAG_MOD				  = "Mod";
		public const string			  DOC_TAG_DEL				  = "Del";
        public const string           DOC_TAG_COMP_NAMES          = "CompanyNamesGet";

		public const string           DOC_TAG_SQL                 = "SQL";
		public const string           DOC_TAG_SQLRUN              = "SQLRun";

		// doc tags (copied from xsd)
		public const string			  DOC_TAG_OBJECTID			  = "ObjectID";
		public const string			  DOC_TAG_OBJECTREF			  = "ObjectRef";

		public const string			  DOC_TAG_CLIENT			  = "Client";
		public const string			  DOC_TAG_CLIENTSTATUS_REF    = "ClientStatusRef";
		public const string			  DOC_TAG_EMAIL				  = "Email1";
		public const string			  DOC_TAG_SHORT_NAME		  = "ShortName";
		public const string			  DOC_TAG_NAME			      = "Name"; 
		public const string			  DOC_TAG_BIDITEMID			  = "BidItemID";

		public const string			  DOC_TAG_JOB				  = "Job";
        public const string           DOC_TAG_PHASEADD            = "PhaseAdd";
        public const string           DOC_TAG_PHASEID             = "PhaseID";

        /// <summary>
        /// PHASE_DESC, COSTCODE_DESC and DIVISION_DESC all have the value "Desc"; only the record
        /// element around them tells them apart.
        /// </summary>
        public const string           DOC_TAG_PHASE_DESC          = "Desc";

        public const string           DOC_TAG_COSTCODE            = "CostCode";
        public const string           DOC_TAG_COSTCODE_DESC               = "Desc";
        public const string           DOC_TAG_COSTDIVISIONREF             = "CostDivisionRef";

        public const string           DOC_TAG_DIVISION            = "Division";
        public const string           DOC_TAG_DIVISION_DESC       = "Desc";

        public const string             DOC_TAG_ADDRESS1            = "Addr1";
        public const string             DOC_TAG_ADDRESS2            = "Addr2";
        public const string           DOC_TAG_CITY                = "City";
        public const string           DOC_TAG_STATE               = "State";
        public const string           DOC_TAG_POSTAL_CODE         = "PostalCode";

		public const string			  DOC_TAG_NO_ADDR_PREFIX      = "";
		public const string			  DOC_TAG_BILLING_PREFIX	  = "Billing";
		public const string			  DOC_TAG_SHIPPING_PREFIX	  = "Shipping";

        public const string           DOC_TAG_PHONE               = "Phone";

        public const string           DOC_TAG_DATE_PLANS_RCVD     = "PlansReceivedDate";
        public const string           DOC_TAG_DATE_CONTRACT       = "ContractDate";
        public const string           DOC_TAG_DATE_START          = "StartDate";
        public const string           DOC_TAG_DATE_END            = "EndDate";

        public const string           DOC_TAG_JOBSTATUS           = "JobStatus";

        public const string           DOC_TAG_JOB_CLIENTREF       = "ClientRef";

        public const string           DOC_TAG_PHONE1              = "Phone1";
        public const string           DOC_TAG_PHONE_EXT1          = "PhoneExtension1";
        public const string           DOC_TAG_FAX1                = "Fax1";
        public const string           DOC_TAG_MOBILE1             = "Mobile1";
        public const string           DOC_TAG_PAGER1              = "Pager1";

        public const string           DOC_TAG_TAKEOFF             = "Takeoff";
        public const string           DOC_TAG_TAKEOFFLINEADD      = "TakeoffLineAdd";
        /// <summary>
        /// TKF_BIDITEMID is defined as BIDITEMID, so changing that constant changes this one too.
        /// </summary>
        public const string           DOC_TAG_TKF_BIDITEMID       = DOC_TAG_BIDITEMID;
        public const string           DOC_TAG_TKF_PHASEID         = "PhaseID";
        /// <summary>
        /// TKF_DESCRIPTION and PROP_DESC are defined as PHASE_DESC, so one change affects all
        /// three.
        /// </summary>
        public const string           DOC_TAG_TKF_DESCRIPTION     = DOC_TAG_PHASE_DESC;
        public const string             DOC_TAG_TKF_ALPHAPART       = "AlphaPart";
        public const string           DOC_TAG_TKF_UNIT            = "Unit";
        public const string           DOC_TAG_TKF_QUANTITY        = "Quantity";
        public const string           DOC_TAG_TKF_UNITPRICE       = "UnitPrice";
        public const string           DOC_TAG_TKF_TAX_DISTRICT_REF= "SalesTaxDistrictRef";
        public const string           DOC_TAG_TKF_OVERHEAD_RATE   = "OverheadRate";
        public const string           DOC_TAG_TKF_PROFIT_RATE     = "ProfitRate";
        public const string           DOC_TAG_TKF_COSTCODE_REF    = "CostCodeRef";
        public const string           DOC_TAG_TKF_COSTTYPE_REF    = "CostTypeRef";

        public const string           DOC_TAG_BUDGET              = "Budget";
        public const string           DOC_TAG_BUDGETLINEADD       = "BudgetLineAdd";
        /// <summary>
        /// BGT_PHASEID is defined as PHASEID, so they cannot drift apart.
        /// </summary>
        public const string           DOC_TAG_BGT_PHASEID         = DOC_TAG_PHASEID;
        public const string           DOC_TAG_BGT_COSTCODE_REF    = "CostCodeRef";
        public const string           DOC_TAG_BGT_HOURS           = "Hours";
        public const string           DOC_TAG_BGT_MAT_AMT         = "MaterialAmount";
        public const string           DOC_TAG_BGT_LAB_AMT         = "LaborAmount";
        public const string           DOC_TAG_BGT_EQUIP_AMT       = "EquipmentAmount";
        public const string           DOC_TAG_BGT_OTHER_AMT       = "OtherAmount";
        public const string           DOC_TAG_BGT_USER6_AMT       = "UserDefined6Amount";
        public const string           DOC_TAG_BGT_USER7_AMT       = "UserDefined7Amount";
        public const string           DOC_TAG_BGT_USER8_AMT       = "UserDefined8Amount";
        public const string           DOC_TAG_BGT_USER9_AMT       = "UserDefined9Amount";
        public const string           DOC_TAG_BGT_UNIT            = "Unit";
        public const string           DOC_TAG_BGT_QTY             = "Quantity";
        public const string			  DOC_TAG_BGT_MEMO			  = "Memo";

        public const string           DOC_TAG_PROPOSAL            = "Proposal";
        public const string           DOC_TAG_PROPOSALLINEADD     = "ProposalLineAdd";
        public const string           DOC_TAG_PROP_MAT_AMT        = "ProposedMaterialAmount";
        public const string           DOC_TAG_PROP_DESC           = DOC_TAG_PHASE_DESC;

		public const string			  DOC_TAG_PROPOSALBASIS		  = "ProposalBasis";

        public const string           DOC_TAG_SALES_TAX_DISTRICT  = "SalesTaxDistrict";
        public const string           DOC_TAG_TAX_ENTITY          = "TaxEntity";
        public const string           DOC_TAG_TAX_RATE            = "TaxRate";

		/// <summary>
		/// The prefix is part of the name, so a lookup must match the full "z:row" string.
		/// </summary>
		public const string			  DOC_TAG_RESP_DATA_ROW		  = "z:row";

		public const string			  XML_HEADER				  = "";
		/// <summary>
		/// Declares the api prefix that DOC_TAG_API uses.
		/// </summary>
		public const string			  XML_NAMESPACE_AT_NAME		  = "xmlns:api";
		public const string			  XML_NAMESPACE_AT_VALUE	  = "http://masterbuilder.intuit.com/api";

		// 'codes' used for cost to add
		public enum CostDivTypeEnum
		{
			/// <summary>
			/// DONT_ADD is 0 and the rest count up from 1, so each _NCS member equals its plain
			/// member plus 5. For example, HOURS is 1 and HOURS_NCS is 6.
			/// </summary>
			DONT_ADD = 0,
			HOURS,
			MATERIAL,
			LABOR,
			EQUIP,
			OTHER,
			HOURS_NCS,
			MATERIAL_NCS,
			LABOR_NCS,
			EQUIP_NCS,
			OTHER_NCS,
		}

		// used to get the report in the right form + all the data
		public enum TransferTypeEnum { TAKEOFF = 0, BUDGET, PROPOSAL }
		/// <summary>
		/// Gives the same tags as GetTransferTypeDocTag for the three known values. They differ
		/// only on an undefined value: (TransferTypeEnum)5 gives "Unnamed" here and "" from the
		/// other method.
		/// </summary>
		public static string GetTransferTypeName( TransferTypeEnum transType )
		{
			switch ( transType )
			{
				case TransferTypeEnum.TAKEOFF:	return MBDef.DOC_TAG_TAKEOFF;
				case TransferTypeEnum.BUDGET:	return MBDef.DOC_TAG_BUDGET;
				case TransferTypeEnum.PROPOSAL: return MBDef.DOC_TAG_PROPOSAL;

				default:						return "Unnamed";
			}
		}

		public static string GetTransferTypeDocTag( TransferTypeEnum transType )
		{
			switch ( transType )
			{
				case TransferTypeEnum.TAKEOFF:  return MBDef.DOC_TAG_TAKEOFF;
				case TransferTypeEnum.BUDGET:   return MBDef.DOC_TAG_BUDGET;
				case TransferTypeEnum.PROPOSAL: return MBDef.DOC_TAG_PROPOSAL;

				default:                        return "";
			}
		}

		/// <summary>
		/// The string switch is ordinal and case-sensitive: "JobID_Cancel" gives true,
		/// "jobid_cancel" gives false, and null matches no case and gives false.
		/// </summary>
		public static bool JobIDIsError( string jobID )
		{
			switch ( jobID )
			{
				case SET_JOBID_ERROR:
				case SET_JOBID_CANCEL:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Same rule as JobIDIsError, for the client sentinels.
		/// </summary>
		public static bool ClientIDIsError( string clientID )
		{
			switch ( clientID )
			{
				case SET_CLIENTID_ERROR:
				case SET_CLIENTID_CANCEL:
					return true;
			}

			return false;
		}
    }
}
