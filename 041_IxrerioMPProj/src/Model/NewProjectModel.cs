using System;
using System.Threading;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
#if XAMARIN
using Ixrerio.MP.Xamarin.Models;
#else
using Ixrerio.MP.Proj.ViewModel;
#endif

using Core.Data;
using Shared.Project;
using Ixrerio.Data;
using Ixrerio.Busi;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Core.Sys;
using Core.Sys.Windows;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Core.Sys.NoRes;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using ProjectType = Ixrerio.Data.ProjDoc.ProjectType;
using ValuationType = Ixrerio.Data.ProjDoc.ValuationType;

namespace Ixrerio.MP.Proj.Model
{
    public class NewProjectModel : IModel
    {
        public event VoidDelegate ProfilesPopulated;

        public Action<string> ModelPropertyChanged;

        private readonly object _syncRoot = new object();

        private bool _hasValuations;
        private bool _hasFemaFloods;

        public IXm8State State { get; private set; }
        public string Project
        {
            get
            {
                if (!string.IsNullOrEmpty(_project))
                    return _project.Trim();
                return _project;
            }
            set { _project = value; }
        }

        public string FormattedProject { get; set; }
        public string Notes { get; set; }
        public string ProjectMask { get; set; }
        public ObservableCollection<ProfileItem> Profiles { get; internal set; }
        public ProfileItem SelectedProfile { get; set; }
        public ObservableCollection<ProjectTypeItem> ProjectTypes { get; internal set; }

        private ProjectTypeItem _selectedProjectType;
        
        public ProjectTypeItem SelectedProjectType
        {
            get { return _selectedProjectType; }
            set
            {
                _selectedProjectType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedProjectType");
            }
        }

        public ProjectType LastProjectType { get; set; }

        public ObservableCollection<CompanyTypeItem> CompanyTypes { get; internal set; }

        private CompanyTypeItem _selectedCompanyType;

