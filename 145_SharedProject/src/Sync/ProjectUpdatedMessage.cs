/*
 * Messenger payload announcing a project update. The project code is the message content, and the
 * profile code, an optional project GUID and an insured name travel alongside.
 */
using System;
using Core.Sys;
using TinyMessenger;

namespace Shared.Project.Sync
{
    public class ProjectUpdatedMessage : GenericTinyMessage<string>
    {

        public ProjectUpdatedMessage(Object sender, string projectCode, string profileCode) : base(sender, projectCode)
        {
            this.ProfileCode = profileCode;
        }

        /// <summary>
        /// Chains to the three-argument constructor so code and profile are set the same way, then
        /// adds the GUID.
        /// </summary>
        public ProjectUpdatedMessage(Object sender, string projectGUID, string projectCode, string profileCode) : this(sender, projectCode, profileCode)
        {
            this.ProjectGUID = projectGUID;
        }

        public string ProfileCode { get; set; }

        /// <summary>
        /// Set by neither constructor; senders assign it afterwards when they have it.
        /// </summary>
        public string InsuredName { get; set; }

        public string ProjectGUID { get; set; }
    }
}
