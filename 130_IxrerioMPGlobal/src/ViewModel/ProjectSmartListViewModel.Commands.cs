/*
 * Sets up the project smart list view model: the constructor builds the data handler, creates
 * every command bound to its handler method, works out which menus and options are shown, and in
 * SelectProject mode fills the filter and context menus and restores the saved filter. The data
 * handler gets GetSelectedRows and RefreshSelectedRows as callbacks, so selection changes it makes
 * come back through RefreshSelectedRows and re-evaluate the commands and menu items. Two
 * asynchronous lookups started in the constructor finish later: one enables AddCommand and the
 * other sets the activity report visibility. Most properties raise OnChange so bound views update,
 * while the availability-based flags are read live on each access.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.ViewModel {
	public partial class ProjectSmartListViewModel : INotifyPropertyChanged, IDataSelectionProvider {
		#region Constructor
		/// <summary>
		/// Xm8State is assigned first because later steps, including the asynchronous callbacks and
		/// the visibility flags, read the property rather than the parameter. viewType defaults to
		/// SelectProject, which is the only mode that builds the menus below.
		/// </summary>
		public ProjectSmartListViewModel(IXm8State xm8State, ProjectSmartListViewType viewType = ProjectSmartListViewType.SelectProject) {
			Xm8State = xm8State;
			_profilesAllowingEagleView = new List<string>();
			_profilesAllowingGeoCodePictometry = new List<string>();
			SetupCaches();
			_isRemote = Xm8State.IsRemote;
			// The handler gets the selection through GetSelectedRows and reports changes through
			// RefreshSelectedRows, so the view model and handler share one selection. ViewType is
			// copied onto it from the constructor parameter.
			_projectSmartListDataHandler = new ProjectSmartListDataHandler(xm8State,GetSelectedRows,RefreshSelectedRows) { ViewType = viewType };
			SelectionMode = SelectionMode.Extended;
            DuplicateCommand = new RelayCommand(OnDuplicate);
            // AddCommand starts disabled and is enabled only when the profile lookup returns at
            // least one valid profile and DataTransferLimited is not available. For example, zero
            // profiles leaves it disabled, and two profiles with DataTransferLimited available
            // also leave it disabled.
            AddCommand = new RelayCommand(OnAdd) {IsEnabled = false};
			xm8State.CoreTables.GetValidProfilesAsync(profiles => AddCommand.IsEnabled = profiles.Count > 0 && !Xm8State.IsAvailable(AvailableEnum.DataTransferLimited));
			DeleteCommand = new RelayCommand(OnDelete);
			// Row activation and OpenCommand both route to OnOpen, so double-clicking a row and
			// the Open command go through the same handler.
			RowActivatedCommand = new RelayCommand<object>(OnOpen) {IsEnabled = true};
			ViewCommand = new RelayCommand(OnView) {IsEnabled = true};
			OpenCommand = new RelayCommand(OnOpen) {IsEnabled = true};
			EditCommand = new RelayCommand(ShowProjectInfo);
			OptionsCommand = new RelayCommand(OnOptions);
			MergeProjectsCommand = new RelayCommand(MergeProjects);
			RestorePreviousVersionCommand = new RelayCommand(RestorePreviousVersion);
			ExportProjectCommand = new RelayCommand(OnExportProject);
			PrintProjectCommand = new RelayCommand(PrintProject);
			PrintBlankWorkOrderCommand = new RelayCommand(PrintBlankWorkOrder);
			PrintNotesCommand = new RelayCommand(PrintNotes);
			ActivityReportCommand = new RelayCommand(ShowActivityReport);
			DataTransferCommand = new RelayCommand(DataTransfer);
			TransferProjToOnlineCommand = new RelayCommand(TransferToOnline);
			ResetQualityReviewCommand = new RelayCommand(ResetQRProject);
			MarkAsOpenedCommand = new RelayCommand(MarkProjectAsOpened);
			MarkAsUnopenedCommand = new RelayCommand(MarkProjectAsUnopened);
			OpenInXACommand = new RelayCommand(OnOpenInXA);
			BreakCheckedOutStatusCommand = new RelayCommand(BreakCheckedOutStatus);
			SendToPSACommand = new RelayCommand(SendToPsa);
			Save360AsEstimateCommand = new RelayCommand(Save360AsEstimate);
			// The refresh is tagged with the RefreshButton reason, so the list refresh can tell a
			// button press apart from other refresh causes.
			RefreshCommand = new RelayCommand(() => RefreshLocalList(RefreshPagedDataEventArgs.RefreshReason.RefreshButton));
			// _roofRequest is created before the two measurement commands that follow it.
			_roofRequest = new RoofMeasurementRequestAsync();

			// Each RoofMeasurementCommand pairs a request action with a function that decides
			// whether the request is allowed. Roof and property measurements use the same command
			// type with different delegates.
			RoofingMeasurementCommand = new RoofMeasurementCommand(DoRoofMeasurementRequest, DetermineRoofMeasurementAllowed);
			PropertyMeasurementCommand = new RoofMeasurementCommand(DoPropertyMeasurementRequest, DeterminePropertyMeasurementAllowed);  


			PrintListCommand = new RelayCommand(OnPrintSmartList);
			PrintPreviewListCommand = new RelayCommand(OnPrintSmartListPreview);
			ListToExcelCommand = new RelayCommand(OnSmartListToExcel);
			// The filter menu command is enabled from the start, unlike most commands here that
			// have no explicit IsEnabled.
			OpenProjectFilterSmartListCommand = new MenuRelayCommand(OnOpenProjectFilterSmartList) {IsEnabled = true};
			SelectProjectFilterCodeCommand = new RelayCommand<string>(ChooseProjectFilter);

			// PSA is shown only when the company has PSA available and IsXactContentsOnline is
			// false.
			ShowPSA = xm8State.IsAvailable(AvailableEnum.CompanyPSA) && !Xm8State.IsXactContentsOnline;
			// Both measurement flags are given one value: they are hidden when
			// IsXactContentsOnline is true.
			ShowRequestRoofMeasurements = ShowRequestPropertyMeasurements = !Xm8State.IsXactContentsOnline;

			// The third separator shows when either PSA or Is360Valuation is on. It is worked out
			// once here, so it does not follow later changes to those values unless it is set
			// again.
			ShowThirdSeparator = ShowPSA || Is360Valuation;
			ShowStreets = ProjectSmartListModel.AllowStreets(xm8State.CompanyType);
			ShowAtlas = ProjectSmartListModel.MappingTypeExists(2);
			OpenStreetsCommand = new RelayCommand(OpenStreetDialog);
			OpenAtlasUSACommand = new RelayCommand(OpenAtlasUSADialog);

			// drop and drag mechanism
			// - drop handling
			IfDropIsPossibleCommand = new RelayCommand<IfDropIsPossibleEventArgs>(IfDropIsPossible);
			// The drop commands cover three cases: checking whether a drop is possible, dropping
			// data, and dropping files. The two drag-over commands cover blank space and rows.
			DoDropCommand = new RelayCommand(DoDrop);
			DoDropFilesCommand = new RelayCommand<DoDropFilesEventArgs>(DoDropFiles);
			CreateValuationAssignmentCommand = new RelayCommand(CreateValuationAsgn);
			DraggingOverBlankAreaCommand = new RelayCommand(DraggingOverBlankArea);
			DraggingOverRowCommand = new RelayCommand<DragOverRowEventArgs>(DraggingOverRow);
			// - drag handling
			SetPayloadCommand = new RelayCommand<SetPayloadEventArgs>(SetPayload);

			// These four commands back options whose visibility comes from the DebugMode flags
			// exposed further down.
			DecryptProjectCommand = new RelayCommand(DecryptProject);
			EncryptProjectsCommand = new RelayCommand(EncryptProjects);
			RemovePaymentTrackerCommand = new RelayCommand(KillPT);
			ArchiveProjectsCommand = new RelayCommand(ArchiveProjects);
			CheckMapping();
			// In SelectProject mode the filter label starts at RS.FILTER, and each collection is
			// created before its Populate call fills it. In other modes FilterCodes and
			// ProjectContextMenuItems are not created here and remain null unless set from
			// outside.
			if (viewType == ProjectSmartListViewType.SelectProject) {
				SelectedFilterCode = RS.FILTER;
				FilterCodes = new ObservableCollection<ContextMenuController>();
				PopulateProjectFilterCodes();
				ProjectContextMenuItems = new ObservableCollection<ContextMenuController>();
				PopulateProjectContextMenuItems();
				RetrieveFilter();
			}
			else {
				ApplyViewRestrictions();
			}
			// The handler is added to the event of a shared singleton instance, so that instance
			// holds a reference to this view model for as long as the subscription stays in place.
			JalterelMessage.Instance().RefreshProjectSLEvent += RefreshProjectSLEvent;
			// The callback can arrive after the context menu was built, so it updates the existing
			// menu item if there is one and then re-evaluates all commands and buttons. Visibility
			// needs both a profile with ProjectActivityReport and IsXactContentsOnline being
			// false.
			Xm8State.AnyProfilesWithAvailableAsync(AvailableEnum.ProjectActivityReport, isAvailable => {
				ActivityReportVisible = isAvailable && !Xm8State.IsXactContentsOnline;
				if (_activityReportMenuItem != null) {
					_activityReportMenuItem.IsVisible = ActivityReportVisible;
				}
				EnableDisableContextMenuAndButtons();
			});
		}

		/// <summary>
		/// Runs whenever the selection changes: it raises the change notice, runs the optional SelectedRowsChanged
		/// action, reports the first selected row through SelectionChanged, then re-evaluates the commands and
		/// menu items.
		/// </summary>
		private void RefreshSelectedRows() {
			// The change notice is raised first so bound views see the new selection before the
			// callbacks and the command re-evaluation run.
			OnChange("SelectedRows");
			if (SelectedRowsChanged != null) {
				SysAction.RunAction(SelectedRowsChanged);
			}
			// SelectionChanged is reported only when at least one row is selected. It carries the
			// first row's name and profile code, so an empty selection raises no SelectionChanged.
			if (SelectedRows.Count > 0) {
				var projectRow = SelectedRows[0] as ProjectSLRow;
				if (SelectionChanged != null) {
					SysAction.RunAction(SelectionChanged, this, new ProjectSLSelectionChangedEventArgs(projectRow.Name, projectRow.ProfileCode, ""));
				}
			}
			// Command and menu state is always re-evaluated, even for an empty selection, so
			// commands that need a row can disable themselves.
			EnableDisableContextMenuAndButtons();
		}
		#endregion Constructor

		#region Properties
		#region Commands

		#region Edit
		public RelayCommand EditCommand { get; private set; }
		#endregion Edit
		#region View
		public RelayCommand ViewCommand { get; private set; }
		#endregion View
		#region Delete
		public RelayCommand DeleteCommand { get; private set; }
		#endregion Delete
		#region Options
		public RelayCommand OptionsCommand { get; private set; }
		#endregion Options
		#region MergeProjects
		public RelayCommand MergeProjectsCommand { get; private set; }
		#endregion MergeProjects  
		#region RestorePreviousVersion
		public RelayCommand RestorePreviousVersionCommand { get; private set; }
		#endregion RestorePreviousVersion
		#region ExportProject
		public RelayCommand ExportProjectCommand { get; private set; }
		#endregion ExportProject
		#region PrintProject
		public RelayCommand PrintProjectCommand { get; private set; }
		#endregion Print        
		#region PrintProject
		public RelayCommand PrintBlankWorkOrderCommand { get; private set; }
		#endregion Print
		#region PrintAssignmentNotes
		public RelayCommand PrintNotesCommand { get; private set; }
		#endregion Print        
		#region ShowActivityReport
		public RelayCommand ActivityReportCommand { get; private set; }
		#endregion ShowActivityReport
		#region DataTransferProject
		public RelayCommand DataTransferCommand { get; private set; }
		#endregion DataTransferProject
		#region TransferToOnline
		public RelayCommand TransferProjToOnlineCommand { get; private set; }
		#endregion TransferToOnline
		#region ResetQRProject
		public RelayCommand ResetQualityReviewCommand { get; private set; }
		#endregion ResetQRProject
		#region CreateValuationAssignment
		public RelayCommand CreateValuationAssignmentCommand { get; private set; }
		#endregion CreateValuationAssignment
		#region MarkProjectAsOpened
		public RelayCommand MarkAsOpenedCommand { get; private set; }
		#endregion MarkProjectAsOpened
		#region MarkProjectAsUnOpened
		public RelayCommand MarkAsUnopenedCommand { get; private set; }
		#endregion MarkProjectAsUnOpened
		#region OpenInXA
		public RelayCommand OpenInXACommand { get; private set; }
		#endregion OpenInXA
		#region BreackCheckedOutStatus
		public RelayCommand BreakCheckedOutStatusCommand { get; private set; }
		#endregion BreackCheckedOutStatus
		#region SendToPSA
		public RelayCommand SendToPSACommand { get; private set; }
		#endregion SendToPSA
		#region Save360AsEstimate
		public RelayCommand Save360AsEstimateCommand { get; private set; }
		#endregion Save360AsEstimate

		#region RoofMeasurement
		public RoofMeasurementCommand RoofingMeasurementCommand { get; private set; }
		#endregion

		#region PropertyMeasurement
		public RoofMeasurementCommand PropertyMeasurementCommand { get; private set; }
		#endregion

		#region Refresh
		public RelayCommand RefreshCommand { get; private set; }
		#endregion Refresh
		#region SmartListPrint
		public RelayCommand PrintListCommand { get; private set; }
		#endregion SmartListPrint
		#region SmartListPrintPreview
		public RelayCommand PrintPreviewListCommand { get; private set; }
		#endregion SmartListPrintPreview
		#region SmartListToExcel
		public RelayCommand ListToExcelCommand { get; private set; }
		#endregion ListToExcel
		#region FilterSmartList
		public RelayCommandBase OpenProjectFilterSmartListCommand { get; private set; }
		#endregion SmartListfilterSmartList
        #region FilterCode
		public RelayCommand<string> SelectProjectFilterCodeCommand { get; private set; }
		#endregion FilterCode



		#region OpenStreetsCommand
		public RelayCommand OpenStreetsCommand { get; private set; }
		#endregion OpenStreetsCommand
		#region OpenAtlasUSACommand
		public RelayCommand OpenAtlasUSACommand { get; private set; }
		#endregion OpenAtlasUSACommand
		#region SetPayloadCommand
		public RelayCommand<SetPayloadEventArgs> SetPayloadCommand {
			get;
			private set;
		}

		#endregion SetPayloadCommand       
		#region ifDropingIsPossible
		public RelayCommand<IfDropIsPossibleEventArgs> IfDropIsPossibleCommand {
			get;
			private set;
		}
		#endregion If_Droping_is_Possible
		#region DoDrop
		public RelayCommand DoDropCommand {
			get;
			private set;
		}
		#endregion Do_Drop
		#region DoDropFiles
		public RelayCommand<DoDropFilesEventArgs> DoDropFilesCommand {
			get;
			private set;
		}
		#endregion Do_Drop_Files
		#region Dragging Over Blank Area
		public RelayCommand DraggingOverBlankAreaCommand {
			get;
			private set;
		}
		#endregion Dragging Over Blank Area

		#region Dragging Over Row
		public RelayCommand<DragOverRowEventArgs> DraggingOverRowCommand {
			get;
			private set;
		}
		#endregion Dragging Over Row

		#region DecryptProjectCommand
		public RelayCommand DecryptProjectCommand { get; private set; }
		#endregion DecryptProjectCommand

		#region EncryptProjectsCommand
		public RelayCommand EncryptProjectsCommand { get; private set; }
		#endregion

		#region RemovePaymentTrackerCommand
		public RelayCommand RemovePaymentTrackerCommand { get; private set; }
		#endregion

		#region ArchiveProjectsCommand
		public RelayCommand ArchiveProjectsCommand { get; private set; }
		#endregion

		#endregion
		#region Other Props

		public IXm8State Xm8State { get; set; }
		public IPagedSmartListRow CurrentRow { get; private set; }

		/// <summary>
		/// Returns null when there is no EstimateManager. Otherwise it reads the delegates from the
		/// manager's XnetConnectResults.
		/// </summary>
		private XfrDelegates XfrDelegates {
			get {
				if (ControlCenterSingleton.Instance.EstimateManager == null) {
					return null;
				}
				return ControlCenterSingleton.Instance.EstimateManager.XnetConnectResults.XfrDelegates;
			}
		}
        /// <summary>
        /// Each read calls the remote function again; nothing is cached. It returns null when no
        /// remote function is set, or, after showing the result message, when the call reports
        /// failure. On success the state comes from the params object that the call filled in.
        /// </summary>
        private IXm8State RemoteXm8State {
            get {
                if (XfrDelegates == null || XfrDelegates.RemoteXm8StateFunction == null) {
                    return null; //Not a remote connection
                }
                var resultString = string.Empty;
                var remoteXm8StateParams = new RemoteXm8StateParams(Xm8State.UserCode, Xm8State.ProfileCode, XfrDelegates.DynamicProgressDelegates);
                if (!XfrDelegates.RemoteXm8StateFunction(remoteXm8StateParams, out resultString)) {
                    DisplayInfoMessage(resultString);
                    return null;
                }
                return remoteXm8StateParams.RemoteXm8State;
            }
        }

		public bool ShowThirdSeparator {
			get {
				return _showThirdSeparator;
			}
			set {
				_showThirdSeparator = value;
				OnChange("ShowThirdSeparator");
			}
		}

		/// <summary>
		/// The next three flags come straight from DebugMode and raise no change notices.
		/// </summary>
		public bool EncryptDecryptVisible {
			get {
				return DebugMode.DecryptOption;
			}
		}

		public bool RemovePaymentTrackerVisible {
			get {
				return DebugMode.RemovePaymentTracker;
			}
		}

		public bool ArchiveEstimateVisible {
			get { return DebugMode.ArchiveEstimate; }
		}

		public bool ShowRequestRoofMeasurements {
			get { return _showRequestRoofMeasurements; }
			private set {
				_showRequestRoofMeasurements = value;
				OnChange("ShowRequestRoofMeasurements");
			}
		}

		public bool ShowRequestPropertyMeasurements {
			get { return false; }
			private set {
				_showRequestPropertyMeasurements = value;
				OnChange("ShowRequestPropertyMeasurements");
			}
		}

		/// <summary>
		/// This flag and IsNotLimitedAccess query Xm8State on every read and raise no change
		/// notice, so bindings see new values only when they re-read them.
		/// </summary>
		public bool DataTransferVisible {
			get {
				return Xm8State.IsAvailable(AvailableEnum.DataTransfer);
			}
		}
		public bool IsNotLimitedAccess {
			get {
				return !Xm8State.IsAvailable(AvailableEnum.DataTransferLimited);
			}
		}
		public bool ShowStreets { get; private set; }
		public bool ShowAtlas { get; private set; }


		public bool ShowPSA { get; private set; }

		/// <summary>
		/// True when at least one selected row is unopened. With a mixed selection, such as one
		/// opened and one unopened row, both this and MarkAsUnOpenedVisible are true, so both menu
		/// options show.
		/// </summary>
		public bool MarkAsOpenedVisible {
			get {
				return SelectedRows.Cast<ProjectSLRow>().Any(row => row.IsUnOpened);
			}
		}

		public bool MarkAsUnOpenedVisible {
			get {
				return SelectedRows.Cast<ProjectSLRow>().Any(row => !row.IsUnOpened);
			}
		}

		public bool IsBusy {
			get { return _isBusy; }
			set {
				_isBusy = value;
				OnChange("IsBusy");
			}
		}

		public bool ExcelExists { get { return ExcelUtils.ExcelExists; } }

		public string ClientName {
			// Returns the GLOBAL_INSURED label when ProjectInsured is not available, and the
			// GLOBAL_CLIENT label otherwise.
			get { return !Xm8State.IsAvailable(AvailableEnum.ProjectInsured) ? RS.GLOBAL_INSURED : RS.GLOBAL_CLIENT; }
		}

		public bool ShowAddrMapMSOption {
			// The option is hidden for the ePLDocsOnline build product and for Carrier companies.
			get { return BuildType.Product != BuildProductEnum.ePLDocsOnline && Xm8State.CompanyType != CompanyTypeEnum.Carrier; }
		}

		/// <summary>
		/// Only replacing the whole collection goes through this setter and triggers
		/// RefreshSelectedRows. Adding to or removing from the existing collection does not.
		/// </summary>
		public ObservableCollection<IPagedSmartListRow> SelectedRows {
			get { return _selectedRows; }
			set {
				_selectedRows = value;
				RefreshSelectedRows();
			}
		}

		public IPagedSmartListDataHandler DataHandler { get { return _projectSmartListDataHandler; } }
		#endregion Other Props        

		#region Measurement Membership Controlled Properties

		/// <summary>
		/// The setter also pushes the value onto the context menu item once that item exists.
		/// Before the menu is built, only the property changes.
		/// </summary>
		public bool RoofMeasurementEnabled {
			get { return _roofMeasurementEnabled; }
			set {
				_roofMeasurementEnabled = value;
				OnChange("RoofMeasurementEnabled");
				if (_roofMeasurementsMenuItemOptions != null) {
					_roofMeasurementsMenuItemOptions.IsEnabled = RoofMeasurementEnabled;
				}
			}
		}

		/// <summary>
		/// Mirrors RoofMeasurementEnabled for the property measurement menu item.
		/// </summary>
		public bool PropertyMeasurementEnabled {
			get { return _propertyMeasurementEnabled; }
			set {
				_propertyMeasurementEnabled = value;
				OnChange("PropertyMeasurementEnabled");
				if (_propertyMeasurementsMenuItemOptions != null) {
					_propertyMeasurementsMenuItemOptions.IsEnabled = PropertyMeasurementEnabled;
				}
			}
		}

		#endregion Measurement Membership Controlled Properties

		#region Project Context Menu
		public ObservableCollection<ContextMenuController> ProjectContextMenuItems { get; set; }
		#endregion
		#region Project Filter Menu
		public ObservableCollection<ContextMenuController> FilterCodes { get; set; }
		/// <summary>
		/// Set to RS.FILTER in the constructor in SelectProject mode and changed later as filters
		/// are chosen.
		/// </summary>
		public string SelectedFilterCode {
			get { return _selectedFilterCode; }
			set {
				_selectedFilterCode = value;
				OnChange("SelectedFilterCode");
			}
		}
		#endregion Project Filter Menu
		#region Selected Row properties (used for measurement stuff an sending projects to XV

		/// <summary>
		/// Returns the first selected row as a ProjectSLRow. It returns null when SelectedRows is
		/// null or empty, or when the first row is not a ProjectSLRow.
		/// </summary>
		public IPagedSmartListRow CurrentItem {
			get {
				if (SelectedRows != null && SelectedRows.Count > 0) {
					return SelectedRows[0] as ProjectSLRow;
				}
				return null;
			}
		}
		#endregion

		#endregion
		#region Payload properties

		/// <summary>
		/// Holds the drag data given through SetPayloadCommand and raises a change notice so the
		/// view can start the drag with it.
		/// </summary>
		public object Payload {
			get {
				return _payload;
			}
			set {
				_payload = value;
				OnChange("Payload");
			}
		}

		/// <summary>
		/// Holds the dropped file data and raises a change notice whenever it is replaced.
		/// </summary>
		public object DataFiles {
			get {
				return _dataFiles;
			}
			set {
				_dataFiles = value;
				OnChange("DataFiles");
			}
		}

		#endregion
		#region Drop properties & member variables

		/// <summary>
		/// Bound to the view so it can show whether the current drag target accepts a drop.
		/// </summary>
		public bool IsDroppingPossible {
			get {
				return _isDroppingPossible;
			}
			set {
				_isDroppingPossible = value;
				OnChange("IsDroppingPossible");
			}
		}

		/// <summary>
		/// Both lists start empty and collect, by name, the profiles with a bad PSA path and the
		/// projects that failed to be sent to PSA.
		/// </summary>
		private List<string> _psaBadPathProfiles = new List<string>();
		private List<string> _psaFailedProjects = new List<string>();

		#endregion
		#region Drag properties & member variables

		/// <summary>
		/// Text describing the current drag action, raised as a change so the drag feedback
		/// updates.
		/// </summary>
		public string DragActionContent {
			get {
				return _dragActionContent;
			}
			set {
				_dragActionContent = value;
				OnChange("DragActionContent");
			}
		}
		#endregion
		#region Member variables & Properties (decouple drag and drop)

		/// <summary>
		/// The constructor sets this to Extended so several rows can be selected, which the
		/// multi-project commands such as merge and archive work on.
		/// </summary>
		public SelectionMode SelectionMode {
			get {
				return _selectionMode;
			}
			set {
				_selectionMode = value;
				OnChange("SelectionMode");
			}
		}
		#endregion
	}
}
