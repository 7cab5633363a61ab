/*
 * Carries an instance status together with a message, and both can be set after construction.
 */
using Ixrerio.Data.NetworkingModels;

namespace EldeRex.Login.ViewModels.Data
{
    public class UserInstanceSelectionError
    {
        public InstanceStatus Status { get; set; }
        public string Message { get; set; }
    }
}
