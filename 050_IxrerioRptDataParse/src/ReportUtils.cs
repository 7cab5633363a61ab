/*
 * Maps a profile code to the template name and display description of its final draft or rough
 * draft report. Each method first assigns a default description, then a switch on the exact,
 * case-sensitive code returns a template name and overrides the description only for some codes.
 * Codes not listed fall to a default branch that depends on the current build product; the final
 * draft method also reads the company type from the state for one code.
 */
using System;
using Ixrerio.Interface.ITables;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Rpt.DataParse
{
    ///<summary>
    ///   Various utilities for working with reports logic. 
    ///   These functions really help to separate the dta logic (Parse) from the subsequent formatting/printing logic. 
    ///</summary>
    public class ReportUtils
    {
        /// <summary>
        /// Template name returned by GetFinalDraftName for profile code "72".
        /// </summary>
        public const string BRAVEBEX_FD = "FINAL_DRAFT_BRAVEBEX";
        public const string TEMPLATE_SUPP_DETAILS_6F = "PT_SUPP_PAYMENT_DETAILS_6F";
        public const string TEMPLATE_FINAL_DRAFT_DEPREC_CNST = "FINAL_DRAFT_DEPREC_CNST";
        public const string TEMPLATE_FINAL_DRAFT_DEPREC_INS = "FINAL_DRAFT_DEPREC_INS";
        public const string TEMPLATE_FINAL_DRAFT_SEPARATE_INS = "FINAL_DRAFT_SEPARATE_INS";

        /// <summary>
        /// No instances; every member is static or constant.
        /// </summary>
        private ReportUtils()
        {
        }

        /// <summary>
        /// Cases that return without assigning reportDesc keep this generic text, for example "8H",
        /// "66" and "9C". A null profileCode matches no case and takes the default branch.
        /// </summary>
        public static string GetFinalDraftName([NotNull] IXm8State xm8State, string profileCode, out string reportDesc)
        {
            reportDesc = "FINAL DRAFT WITH_WITHOUT REMOVAL DEPRECIATION REPORT";
            switch (profileCode)
            {
                case "8H": return "FINAL_DRAFT_DEPREC_8H";
                case "8G":
                case "8D":
                case "67":
                case "66": return "FINAL_DRAFT_CON";
                case "8F":
                {
                    const string reportName = "FINAL_DRAFT_CAR";
                    reportDesc = "Final Draft Report";
                    return reportName;
                }
                case "92":
                { // Application needs a separate description.
                    const string reportName = "FINAL_DRAFT_SEPARATE_92";
                    reportDesc = "Final Draft Separate Coverage Type";
                    return reportName;
                }
                case "72":
                { // Application needs a separate description.
                    const string reportName = BRAVEBEX_FD;
                    reportDesc = "BRAVEBEX Final Draft 2007";
                    return reportName;
                }
                case "75": return "FINAL_DRAFT_DEPREC_75";

                case "2T":
                {
                    // xm8State is only read for "2T": an EAGLE_CASE company gets the claim rep
                    // template, any other company type gets FINAL_DRAFT_PSP.
                    if (xm8State.CompanyType != CompanyTypeEnum.EAGLE_CASE)
                        return "FINAL_DRAFT_PSP";
                    return "CLAIM_REP_FINAL_DRAFT_2T";
                }
                case "8P":
                {
                    const string reportName = "CUSTOMER_TOTAL_AMOUNT_8P";
                    reportDesc = "Customer Total Amount Net Report";
                    return reportName;
                }
                // These four codes share the by-coverage-type template and its description.
                case "9B":
                case "8I":
                case "5O":
                case "6F":
                {
                    const string reportName = "FINAL_DRAFT_SEPARATE_CAR";
                    reportDesc = "Final Draft by Coverage Type";
                    return reportName;
                }
                case "68":
                {
                    const string reportName = "INSURED_COPY_68";
                    reportDesc = "Travelers - Insured Copy";
                    return reportName;
                }
                case "9C":
                {
                    const string reportName = "FINAL_DRAFT_DEPREC_9C";
                    return reportName;
                }
                case "9E":
                {
                    const string reportName = "FINAL_DRAFT_9E";
                    reportDesc = "ING Final Draft";
                    return reportName;
                }
                // "A0" and "A2" share FINAL_DRAFT_INS while "A1" gets FINAL_DRAFT_CNST; all three
                // use the description "Final Draft".
                case "A0":
                case "A2":
                {
                    const string reportName = "FINAL_DRAFT_INS";
                    reportDesc = "Final Draft";
                    return reportName;
                }
                case "A1":
                {
                    const string reportName = "FINAL_DRAFT_CNST";
                    reportDesc = "Final Draft";
                    return reportName;
                }
                // Remodeler builds get FINAL_DRAFT_70 with "Final Draft Report"; otherwise break
                // falls through to FINAL_DRAFT_DEPREC_CAR with the generic description, as for an
                // unlisted code such as "ZZ" on a non-remodeler build.
                default:
                {
                    if (BuildType.IsRemodeler(BuildType.Product))
                    {
                        const string reportName = "FINAL_DRAFT_70";
                        reportDesc = "Final Draft Report";
                        return reportName;
                    }
                    break;
                }
            }
            return "FINAL_DRAFT_DEPREC_CAR";
        }

        /// <summary>
        /// The same code can map to different families here: "5O" gives ROUGH_DRAFT_5O, while
        /// GetFinalDraftName gives FINAL_DRAFT_SEPARATE_CAR for it. Only "5M" and "68" change the
        /// description.
        /// </summary>
        public static string GetRoughDraftName(string profileCode, out string reportDesc)
        {
            reportDesc = "Rough Draft Report";
            switch (profileCode)
            {
                case "5M":
                {
                    const string reportName = "GARDERA_REPORT";
                    reportDesc = "GARDERA Report";
                    return reportName;
                }
                case "8H": return "ROUGH_DRAFT_8H";
                case "8G":
                case "8D":
                case "67":
                case "66": return "ROUGH_DRAFT_CON";
                case "2T":
                    {
                        // Unlike the final draft method, "2T" here depends on the build product,
                        // not the company type.
                        if (BuildType.Product == BuildProductEnum.ClassicAcclaim)
                            return "ROUGH_DRAFT_2T";
                        return "ROUGH_DRAFT_PSP";
                    }
                case "72": return "ROUGH_DRAFT_72";
                case "75": return "ROUGH_DRAFT_75";
                case "92": return "ROUGH_DRAFT_92";
                case "78": return "ROUGH_DRAFT_78";
                case "5O": return "ROUGH_DRAFT_5O";
                case "68":
                    {
                        const string reportName = "REVIEWER_ROUGH_DRAFT_68";
                        reportDesc = "Travelers - Reviewer Rough Draft";
                        return reportName;
                    }
                case "9C": return "ROUGH_DRAFT_9C";
                case "A0":
                case "A2": return "ROUGH_DRAFT_INS";
                case "A1": return "ROUGH_DRAFT_CNST";
                // Unlisted codes keep "Rough Draft Report": ROUGH_DRAFT_CAR unless the product is
                // a remodeler build, which gets ROUGH_DRAFT_70.
                default:
                    {
                        if (!BuildType.IsRemodeler(BuildType.Product))
                            return "ROUGH_DRAFT_CAR";
                        return "ROUGH_DRAFT_70";
                    }
            }
        }
    }
}
