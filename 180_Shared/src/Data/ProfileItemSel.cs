/*
 * Profile entry that adds selection and sync flags, sorts by name, and reads and writes its
 * last-updated time through a preferences object keyed by ProfileCode instead of a field.
 */
using Shared.Interfaces;
using Shared.Managers;
using Ixrerio.Data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Data
{
	public class ProfileItemSel : ProfileItem, IComparable
	{
        private IPreferences Preferences { get; set; }

		public bool IsSelected { get; set; }
		public bool IsSyncing { get; set; }
		public DateTime LastUpdated
		{
			get { return this.Preferences.GetProfileLastUpdated(ProfileCode); }
			set { this.Preferences.SetProfileLastUpdated(ProfileCode, value); }
		}

		public ProfileItemSel(string name, string code)
			: base(name, code)
		{
            Preferences = FactoryManager.PreferenceFactory.Create();
		}

		public int CompareTo(object obj)
		{
			// An argument of any other type throws InvalidCastException; null passes the cast but
			// then throws when Name is read.
			var profile = (ProfileItemSel)obj;

			string profileName = profile.Name;
			return Name.CompareTo(profileName);
		}

		public ProfileItemSel CloneItem()
		{
			// LastUpdated is not copied; the clone reads it through its own preferences object
			// under the same code.
			return new ProfileItemSel(Name, ProfileCode)
				   {
					   IsSelected = IsSelected,
					   IsSyncing = IsSyncing,
				};
		}
	}

	public static class ProfileItemSelEnumerableExtensions
	{
		public static List<ProfileItemSel> Clone(this List<ProfileItemSel> copy)
		{
			return copy.Select(item => item.CloneItem()).ToList();
		}
	}
}
