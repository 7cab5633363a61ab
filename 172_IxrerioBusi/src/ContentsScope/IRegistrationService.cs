/*
 * Declares device registration and user deletion operations that return nothing and hand their
 * results to completion callbacks, so callers continue their work inside those callbacks.
 */
using Ixrerio.Interface.ITables;
using ContentsScope;

namespace Ixrerio.Busi.ContentsScope {
    public interface IRegistrationService {
        void RegisterDevice(string email, string xnAddr, System.Action<RegistrationServiceStatus> oncomplete);

        void UnregisterDevice(string deviceId, System.Action<RegistrationServiceStatus, string> oncomplete);

        void GetRegisteredDevices(string xnAddr, System.Action<System.Collections.Generic.IList<DeviceInfo>, RegistrationServiceStatus> oncomplete);

        /// <summary>
        /// The overloads differ by input: user codes with a state, or addresses.
        /// </summary>
        void DeleteUsers(string[] userCodes, IXm8State state, System.Action oncomplete);

        void DeleteUsers(System.Collections.Generic.IEnumerable<string> xnAddresses, System.Action oncomplete);
    }

}
