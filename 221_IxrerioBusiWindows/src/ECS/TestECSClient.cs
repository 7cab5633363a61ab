/*
 * Produces an ECS download response without any network call by building a fixed XML document in
 * memory from a claim number given at construction. Download calls GetECSTestXML, loads the
 * resulting UTF-8 bytes into a fresh XactDoc exposed as ResponseXML, and derives the project's
 * DownloadStatus from the same string. The claim number is stripped of separators by
 * GetUnformattedClaim, echoed as ClaimNumber and rearranged into a nine-character PolicyID. A
 * claim starting with "00" suppresses the three claimant blocks. Apart from those parts and two
 * dates read from the local clock on each call, the document is constant.
 */
using System;
using System.Text;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi.Windows.ECS
{
    /// <summary>
    /// Implements IECSClient by serving the generated document; its only state is the claim number
    /// and the document from the latest Download, so every call rebuilds the text from scratch.
    /// </summary>
    public class TestECSClient : IECSClient
    {
        /// <summary>
        /// Raw claim number as passed in, separators included; this value, not anything in the
        /// ECSProjDetails given to Download, decides the ClaimNumber, PolicyID and claimant block
        /// of every response.
        /// </summary>
        private readonly string _claimNumber;

        /// <summary>
        /// Each call replaces ResponseXML with a new XactDoc, so a reference taken before the call
        /// keeps the older document. The only change made to ecsProjDetails is its DownloadStatus;
        /// none of its other values are read.
        /// </summary>
        public void Download(ECSProjDetails ecsProjDetails)
        {
            ResponseXML = new XactDoc();
            var ecsTestXML = GetECSTestXML(_claimNumber);
            // The text is encoded as UTF-8 to match the encoding declared in the prolog that
            // GetECSTestXML writes.
            ResponseXML.Load(Encoding.UTF8.GetBytes(ecsTestXML), false);
            // Status comes from the same string that was loaded, so ResponseXML and DownloadStatus
            // describe one document; if Load throws, this step is skipped and ResponseXML is
            // already the new, unloaded XactDoc.
            ecsProjDetails.DownloadStatus = DownloadStatus.FromResponse(ecsTestXML);
        }

        /// <summary>
        /// A null claim number is stored as is, but GetECSTestXML then throws a
        /// NullReferenceException at its StartsWith check, so callers pass a non-null value.
        /// </summary>
        public TestECSClient(string claimNumber)
        {
            _claimNumber = claimNumber;
        }

        /// <summary>
        /// Null until the first Download; afterwards it is set at the start of each call, before
        /// the document is loaded.
        /// </summary>
        public XactDoc ResponseXML { get; private set; }

        /// <summary>
        /// Builds the complete response text; being internal and static it needs no instance, and
        /// its output depends only on claimNumber and the current local date.
        /// </summary>
        internal static string GetECSTestXML(string claimNumber)
        {
            var xmlStringBuilder = new StringBuilder();

            // Nesting is Message, then Body, then one JalterelAdminInfoVO element holding every
            // field; the closing tags at the end must keep this order.
            xmlStringBuilder.Append("<?xml version='1.0' encoding='UTF-8' ?>\r\n");
            xmlStringBuilder.Append("<Message>\r\n");
            xmlStringBuilder.Append("  <Body>\r\n");

            // Separators are stripped before use, so ClaimNumber and PolicyID carry no dashes or
            // spaces; null or empty input passes through unchanged.
            var unformattedClaim = GetUnformattedClaim(claimNumber);

            // Right-pads with zeros and cuts to exactly nine characters, so short claims are
            // filled and long ones truncated: "12-345" becomes "12345", then "123450000". A null
            // or empty claim yields "000000000", because concatenating null adds nothing.
            var padded = (unformattedClaim + "000000000").Substring(0, 9);
            // Moves the first four characters to the end: "123450000" gives "50000" + "1234" =
            // "500001234". Both Substring calls stay in range because padded is always nine
            // characters long.
            var ecsPolicyId = padded.Substring(4, 5) + padded.Substring(0, 4);

            xmlStringBuilder.Append("    <JalterelAdminInfoVO>\r\n");
            // Echoes the unformatted claim, so "12-345" appears as "12345".
            xmlStringBuilder.Append("      <ClaimNumber>" + unformattedClaim + "</ClaimNumber>\r\n");
            xmlStringBuilder.Append("      <ClaimID>1234567890</ClaimID>");
            xmlStringBuilder.Append("      <Format>ECS 0</Format>\r\n");
            // The insured is participant 1; the optional claimants use IDs 2 to 4.
            xmlStringBuilder.Append("      <ParticipantPNIID>1</ParticipantPNIID>\r\n");
                                    
            xmlStringBuilder.Append("      <ParticipantNameLast>Insured</ParticipantNameLast>\r\n");                                    
            xmlStringBuilder.Append("      <ParticipantStreet>1 Example Plaza</ParticipantStreet>\r\n");
            xmlStringBuilder.Append("      <ParticipantCity>Sampleville</ParticipantCity>\r\n");
            xmlStringBuilder.Append("      <ParticipantState>UT</ParticipantState>\r\n");
            xmlStringBuilder.Append("      <ParticipantZip>99999</ParticipantZip>\r\n");
            xmlStringBuilder.Append("      <ParticipantPhoneHome>8005551111</ParticipantPhoneHome>\r\n");
            xmlStringBuilder.Append("      <ParticipantPhoneWork>8005552222</ParticipantPhoneWork>\r\n");
            xmlStringBuilder.Append("      <ParticipantPhoneCell>8005553333</ParticipantPhoneCell>\r\n");
            xmlStringBuilder.Append("      <ParticipantEmailPersonal>personal@email.com</ParticipantEmailPersonal>\r\n");
            // Several fields carry the literal "***UNAVAILABLE" instead of a value, and some
            // amounts carry trailing spaces or a word such as ACTUAL; whatever reads ResponseXML
            // receives them exactly as written here.
            xmlStringBuilder.Append("      <ParticipantEmailBusiness>***UNAVAILABLE</ParticipantEmailBusiness>\r\n");
            xmlStringBuilder.Append("      <LossLocationStreet>100 Example Street</LossLocationStreet>\r\n");
            xmlStringBuilder.Append("      <LossLocationCity>Sampleville</LossLocationCity>\r\n");
            xmlStringBuilder.Append("      <LossLocationState>UT</LossLocationState>\r\n");
            xmlStringBuilder.Append("      <LossLocationZipCode>99999</LossLocationZipCode>\r\n");
            xmlStringBuilder.Append("      <PolicyID>" + ecsPolicyId + "</PolicyID>\r\n");
            xmlStringBuilder.Append("      <PolicyType>G</PolicyType>\r\n");
            xmlStringBuilder.Append("      <PolicyDescription>HOMEOWNER</PolicyDescription>\r\n");
            xmlStringBuilder.Append("      <ReportingAgentCode>Agent</ReportingAgentCode>\r\n");
            // Loss date is the day before the current local date and the recorded timestamp is
            // today, both formatted MMddyyyy. Two calls on either side of midnight give different
            // documents, so comparisons of the output cannot fix these two values.
            xmlStringBuilder.Append("      <DateOfLoss>" + DateTime.Now.AddDays(-1).ToString("MMddyyyy") + "</DateOfLoss>\r\n");
            xmlStringBuilder.Append("      <ClaimRecordedTimestamp>" + DateTime.Now.ToString("MMddyyyy") + "</ClaimRecordedTimestamp>\r\n");
            xmlStringBuilder.Append("      <ClmGrpTypeCd>CC</ClmGrpTypeCd>\r\n");
            // Latitude and longitude elements are present but empty.
            xmlStringBuilder.Append("      <LossLatitude></LossLatitude>\r\n");
            xmlStringBuilder.Append("      <LossLongitude></LossLongitude>\r\n");

            // Add 3 claimants unless the claim number starts with '00', which is a special code used
            // to not add claimants
            if (!claimNumber.StartsWith("00"))
            {
                // The "00" test uses the raw argument, not the unformatted claim, so a separator
                // between the zeros, as in "0-0123", still produces claimants. When written, the
                // claimants sit between the loss location and the deductibles.
                AppendClaimants(xmlStringBuilder);
            }

            // Two deductible entries: an amount of 1000 with type O, and a type E whose amount is
            // unavailable.
            xmlStringBuilder.Append("      <Deductibles>\r\n");
            xmlStringBuilder.Append("        <DdctAmt>1000</DdctAmt>\r\n");
            xmlStringBuilder.Append("        <DdctTypeCd>O</DdctTypeCd>\r\n");
            xmlStringBuilder.Append("      </Deductibles>\r\n");
            xmlStringBuilder.Append("      <Deductibles>\r\n");
            xmlStringBuilder.Append("        <DdctAmt>***UNAVAILABLE</DdctAmt>\r\n");
            xmlStringBuilder.Append("        <DdctTypeCd>E</DdctTypeCd>\r\n");
            xmlStringBuilder.Append("      </Deductibles>\r\n");

            // Six limit entries; the amounts are padded with trailing spaces and include the
            // non-numeric ACTUAL and one unavailable value.
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>DWELLING EXTENSION</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>18529    </LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>CONTENTS</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>138966   </LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>ADDL LIVING EXPENSE</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>ACTUAL   </LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>LIABILITY</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>100000   </LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>MEDICAL EXPENSE PER PERSON</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>1000     </LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");
            xmlStringBuilder.Append("      <Limits>\r\n");
            xmlStringBuilder.Append("        <LimitDesc>CODE UPGRADE</LimitDesc>\r\n");
            xmlStringBuilder.Append("        <LimitAmt>***UNAVAILABLE</LimitAmt>\r\n");
            xmlStringBuilder.Append("      </Limits>\r\n");

            // Eight coverage entries numbered 001 to 008. CoverageAmount is padded with trailing
            // spaces while RiskAmount is not. Entry 003 has an unavailable description, entry 004
            // has a long multi-sentence one, and entry 008 has an empty description and zero
            // amounts.
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>001</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>DWELLING - EARTHQUAKE</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>185288     </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>184000</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>002</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>DWELLING - INCREASED COST OF COMPLIANCE</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>2500       </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>2500</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>003</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>***UNAVAILABLE</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>185288     </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>184000</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>004</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>FAST FOOD RESTAURANTS - INCLUDES PIZZA PARLORS, SANDWICH SHOPS, DONUT SHOPS, CONCESSION STANDS, HAMBURGER ESTABLISHMENTS, ETC.  PREPARE AND SERVE FOOD AND NON-ALCOHOLIC BEVERAGES FOR CONSUMPTION EITHER ON OR OFF THE PREMISES.</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>26400</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>005</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>LOSS OF USE - BUSINESS INTERRUPTION, LOSS OF RENTS AND ALL TIME ELEMENT - NC - BC</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>0          </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>0</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>006</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>TERRORISM PREMIUM</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>26400</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>007</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription>UNSCHEDULED FARM PERSONAL PROPERTY - COLLISION, UPSET, OVERTURN OF AGRICULTURE EQUIPMENT - XC - BC</CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>26400      </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>26400</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");
            xmlStringBuilder.Append("      <Coverages>\r\n");
            xmlStringBuilder.Append("        <CoverageLineNumber>008</CoverageLineNumber>\r\n");
            xmlStringBuilder.Append("        <CoverageCodeDescription></CoverageCodeDescription>\r\n");
            xmlStringBuilder.Append("        <CoverageAmount>0         </CoverageAmount>\r\n");
            xmlStringBuilder.Append("        <RiskAmount>0</RiskAmount>\r\n");
            xmlStringBuilder.Append("      </Coverages>\r\n");

            // Closes the three elements opened at the start, in reverse order.
            xmlStringBuilder.Append("    </JalterelAdminInfoVO>\r\n");
            xmlStringBuilder.Append("  </Body>\r\n");
            xmlStringBuilder.Append("</Message>\r\n");

            return xmlStringBuilder.ToString();
        }

        /// <summary>
        /// Writes exactly three Claimant blocks with IDs 2, 3 and 4. Their email fields differ: the
        /// first has only a business value, the second has both, and the third has neither.
        /// </summary>
        private static void AppendClaimants(StringBuilder xmlStringBuilder)
        {
            xmlStringBuilder.Append("      <Claimant>\r\n");
            xmlStringBuilder.Append("        <ClaimantParticipantID>2</ClaimantParticipantID>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameFirst>First</ClaimantNameFirst>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
            xmlStringBuilder.Append("        <ClaimantStreet>Neighbor 1</ClaimantStreet>\r\n");
            xmlStringBuilder.Append("        <ClaimantCity>Sampleville</ClaimantCity>\r\n");
            xmlStringBuilder.Append("        <ClaimantState>UT</ClaimantState>\r\n");
            xmlStringBuilder.Append("        <ClaimantZip>99999</ClaimantZip>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneHome>8005554444</ClaimantPhoneHome>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneWork>8005555555</ClaimantPhoneWork>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneCell>8005556666</ClaimantPhoneCell>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailBusiness>business1@email.com</ClaimantEmailBusiness>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailPersonal>***UNAVAILABLE</ClaimantEmailPersonal>\r\n");
            xmlStringBuilder.Append("      </Claimant>\r\n");

            xmlStringBuilder.Append("      <Claimant>\r\n");
            xmlStringBuilder.Append("        <ClaimantParticipantID>3</ClaimantParticipantID>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameFirst>Second</ClaimantNameFirst>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
            xmlStringBuilder.Append("        <ClaimantStreet>Neighbor 2</ClaimantStreet>\r\n");
            xmlStringBuilder.Append("        <ClaimantCity>Sampleville</ClaimantCity>\r\n");
            xmlStringBuilder.Append("        <ClaimantState>UT</ClaimantState>\r\n");
            xmlStringBuilder.Append("        <ClaimantZip>99999</ClaimantZip>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneHome>8005557777</ClaimantPhoneHome>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneWork>8005558888</ClaimantPhoneWork>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneCell>8005559999</ClaimantPhoneCell>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailBusiness>business2@email.com</ClaimantEmailBusiness>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailPersonal>personal2@email.com</ClaimantEmailPersonal>\r\n");
            xmlStringBuilder.Append("      </Claimant>\r\n");

            xmlStringBuilder.Append("      <Claimant>\r\n");
            xmlStringBuilder.Append("        <ClaimantParticipantID>4</ClaimantParticipantID>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameFirst>Third</ClaimantNameFirst>\r\n");
            xmlStringBuilder.Append("        <ClaimantNameLast>Claimant</ClaimantNameLast>\r\n");
            xmlStringBuilder.Append("        <ClaimantStreet>Neighbor 3</ClaimantStreet>\r\n");
            xmlStringBuilder.Append("        <ClaimantCity>Sampleville</ClaimantCity>\r\n");
            xmlStringBuilder.Append("        <ClaimantState>UT</ClaimantState>\r\n");
            xmlStringBuilder.Append("        <ClaimantZip>99999</ClaimantZip>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneHome>8005551234</ClaimantPhoneHome>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneWork>8005552345</ClaimantPhoneWork>\r\n");
            xmlStringBuilder.Append("        <ClaimantPhoneCell>8005553456</ClaimantPhoneCell>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailBusiness>***UNAVAILABLE</ClaimantEmailBusiness>\r\n");
            xmlStringBuilder.Append("        <ClaimantEmailPersonal>***UNAVAILABLE</ClaimantEmailPersonal>\r\n");
            xmlStringBuilder.Append("      </Claimant>\r\n");
        }

        /// <summary>
        /// Returns null and empty input unchanged. Otherwise it removes every dash, pipe and
        /// whitespace character, because the pattern is a single character class in which '|' is
        /// literal. For example, "12 34-5" becomes "12345".
        /// </summary>
        [Core.Sys.NoRes.CanBeNull]
        public static string GetUnformattedClaim([Core.Sys.NoRes.CanBeNull] string claimNum)
        {
            // Remove spaces and dashes from the claim number
            return string.IsNullOrEmpty(claimNum) ? claimNum : System.Text.RegularExpressions.Regex.Replace(claimNum, "[-|\\s]", string.Empty);
        }

    }
}
