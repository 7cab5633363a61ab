/*
 * Backs a duplicate-project screen with live data. Init builds the duplicator settings from the
 * valid profiles, then posts the profile list, the selected profile, the current project name, the
 * mask and the input filters. The view changes profile and name through the setters and checks
 * names with ValidateProjectName. DuplicateProject runs the duplicator on a worker task and
 * brackets it with DuplicationStarted true and then false, posting either the result or an error
 * message. Init has to run first, because the other methods read _settings and
 * _xm8EstimateOperations.
 */
using Android.App;
using Android.Arch.Lifecycle;
using Android.Text;
using Android.Widget;
using Shared.IoC;
using Shared.Logging;
using Shared.Project;
using Shared.ProjectDuplicator;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EldeRex.AndroidShared.InputFilters;
using EldeRex.AndroidShared.LiveData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Xm8Operations;

namespace EldeRex.ProjectLists.ViewModels 
{
	public class DuplicateProjectViewModel : ViewModel
    {
        private readonly MutableLiveData<IList<string>> _profiles = new MutableLiveData<IList<string>>();
        private readonly MutableLiveData<string> _selectedProfile = new MutableLiveData<string>();
        private readonly MutableLiveData<string> _projectName = new MutableLiveData<string>();
        private readonly MutableLiveData<string> _projectMask = new MutableLiveData<string>();
        private readonly MutableLiveData<IInputFilter[]> _projectInputFilters = new MutableLiveData<IInputFilter[]>();
        private readonly SingleLiveEvent<bool> _duplicationStarted = new SingleLiveEvent<bool>();
        private readonly SingleLiveEvent<DuplicateProjectData> _duplicatedProjectData = new SingleLiveEvent<DuplicateProjectData>();
        private readonly SingleLiveEvent<string> _errorMessage = new SingleLiveEvent<string>();
        private readonly SingleLiveEvent<string> _criticalError = new SingleLiveEvent<string>();

        public ILiveData<IList<string>> Profiles => _profiles;
        public ILiveData<string> SelectedProfile => _selectedProfile;
        public ILiveData<string> ProjectName => _projectName;
        public ILiveData<IInputFilter[]> ProjectInputFilters => _projectInputFilters;
        public ILiveData<string> ProjectMask => _projectMask;
        public ILiveData<bool> DuplicationStarted => _duplicationStarted;
        public ILiveData<string> ErrorMessage => _errorMessage;
        public ILiveData<string> CriticalError => _criticalError;
		public ILiveData<DuplicateProjectData> DuplicatedProjectData => _duplicatedProjectData;

        private IXm8EstimateOperations _xm8EstimateOperations;
        private ProjectDuplicatorSettings _settings;
        private IProjectDuplicator _projectDuplicator;

        public void Init(IProjectDuplicator duplicator, IXm8EstimateOperations xm8EstimateOperations, string projectGUID, string projectCode, string profileCode)
        {
            var profileHelper = new ProfileHelper();

            // Each valid profile code is paired with its translated display name. The view works
            // with display names, and GetProfileFromProfileDisplayName maps them back to codes.
            var validProfiles = profileHelper.ValidProfileCodes
                .Select(code => new ProfileItem(profileHelper.GetTranslatedProfileName(code), code))
			    .ToList();

            _xm8EstimateOperations = xm8EstimateOperations;
            _projectDuplicator = duplicator;

            try
            {
                _settings = new ProjectDuplicatorSettings(_xm8EstimateOperations, validProfiles, projectGUID, projectCode, profileCode);
            }
            catch (InvalidOperationException ex) when (ex.Message.Contains("Sequence contains no matching element"))
            {
                // Reached only for the InvalidOperationException that LINQ's First throws when no
                // element matches the predicate; other exceptions propagate. The logged details
                // list the valid profile codes and the incoming identifiers.
                var exceptionDetails = new Dictionary<string, string>() {
                    { "profiles", validProfiles != null ? string.Join(",", validProfiles.Select(profile => profile.ProfileCode)) : null },
                    { "projectGUID", projectGUID },
                    { "projectCode", projectCode },
                    { "profileCode", profileCode }
                };

                IoCContainer.Instance.Resolve<IMobileLogger>()?.LogException(
                    ExceptionLevel.Error,
                    ex,
                    exceptionDetails
                );

                // Returning here leaves _settings unset and posts no profile, name, mask or filter
                // values. Only the critical error reaches the view.
                this._criticalError.PostValue(Shared.Res.RS.ERROR_CONTACT_SUPPORT);

                return;
            }

            // A local duplicator offers the synced profile names. Any other duplicator offers
            // every valid profile from the settings.
            if (_projectDuplicator is LocalProjectDuplicator)
            {
                PostAvailableProfiles(isDuplicateLocal: true);
            }
            else
            {
                PostAvailableProfiles();
            }
            
            _selectedProfile.PostValue(profileHelper.GetTranslatedProfileName(profileCode));
            _projectName.PostValue(projectCode);
            PostProjectMask(profileCode);
            PostProjectInputFilters(profileCode);
        }

