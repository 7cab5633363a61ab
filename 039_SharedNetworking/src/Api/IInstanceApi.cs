/*
 * Refit contract for instance administration: creating migration instances and their users,
 * swapping an instance's xnAddress, checking whether creation is allowed for a keycode, reading
 * status messages and listing a company's instances.
 */
using Refit;
using Ixrerio.Data.NetworkingModels;
namespace Shared.Networking.Api
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public interface IInstanceApi
    {
        /// <summary>
        /// instanceData goes in the body, while xnAddress has no attribute and becomes a query
        /// value.
        /// </summary>
        [Post ("/Instance/CreateMigrationInstance")]
        Task<CreateInstanceResponse> CreateMigrationInstance([Body] CreateInstanceData instanceData, string xnAddress);

        [Post ("/Instance/CreateMigrationInstanceUser")]
        Task<bool> CreateMigrationInstanceUser(int instanceId, string xidLogin, string priorKeycode);

        /// <summary>
        /// instanceId fills the route placeholder and xnAddress is sent as a query value on the
        /// PUT.
        /// </summary>
        [Put ("/Instance/{instanceId}/swap")]
        Task<bool> SwapXnAddress(int instanceId, string xnAddress);

        [Get ("/Instance/InstanceCreationAllowed")]
        Task<bool> InstanceCreationAllowed(string keycode);

        [Get ("/Instance/GetStatusMessage")]
        Task<CreateInstanceStatusMessage> GetStatusMessage(string messageId);

        [Get ("/Instance/keycode")]
        Task<List<InstanceBaseResponse>> GetCompanyInstances(string keycode);
    }
}
