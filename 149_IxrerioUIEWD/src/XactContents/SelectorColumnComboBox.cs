using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Core.Data.Res;
using Core.Sys;
using Telerik.Windows.Data;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;

namespace Ixrerio.UI.EWD.XactContents
{
	/// <summary>
	/// Editable combo box that fills its drop-down from price-list suggestions for the current text
	/// and raises CategoryChanged when a picked item belongs to another category.
	/// </summary>
	public class SelectorColumnComboBox : UsableRadComboBox
	{
		#region Public Event
		public event CategorySelectedHandler CategoryChanged;
		#endregion

		#region Private Member Vars
		private object _lockObject = new object();
		private EmptySelectorInfo _noMatchItem;
		#endregion

		#region Constructor
		public SelectorColumnComboBox()
		{
		    // Typing drives the list, so the built-in filtering, text search and
		    // autocomplete/keyboard selection are all turned off; selection happens only through
		    // Tab/Enter in HandleKeyDown or a click.
		    IsEditable = true;
		    IsReadOnly = false;
		    IsFilteringEnabled = false;
		    OpenDropDownOnFocus = true;
		    StaysOpenOnEdit = true;
		    IsTextSearchEnabled = false;
		    CanAutocompleteSelectItems = false;
		    CanKeyboardNavigationSelectItems = false;

		    // ItemsSource is bound once to this collection, which is only ever cleared and
		    // refilled afterwards, so the binding never has to be reset.
		    SelectorCollection = new BatchObservableCollection<SelectorInfo>();
		    ItemsSource = SelectorCollection;
		}
		#endregion

		#region Public Properties
		public static readonly DependencyProperty CategoryProperty =
			DependencyProperty.RegisterAttached("Category", //Name
				typeof(string), //PropertyType
				typeof(SelectorColumnComboBox), //OwnerType
				new PropertyMetadata(CategoryPropertyChanged)); //Metadata

		[CanBeNull]
		public string Category
		{
            get { return (string)GetValue(CategoryProperty); }
			set
			{
			    SetValue(CategoryProperty, value);
			}
		}

		public static readonly DependencyProperty PlSuggestProperty =
			DependencyProperty.RegisterAttached("PlSuggest", //Name
				typeof(IPlAutoSuggest), //PropertyType
				typeof(SelectorColumnComboBox), //OwnerType
				new PropertyMetadata(null)); //Metadata

		[CanBeNull]
		public IPlAutoSuggest PlSuggest
		{
            get { return (IPlAutoSuggest)GetValue(PlSuggestProperty); }
			set
			{
			    SetValue(PlSuggestProperty, value);
			}
		}
		#endregion

		#region Property Changed Implementations
		private static void CategoryPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
		{
		    var obj = dependencyObject as SelectorColumnComboBox;
		    if (obj == null) return;

		    // A category change triggers a reload only when both Category and PlSuggest are set; a
		    // null Category stands apart from the empty "All" category here.
		    if (obj.Category == null || obj.PlSuggest == null) return;
            PlSearchUtils.GetSelectorCollectionAsync(obj.Category, obj.PlSuggest.EDPL ,obj.Text, obj.SetSelectorCollection);
		}
		#endregion

		#region Private Properties
		[NotNull]
		private BatchObservableCollection<SelectorInfo> SelectorCollection { get; set; }
		#endregion

		#region Private Methods
		private void SetSelectorCollection([NotNull] IEnumerable<PlAutoSuggestSelectorResult> newCollection, string query)
		{
		    // Results can arrive from a background callback, so the category check and the list
		    // update are both moved onto the UI thread.
		    Dispatcher.BeginInvoke(new Action(() =>
		    {
		        // Category columns are shown only for the "All" (blank) and MILCategoryCode
		        // categories, where results can mix categories.
		        bool showCategory = (string.IsNullOrWhiteSpace(Category) || Category == MiscStrings.MILCategoryCode);
		        SetSelectorCollection(newCollection, query, showCategory);
		    }));
		}

