/*
 * Reminder list entries with a key timestamp, start time and description; ReminderRecord adds
 * nothing.
 */
using Core.Sys;

namespace Ixrerio.Interface.ITables
{
    public class ReminderSelectionItem
    {
        public XWDateTime Key { get; set; }
        public XWDateTime Start { get; set; }
        public string Description { get; set; }
    }

    public class ReminderRecord : ReminderSelectionItem
    {
    }
}
