/*
 * Keeps the set of synced profile codes in preferences and turns codes into translated display
 * names. The full list of valid codes comes from the core tables of the shared state. Every method
 * re-reads preferences on each call, and every write replaces the stored array as a whole. The
 * list builders translate each code and sort by the translated name.
 */
using Ixrerio.Interface.ITables;

using System;
using System.Collections.Generic;
using System.Linq;

using Ixrerio.Data;

using Shared.Managers;
using Shared.Data;
using Shared.Interfaces;
using Shared.Res;

namespace Shared.Util
{
	/// <summary>
	/// ProfileHelper performs all functions involving profiles
	/// stored on the device.
	/// </summary>
	public class ProfileHelper : IProfileHelper
	{
		readonly IPreferences _preferences;
		readonly IXm8State _xm8State;

		/// <summary>
		/// Pulls the preferences and state from the factory and global wrapper; the other
		/// constructor lets callers supply their own.
		/// </summary>
		public ProfileHelper () : this(FactoryManager.PreferenceFactory.Create(), GlobalXm8StateWrapper.Xm8State)
		{
		}

		public ProfileHelper(IPreferences preferences, IXm8State xm8State)
		{
			_preferences = preferences;
			_xm8State = xm8State;
		}

		public bool HasProfileBeenSynced(string profileCode)
		{
			// Plain string equality, so matching is case-sensitive and a null code matches only a
			// null entry.
			return _preferences.SyncedProfileCodes.Any(code => code == profileCode);
		}

		public void SetProfileAsSynced(string profileCode)
		{
			string[] profileCodes = _preferences.SyncedProfileCodes;
			// Read-copy-write: the array is copied into a list, extended and assigned back whole,
			// and a code already present is not added twice.
			if (!profileCodes.Contains(profileCode))
			{
				var list = profileCodes.ToList();
				list.Add(profileCode);
				_preferences.SyncedProfileCodes = list.ToArray();
			}
		}

		public void SetProfilesAsSynced(string[] profileCodes)
		{
			// Replaces the stored set outright, with no merge and no removal of duplicates.
			_preferences.SyncedProfileCodes = profileCodes;
		}

		public void SetProfileAsNotSynced(string profileCode)
		{
			string[] profileCodes = _preferences.SyncedProfileCodes;
			// IndexOf finds only the first occurrence, so a code stored twice needs two calls to
			// be gone.
			int index = Array.IndexOf(profileCodes, profileCode);
			if (index >= 0)
			{
				var list = profileCodes.ToList();
				list.RemoveAt(index);
				_preferences.SyncedProfileCodes = list.ToArray();
			}
		}

		// Returns 2 to 3 letter profileCode as unique identifier of the project profile/defaults index used by server
		// e.g. EC, ZZZ
		public string GetSyncedProfileCodeFromName(string translatedProfileName)
		{
			// Each synced code is translated and compared to the name; null comes back when none
			// matches, and if two codes translate to the same name the first one wins.
			return _preferences.SyncedProfileCodes.FirstOrDefault(profileCode => GetTranslatedProfileName(profileCode) == translatedProfileName);
		}

		public IEnumerable<string> SyncedProfileNames {
			// Lazy sequence: preferences are read and names translated again on each enumeration.
			get { return _preferences.SyncedProfileCodes.Select(GetTranslatedProfileName); }
		}

		public string[] ValidProfileCodes {
			get {
				return _xm8State.CoreTables.GetValidProfiles();
			}
		}

		public string GetTranslatedProfileName(string profileCode)
		{
			// "--" is not looked up in the core tables and gets the global data label instead.
			if (profileCode == "--")
				return RS.GLOBAL_DATA;
			return Core.Data.Language.GetTranslatedProfileName(_xm8State.CoreTables.ProfileMethods.GetProfileName(profileCode));
		}

		public string[] GetProfileCodesForList(SelectedListTypeIndex listType)
		{
			// Only LocalList uses the synced codes; every other list type gets all valid codes.
			return listType == SelectedListTypeIndex.LocalList ? _preferences.SyncedProfileCodes : ValidProfileCodes;
		}

		public string[] GetTranslatedProfileNames (string[] profileCodes)
		{
			return profileCodes.Select (GetTranslatedProfileName).ToArray ();
		}

		public List<ProfileItem> GetValidProfileItems()
		{
			return ValidProfileCodes.Select(x => new ProfileItem(GetTranslatedProfileName(x), x)).OrderBy(item => item.DisplayName).ToList();
		}

		public List<ProfileItem> GetSyncedProfileItems()
		{
			return _preferences.SyncedProfileCodes.Select(x => new ProfileItem(GetTranslatedProfileName(x), x))
				.OrderBy(item => item.DisplayName)
				.ToList();
		}

		public List<ProfileItemSel> GetSelProfiles(IProjectFilterModel filterModel)
		{
			string[] filterProfiles = filterModel.Profiles;
			// A code is marked selected when it appears in the filter's Profiles; a null Profiles
			// array throws here.
			return GetProfileCodesForList(filterModel.IsLocal ? SelectedListTypeIndex.LocalList : SelectedListTypeIndex.CloudProjectList)
				.Select(code => new ProfileItemSel(GetTranslatedProfileName(code), code) { IsSelected = filterProfiles.Contains(code) })
				.OrderBy(item => item.Name)
				.ToList();
		}
	}
}
