/*
 * Converts an ECS response document, whose head element must be named "Message", into an
 * EstimateDoc for one requested claim number. ECSAdminDownloaded checks the response before import
 * by looking at its return code, finding the admin-info entry for the claim and testing that
 * entry's Format value. FillECSEstimate and FillECSEstimateAsync both run FillECSEstimateShared,
 * which finds the same entry, sets fixed project header values and then calls AddAdmin. AddAdmin
 * fills the client, addresses, phones, email, coordinates, policy, dates, claimants and a
 * coverage-notes block. All field reads go through GetChildValue, which reports empty and
 * unavailable values as null. AddCoverageNotes keeps a single delimited coverage block in the
 * project notes by replacing it in place when it is already there.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Core.Data;
using Core.Sys;
using Core.Sys.ScaledXML;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Core.Interface.ITables;

#endregion

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>Methods to aid in import of Xactnet Connection Service claims</summary>
    public class ImportECS
    {
		#region Constants

		/// <summary>Should import Xactnet Connection Service data be compressed?</summary>
        public const bool COMPRESS_DOC = false;

		/// <summary>Single Carriage Return</summary>
		internal const string SINGLE_CR = "\r\n";
        /// <summary>Double Carriage Return </summary>
        internal const string DOUBLE_CR = "\r\n\r\n";

        /// <summary>
        /// Marker value that GetChildValue treats the same as an empty or missing element, so
        /// fields carrying it are never copied into the estimate.
        /// </summary>
        private const string ATTR_UNAVAIL = "***UNAVAILABLE";
        /// <summary>
        /// One of the two Format values accepted as a good download. ECSAdminDownloaded and
        /// AddAdmin each compare against both constants, so an added accepted value must go into
        /// both checks.
        /// </summary>
        private const string ATTR_GOOD = "ECS 0";
        /// <summary>
        /// Second accepted Format value; see the rule on the constant above.
        /// </summary>
        private const string ATTR_GOOD2 = "CSR 0";

        #endregion
        
        #region Static Fields

        /// <summary>
        /// Body is found by a recursive search under the Message root. Admin-info entries are its
        /// direct children, walked as siblings of the same tag.
        /// </summary>
        private static readonly XMLTag ATTR_BODY = XMLTagStrings.GetTag("Body");
        private static readonly XMLTag ATTR_ADMIN_INFO = XMLTagStrings.GetTag("JalterelAdminInfoVO");
        private static readonly XMLTag ATTR_RET_MSG = XMLTagStrings.GetTag("ReturnMessage");
        private static readonly XMLTag ATTR_RET_CODE = XMLTagStrings.GetTag("ReturnCode");
        private static readonly XMLTag ATTR_DETAIL_MSG = XMLTagStrings.GetTag("DetailMessage");
        private static readonly XMLTag ATTR_DETAIL_ERROR_CODE = XMLTagStrings.GetTag("ErrorCode");
        private static readonly XMLTag ATTR_DETAIL_ERROR_MSG = XMLTagStrings.GetTag("ErrorMessage");
        /// <summary>
        /// The claim-number value is compared to the requested claim number with plain string
        /// equality, without trimming or case folding.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("ClaimNumber");
        private static readonly XMLTag ATTR_CLAIM_ID = XMLTagStrings.GetTag("ClaimID");
        /// <summary>
        /// Participant values become the insured client contact that AddAdmin assigns to the
        /// estimate.
        /// </summary>
        private static readonly XMLTag ATTR_PARTICIPANT_ID = XMLTagStrings.GetTag("ParticipantPNIID");
        private static readonly XMLTag ATTR_PARTICIPANT_FIRST_NAME = XMLTagStrings.GetTag("ParticipantNameFirst");
        private static readonly XMLTag ATTR_PARTICIPANT_LAST_NAME = XMLTagStrings.GetTag("ParticipantNameLast");
        private static readonly XMLTag ATTR_PARTICIPANT_STREET = XMLTagStrings.GetTag("ParticipantStreet");
        private static readonly XMLTag ATTR_PARTICIPANT_CITY = XMLTagStrings.GetTag("ParticipantCity");
        private static readonly XMLTag ATTR_PARTICIPANT_STATE = XMLTagStrings.GetTag("ParticipantState");
        private static readonly XMLTag ATTR_PARTICIPANT_ZIP = XMLTagStrings.GetTag("ParticipantZip");
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_HOME = XMLTagStrings.GetTag("ParticipantPhoneHome");
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_WORK = XMLTagStrings.GetTag("ParticipantPhoneWork");
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_CELL = XMLTagStrings.GetTag("ParticipantPhoneCell");
        private static readonly XMLTag ATTR_PARTICIPANT_EMAIL_PERSONAL = XMLTagStrings.GetTag("ParticipantEmailPersonal");
        private static readonly XMLTag ATTR_PARTICIPANT_EMAIL_BUSINESS = XMLTagStrings.GetTag("ParticipantEmailBusiness");
        /// <summary>
        /// Loss-location values make up the insured's primary "Property" address.
        /// </summary>
        private static readonly XMLTag ATTR_LOSS_LOCATION_STREET = XMLTagStrings.GetTag("LossLocationStreet");
        private static readonly XMLTag ATTR_LOSS_LOCATION_CITY = XMLTagStrings.GetTag("LossLocationCity");
        private static readonly XMLTag ATTR_LOSS_LOCATION_STATE = XMLTagStrings.GetTag("LossLocationState");
        private static readonly XMLTag ATTR_LOSS_LOCATION_ZIP = XMLTagStrings.GetTag("LossLocationZipCode");
        private static readonly XMLTag ATTR_POLICY_ID = XMLTagStrings.GetTag("PolicyID");
        private static readonly XMLTag ATTR_POLICY_TYPE = XMLTagStrings.GetTag("PolicyType");
        private static readonly XMLTag ATTR_POLICY_DESC = XMLTagStrings.GetTag("PolicyDescription");
        private static readonly XMLTag ATTR_REPORT_AGENT_CODE = XMLTagStrings.GetTag("ReportingAgentCode");
        /// <summary>
        /// Both date values are used only when they are exactly eight characters; see AddAdmin.
        /// </summary>
        private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("DateOfLoss");
        private static readonly XMLTag ATTR_CLAIM_RECORDED_TIME_STAMP = XMLTagStrings.GetTag("ClaimRecordedTimestamp");
        private static readonly XMLTag ATTR_CLAIM_GRP_TYPE_CODE = XMLTagStrings.GetTag("ClmGrpTypeCd");
        private static readonly XMLTag ATTR_LOSS_LATITUDE = XMLTagStrings.GetTag("LossLatitude");
        private static readonly XMLTag ATTR_LOSS_LONGITUDE = XMLTagStrings.GetTag("LossLongitude");
        /// <summary>
        /// Claimant elements repeat as siblings, and each one becomes one claimant contact.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIMANT = XMLTagStrings.GetTag("Claimant");
        private static readonly XMLTag ATTR_CLAIMANT_ID = XMLTagStrings.GetTag("ClaimantParticipantID");
        private static readonly XMLTag ATTR_CLAIMANT_FIRST_NAME = XMLTagStrings.GetTag("ClaimantNameFirst");
        private static readonly XMLTag ATTR_CLAIMANT_LAST_NAME = XMLTagStrings.GetTag("ClaimantNameLast");
        private static readonly XMLTag ATTR_CLAIMANT_STREET = XMLTagStrings.GetTag("ClaimantStreet");
        private static readonly XMLTag ATTR_CLAIMANT_CITY = XMLTagStrings.GetTag("ClaimantCity");
        private static readonly XMLTag ATTR_CLAIMANT_STATE = XMLTagStrings.GetTag("ClaimantState");
        private static readonly XMLTag ATTR_CLAIMANT_ZIP = XMLTagStrings.GetTag("ClaimantZip");
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_HOME = XMLTagStrings.GetTag("ClaimantPhoneHome");
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_WORK = XMLTagStrings.GetTag("ClaimantPhoneWork");
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_CELL = XMLTagStrings.GetTag("ClaimantPhoneCell");
        private static readonly XMLTag ATTR_CLAIMANT_EMAIL_PERSONAL = XMLTagStrings.GetTag("ClaimantEmailPersonal");
        private static readonly XMLTag ATTR_CLAIMANT_EMAIL_BUSINESS = XMLTagStrings.GetTag("ClaimantEmailBusiness");

        // Coverage info
        private static readonly XMLTag ATTR_DEDUCTIBLES = XMLTagStrings.GetTag("Deductibles");
        /// <summary>
        /// Deductible, limit and coverage groups may each repeat, and BuildCoverageNotes writes one
        /// notes line per element.
        /// </summary>
        private static readonly XMLTag ATTR_DEDUCTIBLES_AMOUNT = XMLTagStrings.GetTag("DdctAmt");
        private static readonly XMLTag ATTR_DEDUCTIBLES_TYPE_CODE = XMLTagStrings.GetTag("DdctTypeCd");
        private static readonly XMLTag ATTR_LIMITS = XMLTagStrings.GetTag("Limits");
        private static readonly XMLTag ATTR_LIMITS_DESCRIPTION = XMLTagStrings.GetTag("LimitDesc");
        private static readonly XMLTag ATTR_LIMITS_AMOUNT = XMLTagStrings.GetTag("LimitAmt");
        private static readonly XMLTag ATTR_COVERAGES = XMLTagStrings.GetTag("Coverages");
        private static readonly XMLTag ATTR_COVERAGES_LINE_NUMBER = XMLTagStrings.GetTag("CoverageLineNumber");
        private static readonly XMLTag ATTR_COVERAGES_CODE_DESCRIPTION = XMLTagStrings.GetTag("CoverageCodeDescription");
        private static readonly XMLTag ATTR_COVERAGES_AMOUNT = XMLTagStrings.GetTag("CoverageAmount");
        private static readonly XMLTag ATTR_COVERAGES_RISK_AMOUNT = XMLTagStrings.GetTag("RiskAmount");

        // Download admin result values
        private static readonly XMLTag ATTR_FORMAT = XMLTagStrings.GetTag("Format");

        #endregion

        #region Properties

        #endregion

        #region Static Methods

        /// <summary>
        /// AddCoverageNotes searches the notes for this resource text with an ordinal search. If
        /// the text changes, blocks written with the old text are not found and a second block is
        /// appended.
        /// </summary>
        internal static string BeginCoverageInfo
        {
	        get { return Ixrerio.Data.Res.RS.COV_INFO_BEGIN_COVERAGE_INFO; }
        }

        /// <summary>
        /// Closing delimiter; the block is recognised only when it appears after the opening
        /// delimiter.
        /// </summary>
        internal static string EndCoverageInfo
        {
	        get { return Ixrerio.Data.Res.RS.COV_INFO_END_COVERAGE_INFO; }
        }

        /// <summary>Test data for testing coverage info import</summary>
        public static string TestCoverageInfo
        {
	        get
	        {
		        // Hand-built sample in the notes layout: one line per deductible, a blank line,
		        // limit lines, then coverage entries separated by blank lines. FillDummyEstimate
		        // passes it to AddCoverageNotes.
		        StringBuilder sb = new StringBuilder();
		        sb.Append("Deductible Amount: 1000                 \tType Code: O                      \r\n");
		        sb.Append("Deductible Amount:                          \tType Code: E                      \r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Limit Amount: 18529               \tDescription: DWELLING EXTENSION\r\n");
		        sb.Append("Limit Amount: 138966             \tDescription: CONTENTS        \r\n");
		        sb.Append("Limit Amount: ACTUAL             \tDescription: ADDL LIVING EXPENSE\r\n");
		        sb.Append("Limit Amount: 100000             \tDescription: LIABILITY      \r\n");
		        sb.Append("Limit Amount: 1000                 \tDescription: MEDICAL EXPENSE PER PERSON\r\n");
		        sb.Append("Limit Amount:                          \tDescription: CODE UPGRADE\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 001                   \tCoverage Amount: 185288             \tRisk Amount: 184000            \r\n");
		        sb.Append("Code Description: DWELLING - EARTHQUAKE\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 002                   \tCoverage Amount: 2500                 \tRisk Amount: 2500                \r\n");
		        sb.Append("Code Description: DWELLING - INCREASED COST OF COMPLIANCE\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 003                   \tCoverage Amount: 185288             \tRisk Amount: 184000            \r\n");
		        sb.Append("Code Description:                         \r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 004                   \tCoverage Amount: 26400               \tRisk Amount: 26400              \r\n");
		        sb.Append("Code Description: FAST FOOD RESTAURANTS - INCLUDES PIZZA PARLORS, SANDWICH SHOPS, DONUT SHOPS, CONCESSION STANDS, HAMBURGER ESTABLISHMENTS, ETC.  PREPARE AND SERVE FOOD AND NON-ALCOHOLIC BEVERAGES FOR CONSUMPTION EITHER ON OR OFF THE PREMISES.\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 005                   \tCoverage Amount: 0                       \tRisk Amount: 0                      \r\n");
		        sb.Append("Code Description: LOSS OF USE - BUSINESS INTERRUPTION, LOSS OF RENTS AND ALL TIME ELEMENT - NC - BC\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 006                   \tCoverage Amount: 26400               \tRisk Amount: 26400              \r\n");
		        sb.Append("Code Description: TERRORISM PREMIUM\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 007                   \tCoverage Amount: 26400               \tRisk Amount: 26400              \r\n");
		        sb.Append("Code Description: UNSCHEDULED FARM PERSONAL PROPERTY - COLLISION, UPSET, OVERTURN OF AGRICULTURE EQUIPMENT - XC - BC\r\n");
		        sb.Append(SINGLE_CR);
		        sb.Append("Coverage Line Number: 008                   \tCoverage Amount: 0                       \tRisk Amount: 0                      \r\n");
		        // The final line has no trailing line break, because AddCoverageNotes already adds
		        // a double break after the notes.
		        sb.Append("Code Description:                         ");
		        return sb.ToString();
	        }
        }

        /// <summary>
        /// This constant is used for resolving name conflicts if the user
        /// tries downloading a claim multiple times.
        /// </summary>
        /// <param name="isValuation"></param>
        /// <returns></returns>
        public static int GetMaxRenames(bool isValuation)
        {
	        // If suffix values stay within this bound, NewProjectName gives a valuation name of at
	        // most 11 + 1 + 1 = 13 characters, and other names gain at most two digits.
	        if (isValuation)
		        return 9;
	        else
		        return 99;
        }

        /// <summary>
        /// Attaches the suffix to the proj code.
        /// For valuation projects the name is cut to 11 characters and ends with "V".
        /// The suffix has to be different every time we download.
        /// </summary>
        /// <param name="originalName">Proj name we're trying to download</param>
        /// <param name="suffixVal">Should be unique</param>
        /// <param name="isValuation"></param>
        /// <returns></returns>
        public static string NewProjectName(string originalName, int suffixVal, bool isValuation)
        {
	        // Valuation example: "abcdefghijklmn" with suffix 3 becomes "ABCDEFGHIJK3V".
	        // Non-valuation example: "abc" with suffix 12 becomes "ABC12". The upper-casing uses
	        // the current culture.
	        if (isValuation)
	        {
		        // Limiting the length to at most the name's own length keeps Substring from
		        // throwing on names shorter than 11 characters.
		        var iPos = originalName.Length > 11 ? 11 : originalName.Length;
		        string restName = originalName.Substring(0, iPos);
		        return string.Format("{0}{1}V", restName.ToUpper(), suffixVal);
	        }
	        return string.Format("{0}{1}", originalName.ToUpper(), suffixVal);
        }

        /// <summary>
        /// Checks the result of the download to see that it was successfully downloaded.
        /// First, it looks to see if we've received a "good" status, then if we have,
        /// then if the download was really for the claim that we wanted.
        /// </summary>
        /// <returns>True if successful.  Doesn't provide error code detail,
        ///          but can be queried for a reason.</returns>
        public static bool ECSAdminDownloaded(string claimNum, XactDoc doc, ref string reason)
        {
	        // reason is written only on failure paths, and a successful check leaves the caller's
	        // value alone. A null doc returns false without setting reason.
	        bool success = false;
	        bool foundClaimResult = false;
	        if (doc != null) {
		        var dom = doc.GetDOM();
		        var root = dom.HeadElement;

		        // Any other root name is treated as a missing result.
		        if (root.Name != "Message") {
			        reason = RS.EWD2_NO_RES;
			        return false;
		        }

		        // The search is recursive, so the return-message block may sit anywhere under the
		        // root. When it is absent, or has no return code, the check goes on to the body.
		        var ack = root.RecursiveFindElement(ATTR_RET_MSG, null);
		        if (ack != null) {
			        var rc = ack.GetFirstChildByTag(ATTR_RET_CODE);
			        if (rc != null) {
				        // Only codes 8 and 12 end the check early. Any other numeric code, zero
				        // included, falls through to the claim search below.
				        if (Convert.ToInt32(rc.Value.Trim()) == 8 || Convert.ToInt32(rc.Value.Trim()) == 12) {
							// For the reason, ErrorMessage is preferred and ErrorCode is the
							// fallback. If the detail block has neither, reason stays as passed
							// in. If the detail block itself is missing, a fixed text is used.
							var dm = ack.GetFirstChildByTag(ATTR_DETAIL_MSG);
					        if (dm != null) {
						        rc = dm.GetFirstChildByTag(ATTR_DETAIL_ERROR_MSG);
						        if (rc != null) {
							        reason = rc.Value;
						        }
						        else {
							        rc = dm.GetFirstChildByTag(ATTR_DETAIL_ERROR_CODE);
							        if (rc != null)
								        reason = rc.Value;
						        }
					        }
					        else {
						        reason = "ECS architecture error";
					        }
					        // Either error code returns false, whether or not a reason could be
					        // found.
					        return false;
				        }
			        }
		        }

				// Without a Body element there are no admin-info entries to check.
				var processedResult = root.RecursiveFindElement(
			ATTR_BODY, null);
		        if (processedResult == null) {
			        reason = RS.EWD2_NO_RES;
			        return false;
		        }

		        // Every admin-info sibling is visited until an accepted match is found, so a reply
		        // listing several claims is still searched for the one requested.
		        var el = processedResult.GetFirstChildByTag(ATTR_ADMIN_INFO);
		        while (el != null) {
			        // Entries whose claim number is missing, empty or unavailable give null and
			        // are skipped.
			        var val = GetChildValue(el, ATTR_CLAIM_NUM);
			        if (val != null) {
				        if (claimNum == val) {
					        foundClaimResult = true;
					        // A matching entry with no usable Format returns false at once, and
					        // later siblings are not examined.
					        val = GetChildValue(el, ATTR_FORMAT);
					        if (val == null) {
						        reason = RS.GLOBAL_UNKNOWN;
						        return false;
					        }
					        // An accepted Format stops the loop with success.
					        if (val == ATTR_GOOD || val == ATTR_GOOD2)
					        {
						        success = true;
						        break;
					        }
					        // A rejected Format is recorded and the loop goes on. A later entry
					        // with the same claim number and an accepted Format still returns
					        // true, though reason then keeps the earlier Format text.
					        reason = val;
				        }
			        }
			        el = el.GetNextSibByTag(ATTR_ADMIN_INFO);
		        }

		        // The not-found message is used only when no entry matched and reason is still
		        // empty. A non-empty reason passed in by the caller is kept.
		        if (!foundClaimResult && string.IsNullOrEmpty(reason))
		        {
			        reason = RS.DOWNLOAD_CLAIM_NUMBER_NOT_FOUND_IN_RESULT(claimNum);
		        }
	        }
	        return success;
        }

        /// <summary>
        /// Shared validation and header setup for both fill paths. msg is set only for an empty
        /// estCode, and the other early false returns leave it unchanged. On the found path elChild
        /// ends as the matching admin-info element, and the result is AddAdmin's.
        /// </summary>
        static private bool FillECSEstimateShared(
	        [NotNull] IXm8State xm8State,
	        XactDoc doc,
	        string estCode,
	        string claimNum,
	        [NotNull] EstimateDoc estDoc,
	        ref string msg,
	        out Element elChild)
        {
	        // The out parameter is assigned first so that every early return leaves it defined.
	        elChild = null;

	        // The estimate code becomes the project code below when the project has none, so it is
	        // required.
	        if (string.IsNullOrEmpty(estCode))
	        {
		        msg = RS.NAME_CANNOT_BE_EMPTY;
		        return false;
	        }

	        // A null document fails without a message, unlike the empty-code case.
	        if (doc == null)
		        return false;

	        var dom = doc.GetDOM();
	        var root = dom.HeadElement;
	        if (root.Name != "Message")
		        return false;

	        var processedResult = root.RecursiveFindElement(ATTR_BODY, null);
	        if (processedResult == null)
		        return false;

	        // No admin-info entry means there is no claim to import.
	        elChild = processedResult.GetFirstChildByTag(ATTR_ADMIN_INFO);
	        if (elChild == null)
		        return false;

	        // Search for the claim that was requested.  Some of the regression tests
	        // downloaded more than one claim and we found that we had the
	        // wrong claim downloaded, so we changed to this method.
	        bool foundClaim = false;
	        // The claim value is read straight from the element here, not through GetChildValue,
	        // so it is compared as stored text. The loop ends either on a match or when the
	        // siblings run out with elChild null.
	        do
	        {
		        var val = elChild.FindChildElement(ATTR_CLAIM_NUM, null);
		        if (val != null)
		        {
			        if (claimNum == val.Value)
			        {
				        foundClaim = true;
				        break;
			        }
		        }
		        elChild = elChild.GetNextSibByTag(ATTR_ADMIN_INFO);
	        } while (elChild != null);

	        if (!foundClaim)
		        return false;

            // The valuation choice comes from the last-used profile, not from the message.
            bool isValuation = (xm8State.ProfileLastUsed.ProjectType == (int)ProjectType.Valuation);

	        var info = estDoc.Info;            

	        if (isValuation)
	        {
		        info.ProjType = ProjectType.Valuation;
                info.ValuationType = ((ValuationType)xm8State.ProfileLastUsed.ValuationType);
                // The tick count of the current time, as text, gives each valuation download its
                // own identifier.
                estDoc.XNetInfo.ValuationID = DateTime.Now.Ticks.ToString();
	        }
	        // An existing project code is kept, and estCode is used only when the code is empty.
	        if (info.ProjCode.Length == 0)
		        info.ProjCode = estCode;
	        // Fixed header values are set here. AddAdmin later clears AsgnCode again when the
	        // entry has no claim ID.
	        info.ProfileCode = "2T";
	        info.LinImageChangedFlag = false;
	        info.AsgnCode = "SFADASG";
	        info.AppType = ApplicationType.XACTNET;
	        // The download time is set equal to the creation time already on the document.
	        info.DateTimeDownload = info.DateTimeCreated;
	        // The claim number is stored at full length here, while FillDummyEstimate cuts it to
	        // 11 characters.
	        estDoc.Adm.CoverageLossInfo.Claim = claimNum;
	        info.Status = ProjectStatus.XACTNET_READY;

	        // Header fields above are already written when AddAdmin runs. If AddAdmin rejects the
	        // entry, the caller still holds a partly filled estDoc.
	        return AddAdmin(elChild, estDoc, xm8State);

        }

        /// <summary>
        /// Used for testing purposes.
        /// </summary>
        public static void FillDummyEstimate(
	        IXm8State xm8State,
	        string projName,
	        string claimNum,
            ref EstimateDoc estDoc)
        {
            // Sets the same header values as FillECSEstimateShared without reading any message,
            // then adds fixed sample contacts. estDoc is passed by ref but is only changed in
            // place.
            bool isValuation = (xm8State.ProfileLastUsed.ProjectType == (int)ProjectType.Valuation);

	        var info = estDoc.Info;            

	        // An all-zero system ID and the test flag mark the project as test data.
	        info.SystemID = "00000000";
	        info.TestFlag = true;

            if (isValuation)
            {
		        info.ProjType = ProjectType.Valuation;
                info.ValuationType = ((ValuationType)xm8State.ProfileLastUsed.ValuationType);
                estDoc.XNetInfo.ValuationID = DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture);
            }
	        info.ProfileCode = "2T";
	        info.LinImageChangedFlag = false;
	        info.AsgnCode = "SFADASG";
	        info.AppType = ApplicationType.XACTNET;
	        info.DateTimeDownload = info.DateTimeCreated;

	        // A claim number longer than 11 characters keeps only its first 11.
	        if (claimNum.Length > 11)
		        claimNum = claimNum.Substring(0, 11);
	        estDoc.Adm.CoverageLossInfo.Claim = claimNum;
	        info.Status = ProjectStatus.XACTNET_READY;

	        // The sample client is built with the estimate's contacts and then copied into
	        // Contacts.Client through Assign.
	        var cli = new ClientDoc(estDoc.Contacts)
	                      {
	                          Name = "Insured"
	                      };
	        var insAddr = new AddressDoc
	                          {
	                              Type = "Property",
	                              Street = "123 Main",
	                              City = "Orem",
	                              State = "UT",
	                              PostalUnformatted = "84097",
	                              Country = CountryType.USA
	                          };

	        var insPhone = new PhoneDoc
	                           {
	                               Type = "Home",
	                               PhoneUnformatted = "8018888888"
	                           };
	        cli.Addresses.Add(insAddr);
	        cli.ContactMethods.AddPhone(insPhone);
	        cli.ContactMethods.Email = new EmailDoc
	                                       {
	                                           Address = "personal@email.com"
	                                       };
	        estDoc.Contacts.Client.Assign(cli);

            // Only project names starting with "99" get the two sample claimants. The same prefix
            // is one of the two that IsTestClaim accepts.
            if (projName.StartsWith("99"))
            {
                var cl1 = new ClaimantDoc
                {
                    Name = "Claimant, First",
                    QuickCode = "CLAI1"
                };
                var cl1Addr = new AddressDoc
                {
                    Type = "Property",
                    Street = "Neighbor 1",
                    City = "Orem",
                    State = "UT",
                    PostalUnformatted = "84097",
                    Country = CountryType.USA
                };
                var cl1Phone = new PhoneDoc
                {
                    Type = "Home",
                    PhoneUnformatted = "8015555555"
                };
                cl1.Addresses.Add(cl1Addr);
                cl1.ContactMethods.AddPhone(cl1Phone);
                cl1.ContactMethods.Email = new EmailDoc
                {
                    Address = "business1@email.com"
                };
                estDoc.Client.Claimants.Add(cl1);

                var cl2 = new ClaimantDoc
                {
                    Name = "Claimant, Second",
                    QuickCode = "CLAI2"
                };
                var cl2Addr = new AddressDoc
                {
                    Type = "Property",
                    Street = "Neighbor 2",
                    City = "Orem",
                    State = "UT",
                    PostalUnformatted = "84097",
                    Country = CountryType.USA
                };
                var cl2Phone = new PhoneDoc
                {
                    Type = "Home",
                    PhoneUnformatted = "8015557777"
                };
                cl2.Addresses.Add(cl2Addr);
                cl2.ContactMethods.AddPhone(cl2Phone);
                cl2.ContactMethods.Email = new EmailDoc
                {
                    Address = "personal2@email.com"
                };
                estDoc.Client.Claimants.Add(cl2);
            }

            // Sample coverage text goes through the same delimiter handling as a real import.
            AddCoverageNotes(TestCoverageInfo, info);
        }
        
        /// <summary>
		/// Create a ixrerio project based on the given ecs/xactnet message document.
		/// </summary>
		/// <param name="xm8State">XM State</param>
		/// <param name="doc">The ecs/xactnet message document.</param>
		/// <param name="estCode">The name of the new project.</param>
		/// <param name="claimNum">The claim number of the new project.</param>
		/// <param name="estDoc">The estimate doc.</param>
		/// <param name="fillDefaults">True to load the built-in construction items.</param>
		/// <param name="onComplete">action that fires off once complete</param>
		static public void FillECSEstimateAsync(
			[NotNull] IXm8State xm8State, 
			XactDoc doc, 
			string estCode,
	        string claimNum, 
			[NotNull] EstimateDoc estDoc,
			bool fillDefaults,
			Action<bool, string, EstimateDoc> onComplete)
		{
			// msg starts empty, so on the defaults path the callback receives an empty string.
			string msg = "";
			Element childEl;
			// A failed check reports false, together with any message and the unchanged estDoc,
			// before any defaults are loaded.
			if (FillECSEstimateShared(xm8State, doc, estCode, claimNum, estDoc, ref msg, out childEl) == false)
			{
				SysAction.RunAction(onComplete, false, msg, estDoc);
				return;
			}

			if (fillDefaults)
			{
				// With defaults requested, completion waits for the defaults callback. That
				// callback may supply a replacement document, or null to keep the original.
				EDPL.EDPL.FillEstimateDefaultsAsync(estCode, estDoc, xm8State, null, false, newEstDoc =>
				{
					// Use the new estimate if there is one
					var doItDoh = newEstDoc ?? estDoc;
					SysAction.RunAction(onComplete, true, msg, doItDoh);
				});
			}
			else
			{
				// No defaults were requested, so success is reported immediately with the filled
				// document.
				SysAction.RunAction(onComplete, true, msg, estDoc);
			}
		}
        
		/// <summary>
		/// Create a ixrerio project based on the given ecs/xactnet message document.
		/// </summary>
		/// <param name="xm8State">XM State</param>
		/// <param name="doc">The ecs/xactnet message document.</param>
		/// <param name="estCode">The name of the new project.</param>
		/// <param name="claimNum">The claim number of the new project.</param>
		/// <param name="estDoc">The estimate doc.</param>
		/// <param name="fillDefaults">True to load the built-in construction items.</param>
		/// <param name="msg">Error message, if any.</param>
		/// <returns>Returns true if successful, or false if not.</returns>
		static public bool FillECSEstimate(
			[NotNull] IXm8State xm8State, 
			XactDoc doc, 
			string estCode,
            string claimNum, 
			[NotNull] EstimateDoc estDoc, 
			bool fillDefaults, 
			ref string msg)
		{
			Element childEl;
			// The synchronous path uses the same checks. On failure it returns false and leaves
			// msg as FillECSEstimateShared set it.
			if (FillECSEstimateShared(xm8State, doc, estCode, claimNum, estDoc, ref msg, out childEl) == false)
			{
				return false;
			}
			if (fillDefaults)
			{
				// The synchronous defaults call fills estDoc in place, and no replacement document
				// is returned here.
				EDPL.EDPL.FillEstimateDefaults(estCode, estDoc, xm8State);
			}
			return true;
		}

        /// <summary>Is it possible that this is a test-claim?</summary>
        public static bool IsTestClaim(
            [CanBeNull] string claimNum)
        {
            // Null, empty and one-character values give false. Otherwise the first two characters
            // must be "00" or "99", for example "991234" gives true and "9" gives false.
            return !string.IsNullOrEmpty(claimNum) && 
                   (claimNum.Length >= 2 && (claimNum.Substring(0, 2) == "00" || claimNum.Substring(0, 2) == "99"));
        }

		/// <summary>Add a primary and secondary address for the client</summary>
		private static void AddAddress(
	        [NotNull] IContactDoc client,
	        string addrType,
	        [NotNull] Element el,
	        bool setPrimary,
	        [NotNull] XMLTag streetTag, 
	        [NotNull] XMLTag cityTag, 
	        [NotNull] XMLTag stateTag, 
	        [NotNull] XMLTag zipTag)
		{
			// Only "Home" and "Property" addresses are handled; any other type is ignored.
			if (addrType != "Home" && addrType != "Property")
				return;

			var addresses = client.Addresses;

			// If the line items are not filled in, but present in the claim, 
			// then fill the line items with the claim contents.
			addresses.Get(addrType, out AddressDoc addrAlreadyThere);

			// Now try to add the new address from the ECS info 
			var newAddr = new AddressDoc();
			// Values from the message are set first. A non-empty street, city or state on an
			// existing address of the same type then overrides them field by field. The postal
			// code gets no such protection.
			if (setPrimary)
				newAddr.Primary = true;
			newAddr.Type = addrType;
			var xVal = GetChildValue(el, streetTag);
	        if (xVal != null)
				newAddr.Street = xVal;

	        // If street was already present, don't overwrite it.
	        if (addrAlreadyThere != null && addrAlreadyThere.Street.Length > 0)
		        newAddr.Street = addrAlreadyThere.Street;

			// City follows the same rule: message value first, existing non-empty value wins.
			xVal = GetChildValue(el, cityTag);
			if (xVal != null)
				newAddr.City = xVal;

	        if (addrAlreadyThere != null && addrAlreadyThere.City.Length > 0)
		        newAddr.City = addrAlreadyThere.City;

	        // State follows the same rule. Its final value decides both the country guess and
	        // whether any address is stored.
	        xVal = GetChildValue(el, stateTag);
	        if (xVal != null)
		        newAddr.State = xVal;

	        if (addrAlreadyThere != null && addrAlreadyThere.State.Length > 0)
		        newAddr.State = addrAlreadyThere.State;

	        // A Home entry with no state is dropped before the insured fallback below is tried.
	        if (addrType == "Home" && newAddr.State.Length == 0)
		        return; // No address

			// set the correct country based on information
            if (newAddr.State.Length > 0)
	            newAddr.Country = State.GuessCountryFromStateAbbrev(CountryProductType.ENGLISH,
		            CountryType.USA, newAddr.State);

	        // The postal code is taken only from the message.
	        xVal = GetChildValue(el, zipTag);
	        if (xVal != null)
		        newAddr.PostalUnformatted = xVal;

	        // If can't detect a good address, try the insured's address.
	        // Some older claims didn't have property address.
	        if ((addrType == "Property" && newAddr.PostalUnformatted.Trim().Length == 0) ||
		        newAddr.State.Trim().Length == 0 ||
		        newAddr.City.Trim().Length == 0 ||
		        newAddr.Street.Trim().Length == 0
	        )
	        {
		        // A Property entry with no postal code, or any entry missing state, city or
		        // street, is replaced by a copy of the existing Home address when that one has a
		        // state and a postal code. The whole address is copied, including its country, and
		        // only the type and primary flag are changed.
		        if (addresses.Get("Home", out AddressDoc insured) == true &&
		            insured.State.Trim().Length > 0 &&
		            insured.PostalUnformatted.Trim().Length > 0)
		        {
			        newAddr = new AddressDoc(insured)
			                      {
				                      Type = addrType,
				                      Primary = setPrimary
			                      };
		        }
	        }

	        // An address that still has no state is not stored.
	        if (newAddr.State.Length == 0)
		        return; // No address

	        addresses.Add(newAddr);
	        
		}

		/// <summary>Parses out the administrative data needed to create a claim that was downloaded from XactNet or ECS.</summary>
		private static bool AddAdmin([NotNull] Element el, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
		{
			// Entries without a usable claim number are rejected.
			var xVal = GetChildValue(el, ATTR_CLAIM_NUM);
			if (xVal == null)
				return false;
			// A missing Format gives null, which matches neither accepted value, so it is rejected
			// too.
			xVal = GetChildValue(el, ATTR_FORMAT);
			if (xVal != ATTR_GOOD && xVal != ATTR_GOOD2)
				return false;
			// A missing, empty or unavailable claim ID gives null, and the else branch clears the
			// assignment code.
			string claimID = GetChildValue(el, ATTR_CLAIM_ID);

			var info = estDoc.Info;

	        if (!string.IsNullOrEmpty(claimID))
	        {
		        info.XactnetAddr = Core.Busi.SmartObjects.SmartObject.XactNetHome;
		        info.AsgnCode = "SFADASG";
		        info.SystemID = claimID;        
	        }
	        else
	        {
		        // estimate created by estimator in claims.
		        info.AsgnCode = string.Empty;
	        }
	        // The status is set again, so it holds even when AddAdmin is reached some other way.
	        info.Status = ProjectStatus.XACTNET_READY;

			// The insured is built on a separate ClientDoc and copied into the estimate later by
			// Assign.
			var clientDoc = new ClientDoc();
	        string xValNotNull = GetChildValue(el, ATTR_PARTICIPANT_ID) ?? string.Empty;
	        clientDoc.CarrierID = xValNotNull;
	        clientDoc.CarrierContactType = ContactDoc.CONTACT_TYPE_INSURED;
	        // The name becomes "Last, First" with both parts trimmed. For example "ABC" and "DEF"
	        // give "ABC, DEF", and "ABC" with no first name gives "ABC". The first-name test uses
	        // the untrimmed length, so a first name of spaces only gives "ABC, ".
	        string fName = GetChildValue(el, ATTR_PARTICIPANT_FIRST_NAME) ?? string.Empty;
	        string lName = GetChildValue(el, ATTR_PARTICIPANT_LAST_NAME) ?? string.Empty;
	        string combined = lName.Trim();
	        if (fName.Length > 0)
	        {
		        combined = combined + ", ";
		        combined = combined + fName.Trim();
	        }
	        clientDoc.Name = combined;

	        // Home is added before Property so that the Property fallback in AddAddress can copy
	        // this Home address.
	        AddAddress(clientDoc,
		        "Home",
		        el, 
		        false, 
		        ATTR_PARTICIPANT_STREET,
		        ATTR_PARTICIPANT_CITY, 
		        ATTR_PARTICIPANT_STATE, 
		        ATTR_PARTICIPANT_ZIP);

	        AddAddress(clientDoc,
		        "Property",
		        el, 
		        true, 
		        ATTR_LOSS_LOCATION_STREET,
		        ATTR_LOSS_LOCATION_CITY, 
		        ATTR_LOSS_LOCATION_STATE, 
		        ATTR_LOSS_LOCATION_ZIP);

	        AddPhone(clientDoc, "Home", el, ATTR_PARTICIPANT_PHONE_HOME);
	        AddPhone(clientDoc, "Business", el, ATTR_PARTICIPANT_PHONE_WORK);
	        AddPhone(clientDoc, "Cellular", el, ATTR_PARTICIPANT_PHONE_CELL);
	        AddEmail(clientDoc, el, ATTR_PARTICIPANT_EMAIL_PERSONAL, ATTR_PARTICIPANT_EMAIL_BUSINESS);
	        // After Assign, clientDoc is replaced by an object built on estDoc.Contacts. The
	        // claimant loop below adds to that object.
	        estDoc.Contacts.Client.Assign(clientDoc);
	        clientDoc = new ClientDoc(estDoc.Contacts);

	        // This must follow Assign, because AttachCoordinates reads the addresses from
	        // estDoc.Contacts.Client.
	        AttachCoordinates(el, estDoc);

	        var admDoc = estDoc.Adm;
	        // The policy ID is copied only when it is usable.
	        xVal = GetChildValue(el, ATTR_POLICY_ID);
	        if (xVal != null)
	        {
		        admDoc.CoverageLossInfo.SetPolicyUnformatted(true, xVal);
	        }
	        xVal = GetChildValue(el, ATTR_POLICY_TYPE);
			var xVal2 = GetChildValue(el, ATTR_POLICY_DESC);
			// The policy type changes only when both values are present, their pair is in the
			// lookup and the mapped name exists in the loaded tables.
			if (ECS2XM8PolicyType(xVal, xVal2, xm8State, out string policyType) && policyType != null)
			{
				estDoc.Prm.PolicyType = policyType;
			}

			// The agent code is copied only when it is usable.
			xVal = GetChildValue(el, ATTR_REPORT_AGENT_CODE);
	        if (xVal != null)
		        admDoc.AgentCode = xVal;
	        xVal = GetChildValue(el, ATTR_DATE_OF_LOSS);
	        // Only an eight-character value is used. For "AABBCCCC" the call receives the integers
	        // CCCC, AA and BB in that order, and values of any other length are ignored.
	        if (xVal != null && xVal.Length == 8)
		        admDoc.DateOfLoss = new XWDateTime(Convert.ToInt32(xVal.Substring(4, 4)),
			        Convert.ToInt32(xVal.Substring(0, 2)),
			        Convert.ToInt32(xVal.Substring(2, 2)));

	        // Same eight-character layout and rule as the date of loss.
	        xVal = GetChildValue(el, ATTR_CLAIM_RECORDED_TIME_STAMP);
	        if (xVal != null && xVal.Length == 8)
		        admDoc.DateReceived = new XWDateTime(Convert.ToInt32(xVal.Substring(4, 4)),
			        Convert.ToInt32(xVal.Substring(0, 2)),
			        Convert.ToInt32(xVal.Substring(2, 2)));

	        // The group type code is stored as the catastrophe value.
	        xVal = GetChildValue(el, ATTR_CLAIM_GRP_TYPE_CODE);
	        if (xVal != null)
		        admDoc.CoverageLossInfo.Catastrophe = xVal;

	        // process the claimants
	        var claim = el.FindChildElement(ATTR_CLAIMANT, null);
	        // Each Claimant sibling, starting at the first one found, is added through
	        // AddClaimant.
	        if (claim != null)
	        {
		        do
		        {
			        AddClaimant(claim, clientDoc);
			        claim = claim.GetNextSibByTag(ATTR_CLAIMANT);
		        } while (claim != null);
	        }		

	        // The notes block is always written, even when BuildCoverageNotes returns an empty
	        // string.
	        AddCoverageNotes(BuildCoverageNotes(el), info);
	        // Reaching this point means the entry passed both checks, so the import counts as
	        // successful.
	        return true;
		}

		/// <summary>
		/// Built on first use and reused after that. Keys are "code|description" and are matched
		/// exactly as written, spaces and case included, so a description with extra spaces finds
		/// no entry.
		/// </summary>
		[NotNull]
        private static Dictionary<string, string> PolicyTypeLookup => _policyTypeLookup ?? (_policyTypeLookup = new Dictionary<string, string> {
	        {"A|COUNTRY FH-7", "Farm-Ranch A"},
	        {"A|FARM/RANCH - 1", "Farm-Ranch A"},
	        {"A|FARM/RANCH - 2", "Farm-Ranch A"},
	        {"A|FARM/RANCH - 3", "Farm-Ranch A"},
	        {"A|FARM/RANCH - 3T", "Farm-Ranch A"},
	        {"A|FARM/RANCH - 4", "Farm-Ranch A"},
	        {"B|BOATOWNERS", "Boatowner"},
	        {"C|RENT CONDO UNIT", "Rental Condo Unitowner"},
	        {"E|CONTRACTORS", "Contractors"},
	        {"E|DISC OPERATIONS", "Contractors"},
	        {"E|OWNERS/PROTECT", "Contractors"},
	        {"F|DWELL PROP 1", "Homeowner"},
	        {"F|DWELL PROP 2 ", "Homeowner"},
	        {"F|RESIDENTL FIRE", "Homeowner"},
	        {"F|TEX DWEL FORM 1", "Homeowner"},
	        {"F|TEX DWEL FORM 2", "Homeowner"},
	        {"F|TEX DWEL FORM 3", "Homeowner"},
	        {"G|CONDO", "Condo"},
	        {"G|HOMEOWNER", "Homeowner"},
	        {"H|COMP PROP TOWNH", "Homeowner"},
	        {"H|COND UNIT OWNRS", "Condo Unitowner"},
	        {"H|CONDO UNITOWNRS", "Condo Unitowner"},
	        {"H|COUNTRY HO-7", "Homeowner"},
	        {"H|HO - CONDO UNIT", "Condo Unitowner"},
	        {"H|HO - HOMEOWNERS", "Homeowner"},
	        {"H|HO - RENTERS", "Homeowner"},
	        {"H|HO-4 CAL VET", "Homeowner"},
	        {"H|HO-A-LIMITED", "Homeowner"},
	        {"H|HO-A-SEC RES", "Homeowner"},
	        {"H|HO-B-BROAD", "Homeowner"},
	        {"H|HO-B-SEC RES", "Homeowner"},
	        {"H|HO-B-TENANTS", "Homeowner"},
	        {"H|HOMEOWNER - 4", "Homeowner"},
	        {"H|HOMEOWNER EXTRA", "Homeowner "},
	        {"H|HOMEOWNERS - 1", "Homeowner"},
	        {"H|HOMEOWNERS - 2", "Homeowner"},
	        {"H|HOMEOWNERS - 3", "Homeowner"},
	        {"H|HOMEOWNERS - 4", "Homeowner"},
	        {"H|HOMEOWNERS - 8", "Homeowner"},
	        {"H|RENTERS CAL VET", "Homeowner"},
	        {"H|TOWN UNIT OWNRS", "Homeowner"},
	        {"M|BUSINESS POLICY", "Business"},
	        {"M|CHURCH POLICY", "Church"},
	        {"M|CONDOMINIUM", "Condo"},
	        {"M|FARM/RANCH", "Farm-Ranch A"},
	        {"M|RESIDENTL FIRE", "Homeowner"},
	        {"N|BUILDERS RISK", "Business"},
	        {"N|BUSINESS - MISC", "Business"},
	        {"N|BUSINESS-CONDO", "Business"},
	        {"P|PERSNL ARTICLES", "Personal Articles"},
	        {"Q|EARTHQUAKE - 1", "Earthquake"},
	        {"Q|EARTHQUAKE - 3", "Earthquake"},
	        {"Q|EARTHQUAKE - 4", "Earthquake"},
	        {"Q|EARTHQUAKE - 5", "Earthquake"},
	        {"Q|EARTHQUAKE - 6", "Earthquake"},
	        {"Q|EARTHQUAKE - 7", "Earthquake"},
	        {"Q|EARTHQUAKE - 8", "Earthquake"},
	        {"Q|EARTHQUAKE - 9", "Earthquake"},
	        {"R|RENTAL DWELL 1", "Rental Dwelling - RC"},
	        {"R|RENTAL DWELL 2", "Rental Dwelling - RC"},
	        {"R|RENTAL DWELL 3", "Rental Dwelling - RC"},
	        {"T|HO/MH 2", "Manufactured Home"},
	        {"T|HO/MH 3", "Manufactured Home"},
	        {"T|MANF HOME - 3", "Manufactured Home"},
	        {"T|MANUF HOME", "Manufactured Home"},
	        {"T|MOBILEHM BROAD", "Manufactured Home"},
	        {"T|MOBILEHM COMP  ", "Manufactured Home"},
	        {"T|MOBILEHOME - 1", "Manufactured Home"},
	        {"T|MOBILEHOME - 2", "Manufactured Home"},
	        {"T|MOBILEHOME - 3", "Manufactured Home"},
	        {"T|MOBILEHOME - 4", "Manufactured Home"},
	        {"U|BUSINESS-CONDO", "Business"},
	        {"U|BUSINESS-OFFICE", "Business"},
	        {"V|CONDOMINIUM", "Condo"},
	        {"W|APARTMENT", "Apartment"},
	        {"W|APT UNITOWNERS", "Apartment"},
	        {"Y|CHURCH POLICY", "Church"},
	        {"Z|BUSINESS-CONDO", "Business"},
	        {"Z|BUSINESS-MER/SR", "Business"},
	        {"Z|BUS-MERCANTILE", "Business"},
	        {"Z|BUS-SERVICE", "Business"},
        });

		/// <summary>
		/// Stays null until PolicyTypeLookup is first read.
		/// </summary>
		[CanBeNull]
        private static Dictionary<string, string> _policyTypeLookup;

		internal static bool ECS2XM8PolicyType(
			[CanBeNull] string policyCode, 
			[CanBeNull] string policyDesc, 
			[NotNull] IXm8State xm8State, 
			[CanBeNull] out string policyType)
		{
			// If either input is null, no key is built and false is returned.
			policyType = null;
			if (policyCode == null || policyDesc == null)
			{
				return false;
			}
			// Example: code "G" and description "CONDO" form the key "G|CONDO", which maps to
			// "Condo".
			var key = string.Format("{0}|{1}", policyCode, policyDesc);
			// A missing key returns false. After a hit, true requires a count above zero for the
			// mapped name under "Policy Type". If that count is zero, the out value still holds
			// the mapped name, but false is returned.
			if (!PolicyTypeLookup.TryGetValue(key, out policyType)){
				return false;
			}
			// Make sure we actually have this policy type loaded.
			return xm8State.Xm8Tables.PCA.Count("Policy Type", policyType, 1) > 0;
		}

		/// <summary>Pull in coverage, type, and line item data for appending to estimate's notes</summary>
		private static string BuildCoverageNotes([NotNull] Element el)
		{
			// Sections are written in a fixed order: deductibles, limits, coverages. Each group is
			// read from the first matching child onward through siblings of the same tag.
			var retVal = "";
			var eChild = el.FindChildElement(ATTR_DEDUCTIBLES, null);
			string amt, type;
			while (eChild != null)
			{
				// Missing values become empty strings before NormalizeLength, which needs a
				// non-null string to trim.
				amt = NormalizeLength(GetChildValue(eChild, ATTR_DEDUCTIBLES_AMOUNT) ?? "");
				type = NormalizeLength(GetChildValue(eChild, ATTR_DEDUCTIBLES_TYPE_CODE) ?? "");
				AppendWithSpace(
					ref retVal, RS.COV_INFO_DEDUCTIBLE(amt, type),
					1);
				eChild = eChild.GetNextSibByTag(ATTR_DEDUCTIBLES);
			}

			// One extra break goes in before the limits only if deductible text came first. With
			// AppendWithSpace's own break, this leaves a blank line, so two deductibles and one
			// limit give "D1\r\nD2\r\n\r\nL1".
			eChild = el.FindChildElement(ATTR_LIMITS, null);
			if (eChild != null && !string.IsNullOrEmpty(retVal))
				retVal += SINGLE_CR;
			while (eChild != null)
			{
				amt = NormalizeLength(GetChildValue(eChild, ATTR_LIMITS_AMOUNT) ?? "");
				var desc = NormalizeLength(GetChildValue(eChild, ATTR_LIMITS_DESCRIPTION) ?? "");
				AppendWithSpace(
					ref retVal, RS.COV_INFO_LIMIT(amt, desc), 1);
				eChild = eChild.GetNextSibByTag(ATTR_LIMITS);
			}

			eChild = el.FindChildElement(ATTR_COVERAGES, null);
			while (eChild != null)
			{
				var lineNum = NormalizeLength(GetChildValue(eChild, ATTR_COVERAGES_LINE_NUMBER) ?? "");
				var covAmt = NormalizeLength(GetChildValue(eChild, ATTR_COVERAGES_AMOUNT) ?? "");
				var riskAmt = NormalizeLength(GetChildValue(eChild, ATTR_COVERAGES_RISK_AMOUNT) ?? "");
				var covDesc = NormalizeLength(GetChildValue(eChild, ATTR_COVERAGES_CODE_DESCRIPTION) ?? "");
				// Each coverage entry is preceded by a double break whenever text already exists,
				// so coverage entries are separated by blank lines.
				AppendWithSpace(
					ref retVal, RS.COV_INFO_COVERAGE(lineNum, covAmt, riskAmt, covDesc),
					2);
				eChild = eChild.GetNextSibByTag(ATTR_COVERAGES);
			}

			return retVal;
		}

		/// <summary>Helper for coverage info notes</summary>
		private static void AppendWithSpace(ref string target, string source, int numCR)
		{
			// No separator is added to empty text. numCR equal to 2 gives a double break, and any
			// other value gives a single one.
			if (!string.IsNullOrEmpty(target))
				target += numCR == 2 ? DOUBLE_CR : SINGLE_CR;
			target += source;
		}

        /// <summary>
        /// Trims the value and pads short values with spaces so that the
        /// columns of the coverage info notes line up.
        /// </summary>
        private static string NormalizeLength(string s)
        {
            // The padding is twice the shortfall from 12 characters. For example "1000" has length
            // 4, gets 16 spaces and becomes 20 characters long. Values of 12 or more characters
            // are returned trimmed and unpadded.
            string val = s.Trim();
            int len = val.Length;
            if (len < 12)
                val += new string(' ', (12 - len) * 2);
            return val;
        }

		/// <summary>Append coverage notes to estimate's notes, with delimiters</summary>
		public static void AddCoverageNotes([Core.Sys.NotNull] string notes, ProjInfoDoc info)
		{
			// Handles three cases: empty notes get the block alone; notes with a begin delimiter
			// followed by an end delimiter have only the text between them replaced; any other
			// notes get a new block appended after a double break.
			var curNotes = info.Notes;
			string beginDelim = BeginCoverageInfo;
			string endDelim = EndCoverageInfo;
			if (!string.IsNullOrEmpty(curNotes))
			{
				// check for coverage notes already there.
				int indexOfBegin = curNotes.IndexOf(beginDelim, System.StringComparison.Ordinal);
				// The begin index is moved past the delimiter so that the delimiter itself is kept
				// in the prefix.
				if (indexOfBegin > -1) // find the end of this string
					indexOfBegin += beginDelim.Length;
				int indexOfEnd = curNotes.IndexOf(endDelim, System.StringComparison.Ordinal);
				// Only the first occurrence of each delimiter is used. If the end delimiter
				// appears only before the begin delimiter, the replace case fails and a second
				// block is appended.
				if (indexOfBegin >= 0 && indexOfEnd >= 0 && indexOfEnd > indexOfBegin)
				{ // fix it
					// Example: "X" + begin + "old" + end + "Y" becomes "X" + begin + double break
					// + new notes + double break + end + "Y".
					curNotes = curNotes.Substring(0, indexOfBegin) + DOUBLE_CR +
						notes + DOUBLE_CR + 
						curNotes.Substring(indexOfEnd);
				}
				else
					curNotes = curNotes + DOUBLE_CR + beginDelim + DOUBLE_CR + notes + DOUBLE_CR + endDelim;
			}
			else
				curNotes = beginDelim + DOUBLE_CR + notes + DOUBLE_CR + endDelim;

			info.Notes = curNotes;
		}

		/// <summary>Add information about the claimant</summary>
        private static void AddClaimant([NotNull] Element el, [NotNull] ClientDoc client)
        {
            // The claimant ID fills both the carrier ID and the quick code, and is empty when
            // missing.
            var clmt = new ContactDoc();
            string xValNotNull = GetChildValue(el, ATTR_CLAIMANT_ID) ?? string.Empty;
            clmt.CarrierID = xValNotNull;
            clmt.QuickCode = xValNotNull;
            clmt.CarrierContactType = ContactDoc.CONTACT_TYPE_CLAIMANT;
            string fName = GetChildValue(el, ATTR_CLAIMANT_FIRST_NAME) ?? string.Empty;
            string lName = GetChildValue(el, ATTR_CLAIMANT_LAST_NAME) ?? string.Empty;
            string combined = lName.Trim();
            if (fName.Length > 0)
            {
                combined = combined + ", ";
                combined = combined + fName.Trim();
            }
            clmt.Name = combined;

	        // Only a primary Property address is requested. The Home fallback in AddAddress can
	        // apply only if this contact already holds a Home entry.
	        AddAddress(clmt, 
				"Property", 
				el, 
				true, 
				ATTR_CLAIMANT_STREET,
				ATTR_CLAIMANT_CITY, 
				ATTR_CLAIMANT_STATE, 
				ATTR_CLAIMANT_ZIP);

	        AddPhone(clmt, "Home", el, ATTR_CLAIMANT_PHONE_HOME);
	        AddPhone(clmt, "Business", el, ATTR_CLAIMANT_PHONE_WORK);
	        AddPhone(clmt, "Cellular", el, ATTR_CLAIMANT_PHONE_CELL);
	        AddEmail(clmt, el, ATTR_CLAIMANT_EMAIL_PERSONAL, ATTR_CLAIMANT_EMAIL_BUSINESS);
	        // The claimant is attached to the client object passed in by AddAdmin.
	        client.Claimants.Add(clmt);
        }

		/// <summary>Add a phone number (e.g., home or business) to client</summary>
		private static void AddPhone(
			[NotNull] IContactDoc client, 
			[NotNull] string phoneType, 
			[NotNull] Element el, 
			[NotNull] XMLTag tag)
		{
			// An existing phone of the same type decides below whether the new number is added at
			// all.
			client.ContactMethods.GetPhone(phoneType, out PhoneDoc phoneAlreadyThere);

			var PhoneVal = string.Empty;
			var xVal = GetChildValue(el, tag);
			if (xVal != null)
				PhoneVal = xVal;

	        // A missing or unavailable value adds nothing.
	        if (PhoneVal.Length == 0)
		        return; // No phone Number to add.

			// Now try to add the new phone from the ECS info
			var newPhone = new PhoneDoc {Type = phoneType};
			// The length test below compares against 11 - 3 - 1 = 7. A seven-character value such
			// as "5551234" is stored as "   5551234", and any other length is stored unchanged.
			var countryCode = "   ";

			// If phone is not there, then update the phone number for the Client.
			if (phoneAlreadyThere == null || phoneAlreadyThere.PhoneUnformatted.Length == 0)
			{
				// This runs only when no phone of this type exists or the existing one is empty,
				// so a non-empty existing number is never replaced.
				if (PhoneVal.Length == 11 - countryCode.Length - 1)
				{
					countryCode = countryCode + PhoneVal;
					newPhone.PhoneUnformatted = countryCode;
				}
				else
					newPhone.PhoneUnformatted = PhoneVal;                
				client.ContactMethods.AddPhone(newPhone);
			}
		}

		/// <summary>Add an email address to the client. If primary not available, default to secondary, else default to blank.</summary>
		private static void AddEmail([NotNull] IContactDoc client, [NotNull] Element el, XMLTag tagPrimary, XMLTag tagSecondary)
        {
            // The primary value wins, the secondary is used only when the primary is unusable, and
            // an empty address is the last resort.
            string email = "";
			var primVal = GetChildValue(el, tagPrimary);
			if (!string.IsNullOrEmpty(primVal))
				email = primVal;
			else {
				var sndVal = GetChildValue(el, tagSecondary);
				if (!string.IsNullOrEmpty(sndVal))
					email = sndVal;
			}
            // The email is always replaced, even with an empty address when both values are
            // missing.
            client.ContactMethods.Email = new EmailDoc { Address = email };
        }

		/// <summary>Add latitude and longitude coordinates to client's address</summary>
		private static void AttachCoordinates([NotNull] Element el, [NotNull] EstimateDoc estDoc)
		{
			// Both coordinates default to empty, so they may be written as empty strings.
			string latitude = string.Empty;
			string longitude = string.Empty;

			var lat = GetChildValue(el, ATTR_LOSS_LATITUDE);
			if (lat != null)
				latitude = lat.Trim();
			var xVal = GetChildValue(el, ATTR_LOSS_LONGITUDE);
			if (xVal != null)
				longitude = xVal.Trim();

			// The Property address is preferred, and Home is used when there is no Property
			// address.
			bool found = estDoc.Contacts.Client.Addresses.Get("Property", out AddressDoc addr);
			if (!found || addr == null)
				found = estDoc.Contacts.Client.Addresses.Get("Home", out addr);
			// Coordinates are written only when the chosen address has neither latitude nor
			// longitude yet, so existing coordinates are never overwritten.
			if (found && addr != null && addr.Latitude.Length == 0 && addr.Longitude.Length == 0)
			{
				addr.Latitude = latitude;
				addr.Longitude = longitude;
			}
		}

		/// <summary>Find child element under el given tag name. If not found or not available, return null.</summary>
		[CanBeNull]
        private static string GetChildValue([NotNull] Element el, XMLTag tag)
        {
            // The value is returned untrimmed. Null means the child is missing, empty, or exactly
            // the unavailable marker.
            var child = el.FindChildElement(tag, null);
            if (child != null)
            {
                var sVal = child.Value;
                if (!string.IsNullOrEmpty(sVal) && sVal != ATTR_UNAVAIL)
                    return sVal;
            }
            return null;
        }

        /// <summary>
        /// Retrieves the URL to xactnet.
        /// </summary>
        /// <param name="xm8State">-- session state</param>
        /// <returns>the user-defined URL, or an empty string</returns>
        /// <remarks>
        /// <para>The URL may be the URL of a test site.</para>
        /// </remarks>
        [NotNull]
        public static string GetECSUrl(
	        [NotNull] IXm8State xm8State)
        {
            // The address is read from WS_HOME instance data with an empty key. A failed lookup
            // and an empty value both give an empty string.
            var instData = xm8State.Xm8Tables.Core.InstanceData;
            if (!instData.Get(Core.Interface.ITables.InstanceDataType.WS_HOME, "", out string ecsUrl, out XactDoc _) || string.IsNullOrEmpty(ecsUrl))
	        {
		        return "";
	        }
	        return ecsUrl;
        }

        #endregion

    }
}
