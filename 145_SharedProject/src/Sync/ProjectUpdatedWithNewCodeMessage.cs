/*
 * Messenger payload for a project saved under a new code. The original project code is both the
 * message content and a property, and the new estimate data travels as raw bytes. Instance id and
 * user code are optional. All values can only be set through the constructor.
 */
using System;
using Core.Sys;
using TinyMessenger;

namespace Shared.Project.Sync
{
    public class ProjectUpdatedWithNewCodeMessage : GenericTinyMessage<string>
    {
        public ProjectUpdatedWithNewCodeMessage(Object sender, string originalProjectCode, string originalProfileCode, byte[] newEstimateData, int? instanceId = null, string userCode = null) : base(sender, originalProjectCode)
        {
            this.OriginalProjectCode = originalProjectCode;
            this.OriginalProfileCode = originalProfileCode;
            this.NewEstimateData = newEstimateData;
            this.InstanceId = instanceId;
            this.UserCode = userCode;
        }

        public string OriginalProjectCode { get; private set; }

        public string OriginalProfileCode { get; private set; }

        public byte[] NewEstimateData { get; private set; }

        /// <summary>
        /// Null when the sender does not supply it.
        /// </summary>
        public int? InstanceId { get; private set; }

        public string UserCode { get; private set; }
    }
}
