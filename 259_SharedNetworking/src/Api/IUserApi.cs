/*
 * Declares Refit calls for the sign-in variants, sign-out, password reset, device instance
 * registration and push id updates, client signature lookup, instance listings for the current
 * user and a login check.
 */
using System.Threading.Tasks;
using Refit;
using Ixrerio.Data.NetworkingModels;
using Ixrerio.Data;
using System.Collections.Generic;
using Core.Sys;

namespace Shared.Networking.Api
{
    public interface IUserApi
    {
		/// <summary>
		/// searchParams is a complex object that Refit flattens into query keys, alongside xid and
		/// the paging numbers.
		/// </summary>
		[Get("/user/ContentsPricingTask")]
		Task<ContentsPricingTaskUsersResult> ContentsPricingTaskUsers(string xid, ContentsPricingTaskUsersRequest searchParams, int pageNumber, int pageSize);

		[Post("/user/signin")]
		Task<LoginResult> SignIn([Body] LoginCredentials credentials);

		[Post("/user/signin/token")]
		Task<LoginResult> SignInWithToken([Body] BaseLoginRequestData credentials);

        [Post("/user/signin/ticket")]
        Task<LoginResult> SignInWithXidTicket([Body] XidTicketLogin credentials);

        /// <summary>
        /// pushId fills the path; the argument named ignored is still sent as the InstanceId
        /// header, as in RegisterInstance and UpdatePushId.
        /// </summary>
        [Post("/user/signout/{pushId}")]
		Task<bool> SignOut(string pushId, [Header("InstanceId")] string ignored);

        [Post("/user/resetpassword/{xid}")]
        Task<PasswordResetResponse> ResetPassword(string xid);

        /// <summary>
        /// Returns a plain Task, so any response body is discarded.
        /// </summary>
        [Post("/instances/register")]
		Task RegisterInstance([Header("InstanceId")]string ignored);

		[Post("/instances/{deviceId}/pushid/{pushId}")]
		Task UpdatePushId(string deviceId, string pushId, [Header("InstanceId")] string ignored);

		[Get("/instances/clientsignature/{keycode}/{deviceId}")]
		Task<ClientSignature> GetClientIdAndSignature(string keycode, string deviceId);

        [Get("/user/instances")]
        Task<List<InstanceResponse>> GetInstancesForCurrentUser([Query(CollectionFormat.Multi)] int? instance);

        /// <summary>
        /// With CollectionFormat.Multi each instance type is sent as its own instanceTypeList query
        /// key, so two types give instanceTypeList=x&amp;instanceTypeList=y.
        /// </summary>
        [Get("/user/instancesbytype")]
        Task<List<InstanceResponse>> GetInstancesForCurrentUserByInstanceType([Query(CollectionFormat.Multi)] List<InstanceType> instanceTypeList, [Query(CollectionFormat.Multi)] int? instance);

        [Get("/user/verifyLogin")]
        Task<bool> VerifyLogIn();
    }

}
