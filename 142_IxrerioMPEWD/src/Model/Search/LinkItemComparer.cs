using System;
using System.Collections.Generic;
using Ixrerio.MP.EWD.Model.Search;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Sorts links by Text using culture-aware comparison; a null Text on item1 throws.
    /// </summary>
    public class LinkItemComparer : IComparer<Link>
    {
        #region IComparer<Link> members

        /// <summary>
        /// Members of the IComparer interface - aka SortProperty
        /// </summary>
        public int Compare(Link item1, Link item2)
        {
            return (item1.Text.CompareTo(item2.Text));
        }

        #endregion        
    }
}
