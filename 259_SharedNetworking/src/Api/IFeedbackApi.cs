/*
 * Sends negative and positive ratings to one feedback route; the two methods differ only in the
 * payload type serialized as the body.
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
    public interface IFeedbackApi
    {
        [Post ("/api/feedback")]
        Task<BaseResponse> NegativeRating ([Body] NegativeRatingData data);

        [Post ("/api/feedback")]
        Task<BaseResponse> PositiveRating ([Body] PositiveRatingData data);
    }
}
