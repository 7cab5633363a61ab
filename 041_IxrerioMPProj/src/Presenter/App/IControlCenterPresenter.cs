using System;

namespace Ixrerio.MP.Proj.Presenter.App
{
	/// <summary>
	/// Defines a control center presenter
	/// </summary>
	public interface IControlCenterPresenter
	{
		#region :: Props ::
		/// <summary>
		/// Gets a value indicating whether this instance is XactNet available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [xact net available]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsXactNetAvailable { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is status bar visible.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [status bar visible]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsStatusBarVisible { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is project preview available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [project preview is available]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsProjectPreviewAvailable { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is lordevex hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [lordevex hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsLordeVexHidden { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is dashboard project preview hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [dashboard project preview hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsDashboardProjectPreviewHidden { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is project preview hidden.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [project preview hidden]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsProjectPreviewHidden { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is activate demo available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [activate demo available]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsActivateDemoAvailable { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is word is installed.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [word is installed]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsWordIsInstalled { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is excel is installed.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [excel is installed]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsExcelIsInstalled { get; }
		/// <summary>
		/// Gets a value indicating whether this instance is data transfer is available.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is [data transfer is available]; otherwise, <c>faslse</c>.
		/// </value>
		bool IsDataTransferAvailable { get; }
		#endregion

