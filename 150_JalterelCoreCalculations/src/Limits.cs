/*
 * Holds fixed limits used across the program: maximum text lengths, largest and smallest numeric
 * values, decimal-place counts and a few item counts. Nearly all of them are compile-time
 * constants. Const values are copied into the code that reads them, so a change reaches other
 * assemblies only after those assemblies are rebuilt. A block of instance getters near the end
 * returns selected values through a Limits object. Two contact address lengths are static fields
 * that any code can change at run time, and each has its own getter.
 */
using System;

namespace Jalterel.Core.Calculations
{
    /// <summary>
    /// This class contains all of the constants for the max column length values based on the new dictionary.
    /// </summary>
    public class Limits
    {
        #region constants old limits

        /// <summary>
        /// The value has seven nines before the decimal point and two after it. MaxDivPriceDigits
        /// counts only the integer digits, so 9999999.99 has 7, while 10000000.00, the first value
        /// past the limit, has eight.
        /// </summary>
        public const double MaxDivPrice = 9999999.99;
        public const int MaxDivPriceDigits = 7;

        /// <summary>
        /// Same pattern, one digit wider: 99999999.99 has the 8 integer digits that
        /// MaxUnitPriceDigits states.
        /// </summary>
        public const double MaxUnitPrice = 99999999.99;
        public const int MaxUnitPriceDigits = 8;

        /// <summary>
        /// MaxQty has the same value as Max_7_2, and MaxTotal the same as Max_9_2 further down.
        /// They are separate constants, so changing one leaves the other as it was.
        /// </summary>
        public const double MaxQty = 9999999.99;
        public const double MaxTotal = 999999999.99;
        /// <summary>
        /// 32767 is the largest signed 16-bit value (Int16.MaxValue). It recurs below as the length
        /// of many free-text fields, each declared separately, so changing this one does not change
        /// them.
        /// </summary>
        public const int MaxLenString = 32767;

        public const int MaxLenCatCode = 3;

        public const int MaxLenContactLetter = 32767;

        public const int MaxLenSelCode = 10;

        /// <summary>
        /// Each code defined in Activity ("-", "+", "R", "&amp;", "F", "M", "I") is a single
        /// character, which fits this length of 1.
        /// </summary>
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
        /// <summary>
        /// A statement's name (32) and its text (32767) are limited separately.
        /// </summary>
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
        /// The SF variants are their own limits, all shorter than the general ones: 11 for the
        /// claim number here against MaxLenClaimNumber's 30, and 12 for MaxLenSFPolicyNumber
        /// against MaxLenPolicyNumber's 20.
        /// </summary>
        public const int MaxLenClaimNumberSF = 11;
        public const int MaxLenProjectNameSF = 11;

        /// <summary>
        /// The dashed form allows 11 characters, two more than the 9 allowed here.
        /// </summary>
        public const int MaxLenClaimNumberECS = 9;
        public const int MaxLenClaimNumECSWithDashes = 11;
        public const int MaxLenClaimNumber = 30;
        public const int MaxLenPolicyNumber = 20;
        public const int MaxLenSFPolicyNumber = 12;
        public const int MaxLenPLFilterName = 30;
        public const int MaxLenSecurityGroupDesc = 40;
        public const int MaxLenRuleRelated = 256;
        public const int MaxLenOtherCauseOfLoss = 256;

        public const int MaxSecurityGroupCodeLength = 20;
        public const int MaxGroupingNameLength = 1000;

        public const int MaxItemExceptionRuleName = 100;

        public const int MaxLenDescOfLoss = 32767;
        public const int MaxLenDescPropertyInsured = 32767;
        public const int MaxYearSpanSF = 100;
        public const int MaxLenCompEstName = 60;

        public const int MaxLenOriginalVendor = 1024;

        public const int MaxCharsTagPickList = 1024;
        public const int MaxLenTagName = 50;

        public const int MaxLenUserID = 256;
        public const int MaxLenUserName = 30;

        public const int MaxLenUserTitle = 35;

        public const int MaxLenRegionPropertyName = 80;
        public const int MaxLenRegionPropertyDescription = 256;
        public const int MaxLenRegionPropertyNotes = 2000;

        public const int MaxLenCompanyCode = 15;
        public const int MaxLenCompanyHeaderCode = 32;
        public const int MaxLenCompanyHeaderName = 80;
        /// <summary>
        /// Seven lines of 60 characters each (MaxCharsPerRowCompanyHeaderInfo) would reach 420,
        /// which is above the 408 total on the next line. The overall total can therefore run out
        /// before every row is full.
        /// </summary>
        public const int MaxLinesCompanyHeaderInfo = 7;
        public const int MaxLenAllLinesCompanyHeaderInfo = 408;

