/*
 * Supplies the short column labels for the labor efficiency parameter types. As with the longer
 * labels, the RSR text depends on whether Remodeler is available, checked through the data
 * provider on every call.
 */
namespace Jalterel.Core.Project.Busi
{
    public class LaborEfficienciesParamTextColumn
    {
        public static string GetRSR(IGeneralDataProvider dataProvider)
        {
            if (dataProvider.IsAvailable(AvailableEnum.Remodeler))
            {
                return Jalterel.Core.ResourceStrings.Data.RS.LBR_EFF_REM_PRM_COL;
            }

            return Jalterel.Core.ResourceStrings.Data.RS.LBR_EFF_RSR_PRM_COL;
        }

        public static string NewConstruction
        {
            get { return Jalterel.Core.ResourceStrings.Data.RS.LBR_EFF_NC_PRM_COL; }
        }
    }
}
