/*
 * Same shape as the new-code message, but it also carries the original project GUID. The message
 * content is still the original project code, not the GUID. Every value is fixed at construction,
 * and instance id and user code default to null when omitted.
 */
using System;
using Core.Sys;
using TinyMessenger;

namespace Shared.Project.Sync
{
    public class ProjectUpdatedWithNewGuidMessage : GenericTinyMessage<string>
    {
        public ProjectUpdatedWithNewGuidMessage(Object sender, string originalProjectGuid, string originalProjectCode, string originalProfileCode, byte[] newEstimateData, int? instanceId = null, string userCode = null) : base(sender, originalProjectCode)
        {
            this.OriginalProjectGuid = originalProjectGuid;
            this.OriginalProjectCode = originalProjectCode;
            this.OriginalProfileCode = originalProfileCode;
            this.NewEstimateData = newEstimateData;
            this.InstanceId = instanceId;
            this.UserCode = userCode;
        }

        public string OriginalProjectGuid { get; private set; }

        public string OriginalProjectCode { get; private set; }

        public string OriginalProfileCode { get; private set; }

        /// <summary>
        /// Holds the byte array reference passed in; the constructor assigns it directly.
        /// </summary>
        public byte[] NewEstimateData { get; private set; }

        public int? InstanceId { get; private set; }

        public string UserCode { get; private set; }
    }
}
