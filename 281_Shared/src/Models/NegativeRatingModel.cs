/*
 * Sends user feedback as a negative rating through the feedback API. The caller sets Name, Email
 * and Feedback, then SendRating packs them into NegativeRatingData with SentNegativeFeedback
 * always set to true.
 */
using System;
using System.Threading.Tasks;
using Shared.Interfaces;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
    public class NegativeRatingModel : BaseNetworkModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Feedback { get; set; }

        public NegativeRatingModel(IPreferences preferences) : base(preferences) { }

        public async Task<BaseResponse> SendRating()
        {
            // we are only sending a negative rating for now
            var feedback = NetworkApi.Resolve<IFeedbackApi>();
            var data = CreateRatingData();

            return await feedback.Execute(feedbackApi => feedbackApi.NegativeRating(data));
        }

        private NegativeRatingData CreateRatingData()
        {
            return new NegativeRatingData
            {
                Name = Name,
                EmailAddress = Email,
                Feedback = Feedback,
                SentNegativeFeedback = true,
            };
        }
    }
}