		/// <summary>
		/// Both the ShowAllConstructor insert method and the No matching insert method use this
		/// </summary>
		/// <param name="newCollection"></param>
		/// <param name="query"></param>
		private void SetSelectorCollectionShowingCategories([NotNull] IEnumerable<PlAutoSuggestSelectorResult> newCollection, string query)
		{
			Dispatcher.BeginInvoke(new Action(() => SetSelectorCollection(newCollection, query, true)));
		}

		//We pass in show category as parameters because we want them to be executed on the proper thread
		private void SetSelectorCollection([NotNull] IEnumerable<PlAutoSuggestSelectorResult> newCollection, string query, bool showingAllCategories)
		{
		    //This return will cause weird SelectorComboBox behavior
		    if (query == null || Text == null || query != Text) return;

		    // Shared with OnTextChanged and SetEmptyTextSelectorsList, which also clear and refill
		    // SelectorCollection.
		    lock (_lockObject)
		    {
		        // In the MILCategoryCode category, typing exactly "misc" in any case yields only
		        // the miscellaneous item, whatever the search returned.
		        if (Category == MiscStrings.MILCategoryCode && query.ToUpper() == "MISC")
		        {
		            SetMiscResult();
		        }
		        else
		        {
		            var collectionAsList = newCollection as IList<PlAutoSuggestSelectorResult> ?? newCollection.ToList();
		            // An empty result leaves the current list in place until the misc or no-match
		            // branch below replaces it; an empty or blank query matching neither leaves
		            // the list unchanged.
		            if (collectionAsList.Any())
		            {
		                SelectorCollection.Clear();
		                if (showingAllCategories)
		                {
		                    foreach (var item in collectionAsList)
		                        SelectorCollection.Add(new SelectorInfo(item.DisplayCategory, item.DisplaySelector, item.SelectorDescription, item.UnitPrice));
		                }
		                else
		                {
		                    foreach (var item in collectionAsList)
		                        SelectorCollection.Add(new SelectorInfo("", item.DisplaySelector, item.SelectorDescription, item.UnitPrice));
		                }
		            }
		            else
		            {
		                // Any prefix of "MISC" counts, e.g. "mi" or "MIS"; "MISCX" is longer than
		                // 4 and fails the length check.
		                if ("MISC".StartsWith(query.ToUpper()) && query.Length <= "MISC".Length)
		                {
		                    SetMiscResult();
		                }
		                else if (!string.IsNullOrWhiteSpace(query))
		                {
		                    SetNoMatchSelectorsList();
		                }
		            }
		        }
		    }
		    HighlightSelectedItem();
		}

		private void SetMiscResult()
		{
            var transferCatDoc = new TransferCategoryDoc();
			// The misc item takes its description from the category's transfer document; without
			// one the no-match entry is shown.
			if (PlSuggest.EDPL.GetTransferCatDoc(Category, transferCatDoc))
			{
				SelectorCollection.Clear();
				SelectorCollection.Add(new SelectorInfo("MISC", transferCatDoc.Desc, 0));
			}
			else
				SetNoMatchSelectorsList();

		}

