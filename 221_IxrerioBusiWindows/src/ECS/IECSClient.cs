/*
 * Contracts for ECS downloads: a client fetches for given project details and exposes an XactDoc
 * response; a handler processes details asynchronously, optionally filling an estimate.
 */
using System.Threading.Tasks;
using Core.Sys.XactDocs;

namespace Ixrerio.Busi.Windows.ECS
{
    public interface IECSClient
    {
        void Download(ECSProjDetails ecsProjDetails);
        XactDoc ResponseXML { get; }
    }

    public interface INewAdminDownloadHandler
    {
        Task ProcessECS(ECSProjDetails ecsProjDetails, bool fillEstimate);
    }
}
