/*
 * Declares the Refit contract for inspection rules. Profile rules and Fendanex rules each have a
 * syncInfo GET and a Rules POST that sends the requested ids as the body. An inspection is queued
 * with QueueInspection, which returns a string. Status and results are then read back with the
 * inspection id placed in the path.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels.RulesEngine;

namespace Shared.Networking.Api
{
    public interface IRulesEngineApi
    {
        /// <summary>
        /// profileCode has no attribute and is not the body, so Refit sends it as a query parameter
        /// under its own name.
        /// </summary>
        [Post("/InspectionRules/ProfileInspectionRules/Rules")]
        Task<List<ProfileInspectionRule>> GetProfileInspectionRules([Body]IEnumerable<string> ids, string profileCode);

        [Get("/InspectionRules/ProfileInspectionRules/syncInfo")]
        Task<List<ProfileInspectionRuleSyncInfo>> GetProfileInspectionRulesSyncInfo(string profileCode);

        #region Fendanex 
        [Post("/InspectionRules/FendanexInspectionRules/Rules")]
        Task<List<FendanexInspectionRule>> GetFendanexInspectionRules([Body]IEnumerable<string> ids);

        [Get("/InspectionRules/FendanexInspectionRules/syncInfo")]
        Task<List<FendanexInspectionRuleSyncInfo>> GetFendanexInspectionRulesSyncInfo();
        #endregion

        [Post("/InspectionRules/QueueInspection")]
        Task<string> QueueInspection([Body]InspectionRequest request);

        [Get("/InspectionRules/Inspection/{id}/status")]
        Task<InspectionStatusResponse> GetInspectionStatus([AliasAs("id")]string inspectionId);

        [Get("/InspectionRules/Inspection/{id}/results")]
        Task<string> GetInspectionResults([AliasAs("id")]string inspectionId);
    }
}
