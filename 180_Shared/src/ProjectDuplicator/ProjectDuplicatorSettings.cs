/*
 * Carries what a project duplication needs: the source project's guid, code and profile, plus the
 * list of selectable profiles. It answers profile mask and project name validity queries through
 * the estimate operations object given at construction.
 */
using System.Linq;
using Core.Sys;
using Shared.Data;
using Shared.Managers;
using Shared.Networking.Api;
using Ixrerio.Busi;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using System.Collections.Generic;

namespace Shared.ProjectDuplicator
{
    public class ProjectDuplicatorSettings
    {
        IXm8EstimateOperations _xm8Operations = null;

        public ProjectDuplicatorSettings(IXm8EstimateOperations xm8Operations, IEnumerable<ProfileItem> profiles, string originalProjectGuid, string originalProjectCode, string originalProfileCode)
        {
            this._xm8Operations = xm8Operations;
            this.Profiles = profiles;
            this.OriginalProjectCode = originalProjectCode;
            // First throws InvalidOperationException when no entry in profiles has
            // originalProfileCode, so the constructor fails instead of leaving
            // OriginalProjectProfile unset.
            this.OriginalProjectProfile = profiles.First((x) => x.ProfileCode == originalProfileCode);
            this.OriginalProjectGuid = originalProjectGuid;
        }

        public IEnumerable<ProfileItem> Profiles { get; private set; }
        public string OriginalProjectGuid { get; private set; }
        public string OriginalProjectCode { get; private set; }
        public ProfileItem OriginalProjectProfile { get; private set; }

        public string GetMaskForProfile(ProfileItem profile)
        {
            return this._xm8Operations.GetMaskForProfile(profile.ProfileCode);
        }

        public bool IsProjectNameValid(string projectName, ProfileItem profile)
        {
            ProjectNameStatusEnum status;
            string user, path;
            // Only the boolean result is returned; the status, user and path reported by the
            // validation are discarded.
            return ProjectNameValidation.ValidateProjectName(false, projectName, profile.ProfileCode, this._xm8Operations.Xm8State, out status, out user, out path);
        }
    }
}
