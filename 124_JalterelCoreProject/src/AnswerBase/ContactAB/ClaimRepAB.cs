/*
 * Adds adjuster number, FCN and tax ID answers from a claim rep document on top of the shared
 * contact answers. When the filter is not chained, those three question IDs are answered here.
 * Every other ID, and any chained filter, goes to the base class's GetValue.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.Contact;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ClaimRepAB : ContactDocAB, IAnswerBase
    {
        /// <summary>
        /// Kept as the claim rep type so the adjuster members can be read; the base class gets the
        /// same document.
        /// </summary>
        IClaimRepDoc _crDoc;

        public ClaimRepAB(IClaimRepDoc claimRep, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
            :base(claimRep, translator, useDashForAreaCodeSeparator, buildProduct)
        {
            _crDoc = claimRep;
        }

        public ClaimRepAB(IClaimRepDoc claimRep, Busi.IGeneralDataProvider state)
            :this(claimRep, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }

        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // Only unchained filters can match the adjuster questions. The switch has no default,
            // so unmatched IDs fall through to the base call.
            if(filter.Next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.ADJUSTER_NUMBER:
                    {
                        answer = AdjusterNumber;
                        return ABStatus.OK;
                    }
                    case ABID.ADJUSTER_FCN:
                    {
                        answer = AdjusterFCN;
                        return ABStatus.OK;
                    }
                    case ABID.TAX_ID:
                    {
                        answer = TaxID;
                        return ABStatus.OK;
                    }
                }
            }

            return base.GetValue(filter, question, out answer);
        }

        public string AdjusterNumber
        {
            get
            {
                return _crDoc.AdjusterNumber;
            }
        }

        public string AdjusterFCN
        {
            get
            {
                return _crDoc.AdjusterFCN;
            }
        }

        public string TaxID
        {
            get
            {
                // The TaxID answer comes from the document's AdjusterTaxID.
                return _crDoc.AdjusterTaxID;
            }
        }
    }
}
