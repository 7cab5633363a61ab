/*
 * Declares the Refit contract for smart object requests. Most calls return the raw
 * HttpResponseMessage, so the caller reads the status and content itself instead of getting a
 * typed result; GetInventoryTransfer returns bytes instead. The four GeneratePrevious calls send
 * profile, claim and transaction identifiers as query parameters. The inventory transfer calls
 * address one transfer through the stamp in the path and are told apart by verb and by the accept
 * suffix.
 */
using Refit;
using Shared.Networking.DataModel;
using System.Net.Http;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface ISmartObjectApi
    {
        [Post("/SmartObject/GeneratePreviousLossesRequest")]
        Task<HttpResponseMessage> GeneratePreviousLossesRequest(
            [AliasAs("profileCode")] string profileCode,
            [AliasAs("claimNumber")]string claimNumber,
            [AliasAs("transactionId")]string transactionId,
            [AliasAs("transactionId2")]string transactionId2);

        [Post("/SmartObject/GeneratePreviousLANNERARequest")]
        Task<HttpResponseMessage> GeneratePreviousLANNERARequest(
            [AliasAs("profileCode")] string profileCode,
            [AliasAs("claimNumber")]string claimNumber,
            [AliasAs("transactionId")]string transactionId,
            [AliasAs("transactionId2")]string transactionId2);

        /// <summary>
        /// Unlike the two calls above, this one and the roof request insert projectCode between
        /// transactionId and transactionId2, so positional callers must pass five arguments in this
        /// order.
        /// </summary>
        [Post("/SmartObject/GeneratePreviousPropertyRequest")]
        Task<HttpResponseMessage> GeneratePreviousPropertyRequest(
            [AliasAs("profileCode")] string profileCode,
            [AliasAs("claimNumber")]string claimNumber,
            [AliasAs("transactionId")]string transactionId,
            [AliasAs("projectCode")]string projectCode,
            [AliasAs("transactionId2")]string transactionId2);

        [Post("/SmartObject/GeneratePreviousRoofRequest")]
        Task<HttpResponseMessage> GeneratePreviousRoofRequest(
            [AliasAs("profileCode")] string profileCode,
            [AliasAs("claimNumber")]string claimNumber,
            [AliasAs("transactionId")]string transactionId,
            [AliasAs("projectCode")]string projectCode,
            [AliasAs("transactionId2")]string transactionId2);

        [Post("/SmartObject/referral")]
        Task<HttpResponseMessage> SendReferralAssignmentRequest(ReferralRequest referralRequest);

        /// <summary>
        /// The stamp fills the path segment and the acceptance details form the body; the GET and
        /// DELETE below address the same transfer without the accept suffix.
        /// </summary>
        [Post("/SmartObject/InventoryTransfer/stamp/{stamp}/accept")]
        Task<HttpResponseMessage> AcceptInventoryTransfer(
            [AliasAs("stamp")] string stamp,
            [Body]AcceptPackOutSmartObjectRequest request);

        [Get("/SmartObject/InventoryTransfer/stamp/{stamp}")]
        Task<byte[]> GetInventoryTransfer(
            [AliasAs("stamp")] string stamp);

        [Delete("/SmartObject/InventoryTransfer/stamp/{stamp}")]
        Task<HttpResponseMessage> DeleteInventoryTransfer(
            [AliasAs("stamp")] string stamp);
    }


}
