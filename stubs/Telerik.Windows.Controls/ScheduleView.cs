// Stand-in for the appointment interfaces of Telerik's RadScheduleView (Telerik.Windows.Controls.ScheduleView) and
// its ICopyable, for Ixrerio.MP.Proj (041): the activity calendar's appointments implement IAppointment and its view
// model holds the selected occurrences. Only the members those classes implement or read.
using System;
using System.Collections;
using System.ComponentModel;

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
