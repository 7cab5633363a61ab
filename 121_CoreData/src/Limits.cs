/*
 * Holds fixed limits as compile-time constants: maximum text lengths, largest and smallest numeric
 * values, digit counts and decimal-place counts, grouped loosely by region. Limits also exposes
 * some of these values through read-only instance properties, each of which returns one constant
 * or static field unchanged. The only members that are not const are two static int fields, which
 * are read at run time. LuceneConstants supplies string keys, and MakeLanguageConstant joins any
 * of them to a language code to form a per-language key. Nothing here validates input; callers
 * compare their own values against these limits.
 */
namespace Core.Data
{
	using System;
	using Core.Sys;

	//-------------------------------------------------------------------------
	/// <summary>
	/// A class that holds Max Length values as constants. This allows those people
	/// using XML specs to get code changes transparently implemented.
	/// </summary>
	[Core.Sys.ClassCertified(NoMonetaryCalculations = true)]
	public class Limits
	{		
		/// <summary>
		/// C# compiles each const value into every caller, including callers in other assemblies,
		/// so a changed value reaches them only when they are rebuilt. MaxDivPrice pairs with
		/// MaxDivPriceDigits: seven integer digits and two decimals give 9999999.99, the same value
		/// as Max_7_2 further down.
		/// </summary>
		public const double MaxDivPrice = 9999999.99;
		public const int MaxDivPriceDigits = 7;
		/// <summary>
		/// This follows the same digits-plus-two-decimals pattern with one more integer digit.
		/// MaxUnitPriceDigits is 8, so the top value is 99999999.99, equal to Max_8_2.
		/// </summary>
		public const double MaxUnitPrice = 99999999.99; 
		public const int MaxUnitPriceDigits = 8; 
		/// <summary>
		/// MaxQty repeats the 9999999.99 ceiling of MaxDivPrice, and MaxTotal's 999999999.99
		/// matches Max_9_2 and MaxCmpAmount. These are separate constants, so changing one of a
		/// matching set leaves the others as they were.
		/// </summary>
		public const double MaxQty = 9999999.99;
		public const double MaxTotal = 999999999.99;
		/// <summary>
		/// 32767 is Int16.MaxValue, 2^15 - 1. The same figure recurs below for letters, comments,
		/// notes and statements as independent literals rather than references to MaxLenString, so
		/// changing this one moves none of them.
		/// </summary>
		public const int MaxLenString = 32767;
		public const int MaxLenCatCode = 3;
        public const int MaxLenContactLetter = 32767; //must be big, this is a letter that holds a clob with MaxLenString chars
        public const int MaxLenSelCode = 10; 
		public const int MaxLenActCode = 1; 
		public const int MaxLenUnitCode = 2; 
		public const int MaxLenCmpCode = 13; 
		public const int MaxLenSptCode = 10; 
		public const int MaxLenPLName = 20;
		public const int MaxLenPLHeaderName = 30;
		public const int MaxLenJurisdiction = 40;
		public const int MaxLenCalcFormula = 80; 
		public const int MaxLenAssignmentStamp = 16; 
		public const int MaxLenCatDesc = 50;
		public const int MaxLenContractorLAndM = 36;
		public const int MaxLenPLItmDesc = 256;
		public const int MaxLenItmDesc = 1024;
		public const int MaxLenMiscMaterialDesc = 1024;
		public const int MaxLenSummaryItemDesc = 1024;
		public const int MaxLenImageDesc = 1024;
		public const int MaxLenInsuredNameLAndM = 85;
		public const int MaxLenSoundDesc = 1024;
		public const int MaxLenLabMinDesc = 256;
		public const int MaxLenMajorVersion = 32;
		public const int MaxLenMinorVersion = 32;
		public const int MaxLenPLDesc = 40;
		public const int MaxLenCmpDesc = 160;
		public const int MaxLenSptDesc = 1024;
		public const int MaxLenBSCDesc = 512;
		public const int MaxLenSTaxType = 40;
		public const int MaxLenStaxItemListName = 40;
		public const int MaxLenOpenCloseStatementName = 32;
		public const int MaxLenOpenCloseStatement = 32767;
		public const int MaxLenSTaxBase = 256;
		public const int MaxLenSTaxRes = 20;
		public const int MaxLenLTaxType = 40;
		public const int MaxLenTaxJobType = 40;
		public const int MaxLenDefDesc = 2048;
		public const int MaxLenPCA = 8000;
		public const int MaxLenPLNotes = 4000;
        public const int MaxLenPropertyAdjComments = 32767;
        public const int MaxLenPropertyComments = 32767;
        public const int MaxLenQualityComments = 32767;
        public const int MaxLenQuestionComments = 5000;
        public const int MaxLenQuickNotes = 4000;
		public const int MaxLenGroupCode = 12; 
		public const int MaxLenGroupDesc = 50;
		public const int MaxLenCoverage = 64;
		public const int MaxLenCoverageDesc = 500;  
		public const int MaxLenPriceNote = 13;
        public const int MaxLenProjCode = 20;
		/// <summary>
		/// Unlike every other limit here, these are static fields rather than const. They are read
		/// at run time and can be reassigned from any code, and any assignment changes what
		/// MaxLenContactAddressStreetProperty and MaxLenContactAddressCityProperty return.
		/// </summary>
		public static int MaxLenContactAddressStreet = 60;
		public static int MaxLenContactAddressCity = 30;
		public const int MaxLenClaimNumberSF = 11;
		public const int MaxLenProjectNameSF = 11;
		public const int MaxLenClaimNumberECS = 9;
		/// <summary>
		/// This equals MaxLenClaimNumberECS plus two: 9 + 2 = 11. MaxLenClaimNumberSF and
		/// MaxLenProjectNameSF are also 11, but they are separate constants.
		/// </summary>
		public const int MaxLenClaimNumECSWithDashes = 11;
		public const int MaxLenClaimNumber = 30;
		public const int MaxLenPolicyNumber = 20;
		public const int MaxLenSFPolicyNumber = 12;
		public const int MaxLenPLFilterName = 30;
		public const int MaxLenSecurityGroupDesc = 40;
		public const int MaxLenNoteTemplateCode = 32;
		public const int MaxLenRuleRelated = 256;
        public const int MaxLenOtherCauseOfLoss = 256;
        /// <summary>
        /// MaxLenSecurityGrpCode in the SecurityGroups region holds the same 20 as a separate
        /// constant; the names differ only in word order and abbreviation.
        /// </summary>
        public const int MaxSecurityGroupCodeLength = 20;
        public const int MaxGroupingNameLength = 1000;
		public const int MaxItemExceptionRuleName = 100;
		public const int MaxLenDescOfLoss = 32767;
		public const int MaxLenDescPropertyInsured = 32767;
		/// <summary>
		/// This is a count of years, not a character length, even though it sits among the length
		/// limits.
		/// </summary>
		public const int MaxYearSpanSF = 100;
        public const int MaxLenCompEstName = 60;
        public const int MaxLenMessageTemplateName = 12;

