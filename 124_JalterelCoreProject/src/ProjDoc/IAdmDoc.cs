using System;

namespace Jalterel.Core.Project.ProjDoc
{
	/// <summary>
	/// Administrative data of the claim: dates, codes and onsite flags.
	/// </summary>
	public interface IAdmDoc
    {        
        ICovLossInfoDoc CoverageLossInfo { get; }
        /// <summary>
        /// Time-zone offset of the loss location; it is kept next to the daylight saving flag.
        /// </summary>
        TimeSpan ZipUTCDiff { get; set; }
        bool InDaylightSavings { get; set; }
        DateTime DateOfLoss { get; set; }
        bool InspectionNotPerformed { get; set; }
        DateTime DateInspected { get; set; }
        DateTime DateReceived { get; set; }
        DateTime DateEntered { get; set; }
        DateTime DateContentsCompleted { get; set; }
        DateTime DateAssigned { get; set; }
        DateTime DateProjectCompleted { get; set; }
        DateTime DateJobCompleted { get; set; }
        DateTime DateContacted { get; set; }
        DateTime DateProjectedComplete { get; set; }
        DateTime DateProjectedStart { get; set; }
        string AgentCode { get; set; }
        string FileNumber { get; set; }
        string ClientCode { get; set; }              // Adm.XML
        string BranchNumber { get; set; }            // Adm.XML
        // extra
        string AssignmentReferralClientName { get; set; } // Enter and Manage Assignment Referral
        /// <summary>
        /// The setter is public, so whoever applies the updates from XC also has to reset this
        /// flag.
        /// </summary>
        bool HasBeenUpdatedFromXC { get; set; } // True if updates have come in from XC since the last time this file was in XC. Always false if there are no updates from XC

        // New AX 3.0 screens
        bool EditOnClaim { get; set; }
        bool TOLSelectOnly { get; set; }
        // Tools>Manage Assignment - Enter
        bool? IsOnsite { get; set; }
        bool? IsPrintedOnsite { get; set; }
        // Tools>Manage Assignment - Manage
        bool? IsOnsitePayment { get; set; }
        bool? EstimatedOnsite { get; set; }

        // Tools>EFT - Form 80 stuff
        DenialEnum Denial { get; set; }
        string DenialExplanation { get; set; }
        /// <summary>
        /// Stored as a string and not as a number.
        /// </summary>
        string NumRoomsAffected { get; set; }
        bool? GreaterThan30WorkingDays { get; set; }
        bool? GreaterThan500PersonDays { get; set; }
	}
}
