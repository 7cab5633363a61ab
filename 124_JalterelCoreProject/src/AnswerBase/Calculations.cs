/*
 * Works out figures for an adjuster's report from a project document: the RCV and ACV loss recap
 * totals, the co-insurance percent of the first coverage, and the insurance required that follows
 * from them. It also builds comma-separated enclosure lists. GetInsuranceRequired calls
 * GetAdjustersReportValues for the totals and percent, then picks the RCV or ACV total by the
 * coverage's apply-to setting. The two enclosure overloads do not depend on the other methods. All
 * methods are static and keep no shared state.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ClaimDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Jalterel.Core.Project.AnswerBase
{
    public class Calculations
    {
        /// <summary>
        /// Only the first coverage from GetList(false) supplies the co-insurance percent; with no
        /// coverage it is 0.
        /// </summary>
        public static void GetAdjustersReportValues(IProjectDoc projDoc, out double acv, out double rcv, out double valueRequirement)
        {
            //get RCV Line Item Total
            rcv = projDoc.Adm.CoverageLossInfo.GetLossRecapRCVValuationTotal();
            //get ACV Line Item Total
            acv = projDoc.Adm.CoverageLossInfo.GetLossRecapACVValuationTotal();
            //get valueRequirement - CO-INSURANCE PERCENT
            ICoverageDoc covDoc = projDoc.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            valueRequirement = covDoc != null ? covDoc.CoInsurancePercent : 0;
        }

        public static double GetInsuranceRequired(IProjectDoc projDoc)
        {
            double rcv, acv, valueRequirement;
            // The out arguments go in the signature's order, ACV before RCV, so each total lands
            // in its own variable.
            GetAdjustersReportValues(projDoc, out acv, out rcv, out valueRequirement);

            ICoverageDoc covDoc = projDoc.Adm.CoverageLossInfo.Coverages.GetList(false).FirstOrDefault();
            if (covDoc != null)
            {
                CovApplyTo covApplyTo = projDoc.Adm.CoverageLossInfo.Coverages.GetApplyTo(covDoc);
                // With BOTH, the larger of the rounded RCV and ACV claims picks the total; equal
                // claims use the RCV total.
                if (covApplyTo == CovApplyTo.RCV || ((covApplyTo == CovApplyTo.BOTH) && (SysMath.CompareDoubles(covDoc.LossRecapData.GetRounded_RCVClaim(),
                    covDoc.LossRecapData.GetRounded_ACVClaim())) >= 0))
                {
                    // The percent is stored as a whole number, so 80 with an RCV total of 100000
                    // gives 0.8 * 100000 = 80000.
                    return (valueRequirement / 100) * rcv;
                }
                else if (covApplyTo == CovApplyTo.ACV || ((covApplyTo == CovApplyTo.BOTH) && (SysMath.CompareDoubles(covDoc.LossRecapData.GetRounded_RCVClaim(),
                    covDoc.LossRecapData.GetRounded_ACVClaim())) < 0))
                {
                    // Same formula on the ACV total: 90 with an ACV total of 50000 gives 45000.
                    return (valueRequirement / 100) * acv;
                }
            }

            // Reached when there is no coverage, or when the apply-to value is neither RCV, ACV
            // nor BOTH.
            return 0;
        }

        public static string GetGeneralLossEnclosureString(IEnclosuresDoc doc)
        {
            // An enclosure list with no items gives an empty string.
            return string.Join(", ", doc.Items.Select(x => { return x.Name; }));
        }

        /// <summary>
        /// Labels appear in the fixed order of the checks below, not in the order the flags were
        /// set.
        /// </summary>
        public static string GetGeneralLossEnclosureString(IGREnclosuresDoc doc)
        {
            List<string> list = new List<string>();

            if (doc.Estimate)
            {
                list.Add("Estimate");
            }
            if (doc.StatementOfLoss)
            {
                list.Add("Statement of Loss");
            }
            if (doc.ReplacementCostReport)
            {
                list.Add("Replacement Cost Report");
            }
            if (doc.BillForServices)
            {
                list.Add("Bill for Services");
            }
            if (doc.Photos)
            {
                // The photo count goes in parentheses, so 12 photos give "Photos (12)".
                list.Add("Photos (" + doc.NumPhotos + ")");
            }
            if (doc.Diagrams)
            {
                list.Add("Diagrams");
            }
            if (doc.FloorPlan)
            {
                list.Add("Floor Plan");
            }
            if (doc.ContractorsEstimate)
            {
                list.Add("Contractor's Estimate");
            }
            if (doc.ContractorsInvoice)
            {
                list.Add("Contractor's Invoice");
            }
            if (doc.Receipts)
            {
                list.Add("Receipts");
            }
            if (doc.Enclosure1)
            {
                // Custom descriptions are added as stored; string.Join writes a null one as an
                // empty entry between separators.
                list.Add(doc.EnclosureDesc1);
            }
            if (doc.Enclosure2)
            {
                list.Add(doc.EnclosureDesc2);
            }
            if (doc.Enclosure3)
            {
                list.Add(doc.EnclosureDesc3);
            }
            if (doc.Enclosure4)
            {
                list.Add(doc.EnclosureDesc4);
            }
            if (doc.Enclosure5)
            {
                list.Add(doc.EnclosureDesc5);
            }            
            
            // With no flag set, the result is an empty string.
            return string.Join(", ", list);
        }       
        
    }
}
