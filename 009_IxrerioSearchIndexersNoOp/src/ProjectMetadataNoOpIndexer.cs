namespace Ixrerio.Search.Indexers.NoOp
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Projects;
    using Ixrerio.Search.IIndexers;
    using Ixrerio.Utils.NetVersionUnifier;

    /// <summary>
    /// Indexes ProjectMetadata
    /// </summary>
    public class ProjectMetadataNoOpIndexer : IProjectMetadataIndexer
    {
        #region Implementation of IIndexer<ProjectMetadata>

        /// <summary>
        /// Indexes a list of ProjectMetadata objects
        /// </summary>
        /// <param name="items">List of ProjectMetadata objects</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(IEnumerable<ProjectMetadata> items)
        {
            // The ProjectMetadata objects are ignored and the sequence is never enumerated. A null
            // or empty argument still returns false.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes a single ProjectMetadata object
        /// </summary>
        /// <param name="item">ProjectMetadata object</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(ProjectMetadata item)
        {
            // The item is not read, so a null ProjectMetadata throws nothing here.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Deletes all index data and reindexes all ProjectMetadata objects
        /// </summary>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync()
        {
            // No index data is deleted and no reindex runs. Callers must not assume the index is
            // rebuilt after a false result.
            return UnifiedTask.FromResult(false);
        }

        #endregion

        #region Implementation of IIndexer<int>

        /// <summary>
        /// Indexes all ProjectMetadata objects given an Instance number
        /// </summary>
        /// <param name="instance">Instance number</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(int instance)
        {
            // The Instance number is not checked. Every value returns false.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes all ProjectMetadata objects by xid
        /// </summary>
        /// <param name="xid">xid</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(long xid)
        {
            // The xid is ignored. This long overload is separate from the int overload above, so a
            // small int literal binds to IndexAsync(int), but both return false.
            return UnifiedTask.FromResult(false);
        }
        #endregion

        #region Implementation of IIndexer<DateTime>

        /// <summary>
        /// Indexes all ProjectMetadata objects given a DateTime
        /// </summary>
        /// <param name="modifiedSince">DateTime</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(DateTime modifiedSince)
        {
            // The modifiedSince value is ignored, so DateTime.MinValue and future dates behave
            // alike.
            return UnifiedTask.FromResult(false);
        }

        #endregion

        #region Implementation of IIndexer<string>

        /// <summary>
        /// Indexes a list of ProjectMetadata id strings (SOID)
        /// </summary>
        /// <param name="ids">List of ProjectMetadata id strings (SOID)</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(IEnumerable<string> ids)
        {
            // The SOID strings are never enumerated. Null, empty or duplicate entries have no
            // effect.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes a single ProjectMetadata id string (SOID)
        /// </summary>
        /// <param name="id">ProjectMetadata id string (SOID)</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(string id)
        {
            // A null string argument is ambiguous between this overload and the
            // IEnumerable<string> one unless it is cast. The id is never read, so an empty or null
            // SOID returns false.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Removes all found index documents referencing ProjectMetadata id strings (SOIDs)
        /// </summary>
        /// <param name="ids">List of ProjectMetadata id strings (SOIDs)</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(IEnumerable<string> ids)
        {
            // Nothing is removed. False does not mean the SOIDs were not found.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Removes all found index documents referencing a ProjectMetadata id string (SOIDs)
        /// </summary>
        /// <param name="id">ProjectMetadata id string (SOID)</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(string id)
        {
            // The id is not validated, so any string, including an empty one, returns false.
            return UnifiedTask.FromResult(false);
        }

        #endregion

        #region Implementation of IIndexer<int>

        /// <summary>
        /// Removes all found index documents referencing a given Instance number
        /// </summary>
        /// <param name="instance">Instance number</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(int instance)
        {
            // This delete by Instance number has nothing to remove. Like every member of this
            // class, it returns an already completed false.
            return UnifiedTask.FromResult(false);
        }

        #endregion
    }
}
