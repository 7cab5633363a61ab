using System;

namespace Ixrerio.MP.ControlCenter.Data
{
    public enum BannerType
    {
        /// <summary>
        /// No explicit values, so the order sets the numbers from zero.
        /// </summary>
        Success, Notification, Failure
    }

    public enum DashboardType
    {
        /// <summary>
        /// Values follow declaration order; reordering changes stored or compared numbers.
        /// </summary>
        Local, Cloud, Preferences, Tools, History, Queued
    }

    public enum FilterSearchType
    {
        None = 0,
        Filter = 1,
        Search = 2,
        Action = 3,
        Other = 4,
        // Named by 036 (FilterSearch's server-search rows), which no version of the enum held; added at the end, no number moved.
        Server = 5
    }

    /// <summary>
    /// Hybrid is zero and is the default.
    /// </summary>
    public enum ProjectListNameColumn
    { Hybrid, Project, Insured, Both }
}
