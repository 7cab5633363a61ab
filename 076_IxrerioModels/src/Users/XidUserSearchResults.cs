using System.Collections.Generic;

namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Exposes the results of a search into the API for XidUser.
    /// </summary>
    public class XidUserSearchResults
    {
        #region Fields
        /// <summary>
        /// Exposes any documents at all available with a given query.
        /// </summary>
        public IEnumerable<XidUser> Documents;

        /// <summary>
        /// Exposes the number of documents available, even if none are
        /// included in the Documents group.
        /// </summary>
        public int Total;
        #endregion
    }
}
