using Ixrerio.Data.NetworkingModels;
using Refit;
using Shared.Networking.CustomDeserializers;
using System.Threading.Tasks;

namespace Shared.Networking.Api
{
    /// <summary>
    /// Api that handles submission of feedback
    /// </summary>
    public interface IFeedbackApi
    {
        /// <summary>
        /// Sends a Negative ratings request to the server
        /// </summary>
        /// <param name="data"><see cref="NegativeRatingData"/> </param>
        /// <returns></returns>
        [Post("/v2/rating/negative")]
        Task<BaseResponse> NegativeRating([Body(BodySerializationMethod.Default)] NegativeRatingData data);

        /// <summary>
        /// Sends a Positive rating request to the server
        /// </summary>
        /// <param name="data"><see cref="PositiveRatingData"/> </param>
        /// <returns></returns>
        [Post("/v2/rating/positive")]
        Task<BaseResponse> PositiveRating([Body(BodySerializationMethod.Default)] PositiveRatingData data);
    }
}
