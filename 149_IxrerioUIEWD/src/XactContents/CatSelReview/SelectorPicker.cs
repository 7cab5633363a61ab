/*
 * An editable combo box that turns typed text into asynchronous selector searches, shows the
 * results as a drop-down list and raises navigation events from the keyboard. User edits go
 * through OnTextChanged to PerformSearch. PerformSearch chooses one of four paths: a category-only
 * lookup, a category-scoped auto-suggest, an unscoped auto-suggest, or a fixed message list. It
 * records the search it sent in _catSelSearchSent. UpdateFromSearchResults drops any reply that no
 * longer matches that record, moves to the UI thread and hands the filtered list to
 * SetSelectorCollectionAndPreserveText. The _userDidNotModifyText flag wraps the code's own text
 * writes so OnTextChanged does not take them as typing, and _cleanedUp (set by OutOfView, cleared
 * by IntoView) stops searches, list updates and drop-down opening.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Telerik.Windows.Controls;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Search;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.Busi.Search.PL;
using Ixrerio.MP.EWD.Model.XactContents.CatSelReview;
using ContentControl = System.Windows.Controls.ContentControl;

namespace Ixrerio.UI.EWD.XactContents.CatSelReview
{
    /// <summary>
    /// Provides control box to allow user to pick in this CatSel Review two-step Category:Selector pickers.
    /// </summary>
    public class SelectorPicker : UsableRadComboBox
    {
        /// <summary>
        /// The Do* helpers below raise these with a null sender and null arguments. Enter raises
        /// NavigateDown, Shift+Enter raises NavigateUp and Tab raises NavigateForward. Shift+Tab or
        /// BackTab raises NavigateBack, and Escape with the drop-down already closed raises
        /// EscapePicker.
        /// </summary>
        public event EventHandler NavigateBack;
        public event EventHandler NavigateForward;
        public event EventHandler NavigateDown;
        public event EventHandler NavigateUp;
        public event EventHandler EscapePicker;

        /// <summary>
        /// The setter turns null into an empty string and then calls SetInitialText at once. That
        /// call writes the text, selects all of it and starts a search, or it waits for Loaded if
        /// the template is not applied yet.
        /// </summary>
        public string InitialSelector
        {
            get { return _initialSelector; }
            set
            {
                value = value ?? string.Empty;
                _initialSelector = value;
                SetInitialText(null, null);
            }
        }

        /// <summary>
        /// Set when a real item is clicked, on Return, and on Tab after the user changed something.
        /// On Return it can be set to null when no item is highlighted, because null is not a
        /// MessageMasqueradingAsSelectorInfo.
        /// </summary>
        [NotNull] public static readonly DependencyProperty SelectedSelectorProperty =
            System.Windows.DependencyProperty.Register("SelectedSelector", typeof (SelectorInfo),
                typeof (SelectorPicker), new PropertyMetadata(OnSelectedSelectorPropertyChanged));

        public SelectorInfo SelectedSelector
        {
            get { return (SelectorInfo) GetValue(SelectedSelectorProperty); }
            set { SetValue(SelectedSelectorProperty, value); }
        }

        protected static void OnSelectedSelectorPropertyChanged(
            object sender,
            DependencyPropertyChangedEventArgs e)
        {
            var selectorPicker = sender as SelectorPicker;
            if (selectorPicker == null)
            {
                return;
            }

            selectorPicker.SelectedSelector = e.NewValue as SelectorInfo;
        }

        /// <summary>
        /// PerformSearch returns without searching while this is null; its EDPL value is passed to
        /// the category-only lookup.
        /// </summary>
        public IPlAutoSuggest SelectorSuggestor { get; set; }

        /// <summary>
        /// With a non-empty Category, a search stays inside that category unless
        /// ShouldSearchAllCategories is true and the text is non-blank.
        /// </summary>
        public string Category { get; set; }
        public bool ShouldSearchAllCategories { get; set; }

        /// <summary>
        /// ItemsSource starts as a List, but after search results arrive it holds a filtered
        /// sequence, and this cast then yields null.
        /// </summary>
        public List<SelectorInfo> SelectorCollection
        {
            get { return ItemsSource as List<SelectorInfo>; }
        }

        /// <summary>
        /// Null category and selector mark that nothing has been sent yet. OutOfView and the
        /// blank-input branch reset _catSelSearchSent to this value, so the next real search is
        /// compared against an empty record.
        /// </summary>
        private static readonly CatSelSearchSummary DEFAULT_SEARCH_SUMMARY = new CatSelSearchSummary
        {
            Category = null,
            Selector = null
        };

        /// <summary>
        /// Serves two checks: PerformSearch uses it to skip a repeat search, and
        /// UpdateFromSearchResults uses it (through IsSame) to drop replies to older searches.
        /// </summary>
        private CatSelSearchSummary _catSelSearchSent = DEFAULT_SEARCH_SUMMARY;
        
        /// <summary>
        /// These entries are message rows, not selectors: click and Return handling refuse to store
        /// them in SelectedSelector.
        /// </summary>
        [NotNull] private readonly List<SelectorInfo> NO_RESULTS_COLLECTION = new List<SelectorInfo>
        {
            new MessageMasqueradingAsSelectorInfo("No Results", string.Empty, 0)
        };

        /// <summary>
        /// Shown when the text is blank and no Category is set, so no search can be sent.
        /// </summary>
        private readonly List<SelectorInfo> NO_CATEGORY_COLLECTION = new List<SelectorInfo>
        {
            new MessageMasqueradingAsSelectorInfo("Enter a Category", string.Empty, 0),
            new MessageMasqueradingAsSelectorInfo("or a Keyword to Search", string.Empty, 0)
        };

        /// <summary>
        /// Where a setting is assigned twice, the later value wins. Built-in text search and
        /// filtering therefore end up off, so the list shows only what the searches below return.
        /// Selecting all text on focus lets the first keystroke replace the old selector.
        /// </summary>
        public SelectorPicker()
        {
            IsTextSearchCaseSensitive = false;
            IsTextSearchEnabled = true;
            TextSearchMode = TextSearchMode.StartsWith;
            Telerik.Windows.Controls.TextSearch.SetTextPath(this, "DisplaySelector");
            IsEditable = true;
            CanKeyboardNavigationSelectItems = true;
            SelectAllTextEvent = SelectAllTextEvents.GotFocus;
            IsTextSearchEnabled = false;
            TextSearchMode = TextSearchMode.StartsWith;
            Telerik.Windows.Controls.TextSearch.SetTextPath(this, "DisplaySelector");
            IsFilteringEnabled = false;
            ItemsSource = new List<SelectorInfo>();
        }

        /// <summary>
        /// Resets per-use state. Replies still in flight are discarded because _cleanedUp is true,
        /// and _catSelSearchSent goes back to the default so the same text is not skipped as a
        /// repeat after IntoView. IntoView only clears the flag and does not search again.
        /// </summary>
        public void OutOfView()
        {
            _cleanedUp = true;
            SelectedItem = null;
            _initialSelector = null;
            _userChangedSomething = false;
            _userDidNotModifyText = false;
            _catSelSearchSent = DEFAULT_SEARCH_SUMMARY;
        }

        public void IntoView()
        {
            _cleanedUp = false;
        }

        /// <summary>
        /// Writes the combo Text and the inner text box under the flag, then restores the caret and
        /// selection saved beforehand. Without the flag, assigning Text would re-enter
        /// OnTextChanged as if typed and start another SafeSetText and another search.
        /// </summary>
        private void SafeSetText(string text)
        {
            var textBox = TextBox;
            if (textBox == null)
            {
                return;
            }

            var oldCaretPos = textBox.CaretIndex;
            var oldSelStart = textBox.SelectionStart;
            var oldSelLength = textBox.SelectionLength;

            _userDidNotModifyText = true;
            Text = text;
            textBox.Text = text;
            _userDidNotModifyText = false;

            // Dispatcher.Invoke blocks until the action has run on the UI thread, so focus and
            // caret are back in place before the caller goes on to search.
            Dispatch(() =>
            {
                textBox.Focus();
                textBox.CaretIndex = oldCaretPos;
                textBox.SelectionStart = oldSelStart;
                textBox.SelectionLength = oldSelLength;
            });
        }

        /// <summary>
        /// Detaches itself from Loaded first so a deferred call runs once, and re-attaches only
        /// while the template's text box is missing. Once the text box exists, it writes the
        /// initial text under the flag and selects all of it, so typing replaces it. It then
        /// searches, with an exact "MISC" searched as blank text. For example, InitialSelector
        /// "MISC" with a Category set becomes "" and leads to the category-only lookup in
        /// PerformSearch.
        /// </summary>
        private void SetInitialText(object sender, EventArgs e)
        {
            // Since there's no Init in RadComboBox, I put this method on the Loaded event and then sometimes take it off
            this.Loaded -= SetInitialText;

            // Note: We'll want a blank value for selectors such as MISC
            var initialText = InitialSelector ?? string.Empty;

            var textBox = TextBox;
            if (textBox == null)
            {
                // In unit tests, the text box isn't available until after it's added to a window
                this.Loaded += SetInitialText;
                return;
            }

            _userDidNotModifyText = true;
            Text = initialText;
            textBox.Text = initialText;
            _userDidNotModifyText = false;

            Dispatch(() =>
            {
                textBox.Focus();
                textBox.CaretIndex = 0;
                textBox.SelectionStart = 0;
                textBox.SelectionLength = textBox.Text.Length;
            });

            if (initialText == "MISC")
            {
                initialText = string.Empty;
            }
            PerformSearch(initialText);
        }

        /// <summary>
        /// Worked cases, each assuming the same summary was not already sent. With Category set,
        /// ShouldSearchAllCategories false and text "AB", the picker does a scoped auto-suggest for
        /// "AB" in that category. With ShouldSearchAllCategories true it does an unscoped
        /// auto-suggest with a null category. With text "" (or "misc" in any case) and Category
        /// set, it does the category-only lookup. With blank text and no Category, it shows the
        /// "Enter a Category" message list.
        /// </summary>
        private void PerformSearch([NotNull] string text)
        {
            // True only while base.HandleKeyDown handles arrow or page keys, so text changes from
            // moving the highlight start no search.
            if (_suppressSearch)
            {
                return;
            }

            var category = Category;
            var suggestor = SelectorSuggestor;

            if (suggestor == null)
            {
                return;
            }

            // This return comes before the repeat check, so a one-character entry neither records
            // a search nor changes the list; the previous results stay shown. Empty text (length
            // 0) passes on.
            if (text.Length == 1)        // only single char search is not helpful
            {
                return;
            }

            var dontSearchCategoriesEvenIfWeSayWeAreRightNow = !ShouldSearchAllCategories;
            var textIsBlank = string.IsNullOrEmpty(text) || string.Equals(text, "MISC", StringComparison.OrdinalIgnoreCase);
            var justSearchingTheCategory = (!string.IsNullOrEmpty(category)) &&
                                           (dontSearchCategoriesEvenIfWeSayWeAreRightNow || textIsBlank);

            // Don't repeat the same search
            // I.e. if you type A, enter to move to the next step, then tab accidently, it tries to search A again
            var searchToSend = new CatSelSearchSummary
                                {
                                    Category = justSearchingTheCategory ? category : null,
                                    Selector = text
                                };
            // searchToSend.Category is null unless the search is category-scoped, so a scoped and
            // an unscoped search for the same text differ here.
            if (searchToSend.Equals(_catSelSearchSent) || _cleanedUp)
            {
                return;
            }

            if (textIsBlank && string.IsNullOrEmpty(category))
            {
                // Things get weird when you type text, then erase it, then click the selector, and it sends a search
                // This is the more correct way to proceed
                SetSelectorCollectionAndPreserveText(NO_CATEGORY_COLLECTION);
                // Resetting the record means a later search for the same text is not taken as a
                // repeat.
                _catSelSearchSent = DEFAULT_SEARCH_SUMMARY;
                return;
            }

            // Blank text with a Category gets a plain category lookup with categorySet true. In
            // that case UpdateFromSearchResults gives each SelectorInfo an empty Category.
            if (justSearchingTheCategory)
            {
                // Alternate search style to search category only
                if (textIsBlank)
                {
                    _catSelSearchSent = searchToSend;
                    PlSearchUtils.GetSelectorCollectionAsync(
                        category: category,
                        edpl: suggestor.EDPL,
                        searchID: null,
                        onComplete: (results, query) => UpdateFromSearchResults(results, category, text, true));
                    return;
                }
            }

            // Only reached with non-blank text, because blank text in a category returned above.
            if (justSearchingTheCategory)
            {
                _catSelSearchSent = searchToSend;
                SendSearch(text, category, suggestor);
                return;
            }

            // Here the category never applies. Blank text with no category already returned
            // earlier, so this branch sends the unscoped auto-suggest.
            if (!textIsBlank)
            {
                _catSelSearchSent = new CatSelSearchSummary
                                    {
                                        Category = null,
                                        Selector = text
                                    };
                SendSearch(text, null, suggestor);
            }
        }

        /// <summary>
        /// The reply is routed back with the same category and text that were recorded. categorySet
        /// is false, so each result keeps its own category.
        /// </summary>
        private void SendSearch(string text, string category, [NotNull] IPlAutoSuggest selectorSuggestor)
        {
            selectorSuggestor.PerformAutoSuggestAsync(
                Category: category,
                query: text,
                OnComplete: (results, query) => UpdateFromSearchResults(results, category, text, false));
        }

        /// <summary>
        /// Stale replies are dropped. For example, if the user types "AB" and then "ABC", a late
        /// reply for "AB" no longer matches _catSelSearchSent and is ignored. When called off the
        /// UI thread, the method posts itself to the Dispatcher. That re-posted call runs both
        /// checks again, so a reply that goes stale while queued is also dropped.
        /// </summary>
        private void UpdateFromSearchResults(IEnumerable<PlAutoSuggestSelectorResult> results,
            string categoryForSearch,
            string selectorForSearch,
            bool categorySet)
        {
            if (_cleanedUp)
            {
                return;
            }

            // This search response is no longer being used
            if (!_catSelSearchSent.IsSame(categoryForSearch, selectorForSearch))
            {
                return;
            }

            if (!Dispatcher.CheckAccess())
            {
                Action task = () => UpdateFromSearchResults(results, categoryForSearch, selectorForSearch, categorySet);
                Dispatcher.BeginInvoke(task);
                return;
            }

            // A null or empty reply becomes the single "No Results" row. The filter below then
            // removes null entries. Because category-only results have an empty Category, the
            // JWL/IQ exclusion only affects auto-suggest results.
            IEnumerable<SelectorInfo> selectorCollection
                = ((results == null || results.Count() == 0)
                    ? NO_RESULTS_COLLECTION
                    : results.Select(searchResult => searchResult == null
                                         ? null
                                         : new SelectorInfo(categorySet
                                                             ? string.Empty
                                                             : searchResult.Category,
                                                            searchResult.DisplaySelector,
                                                            searchResult.SelectorDescription,
                                                            searchResult.UnitPrice)));

            // Leave out jewelry selectors that start with IQ
            selectorCollection = selectorCollection.Where(
                it => it != null && (!it.Category.Equals("JWL")
                                     || !it.DisplaySelector.StartsWith("IQ")));

            SetSelectorCollectionAndPreserveText(selectorCollection);
        }

        /// <summary>
        /// Saves text, caret and selection, swaps ItemsSource under the flag and selects an item
        /// whose DisplaySelector equals the text (ignoring case). It then writes the text back,
        /// clamps caret and selection to the new length, opens the drop-down and focuses the text
        /// box. Without a text box, only Text is restored.
        /// </summary>
        private void SetSelectorCollectionAndPreserveText(IEnumerable<SelectorInfo> selectorCollection)
        {
            if (_cleanedUp)
            {
                return;
            }

            // Save and restore Text, because changing the ItemsSource can change it
            selectorCollection = selectorCollection ?? new List<SelectorInfo>();
            var textBox = TextBox; // For our use
            var caretIndex = (textBox != null) ? textBox.CaretIndex : 0;
            var text = (textBox != null) ? textBox.Text : Text;
            var selectionStart = (textBox != null) ? textBox.SelectionStart : 0;
            var selectionLength = (textBox != null) ? textBox.SelectionLength : 0;


            // The flag keeps any Text change made by the combo while the items are swapped from
            // being taken as typing.
            _userDidNotModifyText = true;
            ItemsSource = selectorCollection;
            _userDidNotModifyText = false;

            // Blank or whitespace text selects nothing, so the highlight stays as the combo left
            // it.
            if (!string.IsNullOrWhiteSpace(text) && textBox != null)
            {
                var newSelectorForPreviousInput = selectorCollection.FirstOrDefault(
                    newSelector => newSelector != null &&
                                   string.Equals(text, newSelector.DisplaySelector,
                                                 StringComparison.CurrentCultureIgnoreCase));

                if (newSelectorForPreviousInput != null)
                {
                    // ugly, but with changing selection, we need to prevent the selector picker from overwriting our text
                    _userDidNotModifyText = true;
                    SelectedItem = newSelectorForPreviousInput;

                    _userDidNotModifyText = true;
                    textBox.Text = text;
                    _userDidNotModifyText = false;
                }
            }

            // The saved text is written back whether or not an item matched, so selecting an item
            // cannot replace what the user typed.
            if (textBox != null)
            {
                _userDidNotModifyText = true;
                textBox.Text = text;
                _userDidNotModifyText = false;
            }

            else
            {
                _userDidNotModifyText = true;
                Text = text;
                _userDidNotModifyText = false;
            }

            // Clamping example: text "ABC" (length 3), saved caret 5 becomes 3. A saved selection
            // of start 2, length 4 becomes start 2, length min(4, 3-2) = 1.
            if (textBox != null)
            {
                var textLength = (textBox.Text != null) ? textBox.Text.Length : 0;
                textBox.CaretIndex = Math.Min(caretIndex, textLength);
                textBox.SelectionStart = Math.Min(selectionStart, textLength);
                textBox.SelectionLength = Math.Max(0, Math.Min(selectionLength, textLength - textBox.SelectionStart));
                OpenDropDown();
                textBox.Focus();
            }
        }

        /// <summary>
        /// Old and new text are compared in upper case, so a change only in case (such as "ab" to
        /// "AB") counts as no edit and starts no search. The base receives the upper-cased old
        /// value and the new value unchanged.
        /// </summary>
        protected override void OnTextChanged(string oldValue, string newValue)
        {
            oldValue = (oldValue ?? string.Empty).ToUpper();
            string newValueUpper = (newValue ?? string.Empty).ToUpper();
            if (_cleanedUp)
            {
                return;
            }

            if (!_userDidNotModifyText && oldValue != newValueUpper)
            {
                // Set here or by arrow keys with the drop-down open; Tab reads it to decide
                // whether to store the highlighted item.
                _userChangedSomething = true;

                // RadComboBox doesn't set TextBox.CaretIndex until after the ItemsSource changes
                SafeSetText(newValue);

                // The important part: search for this new text as the user typed it
                PerformSearch(UnselectedText);
            }

            base.OnTextChanged(oldValue, newValue);
        }

        /// <summary>
        /// A real selector is stored and NavigateDown is raised. Message rows and non-SelectorInfo
        /// items do nothing. It returns true in every case.
        /// </summary>
        protected override bool OnMouseClickedItem(object clickedItem)
        {
            var selectorInfo = clickedItem as SelectorInfo;
            if (selectorInfo != null && !(selectorInfo is MessageMasqueradingAsSelectorInfo))
            {
                SelectedSelector = selectorInfo;
                DoEnter();
            }
            return true;
        }

        /// <summary>
        /// Cases that return early never reach base.HandleKeyDown; the rest fall through to it.
        /// Escape first closes an open drop-down, and only a second Escape raises EscapePicker.
        /// Left and Right are swallowed while the text is empty. Up, Down, PageUp and PageDown open
        /// a closed drop-down. When the drop-down is already open, they set _userChangedSomething
        /// so that a later Tab stores the highlighted item.
        /// </summary>
        protected override bool HandleKeyDown(Key key, int platformKeyCode)
        {
            switch (key)
            {
                default:
                    break;

                case Key.Escape:
                    // two functions: close the popup if it is open; else close the whole view
                    if (IsDropDownOpen)
                    {
                        IsDropDownOpen = false;
                    }
                    else
                    {
                        DoEscapePicker();
                    }
                    return true;

                case Key.Return:
                    {
                        var selector = SelectedItem as SelectorInfo;
                        if (!(selector is MessageMasqueradingAsSelectorInfo))
                        {
                            SelectedSelector = selector;
                            if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.Shift))
                            {
                                DoEnterBack();
                            }
                            else
                            {
                                DoEnter();
                            }
                        }
                        return true;
                    }

                case Key.OemBackTab:
                    DoTabBack();
                    return true;

                // Without a prior change, Tab leaves SelectedSelector as it was. With the
                // drop-down closed, the highlighted item is stored only if Text equals its
                // DisplaySelector exactly.
                case Key.Tab:
                    // Shift+Tab to go backward, else go forward
                    if (_userChangedSomething)
                    {
                        var selector = SelectedItem as SelectorInfo;
                        if (IsDropDownOpen && selector != null &&
                            !(selector is MessageMasqueradingAsSelectorInfo))
                        {
                            SelectedSelector = selector;
                        }
                        else if ((selector != null)
                                    && (Text == selector.DisplaySelector))
                        {
                            SelectedSelector = selector;
                        }
                    }

                    if (KeyboardModifiers.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        DoTabBack();
                    }
                    else
                    {
                        DoTabForward();
                    }

                    return true;

                case Key.Left:
                case Key.Right:
                    if (Text.Length == 0)
                    {
                        return true;
                    }
                    break;

                case Key.PageUp:
                case Key.PageDown:
                case Key.Up:
                case Key.Down:
                    // Cleared after the base call, so only the text changes made while the base
                    // handles the key are searched silently.
                    _suppressSearch = true;
                    if (IsDropDownOpen)
                    {
                        _userChangedSomething = true;
                    }
                    else
                    {
                        OpenDropDown();
                    }
                    break;
            }
            var result = base.HandleKeyDown(key, platformKeyCode);
            _suppressSearch = false;
            return result;
        }

        /// <summary>
        /// Text minus the selected span, so that only the typed part is searched. The selection is
        /// removed only when text continues past it. For example, "ABCD" with start 1, length 1
        /// gives "ACD". Start 2, length 2 ends at 4, which is not less than the length 4, so "ABCD"
        /// is returned whole.
        /// </summary>
        [NotNull]
        private string UnselectedText
        {
            get
            {
                var textBox = TextBox;
                if (textBox == null)
                {
                    return Text ?? string.Empty;
                }

                var text = textBox.Text;
                if (text != null && text.Length > textBox.SelectionStart + textBox.SelectionLength)
                {
                    text = text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                }

                return text ?? string.Empty;
            }
        }

        /// <summary>
        /// Each helper copies the event to a local before the null check, so a handler removed in
        /// between cannot cause a null call.
        /// </summary>
        private void DoTabForward()
        {
            var nextEvent = NavigateForward;
            if (nextEvent != null)
            {
                nextEvent(null, null);
            }
        }

        private void DoTabBack()
        {
            var pastEvent = NavigateBack;
            if (pastEvent != null)
            {
                pastEvent(null, null);
            }
        }

        private void DoEscapePicker()
        {
            var escapeEvent = EscapePicker;
            if (escapeEvent != null)
            {
                escapeEvent(null, null);
            }
        }

        private void DoEnter()
        {
            var nextEvent = NavigateDown;
            if (nextEvent != null)
            {
                nextEvent(null, null);
            }
        }

        private void DoEnterBack()
        {
            var pastEvent = NavigateUp;
            if (pastEvent != null)
            {
                pastEvent(null, null);
            }
        }

        /// <summary>
        /// Null until the control template is applied, which is why the methods that use it check
        /// for null first.
        /// </summary>
        protected TextBox TextBox
        {
            get { return GetTemplateChild("PART_EditableTextBox") as TextBox; }
        }

        /// <summary>
        /// Prevents a late search reply or key press from opening the list while the picker is out
        /// of view.
        /// </summary>
        private void OpenDropDown()
        {
            if (!_cleanedUp)
            {
                IsDropDownOpen = true;
            }
        }

        /// <summary>
        /// Invoke runs the task synchronously on the UI thread.
        /// </summary>
        private void Dispatch([NotNull] Action task)
        {
            Dispatcher.Invoke(task);
        }

        /// <summary>
        /// Does nothing before the template is applied.
        /// </summary>
        public void TakeFocus()
        {
            var textBox = TextBox;
            if (textBox != null)
            {
                textBox.Focus();
            }
        }

        /// <summary>
        /// Set around the code's own text and ItemsSource writes so OnTextChanged skips them.
        /// </summary>
        private bool _userDidNotModifyText;
        private bool _cleanedUp;
        private string _initialSelector;
        /// <summary>
        /// Only true during base key handling for arrow and page keys.
        /// </summary>
        private bool _suppressSearch;
        private bool _userChangedSomething;
    }
}
