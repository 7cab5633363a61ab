/*
 * Backs a grid of office document templates: it lists the templates that fit a project and a state
 * filter, uploads Word, Excel and PDF files with profile, state and all-instances restrictions,
 * saves the selected templates as a zip (plain or with tokens replaced from the project), and
 * deletes them. Setting SelectedProject loads the project's estimate, takes the state filter from
 * the client's "Property" address unless a filter was passed to the constructor, and then calls
 * PrepareTemplateList, which fetches the templates and keeps those for the project's profile. The
 * row selection, through HandleCollectionChanged, turns the download, report and delete commands
 * on or off. Every async operation shares one busy flag and one busy message. When the
 * upload-settings dropdown closes, an incomplete restriction falls back to "all".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using System.IO;
using Core.Data.Res;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Global.ViewModel
{
    public class OfficeTemplatesViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// The lower-case Word, Excel and PDF extensions (with the leading dot) that may be
        /// uploaded as templates. Callers lower-case a file's extension before looking it up, so
        /// the match ignores case.
        /// </summary>
        public static readonly HashSet<string> TemplateExtensions = new HashSet<string>(
            new[] { ".docx", ".docm", ".dotx", ".dotm", ".xlsx", ".xlsm", ".xltx", ".xltm", ".pdf", ".doc", ".dot", ".xls", ".xlt" },
            StringComparer.Ordinal);

        /// <summary>
        /// Used for the estimate lookup, the profile-specific availability check, the valid profile
        /// list and the country setup.
        /// </summary>
        private readonly IXm8State _xm8State;
        private IOfficeTemplate _officeTemplate;
        private bool _isTemplateGridBusy;
        private string _templateGridBusyContent;
        /// <summary>
        /// Filled once by InitializeCountryInfo and read by SelectedCountryRestriction, which swaps
        /// States to the chosen country's entry.
        /// </summary>
        private Dictionary<CountryType, ObservableCollection<StateInfo>> _statesInCountries;
        /// <summary>
        /// Passed to every template list request. It holds country and state joined with no
        /// separator. It is an empty string when the client has no "Property" address and null when
        /// the estimate lookup fails.
        /// </summary>
        private string _stateFilter;
        /// <summary>
        /// When true, SelectedProject keeps the state given to the constructor instead of deriving
        /// one from the estimate.
        /// </summary>
        private bool _stateFilterPassedIn;

        public RelayCommandBase GetReportsCommand { get; private set; }
        public RelayCommandBase SaveTemplatesCommand { get; private set; }
        public RelayCommandBase DownloadTemplatesCommand { get; private set; }
        public RelayCommandBase DeleteCommand { get; private set; }

        /// <summary>
        /// Raised with the new selection count on each change to the selected list and each time
        /// the list itself is replaced.
        /// </summary>
        public event Action<int> SelectedTemplatesChanged;

        public OfficeTemplatesViewModel([CanBeNull] string state, bool stateFilterPassedIn, [NotNull] IXm8State xm8State)
        {
            _xm8State = xm8State;

            // Initialize must run before any other template call, because every handler below goes
            // through this object.
            _officeTemplate = new OfficeTemplate();
            _officeTemplate.Initialize(xm8State);
            
            _stateFilter = state;
            _stateFilterPassedIn = stateFilterPassedIn;

            SaveTemplatesCommand = new RelayCommand<FileInfo[]>(OnSaveTemplatesCommand);
            DownloadTemplatesCommand = new RelayCommand<Stream>(OnDownloadTemplates);
            GetReportsCommand = new RelayCommand<Stream>(OnGetReportsCommand);
            DeleteCommand = new RelayCommand(OnDeleteTemplatesCommand);

            // Pairs of description and pattern separated by "|", four entries in all, with the
            // same extensions as TemplateExtensions.
            FileFilters =
                @"All File Types (.docx, .dotx, .docm, .dotm, .doc, .dot, .xlsx, .xlsm, .xltx, .xltm, .xls, .xlt, .pdf)|*.docx;*.dotx;*.docm;*.dotm;*.doc;*.dot;*.xlsx;*.xlsm;*.xltx;*.xltm;*.xls;*.xlt;*.pdf|Doc Files (.docx, .dotx, .docm, .dotm, .doc, .dot)|*.docx;*.dotx;*.docm;*.dotm;*.doc;*.dot" +
                @"|Excel Files (.xlsx, .xlsm, .xltx, .xltm, .xls, .xlt)|*.xlsx;*.xlsm;*.xltx;*.xltm;*.xls;*.xlt|PDF Files (.pdf)|*.pdf";

            // By default an upload applies to every profile and state but not to all instances.
            // That option stays disabled until a chosen profile passes the availability check.
            UploadToAllProfiles = true;
            UploadToAllStates = true;
            UploadToAllInstances = false;
            IsUploadToAllInstancesEnabled = false;
            // Built from the valid profile codes and sorted by display name.
            Profiles = new ObservableCollection<ProfileItem>(GetProfiles());
            InitializeCountryInfo();
            

        }

        public Action OpenTemplateHandler { get; set; }

        public string FileFilters { get; private set; }

        public bool EnableViewReport { get; private set; }

        public bool IsTemplateGridBusy
        {
            get { return _isTemplateGridBusy; }
            set
            {
                _isTemplateGridBusy = value;
                OnChange("IsTemplateGridBusy");
            }
        }

        private ProjectData _selectedProject;

        public ProjectData SelectedProject
        {
            get { return _selectedProject; }
            set
            {
                _selectedProject = value;
                OnChange("SelectedProject");
                // The value must not be null, because its name and profile code are read for the
                // estimate lookup below.
                IsTemplateGridBusy = true;
                TemplateGridBusyContent = "Retrieving templates..";
                
                _xm8State.Xm8Tables.Estimate.SelectEstimateDocAsync(new Ixrerio.Data.ProjDoc.EstimateDoc(),SelectedProject.ProjectName,SelectedProject.ProfileCode,true,
                    (success, estDoc, errorMsg) => 
                    {
                        if (success)
                        {
                            if (!_stateFilterPassedIn)
                            {
                                Ixrerio.Data.Contact.AddressDoc mailAddress;
                                estDoc.Contacts.Client.Addresses.Get("Property", out mailAddress);
                                // The address's country and state are joined directly, the same
                                // shape the upload builds from a country value and a state
                                // abbreviation.
                                _stateFilter = mailAddress != null ? mailAddress.Country + mailAddress.State : string.Empty;
                            }
                            PrepareTemplateList();                        
                        }
                        else
                        {
                            if (!_stateFilterPassedIn)
                            {
                                // On failure a derived filter is cleared to null. A filter passed
                                // to the constructor is kept.
                                _stateFilter = null;
                            }
                            PrepareTemplateList();                        
                        }
                    }
                    );
            }
        }

        private IList _selectedTemplates;

        public IList SelectedTemplates 
        {
            get { return _selectedTemplates; }
            set
            {
                // The handler is moved from the old list to the new one, so only the current
                // selection drives the commands.
                var currList = _selectedTemplates as INotifyCollectionChanged;
                if (currList != null)
                {
                    currList.CollectionChanged -= HandleCollectionChanged;
                }
                _selectedTemplates = value;
                currList = _selectedTemplates as INotifyCollectionChanged;
                if (currList != null) 
                {
                    currList.CollectionChanged += HandleCollectionChanged;
                }
                // Runs once right away, so the commands and listeners match the new list even
                // before it raises an event.
                HandleCollectionChanged(this, null);
            }
        }

        private void HandleCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // All three selection commands are on exactly when at least one row is selected.
            var hasSelected = SelectedTemplates.Count != 0;
            DownloadTemplatesCommand.IsEnabled = hasSelected;
            GetReportsCommand.IsEnabled = hasSelected;
            DeleteCommand.IsEnabled = hasSelected;
            if (SelectedTemplatesChanged != null)
            {
                SelectedTemplatesChanged(SelectedTemplates.Count);
            }
        }

        public string TemplateGridBusyContent
        {
            get { return _templateGridBusyContent; }
            set
            {
                _templateGridBusyContent = value;
                OnChange("TemplateGridBusyContent");
            }
        }

        private ObservableCollection<TemplateItem> _templateList = new ObservableCollection<TemplateItem>();
        public ObservableCollection<TemplateItem> TemplateList
        {
            get { return _templateList; }
            private set
            {
                _templateList = value;
                OnChange("TemplateList");
            }
        }

        #region Upload FIelds

        private bool _uploadToAllProfiles;

        public bool UploadToAllProfiles
        {
            get { return _uploadToAllProfiles; }
            set
            {
                _uploadToAllProfiles = value;
                OnChange("UploadToAllProfiles");
            }
        }

        private ProfileItem _selectedProfileRestriction;

        public ProfileItem SelectedProfileRestriction
        {
            get { return _selectedProfileRestriction; }
            set
            {
                _selectedProfileRestriction = value;

                // Any profile change turns off and disables the all-instances upload until the
                // async check below enables it again.
                IsUploadToAllInstancesEnabled = UploadToAllInstances = false;

                OnChange("SelectedProfileRestriction");

                // Availability is checked against the state returned for the chosen profile. On an
                // error message nothing re-enables the option.
                _xm8State.ChangeProfileAsCopyAsync(value.ProfileCode, (xm8StateWithProfile, errorMsg) =>
                {
                    if (String.IsNullOrEmpty(errorMsg))
                    {
                        xm8StateWithProfile.IsAvailableAsync(AvailableEnum.CustomTemplateUploadsToAllAllowed, available =>
                        {
                            // The equality check ignores late answers. If profile A is picked and
                            // then B, and A's answer arrives last, A's result cannot enable the
                            // option for B.
                            IsUploadToAllInstancesEnabled = available && value == _selectedProfileRestriction;
                        });
                    }
                });
            }
        }

        private bool _uploadToAllInstances;

        public bool UploadToAllInstances
        {
            get { return _uploadToAllInstances; }
            set
            {
                _uploadToAllInstances = value;
                OnChange("UploadToAllInstances");
            }
        }

        private bool _isUploadToAllInstancesEnabled;

        public bool IsUploadToAllInstancesEnabled
        {
            get { return _isUploadToAllInstancesEnabled; }
            set
            {
                _isUploadToAllInstancesEnabled = value;
                OnChange("IsUploadToAllInstancesEnabled");
            }
        }

        private bool _uploadToAllStates;

        public bool UploadToAllStates
        {
            get { return _uploadToAllStates; }
            set
            {
                _uploadToAllStates = value;
                OnChange("UploadToAllStates");
            }
        }

        private KeyValuePair<CountryType, string> _selectedCountryRestriction;

        public KeyValuePair<CountryType, string> SelectedCountryRestriction
        {
            get { return _selectedCountryRestriction; }
            set
            {
                _selectedCountryRestriction = value;

                // The key must be a country present in the map, since the dictionary indexer
                // throws for a missing key. States is notified so the state list refreshes.
                States = _statesInCountries[_selectedCountryRestriction.Key];
                OnChange("States");
            }
        }

        private StateInfo _selectedStateRestriction;

        public StateInfo SelectedStateRestriction
        {
            get { return _selectedStateRestriction; }
            set
            {
                _selectedStateRestriction = value;
                OnChange("SelectedStateRestriction");
            }
        }

        #endregion

        public System.Collections.ObjectModel.ObservableCollection<ProfileItem> Profiles { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<KeyValuePair<CountryType, string>> Countries { get; private set; }

        public System.Collections.ObjectModel.ObservableCollection<StateInfo> States { get; private set; }



        #region Handlers
        
        /// <summary>
        /// Asks for confirmation first. A "no" answer does nothing.
        /// </summary>
        private void OnDeleteTemplatesCommand()
        {
            string message = Core.Data.Res.RS.ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM;
            AskYesNoQuestion(message, canDeleteAnswer =>
            {
                if (canDeleteAnswer)
                {
                    var selectedItems = SelectedTemplates;
                    // With an empty grid or no selection, nothing is deleted and the busy state is
                    // left unchanged.
                    if (TemplateList != null && TemplateList.Count > 0 && selectedItems != null)
                    {
                        IsTemplateGridBusy = true;
                        TemplateGridBusyContent = "Deleting selected Templates...";
                        _officeTemplate.DeleteAsync(selectedItems.Cast<TemplateItem>(), (deletedItems =>
                        {
                            foreach (var item in deletedItems)
                            {
                                // Only items the delete call reports back are removed, so a
                                // template that failed to delete stays in the grid.
                                TemplateList.Remove(item);
                            }
                            TemplateGridBusyContent = "Done";
                            IsTemplateGridBusy = false;

                        }));
                    }
                }
            });
        }
        
        private void OnDownloadTemplates(Stream stream)
        {
            TemplateGridBusyContent = "Downloading Templates...";
            IsTemplateGridBusy = true;
            // The zip of the selected templates is written to the given stream. OnGetZipComplete
            // clears the busy state and warns if saving failed.
            _officeTemplate.GetTempatesZipAndSaveAsync(SelectedTemplates.Cast<TemplateItem>(), stream, (OnGetZipComplete));

        }

        private void OnGetReportsCommand(Stream stream)
        {
            // The tokens are filled in from the selected project, so nothing runs until a
            // project is set; the stream, which the save would close, is closed here.
            if (SelectedProject == null)
            {
                stream?.Close();
                return;
            }
            TemplateGridBusyContent = Ixrerio.Data.Res.RS.REPLACING_TOKENS;
            IsTemplateGridBusy = true;
            _officeTemplate.GetReplacedTemplatesZipAndSaveAsync(SelectedProject.ProjectName, SelectedProject.ProfileCode,
            SelectedTemplates.Cast<TemplateItem>(), stream,
            OnGetZipComplete);
        }
        #endregion
        /// <summary>
        /// Unlike the report command, this fetches the full template list for the current state
        /// filter, without the profile filter or the grid selection, and hands onComplete a zip of
        /// all of them with tokens replaced. onComplete gets null when the project name or profile
        /// code is empty or no list comes back.
        /// </summary>
        public void GetReplacedTemplatesZipAsync(Action<XactZip> onComplete)
        {
            // Read before the async calls so that a later change of project cannot alter this
            // request.
            string projectName = SelectedProject.ProjectName;
            string profileCode = SelectedProject.ProfileCode;

            IsTemplateGridBusy = true;
            TemplateGridBusyContent = Ixrerio.Data.Res.RS.RETRIEVING_TEMPLATES;
            _officeTemplate.GetTemplateListAsync(_stateFilter, (templates) =>
            {
                if (!string.IsNullOrEmpty(projectName) && !string.IsNullOrEmpty(profileCode) && templates != null)
                {
                    IsTemplateGridBusy = true;
                    TemplateGridBusyContent = Ixrerio.Data.Res.RS.REPLACING_TOKENS;
                    _officeTemplate.GetReplacedTemplatesZipAsync(projectName, profileCode, templates,
                    zip =>
                    {
                        TemplateGridBusyContent = string.Empty;
                        IsTemplateGridBusy = false;
                        SysAction.RunAction(onComplete, zip);
                    });
                }
                else
                {
                    SysAction.RunAction(onComplete, (XactZip)null);
                }

                TemplateGridBusyContent = string.Empty;
                IsTemplateGridBusy = false;
            });
        }
        /// <summary>
        /// Shared completion for the download and the token-replaced report. A false result shows a
        /// warning, and the busy state is cleared either way.
        /// </summary>
        private void OnGetZipComplete(bool saved)
        {
            if (!saved)
            {
                SendWarning("Unable To Save File Correctly, Please try again.");
            }
            TemplateGridBusyContent = string.Empty;
            IsTemplateGridBusy = false;
        }
        /// <summary>
        /// Called after a project change and after every upload. It always fetches fresh data for
        /// the current _stateFilter and replaces TemplateList instead of editing it.
        /// </summary>
        private void PrepareTemplateList()
        {
            IsTemplateGridBusy = true; 
            TemplateGridBusyContent = "Retrieving templates..";
            
            _officeTemplate.GetTemplateListAsync(_stateFilter, (templates) =>
                {
                    if (SelectedProject != null)
                    {
                        // "--" marks a template uploaded for all profiles. With project profile
                        // "ABC", rows with profile "ABC" or "--" stay and "XYZ" rows drop out.
                        TemplateList = new ObservableCollection<TemplateItem>(templates.Where(template => template.Profile == SelectedProject.ProfileCode || template.Profile == "--"));
                    }
                    else
                    {
                        // Without a project, every template for the state filter is shown.
                        TemplateList = templates;
                    }
                    IsTemplateGridBusy = false;
                });
                
        }

        private void OnSaveTemplatesCommand([NotNull] IEnumerable<FileInfo> files)
        {
            // Both counters are captured by the per-file callback below, which decides when the
            // whole upload is done.
            int fileCount;
            int filesHandled;
            IsTemplateGridBusy = true;
            TemplateGridBusyContent = "Uploading Templates...";
            // Only these extensions reach the upload; any other file is dropped before fileCount
            // is taken, so the completion count matches what is actually sent. The comparison
            // ignores case, so ".DOCX" is accepted.
            var templateFiles = files.Where(i => TemplateExtensions.Contains(i.Extension.ToLowerInvariant())).ToList();
            fileCount = templateFiles.Count;
            filesHandled = 0;
            if (fileCount == 0)
            {
                TemplateGridBusyContent = string.Empty;
                IsTemplateGridBusy = false;
                return;
            }
            // The settings are read once before the async save, so changing them during an upload
            // does not affect files already queued.
            var uploadToAllInstances = UploadToAllInstances;
            // An empty string means no state restriction. Otherwise the country's value and the
            // state abbreviation are joined, the same form as _stateFilter.
            var stateRestriction = UploadToAllStates || SelectedStateRestriction == null ? string.Empty : SelectedCountryRestriction.Value + SelectedStateRestriction.Abbreviation;
            // "--" means any profile, the marker PrepareTemplateList keeps for every project. A
            // missing profile choice also falls back to it.
            var profileRestriction = UploadToAllProfiles || SelectedProfileRestriction == null ? "--" : SelectedProfileRestriction.ProfileCode;

            _officeTemplate.SaveTemplatesAsync(uploadToAllInstances, profileRestriction, stateRestriction, templateFiles,
                (saved, item) =>
                {
                    // Each file reports back once. When the last one arrives, the grid is
                    // refreshed from the source. When no file passes the filter, the busy state
                    // is cleared above and nothing is uploaded.
                    filesHandled++;
                    // With three files, the third callback clears the busy flag and starts the
                    // refresh, and the refresh sets the flag again until the new list arrives.
                    if (filesHandled == fileCount)
                    {
                        IsTemplateGridBusy = false;
                        PrepareTemplateList();
                    }
                    // Each file overwrites the busy message, so the last file to report decides
                    // the message left showing.
                    if (!saved)
                    {
                        TemplateGridBusyContent = "Unable to save template " + item.Code;
                    }
                    else
                    {
                        TemplateGridBusyContent = string.Format("Uploaded {0}", item.Code);
                    }
                });

        }

        #region Helpers

        /// <summary>
        /// Returns an empty list when no valid profile codes exist. Each code is paired with its
        /// looked-up name, and the result is sorted by display name.
        /// </summary>
        IEnumerable<ProfileItem> GetProfiles()
        {
            var profileMethods = _xm8State.CoreTables.ProfileMethods;
            var profileCodes = _xm8State.CoreTables.GetValidProfiles();
            if (profileCodes == null)
            {
                return new List<ProfileItem>();
            }

            return (profileCodes.Select(code => new
            {
                code,
                profile = new ProfileItem(profileMethods.GetProfileName(code), code)
            }))
            .OrderBy(a => a.profile != null ? a.profile.DisplayName : string.Empty)
            .Select(a => a.profile);
        }

        private void InitializeCountryInfo()
        {
            Dictionary<CountryType, string> countries;
            // Passes whether international claims are available and fills both the per-country
            // state map and the country list shown in the dropdown.
            Core.Data.Countries.GetCountryInfo(_xm8State.IsAvailable(AvailableEnum.InternationalClaims), out _statesInCountries, out countries);
            this.Countries = new ObservableCollection<KeyValuePair<CountryType, string>>(countries);
        }

        /// <summary>
        /// Meant to run when the upload-settings dropdown closes. A restriction left half chosen is
        /// turned back into "all", so the checkboxes match what an upload would actually use.
        /// </summary>
        public void UploadSettingsDropDownClosed()
        {
            if (!UploadToAllProfiles && SelectedProfileRestriction == null)
            {
                UploadToAllProfiles = true;
            }

            if (!UploadToAllStates)
            {
                // An UNKNOWN country or a missing state counts as no state restriction.
                if (SelectedCountryRestriction.Key == CountryType.UNKNOWN || SelectedStateRestriction == null)
                {
                    UploadToAllStates = true;
                }
            }
        }
        #endregion

    }
}
