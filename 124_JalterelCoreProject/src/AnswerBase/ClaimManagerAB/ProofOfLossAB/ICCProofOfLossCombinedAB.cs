using System;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.ProofOfLossAB
{
    /// <summary>
    /// Provides AnswerBase for ICC proof of loss document
    /// </summary>
    public class ICCProofOfLossCombinedAB : IAnswerBase
    {
        private ICombinedICC_POL _combinedICC_POL;
        private EstDataBase _estData;

        /// <summary>
        /// Constructor for ICCProofOfLossCombinedAB.
        /// </summary>
        /// <param name="estData">EstDataBase object</param>
        /// <param name="combinedICC_POL">Combined ICC ProofOfLoss document</param>
        public ICCProofOfLossCombinedAB(EstDataBase estData, ICombinedICC_POL combinedICC_POL)
        {
            _estData = estData;
            _combinedICC_POL = combinedICC_POL;
        }

        /// <summary>
        /// Answer the question.
        /// </summary>
        /// <param name="question">the question to answer.</param>
        /// <param name="answer">the answer.</param>
        /// <returns>Whether the question was answered.</returns>
        public bool GetValue(ABID question, out Object answer)
        {
            // Maps each supported question identifier to one property of the combined ICC
            // document; anything else yields a null answer and false so the caller can try another
            // answer base.
            switch (question)
            {
                case ABID.DATE:
                    answer = Date;
                    return true;
                case ABID.INSURANCE:
                    answer = Insurance;
                    return true;
                case ABID.COMPLIANCE:
                    answer = Compliance;
                    return true;
                case ABID.COVERAGE:
                    answer = Coverage;
                    return true;
                case ABID.ICC:
                    answer = ICC;
                    return true;
                case ABID.MITIGATION_BENEFIT:
                    answer = MitigationBenefit;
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
            // A request for all answers is never served here, since every value this class exposes
            // is a single scalar.
            if (filter.Answer.AllAnswers)
                return ABStatus.NotHandled;

            // This class is a leaf in the filter chain: a further nested filter means the question
            // targets something deeper, which it cannot resolve.
            if (filter.Next != null)
                return ABStatus.NotHandled;

            // The question identifier is cast straight to ABID; an identifier with no matching
            // case falls through to NotHandled rather than failing.
            if (GetValue((ABID)question.QuestionID, out answer))
                return ABStatus.OK;

            return ABStatus.NotHandled;
        }

        /// <summary>
        /// PolicyTerm
        /// </summary>
        public string PolicyTerm
        {
            // Formats the policy period as "start - end" using the current culture's short date,
            // so the exact text depends on the culture the report runs under.
            get { return string.Format("{0} - {1}", _estData.Estimate.Adm.CoverageLossInfo.PolicyStart.ToShortDateString(), _estData.Estimate.Adm.CoverageLossInfo.PolicyEnd.ToShortDateString()); }
        }

        /// <summary>
        /// Date
        /// </summary>
        public DateTime Date
        {
            get { return _combinedICC_POL.FileDate; }
        }

        /// <summary>
        /// Insurance
        /// </summary>
        public double Insurance
        {
            get { return _combinedICC_POL.InsuranceAmount; }
        }

        /// <summary>
        /// Compliance
        /// </summary>
        public double Compliance
        {
            get { return _combinedICC_POL.ComplianceAmount; }
        }

        /// <summary>
        /// Coverage
        /// </summary>
        public double Coverage
        {
            get { return _combinedICC_POL.AmountPaidCovA; }
        }

        /// <summary>
        /// ICC
        /// </summary>
        public double ICC
        {
            get { return _combinedICC_POL.AmountPaidICC; }
        }

        /// <summary>
        /// Mitigationbenefit
        /// </summary>
        public string MitigationBenefit
        {
            get { return _combinedICC_POL.Mitigation; }
        }

    }
}
