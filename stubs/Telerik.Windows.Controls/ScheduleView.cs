// Stand-in for the appointment interfaces of Telerik's RadScheduleView (Telerik.Windows.Controls.ScheduleView) and
// its ICopyable, for Ixrerio.MP.Proj (041): the activity calendar's appointments implement IAppointment and its view
// model holds the selected occurrences. Only the members those classes implement or read. Below, the schedule view
// itself, for Ixrerio.UI's (227) activity calendar.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    public interface ICopyable<T>
    {
        T Copy();
        void CopyFrom(T other);
    }
}

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>A span of time shown in the schedule.</summary>
    public interface IOccurrence
    {
        DateTime Start { get; set; }
        DateTime End { get; set; }
    }

    /// <summary>The rule that repeats an appointment; the calendar only holds one.</summary>
    public interface IRecurrenceRule
    {
    }

    public interface IAppointment : IOccurrence, IEditableObject, ICopyable<IAppointment>
    {
        string Subject { get; set; }
        string Body { get; set; }
        bool IsAllDayEvent { get; set; }
        TimeZoneInfo TimeZone { get; set; }
        IList Resources { get; }
        IRecurrenceRule RecurrenceRule { get; set; }
        event EventHandler RecurrenceRuleChanged;
    }
}

namespace Telerik.Windows.Controls
{
    // The schedule view that Ixrerio.UI's (227) activity calendar places: a plain ListBox of its appointments, with the
    // events, view definitions, selection and scrolling the calendar's XAML and code name. Its create-with-dialog
    // command raises AppointmentCreating and then ShowDialog; the stand-in shows no edit dialog of its own.

    /// <summary>A plain ListBox of appointments with Telerik's schedule-view members.</summary>
    public class RadScheduleView : ListBox
    {
        public RadScheduleView()
        {
            DisplayMemberPath = "Subject";
            CommandBindings.Add(new CommandBinding(RadScheduleViewCommands.CreateAppointmentWithDialog, (sender, e) =>
            {
                var creating = new AppointmentCreatingEventArgs();
                AppointmentCreating?.Invoke(this, creating);
                if (!creating.Cancel)
                    ShowDialog?.Invoke(this, new ShowDialogEventArgs());
            }));
        }

        /// <summary>The appointments (the calendar binds its view model's): the list's items.</summary>
        public static readonly System.Windows.DependencyProperty AppointmentsSourceProperty = System.Windows.DependencyProperty.Register("AppointmentsSource",
            typeof(IEnumerable), typeof(RadScheduleView), new System.Windows.PropertyMetadata(null, (d, e) => ((RadScheduleView)d).ItemsSource = (IEnumerable)e.NewValue));
        public IEnumerable AppointmentsSource { get { return (IEnumerable)GetValue(AppointmentsSourceProperty); } set { SetValue(AppointmentsSourceProperty, value); } }

        /// <summary>The day, week and month views the schedule offers (held: the stand-in lists the appointments).</summary>
        public ObservableCollection<ViewDefinitionBase> ViewDefinitions { get; } = new ObservableCollection<ViewDefinitionBase>();

        /// <summary>The selected appointments.</summary>
        public IList<IOccurrence> SelectedAppointments { get { return SelectedItems.OfType<IOccurrence>().ToList(); } }

        /// <summary>The selected appointment, or null.</summary>
        public IAppointment SelectedAppointment { get { return SelectedItem as IAppointment; } }

        /// <summary>Brings an appointment into view (a span of time is already in view: the list shows them all).</summary>
        public void ScrollIntoView(object item, bool scrollToTop)
        {
            if (!(item is DateSpan))
                ScrollIntoView(item);
        }

        public event EventHandler VisibleRangeChanged;
        public event EventHandler<AppointmentCreatingEventArgs> AppointmentCreating;
        public event EventHandler<AppointmentDeletingEventArgs> AppointmentDeleting;
        public event EventHandler<ShowDialogEventArgs> ShowDialog;
    }

    /// <summary>The schedule view's commands.</summary>
    public static class RadScheduleViewCommands
    {
        public static readonly RoutedUICommand CreateAppointmentWithDialog =
            new RoutedUICommand("Create appointment", "CreateAppointmentWithDialog", typeof(RadScheduleViewCommands));
    }

    /// <summary>A view of the schedule (day, week, month).</summary>
    public abstract class ViewDefinitionBase { }

    public class DayViewDefinition : ViewDefinitionBase { }

    public class WeekViewDefinition : ViewDefinitionBase { }

    public class MonthViewDefinition : ViewDefinitionBase { }

    /// <summary>An appointment about to be created; Cancel stops it.</summary>
    public class AppointmentCreatingEventArgs : CancelEventArgs { }

    /// <summary>An appointment about to be deleted; Cancel stops it.</summary>
    public class AppointmentDeletingEventArgs : CancelEventArgs { }

    /// <summary>A dialog the schedule view is about to show.</summary>
    public class ShowDialogEventArgs : EventArgs { }
}

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>A span of time.</summary>
    public class DateSpan
    {
        public DateSpan(DateTime start, DateTime end)
        {
            Start = start;
            End = end;
        }

        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
    }

    /// <summary>An occurrence of an appointment.</summary>
    public class Occurrence
    {
        public IAppointment Appointment { get; set; }
    }

    /// <summary>The view model of the appointment dialog: the occurrence it edits.</summary>
    public class AppointmentDialogViewModel
    {
        public Occurrence Occurrence { get; set; }
    }
}
