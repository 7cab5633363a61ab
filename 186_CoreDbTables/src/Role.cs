using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Db.Tables {
  /// <summary>
  /// The roles table has roles that users can perform
  /// </summary>
  [Serializable]
  public class Role : CoreInstanceTable, IRole {

    // Columns in the table
    private const int colInstance = 0;
    private const int colApp = 1;
    private const int colProfile = 2;
    private const int colCode = 3;
    private const int colDesc = 4;
    private const int colCRC = 5;
    private const int colDoc = 6;

    // Lengths of fields in database
    internal const int dbLengthCode = 20;
    internal const int dbLengthDesc = 40;


    #region Layout

    private static TableLayout _layout;

    /// <summary>
    /// Get the table layout
    /// </summary>
    [NotNull] public static TableLayout GetLayout() {
      // The layout is built once on first use and then cached for all Role instances. No lock
      // guards the first build.
      return _layout ?? (_layout = CreateTableLayout());
    }

    [NotNull] private static TableLayout CreateTableLayout() {
      // Column definitions
      Column[] columns = new Column[]{
        new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("app", Column.DataTypeEnum.Integer, false, 0, 0),
        new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true,
          null, StringCaseEnum.Unknown),
        new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),
        new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
        new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0),
        Column.XactDocColumn("doc", true, 1 << 20),
      };

      // Index definitions
      Index[] indxs = new Index[]{
        // i0 is unique and clustered
        new Index("i0",
          new Column[] {columns[colInstance], columns[colApp], columns[colProfile], columns[colCode]}, true, true),
      };

      // Index i0 is unique and clustered over instance, app, profile and code. The profile column
      // compares without regard to case.
      TableLayout layout = new TableLayout("roles", columns, indxs);

      return layout;
    }

    #endregion
    #region Construction

    /// <summary>
    /// Construct
    /// </summary>
    /// <param name="database"></param>
    /// <param name="tableOwner"></param>
    /// <param name="coreTables"></param>
    public Role([CanBeNull] Core.Db.Database.Database database, [CanBeNull] string  tableOwner, [CanBeNull] CoreTables coreTables) : 
      base(GetLayout(), database, tableOwner, coreTables) {
    }

    /// <summary>
    /// Construct a copy using the same database and owner
    /// </summary>
    /// <param name="table"></param>
    public Role([NotNull] Role table) : base(table) {
    }

    /// <summary>
    /// Construct a copy for database operations
    /// </summary>
    /// <returns></returns>
    public override ITable ConstructCopy() {
      return new Role(this);
    }

    /// <summary>
    /// This is the column name containing the instance number
    /// </summary>
    public override int InstanceColumn {
      get { return colInstance; }
    }

    #endregion
    
    #region Row/Record mapping

    /// <summary>
    /// Get where conditions for app/profile/code
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    internal WhereConditions GetWhereConditions(ApplicationEnum app = ApplicationEnum.Unknown, string profile = null, 
        string code = null) {
      // A single profile is wrapped in a one-element list. A null profile therefore still adds a
      // profile IN condition holding null; it does not drop the profile filter the way a null list
      // does.
      return GetWhereConditions(app, new List<string>() {profile}, code);
    }

    /// <summary>
    /// Get where conditions for app/profile/code
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profiles"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    internal WhereConditions GetWhereConditions(ApplicationEnum app, [CanBeNull] List<string> profiles, 
        [CanBeNull] string code) {

      // Every query starts from the filter for the current FilterLevel, so lookups stay within it.
      // The optional conditions below only narrow that filter further.
      WhereConditions where = GetFilterConditions(FilterLevel);
      if (app != ApplicationEnum.Unknown)
        where.And(new WhereCondition(colApp, (int) app));

      // A null list means any profile. An empty list still adds an IN condition with no values.
      if (profiles != null)
        where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles.ToArray()));
      if (code != null)
        where.And(new WhereCondition(colCode, code));
      return where;
    }

    private static int[] GetColumnsForRecord() {
      return new[] { colInstance, colApp, colProfile, colCode, colDesc, colCRC, colDoc };
    }

    private void FillItemFromRow([NotNull] RolesSelectionItem item, DataRow row) {
      item.Application = (ApplicationEnum)GetColumnAsInteger(colApp, row);
      item.Profile = GetColumnAsString(colProfile, row);
      item.Code = GetColumnAsString(colCode, row);
      item.Description = GetColumnAsString(colDesc, row);
    }

    private bool FillRecordFromRow([NotNull] RoleRecord record, [NotNull] DataRow row) {
      FillItemFromRow(record, row);
      bool isEmpty;
      PrivilegesDoc privilegesDoc = new PrivilegesDoc();
      // The result is false when the stored document cannot be decompressed. The fields filled
      // above are then already set on the record.
      if (!GetDecompressedDocFromRow(colDoc, row, privilegesDoc, out isEmpty))
        return false;
      // An empty stored document is kept as a null PrivilegesDoc, not an empty document object.
      record.PrivilegesDoc = isEmpty ? null : privilegesDoc;
      // The record checks its privileges against the CRC stored in the row.
      record.TestCRC(GetColumnAsInteger(colCRC, row));
      return true;
    }

    #endregion
    #region Table Operations

    /// <summary>
    /// Determines if a record exists for the app/profile/code
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public bool Exists(ApplicationEnum app, string profile, string code) {
      // The limit of 1 lets the count stop at the first match, because only existence matters
      // here.
      return Count(GetWhereConditions(app, profile, code), 1) > 0;
    }

    /// <summary>
    /// Get a record from the table
    /// </summary>
    /// <param name="app">The record identifier</param>
    /// <param name="profile">The record identifier</param>
    /// <param name="code">The record identifier</param>
    /// <param name="record">Has the record if the return value is true</param>
    /// <returns></returns>
    public bool Get(ApplicationEnum app, string profile, string code, out RoleRecord record) {
      record = new RoleRecord();
      // Get rows from the Db
      DataRowCollection rows;
      bool found = false;
      // Only the first matching row is used. Under the unique index i0 there is at most one row
      // per instance/app/profile/code.
      if (GetDataRows(GetColumnsForRecord(), GetWhereConditions(app, profile, code), null, out rows) && rows.Count > 0) {
        // Fill the record
        FillRecordFromRow(record, rows[0]);
        found = true;
      }
      return found;
    }

    private RolesSelectionItem RowToItem(DataRow row) {
      RolesSelectionItem item = new RolesSelectionItem();
      FillItemFromRow(item, row);
      return item;
    }

    /// <summary>
    /// Gets all of the records from the database
    /// </summary>
    /// <param name="app">If not unknown, only those records for the app are returned</param>
    /// <param name="profiles">If not null, only those records under the profiles are returned</param>
    /// <returns></returns>
    public List<RolesSelectionItem> GetSelectionItems(
        ApplicationEnum app = ApplicationEnum.Unknown, List<string> profiles = null) {

      int[] retCols = new[] { colApp, colProfile, colCode, colDesc };
      OrderBy[] orderBys = { new OrderBy(colApp, false), new OrderBy(colProfile, false), new OrderBy(colCode, false) };
      // Get rows from the Db
      DataRowCollection rows;
      if (!GetDataRows(retCols, GetWhereConditions(app, profiles, null), orderBys, out rows))
        return null;

      List<RolesSelectionItem> items = new List<RolesSelectionItem>();
      foreach (DataRow dataRow in rows) 
        items.Add(RowToItem(dataRow));
      return items;
    }


    /// <summary>
    /// Adds a record to the table
    /// </summary>
    /// <param name="record">The values in a record to add</param>
    /// <returns>false if the record could not be added</returns>
    public bool Add([NotNull] RoleRecord record) {
      byte[] doc;
      if (!CompressDoc(record.PrivilegesDoc, colDoc, out doc))
        return false;
      // Add the record to the table
      ColumnValue[] colVals = {
        new ColumnValue(colInstance, Instance),
        new ColumnValue(colApp, record.Application),
        new ColumnValue(colProfile, record.Profile),
        new ColumnValue(colCode, record.Code),
        new ColumnValue(colDesc, record.Description),
        new ColumnValue(colCRC, record.CRC),
        new ColumnValue(colDoc, doc)
      };
      // Index i0 is unique over instance, app, profile and code, so adding a duplicate key makes
      // Insert fail.
      return Insert(colVals);
    }

    /// <summary>
    /// Update a record in the table
    /// </summary>
    /// <param name="app">The record identifier</param>
    /// <param name="profile">The record identifier</param>
    /// <param name="code">The record identifier</param>
    /// <param name="record">The values to be assigned in the record</param>
    /// <returns>false if the record could not be updated</returns>
    public bool Update(ApplicationEnum app, [CanBeNull] string profile, [CanBeNull] string code,
        [NotNull] RoleRecord record) {

      byte[] doc;
      if (!CompressDoc(record.PrivilegesDoc, colDoc, out doc))
        return false;
      // Fill the record and update the table
      ColumnValue[] colVals = {
        new ColumnValue(colApp, record.Application),
        new ColumnValue(colProfile, record.Profile),
        new ColumnValue(colCode, record.Code),
        new ColumnValue(colDesc, record.Description),
        new ColumnValue(colCRC, record.CRC),
        new ColumnValue(colDoc, doc),
      };
      // The where clause uses the old key passed in, while the new values come from the record.
      // This lets an update also change app, profile or code. The result is true only if at least
      // one row was changed.
      return Update(colVals, GetWhereConditions(app, profile, code)) > 0;
    }

    /// <summary>
    /// Delete a record from the table
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <returns></returns>
    public bool Delete(ApplicationEnum app, string profile, string code) {
      return Delete(GetWhereConditions(app, profile, code)) > 0;
    }

    /// <summary>
    /// An async function to get selection items
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profiles"></param>
    /// <param name="OnComplete"></param>
    public void GetSelectionItemsAsync(ApplicationEnum app, ObservableCollection<string> profiles, 
        Action<ObservableCollection<RolesSelectionItem>> OnComplete) {
      if (OnComplete != null) {
        List<string> profileList = null;
        if (profiles!= null) {
          profileList = new List<string>();
          foreach (string profile in profiles)
            profileList.Add(profile);
        }
        // A null profile collection leaves profileList null, meaning no profile filter. Otherwise
        // the observable collection is copied into a List for GetSelectionItems.
        OnComplete(new ObservableCollection<RolesSelectionItem>(GetSelectionItems(app, profileList) ?? new List<RolesSelectionItem>()));
      }
    }

    /// <summary>
    /// An async function to get a record
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <param name="OnComplete"></param>
    public void GetAsync(ApplicationEnum app, string profile, string code, Action<RoleRecord> OnComplete) {
      if (OnComplete != null) {
        RoleRecord record;
        OnComplete(Get(app, profile, code, out record) ? record : null);
      }
    }

    /// <summary>
    /// An async function to update a record
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <param name="record"></param>
    /// <param name="OnComplete"></param>
    public void UpdateAsync(ApplicationEnum app, string profile, string code, [NotNull] RoleRecord record,
        Action<bool>  OnComplete) {
      bool success = Update(app, profile, code, record);
      if (OnComplete != null)
        OnComplete(success);
    }

    /// <summary>
    /// An async function to add a record
    /// </summary>
    /// <param name="record"></param>
    /// <param name="OnComplete"></param>
    public void AddAsync([NotNull] RoleRecord record, Action<bool> OnComplete) {
      bool success = Add(record);
      if (OnComplete != null)
        OnComplete(success);
    }


    /// <summary>
    /// An async function to delete the keys
    /// </summary>
    /// <param name="keys"></param>
    /// <param name="OnComplete"></param>
    public void DeleteListAsync(ObservableCollection<RoleKey> keys,
        Action<ObservableCollection<RoleKey>> OnComplete) {
      ObservableCollection<RoleKey> failed = new ObservableCollection<RoleKey>();
      if (keys != null)
        foreach (RoleKey key in keys) {
          // A role still held by any user is reported back in the failed list and not deleted. The
          // failed list holds both these keys and keys whose delete failed.
          if (!CanDelete(key))
            failed.Add(key);
          else if (!Delete(key.Application, key.Profile, key.Code))
              failed.Add(key);
        }

      if (OnComplete != null)
        OnComplete(failed);
    }

    /// <summary>
    /// An async function to check for existence of a record
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="code"></param>
    /// <param name="OnComplete"></param>
    public void ExistsAsync(ApplicationEnum app, [NotNull] string profile, [NotNull] string code, 
        [CanBeNull] Action<bool> OnComplete) {
      if (OnComplete != null)
        OnComplete(Exists(app, profile, code));
    }

    /// <summary>
    /// Async function to determine if all of the roles exist for a given profile or not.
    /// </summary>
    /// <param name="app"></param>
    /// <param name="profile"></param>
    /// <param name="codes"></param>
    /// <param name="OnComplete">(found, notFoundCodes)</param>
    public void AllExistsAsync(ApplicationEnum app, [NotNull] string profile, [NotNull] string[] codes, 
        [CanBeNull] Action<bool, string[]> OnComplete) {
      List<string> notFound = new List<string>();
      bool found = true;
      if (OnComplete == null)
        return;
      foreach (string code in codes) {
        if (!Exists(app, profile, code)) {
          found = false;
          notFound.Add(code);
        }
      }
      OnComplete(found, notFound.ToArray());
    }

    /// <summary>
    /// Determine if the record can be deleted
    /// </summary>
    /// <returns></returns>
    private bool CanDelete(RoleKey key) {
      // Deletion is refused when the key or its profile is null, or when the user list cannot be
      // read.
      bool canDelete = false;
      if (key != null) {
        if (key.Profile != null) {
          // Every user record is loaded one by one, so this check costs one read per user.
          List<UserSelectionItem> users = CoreTables.User.GetSelectionItems();
          if (users != null) {
            bool found = false;
            foreach (UserSelectionItem userItem in users) {
              UserRecord userRecord;
              // Users whose record cannot be read are skipped and do not block the delete.
              if (CoreTables.User.Get(userItem.Code, out userRecord)) {
                List<string> roles = userRecord.UserDoc.GetRoleCodes(key.Application);
                // Only the role code is compared, within the key's application. The profile does
                // not take part in this match.
                if (roles.Contains(key.Code)) {
                  found = true;
                  break;
                }
              }
            }
            // The scan stops at the first user holding the role.
            canDelete = !found;
          }
        }
      }
      return canDelete;
    }

    #endregion

    #region Table Version Changes

    /// <summary>
    /// Runs the data step for one layout version. Each case changes data only when updateData is
    /// set. A false return passes the reason back and stops the upgrade. Versions without a case
    /// fall through and return true.
    /// </summary>
    [CanBeNull] public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, 
        out string reason) {
      reason = null;
      switch (layoutVersion) {
          case 8:
            // Update the entire table to use types. This was done to keep up with LM requirements
            if (updateData && !ConvertAll(out reason))
              return false;
            break;
          case 15:
            if (updateData && !AddPrivilegesToOnline(out reason))
              return false;
            break;
          case 17:
            if (updateData && !AddBreakLockPrivilege(out reason))
              return false;
            break;
          case 23:
            if (updateData && !AddRegistrationPrivilege(out reason))
              return false;
            break;
          case 26:
            if (updateData && !AddSeeEstimatesPrivilege(out reason))
              return false;
            break;
          case 28:
            if (updateData && !AddDeleteContactsPrivilege(out reason))
              return false;
            break;
          }
      // Note that returning true is interpreted in the calling routine as there can be more version
      // changes, so do not commit.
      return true;
    }

    /// <summary>
    /// Get rows for update purposes
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private DataRowCollection GetRows(out string reason) {
      int[] coldId = { colInstance, colApp, colProfile, colCode, colDesc, colCRC, colDoc };
      DataRowCollection rows;
      if (!GetDataRows(coldId, null, null, out rows) || rows == null) {
        reason = RS.COULD_NOT_GET_FROM_TABLE;
        return null;
      }
      reason = null;
      return rows;
    }

    /// <summary>
    /// Updates every record to use the new types and layout.
    /// </summary>
    /// <returns></returns>
    private bool ConvertAll([CanBeNull] out string reason) {
      DataRowCollection rows = GetRows(out reason);
      if (rows == null) 
        return false;
      // Update each row in the table
      int cnt = 0;
      // Update filters by the current Instance. The loop switches Instance to each row's own
      // instance so the write hits that row. The finally block restores the caller's instance even
      // if an exception is thrown.
      int save = Instance;
      try {
        foreach (DataRow row in rows) {
          if (row != null) {
            RoleRecord record = new RoleRecord();
            // A row whose document fails to decompress counts as a failure and is not written back.
            if (!FillRecordFromRow(record, row)) {
              cnt++;
              continue;
            }
            if (record.Application != ApplicationEnum.Unknown) {
              // This user has been modified, so update.
              Instance = GetColumnAsInteger(colInstance, row);
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      } finally {
        // Restoring here keeps later table operations on the instance the caller had selected.
        Instance = save;
      }
      // Failed rows are counted rather than aborting, so one bad row does not stop the others from
      // being converted. Any failure still makes the version step fail.
      if (cnt > 0) {
        reason = RS.COULD_NOT_UPDATE_TABLE;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Gives LM privileges to XNLM records to login to Online
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AddPrivilegesToOnline([CanBeNull] out string reason) {
      // Offline builds need none of these privileges, so the step succeeds without touching the
      // data.
      if (BuildType.Online == BuildOnlineEnum.NotOnline) {
        reason = null;
        return true;
      }
        
      // Update each row in the table
      DataRowCollection rows = GetRows(out reason);
      if (rows == null)
        return false;
      int cnt = 0;
      int save = Instance;
      try {
        foreach (DataRow row in rows) {
          if (row != null) {
            RoleRecord record = new RoleRecord();
            FillRecordFromRow(record, row);
            if (record.Application != ApplicationEnum.Unknown) {
              // Add required privileges. Required for XNLM compatibility
              PrivilegesDoc privilegesDoc = record.PrivilegesDoc;
              privilegesDoc.SetPrivilege(PrivilegeEnum.CanStartNotebook, true);
              privilegesDoc.SetPrivilege(PrivilegeEnum.CanLogon, true);
              privilegesDoc.SetPrivilege(PrivilegeEnum.CanStart, true);
              privilegesDoc.SetPrivilege(PrivilegeEnum.ModifyPasswords, true);
              privilegesDoc.SetPrivilege(PrivilegeEnum.CanViewEmails, true);
              // For rows whose code is SUPER, ignoring case under the current culture, the
              // break-locks privilege is also granted.
              if (String.Compare(GetColumnAsString(colCode, row), "SUPER", 
                  StringComparison.CurrentCultureIgnoreCase) == 0)
                privilegesDoc.SetPrivilege(PrivilegeEnum.BreakEstimateLocks, true);

              Instance = GetColumnAsInteger(colInstance, row);
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      } finally {
        Instance = save;
      }
      if (cnt > 0) {
        reason = RS.COULD_NOT_UPDATE_TABLE;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Gives break lock privilege to XLNM records
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AddBreakLockPrivilege([CanBeNull] out string reason) {

      // Update each row in the table
      DataRowCollection rows = GetRows(out reason);
      if (rows == null)
        return false;
      int cnt = 0;
      int save = Instance;
      try {
        foreach (DataRow row in rows) {
          // Only rows whose code is SUPER, ignoring case, are loaded. All other rows are left
          // unchanged.
          if (row != null && 
              String.Compare(GetColumnAsString(colCode, row), "SUPER", 
                StringComparison.CurrentCultureIgnoreCase) == 0) {
            RoleRecord record = new RoleRecord();
            FillRecordFromRow(record, row);
            if (record.Application != ApplicationEnum.Unknown) {
              // Add required privileges. Required for XNLM compatibility
              PrivilegesDoc privilegesDoc = record.PrivilegesDoc;
              privilegesDoc.SetPrivilege(PrivilegeEnum.BreakEstimateLocks, true);

              Instance = GetColumnAsInteger(colInstance, row);
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      } finally {
        Instance = save;
      }
      if (cnt > 0) {
        reason = RS.COULD_NOT_UPDATE_TABLE;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Get a function to update the layout of the table for changes
    /// </summary>
    /// <returns></returns>
    public override PreWriteDataRow GetPreWriteFunctionForUpdate() {
      return PreWriteChangeCRC;
    }

    /// <summary>
    /// The instance change is applied first, and any result other than Ok is passed back unchanged.
    /// The CRC is then worked out again from the row's own contents, so the stored CRC matches the
    /// rewritten row.
    /// </summary>
    private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason) {
      PreWriteResultEnum res = PreWriteChangeFilterColumns(row, out reason);
      if (res != PreWriteResultEnum.Continue)
        return res;
      RoleRecord record = new RoleRecord();
      FillRecordFromRow(record, row);
      SetColumnValue(row, colCRC, record.CRC);
      return PreWriteResultEnum.Continue;
    }

    /// <summary>
    /// Give everyone XLNM LM privilege that will allow registaration
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AddRegistrationPrivilege(out string reason) {
      DataRowCollection rows = GetRows(out reason);
      if (rows == null)
        return false;
      int cnt = 0;
      int save = Instance;
      try {
        // Update each role
        foreach (DataRow row in rows) {
          if (row != null) {
            RoleRecord record = new RoleRecord();
            FillRecordFromRow(record, row);
            // See if they have the appropriate privilege
            PrivilegesDoc privilegesDoc = record.PrivilegesDoc;
            // Only roles that can already edit customers also get the register privilege. Other
            // roles are not rewritten.
            if (privilegesDoc.HasPrivilege(PrivilegeEnum.CanEditCustomers)) {
              privilegesDoc.SetPrivilege(PrivilegeEnum.RegisterXactNet, true);
              // This user has been modified, so update
              Instance = GetColumnAsInteger(colInstance, row);
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      } finally {
        Instance = save;
      }
      if (cnt > 0) {
        reason = RS.COULD_NOT_UPDATE_TABLE;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Give everyone XLNM LM privilege that will allow viewing estimates
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AddSeeEstimatesPrivilege(out string reason) {
      DataRowCollection rows = GetRows(out reason);
      if (rows == null)
        return false;
      int cnt = 0;
      int save = Instance;
      try {
        // Update each role
        foreach (DataRow row in rows) {
          if (row != null) {
            RoleRecord record = new RoleRecord();
            FillRecordFromRow(record, row);
            // See if they have the appropriate privilege
            PrivilegesDoc privilegesDoc = record.PrivilegesDoc;
            // Only roles that lack the privilege are written, so running this again makes no
            // further updates.
            if (!privilegesDoc.HasPrivilege(PrivilegeEnum.SeeEstimatesAll)) {
              privilegesDoc.SetPrivilege(PrivilegeEnum.SeeEstimatesAll, true);
              // This user has been modified, so update
              Instance = GetColumnAsInteger(colInstance, row);
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      } finally {
        Instance = save;
      }
      if (cnt > 0) {
        reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
        return false;
      }
      return true;
    }

    private bool GetCompanyTypes(out Dictionary<int,CompanyTypeEnum> instanceCompanyTypes, out string reason) {
      instanceCompanyTypes = new Dictionary<int, CompanyTypeEnum>();
      IIniFile iniFile = CoreTables.IniFile;
      List<IniFileRecordWithInstance> iniRecs = iniFile.GetRecords(null, new List<string>() {"xcentral.ini"}, 
                                        new List<string>() {"XactNet"},
                                        new List<string>() {"Company Type"});
      if (iniRecs == null) {
        reason = RS.COULD_NOT_GET_TYPE_CODE(iniFile.GetName(NameStyleEnum.Display), "Company Type");
        return false;
      }
      int compType;
      foreach (IniFileRecordWithInstance iniRec in iniRecs) {
        // Values that are not integers are skipped. A second record for the same instance makes
        // Dictionary.Add throw.
        if (int.TryParse(iniRec.Value, out compType)) {
          instanceCompanyTypes.Add(iniRec.Instance, (CompanyTypeEnum) compType);
        }
      }
      reason = null;
      return true;
    }

    /// <summary>
    /// Add a privilege to the role to allow deleting a customer/contact
    /// </summary>
    /// <param name="reason"></param>
    /// <returns></returns>
    private bool AddDeleteContactsPrivilege(out string reason) {
      // Get the list of instances and their associated company types
      Dictionary<int,CompanyTypeEnum> companyTypes;
      // The company types must be read before the rows, because the decision for each row depends
      // on its instance's type.
      if (!GetCompanyTypes(out companyTypes, out reason))
        return false;
      DataRowCollection rows = GetRows(out reason);
      if (rows == null)
        return false;
      int cnt = 0;
      int save = Instance;
      try {
        // Update each role
        foreach (DataRow row in rows) {
          if (row != null) {
            int instance = GetColumnAsInteger(colInstance, row);
            // If on the web, then only allow those roles with security/super access. This is necessary because customers
            // cannot be deleted from eDelivery without this privilege. So this is necessary
            // privilege to delete a customer online.
            CompanyTypeEnum companyType;
            // In online builds, instances whose company type is Central grant this privilege
            // only to roles coded exactly SECURITY or SUPER, with case counted. In all other
            // instances, and in offline builds, every role is considered.
            if (BuildType.Online != BuildOnlineEnum.NotOnline && companyTypes.TryGetValue(instance, out companyType) &&
                companyType == CompanyTypeEnum.Central) {
              string role = GetColumnAsString(colCode, row);
              if (role != "SECURITY" && role != "SUPER")
                continue;
            }
            RoleRecord record = new RoleRecord();
            FillRecordFromRow(record, row);
            // See if they have the appropriate privilege
            PrivilegesDoc privilegesDoc = record.PrivilegesDoc;
            if (!privilegesDoc.HasPrivilege(PrivilegeEnum.DeleteContacts)) {
              privilegesDoc.SetPrivilege(PrivilegeEnum.DeleteContacts, true);
              // This user has been modified, so update
              Instance = instance;
              if (!Update(record.Application, record.Profile, record.Code, record))
                cnt++;
            }
          }
        }
      }
      finally {
        Instance = save;
      }
      if (cnt > 0) {
        reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
        return false;
      }
      return true;
    }

    #region Copy data between instances
    
    /// <summary>
    /// Copies records from one instance to another
    /// </summary>
    /// <param name="fromInstance"></param>
    /// <param name="toInstance"></param>
    /// <returns></returns>
    public override bool CopyInstance(int fromInstance, int toInstance) {
      int[] selectColumns = {colInstance, colApp, colProfile, colCode, colDesc, colCRC, colDoc};
      WhereConditions whc = new WhereConditions(new WhereCondition(colInstance, fromInstance));
      DataRowCollection rows;
      if (!GetDataRows(selectColumns, whc, null, out rows) || rows == null)
        return false;
      int errors = 0;
      // One record object is reused for every row. Each call to FillRecordFromRow sets all of its
      // mapped fields, including PrivilegesDoc.
      RoleRecord role = new RoleRecord();
      foreach (DataRow row in rows) {
        // A row that cannot be read or compressed is counted as an error and skipped. Copying goes
        // on with the next row.
        if (!FillRecordFromRow(role, row)) {
          errors++;
          continue;
        }

        byte[] doc;
        if (!CompressDoc(role.PrivilegesDoc, colDoc, out doc)) {
          errors++;
          continue;
        }

        // Everything except the instance is copied unchanged, so the new rows keep the same app,
        // profile and code under toInstance.
        ColumnValue[] colVals = {
          new ColumnValue(colInstance, toInstance),
          new ColumnValue(colApp, role.Application),
          new ColumnValue(colProfile, role.Profile),
          new ColumnValue(colCode, role.Code),
          new ColumnValue(colDesc, role.Description),
          new ColumnValue(colCRC, role.CRC),
          new ColumnValue(colDoc, doc)
        };
        string reason = "";
        bool inTransaction = false;
        // Each insert gets a fresh transaction flag and reason. The method returns true only if
        // every row was copied.
        if (!Insert(colVals, ref inTransaction, ref reason))
          errors++;
      }
      return errors == 0;
    }
    #endregion
    #endregion
  }
}
