/*
 * Wraps a TableManagerCollection and exposes its CoreTables manager through Core. Each constructor
 * hands its managers to the base and then scans them for the first CoreTables, leaving Core null
 * if there is none. MoveDataToShared uses Core's shared tables to add live-profile version entries
 * for installed profiles and to record the current version in versions.ini.
 */
using Core.Interface.IDatabase;
using Core.Data;
using Core.Interface.ITables;
using Core.Db.Database;
using System;
using System.Security.Permissions;
using System.Collections.Generic;
using Core.Sys;

namespace Core.Db.Tables
{
  public class CoreTableManagers: TableManagerCollection
  {
    private CoreTables _coreTables;

    public CoreTableManagers(SharedTables sharedTables)
     : base(new TableManager[] {new CoreTables(sharedTables)})
      => AssignLocalCopies();
    
    public CoreTableManagers(CoreTables core)
     : base(new TableManager[] {core})
      => AssignLocalCopies();
    
    public CoreTableManagers(CoreTableManagers coreTms)
     : base(coreTms)
      => AssignLocalCopies();

    public CoreTables Core => _coreTables;

    /// <summary>
    /// Stops at the first CoreTables found.
    /// </summary>
    private void AssignLocalCopies() {
      foreach (var tm in TableManagers) {
        var tm2 = (TableManager)tm;
        if (tm2 is CoreTables coreTables) { _coreTables = coreTables; break; }
      }
    }

    // Importing data from SQLite to shared tables on install -> we must Add provided data to the existing table, not Update.
    // To Update, we need to provide key values in the SQLite data, which would be run-time specific.
    public bool MoveDataToShared() {
      // Adds entries rather than updating existing ones: each installed profile without an entry
      // gets a new doc stamped with the current version and with the transferred flag set to true.
      // The whole doc is then written back, and the profile table is synced. Always returns true.
      var versionsDoc = CoreState.GetLiveProfileVersionsDoc(Core.Shared.SharedInstanceData);
      string curVersion = VersionData.CurrentVersionStoredValue;
      foreach (var itlRec in Core.Shared.InstalledProfile.Get(null, -1)) {
        var profileDoc = versionsDoc.GetProfileDoc(itlRec.ID);
        if (profileDoc == null) { 
          profileDoc = new LiveProfileDoc { ID = itlRec.ID };
          profileDoc.SetStoredVersion(curVersion, false);
          profileDoc.SetTransferredStoredVersion(curVersion, true);
          versionsDoc.LiveProfiles.Add(profileDoc);
        }
      }
      CoreState.UpdateLiveProfileVersionsDoc(versionsDoc, Core.Shared.SharedInstanceData);
      Core.ProfileTable.SyncWithShared();
      // Update Actual Version List
      if (!VersionData.IsHistoricalVersion) {
        // Adds the current version to the Actual Versions section only when no entry for it exists
        // yet and the build is not a historical version.
        if (Core.Shared.IniFile.Count("versions.ini", "Actual Versions", curVersion, 1) == 0) {
          Core.Shared.IniFile.AddOrUpdate(false, "versions.ini", "Actual Versions", curVersion, VersionData.CurrentVersionActualValue);
        } 
      }
      return true;
    }
  }

  /// <summary>
  /// Immutable group of an instance number, product and instance type, set once in the constructor.
  /// </summary>
  internal class InstanceInfo {
    internal readonly int BaseInstance;
    internal readonly BuildProductEnum InstanceProduct;
    internal readonly InstanceType InstanceType;

    internal InstanceInfo(int baseInstance, BuildProductEnum instanceProduct, InstanceType instanceType) {
      BaseInstance = baseInstance; InstanceProduct = instanceProduct; InstanceType = instanceType;
    }
  }
}
