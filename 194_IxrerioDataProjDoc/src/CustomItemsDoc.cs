/*
 * Wraps one CUSTOM_ITEMS XML element as a typed document. Each property maps to a single XML
 * attribute through the base ReadString, ReadBool, ReadDateTime and Write helpers, so the object
 * keeps no fields of its own. The element is also a container of CustomItemDoc children, which
 * GetCompanies walks in document order. Enum-typed properties are stored as member names and
 * parsed back case-insensitively, with a fixed default when the attribute is empty. The helper
 * methods turn stored values into display text using RS resource strings, the free-text
 * OtherCompletedBy value and the shared AddressDoc formatter.
 */
using System.Collections.Generic;

using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjDoc {
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CustomItemsDoc : XactDocContainer<CustomItemDoc> {
        /// <summary>
        /// Element tag passed to the constructors and returned by EleTag. The ATTR_ tags below are
        /// the attribute names used by the matching properties, each resolved once through
        /// XMLTagStrings.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_ITEMS");
        internal static readonly XMLTag ATTR_CAT_CODE = XMLTagStrings.GetTag("catCode");
        internal static readonly XMLTag ATTR_EXPRESS = XMLTagStrings.GetTag("express");
        internal static readonly XMLTag ATTR_TODAY_DATE = XMLTagStrings.GetTag("todayDate");
        internal static readonly XMLTag ATTR_INV_TO_INSURANCE = XMLTagStrings.GetTag("invToInsurance");
        internal static readonly XMLTag ATTR_INV_TO_THIRD_PARTY = XMLTagStrings.GetTag("invToThirdParty");
        internal static readonly XMLTag ATTR_DATE_OF_LOSS = XMLTagStrings.GetTag("dateOfLoss");
        internal static readonly XMLTag ATTR_INSURED_NAME = XMLTagStrings.GetTag("insuredName");
        internal static readonly XMLTag ATTR_CLAIM_NUMBER = XMLTagStrings.GetTag("claimNum");
        internal static readonly XMLTag ATTR_INSURANCE_COMPANY = XMLTagStrings.GetTag("insCompany");
        internal static readonly XMLTag ATTR_LOCATION_TYPE = XMLTagStrings.GetTag("locationType");
        internal static readonly XMLTag ATTR_CLAIM_TYPE = XMLTagStrings.GetTag("claimType");
        internal static readonly XMLTag ATTR_CLAIM_OFFICE = XMLTagStrings.GetTag("claimOffice");
        internal static readonly XMLTag ATTR_COMPLETED_BY = XMLTagStrings.GetTag("completedBy");
        internal static readonly XMLTag ATTR_OTHER_COMPLETED_BY = XMLTagStrings.GetTag("otherCompletedBy");
        internal static readonly XMLTag ATTR_CITY = XMLTagStrings.GetTag("city");
        internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("state");
        internal static readonly XMLTag ATTR_ZIP = XMLTagStrings.GetTag("zip");
        internal static readonly XMLTag ATTR_ADJUSTER = XMLTagStrings.GetTag("adjuster");
        internal static readonly XMLTag ATTR_ADJ_PHONE = XMLTagStrings.GetTag("adjPhone");
        internal static readonly XMLTag ATTR_ADJ_FAX = XMLTagStrings.GetTag("adjFax");
        internal static readonly XMLTag ATTR_ADJ_EMAIL = XMLTagStrings.GetTag("adjEmail");
        internal static readonly XMLTag ATTR_3RD_PARTY = XMLTagStrings.GetTag("thirdParty");
        internal static readonly XMLTag ATTR_3RD_PARTY_COMPANY = XMLTagStrings.GetTag("thirdPartyCompany");
        internal static readonly XMLTag ATTR_3RD_PHONE = XMLTagStrings.GetTag("thirdPartyPhone");
        internal static readonly XMLTag ATTR_3RD_FAX = XMLTagStrings.GetTag("thirdPartyFax");
        internal static readonly XMLTag ATTR_3RD_EMAIL = XMLTagStrings.GetTag("thirdPartyEmail");
      /// <summary>
      /// Tag for the ServerOwned flag. Changing its string changes which attribute is read and
      /// written, not only a label.
      /// </summary>
      internal static readonly XMLTag ATTR_SERVER_OWNED = XMLTagStrings.GetTag("serverOwned");

        /// <summary>
        /// Creates a CUSTOM_ITEMS element with no parent, giving the base class the same tag that
        /// EleTag reports.
        /// </summary>
        public CustomItemsDoc() : base(TAG_NAME) {
        }

        /// <summary>
        /// Builds a new wrapper from an existing CustomItemsDoc through the base peer constructor,
        /// which decides what the two share.
        /// </summary>
        public CustomItemsDoc(CustomItemsDoc peer)
            : base(peer) {
        }

        public CustomItemsDoc(XactDoc parent)
            : base(parent, TAG_NAME) {
        }

        /// <summary>
        /// Reports the element tag to the base class. It is excluded from schema generation because
        /// it is not a stored attribute.
        /// </summary>
        protected override XMLTag EleTag {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return TAG_NAME; }
        }

        // --- ATTRIBUTES ---

        #region ATTRIBUTES

        public string CatCode {
            // Every attribute property follows this pattern: the getter reads the named attribute
            // and the setter writes it back. The SchemaMethod attribute on the getter describes
            // the attribute's type and optional use for schema generation.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_CAT_CODE); }
            set { Write(ATTR_CAT_CODE, value); }
        }

        public bool Express {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_EXPRESS); }
            set { Write(ATTR_EXPRESS, value); }
        }

        public XWDateTime TodaysDate {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_TODAY_DATE); }
            set { Write(ATTR_TODAY_DATE, value); }
        }

        /// <summary>
        /// Tells callers whether invToInsurance is present at all, which the bool from
        /// InvoiceToInsurance cannot show. It is kept out of the schema because it describes the
        /// attribute rather than storing one.
        /// </summary>
        public bool InvoiceToInsuranceAttrExists {
            [SchemaMethod(ExcludeFromSchema = true)]
            get { return AttributeExists(ATTR_INV_TO_INSURANCE); }
        }
        
        public bool InvoiceToInsurance {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INV_TO_INSURANCE); }
            // This is the only setter here that uses WriteEmptyIsSig instead of Write. It is also
            // the only flag with a matching existence check, InvoiceToInsuranceAttrExists.
            set { WriteEmptyIsSig(ATTR_INV_TO_INSURANCE, value); }
        }

        public bool InvoiceToThirdParty {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadBool(ATTR_INV_TO_THIRD_PARTY); }
            set { Write(ATTR_INV_TO_THIRD_PARTY, value); }
        }

        public XWDateTime DateOfLoss {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_date, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadDateTime(ATTR_DATE_OF_LOSS); }
            set { Write(ATTR_DATE_OF_LOSS, value); }
        }
        
        public string InsuredName {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_INSURED_NAME); }
            set { Write(ATTR_INSURED_NAME, value); }
        }

        public string ClaimNumber {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_CLAIM_NUMBER); }
            set { Write(ATTR_CLAIM_NUMBER, value); }
        }

        public string InsuranceCompany {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_INSURANCE_COMPANY); }
            set { Write(ATTR_INSURANCE_COMPANY, value); }
        }

        public LANNERALocationType LocationType {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // An empty attribute yields Residential. Otherwise the text is parsed
                // case-insensitively, so any casing of a member name maps to that member.
                // Enum.Parse throws for text that is not a member name.
                string str = ReadString(ATTR_LOCATION_TYPE);
                if (str.Length == 0) return LANNERALocationType.Residential;
                return (LANNERALocationType)System.Enum.Parse(typeof(LANNERALocationType), str, true);
            }
            set {
                // Stores the member name rather than its number, which is the form the getter
                // parses back.
                Write(ATTR_LOCATION_TYPE, System.Enum.GetName(typeof(LANNERALocationType), value));
            }
        }

        public LANNERAClaimType ClaimType {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // Uses the same scheme as LocationType, but an empty attribute defaults to Cat,
                // which GetClaimTypeDesc then describes.
                string str = ReadString(ATTR_CLAIM_TYPE);
                if (str.Length == 0) return LANNERAClaimType.Cat;
                return (LANNERAClaimType)System.Enum.Parse(typeof(LANNERAClaimType), str, true);
            }
            set {
                Write(ATTR_CLAIM_TYPE, System.Enum.GetName(typeof(LANNERAClaimType), value));
            }
        }

        public LANNERACompletedBy CompletedBy {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_enumeration, Use = SchemaUsage.optional, RequiresReview = true)]
            get {
                // An empty attribute defaults to Adjuster. When the value is Other,
                // GetCompletedByDesc shows OtherCompletedBy instead of a resource string.
                string str = ReadString(ATTR_COMPLETED_BY);
                if (str.Length == 0) return LANNERACompletedBy.Adjuster;
                return (LANNERACompletedBy)System.Enum.Parse(typeof(LANNERACompletedBy), str, true);
            }
            set {
                Write(ATTR_COMPLETED_BY, System.Enum.GetName(typeof(LANNERACompletedBy), value));
            }
        }

        public string OtherCompletedBy {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_OTHER_COMPLETED_BY); }
            set { Write(ATTR_OTHER_COMPLETED_BY, value); }
        }        

        /// <summary>
        /// City, State and Zip are stored as separate attributes and are only combined for display
        /// by GetCityStateZip.
        /// </summary>
        public string City {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_CITY); }
            set { Write(ATTR_CITY, value); }
        }

        public string State {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_STATE); }
            set { Write(ATTR_STATE, value); }
        }

        public string Zip {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ZIP); }
            set { Write(ATTR_ZIP, value); }
        }
        
        public string Adjuster {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ADJUSTER); }
            set { Write(ATTR_ADJUSTER, value); }
        }

        public string AdjusterPhone {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ADJ_PHONE); }
            set { Write(ATTR_ADJ_PHONE, value); }
        }

        public string AdjusterFax {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ADJ_FAX); }
            set { Write(ATTR_ADJ_FAX, value); }
        }

        public string AdjusterEmail {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_ADJ_EMAIL); }
            set { Write(ATTR_ADJ_EMAIL, value); }
        }

        public string ThirdParty {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_3RD_PARTY); }
            set { Write(ATTR_3RD_PARTY, value); }
        }

        public string ThirdPartyCompany {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_3RD_PARTY_COMPANY); }
            set { Write(ATTR_3RD_PARTY_COMPANY, value); }
        }

        public string ThirdPartyPhone {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_3RD_PHONE); }
            set { Write(ATTR_3RD_PHONE, value); }
        }

        public string ThirdPartyFax {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_3RD_FAX); }
            set { Write(ATTR_3RD_FAX, value); }
        }

        public string ThirdPartyEmail {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_3RD_EMAIL); }
            set { Write(ATTR_3RD_EMAIL, value); }
        }

        public string ClaimOffice {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_CLAIM_OFFICE); }
            set { Write(ATTR_CLAIM_OFFICE, value); }
        }

        public bool ServerOwned {
          [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
          get { return ReadBool(ATTR_SERVER_OWNED); }
          set { Write(ATTR_SERVER_OWNED, value); }
        }
        #endregion // ATTRIBUTES

        // --- FUNCTIONS ---

        #region FUNCTIONS

        public List<string> GetCompanies() {
          // Collects the distinct Company values of the CustomItemDoc children in first-seen
          // order. List.Contains compares exactly and case-sensitively, and the scan is quadratic
          // in the child count. Example: children with companies A, B, A give [A, B], and no
          // children give an empty list.
          var companies = new List<string>();

          foreach (CustomItemDoc doc in this) {
            if (!companies.Contains(doc.Company)) {
              companies.Add(doc.Company);
            }
          }
          return companies;
        }

        /// <summary>
        /// Describes the stored ClaimType by delegating to the static overload, so callers holding
        /// only an enum value get the same text.
        /// </summary>
        public string GetClaimTypeDesc(string profileCode) {
            return GetClaimTypeDesc(ClaimType, profileCode);
        }
        /// <summary>
        /// Maps a claim type to its resource string. Only Cat depends on profileCode, and any enum
        /// value without a case returns an empty string.
        /// </summary>
        public static string GetClaimTypeDesc(LANNERAClaimType claimType, string profileCode) {
            switch (claimType) {
                case LANNERAClaimType.Cat:
                    // Uses an exact, case-sensitive comparison. Profile code "2T" selects the
                    // services wording, and any other code, including null or empty, gets the
                    // plain Cat text.
                    return (profileCode == "2T") ? RS.LANNERA_CLAIM_TYPE_CAT_SERVICES : RS.LANNERA_CLAIM_TYPE_CAT;
                case LANNERAClaimType.Fire:
                    return RS.LANNERA_CLAIM_TYPE_FIRE;
                case LANNERAClaimType.Other:
                    return RS.OTHER;
                case LANNERAClaimType.Water:
                    return RS.LANNERA_CLAIM_TYPE_WATER;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds display text for CompletedBy: fixed resource strings for Adjuster and ThirdParty,
        /// the stored free text for Other, and an empty string for any other value.
        /// </summary>
        public string GetCompletedByDesc() {
            switch (CompletedBy) {
                case LANNERACompletedBy.Adjuster:
                    return RS.LANNERA_ADJUSTER;
                case LANNERACompletedBy.ThirdParty:
                    return RS.LANNERA_THIRD_PARTY;
                case LANNERACompletedBy.Other:
                    // Returns the free-text attribute unchanged, so an empty OtherCompletedBy
                    // gives an empty description.
                    return OtherCompletedBy;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Combines the three separate attributes into one line through AddressDoc's North American
        /// formatter. No formatting happens in this class.
        /// </summary>
        public string GetCityStateZip() {
            return AddressDoc.FormatCityStatePostalNorthAmerica(City, State, Zip);
        }
        #endregion // FUNCTIONS
    }

}
