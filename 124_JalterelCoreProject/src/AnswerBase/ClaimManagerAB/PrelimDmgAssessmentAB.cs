/*
 * Answers preliminary damage assessment questions for up to three insured locations. The
 * constructor takes the assessment object that GetCopy() returns and writes the first location's
 * policy number, property address and coverage valuations into it from the estimate. It then wraps
 * each location document in a PrelimDmgAssessmentLocationAB. GetValue answers a single-pair filter
 * by mapping position-specific question IDs such as STREET_2ND or RCV_3RD onto those wrappers. The
 * wrappers read their document each time a property is read, so every answer reflects the document
 * at that moment, including the values the constructor wrote.
 */
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB
{
    public class PrelimDmgAssessmentAB : IAnswerBase
    {
        private EstDataBase _estData;
        /// <summary>
        /// This is the object returned by GetCopy() in the constructor. The constructor writes into
        /// it, and FICONumber and the three location wrappers read from it.
        /// </summary>
        private IPrelimDamageAssessmentDoc _prelimDmgAssessmentDoc;

        public PrelimDmgAssessmentAB(EstDataBase estData)
        {
            _estData = estData;
            // Later writes go to the object GetCopy() returns, not to
            // ClaimInfo.PrelimDamageAssessment as reached through the estimate. Because the
            // wrappers are built from this same returned object, what they answer includes the
            // values written below.
            _prelimDmgAssessmentDoc = _estData.Estimate.ClaimInfo.PrelimDamageAssessment.GetCopy();

            IAddressDoc propertyAddress;
            // A client with no address under the key "Property" gets one from CreateItem. This
            // gives the address reads below an object to read, and the first location's address
            // then holds whatever values CreateItem starts that item with.
            if (!_estData.Estimate.Contacts.Client.Addresses.Get("Property", out propertyAddress))
            {
                propertyAddress = _estData.Estimate.Contacts.Client.Addresses.CreateItem();
            }

            // Only Insured1st is filled from the estimate. Insured2nd and Insured3rd keep whatever
            // the returned document already held for them.
            _prelimDmgAssessmentDoc.Insured1st.PolicyNo = _estData.Estimate.Adm.CoverageLossInfo.Policy;
            _prelimDmgAssessmentDoc.Insured1st.Address.Street = propertyAddress.Streets();
            _prelimDmgAssessmentDoc.Insured1st.Address.City = propertyAddress.City;
            _prelimDmgAssessmentDoc.Insured1st.Address.Postal = propertyAddress.Postal;
            _prelimDmgAssessmentDoc.Insured1st.Address.State = propertyAddress.State;
            // Main-structure RCV and ACV come from the first structural coverage valuation. The
            // other-structure figures come from the other-structural valuation lookups, and
            // contents ACV comes from the first contents valuation.
            _prelimDmgAssessmentDoc.Insured1st.RCV = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralRCVValuation();
            _prelimDmgAssessmentDoc.Insured1st.ACV = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstStructuralACVValuation();
            _prelimDmgAssessmentDoc.Insured1st.RCVOtherStructures = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetOtherStructuralRCVValuation();
            _prelimDmgAssessmentDoc.Insured1st.ACVOtherStructures = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetOtherStructuralACVValuation();
            _prelimDmgAssessmentDoc.Insured1st.ACVContents = _estData.Estimate.Adm.CoverageLossInfo.Coverages.GetFirstContentsACVValuation();

            // Each wrapper keeps the location document it is given, so it reads that document's
            // values at question time rather than at construction.
            Insured1st = new PrelimDmgAssessmentLocationAB(_prelimDmgAssessmentDoc.Insured1st);                 
            Insured2nd = new PrelimDmgAssessmentLocationAB(_prelimDmgAssessmentDoc.Insured2nd);
            Insured3rd = new PrelimDmgAssessmentLocationAB(_prelimDmgAssessmentDoc.Insured3rd);
        }


        /// <summary>
        /// Answers only when the filter chain has a single pair. That pair's question ID selects
        /// both the location and the field, so one flat question list can reach all three
        /// locations.
        /// </summary>
        public ABStatus GetValue(ABSymbolTree3Doc.ABPair filter, ABSymbolTree3Doc.ABQuestion question, out object answer)
        {
            answer = null;

            // not dealing with all filtering just yet so pass - Code Pertinent:CHCK-8
            if (filter.Answer.AllAnswers) return ABStatus.NotHandled;

            // are we at the end of the list
            if (filter.Next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    // For the first location only the repair cost has a case here. Any other
                    // first-location ID, and every ID not listed, falls through to NotHandled.
                    case ABID.FICO_NUMBER:
                        answer = FICONumber;
                        return ABStatus.OK;
                    case ABID.REPAIR_COST_1ST:
                        answer = Insured1st.RepairCost;
                        return ABStatus.OK;
                    case ABID.INSURED_2ND:
                        answer = Insured2nd.Insured;
                        return ABStatus.OK;
                    case ABID.STREET_2ND:
                        answer = Insured2nd.Street;
                        return ABStatus.OK;
                    case ABID.CITY_ST_ZIP_2ND:
                        answer = Insured2nd.CityStZip;
                        return ABStatus.OK;
                    case ABID.POLICY_NO_2ND:
                        answer = Insured2nd.PolicyNo;
                        return ABStatus.OK;
                    case ABID.REPAIR_COST_2ND:
                        answer = Insured2nd.RepairCost;
                        return ABStatus.OK;
                    case ABID.RCV_2ND:
                        answer = Insured2nd.RCV;
                        return ABStatus.OK;
                    case ABID.ACV_2ND:
                        answer = Insured2nd.ACV;
                        return ABStatus.OK;
                    case ABID.INSURED_3RD:
                        answer = Insured3rd.Insured;
                        return ABStatus.OK;
                    case ABID.STREET_3RD:
                        answer = Insured3rd.Street;
                        return ABStatus.OK;
                    case ABID.CITY_ST_ZIP_3RD:
                        answer = Insured3rd.CityStZip;
                        return ABStatus.OK;
                    case ABID.POLICY_NO_3RD:
                        answer = Insured3rd.PolicyNo;
                        return ABStatus.OK;
                    case ABID.REPAIR_COST_3RD:
                        answer = Insured3rd.RepairCost;
                        return ABStatus.OK;
                    case ABID.RCV_3RD:
                        answer = Insured3rd.RCV;
                        return ABStatus.OK;
                    case ABID.ACV_3RD:
                        answer = Insured3rd.ACV;
                        return ABStatus.OK;
                }
            }
            // This is reached for a filter chain longer than one pair and for any unlisted ID, and
            // answer stays null in both cases.
            return ABStatus.NotHandled;
        }

        public string FICONumber
        {
            get
            {
                // Read from the assessment object the constructor filled, not from the estimate.
                return _prelimDmgAssessmentDoc.FICONumber;
            }
        }

        /// <summary>
        /// These three are assigned only in the constructor, one for each location document.
        /// </summary>
        public PrelimDmgAssessmentLocationAB Insured1st { get; private set; }
        public PrelimDmgAssessmentLocationAB Insured2nd { get; private set; }
        public PrelimDmgAssessmentLocationAB Insured3rd { get; private set; }

        /// <summary>
        /// Exposes one location's document as read-only properties. Each property reads the
        /// document on every call and nothing is cached.
        /// </summary>
        public class PrelimDmgAssessmentLocationAB
        {
            IPrelimDmgAssessmentLocationDoc _prelimDmgAssessmentLocationDoc;

            public PrelimDmgAssessmentLocationAB(IPrelimDmgAssessmentLocationDoc prelimDmgAssessmentLocationDoc)
            {
                _prelimDmgAssessmentLocationDoc = prelimDmgAssessmentLocationDoc;
            }


            public ABStatus GetValue(ABSymbolTree3Doc.ABQuestion question, out object answer)
            {
                // Uses location-neutral IDs, so the caller decides which location's wrapper to
                // ask. ZIP returns Postal, REPAIR returns RepairCost and CONTENTS_ACV returns
                // ACVContents.
                switch ((ABID)question.QuestionID)
                {
                    case ABID.INSURED:
                        answer = Insured;
                        return ABStatus.OK;
                    case ABID.STREET:
                        answer = Street;
                        return ABStatus.OK;
                    case ABID.CITY:
                        answer = City;
                        return ABStatus.OK;
                    case ABID.STATE:
                        answer = State;
                        return ABStatus.OK;
                    case ABID.ZIP:
                        answer = Postal;
                        return ABStatus.OK;
                    case ABID.CITY_STATE_ZIP:
                        answer = CityStZip;
                        return ABStatus.OK;
                    // Both policy IDs return the same PolicyNo value.
                    case ABID.POLICY_NUM:
                    case ABID.POLICY_NUMBER:
                        answer = PolicyNo;
                        return ABStatus.OK;
                    case ABID.REPAIR:
                        answer = RepairCost;
                        return ABStatus.OK;
                    case ABID.RCV:
                        answer = RCV;
                        return ABStatus.OK;
                    case ABID.ACV:
                        answer = ACV;
                        return ABStatus.OK;
                    case ABID.CONTENTS_ACV:
                        answer = ACVContents;
                        return ABStatus.OK;
                    default:
                        // Any ID not listed gives a null answer and NotHandled.
                        answer = null;
                        return ABStatus.NotHandled;
                }
            }

            public string Insured
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.Insured;
                }
            }

            public string Street
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.Address.Street;
                }
            }

            public string City
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.Address.City;
                }
            }

            public string State
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.Address.State;
                }
            }

            public string Postal
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.Address.Postal;
                }
            }

            public string CityStZip
            {
                get
                {
                    // This comes from the CityStZip() extension on the location document, not from
                    // the City, State and Postal properties of this class.
                    return _prelimDmgAssessmentLocationDoc.CityStZip();
                }
            }

            public string PolicyNo
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.PolicyNo;
                }
            }

            public double RepairCost
            {
                get
                {
                    // Money values are returned exactly as the document stores them, with no
                    // rounding or bounding here.
                    return _prelimDmgAssessmentLocationDoc.RepairCost;
                }
            }

            public double RCV
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.RCV;
                }
            }

            public double ACV
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.ACV;
                }
            }

            public double RepairCostContents
            {
                get
                {
                    // RepairCostContents and the other-structure values below have no case in
                    // GetValue, so they can be reached only by reading the property.
                    return _prelimDmgAssessmentLocationDoc.RepairCostContents;
                }
            }

            public double ACVContents
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.ACVContents;
                }
            }

            public double RepairCostOtherStructureContents
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.RepairCostOtherStructureContents;
                }
            }

            public double RepairCostOtherStructures
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.RepairCostOtherStructures;
                }
            }

            public double RCVOtherStructures
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.RCVOtherStructures;
                }
            }

            public double ACVOtherStructures
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.ACVOtherStructures;
                }
            }

            public double ACVOtherStructuresContents
            {
                get
                {
                    return _prelimDmgAssessmentLocationDoc.ACVOtherStructuresContents;
                }
            }

        }

    }
}
