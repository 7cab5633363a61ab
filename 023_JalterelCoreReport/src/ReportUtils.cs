/*
 * Static report helpers that drop NFIP header report versions from template selection lists, map a
 * profile code to the template name and description of its final or rough draft report, and decide
 * whether a report section prints based on a feature flag. The two async overloads chain together:
 * the first reads the company type and profile from the estimate, and the second queries the
 * template data provider and passes the filtered list to a callback. The feature flag check parses
 * the node's flag name, then defers to a private helper that also consults an estimate setting for
 * one flag. SecResult is an immutable holder for a result, a key and a data path.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Pricelist;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Report
{
    public static class ReportUtils
    {
        /// <summary>
        /// Template name that GetFinalDraftName returns for profile code 72.
        /// </summary>
        public const string BRAVEBEX_FD = "FINAL_DRAFT_BRAVEBEX";
        public const string TEMPLATE_SUPP_DETAILS_6F = "PT_SUPP_PAYMENT_DETAILS_6F";
        public const string TEMPLATE_FINAL_DRAFT_DEPREC_CNST = "FINAL_DRAFT_DEPREC_CNST";
        public const string TEMPLATE_FINAL_DRAFT_DEPREC_INS = "FINAL_DRAFT_DEPREC_INS";
        public const string TEMPLATE_FINAL_DRAFT_SEPARATE_INS = "FINAL_DRAFT_SEPARATE_INS";
        public const string PMT_TRACKER_WORKSHEET_SOLVELIO = "PMT_TRACKER_WORKSHEET_PSP_2T";
        public const string PMT_TRACKER_WORKSHEET_CUR_COV = "PMT_TRACKER_WORKSHEET_CUR_COV";
        public const string SD_CUSTOM_FORMS = "SD_CUSTOM_FORMS";

        /// <summary>
        /// Convenience overload that takes the company type from the general data provider and the
        /// profile code from the estimate info, then delegates to the overload below. The result
        /// arrives only through onComplete.
        /// </summary>
        public static void GetSelectionItemsFilteredForNFIPHeaderAsync<T>(this T estData, TemplateTypeEnum[] types,
            Action<List<IReportTemplateSelectionItem>> onComplete) where T : EstDataBase
        {
            var companyType = estData.GetGeneralDataProvider().GetCompanyType();
            var profile = estData.Estimate.Info.ProfileCode;
            estData.GetSelectionItemsFilteredForNFIPHeaderAsync(companyType, profile, types, onComplete);
        }
        public static void GetSelectionItemsFilteredForNFIPHeaderAsync<T>(this T estData, CompanyTypeEnum? companyType,
            string profile, TemplateTypeEnum[] types, Action<List<IReportTemplateSelectionItem>> onComplete)
           where T : EstDataBase
        {
            // Filtering runs inside the provider's callback, so the list is narrowed only after
            // the provider completes. Any item whose Name equals a value of
            // PrintConstants.NFIPHeaderReportVersions is removed. If onComplete is null, the
            // filtered list is discarded.
            estData.GetGeneralDataProvider().GetReportTemplateDataProvider().GetSelecitonItemsAsync(companyType,
                profile, types, (items) =>
                {
                    items = items.Where(item => !PrintConstants.NFIPHeaderReportVersions.Values.Contains(item.Name)).ToList();
                    onComplete?.Invoke(items);
                });
        }

        /// <summary>
        /// reportDesc starts with the generic description and is overwritten only by the cases that
        /// set it. For example, "8F" gives FINAL_DRAFT_CAR with "Final Draft Report", while "8H"
        /// gives FINAL_DRAFT_DEPREC_8H with the generic description. Unlisted codes, including
        /// null, reach default.
        /// </summary>
        public static string GetFinalDraftName(IGeneralDataProvider provider, string profileCode, out string reportDesc)
        {
            reportDesc = "FINAL DRAFT WITH_WITHOUT REMOVAL DEPRECIATION REPORT";
            switch (profileCode)
            {
                case "8H":
                    return "FINAL_DRAFT_DEPREC_8H";
                case "8G":
                case "8D":
                case "67":
                case "66":
                    return "FINAL_DRAFT_CON";
                case "8F":
                    reportDesc = "Final Draft Report";
                    return "FINAL_DRAFT_CAR";
                case "92":
                    reportDesc = "Final Draft Separate Coverage Type";
                    return "FINAL_DRAFT_SEPARATE_92";
                case "72":
                    reportDesc = "BRAVEBEX Final Draft 2007";
                    return ReportUtils.BRAVEBEX_FD;
                case "75":
                    return "FINAL_DRAFT_DEPREC_75";
                case "2T":
                    // For 2T the choice depends on NFIP availability. With NFIP available the
                    // result is CLAIM_REP_FINAL_DRAFT_2T; otherwise it is FINAL_DRAFT_PSP.
                    return ((!provider.IsAvailable(AvailableEnum.NFIP)) ? "FINAL_DRAFT_PSP" : "CLAIM_REP_FINAL_DRAFT_2T");
                case "8P":
                    reportDesc = "Customer Total Amount Net Report";
                    return "CUSTOMER_TOTAL_AMOUNT_8P";
                case "6F":
                case "5O":
                case "8I":
                case "9B":
                    reportDesc = "Final Draft by Coverage Type";
                    return "FINAL_DRAFT_SEPARATE_CAR";
                case "68":
                    reportDesc = "Northwind - Insured Copy";
                    return "INSURED_COPY_68";
                case "9C":
                    return "FINAL_DRAFT_DEPREC_9C";
                case "9E":
                    reportDesc = "Contoso Final Draft";
                    return "FINAL_DRAFT_9E";
                case "A0":
                case "A2":
                    reportDesc = "Final Draft";
                    return "FINAL_DRAFT_INS";
                case "A1":
                    reportDesc = "Final Draft";
                    return "FINAL_DRAFT_CNST";
                default:
                    // The Remodelers build product gets FINAL_DRAFT_70 and its own description.
                    // Every other unlisted code gets FINAL_DRAFT_DEPREC_CAR with the generic
                    // description.
                    if (provider.GetBuildTypeProduct() == BuildProductEnum.Remodelers)
                    {
                        reportDesc = "Final Draft Report";
                        return "FINAL_DRAFT_70";
                    }
                    return "FINAL_DRAFT_DEPREC_CAR";
            }
        }
        /// <summary>
        /// Follows the same pattern for rough drafts. reportDesc stays "Rough Draft Report" except
        /// for 5M and 68. Codes can map differently here than in the final draft switch: 6F has its
        /// own final draft but falls to default for the rough draft.
        /// </summary>
        public static string GetRoughDraftName(IGeneralDataProvider provider, string profileCode, out string reportDesc)
        {
            reportDesc = "Rough Draft Report";
            switch (profileCode)
            {
                case "5M":
                    reportDesc = "GARDERA Report";
                    return "GARDERA_REPORT";
                case "8H":
                    return "ROUGH_DRAFT_8H";
                case "67":
                case "66":
                case "8D":
                case "8G":
                    return "ROUGH_DRAFT_CON";
                case "2T":
                    // Here 2T is decided by build product, not by NFIP availability. Only Online
                    // gets ROUGH_DRAFT_2T.
                    return ((provider.GetBuildTypeProduct() != BuildProductEnum.Online) ? "ROUGH_DRAFT_PSP" : "ROUGH_DRAFT_2T");
                case "72":
                    return "ROUGH_DRAFT_72";
                case "75":
                    return "ROUGH_DRAFT_75";
                case "92":
                    return "ROUGH_DRAFT_92";
                case "78":
                    return "ROUGH_DRAFT_78";
                case "5O":
                    return "ROUGH_DRAFT_5O";
                case "68":
                    reportDesc = "Northwind - Reviewer Rough Draft";
                    return "REVIEWER_ROUGH_DRAFT_68";
                case "9C":
                    return "ROUGH_DRAFT_9C";
                case "A0":
                case "A2":
                    return "ROUGH_DRAFT_INS";
                case "A1":
                    return "ROUGH_DRAFT_CNST";
                default:
                    if (provider.GetBuildTypeProduct() != BuildProductEnum.Remodelers)
                    {
                        return "ROUGH_DRAFT_CAR";
                    }
                    return "ROUGH_DRAFT_70";
            }
        }

        /// <summary>
        /// A node with no flag always prints. A flag with a null ShowIfFeatureFlagIsAvailable
        /// suppresses the section, as does a flag name that does not parse, case-insensitively, as
        /// an AvailableEnum value.
        /// </summary>
        public static bool ShouldPrintSectionBasedOnFeatureFlag(IGeneralDataProvider provider, EstDataBase estData, ReportDoc2TokenBase node)
        {
            if (string.IsNullOrEmpty(node.FeatureFlag))
                return true;
            else
                if (node.ShowIfFeatureFlagIsAvailable == null)
                    return false;

            if(!Enum.TryParse(node.FeatureFlag, true, out AvailableEnum availableEnum))
                return false;

            // The cast cannot fail, because a null ShowIfFeatureFlagIsAvailable already returned
            // false above.
            return UseFeatureFlag(provider, estData, availableEnum, (bool)node.ShowIfFeatureFlagIsAvailable);
        }

        /// <summary>
        /// Returns showIfAvailable when the feature is on and its negation when it is off. Example:
        /// with the feature off, showIfAvailable true gives false, so the section is hidden.
        /// showIfAvailable false gives true, so a section meant for the feature-off case prints.
        /// </summary>
        private static bool UseFeatureFlag(IGeneralDataProvider provider, EstDataBase estData, AvailableEnum feature, bool showIfAvailable)
        {
            if (!provider.IsAvailable(feature))
                return !showIfAvailable;

            // For this flag, availability alone is not enough. If the estimate's
            // Prm.ShowOPAsPwiOnReports is false, the result is the same as when the feature is
            // unavailable.
            if (feature == AvailableEnum.ShowOPAsPWIAmountInSummaryReport)
            {
                if (estData.Estimate.Prm.ShowOPAsPwiOnReports)
                    return showIfAvailable;
                else
                    return !showIfAvailable;
            }

            return showIfAvailable;
        }
    }

    /// <summary>
    /// Fields are readonly and assigned in the constructor, so the empty-string initializers are
    /// always replaced. The properties return exactly what was passed in, null included.
    /// </summary>
    internal class SecResult
    {
        readonly string _result = "";
        readonly string _key = "";
        readonly string _dataPath = "";
        public SecResult(string result, string key, string dataPath)
        {
            _result = result;
            _key = key;
            _dataPath = dataPath;
        }

        public string Result => _result;
        public string Key => _key;
        public string DataPath => _dataPath;
    }
}
