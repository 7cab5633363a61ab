/*
 * Async wrappers that check their string arguments and then send one request each through the
 * resolved VelroFenNetApi, returning its response unchanged. Null or empty required arguments
 * throw ArgumentException before any request is sent.
 */
using System;
using System.Threading.Tasks;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
	public class AssigmentModel
    {
		/// <summary>
		/// Both claimNumber and profileCode must be non-empty; isCollaboration is passed through to
		/// the request.
		/// </summary>
		public async Task<AssignmentChoicesResponse> GetAssignmentResponseAsync(string claimNumber, string profileCode, bool isCollaboration)
		{
			if (string.IsNullOrEmpty(claimNumber))
			{
				throw new ArgumentException("claimNumber cannot be null to get assignment responses");
			}

			if (string.IsNullOrEmpty(profileCode))
			{
				throw new ArgumentException("profileCode cannot be null to get assignment responses");
			}

			var response = await NetworkApi.Resolve<VelroFenNetApi>()
											.Execute<AssignmentChoicesResponse>(api => api.RequestAssignmentChoices(claimNumber, profileCode, isCollaboration));
			return response;
		}

		public async Task<GetAssignmentResponse> GetAssignmentAsync(string mfn, bool isCollaboration)
		{
			if (string.IsNullOrEmpty(mfn))
			{
				throw new ArgumentException("mfn cannot be null to get an assignment");
			}

			var response = await NetworkApi.Resolve<VelroFenNetApi>()
											.Execute(api => api.GetAssignment(mfn, isCollaboration));
			return response;
		}

		public async Task<BaseResponse<string>> GetAssignmentProjectGuidAsync(string mfn)
		{
			if (string.IsNullOrEmpty(mfn))
			{
				throw new ArgumentException("mfn cannot be null or empty to get an assignment");
			}

			var response = await NetworkApi.Resolve<VelroFenNetApi>()
										   .Execute(api => api.GetAssignmentProjectGuid(mfn));
			return response;
		}
	}
}