        #region Tags
        public const int MaxCharsTagPickList = 1024;
        public const int MaxLenTagName = 50;
		public const int MaxLenProjMgmtTemplateCode = 20;
		public const int MaxLenProjMgmtResourceCode = 50;
		public const int MaxLenProcess = 30;
		public const int MaxLenProcessActivity = 30;
		public const int MaxLenProcessActivityDesc = 100;
		public const int MaxLenProcessActivityText = 3800; // PAT - Smart Pad Notes is 3800  Should reflect DB definition of the Pad column
		public const int MaxLenProcessActivityTextZenteLix = 950;
        public const int MaxLenProjMgmtScheduleName = 20;
        public const int MaxLenProjMgmtTaskDesc = 50;
        public const int MaxLenProjMgmtScheduleDesc = 256;
        public const int MaxLenProjMgmtAdditionalHolidayName = 30;
        #endregion

        #region Users
        /// <summary>
        /// These three user limits are also returned by instance properties further down. A new
        /// user limit needs its own property there if it must be readable through an instance.
        /// </summary>
        public const int MaxLenUserID = 256;
        public const int MaxLenUserName = 30;
        public const int MaxLenUserTitle = 35;
        #endregion

        #region RegionProperties
        public const int MaxLenRegionPropertyName = 80;
        public const int MaxLenRegionPropertyDescription = 256;
        public const int MaxLenRegionPropertyNotes = 2000;
        #endregion

        #region CompanyHeaders
        public const int MaxLenCompanyCode = 15;
        public const int MaxLenCompanyHeaderCode = 32;
        public const int MaxLenCompanyHeaderName = 80;
        /// <summary>
        /// This is a count of lines. MaxLenAllLinesCompanyHeaderInfo bounds the whole block, and
        /// MaxCharsPerRowCompanyHeaderInfo, which sits in the Contacts region, bounds each row.
        /// </summary>
        public const int MaxLinesCompanyHeaderInfo = 7;
        public const int MaxLenAllLinesCompanyHeaderInfo = 408;
        #endregion


        #region Contacts
        public const int MaxLenContactCode = 15;
        public const int MaxLenPosition = 80;
        public const int MaxCharsPerRowCompanyHeaderInfo = 60;
        /// <summary>
        /// This lacks the MaxLen prefix of its neighbours and holds 80, while MaxLenContactName
        /// further down holds 160. They are separate constants, and changing one leaves the other
        /// unchanged.
        /// </summary>
        public const int ContactName = 80;
        #endregion
        #region Files
        public const int MaxLenFileCode = 30;
        #endregion
        #region Macros
        public const int MaxLenMacroCode = 30;
        public const int MaxLenMacroDesc = 60;
        #endregion
        #region ReportDefinitions
        public const int MaxLenReportDefinitionCode = 30;
        #endregion
        #region Reports
        public const int MaxLenReportCode = 30;
        #endregion
        #region SketchTemplates
        public const int MaxLenSketchTemplateCode = 24;
        #endregion
        #region UserCode
        public const int MaxLenUserCode = 8;
        #endregion
        #region SecurityGroups
        public const int MaxLenSecurityGrpCode = 20;
        #endregion
        #region Xpert
        public const int MaxLenXpertCode = 30;
        #endregion
        #region Expense
        public const int MaxLenExpenseCode = 2;
        public const int MaxLenExpenseDesc = 60;
        #endregion


