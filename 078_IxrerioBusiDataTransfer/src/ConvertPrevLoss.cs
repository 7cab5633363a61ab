/*
 * Reads an XML byte buffer into an XactDoc and turns its contents into previous-loss records that
 * are appended to an EstimateDoc. ConvertClaimSearch accepts a root named CIP and passes each
 * Match element under the first ClaimInvestigationInqRs it finds to ConvertOneClaim, which builds
 * a PrevLossISODoc for PreviousLossesISO. ConvertIxrerio accepts a root named XACTDOCS and passes
 * each XACTDOC child to ConvertOnePrevLoss, which builds a PrevLossXm8Doc for
 * PreviousLossesIxrerio. Both entry points load through GetXactDoc and look up elements by the
 * static XMLTag fields, which are resolved once when the class is initialized. Helpers convert
 * addresses, phone lists and amount blocks, and prune nested sketch items before sketches are
 * stored.
 */
using System;

using Core.Sys;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.DataTransfer
{
    /// <summary>
    /// Utility methods for converting Previous Loss in various different
    /// format to EstimateDoc format
    /// </summary>
    internal class ConvertPrevLoss
    {
        // Tag define in the Claim Search format
        #region
        static private readonly XMLTag ATTR_INVEST_INQ =
            XMLTagStrings.GetTag("ClaimInvestigationInqRs");

        /// <summary>
        /// Each tag below names an element of the Claim Search format; all lookups in
        /// ConvertClaimSearch and its helpers go through these fields rather than literal strings.
        /// </summary>
        static private readonly XMLTag ATTR_MATCH =
            XMLTagStrings.GetTag("Match");

        static private readonly XMLTag ATTR_CLAIM =
            XMLTagStrings.GetTag("Claim");

        static private readonly XMLTag ATTR_CLAIM_NUM =
            XMLTagStrings.GetTag("ClaimNumber");

        static private readonly XMLTag ATTR_CLAIM_INVESTID =
            XMLTagStrings.GetTag("ClaimInvestigationId");

        static private readonly XMLTag ATTR_LOSS_DT =
            XMLTagStrings.GetTag("LossDt");

        static private readonly XMLTag ATTR_LOSS_TM =
            XMLTagStrings.GetTag("LossTime");

        static private readonly XMLTag ATTR_LOSS_DESC =
            XMLTagStrings.GetTag("LossDesc");

        /// <summary>
        /// LossAddr, Addr (insurer and party) and the address helper share the same child tags
        /// Addr1, Addr2, City, StateProvCd, PostalCode and CountryCd.
        /// </summary>
        static private readonly XMLTag ATTR_LOSS_ADDR =
            XMLTagStrings.GetTag("LossAddr");

        static private readonly XMLTag ATTR_ADDR1 =
            XMLTagStrings.GetTag("Addr1");

        static private readonly XMLTag ATTR_ADDR2 =
            XMLTagStrings.GetTag("Addr2");

        static private readonly XMLTag ATTR_ADDR_CITY =
            XMLTagStrings.GetTag("City");

        static private readonly XMLTag ATTR_ADDR_STATE =
            XMLTagStrings.GetTag("StateProvCd");

        static private readonly XMLTag ATTR_ADDR_POSTAL =
            XMLTagStrings.GetTag("PostalCode");

        static private readonly XMLTag ATTR_ADDR_COUNTRY =
            XMLTagStrings.GetTag("CountryCd");

        static private readonly XMLTag ATTR_POLICY =
            XMLTagStrings.GetTag("Policy");

        static private readonly XMLTag ATTR_POLICY_NUM =
            XMLTagStrings.GetTag("PolicyNumber");

        static private readonly XMLTag ATTR_POLICY_INCEPT_DT =
            XMLTagStrings.GetTag("OriginalInceptionDt");

        static private readonly XMLTag ATTR_POLICY_EXPIRE_DT =
            XMLTagStrings.GetTag("ExpirationDt");

        static private readonly XMLTag ATTR_INSURER =
            XMLTagStrings.GetTag("Insurer");

        static private readonly XMLTag ATTR_INSURER_NAME =
            XMLTagStrings.GetTag("InsurerName");

        static private readonly XMLTag ATTR_ADDR =
            XMLTagStrings.GetTag("Addr");

        static private readonly XMLTag ATTR_POLICY_AMT_INFO =
            XMLTagStrings.GetTag("PolicyAmountInfo");

        /// <summary>
        /// PolicyPortionCd appears in both PolicyAmountInfo and LossAmountInfo blocks and selects
        /// which portion field of an amount bucket is written.
        /// </summary>
        static private readonly XMLTag ATTR_POLICY_PORTION =
            XMLTagStrings.GetTag("PolicyPortionCd");

        static private readonly XMLTag ATTR_POLICY_AMOUNT =
            XMLTagStrings.GetTag("PolicyAmt");

        static private readonly XMLTag ATTR_PARTY =
            XMLTagStrings.GetTag("Party");

        static private readonly XMLTag ATTR_INDIV =
            XMLTagStrings.GetTag("Individual");

        static private readonly XMLTag ATTR_BUSI =
            XMLTagStrings.GetTag("Business");

        static private readonly XMLTag ATTR_INDIV_GENDER =
            XMLTagStrings.GetTag("GenderCd");

        /// <summary>
        /// Name is a container element; the given name and surname are read from its children.
        /// </summary>
        static private readonly XMLTag ATTR_INDIV_NAME =
            XMLTagStrings.GetTag("Name");

        static private readonly XMLTag ATTR_INDIV_GIVEN_NAME =
            XMLTagStrings.GetTag("GivenName");

        static private readonly XMLTag ATTR_INDIV_SURNAME =
            XMLTagStrings.GetTag("Surname");

        static private readonly XMLTag ATTR_INDIV_OCCUPATION =
            XMLTagStrings.GetTag("OccupationDesc");

        static private readonly XMLTag ATTR_INDIV_COVERAGES =
            XMLTagStrings.GetTag("Coverages");

        static private readonly XMLTag ATTR_INDIV_COVERAGE =
            XMLTagStrings.GetTag("Coverage");

        static private readonly XMLTag ATTR_COMMUNICATION =
            XMLTagStrings.GetTag("Communications");

        static private readonly XMLTag ATTR_PHONE_INFO =
            XMLTagStrings.GetTag("PhoneInfo");

        static private readonly XMLTag ATTR_PHONE_TYPE =
            XMLTagStrings.GetTag("PhoneTypeCd");

        static private readonly XMLTag ATTR_PHONE_NUM =
            XMLTagStrings.GetTag("PhoneNumber");

        /// <summary>
        /// PIN is read only for phones whose type code marks them as pagers, and is stored as the
        /// phone's extension.
        /// </summary>
        static private readonly XMLTag ATTR_PHONE_PIN =
            XMLTagStrings.GetTag("PIN");

        static private readonly XMLTag ATTR_LOSS =
            XMLTagStrings.GetTag("Loss");

        static private readonly XMLTag ATTR_LOSS_AMT_INFO =
            XMLTagStrings.GetTag("LossAmountInfo");

        static private readonly XMLTag ATTR_LOSS_RESERVED_AMT =
            XMLTagStrings.GetTag("ReservedAmt");

        static private readonly XMLTag ATTR_LOSS_LOSS_PAYMENT_AMT =
            XMLTagStrings.GetTag("LossPaymentAmt");

        static private readonly XMLTag ATTR_LOSS_PROBABLE_INCURRED_AMT =
            XMLTagStrings.GetTag("ProbableIncurredAmt");

        static private readonly XMLTag ATTR_ADJUSTER =
            XMLTagStrings.GetTag("Adjuster");

        /// <summary>
        /// CompanyName is looked up under both an Adjuster and a Business element.
        /// </summary>
        static private readonly XMLTag ATTR_COMPANY_NAME =
            XMLTagStrings.GetTag("CompanyName");
        #endregion

        /// <summary>
        /// Tags from here on belong to the XACTDOCS format read by ConvertIxrerio; claimNumber,
        /// grossEstimate and dateOfLoss are read as attributes, the others as elements.
        /// </summary>
        static private readonly XMLTag ATTR_XACTDOC =
            XMLTagStrings.GetTag("XACTDOC");

        static private readonly XMLTag ATTR_COVERAGE_LOSS =
            XMLTagStrings.GetTag("COVERAGE_LOSS");

        static private readonly XMLTag ATTR_COVERAGE_LOSS_CLAIM_NUM =
            XMLTagStrings.GetTag("claimNumber");

        static private readonly XMLTag ATTR_XACTNET_INFO =
            XMLTagStrings.GetTag("XACTNET_INFO");

        static private readonly XMLTag ATTR_XACTNET_INFO_SUMMARY =
            XMLTagStrings.GetTag("SUMMARY");

        static private readonly XMLTag ATTR_GROSS_ESTIMATE =
            XMLTagStrings.GetTag("grossEstimate");

        static private readonly XMLTag ATTR_XA_URL =
            XMLTagStrings.GetTag("XA_URL");

        static private readonly XMLTag ATTR_ADM =
            XMLTagStrings.GetTag("ADM");

        static private readonly XMLTag ATTR_DATE_OF_LOSS =
            XMLTagStrings.GetTag("dateOfLoss");

        /// <summary>
        /// SKETCHDOCUMENTS is the container; a lone SKETCHDOCUMENT directly under XACTDOC is only
        /// used when that container is absent.
        /// </summary>
        static private readonly XMLTag ATTR_SKETCHES =
            XMLTagStrings.GetTag("SKETCHDOCUMENTS");

        static private readonly XMLTag ATTR_OLD_SKETCH =
            XMLTagStrings.GetTag("SKETCHDOCUMENT");

        static private readonly XMLTag ATTR_SKETCH_STRUCT =
            XMLTagStrings.GetTag("SKETCHSTRUCTURE");

        static private readonly XMLTag ATTR_SKETCH_LEVEL =
            XMLTagStrings.GetTag("SKETCHLEVEL");

        static private readonly XMLTag ATTR_SKETCH_ITEM =
            XMLTagStrings.GetTag("SKETCHITEM");

        /// <summary>
        /// Returns true only when a CIP root holds a ClaimInvestigationInqRs element with at least
        /// one Match child; the incoming value of reason is overwritten by GetXactDoc before
        /// anything else happens, so callers can't rely on it surviving.
        /// </summary>
        internal static bool ConvertClaimSearch(byte[] contents,
                                                [NotNull] EstimateDoc estDoc,
                                                ref string reason)
        {
            XactDoc doc;
            // When contents is null GetXactDoc returns true with doc null, so the doc != null test
            // sends that case to the final false branch as well.
            bool res = GetXactDoc(contents, out doc, out reason);

            // On a load failure GetXactDoc puts the loader's message in reason, but that message
            // is replaced with the generic text at the end of this method.
            if (res && doc != null)
            {
                // Preset so that each early return false below reports a missing Claim Search
                // block; it is cleared only on success.
                reason = "The file doesn't contain Claim Search info";

                // Convert the claim search in .xml to
                //PrevLossISODoc format
                ScaledXML.Document dom = doc.GetDOM();
                ScaledXML.Element head = dom.HeadElement;
                // Any root other than CIP is rejected with the preset reason.
                if (head.Name != "CIP")
                    return false;

                // Found with RecursiveFindElement rather than the direct-child lookups used
                // elsewhere, with a null second argument.
                ScaledXML.Element ciRes =
                    head.RecursiveFindElement(ATTR_INVEST_INQ, null);
                if (ciRes == null)
                    return false;

                // Only Match elements that are direct children of the inquiry element are
                // converted.
                ScaledXML.Element match = ciRes.GetFirstChildByTag(ATTR_MATCH);
                if (match == null)
                    return false;

                // The result of ConvertOneClaim is ignored, so a Match lacking a Claim or any
                // claim number adds nothing but doesn't fail the whole conversion.
                ConvertOneClaim(match, estDoc);

                // Walks the following siblings with the same Match tag until none remain,
                // converting each in document order.
                match = match.GetNextSibByTag(ATTR_MATCH);
                while (match != null)
                {
                    ConvertOneClaim(match, estDoc);
                    match = match.GetNextSibByTag(ATTR_MATCH);
                }
                // Reached only after at least one Match was visited.
                reason = string.Empty;
                return true;
            }
            // Covers both a null buffer and a failed load.
            reason = "file reading error";
            return false;
        }

        /// <summary>
        /// A null buffer gives true with doc null and reason null; a buffer that fails to load
        /// gives false with the loader's LastErrorMsg; otherwise doc holds the loaded document.
        /// </summary>
        private static bool GetXactDoc(byte[] bytes,
                                       out XactDoc doc,
                                       out string reason)
        {
            doc = null;
            reason = null;
            if (bytes != null)
            {
                doc = new XactDoc();
                if (!doc.Load(bytes, false))
                {
                    reason = doc.LastErrorMsg;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Each field is set only when its child element exists with a non-empty value; otherwise
        /// the AddressDoc keeps whatever its constructor gave it, except Street and Country, which
        /// are always assigned.
        /// </summary>
        private static void ConvertAddress(ScaledXML.Element el,
                                           string type,
                                           out AddressDoc addr)
        {
            addr = new AddressDoc();
            // Street starts empty so that Addr2 can be appended to it; with Addr1 "12 Main St" and
            // Addr2 "Apt 4" the result is "12 Main St Apt 4", and with only Addr2 it is " Apt 4"
            // with a leading space.
            string street = string.Empty;
            ScaledXML.Element prop = el.FindChildElement(ATTR_ADDR1, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                street = prop.Value;
            }
            prop = el.FindChildElement(ATTR_ADDR2, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                street += " " + prop.Value;
            }
            // Assigned even when neither address line is present, giving an empty street.
            addr.Street = street;

            prop = el.FindChildElement(ATTR_ADDR_CITY, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                addr.City = prop.Value;
            }

            prop = el.FindChildElement(ATTR_ADDR_STATE, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                addr.State = prop.Value;
            }

            prop = el.FindChildElement(ATTR_ADDR_POSTAL, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                // The postal code is stored as read, in the unformatted field.
                addr.PostalUnformatted = prop.Value;
            }

            prop = el.FindChildElement(ATTR_ADDR_COUNTRY, null);
            if (prop != null && !string.IsNullOrEmpty(prop.Value))
            {
                // Only the codes US, CA and GB are mapped; CA maps to CountryType.CN, and any
                // other non-empty code becomes CountryType.UNKNOWN.
                switch (prop.Value)
                {
                    case "US":
                        addr.Country = CountryType.USA;
                        break;
                    case "CA":
                        addr.Country = CountryType.CN;
                        break;
                    case "GB":
                        addr.Country = CountryType.UK;
                        break;
                    default:
                        addr.Country = CountryType.UNKNOWN;
                        break;
                }
            }
            else
            {
                // A missing or empty CountryCd defaults to USA rather than UNKNOWN.
                addr.Country = CountryType.USA;
            }

            // The type label comes from the caller: Property for the loss address, Business for
            // the insurer and Home for an insured party.
            addr.Type = type;
        }

        /// <summary>
        /// Walks the PhoneInfo children of a Communications element; each one with a non-empty
        /// PhoneNumber becomes a PhoneDoc, and entries without a number are skipped, so methods may
        /// end up with no phones, which callers check through PhoneCount.
        /// </summary>
        private static void ConvertPhone(ScaledXML.Element el,
                                         out ContactMethodsDoc methods)
        {
            methods = new ContactMethodsDoc();
            ScaledXML.Element phoneInfo = el.GetFirstChildByTag(ATTR_PHONE_INFO);
            while (phoneInfo != null)
            {
                ScaledXML.Element phoneNum =
                                    phoneInfo.FindChildElement(ATTR_PHONE_NUM,
                                                               null);

                // The type and PIN are only read once a number is known to exist.
                if (phoneNum != null && !string.IsNullOrEmpty(phoneNum.Value))
                {
                    PhoneDoc phone = new PhoneDoc();
                    phone.PhoneUnformatted = phoneNum.Value;

                    ScaledXML.Element phoneType =
                                phoneInfo.FindChildElement(ATTR_PHONE_TYPE,
                                                           null);
                    // An unrecognised or null type code matches no case and leaves Type at the
                    // PhoneDoc default, but the phone is still added.
                    if (phoneType != null)
                    {
                        switch (phoneType.Value)
                        {
                            case "H":
                                phone.Type = "Home";
                                break;
                            case "B":
                            case "I":
                                phone.Type = "Business";
                                break;
                            case "C":
                                phone.Type = "Cellular";
                                break;
                            case "P":
                                phone.Type = "Pager";
                                // The PIN is looked up only for pagers, so a PIN on any other
                                // phone type is ignored.
                                ScaledXML.Element phonePIN =
                                    phoneInfo.FindChildElement(ATTR_PHONE_PIN,
                                                               null);
                                if (phonePIN != null &&
                                    !string.IsNullOrEmpty(phonePIN.Value))
                                {
                                    phone.Extension = phonePIN.Value;
                                }
                                break;
                        }
                    }
                    methods.AddPhone(phone);
                }

                phoneInfo = phoneInfo.GetNextSibByTag(ATTR_PHONE_INFO);
            }
        }

        /// <summary>
        /// Picks an amount bucket in PreviousInfo by the amount type, then a field in it by the
        /// portion, and stores the parsed value; returns false when the element is missing or empty
        /// or either enum value has no case, and true otherwise. For example, portion Contents with
        /// amount Reserved writes PreviousInfo.Reserved.Contents.
        /// </summary>
        private static bool ConvertAmountValue(PolicyPortionType portion,
                                               LossAmountType amount,
                                               ScaledXML.Element el,
                                               PrevLossISODoc prevLoss)
        {
            // An absent element or empty text leaves the existing bucket value untouched.
            if (el != null && !string.IsNullOrEmpty(el.Value))
            {
                ISOCSAmountDoc amountInfo;
                switch (amount)
                {
                    case LossAmountType.Policy:
                        amountInfo = prevLoss.PreviousInfo.Coverage;
                        break;
                    case LossAmountType.Reserved:
                        amountInfo = prevLoss.PreviousInfo.Reserved;
                        break;
                    case LossAmountType.LossPayment:
                        amountInfo = prevLoss.PreviousInfo.LossPayment;
                        break;
                    case LossAmountType.ProbableIncurred:
                        amountInfo = prevLoss.PreviousInfo.ProbableIncurred;
                        break;
                    default:
                        return false;
                }

                // Each assignment overwrites, so a later block with the same portion and amount
                // type replaces an earlier value.
                switch (portion)
                {
                    case PolicyPortionType.Building:
                        amountInfo.Building = ConvertStringDouble(el.Value);
                        break;
                    case PolicyPortionType.Contents:
                        amountInfo.Contents = ConvertStringDouble(el.Value);
                        break;
                    case PolicyPortionType.Use:
                        amountInfo.Use = ConvertStringDouble(el.Value);
                        break;
                    case PolicyPortionType.Stock:
                        amountInfo.Stock = ConvertStringDouble(el.Value);
                        break;
                    case PolicyPortionType.OtherP:
                        // The OtherP portion is stored in the Other field.
                        amountInfo.Other = ConvertStringDouble(el.Value);
                        break;
                    default:
                        return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// isPolicyAmt selects both which child blocks are walked (PolicyAmountInfo or
        /// LossAmountInfo) and which amounts are read from each; always returns true.
        /// </summary>
        private static bool ConvertAmountInfo(ScaledXML.Element el,
                                              bool isPolicyAmt,
                                              PrevLossISODoc prevLoss)
        {
            // Declared outside the loop and changed only on a recognised code, so a block with an
            // unrecognised PolicyPortionCd reuses the previous block's portion, or Building for
            // the first block; with BLDG then an unknown code, both blocks write into Building.
            PolicyPortionType portion = PolicyPortionType.Building;
            ScaledXML.Element amt = isPolicyAmt ?
                                    el.GetFirstChildByTag(ATTR_POLICY_AMT_INFO) :
                                    el.GetFirstChildByTag(ATTR_LOSS_AMT_INFO);
            while (amt != null)
            {
                ScaledXML.Element portionE =
                                amt.FindChildElement(ATTR_POLICY_PORTION,
                                                   null);
                // A block without a PolicyPortionCd element is skipped entirely, with no amounts
                // read.
                if (portionE != null)
                {
                    switch (portionE.Value)
                    {
                        case "BLDG":
                            portion = PolicyPortionType.Building;
                            break;
                        case "CONT":
                            portion = PolicyPortionType.Contents;
                            break;
                        case "LUSE":
                            portion = PolicyPortionType.Use;
                            break;
                        case "STCK":
                            portion = PolicyPortionType.Stock;
                            break;
                        case "OTPR":
                            portion = PolicyPortionType.OtherP;
                            break;
                    }

                    // Policy blocks carry one amount, written to the Coverage bucket.
                    if (isPolicyAmt)
                    {
                        ConvertAmountValue(portion, 
                                                LossAmountType.Policy,
                                                amt.FindChildElement(ATTR_POLICY_AMOUNT, null),
                                                prevLoss);
                    }
                    else
                    {
                        // Loss blocks can carry three amounts for the same portion; each is
                        // written only when present.
                        ConvertAmountValue(portion,
                                                LossAmountType.Reserved,
                                                amt.FindChildElement(ATTR_LOSS_RESERVED_AMT, null),
                                                prevLoss);
                        ConvertAmountValue(portion,
                                               LossAmountType.LossPayment,
                                               amt.FindChildElement(ATTR_LOSS_LOSS_PAYMENT_AMT, null),
                                               prevLoss);
                        ConvertAmountValue(portion,
                                               LossAmountType.ProbableIncurred,
                                               amt.FindChildElement(ATTR_LOSS_PROBABLE_INCURRED_AMT, null),
                                               prevLoss);
                    }
                }

                // Continues with the next sibling carrying the same tag the walk started with.
                amt = amt.GetNextSibByTag(isPolicyAmt ?
                                          ATTR_POLICY_AMT_INFO :
                                          ATTR_LOSS_AMT_INFO);
            }
            return true;
        }

        /// <summary>
        /// Convert one Loss(Claim) to PreviousLossISO instance
        /// </summary>
        /// <param name="el">Loss(Claim) element</param>
        /// <param name="estDoc">EstimateDoc you want to contain the convertedloss</param>
        /// <returns>#true#if the loss is converted successfully,#false#otherwise</returns>
        private static bool ConvertOneClaim(ScaledXML.Element el,
                                            EstimateDoc estDoc)
        {
            // Find <Claim> Element
            ScaledXML.Element claim = el.FindChildElement(ATTR_CLAIM, null);
            // A Match without a direct Claim child yields nothing.
            if (claim == null)
                return false;

            PrevLossISODoc prevLossISO = new PrevLossISODoc();

            // Claim Number
            ScaledXML.Element elClaimNumber =
                                claim.FindChildElement(ATTR_CLAIM_NUM,
                                                       null);
            // ClaimNumber is preferred; ClaimInvestigationId is used only when ClaimNumber is
            // missing or empty, and a claim with neither is dropped.
            if (elClaimNumber != null && 
                !string.IsNullOrEmpty(elClaimNumber.Value))
            {
                prevLossISO.ClaimNumber = elClaimNumber.Value;
            }
            else
            {
                elClaimNumber =
                                claim.FindChildElement(ATTR_CLAIM_INVESTID, 
                                                       null);
                if (elClaimNumber != null && 
                    !string.IsNullOrEmpty(elClaimNumber.Value))
                {
                    prevLossISO.ClaimNumber = elClaimNumber.Value;
                }
                else
                {
                    return false;
                }
            }

            // Construct PreviouLossInfoISO ina PreviousInfo(Doc)
            ScaledXML.Element dateOfLossE =
                                claim.FindChildElement(ATTR_LOSS_DT, null);
            ScaledXML.Element timeOfLossE =
                                claim.FindChildElement(ATTR_LOSS_TM, null);

            ISOLossInfoDoc info = prevLossISO.PreviousInfo;
            // Dates are expected as ten characters with year at positions 0 to 3, month at 5 and 6
            // and day at 8 and 9, as in YYYY-MM-DD; the separator characters are not checked, and
            // any other length leaves DateOfLoss unset.
            if (dateOfLossE != null)
            {
                string dateOfLoss = dateOfLossE.Value;
                if (dateOfLoss != null && dateOfLoss.Length == 10)
                {
                    // A four-character LossTime is read as HHMM, so "1430" gives hour 14 and
                    // minute 30, with seconds set to zero and the value saved in DateTime format.
                    if (timeOfLossE != null &&
                        timeOfLossE.Value != null &&
                        timeOfLossE.Value.Length == 4)
                    {
                        string timeOfLoss = timeOfLossE.Value;
                        int year, month, day, hour, min;

                        // If the time has four characters but any of the five parts fails to
                        // parse, DateOfLoss stays unset; there is no fallback to the date alone.
                        if (int.TryParse(dateOfLoss.Substring(0, 4), out year) &&
                            int.TryParse(dateOfLoss.Substring(5, 2), out month) &&
                            int.TryParse(dateOfLoss.Substring(8, 2), out day) &&
                            int.TryParse(timeOfLoss.Substring(0, 2), out hour) &&
                            int.TryParse(timeOfLoss.Substring(2, 2), out min))
                        {
                            info.DateOfLoss = new XWDateTime(year,
                                               month,
                                               day,
                                               hour,
                                               min,
                                               0,
                                               SaveFormat.DateTime);
                        }
                    }
                    else
                    {
                        // Reached when LossTime is missing or not exactly four characters; only
                        // the date is stored.
                        int year, month, day;

                        if (int.TryParse(dateOfLoss.Substring(0, 4), out year) &&
                            int.TryParse(dateOfLoss.Substring(5, 2), out month) &&
                            int.TryParse(dateOfLoss.Substring(8, 2), out day))
                        {
                            info.DateOfLoss = new XWDateTime(year,
                                               month,
                                               day);
                        }
                    }
                }
            }

            ScaledXML.Element desc =
                        claim.FindChildElement(ATTR_LOSS_DESC, null);
            if (desc != null && !string.IsNullOrEmpty(desc.Value))
            {
                info.TOLDesc =desc.Value;
            }

            ScaledXML.Element addr =
                            claim.FindChildElement(ATTR_LOSS_ADDR, null);
            AddressDoc address;
            if (addr != null)
            {
                // The loss location is labelled Property.
                ConvertAddress(addr, "Property", out address);
                info.Address = address;
            }

            // Without a Policy element, no policy fields, insurer or insureds are read, but the
            // record is still appended with its claim number and loss details.
            ScaledXML.Element policy = claim.FindChildElement(ATTR_POLICY, null);
            if (policy != null)
            {
                ScaledXML.Element policyNumE =
                                policy.FindChildElement(ATTR_POLICY_NUM, null);
                if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                {
                    info.PolicyNumber = policyNumE.Value;
                }

                // policyNumE serves from here on as a scratch variable for each child looked up,
                // not only the policy number.
                policyNumE =
                            policy.FindChildElement(ATTR_POLICY_INCEPT_DT, null);
                // Uses the same ten-character date layout and parsing as the loss date; a failed
                // parse leaves the date unset.
                if (policyNumE != null &&
                    policyNumE.Value != null &&
                    policyNumE.Value.Length == 10)
                {
                    string dateIncept = policyNumE.Value;
                    int year, month, day;

                    if (int.TryParse(dateIncept.Substring(0, 4), out year) &&
                        int.TryParse(dateIncept.Substring(5, 2), out month) &&
                        int.TryParse(dateIncept.Substring(8, 2), out day))
                    {
                        info.OriginalInceptionDate = new XWDateTime(year,
                                                                    month,
                                                                    day);
                    }
                }

                policyNumE =
                            policy.FindChildElement(ATTR_POLICY_EXPIRE_DT, null);
                if (policyNumE != null &&
                    policyNumE.Value != null &&
                    policyNumE.Value.Length == 10)
                {
                    string dateExpire = policyNumE.Value;
                    int year, month, day;

                    if (int.TryParse(dateExpire.Substring(0, 4), out year) &&
                        int.TryParse(dateExpire.Substring(5, 2), out month) &&
                        int.TryParse(dateExpire.Substring(8, 2), out day))
                    {
                        info.ExpirationDate = new XWDateTime(year,
                                                             month,
                                                             day);
                    }
                }

                // Amount Info in Policy(Coverage)
                ConvertAmountInfo(policy, true, prevLossISO);

                // Insurer
                ScaledXML.Element insurer =
                                policy.GetFirstChildByTag(ATTR_INSURER);
                if (insurer != null)
                {
                    policyNumE = insurer.FindChildElement(ATTR_INSURER_NAME, null);
                    if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                    {
                        prevLossISO.Insurer.Name = policyNumE.Value;
                    }

                    ScaledXML.Element comp =
                                    insurer.FindChildElement(ATTR_ADDR, null);
                    // The insurer's address is labelled Business.
                    if (comp != null)
                    {
                        AddressDoc insAddress;
                        ConvertAddress(comp, "Business", out insAddress);
                        prevLossISO.Insurer.Address = insAddress;
                    }

                    comp = insurer.FindChildElement(ATTR_COMMUNICATION, null);
                    if (comp != null)
                    {
                        ContactMethodsDoc cms;
                        ConvertPhone(comp, out cms);
                        // Assigned only when at least one phone was converted, so a Communications
                        // element without usable numbers leaves ContactMethods as it was.
                        if (cms.PhoneCount > 0)
                            prevLossISO.Insurer.ContactMethods = cms;
                    }
                }
                // Insureds Info
                insurer = policy.GetFirstChildByTag(ATTR_PARTY);
                while (insurer != null)
                {
                    ISOInsuredDoc insuredISO = new ISOInsuredDoc();

                    // Indiviadl Person
                    ScaledXML.Element comp = insurer.FindChildElement(ATTR_INDIV, null);
                    // An Individual element takes precedence; a Business element is examined only
                    // when no Individual element exists.
                    if (comp != null)
                    {
                        policyNumE = comp.FindChildElement(ATTR_INDIV_GENDER, null);

                        if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                        {
                            insuredISO.Gender = policyNumE.Value;
                        }

                        policyNumE = comp.FindChildElement(ATTR_INDIV_OCCUPATION, null);
                        if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                        {
                            insuredISO.Occupation = policyNumE.Value;
                        }

                        ScaledXML.Element name =
                                        comp.FindChildElement(ATTR_INDIV_NAME,
                                                              null);
                        if (name != null)
                        {
                            string insName = string.Empty;
                            policyNumE = name.FindChildElement(ATTR_INDIV_GIVEN_NAME, null);
                            if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                            {
                                insName = policyNumE.Value;
                            }

                            policyNumE =
                                        name.FindChildElement(ATTR_INDIV_SURNAME,
                                                              null);
                            if (policyNumE != null && !string.IsNullOrEmpty(policyNumE.Value))
                            {
                                // Given name and surname are joined by one space, so "Ann" and
                                // "Lee" give "Ann Lee"; either part alone is used as is.
                                if (insName.Length > 0)
                                    insName += " " + policyNumE.Value;
                                else
                                    insName = policyNumE.Value;
                            }

                            // Name is left untouched when neither part is present.
                            if (insName.Length > 0)
                                insuredISO.Name = insName;
                        }
                    }
                    else
                    {
                        // Business
                        comp = insurer.FindChildElement(ATTR_BUSI, null);
                        if (comp != null)
                        {
                            policyNumE = 
                                    comp.FindChildElement(ATTR_COMPANY_NAME, 
                                                          null);
                            // The company name is taken even when its text is empty, unlike the
                            // individual fields, which require a non-empty value.
                            if (policyNumE != null)
                            {
                                insuredISO.Name = policyNumE.Value;
                            }
                        }
                    }
                    // A Party is kept only when a non-empty name was found; otherwise its address,
                    // phones, coverage amounts and adjuster are not read at all.
                    if (insuredISO.Name.Length != 0)
                    {
                        // Address
                        comp = insurer.FindChildElement(ATTR_ADDR, null);
                        AddressDoc insuredAddress;
                        if (comp != null)
                        {
                            // An insured's address is labelled Home.
                            ConvertAddress(comp, "Home", out insuredAddress);
                            insuredISO.Address = insuredAddress;
                        }

                        // ContactMethod
                        comp = insurer.FindChildElement(ATTR_COMMUNICATION, null);
                        if (comp != null)
                        {
                            ContactMethodsDoc cms;
                            ConvertPhone(comp, out cms);
                            if (cms.PhoneCount > 0)
                                insuredISO.ContactMethods = cms;
                        }

                        // Coverages
                        policyNumE =
                            insurer.FindChildElement(ATTR_INDIV_COVERAGES,
                                                      null);
                        // Only the first Coverage under Coverages is read.
                        if (policyNumE != null)
                        {
                            ScaledXML.Element cov =
                                policyNumE.FindChildElement(ATTR_INDIV_COVERAGE,
                                                            null);
                            if (cov != null)
                            {
                                // Loss Ammount Info
                                policyNumE = cov.FindChildElement(ATTR_LOSS, null);
                                if (policyNumE != null)
                                {
                                    // Loss amounts go into the shared PreviousInfo buckets of the
                                    // record, not onto the insured, so with several parties a
                                    // later party overwrites matching portion and amount pairs
                                    // from an earlier one.
                                    ConvertAmountInfo(policyNumE, false, prevLossISO);
                                }

                                policyNumE = cov.FindChildElement(ATTR_ADJUSTER, null);
                                if (policyNumE != null)
                                {
                                    policyNumE = policyNumE.FindChildElement(ATTR_COMPANY_NAME, null);
                                    if (policyNumE != null &&
                                        !string.IsNullOrEmpty(policyNumE.Value))
                                    {
                                        // Stored on the shared loss info, so the last party with
                                        // an adjuster company name wins.
                                        info.AdjusterCompanyName = policyNumE.Value;
                                    }
                                }
                            }
                        }
                        // Parties are added in document order.
                        prevLossISO.Insureds.Add(insuredISO);
                    }
                    insurer = insurer.GetNextSibByTag(ATTR_PARTY);
                }
            }

            // Appended whenever a claim number was found, even if nothing else was present.
            estDoc.PreviousLossesISO.Add(prevLossISO);
            return true;
        }

        /// <summary>
        /// Mirrors ConvertClaimSearch for an XACTDOCS root, but reason is set only through
        /// GetXactDoc: the loader's message on a load failure, and null in every other case,
        /// including a wrong root, no XACTDOC child or a null buffer.
        /// </summary>
        internal static bool ConvertIxrerio(byte[] contents,
                                        [Core.Sys.NotNullAttribute] Ixrerio.Data.ProjDoc.EstimateDoc estDoc,
                                        ref string reason)
        {
            XactDoc doc;
            bool res = GetXactDoc(contents, out doc, out reason);

            if (res && doc != null)
            {
                ScaledXML.Document dom = doc.GetDOM();
                ScaledXML.Element head = dom.HeadElement;
                // Any other root name is rejected without a message.
                if (head.Name != "XACTDOCS")
                    return false;

                ScaledXML.Element xaDoc =
                    head.GetFirstChildByTag(ATTR_XACTDOC);
                if (xaDoc == null)
                    return false;

                // The whole DOM is passed along so that ConvertOnePrevLoss can copy an element out
                // of it; its result is ignored, so an XACTDOC without ADM or with a COVERAGE_LOSS
                // lacking claimNumber is skipped.
                ConvertOnePrevLoss(dom, xaDoc, estDoc);

                xaDoc = xaDoc.GetNextSibByTag(ATTR_XACTDOC);
                while (xaDoc != null)
                {
                    ConvertOnePrevLoss(dom, xaDoc, estDoc);
                    xaDoc = xaDoc.GetNextSibByTag(ATTR_XACTDOC);
                }
                // True even if every XACTDOC was skipped.
                return true;
            }
            return false;
        }

        /// <summary>
        /// For each SKETCHSTRUCTURE directly under el and each SKETCHLEVEL under it, removes a
        /// SKETCHITEM directly under the level and then one SKETCHITEM under each remaining child
        /// of the level; each RemoveChild call takes out at most one item per parent, and nothing
        /// deeper than those two levels is touched.
        /// </summary>
        private static void RemovbrimeRelItem(ScaledXML.Element el)
        {
            ScaledXML.Element sketchStruct =
                        el.GetFirstChildByTag(ATTR_SKETCH_STRUCT);
            while (sketchStruct != null)
            {
                ScaledXML.Element sketchLevel =
                    sketchStruct.GetFirstChildByTag(ATTR_SKETCH_LEVEL);
                while (sketchLevel != null)
                {
                    ScaledXML.Element sketchItem =
                        sketchLevel.FindChildElement(ATTR_SKETCH_ITEM, null);
                    // The removal comes first, so the walk that follows starts from the level's
                    // remaining children.
                    if (sketchItem != null)
                        sketchLevel.RemoveChild(sketchItem);

                    // Visits the level's children of any tag, not only SKETCHITEM.
                    sketchItem = sketchLevel.FirstChild;
                    while (sketchItem != null)
                    {
                        ScaledXML.Element item =
                            sketchItem.FindChildElement(ATTR_SKETCH_ITEM, null);
                        if (item != null)
                            sketchItem.RemoveChild(item);

                        sketchItem = sketchItem.NextSib;
                    }

                    sketchLevel = sketchLevel.GetNextSibByTag(ATTR_SKETCH_LEVEL);
                }

                sketchStruct = sketchStruct.GetNextSibByTag(ATTR_SKETCH_STRUCT);
            }
        }

        /// <summary>
        /// Returns 0.0 for a null string; otherwise it returns whatever SysConvert.StringToDouble
        /// writes to its out argument.
        /// </summary>
        private static double ConvertStringDouble(string str)
        {
            double v = 0.0;
            if (str != null)
                SysConvert.StringToDouble(str, out v);

            return v;
        }

        /// <summary>
        /// Convert one LordeVex Previous Loss to
        /// </summary>
        /// <param name="doc">The XactDoc that contains the converted PrevLoss</param>
        /// <param name="el">XA converted PrevLoss element</param>
        /// <returns>#true#if the loss is converted successfully,#false#otherwise</returns>
        private static bool ConvertOnePrevLoss(ScaledXML.Document doc,
                                               ScaledXML.Element el,
                                               EstimateDoc estDoc)
        {
            PrevLossXm8Doc prevLoss = new PrevLossXm8Doc();

            // Find <ADM> element
            ScaledXML.Element adm =
                            el.FindChildElement(ATTR_ADM,
                                                null);
            if (adm == null)
                return false;

            // Loss Date
            string dateOfLoss =
                    adm.GetAttributeValue(ATTR_DATE_OF_LOSS);
            if (!string.IsNullOrEmpty(dateOfLoss))
                prevLoss.DateOfLossString = dateOfLoss;

            // Coverage Loss
            ScaledXML.Element covLoss =
                    adm.FindChildElement(ATTR_COVERAGE_LOSS, 
                                         null);
            // When COVERAGE_LOSS is absent, the loss is still kept, with no claim number or
            // coverage info.
            if (covLoss != null)
            {
                string claimNum =
                covLoss.GetAttributeValue(ATTR_COVERAGE_LOSS_CLAIM_NUM);
                // Only a missing attribute rejects the loss; an empty claimNumber is accepted.
                if (claimNum == null)
                    return false;

                prevLoss.ClaimNumber = claimNum;

                // The copy is made by the source document, then absorbed into a new document and
                // set as its head, so the coverage info is assigned from a standalone XactDoc
                // rooted at COVERAGE_LOSS.
                ScaledXML.Element covLossNew = doc.CopyElement(covLoss, true);
                ScaledXML.Document covDoc = new ScaledXML.Document();
                covDoc.AbsorbElement(covLossNew);

                covDoc.HeadElement = covLossNew;
                XactDoc covXADoc = new XactDoc(covDoc);

                prevLoss.CoverageLossInfo.Assign(covXADoc);
            }

            // Gross Estimate and URL
            ScaledXML.Element xaInfo =
                    el.FindChildElement(ATTR_XACTNET_INFO,
                                        null);
            if (xaInfo != null)
            {
                ScaledXML.Element gross =
                    xaInfo.FindChildElement(ATTR_XACTNET_INFO_SUMMARY,
                                            null);
                if (gross != null)
                {
                    string grossEstimate =
                        gross.GetAttributeValue(
                                ATTR_GROSS_ESTIMATE);
                    // Only a missing attribute is skipped; an empty value is still passed to
                    // ConvertStringDouble.
                    if (grossEstimate != null)
                    {
                        prevLoss.GrossEstimate = ConvertStringDouble(grossEstimate);
                    }
                }

                ScaledXML.Element url =
                    xaInfo.FindChildElement(ATTR_XA_URL,
                                            null);
                // The URL is taken only when its text is non-empty.
                if (url != null && !string.IsNullOrEmpty(url.Value))
                {
                    prevLoss.XAURL = url.Value;
                }
            }

            // Sketches Stuff
            ScaledXML.Element sketches =
                            el.FindChildElement(ATTR_SKETCHES,
                                                null);
            if (sketches != null)
            {
                // The SKETCHDOCUMENTS element itself is assigned, and the pruning below goes
                // through the SketchElement property, so it acts on whatever that property
                // returns.
                prevLoss.SketchElement = sketches;

                // Remove the unused Old Sketch Element to save space
                ScaledXML.Element un =
                    prevLoss.SketchElement.GetFirstChildByTag(ATTR_OLD_SKETCH);
                // Each SKETCHDOCUMENT under the container is pruned in turn.
                while (un != null)
                {
                    RemovbrimeRelItem(un);
                    un = un.GetNextSibByTag(ATTR_OLD_SKETCH);
                }
            }
            else
            {
                // The single SKETCHDOCUMENT directly under XACTDOC is used only when no
                // SKETCHDOCUMENTS container exists; it is stored as OldSketchElement and pruned
                // the same way.
                ScaledXML.Element sketch =
                    el.FindChildElement(ATTR_OLD_SKETCH,
                                        null);
                if (sketch != null)
                {
                    prevLoss.OldSketchElement = sketch;
                    RemovbrimeRelItem(prevLoss.OldSketchElement);
                }
            }

            // Appended once the ADM element was found and any COVERAGE_LOSS element had a claim
            // number.
            estDoc.PreviousLossesIxrerio.Add(prevLoss);
            return true;
        }
    }
}
