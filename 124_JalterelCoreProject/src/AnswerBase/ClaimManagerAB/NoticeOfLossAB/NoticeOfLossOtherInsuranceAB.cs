/*
 * Answers other-insurance questions from two documents. The notice-of-loss other-insurance section
 * supplies description, building, contents and whether any other insurance exists. The final
 * report's other-insurance section supplies flood coverage, type, company and policy. GetValue
 * maps each listed question ID to one of these properties, and InsuranceInfo joins company, type
 * and policy into a single display string.
 */
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.ResourceStrings.Report;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossOtherInsuranceAB: IAnswerBase
    {
        private INOLOtherInsDoc _nolOtherInsDoc;
        private IOtherInsuranceDoc _otherInsuranceDoc;

        /// <summary>
        /// Both document references are taken once, when the answer base is constructed.
        /// </summary>
        public NoticeOfLossOtherInsuranceAB(EstDataBase estData)
        {
            _nolOtherInsDoc = estData.Estimate.ClaimInfo.NoticeOfLoss.OtherInsurance;
            _otherInsuranceDoc = estData.Estimate.ClaimInfo.FinalRpt.OtherInsurance;
        }

        /// <summary>
        /// Ignores filter.Next and answers from the question ID alone. Unlisted IDs leave answer
        /// null and return NotHandled.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            switch ((ABID)question.QuestionID)
            {
                case ABID.DESC:
                    answer = this.Description;
                    return ABStatus.OK;
                case ABID.BUILDING:
                    answer = this.Building;
                    return ABStatus.OK;
                // As the final question here, OTHER_INS gives whether any other insurance exists.
                // In NoticeOfLossAB the same ID, used as a link, is what routes questions to this
                // class.
                case ABID.OTHER_INS:
                    answer = this.HasOtherInsurance;
                    return ABStatus.OK;
                case ABID.CONTENTS:
                    answer = this.Contents;
                    return ABStatus.OK;
                case ABID.FLOOD:
                    answer = this.Flood;
                    return ABStatus.OK;
                case ABID.TYPE:
                    answer = this.Type;
                    return ABStatus.OK;
                case ABID.COMPANY:
                    answer = this.Company;
                    return ABStatus.OK;
                case ABID.POLICY_NUM:
                    answer = this.PolicyNumber;
                    return ABStatus.OK;
            }

            return ABStatus.NotHandled;
        }

        public string Description
        {
            get
            {
                return this._nolOtherInsDoc.Description;
            }
        }

        /// <summary>
        /// Flood is read from the final report document, unlike Building and Contents, which come
        /// from the notice-of-loss section.
        /// </summary>
        public bool Flood
        {
            get
            {
                return this._otherInsuranceDoc.CoversFlood;
            }
        }

        public bool Building
        {
            get
            {
                return this._nolOtherInsDoc.Building;
            }
        }

        public bool HasOtherInsurance
        {
            get
            {
                return this._nolOtherInsDoc.Any;
            }
        }

        public bool Contents
        {
            get
            {
                return this._nolOtherInsDoc.Contents;
            }
        }

        public string Type
        {
            get
            {
                return this._otherInsuranceDoc.Type;
            }
        }

        public string Company
        {
            get
            {
                return this._otherInsuranceDoc.Company;
            }
        }

        public string PolicyNumber
        {
            get
            {
                return this._otherInsuranceDoc.Policy;
            }
        }

        /// <summary>
        /// Gives an empty string when no other insurance exists, whatever company, type and policy
        /// hold. Otherwise it returns three label-and-value pairs in the order company, type,
        /// policy, each label a resource string, with semicolons between the pairs and two spaces
        /// before the last pair.
        /// </summary>
        public string InsuranceInfo
        {
            get
            {
                if (!HasOtherInsurance)
                {
                    return "";
                }

                return string.Format("{0} {1}; {2} {3};  {4} {5}", 
                    RS.RES_TOK_668, Company,  RS.RES_TOK_6054, Type, RS.RES_TOK_722, PolicyNumber);
            }
        }
    }
}