        #region MessageSubject
        public const int MaxLenMessageSubject = 58;
        #endregion

        // Used for additional remark codes too.
        public const int MaxLenGeneralLossRemarksCode = 30;
        /// <summary>
        /// The attention and header limits are short at 40, while the heading, explanation and
        /// other-recommendation texts take the 32767 ceiling.
        /// </summary>
        public const int MaxLenGeneralLossAttention = 40;
        public const int MaxLenGeneralLossRemarksHeader = 40;
        public const int MaxLenGeneralLossRemarksHeading = 32767;
        public const int MaxLenGeneralLossRecommendationsExplanation = 32767;
        public const int MaxLenGeneralLossRecommendationsOther = 32767;

		#region  Decimal Places for Monetary Values
		/// <summary>
		/// Each DecPlaces constant counts digits after the decimal point. Material, equipment and
		/// non-labor assembly per-unit prices carry 3, the labor ones 2, and
		/// DecPlacesDeprPartsEstDataTxt 4. For example, 3 places allow 1.125, which 2 places cannot
		/// hold.
		/// </summary>
		public const int DecPlacesItemPrice = 2;
		public const int DecPlacesUnitPrice = 2;
		public const int DecPlacesLabComponent = 2;
		public const int DecPlacesMatComponent = 3;
		public const int DecPlacesEquComponent = 3;
		public const int DecPlacesNonLabAsmPricePerUnit = 3;
		public const int DecPlacesLabAsmPricePerUnit = 2;
		public const int DecPlacesQuantity = 2;
		public const int DecPlacesAge = 2;
		public const int DecPlacesDeprecPercent = 2;
		public const int DecPlacesLabMinAmnt = 2;
		public const int DecPlacesCents = 2;
		public const int DecPlacesDeprPartsEstDataTxt = 4;
        public const int DecPlacesExternalUnitPrice = 2;

		// Other Values
		public const int MaxImportantDateTypeLength = 20;
		public const int MaxRelationshipTypeLength = 20;
		public const int MaxStatusLength = 20;
		public const int MaxGroupLength = 32;
		public const int MaxSourceLength = 32;        
        public const int MaxLenMOSName = 32;
        public const int MaxLenEBRCBName = 9;
		#endregion
		
		#region Max Len WO(Work Order)
        public const int MaxLenWOName = 20;
		public const int MaxLenWONoteName = 20;
		public const int MaxLenWONoteDesc = 50;
		#endregion

        /// <summary>
        /// MaxLineItemAge allows two decimals, giving 999.99, which matches Max_3_2 and
        /// MaxInclusiveAge. MaxDeprAge is a whole 999 whose three digits are MaxDeprAgeDigits, and
        /// MaxDeprAgeProperty hands it out as 999.0.
        /// </summary>
        public const double MaxLineItemAge = 999.99;
        public const int MaxDeprAge = 999;
        public const int MaxDeprAgeDigits = 3;
        public const int MaxLenAgentCode = 15;

        /// <summary>
        /// This is a count of pieces rather than a length.
        /// </summary>
        public const int MaxNumberOfFittingsOrBalusters = 100000;
        public const int MaxLenRokReference = 30;

        #region Max Length for LI Tags
        //Created For LITagThread  Change From LITag
        public const int MaxLITagName = 50;
        public const int MaxLITagText = 50;
        /// <summary>
        /// This is declared double while the currency digit count beside it is int. It therefore
        /// reads as 10.0 and needs an explicit cast wherever an int is required.
        /// </summary>
        public const double MaxLITagNumberDigits = 10;
        public const int MaxLITagCurrencyDigits = 10;
		public const int MaxLITagCurrencyDecimalDigits = 2;
		public const int MaxLITagNumberDecimalDigits = 2;
		#endregion

		//For Estimate Adjustment 
		public const int MaxAdjustment = 50;
		/// <summary>
		/// Together with MaxAdjustment, the estimate adjustment limits run from -50 to 50,
		/// symmetric about zero.
		/// </summary>
		public const int MinAdjustment = -50;
		
		#region Max Len URL
		public const int MaxLenEmailAddress = 320;
		public const int MaxLenEmailSubject = 80;
		public const int MaxLenURL = 256;
		#endregion
		
		#region Max Len Velmero Address
		public const int MaxLenVelmeroAddress = 31;
		#endregion