        public const int MaxLenContactCode = 15;

        public const int MaxLenPosition = 80;
        public const int MaxCharsPerRowCompanyHeaderInfo = 60;

        /// <summary>
        /// ContactName (80) and MaxLenContactName (160) further down are separate constants with
        /// different values, so one cannot stand in for the other.
        /// </summary>
        public const int ContactName = 80;

        public const int MaxLenFileCode = 30;
        /// <summary>
        /// The macro code and description lengths (30 and 60) have the same values as
        /// MaxSublimitMacroCodeLength and MaxSublimitMacroNamelength near the end, but each pair is
        /// declared on its own.
        /// </summary>
        public const int MaxLenMacroCode = 30;
        public const int MaxLenMacroDesc = 60;
        public const int MaxLenNoteTemplateCode = 32;
        public const int MaxLenProjMgmtTemplateCode = 20;

        public const int MaxLenProjMgmtResourceCode = 50;

        public const int MaxLenProcess = 30;
        public const int MaxLenProcessActivity = 30;
        public const int MaxLenProcessActivityDesc = 100;
        public const int MaxLenProcessActivityText = 3800;
        /// <summary>
        /// This is a separate limit, smaller than MaxLenProcessActivityText: 950 against 3800.
        /// </summary>
        public const int MaxLenProcessActivityTextZenteLix = 950;

        public const int MaxLenProjMgmtScheduleName = 20;
        public const int MaxLenProjMgmtTaskDesc = 50;
        public const int MaxLenProjMgmtScheduleDesc = 256;
        public const int MaxLenProjMgmtAdditionalHolidayName = 30;

        public const int MaxLenReportDefinitionCode = 30;
        public const int MaxLenReportCode = 30;

        public const int MaxLenSketchTemplateCode = 24;

        public const int MaxLenUserCode = 8;
        public const int MaxLenXpertCode = 30;

        public const int MaxLenExpenseCode = 2;
        public const int MaxLenExpenseDesc = 60;

        public const int MaxLenSecurityGrpCode = 20;

        public const int MaxLenMessageSubject = 58; // from table: UserMessage

        // General Loss Remarks ---------------------------
        public const int MaxLenGeneralLossRemarksCode = 30;
        public const int MaxLenGeneralLossAttention = 40;
        public const int MaxLenGeneralLossRemarksHeader = 40;
        public const int MaxLenGeneralLossRemarksHeading = 32767;
        public const int MaxLenGeneralLossRecommendationsExplanation = 32767;
        public const int MaxLenGeneralLossRecommendationsOther = 32767;

        // Decimal Places
        public const int DecPlacesItemPrice = 2;
        /// <summary>
        /// A decimal-place count gives the most digits allowed after the point. With 2, a value
        /// such as 12.34 fits, but 12.345 does not.
        /// </summary>
        public const int DecPlacesUnitPrice = 2;

        public const int DecPlacesLabComponent = 2;
        /// <summary>
        /// Per-unit prices for material, equipment and non-labor assemblies allow three decimals
        /// (for example 0.125). Labor component and labor assembly per-unit prices allow two (for
        /// example 0.13).
        /// </summary>
        public const int DecPlacesMatComponent = 3;
        public const int DecPlacesEquComponent = 3;
        public const int DecPlacesNonLabAsmPricePerUnit = 3;
        public const int DecPlacesLabAsmPricePerUnit = 2;
        public const int DecPlacesQuantity = 2;
        public const int DecPlacesAge = 2;
        public const int DecPlacesDeprecPercent = 2;
        public const int DecPlacesLabMinAmnt = 2;
        public const int DecPlacesCents = 2;
        /// <summary>
        /// Four places, the most of any decimal-place count in this class.
        /// </summary>
        public const int DecPlacesDeprPartsEstDataTxt = 4;
        public const int DecPlacesExternalUnitPrice = 2;

        public const int MaxImportantDateTypeLength = 20;
        public const int MaxRelationshipTypeLength = 20;
        public const int MaxStatusLength = 20;
        public const int MaxGroupLength = 32;
        public const int MaxSourceLength = 32;
        public const int MaxLenMOSName = 32; // TSV Name from ExchangeLib

        public const int MaxLenEBRCBName = 9;

