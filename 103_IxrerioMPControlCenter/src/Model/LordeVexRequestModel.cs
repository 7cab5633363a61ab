/*
 * Holds the choices for a request form: a name-sorted list of profiles, two estimate types, and
 * the selected profile and estimate type. The selected profile and the collaboration flag are read
 * from and written back to Xm8State.UserLastUsed, so the form reopens with the last choice. Both
 * selections are resolved lazily on first read. EstimateType's getter matches on IsCollaboration,
 * and its setter writes IsCollaboration. The constructor fills EstimateTypes and Profiles before
 * any selection can be read.
 */
using Core.Interface.ITables;
using Core.Sys.Windows;
using Shared.Interfaces;
using Shared.Models;
using Shared.Util;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.ControlCenter.Model
{
    public class LordeVexRequestModel : AssigmentModel, IModel
    {
        public string ProfileCode { get; set; }

        public string ClaimNumber { get; set; }

        public bool IsCollaboration
        {
            // There is no backing field, so the value lives only in Xm8State.UserLastUsed and
            // follows whatever state object Xm8State currently points to.
            get => Xm8State.UserLastUsed.LibrariedXaSearchIsCollaboration;
            set => Xm8State.UserLastUsed.LibrariedXaSearchIsCollaboration = value;
        }

        public List<ProfileCollectionItem> Profiles { get; set; }

        private ProfileCollectionItem _profileCollectionItem;
        public ProfileCollectionItem SelectedProfile
        {
            get
            {
                // Once a profile is stored it is returned unchanged, so later changes to the
                // last-used code are not picked up by this instance.
                if (_profileCollectionItem != null)
                {
                    return _profileCollectionItem;
                }
                
                // The choice runs in this order: the last-used code if one is stored; otherwise
                // the profile matching the single synced profile when exactly one is synced;
                // otherwise the first profile by name.
                var lastCode = Xm8State.UserLastUsed.LibrariedXaSearchProfile;
                if (string.IsNullOrEmpty(lastCode))
                {
                    var collection = InstanceSettings.Instance.SyncedProfiles;
                    // This assigns through the setter, so ProfileCode and the last-used code are
                    // updated too. If no item matches, the field stays null and the next read
                    // searches again.
                    SelectedProfile = collection.Count == 1 ? 
                        Profiles.FirstOrDefault(item => item.Code == collection[0].Code) : 
                        Profiles.FirstOrDefault();
                }
                else
                {
                    // If the saved code matches no profile, this yields null with no fallback to
                    // the first profile.
                    SelectedProfile = Profiles.FirstOrDefault(profile => profile.Code == lastCode);
                }
                return _profileCollectionItem;
            }
            set
            {
                // A null value clears ProfileCode but leaves the stored last-used code as it was.
                var code = value?.Code;
                _profileCollectionItem = value;
                ProfileCode = code;

                if (!string.IsNullOrEmpty(code))
                {
                    Xm8State.UserLastUsed.LibrariedXaSearchProfile = code;
                }
            }
        }

        private AssignmentRequestType _estimateType;
        public AssignmentRequestType EstimateType
        {
            get
            {
                if (_estimateType == null)
                {
                    // With the two types added by InitializeEstimateTypes, a persisted false
                    // selects the first and true selects the second.
                    EstimateType = EstimateTypes.FirstOrDefault(item => item.IsCollaboration == IsCollaboration);
                }
                return _estimateType;
            }
            set
            {
                _estimateType = value;
                // Assigning null stores false as the persisted collaboration flag.
                IsCollaboration = (_estimateType?.IsCollaboration).GetValueOrDefault();
            }
        }

        public List<AssignmentRequestType> EstimateTypes { get; } = 
            new List<AssignmentRequestType>();

        public IXm8State Xm8State { get; set; } = 
            Shared.Data.GlobalXm8StateWrapper.Xm8State.ConstructICopy() as IXm8State;

        public LordeVexRequestModel()
        {
            InitializeEstimateTypes();
            PopulateProfiles();
        }

        private void PopulateProfiles()
        {
            var profileHelper = new ProfileHelper(DeviceSettings.Instance, Xm8State);
            // Ordering by translated name decides which profile FirstOrDefault returns in
            // SelectedProfile's fallback. Every item gets true as its fourth argument.
            Profiles = profileHelper.ValidProfileCodes
                .Select(profileCode => new ProfileCollectionItem(
                    profileCode,
                    profileHelper.GetTranslatedProfileName(profileCode),
                    profileHelper.HasProfileBeenSynced(profileCode),
                    true))
                .OrderBy(profileListItem => profileListItem.Name)
                .ToList();
        }

        private void InitializeEstimateTypes()
        {
            // The order is significant because EstimateType's default takes the first type whose
            // flag matches: index 0 is non-collaboration and index 1 is collaboration.
            EstimateTypes.Add(new AssignmentRequestType(RS.PROJECT_STATUS_COMPLETED, false));
            EstimateTypes.Add(new AssignmentRequestType(RS.COLLABORATION, true));
        }
    }
}
