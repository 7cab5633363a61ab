using System.ComponentModel;

namespace Ixrerio.Models.Searches.Sorts
{
    /// <summary>
    /// Exposes valid sorting fields for use on an API that searches user types.
    /// </summary>
    public enum UserSortableField 
    {
        /// <summary>
        /// The search results should be sorted by relevance.
        /// </summary>
        [Description("Relevance")]
        Relevance,

        /// <summary>
        /// The search results should be sorted by when the user was created.
        /// </summary>
        [Description("Created")]
        Created,

        /// <summary>
        /// The search results should be sorted by when the user was last updated.
        /// </summary>
        [Description("Updated")]
        Updated,

        /// <summary>
        /// The search results should be sorted by the username of the user.
        /// </summary>
        [Description("Username")]
        Username
    }
}
