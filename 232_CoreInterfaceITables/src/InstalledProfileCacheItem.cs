using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Core.Sys;

namespace Core.Interface.ITables
{
    // This is what is serialized to cache the installed profile table
    [DataContract]
    public class InstalledProfileCacheItem
    {
        // The tree list of profiles
        [CanBeNull]
        [DataMember]
        public ObservableCollection<JoinedProfileRecord> Recs { get; set; }

        /// <summary>
        /// Serialized with the profile tree so both come back together from the cache.
        /// </summary>
        [DataMember]
        [CanBeNull]
        public ObservableCollection<string> ValidProfiles { get; set; }
    }
}
