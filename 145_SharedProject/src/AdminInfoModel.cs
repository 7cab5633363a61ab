/*
 * Wraps an estimate's admin info: the client name, the project code and the workflow for renaming
 * it. CurrentProjectCode holds the pending code the user edits, while the document keeps the saved
 * one until RenameProjectCode copies the pending value across. The expected order is to edit
 * CurrentProjectCode, check it with IsAdminInfoProjectNameValid and DoesProjectCodeExist, then
 * call RenameProjectCode. Calls that need the estimate's own profile switch the operations object
 * to that profile and switch it back in a finally block, so its profile is restored even when the
 * call throws.
 */
namespace Shared.Project
{
    using Shared.Managers;
    using Shared.Project.Personnel;
    using Shared.Util;
    using Jalterel.Core.Project;
    using Jalterel.Core.Project.Extensions;
    using Jalterel.Core.Project.Extensions.ProjDoc;
    using Ixrerio.Busi;
    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Busi.EstimateData;
    using global::Xm8Operations;

    public class AdminInfoModel : IAdminInfoModel
    {
        private readonly IXm8EstimateOperations _xm8Operations;

        private ContactModel _contactModel;

        private Shared.Interfaces.IPreferences _preferences;

        public AdminInfoModel(EstData estData, IXm8EstimateOperations xm8Operations)
        {
            this.EstimateData = estData;
            // The pending code starts equal to the document's code, so
            // IsAdminInfoProjectCodeChanged returns false until the pending code is edited.
            this.CurrentProjectCode = estData.EstimateDoc.Info.ProjCode;
            this._xm8Operations = xm8Operations;
            // These preferences are only used by RenameProjectCode, to record the project now in
            // use.
            this._preferences = FactoryManager.PreferenceFactory.Create();
        }

        public EstData EstimateData { get; }

        public ContactModel ContactModel
        {
            get
            {
                // The contact model is built on first read. Its IsReadOnly flag is copied at that
                // moment and is not refreshed by later reads.
                if (this._contactModel == null)
                {
                    var client = this.EstimateData.EstimateDoc.Contacts.Client;
                    this._contactModel = new ContactModel(AdminContactType.None, client, new Shared.Xm8Operations.Xm8EstDataOperations(this.EstimateData));
                    this._contactModel.SetAddressDetails(this.EstimateData);
                    this._contactModel.IsReadOnly = this.IsClaimReadOnly;
                }

                return this._contactModel;
            }
        }

        public string Name
        {
            get
            {
                return this.EstimateData.EstimateDoc.Contacts.Client.Name;
            }

            set
            {
                // The document and the cached contact model are both updated, so the two names
                // stay the same.
                this.EstimateData.EstimateDoc.Contacts.Client.Name = value;
                // Reading ContactModel creates the cached model if it has not been read yet.
                this.ContactModel.Name = value;
            }
        }

        public string ProjectCode
        {
            get
            {
                return this.EstimateData.EstimateDoc.Info.ProjCode;
            }

            set
            {
                this.EstimateData.EstimateDoc.Info.ProjCode = value;
                // Setting the saved code also resets the pending code, so
                // IsAdminInfoProjectCodeChanged becomes false.
                this.CurrentProjectCode = value;
            }
        }

        public string CurrentProjectCode { get; set; }

        public bool CanEditScope
        {
            get
            {
                // Scope is editable only when the claim is not read-only and the last-synced time
                // is empty.
                return !this.IsClaimReadOnly && this.EstimateData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty;
            }
        }

        public bool CanBeRenamed
        {
            get
            {
                var hasSmartProjectsPermission = UserRightsUtil.CanRenameProjects(this.EstimateData);
                var isAsgn = this.EstimateData.EstimateDoc.Info.IsAsgn;
                var hasBeenSyncedPreviously = this.EstimateData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty;
                // All four conditions must hold. Note that hasBeenSyncedPreviously is true when
                // the last-synced time is empty.
                return !this.IsClaimReadOnly && hasSmartProjectsPermission && !isAsgn && hasBeenSyncedPreviously;
            }
        }

        public bool IsAdminInfoProjectCodeChanged()
        {
            return this.CurrentProjectCode != this.EstimateData.EstimateDoc.Info.ProjCode;
        }

