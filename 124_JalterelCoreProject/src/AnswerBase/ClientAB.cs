/*
 * Answers client-specific questions for an estimate. GetValue maps the mortgage-holder,
 * loan-number and third-party-claimant question IDs to properties that read the estimate's client
 * contact. Every other question ID goes to the ContactDocAB base, which was built from the same
 * client and the estimate's general data provider.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.Extensions.Contact;
using Sketch.CoreEnumerations;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.AnswerBase
{
    public class ClientAB : ContactAB.ContactDocAB, IAnswerBase
    {
        #region Data

        private EstDataBase _estData = null;
        private IClientDoc _client = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The client reference is captured once here, and the properties below read that captured
        /// contact rather than looking it up again through estData.
        /// </summary>
        public ClientAB(EstDataBase estData)
            : base(estData.Estimate.Contacts.Client, estData.GetGeneralDataProvider())
        {
            _estData = estData;
            _client = _estData.Estimate.Contacts.Client;
        }

        #endregion

        /// <summary>
        /// Each handled ID returns OK with its property value; for any other ID the base class sets
        /// both the answer and the status.
        /// </summary>
        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            switch ((ABID)question.QuestionID)
            {
                case ABID.MORT_HOLDER:
                    answer = MortgageHolder;
                    return ABStatus.OK;

                case ABID.MORT_LOAN_NUM:
                    answer = MortgageLoadNumber;
                    return ABStatus.OK;

                case ABID.THIRD_PARTY_CLAIMANT:
                    answer = ThirdPartyClaimant;
                    return ABStatus.OK;

                default:
                    return base.GetValue(filter, question, out answer);
            }
        }

        #region Properties

        public string MortgageHolder
        {
            get
            {
                // With no mortgages the answer is an empty string, so the list helper is only
                // called when at least one mortgage exists.
                return _client.Mortgages.Items.Count == 0 ?
                    "" :
                    _client.Mortgages.GetMortgageeList(RS.NONE);
            }
        }

        public string MortgageLoadNumber
        {
            get
            {
                return _client.Mortgages.Items.Count == 0 ?
                    "" :
                    _client.Mortgages.GetLoanNumberList();
            }
        }

        public bool ThirdPartyClaimant
        {
            get { return (_client.CarrierContactType == ContactDocExtensions.CONTACT_TYPE_CLAIMANT); }
        }

        #endregion
    }
}
