/*
 * Maps the four request type values to localized resource strings for display and back again,
 * using the resource text itself as the lookup key.
 */
namespace Ixrerio.Busi.DataTransfer
{
    using Ixrerio.Data.Res;
    using Core.Sys;

    public class XfrEnumConversions
    {
        [NotNull]
        public static string XfrPLRequestTypeToDisplay(XfrPLRequestType type)
        {
            switch (type)
            {
                case XfrPLRequestType.FendanexCurrent:
                    return RS.PL_REQUEST_TYPE_FENDANEX_CURRENT;
                case XfrPLRequestType.FendanexOld:
                    return RS.PL_REQUEST_TYPE_FENDANEX_OLD;
                case XfrPLRequestType.FendanexByName:
                    return RS.PL_REQUEST_TYPE_FENDANEX_BY_NAME;
                case XfrPLRequestType.ProfileByName:
                    return RS.PL_REQUEST_TYPE_PROFILE_BY_NAME;
                default:
                    // Any value outside the four named cases, such as an integer cast to the enum,
                    // falls back to the first case's text, which FromDisplay also uses as its
                    // default.
                    return RS.PL_REQUEST_TYPE_FENDANEX_CURRENT;
            }
        }

        /// <summary>
        /// Matches exact, case-sensitive resource text; null, empty or unmatched text maps to
        /// FendanexCurrent, so the two methods round-trip only for the four known values.
        /// </summary>
        public static XfrPLRequestType XfrPLRequestTypeFromDisplay([CanBeNull] string displayText)
        {
            if (!string.IsNullOrEmpty(displayText))
            {
                // Checks run in this order, so if two resources ever hold identical text, the
                // earlier enum value wins.
                if (displayText == RS.PL_REQUEST_TYPE_FENDANEX_CURRENT)
                {
                    return XfrPLRequestType.FendanexCurrent;
                }

                if (displayText == RS.PL_REQUEST_TYPE_FENDANEX_OLD)
                {
                    return XfrPLRequestType.FendanexOld;
                }

                if (displayText == RS.PL_REQUEST_TYPE_FENDANEX_BY_NAME)
                {
                    return XfrPLRequestType.FendanexByName;
                }

                if (displayText == RS.PL_REQUEST_TYPE_PROFILE_BY_NAME)
                {
                    return XfrPLRequestType.ProfileByName;
                }
            }

            return XfrPLRequestType.FendanexCurrent;
        }
    }
}