		/// <summary>
		/// Leaves exactly one entry, the no-match item, with its text refreshed to the current
		/// Text.
		/// </summary>
		private void SetNoMatchSelectorsList()
		{
		    if (Dispatcher.CheckAccess())
		    {
		        //Try to keep the old _noMatchItem
		        if (SelectorCollection.Contains(_noMatchItem))
		        {
		            _noMatchItem.DisplaySelector = Text;
		            _noMatchItem.SetDescription(string.CompareOrdinal(Category, MiscStrings.MILCategoryCode) == 0
		                ? RS.NO_MATCHING(Text)
		                : RS.NO_MATCHING_IN_CATEGORY(Text));
		        }
		        else
		        {
		            _noMatchItem = new EmptySelectorInfo(Text,
		                string.CompareOrdinal(Category, MiscStrings.MILCategoryCode) == 0
		                    ? RS.NO_MATCHING(Text)
		                    : RS.NO_MATCHING_IN_CATEGORY(Text));
		            SelectorCollection.Add(_noMatchItem);
		        }

                SetHightlightedItem(_noMatchItem);

                // Removals are batched with notifications suppressed so the view refreshes once,
                // not once per removed item.
                SelectorCollection.SuppressNotifications();

                //Remove all items that aren't the noMatchInfo
                for (int i = 0; i < SelectorCollection.Count; ++i)
                {
                    if (!(SelectorCollection[i] is EmptySelectorInfo))
                    {
                        SelectorCollection.RemoveAt(i);
                        // Step back so the item shifted into slot i is checked too.
                        --i;
                    }
                }

                SelectorCollection.StopSuppressingNotifications();
		    }
            else
		        Dispatcher.BeginInvoke(new Action(SetNoMatchSelectorsList));
		}

		private void HighlightSelectedItem()
		{
		    if (Dispatcher.CheckAccess())
		    {
		        // The empty lock only waits until any list update holding _lockObject has
		        // finished.
		        lock (_lockObject)
		        {
		        }

		        // The timer lets the user keep typing before the highlight moves; the lookup below
		        // reads Text as it is when the timer fires.
		        int milliSecondsToWaitBeforeCheckingIfUserStartedTyping = 250;
		        //We don't want the highlighted item to change while the user is typing,
		        //because normally the highlighted item is the item that will be what they want
		        XactTimer.SetTimeOut(milliSecondsToWaitBeforeCheckingIfUserStartedTyping,
		            new Action(() =>
		            {
		                string textInBox = (Text ?? "").ToUpper();

		                //Check for a Selector that starts with what's eneterd
		                foreach (SelectorInfo selInfo in SelectorCollection)
		                {
		                    // Selectors are matched against upper-cased text, so this relies on
		                    // DisplaySelector being stored in upper case; descriptions are
		                    // upper-cased before comparing.
		                    if (selInfo.DisplaySelector.StartsWith(textInBox))
		                    {
		                        SetHightlightedItem(selInfo);
		                        return;
		                    }
		                }

		                //Check for a Selector that contains the text.
		                foreach (SelectorInfo selInfo in SelectorCollection)
		                {
		                    if (selInfo.Description.ToUpper().Contains(textInBox))
		                    {
		                        SetHightlightedItem(selInfo);
		                        return;
		                    }
		                }
		            })
		        );
		    }
		    else
		        Dispatcher.BeginInvoke(new Action(HighlightSelectedItem));
		}

		protected override void OnTextChanged(string oldValue, string newValue)
		{
			base.OnTextChanged(oldValue, newValue);

			//If the binding wasn't reset properly, the latest change will be null
			//(If the user didn't click something in the autosuggest list)
			if (oldValue == null || newValue == null) return;

			//Make sure that if the text is set to null, or if there is a category (of not ""),
			//but not anything entered, we don't allow the user to select anything.


		    if (string.IsNullOrEmpty(Text) || string.IsNullOrEmpty(newValue))
		    {
		        // Blank text resets the list to the category's default contents instead of
		        // searching.
		        SetEmptyTextSelectorsList();
		        return;
		    }

		    //If they just started typing, we can fill the list from the list we've already got
		    //Look for something in the list that starts with the letters that are in now typed
		    //If there is nothing, we can search online
		    if (Text.Length == 1)
		    {
                lock (_lockObject)
                {
                    if (SelectorCollection.Any(item => item is EmptySelectorInfo))
                    {
                        // A no-match entry means the old list holds no real items to filter, so it
                        // is reloaded as for empty text.
                        SetEmptyTextSelectorsList();
                        return;
                    }

                    string selUpper = Text.ToUpper();
                    var potInv = SelectorCollection.Where(item => item.DisplaySelector.StartsWith(selUpper)).ToList();
                    if (potInv.Any())
                    {
                        SelectorCollection.Clear();
                        SelectorCollection.AddRange(potInv);
                        return;
                    }
                    SetNoMatchSelectorsList();
                }
            }
            else
		        if (PlSuggest != null && Category != null)
                    PlSuggest.PerformAutoSuggestAsync(Category, Text, SetSelectorCollection);
		}

