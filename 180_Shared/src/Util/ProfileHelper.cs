/*
 * Keeps the list of synced profile codes in preferences and turns profile codes into translated
 * display names for lists and filters. The synced codes exist only as an array on the preferences
 * object, and each edit copies it into a list, changes it and assigns a new array back, so the
 * preferences setter receives a whole array. Valid codes come from the core tables of the shared
 * state, and the list-building methods choose between synced and valid codes by local or online
 * list type.
 */
using Core.Data;
using Core.Interface.ITables;
using Shared.Data;
using Shared.Interfaces;
using Shared.Managers;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.Interface.ITables;

namespace Shared.Util
{
    public class ProfileHelper : IProfileHelper
    {
        private readonly IPreferences _preferences;
        private readonly IXm8State _xm8State;

        /// <summary>
        /// Uses the factory-made preferences and the global state; the other constructor lets
        /// callers supply both.
        /// </summary>
        public ProfileHelper() : this(FactoryManager.PreferenceFactory.Create(), GlobalXm8StateWrapper.Xm8State)
        {
        }

        public ProfileHelper(IPreferences preferences, IXm8State xm8State)
        {
            _preferences = preferences;
            _xm8State = xm8State;
        }

        public bool HasProfileBeenSynced(string profileCode)
        {
            return _preferences.SyncedProfileCodes.Any(code => code == profileCode);
        }

        public void SetProfileAsSynced(string profileCode)
        {
            var syncedProfiles = _preferences.SyncedProfileCodes;

            // The Contains check keeps each code at most once in the stored array.
            if (!syncedProfiles.Contains(profileCode))
            {
                var temp = syncedProfiles.ToList();
                temp.Add(profileCode);
                _preferences.SyncedProfileCodes = temp.ToArray();
            }
        }

        public void SetProfilesAsSynced(string[] profileCodes)
        {
            // Replaces the whole list as given, without removing duplicates.
            _preferences.SyncedProfileCodes = profileCodes;
        }

        public void SetProfileAsNotSynced(string profileCode)
        {
            var syncedProfiles = _preferences.SyncedProfileCodes;
            // IndexOf finds the first match only, so a code stored twice loses just one copy per
            // call.
            var index = Array.IndexOf(syncedProfiles, profileCode);
            if (index >= 0)
            {
                var temp = syncedProfiles.ToList();
                temp.RemoveAt(index);
                _preferences.SyncedProfileCodes = temp.ToArray();
            }
        }
        
        public string GetSyncedProfileCodeFromName(string translatedProfileName)
        {
            // Translates each synced code and returns the first whose name matches, or null when
            // none does; if two codes translate to the same name, the earlier one in the array
            // wins.
            return _preferences.SyncedProfileCodes.FirstOrDefault(profileCode =>
                GetTranslatedProfileName(profileCode) == translatedProfileName);
        }

        public IEnumerable<string> SyncedProfileNames => _preferences.SyncedProfileCodes.Select(GetTranslatedProfileName);

        public string[] ValidProfileCodes => _xm8State.CoreTables.GetValidProfiles();
        
        public string GetTranslatedProfileName(string profileCode)
        {
            // The code "--" is not looked up in the tables and maps to the global-data resource
            // text instead.
            return profileCode == "--"
                ? Res.RS.GLOBAL_DATA
                : Language.GetTranslatedProfileName(_xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode));
        }

        public string[] GetProfileCodesForList(SelectedListTypeIndex listType)
        {
            // Only LocalList reads the synced codes; every other list type gets the valid codes.
            return listType == SelectedListTypeIndex.LocalList
                ? _preferences.SyncedProfileCodes
                : ValidProfileCodes;
        }

        public string[] GetTranslatedProfileNames(string[] profileCodes)
        {
            return profileCodes.Select(GetTranslatedProfileName).ToArray();
        }
        
        public List<Ixrerio.Data.ProfileItem> GetValidProfileItems()
        {
            return ValidProfileCodes.Select(x =>
                new Ixrerio.Data.ProfileItem(GetTranslatedProfileName(x), x))
                .OrderBy(item => item.DisplayName).ToList();
        }
        public List<ProfileItemSel> GetSelProfiles(IProjectFilterModel filterModel)
        {
            var filterProfiles = filterModel.Profiles;
            // Each item is marked selected when the filter's profiles contain its code, then the
            // list is sorted by translated name.
            return GetProfileCodesForList(filterModel.IsLocal ?
                SelectedListTypeIndex.LocalList : SelectedListTypeIndex.OnlineList).Select(code =>
                    new ProfileItemSel(GetTranslatedProfileName(code), code)
                    {
                        IsSelected = filterProfiles.Contains(code)
                    }).OrderBy(item => item.Name).ToList();
        }
    }
}
