// Stand-in for Telerik's RadCalendar and its Telerik.Windows.Controls.Calendar namespace (149's inventory-grid age
// editor and custom-form date converter): a plain WPF Calendar whose Telerik-typed DisplayMode and DisplayDateChanged
// map onto WPF's DisplayMode and DisplayDateChanged, and SelectionChanged onto SelectedDatesChanged.
using System;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadCalendar : System.Windows.Controls.Calendar
    {
        public RadCalendar()
        {
            base.DisplayDateChanged += (s, e) =>
                DisplayDateChanged?.Invoke(this, new Calendar.CalendarDateChangedEventArgs(e.RemovedDate, e.AddedDate));
            SelectedDatesChanged += (s, e) => SelectionChanged?.Invoke(this, e);
        }

        /// <summary>Raised with the picked dates (WPF's SelectedDatesChanged).</summary>
        public event SelectionChangedEventHandler SelectionChanged;

        public new Calendar.DisplayMode DisplayMode
        {
            get
            {
                switch (base.DisplayMode)
                {
                    case CalendarMode.Year: return Calendar.DisplayMode.YearView;
                    case CalendarMode.Decade: return Calendar.DisplayMode.DecadeView;
                    default: return Calendar.DisplayMode.MonthView;
                }
            }
            set
            {
                switch (value)
                {
                    case Calendar.DisplayMode.YearView: base.DisplayMode = CalendarMode.Year; break;
                    case Calendar.DisplayMode.DecadeView:
                    case Calendar.DisplayMode.CenturyView: base.DisplayMode = CalendarMode.Decade; break;
                    default: base.DisplayMode = CalendarMode.Month; break;
                }
            }
        }

        public new event EventHandler<Calendar.CalendarDateChangedEventArgs> DisplayDateChanged;
    }
}

namespace Telerik.Windows.Controls.Calendar
{
    public enum DisplayMode { MonthView, YearView, DecadeView, CenturyView }

    public enum DateSelectionMode { Day, Month, Year }

    public class CalendarDateChangedEventArgs : EventArgs
    {
        public CalendarDateChangedEventArgs(DateTime? removedDate, DateTime? addedDate) { RemovedDate = removedDate; AddedDate = addedDate; }
        public DateTime? AddedDate { get; private set; }
        public DateTime? RemovedDate { get; private set; }
    }
}
