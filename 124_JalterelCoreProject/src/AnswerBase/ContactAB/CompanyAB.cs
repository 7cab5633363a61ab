/*
 * Answers company questions: status, primary photo description, network address, primary contact
 * and position. It handles these here when the filter is not chained, and passes every other
 * question to the base GetValBase with NotFound as its status argument. Photo enumeration goes
 * through the base helper in the same way. The static GetNextVal enumerates a company's addresses,
 * phones or photos one item per call, so a report can iterate over them.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Extensions.Contact;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class CompanyAB : ContactBaseDocAB, IAnswerBase
    {
        ICompanyDoc _company;

        public CompanyAB(ICompanyDoc company, IGeneralDataProvider generalDataProvider)
            :this(company, generalDataProvider.GetTranslator(), generalDataProvider.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), generalDataProvider.GetBuildTypeProduct())
        {
        }

        public CompanyAB(ICompanyDoc company, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
            :base(company, translator, useDashForAreaCodeSeparator, buildProduct)
        {
            _company = company;
        }

        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            // Set so that answer is assigned on every path before the base call.
            answer = null;

            if (filter.Next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.STATUS:
                    {
                        answer = Status;
                        return ABStatus.OK;
                    }
                    case ABID.PRI_PHOTO:
                    {
                        answer = PrimaryPhotoDescription;
                        return ABStatus.OK;
                    }
                    case ABID.XACTNET_ADDR:
                    {
                        answer = XactNetAddress;
                        return ABStatus.OK;
                    }
                    case ABID.PRIMARY_CONTACT:
                    {
                        answer = PrimaryContact;
                        return ABStatus.OK;
                    }
                    case ABID.POSITION:
                    {
                        answer = Position;
                        return ABStatus.OK;
                    }
                }
            }

            return (base.GetValBase(filter, question, out answer, ABStatus.NotFound));
        }

        /// <summary>
        /// Routes photo enumeration to the base helper, passing NotFound as its status argument.
        /// </summary>
        protected override ABStatus GetNextValPhoto(ABPair next, ABQuestion question, out object answer)
        {
            return base.GetNextValPhotoBase(next, question, out answer, ABStatus.NotFound);
        }

        /// <summary>
        /// Returns NotHandled for chained filters and for question IDs other than address, phone
        /// and photo.
        /// </summary>
        public static ABStatus GetNextVal(ICompanyDoc company, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            answer = null;

            //if we are following ADDRPART or PHONEPART, we can return none
            if (filter.Next != null)
                return ABStatus.NotHandled;  

            IContactPhotoDoc photo;

            switch ((ABID)question.QuestionID)
            {
                case ABID.ADDRESS:
                    // Yields address type names, skipping blank addresses.
                    return AddressesAB.GetNextVal(company.Addresses, abEnum, out answer);

                case ABID.PHONE:
                    return ContactMethodsAB.GetNextVal(company.ContactMethods, abEnum, out answer);

                case ABID.PHOTO:
                {
                    // Uses ItemNum as the photo index and answers the photo's name when that entry
                    // is non-null.
                    if ((photo = company.Photos.Items[abEnum.ItemNum]) != null)
                    {
                        answer = photo.Name;
                        return ABStatus.OK;
                    }
                    else
                        return ABStatus.NotFound;
                }
            }

            return ABStatus.NotHandled;
        }

        public string Status
        {
            get
            {
                return _company.Status;
            }
        }

        public string XactNetAddress
        {
            get
            {
                return _company.XactNetAddress;
            }
        }

        public string PrimaryContact
        {
            get
            {
                return _company.PrimaryContact;
            }
        }

        public string Position
        {
            get
            {
                // The Position answer is the primary contact's position.
                return _company.PrimaryContactPosition;
            }
        }
    }
}
