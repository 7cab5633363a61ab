/*
 * Fetches assignment data from the server through the resolved VelroFenNetApi. Each method first
 * checks that its identifier is not null or empty and throws ArgumentException otherwise, then
 * returns the API response as it comes back.
 */
using System;
using System.Threading.Tasks;
using Core.Interface.ITables;
using Core.Sys;
using Shared.Interfaces;
using Shared.Managers;
using Shared.Networking.Api;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Models
{
	public class AssigmentModel
	{
    /// <summary>
    /// Both the claim number and the profile code must be non-empty; the claim number is checked
    /// first, so when both are missing its message is the one thrown.
    /// </summary>
    public async Task<AssignmentChoicesResponse> GetAssignmentResponseAsync(string claimNumber, string profileCode,
      bool isCollaboration)
    {
      if (string.IsNullOrEmpty(claimNumber))
      {
        throw new ArgumentException($"{nameof(claimNumber)} cannot be null to get assignment responses");
      }

      if (string.IsNullOrEmpty(profileCode))
      {
        throw new ArgumentException($"{nameof(profileCode)} cannot be null to get assignment responses");
      }

      // Execute runs the request on the resolved API, and the response is returned without further
      // checks.
      var response = await NetworkApi.Resolve<VelroFenNetApi>().Execute(x =>
        x.RequestAssignmentChoices(claimNumber, profileCode, isCollaboration));

      return response;
    }

    public async Task<GetAssignmentResponse> GetAssignmentAsync(string mfn, bool isCollaboration)
    {
      if (string.IsNullOrEmpty(mfn))
      {
        throw new ArgumentException($"{nameof(mfn)} cannot be null to get an assignment");
      }

      var response = await NetworkApi.Resolve<VelroFenNetApi>().Execute(x =>
        x.GetAssignment(mfn, isCollaboration));

      return response;
    }
    /// <summary>
    /// Only the identifier is checked here, and whatever the server sends back is returned inside
    /// the BaseResponse.
    /// </summary>
    public async Task<BaseResponse<string>> GetAssignmentProjectGuidAsync(string mfn)
    {
      if (string.IsNullOrEmpty(mfn))
      {
        throw new ArgumentException($"{nameof(mfn)} cannot be null or empty to get an assignment");
      }

      var response = await NetworkApi.Resolve<VelroFenNetApi>().Execute(x =>
        x.GetAssignmentProjectGuid(mfn));

      return response;
    }
  }
}