        public const int MaxLenWOName = 20;
        public const int MaxLenWONoteName = 20;
        public const int MaxLenWONoteDesc = 50;

        /// <summary>
        /// Ages come in two forms. MaxLineItemAge and MaxInclusiveAge below allow 999.99, with the
        /// two decimals that DecPlacesAge states. MaxDeprAge is the whole number 999, and
        /// MaxDeprAgeDigits gives its 3 digits.
        /// </summary>
        public const double MaxLineItemAge = 999.99;
        public const int MaxDeprAge = 999;
        public const int MaxDeprAgeDigits = 3;

        public const int MaxLenAgentCode = 15;
        /// <summary>
        /// This and MaxNumMortgagees are counts of items, not character lengths.
        /// </summary>
        public const int MaxNumberOfFittingsOrBalusters = 100000;
        public const int MaxLenRokReference = 30;

        public const int MaxLITagName = 50;
        public const int MaxLITagText = 50;
        public const double MaxLITagNumberDigits = 10;
        public const int MaxLITagCurrencyDigits = 10;
        public const int MaxLITagCurrencyDecimalDigits = 2;
        public const int MaxLITagNumberDecimalDigits = 2;

        // Max/Min Coverage Adjustment
        public const int MaxAdjustment = 50;
        /// <summary>
        /// Together with MaxAdjustment this gives a range symmetric about zero, from -50 to 50.
        /// </summary>
        public const int MinAdjustment = -50;

        public const int MaxLenEmailAddress = 320;

        public const int MaxLenEmailSubject = 80;
        public const int MaxLenURL = 256;

        public const int MaxLenVelmeroAddress = 31;

        public const int ReqLenKeyCode = 20;

        /// <summary>
        /// Limits the number of entries to 5. Each entry has its own 80-character limit in
        /// MaxLenMortgagee.
        /// </summary>
        public const int MaxNumMortgagees = 5;
        public const int MaxLenMortgagee = 80;

        //Type of Loss
        public const int MaxLenTypeOfLossCode = 10;
        public const int MaxLenTypeOfLossDesc = 35;

        public const int ItemActivityInfoDirectYieldLen = 3;

        public const double MaxCmpAmount = 999999999.99;
        public const double MaxCmpPercent = 100;

        public const int MaxLenProjFilterName = 30;

        public const int MaxDirectoryPathLength = 256;
        public const int MaxLenPhoneExt = 20;

        public const int MaxLenAdjFCN = 20;
        public const int MaxLenAdjTaxID = 20;
        public const int MaxLenAdjNum = 20;

        /// <summary>
        /// No decimal places are allowed, so the values between MinValuePercentRestored (0) and
        /// MaxValuePercentRestored (100) are whole numbers.
        /// </summary>
        public const int MaxDecPlacesPercentRestored = 0;

        public const int MaxValuePercentRestored = 100;
        public const int MinValuePercentRestored = 0;
        public const int MaxNumDigitsPercentRestored = 5;

        // Max harvester value length and max number length
        public const int MaxLenGenTextDisplay = 80;

        /// <summary>
        /// Like MaxLenGenTextDisplay these are character lengths: 15 for numbers and 50 for
        /// date-times, against 80 for text.
        /// </summary>
        public const int MaxLenGenNumDisplay = 15;
        public const int MaxLenGenDateTimeDisplay = 50;

        public const int MaxSnapShotNameLength = 35;

        //Claim XID Field Limit
        public const int MaxLenXid = 80;

        public const int MaxIPAddressLength = 60;
        /// <summary>
        /// Five characters hold any port number, up to 65535.
        /// </summary>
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
        public const int MaxLenClaimRep = 160;
        public const int MaxLenRoughDraftPhone = 20;

        /// <summary>
        /// In the Max_N_2 names, the first number counts integer digits and the second counts
        /// decimals; for example, Max_7_2 is 9999999.99. Negative3_2 and Negative9_2 mirror Max_3_2
        /// and Max_9_2 below zero. Max_9Digits and Negative9 are the whole-number forms, and both
        /// fit in an int, whose limit is 2147483647.
        /// </summary>
        public const double Max_10_2 = 9999999999.99;
        public const double Max_9_2 = 999999999.99;
        public const double Max_8_2 = 99999999.99;
        public const double Max_7_2 = 9999999.99;
        public const double Max_3_2 = 999.99;
        public const double Negative3_2 = -999.99;
        public const double Negative9_2 = -999999999.99;
        public const int Negative9 = -999999999;
        /// <summary>
        /// DecimalPlaces_2 is a double, unlike the int decimal-place counts above.
        /// </summary>
        public const double DecimalPlaces_2 = 2;
        public const int Max_9Digits = 999999999;

