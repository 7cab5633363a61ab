/*
 * Stores report templates whose rows are offered only to certain company types and profiles, each
 * through an include or exclude list. It joins them to a companion document table to build
 * selection items, and loads them from XML files. GetSelectionItems narrows rows through
 * GetWhereConditions and AddIncludesExcludesFilter, then joins with the document table and caches
 * the resulting DataSet under a key made of company type, profile and template types. Import walks
 * a templates directory through ImportAllXml, ImportXml and LoadDataSetFromFile. It compresses
 * each report text into a byte column, loads the document table, then this table, and calls
 * ClearCache so the next selection query joins afresh. UpdateDataSetVersion and UpdateLayout bring
 * older data sets and table layouts up to the current columns.
 */
using Core.Busi;
using Core.Data;
using Core.Data.Res;
using Core.Db.Tables;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using System.Text;
using System.Collections.Generic;
using System.IO;
using Core.Sys.ScaledXML;
using System;
using System.Data;
using System.Xml;
using Jalterel.Core.Project;

namespace Core.Db.Tables
{
    /// <summary>
    /// ConstructCopy goes through the copy constructor, so a copy keeps the profile, the name and
    /// type filters, and the cached join of its source.
    /// </summary>
    [Serializable]
    public class ReportTemplate : DalmeNixInstanceWithOverrideTable, IReportTemplate
    {
        /// <summary>
        /// Positions in the columns array built in GetLayout; the array order must stay in step
        /// with these values, since the index and every WhereCondition refer to columns by
        /// position.
        /// </summary>
        private const int NameColumn = 0;
        private const int ExcludeColumn = 1;
        private const int ProfilesColumn = 2;
        private const int BaseInstanceColumn = 3;
        private const int CtExcludeColumn = 4;
        private const int CompanyTypesColumn = 5;

        /// <summary>
        /// These index the document table's columns, not this table's.
        /// </summary>
        private const int DocContentTypeColumn = 1;
        private const int DocReportTextColumn = 4;

        /// <summary>
        /// Built on the first GetLayout call and shared by every instance; UpdateDataSetVersion
        /// reads column defaults from it.
        /// </summary>
        private static TableLayout _layout;

        [NotNull]
        public static new TableLayout GetLayout()
        {
            // Every constructor calls GetLayout first, so the layout exists before any instance
            // method runs.
            if (_layout == null)
            {

                // ct_exclude defaults to "Y" and company_types to an empty string, which
                // UpdateDataSetVersion copies into older data sets lacking those columns.
                Column[] columns =
                {
                    new Column("name",          Column.DataTypeEnum.String, /* nullable= */ false, /* size= */  31, 0, /* unsigned= */ false, /* hasDefault: */ true,  null,  StringCaseEnum.UpperCase /* default upper case */),

                    new Column("exclude",       Column.DataTypeEnum.Bool,   /* nullable= */  true, /* size= */   1, 0, /* unsigned= */ false, /* hasDefault: */ true,  null, "", false, false, false, StringCaseEnum.Same, false, false),

                    new Column("profiles",      Column.DataTypeEnum.String, /* nullable= */  true, /* size= */ 512, 0, /* unsigned= */ false, /* hasDefault: */ true,  null,  StringCaseEnum.UpperCase /* default upper case */),

                    new Column("base_instance", Column.DataTypeEnum.Int,    /* nullable= */ false, /* size= */   0, 0, /* unsigned= */ false, /* hasDefault: */ false, "0", "", false, false, false, StringCaseEnum.Same, false, false),

                    new Column("ct_exclude",    Column.DataTypeEnum.Bool,   /* nullable= */  true, /* size= */   1, 0, /* unsigned= */ false, /* hasDefault: */ true,  "Y", "", false, false, false, StringCaseEnum.Same, false, false),

                    new Column("company_types", Column.DataTypeEnum.String, /* nullable= */  true, /* size= */  32, 0, /* unsigned= */ false, /* hasDefault: */ true,   "",  StringCaseEnum.UpperCase /* default upper case */),

                    Column.LastUpdatedColumn("last_updated"),

                };

                // The index is keyed on base_instance then name, matching InstanceColumn below.
                Index[] indexes = { 
                    new Index("i0", new Column[] { columns[BaseInstanceColumn], columns[NameColumn] }, true, true),
                };

                _layout = new TableLayout("rpttmps", columns, indexes);
            }

            return _layout;
        }

