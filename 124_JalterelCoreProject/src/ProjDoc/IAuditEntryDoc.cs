/*
 * One audit trail entry: when it happened, the user and their role holder, the action type, the
 * from and to values, a note, three extra strings and a session number. It also records the amount
 * and item count after the action, plus platform and address strings.
 */
using System;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IAuditEntryDoc
    {
        DateTime Time { get; set; }
        string UserID { get; set; }
        string XID { get; set; }
        /// <summary>
        /// This is the person assigned with the user role
        /// </summary>
        string UserName { get; set; }
        AuditType Type { get; set; }
        string From { get; set; }
        string To { get; set; }
        string Note { get; set; }
        string Extra1 { get; set; }
        string Extra2 { get; set; }
        string Extra3 { get; set; }
        int SessionNum { get; set; }
        /// <summary>
        /// AfterAmt and AfterItemCount capture totals as they stood once the action was done.
        /// </summary>
        double AfterAmt { get; set; }
        int AfterItemCount { get; set; }
        string JalterelPlatform { get; set; }
        string XnAddress { get; set; }
    }

}
