/*
 * Shared dialog and message types: button and result enums, the message box id list, and small
 * interfaces through which views, presenters and windows work with each other without knowing each
 * other's classes. ShowMessageDelegate has the same four parameters as the ShowMessage event in
 * ViewModelBase, so a method matching one can be attached to the other.
 */
namespace Core.Sys.Windows
{
    /// <summary>
    /// Values are explicit, so reordering the members does not change them; None is 0, the value of
    /// an unset field.
    /// </summary>
    public enum DefaultButton
    {
        None = 0,
        Button1 = 1,
        Button2 = 2,
        Button3 = 3,
    }

    public interface IControlWindowClosing
    {
        bool? DialogResult { get; set; }
        event System.Action WindowClosing;
        void CloseWindow();
    }

    public interface IDataSelectionProvider
    {
        System.Collections.Generic.IEnumerable<object> GetSelectedItems();
    }

    public interface IInspectionPresenter : IPresenter, System.ComponentModel.INotifyPropertyChanged
    {
        bool SaveData();
        bool ReloadData();
    }

    public interface IInspectionView
    {
        bool SetFocus(object arg);
    }

    public interface IInspectionViolation
    {
        event System.Action UpdateViolationStatus;
    }

    /// <summary>
    /// Only value types can be supplied as T.
    /// </summary>
    public interface ITypeProvider<out T> where T : struct
    {
        T Type { get; }
    }
    
    /// <summary>
    /// The presenter must be a Presenter over the same model type M, so a view cannot be paired
    /// with a presenter for another model; IViewDialog below has the same shape.
    /// </summary>
    public interface IViewControl<P, M>
        where P : Presenter<M> 
        where M : IModel
    {
        void Initialize(P presenter);
    }

    public interface IViewDialog<P, M> 
        where P : Presenter<M>
        where M : IModel
    {
        void Initialize(P presenter);
    }
	
	public delegate void ShowMessageDelegate(MessageType type, string message, MessageBoxInfo info, MessageBoxAutoId autoId);

    //do NOT change the order of these enumerations. Older versions of Jalterel stored these as ordinal values.
    #region Enumerations

    public enum MessageBoxAutoId
    {
        /// <summary>
        /// Values are the implicit positions counting from 0: this first member is 0 and
        /// Login_LoginView_MissingWritePermissions is 49, so the two appended members are 50 and
        /// 51. Moving or inserting a member would shift every later value.
        /// </summary>
        Jalterel,
        Login_LoginView_SkipDataUploadQuestion,
        Login_LoginView_SyncFailedDueToLostConnection,
        Login_LoginView_SyncFailedEstimatesBackedUp,
        Login_LoginView_CurrentInstanceUnavailable,
        Login_LoginView_VersionNotAvailableOnProd,
        ControlCenter_CloudProjectsView_BreakCheckoutStatusQuestion,
        ControlCenter_CloudProjectsView_CheckoutProjectError,
        ControlCenter_CloudProjectsView_ErrorBreakingLock,
        ControlCenter_CloudProjectsView_ErrorBreakingLockOffline,
        ControlCenter_CloudProjectsView_InsufficientPrivilegesCheckOut,
        ControlCenter_CloudProjectsView_InsufficientPrivilegesDelete,
        ControlCenter_CloudProjectsView_ProjectNotCheckedOut,
        ControlCenter_CloudProjectsView_QueueOfflineError,
        ControlCenter_CloudProjectsView_SyncProjectWithCloudBeforeDownload,
        ControlCenter_LocalProjectsView_CannotOpenProjectUnsyncProfile,
        ControlCenter_LocalProjectsView_EstimatesCantBeMergedLaborDifferent,
        ControlCenter_LocalProjectsView_EstimateOpenCantDuplicate,
        ControlCenter_LocalProjectsView_FemaEstimateMergeError,
        ControlCenter_LocalProjectsView_ForceDeleteQuestionNoUndo,
        ControlCenter_LocalProjectsView_InsufficientPrivilegesCreateEstimate,
        ControlCenter_LocalProjectsView_InsufficientPrivilegesDelete,
        ControlCenter_LocalProjectsView_InsufficientPrivilegesDuplicateEstimate,
        ControlCenter_LocalProjectsView_InsufficientPrivilegesViewEstimate,
        ControlCenter_LocalProjectsView_MergeOnlyEstimatesList,
        ControlCenter_LocalProjectsView_MergeOnlyEstimatesSameType,
        ControlCenter_LocalProjectsView_NeedValuationsEnabled,
        ControlCenter_LocalProjectsView_NoInternet,
        ControlCenter_LocalProjectsView_OwnershipChangedSaveAsNewQuestion,
        ControlCenter_LocalProjectsView_QueueError,
        ControlCenter_LocalProjectsView_UnableToChangeProfile,
        ControlCenter_LocalProjectsView_ProviderNotAvailable,
        ControlCenter_LocalProjectsView_WarningDeleteProjects,
        ControlCenter_LocalProjectsView_VelmeRoError,
        ControlCenter_GeneralPreferencesView_ResetDebugModeFailureMsg,
        ControlCenter_GeneralPreferencesView_ResetOverridesFailureMsg,
        ControlCenter_GeneralPreferencesView_DebugDllNotFound,
        ControlCenter_HelpLandingPageView_HelpDownloadFailed,
        ControlCenter_MainJalterelWindow_AttemptRestoreBackups,
        ControlCenter_MainJalterelWindow_FailedRestoreBackups,
        ControlCenter_MainJalterelWindow_RestoreTimedBackups,
        ControlCenter_RegisterVelmeroAddress_Failure,
        ControlCenter_SideBarControlView_PrivelagesErrorOnMessageHub,
        ControlCenter_ToolsView_DeleteTemplatesConfirmation,
        ControlCenter_UserButton_ControlCenterMustBeClosed,
        ControlCenter_NewProject_ECSMissingInfo,
        Login_SyncProgress_RetrySyncingPrompt,
        Print_PrintFormView_BadPdf,
        Request_Data_Results,
        Login_LoginView_MissingWritePermissions,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        NeedToAutoFillRequiredInfo,
        // Named by 149's SketchValbenixItemsActionView, which no version of the enum held; added at the end.
        Yes,
    }

    /// <summary>
    /// Implicit values run from Info at 0 to Custom at 8.
    /// </summary>
    public enum MessageType
    {
        Info,
        Warning,
        Error,
        YesNo,
        YesNoCancel,
        OkCancel,
        RetryCancel,
        AbortRetryIgnore,
        Custom
    }

    /// <summary>
    /// Implicit values run from Ok at 0 to Button3Clicked at 9; Button1Clicked to Button3Clicked
    /// are 7 to 9, not the 1 to 3 of DefaultButton, so the two enums cannot be converted into each
    /// other by casting.
    /// </summary>
    public enum Result
    {
        Ok,
        Yes,
        No,
        Cancel,
        Retry,
        Ignore,
        Abort,
        Button1Clicked,
        Button2Clicked,
        Button3Clicked
    }
	#endregion
}
