using System.ComponentModel;

namespace Ixrerio.Models.Searches.Sorts
{
    /// <summary>
    /// Exposes valid sorting fields for use on an API where Created and Updated
    /// dates are available (only to internal systems).
    /// </summary>
    public enum CreatedUpdatedSortableField
    {
        /// <summary>
        /// The search results should be sorted by relevance.
        /// </summary>
        [Description("Relevance")]
        Relevance,

        /// <summary>
        /// The search results should be sorted by the model's created date.
        /// </summary>
        [Description("Created")]
        Created,

        /// <summary>
        /// The search results should be sorted by the model's last update date.
        /// </summary>
        [Description("Updated")]
        Updated
    }
}
