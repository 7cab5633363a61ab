namespace Sketch.Busi
{
    using Core.Data; 
    using Core.Sys;

    using Sketch.Interface;

    public partial class SktFeatureCount
    {
        /// <summary>
        /// The usage counter of a sketch feature. The tree holds no table from MESSAGE_ID to
        /// Xm8Features, and the features counted through here (the DXF and XAML saves of the
        /// export dialog) have no counter of their own, so each maps to NotFound (-2) and the
        /// callers' -2 check ignores the call.
        /// </summary>
        private static UsageCounts.Xm8Features GetXm8FeatureID(MESSAGE_ID feature)
        {
            return UsageCounts.Xm8Features.NotFound;
        }

        public static void IncrementUsageCount(MESSAGE_ID feature)
        {
            UsageCounts.Xm8Features mappedSet = GetXm8FeatureID(feature);
            // A mapping of -2 means the feature has no usage counter, and the call is ignored.
            if ( (int) mappedSet ==  -2)
            {
                return;
            }
            UsageCounts.Current.IncrementUsage(mappedSet);

        }

        public static void IncrementUsageCount(MESSAGE_ID feature, string profileCode)
        {
            UsageCounts.Xm8Features mappedSet = GetXm8FeatureID(feature);
            if (mappedSet == (Core.Data.UsageCounts.Xm8Features) (-2) )
            {
                return;
            }
            UsageCounts.Current.IncrementUsage(mappedSet, profileCode);
        }

        public static bool GetUsageCount(MESSAGE_ID feature, string profileCode, out long value)
        {
            UsageCounts.Xm8Features mappedSet = GetXm8FeatureID(feature);
            if (mappedSet == (Core.Data.UsageCounts.Xm8Features)(-2))
            {
                // For an unmapped feature, value is set to -1 and false is returned, so a caller
                // cannot mistake it for a count of zero.
                value = -1;
                return false;
            }
            value = UsageCounts.Current.UsageCount(mappedSet, profileCode); // profile codes are 3 chars and are different for Trial than free
            return true;
        }

        public static bool GetUsageCount(MESSAGE_ID feature,  out long value)
        {
            UsageCounts.Xm8Features mappedSet = GetXm8FeatureID(feature);
            if (mappedSet == (Core.Data.UsageCounts.Xm8Features)(-2))
            {
                value = -1;
                return false;
            }
            value = UsageCounts.Current.UsageCount(mappedSet); // profile codes are 3 chars and are different for Trial than free 
            return true;
        }
      
    }
}
