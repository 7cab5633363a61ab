/*
 * Declares the Refit client for smart object requests, all on version 1.0 routes. The previous
 * losses, LANNERA, property and roof calls put every argument in the route, and the property and
 * roof calls also carry a project code. Referral and inventory transfer calls complete the set.
 * Every call except GetInventoryTransfer returns the raw HttpResponseMessage for the caller to
 * inspect.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
	public interface ISmartObjectApi
	{
		[Post("/SmartObjects/PreviousLosses/{profileCode}/{claimNumber}/{transactionId}/{transactionId2}/Version/1.0")]
		Task<HttpResponseMessage> GeneratePreviousLossesRequest(string profileCode, string claimNumber, string transactionId, string transactionId2);

		[Post("/SmartObjects/PreviousLANNERA/{profileCode}/{claimNumber}/{transactionId}/{transactionId2}/Version/1.0")]
		Task<HttpResponseMessage> GeneratePreviousLANNERARequest(string profileCode, string claimNumber, string transactionId, string transactionId2);

		[Post("/SmartObjects/PreviousProperty/{profileCode}/{claimNumber}/{transactionId}/{projectCode}/{transactionId2}/Version/1.0")]
		Task<HttpResponseMessage> GeneratePreviousPropertyRequest(string profileCode, string claimNumber, string transactionId, string projectCode, string transactionId2);

		[Post("/SmartObjects/PreviousRoof/{profileCode}/{claimNumber}/{transactionId}/{projectCode}/{transactionId2}/Version/1.0")]
		Task<HttpResponseMessage> GeneratePreviousRoofRequest(string profileCode, string claimNumber, string transactionId, string projectCode, string transactionId2);

		[Post("/SmartObjects/Referral/Version/1.0")]
		Task<HttpResponseMessage> SendReferralAssignmentRequest(ReferralRequest referralRequest);

		/// <summary>
		/// Inventory transfers are addressed by stamp: this call posts the acceptance body,
		/// GetInventoryTransfer reads the transfer as bytes, and DeleteInventoryTransfer sends a
		/// DELETE for it.
		/// </summary>
		[Post("/SmartObjects/InventoryTransfer/{stamp}/Version/1.0")]
		Task<HttpResponseMessage> AcceptInventoryTransfer(string stamp, AcceptPackOutSmartObjectRequest request);

		[Get("/SmartObjects/InventoryTransfer/{stamp}/Version/1.0")]
		Task<byte[]> GetInventoryTransfer(string stamp);

		[Delete("/SmartObjects/InventoryTransfer/{stamp}/Version/1.0")]
		Task<HttpResponseMessage> DeleteInventoryTransfer(string stamp);
	}
}
