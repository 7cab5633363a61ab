using System;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;

using Core.Interface.ITables;
using Core.Interface.IDatabase;

using Core.Busi;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Data;
using Core.Data.Res;
using Core.Db.Database;

namespace Core.Db.Tables
{
	/////////////////////////////////////////////////////////////////////////////////////////
	/////////////////////////////////////  ReportTemplate  ///////////////////////////////////
	/////////////////////////////////////////////////////////////////////////////////////////
	/// <summary>A <see cref="DalmeNixInstanceTable"/> containing report templates with their
	/// filter definitions.</summary>
	/// <remarks>
	/// A "profile" is a combination of programs modules.  Each custom report template
	/// can be associated with one or more profiles, to control which reports are displayed
	/// for which user.  The intent is to assign groups of related reports to groups of related
	/// modules.  Take the sample profiles "prod" (production) and "lab" (laboratory).
	/// Reports that have "prod" in their <b>profiles</b> column are intended for employees 
	/// of the facility's production departments.  Reports that have "lab" in their 
	/// <b>profiles</b> column are intended for employees of the facility's laboratory.
	/// Some reports may belong to neither profile, and some may belong to both.  Regardless,
	/// the selection of reports to select from should be the set of reports that have one
	/// of the profiles that the user has selected at the time the selection dialog.
	/// </remarks>

	[Serializable]
	public class ReportTemplate : DalmeNixInstanceTable, IReportTemplate
	{
		// the layout is a static property
		private static TableLayout _layout;
		public const int colName = 0;			// the unique name of the report
		public const int colExclude = 1;		// bool - if true, values in colProfiles are to be EXCLUDED
		public const int colProfiles = 2;		// profiles that should see this report
		// 3 is for base_instance
		public const int colCompanyTypeExclude = 4;	// bool - if true, then company types in colCompanyTypes are to be EXCLUDED
		public const int colCompanyTypes = 5;	// companytypes that should see this report

		/// <summary>
		/// Index 3 sits between the profile and company-type columns. New columns must keep these
		/// positions, because stored layouts and UpdateLayout refer to them.
		/// </summary>
		private const int colBaseInstance = 3;	// the base instance number
		/// <summary>
		/// This value is the width after the layout-25 upgrade, which widened the column from 256.
		/// Profile strings longer than this cannot be stored.
		/// </summary>
		internal const int dbLengthProfiles = 512;
		internal const int dbLengthCompanyTypes = 32;

        private string _profile;
        private DataSet _templateDataSet;
        private TemplateTypeEnum[] _types;
        private bool _needRefresh;

