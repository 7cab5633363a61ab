namespace Ixrerio.Search.IIndexers
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Instances;

    /// <summary>
    /// Indexes Instances, by object or by Instance id; each call answers whether the work was done
    /// </summary>
    public interface IInstanceIndexer
    {
        Task<bool> IndexAsync(IEnumerable<Instance> items);

        Task<bool> IndexAsync(Instance item);

        /// <summary>
        /// Deletes all index data and reindexes all Instances
        /// </summary>
        Task<bool> IndexAsync();

        Task<bool> IndexAsync(IEnumerable<int> ids);

        Task<bool> IndexAsync(int id);

        Task<bool> DeleteAsync(IEnumerable<int> ids);

        Task<bool> DeleteAsync(int id);
    }
}
