/*
 * Answers a question about one contact-related document by building a fresh answer object for that
 * document type and calling its GetValue. The supported types are contact, company, estimator,
 * claim rep, property contact, address list, single address, contact methods and phone. Each
 * instance holds only the translator, the dash-for-area-code flag and the build product, and
 * passes them to every answer object it creates, so nothing is cached between calls. Reference and
 * contractor documents go through the company path, and estimators and sales reps share one path.
 * The static members forward enumeration requests to the matching class and cap contact names at
 * 85 characters.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class ContactAB
    {
        #region Private Members
        /// <summary>
        /// Upper bound used by NameMaxLength; longer names are cut, not rejected.
        /// </summary>
        private const int MAX_NAME_LENGTH = 85;
        private ITranslator _translator;
        private bool _useDashForAreaCodeSeparator;
        private BuildProductEnum _buildProduct;
        #endregion

        #region Construction
        /// <summary>
        /// Stores the settings handed on to each answer object built per call; none of them is
        /// checked for null here.
        /// </summary>
        public ContactAB(ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)
        {
            _translator = translator;
            _useDashForAreaCodeSeparator = useDashForAreaCodeSeparator;
            _buildProduct = buildProduct;
        }
        #endregion

        #region IAnswerBase Contact
        /// <summary>
        /// A new ContactDocAB is built on every call, so the child answer objects it creates lazily
        /// (addresses, phone, company) do not carry over to the next question.
        /// </summary>
        public ABStatus GetValueFromContact(IContactDoc contact, ABPair filter, ABQuestion question, out object answer)
        {
            return new ContactDocAB(contact, _translator, _useDashForAreaCodeSeparator, _buildProduct).GetValue(filter, question, out answer);
        }

        /// <summary>
        /// The client info document must also implement ICompanyDoc; otherwise the cast throws
        /// InvalidCastException before any answer is produced.
        /// </summary>
        public ABStatus GetValueFromCompany(IClientInfoDoc clientInfo, ABPair filter, ABQuestion question, out object answer)
        {
            return GetValueFromCompany((ICompanyDoc)clientInfo, filter, question, out answer);
        }

        public ABStatus GetValueFromCompany(ICompanyDoc company, ABPair filter, ABQuestion question, out object answer)
        {
            return new CompanyAB(company, _translator, _useDashForAreaCodeSeparator, _buildProduct).GetValue(filter, question, out answer);
        }

        /// <summary>
        /// Estimators and sales reps are answered the same way, through HandleNonClaimRepDoc.
        /// </summary>
        public ABStatus GetValueFromEstimator(IContactDoc contact, ABPair filter, ABQuestion question, out object answer)
        {
            return HandleNonClaimRepDoc(contact, filter, question, out answer);
        }

        public ABStatus GetValueFromSalesRep(IContactDoc contact, ABPair filter, ABQuestion question, out object answer)
        {
            return HandleNonClaimRepDoc(contact, filter, question, out answer);
        }

        /// <summary>
        /// Shared by the estimator and sales rep entry points; it wraps the contact in an
        /// EstimatorAB rather than a ContactDocAB.
        /// </summary>
        private ABStatus HandleNonClaimRepDoc(IContactDoc contact, ABPair filter, ABQuestion question, out object answer)
        {
            return new EstimatorAB(contact, _translator, _useDashForAreaCodeSeparator, _buildProduct).GetValue(filter, question, out answer);
        }

        public ABStatus GetValueFromClaimRep(IClaimRepDoc claimRepDoc, ABPair filter, ABQuestion question, out object answer)
        {
            return new ClaimRepAB(claimRepDoc, _translator, _useDashForAreaCodeSeparator, _buildProduct).GetValue(filter, question, out answer);
        }

        /// <summary>
        /// References, like contractors below, are answered through the company path instead of
        /// having an answer class of their own.
        /// </summary>
        public ABStatus GetValueFromReference(IReferenceDoc reference, ABPair filter, ABQuestion question, out object answer)
        {
            return GetValueFromCompany(reference, filter, question, out answer);
        }

        public ABStatus GetValueFromContractor(IContractorDoc contractor, ABPair filter, ABQuestion question, out object answer)
        {
            return GetValueFromCompany(contractor, filter, question, out answer);
        }

        public ABStatus GetValueFromPropertyContact(IPropertyContactDoc propertyContact, ABPair filter, ABQuestion question, out object answer)
        {
            return new PropertyContactAB(propertyContact, _translator, _useDashForAreaCodeSeparator, _buildProduct).GetValue(filter, question, out answer);
        }

        /// <summary>
        /// Unlike the single-address path, the caller supplies the display name and contact methods
        /// that AddressesAB is built with.
        /// </summary>
        public ABStatus GetValueFromAddresses(IAddressesDoc addresses, string name, IContactMethodsDoc cMethods, ABPair filter, ABQuestion question, out object answer)
        {
            var ab = new AddressesAB(addresses, cMethods, name, _translator, _useDashForAreaCodeSeparator, _buildProduct);
            return ab.GetValue(filter, question, out answer);
        }

        public ABStatus GetValueFromAddr(IAddressDoc address, ABPair filter, ABQuestion question, out object answer)
        {
            // A lone address comes with no contact methods or name, so null and an empty string
            // are passed in their place.
            var ab = new AddressAB(address, null, "", _translator, _useDashForAreaCodeSeparator, _buildProduct);
            return ab.GetValue(filter, question, out answer);
        }

        public ABStatus GetValueFromContactMethods(IContactMethodsDoc cMethods, ABPair filter, ABQuestion question, out object answer)
        {
            var ab = new ContactMethodsAB(cMethods, _translator, _useDashForAreaCodeSeparator, _buildProduct);
            return ab.GetValue(filter, question, out answer);
        }

        public ABStatus GetValueFromPhone(IPhoneDoc phone, ABPair filter, ABQuestion question, out object answer)
        {
            // PhoneAB is nested in ContactMethodsAB and, unlike the other answer objects here,
            // takes no build product.
            var ab = new ContactMethodsAB.PhoneAB(phone, _translator, _useDashForAreaCodeSeparator);
            return ab.GetValue(filter, question, out answer);
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Each static enumeration helper forwards to the GetNextVal of the matching class and uses
        /// none of the instance settings.
        /// </summary>
        public static ABStatus GetNextValueFromContact(IContactDoc contact, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            return ContactDocAB.GetNextVal(contact, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromCompany(ICompanyDoc company, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            return CompanyAB.GetNextVal(company, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromReference(IReferenceDoc reference, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            return GetNextValueFromCompany(reference, filter, question, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromContractor(IContractorDoc contractor, ABPair filter, ABQuestion question, ABEnum abEnum, out object answer)
        {
            return GetNextValueFromCompany(contractor, filter, question, abEnum, out answer);
        }

        /// <summary>
        /// Address and contact-method enumeration take only the ABEnum, with no filter or question.
        /// </summary>
        public static ABStatus GetNextValueFromAddresses(IAddressesDoc addresses, ABEnum abEnum, out object answer)
        {
            return AddressesAB.GetNextVal(addresses, abEnum, out answer);
        }

        public static ABStatus GetNextValueFromContactMethods(IContactMethodsDoc cMethods, ABEnum abEnum, out object answer)
        {
            return ContactMethodsAB.GetNextVal(cMethods, abEnum, out answer);
        }

        /// <summary>
        /// Returns names of up to 85 characters unchanged and cuts longer ones to their first 85;
        /// for example, a 100-character name loses its last 15 characters.
        /// </summary>
        public static string NameMaxLength(string name)
        {
            if (name.Length <= MAX_NAME_LENGTH)
            {
                return name;
            }

            return name.Substring(0, MAX_NAME_LENGTH);
        }
        #endregion
    }
}