        public void ClearProjectNameIfSolveLioProfile()
        {
            // Only the pending code is cleared. Unless the document's code is empty too,
            // IsAdminInfoProjectCodeChanged then returns true.
            if (this.EstimateData.EstimateDoc.Info.ProfileCode == "2T")
            {
                this.CurrentProjectCode = string.Empty;
            }
        }

        public bool DoesProjectCodeExist(string profileCode, string projectCode)
        {
            try
            {
                // ProjectExists runs under the given profile, and the finally block restores the
                // previous profile.
                this._xm8Operations.ChangeProfile(profileCode);
                return this._xm8Operations.ProjectExists(profileCode, projectCode);

            }
            finally
            {
                this._xm8Operations.RevertProfile();
            }
        }

        public bool DoesProjectCodeExist()
        {
            return DoesProjectCodeExist(this.EstimateData.EstimateDoc.Info.ProfileCode, this.CurrentProjectCode);
        }

        public bool IsAdminInfoProjectNameValid(out string error)
        {
            error = string.Empty;

            // IsAsgn estimates and read-only claims skip validation and report valid with an empty
            // error.
            if (this.EstimateData.EstimateDoc.Info.IsAsgn || this.IsClaimReadOnly)
            {
                return true;
            }

            ProjectNameStatusEnum projectNameStatusEnum;
            string existingName;
            // The status and existing-name outputs are discarded, so only the bool result and the
            // error text reach the caller.
            return ProjectNameValidation.ValidateProjectName(false, this.CurrentProjectCode, this.EstimateData.Xm8State.ProfileCode, this.EstimateData.Xm8State, out projectNameStatusEnum, out existingName, out error);
        }

        public void RenameProjectCode()
        {
            // The stored estimate is renamed first, because this call reads the document's code as
            // the old name. Only then is the document updated. For example, profile "AB" and code
            // "123" give the preference value "AB|123".
            XfrUtils.RenameEstimate(this.EstimateData.EstimateDoc.Info.ProfileCode, this.EstimateData.EstimateDoc.Info.ProjCode, this.CurrentProjectCode, this.EstimateData.Xm8State.Xm8Tables.Estimate);
            this.EstimateData.EstimateDoc.Info.ProjCode = this.CurrentProjectCode;
            this._preferences.ProjectCurrentInUse = this.EstimateData.EstimateDoc.Info.ProfileCode + '|' + this.EstimateData.EstimateDoc.Info.ProjCode;
        }

        public string FormattedProjectName
        {
            get
            {
                try
                {
                    this._xm8Operations.ChangeProfile(this.EstimateData.EstimateDoc.Info.ProfileCode);

                    if (this._xm8Operations.IsAvailable(AvailableEnum.ProjectCodeMaskEnabled))
                    {
                        var maskedController = new Shared.Models.MaskedTextModel();
                        maskedController.Mask = ProjectUtils.GetProjCodeMask(false, true);
                        // When the mask is on and the pending code does not fit it, TrySetText
                        // fails and an empty string is returned.
                        return maskedController.TrySetText(this.CurrentProjectCode) ? maskedController.Text : string.Empty;
                    }
                    else
                    {
                        return this.CurrentProjectCode;
                    }
                }
                finally
                {
                    this._xm8Operations.RevertProfile();
                }
            }
        }

        public string GetProjectMask()
        {
            // Mask availability is checked under the current profile. If the mask is enabled but
            // FormattedProjectName comes back empty, the unmasked pattern is returned instead.
            bool enableMask = this._xm8Operations.IsAvailable(AvailableEnum.ProjectCodeMaskEnabled);
            string projCodeMask = ProjectUtils.GetProjCodeMask(false, enableMask);
            if (enableMask)
            {
                if (string.IsNullOrEmpty(this.FormattedProjectName))
                {
                    projCodeMask = ProjectUtils.GetProjCodeMask(false, false);
                }
            }

            return projCodeMask;
        }

        public bool IsEmailShown
        {
            get
            {
                return this._xm8Operations.IsAvailable(AvailableEnum.ContactEmail);
            }
        }

        public bool IsClaimReadOnly
        {
            get
            {
                // A document with a parent makes the claim read-only. That in turn blocks scope
                // edits, renaming and name validation.
                return this.EstimateData.EstimateDoc.Info.HasParent;
            }
        }
    }
}
