/*
 * Edits an age as a double through a text box and a drop-down calendar, converting between an age
 * and a picked date with AgeCalculator against InitialDate. OnApplyTemplate wires the named
 * template parts. The text box handler rejects edits that would not parse by restoring the last
 * accepted text, and a calendar pick made in month view sets Value. Opening the drop-down seeds
 * the calendar from Value and records that date, which the display-date handler then uses to steer
 * the calendar's year and month views. Dispose detaches the handlers from the template parts.
 */
using System;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Calendar;
using Ixrerio.Busi;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
    public sealed class AgeEditor : ContentControl, IDisposable
    {
        /// <summary>
        /// Reference date that both AgeCalculator calls combine with an age or a picked date; it
        /// defaults to DateTime's default value.
        /// </summary>
        public static readonly DependencyProperty InitialDateProperty = DependencyProperty.Register(
            "InitialDate", typeof(DateTime), typeof(AgeEditor), new PropertyMetadata(default(DateTime)));

        /// <summary>
        /// Age held by the editor; DropDownOpening converts it into the calendar's starting date.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(AgeEditor), new PropertyMetadata(0.0));

        private TextBox _textBox;
        private RadDropDownButton _dropDownButton;
        /// <summary>
        /// Text last accepted by _textBox_TextChanged, which ReturnPreviousInput writes back when
        /// new input fails to parse; it becomes an empty string when the box is cleared.
        /// </summary>
        private String _lastValue;
        /// <summary>
        /// Set just before ReturnPreviousInput rewrites the text, so the TextChanged raised by that
        /// rewrite is skipped once instead of being validated again.
        /// </summary>
        private bool _updatingValue;
        private RadCalendar _calendar;
        /// <summary>
        /// Date seeded into the calendar on the latest opening; HackForOnDisplayDateChanged
        /// compares display-date changes against it.
        /// </summary>
        private DateTime _initialDisplayDateForTelerikHack;

        public DateTime InitialDate
        {
            set {SetValue(InitialDateProperty, value);}
            get {return (DateTime)GetValue(InitialDateProperty);}
        }

        public double Value
        {
            // Negative input is stored as 0, so -3 becomes 0.0. The clamp runs only for
            // assignments through this wrapper, because WPF bindings and direct SetValue calls
            // write ValueProperty without calling it.
            set
            {
                double newValue = value;
                if(newValue < 0) { newValue = 0; }
                SetValue(ValueProperty, newValue);
            }
            get {return (double)GetValue(ValueProperty);}

        }

        public AgeEditor()
        {
            DefaultStyleKey = typeof(AgeEditor);
            LanguageReplacer.Replace(this);
            _lastValue = string.Empty;
            // Registered with handledEventsToo set to true, so Return and F4 still reach
            // KeyDownHandler after an inner control has marked the key handled.
            AddHandler(KeyDownEvent, new KeyEventHandler(KeyDownHandler), true);
            LostFocus += AgeEditor_LostFocus;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Handlers come off the previous parts before the template children are fetched again,
            // so a reapplied template does not leave old parts raising events into this editor.
            if (_calendar != null)
            {
                _calendar.SelectionChanged -= RadCalendarOnSelectionChanged;
                _calendar.DisplayDateChanged -= HackForOnDisplayDateChanged;
            }
            _calendar = (RadCalendar)GetTemplateChild("PART_Calendar");
            if (_calendar != null)
            {
                // Limits calendar navigation to dates up to the moment the template was applied,
                // so no later date can be picked.
                _calendar.DisplayDateEnd = DateTime.Now;
                _calendar.SelectionChanged += RadCalendarOnSelectionChanged;
                _calendar.DisplayDateChanged += HackForOnDisplayDateChanged;
                _calendar.KeyUp += CalendarOnKeyUp;
            }
            if (_textBox != null)
            {
                _textBox.TextChanged -= _textBox_TextChanged;
            }
            _textBox = (TextBox)GetTemplateChild("PART_TextBox");
            if (_textBox != null)
            {
                _textBox.TextChanged += _textBox_TextChanged;
            }

            var textBlock = (TextBlock)GetTemplateChild("PART_Title");
            if (textBlock != null)
            {
                // The header text comes from the localized resource string rather than from the
                // template.
                textBlock.Text = RS.DATE_PURCHASED;
            }
            if (_dropDownButton != null)
            {
                _dropDownButton.DropDownOpening -= _dropDownButton_DropDownOpening;
                _dropDownButton.DropDownOpened -= _dropDownButton_DropDownOpened;
                _dropDownButton.DropDownClosed -= _dropDownButton_DropDownClosed;
            }
            _dropDownButton = (RadDropDownButton)GetTemplateChild("PART_DropDownButton");
            if (_dropDownButton != null)
            {
                _dropDownButton.DropDownOpening += _dropDownButton_DropDownOpening;
                _dropDownButton.DropDownOpened += _dropDownButton_DropDownOpened;
                _dropDownButton.DropDownClosed += _dropDownButton_DropDownClosed;
            }
        }

        /// <summary>
        /// Puts back _lastValue and moves the caret one position left, to where it stood before the
        /// rejected character was typed. For example, with "12" accepted and "12a" typed, the caret
        /// at 3 returns to 2 over "12". The selection length is kept, and a caret at 0 stays at 0.
        /// </summary>
        private void ReturnPreviousInput()
        {
            var length = _textBox.SelectionLength;
            var start = _textBox.SelectionStart;
            _textBox.Text = _lastValue;
            _textBox.SelectionStart = start == 0 ? 0 : start-1;
            _textBox.SelectionLength = length;
        }

        private void _dropDownButton_DropDownOpening(object sender, RoutedEventArgs e)
        {
            // A null result leaves the calendar's display and selection as they were after the
            // previous opening.
            DateTime? date = AgeCalculator.DateFromAge(Value, InitialDate);
            if (date != null)
            {
                var dateValue = date.Value;
                _calendar.DisplayDate = dateValue;
                _calendar.SelectedDate = dateValue;
                _initialDisplayDateForTelerikHack = dateValue;
            }
        }

        private void _dropDownButton_DropDownOpened(object sender, RoutedEventArgs e)
        {
            // After the XactTimer delay the calendar takes focus. Switching to year view and back
            // ends in month view, the mode RadCalendarOnSelectionChanged requires before it
            // accepts a click as a date.
            XactTimer.SetTimeOut(100, () =>
            {
                _calendar.Focus();
                _calendar.DisplayMode = DisplayMode.YearView;
                _calendar.DisplayMode = DisplayMode.MonthView;
            });
        }

        private void AgeEditor_LostFocus(object sender, RoutedEventArgs e)
        {
            if(_textBox != null)
            {
                string value = _textBox.Text ?? string.Empty;
                // Empty or whitespace-only text counts as no age and sets Value to 0; any other
                // text is left as typed.
                if(string.IsNullOrEmpty(value.Trim()))
                {
                    Value = 0.0;
                }
            }
        }

        private void _textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skips the TextChanged raised by ReturnPreviousInput itself and clears the flag, so
            // the next real edit is checked again.
            if(_updatingValue) {
                _updatingValue = false;
                return;
            }

            var text = _textBox.Text;
            if(string.IsNullOrEmpty(text))
            {
                // Clearing the box is always accepted, and the empty _lastValue means a later
                // rejected edit restores an empty box.
                _lastValue = string.Empty;
                return;
            }
                
            var parts = text.Split(new[] { ',' });
            // Exactly one comma and no period is read as a comma decimal separator. Only the part
            // after the comma must parse as an integer, and an empty part is allowed so "3," can
            // be typed on the way to "3,5". "3,x" is rejected, and the part before the comma is
            // not checked here.
            if(parts.Length == 2 && !text.Contains("."))
            {
                // If another Ixrerio language, e.g. Polish, uses , as a decimal separator, this part will check integer parsing of the second groping 
                double temp;
                if(string.Empty != parts[1] && !double.TryParse(parts[1], NumberStyles.Integer, CultureInfo.CurrentCulture.NumberFormat, out temp))
                {
                    _updatingValue = true;
                    ReturnPreviousInput();
                }
            }
            else
            {
                double temp;
                // Prefixing "0" lets partial input such as ".5" parse as "0.5" under a culture
                // with a period separator. A leading sign fails: "-2" becomes "0-2" and is
                // rejected. This only validates; nothing in this handler assigns Value from the
                // text.
                if(!double.TryParse("0" + text, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out temp))
                {
                    _updatingValue = true;
                    ReturnPreviousInput();
                }
            }
            // Reads the text again, so after a rejection this stores the restored text and leaves
            // _lastValue effectively unchanged.
            _lastValue = _textBox.Text;
        }

        private void CalendarOnKeyUp(object sender, KeyEventArgs e)
        {
            // Return closes an open drop-down; Handled stays false so the key keeps routing to
            // other handlers.
            if(e.Key == Key.Return && _dropDownButton.IsOpen)
            {
                _dropDownButton.IsOpen = false;
                e.Handled = false;
            }
        }

        private void KeyDownHandler(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                _dropDownButton.IsOpen = false;
                e.Handled = false;
            }
                
            if(e.Key == Key.F4)
            {
                // F4 toggles the drop-down and is marked handled so it does not also reach other
                // key handlers.
                _dropDownButton.IsOpen = !_dropDownButton.IsOpen;
                e.Handled = true;
            }
        }

        private void RadCalendarOnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var addedItems = e.AddedItems;
            if(addedItems != null && addedItems.Count > 0 && _calendar.DisplayMode == DisplayMode.MonthView) // Second condition to make sure it's a date pick not month or year
            {
                //Update textbox and value
                var dateTime = (DateTime)addedItems[0];
                // Value is set from AgeCalculator.CalculateAge applied to InitialDate and the
                // picked day; the first added item is the one used.
                Value = AgeCalculator.CalculateAge(InitialDate, dateTime);
            }
            // A removed item means an earlier selection was replaced, such as the date seeded on
            // opening, so the drop-down closes. A first selection on a calendar with nothing
            // selected leaves it open.
            if(null != e.RemovedItems && e.RemovedItems.Count > 0)
            {
                _dropDownButton.IsOpen = false;
            }

            // Marking the routed SelectionChanged as handled keeps it from bubbling to selection
            // handlers on ancestor elements.
            e.Handled = true;
        }

        private void HackForOnDisplayDateChanged(object sender, Telerik.Windows.Controls.Calendar.CalendarDateChangedEventArgs args)
        {
            //Telerik Bug. When changing month/year of the display, calendar is moved back to the selected date. 
            //One weird case is when selecting the earliest year and then choosing a month in that year, 
            //the calendar refuses to go. 
            //This is a hack to try and force the display of the calendar to the correct values.
            if(args.RemovedDate != null)
            {
                DateTime removedDate = args.RemovedDate.Value;
                // First case: the display moves from the seeded date D to exactly D minus ten
                // years. Second case: the date being left is a January 1 later than D minus ten
                // years. Either case finishes in year view, by passing through month view, without
                // moving DisplayDate.
                if ((args.RemovedDate == _initialDisplayDateForTelerikHack && args.AddedDate == _initialDisplayDateForTelerikHack.AddYears(-10)) 
                    || removedDate.Month == 1 && removedDate.Day == 1 && _initialDisplayDateForTelerikHack.AddYears(-10) < removedDate)
                {
                    _calendar.DisplayMode = DisplayMode.MonthView;
                    _calendar.DisplayMode = DisplayMode.YearView;
                    return;
                }
                // Every other change moves DisplayDate to the newly shown date and finishes in
                // month view, by passing through year view.
                _calendar.DisplayDate = args.AddedDate.Value;
                _calendar.DisplayMode = DisplayMode.YearView;
                _calendar.DisplayMode = DisplayMode.MonthView;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "disposing")]
        private void Dispose(bool disposing)
        {
            // Only the explicit Dispose path cleans up; with disposing false nothing is touched.
            if(!disposing) { return;}
            if(_dropDownButton != null)
            {
                _dropDownButton.DropDownOpening -= _dropDownButton_DropDownOpening;
                _dropDownButton.DropDownOpened -= _dropDownButton_DropDownOpened;
                _dropDownButton.DropDownClosed -= _dropDownButton_DropDownClosed;
                // The drop-down button is disposed and its reference cleared, while the calendar
                // and text box only lose this editor's handlers and stay referenced.
                _dropDownButton.Dispose();
                _dropDownButton = null;
            }
            if(_calendar != null)
            {
                _calendar.SelectionChanged -= RadCalendarOnSelectionChanged;
                _calendar.DisplayDateChanged -= HackForOnDisplayDateChanged;
                _calendar.KeyUp -= CalendarOnKeyUp;
            }
            if(_textBox != null)
            {
                _textBox.TextChanged -= _textBox_TextChanged;
            }
            LostFocus -= AgeEditor_LostFocus;
        }

        private void _dropDownButton_DropDownClosed(object sender, RoutedEventArgs e) { }
    }
}
