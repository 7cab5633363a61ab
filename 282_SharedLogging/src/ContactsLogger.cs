namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Contacts".
	/// Contacts are named for the <see cref="NavigationItem.ContactsPage"/> in the UI but apply generally across the app. They do not apply to
	/// Parties or Insured for the estimate.
	/// </summary>
	public static class ContactsLogger
    {
        /// <summary>
        /// Address Type Logged Parameter
        /// </summary>
        private const string AddressType = "Address Type";

        /// <summary>
        /// SameAsAddressType Logged Parameter
        /// </summary>
        private const string SameAsAddressType = "Same As Address Type";

        /// <summary>
        /// Was Street2 Used Logged Parameter
        /// </summary>
        private const string WasStreet2Used = "Was Street 2 Used";

        /// <summary>
        /// Was Street3 Used Logged Parameter
        /// </summary>
        private const string WasStreet3Used = "Was Street 3 Used";

        /// <summary>
        /// Optionally Logged Parameter for Contact Type
        /// </summary>
        private const string ContactType = "Contact Type";

        /// <summary>
        /// Default Value for Contact Type Parameter in Logs in absence of it having a value
        /// </summary>
        private const string NoneContactType = "None";

        /// <summary>
        /// Called when the user adds the address and taps the "Save"
        /// </summary>
        /// <param name="untranslatedAddressType">The English value of the address type that the user selected in the UI</param>
        /// <param name="untranslatedSameAsAddressType">The English value of the same as type that the user selected for this address in the UI</param>
        /// <param name="wasStreet2Used">True if street 2 was used when adding this address</param>
        /// <param name="wasStreet3Used">True if street 3 was used when adding this address</param>
        /// <param name="contactType">Optional: The English value of the Contact Type that the user selected in the UI</param>
        public static void AddressAdded(string untranslatedAddressType, string untranslatedSameAsAddressType, bool wasStreet2Used, bool wasStreet3Used, string contactType = null)
        {
            // Added and updated share one body so both events carry the same parameter keys.
            LogAddressAddedOrUpdated(Feature.AddressAdded, untranslatedAddressType, untranslatedSameAsAddressType, wasStreet2Used, wasStreet3Used, contactType);
        }

        /// <summary>
        /// Called when the user updates the address and taps the "Save"
        /// </summary>
        /// <param name="untranslatedAddressType">The English value of the address type that the user selected in the UI</param>
        /// <param name="untranslatedSameAsAddressType">The English value of the same as type that the user selected for this address in the UI</param>
        /// <param name="wasStreet2Used">True if street 2 was used when adding this address</param>
        /// <param name="wasStreet3Used">True if street 3 was used when adding this address</param>
        /// <param name="contactType">Optional: The English value of the Contact Type that the user selected in the UI</param>
        public static void AddressUpdated(string untranslatedAddressType, string untranslatedSameAsAddressType, bool wasStreet2Used, bool wasStreet3Used, string contactType = null)
        {
            // Only the feature name differs from AddressAdded.
            LogAddressAddedOrUpdated(Feature.AddressUpdated, untranslatedAddressType, untranslatedSameAsAddressType, wasStreet2Used, wasStreet3Used, contactType);
        }

        /// <summary>
        /// Logs an Address being updated (Added/Updated)
        /// </summary>
        /// <param name="untranslatedAddressType">The English value of the address type that the user selected in the UI</param>
        /// <param name="untranslatedSameAsAddressType">The English value of the same as type that the user selected for this address in the UI</param>
        /// <param name="wasStreet2Used">True if street 2 was used when adding this address</param>
        /// <param name="wasStreet3Used">True if street 3 was used when adding this address</param>
        /// <param name="contactType">Optional: The English value of the Contact Type that the user selected in the UI</param>
        private static void LogAddressAddedOrUpdated(Feature addedOrUpdatedFeature, string untranslatedAddressType, string untranslatedSameAsAddressType, bool wasStreet2Used, bool wasStreet3Used, string contactType = null)
        {
            // The feature passed in becomes the event name, so it must be an added or updated
            // feature.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, addedOrUpdatedFeature);
            // Null values are accepted here and print as empty after "=>".
            analyticsEvent.AddParameter(AddressType, untranslatedAddressType);
            analyticsEvent.AddParameter(SameAsAddressType, untranslatedSameAsAddressType);
            // Street flags go out as "True" or "False".
            analyticsEvent.AddParameter(WasStreet2Used, wasStreet2Used.ToString());
            analyticsEvent.AddParameter(WasStreet3Used, wasStreet3Used.ToString());
            // A missing contact type is logged as "None" so the key is always present and queries
            // can count it.
            analyticsEvent.AddParameter(ContactType, contactType ?? NoneContactType);
            analyticsEvent.Log();
        }
    }
}
