/*
 * Turns an ECS XML response into a project estimate. CheckForSuccessStatusAndMatchingClaimNumber
 * screens the response first. FillECSEstimate or FillECSEstimateAsync then goes through
 * FillECSEstimateShared, which finds the admin-info block whose ClaimNumber matches. AddAdmin
 * copies that block into the estimate. It fills the insured contact (addresses, phones, email),
 * coordinates, policy data, dates and claimants, then rebuilds a marked coverage section in the
 * project notes. Every XML read goes through GetChildValue, which turns missing, empty or
 * "***UNAVAILABLE" values into null, so each step only writes a field when the response really had
 * a value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Core.Busi.XCMil;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Contact;
using IContactDoc = Jalterel.Core.Project.Contact.IContactDoc;
using State = Core.Data.State;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.Windows.ECS
{
	using Core.Sys.ScaledXML;

    /// <summary>
    /// This class does all the work necessary to turn an ECS response into
    /// an Ixrerio estimate. This class needs to be a static.
    /// </summary>
    public class ImportECS
	{
        /* ==================================================================================================== */
        //  Constants
        /* ==================================================================================================== */
        #region Constants

        public const bool COMPRESS_DOC = false;

        /// <summary>
        /// Line separator used between single-spaced entries in the coverage notes, such as one
        /// deductible line after another.
        /// </summary>
        internal const string 	SINGLE_CR = "\r\n";
        /// <summary>
        /// Separator that leaves a blank line; used between coverage entries and around the notes
        /// block inside the begin/end markers.
        /// </summary>
        public const string 	DOUBLE_CR = "\r\n\r\n";

        /// <summary>
        /// Placeholder the response can hold instead of a value; GetChildValue treats it the same
        /// as a missing element.
        /// </summary>
        private const string ATTR_UNAVAIL = "***UNAVAILABLE";

        /// <summary>
        /// ATTR_GOOD and ATTR_GOOD2 are the only Format values accepted as success, both when
        /// screening the response and again inside AddAdmin.
        /// </summary>
        private const string ATTR_GOOD = "ECS 0";
        private const string ATTR_GOOD2 = "CSR 0";

        // Return values and messages
        private static readonly XMLTag ATTR_BODY = XMLTagStrings.GetTag("Body");
        /// <summary>
        /// Each matching claim is a repeated JalterelAdminInfoVO element under Body; both the
        /// screening loop and FillECSEstimateShared walk these siblings in order.
        /// </summary>
        private static readonly XMLTag ATTR_ADMIN_INFO = XMLTagStrings.GetTag("JalterelAdminInfoVO");
        /// <summary>
        /// ReturnMessage is searched recursively from the head element, so it may sit at any depth;
        /// its ReturnCode decides whether the response is an error before any claim is examined.
        /// </summary>
        private static readonly XMLTag ATTR_RET_MSG = XMLTagStrings.GetTag("ReturnMessage");
        private static readonly XMLTag ATTR_RET_CODE = XMLTagStrings.GetTag("ReturnCode");
        private static readonly XMLTag ATTR_DETAIL_MSG = XMLTagStrings.GetTag("DetailMessage");
        private static readonly XMLTag ATTR_DETAIL_ERROR_CODE = XMLTagStrings.GetTag("ErrorCode");
        private static readonly XMLTag ATTR_DETAIL_ERROR_MSG = XMLTagStrings.GetTag("ErrorMessage");

        // Project Info section
        private static readonly XMLTag ATTR_CLAIM_NUM = XMLTagStrings.GetTag("ClaimNumber");
        /// <summary>
        /// A non-empty ClaimID switches AddAdmin into the branch that sets the system ID and
        /// assignment code; without it the assignment code is cleared.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIM_ID = XMLTagStrings.GetTag("ClaimID");

        // ClientDoc parameters
        private static readonly XMLTag ATTR_PARTICIPANT_ID = XMLTagStrings.GetTag("ParticipantPNIID");
        /// <summary>
        /// First and last names are combined in AddAdmin as "Last, First", with the comma only
        /// added when a first name exists.
        /// </summary>
        private static readonly XMLTag ATTR_PARTICIPANT_FIRST_NAME = XMLTagStrings.GetTag("ParticipantNameFirst");
        private static readonly XMLTag ATTR_PARTICIPANT_LAST_NAME = XMLTagStrings.GetTag("ParticipantNameLast");

        // First the home addr
        private static readonly XMLTag ATTR_PARTICIPANT_STREET = XMLTagStrings.GetTag("ParticipantStreet");
        /// <summary>
        /// The four insured home-address tags are handed as a set to AddAddress for the "Home"
        /// address type.
        /// </summary>
        private static readonly XMLTag ATTR_PARTICIPANT_CITY = XMLTagStrings.GetTag("ParticipantCity");
        private static readonly XMLTag ATTR_PARTICIPANT_STATE = XMLTagStrings.GetTag("ParticipantState");
        private static readonly XMLTag ATTR_PARTICIPANT_ZIP = XMLTagStrings.GetTag("ParticipantZip");

        // phone numbers
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_HOME = XMLTagStrings.GetTag("ParticipantPhoneHome");
        /// <summary>
        /// Each phone tag maps to one phone type in AddAdmin: home to "Home", work to "Business",
        /// cell to "Cellular".
        /// </summary>
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_WORK = XMLTagStrings.GetTag("ParticipantPhoneWork");
        private static readonly XMLTag ATTR_PARTICIPANT_PHONE_CELL = XMLTagStrings.GetTag("ParticipantPhoneCell");

        // email addrs
        private static readonly XMLTag ATTR_PARTICIPANT_EMAIL_PERSONAL = XMLTagStrings.GetTag("ParticipantEmailPersonal");
        /// <summary>
        /// The business email is only used when the personal one is missing or empty (see
        /// AddEmail).
        /// </summary>
        private static readonly XMLTag ATTR_PARTICIPANT_EMAIL_BUSINESS = XMLTagStrings.GetTag("ParticipantEmailBusiness");

        // Now the property addr
        private static readonly XMLTag ATTR_LOSS_LOCATION_STREET = XMLTagStrings.GetTag("LossLocationStreet");
        /// <summary>
        /// The loss-location tags fill the insured's "Property" address, which is marked primary.
        /// </summary>
        private static readonly XMLTag ATTR_LOSS_LOCATION_CITY = XMLTagStrings.GetTag("LossLocationCity");
        private static readonly XMLTag ATTR_LOSS_LOCATION_STATE = XMLTagStrings.GetTag("LossLocationState");
        private static readonly XMLTag ATTR_LOSS_LOCATION_ZIP = XMLTagStrings.GetTag("LossLocationZipCode");

        // AdmDoc parameters
        private static readonly XMLTag ATTR_POLICY_ID = XMLTagStrings.GetTag("PolicyID");
        /// <summary>
        /// PolicyType and PolicyDescription are joined as "code|description" to look up the policy
        /// type name in PolicyTypeLookup.
        /// </summary>
        private static readonly XMLTag ATTR_POLICY_TYPE = XMLTagStrings.GetTag("PolicyType");
        private static readonly XMLTag ATTR_POLICY_DESC = XMLTagStrings.GetTag("PolicyDescription");
        private static readonly XMLTag ATTR_REPORT_AGENT_CODE = XMLTagStrings.GetTag("ReportingAgentCode");
        /// <summary>
        /// Both date tags are only parsed when their value is exactly eight characters long.
        /// </summary>
        private static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("DateOfLoss");
        private static readonly XMLTag ATTR_CLAIM_RECORDED_TIME_STAMP = XMLTagStrings.GetTag("ClaimRecordedTimestamp");
        private static readonly XMLTag ATTR_CLAIM_GRP_TYPE_CODE = XMLTagStrings.GetTag("ClmGrpTypeCd");

        // Notes section
        private static readonly XMLTag ATTR_LOSS_LATITUDE = XMLTagStrings.GetTag("LossLatitude");
        /// <summary>
        /// Latitude and longitude are copied onto the client's Property address, or its Home
        /// address as a fallback, by AttachCoordinates.
        /// </summary>
        private static readonly XMLTag ATTR_LOSS_LONGITUDE = XMLTagStrings.GetTag("LossLongitude");

        // Claimants section
        private static readonly XMLTag ATTR_CLAIMANT = XMLTagStrings.GetTag("Claimant");
        /// <summary>
        /// Claimant elements repeat as siblings; each one becomes a separate claimant contact
        /// through AddClaimant.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIMANT_ID = XMLTagStrings.GetTag("ClaimantParticipantID");
        private static readonly XMLTag ATTR_CLAIMANT_FIRST_NAME = XMLTagStrings.GetTag("ClaimantNameFirst");
        private static readonly XMLTag ATTR_CLAIMANT_LAST_NAME = XMLTagStrings.GetTag("ClaimantNameLast");

        // Claimant addr
        private static readonly XMLTag ATTR_CLAIMANT_STREET = XMLTagStrings.GetTag("ClaimantStreet");
        /// <summary>
        /// Claimant address tags only ever feed a "Property" address; claimants get no Home address
        /// from this code.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIMANT_CITY = XMLTagStrings.GetTag("ClaimantCity");
        private static readonly XMLTag ATTR_CLAIMANT_STATE = XMLTagStrings.GetTag("ClaimantState");
        private static readonly XMLTag ATTR_CLAIMANT_ZIP = XMLTagStrings.GetTag("ClaimantZip");

        // Claimant phone numbers
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_HOME = XMLTagStrings.GetTag("ClaimantPhoneHome");
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_WORK = XMLTagStrings.GetTag("ClaimantPhoneWork");
        /// <summary>
        /// The claimant phone tags map to the same three phone types as the insured's.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIMANT_PHONE_CELL = XMLTagStrings.GetTag("ClaimantPhoneCell");

        // Claimant email addrs
        private static readonly XMLTag ATTR_CLAIMANT_EMAIL_PERSONAL = XMLTagStrings.GetTag("ClaimantEmailPersonal");
        /// <summary>
        /// As for the insured, the business address is a fallback for the personal one.
        /// </summary>
        private static readonly XMLTag ATTR_CLAIMANT_EMAIL_BUSINESS = XMLTagStrings.GetTag("ClaimantEmailBusiness");

        // Coverage infor notes
        private static readonly XMLTag ATTR_DEDUCTIBLES = XMLTagStrings.GetTag("Deductibles");
        /// <summary>
        /// Deductibles, Limits and Coverages are repeated groups that BuildCoverageNotes turns into
        /// lines of note text, one group after another.
        /// </summary>
        private static readonly XMLTag ATTR_DEDUCTIBLES_AMOUNT = XMLTagStrings.GetTag("DdctAmt");
        private static readonly XMLTag ATTR_DEDUCTIBLES_TYPE_CODE = XMLTagStrings.GetTag("DdctTypeCd");

        private static readonly XMLTag ATTR_LIMITS = XMLTagStrings.GetTag("Limits");
        /// <summary>
        /// Limit amount and description are each padded by NormalizeLength before being formatted
        /// into a note line.
        /// </summary>
        private static readonly XMLTag ATTR_LIMITS_DESCRIPTION = XMLTagStrings.GetTag("LimitDesc");
        private static readonly XMLTag ATTR_LIMITS_AMOUNT = XMLTagStrings.GetTag("LimitAmt");

        private static readonly XMLTag ATTR_COVERAGES = XMLTagStrings.GetTag("Coverages");
        /// <summary>
        /// A coverage entry takes four values and is separated from the next entry by a blank line,
        /// unlike deductibles and limits.
        /// </summary>
        private static readonly XMLTag ATTR_COVERAGES_LINE_NUMBER = XMLTagStrings.GetTag("CoverageLineNumber");
        private static readonly XMLTag ATTR_COVERAGES_CODE_DESCRIPTION = XMLTagStrings.GetTag("CoverageCodeDescription");
        private static readonly XMLTag ATTR_COVERAGES_AMOUNT = XMLTagStrings.GetTag("CoverageAmount");
        private static readonly XMLTag ATTR_COVERAGES_RISK_AMOUNT = XMLTagStrings.GetTag("RiskAmount");

        /// <summary>
        /// Per-claim status value; it is compared as an exact string against ATTR_GOOD and
        /// ATTR_GOOD2.
        /// </summary>
        private static readonly XMLTag ATTR_FORMAT = XMLTagStrings.GetTag("Format");

        #endregion

        /* ==================================================================================================== */
        //  Properties
        /* ==================================================================================================== */
        #region Properties

        public static string BeginCoverageInfo { get { return RS.COV_INFO_BEGIN_COVERAGE_INFO; } }
        /// <summary>
        /// BeginCoverageInfo and EndCoverageInfo bracket the generated block in the project notes;
        /// AddCoverageNotes looks for them to replace an earlier block instead of appending a
        /// second one.
        /// </summary>
        public static string EndCoverageInfo { get { return RS.COV_INFO_END_COVERAGE_INFO; } }

        // For testing
        public static string TestCoverageInfo
		{
			// Returns a fixed sample with three deductible-style lines, six limit lines and eight
			// coverage entries, laid out with the same separators BuildCoverageNotes uses.
			get
			{
				// Entries within a group end in SINGLE_CR, and an extra SINGLE_CR after each block
				// leaves a blank line between groups.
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
				// The last entry has no trailing line break, just as BuildCoverageNotes leaves no
				// separator after its final entry.
				sb.Append("Code Description:                         ");
				return sb.ToString();
			}
		}

		#endregion

		/* ==================================================================================================== */
		//  Methods
		/* ==================================================================================================== */
		#region Methods

		public static IECSClient MakeECSClient(string url, AdminReqDoc reqDoc)
		{
			// Claims whose number starts with "00" or "99", or any claim while the ECSTest debug
			// flag is on, get a TestECSClient that only receives the claim number; only other
			// claims go to the real client with the URL and request.
			if (IsTestClaim(reqDoc.FirstClaimNumber) || DebugMode.ECSTest)
			{
				return new TestECSClient(reqDoc.FirstClaimNumber);
			}
			return new NewECSClient(url, reqDoc);
		}

		/// <summary>
		/// Limit on numbered renames; with 9 for valuations the suffix stays one digit, which keeps
		/// NewProjectName's valuation result at no more than 13 characters.
		/// </summary>
		public static int GetMaxRenames(bool isValuation)
		{
			return isValuation ? 9 : 99;
		}

		public static string NewProjectName(string originalName, int suffixVal, bool isValuation)
		{
			// Valuation names are cut to their first 11 characters, then get the number and a
			// trailing "V". For example, "abc" with suffix 3 becomes "ABC3V".
			if (isValuation)
			{
				// len = 12 - 3 for V1 - suffix length
				string nam = originalName.Length > 11 ? originalName.Substring(0, 11) : originalName;

				return string.Format("{0}{1}V", nam.ToUpper(), suffixVal);
			}

			// Other names keep their full length and only get the uppercased text plus the number,
			// e.g. "abc" and 12 give "ABC12".
			return string.Format("{0}{1}", originalName.ToUpper(), suffixVal);
		}

		/// <summary>
		/// Returns true only when an admin-info block carries claimNum with a success Format. On
		/// false, reason usually explains why, but a null doc returns false and leaves reason
		/// untouched.
		/// </summary>
		public static bool CheckForSuccessStatusAndMatchingClaimNumber(string claimNum, XactDoc doc, ref string reason)
		{
			bool retVal = false;
			bool foundMatch = false;

			if (doc != null)
			{
				Element head = doc.GetDOM().HeadElement;

				// A response whose root is not "Message" is rejected outright with the generic
				// no-response text.
				if (head.Name != "Message")
				{
					reason = RS.EWD2_NO_RES;
					return false;
				}

				Element el;
				Element retMsgChild = head.RecursiveFindElement(ATTR_RET_MSG, null);

				if (retMsgChild != null)
				{
					el = retMsgChild.GetFirstChildByTag(ATTR_RET_CODE);

					// Return codes 8 and 12 are handled as errors before any claim is examined.
					// The value must parse as an integer, or Convert.ToInt32 throws.
					if (el != null && (Convert.ToInt32(el.Value.Trim()) == 8 || Convert.ToInt32(el.Value.Trim()) == 12))
					{
						Element detailMsgChild = retMsgChild.GetFirstChildByTag(ATTR_DETAIL_MSG);

						if (detailMsgChild != null)
						{
							// The detailed error message is preferred; the error code is the
							// fallback, and if neither exists reason keeps whatever the caller
							// passed in.
							el = detailMsgChild.GetFirstChildByTag(ATTR_DETAIL_ERROR_MSG);

							if (el != null)
							{
								reason = el.Value;
							}
							else
							{
								el = detailMsgChild.GetFirstChildByTag(ATTR_DETAIL_ERROR_CODE);

								if (el != null)
								{
									reason = el.Value;
								}
							}
						}
						else
						{
							reason = "ECS architecture error";
						}
						return false;
					}
				}

				// A success-looking response still needs a Body element, or there are no claims to
				// match.
				Element bodyChild = head.RecursiveFindElement(ATTR_BODY, null);

				if (bodyChild == null)
				{
					reason = RS.EWD2_NO_RES;
					return false;
				}

				el = bodyChild.GetFirstChildByTag(ATTR_ADMIN_INFO);

				// Walks every admin-info sibling. A block with the right claim number but a
				// non-success Format records that Format as the reason and keeps looking, so a
				// later duplicate with a success Format can still make the result true.
				while (el != null)
				{
                    string claimNoNode = GetChildValue(el, ATTR_CLAIM_NUM);

                    if (claimNoNode != null)
					{
						if (claimNum == claimNoNode)
						{
							foundMatch = true;

							claimNoNode = GetChildValue(el, ATTR_FORMAT);

							// A matching claim with no usable Format ends the search at once with
							// the generic unknown text, without checking later blocks.
							if (claimNoNode == null)
							{
								reason = Jalterel.Core.ResourceStrings.Data.RS.GLOBAL_UNKNOWN;

								return false;
							}
							if (claimNoNode == ATTR_GOOD || claimNoNode == ATTR_GOOD2)
							{
								retVal = true;
								break;
							}

							reason = claimNoNode;
						}
					}

					el = el.GetNextSibByTag(ATTR_ADMIN_INFO);
				}

				// The not-found text is only used when no block matched and nothing earlier set a
				// reason. A matched block with a bad Format keeps that Format as the reason.
				if (!foundMatch && string.IsNullOrEmpty(reason))
				{
					reason = RS.DOWNLOAD_CLAIM_NUMBER_NOT_FOUND_IN_RESULT(claimNum);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Common part of both fill methods. It validates the inputs, finds the admin-info block
		/// for claimNum and stamps the fixed project fields. It then hands the block to AddAdmin.
		/// Only an empty estCode sets msg; the other failures return false with msg unchanged, and
		/// elChild is left at the last block examined or null.
		/// </summary>
		private static bool FillECSEstimateShared(
			[NotNull] IXm8State xm8State,
			XactDoc doc, string estCode, string claimNum, [NotNull] EstimateDoc estDoc,
			ref string msg, out Element elChild)
		{
			elChild = null;

			if (string.IsNullOrEmpty(estCode))
			{
				msg = RS.NAME_CANNOT_BE_EMPTY;
				return false;
			}

			if (doc == null)
			{
				return false;
			}

			Element head = doc.GetDOM().HeadElement;

			if (head.Name != "Message")
			{
				return false;
			}

			Element bodyChild = head.RecursiveFindElement(ATTR_BODY, null);

			if (bodyChild == null)
			{
				return false;
			}

			elChild = bodyChild.GetFirstChildByTag(ATTR_ADMIN_INFO);

			if (elChild == null)
			{
				return false;
			}

			bool found = false;

			do
			{
				// The claim number is matched on the raw element value here, not through
				// GetChildValue, so an element holding the unavailable placeholder is compared as
				// that text.
				Element el = elChild.FindChildElement(ATTR_CLAIM_NUM, null);

				if (el != null)
				{
					if (claimNum == el.Value)
					{
						found = true;
						break;
					}
				}

				// Moves on to the next admin-info block; if none matches, elChild ends as null and
				// the method fails.
				elChild = elChild.GetNextSibByTag(ATTR_ADMIN_INFO);
			} while (elChild != null);

			if (!found)
			{
				return false;
			}

			ProjInfoDoc info = estDoc.Info;
			// An existing project code is kept; estCode is only used when the code is still empty.
			if (info.ProjCode.Length == 0)
			{
				info.ProjCode = estCode;
			}

			info.ProfileCode = "2T";
			info.LinImageChangedFlag = false;
			info.AsgnCode = "SFADASG";
			info.AppType = Ixrerio.Data.ProjDoc.ApplicationType.Exact;
			// The download time is copied from the creation time, so both hold the same value
			// after import.
			info.DateTimeDownload = info.DateTimeCreated;

			estDoc.Adm.CoverageLossInfo.Claim = claimNum;
			info.Status = Ixrerio.Data.ProjDoc.ProjectStatus.Completed;

			// The overall result now depends on AddAdmin, which repeats the claim-number and
			// Format checks on the chosen block before writing anything else.
			return AddAdmin(elChild, estDoc, xm8State);
		}

		/// <summary>
		/// Used by the Jalterel Windows client
		/// </summary>
		/// <param name="xm8State">the current Ixrerio state of the app (not null)</param>
		/// <param name="doc">The doc containing the ECS response from the server</param>
		/// <param name="estCode">The new project name.</param>
		/// <param name="claimNum">The first claim number in the search</param>
		/// <param name="estDoc">The project into which to place the new data</param>
		/// <param name="fillDefaults">Whether to fill the pricelist defaults into the new project.</param>
		/// <param name="onComplete">Will be given: success boolean, error message to display, {possibly} new estDoc to be used instead if this one has been invalidated.</param>
		public static void FillECSEstimateAsync([NotNull] IXm8State xm8State, XactDoc doc, string estCode, string claimNum, [NotNull] EstimateDoc estDoc, bool fillDefaults, Action<bool, string, EstimateDoc> onComplete)
		{
			// msg starts empty so that on success the callback always receives a string, even
			// though FillECSEstimateShared only sets it for an empty name.
			string msg = "";

			Element elChild;
			if (FillECSEstimateShared(xm8State, doc, estCode, claimNum, estDoc, ref msg, out elChild) == false)
			{
				// On failure the callback gets false, the message and the original estDoc, and the
				// defaults step is skipped.
				SysAction.RunAction(onComplete, false, msg, estDoc);
				return;
			}

			if (fillDefaults)
			{
				EDPL.EDPL.FillEstimateDefaultsAsync(estCode, estDoc, xm8State, null, false, newEstDoc =>
				{
					// The defaults step may hand back a replacement estimate; if it hands back
					// null, the original is kept and its creation time is reset to a new
					// XWDateTime value.
					EstimateDoc docToUse = newEstDoc ?? estDoc;

					if (newEstDoc == null)
					{
						docToUse.Info.DateTimeCreated = new XWDateTime(true, SaveFormat.OXML);
					}

					// The callback fires from inside the defaults continuation, so in this path
					// completion is reported only after the defaults step calls back.
					SysAction.RunAction(onComplete, true, msg, docToUse);
				});
			}
			else
			{
				// Without defaults the callback runs straight away with the estimate filled by
				// FillECSEstimateShared.
				SysAction.RunAction(onComplete, true, msg, estDoc);
			}
		}

		/// <summary>
		/// Used by the MultiPlatform client
		/// </summary>
		/// <param name="xm8State">the current Ixrerio state of the app (not null)</param>
		/// <param name="doc">The doc containing the ECS response from the server</param>
		/// <param name="estCode">The new project name.</param>
		/// <param name="claimNum">The first claim number in the search</param>
		/// <param name="fillDefaults">Whether to fill the pricelist defaults into the new project.</param>
		/// <param name="msg">Will be non-null if this returns false; can returned to be shown to the user.</param>
		/// <returns>Whether everything worked.</returns>
		public static bool FillECSEstimate([NotNull] IXm8State xm8State, XactDoc doc, string estCode, string claimNum, [NotNull] EstimateDoc estDoc, bool fillDefaults, ref string msg)
		{
			// Same checks and import as the asynchronous version. Here pricelist defaults are
			// filled in place on estDoc and no replacement estimate is possible.
			Element elChild;
			if (FillECSEstimateShared(xm8State, doc, estCode, claimNum, estDoc, ref msg, out elChild) == false)
			{
				return false;
			}

			if (fillDefaults)
			{
				// The defaults step's result is not checked; once the import itself succeeded,
				// this method returns true.
				EDPL.EDPL.FillEstimateDefaults(estCode, estDoc, xm8State);
			}

			return true;
		}

		public static bool IsTestClaim([CanBeNull] string claimNum)
		{
			if (string.IsNullOrEmpty(claimNum))
				return false;

			// Only the first two characters are checked. For example "001234" or "99X" count as
			// test claims, while "0" or "123" do not.
			return (claimNum.Length >= 2 && (claimNum.Substring(0, 2) == "00" || claimNum.Substring(0, 2) == "99"));
		}
		/// <summary>
		/// Builds a new address of type addrType from the given tags and adds it to the contact's
		/// address list. Types other than "Home" and "Property" are ignored.
		/// </summary>
		private static void AddAddress([NotNull] IContactDoc client, string addrType, [NotNull] Element el, bool setPrimary,
			[NotNull] XMLTag streetTag, [NotNull] XMLTag cityTag, [NotNull] XMLTag stateTag, [NotNull] XMLTag zipTag)
		{
			if (addrType != "Home" && addrType != "Property")
				return; // only support Home and Property for now


			IAddressesDoc addrs = client.Addresses;
			IAddressDoc addr;

			// The result of the lookup is not checked; addr is only used when it comes back
			// non-null.
			addrs.Get(addrType, out addr);
			// put the new data into a new addr to avoid overwritting existing data we don't want to overwrite
			AddressDoc newAddr = new AddressDoc();

			if (setPrimary) newAddr.Primary = true;

			newAddr.Type = addrType;

			// For street, city and state, a non-empty value already on the contact's address of
			// the same type wins over the response value. For example, an existing city "X" is
			// kept even if the response gives "Y".
			string temp = GetChildValue(el, streetTag);
			if (temp != null)
			{
				newAddr.Street = temp;
			}
			if ((addr != null) && (addr.Street.Length > 0))
			{
				newAddr.Street = addr.Street;
			}

			temp = GetChildValue(el, cityTag);
			if (temp != null)
			{
				newAddr.City = temp;
			}
			if ((addr != null) && (addr.City.Length > 0))
			{
				newAddr.City = addr.City;
			}

			temp = GetChildValue(el, stateTag);
			if (temp != null)
			{
				newAddr.State = temp;
			}
			if ((addr != null) && (addr.State.Length > 0))
			{
				newAddr.State = addr.State;
			}

			// For the Home addr, if there is no state, then we won't add it
			if (addrType == "Home" && newAddr.State.Length == 0)
			{
				return;
			}

			// Find the country based on the state abbreviated name
			if (newAddr.State.Length > 0)
			{
				// The country is guessed from the state abbreviation within the USA/Canada set,
				// with USA passed as the default.
				newAddr.Country = State.GuessCountryFromStateAbbrev(CountryProductType.USACAN, CountryType.USA, newAddr.State);
			}

			temp = GetChildValue(el, zipTag);
			if (temp != null)
			{
				// The postal code always comes from the response; unlike the other fields it is
				// not taken from an existing address.
				newAddr.SetPostalUnformatted(temp);
			}

			// A property addr must have a Postal Code, City, State, and Street. If one of these is
			// missing from the property addr, we'll overwrite the entire Property Addr with the Home Addr if available.
			if (addrType == "Property" && newAddr.PostalUnformatted().Trim().Length == 0 || newAddr.State.Trim().Length == 0 || newAddr.City.Trim().Length == 0 || newAddr.Street.Trim().Length == 0)
			{
				IAddressDoc solidHomeAddr;
				// The fallback is only used when the contact's Home address has both a state and a
				// postal code. The copy keeps that address's data but takes the type and primary
				// flag of the address being built.
				if (addrs.Get("Home", out solidHomeAddr) && solidHomeAddr.State.Trim().Length != 0
					&& solidHomeAddr.PostalUnformatted().Trim().Length != 0)
				{
					newAddr = new AddressDoc(solidHomeAddr as AddressDoc) { Type = addrType, Primary = setPrimary };
				}
			}

			// If the state is not present, we will not attempt to add the addr. IXRERIO will just crash
			if (newAddr.State.Length == 0)
			{
				return;
			}

			addrs.Add(newAddr);
		}

		/// <summary>
		/// Copies one admin-info block into estDoc. It checks the claim number and Format again,
		/// then fills project info, the insured contact, coordinates, policy, dates and claimants,
		/// and rebuilds the coverage notes. It returns false without writing anything when either
		/// check fails, and true otherwise.
		/// </summary>
		private static bool AddAdmin([NotNull]Element responseXML, [NotNull] EstimateDoc estDoc, [NotNull] IXm8State xm8State)
		{
			// First verify that this is a valid claim with a Success code
            string temp = GetChildValue(responseXML, ATTR_CLAIM_NUM);

            // Verify that the Claim Number is within the responseXML file
            if (temp == null)
			{
				return false;
			}

			temp = GetChildValue(responseXML, ATTR_FORMAT);
			if (temp != ATTR_GOOD && temp != ATTR_GOOD2)
			{
				return false;
			}


			// A missing ClaimID only clears the assignment code; the system ID and network address
			// fields are left as they were.
			string claimID = GetChildValue(responseXML, ATTR_CLAIM_ID);


			ProjInfoDoc info = estDoc.Info;

			if (!string.IsNullOrEmpty(claimID))
			{
				info.XactnetAddr = "XACTNET.HOME";
				info.AsgnCode = "SFADASG";
				info.SystemID = claimID;
			}
			else
			{
				info.AsgnCode = string.Empty;
			}
			info.Status = Ixrerio.Data.ProjDoc.ProjectStatus.Completed;

			// new insured contact
			ClientDoc insuredContact = new ClientDoc();
			// A missing participant ID becomes an empty carrier ID rather than null.
			string clientID = GetChildValue(responseXML, ATTR_PARTICIPANT_ID) ?? String.Empty;
			insuredContact.CarrierID = clientID;
			insuredContact.CarrierContactType = ContactDocExtensions.CONTACT_TYPE_INSURED;

			// Client Doc Contact info
			String clientFirstName = GetChildValue(responseXML, ATTR_PARTICIPANT_FIRST_NAME) ?? String.Empty;
			// Only the last name is trimmed before the first name is appended; the first name is
			// trimmed as it is added. For example, " Doe " and "Jane" give "Doe, Jane".
			String clientLastName = (GetChildValue(responseXML, ATTR_PARTICIPANT_LAST_NAME) ?? String.Empty).Trim();
			if (clientFirstName.Length > 0)
			{
				// If there was a client first name, add it in after the comma and space
				clientLastName += ", ";
				clientLastName += clientFirstName.Trim();
			}
			insuredContact.Name = clientLastName;

			// Home must be added before Property, because the Property fallback in AddAddress
			// copies the contact's Home address.
			AddAddress(insuredContact, "Home", responseXML, false,
				ATTR_PARTICIPANT_STREET, ATTR_PARTICIPANT_CITY, ATTR_PARTICIPANT_STATE, ATTR_PARTICIPANT_ZIP);

			AddAddress(insuredContact, "Property", responseXML, true,
				ATTR_LOSS_LOCATION_STREET, ATTR_LOSS_LOCATION_CITY, ATTR_LOSS_LOCATION_STATE, ATTR_LOSS_LOCATION_ZIP);

			AddPhone(insuredContact, "Home", responseXML, ATTR_PARTICIPANT_PHONE_HOME);
			AddPhone(insuredContact, "Business", responseXML, ATTR_PARTICIPANT_PHONE_WORK);
			AddPhone(insuredContact, "Cellular", responseXML, ATTR_PARTICIPANT_PHONE_CELL);

			AddEmail(insuredContact, responseXML, ATTR_PARTICIPANT_EMAIL_PERSONAL, ATTR_PARTICIPANT_EMAIL_BUSINESS);

			// The filled insured contact is copied into the estimate's client. This has to happen
			// before AttachCoordinates, which reads the addresses from estDoc.Contacts.Client.
			estDoc.Contacts.Client.Assign(insuredContact);

			// Create a new client for claimant information
			insuredContact = new ClientDoc(estDoc.Contacts);

			// Coordinates go onto the client's Property address if one exists, otherwise onto
			// Home.
			AttachCoordinates(responseXML, estDoc);

			AdmDoc ad = estDoc.Adm;

			// get the policy number
			temp = GetChildValue(responseXML, ATTR_POLICY_ID);
			if (temp != null)
			{
				// The policy number is stored with the unformatted setter; a missing PolicyID
				// leaves the existing policy untouched.
				ad.CoverageLossInfo.SetPolicyUnformatted(true, temp);
			}

			// figure out policy type
			string policyCode = GetChildValue(responseXML, ATTR_POLICY_TYPE);
			string policyDesc = GetChildValue(responseXML, ATTR_POLICY_DESC);
			string newPolicyType;
			// The policy type is only changed when the code and description pair maps to a name
			// that also exists in the policy-type table.
			if (ECS2XM8PolicyType(policyCode, policyDesc, xm8State, out newPolicyType) && newPolicyType != null)
			{
				estDoc.Prm.PolicyType = newPolicyType;
			}

			// get the agent code
			temp = GetChildValue(responseXML, ATTR_REPORT_AGENT_CODE);
			if (temp != null)
			{
				ad.AgentCode = temp;
			}

			// Date of loss field
			temp = GetChildValue(responseXML, ATTR_DATE_OF_LOSS);
			// An eight-character value is split as characters 4–7, 0–1 and 2–3, in that argument
			// order. Any other length is ignored, and non-digit characters make Convert.ToInt32
			// throw.
			if (temp != null && temp.Length == 8)
			{
				ad.DateOfLoss = new XWDateTime(Convert.ToInt32(temp.Substring(4, 4)), Convert.ToInt32(temp.Substring(0, 2)), Convert.ToInt32(temp.Substring(2, 2)));
			}

			// Date Received field
			temp = GetChildValue(responseXML, ATTR_CLAIM_RECORDED_TIME_STAMP);
			// The recorded timestamp uses the same eight-character split and length check as the
			// date of loss.
			if (temp != null && temp.Length == 8)
			{
				ad.DateReceived = new XWDateTime(Convert.ToInt32(temp.Substring(4, 4)), Convert.ToInt32(temp.Substring(0, 2)), Convert.ToInt32(temp.Substring(2, 2)));
			}


			// get the catastrophe code
			temp = GetChildValue(responseXML, ATTR_CLAIM_GRP_TYPE_CODE);
			if (temp != null)
			{
				ad.CoverageLossInfo.Catastrophe = temp;
			}

			// Claimants Information
			Element claimantChild = responseXML.FindChildElement(ATTR_CLAIMANT, null);
			// Each Claimant sibling is processed in document order and added to the claimant list
			// of insuredContact, which at this point is the new ClientDoc created from
			// estDoc.Contacts.
			if (claimantChild != null)
			{
				do
				{
					AddClaimant(claimantChild, insuredContact);
					claimantChild = claimantChild.GetNextSibByTag(ATTR_CLAIMANT);
				} while (claimantChild != null);
			}

			// The coverage text is built from the same block and merged into the notes between the
			// begin and end markers, replacing any block written there before.
			AddCoverageNotes(BuildCoverageNotes(responseXML), info);

			return true;
		}

        /// <summary>
        /// Cache for the policy-type map; it stays null until PolicyTypeLookup first builds it.
        /// </summary>
        [CanBeNull]
        private static Dictionary<string, string> _policyTypeLookup;
        [NotNull]
        private static Dictionary<string, string> PolicyTypeLookup
        {
            get
            {
                // The map is built once on first use and then reused. Keys are "code|description"
                // and are matched exactly, so trailing spaces in a key or a value are significant.
                Dictionary<string, string> ret = _policyTypeLookup;
                if (ret != null) return ret;
                ret = new Dictionary<string, string>();

                ret.Add("A|COUNTRY FH-7", "Farm-Ranch A");
                ret.Add("A|FARM/RANCH - 1", "Farm-Ranch A");
                ret.Add("A|FARM/RANCH - 2", "Farm-Ranch A");
                ret.Add("A|FARM/RANCH - 3", "Farm-Ranch A");
                ret.Add("A|FARM/RANCH - 3T", "Farm-Ranch A");
                ret.Add("A|FARM/RANCH - 4", "Farm-Ranch A");
                ret.Add("B|BOATOWNERS", "Boatowner");
                ret.Add("C|RENT CONDO UNIT", "Rental Condo Unitowner");
                ret.Add("E|CONTRACTORS", "Contractors");
                ret.Add("E|DISC OPERATIONS", "Contractors");
                ret.Add("E|OWNERS/PROTECT", "Contractors");
                ret.Add("F|DWELL PROP 1", "Homeowner");
                ret.Add("F|DWELL PROP 2 ", "Homeowner");
                ret.Add("F|RESIDENTL FIRE", "Homeowner");
                ret.Add("F|TEX DWEL FORM 1", "Homeowner");
                ret.Add("F|TEX DWEL FORM 2", "Homeowner");
                ret.Add("F|TEX DWEL FORM 3", "Homeowner");
                ret.Add("G|CONDO", "Condo");
                ret.Add("G|HOMEOWNER", "Homeowner");
                ret.Add("H|COMP PROP TOWNH", "Homeowner");
                ret.Add("H|COND UNIT OWNRS", "Condo Unitowner");
                ret.Add("H|CONDO UNITOWNRS", "Condo Unitowner");
                ret.Add("H|COUNTRY HO-7", "Homeowner");
                ret.Add("H|HO - CONDO UNIT", "Condo Unitowner");
                ret.Add("H|HO - HOMEOWNERS", "Homeowner");
                ret.Add("H|HO - RENTERS", "Homeowner");
                ret.Add("H|HO-4 CAL VET", "Homeowner");
                ret.Add("H|HO-A-LIMITED", "Homeowner");
                ret.Add("H|HO-A-SEC RES", "Homeowner");
                ret.Add("H|HO-B-BROAD", "Homeowner");
                ret.Add("H|HO-B-SEC RES", "Homeowner");
                ret.Add("H|HO-B-TENANTS", "Homeowner");
                ret.Add("H|HOMEOWNER - 4", "Homeowner");
                ret.Add("H|HOMEOWNER EXTRA", "Homeowner ");
                ret.Add("H|HOMEOWNERS - 1", "Homeowner");
                ret.Add("H|HOMEOWNERS - 2", "Homeowner");
                ret.Add("H|HOMEOWNERS - 3", "Homeowner");
                ret.Add("H|HOMEOWNERS - 4", "Homeowner");
                ret.Add("H|HOMEOWNERS - 8", "Homeowner");
                ret.Add("H|RENTERS CAL VET", "Homeowner");
                ret.Add("H|TOWN UNIT OWNRS", "Homeowner");
                ret.Add("M|BUSINESS POLICY", "Business");
                ret.Add("M|CHURCH POLICY", "Church");
                ret.Add("M|CONDOMINIUM", "Condo");
                ret.Add("M|FARM/RANCH", "Farm-Ranch A");
                ret.Add("M|RESIDENTL FIRE", "Homeowner");
                ret.Add("N|BUILDERS RISK", "Business");
                ret.Add("N|BUSINESS - MISC", "Business");
                ret.Add("N|BUSINESS-CONDO", "Business");
                ret.Add("P|PERSNL ARTICLES", "Personal Articles");
                ret.Add("Q|EARTHQUAKE - 1", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 3", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 4", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 5", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 6", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 7", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 8", "Earthquake");
                ret.Add("Q|EARTHQUAKE - 9", "Earthquake");
                ret.Add("R|RENTAL DWELL 1", "Rental Dwelling - RC");
                ret.Add("R|RENTAL DWELL 2", "Rental Dwelling - RC");
                ret.Add("R|RENTAL DWELL 3", "Rental Dwelling - RC");
                ret.Add("T|HO/MH 2", "Manufactured Home");
                ret.Add("T|HO/MH 3", "Manufactured Home");
                ret.Add("T|MANF HOME - 3", "Manufactured Home");
                ret.Add("T|MANUF HOME", "Manufactured Home");
                ret.Add("T|MOBILEHM BROAD", "Manufactured Home");
                ret.Add("T|MOBILEHM COMP  ", "Manufactured Home");
                ret.Add("T|MOBILEHOME - 1", "Manufactured Home");
                ret.Add("T|MOBILEHOME - 2", "Manufactured Home");
                ret.Add("T|MOBILEHOME - 3", "Manufactured Home");
                ret.Add("T|MOBILEHOME - 4", "Manufactured Home");
                ret.Add("U|BUSINESS-CONDO", "Business");
                ret.Add("U|BUSINESS-OFFICE", "Business");
                ret.Add("V|CONDOMINIUM", "Condo");
                ret.Add("W|APARTMENT", "Apartment");
                ret.Add("W|APT UNITOWNERS", "Apartment");
                ret.Add("Y|CHURCH POLICY", "Church");
                ret.Add("Z|BUSINESS-CONDO", "Business");
                ret.Add("Z|BUSINESS-MER/SR", "Business");
                ret.Add("Z|BUS-MERCANTILE", "Business");
                ret.Add("Z|BUS-SERVICE", "Business");
                _policyTypeLookup = ret;
                return ret;
            }
        }

        /// <summary>
        /// Maps an ECS policy code and description to a policy type name. For example, "G" and
        /// "HOMEOWNER" form the key "G|HOMEOWNER", which gives "Homeowner". It returns true only
        /// when that name is also counted in the "Policy Type" table.
        /// </summary>
        public static bool ECS2XM8PolicyType([CanBeNull]string policyCode, [CanBeNull]string policyDesc, [NotNull]IXm8State xm8State, [CanBeNull]out string policyType)
        {
            policyType = null;

            // A null code or description fails without a lookup, leaving policyType null.
            if (policyCode == null || policyDesc == null) return false;

            string key = $"{policyCode}|{policyDesc}";

            if (!PolicyTypeLookup.TryGetValue(key, out policyType)) return false;

            // policyType keeps the looked-up name even when this check returns false, so callers
            // must rely on the return value.
            return xm8State.Xm8Tables.PCA.Count("Policy Type", policyType, 1) > 0;
        }

        /// <summary>
        /// Builds plain note text in three groups: deductibles one per line, then limits one per
        /// line, then coverages separated by blank lines. Every value is padded by NormalizeLength
        /// before formatting. A response with none of these groups gives an empty string.
        /// </summary>
        private static string BuildCoverageNotes([NotNull] Element el)
		{
			string notes = "";

			// Continuously pull out all the different deductible listings we can find
			Element deductible = el.FindChildElement(ATTR_DEDUCTIBLES, null);

			while (deductible != null)
			{
				string amount = NormalizeLength(GetChildValue(deductible, ATTR_DEDUCTIBLES_AMOUNT) ?? "");
				string type = NormalizeLength(GetChildValue(deductible, ATTR_DEDUCTIBLES_TYPE_CODE) ?? "");

				AppendWithSpace(ref notes, RS.COV_INFO_DEDUCTIBLE(amount, type), 1);
				deductible = deductible.GetNextSibByTag(ATTR_DEDUCTIBLES);
			}

			// Pull out all the different limit amounts we can find
			Element limit = el.FindChildElement(ATTR_LIMITS, null);

			// A blank line between deductibles and limits is only added when both groups have
			// content; with no deductibles, the limits start the text.
			if (limit != null && notes.Length > 0)
			{
				notes = notes + SINGLE_CR;
			}

			while (limit != null)
			{
				string amount = NormalizeLength(GetChildValue(limit, ATTR_LIMITS_AMOUNT) ?? "");
				string description = NormalizeLength(GetChildValue(limit, ATTR_LIMITS_DESCRIPTION) ?? "");

				AppendWithSpace(ref notes, RS.COV_INFO_LIMIT(amount, description), 1);
				limit = limit.GetNextSibByTag(ATTR_LIMITS);
			}

			// Now pull out the various limit types
			Element coverage = el.FindChildElement(ATTR_COVERAGES, null);

			while (coverage != null)
			{
				string line_number = NormalizeLength(GetChildValue(coverage, ATTR_COVERAGES_LINE_NUMBER) ?? "");
				string amount = NormalizeLength(GetChildValue(coverage, ATTR_COVERAGES_AMOUNT) ?? "");
				string risk_amount = NormalizeLength(GetChildValue(coverage, ATTR_COVERAGES_RISK_AMOUNT) ?? "");
				string code_description = NormalizeLength(GetChildValue(coverage, ATTR_COVERAGES_CODE_DESCRIPTION) ?? "");

				// Coverages use two line breaks as separator, so each entry is followed by a blank
				// line. The first coverage after the limits is therefore set off by a blank line
				// as well.
				AppendWithSpace(ref notes, RS.COV_INFO_COVERAGE(line_number, amount, risk_amount, code_description), 2);

				coverage = coverage.GetNextSibByTag(ATTR_COVERAGES);
			}

			return notes;
		}

		/// <summary>
		/// The separator is only written when target already has text, so the first entry never
		/// starts with a line break. A numCR of 2 means a blank line; any other value means a
		/// single break.
		/// </summary>
		private static void AppendWithSpace(ref string target, string source, int numCR)
		{
			if (!string.IsNullOrEmpty(target)) target = target + ((numCR == 2) ? DOUBLE_CR : SINGLE_CR);
			target = target + source;
		}

		/// <summary>
		/// Trims the value, and if it is shorter than 12 characters adds twice the missing count in
		/// spaces. For example, "1000" (4 characters) gets 16 spaces, and an empty string gets 24.
		/// Values of 12 or more characters are only trimmed.
		/// </summary>
		private static string NormalizeLength(string s)
		{
			string ret = s.Trim();

			int len = ret.Length;

			if (len < 12)
			{
				ret = ret + new string(' ', (12 - len) * 2);
			}
			return ret;
		}

		/// <summary>
		/// Writes notes into info.Notes between the begin and end markers. An existing pair of
		/// markers, with the end after the start, has its content replaced. Otherwise a new marked
		/// block is added.
		/// </summary>
		public static void AddCoverageNotes([NotNull] string notes, ProjInfoDoc info)
		{
			string fullNotes = info.Notes;
			string start = BeginCoverageInfo;
			string end = EndCoverageInfo;

			if (!string.IsNullOrEmpty(fullNotes))
			{
				int coverageSectStart = fullNotes.IndexOf(start, StringComparison.Ordinal);

				if (coverageSectStart > -1)
				{
					// coverageSectStart is moved past the begin marker, so the marker itself
					// survives the replacement.
					coverageSectStart += start.Length;
				}

				int coverageSectEnd = fullNotes.IndexOf(end, StringComparison.Ordinal);


				// The end marker must come after the begin marker's end; if the end is missing or
				// earlier, a whole new block is appended and any old markers stay in the text.
				if (coverageSectStart >= 0 && coverageSectEnd >= 0 && coverageSectEnd > coverageSectStart)
				{
					// if we find new tags, we replace the old ones.
					fullNotes = fullNotes.Substring(0, coverageSectStart) +
						DOUBLE_CR + notes + DOUBLE_CR + fullNotes.Substring(coverageSectEnd);
				}
				else
				{
					// if we can't find the tags (even if no notes), we add them. and the stuff.
					fullNotes = fullNotes + DOUBLE_CR + start + DOUBLE_CR + notes + DOUBLE_CR + end;
				}
			}
			else
			{
				// Empty notes still get the begin and end markers, so a later import finds and
				// replaces this block.
				fullNotes = start + DOUBLE_CR + notes + DOUBLE_CR + end;
			}

			info.Notes = fullNotes;
		}

		/// <summary>
		/// Creates one claimant contact from a Claimant element and appends it to client's claimant
		/// list. The claimant ID is used both as carrier ID and as quick code.
		/// </summary>
		private static void AddClaimant([NotNull]Element el, [NotNull]ClientDoc client)
		{
			IContactDoc newContact = client.Claimants.CreateItem();
			string theClaimID = GetChildValue(el, ATTR_CLAIMANT_ID) ?? String.Empty;
			newContact.CarrierID = theClaimID;
			newContact.QuickCode = theClaimID;
			newContact.CarrierContactType = ContactDocExtensions.CONTACT_TYPE_CLAIMANT;


			String clientFirstName = GetChildValue(el, ATTR_CLAIMANT_FIRST_NAME) ?? String.Empty;
			String clientLastName = (GetChildValue(el, ATTR_CLAIMANT_LAST_NAME) ?? String.Empty).Trim();
			if (clientFirstName.Length > 0)
			{
				// If there was a client first name, add it in after the comma and space
				clientLastName += ", ";
				clientLastName += clientFirstName.Trim();
			}
			newContact.Name = clientLastName;

			// Claimants only get a Property address, marked primary; it goes through the same
			// checks as the insured's, so it is dropped when no state can be found.
			AddAddress(newContact, "Property", el, true,
				ATTR_CLAIMANT_STREET, ATTR_CLAIMANT_CITY, ATTR_CLAIMANT_STATE, ATTR_CLAIMANT_ZIP);

			AddPhone(newContact, "Home", el, ATTR_CLAIMANT_PHONE_HOME);
			AddPhone(newContact, "Business", el, ATTR_CLAIMANT_PHONE_WORK);
			AddPhone(newContact, "Cellular", el, ATTR_CLAIMANT_PHONE_CELL);

			AddEmail(newContact, el, ATTR_CLAIMANT_EMAIL_PERSONAL, ATTR_CLAIMANT_EMAIL_BUSINESS);

			// The claimant is added only after its name, address, phones and email are filled.
			client.Claimants.Items.Add(newContact);
		}

		/// <summary>
		/// Adds a phone of phoneType from the tag, but only when the contact has no phone of that
		/// type, or that phone is empty. An existing number is never replaced.
		/// </summary>
		private static void AddPhone([NotNull]IContactDoc client, [NotNull]string phoneType, [NotNull]Element el, [NotNull]XMLTag tag)
		{
			IPhoneDoc phoneFromClient;
			client.ContactMethods.GetPhone(phoneType, out phoneFromClient);

			string phoneNodeValue = String.Empty;
			string phoneTemp = GetChildValue(el, tag);

			if (phoneTemp != null)
			{
				phoneNodeValue = phoneTemp;
			}

			if (phoneNodeValue.Length > 0)
			{
				PhoneDoc phone = new PhoneDoc { Type = phoneType };
				var countryOrAreaPadding = new string(' ', 3);

				// Pad the area code if we only got a seven digit number
				if (phoneFromClient == null || phoneFromClient.PhoneUnformatted().Length == 0)
				{
					// A value of exactly seven characters gets three leading spaces for the
					// missing area code, so "1234567" is stored as "   1234567". Other lengths are
					// stored as given.
					const int sevenDigits = 10 - 3;

					if (phoneNodeValue.Length == sevenDigits)
					{
						countryOrAreaPadding = countryOrAreaPadding + phoneNodeValue;
						phone.SetPhoneUnformatted(countryOrAreaPadding);
					}
					else
					{
						phone.SetPhoneUnformatted(phoneNodeValue);
					}

					client.ContactMethods.AddPhone(phone);
				}
			}
		}

		/// <summary>
		/// Sets the contact's email from the primary tag, or from the secondary tag when the
		/// primary is missing or empty. When neither has a value, an email with an empty address is
		/// still set.
		/// </summary>
		private static void AddEmail([NotNull]IContactDoc client, [NotNull]Element el, XMLTag tagPrimary, XMLTag tagSecondary)
		{
			String emailNodeValue = "";
			string email = GetChildValue(el, tagPrimary);
			if (!string.IsNullOrEmpty(email))
			{
				emailNodeValue = email;
			}
			else
			{
				email = GetChildValue(el, tagSecondary);
				if (!string.IsNullOrEmpty(email))
				{
					emailNodeValue = email;
				}
			}

			client.ContactMethods.SetEmail(new EmailDoc() { Address = emailNodeValue });
		}



		/// <summary>
		/// Copies the trimmed latitude and longitude onto the client's Property address, or its
		/// Home address if there is no Property. Missing values become empty strings.
		/// </summary>
		private static void AttachCoordinates([NotNull] Element el, [NotNull] EstimateDoc estDoc)
		{
			string xtemp = string.Empty;
			string ytemp = string.Empty;

			string temp = GetChildValue(el, ATTR_LOSS_LATITUDE);
			if (temp != null)
			{
				xtemp = temp.Trim();
			}

			temp = GetChildValue(el, ATTR_LOSS_LONGITUDE);
			if (temp != null)
			{
				ytemp = temp.Trim();
			}

			IAddressDoc addr;
			bool retVal = estDoc.Contacts.Client.Addresses.Get("Property", out addr);

			// Get may report success but give a null address, so Home is also tried in that case.
			if (!retVal || addr == null) // Property may exist, but null?
			{
				retVal = estDoc.Contacts.Client.Addresses.Get("Home", out addr);
			}

			// Coordinates are only written when the address has neither latitude nor longitude
			// yet, so earlier values are never overwritten.
			if (retVal && addr != null && addr.Latitude.Length == 0 && addr.Longitude.Length == 0)
			{
				addr.Latitude = xtemp;
				addr.Longitude = ytemp;
			}
		}

		/// <summary>
		/// Returns the first direct child with tag as its text, or null when the child is missing,
		/// empty, or holds the unavailable placeholder. Callers rely on null to mean "leave the
		/// field unchanged".
		/// </summary>
		[CanBeNull]
		private static string GetChildValue([NotNull]Element el, XMLTag tag)
		{
			var xe = el.FindChildElement(tag, null);
			if (xe != null)
			{
				var val = xe.Value;
				if (!string.IsNullOrEmpty(val) && val != ATTR_UNAVAIL)
				{
					return val;
				}
			}
			return null;
		}

        /// <summary>
        /// Reads the ECS URL from the instance data; returns an empty string when the lookup fails
        /// or the stored URL is empty, so the result is never null.
        /// </summary>
        [NotNull]
        public static string GetECSUrl([NotNull] IXm8State xm8State)
		{
			string url;
			XactDoc tempDoc;
			if (!xm8State.Xm8Tables.Core.InstanceData.Get(InstanceDataType.ECSUrl, "", out url, out tempDoc) || string.IsNullOrEmpty(url))
				return "";

			return url;
		}

		#endregion
   	}
}
