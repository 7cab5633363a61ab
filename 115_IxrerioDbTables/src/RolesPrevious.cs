/*
 * Reads the roles table of a previous database and runs one of two data conversions on it when
 * UpdateLayout asks. For layout version 2 it moves every role of an installed profile into the
 * shared "--" profile and records each old role key against its new key in a map. That map goes to
 * the security master, users and user-roles tables of the same PreviousDatabase, and then a
 * DEFAULT role is built per instance. For version 6 it rereads every role document and writes it
 * back in place. Both conversions switch the inherited Instance per row and restore it in finally
 * blocks.
 */
using System;
using System.Linq;
using System.Data;
using System.Collections.Generic;
using Core.Db.Tables;
using Core.Sys;
using Core.Interface.ITables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Data;

namespace Ixrerio.Db.Tables
{
  //--------------------------------------------------------------------------
  public class RolesPrevious: SimpleInstanceTable
  {
    /// <summary>
    /// Positions in the columns array from GetLayout. GetColumnsForRecord and
    /// GetColumnValuesFromRec list them in this same order.
    /// </summary>
    private const int colInstance = 0;
    private const int colApp = 1;
    private const int colProfile = 2;
    private const int colCode = 3;
    private const int colDesc = 4;
    private const int colCRC = 5;
    private const int colDoc = 6;

    /// <summary>
    /// Kept beside the base table so the conversions can reach the other tables and the profile
    /// list held by the same PreviousDatabase.
    /// </summary>
    [NotNull] private readonly PreviousDatabase _previousDatabase;