        // Properties
        public override ITable ConstructCopy() { return new ReportTemplate(this); }

        /// <summary>
        /// The base class takes instance filtering from base_instance.
        /// </summary>
        public override int InstanceColumn { get { return BaseInstanceColumn; } }

        public IReportTemplateDoc ReportTemplateDoc { get { return this.ReportTemplateDocTable; } }
        /// <summary>
        /// The document table is shared through CoreTables, and each access copies this table's
        /// InstanceFilterStyle onto it, so joins and doc filters follow the same instance filtering
        /// as this table.
        /// </summary>
        private ReportTemplateDoc ReportTemplateDocTable { get { var t = this.CoreTables.ReportTemplateDocTable; t.InstanceFilterStyle = InstanceFilterStyle; return t; } }

        public ReportTemplate([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
            : base(GetLayout(), database, tableOwner, coreTables)
        {
        }

        public ReportTemplate([NotNull] ReportTemplate peer) : base(peer)  // copy constructor
        {
            // The base copy runs before this check, so a null peer reaches the base constructor
            // before anything here returns.
            if (peer == null) return;

            _profile = peer._profile;

            // The cached DataSet is shared by reference, so both copies read the same rows until
            // either one rebuilds or clears its cache.
            _templateDataSet = peer._templateDataSet;
            _templateDataSetCacheKey = peer._templateDataSetCacheKey;

            // The filter arrays are copied element by element, so changing one copy's arrays
            // leaves the other's alone.
            if (peer._types != null) { _types = new TemplateTypeEnum[peer._types.Length]; peer._types.CopyTo(_types, 0); }
            if (peer._names != null) { _names = new string[peer._names.Length]; peer._names.CopyTo(_names, 0); }
        }

        [CanBeNull] private string _profile;

        [CanBeNull] private DataSet _templateDataSet;
        [CanBeNull] private String _templateDataSetCacheKey;
        /// <summary>
        /// Forces the next GetSelectionItems call to join again, whatever its key.
        /// </summary>
        private void ClearCache()
        {
            _templateDataSet = null;
            _templateDataSetCacheKey = null;
        }

        private void AddIncludesExcludesFilter([NotNull] string value, int excludeColumn, int filterItemsColumn, [NotNull] WhereConditions where)
        {
            // Both list columns are matched as ",value," inside "%...%", so a profiles value such
            // as ",AB,CD," finds AB only as a whole item and never as part of ABC; the first item
            // of a list without a leading comma is matched as "value," at the start.
            string filterCriteria = "%" + SQLLikePhrase("," + value + ",") + "%";
            // For value "AB" the two patterns are "%,AB,%" and "AB,%", so "AB,CD," and "XY,AB,"
            // both contain AB, while "ABC," matches neither.
            string firstItemCriteria = SQLLikePhrase(value + ",") + "%";

            // Include list
            WhereConditions cnd1 = new WhereConditions();
            // Include branch: the exclude flag is false and either pattern matches the list.
            cnd1.And(new WhereCondition(excludeColumn, false));
            WhereConditions anyItem = new WhereConditions();
            anyItem.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Match, filterCriteria));
            WhereConditions firstItem = new WhereConditions();
            firstItem.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Match, firstItemCriteria));
            anyItem.Or(firstItem);
            cnd1.And(anyItem);