		public const int ReqLenKeyCode = 20;
		
		#region Mortgagee
		/// <summary>
		/// This is a count of mortgagees, unlike MaxLenMortgagee beside it, which is a length.
		/// </summary>
		public const int MaxNumMortgagees = 5;
		public const int MaxLenMortgagee = 80;
		#endregion		
		
		#region TOL - TypeOfLoss
		public const int MaxLenTypeOfLossCode = 10;
		public const int MaxLenTypeOfLossDesc = 35;
		#endregion
		
		public const int ItemActivityInfoDirectYieldLen = 3;
		/// <summary>
		/// MaxCmpAmount repeats MaxTotal's 999999999.99 as its own constant. MaxCmpPercent caps at
		/// 100, like MaxPercent and MaxCoverageRate.
		/// </summary>
		public const double MaxCmpAmount = 999999999.99;		
		public const double MaxCmpPercent = 100;

		public const int MaxLenProjFilterName = 30;

		public const int MaxDirectoryPathLength = 256;
		public const int MaxLenPhoneExt = 20;
		public const int MaxLenAdjFCN = 20;
		public const int MaxLenAdjTaxID = 20;
		public const int MaxLenAdjNum = 20;		

    #region Max Values for CepPercentRestored
    /// <summary>
    /// Percent restored is a whole number from 0 to 100 with zero decimal places. The value 100
    /// uses three of the five digits that MaxNumDigitsPercentRestored allows.
    /// </summary>
    public const int MaxDecPlacesPercentRestored = 0;
    public const int MaxValuePercentRestored = 100;
    public const int MinValuePercentRestored = 0;
    public const int MaxNumDigitsPercentRestored = 5;
		#endregion

    #region Property Search
    public const int MaxLenGenTextDisplay = 80;
    public const int MaxLenGenNumDisplay = 15;
    public const int MaxLenGenDateTimeDisplay = 50;
    #endregion

    public const int MaxSnapShotNameLength = 35;

    public const int MaxLenXid = 80;

    /// <summary>
    /// A port length of 5 fits the largest port number, 65535.
    /// </summary>
    public const int MaxIPAddressLength = 60;
    public const int MaxIPAddressPortLength = 5;

    public const int MaxLenShortFileName = 12;

    public const int MaxLenBranchNumber = 5;
    public const int MaxLenClientCode = 6;
    public const int MaxLenClientName = 60;

    public const int MaxLenDenialExplanation = 10240;

    public const int MaxLenFileNumber = 36;

    public const int MaxLenNoteForCheck = 1024;

	public const int MaxLenCategoryDescription = 50;

	public const int MaxLenHeaderCompInfo = 1024;

	public const int MaxLenDisclaimer = 255;

  /// <summary>
  /// Max Len ClaimRep
  /// </summary>
  public const int MaxLenClaimRep = 160;

  /// <summary>
  /// MaxLenRoughDraftPhone
  /// </summary>
  public const int MaxLenRoughDraftPhone = 20;

    /// <summary>
    /// Each Max_N_2 value is N nines before the point and two after: Max_3_2 is 999.99 and Max_10_2
    /// is 9999999999.99. Negative3_2 and Negative9_2 mirror them, so Negative9_2 and Max_9_2
    /// together span -999999999.99 through 999999999.99.
    /// </summary>
    public const double Max_10_2 = 9999999999.99;
    public const double Max_9_2 = 999999999.99;
    public const double Max_8_2 = 99999999.99;
    public const double Max_7_2 = 9999999.99;
    public const double Max_3_2 = 999.99;
    public const double Negative3_2 = -999.99;
    public const double Negative9_2 = -999999999.99;
    /// <summary>
    /// Negative9 and Max_9Digits are the integer counterparts, -999999999 and 999999999.
    /// DecimalPlaces_2 is a count of decimals, yet it is declared double.
    /// </summary>
    public const int Negative9 = -999999999;
    public const double DecimalPlaces_2 = 2;
    public const int Max_9Digits = 999999999;

