/*
 * Logs line-item, macro, search, note, category and vendor-price actions as untimed Feature
 * events. Each method creates a fresh event, adds fixed-key parameters and logs it, so keys never
 * clash within one event. Methods taking an input-method object read its Value, so a null input
 * throws before anything is logged.
 */
namespace Shared.Logging
{
    public static class ItemsLogger
    {
        private const string Item = "Item";
        private const string AddedFrom = "Added By";
        private const string Category = "Category";
        private const string Disabled = "Disabled";
        private const string InstanceId = "Instance ID";
        private const string InstanceName = "Instance Name";
        private const string SearchText = "Search Text";
        private const string CustomItem = "Custom Item";
        private const string SuperItem = "Super Item";
        private const string FromSuggestedItems = "From Suggested Items";

        /// <summary>
        /// Item, Added By, Instance ID, Instance Name, Custom Item, Super Item and From Suggested
        /// Items are always present; Search Text appears only for a non-empty search.
        /// </summary>
        public static void AddedLineItem(LineItemInputMethod inputMethod, string item, int instanceId,
            string instanceName, string searchText = null, bool isCustomItem = false,
            bool fromSuggestedItems = false, bool isSuperItem = false)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddLineItem);
            analyticsEvent.AddParameter(Item, item);
            analyticsEvent.AddParameter(AddedFrom, inputMethod.Value);
            // The instance ID is stored as its decimal string, e.g. 42 becomes "42".
            analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
            analyticsEvent.AddParameter(InstanceName, instanceName);
            analyticsEvent.AddParameter(CustomItem, isCustomItem.ToString());
            analyticsEvent.AddParameter(SuperItem, isSuperItem.ToString());

            // Null and "" both skip the key, so consumers see Search Text absent rather than
            // empty.
            if (!string.IsNullOrEmpty(searchText))
            {
                analyticsEvent.AddParameter(SearchText, searchText);
            } 
            
            // Logged whatever the search text, as "True" or "False".
            analyticsEvent.AddParameter(FromSuggestedItems, fromSuggestedItems.ToString());

            analyticsEvent.Log();
        }

        /// <summary>
        /// Uses the same item, input-method and instance parameters as AddedLineItem, without the
        /// custom, super, search or suggested flags, under the AddToMacro feature.
        /// </summary>
        public static void AddedLineItemToMacro(LineItemInputMethod inputMethod, string item, int instanceId,
            string instanceName)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddToMacro);
            analyticsEvent.AddParameter(Item, item);
            analyticsEvent.AddParameter(AddedFrom, inputMethod.Value);
            analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
            analyticsEvent.AddParameter(InstanceName, instanceName);
            analyticsEvent.Log();
        }

        public static void RemovedLineItem(string item)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RemoveLineItem);
            analyticsEvent.AddParameter(Item, item);
            analyticsEvent.Log();
        }

        public static void AppliedMacro()
        {
            new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ApplyMacro).Log();
        }

        public static void RelatedSearchOnItem(string item)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RelatedSearch);
            analyticsEvent.AddParameter(Item, item);
            analyticsEvent.Log();
        }

        public static void ExecutedVoiceSearch(string searchText)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceSearch);
            // Unlike AddedLineItem, the voice search text is stored even when it is null or empty.
            analyticsEvent.AddParameter(SearchText, searchText);
            analyticsEvent.Log();
        }

        public static void FilteredContentsSearch(string[] disabledCategories)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ContentsFilter);
            // An empty array gives "(none)", and {"Rugs", "Art"} gives "Rugs, Art". A null array
            // throws when Length is read.
            analyticsEvent.AddParameter(Disabled, disabledCategories.Length == 0 ? "(none)" : string.Join(", ", disabledCategories));
            analyticsEvent.Log();
        }

        /// <summary>
        /// This and the note events that follow carry no parameters; only the feature name tells
        /// them apart.
        /// </summary>
        public static void VoiceNoteAdded()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteAdded);
            analyticsEvent.Log();
        }

        public static void VoiceNoteStartedRecording()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteStartedRecording);
            analyticsEvent.Log();
        }

        public static void VoiceNoteStoppedRecording()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteStoppedRecording);
            analyticsEvent.Log();
        }

        public static void VoiceNotePlayed()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNotePlayed);
            analyticsEvent.Log();
        }

        public static void VoiceNoteEdited()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteEdited);
            analyticsEvent.Log();
        }

        public static void TextNoteAdded()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteAdded);
            analyticsEvent.Log();
        }

        public static void TextNoteEdited()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteEdited);
            analyticsEvent.Log();
        }

        public static void VoiceNoteDeleted()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteDeleted);
            analyticsEvent.Log();
        }

        public static void TextNoteDeleted()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteDeleted);
            analyticsEvent.Log();
        }

        public static void CreateCustomItemSelected()
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CreateCustomItemSelected);
            analyticsEvent.Log();
        }
        public static void SuggestedItemsCategorySelected(string name)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SuggestedItemsCategorySelected);
            // Uses a literal "Name" key rather than one of the class constants.
            analyticsEvent.AddParameter("Name", name);
            analyticsEvent.Log();
        }

        public static void MaterialVendorPriceEdited()
        {
            // Records only that a vendor price was edited; no price or item is attached.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.MaterialVendorPriceEdited);
            analyticsEvent.Log();
        }
    }
}