            // Exclude list
            WhereConditions cnd2 = new WhereConditions();
            // Exclude branch: the exclude flag is true and neither pattern matches. With exclude
            // true and list "AB,CD,", value AB fails this branch and value XY passes it.
            cnd2.And(new WhereCondition(excludeColumn, true));
            cnd2.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Nomatch, filterCriteria));
            cnd2.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Nomatch, firstItemCriteria));

            // A row passes through exactly one branch, chosen by its own exclude flag; the whole
            // pair is then ANDed into the caller's conditions.
            cnd1.Or(cnd2);

            where.And(cnd1);
        }
        
        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // Starts from the base filter, then adds name restrictions from _names when the
            // requested level includes all filters.
            WhereConditions result = base.GetFilterConditions(this.FilterLevel);

            if (Table.FilterIncludesAll(filterLevel))
            {
                if (_names != null)
                {
                    // A null _names adds no name filter. An empty array compares the name column
                    // NotEqual to ModifiedColumn of itself instead of sending an empty InList, one
                    // name uses equality, and more names use InList.
                    if (_names.Length == 0) result.And(new WhereCondition(NameColumn, WhereCondition.CompareTypeEnum.NotEqual, new ModifiedColumn(NameColumn)));
                    else if (_names.Length == 1) result.And(new WhereCondition(NameColumn, _names[0]));
                    else result.And(new WhereCondition(NameColumn, WhereCondition.CompareTypeEnum.InList, _names));
                }
            }
            return result;
        }

        [NotNull]
        private WhereConditions GetWhereConditions([CanBeNull] string name, [CanBeNull] CompanyTypeEnum? companyType, [CanBeNull] string profile)
        {
            // Starts from the base filter at this table's level, and each non-null argument
            // narrows it further.
            WhereConditions result = base.GetFilterConditions(this.FilterLevel);

            if (name != null) result.And(new WhereCondition(NameColumn, name));

            // The company type is matched by its integer value as text, so a type whose value is 3
            // looks for ",3," or a leading "3," in company_types.
            if (companyType != null) AddIncludesExcludesFilter(((int)companyType).ToString(), CtExcludeColumn, CompanyTypesColumn, result);
            if (profile != null) AddIncludesExcludesFilter(profile, ExcludeColumn, ProfilesColumn, result);

            return result;
        }
        //--------------------------------------------
        //
        // Select Item list:
        //
        //--------------------------------------------
        public List<ReportTemplateDocSelectionItem> GetSelectionItems(CompanyTypeEnum? companyType, string profile, TemplateTypeEnum[] types)
        {
            // Null arguments fall back to the stored filters, and the key below is built from
            // these resolved values.
            types = types ?? _types;
            profile = profile ?? _profile;

            // For companyType null, profile "AB" and types null the key is "|AB|"; enum type names
            // are joined with commas.
            String cacheKey = String.Format("{0}|{1}|{2}", companyType, profile, types == null ? null : String.Join(",", types));
            // The join runs again only when nothing is cached or the key differs from the one for
            // the cached rows.
            if (_templateDataSet == null || cacheKey != _templateDataSetCacheKey)
            {

                Int32[] returnColumns =
                {
                    3,
                    0,
                };

                Int32[] joined_ReportTemplate_Item =
                {
                    1,
                    3,
                    2,
                };

                Int32[] joined_ReportTemplateDoc_Item =
                {
                    0,
                    3,
                };

                Int32[] orderBy =
                {
                    0,
                    5,
                };

                WhereConditions conditions = GetWhereConditions(null, companyType, profile);
                // The document table supplies its own filter, and the template-type restriction is
                // added to that side of the join.
                WhereConditions conditions_rpttemplatedoc = ReportTemplateDocTable.GetFilterConditions();

                if (types != null)
                {
                    // Enum values are turned into their database codes by GetTypeList before the
                    // InList comparison.
                    conditions_rpttemplatedoc.And(new WhereCondition(DocContentTypeColumn, WhereCondition.CompareTypeEnum.InList, GetTypeList(types)));
                }

                // The key is stored only after the join succeeds; on an XDbException the earlier
                // data set is cleared, so null is returned below and the next call joins again.
                try { _templateDataSet = GetJoin(returnColumns, ReportTemplateDocTable, joined_ReportTemplate_Item, joined_ReportTemplateDoc_Item, orderBy, conditions, conditions_rpttemplatedoc, GetName(NameStyleEnum.CoreName)); _templateDataSetCacheKey = cacheKey; }
                catch (XDbException jex) { string message1 = jex.Message; _templateDataSet = null; }
            }

            if (_templateDataSet != null)
            {
                List<ReportTemplateDocSelectionItem> result = new List<ReportTemplateDocSelectionItem>();

                // Items follow the row order of the join, and the document table fills each one
                // from its row.
                foreach (DataRow dr in _templateDataSet.Tables[0].Rows)
                {
                    ReportTemplateDocSelectionItem item = new ReportTemplateDocSelectionItem();
                    ReportTemplateDocTable.FillItemFromRow(item, dr);
                    result.Add(item);
                }
                return result;
            }

            // Null is returned only when the last join failed, not for an empty result.
            return null;
        }

        private static String[] GetTypeList(TemplateTypeEnum[] types)
        {
            // The enum-to-database lookup comes from a fresh TemplateType each call.
            Jalterel.Core.Collections.EnumDbUIList<TemplateTypeEnum> typeList = new Data.TemplateType().TemplateTypeList;

            List<String> strTypes = new List<string>();

            // Duplicates in types are kept and each maps to its own entry.
            foreach (TemplateTypeEnum type in types) { strTypes.Add(typeList.GetDbValue(type)); }

            return strTypes.ToArray();
        }

        //--------------------------------------------
        //
        // Properties
        //
        //--------------------------------------------

        [CanBeNull]
        private TemplateTypeEnum[] _types;

        [CanBeNull]
        private string[] _names;

        //--------------------------------------------
        //
        // Import RptMain .xml files
        //
        //--------------------------------------------

        public bool ImportAllXml([NotNull] IVirtualDirectory path,
                                 bool mustExist,
                                 bool lockTable,
                                 PreWriteDataRow preWrite,
                                 IDynamicProgress prog,
                                 out string reason)
        {

            // Starts empty; each failed file appends its own message, so a partly failed run
            // reports every failure.
            reason = string.Empty;

            // A missing directory is a failure only when mustExist is set; otherwise there is
            // nothing to import and the call succeeds.
            if (!path.Exists())
            {
                if (mustExist)
                {
                    reason = RS.COULD_NOT_NAVIGATE_TO_PATH(path.FullName);
                    return false;
                }
                return true;
            }

            var fails = 0;

            // Searches subdirectories too, so every nested .xml file is imported, schema files
            // included.
            var files = path.GetFiles("*.xml", SearchOption.AllDirectories);

            var progress = 0;
            ProgressHelpers.Begin(prog, RS.IMPORTING_REPORTS, files.Count);
            try
            {

                foreach (var file in files)
                {

                    // A cancel returns at once with files still unprocessed; the finally block
                    // still ends the progress display.
                    if (!ProgressHelpers.CurrentItem(prog, file.Name))
                    {
                        reason = RS.USER_CANCELLED_OPERATION;
                        return false;
                    }

                    var failReason = "";
                    // Each file is imported with mustExist false, and a failure is counted but
                    // does not stop the remaining files.
                    if (!ImportXml(file, false, preWrite, ref failReason))
                    {
                        reason += RS.FILE_FAILED_TO_IMPORT_REASON(file.FullName, failReason);
                        fails++;
                    }

                    ProgressHelpers.SetValue(prog, ++progress);
                }
            }
            finally
            {
                ProgressHelpers.End(prog);
            }

            // True only when no file failed, even though the others were imported.
            return fails == 0;
        }


        public bool ImportXml([NotNull] IVirtualFile file,
                              bool mustExist,
                              PreWriteDataRow preWrite,
                              ref string reason)
        {

            System.Data.DataSet dataSet;

            // A false return leaves reason set by the loader; a true return may still carry a null
            // dataSet.
            if (!LoadDataSetFromFile(file, this, mustExist, ref reason, out dataSet)) return false;

            if (dataSet == null) return true;  // mustExist == false and file doesn't exist; no failure even though nothing loaded.

            // The report text column name is looked up on the document table by its position.
            string docFieldname = ReportTemplateDocTable.GetColumnName(DocReportTextColumn, NameStyleEnum.CoreName);

            // The document table inside the file is found by the document table's core name.
            DataTable dt = dataSet.Tables[ReportTemplateDoc.GetName(NameStyleEnum.CoreName)];
            DataRow rpttmxDr = dt.Rows[0]; // the existing doc for this report

            // The report text is read as a string here, before the column type changes below.
            String rpttmxXMLString = rpttmxDr[docFieldname].ToString();

            // The clone has the structure but no rows; a column's DataType can only be changed
            // while the table holds no data, so the new type is set on the empty clone.
            DataTable dtRptmxClone = dt.Clone(); // clone the rows structure
            dtRptmxClone.Columns[docFieldname].DataType = typeof(Byte[]); // change the type to byte[]

            var dr = dtRptmxClone.NewRow();
            foreach (DataColumn item in dt.Columns)
            {
                if (string.Compare(item.ColumnName, docFieldname, ignoreCase: true) == 0)
                {
                    DateTime lastWriteTime = DateTime.MinValue;
                    // Only a RealFile has its last write time read; any other file passes
                    // DateTime.MinValue to Compress.
                    if (file is RealFile) lastWriteTime = new FileInfo(file.FullName).LastWriteTime;
                    // The text is encoded as UTF-8 bytes and compressed, and every other column is
                    // copied unchanged from the source row.
                    dr[docFieldname] = ReportTemplateDocTable.Compress(System.Text.Encoding.UTF8.GetBytes(rpttmxXMLString), DocReportTextColumn, lastWriteTime);
                }
                else dr[item.ColumnName] = rpttmxDr[item.ColumnName]; // copy remaining columns from the source to the clone
            }
            dtRptmxClone.Rows.Add(dr);

            // The rebuilt table replaces the original under the same name, so both loads below see
            // the compressed column.
            dataSet.Tables.Remove(dt);
            dataSet.Tables.Add(dtRptmxClone);

            // These options are fixed and lockTable is always true here.
            var options = new ImportOptions(wantClear: false, forceVersion: false, strict: false, lockTable:true, useColumnAttribute: false, useInitializationScript:true);
            PreWriteResultEnum[] loadResults = null;

            // The document table is loaded first; its pre-write results decide whether the
            // template row is written.
            if (!ReportTemplateDocTable.LoadFromDataSet(dataSet, path: null, options: options, preWrite: preWrite, loadResults: ref loadResults, prog: null, acceptChanges: false, reason: ref reason)) return false;

            var shouldWriteTemplate = true;

            // With no results the template is written. With results, it is written only if at
            // least one doc row returned Write; if every doc row was skipped, so is the template.
            if (loadResults != null)
            {
                shouldWriteTemplate = false;
                foreach (var result in loadResults)
                {
                    if (result == PreWriteResultEnum.Write)
                    {
                        shouldWriteTemplate = true;
                        break;
                    }
                }
            }

            if (shouldWriteTemplate)
            {
                // The same DataSet loads this table's row, and the cache is cleared only after
                // that succeeds.
                if (!LoadFromDataSet(dataSet, path: null, options: options, preWrite: preWrite, loadResults: ref loadResults, prog: null, acceptChanges: false, reason: ref reason)) return false;
                ClearCache();
            }

            return true;
        }

        private static bool LoadDataSetFromFile([NotNull] IVirtualFile file, IReportTemplate tbl, bool mustExist, ref string reason, out DataSet dataSet)
        {
            // The schema file sits beside each data file; table file names "A" and "B" give
            // "A_B_schema.xml".
            var schemaFile = tbl.GetName(NameStyleEnum.FileName) + "_" + tbl.ReportTemplateDoc.GetName(NameStyleEnum.FileName) + "_schema.xml";
            return LoadDataSetFromFile(file, schemaFile, mustExist, ref reason, out dataSet);
        }

        public static bool LoadDataSetFromFile([NotNull] IVirtualFile file, string schemaFilenameOnly, bool mustExist, ref string reason, out DataSet dataSet)
        {
            dataSet = null;

            if (!file.Exists()) return FileDoesNotExist(mustExist, file.FullName, ref reason);

            // The schema file is matched by a case-insensitive name ending and is not imported as
            // data; true with a null dataSet tells ImportXml there is nothing to load.
            if (file.Name.ToLower().EndsWith(schemaFilenameOnly.ToLower())) return true;

            // The schema is looked up in the data file's own directory.
            var schemaFileFullFilename = file.Directory.SubFile(schemaFilenameOnly);

            // A missing schema counts as failure only under mustExist; otherwise the call succeeds
            // with a null dataSet.
            if (!schemaFileFullFilename.Exists()) return FileDoesNotExist(mustExist, schemaFileFullFilename.FullName, ref reason);

            dataSet = new System.Data.DataSet();
            // DTDs are ignored and no resolver is set, so external references in either file are
            // not fetched.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            using (var schemaStream = schemaFileFullFilename.OpenRead())
            using (var schemaReader = XmlReader.Create(schemaStream, settings)) dataSet.ReadXmlSchema(schemaReader);
            using (Stream stream = file.OpenRead())
            using (var reader = XmlReader.Create(stream, settings)) dataSet.ReadXml(reader, XmlReadMode.ReadSchema);
            return true;
        }

        /// <summary>
        /// Returns true when the file was optional, which callers read as success with nothing
        /// loaded.
        /// </summary>
        private static bool FileDoesNotExist(bool mustExist, String filename, ref string reason)
        {
            if (mustExist)
            {
                reason = RS.FILE_FILENAME_DOESNT_EXIST(filename);
                return false;
            }
            return true;
        }

        public override bool Import([NotNull] IVirtualDirectory path, ImportOptions options, PreWriteDataRow preWrite, out PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, out string reason)
        {
            preWriteResults = null;

            // Only a "templates" subdirectory switches to the XML import; without it the base
            // import runs.
            var xmlDir = path.SubDirectory("templates");

            if (xmlDir.Exists())
            {
                // Clearing drops and recreates this table, then the document table, stopping at
                // the first failure.
                if (options.WantClear)
                {
                    if (!Drop()) { reason = RS.CDB_CANT_CLEAR_DROP; return false; }
                    if (!Create()) { reason = RS.CDB_CANT_CLEAR_CREATE; return false; }
                    if (!ReportTemplateDocTable.Drop()) { reason = RS.CDB_CANT_CLEAR_DROP; return false; }
                    if (!ReportTemplateDocTable.Create()) { reason = RS.CDB_CANT_CLEAR_CREATE; return false; }
                }

                // Files are optional here, and preWriteResults stays null on this path.
                return ImportAllXml(xmlDir, false, options.LockTable, preWrite, prog, out reason);
            }

            return base.Import(path, options, preWrite, out preWriteResults, prog, out reason);
        }

        public override bool UpdateDataSetVersion(DataSet dataSet, out string reason)
        {
            // The base upgrade runs first; its failure reason is returned unchanged.
            if (!base.UpdateDataSetVersion(dataSet, out reason)) return false;

            try
            {
                DataTable dt = dataSet.Tables[GetName(NameStyleEnum.CoreName)];
                var columns = dt.Columns;

                // The old instance column is removed if present.
                if (columns.Contains("instance")) columns.Remove("instance");

                // Old data held one row per profile; these rows are collapsed into a single row
                // whose profiles list is built from them.
                if (columns.Contains("profile"))  // Needs to be updated to profiles
                {
                    var fldn = GetColumnName(NameColumn, NameStyleEnum.CoreName);
                    var fldexcl = GetColumnName(ExcludeColumn, NameStyleEnum.CoreName);
                    var flddwool = GetColumnName(ProfilesColumn, NameStyleEnum.CoreName);

                    string name = null;

                    SysDictionary<String> profileCodes = new SysDictionary<string>();
                    foreach (DataRow r in dt.Rows)
                    {
                        // The name is taken from the first row only.
                        if (name == null) name = IDbUtils.ColumnAsString(r, fldn);
                        var profileCode = IDbUtils.ColumnAsString(r, "profile", /* fatalIfEmpty= */ false);
                        // Repeated profile codes are added once.
                        profileCodes.AddIfNotExists(profileCode);
                    }

                    // The old rows are cleared and accepted before the columns change, so no old
                    // rows remain.
                    dt.Rows.Clear();
                    dt.AcceptChanges();

                    columns.Remove("profile");
                    columns.Add(fldexcl);
                    columns.Add(flddwool);

                    bool excludes;
                    // The list and its exclude flag come from CreateProfilesString.
                    var profiles = CreateProfilesString(CoreTables, profileCodes, out excludes);

                    // The single new row sets only name, exclude and profiles; other columns take
                    // their defaults.
                    DataRow rr = dt.NewRow();
                    rr[fldn] = name;
                    rr[fldexcl] = excludes;
                    rr[flddwool] = profiles;
                    dt.Rows.Add(rr);
                }

                var ctExclude = GetColumnName(CtExcludeColumn, NameStyleEnum.CoreName);
                // Missing newer columns are added with the layout's defaults, which fill existing
                // rows.
                if (!columns.Contains(ctExclude))
                {
                    DataColumn dc = new DataColumn(ctExclude);
                    dc.DefaultValue = _layout.Columns[CtExcludeColumn].DefaultValue;
                    columns.Add(dc);
                    dt.AcceptChanges();
                }

                var coName = GetColumnName(CompanyTypesColumn, NameStyleEnum.CoreName);
                if (!columns.Contains(coName))
                {
                    DataColumn dc = new DataColumn(coName);
                    dc.DefaultValue = _layout.Columns[CompanyTypesColumn].DefaultValue;
                    columns.Add(dc);
                    dt.AcceptChanges();
                }
            }
            catch (Exception ex) { reason = ex.Message; return false; }

            return true;
        }

        public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
        {
            reason = null;

            // Layout version 6 adds ct_exclude and company_types, and version 25 resizes profiles.
            // Other versions change nothing and return true.
            switch (layoutVersion)
            {
                case 6:
                    if (updateLayout)
                    {
                        var newColumns = new int[] { CtExcludeColumn, CompanyTypesColumn };
                        // A non-null descriptionsOnly only collects a description and leaves the
                        // table unaltered.
                        if (descriptionsOnly != null) descriptionsOnly.Add(AddNewColumnsDescription(newColumns));
                        else if (!AddNewColumns(newColumns, out reason)) return false;
                    }
                        break;

                case 25:
                    if (updateLayout)
                    {
                        if (descriptionsOnly != null) descriptionsOnly.Add("Change size of PROFILES column in RPTTMPS table to 512");
                        else if (!AlterColumn(ProfilesColumn, out reason)) return false;
                    }
                    break;

            }

            return true;
        }

        public static string CreateProfilesString(ICoreTables coreTables, SysDictionary<string> profiles, out bool excludes)
        {
            SysDictionary<string> allProfiles = new SysDictionary<string>();
            // Candidates are Estimating profiles, skipping system profiles and code "0A".
            var list = coreTables.Profile.GetSelectionItems(new ApplicationEnum[] { ApplicationEnum.Estimating });

            if (list != null)
            foreach (var item in list) {        
                if (!item.IsSystemProfile && item.Code!="0A") allProfiles.AddIfNotExists(item.Code); 
            }


            var result = new StringBuilder();

            // The shorter form is written. With 10 candidates, 4 given profiles give an include
            // list of those 4 that are candidates, and 5 give an exclude list of the other 5.
            if (profiles.Count < allProfiles.Count/2)
            {
                excludes = false;
                foreach (var profile in profiles)
                {
                    if (allProfiles.Contains(profile))
                        result.AppendFormat("{0},", profile);
                }
            }
            else
            {
                // With no candidates the count test fails, so the result is an exclude list with
                // an empty string.
                excludes = true;
                foreach (var profile in allProfiles)
                {
                    if (!profiles.Contains(profile))
                        result.AppendFormat("{0},", profile);
                }
            }

            return result.ToString();
        }
    }
}
