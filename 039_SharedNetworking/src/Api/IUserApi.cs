/*
 * Declares the Refit contract for sign-in, sign-out, password reset, push id and instance status
 * calls. The sign-in and sign-out calls use custom deserializers named on the method, so their
 * response bodies are not parsed by the default converter. Several calls take an empty body
 * argument by default, so each of those requests carries a body even when the caller supplies no
 * data.
 */
namespace Shared.Networking.Api
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Refit;

    using Shared.Networking.CustomDeserializers;

    using Ixrerio.Data.NetworkingModels;

    public interface IUserApi
    {
        /// <summary>
        /// LoginResultDeserializer turns the response into a LoginResult, and SignInWithToken uses
        /// it as well.
        /// </summary>
        [Post("/v2/Login/SignIn")]
        [Deserializer(typeof(LoginResultDeserializer))]
        Task<LoginResult> SignIn([Body] LoginCredentials credentials);

        [Post("/v2/Login/TokenSignIn")]
        [Deserializer(typeof(LoginResultDeserializer))]
        Task<LoginResult> SignInWithToken([Body] BaseLoginRequestData credentials);

        /// <summary>
        /// The pushId goes in the query string, and the result is a bool produced by
        /// SignoutDeserializer.
        /// </summary>
        [Post("/v2/Login/SignOut")]
        [Deserializer(typeof(SignoutDeserializer))]
        Task<bool> SignOut([AliasAs("pushId")] string pushId, [Body] string ignored = "");

        /// <summary>
        /// The xid string is the whole request body.
        /// </summary>
        [Post("/v2/xid/ResetPassword")]
        Task<PasswordResetResponse> ResetPassword([Body] string xid);

        [Put("/v2/Login/registerInstance")]
        Task RegisterInstance([Body] string ignored = "");

        /// <summary>
        /// Both arguments fill the path segments, so neither appears in the query string.
        /// </summary>
        [Put("/Mobile/{deviceId}/PushId/{pushId}")]
        Task UpdatePushId([AliasAs("deviceId")] string deviceId, [AliasAs("pushId")] string pushId, [Body] string ignored = "");

        [Get("/v2/Login/keycode/{keycode}/device/{deviceId}")]
        Task<ClientSignature> GetClientIdAndSignature([AliasAs("keycode")] string keycode, [AliasAs("deviceId")] string deviceId);

        [Get("/v2/user/current/instance/status")]
        Task<List<InstanceResponse>> GetInstancesForCurrentUser([Header("InstanceId")] int? instance = null);
    }
}
