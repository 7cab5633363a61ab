/*
 * Produces label text for labor efficiency settings and converts between the standard efficiency
 * type and the parameter type. Every GetLabelText overload ends in the one taking a
 * LaborEfficienciesParamType, which chooses between short column text and longer parameter text.
 * Standard types are first collapsed by ConvertStdToParam. The RSR label asks the data provider
 * whether Remodeler is available, so its wording can differ between installations.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Busi
{
    public class LaborEfficienciesParam
    {
        public static string GetLabelText(LaborEfficienciesType type, bool abrevText, IGeneralDataProvider dataProvider)
        {
            // Example: NewConstruction maps to New and gets the new-construction label; any other
            // standard type is labeled as RSR.
            return GetLabelText(ConvertStdToParam(type), abrevText, dataProvider);
        }

        public static string GetLabelText(LaborEfficienciesType type, IGeneralDataProvider dataProvider)
        {
            return GetLabelText(type, false, dataProvider);
        }

        public static string GetLabelText(LaborEfficienciesParamType type, bool abrevText, IGeneralDataProvider dataProvider)
        {
            // Abbreviated text comes from column classes: New reads from
            // LaborEfficienciesTextColumn, while RSR reads from LaborEfficienciesParamTextColumn.
            if (abrevText)
            {
                switch (type)
                {
                    case LaborEfficienciesParamType.RSR:
                        return LaborEfficienciesParamTextColumn.GetRSR(dataProvider);

                    case LaborEfficienciesParamType.New:
                        return LaborEfficienciesTextColumn.NewConstruction;
                }
            }
            else
            {
                switch (type)
                {
                    case LaborEfficienciesParamType.RSR:
                        return LaborEfficienciesParamText.GetRSR(dataProvider);

                    case LaborEfficienciesParamType.New:
                        return LaborEfficienciesParamText.NewConstruction;
                }
            }

            // Reached only for a parameter value other than RSR or New.
            return "";
        }

        public static string GetLabelText(LaborEfficienciesParamType type, IGeneralDataProvider dataProvider)
        {
            return GetLabelText(type, false, dataProvider);
        }

        /// <summary>
        /// Maps NewConstruction to New and every other standard type to RSR, so the conversion cannot be
        /// reversed for other types.
        /// </summary>
        public static LaborEfficienciesParamType ConvertStdToParam(LaborEfficienciesType type)
        {
            if (type == LaborEfficienciesType.NewConstruction)
            {
                return LaborEfficienciesParamType.New;
            }

            return LaborEfficienciesParamType.RSR;
        }

        public static LaborEfficienciesType ConvertParamToStd(LaborEfficienciesParamType type)
        {
            if (type == LaborEfficienciesParamType.New)
            {
                return LaborEfficienciesType.NewConstruction;
            }

            // Every parameter other than New comes back as RSRWithFactor.
            return LaborEfficienciesType.RSRWithFactor;
        }
    }
}
