/*
 * Refit contract that lists the item hierarchy files and downloads one by name as bytes, the
 * download using ItemHierarchyDeserializer.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Shared.Networking.Deserialize;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IItemHierarchyApi
    {
        [Get("/ItemHierarchy/GetFileList")]
        Task<List<ItemHierarchyFile>> GetItemHierarchyFileList();

        /// <summary>
        /// The file name is sent under the query key filename.
        /// </summary>
        [Get("/ItemHierarchy")]
        [Deserializer(typeof(ItemHierarchyDeserializer))]
        Task<byte[]> GetItemHierarchyFile([AliasAs("filename")] string filename);
    }
}
