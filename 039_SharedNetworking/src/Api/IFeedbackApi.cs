/*
 * Posts negative or positive rating data to separate v2 routes, each returning a BaseResponse read
 * from the response body.
 */
using System.Net.Http;
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface IFeedbackApi
    {
        [Post("/v2/rating/negative")]
        Task<BaseResponse> NegativeRating([Body] NegativeRatingData data);
        
        [Post("/v2/rating/positive")]
        Task<BaseResponse> PositiveRating([Body] PositiveRatingData data);
    }
}
