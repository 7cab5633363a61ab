/*
 * Adds selection and syncing flags, name ordering and copying to a ProfileItem. LastUpdated has no
 * field of its own. It goes through an IPreferences instance that the constructor gets from
 * FactoryManager, keyed by ProfileCode, so all objects with one code share it.
 */
using System;
using System.Collections.Generic;
using Shared.Interfaces;
using Shared.Managers;
using Ixrerio.Data;

namespace Shared.Data
{
    public class ProfileItemSel : ProfileItem, IComparable
    {
        private IPreferences Preferences { get; set; }

        public bool IsSelected { get; set; } = false;

        public bool IsSyncing { get; set; } = false;

        public DateTime LastUpdated
        {
            get { return Preferences.GetProfileLastUpdated(ProfileCode); }            
            set { Preferences.SetProfileLastUpdated(ProfileCode, value); }
        }

        public ProfileItemSel(string name, string code) : base(name, code) 
        {
            Preferences = FactoryManager.PreferenceFactory.Create();
        }

        /// <summary>
        /// Casts obj without a check, so an argument of another type throws InvalidCastException
        /// and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            var rhs = ((ProfileItemSel)obj).Name;
            return Name.CompareTo(rhs);
        }
        public ProfileItemSel CloneItem()
        {
            return new ProfileItemSel(Name, ProfileCode)
            {
                IsSelected = IsSelected,
                IsSyncing = IsSyncing,
                //  LastUpdated will already be the same because it is a instance wide setting
            };
        }
    }

    public static class ProfileItemSelEnumerableExtensions
    {
        public static List<ProfileItemSel> Clone(this List<ProfileItemSel> copy)
        {
            // Builds a new list of new items from CloneItem, so changing a copy's IsSelected
            // leaves the source untouched.
            return copy.ConvertAll(item => item.CloneItem());
        }
    }
}
