/*
 * Declares Refit calls to the jalterel web resources and the resource-portal video endpoint, each
 * carrying an idToken as a query parameter and most also keyed by a guid.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
	public interface IClaimXApi
	{
		[Get("/API/webresources/jalterel/request")]
		Task<ClaimXperienceResponse[]> Request([AliasAs("idToken")]string idToken, [AliasAs("guid")]string guid);

	    /// <summary>
	    /// Uses the same route as Request and differs only by the extra queueId query parameter.
	    /// </summary>
	    [Get("/API/webresources/jalterel/request")]
		Task<ClaimXperienceResponse[]> RequestWithQueueId([AliasAs("idToken")]string idToken, [AliasAs("guid")]string guid, [AliasAs("queueId")]string queueId);

		[Get("/API/webresources/jalterel/verify")]
		Task<string> Verify([AliasAs("idToken")]string idToken, [AliasAs("guid")]string guid, [AliasAs("queueId")]string queueId);

		/// <summary>
		/// The collaboration data goes as the body, while idToken and guid still travel in the
		/// query string.
		/// </summary>
		[Post("/API/webresources/jalterel/postJalterelStartVideoCollaborationData")]
		Task<ClaimXperienceResponse> PostJalterelStartVideoCollaborationData([AliasAs("idToken")]string idToken, [AliasAs("guid")]string guid, [Body]ClaimXperienceStartVideoCollaborationRequestData data);

		[Get("/external/resource-portal/video")]
		Task<ClaimXperienceResponse> Video([AliasAs("idToken")]string idToken, [AliasAs("xm8VCRequestToken")]string xm8VCRequestToken);
	}
}
