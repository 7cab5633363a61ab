/*
 * Declares Refit calls for registration and the license agreement, suggested-item search, and
 * assignment lookups by mfn or claim number.
 */
using Refit;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
	/// <summary>
	/// All calls are under the VelmeRo route prefix.
	/// </summary>
	public interface IVelmeRoApi
	{
		[Post("/VelmeRo/getLicenseAgreement")]
		Task<VelmeRoRegistrationResponse> GetLicenseAgreement([Body] RegistrationMsgRequest registrationRequst);

		[Get("/VelmeRo/registered")]
		Task<bool> IsRegistered();

		[Post("/VelmeRo/register")]
		Task<bool> Register([Body] RegistrationMsgRequest registrationRequest);

		/// <summary>
		/// Returns the project guid wrapped in a BaseResponse, not as a bare string.
		/// </summary>
		[Get("/VelmeRo/assignmentProjectGuid/{mfn}")]
		Task<BaseResponse<string>> GetAssignmentProjectGuid(string mfn);

		[Post("/VelmeRo/searchSuggestedItems")]
		Task<SuggestedItems> BISuggestedItems([Body] SearchSuggestedItemsRequest suggestedItemsRequest);

		/// <summary>
		/// All three values are path segments, the bool included, and they fill the route in the
		/// order shown.
		/// </summary>
		[Get("/VelmeRo/assignmentchoices/{claimNumber}/{profileCode}/{isCollaborationAsgnRequest}")]
		Task<AssignmentChoicesResponse> RequestAssignmentChoices(string claimNumber, string profileCode, bool isCollaborationAsgnRequest);

		/// <summary>
		/// mfn and the collaboration flag are both path segments.
		/// </summary>
		[Get("/VelmeRo/assignment/{mfn}/{isCollaborationAssignment}")]
		Task<GetAssignmentResponse> GetAssignment(string mfn, bool isCollaborationAssignment);
	}
}
