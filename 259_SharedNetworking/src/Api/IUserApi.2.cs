/*
 * Declares the Refit contract for sign-in and other user-level calls. The three sign-in variants
 * post different credential bodies but all use LoginResultDeserializer to produce the LoginResult.
 * SignOut and VerifyLogIn each return a bool through their own named deserializer. The remaining
 * calls cover password reset, instance registration, push id updates, client signature lookup and
 * instance status.
 */
using Refit;
using Shared.Networking.CustomDeserializers;
using Shared.Networking.DataModel;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Ixrerio.Data;
using Ixrerio.Data.NetworkingModels;
using Core.Sys;

namespace Shared.Networking.Api
{
    public interface IUserApi
    {
        /// <summary>
        /// The route template already names pageNumber and pageSize as query placeholders, which
        /// Refit fills from the arguments. By default the page number is 1 and the page size is -1,
        /// and the search body may be null.
        /// </summary>
        [Post("/User/xid/{xid}/search?pageNumber={pageNumber}&pageSize={pageSize}")]
        Task<ContentsPricingTaskUsersResult> ContentsPricingTaskUsers(
            [AliasAs("xid")] string xid,
            [Body] ContentsPricingTaskUsersRequest searchParams = null,
            [AliasAs("pageNumber")] int pageNumber = 1,
            [AliasAs("pageSize")] int pageSize = -1);

        [Post("/v2/Login/SignIn")]
        [Deserializer(typeof(LoginResultDeserializer))]
        Task<LoginResult> SignIn([Body]LoginCredentials credentials);

        [Post("/v2/Login/TokenSignIn")]
        [Deserializer(typeof(LoginResultDeserializer))]
        Task<LoginResult> SignInWithToken([Body]BaseLoginRequestData credentials);

        [Post("/v2/Login/SignInXidTicket")]
        [Deserializer(typeof(LoginResultDeserializer))]
        Task<LoginResult> SignInWithXidTicket([Body]XidTicketLogin credentials);

        /// <summary>
        /// The body defaults to an empty string so the POST carries content without the caller
        /// providing any; pushId goes to the query string.
        /// </summary>
        [Post("/v2/Login/SignOut")]
        [Deserializer(typeof(SignoutDeserializer))]
        Task<bool> SignOut([AliasAs("pushId")] string pushId, [Body] string ignored = "");

        [Post("/v2/xid/ResetPassword")]
        Task<PasswordResetResponse> ResetPassword([Body] string xid);

        [Put("/v2/Login/registerInstance")]
        Task RegisterInstance([Body] string ignored = "");

        /// <summary>
        /// Both ids fill path segments, and the empty default body serves only as content for the
        /// PUT.
        /// </summary>
        [Put("/Mobile/{deviceId}/PushId/{pushId}")]
        Task UpdatePushId([AliasAs("deviceId")] string deviceId, [AliasAs("pushId")] string pushId, [Body] string ignored = "");

        [Get("/v2/Login/keycode/{keycode}/device/{deviceId}")]
        Task<ClientSignature> GetClientIdAndSignature([AliasAs("keycode")] string keycode, [AliasAs("deviceId")] string deviceId);

        [Get("/v2/user/current/instance/status")]
        Task<List<InstanceResponse>> GetInstancesForCurrentUser([Header("InstanceId")] int? instance = null);

        /// <summary>
        /// Returns the same list type as the GET above, but selects instances by a list of
        /// InstanceType values posted as the body.
        /// </summary>
        [Post("/v2/user/current/instances/status")]
        Task<List<InstanceResponse>> GetInstancesForCurrentUserByInstanceType(
            [Body] List<InstanceType> instanceTypeList,
            [Header("InstanceId")] int? instance = null);

        [Get("/v2/Login/Get")]
        [Deserializer(typeof(VerifyLoginDeserializer))]
        Task<bool> VerifyLogIn();
    }
}
