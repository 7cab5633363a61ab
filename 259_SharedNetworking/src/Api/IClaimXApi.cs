/*
 * Refit contract for the claimxperience and vc/claimx routes, where every call sends a user token
 * under its alias together with the GUID, queue id or request token placed in the path.
 */
using Refit;
using RefitInternalGenerated;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    [Preserve (AllMembers = true)]
    public interface IClaimXApi
    {
        [Get ("/xasapi/claimxperience/request/{guid}")]
        Task<ClaimXperienceResponse[]> Request ([AliasAs (NetworkConstants.Parameters.USERTOKEN)] string idToken, string guid);

        /// <summary>
        /// Same request as above, narrowed by a queue id in the path.
        /// </summary>
        [Get ("/xasapi/claimxperience/request/{guid}/{queueId}/")]
        Task<ClaimXperienceResponse[]> RequestWithQueueId ([AliasAs (NetworkConstants.Parameters.USERTOKEN)] string idToken, string guid, string queueId);

        /// <summary>
        /// The response body comes back as a raw string rather than a deserialized object.
        /// </summary>
        [Get ("/xasapi/claimxperience/verify/{guid}/{queueId}/")]
        Task<string> Verify ([AliasAs (NetworkConstants.Parameters.USERTOKEN)] string idToken, string guid, string queueId);

        [Post ("/xasapi/claimxperience/startvideo/{guid}")]
        Task<ClaimXperienceResponse> PostJalterelStartVideoCollaborationData ([AliasAs (NetworkConstants.Parameters.USERTOKEN)] string idToken, string guid, [Body] ClaimXperienceStartVideoCollaborationRequestData data);

        [Get ("/vc/claimx/request/{xm8VCRequestToken}")]
        Task<ClaimXperienceResponse> Video ([AliasAs (NetworkConstants.Parameters.USERTOKEN)] string idToken, string xm8VCRequestToken);
    }
}
