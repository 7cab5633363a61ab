/*
 * Date picker code-behind that adds hint text, automation id, read-only and calendar-centering
 * dependency properties, and changes how clicks and typing set SelectedDate. The parent
 * UIWindowBase is found at Loaded. After that, a calendar click with centering on opens a modal
 * CalendarDialog owned by that window. With centering off, the first click on an empty picker
 * fills in the current time. A double click on an empty picker does the same, and clearing the
 * text resets SelectedDate to null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Presenter;
using Telerik.Windows.Controls;
using Core.UI;

namespace Ixrerio.UI.ControlCenter
{
    public partial class XactDatePicker
    {
        /// <summary>
        /// Owner type shared by all four registrations below.
        /// </summary>
        private static readonly Type ControlType = typeof(XactDatePicker);
        private static readonly DependencyProperty HintTextProperty = DependencyProperty.Register("HintText", typeof(string), ControlType, new UIPropertyMetadata(string.Empty));
        private static readonly DependencyProperty AutomationIdProperty = DependencyProperty.Register("AutomationId", typeof(string), ControlType, new UIPropertyMetadata(string.Empty));
        private static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), ControlType, new UIPropertyMetadata(false));
        /// <summary>
        /// Defaults to true, so the modal calendar dialog is used unless a caller turns it off.
        /// </summary>
        private static readonly DependencyProperty CenterCalenderInParentWindowProperty = DependencyProperty.Register("CenterCalenderInParentWindow", typeof(bool), ControlType, new UIPropertyMetadata(true));

        public XactDatePicker()
        {
            InitializeComponent();
        }

        private UIWindowBase ParentWindow { get; set; }

        public string HintText
        {
            get { return (string)GetValue(HintTextProperty); }
            set { SetValue(HintTextProperty, value); }
        }

        public string AutomationId
        {
            get { return (string)GetValue(AutomationIdProperty); }
            set { SetValue(AutomationIdProperty, value); }
        }

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }
        public bool CenterCalenderInParentWindow
        {
            get { return (bool)GetValue(CenterCalenderInParentWindowProperty); }
            set { SetValue(CenterCalenderInParentWindowProperty, value); }
        }

        private void OnPreviewCalendarClick(object sender, RoutedEventArgs e)
        {
            if (IsReadOnly)
            {
                // Marking the click handled keeps a read-only picker's calendar from opening.
                e.Handled = true;
                return;
            }
            // when user clicks are the button is pre-populated with today's date
            if ((SelectedDate == null || string.IsNullOrEmpty(Text)) && !CenterCalenderInParentWindow)
            {
                // The event stays unhandled here, so only the date is filled in. DateTime.Now
                // includes the time of day.
                SelectedDate = DateTime.Now;
                return;
            }
            // If ParentWindow is still null, either before Loaded or with no UIWindowBase
            // ancestor, the click falls through unhandled.
            if (CenterCalenderInParentWindow && ParentWindow != null)
            {
                // The dialog starts at the current selection, or now, and is bounded by
                // DisplayDateStart and DisplayDateEnd.
                var presenter = new CalendarDialogPresenter(SelectedDate ?? DateTime.Now,
                    DisplayDateStart, DisplayDateEnd);
                var dialog = new CalendarDialog {DataContext = presenter, Owner = ParentWindow};
                // ShowDialog returns bool?; only true copies the choice back, so a cancel keeps
                // the old date.
                if (dialog.ShowDialog() == true)
                {
                    SelectedDate = presenter.SelectedDate;
                }
                // The click is handled even on cancel, so it goes no further.
                e.Handled = true;
            }
        }

        private void LeftDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A default(DateTime) value, DateTime.MinValue, counts as empty just like null.
            if (SelectedDate == null || SelectedDate == default(DateTime))
            {
                if (!IsReadOnly)
                {
                    SelectedDate = DateTime.Now;
                }
            }
        }

        private void OnDatePickerLoaded(object sender, RoutedEventArgs e)
        {
            // A null result here switches off the dialog path in OnPreviewCalendarClick.
            ParentWindow = this.ParentOfType<UIWindowBase>();
        }

        private void OnDateTextChanged(object sender, TextChangedEventArgs e)
        {
            // on backspace there's not a null value set to DatePickerTextBox.Text because DatePickerTextBox.Text is being used
            // fortunately the TextChanged event is fired so we can manually set SelectedDate to null and we can preventing
            // the textbox from parsing and returing Today.
            var textBox = sender as System.Windows.Controls.Primitives.DatePickerTextBox;
            // Only a DatePickerTextBox sender with empty text clears the date. Other senders and
            // non-empty text leave it unchanged.
            if (textBox != null && string.IsNullOrEmpty(textBox.Text))
            {
                SelectedDate = null;
            }
        }
    }
}