		/// <summary>The database map</summary>
		[NotNull]
		public static new TableLayout GetLayout() 
		{
			// The layout is built once and shared by all instances. The column array order must
			// match the col* constants, because columns[colBaseInstance] and callers index by
			// them.
			if (_layout == null)
			{
				Column[] columns = new Column[] 
				{
					// colName = 0
					new Column("name", Column.DataTypeEnum.String, false, 31, 0),

					// colExclude=1
					new Column("exclude", Column.DataTypeEnum.Boolean, true, 1, 0),

					// colProfiles = 2
					new Column("profiles", 
						Column.DataTypeEnum.String, 
						true, 
						dbLengthProfiles, 
						0, 
						false, 
						true, 
                        null,
						StringCaseEnum.Upper),

                    // colBaseInstance = 3
                    new Column("base_instance", Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0"),

                    // colCompanyTypeExclude = 4, colCompanyTypes = 5
                    new Column("ct_exclude", Column.DataTypeEnum.Boolean, true, 1, 0, false, true, "Y"),
                    new Column("company_types", Column.DataTypeEnum.String, true, dbLengthCompanyTypes, 0, false, true, "", StringCaseEnum.Upper),
                    };
				// This unique index is over base instance plus name. A name may therefore repeat
				// only across base instances, and the name-based where conditions match at most
				// one row per filter level.
				Index[] indexes = new Index[]
				{
					new Index("i0", new Column[] {columns[colBaseInstance],columns[colName]}, true, true)
				};

				_layout = new TableLayout("rpttmps", columns, indexes);
			}
			return _layout;
		}
		

	    ///<summary>Constructor.</summary>
	    ///<param name="database">Database instance</param>
	    ///<param name="tableOwner">Database table owner</param>
	    ///<param name="coreTables">The CoreTables obkject</param>
        public ReportTemplate(Database.Database database, string tableOwner, CoreTables coreTables) : 
            base(GetLayout(), database, tableOwner, coreTables) { }

	    ///<summary>Constructs a copy.</summary>
	    ///<param name="peer">Object to copy.</param>
        public ReportTemplate([NotNull]ReportTemplate peer) : base(peer)
		{
			_profile = peer._profile;
			_templateDataSet = peer._templateDataSet;
            // The types array is copied so the two instances can change it separately. The cached
            // DataSet is shared by reference.
            if (peer._types != null)
            {
                _types = new TemplateTypeEnum[peer._types.Length];
                peer._types.CopyTo(_types, 0);
            }
			_needRefresh = peer._needRefresh;
        }

        ///<summary>Constructs a copy.</summary>
        ///<returns>Copy.</returns>
        public override ITable ConstructCopy()
		{
			return new ReportTemplate(this);
		}

		/// <summary>The database column where the base instance number lives.</summary>
		public override int BaseInstanceColumn
		{
			get { return colBaseInstance; }
        }

        ///<summary>Profile for the templates.</summary>
		///<remarks>If this ever changes, then the cache needs to be refreshed.</remarks>
        public string Profile
        {
            get => _profile;
            set
            {
                // Setting the same profile again keeps the cached selection. Only a real change
                // forces GetSelectionItems to query again.
                if (_profile != value)
                {
                    _needRefresh = true;
                    _profile = value;
                }
            }
        }

        ///<summary>Selection Types</summary>
        ///<remarks>If this ever changes, then the cache needs to be refreshed</remarks>
        public TemplateTypeEnum[] Types
        {
            get => _types;
            set
            {
                // A null assignment always marks the cache stale, even when Types was already
                // null. Other values flag a refresh only when the array reference changes, not
                // when its contents change.
                if (_types != value || value == null)
                {
                    _needRefresh = true;
                    _types = value;
                }
            }
        }

        ///<summary>See  <see cref="Interface.ITables.IReportTemplate.NeedsRefresh"/></summary>
        public bool NeedsRefresh
        {
            get => _needRefresh;
            set => _needRefresh = value;
        }


        ///<summary>Lock a report template or templates.</summary>
        ///<param name="name">Name of the report template. Empty means apply to all templates.</param>
        ///<param name="lockType">Lock type: exclusive or shared.</param>
        ///<param name="owner">For debugging, owner of this lock.</param>
        ///<param name="lockedBy">If return is <b>false</b>, strings indicating what the object is locked by
        ///will be returned.</param>
        ///<returns><b>true</b> if the lock can be granted, <b>false</b> otherwise</returns>
        public bool Lock(string name, LockTypeEnum lockType, string owner, out string[] lockedBy) { return CoreTables.Locks.Lock("RPT", name, lockType, owner, out lockedBy); }

		///<summary>Determines if a report template is locked.</summary>
		///<param name="name">Name of the report template. Empty means apply to all templates.</param>
		///<param name="minLockType">Minimum lock level we're cloncerned about.  The lock type must be at least
		///as strict as requested.</param>
		///<returns><b>true</b> if the target is locked, <b>false</b> otherwise.</returns>
        public bool IsLocked(string name, LockTypeEnum minLockType) { return CoreTables.Locks.IsLocked("RPT", name, minLockType); }

        ///<summary>Unlocks a report.</summary>
        ///<param name="name">Name of the report template. Empty means apply to all templates.</param>
        ///<returns><b>true</b> is returned if the report had a lock against it.</returns>
		/// <remarks>This will remove whatever lock or locks are outstanding for the report.</remarks>
        public bool Unlock(string name) { return CoreTables.Locks.Unlock("RPT", name); }

        ///<summary>Adds Filters._</summary>
        ///<remarks>
        /// The format for the exclude string stored in the database is: ",1234,2345,3456,", i.e.,
        /// there is a databse filter that makes sure that they are always surrounded by commas,
        /// and being given a set of items without commas, this function needs to put the commas on
        /// and shove the filter into the where.
        /// </remarks>
        ///<param name="value">The exclude string to filter</param>
        ///<param name="excludeColumn">The coulumn ID for <b>exludes</b></param>
        ///<param name="filterItemsColumn">The column ID for the filter items</param>
        ///<param name="where">This will be added to the current filter</param>
        private void AddIncludesExcludesFilter([NotNull]string value, int excludeColumn, int filterItemsColumn, [NotNull] WhereConditions where)
        {
            // Wraps the value in commas before the LIKE so a whole item is matched, not a
            // substring of another item. For example "12" becomes "%,12,%", which matches
            // ",12,34," but not ",123,". A list written without a leading comma ("12,34,")
            // holds its first item as "12," at the start, which "12,%" matches.
            string filterValue = $"%{SQLLikePhrase("," + value + ",")}%";
            string firstItemValue = $"{SQLLikePhrase(value + ",")}%";
            
            WhereConditions filterOption_ExcludedListContainsItem = new WhereConditions();
            // The branch with the exclude flag false keeps rows whose include list contains the
            // item.
            filterOption_ExcludedListContainsItem.And(new WhereCondition(excludeColumn, false));
            WhereConditions listContainsItem = new WhereConditions(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Like, filterValue));
            listContainsItem.Or(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.Like, firstItemValue));
            filterOption_ExcludedListContainsItem.And(listContainsItem);

