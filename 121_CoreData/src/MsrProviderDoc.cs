/*
 * Describes one MSR_PROVIDER element whose attributes are read and written through the XactDoc
 * base, with CheckCRC switched on by both constructors. The matching methods test a caller's
 * environment against the provider's restrictions. Required suite IDs and feature flags must all
 * be present. Company types and profiles act as an allow list or a deny list depending on their
 * exclusion flags. An empty list in any of the four places no restriction. Each property reads its
 * attribute again on every access, so list-valued properties re-parse their stored text each time.
 */
using System;

using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MsrProviderDoc : XactDoc
    {
        static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MSR_PROVIDER");
        static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        static readonly XMLTag ATTR_SUITE_IDS = XMLTagStrings.GetTag("suiteIDs");
        static readonly XMLTag ATTR_COMPANY_TYPES = XMLTagStrings.GetTag("companyTypes");
        static readonly XMLTag ATTR_COMPANY_TYPES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("companyTypesAreExclusions");
        static readonly XMLTag ATTR_PROFILES = XMLTagStrings.GetTag("profiles");
        static readonly XMLTag ATTR_PROFILES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("profilesAreExclusions");
        static readonly XMLTag ATTR_FEATURE_FLAGS = XMLTagStrings.GetTag("featureFlags");
        static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
        static readonly XMLTag ATTR_PRIMARY = XMLTagStrings.GetTag("primary");
        static readonly XMLTag ATTR_CRC = XMLTagStrings.GetTag("crc");
        static readonly XMLTag ATTR_ALLOW_NON_ASSIGNMENT = XMLTagStrings.GetTag("allowNonAssignment");
        static readonly XMLTag ATTR_ALLOW_ROOF_REQUEST_LOCATION_CHANGE = XMLTagStrings.GetTag("allowRoofReqLocChange");
        static readonly XMLTag ATTR_ALLOW_AVAIL_CHECK = XMLTagStrings.GetTag("allowAvailCheck");
        static readonly XMLTag ATTR_PROVIDER_ID = XMLTagStrings.GetTag("providerID");

        static readonly XMLTag ATTR_ALLOW_ROOF_REQUEST_IMAGERY = XMLTagStrings.GetTag("allowRoofReqImagery");

        static readonly XMLTag ATTR_PRICING_URL = XMLTagStrings.GetTag("pricingURL");
        static readonly XMLTag ATTR_PRICING_URL2 = XMLTagStrings.GetTag("pricingURL2");
        static readonly XMLTag ATTR_PRICING_TEXT = XMLTagStrings.GetTag("pricingText");

        public MsrProviderDoc()
            : base(TAG_NAME)
        {
            // Both constructors set CheckCRC, so a copy made from a peer also has it switched on.
            CheckCRC = true;
        }

        public MsrProviderDoc(MsrProviderDoc peer)
            : base(peer)
        {
            CheckCRC = true;
        }

        public void Assign(MsrProviderDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Every ID in RequiredSuiteIDs must be in suiteIDs. A null dictionary fails as soon as any
        /// ID is required, while an empty requirement list matches anything, null included.
        /// </summary>
        public bool SuiteIDsMatch([CanBeNull] SysDictionary<int> suiteIDs)
        {
            foreach (int suiteID in RequiredSuiteIDs)
            {
                if (suiteIDs == null || !suiteIDs.Contains(suiteID))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each required flag must name a known feature that is on. An unknown flag name, or a null
        /// features object, fails the match once any flag is required. Flags A and B with only A on
        /// return false.
        /// </summary>
        public bool FeatureFlagsMatch([CanBeNull] TestableFeatures features)
        {
            foreach (string flagName in RequiredFeatureFlags)
            {
                Enums.Feature feature;
                if (!Features.NameToFeature(flagName, out feature) || features == null || !features.FeatureOn(feature))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Contains must differ from CompanyTypesAreExclusions to pass: as an allow list (false)
        /// the type must be listed, and as a deny list (true) it must not be. With types 3 and 5 as
        /// an allow list, type 4 fails and type 5 passes; an empty list passes every type.
        /// </summary>
        public bool CompanyTypeMatches(int companyType)
        {
            IDRefList companyTypes =CompanyTypes;
            if (companyTypes.Count > 0 && companyTypes.Contains(companyType) == CompanyTypesAreExclusions)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// An allow list passes on the first listed profile the caller has, and fails if none
        /// match. A deny list fails on the first listed profile the caller has, and passes
        /// otherwise. A null profiles dictionary counts as having none, so it fails an allow list
        /// and passes a deny list.
        /// </summary>
        public bool ProfilesMatch([CanBeNull] SysDictionary<string> profiles)
        {
            if (Profiles.Length == 0)
            {
                return true;
            }
            foreach (string profile in Profiles)
            {
                bool hasProfile = profiles != null && profiles.Contains(profile);
                if (ProfilesAreExclusions)
                {
                    if (hasProfile)
                    {
                        return false;
                    }
                }
                else if (hasProfile)
                {
                    return true;
                }
            }
            return ProfilesAreExclusions;
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        [NotNull]
        public string ProviderName
        {
            // The SchemaMethod metadata on each getter records the attribute's XML data type and
            // usage; the same pattern repeats on every property below.
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        [NotNull]
        public string ProviderCode
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        [NotNull]
        public bool AllowNonAssignment
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_ALLOW_NON_ASSIGNMENT); }
            set { Write(ATTR_ALLOW_NON_ASSIGNMENT, value); }
        }

        [NotNull]
        public bool AllowRoofReqLocChange
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_ALLOW_ROOF_REQUEST_LOCATION_CHANGE); }
            set { Write(ATTR_ALLOW_ROOF_REQUEST_LOCATION_CHANGE, value); }
        }

        [NotNull]
        public bool AllowAvailCheck
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_ALLOW_AVAIL_CHECK); }
            set { Write(ATTR_ALLOW_AVAIL_CHECK, value); }
        }

        [NotNull]
        public int ProviderID
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadInt(ATTR_PROVIDER_ID); }
            set { Write(ATTR_PROVIDER_ID, value); }
        }

        [NotNull]
        public bool AllowRoofReqImagery
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_ALLOW_ROOF_REQUEST_IMAGERY); }
            set { Write(ATTR_ALLOW_ROOF_REQUEST_IMAGERY, value); }
        }

        [NotNull]
        public IDRefList RequiredSuiteIDs
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadIDRefList(ATTR_SUITE_IDS); }
            set { Write(ATTR_SUITE_IDS, value); }
        }

        [NotNull]
        public string[] RequiredFeatureFlags
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get
            {
                // A missing attribute becomes an empty string, and RemoveEmptyEntries drops
                // blanks, so an empty value yields no flags and A||B yields A and B.
                string str = ReadString(ATTR_FEATURE_FLAGS) ?? string.Empty;
                return str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            }
            // Joins with the same '|' the getter splits on. A null array is stored as an empty
            // string, which reads back as an empty array.
            set { Write(ATTR_FEATURE_FLAGS, value == null ? string.Empty : string.Join("|", value)); }
        }

        [NotNull]
        public IDRefList CompanyTypes
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadIDRefList(ATTR_COMPANY_TYPES); }
            set { Write(ATTR_COMPANY_TYPES, value); }
        }

        [NotNull]
        public bool CompanyTypesAreExclusions
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS); }
            set { Write(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS, value); }
        }

        [NotNull]
        public string[] Profiles
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_enumeration,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get
            {
                // Stored the same way as RequiredFeatureFlags: one pipe-joined attribute, split on
                // read with empty entries removed.
                string str = ReadString(ATTR_PROFILES) ?? string.Empty;
                return str.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            }
            set { Write(ATTR_PROFILES, value == null ? string.Empty : string.Join("|", value)); }
        }

        [NotNull]
        public bool ProfilesAreExclusions
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_PROFILES_ARE_EXCLUSIONS); }
            set { Write(ATTR_PROFILES_ARE_EXCLUSIONS, value); }
        }

        [NotNull]
        public int Order
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadInt(ATTR_ORDER); }
            set { Write(ATTR_ORDER, value); }
        }

        [NotNull]
        public bool IsPrimary
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_PRIMARY); }
            set { Write(ATTR_PRIMARY, value); }
        }

        [NotNull]
        public int Crc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_integer,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadInt(ATTR_CRC); }
            set { Write(ATTR_CRC, value); }
        }

        [NotNull]
        public string PricingURL
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_PRICING_URL); }
            set { Write(ATTR_PRICING_URL, value); }
        }

        [NotNull]
        public string PricingURL2
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                 TypeOfData = TypeOfData.type_string,
                 Use = SchemaUsage.required,
                 RequiresReview = true)]
            get { return ReadString(ATTR_PRICING_URL2); }
            set { Write(ATTR_PRICING_URL2, value); }
        }

        [NotNull]
        public string PricingText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get { return ReadString(ATTR_PRICING_TEXT); }
            set { Write(ATTR_PRICING_TEXT, value); }
        }

        public bool IsPropertyInSight
        {
            // True only when ProviderID equals 1. IsRoofInSight tests for 2, so at most one of the
            // two is true for a given provider.
            get { return ProviderID == 1; }
        }

        public bool IsRoofInSight
        {
            get { return ProviderID == 2; }
        }

    }
}
