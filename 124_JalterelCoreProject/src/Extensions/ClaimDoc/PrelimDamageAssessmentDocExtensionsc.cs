/*
 * Copies a preliminary damage assessment held as three insured location docs, either into another
 * such doc or into a flat doc with one property per value, and compares it with a flat doc. The
 * flat form keeps only the first insured's repair cost, and for the second and third insured their
 * name, street, a combined city-state-postal string, policy number, repair cost, RCV and ACV.
 * IsEqual checks exactly the fields the flattening CopyTo writes, so a field added to one must be
 * added to the other.
 */
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc {
    public static class PrelimDamageAssessmentDocExtensionsc {
        /// <summary>
        /// Each insured location is copied through PrelimDmgAssessmentLocationDocExtensions.CopyTo,
        /// which carries the address, ID and all cost figures.
        /// </summary>
        public static void CopyTo(this IPrelimDamageAssessmentDoc source, IPrelimDamageAssessmentDoc dest) {

            source.Insured1st.CopyTo(dest.Insured1st);
            source.Insured2nd.CopyTo(dest.Insured2nd);
            source.Insured3rd.CopyTo(dest.Insured3rd);
            dest.FICONumber = source.FICONumber;
        }
        /// <summary>
        /// Fields outside the flat form, such as the first insured's name and address or the
        /// other-structure figures, are not carried into dest.
        /// </summary>
        public static void CopyTo(this IPrelimDamageAssessmentDoc source, IPrelimDmgAssessmentDoc dest) {
            dest.FICONumber = source.FICONumber;
            dest.RepairCost1st = source.Insured1st.RepairCost;
            dest.Insured2nd = source.Insured2nd.Insured;
            dest.Street2nd = source.Insured2nd.Address.Street;
            // put the City, state, postal together into one field
            dest.CityStZip2nd = source.Insured2nd.CityStZip();
            dest.PolicyNo2nd = source.Insured2nd.PolicyNo;
            dest.RepairCost2nd = source.Insured2nd.RepairCost;
            dest.RCV2nd = source.Insured2nd.RCV;
            dest.ACV2nd = source.Insured2nd.ACV;
            dest.Insured3rd = source.Insured3rd.Insured;
            dest.Street3rd = source.Insured3rd.Address.Street;
            dest.CityStZip3rd = source.Insured3rd.CityStZip();
            dest.PolicyNo3rd = source.Insured3rd.PolicyNo;
            dest.RepairCost3rd = source.Insured3rd.RepairCost;
            dest.RCV3rd = source.Insured3rd.RCV;
            dest.ACV3rd = source.Insured3rd.ACV;
        }


        /// <summary>
        /// Right after the flattening CopyTo this returns true, provided CityStZip yields the same
        /// text for an unchanged address; any differing field makes it false.
        /// </summary>
        public static bool IsEqual(this IPrelimDamageAssessmentDoc source, IPrelimDmgAssessmentDoc peer) {
            return peer.FICONumber == source.FICONumber
                   && peer.RepairCost1st == source.Insured1st.RepairCost
                   && peer.Insured2nd == source.Insured2nd.Insured
                   && peer.Street2nd == source.Insured2nd.Address.Street
                   && peer.CityStZip2nd == source.Insured2nd.CityStZip()
                   && peer.PolicyNo2nd == source.Insured2nd.PolicyNo
                   && peer.RepairCost2nd == source.Insured2nd.RepairCost
                   && peer.RCV2nd == source.Insured2nd.RCV
                   && peer.ACV2nd == source.Insured2nd.ACV
                   && peer.Insured3rd == source.Insured3rd.Insured
                   && peer.Street3rd == source.Insured3rd.Address.Street
                   && peer.CityStZip3rd == source.Insured3rd.CityStZip()
                   && peer.PolicyNo3rd == source.Insured3rd.PolicyNo
                   && peer.RepairCost3rd == source.Insured3rd.RepairCost
                   && peer.RCV3rd == source.Insured3rd.RCV
                   && peer.ACV3rd == source.Insured3rd.ACV;
        }
    }
}