    public const int MaxLenWarrantyTitle = 85;
    public const int MaxLenWarranty = 5000;
    public const int MaxLenFileName = 256;
    public const int MaxImageID = 99999;
    public const int MaxLenImageType = 45;
    public const int MaxLenSFImageType = 20;
    public const int MaxLenSFImageDesc = 25000;
    public const int MaxLenItemNote = 10000;
    public const double MaxPercent = 100;
    public const int MaxLenPostalCode = 10;
    public const int MaxLenAddressType = 12;
    public const int MaxLenRoughDraftAddressStreet = 60;
    public const int MaxLenRoughDraftCity = 30;
    public const int MaxLenRoughDraftState = 2;
    public const int MaxLenRoughDraftOpeningStatement = 32767;
    public const int MaxLenRoughDraftPhoneType = 12;
    public const int MaxLenRoughDraftTaxDesc = 40;
    public const int MaxLenSalesTaxDescSolveLio = 73;
    /// <summary>
    /// MaxInclusiveTaxRate keeps the three decimals set by DecPlacesTaxRate, giving 999.999.
    /// DecPlacesOP allows one decimal, and the invoicing profit and overhead maxima are likewise
    /// written with one, as 999.9.
    /// </summary>
    public const double MaxInclusiveTaxRate = 999.999;
    public const double MaxInclusiveAge = 999.99;
    public const int DecPlacesTaxRate = 3;
    public const int DecPlacesOP = 1;
    public const int MaxLenBSCTradeCode = 13;
    public const int MaxLenBSCTradeDesc = 1024;
    public const double MaxCoverageRate = 100;
    public const int MaxLenRDGroupDesc = 1024;
    public const int MaxLenDimString = 1024;
    /// <summary>
    /// MaxMissingWallsQty and MaxSubroomNumber are numeric caps of two and three nines rather than
    /// lengths.
    /// </summary>
    public const int MaxMissingWallsQty = 99;
    public const int MaxLenOpensInto = 20;
    public const int MaxLenMissingWallType = 35;
    public const int MaxLenSubroomDesc = 1024;
    public const int MaxSubroomNumber = 999;
    public const int MaxLenItemType = 1;
    public const int MaxLenContactType = 50;
    public const int MaxLenContactName = 160;
    public const int MaxLenContactTitle = 30;
    public const int MaxLenContactCompany = 160;
    public const int MaxLenCauseOfLossName = 256;
    public const int MaxLenAdjustingFieldOffice = 3;
    public const int MaxLenPricelistName = 20;
    public const int MaxLenEstimateName = 20;
    public const int MaxLenLaborEff = 100;
    public const int MaxLenInsuredCorrespondence = 32767;

    /// <summary>
    /// Each read-only property returns one member unchanged, so the value can be read through a
    /// Limits instance. The number itself lives in the constant, so change it there. C# resolves
    /// members regardless of declaration order, which is why several properties return constants
    /// declared further down.
    /// </summary>
    public int MaxDirectoryPathLengthProperty { get { return MaxDirectoryPathLength; } }

    public int MaxLenSecurityGroupDescProperty { get { return MaxLenSecurityGroupDesc; } }

    public int MaxLenUserTitleProperty { get { return MaxLenUserTitle; } }

    public int MaxLenEmailAddressProperty { get { return MaxLenEmailAddress; } }

    public int MaxLenEmailSubjectProperty { get { return MaxLenEmailSubject; } }

    public int MaxLenUserCodeProperty { get { return MaxLenUserCode;  } }

    public int MaxLenUserIDProperty { get { return MaxLenUserID;  } }
    public int MaxLenUserNameProperty { get { return MaxLenUserName;  } }
    public int MaxLenTagNameProperty { get { return MaxLenTagName; } }    
    public int MaxCharsTagPickListProperty { get {return MaxCharsTagPickList; } }

    public int MaxLenRuleRelatedProperty { get { return MaxLenRuleRelated; } }

    public int MaxLenURLProperty { get { return MaxLenURL; } }

    public int MaxLenTypeOfLossCodeProperty { get { return MaxLenTypeOfLossCode; } }
    public int MaxLenTypeOfLossDescProperty { get { return MaxLenTypeOfLossDesc; } }

    public int MaxSnapShotNameLengthProperty { get { return MaxSnapShotNameLength; } }

    public int MaxGrossLivingAreaProperty { get { return MaxGrossLivingArea; } }

    public int MaxLenFeeControlDescProperty { get { return MaxLenFeeControlDesc; } }

    public int MaxLenFeeControlItemsProperty { get { return MaxLenFeeControlItems; } }

    /// <summary>
    /// These four double properties return the invoicing maxima, 999.9 three times and
    /// 100000000000.00, declared in the Invoicing region below.
    /// </summary>
    public double MaxProfitPctProperty { get { return MaxProfitPct; } }

    public double MaxOverheadPctProperty { get { return MaxOverheadPct; } }

    public double MaxPricingSchedulePctProperty { get { return MaxPricingSchedulePct; } }

    public double MaxPricingScheduleAmtProperty { get { return MaxPricingScheduleAmt; } }

    public double MaxTotalProperty { get { return MaxTotal; } }

    public double Max10_2Property { get { return Max_10_2; } }
    public double Max9_2Property { get { return Max_9_2; } }
    public double Max3_2Property { get { return Max_3_2; } }
    public double Negative3_2Property { get { return Negative3_2; } }
    public double Negative9_2Property { get { return Negative9_2; } }
    /// <summary>
    /// These two widen int constants to double. Every int converts to double exactly, so callers
    /// get 999999999.0 and -999999999.0.
    /// </summary>
    public double Max_9DigitsProperty { get { return Max_9Digits; } }
    public double Negative9Property { get { return Negative9; } }
    public int MaxLenProcessProperty { get { return MaxLenProcess; } }

