/*
 * Logs address additions and updates as Feature events that carry the same five parameters. Both
 * public methods route through one private helper, so the two events always share keys and values.
 */
namespace Shared.Logging
{
    public static class ContactsLogger
    {
        private const string AddressType = "Address Type";
        private const string SameAsAddressType = "Same As Address Type";
        private const string WasStreet2Used = "Was Street 2 Used";
        private const string WasStreet3Used = "Was Street 3 Used";
        private const string ContactType = "Contact Type";
        private const string NoneContactType = "None";

        public static void AddressAdded(
            string untranslatedAddressType,
            string untranslatedSameAsAddressType,
            bool wasStreet2Used,
            bool wasStreet3Used,
            string contactType = null)
        {
            LogAddressAddedOrUpdated(Feature.AddressAdded, untranslatedAddressType,
                untranslatedSameAsAddressType, wasStreet2Used, wasStreet3Used, contactType);
        }

        public static void AddressUpdated(
            string untranslatedAddressType,
            string untranslatedSameAsAddressType,
            bool wasStreet2Used,
            bool wasStreet3Used,
            string contactType = null)
        {
            LogAddressAddedOrUpdated(Feature.AddressUpdated, untranslatedAddressType,
                untranslatedSameAsAddressType, wasStreet2Used, wasStreet3Used, contactType);
        }

        /// <summary>
        /// The feature passed in decides whether the event is named as an add or an update; every
        /// parameter is built the same way for both.
        /// </summary>
        private static void LogAddressAddedOrUpdated(
            Feature addedOrUpdatedFeature,
            string untranslatedAddressType,
            string untranslatedSameAsAddressType,
            bool wasStreet2Used,
            bool wasStreet3Used,
            string contactType = null)
        {
            var addressEvent = new AnalyticsEvent(AnalyticsEventType.Feature, addedOrUpdatedFeature);
            // Address type strings are passed through untranslated and unchanged, so a null here
            // is stored as a null value.
            addressEvent.AddParameter(AddressType, untranslatedAddressType);
            addressEvent.AddParameter(SameAsAddressType, untranslatedSameAsAddressType);
            // bool.ToString yields "True" or "False", so the street flags appear in that form.
            addressEvent.AddParameter(WasStreet2Used, wasStreet2Used.ToString());
            addressEvent.AddParameter(WasStreet3Used, wasStreet3Used.ToString());
            // A missing contact type is logged as "None" rather than null. For example,
            // AddressAdded("Home", "Mailing", true, false) gives Contact Type => None and Was
            // Street 2 Used => True.
            addressEvent.AddParameter(ContactType, contactType ?? NoneContactType);
            addressEvent.Log();
        }
    }
}
