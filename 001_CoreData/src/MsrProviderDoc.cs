/*
 * Reads one provider entry from an MSR_PROVIDER element and tests whether it applies in a given
 * context. Four match methods each check one condition: required suite IDs, required feature
 * flags, company type and profiles. Each call reads its lists fresh from the attributes. Lists
 * kept in a single attribute are split on '|' with empty pieces dropped, so a missing attribute
 * yields an empty array. The remaining properties expose name, code, order and the primary flag as
 * read-only values.
 */
using System;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Core.Data.Enums;

namespace Core.Data
{
	#region MsrProviderDoc

    [ClassCertified(NoMonetaryCalculations=true)]
    public class MsrProviderDoc : XactDoc
	{
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("MSR_PROVIDER");
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        private static readonly XMLTag ATTR_SUITE_IDS = XMLTagStrings.GetTag("suiteIDs");
        private static readonly XMLTag ATTR_COMPANY_TYPES = XMLTagStrings.GetTag("companyTypes");
        private static readonly XMLTag ATTR_COMPANY_TYPES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("companyTypesAreExclusions");
        private static readonly XMLTag ATTR_PROFILES = XMLTagStrings.GetTag("profiles");
        private static readonly XMLTag ATTR_PROFILES_ARE_EXCLUSIONS = XMLTagStrings.GetTag("profilesAreExclusions");
        private static readonly XMLTag ATTR_FEATURE_FLAGS = XMLTagStrings.GetTag("featureFlags");
        private static readonly XMLTag ATTR_ORDER = XMLTagStrings.GetTag("order");
        private static readonly XMLTag ATTR_PRIMARY = XMLTagStrings.GetTag("primary");

        // Unsupported attributes from previous MSRs (some of which are still used by other RTs and thus can't be removed entirely)
        private static readonly XMLTag ATTR_CRC = XMLTagStrings.GetTag("crc");
        private static readonly XMLTag ATTR_ALLOW_NON_ASSIGNMENT = XMLTagStrings.GetTag("allowNonAssignment");
        private static readonly XMLTag ATTR_ALLOW_ROOF_REQUEST_LOCATION_CHANGE = XMLTagStrings.GetTag("allowRoofReqLocChange");
        private static readonly XMLTag ATTR_ALLOW_AVAIL_CHECK = XMLTagStrings.GetTag("allowAvailCheck");
        private static readonly XMLTag ATTR_PROVIDER_ID = XMLTagStrings.GetTag("providerID");
        private static readonly XMLTag ATTR_ALLOW_ROOF_REQUEST_IMAGERY = XMLTagStrings.GetTag("allowRoofReqImagery");
        private static readonly XMLTag ATTR_PRICING_URL = XMLTagStrings.GetTag("pricingURL");
        private static readonly XMLTag ATTR_PRICING_URL2 = XMLTagStrings.GetTag("pricingURL2");
        private static readonly XMLTag ATTR_PRICING_TEXT = XMLTagStrings.GetTag("pricingText");
		
		public MsrProviderDoc() : base( TAG_NAME )
		{
            // Every provider document created here has CheckCRC switched on; what that does is
            // handled by the XactDoc base.
            CheckCRC = true;
		}
		
		#region XactDoc Overrides
		