    public int MaxLenProcessActivityProperty { get { return MaxLenProcessActivity;} }
    public int MaxLenProcessActivityDescProperty { get { return MaxLenProcessActivityDesc;} }
    public int MaxLenProcessActivityTextProperty { get { return MaxLenProcessActivityText;} }
    public int MaxLenProcessActivityTextZenteLixProperty { get { return MaxLenProcessActivityTextZenteLix;} }

    public int MaxIPAddressLengthProperty { get { return MaxIPAddressLength; } }

    public int MaxIPAddressPortLengthProperty { get { return MaxIPAddressPortLength; } }

    public int MaxLenProjMgmtScheduleNameProperty { get { return MaxLenProjMgmtScheduleName; } }

    public int MaxLenProjMgmtScheduleDescProperty { get { return MaxLenProjMgmtScheduleDesc; } }

    /// <summary>
    /// The explicit cast turns 999 into 999.0, the same value the implicit widening above would
    /// give.
    /// </summary>
    public double MaxDeprAgeProperty { get { return (double)MaxDeprAge; } }

    public int MaxLenReportNumberProperty { get { return MaxLenReportNumber; } }

    public int MaxLenPhotoNumberProperty { get { return MaxLenPhotoNumber; } }

    public int MaxLenOtherEnclosuresProperty { get { return MaxLenOtherEnclosures; } }

    public int MaxLenAppraisalReportTextBoxProperty { get { return MaxLenAppraisalReportTextBox; } }

    public int MaxLenProjMgmtAdditionalHolidayNameProperty { get { return MaxLenProjMgmtAdditionalHolidayName; } }

    public int MaxLenGeneralLossRemarksCodeProperty { get { return MaxLenGeneralLossRemarksCode; } }

    public int MaxLenSTaxResProperty { get { return MaxLenSTaxRes; } }

    public int MaxLenSTaxTypeProperty { get { return MaxLenSTaxType; } }

    public int MaxLenAdditionalLivingExpensesOtherProperty { get { return MaxLenAdditionalLivingExpensesOther; } }

    public int MaxItemExceptionRuleNameProperty { get { return MaxItemExceptionRuleName; } }

    /// <summary>
    /// These two return the static fields rather than constants, so they reflect any run-time
    /// assignment to those fields.
    /// </summary>
    public int MaxLenContactAddressStreetProperty { get { return MaxLenContactAddressStreet; } }

    public int MaxLenContactAddressCityProperty { get { return MaxLenContactAddressCity; } }

    public int MaxLenGroupDescProperty { get { return MaxLenGroupDesc;} }

    public int MaxLenItmDescProperty { get {return MaxLenItmDesc;} }

    public int MaxLenCoverageProperty { get {return MaxLenCoverage;} }

    public int MaxSublimitMacroNamelengthProperty { get {return MaxSublimitMacroNamelength;} }

    public int MaxLenCompEstNameProperty { get {return MaxLenCompEstName;} }
    
    #region SolveLio Limits

    /// <summary>
    /// MaxLenInsuredName at 160 is separate from MaxLenInsured and MaxLenInsuredNameLAndM, which
    /// are both 85.
    /// </summary>
    public const int MaxLenInsuredName = 160;
    public const int MaxLenSketchCeiling = 50;
    public const int MaxLenActivityPrefix = 50;
    public const int MaxLenLineItemNumber = 11;
    public const int MaxLenFeesNote = 32767;
    public const int MaxLenPaymentNote = 1024;
    public const int MaxLenPaymentCheckNumber = 32;
    public const int MaxLenSubroomShape = 23;
    public const int MaxLenImageFileName = 50;
    #endregion

    public const int MaxLenSublimitDescription = 100;

    #region SFClaimAssgnData
    public const int MaxLenSFClaimantParticipantID = 4;
    #endregion

    #region SFReportHead
    public const int MaxLenReportNumber = 50;
    public const int MaxLenPhotoNumber = 30;
    public const int MaxLenOtherEnclosures = 30;
    public const int MaxLenAppraisalReportTextBox = 500;
    public const int MaxLenAppraisalReportComments = 32767;
    #endregion

    public const int MaxLenAdditionalLivingExpensesOther = 30;
    public const int MaxLenReference = 30;

    #region Fee Control
    public const int MaxLenFeeControlDesc = 50;
    public const int MaxLenFeeControlItems = 50;
    #endregion

    #region Flood Limits

    /// <summary>
    /// Each flood constant, like the Prm constants below, carries its value in its name. A
    /// different limit therefore calls for a new name rather than a new number under the old one.
    /// </summary>
    public const int MaxLenFloodForm10 = 10;
    public const int MaxLenFloodForm15 = 15;
    public const int MaxLenFloodForm16 = 16;
    public const int MaxLenFloodForm20 = 20;
    public const int MaxLenFloodForm30 = 30;
    public const int MaxLenFloodForm40 = 40;

    #endregion Flood Limits

