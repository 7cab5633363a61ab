using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Administrative dates of the project. ZipUTCDiff is the offset of the loss zip code from UTC,
    /// and the DateTime fields carry no zone of their own.
    /// </summary>
    public interface IAdmDoc
    {
        /// <summary>
        /// Retrieve the amount of time the zip code is considered off UTC time. 
        /// </summary>
        TimeSpan ZipUTCDiff { get; set; }
        /// <summary>
        /// Date the loss occurred.
        /// </summary>
        DateTime DateOfLoss { get; set; }
        /// <summary>
        /// Retrieve the date of when the claim was most recently inspected.
        /// </summary>
        DateTime DateInspected { get; set; }
        /// <summary>
        /// Retrieve the date the claim was receieved. 
        /// </summary>
        DateTime DateReceived { get; set; }
        /// <summary>
        /// Retrieve the date the claim was officially entered. 
        /// </summary>
        DateTime DateEntered { get; set; }
        /// <summary>
        /// Retrieve the date the contents were completed evaluated.
        /// </summary>
        DateTime DateContentsCompleted { get; set; }
        /// <summary>
        /// Retrieve the date the claim was assigned.
        /// </summary>
        DateTime DateAssigned { get; set; }
        /// <summary>
        /// Retrieve the date the project completed. 
        /// </summary>
        DateTime DateProjectCompleted { get; set; }
        /// <summary>
        /// Retrieve the date the job was completed.
        /// </summary>
        DateTime DateJobCompleted { get; set; }
        /// <summary>
        /// Retrieve the date the claims corresponding field person made contact. 
        /// </summary>
        DateTime DateContacted { get; set; }
        /// <summary>
        /// Retrieve the proposed date the project is expected to be finished. 
        /// </summary>
        DateTime DateProjectedComplete { get; set; }
        /// <summary>
        /// Retrieve the proposed date the claim is expected to start on. 
        /// </summary>
        DateTime DateProjectedStart { get; set; }
        /// <summary>
        /// Retrieve a collection of the coverage's loss information. 
        /// </summary>
        ICovLossInfoDoc CoverageLossInfo { get; }
    }
}