        /// <summary>
        /// Determine if the required suite IDs are a subset (or equal to) the available
        /// suite IDs
        /// </summary>
        public bool SuiteIDsMatch([CanBeNull] SysDictionary<int> suiteIDs)
        {
            // Every required ID must be present in suiteIDs. An empty requirement list passes even
            // when suiteIDs is null, but any requirement fails against null. Example: required {3,
            // 7} against available {3, 5, 7} passes, while against {3, 5} it fails on 7.
            foreach (int id in RequiredSuiteIDs)
            {
                if (suiteIDs == null || !suiteIDs.Contains(id))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determine if the required feature flags are a subset (or equal to) the available
        /// feature flags
        /// </summary>
        public bool FeatureFlagsMatch([CanBeNull] TestableFeatures features)
        {
            // A flag fails if its name does not resolve to a known Feature, if no feature set was
            // given, or if that feature is off. With no required flags the loop never runs and the
            // result is true, even for a null argument.
            foreach (string featureName in RequiredFeatureFlags)
            {
                Feature feature;
                if (!Features.NameToFeature(featureName, out feature) || features == null || !features.FeatureOn(feature))
                {
                    return false;
                }
            }
            return true;
        }

        public bool CompanyTypeMatches(int companyType)
        {
            // The list is read once into a local so that the count check and the lookup work on
            // the same parsed value.
            IDRefList companyTypes = CompanyTypes;
            // An empty list lets every company type through. Otherwise Contains is compared with
            // the exclusion flag, and equality means failure. Example: list {2, 4} with exclusions
            // false. Type 4 gives true != false, so it matches. Type 5 gives false == false, so it
            // fails. With exclusions true the outcomes swap.
            if (companyTypes.Count != 0 && (companyTypes.Contains(companyType) == CompanyTypesAreExclusions))
            {
                return false;
            }

            return true;
        }

        public bool ProfilesMatch([CanBeNull] SysDictionary<string> profiles)
        {
            // No listed profiles means no restriction, whatever is passed in.
            if (Profiles.Length == 0)
            {
                return true;
            }

            // In exclusion mode the first listed profile that is present fails the check; in
            // inclusion mode the first present one passes it. Leaving the loop means none were
            // present, which passes exclusions and fails inclusions. A null profiles argument
            // matches nothing, so it passes exclusions and fails inclusions.
            foreach (string profile in Profiles)
            {
                bool profileMatches = profiles != null && profiles.Contains(profile);
                if (ProfilesAreExclusions)
                {
                    if (profileMatches)  return false;
                }
                else 
                {
                    if (profileMatches) return true;
                }
            }

            return ProfilesAreExclusions;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// The display name used when setting up these properties.
        /// </summary>
        [NotNull]
        public string ProviderName
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
        }

        /// <summary>
        /// The unique and persistent identifier for a particular provider.
        /// </summary>
        [NotNull]
        public string ProviderCode
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.String, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadString(ATTR_CODE); }
        }

        /// <summary>
        /// The list of data suite IDs (MSR taxonomy id) that are required for these properties to apply.
        /// </summary>
        [NotNull]
        public IDRefList RequiredSuiteIDs
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.List, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadIDRefList(ATTR_SUITE_IDS); }
        }

        /// <summary>
        /// The list of feature flag names required for these properties to apply.
        /// </summary>
        [NotNull]
        public string[] RequiredFeatureFlags
        {
            // Stored as one pipe-separated string: "a||b" gives ["a", "b"]. The null coalescing
            // turns a missing value into an empty array instead of a failed Split.
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.List, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return (ReadString(ATTR_FEATURE_FLAGS) ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        [NotNull]
        public IDRefList CompanyTypes
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.List, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadIDRefList(ATTR_COMPANY_TYPES); }
        }

        /// <summary>
        /// Selects how CompanyTypeMatches reads CompanyTypes: true rejects the listed types, false
        /// accepts only them.
        /// </summary>
        [NotNull]
        public bool CompanyTypesAreExclusions
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_COMPANY_TYPES_ARE_EXCLUSIONS); }
        }

        [NotNull]
        public string[] Profiles
        {
            // Same pipe-separated format as RequiredFeatureFlags; the result drives ProfilesMatch.
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.List, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return (ReadString(ATTR_PROFILES) ?? string.Empty).Split(new [] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        /// <summary>
        /// Selects how ProfilesMatch treats a present profile: true makes it a rejection, false
        /// makes it an acceptance.
        /// </summary>
        [NotNull]
        public bool ProfilesAreExclusions
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_PROFILES_ARE_EXCLUSIONS); }
        }

        /// <summary>
        /// The zero-based order that this should be show in, as compared to other RTs properties.
        /// </summary>
        [NotNull]
        public int Order
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.Int, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadInt(ATTR_ORDER); }
        }

        /// <summary>
        /// Indicates whether this is the primary MSR data service.
        /// </summary>
        [NotNull]
        public bool IsPrimary
        {
            [SchemaMethod(SchemaType = SchemaType.ClientAndServer, TypeOfData = TypeOfData.Bool, Use = SchemaUsage.Required,
                RequiresReview = true)]
            get { return ReadBool(ATTR_PRIMARY); }
        }

		#endregion
	}

	#endregion
}
