/*
 * Declares the table of installed profile records, addressed by integer id and optionally by a
 * version string, with a settable Version property. Record operations come in two sets, one keyed
 * by id alone and one by version plus id, and CopyVersion duplicates records from one version
 * string to another. The join and filter queries take an IProfile table as an argument and yield
 * JoinedProfileRecord sequences, valid profile codes or CD-key feature strings. ICoreTables
 * exposes matching methods without that argument. The async forms deliver their results to
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IInstalledProfile : ISharedInstanceTable
    {
        string Version { get; set; }

        bool Add(InstalledProfileRecord rec);

        bool Exists(int id);

        /// <summary>
        /// Takes an atMost limit alongside the id; the versioned Count takes the same limit.
        /// </summary>
        int Count(int id, int atMost);

        /// <summary>
        /// Returns an array rather than a single record, so callers must handle any number of
        /// records for one id, including none.
        /// </summary>
        InstalledProfileRecord[] Get(int id);

        bool Update(int id, InstalledProfileRecord rec);

        bool AddOrUpdate(bool? exists, InstalledProfileRecord rec);

        bool Delete(int id);

        bool Exists(string version, int id);

        int Count(string version, int id, int atMost);

        InstalledProfileRecord[] Get(string version, int id);

        bool Update(string version, int id, InstalledProfileRecord rec);

        bool AddOrUpdate(bool? exists, string version, InstalledProfileRecord rec);

        bool Delete(string version, int id);

        bool CopyVersion(string oldVersion, string newVersion);

        /// <summary>
        /// Uses the same three exclusion flags as ICoreTables.GetInstalledProfileRecs, with the
        /// profile table passed in explicitly.
        /// </summary>
        IEnumerable<JoinedProfileRecord> GetJoin(IProfile profileTbl, ApplicationEnum app,
                                                 bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions);

        IEnumerable<JoinedProfileRecord> GetValidProfileRecs(IProfile profileTbl,
                                                             bool excludeDisallowedVersions);

        string[] GetValidProfiles(IProfile profileTable);

        /// <summary>
        /// Judges a single InstalledProfileRecord rather than an id or version.
        /// </summary>
        bool IsAllowedVersion(InstalledProfileRecord rec);

        string[] GetDistinctStoredVersions();

        string[] GetCDKeyFeatures(IProfile profileTbl);

        void GetAsync(int id, Action<System.Collections.ObjectModel.ObservableCollection<InstalledProfileRecord>> onComplete);

        /// <summary>
        /// profileTable must not be null, while version and onComplete may be null, so a caller can
        /// start the pre-cache without waiting on a callback.
        /// </summary>
        void PreCacheInstalledProfilesAsync([NotNull] IProfile profileTable, [CanBeNull] string version,
                                            ApplicationEnum app,
                                            bool excludeSystem,
                                            bool excludeExpired, bool excludeDisallowedVersions, [CanBeNull] Action onComplete);

        void GetJoinAsync(IProfile profileTable, ApplicationEnum app, bool excludeSystem, bool excludeExpired,
                          bool excludeDisallowedVersions,
                          Action<System.Collections.ObjectModel.ObservableCollection<JoinedProfileRecord>> OnComplete);

        /// <summary>
        /// This async form takes excludeSystem, whereas the synchronous GetValidProfileRecs takes
        /// excludeDisallowedVersions.
        /// </summary>
        void GetValidProfileRecsAsync(IProfile profileTable, bool excludeSystem,
                                      Action<System.Collections.ObjectModel.ObservableCollection<JoinedProfileRecord>> OnComplete);

        void GetCDKeyFeaturesAsync(IProfile profileTbl, Action<IList<string>> OnComplete);

        void GetValidProfilesAsync(IProfile profileTable,
                                   Action<System.Collections.ObjectModel.ObservableCollection<string>> onComplete);
    }
}
