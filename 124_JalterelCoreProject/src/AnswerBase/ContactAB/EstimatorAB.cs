/*
 * Wraps an estimator's contact document. It answers three adjuster and tax fields at the leaf
 * level and passes every other question, and any query with further filter steps, to the
 * ContactDocAB base.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class EstimatorAB : ContactDocAB, IAnswerBase
    {
        public EstimatorAB(IContactDoc estimator, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)            
            :base(estimator, translator, useDashForAreaCodeSeparator, buildProduct)
        {
        }

        public EstimatorAB(IContactDoc estimator, IGeneralDataProvider state)
            : this(estimator, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }

        /// <summary>
        /// With filter.Next null, only the three IDs below are handled here. All others, and all
        /// multi-step filters, go to the base with the unchanged filter.
        /// </summary>
        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            if (filter.Next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.ADJUSTER_NUMBER:
                        answer = AdjusterNumber;
                        return ABStatus.OK;
                    case ABID.ADJUSTER_FCN:
                        answer = AdjusterFCN;
                        return ABStatus.OK;
                    case ABID.TAX_ID:
                        answer = TaxID;
                        return ABStatus.OK;
                }
            }

            return base.GetValue(filter, question, out answer);
        }

        /// <summary>
        /// This and the next two properties return an empty string and read nothing from the
        /// estimator document.
        /// </summary>
        public string AdjusterNumber
        {
            get
            {
                return string.Empty;
            }
        }

        public string AdjusterFCN
        {
            get
            {
                return string.Empty;
            }
        }

        public string TaxID
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
