/*
 * Starts a contents export with POST and cancels one with PUT on the same route, both sending a
 * ContentsExport body and reading back no result.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Core.Interface.ITables;
using ITM = Ixrerio.Interface.ITables;

namespace Shared.Networking.Api
{
    [Preserve(AllMembers = true)]
    public interface IContentsExport
    {
		[Post ("/api/contentsexport")]
        Task ExportContentsItems ([Body] ContentsExport contentsExport);

		[Put ("/api/contentsexport")]
        Task ExportContentsItemsCancel ([Body] ContentsExport contentsExport);
    }
}
