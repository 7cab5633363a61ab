/*
 * Auto-suggest box for search that switches its items between history and search results without
 * losing the typed text or caret position. The drop-down button runs SwitchItemSource to show
 * history, while the base's SettingSearchResults hook shows _collection. Enter stops the
 * suggestion timer and calls IgnoreResults, and its key-up raises BeginASearch unless a selection
 * change just happened. AttachEvents and DetachEvents pair a SelectionChanged handler with a
 * triple-click select-all on the edit box.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.Search.Interfaces;
using Ixrerio.UI.EWD.XactContents.InventoryGrid;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    public class SearchAutoSuggestDropDown : DescriptionColumnAutoSuggestBox
    {
        #region properties

        #region History Source

        /// <summary>
        /// Stores the history item source
        /// </summary>
        [CanBeNull]
        public static readonly DependencyProperty HistorySourceProperty = DependencyProperty.Register("HistorySource",
                                                                                       typeof(IEnumerable),
                                                                                       typeof(SearchAutoSuggestDropDown),
                                                                                       new PropertyMetadata(null));

        [CanBeNull]
        public IEnumerable HistorySource
        {
            get
            {
                return (IEnumerable)GetValue(HistorySourceProperty);
            }
            set
            {
                SetValue(HistorySourceProperty, value);
            }
        }

        #endregion

        [CanBeNull]
        public ICommand DropDownCommand { get; set; }
        #endregion

        #region constructor

        public SearchAutoSuggestDropDown()
            : base()
        {        

            // Created here so BeforeOnApplyTemplate can give it to the template's toggle button.
            // Replacing DropDownCommand after the template is applied does not reach the button.
            DropDownCommand = new RelayCommand(SwitchItemSource);
        }

        #endregion

        #region methods

        protected override void BeforeOnApplyTemplate()
        {
            var dropDown = GetTemplateChild("PART_DropDownButton") as Telerik.Windows.Controls.RadToggleButton;
            if (dropDown != null)
            {
                dropDown.Command = DropDownCommand;
            }
        }

        public void SwitchItemSource()
        {
            StopTimer();

            // Caret position and Text are saved before ItemsSource changes and restored after it,
            // so the typed query stays and the caret doesn't jump. If the edit box part is
            // missing, only the caret is not restored.
            int selectionStart = 0;
            var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editTextBox != null)
            {
                selectionStart = editTextBox.SelectionStart;
            }
            var currentText = Text;

            // A null HistorySource leaves the box with no items.
            ItemsSource = HistorySource;

            Text = currentText;

            if (editTextBox != null)
            {
                //well so we don't highlight the whole thing when we do this.
                editTextBox.SelectionStart = selectionStart;
            }
            
        }

        /// <summary>
        /// Empty override: choosing a suggestion does nothing at this level.
        /// </summary>
        protected override void OnAutoSuggestSelectionMade(ISuggestResult result)
        {
        }

        #region search results setting

        /// <summary>
        /// Same save-and-restore as SwitchItemSource, but shows the base class's _collection.
        /// </summary>
        protected override void SettingSearchResults()
        {
            int selectionStart = 0;
            var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editTextBox != null)
            {
                selectionStart = editTextBox.SelectionStart;
            }
            var currentText = Text;

            ItemsSource = _collection;

            Text = currentText;

            if (editTextBox != null)
            {
                //well so we don't highlight the whole thing when we do this.
                editTextBox.SelectionStart = selectionStart;
            }
        }
     
        #endregion

        #region add search event handlers

        /// <summary>
        /// Set after a selection change so the next processed Enter key-up is not taken as a new
        /// search; every processed key-up clears it.
        /// </summary>
        private bool _skipEnterKey = false;

        private void AfterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            StopTimer();

            // The whole edit text is selected after a pick, so typing replaces it.
            var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editTextBox != null)
            {
                editTextBox.SelectAll();
            }

            _skipEnterKey = true;

        }

        /// <summary>
        /// Handlers attach to the edit box found now, and DetachEvents looks the part up again, so
        /// both calls should run against the same template.
        /// </summary>
        public override void AttachEvents()
        {
            this.SelectionChanged += AfterSelectionChanged;

            //add the triple click select all code
            var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editTextBox != null)
            {
                editTextBox.PreviewMouseLeftButtonDown += textBox_MouseDown;
            }
        }

        public override void DetachEvents()
        {
            this.SelectionChanged -= AfterSelectionChanged;

            //remove the triple click select all code
            var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
            if (editTextBox != null)
            {
                editTextBox.PreviewMouseLeftButtonDown -= textBox_MouseDown;
            }
        }

        private void textBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on the preview event, so the third click selects all before the text box's own
            // click handling.
            if (e.ClickCount == 3)
            {
                var editTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
                if (editTextBox != null)
                {
                    editTextBox.SelectAll();
                }
            }
        }
        #endregion

        #region keyboard and suggestion events

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Enter stops the suggestion timer and calls IgnoreResults before the base sees the
            // key.
            if (e.Key == Key.Return)
            {
                StopTimer();
                IgnoreResults();
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Timestamp in milliseconds of the last processed key-up; a repeat with the same value is
        /// dropped.
        /// </summary>
        private int _timeOfLastKeyPress = 0;

        protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            //some sort of weird pattern happens:
            //one key up event and two keyboard events for -certain- keys
            //tab
            //enter
            //down arrow
            //up arrow?
            if (_timeOfLastKeyPress == e.Timestamp)
            {
                // A duplicate leaves _skipEnterKey untouched and skips base handling.
                return;
            }

            _timeOfLastKeyPress = e.Timestamp;

            // Example: picking a suggestion sets _skipEnterKey, so if the Enter key-up arrives
            // after that, it goes to the base handler and clears the flag, and only the next Enter
            // raises BeginASearch. The search path does not call base.OnKeyUp.
            if (e.Key == Key.Return && _skipEnterKey == false)
            {
                IgnoreResults();
                BeginASearch.RunEvent(this, e);
            }
            else
            {
                base.OnKeyUp(e);
            }
            _skipEnterKey = false;
        }

        public event EventHandler BeginASearch;
        #endregion

        #endregion
    }
}
