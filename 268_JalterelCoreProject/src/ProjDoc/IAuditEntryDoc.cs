using System;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Audit trail entry. Only Time, UserID, Type and AfterAmt can be read back, and every other
    /// field is write-only.
    /// </summary>
    public interface IAuditEntryDoc
    {
        /// <summary>
        /// Set the geographic region of the user.
        /// </summary>
        string XID { set; }
        /// <summary>
        /// Retrieve/Set the date and time of the entry.
        /// </summary>
        DateTime Time { get; set; }
        /// <summary>
        /// Retrieve/Set the ID of the user who made the edit.
        /// </summary>
        string UserID { get; set; }
        /// <summary>
        /// Set the name of the user.
        /// </summary>
        string UserName { set; }
        /// <summary>
        /// Retrieve/Set the type of action taken.
        /// </summary>
        AuditType Type { get; set; }
        /// <summary>
        /// Set who the auditor was previously. 
        /// </summary>
        string From { set; }
        /// <summary>
        /// Set who the auditor was to after this entry.
        /// </summary>
        string To { set; }
        /// <summary>
        /// Set the note of the auditor following this audit.
        /// </summary>
        string Note { set; }
        /// <summary>
        /// Set accompanying information tied to this audit. 
        /// </summary>
        string Extra1 { set; }
        /// <summary>
        /// Set other information tied to that audit.
        /// </summary>
        string Extra2 { set; }
        /// <summary>
        /// Set the third of three pieces of information that were tied to the auditor. 
        /// </summary>
        string Extra3 { set; }
        /// <summary>
        /// Set the session that the session was located in.
        /// </summary>
        int SessionNum { set; }
        /// <summary>
        /// Retrieve/Set the amount that was lossed by the claim. 
        /// </summary>
        double AfterAmt { get; set; }
        /// <summary>
        /// Set the number of items that were tied to the auditing process. 
        /// </summary>
        int AfterItemCount { set; }
        /// <summary>
        /// Set the version that Jalterel was at during the time when the auditing was made. 
        /// </summary>
        string JalterelPlatform { set; }
        /// <summary>
        /// Set the location of the user.
        /// </summary>
        string XnAddress { set; }
    }
}