    #region SolveLio Premier Screen
    public const int MaxLenPrm50 = 50;
    public const int MaxLenPrm100 = 100;
    public const int MaxLenPrm1000 = 1000;
    #endregion

    /// <summary>
    /// MaxLenAddEditPhaseName
    /// </summary>
    public const int MaxLenAddEditPhaseName = 50;

	public const int MaxPasswordLength = 100;

    /// <summary>
    /// This is seven nines, returned by MaxGrossLivingAreaProperty.
    /// </summary>
    public const int MaxGrossLivingArea = 9999999;

    #region Invoicing
    public const double MaxProfitPct = 999.9;
    public const double MaxOverheadPct = 999.9;
    public const double MaxPricingSchedulePct = 999.9;
    /// <summary>
    /// MaxPricingScheduleAmt is 1e11, far above Max_10_2. A double holds this value exactly because
    /// it is an integer below 2^53.
    /// </summary>
    public const double MaxPricingScheduleAmt = 100000000000.00;
    #endregion // Invoicing

    #region Contractor Invoicing
    public const int MaxLenBillingSheetOtherExpensesDescription = 50;
    public const int MaxLenBillingSheetExplCharges = 32767;
    public const int MaxLenInvoiceNumber = 40;
    #endregion // Contractor Invoicing


    public const int MaxLenAttentionLabel = 15;

    #region Coverage Limits

    public const int MaxCoverageSiteLength = 21;
    public const int MaxCoverageCode = 70;
    public const int MaxCoverageCauseOfLossCode = 125;
    public const int MaxCoverageCommentCode = 130;
    public const int MaxCoverageReasonCode = 35;
    /// <summary>
    /// MaxCoInsValue and MaxCoverageFactorValue are numeric caps of 100, not lengths, unlike the
    /// code and reason lengths around them.
    /// </summary>
    public const int MaxCoInsValue = 100;
    public const int MaxCoverageFactorValue = 100;
    public const int MaxLenInsuredAgainst = 30;
    public const int MaxLenToWhom = 85;
    public const int MaxLenStateCounty = 30;
    #endregion // Coverage Limits

    public const int MaxLenGeneralTextBlock = 500;

    #region CIC
    public const int MaxLenTypeOfProperty = 65;
    public const int MaxLenCauseOfLossExplanation = 325;
    public const int MaxLenResponsiblePartyName = 80;
    public const int MaxLenResponsiblePartyAddress = 500;
    public const int MaxLenInsuredByWhom = 65;
    public const int MaxLenLimitingStatutesInvestigation = 750;
    public const int MaxLenNameOfAttorney = 40;
    public const int MaxLenICCAdjusterFields = 100;
    public const int MaxLenBasisOfValuation = 40;
    public const int MaxLenMobileHomeWorksheetTxtFields = 40;
    public const int MaxLenNoticeOfLossRemarks = 850;
    public const int MaxLenLocationOfProperty = 100;
    public const int MaxLenConstruction = 21;
    public const int MaxLenNotificationAddress = 60;
    public const int MaxLenAdditionalInsurance = 200;
    #endregion CIC


    public const int MaxLenCopiesSentTo = 25;

    #region Cat Disclaimer
    public const int MaxLenCatSerialNum = 24;
    public const int MaxLenCatZoneNum = 10;
    #endregion 

    #region Hand Receipt fields
    public const int MaxLenNameOfAdjuster = 50;
    public const int MaxLenFICONum = 15;
    #endregion

    public const int MaxLenInsured = 85;
    public const int MaxLenPolicyNum = 30;
    public const int MaxLenPropertyAddress = 60;
    public const int MaxLenCSZ = 60;
    public const int MaxLenAddEstimateItem = 40; //Max Length title Line(s) on Add & Edit Estimate Item Screen
    public const int MaxLenNarrativeAttention = 85;
    public const int MaxLenNarrativeSectionTitle = 30;
    public const int MaxLenNarrativeSectionInstructions = 660;

    public const int MaxLenNarrativeSection = 32767;
    public const int MaxLenNarrativeInfoCC = 32767;

    public const int MaxLenReinspector = 40;

    #region Variation Report
    public const int MaxLenEstimatorNameVariationReport = 85;
    public const int MaxLenLaborEffVariationReport = 60;
    public const int MaxLenSumIdVariationReport = 10;
    /// <summary>
    /// This holds the same 9999999999.99 as Max_10_2 but is a separate constant. Max10_2Property
    /// returns Max_10_2, not this one.
    /// </summary>
    public const double Max10_2 = 9999999999.99;
    public const int MaxLenVariationTypeVariationReport = 64;
    public const int MaxLenBscIdVariationReport = 8;
    public const int MaxLenLaborMinIdVariationReport = 10;
    public const int MaxLenLaborMinCodeVariationReport = 13;
    public const int MaxLenItemNoteIdVariationReport = 10;
    #endregion Variation Report

    /// <summary>
    /// This is a count of taxes rather than a length.
    /// </summary>
    public const int MaxNumTaxesDisplayed = 7;

