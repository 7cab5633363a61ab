// The custom form templates table (063's ICustomForms, IXm8Tables.CustomForms), which no version of this part holds:
// written from its callers (142's CustomFormsViewModel and AddFormViewModel, 117's AddFormsModel, the
// Xm8EstimateOperations of 180 and 281) and from CustomFormRecord. One row a form, keyed by its name. The record's
// lists (profiles, company types, regions, instance types, platforms; each either names the values it is for or,
// with its Excludes flag, the values it is not for) are kept in their text form (CustomFormRecord's Get/Set*Text),
// and a form matches a caller's filter when each given value passes its list.
using System;
using System.Collections.Generic;
using System.Data;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class CustomForm : Xm8Table, ICustomForms
    {
        private const int colName = 0;
        private const int colDescription = 1;
        private const int colLastModified = 2;
        /// <summary>
        /// Each list is stored as a pair, its Boolean Excludes flag in the column just before its
        /// text column; RowToRecord and GetColumnValues keep the same pairing.
        /// </summary>
        private const int colProfilesExcludes = 3;
        private const int colProfiles = 4;
        private const int colCompanyTypesExcludes = 5;
        private const int colCompanyTypes = 6;
        private const int colRegionsExcludes = 7;
        private const int colRegions = 8;
        private const int colInstanceTypesExcludes = 9;
        private const int colInstanceTypes = 10;
        private const int colPlatformsExcludes = 11;
        private const int colPlatforms = 12;
        /// <summary>
        /// The form document is the last column and is left out of ItemColumns, so listing queries
        /// do not read it; only Get adds it back.
        /// </summary>
        private const int colDoc = 13;

        /// <summary>
        /// Lengths handed to the string columns in GetLayout: the name is the key and holds at most
        /// 64 characters, and the text form a record's Get*Text gives for a list must fit in 1024.
        /// </summary>
        internal const int dbLengthName = 64;
        internal const int dbLengthDescription = 255;
        internal const int dbLengthList = 1024;

        /// <summary>The columns of a form's entry in a list (all but its form document).</summary>
        private static readonly int[] ItemColumns =
            {
                colName, colDescription, colLastModified, colProfilesExcludes, colProfiles, colCompanyTypesExcludes,
                colCompanyTypes, colRegionsExcludes, colRegions, colInstanceTypesExcludes, colInstanceTypes,
                colPlatformsExcludes, colPlatforms,
            };

        /// <summary>
        /// Built on the first GetLayout call and then shared by every instance and copy of the
        /// table.
        /// </summary>
        private static TableLayout _layout;

        [NotNull]
        internal static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                var columns = new[]
                    {
                        /* 00 */new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0),
                        /* 01 */new Column("description", Column.DataTypeEnum.String, true, dbLengthDescription, 0),
                        /* 02 */new Column("last_modified", Column.DataTypeEnum.DateTime, true, 0, 0),
                        /* 03 */new Column("profiles_excludes", Column.DataTypeEnum.Boolean, false),
                        /* 04 */new Column("profiles", Column.DataTypeEnum.String, true, dbLengthList, 0),
                        /* 05 */new Column("company_types_excludes", Column.DataTypeEnum.Boolean, false),
                        /* 06 */new Column("company_types", Column.DataTypeEnum.String, true, dbLengthList, 0),
                        /* 07 */new Column("regions_excludes", Column.DataTypeEnum.Boolean, false),
                        /* 08 */new Column("regions", Column.DataTypeEnum.String, true, dbLengthList, 0),
                        /* 09 */new Column("instance_types_excludes", Column.DataTypeEnum.Boolean, false),
                        /* 10 */new Column("instance_types", Column.DataTypeEnum.String, true, dbLengthList, 0),
                        /* 11 */new Column("platforms_excludes", Column.DataTypeEnum.Boolean, false),
                        /* 12 */new Column("platforms", Column.DataTypeEnum.String, true, dbLengthList, 0),
                        /* 13 */Column.BlobColumn("doc", true, 1048576, ".zip", true),
                    };
                // One unique primary index on the name, so a second row with a name already
                // present cannot be inserted, and a lookup by name finds at most one row.
                var indices = new[]
                    {
                        new Index("i0", new[] { columns[colName] }, isUnique: true, isPrimary: true)
                    };
                _layout = new TableLayout("custom_forms", columns, indices);
            }
            return _layout;
        }

        public CustomForm(Database database, string tableOwner, Xm8Tables xm8Tables) : base(GetLayout(), database, tableOwner, xm8Tables) { }

        public CustomForm(CustomForm table) : base(table) { }

        public override ITable ConstructCopy()
        {
            return new CustomForm(this);
        }

        /// <summary>
        /// Picks a row by its name; with the unique index this matches zero rows or one.
        /// </summary>
        private static WhereConditions GetWhereConditions(string name)
        {
            return new WhereConditions(new WhereCondition(colName, name));
        }

        /// <summary>
        /// Every column is written, the document too, so a record passed to Add or Update must
        /// carry its DocBytes; RowToRecord(row, false) does not fill them. The name is written as
        /// well, so Update can rename a form.
        /// </summary>
        private static ColumnValue[] GetColumnValues(CustomFormRecord rec)
        {
            return new[]
                {
                    new ColumnValue(colName, rec.Name),
                    new ColumnValue(colDescription, rec.Description),
                    new ColumnValue(colLastModified, XWDateTime.ToDb(rec.LastModified)),
                    new ColumnValue(colProfilesExcludes, rec.ProfilesExcludes),
                    new ColumnValue(colProfiles, rec.GetProfilesText()),
                    new ColumnValue(colCompanyTypesExcludes, rec.CompanyTypesExcludes),
                    new ColumnValue(colCompanyTypes, rec.GetCompanyTypesText()),
                    new ColumnValue(colRegionsExcludes, rec.RegionsExcludes),
                    new ColumnValue(colRegions, rec.GetRegionsText()),
                    new ColumnValue(colInstanceTypesExcludes, rec.InstanceTypesExcludes),
                    new ColumnValue(colInstanceTypes, rec.GetInstanceTypesText()),
                    new ColumnValue(colPlatformsExcludes, rec.PlatformsExcludes),
                    new ColumnValue(colPlatforms, rec.GetPlatformsText()),
                    new ColumnValue(colDoc, rec.DocBytes),
                };
        }

        /// <summary>The record of a row: its name, description, date and lists, and its form when asked for.</summary>
        private CustomFormRecord RowToRecord(DataRow row, bool includeDoc)
        {
            // Scalar fields go in the initializer; the lists are filled afterwards from their
            // stored text through the record's Set*Text methods.
            var rec = new CustomFormRecord
                {
                    Name = GetColumnAsString(colName, row),
                    Description = GetColumnAsString(colDescription, row),
                    LastModified = GetColumnAsXDateTime(colLastModified, row),
                    ProfilesExcludes = GetColumnAsBoolean(colProfilesExcludes, row),
                    CompanyTypesExcludes = GetColumnAsBoolean(colCompanyTypesExcludes, row),
                    RegionsExcludes = GetColumnAsBoolean(colRegionsExcludes, row),
                    InstanceTypesExcludes = GetColumnAsBoolean(colInstanceTypesExcludes, row),
                    PlatformsExcludes = GetColumnAsBoolean(colPlatformsExcludes, row),
                };
            rec.SetProfilesText(GetColumnAsString(colProfiles, row));
            rec.SetCompanyTypesText(GetColumnAsString(colCompanyTypes, row));
            rec.SetRegionsText(GetColumnAsString(colRegions, row));
            rec.SetInstanceTypesText(GetColumnAsString(colInstanceTypes, row));
            rec.SetPlatformsText(GetColumnAsString(colPlatforms, row));
            // False for list queries, whose rows were read with ItemColumns and so hold no
            // document column.
            if (includeDoc)
            {
                rec.DocBytes = GetColumnAsBlob(colDoc, row);
            }
            return rec;
        }

        /// <summary>A value passes a list that names it, or an excluding list that does not; no value passes every list.</summary>
        private static bool Passes<T>(bool excludes, SysDictionary<T> list, T? value) where T : struct, IComparable
        {
            // A null value means no filter and passes. With list {A} and excludes false, A gives
            // true != false, so it passes, while B gives false and fails. With excludes true, A
            // fails and B passes. An empty list with excludes false rejects every value; with
            // excludes true it passes every value.
            return !value.HasValue || list.Contains(value.Value) != excludes;
        }

        /// <summary>The forms (in name order, without their form documents) that the filter's values pass.</summary>
        private List<CustomFormRecord> GetMatching(string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform)
        {
            DataRowCollection rows;
            // Reads every row (no conditions), without documents, sorted by name. The lists are
            // stored as text, so the filter runs here in memory rather than in the query. A failed
            // read gives null, which Count turns into 0 and GetSelectionItems passes on.
            if (!GetDataRows(ItemColumns, new WhereConditions(), new[] { new OrderBy(colName, false) }, out rows))
            {
                return null;
            }

            var matching = new List<CustomFormRecord>();
            foreach (DataRow row in rows)
            {
                CustomFormRecord rec = RowToRecord(row, false);
                // The profile is a string and cannot go through Passes, whose type must be a
                // struct, so the same rule is written inline: a null profile passes, otherwise its
                // presence must differ from ProfilesExcludes.
                if ((profile == null || rec.Profiles.Contains(profile) != rec.ProfilesExcludes)
                    && Passes(rec.CompanyTypesExcludes, rec.CompanyTypes, companyType)
                    && Passes(rec.RegionsExcludes, rec.Regions, region)
                    && Passes(rec.InstanceTypesExcludes, rec.InstanceTypes, instanceType)
                    && Passes(rec.PlatformsExcludes, rec.Platforms, platform))
                {
                    matching.Add(rec);
                }
            }
            return matching;
        }

        public int Count(string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, int atMost = -1)
        {
            List<CustomFormRecord> matching = GetMatching(profile, companyType, region, instanceType, platform);
            if (matching == null)
            {
                return 0;
            }
            // The cap applies only when atMost is above zero. With 7 matches, atMost 5 gives 5,
            // and the default -1 or 0 gives 7. Every row is still read and filtered first.
            return atMost > 0 ? Math.Min(atMost, matching.Count) : matching.Count;
        }

        public bool Get(string name, out CustomFormRecord rec)
        {
            DataRowCollection rows;
            // ItemColumns plus the document column reads the whole row. A failed read and a name
            // with no row both give false with rec set to null.
            if (!GetDataRows(new List<int>(ItemColumns) { colDoc }.ToArray(), GetWhereConditions(name), null, out rows) || rows.Count == 0)
            {
                rec = null;
                return false;
            }

            // The name is the primary key, so the first row is the only one.
            rec = RowToRecord(rows[0], true);
            return true;
        }

        public bool Add(CustomFormRecord rec)
        {
            return Insert(GetColumnValues(rec));
        }

        public bool Update(string name, CustomFormRecord rec)
        {
            // The row is found by the old name while rec carries the new values, so a rename
            // works. True only when exactly one row changed; an unknown name gives false.
            return Update(GetColumnValues(rec), GetWhereConditions(name)) == 1;
        }

        public bool Delete(string name)
        {
            // True only when exactly one row was removed, so deleting a name that is not there
            // gives false.
            return Delete(GetWhereConditions(name)) == 1;
        }

        public List<CustomFormSelectionItem> GetSelectionItems(string profile, CompanyTypeEnum? companyType,
            ApplicationRegionEnum? region, InstanceType? instanceType, Platform? platform)
        {
            List<CustomFormRecord> matching = GetMatching(profile, companyType, region, instanceType, platform);
            if (matching == null)
            {
                return null;
            }
            // A selection item carries only the name, description and date of each match, in the
            // same name order.
            return matching.ConvertAll(rec => new CustomFormSelectionItem { Name = rec.Name, Description = rec.Description, LastModified = rec.LastModified });
        }

        public void CountAsync(string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, int atMost, Action<int> onComplete)
        {
            // The callback runs on the calling thread before CountAsync returns, with the same
            // result Count gives.
            onComplete(Count(profile, companyType, region, instanceType, platform, atMost));
        }

        public void GetAsync(string name, Action<bool, CustomFormRecord> onComplete)
        {
            CustomFormRecord rec;
            bool found = Get(name, out rec);
            // onComplete receives Get's result: found is false and rec is null when the read
            // failed or no form has that name.
            onComplete(found, rec);
        }

        public void GetSelectionItemsAsync(string profile, CompanyTypeEnum? companyType, ApplicationRegionEnum? region,
            InstanceType? instanceType, Platform? platform, Action<List<CustomFormSelectionItem>> onComplete)
        {
            // As with the other *Async methods, the callback gets GetSelectionItems' result, null
            // on a failed read, before this method returns.
            onComplete(GetSelectionItems(profile, companyType, region, instanceType, platform));
        }
    }
}
