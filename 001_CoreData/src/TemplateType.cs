/*
 * Supplies the lookup list that ties each template type value to a short stored code and a
 * localized display string. It also gives a rule for how reports of a type are generated. The list
 * is built on first read and kept in an instance field, so separate TemplateType instances each
 * build their own. The report rule is static and does not use the list, yet it singles out the two
 * print entries whose codes end in "PDFM".
 */
using Core.Data.Res;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;

namespace Core.Data
{
    public class TemplateType
    {
        /// <summary>
        /// Null until TemplateTypeList is first read; afterwards holds the cached list.
        /// </summary>
        EnumDbUIList<TemplateTypeEnum> _templateTypeList;

        public EnumDbUIList<TemplateTypeEnum> TemplateTypeList
        {
            get
            {
                // Built with the ?? pattern, so later reads return the same list. Unknown is
                // passed ahead of the entries, and each entry pairs an enum value, a code and a
                // resource string. Each small-device code is its base code plus "S", as in "1R00"
                // and "1R00S" or "N" and "NS". The two print variants are their base code plus
                // "PDFM", as in "1FA1PDFM" and "1MA1PDFM". Those print variants reuse the display
                // strings of CleaningMitigation and Merged, so only their codes tell them apart.
                return _templateTypeList ?? (_templateTypeList = new EnumDbUIList<TemplateTypeEnum>(TemplateTypeEnum.Unknown,
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.AerialSketch, "1RAS", RS.TMPLT_TYPE_AERIAL_SKETCH),   
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Admin, "1FA0", RS.TMPLT_TYPE_ADMIN),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.AdminSmallDevice, "1FA0S", RS.TMPLT_TYPE_ADMIN_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.CleaningMitigation, "1FA1", RS.TMPLT_TYPE_CM),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.CleaningMitigationPrint, "1FA1PDFM", RS.TMPLT_TYPE_CM),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.CleaningMitigationSmallDevice, "1FA1S", RS.TMPLT_TYPE_CM_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Contents, "1RC0", RS.TMPLT_TYPE_CONTENTS),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ContentsDepreciation, "1RCD", RS.TMPLT_TYPE_CONTENTS_DEPR),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ContentsForm, "1RCF", RS.TMPLT_TYPE_FORMS),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Estimate, "1R00", RS.TMPLT_TYPE_EST),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateSmallDevice, "1R00S", RS.TMPLT_TYPE_EST_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparison, "1RCP", RS.TMPLT_TYPE_EST_COMPARISON),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparisonRevision, "1RCPR", RS.TMPLT_TYPE_EST_COMPARISON_REV),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateComparisonSmallDevice, "1RCPS", RS.TMPLT_TYPE_EST_COMPARISON_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateDepreciation, "1RDPR", RS.TMPLT_TYPE_EST_DEPR),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateNonXactContext, "1RNXCO", RS.TMPLT_TYPE_EST_NON_XCO),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimateXactContext, "1RXCO", RS.TMPLT_TYPE_EST_XCO),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimatePT, "1RPT0", RS.TMPLT_TYPE_EST_PT),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.EstimatePTNoUpdate, "1RPT1", RS.TMPLT_TYPE_EST_PT_NO_UPDATE),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.FemaFlood, "1RFF", RS.TMPLT_TYPE_FEMA_FLOOD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Images, "1RI0", RS.TMPLT_TYPE_IMG),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.ImagesSmallDevice, "1RI0S", RS.TMPLT_TYPE_IMG_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Merged, "1MA1", RS.TMPLT_TYPE_MERGED),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.MergedPrint, "1MA1PDFM", RS.TMPLT_TYPE_MERGED),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.MergedSmallDevice, "1MA1S", RS.TMPLT_TYPE_MERGED_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Nested, "N", RS.TMPLT_TYPE_NESTED),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NestedSmallDevice, "NS", RS.TMPLT_TYPE_NESTED_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFlood, "1RNFF", RS.TMPLT_TYPE_NON_FEMA_FLOOD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFloodNonXactContext, "1RNFFNXCO", RS.TMPLT_TYPE_NON_FEMA_FLOOD_NON_XCO),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFloodOnlyXactContext, "1RNFFOXCO", RS.TMPLT_TYPE_NON_FEMA_FLOOD_ONLY_XCO),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.NonFemaFloodEstimateDepreciation, "1RNFFDPR", RS.TMPLT_TYPE_NON_FEMA_FLOOD_ESTIMATE_DEPRECIATION),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.PriceList, "1RP0", RS.TMPLT_TYPE_PL),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.PriceListSmallDevice, "1RP0S", RS.TMPLT_TYPE_PL_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.QuickReport, "1QR0", RS.TMPLT_TYPE_QR),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.QuickReportSmallDevice, "1QR0S", RS.TMPLT_TYPE_QR_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.Sketch, "1RS0", RS.TMPLT_TYPE_SKETCH),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.SketchSmallDevice, "1RS0S", RS.TMPLT_TYPE_SKETCH_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.TimeAndMaterials, "1RT0", RS.TMPLT_TYPE_T_AND_M),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealProperty, "1R60", RS.TMPLT_TYPE_VAL),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertySmallDevice, "1R60S", RS.TMPLT_TYPE_VAL_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCommercial, "1RCOMM60", RS.TMPLT_TYPE_VAL_COM),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCommercialSmallDevice, "1RCOMM60S", RS.TMPLT_TYPE_VAL_COM_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyAgriculture, "1RAGR60", RS.TMPLT_TYPE_VAL_AGR),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyAgricultureSmallDevice, "1RAGR60S", RS.TMPLT_TYPE_VAL_AGR_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCondoBwi, "1RCBWI60", RS.TMPLT_TYPE_VAL_CONDO_BWI),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCondoBwiSmallDevice, "1RCBWI60S", RS.TMPLT_TYPE_VAL_CONDO_BWI_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCondoAb, "1RCAB60", RS.TMPLT_TYPE_VAL_CONDO_AB),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyCondoAbSmallDevice, "1RCAB60S", RS.TMPLT_TYPE_VAL_CONDO_AB_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyManuallyInput, "1RMAN60", RS.TMPLT_TYPE_VAL_MAN),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.RealPropertyManuallyInputSmallDevice, "1RMAN60S", RS.TMPLT_TYPE_VAL_MAN_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkMatter, "1RWM0", RS.TMPLT_TYPE_WM),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkMatterSmallDevice, "1RWM0S", RS.TMPLT_TYPE_WM_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkOrder, "1RW0", RS.TMPLT_TYPE_WO),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkOrderSmallDevice, "1RW0S", RS.TMPLT_TYPE_WO_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkOrderBulkCode, "1RWBC0", RS.TMPLT_TYPE_WO_BC),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkOrderBulkCodeSmallDevice, "1RWBC0S", RS.TMPLT_TYPE_WO_BC_SD),
                    new EnumDbUI<TemplateTypeEnum>(TemplateTypeEnum.WorkOrderBlank, "1RW0B", RS.TMPLT_TYPE_WO_BLANK)));
            }
        }

        /// <summary>
        /// Picks where a report is produced. Only CleaningMitigationPrint and MergedPrint give
        /// Salesforce; every other value, Unknown included, gives Local. For example, Merged gives
        /// Local while MergedPrint gives Salesforce. A new print type needs its own test here,
        /// since this method does not read the table above.
        /// </summary>
        public static ReportGenerationTypeEnum GetReportGenerationType(TemplateTypeEnum type)
        {
            return type == TemplateTypeEnum.CleaningMitigationPrint || type == TemplateTypeEnum.MergedPrint ? ReportGenerationTypeEnum.Salesforce : ReportGenerationTypeEnum.Local;
        }

    }
}