    #region SOLVELIO
    public const int MaxLenSolveLioProjectCode = 13;

    public const int MaxSublimitMacroCodeLength = 30;//Max Length of Macro Code for Sublimit Bucket
    public const int MaxSublimitMacroNamelength = 60;//Max Length of MAcro Name for Sublimit Bucket
    #endregion
	}

    /// <summary>
    /// Every member is a constant string key, grouped by comment, plus one static helper; the class
    /// holds no state. Some keys share a string: ATTR_DESC and DESCRIPTION are both "description",
    /// so either one names the same key.
    /// </summary>
    public class LuceneConstants
    {
        // Main constants
        public const string ITEM = "item";
        public const string RETIRED = "retired";
        public const string DEPARTMENT_ID = "department_id";
        public const string DEPARTMENT = "department";
        public const string CATEGORY = "category";
        public const string CATEGORY_CODE = "cat_code";
        public const string SELECTOR_CODE = "sel_code";
        public const string TYPE = "type";
        public const string DESCRIPTION = "description";
        public const string MANUFACTURER = "manufacturer";
        public const string MANUFACTURER_PRETTY = "manufacturer_pretty";
        public const string MODEL = "model";
        public const string PARTIAL = "partial";
        public const string WHOLE = "whole";
        /// <summary>
        /// The stored strings are short forms that differ from their constant names, such as
        /// "wholeS" here, "isOS" and "rMan". Code that writes a key and code that reads it agree
        /// only if both go through the constant.
        /// </summary>
        public const string WHOLE_WITH_SYNONYMS = "wholeS";
        public const string IS_RETIRED = "isRetired";
        public const string IS_OUT_OF_STOCK = "isOS";
        public const string WORD = "word";
        public const string FULL = "full";

        // CIM constants
        public const string STORE_ITEMS = "store_items";
        public const string COMP_CODE = "comp_code";
        public const string TYPE_ID = "type_id";
        public const string BRAND_ID = "brand_id";
        public const string ITEM_ATTRS = "item_attrs";
        public const string ITEM_PRICE = "item_price";
        public const string VENDOR_NAME = "vendor_name";
        public const string VENDOR_NAME_PRETTY = "vendor_name_pretty";
        public const string VIS_ITEM_PRICE = "vis_item_price";
        public const string UPC_CODE = "upc_code";
        public const string IS_LOWEST_PRICE = "is_low_price";
        public const string IS_MEDIAN_PRICE = "is_median_price";
        public const string FEATURE_SCORE = "feature_score";
        public const string FEATURE_PREFIX = "feature";
        public const string REQUIRED_FEATURE_SUFFIX = "minimum";
        public const string BRAND_FAMILY = "brand_family";
        public const string MATCH_BRAND_DEFAULT = "match_brand_default";

        // Department constants
        public const string CODE = "code";
        public const string GPARENT_CODE = "gparent_code";
        public const string PARENT = "parent";
        public const string NAME = "name";

        // DEP constants
        public const string DEP_FACTOR = "factor";
        public const string DEP_CAP = "cap";
        public const string IS_ALL_OTHER = "allOther";
        public const string GROUP_ID = "groupID";
        public const string R_MODEL = "rModel";
        public const string R_MANUFACTURER = "rMan";
        public const string R_DESCRIPTION = "rDesc";
        public const string LIFE_EXP = "lifeExp";

        // Attribute constants
        public const string ATTR_KEY = "key";
        public const string ATTR_KEY_HEADER = "header";
        public const string ATTR_ID = "attributeID";
        public const string ATTR_TYPE_ID = "typeID";
        public const string ATTR_DESC = "description";
        public const string ATTR_INDEX = "index";
        public const string ATTR_REPL_MIN = "replacementMinimum";
        public const string ATTR_VALUE = "value";
        public const string ATTR_SCORE = "score";
        public const string ATTR_TOP_FEATURE = "top";

        // CatSel constants
        public const string CAT = "cat";
        public const string SEL = "sel";
        public const string CATSEL = "catsel";
        public const string ITEM_TYPE = "itemType";
        public const string DESC = "desc";
        public const string SKGROUP = "skgroup";

        // Repalcement Bucket constants
        public const string PRICE = "price";
        public const string IS_CONTENTS = "isContents";

        // Replacement Upselling
        public const string IS_PREMIUM = "prm";

        // Virtually Visited constants
        public const string VPF_PROFILE_CODE = "vpf_profile";

        /// <summary>
        /// This joins the two strings with an underscore: MakeLanguageConstant(DESCRIPTION, "fr")
        /// gives "description_fr". String.Format writes a null argument as empty, so a null
        /// langCode gives "description_" and a null constant gives "_fr". The method makes no check
        /// on either argument.
        /// </summary>
        public static string MakeLanguageConstant(string constant, string langCode)
        {
            return String.Format("{0}_{1}", constant, langCode);
        }
    }
}
