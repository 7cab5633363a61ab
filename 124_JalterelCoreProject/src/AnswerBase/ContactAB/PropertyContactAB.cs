/*
 * Wraps a property contact document. It answers the building number and contact text directly and
 * leaves all other contact questions to the ContactDocAB base, which receives the same document.
 */
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Busi;

namespace Jalterel.Core.Project.AnswerBase.ContactAB
{
    public class PropertyContactAB : ContactDocAB, IAnswerBase
    {
        /// <summary>
        /// Typed reference to the document that is also passed to the base, kept for the two
        /// property-contact fields.
        /// </summary>
        private IPropertyContactDoc _propertyContact;

        public PropertyContactAB(IPropertyContactDoc propertyContact, ITranslator translator, bool useDashForAreaCodeSeparator, BuildProductEnum buildProduct)            
            :base(propertyContact, translator, useDashForAreaCodeSeparator, buildProduct)
        {
            _propertyContact = propertyContact;
        }

        /// <summary>
        /// Takes the translator, the dash setting for area codes and the build product from state.
        /// </summary>
        public PropertyContactAB(IPropertyContactDoc propertyContact, IGeneralDataProvider state)
            : this(propertyContact, state.GetTranslator(), state.IsAvailable(AvailableEnum.FormatPhoneAreaCodeWithDashOnReports), state.GetBuildTypeProduct())
        {
        }
        /// <summary>
        /// Only single-step filters are answered here; multi-step filters and other question IDs go
        /// to the base unchanged.
        /// </summary>
        public override ABStatus GetValue(ABPair filter, ABQuestion question, out object answer)
        {
            if (filter.Next == null)
            {
                switch ((ABID)question.QuestionID)
                {
                    case ABID.PROPERTY_CONTACT_BUILDING_NUMBER:
                        answer = BuildingNumber;
                        return ABStatus.OK;
                    case ABID.PROPERTY_CONTACT_CONTACT:
                        // this.Contact names this class's property, the contact text of the
                        // property contact document.
                        answer = this.Contact;
                        return ABStatus.OK;
                }
            }

            return base.GetValue(filter, question, out answer);
        }

        public string BuildingNumber
        {
            get
            {
                return _propertyContact.BuildingNumber;
            }
        }

        public string Contact
        {
            get
            {
                return _propertyContact.Contact;
            }
        }
    }
}
