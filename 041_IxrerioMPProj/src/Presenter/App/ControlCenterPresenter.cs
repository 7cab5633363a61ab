/*
 * Drives a control-center screen that has four tabs (dashboard, preferences, document modules and
 * contact manager) and a right-hand menu for data transfer and assignment import. Construction
 * builds both menu lists and the dashboard presenter. A tab click sets CurrentSection, which saves
 * preferences when leaving that section and raises SectionChangedEvent before storing the new
 * value; the click then moves the tab highlight. The preferences presenter and contact-manager
 * view model are created on first read, while the document-modules presenter is built
 * asynchronously after two profile-availability queries and reused afterwards. CleanUp forwards to
 * the child presenters and then raises CleanUpEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.MP.Proj.Model.App;
using Core.Sys;
using Core.Data;
using System.Windows.Media;
using System.Windows;
using Core.Interface.ITables;
using Ixrerio.MP.Proj.Presenter.DataTransfer;
using Ixrerio.Data.Res;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.MP.Proj.Presenter.Preferences;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.Busi.DataTransfer.Services;
using Ixrerio.MP.DataTransfer.Model;
using Ixrerio.MP.XactNet.ViewModels;
using Ixrerio.Busi;
using Core.Busi;

namespace Ixrerio.MP.Proj.Presenter.App
{
	public class ControlCenterPresenter : Presenter<ControlCenterModel>
	{
		/// <summary>
		/// DrawSelectedTab assigns these shared brushes to tab headers, so only the selected tab
		/// carries the blue border.
		/// </summary>
		readonly System.Windows.Media.Brush _transparentBorderBrush = new SolidColorBrush(Colors.Transparent);
		readonly System.Windows.Media.Brush _selectedBorderBrush = new SolidColorBrush(Colors.Blue);
                
        #region Events
        /// <summary>
        /// CurrentSection starts as Dashboard, because _currentSection is never assigned before use
        /// and Dashboard is the enum's default value of 0.
        /// </summary>
        public enum ControlCenterSection
        {
            Dashboard,
            Preferences,
            DocumentModules,
            ContactManager,
            // Named by 107 (Ixrerio.App.Helper's JalterelView: no section after leaving preferences), which no version of the enum held; added at the end, no number moved.
            None
        }
        /// <summary>
        /// Receives the old and new section. The CurrentSection setter raises it before storing the
        /// new value, so a handler that reads CurrentSection still sees the old section.
        /// </summary>
        public delegate void CurrentSectionChangedDelegate(ControlCenterSection previousSection, ControlCenterSection newSection);
        public event CurrentSectionChangedDelegate SectionChangedEvent;
        /// <summary>
        /// Raised only by SetCurrentSection, so the page can report or apply the section it
        /// considers active.
        /// </summary>
        public event VoidDelegate GetSectionActivatedEvent;
		/// <summary>
		/// Raised last in CleanUp, after the dashboard presenter and any preferences presenter have
		/// been cleaned up.
		/// </summary>
		public event VoidDelegate CleanUpEvent;
        #endregion
        #region Private Variables
        /// <summary>
        /// Tab items in display order. DrawSelectedTab walks this list to reset every header before
        /// marking one.
        /// </summary>
        private List<ContextMenuController> _ccMenu;
		private ContextMenuController _dashboardMenu;
		private ContextMenuController _preferencesMenu;
		private ContextMenuController _documentModulesMenu;
		private ContextMenuController _contactManagerMenu;
		/// <summary>
		/// Right-hand menu that holds the data-transfer and assignment-import items, kept apart
		/// from the tab list so DrawSelectedTab never restyles them.
		/// </summary>
		private List<ContextMenuController> _rhsMenu;
		private ContextMenuController _dataTransferMenu;
        private ContextMenuController _importAsgnMenu;
        private DashboardModel _dashboardModel;
        private ControlCenterSection _currentSection;
		/// <summary>
		/// Maps a profile code to its translated profile name. It is null until the first
		/// LoadProfileCodesToNamesMap call and is then refilled in place rather than replaced.
		/// </summary>
		private Dictionary<string, string> _profileFilterAndLookup;

        /// <summary>
        /// Backing field for PreferencesPresenter. It stays null until that property is read, which
        /// lets LeaveAndSavePreferencesIfInitializedAsync and CleanUp skip preferences that were
        /// never opened.
        /// </summary>
        DesktopPreferenceDialogPresenter _preferencesPresenter;
		private Ixrerio.MP.Contact.ViewModel.ContactManagerPagedSlViewModel _contactManagerPagedViewModel;
        #endregion

        public ControlCenterPresenter(ControlCenterModel model)
            : base(model)
        {
            Init();
        }

        public override void Initialized()
        {			
        }
		public void UpdateMailBoxCounts()
		{
			if (this.DashboardPresenter != null)
			{
				this.DashboardPresenter.UpdateMailBoxCounts();	
			}
		}

		#region Private Methods
        /// <summary>
        /// Order matters: InitMenus ends with DrawSelectedTab, which walks _ccMenu, so every tab
        /// must already be in the list. InitRHSMenu and InitInnerControls only read _model.
        /// </summary>
        private void Init()
        {
            InitMenus();
			InitRHSMenu();
            InitInnerControls();
        }
        /// <summary>
        /// Each key matches the name of the field that holds its menu item and is passed to that
        /// item's ContextMenuController.
        /// </summary>
        private static string DASHBORAD_MENU = "_dashboardMenu";
        private static string PREFERENCES_MENU = "_preferencesMenu";
        private static string DOCUMENT_MODULE_MENU = "_documentModulesMenu";
        private static string CONTACT_MANAGER_MENU = "_contactManagerMenu";
		private static string DATA_TRANSFER_MENU = "_dataTransferMenu";
        private static string IMPORT_ASGN_MENU = "_importAsgnMenu";
		private void InitMenus()
		{
		    _ccMenu = new List<ContextMenuController>();

		    _dashboardMenu = new ContextMenuController(DASHBORAD_MENU, RS.DASHBOARD, OnDashboardClicked);
		    _ccMenu.Add(_dashboardMenu);
			
		    _preferencesMenu = new ContextMenuController(PREFERENCES_MENU, RS.PREFERENCES, OnPreferencesClicked);
		    _ccMenu.Add(_preferencesMenu);

		    _documentModulesMenu = new ContextMenuController(DOCUMENT_MODULE_MENU, RS.DOCUMENT_MODULES,
		                                                     OnDocumentModulesClicked);
		    _ccMenu.Add(_documentModulesMenu);
			
		    _contactManagerMenu = new ContextMenuController(CONTACT_MANAGER_MENU, RS.CONTACT_MANAGER,
		                                                    OnContactManagerClicked);
		    _ccMenu.Add(_contactManagerMenu);

		    // Highlights the dashboard tab at startup to match the default CurrentSection of
		    // Dashboard.
		    DrawSelectedTab(_dashboardMenu);
		}

		private void InitRHSMenu()
		{
		    _rhsMenu = new List<ContextMenuController>();
		    _dataTransferMenu = new ContextMenuController(DATA_TRANSFER_MENU, RS.DATA_TRANS_DATA_TRANSFER,
		                                                  OnDataTransfer);
		    _rhsMenu.Add(_dataTransferMenu);

            // The import item is shown only when the state reports REGISTER_ASSIGNMENT as
            // available. This is checked once at construction, so a later change in availability
            // does not update the item.
            _importAsgnMenu = new ContextMenuController(IMPORT_ASGN_MENU, RS.IMPORT_ASGN,
                                                        OnImportAssignment)
                                  {
                                      IsVisible =
                                          _model.Xm8State.IsAvailable(AvailableEnum.REGISTER_ASSIGNMENT)
                                  };
            _rhsMenu.Add(_importAsgnMenu);
		}

        private void InitInnerControls()
        {
            _dashboardModel = new DashboardModel(_model.Xm8State, _model.Xm8Layout, _model.UIDoc);
            DashboardPresenter = new DashboardPresenter(_dashboardModel);
        }

        /// <summary>
        /// Builds the map on the first call, or rebuilds it when forceReload is true; otherwise it
        /// leaves the existing map untouched. For a duplicate code the first record wins: records
        /// ("P1", "Alpha") then ("P1", "Beta") leave P1 mapped to the translation of Alpha.
        /// </summary>
        private void LoadProfileCodesToNamesMap(bool forceReload) 
		{
            // The valid profile records are fetched on every call, even when the existing map is
            // kept.
            var validProfiles = _model.Xm8State.CoreTables.GetValidProfileRecs();

            if(_profileFilterAndLookup == null || forceReload)
			{
				if(_profileFilterAndLookup == null)
				{
					_profileFilterAndLookup = new Dictionary<string, string>();
				}
				else
				{
					_profileFilterAndLookup.Clear();
				}
            	foreach(var p in validProfiles)
				{
                    var prof = p.Profile;
                if (!_profileFilterAndLookup.ContainsKey(prof.Code))
                {
                    _profileFilterAndLookup.Add(prof.Code, 
                        Language.GetTranslatedProfileName(prof.Name));
                }
				}
			}

		}
		#endregion


		#region IMP
		
		public IEnumerable<ContextMenuController> CcMenu
		{
			get
			{
				return _ccMenu;
			}
		}
		
		public IEnumerable<ContextMenuController> RHSMenu
		{
			get
			{
			    return _rhsMenu;
			}
		}
		
		#region Conditional Collapsible Controls
		public ControlCenterSection CurrentSection
		{
            get
			{
				return _currentSection;
			}
            set
			{
                // The save runs while _currentSection still holds the old value, so it fires only
                // when leaving Preferences. An assignment of the same value skips the save and the
                // event but still raises OnChange.
                if (_currentSection != value)
			    {
                    // currently only preference needs saving
                    SaveIfCurrentIsPreferences();
                    if (SectionChangedEvent != null)
			        {
			            SectionChangedEvent(_currentSection, value);
			        }
			    }
                // The value is stored only after SectionChangedEvent handlers have run.
                _currentSection = value;
                OnChange("CurrentSection");
			}
		}
	    /// <summary>
	    /// Invoked when a tab changes - saves the preferences if the
	    /// preferences presenter has been created.
	    /// </summary>
        public void LeaveAndSavePreferencesIfInitializedAsync(Action onComplete)
        {
            // When preferences were never opened, nothing is saved and onComplete is not invoked.
            if (_preferencesPresenter != null)
            {
                _preferencesPresenter.LeaveAndSaveAsync(onComplete);
            }			
        }

		#endregion
		
		#region Child Presenters
        /// <summary>
        /// Created once during construction, so CleanUp, SaveLayout and ResetDashboard call it
        /// without a null check.
        /// </summary>
        public DashboardPresenter DashboardPresenter { get; private set; }
	
		/// <summary>
		/// Stays null until GetDocumentModulesDataContextAsync finishes both availability queries;
		/// Refresh and that method check for null.
		/// </summary>
		public DocumentModulesControlPresenter DocumentModulesPresenter { get; private set; }

	    [NotNull]
		public DesktopPreferenceDialogPresenter PreferencesPresenter
	    {
	        get
	        {
	            // The first read builds a LocalPreferenceService over the current state and gives
	            // the model its load-all and save-defaults methods; later reads return the same
	            // presenter.
	            if (_preferencesPresenter == null)
	            {
	                var localPrefService = new LocalPreferenceService(_model.Xm8State);
	                var preferencesModel = new DesktopPreferenceDialogModel(false,
	                                                                        localPrefService.LoadAllPreferences,
	                                                                        localPrefService.SavePrefDefaults,
	                                                                        null, _model.Xm8State, _model.UIDoc);
	                _preferencesPresenter = new DesktopPreferenceDialogPresenter(preferencesModel);
	            }
	            return _preferencesPresenter;
	        }
	    }

		[NotNull]
        public Ixrerio.MP.Contact.ViewModel.ContactManagerPagedSlViewModel ContactManagerPagedViewModel
		{
			get
			{
				// Created on the first read with the current state; later reads reuse the same
				// view model.
				if (_contactManagerPagedViewModel == null)
				{
					_contactManagerPagedViewModel = new Ixrerio.MP.Contact.ViewModel.ContactManagerPagedSlViewModel(_model.Xm8State, false);
				}
				return _contactManagerPagedViewModel;
			}
		}

		private void OnImportAssignment()
        {
            XnetCommunicationViewModel model =
                ControlCenterSingleton.Instance.XnetCommunication as XnetCommunicationViewModel;
            // Does nothing when the singleton's XnetCommunication is not an
            // XnetCommunicationViewModel.
            if (model != null)
            {
                model.ProcessAssignment();
            }
        }
		#endregion
		#region Other Events
		
		private void OnDataTransfer()
        {
            // Passes an empty completion callback, so nothing runs here after the transfer
            // finishes.
            ControlCenterSingleton.Instance.XnetCommunication.DataTransfer(() => { });
		    
		}

		private void OnDocumentModulesClicked()
		{
			// Every tab handler sets the section first, which may save preferences and raise
			// SectionChangedEvent, and then moves the highlight.
			CurrentSection = ControlCenterSection.DocumentModules;
		    DrawSelectedTab(_documentModulesMenu);
		}
		
		private void OnContactManagerClicked()
		{
			CurrentSection = ControlCenterSection.ContactManager;
		    DrawSelectedTab(_contactManagerMenu);
		}

        private void OnDashboardClicked()
        {
		    CurrentSection = ControlCenterSection.Dashboard;
			DrawSelectedTab(_dashboardMenu);
        }

		private void OnPreferencesClicked()
		{
            CurrentSection = ControlCenterSection.Preferences;
			DrawSelectedTab(_preferencesMenu);
		}

        /// <summary>
        /// Resets every tab in _ccMenu to a transparent border and normal weight, then gives only
        /// selectedMenuItem the blue border and bold weight.
        /// </summary>
        private void DrawSelectedTab([NotNull] ContextMenuController selectedMenuItem)
        {
            foreach (ContextMenuController menuItem in _ccMenu)
            {
                menuItem.HeaderBorderBrush = _transparentBorderBrush;
                menuItem.HeaderFontWeight = FontWeights.Normal;
            }
            selectedMenuItem.HeaderBorderBrush = _selectedBorderBrush;
            selectedMenuItem.HeaderFontWeight = FontWeights.Bold;
        }
		#endregion
        #region Handlers from the page
        /// <summary>
        /// Only raises GetSectionActivatedEvent; it does not change CurrentSection itself.
        /// </summary>
        internal void SetCurrentSection()
        {
            if (GetSectionActivatedEvent != null)
            {
                GetSectionActivatedEvent();
            }
        }
        #endregion
		internal void CleanUp()
		{
			// The dashboard presenter is cleaned first, then the preferences presenter only if it
			// was created, then outside subscribers.
			DashboardPresenter.CleanUp();
			if (_preferencesPresenter != null)
			{
				_preferencesPresenter.CleanUp();
			}
			if (CleanUpEvent != null)
			{
				CleanUpEvent();
			}
		}
		internal void SaveLayout()
		{
			DashboardPresenter.SaveLayout();
		}
		
		internal void ResetDashboard()
		{
			DashboardPresenter.ResetDashboard();
		}
		
		internal void Refresh()
		{
			// A no-op until the document-modules presenter has been built; after that it refreshes
			// with the DataChanged reason.
			if (DocumentModulesPresenter != null)
			{
				DocumentModulesPresenter.Refresh(RefreshPagedDataEventArgs.RefreshReason.DataChanged);
			}
		}
		
		internal void SaveIfCurrentIsPreferences()
		{
			if (_currentSection == ControlCenterSection.Preferences)
			{
				// Reading PreferencesPresenter here creates the presenter if needed. The save is
				// started without waiting and has an empty completion callback.
				PreferencesPresenter.LeaveAndSaveAsync(delegate { });
			}
		}
		

		/// <summary>
		/// Get the DataContext for the Control that you want to display.
		/// This method is used with CC framework to initialize the control correctly.
		/// </summary>
		public void GetDocumentModulesDataContextAsync([NotNull]Action<DocumentModulesControlPresenter> onComplete)
		{
			if (DocumentModulesPresenter != null)
			{
				// After the first build, every call returns the cached presenter through
				// onComplete.
				onComplete.RunAction(DocumentModulesPresenter);
			}
			else
			{
				// Loads without forcing a reload, so a map that already exists is kept as it is.
				LoadProfileCodesToNamesMap(false);
				// Two queries run in sequence: profiles allowed EXPORT_COMPANY_HEADER go into a
				// set, then EXPORT_MOS profiles are passed as received. The presenter is created
				// and onComplete is run only inside the inner callback.
				_model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.EXPORT_COMPANY_HEADER, account =>
				{
					var chProfiles = new HashSet<string>(account);
					_model.Xm8State.GetProfilesWithAvailableAsync(AvailableEnum.EXPORT_MOS, account2 =>
					{
						var dataModel = new DocumentModulesControlModel(_model.Xm8State, _profileFilterAndLookup,
						                                                chProfiles,
						                                                account2);
						DocumentModulesPresenter = new DocumentModulesControlPresenter(dataModel);
						onComplete.RunAction(DocumentModulesPresenter);
					});
				});
			}
		}
		#endregion
	
	}

}
