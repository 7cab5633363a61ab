using System.Threading.Tasks;

using Shared.Data;
using Shared.Models;

namespace Shared.Interfaces
{
    /// <summary>
    /// Connects to the back-end to delete a project. Probably uses archive driver under the hood.
    /// </summary>
    public interface IConnectToDeleteProject
    {
        /// <summary>
        /// Connects to the server to delete a project. The input item will be something in the project list.
        /// May be overkill for our needs, but it lets us abstract away overrides for PC vs. Xamarin callers.
        /// </summary>
        /// <param name="item">List item being deleted. Contains the project ID on the cloud.</param>
        /// <param name="deleteFromLocal">
        /// Whether to also delete the project locally. This is somewhat awkward given that it uses the EstimateProjectListDisplayItem
        /// structure, but that's how our existing driver, archive-project-service, is set up.
        /// </param>
        /// <returns>An async task to delete the project from the cloud, with results as documented in CloudDeletionResult.</returns>
        Task<CloudDeletionResult> ConnectToDeleteProject(EstimateProjectListDisplayItem item, bool deleteFromLocal);
    }
}