        public const int MaxLenWarrantyTitle = 85;
        public const int MaxLenWarranty = 5000;
        public const int MaxLenFileName = 256;
        public const int MaxImageID = 99999;
        public const int MaxLenImageType = 45;
        public const int MaxLenSFImageType = 20;
        /// <summary>
        /// MaxLenSFImageDesc (25000) is far larger than MaxLenImageDesc (1024), and
        /// MaxLenSFImageType (20) is smaller than MaxLenImageType (45). The SF and non-SF limits
        /// differ in both directions.
        /// </summary>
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
        /// <summary>
        /// This differs from MaxLenSalesTaxDescSolveLio on the next line, which allows 73
        /// characters against 40.
        /// </summary>
        public const int MaxLenRoughDraftTaxDesc = 40;
        public const int MaxLenSalesTaxDescSolveLio = 73;

        /// <summary>
        /// 999.999 has three decimals, matching DecPlacesTaxRate. The age limit shares its 999.99
        /// with MaxLineItemAge.
        /// </summary>
        public const double MaxInclusiveTaxRate = 999.999;
        public const double MaxInclusiveAge = 999.99;
        public const int DecPlacesTaxRate = 3;
        /// <summary>
        /// DecPlacesOP allows one decimal. The profit, overhead and pricing-schedule percentages
        /// further down (999.9) have the same single decimal.
        /// </summary>
        public const int DecPlacesOP = 1;

        public const int MaxLenBSCTradeCode = 13;
        public const int MaxLenBSCTradeDesc = 1024;
        public const double MaxCoverageRate = 100;
        public const int MaxLenRDGroupDesc = 1024;
        public const int MaxLenDimString = 1024;
        public const int MaxMissingWallsQty = 99;
        public const int MaxLenOpensInto = 20;
        public const int MaxLenMissingWallType = 35;
        public const int MaxLenSubroomDesc = 1024;
        /// <summary>
        /// A largest number rather than a length: three nines, where MaxMissingWallsQty stops at
        /// two.
        /// </summary>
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
        public const int MaxLenInsuredName = 160;
        public const int MaxLenSketchCeiling = 50;
        public const int MaxLenActivityPrefix = 50;
        public const int MaxLenLineItemNumber = 11;
        public const int MaxLenFeesNote = 32767;
        public const int MaxLenPaymentNote = 1024;
        public const int MaxLenPaymentCheckNumber = 32;
        public const int MaxLenSubroomShape = 23;
        public const int MaxLenImageFileName = 50;
        public const int MaxLenSublimitDescription = 100;
        public const int MaxLenSFClaimantParticipantID = 4;

        public const int MaxLenReportNumber = 50;
        public const int MaxLenPhotoNumber = 30;
        public const int MaxLenOtherEnclosures = 30;
        public const int MaxLenAppraisalReportTextBox = 500;
        public const int MaxLenAppraisalReportComments = 32767;
        public const int MaxLenAdditionalLivingExpensesOther = 30;
        public const int MaxLenReference = 30;

        public const int MaxLenFeeControlDesc = 50;
        public const int MaxLenFeeControlItems = 50;

        /// <summary>
        /// The number in each FloodForm and Prm name equals its value, so these constants are
        /// chosen by length. Changing a value without renaming the constant would make its name
        /// misleading.
        /// </summary>
        public const int MaxLenFloodForm10 = 10;
        public const int MaxLenFloodForm15 = 15;
        public const int MaxLenFloodForm16 = 16;
        public const int MaxLenFloodForm20 = 20;
        public const int MaxLenFloodForm30 = 30;
        public const int MaxLenFloodForm40 = 40;

        public const int MaxLenPrm50 = 50;
        public const int MaxLenPrm100 = 100;
        public const int MaxLenPrm1000 = 1000;

        public const int MaxLenAddEditPhaseName = 50;
        public const int MaxPasswordLength = 100;
        public const int MaxGrossLivingArea = 9999999;

        public const double MaxProfitPct = 999.9;
        public const double MaxOverheadPct = 999.9;
        public const double MaxPricingSchedulePct = 999.9;
        /// <summary>
        /// 100000000000 is larger than int.MaxValue (2147483647), so this limit has to be a double.
        /// </summary>
        public const double MaxPricingScheduleAmt = 100000000000;

