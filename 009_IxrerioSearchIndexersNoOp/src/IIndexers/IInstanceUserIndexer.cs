namespace Ixrerio.Search.IIndexers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Users;

    /// <summary>
    /// Indexes InstanceUsers, by object, by Instance, by last login or by xid and Instance; each
    /// call answers whether the work was done
    /// </summary>
    public interface IInstanceUserIndexer
    {
        Task<bool> IndexAsync(IEnumerable<InstanceUser> items);

        Task<bool> IndexAsync(InstanceUser item);

        /// <summary>
        /// Deletes all index data and reindexes all InstanceUsers
        /// </summary>
        Task<bool> IndexAsync();

        Task<bool> IndexAsync(int instance);

        Task<bool> IndexAsync(DateTime lastLogin);

        Task<bool> IndexAsync(long xid, int instance);

        Task<bool> DeleteAsync(long xid, int instance);

        Task<bool> DeleteAsync(int instance);
    }
}
