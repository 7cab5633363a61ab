/*
 * Backs a dialog where the user sends a pack-out import either to a new project (a typed name plus
 * a chosen profile) or to an existing estimate picked from a searchable list. The constructor
 * wires the OK and Cancel commands and sets the starting mode from canCreateNewEstimate. It also
 * seeds the search filter with the claim number, starts an asynchronous load of estimate items
 * into Projects, and builds a profile list sorted by display name. OnOk collects the profile code
 * and project name for the active mode and passes them to the host through OnAcceptAndShouldClose.
 * The string the host passes back decides whether the window refreshes and closes or shows a
 * message.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Ixrerio.Interface.ITables;
using Core.Sys;
using System.Windows.Input;
using Ixrerio.Data;
using Ixrerio.Busi;

namespace Ixrerio.MP.Global.ViewModel
{
    /// <summary>
    /// View model for the packout import dialog
    /// </summary>
    public class PackOutImportViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The host assigns these delegates, so the view model never touches the window directly.
        /// CloseWindowEvent is invoked by Cancel and after a successful accept.
        /// </summary>
        public Action                               CloseWindowEvent;
        public Action<bool>                         WindowClosed;
        /// <summary>
        /// OnOk calls this with the profile code, the project name and a callback. Through that
        /// callback the host reports null for success, non-empty text for a message to show, or an
        /// empty string, which only clears IsBusy.
        /// </summary>
        public Action<String,String,Action<String>> OnAcceptAndShouldClose;
        public Action<String>                       ShowMessageBox;
        public Action<String, Action<System.IO.Stream>> OpenSaveDialog;

        private String _insuredName;
        private String _claimNumber;
        public String InsuredName
        {
            get
            {
                // Placeholder text replaces an empty value, so the bound label is never blank.
                // InsuredNameFontStyle tests the backing field, not this property.
                if (!String.IsNullOrEmpty(_insuredName))
                    return _insuredName;
                else
                    return "No Insured Name Found";  
            }
            set
            {
                _insuredName = value;  OnChanged("InsuredName");
            }
        }
        public String ClaimNumber
        {
            get
            {
                if (!String.IsNullOrEmpty(_claimNumber))
                    return _claimNumber;
                else
                    return "No Claim Number Found";               
            }
            set
            {
                _claimNumber = value;  OnChanged("ClaimNumber");
            }
        }

        private String _newProjectText;
        public String NewProjectNameText { get { return _newProjectText; } set { _newProjectText = value;  OnChanged("NewProjectNameText"); } }


        private String _projectSearchText;
        /// <summary>
        /// Projects is computed from the search text, so raising its change here makes the bound
        /// list re-filter each time the text changes.
        /// </summary>
        public String ProjectSearchText { get { return _projectSearchText; } set { _projectSearchText = value;  OnChanged("ProjectSearchText"); OnChanged("Projects"); } }

        private Boolean _isNewProject;
        public Boolean IsNewProject { get { return _isNewProject; } set { _isNewProject = value;  OnChanged("IsNewProject"); } }

        private Boolean _isExistingProject;
        public Boolean IsExistingProject { get { return  _isExistingProject;} set { _isExistingProject = value; OnChanged("IsExistingProject"); } }

        private Boolean _canCreateNewEstimate;
        public Boolean CanCreateNewEstimate { get { return _canCreateNewEstimate; } set { _canCreateNewEstimate = value; OnChanged("CanCreateNewEstimate"); } }

        private System.Collections.ObjectModel.ObservableCollection<ProfileItem> _profiles;
        public System.Collections.ObjectModel.ObservableCollection<ProfileItem> Profiles { get { return _profiles; } set { _profiles = value; OnChanged("Profiles"); }  }
        
        private ProfileItem _selectedProfile;
        public ProfileItem SelectedProfile { get { return _selectedProfile; } set { _selectedProfile = value; OnChanged("SelectedProfile"); }  }

        private System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem> _projects;
        public System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem> Projects
        {
            get
            {
                // Until the asynchronous load has assigned _projects, bindings get an empty
                // collection rather than null.
                if (_projects == null)
                    return new System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem>();
                // The filter is a case-sensitive prefix match on Extra, and an empty search keeps
                // every item. For example, "CL12" keeps "CL1234" but drops "cl1234" and "XCL12". A
                // new collection is built on every read, so editing the returned collection leaves
                // _projects unchanged.
                System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem> items = new System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem>(_projects.Where(item => String.IsNullOrEmpty(this.ProjectSearchText) || item.Extra.StartsWith(this.ProjectSearchText)));
                return items;
            }
            set { _projects = value; OnChanged("Projects"); } 
        }
       
        private EstimateSelectionItem _selectedItem;
        public EstimateSelectionItem SelectedItem { get { return _selectedItem; } set { _selectedItem = value; OnChanged("SelectedItem"); } }

        private Boolean _isBusy;
        public Boolean IsBusy { get { return _isBusy; } set { _isBusy = value; OnChanged("IsBusy"); } }

        /// <summary>
        /// Font style to use for InsuredName, Regular if not empty, Italic if it is
        /// </summary>
        public System.Windows.FontStyle InsuredNameFontStyle
        {
            // Italic marks that the InsuredName getter is showing its placeholder instead of a
            // real name.
            get {
                if (!String.IsNullOrEmpty(_insuredName))
                    return System.Windows.FontStyles.Normal;
                else
                    return System.Windows.FontStyles.Italic;
            }
        }

        public System.Windows.FontStyle ClaimNumberFontStyle
        {
            get
            {
                if (!String.IsNullOrEmpty(_claimNumber))
                    return System.Windows.FontStyles.Normal;
                else
                    return System.Windows.FontStyles.Italic;
            }
        }



        private Ixrerio.Interface.ITables.IXm8State _xm8State;

        /// <summary>
        /// Event that will fire when property changes, required for WPF mvvm
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handles PropertyChanged event, required for WPF mvvm
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber detaching between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        public ICommand OkCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        /// <summary>
        /// View model for the packout import dialog
        /// </summary>
        /// <param name="insuredName"></param>
        /// <param name="claimNumber"></param>
        /// <param name="state"></param>
        /// <param name="canCreateNewEstimate"></param>
        public PackOutImportViewModel(String insuredName, String claimNumber,
            Ixrerio.Interface.ITables.IXm8State state,
            Boolean canCreateNewEstimate = true)
        {
            this.OkCommand = new Core.Sys.RelayCommand(this.OnOk);
            this.CancelCommand = new Core.Sys.RelayCommand(this.OnCancel);
            this._xm8State = state;

            // The two mode flags start as opposites: new-project mode when creation is allowed,
            // otherwise existing-project mode.
            this.CanCreateNewEstimate = canCreateNewEstimate;
            this.IsNewProject = canCreateNewEstimate;
            this.IsExistingProject = !canCreateNewEstimate;

            this.InsuredName = insuredName;
            this.ClaimNumber = claimNumber;
            // Seeding the filter with the claim number opens the list already narrowed to
            // estimates whose Extra starts with it.
            this.ProjectSearchText = claimNumber;
            // The callback replaces Projects when the items arrive. The Projects setter raises a
            // change notification, so the bound list then updates.
            this._xm8State.Xm8Tables.Estimate.GetFilterSelectionItemsAsync(
            items => 
            {
                Projects = new System.Collections.ObjectModel.ObservableCollection<EstimateSelectionItem>(items);
            });

            var pMethods = this._xm8State.CoreTables.ProfileMethods;
            //get all valid profiles so the user can choose one if uploading a new estimate
            var profiles = this._xm8State.CoreTables.GetValidProfiles();
            // Each valid profile code is paired with a ProfileItem named through ProfileMethods,
            // and the items are ordered by DisplayName. The sort key maps a null profile to an
            // empty string, which places it first.
            Profiles = new System.Collections.ObjectModel.ObservableCollection<Ixrerio.Data.ProfileItem>(
                profiles.Select(
                code=>new
                {
                    code,
                    profile = new ProfileItem(pMethods.GetProfileName(code),code)
                })
                .OrderBy(a=>a.profile == null ? string.Empty : a.profile.DisplayName)
                .Select(a=>a.profile)
                );





        }

        /// <summary>
        /// Called when OK button is pressed in the dialog.  The IsBusy property is true while this happens
        /// </summary>
        private void OnOk()
        {
            // IsBusy is set before validation, so the one early return below must clear it itself.
            // Otherwise the host callback clears it.
            IsBusy = true;
            String projectName = String.Empty;
            String profile = String.Empty;

            if (this.IsNewProject)
            {
                projectName = NewProjectNameText;

                // If the user picked no profile, the first entry of the sorted list is used.
                if (SelectedProfile != null)
                    profile = SelectedProfile.ProfileCode;
                else
                    profile = Profiles[0].ProfileCode;
            }
            else if(this.IsExistingProject)
            {
                // An item must be selected in existing-project mode; otherwise the user is told
                // and the dialog stays open.
                if (SelectedItem == null)
                {
                    Core.Sys.SysAction.RunAction(ShowMessageBox, "Please select a project.");
                    IsBusy = false;
                    return;
                }
                // In existing-project mode the name and profile come from the chosen estimate.
                // NewProjectNameText and SelectedProfile are ignored.
                projectName = SelectedItem.Name;
                profile = SelectedItem.Profile;
            }

            if (OnAcceptAndShouldClose != null)
            {
                OnAcceptAndShouldClose(profile, projectName, result =>
                    {
                        if (result == null)
                        {
                            // On success, the project list and the current smart-object box are
                            // refreshed through JalterelMessage before the window is closed.
                            JalterelMessage.Instance().RefreshProjectSL();

                            JalterelMessage.Instance().RefreshCurrentSmartObjectBox();

                            Core.Sys.SysAction.RunAction(CloseWindowEvent);                            
                        }
                        else if (!String.IsNullOrEmpty(result))
                        {
                            Core.Sys.SysAction.RunAction(ShowMessageBox, result);
                        }
                        IsBusy = false;
                    });
            }   
        }

        /// <summary>
        /// Called when Cancel button is pressed in the dialog
        /// </summary>
        private void OnCancel()
        {
            // Cancel only closes the window. It does not call the host's accept delegate and does
            // not touch IsBusy.
            if (CloseWindowEvent != null)
                CloseWindowEvent();
        }



    }
}
