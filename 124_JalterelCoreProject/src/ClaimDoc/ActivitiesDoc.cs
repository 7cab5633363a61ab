/*
 * Declares a claim's activity list and a single activity. The list is a collection of activities
 * with its own last-updated time; each activity holds texts, dates, an action-item flag and a
 * read-only expenses document.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.SystemDoc;

namespace Jalterel.Core.Project.ClaimDoc
{
    #region Interfaces

    /// <summary>
    /// Carries a LastUpdated of its own, separate from each activity's LastUpdated.
    /// </summary>
    public interface IActivitiesDoc : ICollectionDoc<IActivityDoc>
    {
        DateTime LastUpdated { get; set; }
    }

    public interface IActivityDoc
    {
        string Activity { get; set; }
        string Description { get; set; }
        /// <summary>
        /// Get-only; expenses are changed through the returned document.
        /// </summary>
        IExpensesDoc Expenses { get; }
        /// <summary>
        /// Completed, LastUpdated and Due are non-nullable DateTime, so an unset date appears as a
        /// DateTime value such as default, never as null.
        /// </summary>
        DateTime Completed { get; set; }
        DateTime LastUpdated { get; set; }
        string LongDescription { get; set; }
        string Process { get; set; }
        DateTime Due { get; set; }
        bool ActionItem { get; set; }
        string UpdatedByXnAddress { get; set; }
    }

    #endregion Interfaces
}
