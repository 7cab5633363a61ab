using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Export contents items API interface
    /// </summary>
    public interface IContentsExport
    {
        /// <summary>
        /// Exports the contents items.
        /// </summary>
        /// <param name="contentsExport"></param>
        /// <returns></returns>
        [Post("/v2/ContentsExport")]
        Task ExportContentsItems([Body(BodySerializationMethod.Default)] ContentsExport contentsExport);

        /// <summary>
        /// Cancels the Export Contents Items operation.
        /// </summary>
        /// <param name="contentsExport"></param>
        /// <returns></returns>
        [Post("/v2/ContentsExport/cancel")]
        Task ExportContentsItemsCancel([Body(BodySerializationMethod.Default)] ContentsExport contentsExport);

    }
}
