namespace Ixrerio.Search.Indexers.NoOp
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Users;
    using Ixrerio.Search.IIndexers;
    using Ixrerio.Utils.NetVersionUnifier;

    /// <summary>
    /// Indexes InstanceUsers
    /// </summary>
    public class InstanceUserNoOpIndexer : IInstanceUserIndexer
    {
        #region Implementation of IIndexer<InstanceUser>

        /// <summary>
        /// Indexes a list of InstanceUsers
        /// </summary>
        /// <param name="items">List of InstanceUsers</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(IEnumerable<InstanceUser> items)
        {
            // The InstanceUsers are ignored and the sequence is never enumerated. An empty or null
            // argument gets the same false as a full list.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes a single InstanceUser
        /// </summary>
        /// <param name="item">InstanceUser</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(InstanceUser item)
        {
            // The InstanceUser is not read, so a null item throws nothing here.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Deletes all index data and reindexes all InstanceUsers
        /// </summary>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync()
        {
            // No index data is deleted and nothing is reindexed. Every call answers false with no
            // lasting effect.
            return UnifiedTask.FromResult(false);
        }

        #endregion

        #region Implementation of IIndexer<int>

        /// <summary>
        /// Indexes all InstanceUsers by Instance
        /// </summary>
        /// <param name="instance">Instance</param>
        /// <returns>bool</returns>
        public Task<bool> IndexAsync(int instance)
        {
            // The Instance number is not checked. Any int, including one with no InstanceUsers,
            // returns false.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes all InstanceUsers by LastLogin value
        /// </summary>
        /// <param name="lastLogin">Minimum active DateTime value</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(DateTime lastLogin)
        {
            // The lastLogin value is ignored. DateTime.MinValue, future dates and any DateTimeKind
            // all return the same false.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Indexes all InstanceUsers by xid and instance
        /// </summary>
        /// <param name="xid">xid</param>
        /// <param name="instance">instance</param>
        /// <returns>bool Success</returns>
        public Task<bool> IndexAsync(long xid, int instance)
        {
            // Neither xid nor instance is read, so unmatched pairs behave the same as matched
            // ones.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Deletes all found index documents by xid and instance
        /// </summary>
        /// <param name="xid">xid</param>
        /// <param name="instance">instance</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(long xid, int instance)
        {
            // Nothing is removed. False does not mean the xid and instance pair is unknown.
            return UnifiedTask.FromResult(false);
        }

        /// <summary>
        /// Removes all found index documents by Instance number
        /// </summary>
        /// <param name="instance">Instance number</param>
        /// <returns>bool Success</returns>
        public Task<bool> DeleteAsync(int instance)
        {
            // The result is already complete, so callers may await this in loops over many
            // Instance numbers without delay.
            return UnifiedTask.FromResult(false);
        }

        #endregion
    }
}
