/*
 * Serializable instance options: automatic license assignment, a default user group, and whether
 * messaging is on.
 */
using System;

namespace Ixrerio.Data.NetworkingModels
{
    [Serializable]
    public class InstanceSettings
    {
        public bool AllowAutoAssignLicenses { get; set; }

        public string DefaultUserGroup { get; set; }

        public bool IsMessagingEnabled { get; set; }
    }
}
