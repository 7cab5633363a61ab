/*
 * Wraps instance and company service calls, each resolved through NetworkApi and run via Execute,
 * and holds one piece of shared state, CompanyName. InitCompanyName fills that name from the
 * company info lookup only while it is still empty. CreateMigrationInstance copies the name into
 * its request, so the name should be set or initialised before an instance is created.
 * InstanceCreationAllowed and SwapXnAddress reject empty input locally and return false without
 * contacting the server.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core.Interface.IDatabase;
using Shared.Networking.Api;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Interface.ITables;

namespace Shared.Models
{
    public class InstanceModel
    {
        public string CompanyName { get; set; }

        /// <summary>
        /// Builds the request from the caller's key code and login, the stored CompanyName and a
        /// license count of one; a CompanyName that was never set is passed through as null.
        /// </summary>
        public async Task<CreateInstanceResponse> CreateMigrationInstance(string keycode, string xnAddress, string xidLogin)
        {
            CreateInstanceData instanceData = new CreateInstanceData();
            instanceData.KeyCode = keycode;
            instanceData.CompanyName = CompanyName;
            instanceData.JalterelOnline = true;
            instanceData.LicenseCount = 1;
            instanceData.JalterelOnline = true;
            instanceData.XidLogin = xidLogin;

            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.CreateMigrationInstance(instanceData, xnAddress));
        }


        public async Task<bool> CreateMigrationInstanceUser(int instanceId, string xidLogin, string priorKeycode)
        {
            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.CreateMigrationInstanceUser(instanceId, xidLogin, priorKeycode));
        }


        public async Task<bool> InstanceCreationAllowed(string keycode)
        {
            // An empty or null key code answers false straight away, with no network call.
            if (string.IsNullOrEmpty(keycode))
            {
                return false;
            }

            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.InstanceCreationAllowed(keycode));
        }

        public async Task<bool> SwapXnAddress(int instanceId, string xnAddress)
        {
            // An instance id of 0 is treated as no instance, so it fails locally just like an
            // empty address.
            if (string.IsNullOrEmpty(xnAddress) || instanceId == 0)
            {
                return false;
            }

            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.SwapXnAddress(instanceId, xnAddress));
        }

        public async Task<CreateInstanceStatusMessage> GetStatusMessage(string messageId)
        {
            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.GetStatusMessage(messageId));
        }

        public async Task<List<InstanceBaseResponse>> GetCompanyInstances(string keycode)
        {
            return await NetworkApi.Resolve<IInstanceApi>().Execute(api => api.GetCompanyInstances(keycode));
        }

        public async Task<string> GetCompanyName(string keycode)
        {
            // Any failure, whether thrown by the call or by reading a missing response, yields an
            // empty string instead of an exception.
            try
            {
                CompanyInfo response = await NetworkApi.Resolve<ICompanyApi>().Execute(api => api.GetCompanyInfo(keycode));
                var companyName = response.CompanyName;
                return companyName;
            }
            catch
            {
                return string.Empty;
            }
        }

        public async Task InitCompanyName(string keycode)
        {
            // A failed lookup leaves the name empty, so a later call tries again; once a name is
            // found it is not fetched again, even for a different key code.
            if (string.IsNullOrEmpty(CompanyName))
            {
                CompanyName = await GetCompanyName(keycode);
            }
        }
    }
}