            WhereConditions filterOption_IncludedListDoesNotContainItem = new WhereConditions();
            // The branch with the exclude flag true keeps rows whose exclude list does not contain
            // the item. The two branches are ORed, so each row is tested against the meaning of
            // its own flag.
            filterOption_IncludedListDoesNotContainItem.And(new WhereCondition(excludeColumn, true));
            filterOption_IncludedListDoesNotContainItem.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.NotLike,
                filterValue));
            filterOption_IncludedListDoesNotContainItem.And(new WhereCondition(filterItemsColumn, WhereCondition.CompareTypeEnum.NotLike, firstItemValue));
            // The OR is built inside one group before it is ANDed into the caller's filter.
            // Attaching the OR straight onto the outer conditions would let it escape the other
            // conditions.
            filterOption_ExcludedListContainsItem.Or(filterOption_IncludedListDoesNotContainItem);

            where.And(filterOption_ExcludedListContainsItem);
        }

        ///<summary>Composes a filter.</summary>
        ///<param name="name">If not <b>null</b>, the name to look for.</param>
        ///<param name="companyType">If non-<b>null</b>, the company type to look for</param>
        ///<param name="profile">If non-<b>null</b>, then name the profile.</param>
        ///<returns>Specifications suitable for <see cref="Table.Count(WhereConditions,int)"/>.</returns>
        [NotNull]
        private WhereConditions GetWhereConditions(string name, CompanyTypeEnum? companyType, string profile)
        {
            WhereConditions where = GetFilterConditions(FilterLevel);
            if (name != null)
                where.And(new WhereCondition(colName, name));
            if (companyType.HasValue)
                AddIncludesExcludesFilter(((int) companyType.Value).ToString(), ReportTemplate.colCompanyTypeExclude, ReportTemplate.colCompanyTypes, where);
            if (profile != null)
                AddIncludesExcludesFilter(profile, ReportTemplate.colExclude, ReportTemplate.colProfiles, where);

            return where;
        }


        ///<summary>Determines if a report template of a certain name exists.</summary>
        ///<param name="name">Name to look for.</param>
        ///<returns><b>true</b> if it exists, <b>false</b> otherwise.</returns>
        public bool Exists(string name)
        {
            return Count(GetWhereConditions(name, null, null), 1) > 0;
        }
		
        ///<summary>Return the instance based on the user and name.</summary>
        ///<param name="name">Report template name.</param>
        ///<param name="record">If a otherwise valid instance is found it is returend in this parameter,
        ///otherwise null is returned.</param>
        ///<returns><b>true</b> if one was found, <b>false</b> otherwise.</returns>
        public bool Get(string name, out ReportTemplateRec record)
        {
            record = null;
            int[] selectCols = new int[] { colName, colExclude, colProfiles, colCompanyTypeExclude, colCompanyTypes };
            DataRowCollection rows;

            if (GetDataRows(selectCols, GetWhereConditions(name, null, null), null, out rows))
            {
                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    record = new ReportTemplateRec()
                    {
                        Name = GetColumnAsString(colName, row),
                        Excludes = GetColumnAsBoolean(colExclude, row),
                        CompanyTypeExcludes = GetColumnAsBoolean(colCompanyTypeExclude, row)
                    };

                    record.SetProfilesString(GetColumnAsString(colProfiles, row) ?? String.Empty);
                    record.SetCompanyTypesString(GetColumnAsString(colCompanyTypes, row) ?? String.Empty);
                    if (CoreTables.ReportTemplateDoc.Get(name, out var templateRec))
                    {
                        record.DocRec = templateRec;
                        return true;
                    }
                }
            }

            return false;
        }

        ///<summary>Updates the instance to the DB, or add the record if it doesn't exist.</summary>
        ///<param name="rec">A <see cref="ReportTemplateRec"/> instance. </param>
        ///<returns>True if succesful.</returns>
        ///<param name="reason">Set on error (only if the function returns false).</param>
        /// <remarks>Uses <see cref="GetWhereConditions(string,CompanyTypeEnum?,string)"/>
        /// to create the <b>where</b> condition.</remarks>
        public bool UpdateOrAdd(ReportTemplateRec rec, ref string reason)
        {
            // if there is a new template, insert it first.  If the table document fails to insert, don't
            // bother trying to insert/update the link table and just return false
            if ((rec.DocRec != null) && (CoreTables.ReportTemplateDoc.Update(rec.Name, rec.DocRec) == false) && (CoreTables.ReportTemplateDoc.Add(rec.DocRec, ref reason) == false))
            {
                reason = RS.COULD_NOT_UPDATE_REPORT_TEMPLATE_DOC(rec.Name);
                return false;
            }

            ColumnValue[] columnValues =
            {
                new ColumnValue(colBaseInstance, BaseInstance),
                new ColumnValue(ReportTemplate.colName, rec.Name),
                new ColumnValue(ReportTemplate.colExclude, rec.Excludes),
                new ColumnValue(ReportTemplate.colProfiles, rec.GetProfilesString()),
                new ColumnValue(ReportTemplate.colCompanyTypeExclude, rec.CompanyTypeExcludes),
                new ColumnValue(ReportTemplate.colCompanyTypes, rec.GetCompanyTypesString())};

            WhereConditions where = GetWhereConditions(rec.Name, null, null);
            // An update touching zero rows is treated as a missing record, and a plain insert
            // follows. Both steps failing is reported as a link failure.
            if ((Update(columnValues, where) <= 0) && (Insert(columnValues) == false))
            {
                reason = RS.COULD_NOT_INSERT_REPORT_TEMPLATE_LINK_RECORD(rec.Name);
                return false;
            }

            return true;
        }

        ///<summary>Updates just the document - used by text cruncher to set in the new translation
        ///without reloading the whole thing.</summary>
        ///<param name="code">The record to update.</param>
        ///<param name="rec">Values for the update.  Usually an instance of <see cref="ReportTemplateDocRec"/>.</param>
        ///<param name="reason">If the function returns false, this will contain an error.</param>
        public bool UpdateDoc(string code, ReportTemplateRec rec, ref string reason)
        {
            // make sure the document was initialized
            if (rec.DocRec != null)
            {
                if (CoreTables.ReportTemplateDoc.Exists(code))
                {
                    // found an existing record, update it
                    if (CoreTables.ReportTemplateDoc.Update(code, rec.DocRec) == false)
                    {
                        reason = RS.COULD_NOT_UPDATE_REPORT_TEMPLATE_DOC(code);
                        return false;
                    }
                    
                    ColumnValue[] columnValues =
                    {
                        new ColumnValue(ReportTemplate.colName, rec.Name),
                        new ColumnValue(ReportTemplate.colExclude, rec.Excludes),
                        new ColumnValue(ReportTemplate.colProfiles, rec.GetProfilesString()),
                        new ColumnValue(ReportTemplate.colCompanyTypeExclude, rec.CompanyTypeExcludes),
                        new ColumnValue(ReportTemplate.colCompanyTypes, rec.GetCompanyTypesString())
                    };

                    WhereConditions where = GetWhereConditions(code, null, null);
                    // Exactly one link row must change. Zero or several affected rows count as
                    // failure, but no reason is set on that path.
                    if (Update(columnValues, where) != 1)
                    {
                        return false;
                    }
                    return true;
                }

                // the filter template doc didn't exist
                reason = RS.REPORT_TEMPLATE_DOC_NOT_FOUND(code);
                return false;
            }

            // The template doc has to be initialized
            reason = RS.RPT_DOC_NOT_INIT;
            return false;
        }

		/// <summary>Deletes all instances of <b>name</b> and the corresponding entry in its table
		/// document table.</summary>
		/// <param name="name">If <c>null</c> or empty then all items in this table will be deleted.
		/// Otherwise, all entries referred to by the name will be deleted.</param>
		/// <param name="linkOnly">If <b>true</b>, only the link to the static report will be removed.
		/// To remove the whole report, including the report_docs entry set to <b>false</b>.</param>
		/// <param name="reason">Set on error.</param>
		public bool Delete(string name, bool linkOnly, ref string reason)
		{
			bool retVal = false;

			try
			{
				// A null or empty name adds no name condition, so every row at the current filter
				// level is deleted.
				Delete(GetWhereConditions(name, null, null));
				retVal = true;
			}
			catch (XDbException e)
			{
				reason = e.Message;
			}

			// The document delete runs even when the link delete threw. Its reason can then
			// overwrite the one set above, and its result does not affect the return value.
			if (linkOnly == false)
				CoreTables.ReportTemplateDoc.Delete(name, ref reason);

			return retVal;
		}

		/// <summary>Deletes the named templates of the given instance (the report sync's removals).</summary>
		public bool Delete(int instance, List<string> names)
		{
			bool worked = true;
			foreach (string name in names)
			{
				WhereConditions conds = new WhereConditions(new WhereCondition(colBaseInstance, instance));
				conds.And(new WhereCondition(colName, name));
				if (Delete(conds) < 0) worked = false;
			}
			return worked;
		}

		/// <summary>Like <see cref="Delete(string,bool,ref string)" /> but a single template is deleted and
		/// both the template table and template doc table</summary>
		public bool Delete(string name, ref string reason)
		{
			return Delete(name, false, ref reason);
		}

		/// <summary>Get the instance's template.</summary>
		/// <param name="name">Report template name.</param>
		/// <returns><c>null</c> if there's data loss or the instance is not found.</returns>
		public ReportDoc GetReportDoc(string name)
		{
			// download the first matching instance
			WhereConditions where = CoreTables.ReportTemplateDocTable.GetFilterConditions();

			where.And(new WhereCondition(ReportTemplateDoc.colName, name));

			ReportDoc reportDoc = new ReportDoc();
			bool dataLoss;

			bool ok = CoreTables.ReportTemplateDocTable.GetDecompressedDoc(ReportTemplateDoc.colDoc, where, 
				reportDoc, out dataLoss);

			// Both a failed read and a read with data loss give null, so callers never receive a
			// partially decoded document.
			if (dataLoss || !ok)
				reportDoc = null;

			return reportDoc;
		}

		/// <summary>Get the instance's description.</summary>
		public string GetReportDesc(string name)
		{
			string reportDesc = null;

            // The description is read only when a link row exists at the current filter level. An
            // orphan document yields an empty string, never null.
            if (Exists(name))
            {
                CoreTables.ReportTemplateDocTable.GetDesc(name, out reportDesc);
            }
			
			if (reportDesc == null)
				reportDesc = String.Empty;

			return reportDesc;
		}

		/// <summary>Returns instances of <see cref="ReportTemplateSelectionItem"/> of instances in the database
		/// appropriate for the <see cref="Profile"/>, <see cref="FilterLevel"/>, and the optionally specified
        /// <paramref name="profile"/> parameters.</summary>
		/// <param name="types">Types to select</param>
        /// <param name="companyType">Determine if current company is of this type, or <c>null</c>
        /// if no companytype selection.</param>
		/// <remarks>
		/// The idea here is that a user's profile determines the templates that he can see.  If a user
		/// has two profiles, then he sees the reports associated with both profiles.
		/// </remarks>
		public List<ReportTemplateSelectionItem> GetSelectionItems(CompanyTypeEnum? companyType,
			string profile, TemplateTypeEnum[] types)
		{
            // A non-null types argument always forces a fresh query, so an earlier result from
            // another type set is never reused. Otherwise the cached join is reused until the
            // profile or types change.
            if (_templateDataSet == null || _needRefresh || (types != null))
            {
                int[] localColumns = new int[] { ReportTemplate.colName };
                // These are column indexes in the doc table, counted beside
                // ReportTemplateDoc.colType. They select what FillItemFromRow reads back from each
                // joined row.
                int[] joinColumns = new int[] { ReportTemplateDoc.colType, 3, 2 };
                int[] orderBy = new int[] { ReportTemplate.colName };
                int[] orderByDescend = new int[] { 0 };
                // An explicit profile argument takes precedence over the Profile property. Null
                // for both means no profile filter is added.
                WhereConditions localWhere = GetWhereConditions(null, companyType, profile ?? Profile);
                WhereConditions joinWhere = CoreTables.ReportTemplateDocTable.GetFilterConditions();

                // The types argument takes precedence over the Types property. With neither set,
                // templates of every type are returned.
                if ((types != null) || (Types != null))
                {
                    joinWhere.And(
                        new WhereCondition(ReportTemplateDoc.colType, WhereCondition.CompareTypeEnum.InList, GetTypeList(types ?? Types)));
                }

                try
                {
                    _templateDataSet = GetJoin(
                        localColumns, CoreTables.ReportTemplateDocTable,
                        joinColumns, orderBy, orderByDescend,
                        localWhere, joinWhere, GetName(NameStyleEnum.Database));
                }
                catch (XDbException exc)
                {
                    // A failed join clears _templateDataSet, so the method returns null instead of
                    // throwing, and the next call queries again.
                    string reason = exc.Message;
                    _templateDataSet = null;
                }
            }

            // After a query run for explicit types, the cache holds that filtered set. The flag is
            // set so the next default call rebuilds it.
            _needRefresh = (types == null) ? false : true;

            if (_templateDataSet != null)
            {
                var retVal = new List<ReportTemplateSelectionItem>();
                foreach (DataRow row in _templateDataSet.Tables[0].Rows)
                {
                    var rec = new ReportTemplateSelectionItem();
                    CoreTables.ReportTemplateDocTable.FillItemFromRow(rec, row);
                    retVal.Add(rec);
                }
                return retVal;
            }

            return null;
		}

        ///<summary>Converts a filter type array into a list form appropriate for database consumption.</summary>
        ///<param name="types">The filter types</param>
        ///<returns>Array in database format.</returns>
        private static string[] GetTypeList(TemplateTypeEnum[] types)
        {
            EnumDbUIList<TemplateTypeEnum> list = new TemplateType().TemplateTypeList;
            var tMe = new List<string>();
            foreach (TemplateTypeEnum type in types)
                tMe.Add(list.GetDbValue(type));
            return tMe.ToArray();
        }

        ///<summary>Supports <see cref="Import(IVirtualDirectory,bool,bool,bool,PreWriteDataRow,out PreWriteResultEnum[],IDynamicProgress,out string)"/></summary>
        public PreWriteResultEnum DeleteDelegate(DataRow row, out string reason)
        {
            reason = "";
            if (row.Table.TableName == GetName(NameStyleEnum.Database))
            {
                // Rows of this table are matched by name within the filter level, and rows of the
                // doc table by their own code. Existing rows are deleted before the imported row
                // is written, which turns the import into a replace.
                string name = GetColumnAsString(ReportTemplate.colName, row);
                WhereConditions where = GetFilterConditions(FilterLevel);
                where.And(new WhereCondition(ReportTemplate.colName, name));
                Delete(where);
            }
            else if (row.Table.TableName == CoreTables.ReportTemplateDoc.GetName(NameStyleEnum.Database))
            {
                string code = GetColumnAsString(ReportTemplateDoc.colName, row);
                WhereConditions where = CoreTables.ReportTemplateDocTable.GetFilterConditions();
                where.And(new WhereCondition(ReportTemplateDoc.colName, code));
                CoreTables.ReportTemplateDocTable.Delete(where);
            }
            // Always continues, so every imported row proceeds to be written after its delete.
            return PreWriteResultEnum.Continue;
        }

        /// <summary>Imports an XML file as a report template.</summary>
        /// <param name="file">The XML file, which must be a tabledocument.</param>
        /// <param name="reason">The failure reason, if the operation fails.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool ImportXml([NotNull] IVirtualFile file, ref string reason)
        {
            PreWriteDataRow preWrite = DeleteDelegate;

            return ImportXml(file, true, preWrite, ref reason);
        }

        /// <summary>Imports all "tabledocument" types of files in a given directory.</summary>
        /// <param name="path">The path to the files to import.</param>
        /// <param name="mustExist">(Used for child classes)  If <b>true</b>, it means it is
        /// an error if the files do not exist.  If <b>false</b> it means that it is not an error
        /// if the files do not exist.</param>
        /// <param name="lockTable">If <c>true</c>, then the table's reports will be locked
        /// during the import operation.</param>
        /// <param name="preWrite">The function to execute before an actual write is done</param>
        /// <param name="prog">Optional progress indicator.</param>
        /// <param name="reason">The failure reasons, if any.</param>
        /// <returns><c>true</c> on success, false otherwise.</returns>
        /// <remarks>This leaves behind a string of errors, if any are present.</remarks>
        public bool ImportAllXml([NotNull]IVirtualDirectory path, bool mustExist, bool lockTable, PreWriteDataRow preWrite, IDynamicProgress prog, out string reason)
        {
            reason = String.Empty;
            if (path.Exists() == false)
            {
                if (mustExist)
                {
                    reason = RS.COULD_NOT_NAVIGATE_TO_PATH(path.FullName);
                    return false;
                }

                return true;
            }

            int failCount = 0;

            // find all files that could be mastered reports
            List<IVirtualFile> files = path.GetFiles("*.xml", SearchOption.AllDirectories);

            // prepare the progress indicator, if any - based on the file count
            int pos = 0;
            ProgressHelpers.Begin(prog, RS.IMPORTING_REPORTS, files.Count);
            try
            {
                foreach (IVirtualFile file in files)
                {
                    // A false result from the progress indicator means the user cancelled. Files
                    // imported before the cancel stay imported.
                    if ( ProgressHelpers.CurrentItem(prog, file.Name) == false )
                    {
                        reason = RS.USER_CANCELLED_OPERATION;
                        return false;
                    }
                    string failureReason = "";
                    // Individual failures are collected and do not stop the loop. The reasons are
                    // appended one after another, and the result is false if any file failed.
                    if (ImportXml(file, false, preWrite, ref failureReason) == false)
                    {
                        reason += RS.FILE_FAILED_TO_IMPORT_REASON(file.FullName, failureReason);
                        ++failCount;
                    }
                    ProgressHelpers.SetValue(prog, ++pos);
                }
            }
            finally
            {
                ProgressHelpers.End(prog);
            }
            return (failCount == 0);
        }

        /// <summary>Imports a "tabledocument" file, which must contain a <c>DataSet</c> with
        /// what a matching code for a report_template and report_template_doc, as well as the
        /// original filename.</summary>
        /// <param name="file">The XML file, which must be a tabledocument.</param>
        /// <param name="mustExist">(Used for child classes)  If <b>true</b>, it means it is
        /// an error if the files do not exist.  If <b>false</b> it means that it is not an error
        /// if the files do not exist.</param>
        /// <param name="preWrite">(optional) Whatever class component that should get called before the
        /// import happens</param>
        /// <param name="reason">The failure reason, if the operation fails.</param>
        /// <returns><c>true</c> if successful, <c>false</c> otherwise.</returns>
        public bool ImportXml([NotNull] IVirtualFile file, bool mustExist, PreWriteDataRow preWrite, ref string reason)
        {
            DataSet ds;
            if ( LoadDataSetFromFile(file, CoreTables, mustExist, ref reason, out ds) == false )
                return false;

            // if dataset is null, then skip
            if ( ds == null )
                return true;
            // bypass the decompress/decode/etc function for just the compressed doc.
            string docCols = CoreTables.ReportTemplateDocTable.GetColumnName(ReportTemplateDoc.colDoc, 
                NameStyleEnum.Database);
            DataTable dt = ds.Tables[CoreTables.ReportTemplateDocTable.GetName(NameStyleEnum.Database)];
            // Only the first row of the doc table is converted, and the cloned table receives only
            // that row. The file is expected to carry one template; a missing row throws.
            DataRow oldRow = dt.Rows[0];
            string data = oldRow[docCols].ToString();

            DataTable dtNew = dt.Clone();
            // Exported files hold the document as UTF-8 text, while the database column holds
            // compressed bytes. The column type is switched so the compressed value fits.
            dtNew.Columns[docCols].DataType = typeof(byte[]);

            DataRow newRow = dtNew.NewRow();

            foreach (DataColumn col in dt.Columns)
            {
                if (String.Compare(col.ColumnName, docCols, true) == 0)
                {
                    // Only real files supply a timestamp. Other virtual files store
                    // DateTime.MinValue as the document stamp.
                    var fileLastWriteTime = DateTime.MinValue;
                    if (file is RealFile)
                    {
                        fileLastWriteTime = new FileInfo(file.FullName).LastWriteTime;
                    }
                    newRow[docCols] = CoreTables.ReportTemplateDocTable.Compress(Encoding.UTF8.GetBytes(data),
                        ReportTemplateDoc.colDoc, fileLastWriteTime);
                }
                else
                {
                    newRow[col.ColumnName] = oldRow[col.ColumnName];
                }
            }
            dtNew.Rows.Add(newRow);
            // The converted table replaces the original under the same name, so the loads below
            // find it.
            ds.Tables.Remove(dt);
            ds.Tables.Add(dtNew);

            PreWriteResultEnum[] results = null;

            if ( CoreTables.ReportTemplateDocTable.LoadFromDataSet(ds, null, new ImportOptions(false, false, false), preWrite, out results, null, false, ref reason) == false )
                return false;

            bool performBaseOperation = true;
            // With any results reported, the link table is loaded only if at least one doc row
            // continued. Null results are treated as continue.
            if ( results != null )
            {
                performBaseOperation = false;
                foreach ( PreWriteResultEnum result in results )
                {
                    if ( result == PreWriteResultEnum.Continue )
                    {
                        performBaseOperation = true;
                        break;
                    }
                }
            }

            if(performBaseOperation == true)
            {
                // The results from the doc load are passed by ref and overwritten by this second
                // load.
                if ( LoadFromDataSet(ds, null, new ImportOptions(false, false, false), preWrite, out results, null, false, ref reason) == false )
                    return false;
            }

            return true;
        }

        public static bool LoadDataSetFromFile([NotNull] IVirtualFile file, ICoreTables coreTables, bool mustExist, ref string reason, out DataSet dataSet)
        {
            // the filter and its header doc must be in the file, if the header alone comes through
            // ignore it, because the data's in the header doc.
            string schemaFilename = coreTables.ReportTemplate.GetName(NameStyleEnum.Filename) + "_" +
                                    coreTables.ReportTemplateDoc.GetName(NameStyleEnum.Filename) +
                                    "_schema.xml";
            return LoadDataSetFromFile(file, schemaFilename, mustExist, ref reason, out dataSet);
        }

        ///<summary>Load a "tabledocument" file into a DataSet if it doesn't exist, or if the schema filename is passed in, ignore the DataSet and return successfully</summary>
        ///<param name="file">The XML file containing the tabledocument</param>
        ///<param name="schemaFilenameOnly">The schema name used for filtering out if it's included.  Passed in by the caller
        ///     because the DataSets that call LoadDataSetFromFile have different naming conventions for this schema</param>
        /// <param name="mustExist">(Used for child classes)  If <b>false</b> it means that it is not an error
        /// if the files do not exist.</param>
        /// <param name="reason">If there is a failure, the reason will go here</param>
        /// <param name="dataSet">The DataSet that will contain the file's content</param>
        /// <returns><b>true</b> on success, or when there is nothing to load.</returns>
        public static bool LoadDataSetFromFile([NotNull] IVirtualFile file, string schemaFilenameOnly, bool mustExist, ref string reason, out DataSet dataSet)
        {
            dataSet = null;

            if (file.Exists() == false)
                return FileDoesNotExist(mustExist, file.FullName, ref reason);

            // The shared schema file sits in the same folder as the data files. It matches *.xml,
            // so it is skipped here and is not read as data.
            if (file.Name.ToLower().EndsWith(schemaFilenameOnly.ToLower()) == true)
                return true;

            IVirtualFile schemaFile = file.Directory.SubFile(schemaFilenameOnly);
            bool schemaFileExists = schemaFile.Exists();

            if (schemaFileExists == false)
                return FileDoesNotExist(mustExist, schemaFile.FullName, ref reason);

            dataSet = new DataSet();
            using (Stream stream = schemaFile.OpenRead())
            using (XmlReader reader = CreateSafeXmlReader(stream))
            {
                dataSet.ReadXmlSchema(reader);
            }
            using (Stream stream = file.OpenRead())
            using (XmlReader reader = CreateSafeXmlReader(stream))
            {
                // ReadSchema keeps the schema loaded above. The data file is written with
                // IgnoreSchema, so it carries none of its own.
                dataSet.ReadXml(reader, XmlReadMode.ReadSchema);
            }
            return true;
        }

        private static XmlReader CreateSafeXmlReader(Stream stream)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are refused and no external resolver is used, so imported files cannot pull in
            // external entities.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            return XmlReader.Create(stream, settings);
        }

        private static bool FileDoesNotExist(bool mustExist, string filename, ref string reason)
        {
            // if the file doesn't exist, and it's required, we fail and just do nothing.
            if (mustExist)
            {
                reason = RS.FILE_FILENAME_DOESNT_EXIST(filename);
                return false;
            }
            return true;
        }

        ///<summary>Exports a report and it's DocUnits to the given filename.</summary>
        ///<param name="path">The name of the path in which the report will be exported.</param>
        ///<param name="name">The name of the report template to export.</param>
        ///<param name="filename">If export succeedes, this is the name of the exported file.</param>
        ///<param name="schemaFilename">If export succeeds, this is the name of the schema file for the filtered results.</param>
        ///<returns><b>true</b> if successful.</returns>
        public bool ExportXml(string path, string name, out string filename, out string schemaFilename)
        {
            filename = "";
            schemaFilename = "";

            string tmp;
            DataSet ds = new DataSet();
            if (WriteToDataSet(ds, GetWhereConditions(name, null, null), new ExportOptions(true, false), out tmp) == false)
                return false;

            WhereConditions where = CoreTables.ReportTemplateDocTable.GetFilterConditions();
            where.And(new WhereCondition(ReportTemplateDoc.colName, name));
            if (CoreTables.ReportTemplateDocTable.WriteToDataSet(ds, where, new ExportOptions(true, false), out tmp) == false)
                return false;

            // bypass the decompress/decode/etc function for just the compressed doc.
            DataTable dt = ds.Tables[CoreTables.ReportTemplateDoc.GetName(NameStyleEnum.Database)];
            DataRow oldRow = dt.Rows[0];
            string docCols = CoreTables.ReportTemplateDocTable.GetColumnName(ReportTemplateDoc.colDoc, NameStyleEnum.Database);

            byte[] raw = IDbUtils.ColumnAsBlob(oldRow, docCols);
            DateTime fileStamp;

            // The stored timestamp is reapplied to the exported file below. A later import reads
            // it back as the document stamp, which keeps the round trip stable.
            byte[] data = CoreTables.ReportTemplateDocTable.Decompress(raw, ReportTemplateDoc.colDoc, out fileStamp);

            DataTable dtNew = dt.Clone();
            dtNew.Columns[docCols].DataType = typeof(String);

            DataRow newRow = dtNew.NewRow();

            foreach (DataColumn col in dt.Columns)
            {
                if (String.Compare(col.ColumnName, docCols, true) == 0)
                {
                    ReportDoc report = new ReportDoc();
                    report.ReadFromBuffer(data);
                    // The document is re-serialized through ReportDoc instead of being written as
                    // the raw bytes, so the exported text is in ReportDoc's own write format.
                    report.Write(out data, true, false);
                    newRow[docCols] = Encoding.UTF8.GetString(data, 0, data.Length);
                }
                else
                {
                    newRow[col.ColumnName] = oldRow[col.ColumnName];
                }
            }
            dtNew.Rows.Add(newRow);
            ds.Tables.Remove(dt);
            ds.Tables.Add(dtNew);

            // The file name is the template name itself. A name containing path characters would
            // change the target location.
            filename = path + "\\" + name + ".xml";
            
            ds.WriteXml(filename, XmlWriteMode.IgnoreSchema);
            if (fileStamp != DateTime.MinValue)
                new FileInfo(filename).LastWriteTime = fileStamp;
            schemaFilename = path + "\\" + GetName(NameStyleEnum.Filename) + "_" +
                CoreTables.ReportTemplateDoc.GetName(NameStyleEnum.Filename) + "_schema.xml";
            // Every export in one folder rewrites the same schema file, and import looks for it
            // under this name.
            ds.WriteXmlSchema(schemaFilename);
            return true;
        }

        public void GetSelecitonItemsAsync(CompanyTypeEnum? companyType, string profile, TemplateTypeEnum[] types, Action<List<ReportTemplateSelectionItem>> onComplete)
        {
            onComplete?.Invoke(this.GetSelectionItems(companyType, profile, types));
        }

        public void GetReportDescriptionsAsync(List<string> names, Action<Dictionary<string, string>> onComplete )
        {
            var dictionary = new Dictionary<string, string>();
            // Duplicate names are looked up once, since the dictionary key would otherwise
            // collide.
            foreach (var name in names)
            {
                if (!dictionary.ContainsKey(name))
                {
                    dictionary.Add(name, GetReportDesc(name));
                }
            }
            onComplete?.Invoke(dictionary);
        }

        public void GetReportDocAsync(string name, Action<ReportDoc> onComplete)
        {
            onComplete?.Invoke(GetReportDoc(name));
        }

        ///<summary>Import the tables that are supported by this class.</summary>
        ///<param name="path">The path name of the target files</param>
        ///<param name="wipeFirst">If <b>true</b>, then tables and their contents will be removed/re-created
        ///before an import is attempted.</param>
        ///<param name="lockTable">If <c>true</c>, then the table's reports will be locked
        ///during the import operation.</param>
        ///<param name="alreadyCleared"><c>true</c> if the tables have already been cleared by some
        ///preliminary function, like clearing the whole database.</param>
        /// <param name="preWrite">This function is executed before the load proceeds.  If one of the values in
        /// <b>preWriteResult</b> is <see cref="Interface.IDatabase.PreWriteResultEnum.Skip"/> then the row that triggered
        /// the delegate will not be inserted/updated.  Otherwise, the row will be inserted and an attempt made to update it.</param>
        /// <param name="preWriteResults">This contains a value for every row in the table being imported.</param>
        /// <param name="prog">Optional progress indicator.</param>
        ///<param name="reason">If the function returns <b>false</b>, this is set to an informative message.</param>
        ///<returns><b>true</b> if import was successful.</returns>
        public override bool Import([NotNull]IVirtualDirectory path, ImportOptions options, PreWriteDataRow preWrite,
            out PreWriteResultEnum[] preWriteResults, IDynamicProgress prog, out string reason)
        {
            preWriteResults = null;
            IVirtualDirectory templatePath = path.SubDirectory("templates");
            if (templatePath.Exists())
            {
                if (options.WantClear)
                {
                    if (Drop() == false)
                    {
                        reason = RS.CDB_CANT_CLEAR_DROP;
                        return false;
                    }
                    if (Create() == false)
                    {
                        reason = RS.CDB_CANT_CLEAR_CREATE;
                        return false;
                    }

                    if (CoreTables.ReportTemplateDocTable.Drop() == false)
                    {
                        reason = RS.CDB_CANT_CLEAR_DROP;
                        return false;
                    }
                    if (CoreTables.ReportTemplateDocTable.Create() == false)
                    {
                        reason = RS.CDB_CANT_CLEAR_CREATE;
                        return false;
                    }
                }

                return ImportAllXml(templatePath, false, options.LockTable, preWrite, prog, out reason);
            }
            else
            {
                return base.Import(path, options, preWrite, out preWriteResults, prog, out reason);
            }
        }

        public override bool UpdateDataSetVersion(DataSet dataSet, out string reason)
        {
            if (base.UpdateDataSetVersion(dataSet, out reason) == false)
                return false;

            try
            {
                // we need to forcefully delete non-existing columns
                DataTable table = dataSet.Tables[GetName(NameStyleEnum.Database)];
                DataColumnCollection columns = table.Columns;
                // Older exports carry the column "instance", which no longer exists. It is dropped
                // so loading does not fail on an unknown column.
                if (columns.Contains("instance"))
                {
                    columns.Remove("instance");
                }
                // In the older layout there was one row per profile for a template. These rows are
                // folded into one row holding the combined profile list, using the first row's
                // name for all rows.
                if (columns.Contains("profile"))
                {
                    const string oldProfileColName = "profile";
                    string nameCol = GetColumnName(colName, NameStyleEnum.Database);
                    string excludeCol = GetColumnName(colExclude, NameStyleEnum.Database);
                    string profilesCol = GetColumnName(colProfiles, NameStyleEnum.Database);
                    string nameValue = null;
                    SysDictionary<string> profiles = new SysDictionary<string>();
                    foreach (DataRow row in table.Rows)
                    {
                        if (nameValue == null)
                        {
                            nameValue = IDbUtils.ColumnAsString(row, nameCol);
                        }
                        string profileValue = IDbUtils.ColumnAsString(row, oldProfileColName, false);
                        profiles.AddIfNotExists(profileValue);
                    }
                    //delete all rows (each name must be unique), rebuild the "profiles" column
                    table.Rows.Clear();
                    table.AcceptChanges();
                    columns.Remove(oldProfileColName);
                    columns.Add(excludeCol);
                    columns.Add(profilesCol);
                    bool excludes;
                    string profilesString = CreateProfilesString(CoreTables, profiles, out excludes);
                    DataRow reportRow = table.NewRow();
                    reportRow[nameCol] = nameValue;
                    reportRow[excludeCol] = excludes;
                    reportRow[profilesCol] = profilesString;
                    table.Rows.Add(reportRow);
                }

                //these two calls are for the other flavors database
                //set the column ct_exclude to a non-null so that UpdateOrAdd works. Column 4 has to be non-null, or there should be a way to pass null - in
                //which case we would not insert null for this
                string excludeColName = GetColumnName(ReportTemplate.colCompanyTypeExclude, NameStyleEnum.Database);
                if (!columns.Contains(excludeColName))
                {
                    var columnExclude = new DataColumn(excludeColName);
                    // This relies on GetLayout having already set _layout, which the constructor
                    // does. The default gives older data a non-null value for the insert.
                    columnExclude.DefaultValue = _layout.Columns[ReportTemplate.colCompanyTypeExclude].DefaultValue;
                    columns.Add(columnExclude);
                    table.AcceptChanges();
                }
                //set the column company_types to a non-null so that UpdateOrAdd works. Column 5 has to be non-null, or there should be a way to pass null - in
                //which case we would not insert null for this
                string columnTypes = GetColumnName(ReportTemplate.colCompanyTypes, NameStyleEnum.Database);
                if (!columns.Contains(columnTypes))
                {
                    var columnNameCompanyTypes = new DataColumn(columnTypes);
                    columnNameCompanyTypes.DefaultValue = _layout.Columns[ReportTemplate.colCompanyTypes].DefaultValue;
                    columns.Add(columnNameCompanyTypes);
                    table.AcceptChanges();
                }
            }
            catch (Exception exception)
            {
                reason = exception.Message;
                return false;
            }

            return true;
        }

        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;

            switch (layoutVersion)
            {
                case 6:
                    if (updateLayout)
                    {
                        // Layout 6 added the company-type columns. Tables older than that get them
                        // here, with the layout defaults.
                        if (!AddNewColumns(new int[] { colCompanyTypeExclude, colCompanyTypes }, out reason))
                            return false;
                    }
                    break;
                case 25:
                    if (updateLayout)
                    {
                        // make the column wider where there could be a lot of exclusions
                        if (!AlterColumn(colProfiles, out reason))
                            return false;
                    }
                    break;
            }

            return true;
        }

        public static string CreateProfilesString(ICoreTables coreTables, SysDictionary<string> profiles, out bool excludes)
        {
            excludes = false;

            SysDictionary<string> profilesDict = new SysDictionary<string>();
            List<ProfilesSelectionItem> profilesList = coreTables.Profile.GetSelectionItems(new ApplicationEnum[] { ApplicationEnum.DESKTOP_LZ });
            if (profilesList != null)
            {
                foreach (var item in profilesList)
                {
                    // System profiles and the code "0A" never take part in include or exclude
                    // lists.
                    if (!item.IsSystemProfile && item.Code != "0A")
                    {
                        profilesDict.AddIfNotExists(item.Code);
                    }
                }
            }

            StringBuilder builder = new StringBuilder();
            // Whichever list is shorter is stored. With 10 known profiles and 3 chosen, 3 < 5, so
            // the 3 are stored as includes. With 6 chosen, the 4 not chosen are stored with
            // excludes set to true.
            if (profiles.Count < profilesDict.Count / 2)
            {
                //add included profiles
                foreach (string profile in profiles)
                {
                    if (profilesDict.Contains(profile))
                    {
                        // Each entry is followed by a comma, which gives "A,B,". Profiles unknown
                        // to the profile table are dropped from an include list.
                        builder.AppendFormat("{0},", profile);
                    }
                }
            }
            else
            {
                //add excluded profiles
                //loop through ALL and determine excludes
                excludes = true;
                foreach (var profile in profilesDict)
                {
                    if (!profiles.Contains(profile))
                    {
                        builder.AppendFormat("{0},", profile);
                    }
                }
            }
            return builder.ToString();
        }
	}
}
