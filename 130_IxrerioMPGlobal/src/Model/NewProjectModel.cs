/*
 * Holds the state behind a new-project dialog: the project code, the available profiles, project,
 * company and valuation types, label colors, and the current choice in each list. Initialize fills
 * these lists through chained asynchronous callbacks. It loads profiles first when asked, then
 * resolves and switches the selected profile on the shared state, then fills the remaining lists,
 * and picks default selections and calls the caller's action only when the last step reports.
 * InitializeDuplicate seeds the code from an existing project and, when that estimate is found,
 * loads it so its settings override the profile defaults. _syncRoot guards the project code, the
 * duplicate flag and the selection steps against these callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using Core.Data;
using static Core.Data.LabelColor;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.Global.Model
{
    public class NewProjectModel : IModel
    {
        /// <summary>
        /// Raised after PopulateProfiles has refilled Profiles; it is not raised when the profile
        /// service returns null.
        /// </summary>
        public event VoidDelegate ProfilesPopulated;

        /// <summary>
        /// Each selection setter invokes this with its own property name, such as
        /// "SelectedProjectType", through SysAction.RunAction.
        /// </summary>
        public Action<string> ModelPropertyChanged;


        /// <summary>
        /// Taken by InitializeDuplicate, by the name-generation callback and by both selection
        /// steps, so a generated name cannot overwrite a duplicate's code and selections are not
        /// made in parallel.
        /// </summary>
        private readonly object _syncRoot = new object();

        public IXm8State State { get; private set; }

        /// <summary>
        /// The getter trims, so "  A1 " reads back as "A1"; null or empty values are returned
        /// unchanged. The setter stores the raw text.
        /// </summary>
        public string Project
        {
            get
            {
                // strip all leading and trailing spaces - this MUST not be masked
                if (!string.IsNullOrEmpty(this._project))
                    return this._project.Trim();
                else
                    return this._project;

            }
            set
            {
                this._project = value;
            }
        }

        /// <summary>
        /// Only assigned from outside or by UpdateProjectMask; nothing in this class reads it.
        /// </summary>
        public string ProjectMask { get; set; }

        /// <summary>
        /// These three feature flags are read from State at the start of Initialize and stay false
        /// until then; PopulateProjectTypes and PopulateValuationTypes depend on them.
        /// </summary>
        private bool _hasValuations;
        private bool _hasFemaFloods;
        private bool _hasValuations360;
        /// <summary>
        /// Set only when InitializeDuplicate loads the source estimate; when present, its profile,
        /// types and company take priority over the profile's last-used settings.
        /// </summary>
        private EstimateRecord _originalEstimate;
        private string _project;



        /// <summary>
        /// Filled by PopulateProfiles in display-name order; SetInitialSelectedProfile picks from
        /// it.
        /// </summary>
        public ObservableCollection<ProfileItem> Profiles { get; internal set; }
        public ProfileItem SelectedProfile { get; set; }


        public ObservableCollection<ProjectTypeItem> ProjectTypes { get; internal set; }
        private ProjectTypeItem _selectedProjectType;
        /// <summary>
        /// Also read by StripMask and UpdateProjectMask, so changing it changes how a code is
        /// stripped and which mask applies.
        /// </summary>
        public ProjectTypeItem SelectedProjectType
        {
            get { return this._selectedProjectType; }
            set
            {
                this._selectedProjectType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedProjectType");
            }
        }

        public ObservableCollection<CompanyTypeItem> CompanyTypes { get; internal set; }
        private CompanyTypeItem _selectedCompanyType;
        public CompanyTypeItem SelectedCompanyType
        {
            get { return this._selectedCompanyType; }
            set
            {
                this._selectedCompanyType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedCompanyType");
            }
        }

        public ObservableCollection<ValuationTypeItem> ValuationTypes { get; internal set; }
        private ValuationTypeItem _selectedValuationType;
        public ValuationTypeItem SelectedValuationType
        {
            get { return this._selectedValuationType; }
            set
            {
                this._selectedValuationType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedValuationType");
            }
        }

        public ObservableCollection<ColorEnum> LabelColors { get; set; }
        private ColorEnum _selectedLabelColor;
        public ColorEnum SelectedLabelColor
        {
            get { return this._selectedLabelColor; }
            set
            {
                this._selectedLabelColor = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedLabelColor");
            }
        }

        /// <summary>
        /// The project code passed to InitializeDuplicate; it is kept even if the estimate turns
        /// out not to exist.
        /// </summary>
        public string OldProject { get; private set; }
        /// <summary>
        /// Set to true as soon as duplication starts, then replaced by whether the source estimate
        /// exists. While it is true, PopulateProject generates no temporary name.
        /// </summary>
        public bool IsDuplicate { get; private set; }

        public Result DialogResult { get; set; }

        public bool OpenModal { get; private set; }
        public bool ValuationsOnly { get; private set; }
        public EstData EstData { get; private set; }

        /// <summary>
        /// Creates empty collections so bindings have instances before Initialize fills them; the
        /// flags and estimate data are only stored here.
        /// </summary>
        public NewProjectModel(IXm8State state, bool openModal, bool valuationsOnly, EstData estData)
        {
            this.State = state;

            this.Profiles = new ObservableCollection<ProfileItem>();
            this.ProjectTypes = new ObservableCollection<ProjectTypeItem>();
            this.CompanyTypes = new ObservableCollection<CompanyTypeItem>();
            this.ValuationTypes = new ObservableCollection<ValuationTypeItem>();
            this.LabelColors = new ObservableCollection<ColorEnum>();

            this.OpenModal = openModal;
            this.ValuationsOnly = valuationsOnly;

            this.EstData = estData;
        }

        /// <summary>
        /// Returns without calling onComplete when the state, its tables, the estimate table or
        /// onComplete itself is missing, so callers must not rely on the callback in those cases.
        /// </summary>
        public void InitializeDuplicate(string originalProjectCode, string originalProfileCode, [NotNull] System.Action onComplete)
        {
            if (this._syncRoot == null)
                return;
            if (this.State == null || this.State.Xm8Tables == null)
                return;
            if (this.State.Xm8Tables.Estimate == null)
                return;
            if (onComplete == null)
                return;

            // The duplicate flag and code are set under the lock before the asynchronous existence
            // check. A name-generation callback that arrives later sees IsDuplicate and leaves
            // this code in place.
            lock (this._syncRoot) 
            {
                this.IsDuplicate = true;
                this.OldProject = originalProjectCode;
                this.Project = originalProjectCode;
            }

            // When the estimate is not found, IsDuplicate drops back to false, but Project keeps
            // the original code.
            this.State.Xm8Tables.Estimate.ExistsAsync(originalProjectCode, false, originalProfileCode, exists =>
            {
                this.IsDuplicate = exists;

                if (exists)
                {
                    // onComplete runs whether or not the load succeeds; only a successful load
                    // stores the record and reselects the profile and its dependent items from it.
                    this.State.Xm8Tables.Estimate.GetAsync(originalProjectCode, originalProfileCode, (success, record) =>
                    {
                        if (success)
                        {
                            this._originalEstimate = record;
                            this.SetInitialSelectedItems();
                        }
                        onComplete();
                    });
                }
                else
                {
                    onComplete();
                }
            });
        }

        /// <summary>
        /// Returns without calling onComplete when State is null. Otherwise onComplete runs once,
        /// after every population step has reported.
        /// </summary>
        public void Initialize(bool initializeProjectAndProfiles, [NotNull] Action onComplete)
        {
            // do this asynchronously and invoke the callback action when done

            if (this.State == null)
                return;

            this._hasValuations = this.State.IsAvailable(AvailableEnum.BIT_VALUATIONS);
            this._hasValuations360 = this.State.IsAvailable(AvailableEnum.BIT_360VALUATIONS);
            this._hasFemaFloods = this.State.IsAvailable(AvailableEnum.BIT_FEMA_FLOODS);

            // this is called once for each asynchronous step during intialization
            // the last call to complete will call the supplied action
            int callCompletionCount = 0;
            // One count for each population step that reports back: project name, project types,
            // company types, valuation types and label colors make 5, and leaving out the project
            // name makes 4. Each of those methods calls its callback exactly once on every path.
            int expectedCallCompletionCount = initializeProjectAndProfiles ? 5 : 4;
            
            // Creates a closure
            Action callOnComplete = () =>
            {
                // Interlocked keeps the count correct if callbacks arrive on different threads.
                // Only the call that reaches the exact total runs the final selection and
                // onComplete, so they run once; with a total of 4, the fourth increment triggers
                // it.
                if (Interlocked.Increment(ref callCompletionCount) == expectedCallCompletionCount)
                {
                    this.SetInitialSelectedProfileDependentItems();
                    SysAction.RunAction(onComplete);
                }
            };

            // after profiles are populated, the current profile code is known
            Action afterProfilesPopulated = () =>
            {
                // The profile change has to finish first because the following steps read
                // profile-specific tables and settings.
                SetInitialSelectedProfile(() =>
                {
                    // initialize project name
                    // this step is excluded from project duplication
                    if (initializeProjectAndProfiles)
                        PopulateProject(callOnComplete);

                    // the following steps will use the profile code for the ITables 
                    PopulateProjectTypes(callOnComplete);
                    PopulateCompanyTypes(callOnComplete);
                    // Runs after PopulateProjectTypes, which is synchronous, so ProjectTypes is
                    // already filled when this step may remove the Valuation360 entry.
                    PopulateValuationTypes(callOnComplete);
                    PopulateLabelColors(callOnComplete);
                });
            };

            // if the project name population is excluded
            // just initialize everything else
            if (initializeProjectAndProfiles)
                this.PopulateProfiles(afterProfilesPopulated);
            else
                afterProfilesPopulated();
        }
        /// <summary>
        /// A temporary name is requested only for a new, non-duplicate project when header
        /// numbering is available and a profile is selected. In every other case the callback is
        /// invoked at once with Project unchanged.
        /// </summary>
        private void PopulateProject([NotNull] Action onComplete)
        {
            if(this.IsDuplicate == false && this.State.IsAvailable(AvailableEnum.BIT_PROJECTHEADERNUMBERING) && this.SelectedProfile != null)
            {
                // The generated name goes through StripMask, and a null result is stored as an
                // empty string.
                this.State.Xm8Tables.Estimate.GenerateNextTemporaryNameAsync(this.SelectedProfile.ProfileCode, (name) => 
                {
                    lock (this._syncRoot)
                    { 
                        // don't overwrite any name set while waiting for name generation
                        if (this.IsDuplicate == false)
                            this.Project = StripMask(name) ?? string.Empty;
                    }
                    onComplete();
                });
                // Returning here keeps onComplete from being called a second time by the
                // fallthrough below.
                return;
            }
            
            onComplete();
        }

        /// <summary>
        /// Strips off trailing and delimiter tokens
        /// </summary>
        /// <param name="maskedText"></param>
        /// <returns></returns>
        [return: CanBeNull]
        public string StripMask([CanBeNull] string maskedText)
        {
            // Text that is null or empty, or any text when the header-delimiter feature is off, is
            // returned unchanged.
            if (!string.IsNullOrEmpty(maskedText) &&
                this.State.IsAvailable(AvailableEnum.BIT_PROJECTHEADERDELIMITER))
            {
                // The last character is dropped only when a project type is selected and its text
                // matches neither the estimate nor the FEMA flood label. For example, "AB-12X"
                // becomes "AB-12", and the next step then turns it into "AB12". Single-character
                // input becomes an empty string.
                if (this.SelectedProjectType != null &&
                    (this.SelectedProjectType.ToString() != RS.GLOBAL_ESTIMATE &&
                     this.SelectedProjectType.ToString() != RS.GLOBAL_FEMA_FLOOD))
                {
                    // remove the last character
                    maskedText = maskedText.Substring(0, maskedText.Length - 1);
                }
                // Dashes are removed whenever the delimiter feature is on, whatever the project
                // type.
                maskedText = maskedText.Replace("-", string.Empty);
            }
            return maskedText;
        }

        /// <summary>
        /// The profile-method caches are initialized before valid profiles are requested, and each
        /// display name is looked up through the same ProfileMethods instance. A null profile list
        /// leaves Profiles untouched and skips the event, but onComplete still runs.
        /// </summary>
        private void PopulateProfiles([NotNull] Action onComplete)
        {
            //Initialize caches
            ProfileMethods pm = this.State.CoreTables.ProfileMethods;
            pm.InitializeCachesAsync(() =>
            {
                this.State.CoreTables.GetValidProfilesAsync(profiles =>
                {
                    if (profiles != null)
                    {
                        // The ordering is deferred and is evaluated by the foreach below, after
                        // the old items have been cleared.
                        IOrderedEnumerable<ProfileItem> profileItems =
                                              profiles.Select(code => new ProfileItem(pm.GetProfileName(code), code)).OrderBy(item => item == null ? string.Empty : item.DisplayName);

                        this.Profiles.Clear();
                        foreach (ProfileItem item in profileItems)
                        {
                            this.Profiles.Add(item);
                        }

                        // The delegate is copied to a local first, so a handler removed between
                        // the null check and the call cannot cause a null invocation.
                        VoidDelegate temp = this.ProfilesPopulated;
                        if (temp != null) 
                            temp();
                    }

                    onComplete();
                });
            });
        }

        /// <summary>
        /// Builds the list synchronously. In full mode Standard always comes first, followed by
        /// Valuation, Valuation360 and FemaFlood for each available feature. In valuations-only
        /// mode the list holds just Valuation when valuations are available, and is otherwise
        /// empty.
        /// </summary>
        private void PopulateProjectTypes([NotNull] Action onComplete)
        {
            var types = new List<ProjectTypeItem>();

            if (!this.ValuationsOnly)
            {
                types.Add(ProjectTypeItem.FromProjectType(ProjectType.Standard));
                if (this._hasValuations)
                    types.Add(ProjectTypeItem.FromProjectType(ProjectType.Valuation));
                if (this._hasValuations360)
                    types.Add(ProjectTypeItem.FromProjectType(ProjectType.Valuation360));
                if (this._hasFemaFloods)
                    types.Add(ProjectTypeItem.FromProjectType(ProjectType.FemaFlood));
            }
            else if (this._hasValuations)
            {
                types.Add(ProjectTypeItem.FromProjectType(ProjectType.Valuation));
            }

            this.ProjectTypes.Clear();
            foreach (ProjectTypeItem item in types)
            {
                this.ProjectTypes.Add(item);
            }
            
            onComplete();
        }

        /// <summary>
        /// With the company-list feature off, CompanyTypes is left as it was and onComplete runs
        /// immediately. A null item list also leaves it unchanged, and null entries are added as
        /// null items.
        /// </summary>
        private void PopulateCompanyTypes([NotNull] Action onComplete)
        {
            if (this.State.IsAvailable(AvailableEnum.BIT_ESTIMATE_COMPANY_LIST))
            {
                this.State.CoreTables.ProfileLists.GetSelectionItemsAsync(ProfileListType.ProfileCompany,
                                                                          items =>
                                                                          {
                                                                              if (items != null)
                                                                              {
                                                                                  IEnumerable<CompanyTypeItem> companyTypes =
                                                                                      items.Select(
                                                                                          item => item == null
                                                                                                      ? null
                                                                                                      : new CompanyTypeItem(
                                                                                                          item.Code,
                                                                                                          item.Desc));

                                                                                  this.CompanyTypes.Clear();
                                                                                  foreach (CompanyTypeItem companyType in companyTypes)
                                                                                  {
                                                                                      this.CompanyTypes.Add(companyType);
                                                                                  }
                                                                              }

                                                                              onComplete();
                                                                          });
                // Returning here prevents a second onComplete call; the asynchronous callback
                // above has already made one.
                return;
            }

            onComplete();
        }

        /// <summary>
        /// The list is cleared and rebuilt only when either valuation feature is available, and
        /// otherwise keeps its previous contents. Standard valuations add one type for each method
        /// the profile supports, while the 360 feature adds Residential without checking the
        /// profile methods.
        /// </summary>
        private void PopulateValuationTypes([NotNull] Action onComplete)
        {
            // get all valuation types (based on what is installed)
            
            if (this._hasValuations || this._hasValuations360)
            {
                this.ValuationTypes.Clear();

                ProfileMethods methods = this.State.CoreTables.ProfileMethods;
                if (this._hasValuations)
                {
                    if (methods.HasAgriculturalValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Agricultural));
                    if (methods.HasCommercialValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Commercial));
                    if (methods.HasCondoBWIValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.CondoBareWallsIn));
                    if (methods.HasCondoABValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.CondoAsBuilt));
                    if (methods.HasManHomeValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.ManufacturedHome));
                    if (methods.HasResidentialValuations)
                        this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Residential));
                }
                if (this._hasValuations360)
                    this.ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Residential));
            }

            // remove VALUATION360 if it exists and there are no valuation types
            ProjectTypeItem type360 = ProjectTypeItem.FromProjectType(ProjectType.Valuation360);
            // A freshly built item is used for the lookup, so the match goes through the
            // collection's equality check. With no valuation types at all, the Valuation360
            // project type is dropped.
            if (this.ValuationTypes.Count == 0 && this.ProjectTypes.Contains(type360))
                this.ProjectTypes.Remove(type360);

            onComplete();
        }

        /// <summary>
        /// Rebuilds the list from every value returned for ColorEnum; the list is cleared only when
        /// that call returns an array.
        /// </summary>
        private void PopulateLabelColors([NotNull] Action onComplete)
        {
            Array colorEnumValues = SysEnum<ColorEnum>.GetValues(typeof (ColorEnum));
            if (colorEnumValues != null)
            {
                this.LabelColors.Clear();
                IEnumerable<ColorEnum> colorEnums = colorEnumValues.Cast<ColorEnum>();
                foreach (ColorEnum label in colorEnums)
                {
                    this.LabelColors.Add(label);
                }
            }
            onComplete();
        }

        /// <summary>
        /// Used after a duplicate's estimate has loaded. It runs the dependent step only after the
        /// profile change completes, because those defaults come from the new profile's settings.
        /// </summary>
        private void SetInitialSelectedItems()
        {
            // start with profile since valuation type depends on profile setting
            this.SetInitialSelectedProfile(() =>
            {
                this.SetInitialSelectedProfileDependentItems();
            });
        }
        /// <summary>
        /// The profile code comes from the loaded estimate, else from State, else from the user's
        /// last-used project profile. If State or the lock object is null, onComplete is never
        /// called. The profile change starts while the lock is held, and its callback runs when the
        /// change completes.
        /// </summary>
        private void SetInitialSelectedProfile(Action onComplete)
        {
            if(this.State == null || this._syncRoot == null)
                return;

            lock(this._syncRoot)
            {
                EstimateRecord estimateRecord = this._originalEstimate;
                string currentProfileCode = estimateRecord != null ? estimateRecord.Profile : this.State.ProfileCode;

                if (string.IsNullOrEmpty(currentProfileCode))
                {
                    UserLastUsedDoc lastUsed = this.State.UserLastUsed;
                    if (lastUsed != null)
                        currentProfileCode = lastUsed.ProjectProfile;
                }

                if (this.Profiles != null)
                {
                    this.SelectedProfile = this.Profiles.FirstOrDefault(item => item != null && item.ProfileCode == currentProfileCode);
                    // If the code is not in the list, the first profile is used and the code
                    // follows it. For example, code "X" with profiles [A, B] selects A and
                    // switches to A's code.
                    if (this.SelectedProfile == null && this.Profiles.Count > 0)
                    {
                        this.SelectedProfile = this.Profiles[0];

                        if (this.SelectedProfile != null)
                            currentProfileCode = this.SelectedProfile.ProfileCode;
                    }
                }

                // determined selected profile
                this.State.ChangeProfileAsync(currentProfileCode, reason => SysAction.RunAction(onComplete));
            }
        }

        /// <summary>
        /// Defaults come from the current profile's last-used settings, and a loaded estimate
        /// overrides the project and valuation types. Its company overrides the default only when
        /// the company-list feature is on. Project and company types fall back to the first item,
        /// valuation type has no fallback and may stay null, and the label color is always reset to
        /// None.
        /// </summary>
        private void SetInitialSelectedProfileDependentItems()
        {
            if(this.State == null || this._syncRoot == null)
                return;

            lock(this._syncRoot)
            {
                EstimateRecord projectSettings = this._originalEstimate;
                if (this.SelectedProfile != null)
                {
                    // required parameters
                    LastUsedDoc profileSettings = this.State.ProfileLastUsed;
                    // The stored numbers are cast straight to the enums, so a value with no
                    // matching item simply finds no match below.
                    ProjectType projectType = (ProjectType)profileSettings.ProjectType;
                    ValuationType valuationType = (ValuationType)profileSettings.ValuationType;
                    string companyType = profileSettings.ProfileCompany;

                    // initialize selections based on current profile setting

                    // overidden parameters
                    if (projectSettings != null)
                    {
                        projectType = projectSettings.ProjectType;
                        valuationType = projectSettings.ValuationType;

                        if (this.State.IsAvailable(AvailableEnum.BIT_ESTIMATE_COMPANY_LIST))
                            companyType = projectSettings.ProfileCompany;
                    }

                    if (this.ProjectTypes != null)
                    {
                        this.SelectedProjectType = this.ProjectTypes.FirstOrDefault(item => item != null && item.Type == projectType); 
                        if (this.SelectedProjectType == null && this.ProjectTypes.Count > 0)
                            this.SelectedProjectType = this.ProjectTypes[0];
                    }

                    if (this.ValuationTypes != null)
                    {
                        this.SelectedValuationType = this.ValuationTypes.FirstOrDefault(item => item != null && item.Type == valuationType);
                    }

                    if (this.CompanyTypes != null)
                    {
                        this.SelectedCompanyType = this.CompanyTypes.FirstOrDefault(item => item != null && item.Code == companyType);
                        if (this.SelectedCompanyType == null && this.CompanyTypes.Count > 0)
                            this.SelectedCompanyType = this.CompanyTypes[0];
                    }
                }

                if (this.LabelColors != null)
                    this.SelectedLabelColor = this.LabelColors.FirstOrDefault(item => item == ColorEnum.None);
            }
        }

        /// <summary>
        /// The mask depends on whether the selected type is Valuation, and a null type counts as
        /// not Valuation, and on whether the header-delimiter feature is on. Call this again after
        /// the project type changes.
        /// </summary>
        public void UpdateProjectMask()
        {
            ProjectTypeItem projectType = this.SelectedProjectType;
            bool equivalent = projectType != null && projectType.Type == ProjectType.Valuation;
            this.ProjectMask = ProjectUtils.GetProjCodeMask(equivalent, this.State.IsAvailable(AvailableEnum.BIT_PROJECTHEADERDELIMITER));
        }
    }
}
