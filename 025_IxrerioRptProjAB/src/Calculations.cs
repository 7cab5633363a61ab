/*
 * Computes report values from an estimate's coverage data and builds comma-separated enclosure
 * lists for printing. GetAdjustersReportValues pulls the loss recap RCV and ACV totals and the
 * first coverage's coinsurance percent. GetInsuranceRequired reuses those values and applies the
 * percent to RCV or ACV, depending on the first coverage's apply-to setting and its claim figures.
 * Two overloads turn enclosure documents into one display string: one walks a list of named
 * enclosures, the other reads fixed flags and custom descriptions.
 */
using System.Collections.Generic;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Rpt.Print;
using Ixrerio.Rpt.ContactAB;
using Core.Data.ThirdPartyApps;
using Core.Data.Res;

namespace Ixrerio.Rpt.ProjAB
{
    public class Calculations
    {
        #region General

        public static void GetAdjustersReportValues(EstData estData, out double acv, out double rcv, out double valueRequirement)
        {
            CoverageDoc coverage;
            rcv = estData.Adm.CoverageLossInfo.Total_LossRecapRCVValuation();
            acv = estData.Adm.CoverageLossInfo.Total_LossRecapACVValuation();
            estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out coverage);
            // With no coverage the percent is 0, so GetInsuranceRequired then returns 0 as well.
            valueRequirement = coverage != null ? coverage.CoInsurancePercent : 0;
        }

        public static double GetInsuranceRequired(EstData estData)
        {
            double acv, rcv, valueRequirement;
            CoverageDoc coverage;

            Calculations.GetAdjustersReportValues(estData, out acv, out rcv, out valueRequirement);
            // The first coverage is fetched again here because choosing between RCV and ACV needs
            // the coverage object itself, not just its percent.
            estData.Adm.CoverageLossInfo.Coverages.GetFirst(false, out coverage);
            if (coverage != null)
            {
                var applyTo = coverage.GetApplyTo();
                if (applyTo == CovApplyTo.All ||
                    (applyTo == CovApplyTo.Claim &&
                    SysMath.CompareDoubles(coverage.LossRecapData.RCVClaim, coverage.LossRecapData.ACVClaim) >= 0))
                {
                    // Claim coverage with RCV at or above ACV uses replacement cost. For example, 80
                    // percent of an RCV of 100000 gives 80000. When RCV equals ACV, this branch
                    // matches.
                    return (valueRequirement / 100) * rcv;
                }
                else if (applyTo == CovApplyTo.Loss ||
                    (applyTo == CovApplyTo.Claim &&
                    SysMath.CompareDoubles(coverage.LossRecapData.RCVClaim, coverage.LossRecapData.ACVClaim) < 0))
                {
                    // Loss coverage, or claim coverage whose claim RCV is below its ACV, uses
                    // actual cash value; for example, 80 percent of an ACV of 60000 gives 48000.
                    return (valueRequirement / 100) * acv;
                }
            }

            // Reached when there is no coverage or when the apply-to value matches neither branch.
            return 0.0;
        }

        #endregion

        #region Enclosures

        public static string GetGeneralLossEnclosureString(EnclosuresDoc doc)
        {
            // Loop thru all Enclosures, construct design for printing
            EnclosureDoc enclosureDoc;
            doc.GetFirst(out enclosureDoc);
            string enclosureStr = "";
            // Enclosures are walked with GetFirst and then GetNext until null, so an empty
            // collection yields an empty string; names are joined as "A, B".
            while (enclosureDoc != null)
            {
                if (enclosureStr.Length == 0)
                    enclosureStr += enclosureDoc.Name;
                else
                    enclosureStr += ", " + enclosureDoc.Name;

                doc.GetNext(ref enclosureDoc);
            };
            return enclosureStr;
        }

        public static string GetGeneralLossEnclosureString(GREnclosuresDoc doc)
        {
            var list = new List<string>();

            if (doc.Estimate)
                list.Add("Estimate");
            if (doc.StatementOfLoss)
                list.Add("Statement of Loss");
            if (doc.ReplacementCostReport)
                list.Add("Replacement Cost Report");
            if (doc.BillForServices)
                list.Add("Bill for Services");
            if (doc.Photos)
                list.Add("Photos (" + doc.NumPhotos + ")");
            if (doc.Diagrams)
                list.Add("Diagrams");
            if (doc.FloorPlan)
                list.Add("Floor Plan");
            if (doc.ContractorsEstimate)
                list.Add("Contractor's Estimate");
            if (doc.ContractorsInvoice)
                list.Add("Contractor's Invoice");
            if (doc.Receipts)
                list.Add("Receipts");
            // Custom enclosures add their description text as stored, in slot order 1 to 5.
            if (doc.Enclosure1)
                list.Add(doc.EnclosureDesc1);
            if (doc.Enclosure2)
                list.Add(doc.EnclosureDesc2);
            if (doc.Enclosure3)
                list.Add(doc.EnclosureDesc3);
            if (doc.Enclosure4)
                list.Add(doc.EnclosureDesc4);
            if (doc.Enclosure5)
                list.Add(doc.EnclosureDesc5);

            var s = "";
            // The first item goes in bare and each later one gets a leading comma and space, so
            // there is no trailing separator; with no flags set the result is empty.
            if (list.Count > 0)
            {
                s = list[0];
                for (int i = 1; i < list.Count; i++)
                {
                    s += ", " + list[i];
                }
            }

            return s;
        }

        #endregion
    }
}
