/*
 * Supplies the built-in status entries, each pairing a resource label with a color value that
 * StatusIndicatorColor.EnumToColorValue derives from the matching StatusColorEnum member. The
 * first four are static fields, built once when the class is first used, so every caller shares
 * the same CustomStatusDoc instance and sees any change made to it. The four custom entries are
 * properties that build a new CustomStatusDoc on every read, so a caller can rename or recolor its
 * copy without affecting what other callers get.
 */
using Core.Data;
using Ixrerio.Data.Res;

namespace Ixrerio.Data
{
    /// <summary>
    /// Standard status types
    /// </summary>
    public class BasicStatuses
    {
        /// <summary>
        /// This is a shared instance, so a change made through one reference, such as a new label,
        /// shows up for every other reader of this field.
        /// </summary>
        public static CustomStatusDoc ZeroTotalStatus = new CustomStatusDoc
        {
            StatusLabel = RS.EWD2_ZERO_TOTAL,
            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.ZeroTotal)
        };

        public static CustomStatusDoc UncategorizedStatus = new CustomStatusDoc
        {
            StatusLabel = RS.EWD2_UNCATEGORIZED,
            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Uncategorized)
        };

        public static CustomStatusDoc AddlInfoStatus = new CustomStatusDoc
        {
            StatusLabel = RS.EWD2_ADDL_INFO_REQ,
            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.AdditionalInformationRequested)
        };

        public static CustomStatusDoc DistributedStatus = new CustomStatusDoc
        {
            StatusLabel = RS.EWD2_DISTRIBUTRED,
            StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Distributed)
        };

        /// <summary>
        /// Each get runs the initializer again, so two reads return two distinct objects; compare
        /// them by content, not by reference.
        /// </summary>
        public static CustomStatusDoc CustomStatus1
        {
            get
            {
                return new CustomStatusDoc
                {
                    StatusLabel = RS.EWD2_CUSTOM_1,
                    StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom1)
                };
            }
        }

        public static CustomStatusDoc CustomStatus2
        {
            get
            {
                return new CustomStatusDoc
                {
                    StatusLabel = RS.EWD2_CUSTOM_2,
                    StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom2)
                };
            }
        }

        public static CustomStatusDoc CustomStatus3
        {
            get
            {
                return new CustomStatusDoc
                {
                    StatusLabel = RS.EWD2_CUSTOM_3,
                    StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom3)
                };
            }
        }

        public static CustomStatusDoc CustomStatus4
        {
            get
            {
                return new CustomStatusDoc
                {
                    StatusLabel = RS.EWD2_CUSTOM_4,
                    StatusColorBytes = StatusIndicatorColor.EnumToColorValue(StatusColorEnum.Custom4)
                };
            }
        }
    }
}