		public void DuplicateProject(string newProjectName, string newProfileName)
		{
            // The body runs on a worker thread, so every value goes out through PostValue.
            Task.Run(async () =>
            {
                _duplicationStarted.PostValue(true);

                try
                {
                    // A display name that matches no profile gives null here. Reading its
                    // ProfileCode then throws, and the catch below reports that as the generic
                    // support error.
                    var newProfile = GetProfileFromProfileDisplayName(newProfileName);
                    var duplicateResult = await _projectDuplicator.DuplicateProject(_settings, newProjectName, newProfile.ProfileCode);

                    // A null EstKey marks failure, and the result's own ErrorMessage is posted
                    // instead of the data.
                    if (duplicateResult.EstKey != null)
                    {
                        this._duplicatedProjectData.PostValue(duplicateResult);
                    }
                    else
                    {
                        this._errorMessage.PostValue(duplicateResult.ErrorMessage);
                    }
                }
                catch (Exception)
                {
                    this._errorMessage.PostValue(Shared.Res.RS.ERROR_CONTACT_SUPPORT);
                }
                finally
                {
                    // The started flag is reset whether duplication succeeded, returned an error
                    // or threw.
                    _duplicationStarted.PostValue(false);
                }
            });
        }

        public void SetSelectedProfile(string profileName)
        {
            var oldProfile = _selectedProfile.GetValue();
            // The code is looked up before the comparison, so an unknown display name throws here
            // even if it equals the old one.
            var newProfileCode = GetProfileFromProfileDisplayName(profileName).ProfileCode;

            // Only a real profile change clears the name and reposts the new profile's mask and
            // filters. Reselecting the same profile keeps them.
            if (profileName != oldProfile)
            {
                // Profiles are different, we need to clear the name
                _projectName.PostValue(string.Empty);

                PostProjectMask(newProfileCode);
                PostProjectInputFilters(newProfileCode);
            }

            _selectedProfile.PostValue(profileName);
        }

        public void SetProjectName(string projectName)
        {
            _projectName.PostValue(projectName);
        }

        /// <summary>
        /// Returns null when the name is valid and otherwise the message to show. An empty or null
        /// name gets the required message, and a name rejected for the chosen profile gets the
        /// invalid-name message.
        /// </summary>
        public string ValidateProjectName(string projectName, string profileName)
        {
            if(!string.IsNullOrEmpty(projectName))
            {
                if(ProjectModel.IsCodeValidForNewEstimate(projectName, GetProfileFromProfileDisplayName(profileName).ProfileCode) == false)
                {
                    return RS.MAINWIN_INVALID_PROJ_NAME;
                }
            }
            else
            {
                return Shared.Res.RS.A_PROJECT_NAME_IS_REQUIRED; 
            }
            
            return null;
        }

        private ProfileItem GetProfileFromProfileDisplayName(string profileDisplayName)
        {
            // Matches by display name and returns null when nothing matches. Callers read
            // ProfileCode directly, so the name must come from the posted profile list.
            return this._settings.Profiles.FirstOrDefault(profile => profile.DisplayName == profileDisplayName);
        }

        private void PostAvailableProfiles(bool isDuplicateLocal = false)
        {
            List<string> profiles = new List<string>();
            if (isDuplicateLocal)
            {
                profiles = new ProfileHelper().SyncedProfileNames.ToList();
            }
            else
            {
				profiles = _settings.Profiles.Select(profile => profile.DisplayName).ToList();
			}
			
			// Both sources are sorted with the default string comparer before posting.
			profiles.Sort();

			_profiles.PostValue(profiles);
		}

        private void PostProjectMask(string profileCode)
        {
            // The mask depends only on the profile code, so it is reposted whenever the profile
            // changes.
            var mask = _xm8EstimateOperations.GetMaskForProfile(profileCode);
            _projectMask.PostValue(mask);
        }
		private void PostProjectInputFilters(string profileCode)
		{
			_projectInputFilters.PostValue(InputFilterUtils.GetProjectNameInputFilters(profileCode));
		}
    }
}
