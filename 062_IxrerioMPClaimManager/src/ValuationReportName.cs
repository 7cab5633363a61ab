using Jalterel.Core.Project;

namespace Ixrerio.MP.ClaimManager
{
#if false // No caller; the contents valuation types it names are in no version of Jalterel.Core.Project's ValuationType.
    internal class ValuationReportName
    {
        internal static string FromValuationType(ValuationType valuationType)
        {
            // Maps each valuation type to its report name; any type not listed here, including
            // ones added later, falls back to the generic report name.
            switch (valuationType)
            {
                case ValuationType.Commercial:
                    return "XV_COMM_REPORT";
                case ValuationType.Agricultural:
                    return "XV_AGR_REPORT";
                case ValuationType.ContentsByWaterInventory:
                    return "XV_CBWI_REPORT";
                case ValuationType.ContentsByAllLineItem:
                    return "XV_CAB_REPORT";
                case ValuationType.ContentsByManual:
                    return "XV_MAN_REPORT";
                default:
                    return "XV_REPORT";
            }
        }
    }
#endif
}
