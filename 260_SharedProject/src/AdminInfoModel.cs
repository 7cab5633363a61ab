/*
 * Backs an estimate's administrative info: client name, project code and its renaming, and
 * read-only and visibility flags. An edited project code is held in CurrentProjectCode, apart from
 * the document's code, until RenameProjectCode commits it. Because of this, the validity,
 * existence and formatting checks all work on the pending value. Checks that need a given profile
 * switch the operations to it and revert in a finally block. Read-only state comes from the
 * estimate document having a parent.
 */
namespace Shared.Project
{
	using Shared.Interfaces;
	using Shared.Managers;
	using Shared.Project.Personnel;
	using Shared.Util;
	using Jalterel.Core.Pricelist.Busi;
	using Jalterel.Core.Project;
	using Jalterel.Core.Project.Extensions.ProjDoc;
	using Ixrerio.Busi;
	using Ixrerio.Busi.DataTransfer;
	using Ixrerio.Busi.EstimateData;
	using Ixrerio.Data;
	using Ixrerio.Interface.ITables;
	using global::Xm8Operations;

	public class AdminInfoModel : IAdminInfoModel
	{
		/// <summary>
		/// ContactModel creates this on its first read.
		/// </summary>
		private ContactModel _contactModel;
		private readonly IXm8EstimateOperations _xm8Operations;
		private IPreferences _preferences;

		public AdminInfoModel(EstData estData, IXm8EstimateOperations xm8Operations)
		{
			EstimateData = estData;
			CurrentProjectCode = estData.EstimateDoc.Info.ProjCode;
			_xm8Operations = xm8Operations;
			// RenameProjectCode writes to these preferences to record which project is in use.
			_preferences = FactoryManager.PreferenceFactory.Create();
		}

		public EstData EstimateData { get; }
		public ContactModel ContactModel
		{
			get
			{
				if (_contactModel == null)
				{
					// Wraps the client contact. Its read-only flag is copied once, at creation,
					// and is not refreshed afterwards.
					_contactModel = new ContactModel((AdminContactType)(-1), EstimateData.EstimateDoc.Contacts.Client, new Shared.Xm8Operations.Xm8EstDataOperations(EstimateData));
					_contactModel.SetAddressDetails(EstimateData);
					_contactModel.IsReadOnly = IsClaimReadOnly;
				}
				return _contactModel;
			}
		}
		public string Name
		{
			get
			{
				return EstimateData.EstimateDoc.Contacts.Client.Name;
			}
			set
			{
				// Writes both the document's client name and the contact model so the two agree.
				EstimateData.EstimateDoc.Contacts.Client.Name = value;
				// Reading ContactModel creates the cached model if it has not been read yet.
				ContactModel.Name = value;
			}
		}
		public string ProjectCode
		{
			get
			{
				return EstimateData.EstimateDoc.Info.ProjCode;
			}
			set
			{
				EstimateData.EstimateDoc.Info.ProjCode = value;
				// Keeps the pending code in step, so IsAdminInfoProjectCodeChanged returns false
				// right after this setter runs.
				CurrentProjectCode = value;   
			}
		}
		public string CurrentProjectCode { get; set; }
		public bool CanEditScope 
		{ 
			get
			{
				// Scope is editable only when the estimate is not read-only and its last-synced
				// time is empty.
				return (!IsClaimReadOnly && EstimateData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty);
			} 
		}
		public bool CanBeRenamed 
		{ 
			get
			{
				bool canRenameProjects = UserRightsUtil.CanRenameProjects(EstimateData);
				bool isAssignment = EstimateData.EstimateDoc.Info.IsAsgn();
				bool isUploaded = EstimateData.EstimateDoc.Info.DateTimeLastSynced.IsEmpty;

				// All four must hold: the estimate is not read-only, the user may rename projects,
				// the estimate is not an assignment, and its last-synced time is empty.
				return (!IsClaimReadOnly && canRenameProjects && !isAssignment && isUploaded);

			} 
		}

		public bool IsAdminInfoProjectCodeChanged()
		{
			return CurrentProjectCode != EstimateData.EstimateDoc.Info.ProjCode;
		}

