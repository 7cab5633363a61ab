/*
 * Answers notice-of-loss questions for the answer-base lookup by reading the estimate's
 * notice-of-loss document and the client's contacts. When the filter has no next link, GetValue
 * answers the question itself. Otherwise it hands the next link to a child answer base chosen by
 * that link's question ID. The children for building, contents, contacts, other insurance and the
 * three addresses are created on first use and kept for later calls. The mortgagee and loss payee
 * answers depend on the client's NoneChecked flags.
 */
using System;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.AnswerBase.ContactAB;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ClaimDoc;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;

namespace Jalterel.Core.Project.AnswerBase.ClaimManagerAB.NoticeOfLossAB
{
    public class NoticeOfLossAB : IAnswerBase
    {
        private EstDataBase _estData;
        private INoticeOfLossDoc _noticeOfLossDoc;
        private NoticeOfLossBuildingAB _building;
        private NoticeOfLossContentsAB _contents;
        private NoticeOfLossContactsAB _contacts;
        private NoticeOfLossOtherInsuranceAB _otherInsurance;
        private AddressAB _propertyAddress;
        private AddressAB _forwardedAdjuster;
        private AddressAB _ecAdjuster;

        /// <summary>
        /// A filter that asks for all answers is left to other handlers. With no next link, each
        /// listed question ID sets answer and returns OK. Any other ID returns NotHandled with
        /// answer still null.
        /// </summary>
        public ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // set this default in case not found below
            answer = null;

            if (filter.Answer.AllAnswers)
            {
                return ABStatus.NotHandled;
            }

            // Here the next link chooses the child. The question is passed on unchanged, and the
            // child works through the rest of the filter.
            var nextFilter = filter.Next;
            if (nextFilter == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.ADDRESS:
                        answer = this.Address;
                        break;
                    case ABID.CAT_SERIAL:
                        answer = this.CatSerial;
                        break;
                    case ABID.CAT_ZONE:
                        answer = this.CatZone;
                        break;
                    case ABID.COPY1:
                        answer = this.Copy1;
                        break;
                    case ABID.COPY2:
                        answer = this.Copy2;
                        break;
                    case ABID.COPY3:
                        answer = this.Copy3;
                        break;
                    case ABID.DATE:
                        answer = this.Date;
                        break;
                    case ABID.EC_ADJ:
                        // As the final question, EC_ADJ and FWD_ADJ give only the adjuster's name.
                        // As a link in the filter, they route the question to the adjuster's whole
                        // AddressAB.
                        answer = this.ECAdjuster.Name;
                        break;
                    case ABID.EST_LOSS:
                        answer = this.EstLoss;
                        break;
                    case ABID.FLOOD:
                        answer = this.Flood;
                        break;
                    case ABID.FWD_ADJ:
                        answer = this.ForwardedAdjuster.Name;
                        break;
                    case ABID.MORTGAGEE:
                        answer = this.Mortgagee;
                        break;
                    case ABID.LOSS_PAYEE:
                        answer = this.LossPayee;
                        break;
                    case ABID.LOSS_PAYEE_ADDR:
                        answer = this.LossPayeeAddr;
                        break;
                    case ABID.MUDSLIDE:
                        answer = this.Mudslide;
                        break;
                    case ABID.PROB_LOSS:
                        answer = this.ProbableLoss;
                        break;
                    // As the final question, LOCATION gives the formatted property address. As a
                    // link, it routes the question into PropertyAddress.
                    case ABID.LOCATION:
                        answer = this.Location;
                        break;
                    case ABID.REMARKS:
                        answer = this.Remarks;
                        break;
                    default:
                        return ABStatus.NotHandled;
                }
                return ABStatus.OK;
            }

            switch ((ABID)nextFilter.Question.QuestionID)
            {
                case ABID.BUILDING: return this.Building.GetValue(nextFilter, question, out answer);
                case ABID.CONTENTS: return this.Contents.GetValue(nextFilter, question, out answer);
                case ABID.OTHER_INS: return this.OtherInsurance.GetValue(nextFilter, question, out answer);
                case ABID.LOCATION: return this.PropertyAddress.GetValue(nextFilter, question, out answer);
                case ABID.CONTACT: return this.Contacts.GetValue(nextFilter, question, out answer);
                case ABID.EC_ADJ: return this.ECAdjuster.GetValue(nextFilter, question, out answer);
                case ABID.FWD_ADJ: return this.ForwardedAdjuster.GetValue(nextFilter, question, out answer);
            }