        public CompanyTypeItem SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                _selectedCompanyType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedCompanyType");
            }
        }
        public ObservableCollection<ValuationTypeItem> ValuationTypes { get; internal set; }

        private ValuationTypeItem _selectedValuationType;

        public ValuationTypeItem SelectedValuationType
        {
            get { return _selectedValuationType; }
            set
            {
                _selectedValuationType = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedValuationType");
            }
        }

        public ObservableCollection<ColorEnum> LabelColors { get; set; }

        private ColorEnum _selectedLabelColor;

        public ColorEnum SelectedLabelColor
        {
            get { return _selectedLabelColor; }
            set
            {
                _selectedLabelColor = value;
                SysAction.RunAction(ModelPropertyChanged, "SelectedLabelColor");
            }
        }

        public bool CanChangeProjectType => Type == NewProjectTypeEnum.Default && ProjectTypes.Count > 1;
        public string OldProject { get; private set; }
        public bool IsDuplicate { get; set; }
        public NewProjectTypeEnum Type { get; set; }
        public Result DialogResult { get; set; }
        public bool OpenModal { get; private set; }
        public bool ValuationsOnly { get; }
        public EstData EstData { get; }
        public List<ClaimantSelectionRow> Claimants => _claimantSelection?.Claimants;
        public ClaimantSelectionRow SelectedItem
        {
            get
            {
                return _claimantSelection?.SelectedItem;
            }
            set
            {
                _claimantSelection.SelectedItem = value;
            }
        }

        private string _project;
        private ClaimantSelection _claimantSelection;
        private EstimateRecord _originalEstimate;

        [NotNull]
        public ObservableCollection<ECSItem> MultiECSItems { get; set; } = new BatchObservableCollection<ECSItem>();

        public NewProjectModel(IXm8State state, EstData estData) : this(state, false, false, estData)
        {
            InitializeClaimantSelection();
        }

        public NewProjectModel(IXm8State state, bool openModal, bool valuationsOnly, EstData estData)
        {
            State = state;
            Profiles = new ObservableCollection<ProfileItem>();
            ProjectTypes = new ObservableCollection<ProjectTypeItem>();
            CompanyTypes = new ObservableCollection<CompanyTypeItem>();
            ValuationTypes = new ObservableCollection<ValuationTypeItem>();
            LabelColors = new ObservableCollection<ColorEnum>();
            OpenModal = openModal;
            ValuationsOnly = valuationsOnly;
            EstData = estData;
            _claimantSelection = new ClaimantSelection(EstData);
        }

        public string GetProjectStatus(string projName)
        {
            EstimateRecord estimate;

            return !State.Xm8Tables.Estimate.Get(SelectedProfile.ProfileCode,
                projName, out estimate)
                ? string.Empty
                : RS.PROJECT_STATUS_DOWNLOADED;
        }

        private void SetState(ProjectType projectType)
        {
            switch (projectType)
            {
                case ProjectType.Valuation:
                case ProjectType.Valuation360:
                    this.SelectedProjectType = ProjectTypes.FirstOrDefault(item => item.Type == ProjectType.Valuation);
                    break;

                case ProjectType.FemaFlood:
                    this.SelectedProjectType = ProjectTypes.FirstOrDefault(item => item.Type == ProjectType.FemaFlood);
                    break;

                default:
                    this.SelectedProjectType = ProjectTypes.FirstOrDefault(item => item.Type == ProjectType.Standard);
                    break;
            }
            if (this.SelectedProjectType == null && ProjectTypes.Count > 0)
            {
                this.SelectedProjectType = ProjectTypes[0];
            }
        }

        public void InitializeDuplicate(string originalProjectCode, string originalProfileCode, [NotNull] Action onComplete)
        {
            if (_syncRoot == null || State == null || onComplete == null)
                return;
            var xm8Tables = State.Xm8Tables;
            if (xm8Tables == null || xm8Tables.Estimate == null)
                return;
            lock (_syncRoot)
            {
                IsDuplicate = true;
                OldProject = originalProjectCode;
                Project = originalProjectCode;
            }

            xm8Tables.Estimate.ExistsAsync(originalProjectCode, false, State.ProfileCode, exists =>
            {
                IsDuplicate = exists;
                if (exists)
                {
                    xm8Tables.Estimate.GetAsync(originalProjectCode, originalProfileCode, (success, record) =>
                    {
                        if (success)
                        {
                            _originalEstimate = record;
                            Notes = EstData.EstimateDoc.Info.Notes;

                            SetInitialSelectedItems();
                        }
                        onComplete();
                    });
                }
                else
                    onComplete();
            });
        }

        public void InitializeClaimantSelection()
        {
            Type = NewProjectTypeEnum.ClaimantSelection;
            SetInitialSelectedItems();
            _claimantSelection = new ClaimantSelection(EstData);
        }

        public void Initialize(bool initializeProjectAndProfiles, [NotNull] Action onComplete)
        {
            if (State == null)
                return;

            _hasValuations = State.IsAvailable(AvailableEnum.ValuationModules);
            _hasFemaFloods = State.IsAvailable(AvailableEnum.FEMAFlood);
            var callCompletionCount = 0;
            var expectedCallCompletionCount = initializeProjectAndProfiles ? 5 : 4;
            Action callOnComplete = () =>
            {
                if (Interlocked.Increment(ref callCompletionCount) == expectedCallCompletionCount)
                {
                    SetInitialSelectedProfileDependentItems();
                    onComplete.RunAction();
                }
            };

            Action populateDependentListsAndRunCompleteActionIfNeeded = () =>
            {
                SetInitialSelectedProfile(() =>
                {
                    if (initializeProjectAndProfiles)
                        PopulateProject(callOnComplete);
                    PopulateProjectTypes(callOnComplete);
                    PopulateCompanyTypes(callOnComplete);
                    PopulateValuationTypes(callOnComplete);
                    PopulateLabelColors(callOnComplete);
                    SetState(IsDuplicate ? EstData.EstimateDoc.Info.ProjType : LastProjectType);
                });
            };

            if (initializeProjectAndProfiles)
            {
                PopulateProfiles();
                populateDependentListsAndRunCompleteActionIfNeeded();
            }
            else
                populateDependentListsAndRunCompleteActionIfNeeded();
        }

        private void PopulateProject([NotNull] Action onComplete)
        {
            if (!IsDuplicate && State.IsAvailable(AvailableEnum.mp_auto_label_projects) && SelectedProfile != null)
            {
                State.Xm8Tables.Estimate.GenerateNextTemporaryNameAsync(SelectedProfile.ProfileCode, name =>
                {
                    lock (_syncRoot)
                    {
                        if (!IsDuplicate)
                            Project = StripMask(name) ?? string.Empty;
                    }
                    onComplete();
                });
            }
            else
                onComplete();
        }

        [CanBeNull]
        public string StripMask([CanBeNull] string maskedText)
        {
            if (!string.IsNullOrEmpty(maskedText) && State.IsAvailable(AvailableEnum.use_new_style_project_numbering))
            {
                if (SelectedProjectType != null && SelectedProjectType.ToString() != RS.GLOBAL_ESTIMATE && SelectedProjectType.ToString() != RS.GLOBAL_FEMA_FLOOD)
                    maskedText = maskedText.Substring(0, maskedText.Length - 1);

                maskedText = maskedText.Replace("-", string.Empty);
            }

            return maskedText;
        }

        private void PopulateProfiles()
        {
            InstanceSettings.Instance.SyncedProfiles.ForEach((item) =>
                Profiles.Add(new ProfileItem(item.Name, item.Code))
            );

            if (ProfilesPopulated != null)
                ProfilesPopulated();
        }

        private void PopulateProjectTypes([NotNull] Action onComplete)
        {
            var projectTypes = new List<ProjectTypeItem>();
            if (!ValuationsOnly)
            {
                projectTypes.Add(ProjectTypeItem.FromProjectType(ProjectType.Standard));
                if (_hasValuations)
                    projectTypes.Add(ProjectTypeItem.FromProjectType(ProjectType.Valuation));
                
                if(_hasFemaFloods)
                    projectTypes.Add(ProjectTypeItem.FromProjectType(ProjectType.FemaFlood));
            }
            else
            {
                if (_hasValuations)
                    projectTypes.Add(ProjectTypeItem.FromProjectType(ProjectType.Valuation));
            }

            ProjectTypes.Clear();
            foreach (var projectType in projectTypes)
            {
                ProjectTypes.Add(projectType);
            }

            onComplete();
        }

        private void PopulateCompanyTypes([NotNull] Action onComplete)
        {
            if (State.IsAvailable(AvailableEnum.mp_company))
            {
                State.CoreTables.ProfileLists.GetSelectionItemsAsync(Core.Interface.ITables.ProfileListType.ProfileCompany,
                items =>
                    {
                        if (items != null)
                        {
                            var query = items.Select(item =>
                            {
                                if (item == null)
                                    return null;
                                return new CompanyTypeItem(item.Code, item.Desc);
                            });

                            CompanyTypes.Clear();
                            foreach (var item in query)
                            {
                                CompanyTypes.Add(item);
                            }
                        }
                        onComplete();
                    });
            }
            else
                onComplete();
        }

        private void PopulateValuationTypes([NotNull] Action onComplete)
        {
            if (_hasValuations)
            {
                ValuationTypes.Clear();
                var methods = State.CoreTables.ProfileMethods;
                if (_hasValuations)
                {
                    if (methods.HasAgriculturalValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Agricultural));
                    if (methods.HasCommercialValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Commercial));
                    if (methods.HasCondoBWIValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.CondoBareWallsIn));
                    if (methods.HasCondoABValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.CondoAsBuilt));
                    if (methods.HasManHomeValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.ManufacturedHome));
                    if (methods.HasResidentialValuations)
                        ValuationTypes.Add(ValuationTypeItem.FromValuationType(ValuationType.Residential));
                }
            }
            onComplete();
        }

        private void PopulateLabelColors([NotNull] Action onComplete)
        {
            var colors = Core.Sys.SysEnum<ColorEnum>.GetValues(typeof(ColorEnum));
            if (colors != null)
            {
                LabelColors.Clear();
                foreach (var color in colors.Cast<ColorEnum>())
                    LabelColors.Add(color);
            }
            onComplete();
        }

        public bool SetClaimant()
        {
            return _claimantSelection.SetClaimant();
        }

        private void SetInitialSelectedItems()
        {
            SetInitialSelectedProfile(SetInitialSelectedProfileDependentItems);
        }

        private void SetInitialSelectedProfile(Action onComplete)
        {
            if (State == null || _syncRoot == null)
                return;

            lock (_syncRoot)
            {
                var originalEstimate = _originalEstimate;
                var originalOrCurrentProfileCode = originalEstimate != null ? originalEstimate.Profile : State.ProfileCode;
                if (string.IsNullOrEmpty(originalOrCurrentProfileCode))
                {
                    var userLastUsed = State.UserLastUsed;
                    if (userLastUsed != null)
                        originalOrCurrentProfileCode = userLastUsed.ProjectProfile;
                }
                if (Profiles != null)
                {
                    SelectedProfile = Profiles.FirstOrDefault(item => item != null && item.ProfileCode == originalOrCurrentProfileCode);
                    if (SelectedProfile == null && Profiles.Count > 0)
                    {
                        SelectedProfile = Profiles[0];
                        if (SelectedProfile != null)
                            originalOrCurrentProfileCode = SelectedProfile.ProfileCode;
                    }
                }

                State.ChangeProfileAsCopyAsync(originalOrCurrentProfileCode, (state, reason) =>
                {
                    State = state as IXm8State;
                    onComplete.RunAction();
                });
            }
        }

        private void SetInitialSelectedProfileDependentItems()
        {
            if (State == null || _syncRoot == null)
                return;

            lock(_syncRoot)
            {
                var originalProjectEstimate = _originalEstimate;
                if (SelectedProfile != null)
                {
                    var lastUsed = State.ProfileLastUsed;

                    var originalOrInitialProjectType = (ProjectType)lastUsed.ProjectType;
                    LastProjectType = originalOrInitialProjectType;

                    var originalOrInitialValuationType = (ValuationType)lastUsed.ValuationType;
                    var originalOrInitialCompanyType = lastUsed.ProfileCompany;

                    if (originalProjectEstimate != null)
                    {
                        originalOrInitialProjectType = originalProjectEstimate.ProjectType;
                        originalOrInitialValuationType = originalProjectEstimate.ValuationType;
                        if (State.IsAvailable(AvailableEnum.mp_company))
                            originalOrInitialCompanyType = originalProjectEstimate.ProfileCompany;
                    }

                    if (ProjectTypes != null)
                    {
                        SelectedProjectType = ProjectTypes.FirstOrDefault(item => item != null && item.Type == originalOrInitialProjectType);
                        if (SelectedProjectType == null && ProjectTypes.Count > 0)
                        {
                            SelectedProjectType = ProjectTypes[0];
                        }
                    }

                    if (ValuationTypes != null)
                    {
                        SelectedValuationType = ValuationTypes.FirstOrDefault(item => item != null && item.Type == originalOrInitialValuationType);
                        if (SelectedValuationType == null && ValuationTypes.Count > 0)
                        {
                            SelectedValuationType = ValuationTypes[0];
                        }
                    }

                    if (CompanyTypes != null)
                    {
                        SelectedCompanyType = CompanyTypes.FirstOrDefault(item => item != null && item.Code == originalOrInitialCompanyType);
                        if (SelectedCompanyType == null && CompanyTypes.Count > 0)
                        {
                            SelectedCompanyType = CompanyTypes[0];
                        }
                    }
                }

                if (LabelColors != null)
                {
                    SelectedLabelColor = LabelColors.FirstOrDefault(item => item == ColorEnum.None);
                }
            }
        }

        public void UpdateProjectMask()
        {
            var projType = SelectedProjectType;
            bool isValuation = projType != null && projType.Type == ProjectType.Valuation;
            ProjectMask = ProjectUtils.GetProjCodeMask(isValuation, State.IsAvailable(AvailableEnum.use_new_style_project_numbering));
        }
    }
}
