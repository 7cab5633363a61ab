/*
 * Supplies the longer, localized parameter labels. The RSR label switches to a different resource
 * string when the data provider reports Remodeler as available, and it asks the provider again on
 * each call.
 */
using Jalterel.Core.ResourceStrings.Data;

namespace Jalterel.Core.Project.Busi
{
    public class LaborEfficienciesParamText
    {
        public static string GetRSR(IGeneralDataProvider dataProvider)
        {
            if (dataProvider.IsAvailable(AvailableEnum.Remodeler))
            {
                return RS.LBR_EFF_REM_PRM_TXT;
            }

            return RS.LBR_EFF_RSR_PRM_TXT;
        }

        public static string NewConstruction
        {
            get { return RS.LBR_EFF_NC_PRM_TXT; }
        }
    }
}
