/*
 * Declares the Refit contract for registration, assignment lookup and common-item ranking calls.
 * The enum lists the target pages for a seamless login.
 */
namespace Shared.Networking.Api
{
    using System.Threading.Tasks;

    using Refit;

    using Shared.Networking.Config;

    using Ixrerio.Data.NetworkingModels;

    public interface VelroFenNetApi
    {
        [Post("/v2/Xactnet/GetLicenseAgreement")]
        Task<XactNetRegistrationResponse> GetLicenseAgreement([Body] RegistrationMsgRequest registrationRequst);

        [Get("/v2/Xactnet/IsRegistered")]
        Task<bool> IsRegistered();

        [Post("/v2/Xactnet/Register")]
        Task<bool> Register([Body] RegistrationMsgRequest registrationRequest);

        /// <summary>
        /// The mfn fills the path segment, and the GUID comes back wrapped in a BaseResponse of
        /// string.
        /// </summary>
        [Post("/v2/Xactnet/mfn/{mfn}")]
        Task<BaseResponse<string>> GetAssignmentProjectGuid([AliasAs("mfn")] string mfn);

        /// <summary>
        /// The C# names differ from the wire names: roomTypes goes out as roomType and
        /// categoryCodes as category. The other values keep their own names.
        /// </summary>
        [Get("/v2/Xactnet/BICommonItems")]
        Task<CommonItemsResponse<CommonItem>> BICommonItems(
            string typeOfLoss, [AliasAs("roomType")] string roomTypes, string state, int numberOfItems, [AliasAs("category")] string categoryCodes);

        [Get("/v2/Xactnet/CategoryRank")]
        Task<CommonItemsResponse<CommonItemsCategoryRank>> CategoryRank(string typeOfLoss, [AliasAs("roomType")] string roomTypes, string state, int numberOfItems, string category);

        /// <summary>
        /// None of the arguments is marked as body, so all three are sent as query parameters on
        /// the POST.
        /// </summary>
        [Post("/v2/Xactnet/RequestAssignmentChoices")]
        Task<AssignmentChoicesResponse> RequestAssignmentChoices(string claimNumber, string profileCode, bool isCollaborationAsgnRequest);

        [Get("/v2/Xactnet/GetAssignment")]
        Task<GetAssignmentResponse> GetAssignment([AliasAs("mfn")] string mfn, [AliasAs("isCollaborationAssignment")] bool isCollaborationAssignment);
    }

    /// <summary>
    /// The members take the values 0 to 4 in the order listed, so NoNextPage is the default.
    /// </summary>
    public enum SeamlessLoginPage
    {
        NoNextPage,

        AskAQuestion,

        Chat,

        AnswerCenter,

        SupportHistory
    }
}