		private void SetEmptyTextSelectorsList()
		{
            if (PlSuggest == null) return;

			//If it is the "All" category, show the searchPhrases from the database
			if (string.IsNullOrEmpty(Category))
			{
                //Some stuff doesn't work if this collection has Zero items
			    lock (_lockObject)
			    {
                    SelectorCollection.Clear();
			        SelectorCollection.Add(new SelectorInfo("", "", "Enter a Category", -1));
			        SelectorCollection.Add(new SelectorInfo("", "", "or a Keyword to Search", -1));
                }

                // "All" results span categories, so they are always shown with their categories.
                PlSearchUtils.GetSelectorCollectionAsync(Category, PlSuggest.EDPL, Text, SetSelectorCollectionShowingCategories);
			}
			else
                PlSearchUtils.GetSelectorCollectionAsync(Category, PlSuggest.EDPL, Text, SetSelectorCollection);
		}

		//IsHighlighted property generated intellisense memory issues
		/// <summary>
		/// Sets the item in the drop down to be highlighted without telling our highlight listener
		/// </summary>
		/// <param name="item"></param>
		protected void SetHightlightedItem(object item)
		{
			// Passing the container straight to HighlightedItemChanged avoids setting
			// IsHighlighted; the container is null if the item has not been generated yet.
			HighlightedItemChanged(ItemContainerGenerator.ContainerFromItem(item) as UsableRadComboBoxItem, true);
		}

		protected override bool HandleKeyDown(Key systemKey, int platformKeyCode)
		{
			//Try to select an item in the drop down box if they press tab or enter
			if (systemKey == Key.Tab || systemKey == Key.Return)
			{
				if (IsDropDownOpen)
				{
					var infoToSelect = HighlightedItem as SelectorInfo;
					if (infoToSelect != null)
					{
						//Select the item that they enter/tabed on.
						SelectedItem = infoToSelect;
						Text = infoToSelect.DisplaySelector;
					}

					//Close the drop down even if we didn't select anything.
					IsDropDownOpen = false;
				}
			}
			else
				if (!IsDropDownOpen)
					IsDropDownOpen = true;

			return base.HandleKeyDown(systemKey, platformKeyCode);
		}

		protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs e)
		{
			// Deselection events are ignored, so clearing the selection never raises
			// CategoryChanged.
			if (e.AddedItems.Count == 0)
				return;

			base.OnSelectionChanged(e);
			var newItem = SelectedItem as SelectorInfo;
			var handler = CategoryChanged;
			// Fires only for items with a non-blank category that differs from the current one, so
			// picking within the same category, or an uncategorised item, does not switch.
			if ((newItem != null)
			    && (!string.IsNullOrWhiteSpace(newItem.Category))
                && (handler != null) 
                && (newItem.Category != Category))
			{
				handler(this, new CategorySelectedEventArgs(newItem.Category));
			}
		}

		//Helps us know where to begin typing
		public void PrepForEdit(TextCompositionEventArgs e)
		{
			var text = GetTemplateChild("PART_EditableTextBox") as System.Windows.Controls.TextBox;
			if (text == null) return;

			// With no key event the existing text is selected for overwrite; otherwise the typed
			// characters replace the box text.
			if (e == null)
				text.SelectAll();
			else
				text.Text = e.Text;
		}
		#endregion
	}

	/// <summary>
	/// Carries the category of the picked suggestion; OnSelectionChanged only raises it with a
	/// non-blank value.
	/// </summary>
	public class CategorySelectedEventArgs : EventArgs
	{
        #region Public Properties
		[NotNull]
		public string Category { get; private set; }
		#endregion

		public CategorySelectedEventArgs(string category)
		{
			Category = category;
		}
	}
}
