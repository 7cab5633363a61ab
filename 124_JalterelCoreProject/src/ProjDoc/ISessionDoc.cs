/*
 * One editing session: ID and user fields, optional start and end times, the item count and amount
 * at the end, version, and a clean-close flag.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISessionDoc
    {
        int ID { get; set; }
        string UserID { get; set; }
        string XID { get; set; }
        string UserName { get; set; }
        /// <summary>
        /// Both times are nullable, so a session without an end time stays distinguishable from one
        /// ended at any real time.
        /// </summary>
        DateTime? StartTime { get; set; }
        DateTime? EndTime { get; set; }
        int EndItemCount { get; set; }
        double EndAmount { get; set; }
        string Version { get; set; }
        bool ClosedCleanly { get; set; }
    }
}