        public const int MaxLenBillingSheetOtherExpensesDescription = 50;
        public const int MaxLenBillingSheetExplCharges = 32767;
        public const int MaxLenInvoiceNumber = 40;
        public const int MaxLenAttentionLabel = 15;

        public const int MaxCoverageSiteLength = 21;
        public const int MaxCoverageCode = 70;
        public const int MaxCoverageCauseOfLossCode = 125;
        public const int MaxCoverageCommentCode = 130;
        public const int MaxCoverageReasonCode = 35;
        /// <summary>
        /// These caps of 100 are ints, while MaxPercent, MaxCmpPercent and MaxCoverageRate, which
        /// also hold 100, are doubles.
        /// </summary>
        public const int MaxCoInsValue = 100;
        public const int MaxCoverageFactorValue = 100;

        public const int MaxLenInsuredAgainst = 30;
        public const int MaxLenToWhom = 85;
        public const int MaxLenStateCounty = 30;
        public const int MaxLenGeneralTextBlock = 500;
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
        public const int MaxLenCopiesSentTo = 25;
        public const int MaxLenCatSerialNum = 24;
        public const int MaxLenCatZoneNum = 10;
        public const int MaxLenNameOfAdjuster = 50;
        public const int MaxLenFICONum = 15;
        public const int MaxLenInsured = 85;
        public const int MaxLenPolicyNum = 30;
        public const int MaxLenPropertyAddress = 60;
        public const int MaxLenCSZ = 60;
        public const int MaxLenAddEstimateItem = 40;

        public const int MaxLenNarrativeAttention = 85;
        public const int MaxLenNarrativeSectionTitle = 30;
        public const int MaxLenNarrativeSectionInstructions = 660;
        public const int MaxLenNarrativeSection = 32767;
        public const int MaxLenNarrativeInfoCC = 32767;
        public const int MaxLenReinspector = 40;

        public const int MaxLenEstimatorNameVariationReport = 85;
        public const int MaxLenLaborEffVariationReport = 60;
        public const int MaxLenSumIdVariationReport = 10;
        /// <summary>
        /// Max10_2 repeats the value of Max_10_2. Max10_2Property below reads Max_10_2, not this
        /// constant, so changing only Max10_2 leaves that getter's result unchanged.
        /// </summary>
        public const double Max10_2 = 9999999999.99;
        public const int MaxLenVariationTypeVariationReport = 64;
        public const int MaxLenBscIdVariationReport = 8;
        public const int MaxLenLaborMinIdVariationReport = 10;
        public const int MaxLenLaborMinCodeVariationReport = 13;
        public const int MaxLenItemNoteIdVariationReport = 10;

        public const int MaxNumTaxesDisplayed = 7;
        public const int MaxLenSolveLioProjectCode = 13;

        public const int MaxSublimitMacroCodeLength = 30;
        public const int MaxSublimitMacroNamelength = 60;

