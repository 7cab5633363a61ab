/*
 * Copies the flat preliminary damage assessment doc, either to another flat doc or back into the
 * structured doc with three insured locations, and compares it with a structured doc by delegating
 * to that doc's IsEqual.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class PrelimDmgAssessmentDocExtensions {
        /// <summary>
        /// Flat-to-flat copy of all sixteen properties by assignment.
        /// </summary>
        public static void CopyTo(this IPrelimDmgAssessmentDoc source, IPrelimDmgAssessmentDoc dest) {

            dest.FICONumber = source.FICONumber;
            dest.RepairCost1st = source.RepairCost1st;
            dest.Insured2nd = source.Insured2nd;
            dest.Street2nd = source.Street2nd;
            dest.CityStZip2nd = source.CityStZip2nd;
            dest.PolicyNo2nd = source.PolicyNo2nd;
            dest.RepairCost2nd = source.RepairCost2nd;
            dest.RCV2nd = source.RCV2nd;
            dest.ACV2nd = source.ACV2nd;
            dest.Insured3rd = source.Insured3rd;
            dest.Street3rd = source.Street3rd;
            dest.CityStZip3rd = source.CityStZip3rd;
            dest.PolicyNo3rd = source.PolicyNo3rd;
            dest.RepairCost3rd = source.RepairCost3rd;
            dest.RCV3rd = source.RCV3rd;
            dest.ACV3rd = source.ACV3rd;
        }

        /// <summary>
        /// Writes only the values the flat form holds; everything else in dest, such as the first
        /// insured's name and address and each location's ID, county and other-structure figures,
        /// keeps its prior value.
        /// </summary>
        public static void CopyTo(this IPrelimDmgAssessmentDoc source, IPrelimDamageAssessmentDoc dest) {
            dest.FICONumber = source.FICONumber;
            dest.Insured1st.RepairCost = source.RepairCost1st;
            dest.Insured2nd.ACV = source.ACV2nd;
            dest.Insured2nd.Insured = source.Insured2nd;
            dest.Insured2nd.PolicyNo = source.PolicyNo2nd;
            dest.Insured2nd.RCV = source.RCV2nd;
            dest.Insured2nd.RepairCost = source.RepairCost2nd;
            dest.Insured2nd.Address.Street = source.Street2nd;
            // The combined string is parsed back into City, State and Postal; an empty string
            // leaves the existing parts in place, so these parts round-trip only where the parser
            // reads back what CityStZip wrote.
            dest.Insured2nd.AssignInsuredCityStateZip(source.CityStZip2nd);
            dest.Insured3rd.ACV = source.ACV3rd;
            dest.Insured3rd.Insured = source.Insured3rd;
            dest.Insured3rd.PolicyNo = source.PolicyNo3rd;
            dest.Insured3rd.RCV = source.RCV3rd;
            dest.Insured3rd.RepairCost = source.RepairCost3rd;
            dest.Insured3rd.Address.Street = source.Street3rd;
            dest.Insured3rd.AssignInsuredCityStateZip(source.CityStZip3rd);
        }

        /// <summary>
        /// Swaps receiver and argument so that both directions share one field list.
        /// </summary>
        public static bool IsEqual(this IPrelimDmgAssessmentDoc source, IPrelimDamageAssessmentDoc peer) {
            return peer.IsEqual(source);
        }
    }
}
