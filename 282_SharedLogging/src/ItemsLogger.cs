namespace Shared.Logging
{
	/// <summary>
	/// Used to log events related to <see cref="AnalyticsEventType.Feature"/> that are triggered by operations in the app related to "Line Items"/"Items".
    /// Line Item and Items are used to describe the same type of objects through the code, and are named for the Items page.
	/// </summary>
	public static class ItemsLogger
	{
		/// <summary>
		/// Item Logged Parameter
		/// </summary>
        private const string Item = "Item";

        /// <summary>
        /// Added From Logged Parameter
        /// </summary>
        private const string AddedFrom = "Added By";

        /// <summary>
        /// Category Logged Parameter
        /// </summary>
        private const string Category = "Category";

        /// <summary>
        /// Disabled Categories Logged Parameter
        /// </summary>
        private const string Disabled = "Disabled";

		/// <summary>
		/// Instance ID Logged Parameter
		/// </summary>
		private const string InstanceId = "Instance ID";

		/// <summary>
		/// Instance Name Logged Paramter
		/// </summary>
		private const string InstanceName = "Instance Name";

		/// <summary>
		/// Search Text Logged Parameter
		/// </summary>
		private const string SearchText = "Search Text";

		/// <summary>
		/// Custom Item Logged Parameter
		/// </summary>
		private const string CustomItem = "Custom Item";

		/// <summary>
		/// Super Item Logged Parameter
		/// </summary>
		private const string SuperItem = "Super Item";

        /// <summary>
        /// Source Logged Parameter
        /// </summary>
        private const string Source = "Source";

        /// <summary>
        /// RoomType Logged Parameter
        /// </summary>
        private const string RoomType = "Room type";

        /// <summary>
        /// Type of loss Logged Parameter
        /// </summary>
        private const string TypeOfLoss = "Type of loss";

        /// <summary>
        /// Contents Only Logged Parameter
        /// </summary>
        private const string ContentsOnly = "Contents only";

        /// <summary>
        /// Called when the user adds a line item. This method captures the different inputs and where the Line Item was extracted from.
        /// </summary>
        /// <param name="inputMethod">A member of <see cref="LineItemInputMethod"/> that defines how the user input the line item.
        /// At a high-level this is either by using <see cref="LineItemInputMethod.TypedInput"/> or
        /// <see cref="LineItemInputMethod.VoiceInput"/>.</param>
        /// <param name="item">The untranslated (English) value of the Line Item from the Items Collection for the client. If the line item
        /// is a custom line item, the value written here is whatever the user typed into the "New Item Name" field in the "verify screen"
        /// when adding the custom item</param>
        /// <param name="instanceId">The Instance ID of the client that is logged</param>
        /// <param name="instanceName">The Instance Name of the client that is logged</param>
        /// <param name="searchText">The text that the user entered in the search text field that resulted (directly, or after scrolling through matching items)
        /// in calling this method. This will be null if inputMethod=LineItemInputMethod.TypedInput or null if it was a custom item</param>
        /// <param name="isCustomItem">True if the line item called when this occurred was a custom line item</param>
        /// <param name="isSuperItem">True if the line item called when this occurred was a super line item (has children)</param>
        /// <param name="source">The source the line item was selected from, if applicable.</param>
        /// <param name="suggestedItemState">The state of the app when a line item was added from the Suggested Items List</param>
        public static void AddedLineItem(LineItemInputMethod inputMethod, string item, int instanceId, string instanceName, string searchText = null, bool isCustomItem = false, bool isSuperItem = false, LineItemSource source = null, SuggestedItemState suggestedItemState = null)
        {
			// Every add logs these six keys; search text and the suggested-item keys are optional.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddLineItem);
			analyticsEvent.AddParameter(Item, item);
            // The key text is "Added By" though the constant is named AddedFrom; dashboards see
            // the key text.
            analyticsEvent.AddParameter(AddedFrom, inputMethod.Value);
			// The instance ID is text, so 1234 is logged as "1234".
			analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
			analyticsEvent.AddParameter(InstanceName, instanceName);
			// Flags use bool.ToString, so "True" or "False".
			analyticsEvent.AddParameter(CustomItem, isCustomItem.ToString());
			analyticsEvent.AddParameter(SuperItem, isSuperItem.ToString());
			// Empty search text is left out entirely instead of logged as an empty value.
			if (!string.IsNullOrEmpty(searchText))
			{
				analyticsEvent.AddParameter(SearchText, searchText);
			}

            // A missing source is logged as Other, so the Source key is always present.
            if (source == null)
            {
                source = LineItemSource.Other;
            }
            analyticsEvent.AddParameter(Source, source.Value);

            // Sources are compared by Value text, not by reference, so equal strings match.
            if (source.Value == LineItemSource.Suggested.Value || source.Value == LineItemSource.Recommended.Value)
            {
                // Null state is tolerated; each room or loss detail is added only when non-empty.
                if (!string.IsNullOrEmpty(suggestedItemState?.RoomType))
                {
                    analyticsEvent.AddParameter(RoomType, suggestedItemState.RoomType);
                }

                if (!string.IsNullOrEmpty(suggestedItemState?.TypeOfLoss))
                {
                    analyticsEvent.AddParameter(TypeOfLoss, suggestedItemState.TypeOfLoss);
                }

                // The category filter is logged only for Suggested, not for Recommended.
                if (source.Value == LineItemSource.Suggested.Value)
                {
                    if (!string.IsNullOrEmpty(suggestedItemState?.CategoryFilter))
                    {
                        // Reached only when suggestedItemState is non-null, so the
                        // null-conditional here has no effect.
                        analyticsEvent.AddParameter(Category, suggestedItemState?.CategoryFilter);
                    }
                }

                // IsContentsOnly is a non-nullable bool, so this only checks that the state object
                // is non-null.
                if (suggestedItemState?.IsContentsOnly != null)
                {
                    analyticsEvent.AddParameter(ContentsOnly, suggestedItemState.IsContentsOnly.ToString());
                }
            }

            // Logged after all optional keys are decided, so each key appears at most once.
            analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user adds the line item to the macro *and* the <see cref="AppDataBase.ShowAddLineItemMessage"/> is false.
        /// If the <see cref="AppDataBase.ShowAddLineItemMessage"/> option is set to true, this logging operation is not called because then the user
        /// must respond to the "Also Apply this to the Macro" dialog when adding the line item.
        /// </summary>
        /// <param name="inputMethod">A member of <see cref="LineItemInputMethod"/> that defines how the user input the line item.
        /// At a high-level this is either by using <see cref="LineItemInputMethod.TypedInput"/> or
        /// <see cref="LineItemInputMethod.VoiceInput"/>.</param>
        /// <param name="item">The untranslated (English) value of the Line Item from the Items Collection for the client. If the line item
        /// is a custom line item, the value written here is whatever the user typed into the "New Item Name" field in the "verify screen"
        /// when adding the custom item</param>
        /// <param name="instanceId">The Instance ID of the client that is logged</param>
        /// <param name="instanceName">The Instance Name of the client that is logged</param>
        public static void AddedLineItemToMacro(LineItemInputMethod inputMethod, string item, int instanceId, string instanceName)
        {
			// Same identifying keys as an add, without search or source details.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.AddToMacro);
			analyticsEvent.AddParameter(Item, item);
            analyticsEvent.AddParameter(AddedFrom, inputMethod.Value);
			analyticsEvent.AddParameter(InstanceId, instanceId.ToString());
			analyticsEvent.AddParameter(InstanceName, instanceName);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user removes a line item. This method captures the factors that were used to determine the item that was removed.
        /// </summary>
        /// <param name="item">The untranslated (English) value of the Line Item from the Items Collection for the client. If the line item
        /// is a custom line item, the value written here is whatever the user typed into the "New Item Name" field in the "verify screen"
        /// when adding the custom item</param>
        public static void RemovedLineItem(string item)
        {
			// Only the item name is logged; no instance details.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RemoveLineItem);
			analyticsEvent.AddParameter(Item, item);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when a macro is applied to the current estimate.
        /// </summary>
        public static void AppliedMacro()
        {
			// Parameterless event, so which macro is applied is not recorded.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ApplyMacro);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user selects "" when tapping an action for the "Items Currently in this Room" list (tap the room at the top).
        /// </summary>
        /// <param name="item">The name of the line item that they selected the search from</param>
		public static void RelatedSearchOnItem(string item)
        {
			// Item is the line item the related search started from.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.RelatedSearch);
			analyticsEvent.AddParameter(Item, item);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user successfully performs a voice search of Items.
        /// </summary>
        /// <param name="searchText">The search text that the voice to text returned, or "" if no matches were found</param>
        public static void ExecutedVoiceSearch(string searchText)
        {
			// Per the parameter note, an empty string means no matches, and it is still logged.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceSearch);
			analyticsEvent.AddParameter(SearchText, searchText);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Logs which content categories are switched off in the filter.
        /// </summary>
        public static void FilteredContentsSearch(string[] disabledCategories)
        {
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.ContentsFilter);
            // An empty array becomes "(none)"; ["A", "B"] becomes "A, B". A null array throws on
            // Length.
            analyticsEvent.AddParameter(Disabled, disabledCategories.Length == 0 ? "(none)" : string.Join(", ", disabledCategories));
            analyticsEvent.Log();
		}

		/// <summary>
		/// Called when a voice note is added to a line item
		/// </summary>
		public static void VoiceNoteAdded()
		{
			// Voice note events carry no parameters; only the feature name separates them.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteAdded);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Called when the user starts an audio recording on a voice note
		/// </summary>
		public static void VoiceNoteStartedRecording()
		{
			// Start and stop are separate events, not a timed event pair.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteStartedRecording);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Called when the user stops an audio recording on a voice note
		/// </summary>
		public static void VoiceNoteStoppedRecording()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteStoppedRecording);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user plays a voice note.
        /// </summary>
        public static void VoiceNotePlayed()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNotePlayed);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user edits a voice note
        /// </summary>
        public static void VoiceNoteEdited()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteEdited);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Called when a text note is added to a line item
		/// </summary>
		public static void TextNoteAdded()
		{
			// Text note events mirror the voice note ones with no parameters.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteAdded);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when a text note is edited
        /// </summary>
        public static void TextNoteEdited()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteEdited);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the voice note is deleted on a line item
        /// </summary>
        public static void VoiceNoteDeleted()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.VoiceNoteDeleted);
			analyticsEvent.Log();
		}

		/// <summary>
		/// Called when the text note is deleted on a line item
		/// </summary>
		public static void TextNoteDeleted()
		{
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.TextNoteDeleted);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user selects the "Create Custom Option" from the Item add Room drawer
        /// </summary>
		public static void CreateCustomItemSelected()
		{
			// No parameters; the custom item name is logged later by AddedLineItem.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.CreateCustomItemSelected);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user selects a category from the Item add Suggested Items drawer
        /// </summary>
        /// <param name="name">Name of the category selected</param>
        public static void SuggestedItemsCategorySelected(string name)
		{
			// The literal key "Name" is used here instead of a shared constant.
			var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.SuggestedItemsCategorySelected);
			analyticsEvent.AddParameter("Name", name);
			analyticsEvent.Log();
		}

        /// <summary>
        /// Called when the user edits the materials cost after selecting the "apply to the materials cost item" radio button.
        /// </summary>
        public static void MaterialVendorPriceEdited()
        {
            // Parameterless; no price values are logged.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, Feature.MaterialVendorPriceEdited);
            analyticsEvent.Log();
        }

        /// <summary>
        /// Called when the user swipes up or down the Recommended Items bottom sheet.
        /// </summary>
        /// <param name="opened">True if the recommended items bottom sheet was opened, else false</param>
        /// <param name="suggestedItemState">The state of the app from when the recommended items bottom sheet was opened or closed</param>
        public static void RecommendedItemsBottomSheetChanged(bool opened, SuggestedItemState suggestedItemState)
        {
            // The open or close direction is in the feature name, not in a parameter.
            var analyticsEvent = new AnalyticsEvent(AnalyticsEventType.Feature, opened ? Feature.RecommendedItemsBottomSheetOpened : Feature.RecommendedItemsBottomSheetClosed);

            // Unlike AddedLineItem, the state is required; null throws here, and null room or loss
            // values are logged as empty.
            analyticsEvent.AddParameter(RoomType, suggestedItemState.RoomType);
            analyticsEvent.AddParameter(TypeOfLoss, suggestedItemState.TypeOfLoss);
            // Always logged, as "True" or "False".
            analyticsEvent.AddParameter(ContentsOnly, suggestedItemState.IsContentsOnly.ToString());

            analyticsEvent.Log();
        }
	}

    /// <summary>
    /// The state of the app when a line item is added from the Suggested Items List
    /// </summary>
    public class SuggestedItemState
    {
        /// <summary>
        /// Gets or sets the type of room.
        /// </summary>
        public string RoomType { get; set; }

        /// <summary>
        /// Gets or sets the type of loss.
        /// </summary>
        public string TypeOfLoss { get; set; }

        /// <summary>
        /// Gets or sets the category filter.
        /// </summary>
        public string CategoryFilter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the room is contents only.
        /// </summary>
        public bool IsContentsOnly { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuggestedItemState" /> class.
        /// </summary>
        public SuggestedItemState(string roomType, string typeOfLoss, string categoryFilter, bool isContentsOnly)
        {
            // A plain holder; null strings are allowed and filtered by AddedLineItem.
            RoomType = roomType;
            TypeOfLoss = typeOfLoss;
            CategoryFilter = categoryFilter;
            IsContentsOnly = isContentsOnly;
        }
    }
}