        /// <summary>
        /// These getters return the values above through an instance, so a Limits object is needed
        /// to read them this way. They wrap const or static values, so every instance gives the
        /// same result. A getter's type does not always match its constant's type: several double
        /// getters wrap int constants.
        /// </summary>
        public int MaxDirectoryPathLengthProperty { get { return MaxDirectoryPathLength; } }
        public int MaxLenSecurityGroupDescProperty { get { return MaxLenSecurityGroupDesc; } }
        public int MaxLenUserTitleProperty { get { return MaxLenUserTitle; } }
        public int MaxLenEmailAddressProperty { get { return MaxLenEmailAddress; } }
        public int MaxLenEmailSubjectProperty { get { return MaxLenEmailSubject; } }
        public int MaxLenUserCodeProperty { get { return MaxLenUserCode; } }
        public int MaxLenUserIDProperty { get { return MaxLenUserID; } }
        public int MaxLenUserNameProperty { get { return MaxLenUserName; } }
        public int MaxLenTagNameProperty { get { return MaxLenTagName; } }
        public int MaxCharsTagPickListProperty { get { return MaxCharsTagPickList; } }
        public int MaxLenRuleRelatedProperty { get { return MaxLenRuleRelated; } }
        public int MaxLenURLProperty { get { return MaxLenURL; } }
        public int MaxLenTypeOfLossCodeProperty { get { return MaxLenTypeOfLossCode; } }
        public int MaxLenTypeOfLossDescProperty { get { return MaxLenTypeOfLossDesc; } }
        public int MaxSnapShotNameLengthProperty { get { return MaxSnapShotNameLength; } }
        public int MaxGrossLivingAreaProperty { get { return MaxGrossLivingArea; } }
        public int MaxLenFeeControlDescProperty { get { return MaxLenFeeControlDesc; } }
        public int MaxLenFeeControlItemsProperty { get { return MaxLenFeeControlItems; } }
        public double MaxProfitPctProperty { get { return MaxProfitPct; } }
        public double MaxOverheadPctProperty { get { return MaxOverheadPct; } }
        public double MaxPricingSchedulePctProperty { get { return MaxPricingSchedulePct; } }
        public double MaxPricingScheduleAmtProperty { get { return MaxPricingScheduleAmt; } }
        public double MaxTotalProperty { get { return MaxTotal; } }
        /// <summary>
        /// The names differ here. Max10_2Property, Max9_2Property and Max3_2Property read Max_10_2,
        /// Max_9_2 and Max_3_2, not Max10_2.
        /// </summary>
        public double Max10_2Property { get { return Max_10_2; } }
        public double Max9_2Property { get { return Max_9_2; } }
        public double Max3_2Property { get { return Max_3_2; } }
        public double Negative3_2Property { get { return Negative3_2; } }
        public double Negative9_2Property { get { return Negative9_2; } }
        /// <summary>
        /// Max_9Digits and Negative9 are int constants exposed as double. Every int converts to
        /// double exactly, so 999999999 becomes 999999999.0 with nothing lost.
        /// </summary>
        public double Max_9DigitsProperty { get { return Max_9Digits; } }
        public double Negative9Property { get { return Negative9; } }
        public int MaxLenProcessProperty { get { return MaxLenProcess; } }
        public int MaxLenProcessActivityProperty { get { return MaxLenProcessActivity; } }
        public int MaxLenProcessActivityDescProperty { get { return MaxLenProcessActivityDesc; } }
        public int MaxLenProcessActivityTextProperty { get { return MaxLenProcessActivityText; } }
        public int MaxLenProcessActivityTextZenteLixProperty { get { return MaxLenProcessActivityTextZenteLix; } }
        public int MaxIPAddressLengthProperty { get { return MaxIPAddressLength; } }
        public int MaxIPAddressPortLengthProperty { get { return MaxIPAddressPortLength; } }
        public int MaxLenProjMgmtScheduleNameProperty { get { return MaxLenProjMgmtScheduleName; } }
        public int MaxLenProjMgmtScheduleDescProperty { get { return MaxLenProjMgmtScheduleDesc; } }
        /// <summary>
        /// MaxDeprAge (999) is an int returned as a double, while MaxLineItemAge, which allows
        /// decimals, has no getter here.
        /// </summary>
        public double MaxDeprAgeProperty { get { return MaxDeprAge; } }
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
        /// Unlike the getters around it, this one reads a static field, not a constant. It returns
        /// whatever MaxLenContactAddressStreet holds at the moment of the call, including any
        /// change made at run time.
        /// </summary>
        public int MaxLenContactAddressStreetProperty
        {
            get
            {
                return (MaxLenContactAddressStreet);
            }
        }

        /// <summary>
        /// Like the street getter above, this reads the static MaxLenContactAddressCity at call
        /// time, so it reflects any value assigned since startup.
        /// </summary>
        public int MaxLenContactAddressCityProperty
        {
            get
            {
                return (MaxLenContactAddressCity);
            }
        }

        public int MaxLenGroupDescProperty { get { return MaxLenGroupDesc; } }
        public int MaxLenItmDescProperty { get { return MaxLenItmDesc; } }
        public int MaxLenCoverageProperty { get { return MaxLenCoverage; } }
        public int MaxSublimitMacroNamelengthProperty { get { return MaxSublimitMacroNamelength;}}
        #endregion constants old limits

        #region Database contiounsly synch'ed constants
        /// <summary>
        /// These two fields are static but neither const nor readonly, so any code can assign them.
        /// A new value applies to every later reader, including the instance getters above. Other
        /// assemblies read the field at run time, so they see a change without being rebuilt,
        /// unlike the constants.
        /// </summary>
        public static int MaxLenContactAddressStreet = 60;
        public static int MaxLenContactAddressCity = 30;
     
        /// <summary>
        /// This value was derived from the oak.def length for LenCompEstimateName, which currently
        /// has the value 60. If the lenght of this variable is changed within the data dictionary, this
        /// value needs to be changed here as well.
        /// </summary>
        public int MaxLenCompEstNameProperty { get { return MaxLenCompEstName; } }
        #endregion Database contiounsly synch'ed constants
    }
}
