using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ContentsMobile
{
    /// <summary>
    /// Represents the status after a registration service call has completed.
    /// </summary>
    public enum RegistrationServiceStatus
    {
        /// <summary>
        /// Unknown error occurred.
        /// </summary>
        UnknownError = 0,
        /// <summary>
        /// the call succeeds without issue.
        /// </summary>
        Success = 1,
        /// <summary>
        /// Device no longer is valid.
        /// </summary>
        DeviceDoesNotExist = 2,
        /// <summary>
        /// User is invalid.
        /// </summary>
        UserDoesNotExist = 3,
        /// <summary>
        /// Parameters sent to the service aren't valid.
        /// </summary>
        InvalidParameters = 4,
        /// <summary>
        /// Unable to connect to the registration service.
        /// </summary>
        CommunicationError = 5
    }

    /// <summary>
    /// Represents the device registration service.
    /// </summary>
    public interface IRegistrationService
    {
        /// <summary>
        /// Update the xn addr for users after deletion.
        /// </summary>
        void DeleteUsers(string[] userCodes, IXm8State state, Action oncomplete);

        /// <summary>
        /// Update all xn addresses. 
        /// </summary>
        void DeleteUsers(IEnumerable<string> xnAddresses, Action oncomplete);

        /// <summary>
        /// The callback receives the status plus a string from the service.
        /// </summary>
        void UnregisterDevice(DeviceInfo device, Action<RegistrationServiceStatus, string> oncomplete);

        /// <summary>
        /// Registers a device for an e-mail address and xn address; the callback gets only the
        /// status.
        /// </summary>
        void RegisterDevice(string email, string xid, string xnAddr, Action<RegistrationServiceStatus> oncomplete);

        /// <summary>
        /// Lists the devices registered to an xn address; callers should check the status before
        /// trusting the list.
        /// </summary>
        void GetRegisteredDevices(string xnAddr, Action<IList<DeviceInfo>, RegistrationServiceStatus> oncomplete);

        /// <summary>
        /// Tells callers whether the user must always be part of the xn address they build.
        /// </summary>
        bool AlwaysIncludeUserInXnAddress { get; }
    }
}
