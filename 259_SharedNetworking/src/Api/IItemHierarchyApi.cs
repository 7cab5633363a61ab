using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Networking.Deserialize;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// API to get several files from the server
    /// </summary>
    public interface IItemHierarchyApi
    {
        /// <summary>
        /// Get the list of XACT ItemHierarchy enabled documents
        /// </summary>
        /// <returns></returns>
        [Get("/ItemHierarchy/GetFileList")]
        Task<List<ItemHierarchyFile>> GetItemHierarchyFileList();
        
        /// <summary>
        /// Get the specified file from the server 
        /// </summary>
        /// <param name="filename">Filename of Document</param>
        /// <returns>Returns a byte array of the file contents</returns>
        [Deserializer(typeof(ItemHierarchyDeserializer))]
        [Get("/ItemHierarchy")]
        Task<byte[]> GetItemHierarchyFile([AliasAs("filename")] string filename);

        /// <summary>
        ///  Gets an individual XACT document
        /// </summary>
        /// <param name="fileName">Server Filename</param>
        /// <param name="xactDocName">Server Xact Doc File</param>
        /// <returns></returns>
        [Deserializer(typeof(ItemHierarchyDeserializer))]
        [Get("/ItemHierarchy/GetXactDocXml")]
        Task<byte[]> GetXactDocXml([AliasAs("fileName")] string fileName, [AliasAs("xactDocName")] string xactDocName);

        /// <summary>
        ///  Gets a file attachment from a particular XACT Doc
        /// </summary>
        /// <param name="fileName">Server Filename</param>
        /// <param name="xactDocName">Server Xact Doc File</param>
        /// <param name="extFileID"></param>
        /// <returns></returns>
        [Deserializer(typeof(ItemHierarchyDeserializer))]
        [Get("/ItemHierarchy/GetAttachment")]
        Task<byte[]> GetAttachment([AliasAs("fileName")] string fileName, [AliasAs("xactDocName")] string xactDocName, [AliasAs("extFileID")] string extFileID);
    }
}
