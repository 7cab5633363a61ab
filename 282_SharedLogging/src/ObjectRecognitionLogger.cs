namespace Shared.Logging
{
    /// <summary>
    /// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to object recognition.
    /// </summary>
    public static class ObjectRecognitionLogger
    {
        /// <summary>
        /// Called when the user opens the item details from the object recognition bottom sheet
        /// </summary>
        public static void ItemDetailsOpenedFromBottomSheet()
        {
            // Feature name is used as it stands; no item details are logged.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ObjectRecognitionItemDeatilsOpened);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user opens "Not your item" from the object recognition bottom sheet
        /// </summary>
        public static void NotYourItemOpenedFromBottomSheet()
        {
            // Parameterless, so only the count of opens can be measured.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ObjectRecognitionNotYourItemOpened);
            analyticsEvent.Log();
        }
    }
}
