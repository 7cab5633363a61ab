namespace Ixrerio.Data.ProjDoc
{
	using System;
	using Core.Sys;
	
	// 20140221 - NoMonetaryCalculations true
	#region Class VendorInvoice
	[ClassCertified(NoMonetaryCalculations = true)]
	public class VendorInvoiceDoc : XactDoc
	{
		#region Class Static Vars
		private static readonly XMLTag TAG_NAME 						= XMLTagStrings.GetTag("VENDOR_INVOICE");
		private static readonly XMLTag ATTR_INVOICE_CREATION_DATE		= XMLTagStrings.GetTag("invcCreationDate");
		private static readonly XMLTag ATTR_SUPPLEMENT_OF				= XMLTagStrings.GetTag("supplementOf");
		private static readonly XMLTag ATTR_VENDOR_COMP					= XMLTagStrings.GetTag("vendorCompany");
		private static readonly XMLTag ATTR_STORM_NO					= XMLTagStrings.GetTag("stormNo");
		private static readonly XMLTag ATTR_ADJUSTER_ID					= XMLTagStrings.GetTag("adjusterID");
		private static readonly XMLTag ATTR_ADJUSTER_NAME 				= XMLTagStrings.GetTag("adjusterName");
		private static readonly XMLTag ATTR_INVOICE_DATE				= XMLTagStrings.GetTag("invoiceDate");
		private static readonly XMLTag ATTR_POLICY_TYPE					= XMLTagStrings.GetTag("policyType");
		private static readonly XMLTag ATTR_GROSS_LOSS					= XMLTagStrings.GetTag("grossLoss");
		private static readonly XMLTag ATTR_ADJUSTMENT_FEE				= XMLTagStrings.GetTag("adjustmentFee");
		private static readonly XMLTag ATTR_LAST_VIEWED_DATE            = XMLTagStrings.GetTag("lastViewedDate");
		private static readonly XMLTag ATTR_DAILY_RATE                  = XMLTagStrings.GetTag("dailyRate");
		private static readonly XMLTag ATTR_ADJ_FEE_AMT					= XMLTagStrings.GetTag("adjFeeAmt");
        private static readonly XMLTag ATTR_DS_ID                       = XMLTagStrings.GetTag("datasetID");

		private const string ATTR_VALUE_BASE_ADJ_FEE					= "Base Adjustment Fee";
		private const string ATTR_VALUE_PHONE_ADJ_FEE					= "Phone Adjustment Charge";
		private const string ATTR_VALUE_SUPPLEMENT_FEE					= "Supplement/Reinspection";
		#endregion
		#region Constructors
		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoiceDoc() : base(TAG_NAME)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoiceDoc(VendorInvoiceDoc peer) : base(peer)        
        {
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public VendorInvoiceDoc(XactDoc parent) : base(parent, TAG_NAME)
		{
		}
		#endregion
		#region XactDoc Overrides
		/// <summary>
		/// Use this function to destory references to child documents or objects. This is called 
		/// just before the base XactDoc cleans up its own references.
		/// </summary>
		protected override void DestroySubElements()
		{
			// Only the cached wrappers are dropped here. The next access to ServiceFees,
			// ClaimSummary or Roofs builds a fresh wrapper bound to this document.
			_serviceFees = null;
			_claimSummary = null;
			_roofsDoc = null;
		}
		#endregion
		#region Methods
		/// <summary>
		/// Method called to compose the invoice doc ID. It is composed of COMPANY : DATE TIME
		/// </summary>
		/// <returns></returns>
		public string GetID()
		{
			// The key depends on the current culture, because the long time string is formatted
			// from DateTime. An ID built under one culture may not match under another, and
			// Get(string) would then find nothing. For a company "X", the key takes the form "X :
			// <short date> <long time>".
			XWDateTime invCreationTime = InvoiceCreationDate;
			// Time is kept only to the precision of the long time string. Two invoices from the
			// same company created within that span get the same ID, and lookups by ID return the
			// first of them.
			return string.Format("{0} : {1} {2}", VendorCompany, 
												  invCreationTime.ToShortDateString(), 
												  invCreationTime.DateTime.ToLongTimeString());
		}
		#endregion
		#region Sub Element Accessors
		private ServiceFeesDoc _serviceFees;
		/// <summary>
		/// Sub element accessor
		/// </summary>
		public ServiceFeesDoc ServiceFees 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Element,
						  Recurrance			= Recurrance.One,
						  RequiresReview		= true)]
			get 
			{
				// The wrapper is created lazily with this document as parent, so the getter never
				// returns null.
				if (_serviceFees == null)
				{
					_serviceFees              = new ServiceFeesDoc(this);
				}
				return _serviceFees;
			}
			set
			{
				// The incoming document's content is copied into the child held here, via the
				// getter, rather than replacing the reference. The child therefore stays attached
				// to this invoice, and a null value goes straight to Assign.
				ServiceFees.Assign(value);
			}
		}
        
        private VIClaimSummaryDoc _claimSummary;
		/// <summary>
		/// Sub element accessor
		/// </summary>
		public VIClaimSummaryDoc ClaimSummary 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Element,
						  Recurrance			= Recurrance.One,
						  RequiresReview		= true)]
			get 
			{
				if (_claimSummary == null)
				{
					_claimSummary              = new VIClaimSummaryDoc(this);
				}
				return _claimSummary;
			}
			set
			{
				// Same as ServiceFees: content is assigned into the owned child, which is created
				// first if needed.
				ClaimSummary.Assign(value);
			}
		}

        private VIRoofsDoc _roofsDoc;
		/// <summary>
		/// Sub element accessor
		/// </summary>
		public VIRoofsDoc Roofs 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Element,
						  Recurrance			= Recurrance.One,
						  RequiresReview		= true)] 
			get 
			{
				if (_roofsDoc == null)
				{
					_roofsDoc              = new VIRoofsDoc(this);
				}
				return _roofsDoc; 
			}
			set
			{
				// Same as ServiceFees: content is assigned into the owned child, which is created
				// first if needed.
				Roofs.Assign(value);
			}
		}
		#endregion
		#region Attribute Accessor
		/// <summary>
		/// The time at which the invoice was created. This is important to remember because is it 
		/// used as an identifier of the invoice. No other invoice can have this value.
		/// </summary>
		public XWDateTime InvoiceCreationDate 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_XWDateTime,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDateTime(ATTR_INVOICE_CREATION_DATE); }
			// VendorInvoicesDoc.Get(XWDateTime) compares against this value, and GetID includes
			// it. Changing it changes how the invoice is found.
			set { Write(ATTR_INVOICE_CREATION_DATE, value); }
		}

		/// <summary>
		/// If this invoice is a supplement of another invoice, then this will give the create-date of 
		/// the original/base/root invoice. This date can be used to search the base/root invoice.
		/// </summary>
		public XWDateTime SupplementOf 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_XWDateTime,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDateTime(ATTR_SUPPLEMENT_OF); }
			// A supplement points at its root invoice by that invoice's InvoiceCreationDate, so
			// both values must stay identical for the link to resolve.
			set { Write(ATTR_SUPPLEMENT_OF, value); }
		}

		/// <summary>
		/// The name of the vendor company
		/// </summary>
		public string VendorCompany 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_VENDOR_COMP); }
			// Part of the GetID key, so renaming the company changes the invoice's string ID.
			set { Write(ATTR_VENDOR_COMP, value); }
		}

		/// <summary>
		/// The number or description of the storm
		/// </summary>
		public string StormNumber
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_STORM_NO); }
			set { Write(ATTR_STORM_NO, value); }
		}

		/// <summary>
		/// ID for the adjuster
		/// </summary>
		public string AdjusterID 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_ADJUSTER_ID); }
			set { Write(ATTR_ADJUSTER_ID, value); }
		}

		/// <summary>
		/// The name of the adjuster
		/// </summary>
		public string AdjusterName 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_ADJUSTER_NAME); }
			set { Write(ATTR_ADJUSTER_NAME, value); }
		}

		/// <summary>
		/// The date at which this invoice was created. The time component is ignored here.
		/// </summary>
		public XWDateTime InvoiceDate 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_XWDateTime,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDate(ATTR_INVOICE_DATE); }
			set { Write(ATTR_INVOICE_DATE, value); }
		}

		/// <summary>
		/// If set to "Gross Loss Base", only supplements can be entered in this invoice. Otherwise the 
		/// invoice is a base invoice.
		/// </summary>
		public string PolicyType 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_POLICY_TYPE); }
			set { Write(ATTR_POLICY_TYPE, value); }
		}

		/// <summary>
		/// The gross loss for this invoice
		/// </summary>
		public double GrossLoss
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_double,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDouble(ATTR_GROSS_LOSS); }
			set { Write(ATTR_GROSS_LOSS, value); }
		}

		/// <summary>
		/// The type of vendor invoice adjustment fee.
		/// </summary>
		public VendorInvoiceAdjustmentFeeType AdjustmentFeeType 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get 
			{
				// Stored as display text rather than the enum name, so the three constants below
				// are the persisted values. Renaming them breaks reading existing data.
				string adjFeeString = ReadString(ATTR_ADJUSTMENT_FEE);
				// The match is exact and case-sensitive.
				switch (adjFeeString)
				{
					case ATTR_VALUE_BASE_ADJ_FEE:
						return VendorInvoiceAdjustmentFeeType.BaseAdjFee;
					case ATTR_VALUE_PHONE_ADJ_FEE:
						return VendorInvoiceAdjustmentFeeType.PhoneAdjFee;
					case ATTR_VALUE_SUPPLEMENT_FEE:
						return VendorInvoiceAdjustmentFeeType.SupplementFee;
					// A missing, empty or unrecognised value reads as BaseAdjFee, so an unset
					// attribute cannot be told apart from a real base fee.
					default:
						return VendorInvoiceAdjustmentFeeType.BaseAdjFee;
				}
			}
			set 
			{
				string tmp;
				switch (value)
				{
					case VendorInvoiceAdjustmentFeeType.BaseAdjFee:
						tmp = ATTR_VALUE_BASE_ADJ_FEE;
						break;
					case VendorInvoiceAdjustmentFeeType.PhoneAdjFee:
						tmp = ATTR_VALUE_PHONE_ADJ_FEE;
						break;
                    case VendorInvoiceAdjustmentFeeType.SupplementFee:
						tmp = ATTR_VALUE_SUPPLEMENT_FEE;
						break;
					// Enum values without a mapping are stored as the base fee text, which keeps
					// the attribute within the three known strings.
					default:
						tmp = ATTR_VALUE_BASE_ADJ_FEE;
						break;
				}
				Write(ATTR_ADJUSTMENT_FEE, tmp); 
			}
		}

		/// <summary>
		/// The adjustment fee amount. Unlike other double fields, this field allows negative
		/// values (has AllowNeg = true).
		/// </summary>
		public double AdjustmentFeeAmount 
		{ 
			// This is the only double here that declares a maximum and allows negatives. Credits
			// below zero are accepted, and the upper bound is 9999999999.99.
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_double,
						  MaxInclusive			= 9999999999.99,
						  AllowNeg				= true,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDouble(ATTR_ADJ_FEE_AMT); }
			set { Write(ATTR_ADJ_FEE_AMT, value); }
		}

		/// <summary>
		/// The time at which the invoice was last viewed. This is a time that is stored locally, that is,
		/// based on the machine's time zone
		/// </summary>
		public XWDateTime LastViewedDate 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_XWDateTime,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadDateTime(ATTR_LAST_VIEWED_DATE); }
			set { Write(ATTR_LAST_VIEWED_DATE, value); }
		}

		/// <summary>
		/// An attribute that indicated whether it is a daily rate claim or not. This value is 
		/// a duplicate of the daily rate value within the Claim summary section.
		/// </summary>
		public bool DailyRate 
		{ 
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_xbool,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadBool(ATTR_DAILY_RATE); }
			// This copy is not kept in step with the claim summary by anything in this class, so
			// callers must set both.
			set { Write(ATTR_DAILY_RATE, value); }
		}
                // <summary>
		// The Dataset ID.
		// </summary>
		public string DatasetID
		{
			[SchemaMethod(SchemaType			= SchemaType.Attribute,
						  TypeOfData			= TypeOfData.type_string,
						  Use					= SchemaUsage.required,
						  RequiresReview		= true)]
			get { return ReadString(ATTR_DS_ID); }
			set { Write(ATTR_DS_ID, value); }
		}
		#endregion
	}
	#endregion
}