            // A link ID not listed above leaves answer null.
            return ABStatus.NotHandled;
        }

        /// <summary>
        /// Only the notice-of-loss document is read here. The child answer bases are built from
        /// _estData when first asked for.
        /// </summary>
        public NoticeOfLossAB(EstDataBase estData)
        {
            _estData = estData;
            _noticeOfLossDoc = _estData.Estimate.ClaimInfo.NoticeOfLoss;
        }

        /// <summary>
        /// Created on first use and cached, so repeated questions reuse one child. The building
        /// document it wraps is read at that first use.
        /// </summary>
        public NoticeOfLossBuildingAB Building
        {
            get
            {
                return _building ?? (_building = new NoticeOfLossBuildingAB(_noticeOfLossDoc.Building));
            }
        }

        public NoticeOfLossContentsAB Contents
        {
            get
            {
                return _contents ?? (_contents = new NoticeOfLossContentsAB(_noticeOfLossDoc.Contents));
            }
        }

        public NoticeOfLossContactsAB Contacts
        {
            get
            {
                return _contacts ?? (_contacts = new NoticeOfLossContactsAB(_estData));
            }
        }

        public NoticeOfLossOtherInsuranceAB OtherInsurance
        {
            get
            {
                return _otherInsurance ?? (_otherInsurance = new NoticeOfLossOtherInsuranceAB(_estData));
            }
        }

        public AddressAB PropertyAddress
        {
            get
            {
                // The property address pairs the notice-of-loss address with the client's contact
                // methods and name.
                return _propertyAddress ?? (_propertyAddress = new AddressAB(_noticeOfLossDoc.PropertyAddress, _estData.Estimate.Contacts.Client.ContactMethods, _estData.Estimate.Contacts.Client.Name, _estData.GetGeneralDataProvider()));
            }
        }

        public AddressAB ForwardedAdjuster
        {
            get
            {
                // The adjuster answer bases take address, contact methods and name from the
                // adjuster document alone.
                return _forwardedAdjuster ?? (_forwardedAdjuster = new AddressAB(_noticeOfLossDoc.ForwardedAdjusterDoc.Address, _noticeOfLossDoc.ForwardedAdjusterDoc.ContactMethods, _noticeOfLossDoc.ForwardedAdjusterDoc.Name, _estData.GetGeneralDataProvider()));
            }
        }
        public AddressAB ECAdjuster
        {
            get
            {
                return _ecAdjuster ?? (_ecAdjuster = new AddressAB(_noticeOfLossDoc.ECAdjusterDoc.Address, _noticeOfLossDoc.ECAdjusterDoc.ContactMethods, _noticeOfLossDoc.ECAdjusterDoc.Name, _estData.GetGeneralDataProvider()));
            }
        }
        /// <summary>
        /// Gives the mortgagee address only when the client's mortgages are not marked NoneChecked,
        /// and an empty string otherwise.
        /// </summary>
        public string Address
        {
            get
            {
                if (!this._estData.Estimate.Contacts.Client.Mortgages.NoneChecked)
                {
                    return this._noticeOfLossDoc.MortgageeAddress;
                }
                else
                {
                    return "";
                }
            }
        }

        public string CatSerial
        {
            get
            {
                return this._noticeOfLossDoc.CatSerialNo;
            }
        }

        public string CatZone
        {
            get
            {
                return this._noticeOfLossDoc.CatZone;
            }
        }

        public string Copy1
        {
            get
            {
                return this._noticeOfLossDoc.Copy1;
            }
        }

        public string Copy2
        {
            get
            {
                return this._noticeOfLossDoc.Copy2;
            }
        }

        public string Copy3
        {
            get
            {
                return this._noticeOfLossDoc.Copy3;
            }
        }

        public DateTime Date
        {
            get
            {
                return this._noticeOfLossDoc.ReportDate;
            }
        }

        public double EstLoss
        {
            get
            {
                return this._noticeOfLossDoc.EstimatedLoss;
            }
        }

        public bool Flood
        {
            get
            {
                return this._noticeOfLossDoc.Flood;
            }
        }

        /// <summary>
        /// With NoneChecked set this returns the resource string for none. Address checks the same
        /// flag but returns an empty string instead.
        /// </summary>
        public string Mortgagee
        {
            get
            {
                var mortgagesDoc = this._estData.Estimate.Contacts.Client.Mortgages;
                if (mortgagesDoc.NoneChecked)
                {
                    return ResourceStrings.Data.RS.NONE;
                }
                else
                {
                    return mortgagesDoc.GetSingleMortgagee();
                }
            }
        }

        public string LossPayee
        {
            get
            {
                ProjDoc.ILossPayeesDoc lossPayeesDoc = this._estData.Estimate.Contacts.Client.LossPayees;
                if (lossPayeesDoc.NoneChecked)
                {
                    return ResourceStrings.Data.RS.NONE;
                }
                else
                {
                    return lossPayeesDoc.GetSingleLossPayee();
                }
            }
        }

        /// <summary>
        /// Follows the same rule as Address, using the loss payees' NoneChecked flag.
        /// </summary>
        public string LossPayeeAddr
        {
            get
            {
                if (!this._estData.Estimate.Contacts.Client.LossPayees.NoneChecked)
                {
                    return this._noticeOfLossDoc.LossPayeeAddress;
                }
                else
                {
                    return "";
                }
            }
        }

        public bool Mudslide
        {
            get
            {
                return this._noticeOfLossDoc.Mudslide;
            }
        }

        public double ProbableLoss
        {
            get
            {
                return this._noticeOfLossDoc.ProbableLoss;
            }
        }

        /// <summary>
        /// Reads through the cached PropertyAddress, so the first call creates that child.
        /// </summary>
        public string Location
        {
            get
            {
                return PropertyAddress.FormattedAddress;
            }
        }

        public string Remarks
        {
            get
            {
                return this._noticeOfLossDoc.Remarks;
            }
        }
    }
}
