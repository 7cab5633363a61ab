/*
 * Declares the Refit client for the inspection rules service. Profile rules and fendanex rules are
 * fetched by a list of ids, and each set has its own syncInfo call. Inspections are queued with an
 * InspectionRequest, then checked for status and results by inspection id.
 */
using Refit;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels.RulesEngine;


namespace Shared.Networking.Api
{
	public interface IRulesEngineApi
	{
		/// <summary>
		/// CollectionFormat.Multi repeats the key for each id, so ids a and b become
		/// ids=a&amp;ids=b, and profileCode is sent as another query value.
		/// </summary>
		[Get("/InspectionRules/profileInspectionRules")]
		Task<List<ProfileInspectionRule>> GetProfileInspectionRules([Query(CollectionFormat.Multi)] IEnumerable<string> ids,
			string profileCode);
		
		[Get("/InspectionRules/profileInspectionRules/syncInfo")]
		Task<List<ProfileInspectionRuleSyncInfo>> GetProfileInspectionRulesSyncInfo(string profileCode);
		
		[Get("/InspectionRules/fendanexInspectionRule")]
		Task<List<FendanexInspectionRule>> GetFendanexInspectionRules([Query(CollectionFormat.Multi)] IEnumerable<string> ids);
		
		[Get("/InspectionRules/fendanexInspectionRule/syncInfo")]
		Task<List<FendanexInspectionRuleSyncInfo>> GetFendanexInspectionRulesSyncInfo();

		[Post("/InspectionRules/process")]
		Task<string> QueueInspection(InspectionRequest request);

		[Get("/InspectionRules/process/{inspectionId}/status")]
		Task<InspectionStatusResponse> GetInspectionStatus(string inspectionId);

		[Get("/InspectionRules/process/{inspectionId}/results")]
		Task<string> GetInspectionResults(string inspectionId);
	}
}
