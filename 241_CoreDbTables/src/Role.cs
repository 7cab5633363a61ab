/*
 * Maps the "roles" table, in which each row is keyed by instance, application, profile and code
 * and holds a description, a crc and a compressed privileges document. Reads build filter
 * conditions with GetWhereConditions, fetch rows through the base table and turn each row into a
 * RoleRecord with FillRecordFromRow. Writes compress the document and update the rows that match
 * the old key, and a pre-write hook then rewrites the crc column. UpdateLayout runs data
 * migrations tied to particular layout versions, and most of them go through AddPrivilege.
 * AddPrivilege scans every row, sets one privilege where filters allow, and writes the row back
 * under that row's own Instance before restoring the table's Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.Zip;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
   /// <summary>
   /// Role table bound to the "roles" layout; rows are read and written as RoleRecord objects.
   /// </summary>
   [Serializable]
   public class Role : CoreInstanceTable, IRole
   {
      #region Fields

      /// <summary>
      /// One layout shared by every Role; it is built on the first GetLayout call and reused after
      /// that.
      /// </summary>
      private static TableLayout _layout;

      #endregion

      #region Constructors

      /// <summary>
      /// Every new table gets the shared layout from GetLayout, so all Role tables agree on column
      /// indices.
      /// </summary>
      public Role([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
       : base(GetLayout(), database, tableOwner, coreTables)
      {
      }

      /// <summary>
      /// Copy constructor, called by ConstructCopy.
      /// </summary>
      public Role([NotNull] Role table)
       : base(table)
      {
      }

      #endregion

      #region CoreInstanceTable Implementation

      public override ITable ConstructCopy()
      {
         return new Role(this);
      }

      /// <summary>
      /// Column 0 ("instance") holds the owning instance of each row, and the migrations read it to
      /// pick the Instance used for writing.
      /// </summary>
      public override int InstanceColumn => 0;

      #endregion

      #region Layout

      [NotNull]
      public static TableLayout GetLayout()
      {
         // Builds the layout once; later calls return the cached object.
         return _layout ?? (_layout = CreateTableLayout());
      }

      [NotNull]
      private static TableLayout CreateTableLayout()
      {
         // The array order fixes the column indices used throughout the class: 0 instance, 1 app,
         // 2 profile, 3 code, 4 description, 5 crc, 6 doc, 7 last_updated. Reordering would break
         // every numeric column reference. Profile is stored upper case.
         Column[] columns =
         {
            new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0, false, true),
            new Column("app", Column.DataTypeEnum.Integer, false, 0, 0, false, true),
            new Column("profile", Column.DataTypeEnum.Text, false, CoreTables.dbLengthProfile, 0, CoreTables.dbFixedProfileLength, true, null,
               StringCaseEnum.Upper, false),
            new Column("code", Column.DataTypeEnum.Text, false, 20, 0, false, true),
            new Column("description", Column.DataTypeEnum.Text, true, 40, 0, false, true),
            new Column("crc", Column.DataTypeEnum.Integer, true, 0, 0, false, true),
            Column.XactDocColumn("doc", true, 1048576),
            Column.LastUpdatedColumn("last_updated")
         };

         // Index i0 covers the same four columns (instance, app, profile, code) that
         // GetWhereConditions and Update use as the row key.
         Index[] indexes = new[]
         {
            new Index("i0", new[] {columns[0], columns[1], columns[2], columns[3]}, true, true)
         };

         return new TableLayout("roles", columns, indexes);
      }

      #endregion

      #region Client Methods

      internal WhereConditions GetWhereConditions(ApplicationEnum app, string profile, string code)
      {
         // Wraps the single profile in a list so both overloads share one filter path; a null
         // profile still becomes a one-item list and so filters for that value.
         return GetWhereConditions(app, new List<string> { profile }, code);
      }

      internal WhereConditions GetWhereConditions(ApplicationEnum app, List<string> profiles, string code)
      {
         // Starts from the base filter conditions for the current FilterLevel, and each supplied
         // key part is ANDed onto them.
         var conditions = GetFilterConditions(FilterLevel);

         // ApplicationEnum.None means any application; a null profiles list or a null code
         // likewise adds no condition. Example: (None, ["P1"], null) yields the filter conditions
         // AND profile IN ("P1").
         if (app != ApplicationEnum.None)
            conditions.And(new WhereCondition(1, (int)app));

         if (profiles != null)
            conditions.And(new WhereCondition(2, WhereCondition.CompareTypeEnum.In, profiles.ToArray()));

         if (code != null)
            conditions.And(new WhereCondition(3, code));

         return conditions;
      }

      /// <summary>
      /// Returns the correct list of columns for use by Get().
      /// </summary>
      private static int[] GetColumnsForRecord()
      {
         // Columns 0 to 6 are requested; last_updated (7) is not read into records.
         return new[]
         {
            0,
            1,
            2,
            3,
            4,
            5,
            6
         };
      }

      /// <summary>
      /// Copies only the plain columns; the document and crc are handled by FillRecordFromRow.
      /// </summary>
      private void FillItemFromRow([NotNull] RolesSelectionItem item, DataRow row)
      {
         item.Application = (ApplicationEnum)GetColumnAsInteger(1, row);
         item.Profile = GetColumnAsString(2, row);
         item.Code = GetColumnAsString(3, row);
         item.Description = GetColumnAsString(4, row);
      }

      /// <summary>
      /// Returns false only when the document in column 6 cannot be decompressed. A null doc column
      /// gives a record whose PrivilegesDoc is null, not an empty document.
      /// </summary>
      private bool FillRecordFromRow([NotNull] RoleRecord record, [NotNull] DataRow row)
      {
         FillItemFromRow(record, row);
         bool isNull;
         var privilegesDoc = new PrivilegesDoc();
         if (!GetDecompressedDocFromRow(6, row, privilegesDoc, out isNull))
            return false;
         record.PrivilegesDoc = isNull ? null : privilegesDoc;
         // The stored crc (column 5) is handed to the record's own TestCRC after all other fields
         // are filled, so the check sees the complete record.
         record.TestCRC(GetColumnAsInteger(5, row));
         return true;
      }

      /// <summary>
      /// Gets the record with the given key.
      /// </summary>
      public bool Get(ApplicationEnum app, string profile, string code, out RoleRecord record)
      {
         // The out record is always a fresh object, even when nothing is found, so callers never
         // receive null.
         record = new RoleRecord();

         bool result = false;
         DataRowCollection rows;
         // Only the first matching row is used; the result is true when at least one row matched
         // the key.
         if (GetDataRows(GetColumnsForRecord(), GetWhereConditions(app, profile, code), null, out rows) && rows.Count > 0)
         {
            FillRecordFromRow(record, rows[0]);
            result = true;
         }
         return result;
      }

      public bool Update(ApplicationEnum app, string profile, string code, [NotNull] RoleRecord record)
      {
         byte[] compressedDoc;
         // The document is compressed against column 6 before anything is written, and a
         // compression failure leaves the table untouched.
         if (!CompressDoc(record.PrivilegesDoc, 6, out compressedDoc))
            return false;

         // The key columns are written from the record while the rows are selected by the old key
         // passed in, so this call can also rename a role's application, profile or code.
         var columnValues = new[]
         {
            new ColumnValue(1, record.Application),
            new ColumnValue(2, record.Profile),
            new ColumnValue(3, record.Code),
            new ColumnValue(4, record.Description),
            new ColumnValue(5, record.CRC),
            new ColumnValue(6, compressedDoc)
         };

         // True only if at least one row was updated; a key that matches nothing returns false.
         return Update(columnValues, GetWhereConditions(app, profile, code)) > 0;
      }

      #endregion

      #region Implementation

      [CanBeNull]
      public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
      {
         // Reason stays null unless a migration step fails and sets it.
         reason = null;

         // Each handled version acts only on the data pass (updateLayout false). When
         // descriptionsOnly is supplied it just records a description and changes nothing;
         // otherwise it runs the step. Versions not listed fall through and return true.
         switch (layoutVersion)
         {
            case 8:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Convert all ROLES");
                  else
                  {
                     if (!ConvertAll(out reason))
                        return false;
                  }
               }
               break;

            case 15:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add various privileges to ROLES (Online only)");
                  else
                  {
                     if (!AddPrivilegesToOnline(out reason))
                        return false;
                  }
               }
               break;

            case 17:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add BreakLock privilege to ROLES");
                  else
                  {
                     if (!AddBreakLockPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 23:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add Register privilege to ROLES");
                  else
                  {
                     if (!AddRegistrationPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 26:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add SeeEstimates privilege to ROLES");
                  else
                  {
                     if (!AddSeeEstimatesPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 28:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add DeleteContacts privilege to ROLES");
                  else
                  {
                     if (!AddDeleteContactsPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 33:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add ModifySubLimitMacros privilege to ROLES");
                  else
                  {
                     if (!AddModifySublimitMacrosPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 37:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add ModifyCustomStatusIndicators privilege to ROLES");
                  else
                  {
                     if (!AddModifyCustomStatusIndicatorsPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 38:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add ModifyPricelistFiltersPrivilege privilege to ROLES");
                  else
                  {
                     if (!AddModifyPricelistFiltersPrivilege(out reason))
                        return false;
                  }
               }
               break;

            case 58:
               if (!updateLayout)
               {
                  if (descriptionsOnly != null)
                     descriptionsOnly.Add("Add ModifySharedData privilege to ROLES");
                  else
                  {
                     if (!AddModifySharedDataPrivilege(out reason))
                        return false;
                  }
               }
               break;
         }

         return true;
      }

      /// <summary>
      /// Rewrites every role row through Update so each one is stored again with a freshly
      /// compressed document and, through the pre-write hook, a recomputed crc.
      /// </summary>
      private bool ConvertAll([CanBeNull] out string reason)
      {
         var rows = GetRows(out reason);

         if (rows == null)
            return false;

         int countBad = 0;

         // The table's Instance is saved here and restored in the finally block, because each row
         // is written under its owner's instance.
         int instance = Instance;
         try
         {
            foreach (DataRow row in rows)
            {
               if (row == null)
                  continue;

               var record = new RoleRecord();

               // A row whose document fails to decompress counts as a failure and is not
               // written back.
               if (!FillRecordFromRow(record, row))
               {
                  ++countBad;
                  continue;
               }

               // Rows with no application are read but not written back.
               if (record.Application != ApplicationEnum.None)
               {
                  // put data in right instance before updating
                  int ownerInstance = GetColumnAsInteger(0, row);
                  Instance = ownerInstance;

                  // Update matches on the record's own key, so the row rewrites itself in place.
                  if (!Update(record.Application, record.Profile, record.Code, record))
                     ++countBad;
               }
            }
         }
         finally
         {
            Instance = instance;
         }

         // One or more failed rows make the whole conversion fail with a single reason; rows that
         // succeeded stay written.
         if (countBad > 0)
         {
            reason = RS.COULD_NOT_UPDATE_TABLE;
            return false;
         }

         return true;
      }

      private bool AddPrivilegesToOnline([CanBeNull] out string reason)
      {
         // Non-online builds skip this step and report success.
         if (BuildType.Online == BuildOnlineEnum.No)
         {
            reason = null;
            return true;
         }

         var rows = GetRows(out reason);

         if (rows == null)
            return false;

         int countBad = 0;

         int instance = Instance;
         try
         {
            foreach (DataRow row in rows)
            {
               if (row == null)
                  continue;

               var record = new RoleRecord();

               // When decoding fails here, the record keeps a null PrivilegesDoc and the row is
               // then skipped by the null check below.
               FillRecordFromRow(record, row);

               if (record.Application != ApplicationEnum.None)
               {
                  var doc = record.PrivilegesDoc;
                  if (doc != null)
                  {
                     doc.SetPrivilege(PrivilegeEnum.ChangeEstimateState, true);
                     doc.SetPrivilege(PrivilegeEnum.DeleteEstimate, true);
                     doc.SetPrivilege(PrivilegeEnum.ModifyPricingBook, true);
                     doc.SetPrivilege(PrivilegeEnum.DeletePricingBook, true);
                     doc.SetPrivilege(PrivilegeEnum.AddPricingBook, true);
                     // Only roles whose code (column 3) is SUPER, compared case-insensitively,
                     // also gain BreakLock.
                     if (String.Compare(GetColumnAsString(3, row), "SUPER", StringComparison.OrdinalIgnoreCase) == 0)
                        doc.SetPrivilege(PrivilegeEnum.BreakLock, true);

                     // put data in right instance before updating
                     int ownerInstance = GetColumnAsInteger(0, row);
                     Instance = ownerInstance;

                     if (!Update(record.Application, record.Profile, record.Code, record))
                        ++countBad;
                  }
               }
            }
         }
         finally
         {
            Instance = instance;
         }

         if (countBad > 0)
         {
            reason = RS.COULD_NOT_UPDATE_TABLE;
            return false;
         }

         return true;
      }

      /// <summary>
      /// Reads columns 0 to 6 of every row with no where conditions. On failure it returns null and
      /// sets the reason, and callers treat null as the only error signal.
      /// </summary>
      private DataRowCollection GetRows(out string reason)
      {
         int[] columnList =
         {
            0,
            1,
            2,
            3,
            4,
            5,
            6
         };

         DataRowCollection rows;

         if (!GetDataRows(columnList, null, null, out rows) || rows == null)
         {
            reason = Jalterel.Core.ResourceStrings.Data.RS.COULD_NOT_GET_FROM_TABLE;
            return null;
         }

         reason = null;
         return rows;
      }

      /// <summary>
      /// Builds a map from instance to company type using the ini records filtered by
      /// "xcentral.ini", "XactNet" and "Company Type".
      /// </summary>
      private bool GetCompanyTypes(out Dictionary<int, CompanyTypeEnum> instanceCompanyTypes, out string reason)
      {
         instanceCompanyTypes = new Dictionary<int, CompanyTypeEnum>();

         IIniFile iniFileTable = CoreTables.IniFile;
         var iniRecs = iniFileTable.GetRecords(null, new List<string>{"xcentral.ini"}, new List<string>{"XactNet"}, 
            new List<string>{"Company Type"});
         if (iniRecs == null)
         {
            reason = RS.COULD_NOT_GET_TYPE_CODE(iniFileTable.GetName(NameStyleEnum.Plural), "Company Type");
            return false;
         }

         // Values that do not parse as integers are skipped, so their instances get no entry.
         // Dictionary.Add throws if two records carry the same instance.
         foreach (var iniRec in iniRecs)
         {
            int intValue;
            if (Int32.TryParse(iniRec.Value, out intValue))
               instanceCompanyTypes.Add(iniRec.Instance, (CompanyTypeEnum)intValue);
         }

         reason = null;
         return true;
      }

      private delegate bool WantToUpdateRowHandler(DataRow row, CompanyTypeEnum companyType);
      private delegate bool WantToUpdateRecHandler(RoleRecord rec, CompanyTypeEnum companyType);

      /// <summary>
      /// Shared migration: looks up company types if needed, reads all rows, applies the cheap row
      /// filter before decoding the document and the record filter after it, then sets the
      /// privilege and writes the row back.
      /// </summary>
      private bool AddPrivilege(PrivilegeEnum privilege, bool needCompanyType, WantToUpdateRowHandler wantToUpdateRow,
         WantToUpdateRecHandler wantToUpdateRec, out string reason)
      {
         Dictionary<int, CompanyTypeEnum> instanceCompanyTypes = null;
         if (needCompanyType)
         {
            if (!GetCompanyTypes(out instanceCompanyTypes, out reason))
               return false;
         }

         var rows = GetRows(out reason);

         if (rows == null)
            return false;

         int countBad = 0;

         int instance = Instance;
         try
         {
            foreach (DataRow row in rows)
            {
               if (row == null)
                  continue;

               // Instance of the row
               int ownerInstance = GetColumnAsInteger(0, row);
 
               // Instances missing from the map, or all rows when company types are not loaded,
               // are treated as CompanyTypeEnum.None.
               CompanyTypeEnum ownerCompanyType = CompanyTypeEnum.None;
               if (instanceCompanyTypes != null)
               {
                  if (!instanceCompanyTypes.TryGetValue(ownerInstance, out ownerCompanyType))
                     ownerCompanyType = CompanyTypeEnum.None;
               }

               if (wantToUpdateRow != null && !wantToUpdateRow(row, ownerCompanyType))
                  continue;

               var record = new RoleRecord();
               if (!FillRecordFromRow(record, row))
               {
                  ++countBad;
                  continue;
               }

               var doc = record.PrivilegesDoc;
               // Roles without a document are skipped silently and never counted as failures, so a
               // record filter always receives a non-null PrivilegesDoc.
               if (doc == null)
                  continue;

               if (wantToUpdateRec != null && !wantToUpdateRec(record, ownerCompanyType))
                  continue;

               // Rows that already hold the privilege are not rewritten, so running the step again
               // changes nothing and writes nothing.
               if (!doc.HasPrivilege(privilege))
               {
                  doc.SetPrivilege(privilege, true);

                  // put data in right instance before updating
                  Instance = ownerInstance;

                  if (!Update(record.Application, record.Profile, record.Code, record))
                     ++countBad;
               }
            }
         }
         finally
         {
            Instance = instance;
         }

         if (countBad > 0)
         {
            // The failure reason names the table in plural and the privilege being added.
            reason = RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Plural), privilege.ToString());
            return false;
         }

         return true;
      }
      
      private bool AddBreakLockPrivilege([CanBeNull] out string reason)
      {
         // Only roles whose code is SUPER (any case) and whose application is not None qualify.
         // AddPrivilege itself does not exclude None applications, which is why this filter checks
         // for them.
         var wantToUpdateRec = new WantToUpdateRecHandler(
            (rec, companyType) =>
            {
               if (String.Compare(rec.Code, "SUPER", StringComparison.OrdinalIgnoreCase) != 0)
                  return false;
               if (rec.Application == ApplicationEnum.None)
                  return false;
               return true;
            });

         return AddPrivilege(PrivilegeEnum.BreakLock, false, null, wantToUpdateRec, out reason);
      }

      private bool AddRegistrationPrivilege(out string reason)
      {
         // Grants Registration to every role that already has Print; PrivilegesDoc is non-null
         // here because AddPrivilege skips records without a document.
         var wantToUpdateRec = new WantToUpdateRecHandler(
            (rec, companyType) =>
            {
               return rec.PrivilegesDoc.HasPrivilege(PrivilegeEnum.Print);    // Registration needs to be enabled for anyone who can Print
            });

         return AddPrivilege(PrivilegeEnum.Registration, false, null, wantToUpdateRec, out reason);
      }

      private bool AddSeeEstimatesPrivilege(out string reason)
      {
         // No filters are given, so every role with a decodable document gains SeeEstimates.
         return AddPrivilege(PrivilegeEnum.SeeEstimates, false, null, null, out reason);
      }

      private bool AddDeleteContactsPrivilege(out string reason)
      {
         // In non-online builds every row qualifies. In online builds, rows from HO instances
         // qualify only for the codes SECURITY and SUPER, and this comparison is case-sensitive,
         // unlike the BreakLock filter.
         var wantToUpdateRow = new WantToUpdateRowHandler((row, companyType) =>
         {
            if (BuildType.Online != BuildOnlineEnum.No)
            {
               if (companyType == CompanyTypeEnum.HO)
               {
                  string code = GetColumnAsString(3, row);
                  if (code != "SECURITY" && code != "SUPER")
                     return false;
               }
            }
            return true;
         });

         return AddPrivilege(PrivilegeEnum.DeleteContacts, true, wantToUpdateRow, null, out reason);
      }

      private bool AddModifySublimitMacrosPrivilege(out string reason)
      {
         // Same rule as DeleteContacts without the build check: HO instances are limited to
         // SECURITY and SUPER, and all other company types take every role.
         var wantToUpdateRow = new WantToUpdateRowHandler((row, companyType) =>
         {
            if (companyType == CompanyTypeEnum.HO)
            {
               string code = GetColumnAsString(3, row);
               if (code != "SECURITY" && code != "SUPER")
                  return false;
            }
            return true;
         });

         return AddPrivilege(PrivilegeEnum.ModifySublimitMacros, true, wantToUpdateRow, null, out reason);
      }

      private bool AddModifyCustomStatusIndicatorsPrivilege(out string reason)
      {
         // Like the SublimitMacros filter, but HO instances also accept XC_ADMIN.
         var wantToUpdateRow = new WantToUpdateRowHandler((row, companyType) =>
         {
            if (companyType == CompanyTypeEnum.HO)
            {
               string code = GetColumnAsString(3, row);
               if (code != "SECURITY" && code != "SUPER" && code != "XC_ADMIN")
                  return false;
            }
            return true;
         });

         return AddPrivilege(PrivilegeEnum.ModifyCustomStatusIndicators, true, wantToUpdateRow, null, out reason);
      }

      private bool AddModifyPricelistFiltersPrivilege(out string reason)
      {
         // Only XC_DEFAULT roles in HO instances are excluded; every other row qualifies.
         var wantToUpdateRow = new WantToUpdateRowHandler((row, companyType) =>
         {
            if (companyType == CompanyTypeEnum.HO && GetColumnAsString(3, row) == "XC_DEFAULT")
               return false;
            return true;
         });

         return AddPrivilege(PrivilegeEnum.ModifyPricelistFilters, true, wantToUpdateRow, null, out reason);
      }

      private bool AddModifySharedDataPrivilege(out string reason)
      {
         var wantToUpdateRow = new WantToUpdateRowHandler((row, companyType) =>
         {
            // The code is upper-cased before comparing, so this filter ignores case. A null code
            // stays null and matches none of the cases, so that row is skipped.
            string code = GetColumnAsString(3, row)?.ToUpper();
            switch (companyType)
            {
               case CompanyTypeEnum.JE:
                  return code == "ADMIN";
               case CompanyTypeEnum.Agency:
                  return code == "SUPER" || code == "ADMIN";
               case CompanyTypeEnum.HO:
                  return code == "SUPER" || code == "SECURITY" || code == "XC_ADMIN";
               // Any other company type, including None for instances without a parsed company
               // type, grants the privilege to SUPER only.
               default:
                  return code == "SUPER";
            }
         });

         return AddPrivilege(PrivilegeEnum.ModifySharedData, true, wantToUpdateRow, null, out reason);
      }

      /// <summary>
      /// Gets the function to call before writing a record.
      /// </summary>
      public override PreWriteDataRow GetPreWriteFunctionForUpdate()
      {
         // Every update through the base table passes each row through PreWriteChangeCRC before it
         // is written.
         return PreWriteChangeCRC;
      }

      private PreWriteResultEnum PreWriteChangeCRC(DataRow row, out string reason)
      {
         // The base filter-column handling runs first, and any result other than OK is returned
         // unchanged, so the crc is not touched.
         var preWriteResult = PreWriteChangeFilterColumns(row, out reason);
         if (preWriteResult != PreWriteResultEnum.OK)
            return preWriteResult;

         var item = new RoleRecord();
         // The record is rebuilt from the row about to be written, and its CRC value replaces
         // column 5, so the stored crc follows the values actually written.
         FillRecordFromRow(item, row);

         SetColumnValue(row, 5, item.CRC);

         return PreWriteResultEnum.OK;
      }

      #endregion
   }
}
