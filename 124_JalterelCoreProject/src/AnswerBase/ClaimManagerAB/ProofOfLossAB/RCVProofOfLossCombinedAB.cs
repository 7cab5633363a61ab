using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Accumulation;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB
{
    /// <summary>
    /// Provides AnswerBase for RCV document
    /// </summary>
    public class RCVProofOfLossCombinedAB : IAnswerBase
    {
        private ICombinedRCV_POL _combinedRCV_POL;
        private EstDataBase _estData;

        /// <summary>
        /// Constructor for RCVProofOfLossCombinedAB.
        /// </summary>
        /// <param name="estData">EstDataBase object</param>
        /// <param name="combinedRCV_POL">Combined RCVProofOfLoss document</param>
        public RCVProofOfLossCombinedAB(EstDataBase estData, ICombinedRCV_POL combinedRCV_POL)
        {
            _estData = estData;
            _combinedRCV_POL = combinedRCV_POL;
        }

        /// <summary>
        /// Answer the question.
        /// </summary>
        /// <param name="question">the question to answer.</param>
        /// <param name="answer">the answer.</param>
        /// <returns>Whether the question was answered.</returns>
        public bool GetValue(ABID question, out Object answer)
        {
            // Unknown identifiers give a null answer and false; the filter overload maps that to
            // NotHandled.
            switch (question)
            {
                case ABID.CHANGES:
                    answer = Changes;
                    return true;
                case ABID.NUMDAYS:
                    answer = NumDays;
                    return true;
                case ABID.SUPP_CLAIM:
                    answer = SuppClaim;
                    return true;
                case ABID.PART_PROOF:
                    answer = PartialProof;
                    return true;
                case ABID.PART_AMT:
                    answer = PartialAmount;
                    return true;
                case ABID.COMMENTS:
                    answer = Comments;
                    return true;
                case ABID.OTHER:
                    answer = Other;
                    return true;
                case ABID.FILED_UNITS:
                    answer = FiledUnits;
                    return true;
                default:
                    answer = null;
                    return false;
            }
        }

        /// <summary>
        /// Gets the answer the the specified question with the specified filter.
        /// </summary>
        /// <param name="filter">Filters answer for specific context</param>
        /// <param name="question">Question to be answered</param>
        /// <param name="answer">Output text for the answer</param>
        /// <returns>If the value has been answered</returns>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out Object answer)
        {
            answer = null;
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            if (filter.Next != null)
                return ABStatus.NotHandled;

            if (GetValue((ABID)question.QuestionID, out answer))
                return ABStatus.OK;

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Changes
        /// </summary>
        public string Changes
        {
            get { return _combinedRCV_POL.Changes; }
        }

        /// <summary>
        /// NumDays
        /// </summary>
        public int NumDays
        {
            // NumDays is read from the document's SuppClaim member, while the SuppClaim property
            // below comes from separate sources.
            get { return _combinedRCV_POL.SuppClaim; }
        }

        /// <summary>
        /// SuppClaim
        /// </summary>
        public double SuppClaim
        {
            get 
            {
                // With the new flood form UI, the supplemental claim is the loss-recap potential
                // supplement total over all coverages (null filter); otherwise the stored RCV
                // amount on the estimate's proof of loss is used, not the wrapped document.
                if (_estData.Estimate.ClaimInfo.UseNewFloodFormUI)
                    return _estData.Estimate.Adm.CoverageLossInfo.GetLossRecapPotentialSupplementClaimTotal(null); 
                else
                    return _estData.Estimate.ClaimInfo.ProofOfLoss.RCVProofOfLoss.SuppClaimAmount;
            }
        }

        /// <summary>
        /// PartialProof
        /// </summary>
        public bool PartialProof
        {
            get { return _combinedRCV_POL.PartialProof; }
        }

        /// <summary>
        /// PartialAmount
        /// </summary>
        public double PartialAmount
        {
            get { return _combinedRCV_POL.PartialProofAmount; }
        }

        /// <summary>
        /// Comments
        /// </summary>
        public string Comments
        {
            get { return _combinedRCV_POL.Comments; }
        }
        
        /// <summary>
        /// other
        /// </summary>
        public string Other
        {
            get { return _combinedRCV_POL.OtherInterested; }
        }

        /// <summary>
        /// FiledUnits
        /// </summary>
        public string FiledUnits
        {
            get 
            { 
                string locationText;
                // The final argument selects a variant of the location text; the result is
                // lower-cased for insertion into running form text.
                FloodFormUtils.FiledUnitsEnumToString(_combinedRCV_POL.FiledUnits, out locationText, true);
                return locationText.ToLower(); 
            }
        }
    }

}
