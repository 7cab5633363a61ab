using System.Collections.Generic;

namespace Ixrerio.Models.Users
{
    /// <summary>
    /// Exposes the results of a search into the API for XidUserMetadata.
    /// </summary>
    public class XidMetadataSearchResults
    {
        #region Fields
        /// <summary>
        /// Exposes any documents at all available with a given query.
        /// </summary>
        public IEnumerable<XidUserMetadata> Documents;

        /// <summary>
        /// Exposes the number of documents available, even if none are
        /// included in the Documents group.
        /// </summary>
        public int Total;
        #endregion
    }
}
