/*
 * Refit contract for two SmartObject POSTs, a previous-losses request and a referral assignment,
 * both returning the raw HttpResponseMessage for the caller to check.
 */
using Refit;
using System.Net.Http;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISmartObjectApi
    {
        /// <summary>
        /// The path has no placeholders, so all four values are sent as query values.
        /// </summary>
        [Post("/SmartObject/GeneratePreviousLossesRequest")]
        Task<HttpResponseMessage> GeneratePreviousLossesRequest([AliasAs("profileCode")] string profileCode, [AliasAs("claimNumber")] string claimNumber, [AliasAs("transactionId")] string transactionId, [AliasAs("transactionId2")] string transactionId2);

        [Post("/SmartObject/referral")]
        Task<HttpResponseMessage> SendReferralAssignmentRequest(ReferralRequest referralRequest);
    }
}
