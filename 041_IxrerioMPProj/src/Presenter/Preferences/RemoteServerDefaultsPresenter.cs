using System;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter.Preferences
{
	/// <summary>
	/// Preference page for upload path, upload interval and archive/recycle waiting periods; every
	/// setting except LocalDirectory and UseRemoteInstallPath writes straight through to the model.
	/// </summary>
	public class RemoteServerDefaultsPresenter : PreferencePagePresenter<RemoteServerDefaultsModel>
	{
		#region fields
		private string _localDirectory;
		private bool _enableInputControls = true;
		private bool _useRemoteInstallPath;
		private string _uploadPathText;
		#endregion


		public event Action<string> ShowWarning;


		public RemoteServerDefaultsPresenter([NotNull] RemoteServerDefaultsModel model)
			: base(model)
		{
			// Model warnings are re-raised through this presenter's own ShowWarning event, so the
			// view only needs to subscribe here.
			_model.ShowWarning += OnShowWarning;
			// Must run before the sync flag is worked out below, because that flag reads
			// UploadPathIsLocalDirectory, which is set here.
			SetUploadPathFields();

			var xm8State = model.Xm8State;
			ShowArchiveDefaults = Ixrerio.MP.Proj.Model.Preferences.PreferenceDialogModel.ArchiveDefaultsVisible(xm8State);
			ShowAssignmentDefaults = Ixrerio.MP.Proj.Model.Preferences.PreferenceDialogModel.AssignmentDefaultsVisible(xm8State);
			ShowProjectRemoteServerDefaults = Ixrerio.MP.Proj.Model.Preferences.PreferenceDialogModel.ProjectUploadDefaultsVisible(xm8State);

			// Sync starts on only when the upload path is a folder and already holds a value; an
			// empty path starts with sync off.
			_useRemoteInstallPath = UploadPathIsLocalDirectory && !string.IsNullOrEmpty(UploadPath);
			// The local directory starts out as the current upload path and is kept in this
			// presenter, not in the model.
			_localDirectory = UploadPath;  // don't assume user wants upload path to be the same as the default local directory save location
		}


		#region properties
		/// <summary>True to allow the user to make changes to the controls on this info page.</summary>
		[DefaultValue(true)]
		public bool EnableInputControls
		{
			// Input stays disabled whenever the model is disabled, whatever was assigned here.
			get { return _enableInputControls && _model.Enabled; }
			set { _enableInputControls = value; }
		}
		/// <summary>True if the upload path is a local directory rather than a server path.</summary>
		public bool UploadPathIsLocalDirectory { get; private set; }
		/// <summary>The text that prompts for the upload path. May either be "Upload remote server path:" or "Upload local folder path:".</summary>
		[NotNull]
		public string UploadPathText
		{
			get { return _uploadPathText; }
			private set { _uploadPathText = value; }
		}
		/// <summary>True to show archive defaults.</summary>
		public bool ShowArchiveDefaults { get; private set; }
		/// <summary>True to show assignment defaults.</summary>
		public bool ShowAssignmentDefaults { get; private set; }
		/// <summary>True to show project remote server defaults.</summary>
		public bool ShowProjectRemoteServerDefaults { get; private set; }
		/// <summary>The path where projects are uploaded to. May either be a server name or a local directory.</summary>
		[CanBeNull]
		public string UploadPath
		{
			get { return _model.UploadPath; }
			set
			{
				_model.UploadPath = value;
				OnChange("UploadPath");
			}
		}
		/// <summary>The number of minutes between individual project uploads.</summary>
		public int UploadTimeInterval
		{
			get { return _model.UploadTimeInterval; }
			set
			{
				_model.UploadTimeInterval = value;
				OnChange("UploadTimeInterval");
			}
		}
		/// <summary>The path where a copy of a project will be saved locally.</summary>
		[CanBeNull]
		public string LocalDirectory
		{
			get { return _localDirectory; }
			set
			{
				_localDirectory = value;
				// When sync is on, a new local directory also becomes the upload path; for a
				// server path the upload path is left alone.
				if (UploadPathIsLocalDirectory && UseRemoteInstallPath)
				{
					UploadPath = value;
				}
				OnChange("LocalDirectory");
			}
		}
		/// <summary>True to sync UploadPath and LocalDirectory fields.</summary>
		public bool UseRemoteInstallPath
		{
			get { return _useRemoteInstallPath; }
			set
			{
				_useRemoteInstallPath = value;

				// only set server path if needed
				if (UploadPathIsLocalDirectory)
				{
					// Turning sync off clears the upload path rather than leaving the old local
					// directory in it.
					UploadPath = value ? LocalDirectory : string.Empty;
				}

				OnChange("UseRemoteInstallPath");
			}
		}
		/// <summary>The maximum number of minutes that can be assigned to <see cref="UploadTimeInterval"/>.
		/// Returns 30 if auto upload is on, or 9999 otherwise.</summary>
		public int UploadTimeIntervalMax
		{
			// With auto upload on, the interval is capped at 30 minutes; otherwise it may go up to
			// 9999.
			get { return _model.AutoUpload ? 30 : 9999; }
		}
		/// <summary>The minimum number of minutes that can be assigned to <see cref="UploadTimeInterval"/>.
		/// Always returns 0.</summary>
		public int UploadTimeIntervalMin
		{
			get { return _model.AutoUpload ? 0 : 0; }
		}
		/// <summary>The number of days to wait after an estimate completes and is closed to archive.</summary>
		public int EstimateArchiveWaitDays
		{
			get { return _model.EstimateArchiveWaitDays; }
			set
			{
				_model.EstimateArchiveWaitDays = value;
				OnChange("EstimateArchiveWaitDays");
			}
		}
		public int ValuationArchiveWaitDays
		{
			get { return _model.ValuationArchiveWaitDays; }
			set
			{
				_model.ValuationArchiveWaitDays = value;
				OnChange("ValuationArchiveWaitDays");
			}
		}
		/// <summary>The number of days to wait after an estimate completes and is closed to the recycle bin.</summary>
		public int DeleteArchiveWaitDays
		{
			get { return _model.DeleteArchiveWaitDays; }
			set
			{
				_model.DeleteArchiveWaitDays = value;
				OnChange("DeleteArchiveWaitDays");
			}
		}
		/// <summary>Gets or sets the integer value representing the number of days to wait until deleting PL backup in the recycle bin.</summary>
		public int PLBackupWaitDays
		{
			get { return _model.PLBackupWaitDays; }
			set
			{
				_model.PLBackupWaitDays = value;
				OnChange("PLBackupWaitDays");
			}
		}
		public bool SendOnComplete
		{
			get { return _model.SendOnComplete; }
			set
			{
				_model.SendOnComplete = value;
				OnChange("SendOnComplete");
			}
		}
		/// <summary>True if the user can make changes to any fields in this tab, false otherwise.</summary>
		public bool Enabled { get { return _model.Enabled; } }
		#endregion


		#region methods
		private void SetUploadPathFields()
		{
			UploadPathIsLocalDirectory = _model.IsUploadPathAPath;
			UploadPathText = UploadPathIsLocalDirectory ? RS.REMOTE_PATH_PROMPT : RS.REMOTE_SERVER_PROMPT;
			// Trim only removes '&' at either end of the prompt, so an accelerator marker inside
			// the text stays.
			UploadPathText = UploadPathText.Trim(new[] { '&' }); // delete winform accelerator key
		}


		private void OnShowWarning([CanBeNull] string warning)
		{
			// RunAction is used so that a warning with no subscriber raises nothing.
			SysAction.RunAction(ShowWarning, warning);
		}
		#endregion
	}
}
