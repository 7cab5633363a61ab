/*
 * Declares a Refit HTTP client: each method's attribute gives its verb and a route relative to a
 * base address supplied elsewhere, and Refit generates the implementation. A small enum of
 * seamless-login page codes sits alongside.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;

namespace Shared.Networking.Api
{
    public interface VelroFenNetApi
    {
        [Post("/v2/Xactnet/GetLicenseAgreement")]
        Task<XactNetRegistrationResponse> GetLicenseAgreement([Body] RegistrationMsgRequest registrationRequst);

        [Get("/v2/Xactnet/IsRegistered")]
        Task<bool> IsRegistered();

        [Post("/v2/Xactnet/Register")]
        Task<bool> Register([Body] RegistrationMsgRequest registrationRequest);

        /// <summary>
        /// The {mfn} placeholder is filled from the mfn argument, and the POST is sent with no
        /// body.
        /// </summary>
        [Post("/v2/Xactnet/mfn/{mfn}")]
        Task<BaseResponse<string>> GetAssignmentProjectGuid([AliasAs("mfn")] string mfn);

        /// <summary>
        /// Arguments with no [Body] and no route placeholder become query parameters; AliasAs
        /// renames roomTypes to roomType and categoryCodes to category in the query.
        /// </summary>
        [Get("/v2/Xactnet/BICommonItems")]
        Task<CommonItemsResponse<CommonItem>> BICommonItems(
            string typeOfLoss, [AliasAs("roomType")] string roomTypes, string state, int numberOfItems, [AliasAs("category")] string categoryCodes);

        [Get("/v2/Xactnet/CategoryRank")]
        Task<CommonItemsResponse<CommonItemsCategoryRank>> CategoryRank(string typeOfLoss, [AliasAs("roomType")] string roomTypes, string state, int numberOfItems, string category);

        [Post("/businessIntelligence/suggestedItems")]
        Task<SuggestedItems> BISuggestedItems([Body] SearchSuggestedItemsRequest suggestedItemsRequest);

        /// <summary>
        /// This POST has no [Body], so Refit sends all three arguments in the query string.
        /// </summary>
        [Post("/v2/Xactnet/RequestAssignmentChoices")]
        Task<AssignmentChoicesResponse> RequestAssignmentChoices(string claimNumber, string profileCode, bool isCollaborationAsgnRequest);

        [Get("/v2/Xactnet/GetAssignment")]
        Task<GetAssignmentResponse> GetAssignment([AliasAs("mfn")] string mfn, [AliasAs("isCollaborationAssignment")] bool isCollaborationAssignment);
    }

	public enum SeamlessLoginPage
	{
		NoNextPage = 0,
		AskAQuestion = 1,
		Chat = 2,
		AnswerCenter = 3,
		SupportHistory = 4,
	}

}
