namespace Ixrerio.Search.IIndexers
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ixrerio.Models.Projects;

    /// <summary>
    /// Indexes ProjectMetadata, by object, by Instance, by xid, by modification time or by id
    /// string (SOID); each call answers whether the work was done
    /// </summary>
    public interface IProjectMetadataIndexer
    {
        Task<bool> IndexAsync(IEnumerable<ProjectMetadata> items);

        Task<bool> IndexAsync(ProjectMetadata item);

        /// <summary>
        /// Deletes all index data and reindexes all ProjectMetadata objects
        /// </summary>
        Task<bool> IndexAsync();

        Task<bool> IndexAsync(int instance);

        Task<bool> IndexAsync(long xid);

        Task<bool> IndexAsync(DateTime modifiedSince);

        Task<bool> IndexAsync(IEnumerable<string> ids);

        Task<bool> IndexAsync(string id);

        Task<bool> DeleteAsync(IEnumerable<string> ids);

        Task<bool> DeleteAsync(string id);

        Task<bool> DeleteAsync(int instance);
    }
}
