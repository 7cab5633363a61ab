/*
 * Supplies short column labels for the standard labor efficiency types, picking resource strings
 * by which features the data provider reports as available.
 */
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.Busi
{
    public class LaborEfficienciesTextColumn
    {
        public static string GetRSRWithFactor(IGeneralDataProvider dataProvider)
        {
            // Remodeler is checked before BSC, so the Remodeler text wins when both are available.
            // With neither, the RSR parameter column text is used.
            if (dataProvider.IsAvailable(AvailableEnum.Remodeler))
            {
                return RS.LBR_EFF_REM_FAC_COL;
            }
            else if (dataProvider.IsAvailable(AvailableEnum.BSC))
            {
                return RS.LBR_EFF_RSR_FAC_COL;
            }

            return RS.LBR_EFF_RSR_PRM_COL;
        }

        public static string GetRSRWithBreakout(IGeneralDataProvider dataProvider)
        {
            // Only Remodeler changes this label; BSC has no effect here.
            if (dataProvider.IsAvailable(AvailableEnum.Remodeler))
            {
                return RS.LBR_EFF_REM_BRK_COL_REMODEL;
            }

            return RS.LBR_EFF_REM_BRK_COL;
        }

        public static string NewConstruction
        {
            get { return RS.LBR_EFF_NC_COL; }
        }
    }
}
