/*
 * Declares the Refit contract for desktop update checks: one call lists the version entries for a
 * version and an instance, the other returns a single entry for a version.
 */
namespace Shared.Networking.Api
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Refit;

    using Ixrerio.Data.NetworkingModels;

    public interface IUpdateApi
    {
        [Get("/v2/DesktopUpdate/GetVersionInformation")]
        Task<List<VersionInformation>> GetVersionInformation([AliasAs("version")] string version, [AliasAs("instance")] int instance);

        [Get("/v2/DesktopUpdate")]
        Task<VersionInformation> GetVersion([AliasAs("version")] string version);
    }
}
