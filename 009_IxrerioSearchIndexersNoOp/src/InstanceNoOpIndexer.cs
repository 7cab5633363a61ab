namespace Ixrerio.Search.Indexers.NoOp
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Instances;
    using Ixrerio.Search.IIndexers;
    using Ixrerio.Utils.NetVersionUnifier;

    /// <summary>
    /// Indexes Instances
    /// </summary>
    public class InstanceNoOpIndexer : IInstanceIndexer
    {
        #region Implementation of IIndexer<Instance>

        /// <summary>
        /// Indexes a list of Instances
        /// </summary>
        /// <param name="items">List of Instances</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(IEnumerable<Instance> items)
        {
            // Nothing is indexed. False means the work was not done, not that it failed, so
            // callers must not treat it as an error to retry against this indexer.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes a single Instance
        /// </summary>
        /// <param name="item">Instance</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(Instance item)
        {
            // The item is ignored and may be null; no exception is thrown for null or unsaved
            // Instances.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Deletes all index data and reindexes all Instances
        /// </summary>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync()
        {
            // No index data is deleted. Nothing is rebuilt either, so a caller expecting a fresh
            // index after this call gets the same empty state as before.
            return UnifiedTask.FromResult(false);
        }

        #endregion

        #region Implementation of IIndexer<int>

        /// <summary>
        /// Indexes a list of Instance ids
        /// </summary>
        /// <param name="ids">List of Instance ids</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(IEnumerable<int> ids)
        {
            // The ids are never enumerated, so a lazy or empty sequence has no side effects here.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes a single Instance id
        /// </summary>
        /// <param name="id">Instance id</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(int id)
        {
            // Any id, including zero or negative values, gets the same false result.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Removes all found index documents referencing a list of Instance ids
        /// </summary>
        /// <param name="ids">List of Instance ids</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(IEnumerable<int> ids)
        {
            // Nothing exists to remove. False here does not mean the documents are still present.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Removes all found index documents referencing a single Instance id
        /// </summary>
        /// <param name="id">Instance id</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(int id)
        {
            // The returned task is already complete, so awaiting it never yields or blocks.
            return UnifiedTask.FromResult(false);
        }

        #endregion
    }
}
