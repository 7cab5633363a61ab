/*
 * Stores a project's parameter settings as one PARAMS XML element built on XactDoc. Scalar
 * settings are attributes, or editor-text child elements, read and written through the base
 * class's typed Read/Write helpers and keyed by the static XMLTag constants. Several enum settings
 * are mapped to fixed stored strings, and stored text that matches none of them falls back to one
 * chosen member. Nested documents such as the company header, sales taxes and price-list fees are
 * created on first read with this document as parent and cached in private fields. Their setters
 * copy into that cached child instead of replacing it, and DestroySubElements clears the caches so
 * the next read builds fresh children.
 */
using System;

using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjPLShared;
// The project's sales taxes are the shared ones (the price list's SalesTaxesDoc derives from them).
using SalesTaxesDoc = Ixrerio.Data.ProjPLShared.SalesTaxesDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;


#pragma warning disable 1591
namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Parameter container for one project: every setting is persisted on the PARAMS element
	/// through the base class, and this class only adds typed accessors, the enum-to-text mappings
	/// and the lazily built child documents.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations=true)]
	public class PrmDoc : XactDoc
	{

	#region and static data -- usually not intended for public use
		/// <summary>
		/// Element name handed to the base class by the default and parent constructors and
		/// reported again by EleTag, so the document reads and writes under PARAMS.
		/// </summary>
		internal static readonly XMLTag TAG_NAME 							= XMLTagStrings.GetTag("PARAMS");
		#region attributes
			/// <summary>
			/// Each tag below names one attribute or child element of PARAMS; the accessors further
			/// down pair a tag with a typed read and write, so renaming a tag string changes what
			/// existing saved projects are read from.
			/// </summary>
			internal static readonly XMLTag ATTR_PL_CODE 						= XMLTagStrings.GetTag("priceList");
			internal static readonly XMLTag ATTR_PLLCM_USED 					= XMLTagStrings.GetTag("plLaborCostModel");
			internal static readonly XMLTag ATTR_USING_TAXABLE_DEFAULTS_PRICELIST = XMLTagStrings.GetTag("usingTDPricelist");
			internal static readonly XMLTag ATTR_JURIS 							= XMLTagStrings.GetTag("taxJurisdiction");
			internal static readonly XMLTag ATTR_JURIS_NONE 					= XMLTagStrings.GetTag("taxJurisdictionNoneSelected");
			/// <summary>
			/// Private, unlike its neighbours, so within this class only PLStamp reaches this
			/// attribute.
			/// </summary>
			private static readonly XMLTag ATTR_PL_STAMP						= XMLTagStrings.GetTag("plStamp");
			internal static readonly XMLTag ATTR_CHKPNT_PL 						= XMLTagStrings.GetTag("checkpointPL");
            internal static readonly XMLTag ATTR_PLFILTER_SELECTION             = XMLTagStrings.GetTag("PLFilterSelection");
			internal static readonly XMLTag ATTR_DEF_ACT 						= XMLTagStrings.GetTag("defaultAct");
			internal static readonly XMLTag ATTR_OPN_STAT 						= XMLTagStrings.GetTag("OPENSTATEMENT");
			internal static readonly XMLTag ATTR_CLOSING_STATEMENT 				= XMLTagStrings.GetTag("CLOSING_STATEMENT");
			internal static readonly XMLTag ATTR_LABOR_MINIMUM_TYPE				= XMLTagStrings.GetTag("laborMinimumType");
			internal static readonly XMLTag ATTR_LABOR_COST_MODEL				= XMLTagStrings.GetTag("laborCostModel");
			/// <summary>
			/// Holds the negation of ApplyLaborMinimums: true here means minimums are not applied.
			/// </summary>
			internal static readonly XMLTag ATTR_DONT_APPLY_LAB_MINS			= XMLTagStrings.GetTag("dontApplyLaborMins");
			internal static readonly XMLTag ATTR_ORDER_ONLINE 					= XMLTagStrings.GetTag("orderOnline");
			internal static readonly XMLTag ATTR_ORDER_ONLINE_URL 				= XMLTagStrings.GetTag("orderOnlineURL");
			internal static readonly XMLTag ATTR_OVERHEAD 						= XMLTagStrings.GetTag("overhead");
			internal static readonly XMLTag ATTR_PROFIT 						= XMLTagStrings.GetTag("profit");
			internal static readonly XMLTag ATTR_CUM_OP							= XMLTagStrings.GetTag("cumulativeOP");
			internal static readonly XMLTag ATTR_PERMIT_AMT 					= XMLTagStrings.GetTag("permitAmount");
			internal static readonly XMLTag ATTR_SAL_OPT 						= XMLTagStrings.GetTag("salvageOption");
			internal static readonly XMLTag ATTR_SAL_RET 						= XMLTagStrings.GetTag("salvageRetention");
			internal static readonly XMLTag ATTR_SAL_COV 						= XMLTagStrings.GetTag("salvageCoverage");
			internal static readonly XMLTag ATTR_DT_PL_MOD 						= XMLTagStrings.GetTag("plModifiedDateTime");
			internal static readonly XMLTag ATTR_ST_MOD 						= XMLTagStrings.GetTag("salesTaxModifiedByUser");
			internal static readonly XMLTag ATTR_DT_ST_MOD 						= XMLTagStrings.GetTag("salesTaxModifiedDateTime");
			internal static readonly XMLTag ATTR_DEF_REPAIRED_BY 				= XMLTagStrings.GetTag("defaultRepairedBy");
			internal static readonly XMLTag ATTR_DEF_DEP_TYPE 					= XMLTagStrings.GetTag("defaultDeprecType");
			internal static readonly XMLTag ATTR_DEF_DEP_BY 					= XMLTagStrings.GetTag("defaultDeprecBy");
			internal static readonly XMLTag ATTR_DEP_MAX 						= XMLTagStrings.GetTag("maxDepr");
			internal static readonly XMLTag ATTR_IGNORE_ITEM_DEPR_UNDER 		= XMLTagStrings.GetTag("ignoreItemDeprUnder");
			internal static readonly XMLTag ATTR_PERMIT_TYPE 					= XMLTagStrings.GetTag("permitType");
			internal static readonly XMLTag ATTR_SUBROGATION_NEEDED 			= XMLTagStrings.GetTag("subrogationNeeded");
			internal static readonly XMLTag ATTR_FEES							= XMLTagStrings.GetTag("Fees");
			internal static readonly XMLTag ATTR_FEES_NOTE						= XMLTagStrings.GetTag("FeesNote");
			internal static readonly XMLTag ATTR_MARGIN							= XMLTagStrings.GetTag("Margin");
			internal static readonly XMLTag ATTR_MARKUP							= XMLTagStrings.GetTag("Markup");
			internal static readonly XMLTag ATTR_IS_MARGIN						= XMLTagStrings.GetTag("IsMargin");
			internal static readonly XMLTag ATTR_IS_POST_ADDON					= XMLTagStrings.GetTag("isPostAddon");
			internal static readonly XMLTag ATTR_IS_DEP_MATERIAL				= XMLTagStrings.GetTag("depMat");
			internal static readonly XMLTag ATTR_IS_DEP_NON_MATERIAL			= XMLTagStrings.GetTag("depNonMat");
			internal static readonly XMLTag ATTR_IS_DEP_REMOVAL					= XMLTagStrings.GetTag("depRemoval");
			internal static readonly XMLTag ATTR_IS_DEP_ADDONS					= XMLTagStrings.GetTag("depAddOns");
			internal static readonly XMLTag ATTR_IS_DEP_TAXES					= XMLTagStrings.GetTag("depTaxes");
			internal static readonly XMLTag ATTR_IS_DEP_MATERIALS_ONLY			= XMLTagStrings.GetTag("depMaterialsOnly");
			internal static readonly XMLTag ATTR_DEF_BSC                        = XMLTagStrings.GetTag("defaultBSC");
			internal static readonly XMLTag ATTR_MIL_DATE                       = XMLTagStrings.GetTag("milDate");
			internal static readonly XMLTag ATTR_SOFT_EDIT_ERRORS               = XMLTagStrings.GetTag("softEditErrs");
			internal static readonly XMLTag ATTR_SOFT_EDIT_COMMENT              = XMLTagStrings.GetTag("softEditCmts");
		    /// <summary>
		    /// Holds the NoOPAction enum as its integer value, written and read by LastNoOPAction.
		    /// </summary>
		    internal static readonly XMLTag ATTR_LAST_NO_OP_ACT                 = XMLTagStrings.GetTag("noOPAction");
			/// <summary>
			/// Shared by BurdenTaxesAccum and BurdenAccumExists, which tests whether a number can
			/// be read from it.
			/// </summary>
			internal static readonly XMLTag ATTR_BURDEN_ACCUM                   = XMLTagStrings.GetTag("burdenAccum");
		    internal static readonly XMLTag ATTR_INCLUDE_ADV_PMTS               = XMLTagStrings.GetTag("incAdvPmts");
			internal static readonly XMLTag ATTR_ASK_REPRICE                    = XMLTagStrings.GetTag("askReprice");
			internal static readonly XMLTag ATTR_POLICY_TYPE                   	= XMLTagStrings.GetTag("policyType");
			internal static readonly XMLTag ATTR_ZIP_MATCHED_JURIS_FILTER       = XMLTagStrings.GetTag("zipMatchedJurisFilter");
			internal static readonly XMLTag ATTR_ZIP_MATCHED_JURIS_PL_NAME      = XMLTagStrings.GetTag("zipMatchedJurisPL");
			internal static readonly XMLTag ATTR_ZIP_MATCHED_JURIS_ZIP_CODE     = XMLTagStrings.GetTag("zipMatchedJurisZipCode");
			/// <summary>
			/// Holds the whole tag collection as a single serialized string, parsed and rebuilt by
			/// the Tags property.
			/// </summary>
			internal static readonly XMLTag ATTR_TAG_COLLECTION                 = XMLTagStrings.GetTag("tagCol");
			internal static readonly XMLTag ATTR_TAGS_OFF_FOR_ESTIMATE          = XMLTagStrings.GetTag("tagsOffForEstimate");
			internal static readonly XMLTag ATTR_TAGS_EDITED                    = XMLTagStrings.GetTag("tagsEdited");
			internal static readonly XMLTag ATTR_APPORTION_SC                   = XMLTagStrings.GetTag("apportionSC");
            internal static readonly XMLTag ATTR_VENDOR_EMAIL_TO                = XMLTagStrings.GetTag("vendorEmailTo");
			internal static readonly XMLTag ATTR_VENDOR_EMAIL_FROM              = XMLTagStrings.GetTag("vendorEmailFrom");
			internal static readonly XMLTag ATTR_VENDOR_EMAIL_SUBJECT           = XMLTagStrings.GetTag("vendorEmailSubj");
			internal static readonly XMLTag ATTR_VENDOR_EMAIL_MSG               = XMLTagStrings.GetTag("vendorEmailMsg");
            internal static readonly XMLTag ATTR_DEFAULT_JOB_TAX_TYPE           = XMLTagStrings.GetTag("jobTaxType");
            internal static readonly XMLTag ATTR_IS_CUSTOM_TAXES                = XMLTagStrings.GetTag("isCustTax");
			internal static readonly XMLTag ATTR_HIDE_CLEANING_ITEMS            = XMLTagStrings.GetTag("hideCleaningItems");
			internal static readonly XMLTag ATTR_GROSS_LIVING_AREA              = XMLTagStrings.GetTag("grossLivingArea");
			internal static readonly XMLTag ATTR_BSC_PAGE_VISITED               = XMLTagStrings.GetTag("bscPageVisited");
			internal static readonly XMLTag ATTR_LABOR_MINIMUMS_PAGE_VISITED    = XMLTagStrings.GetTag("laborMinimumsPageVisited");
			
			public const string PCA_TYPE_EBRCB_HOMEOWNER = "Homeowner";
			public const string PCA_TYPE_FRAUD_LANGUAGE = "Fraud Language";
			public const string PCA_TYPE_SDCP = "SDCP";
			public const string PCA_TYPE_POLICY_TYPE = "Policy Type";
			public const string PCA_TYPE_EBRCB_HOMEOWNER_EXTRA = "Homeowner Extra";
		#endregion attributes
		#region values
			//pt9358:  prefix with VALUE_LEFF_ to clarify use context
			internal const string VALUE_LEFF_RSRWithFactor		= "DontApply";
			/// <summary>
			/// The stored text matches the LaborEfficienciesType member each constant maps to
			/// (DontApply, Restoration, TotalLoss), not the constant's own name;
			/// LaborEfficienciesTypeValue depends on these exact strings in both directions.
			/// </summary>
			internal const string VALUE_LEFF_RSRWithBreakout	= "Restoration";
			internal const string VALUE_LEFF_NEW_CONSTR			= "TotalLoss";

			/// <summary>
			/// Stored forms of SalvageOptionEnum; the getter only tests for the lump-sum text, so
			/// anything else reads as LineItemsSum.
			/// </summary>
			internal const string VALUE_SAL_LUMP_SUM 			= "LumpSum";
			internal const string VALUE_SAL_LINE_ITEMS_SUM	 	= "LineItemsSum";

			/// <summary>
			/// Stored forms of RepairedBy; only the homeowner text is tested on read.
			/// </summary>
			internal const string VALUE_RB_HOMEOWNER 			= "Homeowner";
			internal const string VALUE_RB_CONTRACTOR 			= "Contractor";

			/// <summary>
			/// Stored forms of DefaultRecoverable; only the recoverable text reads as true.
			/// </summary>
			internal const string VALUE_DT_RECOVERABLE 			= "Recoverable";
			internal const string VALUE_DT_NONRECOVERABLE 		= "Nonrecoverable";

			/// <summary>
			/// Stored forms of DeprecType; the amount text equals VALUE_PT_AMOUNT's, but the two
			/// are written to different attributes so they never collide.
			/// </summary>
			internal const string VALUE_DB_AGE 					= "Age";
			internal const string VALUE_DB_PERCENT 				= "Percent";
			internal const string VALUE_DB_AMOUNT 				= "Amount";

			/// <summary>
			/// Stored forms of OldPermitType; note the percent text here is "Percentage", not the
			/// "Percent" used for depreciation.
			/// </summary>
			internal const string VALUE_PT_AMOUNT 				= "Amount";
			internal const string VALUE_PT_PERCENT 				= "Percentage";

			/// <summary>
			/// Stored forms of SubrogationNeeded; the Empty member has no constant and is written
			/// as an empty string.
			/// </summary>
			internal const string VALUE_SUBROGATION_YES			= "Yes";
			internal const string VALUE_SUBROGATION_NO			= "No";

		#endregion values
	#endregion static data

	#region data member variables
	
		
	

		/// <summary>
		/// Cached child documents, each null until its accessor is first read and reset to null by
		/// DestroySubElements.
		/// </summary>
		CompanyHeaderDoc	_companyHeaderDoc;
		PCADoc				_oldPcaDoc;
		SalesTaxesDoc		_salesTaxesDoc;

		CategoryAddonsDoc	_categoryAddonsDoc;
		EBRCBValuesDoc		_ebrcbValuesDoc;
		PermitsFeesDoc		_permitsFees;
		ComponentsMaxDoc 	_compsMax;
        /// <summary>
        /// Backs CashSettlementRates.
        /// </summary>
        CashSettlementRatesDoc _ingRates;
		PLFeesDoc			_plFees;
		
	#endregion data member variables

	#region constructor and reset
		
		/// <summary>
		/// Creates a stand-alone PARAMS document with no parent.
		/// </summary>
		public PrmDoc() : base(TAG_NAME)
		{
		}
		
		/// <summary>
		/// See also <see cref="Assign"/>.
		/// </summary>
		/// <param name="peer">The peer to assign into me now.</param>
		public PrmDoc([NotNull] PrmDoc peer): base(peer)
		{

		}
		/// <summary>
		/// Creates PARAMS as a child of the given document, which is how a project document would
		/// hold it.
		/// </summary>
		public PrmDoc([NotNull] XactDoc parent): base(parent, TAG_NAME)
		{

		}
		/// <summary>
		/// This will never invoke the destructor of the peer, but will destroy any 
		/// residual data in me. The end result is often equivalent, although 
		/// Assign does more complex work based on current needs.
		/// <para>The only default elements created during this function are the ones
		/// transfered from the peer. All other default elements are NOT created and 
		/// DO NOT exist after this call.</para>
		/// </summary>
		/// <param name="peer">The peer to assign into me now.</param>
		public void Assign([NotNull] PrmDoc peer)
		{
			// All copying is left to the base class; this override adds nothing of its own.
			base.Assign(peer);
		}


		/// <summary>
		/// Resets (deletes) only the sub-elements held by PARAMS, not its immediate collected data member.
		/// </summary>
		/// <remarks>Use <see cref="XactDocContainer{T}.Reset"/> to reset this document's subelement list.</remarks>
		protected override void DestroySubElements()
		{
			// Dropping the cached references makes each child accessor build a new child document,
			// parented to this one, on its next read.
			_companyHeaderDoc	= null;
			_oldPcaDoc			= null;
			_salesTaxesDoc 		= null;

			_categoryAddonsDoc	= null;
			_ebrcbValuesDoc 	= null;
			_permitsFees 		= null;
			_compsMax 			= null;
			_ingRates 			= null;
			_plFees				= null;
		}
	#endregion constructor and reset

		/// <summary>
		/// Uses the success flag of ReadDouble's out-parameter form and throws the parsed number
		/// away, so the result says whether the burden attribute can be read as a double rather
		/// than what it holds.
		/// </summary>
		public bool BurdenAccumExists()
		{
			double tempVal;
			return ReadDouble(ATTR_BURDEN_ACCUM, out tempVal);
		}

    #region Document support routines
		/// <summary>
		/// Reports PARAMS to the base class as this document's element tag.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
    #endregion Document support routines

    #region Accessors
		/// <summary>
		/// Use <see cref="XactDocContainer.Assign(Core.Sys.XactDoc)"/> to assign into me.
		/// </summary>
		[NotNull]
		public CompanyHeaderDoc CompanyHeader
		{
			// Built on first read with this document as parent and cached, so repeated reads
			// return the same header until DestroySubElements runs.
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _companyHeaderDoc ?? (_companyHeaderDoc = new CompanyHeaderDoc(this));}
			// Copies value into a detached header, runs TouchAllExternalFiles on that copy, and
			// only then assigns the copy into this project's header, so value itself is not the
			// object that gets touched or stored.
			set 
			{
				// Makes a clean copy of the company header to assign in....
				CompanyHeaderDoc chi = new CompanyHeaderDoc();
				chi.Assign(value);
				chi.TouchAllExternalFiles();
				CompanyHeader.Assign(chi);
			}
		}
		/// <summary>
		/// Same lazy pattern as CompanyHeader; the getter cannot return null even though it lacks
		/// the NotNull marker.
		/// </summary>
		public PCADoc OldPCA
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _oldPcaDoc ?? (_oldPcaDoc = new PCADoc(this));
			}
			// Assigns into the cached child, so any reference already obtained from the getter
			// stays valid and sees the new contents.
			set {OldPCA.Assign(value);}
		}

		/// <summary>
		/// Plain string attribute; no check is made that it matches one of the PCA type constants.
		/// </summary>
		[NotNull]
		public string PolicyType
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview=true)]
			get {return ReadString(ATTR_POLICY_TYPE);}
			set {Write(ATTR_POLICY_TYPE, value);}
		}
	    /// <summary>
	    /// The child type comes from the alias at the top of the file, so this is the shared
	    /// sales-taxes document, not the price-list one.
	    /// </summary>
	    [NotNull]
	    public SalesTaxesDoc SalesTaxes
	    {
	    	[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
	    	get { return _salesTaxesDoc ?? (_salesTaxesDoc = new SalesTaxesDoc(this));}
	        // Like the other child setters, copies into the existing child instead of swapping the
	        // object.
	        set { SalesTaxes.Assign(value); }
	    }
		[NotNull]
		public CategoryAddonsDoc CategoryAddons
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _categoryAddonsDoc ?? (_categoryAddonsDoc = new CategoryAddonsDoc(this));}
			set {CategoryAddons.Assign(value);}
		}
		[NotNull]
		public EBRCBValuesDoc EBRCBValues
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _ebrcbValuesDoc ?? (_ebrcbValuesDoc = new EBRCBValuesDoc(this)); }
			set { EBRCBValues.Assign(value); }
		}

		[NotNull]
		public PermitsFeesDoc PermitsAndFees
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _permitsFees ?? (_permitsFees = new PermitsFeesDoc(this)); }
			set { PermitsAndFees.Assign(value); }
		}
		[NotNull]
		public ComponentsMaxDoc ComponentsMax
		{
			[SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return _compsMax ?? (_compsMax = new ComponentsMaxDoc(this)); }
			set { ComponentsMax.Assign(value); }
		}
        [NotNull]
        public CashSettlementRatesDoc CashSettlementRates
        {
            [SchemaMethod(SchemaType=SchemaType.Element, Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
            get { return _ingRates ?? (_ingRates = new CashSettlementRatesDoc(this)); }
            set { CashSettlementRates.Assign(value); }
        }


		/// <summary>
		/// Only the exact homeowner text reads as Homeowner; any other stored text reads as
		/// Contractor, and the setter writes the contractor text for every value except Homeowner.
		/// </summary>
		public RepairedBy DefaultRepairedBy
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				string value = ReadString(ATTR_DEF_REPAIRED_BY);
				
				if (value == VALUE_RB_HOMEOWNER)
					return RepairedBy.Homeowner;
				
				return RepairedBy.Contractor;
			}
			set
			{
				if (value == RepairedBy.Homeowner)
					Write(ATTR_DEF_REPAIRED_BY, VALUE_RB_HOMEOWNER);
				else
					Write(ATTR_DEF_REPAIRED_BY, VALUE_RB_CONTRACTOR);
			}
		}
		/// <summary>
		/// Reads true only for the exact recoverable text, so an unset or unknown value reads
		/// false; writing false stores the nonrecoverable text rather than clearing the attribute.
		/// </summary>
		public bool DefaultRecoverable
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				string value = ReadString(ATTR_DEF_DEP_TYPE);
				
				if (value == VALUE_DT_RECOVERABLE)
					return true;
				
				return false;
			}
			set
			{
				if (value == true)
					Write(ATTR_DEF_DEP_TYPE, VALUE_DT_RECOVERABLE);
				else
					Write(ATTR_DEF_DEP_TYPE, VALUE_DT_NONRECOVERABLE);
			}
		}
		/// <summary>
		/// Age and Amount are matched explicitly and everything else, including stored "Percent" or
		/// text matching nothing, reads as Percent; the setter mirrors this by writing the percent
		/// text for any other member.
		/// </summary>
		public DeprecType DefaultDepreciateByValue
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				string value = ReadString(ATTR_DEF_DEP_BY);
				
				switch (value)
				{
					case VALUE_DB_AGE: return DeprecType.Age;
					case VALUE_DB_AMOUNT: return DeprecType.Amount;
					default: return DeprecType.Percent;
				}
			}
			set
			{
				switch (value)
				{
					case DeprecType.Age: Write(ATTR_DEF_DEP_BY, VALUE_DB_AGE); break;
					case DeprecType.Amount: Write(ATTR_DEF_DEP_BY, VALUE_DB_AMOUNT); break;
					default: Write(ATTR_DEF_DEP_BY, VALUE_DB_PERCENT); break;
				}
			}
		}
		/// <summary>
		/// Raw double with no range check here; callers decide whether it is a fraction or a whole
		/// percentage.
		/// </summary>
		public double MaxDepPercent
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get	{ return ReadDouble(ATTR_DEP_MAX); }
			set	{ Write(ATTR_DEP_MAX, value); }
		}
		/// <summary>
		/// Raw double threshold, stored and returned unchanged.
		/// </summary>
		public double IgnoreItemDeprUnder
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadDouble(ATTR_IGNORE_ITEM_DEPR_UNDER); }
			set { Write(ATTR_IGNORE_ITEM_DEPR_UNDER, value); }
		}

		/// <summary>
		/// "Amount" reads as Amount and anything else reads as Percent; writing Percent stores
		/// "Percentage", which reads back as Percent because it is not "Amount".
		/// </summary>
		[MethodCertified(Review = MethodReview.ContainsMonetaryCalculation)]
	    public OldPermitType OldPermitTypeValue
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				 Use = SchemaUsage.optional, RequiresReview=true)]
			get
			{
				string value = ReadString(ATTR_PERMIT_TYPE);
				
				return value == VALUE_PT_AMOUNT ? OldPermitType.Amount : OldPermitType.Percent;
			}
	    	set
			{
				if (value == OldPermitType.Amount)
					Write(ATTR_PERMIT_TYPE, VALUE_PT_AMOUNT);
				else
					Write(ATTR_PERMIT_TYPE, VALUE_PT_PERCENT);
			}
		}

		/// <summary>
		/// Three stored texts map to three members, and anything else, including an empty value,
		/// reads as TotalLoss. The setter writes only for those three members; any other enum value
		/// leaves the stored text as it was.
		/// </summary>
		public LaborEfficienciesType LaborEfficienciesTypeValue
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				 Use = SchemaUsage.optional, RequiresReview=true)]
			get
			{
				string value = ReadString(ATTR_LABOR_MINIMUM_TYPE);

			    switch (value)
			    {
			        case VALUE_LEFF_RSRWithFactor:
			            return LaborEfficienciesType.DontApply;
			        case VALUE_LEFF_RSRWithBreakout:
			            return LaborEfficienciesType.Restoration;
			        default:
			            return LaborEfficienciesType.TotalLoss;
			    }
			}
			set
			{
				switch (value)
				{
					case LaborEfficienciesType.DontApply:
						Write(ATTR_LABOR_MINIMUM_TYPE, VALUE_LEFF_RSRWithFactor);break;
					case LaborEfficienciesType.Restoration:
						Write(ATTR_LABOR_MINIMUM_TYPE, VALUE_LEFF_RSRWithBreakout);break;
					case LaborEfficienciesType.TotalLoss:
						Write(ATTR_LABOR_MINIMUM_TYPE, VALUE_LEFF_NEW_CONSTR);break;
				}
			}
		}

		/// <summary>
		/// Stored as the enum's integer; an integer matching no LCMChoice member is returned as
		/// that raw value cast to the enum.
		/// </summary>
		public LCMChoice LaborCostModel
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return (LCMChoice)ReadInt(ATTR_LABOR_COST_MODEL); }
			set { Write(ATTR_LABOR_COST_MODEL, (int)value); }
		}

 		/// <summary>
 		/// Inverts the stored dont-apply flag on both read and write, so applied is the state
 		/// whenever ReadBool yields false, as it would for a missing flag if ReadBool defaults to
 		/// false.
 		/// </summary>
 		public bool ApplyLaborMinimums
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true,
				 Documentation="ADDED:1-23-12 jqd   Added the ability to preferences for the user to set whether labor minimums should default to applied or not applied.")]
			get { return !ReadBool(ATTR_DONT_APPLY_LAB_MINS); }
			set { Write(ATTR_DONT_APPLY_LAB_MINS, !value); }
		}

		/// <summary>
		/// Yes and No are matched by text and anything else reads as Empty; writing Empty stores an
		/// empty string, which reads back as Empty, and enum values outside the three cases write
		/// nothing.
		/// </summary>
		public SubrogationNeeded SubrogationNeededValue
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				 Use = SchemaUsage.optional, RequiresReview=true)]
			get
			{
				string value = ReadString(ATTR_SUBROGATION_NEEDED);

				switch (value)
				{
					case VALUE_SUBROGATION_YES:
						return SubrogationNeeded.Yes;
					case VALUE_SUBROGATION_NO:
						return SubrogationNeeded.No;
					default:
						return SubrogationNeeded.Empty;
				}
			}
			set
			{
				switch (value)
				{
					case SubrogationNeeded.Yes:
						Write(ATTR_SUBROGATION_NEEDED, VALUE_SUBROGATION_YES);break;

					case SubrogationNeeded.No:
						Write(ATTR_SUBROGATION_NEEDED, VALUE_SUBROGATION_NO);break;

					case SubrogationNeeded.Empty:
						Write(ATTR_SUBROGATION_NEEDED, "");break;
				}
			}
		}

		/// <summary>
		/// Price list code stored as a plain string attribute.
		/// </summary>
		[NotNull]
		public string PriceList
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_PL_CODE); }
			set { Write(ATTR_PL_CODE, value); }
		}
		
		/// <summary>
		/// Stored as the integer of PLInfoDoc.LCMType and cast back on read without checking it
		/// names a member.
		/// </summary>
		[NotNull]
		public PLInfoDoc.LCMType PlLaborCostModel
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, Documentation="ADDED:9-20-12 jdoe 110363 pt9301")]
			get { return (PLInfoDoc.LCMType)ReadInt(ATTR_PLLCM_USED); }
			set { Write(ATTR_PLLCM_USED, (int)value); }
		}
		
		/// <summary>
		/// A relatively short string that uniquely specifies the 
		/// project's jurisdiction, or is empty if no jurisdiction applies.
		/// </summary>
		public string Jurisdiction
		{
			// Kept independently of NoJurisdiction; setting one here does not change the other.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_JURIS); }
			set { Write(ATTR_JURIS, value); }
		}
		
		/// <summary>
		/// Flag indicating no jurisdiction applies.
		/// </summary>
		public bool NoJurisdiction
		{
			// Independent flag; it does not clear or set Jurisdiction.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_JURIS_NONE); }
			set { Write(ATTR_JURIS_NONE, value); }
		}

		/// <summary>
		/// Flag indicating that the job is using the Taxable Defaults Pricelist for the jurisdiction.
		/// </summary>
		public bool UsingTaxableDefaultsPricelist
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_USING_TAXABLE_DEFAULTS_PRICELIST); }
			set { Write(ATTR_USING_TAXABLE_DEFAULTS_PRICELIST, value); }
		}

		/// <summary>
		/// Price list updating stamp.
		/// </summary>
		public string PLStamp
		{
			// Opaque string, stored and returned as given.
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_PL_STAMP); }
			set { Write(ATTR_PL_STAMP, value); }
		}

	    /// <summary>
	    /// Description of what the filter is used to find.
	    ///	Is empty if no matching zip code jurisdiction was found.
	    /// </summary>
	    public string ZipCodeMatchedJurisFilter
	    {
	        // Stored as given; no matching is performed here.
	        [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
	            Use = SchemaUsage.optional, RequiresReview = true)]
	        get { return ReadString(ATTR_ZIP_MATCHED_JURIS_FILTER); }
            set { Write(ATTR_ZIP_MATCHED_JURIS_FILTER, value); }
	    }

		/// <summary>
		/// Name of the pricelist that was matched from the zip based filter.
		/// </summary>
	    [NotNull]
		public string ZipCodeMatchedJurisPL
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ZIP_MATCHED_JURIS_PL_NAME); }
			set { Write(ATTR_ZIP_MATCHED_JURIS_PL_NAME, value);	}
		}

		/// <summary>
		/// US formatted zip code used to match the zip code jurisdiction.
		/// </summary>
		[NotNull]
		public string ZipCodeMatchedJurisZipCode
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadString(ATTR_ZIP_MATCHED_JURIS_ZIP_CODE); }
			set { Write(ATTR_ZIP_MATCHED_JURIS_ZIP_CODE, value); }
		}

		/// <summary>
		/// A second price list code, stored separately from PriceList.
		/// </summary>
		[NotNull]
		public string CheckPointPriceList
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_CHKPNT_PL); }
			set { Write(ATTR_CHKPNT_PL, value); }
		}

        [NotNull]
        public string PLFilterSelection
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
            get
            {
                string filter = ReadString(ATTR_PLFILTER_SELECTION);
                
				return string.Compare(filter, "<None>", true) == 0 ? string.Empty : filter;
            }
            // Stores the text as given, so writing "<None>" reads back as an empty string.
            set { Write(ATTR_PLFILTER_SELECTION, value); }
        }

		/// <summary>
		/// Plain string attribute for the default activity.
		/// </summary>
		public string DefaultActivity
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_DEF_ACT); }
			set { Write(ATTR_DEF_ACT, value); }
		}

		/// <summary>
		/// Stored as editor text in a child element rather than an attribute, through
		/// ReadEditorText and WriteEditorText.
		/// </summary>
		[NotNull]
		public string OpeningStatement
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				 Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get {return ReadEditorText(ATTR_OPN_STAT);}
			set
			{
				WriteEditorText(ATTR_OPN_STAT, value);
			}
		}
	    /// <summary>
	    /// Editor-text child element, handled like OpeningStatement.
	    /// </summary>
	    [NotNull]
		public string ClosingStatement
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return ReadEditorText(ATTR_CLOSING_STATEMENT); }
			set
			{
				WriteEditorText(ATTR_CLOSING_STATEMENT, value);
			}
		}

		/// <summary>
		/// The vendor email address fields are plain attributes; only the message body below is
		/// kept as editor text.
		/// </summary>
		[NotNull]
        public string VendorEmailTo
		{
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
            get { return ReadString(ATTR_VENDOR_EMAIL_TO); }
            set { Write(ATTR_VENDOR_EMAIL_TO, value); }
		}
	    [NotNull]
        public string VendorEmailFrom
	    {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_VENDOR_EMAIL_FROM); }
			set { Write(ATTR_VENDOR_EMAIL_FROM, value); }
	    }
	    [NotNull]
        public string VendorEmailSubject
	    {
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_VENDOR_EMAIL_SUBJECT); }
			set { Write(ATTR_VENDOR_EMAIL_SUBJECT, value); }
	    }
	    /// <summary>
	    /// Message body stored as an editor-text child element, unlike the other vendor email
	    /// fields.
	    /// </summary>
	    [NotNull]
        public string VendorEmailMessage
	    {
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return ReadEditorText(ATTR_VENDOR_EMAIL_MSG); }
			set { WriteEditorText(ATTR_VENDOR_EMAIL_MSG, value); }
	    }

		/// <summary>
		/// Flag paired with OrderOnlineURL; nothing here requires a URL when the flag is set.
		/// </summary>
		public bool OrderOnline
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_ORDER_ONLINE); }
			set { Write(ATTR_ORDER_ONLINE, value); }
		}
		[NotNull]
		public string OrderOnlineURL
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadString(ATTR_ORDER_ONLINE_URL); }
			set { Write(ATTR_ORDER_ONLINE_URL, value); }
		}
		/// <summary>
		/// Overhead and Profit are stored as raw doubles with no range check; CumulativeOP is a
		/// separate flag.
		/// </summary>
		public double Overhead
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_OVERHEAD); }
			set { Write(ATTR_OVERHEAD, value); }
		}
		public double Profit
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_PROFIT); }
			set { Write(ATTR_PROFIT, value); }
		}
		public bool CumulativeOP
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_CUM_OP); }
			set { Write(ATTR_CUM_OP, value); }
		}
		/// <summary>
		/// Stored as the enum's integer; unknown integers come back cast without validation.
		/// </summary>
		public NoOPAction LastNoOPAction
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration,
				Use=SchemaUsage.optional, RequiresReview = true)]
			get { return (NoOPAction)ReadInt(ATTR_LAST_NO_OP_ACT); }
			set { Write(ATTR_LAST_NO_OP_ACT, (int)value); }
		}
		/// <summary>
		/// Raw amount kept alongside OldPermitTypeValue, which records whether the number is an
		/// amount or a percent.
		/// </summary>
		public double OldPermitAmount
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_PERMIT_AMT); }
			set { Write(ATTR_PERMIT_AMT, value); }
		}
		/// <summary>
		/// Only the lump-sum text reads as LumpSum; anything else, including no stored value, reads
		/// as LineItemsSum. The setter writes only for these two members.
		/// </summary>
		public SalvageOptionEnum SalvageOption
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get	
			{
				var value = ReadString(ATTR_SAL_OPT);
				
				return value == VALUE_SAL_LUMP_SUM
					? SalvageOptionEnum.LumpSum
					: SalvageOptionEnum.LineItemsSum;
			}
			set
			{
				switch (value)
				{
					case SalvageOptionEnum.LumpSum:
						Write(ATTR_SAL_OPT, VALUE_SAL_LUMP_SUM);break;
					case SalvageOptionEnum.LineItemsSum:
                        Write(ATTR_SAL_OPT, VALUE_SAL_LINE_ITEMS_SUM);break;
				}
			}
		}

		/// <summary>
		/// Read and written as a double.
		/// </summary>
		public double SalvageRetention
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_SAL_RET); }
			set { Write(ATTR_SAL_RET, value); }
		}
		/// <summary>
		/// Integer identifier, stored as given.
		/// </summary>
		public int SalvageCoverageID
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadInt(ATTR_SAL_COV); }
			set { Write(ATTR_SAL_COV, value); }
		}
		/// <summary>
		/// Full date-time via ReadDateTime and Write, unlike MILDate, which uses the date-only
		/// helpers.
		/// </summary>
		[NotNull]
		public XWDateTime PriceListModified
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDateTime(ATTR_DT_PL_MOD); }
			set { Write(ATTR_DT_PL_MOD, value); }
		}
		/// <summary>
		/// Flag kept next to SalesTaxModified; neither accessor updates the other.
		/// </summary>
		public bool SalesTaxModifiedByUser
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_ST_MOD); }
			set { Write(ATTR_ST_MOD, value); }
		}
		[NotNull]
		public XWDateTime SalesTaxModified
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_XWDateTime,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDateTime(ATTR_DT_ST_MOD); }
			set { Write(ATTR_DT_ST_MOD, value); }
		}

		/// <summary>
		/// Raw double, written as given.
		/// </summary>
		public double OldFees
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_FEES); }
			set
			{
				Write(ATTR_FEES, value);
			}
		}
		/// <summary>
		/// Editor-text child element, like the statements above.
		/// </summary>
		[NotNull]
		public string FeesNote
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				 Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get { return ReadEditorText(ATTR_FEES_NOTE); }
			set { WriteEditorText(ATTR_FEES_NOTE, value); }
		}
		/// <summary>
		/// Margin, Markup and IsMargin are three separate attributes; nothing here derives one
		/// number from the other or ties either to the flag.
		/// </summary>
		public double Margin
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_MARGIN); }
			set { Write(ATTR_MARGIN, value); }
		}
		public double Markup
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_double,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_MARKUP); }
			set { Write(ATTR_MARKUP, value); }
		}
		public bool IsMargin
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_MARGIN); }
			set { Write(ATTR_IS_MARGIN, value); }
		}

		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool IsPostAddon
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_POST_ADDON); }
			set { Write(ATTR_IS_POST_ADDON, value); }
		}

		/// <summary>
		/// Each depreciation scope is its own flag; setting one does not change the others.
		/// </summary>
		public bool IsDepreciateMaterial
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_MATERIAL); }
			set { Write(ATTR_IS_DEP_MATERIAL, value); }
		}

		public bool IsDepreciateNonMaterial
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_NON_MATERIAL); }
			set { Write(ATTR_IS_DEP_NON_MATERIAL, value); }
		}

		public bool IsDepreciateRemoval
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_REMOVAL); }
			set { Write(ATTR_IS_DEP_REMOVAL, value); }
		}

		public bool IsDepreciateAddOns
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_ADDONS); }
			set { Write(ATTR_IS_DEP_ADDONS, value); }
		}
		public bool IsDepreciateTaxes
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_TAXES); }
			set { Write(ATTR_IS_DEP_TAXES, value); }
		}
		/// <summary>
		/// Internal only, so code outside this assembly cannot read or write this flag.
		/// </summary>
		internal bool IsDepreciateMaterialsOnlyOldFlag
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_DEP_MATERIALS_ONLY); }
			set { Write(ATTR_IS_DEP_MATERIALS_ONLY, value); }
		}

	    /// <summary>
	    /// Note: because this property is stored as an Int, you MUST use the
	    /// (Int) cast if you are trying to write out a value.
	    /// </summary>
	    public BSCComponentChoice DefaultBSCChoice
	    {
	        // The enum goes through an int cast on write and read, so an integer matching no
	        // member returns unchanged as a raw enum value.
	        [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
	        get { return (BSCComponentChoice)ReadInt(ATTR_DEF_BSC); }
	        set { Write(ATTR_DEF_BSC, (int) value); }
	    }

		/// <summary>
		/// Uses ReadDate and WriteDate rather than the date-time helpers used for
		/// PriceListModified.
		/// </summary>
		[NotNull]
		public XWDateTime MILDate
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute,
				 TypeOfData=TypeOfData.type_XWDateTime, Use=SchemaUsage.optional, RequiresReview=true)]
			get {return ReadDate(ATTR_MIL_DATE);}
			set {WriteDate(ATTR_MIL_DATE,value);}
		}

		/// <summary>
		/// Editor-text child element; read and written whole.
		/// </summary>
		[NotNull]
		public string SoftEditErrors
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				 Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get
			{
				return ReadEditorText(ATTR_SOFT_EDIT_ERRORS);
			}
			set
			{
				WriteEditorText(ATTR_SOFT_EDIT_ERRORS, value);
			}
		}
		/// <summary>
		/// Editor-text child element, kept apart from SoftEditErrors.
		/// </summary>
		[NotNull]
		public string SoftEditComment
		{
			[SchemaMethod(SchemaType=SchemaType.Element, TypeOfData=TypeOfData.type_string,
				Recurrance=Recurrance.ZeroToOne, RequiresReview=true)]
			get {return ReadEditorText(ATTR_SOFT_EDIT_COMMENT);}
			set {WriteEditorText(ATTR_SOFT_EDIT_COMMENT,value);}
		}

		/// <summary>
		/// Written with WriteEmptyIsSig rather than Write; BurdenAccumExists reads the same
		/// attribute to tell whether a number is present.
		/// </summary>
		public double BurdenTaxesAccum
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData = TypeOfData.type_double,
				 Use = SchemaUsage.optional, RequiresReview=true)]
			get { return ReadDouble(ATTR_BURDEN_ACCUM); }
			set { WriteEmptyIsSig(ATTR_BURDEN_ACCUM, value); }
		}
		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool IncludeAdvancePayments
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
			get { return ReadBool(ATTR_INCLUDE_ADV_PMTS); }
			set { Write(ATTR_INCLUDE_ADV_PMTS, value); }
		}
		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool AskReprice
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, 
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_ASK_REPRICE); }
			set { Write(ATTR_ASK_REPRICE, value); }
		}

		/// <summary>
		/// Tags are not an object as their functionality is volatile and extensive but instead
		/// are represented as a serialized string of values.
		/// </summary>
		[NotNull]
		public TagCollection Tags
		{
			// Each read parses the stored string into a new TagCollection, so changes made to a
			// returned collection are stored only when it is assigned back through the setter,
			// which saves value.ToString(); a null value throws there.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
						  Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				string tagString = ReadString(ATTR_TAG_COLLECTION);
				var collection = new TagCollection (tagString);
				return collection;
			}
			set
			{
                Write(ATTR_TAG_COLLECTION, value.ToString());
			}
		}
		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool TagsOffForEstimate
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_TAGS_OFF_FOR_ESTIMATE); }
			set { Write(ATTR_TAGS_OFF_FOR_ESTIMATE, value); }
		}

		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool TagsEdited
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_TAGS_EDITED); }
			set { Write(ATTR_TAGS_EDITED, value); }
		}
		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool ApportionSoftCosts
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_APPORTION_SC); }
			set { Write(ATTR_APPORTION_SC, value); }
		}
		/// <summary>
		/// Raw integer; no mapping to named tax types is done here.
		/// </summary>
		public int DefaultJobTaxType
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer,
				 Use=SchemaUsage.optional, RequiresReview=true)]
            get { return ReadInt(ATTR_DEFAULT_JOB_TAX_TYPE); }
            set { Write(ATTR_DEFAULT_JOB_TAX_TYPE, value); }
        }
		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool IsCustomTaxes
        {
            [SchemaMethod(SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool,
				 Use=SchemaUsage.optional, RequiresReview=true)]
            get { return ReadBool(ATTR_IS_CUSTOM_TAXES); }
            set { Write(ATTR_IS_CUSTOM_TAXES, value); }
        }
        /// <summary>
        /// Plain flag attribute.
        /// </summary>
        public bool HideCleaningItems
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
                          Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_HIDE_CLEANING_ITEMS); }
            set { Write(ATTR_HIDE_CLEANING_ITEMS, value); }
        }

        /// <summary>
        /// Raw integer, stored as given with no unit or range check.
        /// </summary>
        public int GrossLivingArea
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer,
                          Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadInt(ATTR_GROSS_LIVING_AREA); }
            set { Write(ATTR_GROSS_LIVING_AREA, value); }
        }

		/// <summary>
		/// Plain flag attribute.
		/// </summary>
		public bool BscPageVisited
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
						  Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_BSC_PAGE_VISITED); }
			set { Write(ATTR_BSC_PAGE_VISITED, value); }
		}

		/// <summary>
		/// Whether the labor minimums page has been opened for this estimate (Shared.Project's labor minimum model);
		/// kept like BscPageVisited.
		/// </summary>
		public bool LaborMinimumsPageVisited
		{
			// Plain flag attribute, stored in the same way as BscPageVisited.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool,
						  Use = SchemaUsage.optional, RequiresReview = true)]
			get { return ReadBool(ATTR_LABOR_MINIMUMS_PAGE_VISITED); }
			set { Write(ATTR_LABOR_MINIMUMS_PAGE_VISITED, value); }
		}

        /// <summary>
        /// Lazily built and cached like the other child documents, and reset by DestroySubElements;
        /// the setter copies into the cached child.
        /// </summary>
        [NotNull]
		public PLFeesDoc PLFees
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne,
				RequiresReview = true)]
			get { return _plFees ?? (_plFees = new PLFeesDoc(this)); }
			set { PLFees.Assign(value); }
		}
	#endregion Accessors
	}
}
