/*
 * Declares enumerations for property data. Two enums for balcony and room features sit inside a
 * static class, and enums for story profiles, quality grades, country and roof coverings are
 * declared directly in the namespace.
 */
using Ixrerio.Data.XVRes; // For RM

namespace Ixrerio.Data.XV {
    public static class Enumerations {

        public enum BalconyFeatures {
            Material,
            Staircases,
            Size,
            Railing,
            BuiltInBenches,
            Other
        }

        public enum RoomFeatureTypes {
            CrownMoldings,
            DecorativeBeams,
            CofferedCeilings,
            VaultedCeilings,
            TwoStoryCeilings,
            JettedTubs
        };
    };

    /// <summary>
    /// Members take implicit values in order, so PROFILE_COUNT is 10, the number of tags before it;
    /// adding a tag above it changes that count.
    /// </summary>
    public enum PROFILE_TAG_INDICES {
        PROFILE_TAG_1_STORY,
        PROFILE_TAG_1_5_STORY,
        PROFILE_TAG_2_STORY,
        PROFILE_TAG_2_5_STORY,
        PROFILE_TAG_3_STORY,
        PROFILE_TAG_BI_LEVEL,
        PROFILE_TAG_SPLIT_LEVEL,
        PROFILE_TAG_FOUR_LEVEL_SPLIT,
        PROFILE_TAG_3_5_STORY,
        PROFILE_TAG_4_STORY,
        PROFILE_COUNT
    };

    /// <summary>
    /// OVERALL_QUALITY_UNKOWN is 0, the default for an unset field, and OVERALL_QUALITY_COUNT is 6.
    /// </summary>
    public enum OVERALL_QUALITY {
        OVERALL_QUALITY_UNKOWN,
        OVERALL_QUALITY_ECONOMY,
        OVERALL_QUALITY_STANDARD,
        OVERALL_QUALITY_ABOVE_AVERAGE,
        OVERALL_QUALITY_CUSTOM,
        OVERALL_QUALITY_PREMIUM,
        OVERALL_QUALITY_COUNT
    };

    public enum XVCountryCode { USA, Canada };

    public enum RoofCoveringsBeforeYearBuiltCutoff {
        MetalCopperShingle, WoodShinglesOrShakes, Slate
    }
}
