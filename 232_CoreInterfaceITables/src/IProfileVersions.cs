/*
 * Declares the shared table of ProfileVersionsRecord entries keyed by integer id and version
 * string, with queries for whether an id is allowed in the current or a named version.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;

namespace Core.Interface.ITables
{
    public interface IProfileVersions : ISharedInstanceTable
    {
        bool Add(ProfileVersionsRecord rec);

        bool Update(int id, string version, ProfileVersionsRecord rec);

        bool Delete(int id, string version);

        bool GetRecs(out ProfileVersionsRecord[] recs);

        /// <summary>
        /// Returns a dictionary keyed by version string; the negate flag is passed in alongside the
        /// id.
        /// </summary>
        Dictionary<string, ProfileVersionsRecord> GetVersions(int id, bool negate);

        bool AllowedInCurrentVersion(int id);

        bool AllowedInVersion(string version, int id);
    }
}