    //........................................................................
    [NotNull]
    internal static TableLayout GetLayout()
    {
      var columns = new[] {
        new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("app", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("profile", Column.DataTypeEnum.String, false, 2, 0, true, true, null, StringCaseEnum.Unknown),
        new Column("code", Column.DataTypeEnum.String, false, 20, 0),
        new Column("description", Column.DataTypeEnum.String, true, 40, 0),
        new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
        Column.BlobColumn("doc", true, 1024*1024, ".zip", true),
      };
      // i0 identifies a role by instance, application, profile and code. Exists, Get and Update
      // build their conditions from application, profile and code on top of the base filter
      // conditions.
      var indexes = new[] {
        new Index("i0", new[] {columns[colInstance], columns[colApp], columns[colProfile], columns[colCode]}, true, true),
      };
      return new TableLayout("roles", columns, indexes);
    }

    //........................................................................
    internal RolesPrevious(PreviousDatabase database)
      : base(GetLayout(), database.Database)
    {
      _previousDatabase = database;
    }

    //........................................................................
    public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
    {
      // Any version other than 2 or 6, and any call with updateLayout set, leaves reason null and
      // reports success without touching data.
      reason = null;
      switch (layoutVersion)
      {
        case 2:
          // Conversions run only on the pass where updateLayout is false.
          if (!updateLayout)
            if (!DoPrivilegeConversions(out reason))
              return false;
          break;
        case 6:
          if (!updateLayout)
            if (!ConvertToVersion1(out reason))
              return false;
          break;
      }
      return true;
    }

    //........................................................................
    private bool DoPrivilegeConversions(out string reason)
    {
      // The profile list must be set on PreviousDatabase first. Without it nothing is converted,
      // and this message is returned as reason.
      if (_previousDatabase._installedProfilesForConversion == null)
      {
        reason = "Must set _installedProfilesForConversion in PreviousDatabase before launching conversions";
        return false;
      }
      // Copies the list into a set, skipping nulls and duplicates, so the Contains checks in
      // ConvertRoles see each profile once.
      var installedProfiles = new SysDictionary<string>();
      foreach (var profile in _previousDatabase._installedProfilesForConversion)
        if (profile != null)
          installedProfiles.AddIfNotExists(profile);

      // ConvertRoles fills this with old role key to new role key, and the other tables'
      // conversions then read it.
      var roleMap = new Dictionary<string, string>();

      // Order matters here. Roles must be moved to "--" and mapped before the security master,
      // users and user roles are rewritten against roleMap. CreateNewDefault looks the moved roles
      // up under "--", so it runs last.
      if (!ConvertRoles(installedProfiles, roleMap, out reason))
        return false;

      List<string> roleCodes;   // based on security master
      if (!_previousDatabase.SecurityMaster.ConvertRoles(installedProfiles, roleMap, out roleCodes, out reason))
        return false;

      if (!_previousDatabase.Users.ConvertRoles(false, installedProfiles, roleCodes, roleMap, out reason))
        return false;

      if (!_previousDatabase.UserRoles.ConvertRoles(false, roleMap, out reason))
        return false;

      CreateNewDefault();

      reason = null;
      return true;
    }

    //........................................................................
    [NotNull]
    private WhereConditions GetWhereConditions(ApplicationEnum app, List<string> profiles, string code)
    {
      // Each given filter narrows the base conditions with And. None, null profiles and null code
      // add nothing, so (ApplicationEnum.None, null, null) yields only the base conditions.
      var conditions = base.GetFilterConditions(FilterLevel);
      if (app != ApplicationEnum.None)
        conditions.And(new WhereCondition(colApp, (int)app));
      if (profiles != null)
        conditions.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
      if (code != null)
        conditions.And(new WhereCondition(colCode, code));
      return conditions;
    }

    //........................................................................
    [NotNull]
    private WhereConditions GetWhereConditions(ApplicationEnum app, string profile, string code)
    {
      // Wraps the single profile in a list, so it is matched with InList. A null profile becomes a
      // one-item list rather than being skipped.
      return GetWhereConditions(app, new List<string> {profile}, code);
    }

    //........................................................................
    private bool Exists(ApplicationEnum app, [NotNull] string profile, [NotNull] string code)
    {
      // True when at least one row matches application, profile and code within the base filter
      // conditions.
      return Count(GetWhereConditions(app, profile, code), 1) > 0;
    }

    //........................................................................
    [NotNull]
    private int[] GetColumnsForRecord()
    {
      var columns = new[] {colInstance, colApp, colProfile, colCode, colDesc, colCRC, colDoc};
      // Replaces the first slot with _colInstance, the instance column of the base class, in place
      // of the local colInstance constant.
      columns[0] = _colInstance;
      return columns;
    }

    //........................................................................
    [NotNull]
    private bool GetColumnValuesFromRec([NotNull] RoleRecord record, out ColumnValue[] columnValues)
    {
      byte[] compressedDoc;
      // The privileges document is compressed before storing. If compression fails, no values are
      // produced and callers treat the record as not written.
      if (!CompressDoc(record.PrivilegesDoc, 6, out compressedDoc))
      {
        columnValues = null;
        return false;
      }
      columnValues = new[] {
        new ColumnValue(_colInstance, Instance),
        new ColumnValue(colApp, record.Application),
        new ColumnValue(colProfile, record.Profile),
        new ColumnValue(colCode, record.Code),
        new ColumnValue(colDesc, record.Description),
        new ColumnValue(colCRC, record.CRC),
        new ColumnValue(colDoc, compressedDoc),
      };
      return true;
    }

    //........................................................................
    private void FillItemFromRow([NotNull] RolesSelectionItem item, [NotNull] DataRow row)
    {
      item.Application = (ApplicationEnum)GetColumnAsInteger(colApp, row);
      item.Profile = GetColumnAsString(colProfile, row);
      item.Code = GetColumnAsString(colCode, row);
      item.Description = GetColumnAsString(colDesc, row);
    }

    //........................................................................
    private void FillRecordFromRow([NotNull] RoleRecord record, [NotNull] DataRow row)
    {
      // Copies the plain fields first, then the document and the CRC.
      FillItemFromRow(record, row);
      bool isNull;
      var doc = new PrivilegesDoc();
      // On success, a null column clears PrivilegesDoc. If decompression fails, the record keeps
      // whatever PrivilegesDoc it already had.
      if (GetDecompressedDocFromRow(colDoc, row, doc, out isNull))
        record.PrivilegesDoc = isNull ? null : doc;
      // The CRC stored in the row is handed to the record's TestCRC.
      record.TestCRC(GetColumnAsInteger(colCRC, row));
    }

    //........................................................................
    private bool Get(ApplicationEnum app, [NotNull] string profile, [NotNull] string code, [NotNull] out RoleRecord record)
    {
      // The record is always created, so callers get a non-null object even when false is
      // returned.
      record = new RoleRecord();
      DataRowCollection rows;
      // Only the first matching row is used. No match, a failed read or a null first row all give
      // false.
      if (base.GetDataRows(GetColumnsForRecord(), GetWhereConditions(app, profile, code), null, out rows) && rows.Count > 0)
      {
        var row = rows[0];
        if (row != null)
        {
          FillRecordFromRow(record, row);
          return true;
        }
      }
      return false;
    }

    //........................................................................
    private bool Add([NotNull] RoleRecord record)
    {
      ColumnValue[] columnValues;
      if (!GetColumnValuesFromRec(record, out columnValues) || columnValues == null)
        return false;
      // A compression failure returns false before any insert is attempted.
      return Insert(columnValues);
    }

    //........................................................................
    private bool ConvertRoles([NotNull] SysDictionary<string> installedProfiles, [NotNull] Dictionary<string, string> roleMap, out string reason)
    {
      var failedCodes = new List<string>();
      DataRowCollection rows;
      // Reads role rows with no where conditions; each row's instance is then taken from the row
      // itself.
      if (!base.GetDataRows(GetColumnsForRecord(), null, null, out rows) || rows == null)
      {
        reason = "Could not get roles from database";
        return false;
      }
      // Saved so the finally block can restore Instance after it is switched per row below.
      var instance = Instance;
      try
      {
        foreach (DataRow row in rows)
        {
          if (row != null)
          {
            var record = new RoleRecord();
            FillRecordFromRow(record, row);
            var roleInstance = GetColumnAsInteger(_colInstance, row);
            // Key of the role before conversion, used both in failure reports and as the roleMap
            // key.
            var roleKey = UserDoc.GetRoleKey(roleInstance, record.Application, record.Profile, record.Code);
            var privileges = new PrivilegesDoc();
            bool isNull;
            // Rows whose document cannot be decompressed are reported as failures. Rows with a
            // null document, a null code or profile, or a profile that is neither "00" nor
            // installed are skipped without a report.
            if (!GetDecompressedDocFromRow(colDoc, row, privileges, out isNull))
              failedCodes.Add(roleKey);
            else
              if (!isNull)
                if (record.Code != null && record.Profile != null)
                  if (record.Profile == "00" || installedProfiles.Contains(record.Profile))
                  {
                    // Add writes Instance into the new row, so Instance is set to the row's own
                    // instance first.
                    Instance = roleInstance;
                    // In the ResInsure build, a role of profile "2T" or "00" whose code already
                    // exists under "--" is mapped onto that existing role. No suffixed copy is
                    // made.
                    if (BuildType.Product == BuildProductEnum.ResInsure)
                      if (record.Profile == "2T" || record.Profile == "00")
                      {
                        if (Exists(record.Application, "--", record.Code))
                        {
                          roleMap.Add(roleKey, UserDoc.GetRoleKey(roleInstance, record.Application, "--", record.Code));
                          continue;   // already exists
                        }
                      }
                    // Example: code ADMIN in profile 2T becomes code ADMIN_2T in profile "--".
                    record.Code = string.Format("{0}_{1}", record.Code, record.Profile);
                    record.Profile = "--";
                    record.PrivilegesDoc = privileges;
                    var exists = Exists(record.Application, record.Profile, record.Code);
                    // An existing target counts as success, so running the conversion again maps
                    // rows without inserting duplicates.
                    var success = exists || Add(record);
                    if (!success)
                      failedCodes.Add(roleKey);
                    else
                      roleMap.Add(roleKey, UserDoc.GetRoleKey(roleInstance, record.Application, "--", record.Code));
                  }
          }
        }
      }
      finally
      {
        Instance = instance;
      }
      // Failed keys are only reported in reason; true is still returned, so DoPrivilegeConversions
      // carries on with the other tables.
      reason = failedCodes.Count == 0 ? null : string.Format("Unable to convert roles ({0})", string.Join(", ", failedCodes.ToArray()));
      return true;               
    }

    //........................................................................
    private void CreateNewDefault()
    {
      var securityMaster = _previousDatabase.SecurityMaster;
      // Without distinct instances from the security master, there is nothing to build.
      var instances = securityMaster.GetDistinctInstances();
      if (instances == null)
        return;

      // Both instances are saved and restored in finally, because the loop switches the security
      // master and this table to each instance in turn.
      var masterInstance = securityMaster.Instance;
      var instance = Instance;

      try
      {
        foreach (var _instance in instances)
        {
          securityMaster.Instance = _instance;
          Instance = _instance;

          SecurityMasterDoc securityMasterDoc;
          // Only instances with a security master entry for ApplicationEnum.Jalterel and profile
          // "00" get a default role.
          if (securityMaster.Get(ApplicationEnum.Jalterel, "00", out securityMasterDoc))
          {
            var privs = new TestablePrivileges<PrivilegeEnum>(new Privileges());
            var fail = false;
            // Merges the privileges of every listed role, looked up under the "--" profile that
            // ConvertRoles moved them to. A single missing role skips the whole instance.
            foreach (RoleDoc role in securityMasterDoc.Roles)
              if (role.Code != null)
              {
                RoleRecord roleRecord;
                if (!Get(securityMasterDoc.Application, "--", role.Code, out roleRecord))
                {
                  fail = true;
                  break;
                }
                privs.Merge(roleRecord.PrivilegesDoc);
              }

            if (!fail)
              if (securityMasterDoc.Profile != null)
              {
                var privilegesDoc = new PrivilegesDoc();
                // Each privilege that is on after merging becomes one named entry in the DEFAULT
                // role's document.
                foreach (var priv in privs.GetPrivsThatAreOn())
                  privilegesDoc.Add(new PrivilegeDoc {Name = privs.PrivilegesBase.PrivilegeToName(priv)});
                var recordNew = new RoleRecord
                  {
                    Application = securityMasterDoc.Application,
                    Profile = "--",
                    Code = "DEFAULT",
                    Description = "Default Security Group",
                    PrivilegesDoc = privilegesDoc,
                  };
                // The security master's role list is replaced by DEFAULT alone, and only when the
                // insert succeeds.
                if (Add(recordNew))
                {
                  var rolesExisting = securityMasterDoc.Roles;
                  rolesExisting.RemoveAll();
                  rolesExisting.Add(new RoleDoc { Code = recordNew.Code });
                  securityMaster.Update(securityMasterDoc.Application, securityMasterDoc.Profile, securityMasterDoc);
                }
              }
          }
        }
      }
      finally
      {
        securityMaster.Instance = masterInstance;
        Instance = instance;
      }
    }

    //........................................................................
    private bool Update(ApplicationEnum app, [NotNull] string profile, [NotNull] string code, [NotNull] RoleRecord record)
    {
      ColumnValue[] columnValues;
      if (!GetColumnValuesFromRec(record, out columnValues) || columnValues == null)
        return false;
      // Succeeds only when exactly one row is updated; zero or several matching rows both count as
      // failure.
      return Update(columnValues, GetWhereConditions(app, profile, code)) == 1;
    }

    //........................................................................
    private bool ConvertToVersion1(out string reason)
    {
      var failedCodes = new List<string>();
      DataRowCollection rows;
      // Same row read as ConvertRoles. Every row with a readable, non-null document is written
      // back under its unchanged key.
      if (!base.GetDataRows(GetColumnsForRecord(), null, null, out rows) || rows == null)
      {
        reason = "Could not get roles from database";
        return false;
      }
      var instance = Instance;
      try
      {
        foreach (DataRow row in rows)
        {
          var record = new RoleRecord();
          FillRecordFromRow(record, row);
          var roleInstance = GetColumnAsInteger(0, row);
          var roleKey = UserDoc.GetRoleKey(roleInstance, record.Application, record.Profile, record.Code);
          var privileges = new PrivilegesDoc();
          bool isNull;
          if (!GetDecompressedDocFromRow(colDoc, row, privileges, out isNull))
            failedCodes.Add(roleKey);
          else
            if (!isNull)
            {
              // GetColumnValuesFromRec writes Instance into the row, so Instance is set to the
              // row's own instance before rewriting.
              Instance = roleInstance;
              record.PrivilegesDoc = privileges;
              // Rewriting passes the document through CompressDoc again, so each stored document
              // is recompressed.
              var success = Update(record.Application, record.Profile, record.Code, record);
              if (!success)
                failedCodes.Add(roleKey);
            }
        }
      }
      finally
      {
        Instance = instance;
      }
      // As in ConvertRoles, failures go only into reason and true is still returned.
      reason = failedCodes.Count == 0 ? null : string.Format("Unable to convert roles to version 1 ({0})", string.Join(", ", failedCodes.ToArray()));
      return true;               
    }
  }
}
