/*
 * Enumerates project statuses, each with a display Description, ending in a Count member.
 */
using System.ComponentModel;

namespace Ixrerio.Models.Projects
{
    /// <summary>
    /// Represents the status of a given project.
    /// </summary>
    public enum ProjectStatus
    {
        /// <summary>
        /// New through NoStatus take implicit values 0 to 8.
        /// </summary>
        [Description("New")]
        New,

        [Description("In Progress")]
        InProgress,

        [Description("Pended")]
        Pended,

        [Description("Completed")]
        Completed,

        [Description("Assigned")]
        Assigned,

        [Description("Reassigned")]
        Reassigned,

        [Description("Downloaded")]
        Downloaded,

        [Description("Uploaded")]
        Uploaded,

        [Description("No Status")]
        NoStatus,

        /// <summary>
        /// CheckedOut restarts numbering at 14, leaving 9 to 13 unnamed; ADMDL through
        /// LockBrokenAndNotFound then follow as 15 to 21.
        /// </summary>
        [Description("Checked Out")]
        CheckedOut = 14,

        [Description("ADMDL")]
        ADMDL,

        [Description("Reassigned in Progress")]
        ReassignedInProgress,

        [Description("XScope in Progress")]
        XScopeInProgess,

        [Description("Closed")]
        Closed,

        [Description("Reviewed")]
        Review,

        [Description("Lock Broken")]
        LockBroken,

        [Description("Lock Broken and Not Found")]
        LockBrokenAndNotFound,

        /// <summary>
        /// Count, with no Description, equals 22, one past the highest status, not the number of
        /// statuses declared.
        /// </summary>
        Count
    }
}