		public void ClearProjectNameIfSolveLioProfile()
		{
			// For these two profile codes only the pending code is blanked. The document's code is
			// left alone, so the change check then reports a difference unless the document code
			// is also empty.
			if (EstimateData.EstimateDoc.Info.ProfileCode == "2T"
					|| EstimateData.EstimateDoc.Info.ProfileCode == "CP")
			{
				CurrentProjectCode = string.Empty;
			}
		}

		public bool DoesProjectCodeExist(string profileCode, string projectCode)
		{
			try
            {
                // The profile switch is undone in finally, so it is reverted even when the
                // existence check throws.
                _xm8Operations.ChangeProfile(profileCode);
                return _xm8Operations.ProjectExists(profileCode, projectCode);
            }
			finally
            {
                _xm8Operations.RevertProfile();
            }
		}

		public bool DoesProjectCodeExist()
		{
			return DoesProjectCodeExist(EstimateData.EstimateDoc.Info.ProfileCode, CurrentProjectCode);
		}

		public bool IsAdminInfoProjectNameValid(out string error)
		{
			error = string.Empty;
			// Assignments and read-only estimates skip validation and pass with an empty error,
			// and so does an unchanged code.
			if (EstimateData.EstimateDoc.Info.IsAsgn() || IsClaimReadOnly)
			{
				return true;
			}

			if (!IsAdminInfoProjectCodeChanged())
			{
				return true;
			}

			ProjectNameStatusEnum nameStatus; string statusText;
			// Only a changed, editable code reaches full validation, which checks the pending code
			// against the current profile. The status outputs are discarded.
			return ProjectNameValidation.ValidateProjectName(false, CurrentProjectCode, EstimateData.Xm8State.ProfileCode, EstimateData.Xm8State, out nameStatus, out statusText, out error);
		}

		public void RenameProjectCode()
		{
			// The estimate record is renamed first, then the document takes the new code, and then
			// the preference stores profile and code joined by a bar; for example, profile AB and
			// code X1 give "AB|X1".
			XfrUtils.RenameEstimate(EstimateData.ToKey(), CurrentProjectCode, EstimateData.Xm8State.Xm8Tables.Estimate);
			EstimateData.EstimateDoc.Info.ProjCode = CurrentProjectCode;

			_preferences.ProjectCurrentInUse = EstimateData.EstimateDoc.Info.ProfileCode
											 + '|'
											 + EstimateData.EstimateDoc.Info.ProjCode;
		}

		public string FormattedProjectName
		{
			get
			{
				try
				{
					_xm8Operations.ChangeProfile(EstimateData.EstimateDoc.Info.ProfileCode);
					// With this flag on, the pending code is fitted to the project-code mask, and
					// a code the mask rejects yields an empty string instead of the raw code.
					if (_xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum._AVL_TRANS_ESTIMATE_FOR_CLAIM_ASGN_COPY))
					{
						Models.MaskedTextModel model = new Models.MaskedTextModel();
						model.Mask = ProjectUtils.GetProjCodeMask(false, true);
						return model.TrySetText(CurrentProjectCode) ? model.Text : string.Empty;
					}
					else
					{
						return CurrentProjectCode;
					}
				}
				finally
				{
					_xm8Operations.RevertProfile();
				}
			}
		}

		public string GetProjectMask()
		{
			bool original = EstimateData.Xm8State.IsAvailable(Jalterel.Core.Project.AvailableEnum._AVL_TRANS_ESTIMATE_FOR_CLAIM_ASGN_COPY);
			string mask = string.Empty;

			mask = ProjectUtils.GetProjCodeMask(false, original);
			// When the masked form comes out empty, the mask built with the flag off is used
			// instead. Reading FormattedProjectName here switches and reverts the profile.
			if (original && string.IsNullOrEmpty(FormattedProjectName))
			{
				mask = ProjectUtils.GetProjCodeMask(false, false);
			}

			return mask;
		}
		
		public bool IsEmailShown
		{
			get
			{
				return EstimateData.Xm8State.IsAvailable(Jalterel.Core.Project.AvailableEnum._AVL_ADMIN_MAIN_PHONE_EMAIL_FIELD);
			}
		}

		public bool IsClaimReadOnly
		{
			get
			{
				return EstimateData.EstimateDoc.Info.HasParent;
			}
		}
	}
}