		#region :: Funcs ::
		/// <summary>
		/// Abouts the jalterel.
		/// </summary>
		void AboutJalterel();
		/// <summary>
		/// Occurs when [add profile].
		/// </summary>
		void AddProfile();
		/// <summary>
		/// Occurs when [add profiles].
		/// </summary>
		void AddProfiles();
		/// <summary>
		/// Dumps the reports.
		/// </summary>
		void DumpReports();
		/// <summary>
		/// Invokes the Earthquake bulletin report.
		/// </summary>
		void EBRCB();
		/// <summary>
		/// Gets help path from an async call to the DB and applies the path to the callback.
		/// </summary>
		void GetHelpPathAsync(Action<string> onComplete);
		/// <summary>
		/// Homes the page.
		/// </summary>
		void HomePage();
		/// <summary>
		/// Loads the dashboard docking defaults.
		/// </summary>
		void LoadDashboardDockingDefaults();
		/// <summary>
		/// Loads the projects docking defaults.
		/// </summary>
		void LoadProjectsDockingDefaults();
		/// <summary>
		/// Manages the profile versions.
		/// </summary>
		void ManageProfileVersions();
		/// <summary>
		/// Imports an assignment.
		/// </summary>
		void OnAssignmentImport();
		/// <summary>
		/// Configures the recs.
		/// </summary>
		void OnConfigRecs();
		/// <summary>
		/// Inserts a new project.
		/// </summary>
		void OnNewProject();
		/// <summary>
		/// Occures when the user clicks the quit/exit menu item.
		/// </summary>
		void OnExit();
		/// <summary>
		/// Called when XactNet activate button is clicked.
		/// </summary>
		void OnXactNetActivateClicked();
		/// <summary>
		/// Called when XactNet register button is clicked.
		/// </summary>
		void OnXactNetRegisterClicked();
		/// <summary>
		/// Called when XactNet connect button is clicked.
		/// </summary>
		void OnXactNetConnectClicked();
		/// <summary>
		/// Called when XactNet request data button is clicked.
		/// </summary>
		void OnXactNetRequestDataClicked();
		/// <summary>
		/// Called when XactNet updates button is clicked.
		/// </summary>
		void OnXactNetUpdatesClicked();
		/// <summary>
		/// Handles the click event of the XactNet Configuration button.
		/// </summary>
		void OnXactNetConfigurationClicked();
		/// <summary>
		/// Handles the click event of the XactNet scheduler button.
		/// </summary>
		void OnServerSchedulerClicked();
		/// <summary>
		/// Handles the click event of the XactNet add licenses button.
		/// </summary>
		void OnXactNetAddLicensesClicked();
		/// <summary>
		/// Handles the click event of the XactNet return licenses button.
		/// </summary>
		void OnXactNetReturnLicensesClicked();
		/// <summary>
		/// Handles the click event of the report editor menu items.
		/// </summary>
		void OnReportEditorClicked();
		/// <summary>
		/// Handles the click event of the manage project tokens menu item.
		/// </summary>
		void OnTokensClicked();
		/// <summary>
		/// Called when user wants to do a data transfer.
		/// </summary>
		void OnDataTransfer();
		/// <summary>
		/// Called when user wants to do a data transfer with backup.
		/// </summary>
		void OnDataTransferBackup();
		/// <summary>
		/// Called when user wants to do a backup restore.
		/// </summary>
		void OnBackupRestore();
		/// <summary>
		/// Called when user wants to modify scheduler options.
		/// </summary>
		void OnSchedulerClicked();
		/// <summary>
		/// Recovers a project.
		/// </summary>
		void OnRecoverProject();
		/// <summary>
		/// Modifies the LI tags.
		/// </summary>
		void OnModifyLITags();
		/// <summary>
		/// Changes the password.
		/// </summary>
		void OnChangePassword();
		/// <summary>
		/// Modifies the signature.
		/// </summary>
		void OnModifySignature();
		/// <summary>
		/// Manages the user licenses.
		/// </summary>
		void OnManageUserLicenses();
		/// <summary>
		/// Ons the admin login.
		/// </summary>
		void OnAdminLogin();
		/// <summary>
		/// Does the reset of window positions.
		/// </summary>
		void OnResetWindowPositions();
		/// <summary>
		/// Uploads the estimates.
		/// </summary>
		void OnUploadEstimates();
		/// <summary>
		/// Onlines the support.
		/// </summary>
		void OnlineSupport();
		/// <summary>
		/// Onlines the training centers.
		/// </summary>
		/// <param name="onComplete">Callback</param>
		void OnlineTrainingCenter(Action onComplete);
		/// <summary>
		/// Occurs when a custom (developer added) help menu item is clicked.
		/// </summary>
		/// <param name="path">The path of the help file.</param>
		void OnCustomHelpMenuClicked(string path);
		/// <summary>
		/// Ons the feedback clicked.
		/// </summary>
		void OnFeedback();
		/// <summary>
		/// Called when the new features item is clicked.
		/// </summary>
		void OnNewFeaturesClick();
		/// <summary>
		/// Request PL sub-file(s) from the License Server and install them.
		/// </summary>
		void RequestPL();
		/// <summary>
		/// Resets the overrides.
		/// </summary>
		void ResetOverrides();
		/// <summary>
		/// Resets the overrides and reopen.
		/// </summary>
		void ResetOverridesAndReopen();
		/// <summary>
		/// Sets the avail flags in the status bar.
		/// </summary>
		void SetAvailFlags();
		/// <summary>
		/// Shows the help.
		/// </summary>
		void ShowHelp();
		/// <summary>
		/// Shows the activity calendar.
		/// </summary>
		void ShowActivityCalendar();
		/// <summary>
		/// Shows the activity daycard.
		/// </summary>
		void ShowActivityDaycard();
		/// <summary>
		/// Launches the Template Gallery from Jalterel.
		/// </summary>
		void SketchTemplateItemGalleryClick();
		/// <summary>
		/// Toggles the dashboard project preview.
		/// </summary>
		void ToggleDashProjectPreview();
		/// <summary>
		/// Toggles the visibility of the project preview.
		/// </summary>
		void ToggleProjectPreview();
		/// <summary>
		/// Displays or hides the status bar.
		/// </summary>
		void ToggleStatusBar();
		/// <summary>
		/// Toggles the xact net menu on the status bar.
		/// </summary>
		void ToggleXactNet();
		/// <summary>
		/// Xactnets the web.
		/// </summary>
		void XactNetWeb();
		/// <summary>
		/// Determines if the language on the status bar is the same as the one desired.
		/// </summary>
		/// <param name="code">The current language code.</param>
		bool LanguageClicked(string code);
		/// <summary>
		/// Called when the language menu is clicked.
		/// </summary>
		/// <param name="code">The language code.</param>
		void OnLanguageMenuClicked(string code);
		#endregion
	}
}
