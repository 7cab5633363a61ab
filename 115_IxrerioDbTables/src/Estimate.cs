/*
 * Stores and queries estimate rows keyed by instance, profile and name. Each row holds a
 * serialized summary record, a project document and copies of searchable fields in separate
 * columns. Writes go through ColumnValuesFromRec and ColumnValuesFromDoc. The rec_modified flag
 * marks rows whose record carries edits that the stored document lacks, so SelectDoc and
 * SelectDocBytes reapply the record to the document when it is set. Queries combine the base
 * filter conditions, the partial name, the filter document in _filterParams and the valid
 * profiles, then parse the record column into selection items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.Db.Tables
{
    /// <summary>
    /// This class defines the operations for a specific table (in particular,
    /// the Estimates table), which extends the functionality of the base class Xm8ProfileTable.
    /// The operations defined here primarily consist of queries - methods that
    /// get information from the tables.
    /// </summary>
    [Serializable]
    public class Estimate : Xm8ProfileTable, IEstimate
    {
        /// <summary>
        /// Column numbers are positions in the columns array built by CreateTableLayout, so each
        /// constant must equal its column's index there. Queries, ColumnValue lists, the indexes
        /// and UpdateLayout all address columns by these numbers. Inserting a column anywhere but
        /// the end would shift every later one.
        /// </summary>
        private const int colInstance = 0;
        private const int colProfile = 1;
        private const int colUser = 2;
        private const int colName = 3;
        private const int colEstType = 4;
        private const int colStatus = 5;
        private const int colAsgnName = 6;
        private const int colCreated = 7;
        private const int colModified = 8;
        private const int colDesc = 9;
        private const int colValuationCode = 10;
        private const int colXactInfoCode = 11;
        private const int colProfileCompany = 12;
        private const int colExtra = 13;
        private const int colExtra2 = 14;
        private const int colRecModified = 15;
        private const int colDoc = 16;
        private const int colXnID = 17;
        private const int colOpened = 18;
        private const int colGrandTotal = 19;
        private const int colProjID = 20;
        private const int colOrigProjID = 21;
        private const int colTotalLineItems = 22;
        private const int colRecord = 23;
        private const int colOther = 24;
        private const int colXnID2 = 25;
        private const int colEstimateCode = 26;

        /// <summary>
        /// Widths used by CreateTableLayout. dbLengthName also sizes valuation_code and
        /// xactinfo_code, which hold names of other rows. dbLengthXnID sizes xn_id, xn_id2 and
        /// estimate_code. ColumnValuesFromRec trims XnID and XnID2 to dbLengthXnID before writing.
        /// </summary>
        internal const int dbLengthName = 20;
        private const int dbLengthAsgnName = 20;
        private const int dbLengthDesc = 160;
        private const int dbLengthProfileCompany = 40;
        private const int dbLengthExtra = 40;
        private const int dbLengthProjectID = 40;
        private const int dbLengthXnID = 20;

        /// <summary>
        /// Holds the partial name, HideValuations, FilterDoc and Filter values that the properties
        /// below forward to, so all filter state lives in one object. The copy constructor clones
        /// it. GetFilteredSelectionItems may replace it during a call and restores the original in
        /// a finally block.
        /// </summary>
        private EstimateFilterParams _filterParams = new EstimateFilterParams();

        #region Constructors

        #region Static
        /// <summary>
        /// Gets the TableLayout object that completely defines this table.
        /// </summary>
        /// <returns>The new TableLayout object</returns>
        static private TableLayout _layout;
        /// <summary>
        /// Builds the layout on the first call and caches it in _layout, so every Estimate shares
        /// one TableLayout. UpdateLayout reads _layout directly and depends on a constructor having
        /// already called this method.
        /// </summary>
        [NotNull]
        internal new static TableLayout GetLayout()
        {
            return _layout ?? (_layout = CreateTableLayout());
        }

        /// <summary>
        /// Defines the estimates table. The column order must match the col constants, and every
        /// index begins with the instance column and refers to columns through those constants.
        /// </summary>
        [NotNull]
        private static TableLayout CreateTableLayout()
        {
            const string name = "estimates";
            var columns = new[]
                {
					new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
					new Column("profile"                                                              , Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true , true     , null, StringCaseEnum.Unknown),
					new Column("user_code"                                                            , Column.DataTypeEnum.String, true , 256                       , 0, false, true     , null, StringCaseEnum.Unknown),
                    new Column("name", Column.DataTypeEnum.String, false, dbLengthName, 0, false, true, null, StringCaseEnum.Unknown),
					new Column("est_type"                                                             , Column.DataTypeEnum.Integer   , true , -1                        , 0),
					new Column("status"                                                               , Column.DataTypeEnum.Integer   , true , -1                        , 0),
                    new Column("asgn_name", Column.DataTypeEnum.String, true, dbLengthAsgnName, 0),
					new Column("created"                                                              , Column.DataTypeEnum.XDateTime  , true , 0                         , 0),
					new Column("modified"                                                             , Column.DataTypeEnum.XDateTime  , true , 0                         , 0),
                    new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
                    new Column("valuation_code", Column.DataTypeEnum.String, true, dbLengthName, 0),
                    new Column("xactinfo_code", Column.DataTypeEnum.String, true, dbLengthName, 0),
                    new Column("profile_company", Column.DataTypeEnum.String, true, dbLengthProfileCompany, 0),
                    new Column("extra", Column.DataTypeEnum.String, true, dbLengthExtra, 0),
                    new Column("extra2", Column.DataTypeEnum.String, true, dbLengthExtra, 0),
                    new Column("rec_modified", Column.DataTypeEnum.Boolean, true, -1, 0),
					Column.XactDocColumn("doc", true, 16777216),
                    new Column("xn_id", Column.DataTypeEnum.String, true, dbLengthXnID, 0),
                    new Column("opened", Column.DataTypeEnum.Boolean, true, -1, 0),
                    new Column("grand_total", Column.DataTypeEnum.Decimal, true, -1, 0),
                    new Column("proj_id", Column.DataTypeEnum.String, true, dbLengthProjectID, 0),
                    new Column("orig_proj_id", Column.DataTypeEnum.String, true, dbLengthProjectID, 0),
                    new Column("total_line_items", Column.DataTypeEnum.Integer, true, -1, 0),
                    new Column("record", Column.DataTypeEnum.String, true, -1, 0),
                    new Column("other", Column.DataTypeEnum.String, true, -1, 0),
                    new Column("xn_id2", Column.DataTypeEnum.String, true, dbLengthXnID, 0),
					new Column("estimate_code", Column.DataTypeEnum.String, true, dbLengthXnID, 0)
                };
            // profileIndex has the same value as colProfile; both address the profile column.
            const int profileIndex = 1;
            // i0 and i1 cover instance, profile and name, the key that identifies one estimate.
            // The others back lookups by valuation_code, xactinfo_code, xn_id, opened, proj_id,
            // orig_proj_id, xn_id2 and estimate_code. UpdateLayout creates entries 8 and 9 by
            // their position, so the order here must stay fixed.
            var indexes = new[]
                {
                    new Index("i0", new[] { columns[colInstance], columns[profileIndex], columns[colName] }, true, true),
                    new Index("i1", new[] { columns[colInstance], columns[profileIndex], columns[colUser], columns[colName] }, true, false),
                    new Index("i2", new[] { columns[colInstance], columns[profileIndex], columns[colValuationCode] }, false, false),
                    new Index("i3", new[] { columns[colInstance], columns[profileIndex], columns[colXactInfoCode] }, false, false),
                    new Index("i4", new[] { columns[colInstance], columns[colXnID] }, false, false),
                    new Index("i5", new[] { columns[colInstance], columns[colOpened] }, false, false),
                    new Index("i6", new[] { columns[colInstance], columns[profileIndex], columns[colProjID] }, false, false),
                    new Index("i7", new[] { columns[colInstance], columns[profileIndex], columns[colOrigProjID] }, false, false),
                    new Index("i8", new[] { columns[colInstance], columns[colXnID2] }, false, false),
                    new Index("i9", new[] { columns[colInstance], columns[profileIndex], columns[colEstimateCode] }, false, false)
                };

            var layout = new TableLayout(name, columns, indexes);

            return layout;
        }

        #endregion
        /// <summary>
        /// This constructor is used to fully specify the object's reference to the 
        /// database and its tables.
        /// </summary>
        /// <param name="database">Defines the database</param>
        /// <param name="tableOwner">Defines the owner of the table</param>
        /// <param name="xm8Tables">Defines the collection of all tables (includes reference back
        /// to the database object)</param>
        public Estimate([NotNull] Database database, [CanBeNull] string tableOwner, [NotNull] Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {
            // Only Ixrerio builds on Sqlite and non-Ixrerio builds get a blob storage path and BlobFiles.
            // Ixrerio on any other driver leaves both unset.
            if (BuildType.Product == BuildProductEnum.Jalterel && _driver != DriverEnum.SQLite)
            {
                // Returning here leaves _blobStoragePath and BlobFiles unset. CopyProfile checks
                // HasBlobStoragePath to choose between the base copy and its own row-by-row copy.
                return;
            }

            // UncBase takes precedence. Failing that, BlobStorageBase is used, giving
            // <base>\Ixrerio\Data; failing that, the default data path.
            if (!string.IsNullOrEmpty(database.UncBase))
            {
                _blobStoragePath = database.UncBase;
            }
            else
            {
                _blobStoragePath = string.IsNullOrEmpty(database.BlobStorageBase)
                    ? Paths.DataXM8DataPath
                    : Path.Combine(Path.Combine(database.BlobStorageBase, "Ixrerio"), "Data");
            }

            // BlobFiles comes from the core tables and is set only on the paths that also set
            // _blobStoragePath.
            BlobFiles = xm8Tables.Core.BlobFiles;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="table">The object to be copied.</param>
        public Estimate([NotNull] Estimate table)
            : base(table)
        {
            // The filter parameters are cloned rather than shared, so changing PartialName,
            // FilterDoc or Filter on the copy does not change the source object's parameters. A
            // null source value stays null.
            _filterParams = table._filterParams == null ? null : new EstimateFilterParams(table._filterParams);
        }

        #endregion
        #region Overrides

        #region Construction
        /// <summary>
        /// Creates an independent copy of this Table.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public override ITable ConstructCopy()
        {
            // The copy gets its own filter parameters through the copy constructor.
            return new Estimate(this);
        }

        /// <summary>
        /// Creates a copy of this Table, and sets the filter in the new table to the filter passed.
        /// </summary>
        /// <param name="projFilterDoc">The filter settings</param>
        /// <returns>The copy of the table</returns>
        public IEstimate ConstructFilteredCopy(ProjFilterDoc projFilterDoc)
        {
            // The copy inherits this table's FilterDoc through the copy constructor, so
            // projFilterDoc is applied only when there was none. When a partial name is set, a new
            // empty ProjFilterDoc is used instead of projFilterDoc.
            var result = new Estimate(this);

            if (result.FilterDoc == null)
            {
                var newFilterDoc = string.IsNullOrEmpty(PartialName) ? projFilterDoc : new ProjFilterDoc();
                result.FilterDoc = newFilterDoc;
            }

            return result;
        }
        #endregion

        #region Information Query
        /// <summary>
        /// Returns the column number that contains the instance field. 
        /// In other words, if you retrieved an instance of a table using a Get call, 
        /// this column number would be used to retrieve the instance field from the 
        /// resulting row.
        /// </summary>
        /// <returns>The column number of the instance column.</returns>
        public override int InstanceColumn
        {
            get { return colInstance; }
        }

        /// <summary>
        /// Returns the column number that contains the profile field. 
        /// In other words, if you retrieved a profile/name combination of a table using a Get call, 
        /// this column number would be used to retrieve the profile field from the 
        /// resulting row.
        /// </summary>
        /// <returns>The column number of the profile column.</returns>
        public override int ProfileColumn
        {
            get { return colProfile; }
        }

        /// <summary>
        /// Gets and sets the partial name that should be used when GetFilterConditions is
        /// called.
        /// </summary>
        /// <returns>The partial name</returns>
        public string PartialName
        {
            // Read by AddPartialNameToWhere, which turns it into a prefix match on the name
            // column. A null or empty value adds no condition.
            get { return _filterParams.PartialName; }
            set { _filterParams.PartialName = value; }
        }
        /// <summary>
        /// When true, the two-argument GetSelectionItemsWhere excludes rows whose est_type is
        /// Valuation from the selection-item queries that pass through it.
        /// </summary>
        public bool HideValuations
        {
            get { return _filterParams.HideValuations; }
            set { _filterParams.HideValuations = value; }
        }
        #endregion
        #endregion

        #region Query Members

        #region Implementation
        /// <summary>
        /// Gets and sets the filter document that defines the query filter criteria.
        /// </summary>
        public ProjFilterDoc FilterDoc
        {
            // AddFilterWhereConditions reads this only when Filter is true and the document's
            // FilterOff is false.
            get { return _filterParams.FilterDoc; }
            set { _filterParams.FilterDoc = value; }
        }

        /// <summary>
        /// Gets and sets the Filter flag, which specifies whether queries should filter
        /// by this.FilterDoc criteria.
        /// </summary>
        public bool Filter
        {
            // ActivateFilterIfNecessary sets this from FilterDoc, and ExistsAsync switches it off
            // temporarily.
            get { return _filterParams.Filter; }
            set { _filterParams.Filter = value; }
        }

        /// <summary>
        /// Adds name LIKE partial% so the partial name works as a prefix. For example, PartialName
        /// "AB" gives a pattern ending in "AB%" after SQLLikePhrase has processed the text. Null or
        /// empty adds nothing.
        /// </summary>
        private void AddPartialNameToWhere([NotNull] WhereConditions where)
        {
            if (!string.IsNullOrEmpty(PartialName))
            {
                var partialName = SQLLikePhrase(PartialName) + "%";
                where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, partialName));
            }
        }

        /// <summary>
        /// Overrides the base method GetFilterConditions to add 
        /// matching against partial names.
        /// </summary>
        /// <param name="filterLevel"></param>
        /// <returns>The WhereCondition or WhereConditons objects that specify the filter criteria.</returns>
        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // The base conditions come first. The partial-name prefix is added only when
            // FilterIncludesAll(filterLevel) is true for the requested level.
            WhereConditions where = base.GetFilterConditions(filterLevel);
            if (FilterIncludesAll(filterLevel))
            {
                AddPartialNameToWhere(where);
            }

            return where;
        }

        /// <summary>
        /// Builds the usual one-profile query: the base filter conditions for the profile, then
        /// either an exact name match or, when name is null, the partial-name prefix. Most lookups,
        /// updates and deletes in this class locate rows through this.
        /// </summary>
        private WhereConditions GetWhereConditions(string profile, string name)
        {
            var result = GetFilterConditions(profile);

            if (name != null)
            {
                result.And(new WhereCondition(colName, name));
            }
            else
            {
                AddPartialNameToWhere(result);
            }

            return result;
        }

        /// <summary>
        /// Turns the filter document into conditions ANDed onto where. These cover project types,
        /// the created-date range, a recent-days limit, statuses, users, profiles, QR exclusion and
        /// the associated estimate. Nothing is added when UseFilter is false.
        /// </summary>
        private void AddNormalFilter([NotNull] WhereConditions where, [NotNull] ProjFilterDoc filterDoc, [CanBeNull] TimeZoneInfo tzi)
        {
            if (!filterDoc.UseFilter) { return; }

            // Types are constrained only when at least one type flag is off. Standard projects are
            // split into plain estimates (empty asgn_name) and assignments (non-empty asgn_name).
            // The other types go into a single InList.
            if (!filterDoc.AreAllTypesEqualTo(true))
            {
                var typeList = new List<int>();

                if (filterDoc.Valuations) { typeList.Add((int)ProjectType.Valuation); }
                if (filterDoc.XactInfos) { typeList.Add((int)ProjectType.XactInfo); }
                if (filterDoc.WorkOrders) { typeList.Add((int)ProjectType.WorkOrder); }
                if (filterDoc.PricingTasks) { typeList.Add((int)ProjectType.PricingTask); }
                // add flood projects to filter
                if (filterDoc.FemaFloods) { typeList.Add((int)ProjectType.FemaFlood); }

                // With Estimates and Assignments both on, estimateWhere is just est_type =
                // Standard. With only Estimates on, it also requires an empty asgn_name.
                WhereConditions estimateWhere = null;
                if (filterDoc.Estimates)
                {
                    estimateWhere = new WhereConditions(new WhereCondition(colEstType, (int)ProjectType.Standard));
                    if (!filterDoc.Assignments)
                    {
                        estimateWhere.And(new WhereCondition(colAsgnName, WhereCondition.CompareTypeEnum.Equal, ""));
                    }
                }
                else if (filterDoc.Assignments)
                {
                    estimateWhere = new WhereConditions(new WhereCondition(colEstType, (int)ProjectType.Standard));
                    estimateWhere.And(new WhereCondition(colAsgnName, WhereCondition.CompareTypeEnum.NotEqual, ""));
                }

                // Example: Estimates on, Assignments off and Valuations on give (est_type =
                // Standard AND asgn_name = '') OR est_type IN (Valuation). With every type flag
                // off, nothing is added here.
                if (typeList.Count > 0)
                {
                    var whereHelper = new WhereCondition(colEstType, WhereCondition.CompareTypeEnum.InList, typeList.ToArray());
                    if (estimateWhere != null)
                    {
                        estimateWhere.Or(whereHelper);
                        where.And(estimateWhere);
                    }
                    else
                    {
                        where.And(whereHelper);
                    }
                }
                else if (estimateWhere != null)
                {
                    where.And(estimateWhere);
                }
            }

            // fromDate holds the document's ToDate and toDate holds its FromDate. As a result, fr
            // becomes the end-of-day upper bound taken from ToDate, and to becomes the
            // start-of-day lower bound taken from FromDate, both converted to UTC with tzi.
            XWDateTime fromDate = filterDoc.ToDate;
            XWDateTime toDate = filterDoc.FromDate;
            var filterToDate = GetFilterToDate(fromDate, tzi);
            var filterFromDate = GetFilterFromDate(toDate, tzi);

            // Example: FromDate on day D1 and ToDate on day D2 give created >= D1 00:00 local and
            // created <= D2 23:59:59 local, each expressed in UTC. If only one date is non-empty,
            // only that side of the range is added.
            if (!fromDate.IsEmpty && !toDate.IsEmpty)
            {
                string fr = XWDateTime.ToDb(filterToDate);
                string to = XWDateTime.ToDb(filterFromDate);

                var condition1 = new WhereConditions(new WhereCondition(colCreated, WhereCondition.CompareTypeEnum.LessThanOrEqual, fr));
                condition1.And(new WhereCondition(colCreated, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, to));
                where.And(condition1);
            }
            else if (!fromDate.IsEmpty)
            {
                string fr = XWDateTime.ToDb(filterToDate);

                var condition1 = new WhereConditions(new WhereCondition(colCreated, WhereCondition.CompareTypeEnum.LessThanOrEqual, fr));
                where.And(condition1);
            }
            else if (!toDate.IsEmpty)
            {
                string to = XWDateTime.ToDb(filterFromDate);

                var condition1 = new WhereConditions(new WhereCondition(colCreated, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, to));
                where.And(condition1);
            }

            // NumDays keeps rows created since local midnight numDays - 1 days ago. A value of 1
            // means today only; 7 means today and the six days before.
            var numDays = filterDoc.NumDays;
            if (numDays > 0)
            {
                var today = DateTime.Today;
                var date = new DateTime(today.Year, today.Month, today.Day);

                // date is already at midnight, so the hour, minute, second and millisecond parts
                // of the TimeSpan are zero and only whole days are subtracted.
                date = date.Subtract(new TimeSpan(numDays - 1, date.Hour, date.Minute, date.Second, date.Millisecond));
                // The local midnight is converted to UTC with tzi, the same form as the date-range
                // bounds above.
                var gmTime = new XWDateTime(TimeZoneInfo.ConvertTimeToUtc(date, tzi), SaveFormat.DateTime);

                var condition1 = new WhereConditions(new WhereCondition(colCreated, WhereCondition.CompareTypeEnum.GreaterThanOrEqual, XWDateTime.ToDb(gmTime)));
                where.And(condition1);
            }

            // Statuses are constrained only when some status is off and at least one is still on.
            // If every status is off, no status condition is added.
            if (!filterDoc.AreAllStatusesEqualTo(true))
            {
                var statuses = filterDoc.GetIncludedStatuses();
                if (statuses.Length > 0)
                {
                    where.And(new WhereConditions(new WhereCondition(colStatus, WhereCondition.CompareTypeEnum.InList, statuses)));
                }
            }

            // The current-user option matches the lock table's default owner as the user code and
            // takes precedence over the explicit user list.
            if (filterDoc.IsCurrentUser && Xm8Tables != null)
            {
                where.And(new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.InList, new[] { Xm8Tables.CoreTables.Locks.DefaultOwner })));
            }
            else
            {
                var users = filterDoc.GetUsers();
                if ((filterDoc.AllUsers == false) && (users.Length > 0))
                {
                    where.And(new WhereConditions(new WhereCondition(colUser, WhereCondition.CompareTypeEnum.InList, users)));
                }
            }

            // CurrentProfile uses this table's _profile when it is set. Otherwise the explicit
            // profile list applies, unless AllProfiles is true or the list is empty.
            if (filterDoc.CurrentProfile && _profile != null)
            {
                where.And(new WhereConditions(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, new[] { _profile })));
            }
            else
            {
                var profiles = filterDoc.GetProfiles();
                if (!filterDoc.AllProfiles && (profiles.Length > 0))
                {
                    where.And(new WhereConditions(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, profiles)));
                }
            }

            // Drops rows whose assignment name is exactly QR. GetByXn uses the same value to keep
            // or exclude those rows.
            if (filterDoc.ExcludeQRAssignments)
            {
                where.And(new WhereCondition(colAsgnName, WhereCondition.CompareTypeEnum.NotEqual, "QR"));
            }

            // If the filtering has resulted in a nil where, you must replace it with a condition that is always
            // true, because by convtemp, nil means no where condition.
            if (where.Right == null)
            {
                var falseCondition = new WhereCondition(colEstType, (object)default(WhereCondition.CompareTypeEnum));
                where.And(falseCondition);
            }

            // Restricts to rows whose estimate_code equals the given estimate name.
            // RenameIfNecessary keeps that column current when the named estimate is renamed.
            if (!string.IsNullOrEmpty(filterDoc.AssociatedEstimate))
            {
                where.And(new WhereCondition(colEstimateCode, filterDoc.AssociatedEstimate));
            }
        }

        /// <summary>
        /// Adds a LIKE search on the field chosen by FilterType when UseSearch is set and
        /// FilterData is not null. AllProjects ORs the four field searches together; any other
        /// FilterType adds nothing.
        /// </summary>
        private void AddSearchFilter([NotNull] WhereConditions where, [NotNull] ProjFilterDoc filterDoc)
        {
            if (!filterDoc.UseSearch) { return; }

            var text = filterDoc.FilterData;
            if (text == null) { return; }

            switch (filterDoc.FilterType)
            {
                case ProjFilterTypeEnum.ProjectName:
                    where.And(GetSearchWhereForProject(text));
                    break;
                case ProjFilterTypeEnum.ClaimNumber:
                    where.And(GetSearchWhereForClaim(text));
                    break;
                case ProjFilterTypeEnum.InsuredName:
                    where.And(GetSearchWhereForInsured(text));
                    break;
                case ProjFilterTypeEnum.HomePhone:
                    where.And(GetSearchWhereForPhone(text));
                    break;
                case ProjFilterTypeEnum.AllProjects:
                    var searchWhere = new WhereConditions(GetSearchWhereForProject(text));
                    searchWhere.Or(GetSearchWhereForClaim(text));
                    searchWhere.Or(GetSearchWhereForInsured(text));
                    searchWhere.Or(GetSearchWhereForPhone(text));
                    where.And(searchWhere);
                    break;
            }
        }

        /// <summary>
        /// Matches the trimmed text anywhere in the name column.
        /// </summary>
        [NotNull]
        private WhereCondition GetSearchWhereForProject([NotNull] string searchText)
        {
            var text = "%" + SQLLikePhrase(searchText.Trim()) + "%";
            var searchWhere = new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, text);
            return searchWhere;
        }

        /// <summary>
        /// Matches the trimmed text anywhere in the extra column. Dash removal applies only to the
        /// stored column value, so dashes typed in the search text stay in the pattern.
        /// </summary>
        [NotNull]
        private WhereCondition GetSearchWhereForClaim([NotNull] string searchText)
        {
            var text = "%" + SQLLikePhrase(searchText.Trim()) + "%";
            // In Ixrerio builds, dashes are stripped from the stored claim value before matching, so a
            // claim typed without dashes still matches.
            ModifiedColumn claimColumn = BuildType.Product == BuildProductEnum.Jalterel
                ? new ModifiedColumn(colExtra, ModifiedColumn.ModifyFunctionEnum.Replace, "-", "")
                : new ModifiedColumn(colExtra);
            var searchWhere = new WhereCondition(claimColumn, WhereCondition.CompareTypeEnum.Like,
                                              text);
            return searchWhere;
        }

        /// <summary>
        /// Upper-cases both the search text and the description column, so the match ignores case:
        /// "smith" matches a stored "Smith".
        /// </summary>
        [NotNull]
        private WhereCondition GetSearchWhereForInsured([NotNull] string searchText)
        {
            var text = "%" + SQLLikePhrase(searchText.Trim().ToUpper()) + "%";
            var insuredColumn = new ModifiedColumn(colDesc, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
            var searchWhere = new WhereCondition(insuredColumn, WhereCondition.CompareTypeEnum.Like,
                                              text);
            return searchWhere;
        }

        /// <summary>
        /// Matches against extra2 using the punctuation-free pattern from GetPhoneLikeSearchText.
        /// </summary>
        [NotNull]
        private WhereCondition GetSearchWhereForPhone([NotNull] string searchText)
        {
            var text = GetPhoneLikeSearchText(searchText);
            var searchWhere = new WhereCondition(colExtra2, WhereCondition.CompareTypeEnum.Like,
                                              text);
            return searchWhere;
        }

        /// <summary>
        /// Adds the active filter document's conditions, then restricts to the valid profiles.
        /// showNone is true when the document selects nothing; callers then skip the query and
        /// report no rows.
        /// </summary>
        private void AddFilterWhereConditions([NotNull] WhereConditions where, [CanBeNull] TimeZoneInfo tzi, out bool showNone)
        {
            showNone = false;
            var filterDoc = FilterDoc;
            // The document is applied only when Filter is on, a document exists and its FilterOff
            // is false.
            if (Filter && (filterDoc != null) && (filterDoc.FilterOff == false))
            {
                showNone = filterDoc.IsShowNone();  // otherwise search filter will slow us down
                // Compares the name column NotEqual to a ModifiedColumn of itself. It then returns
                // before the normal, search and valid-profile conditions are built.
                if (showNone)
                {
                    where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.NotEqual, new ModifiedColumn(colName)));
                    return;
                }

                AddNormalFilter(where, filterDoc, tzi);
                AddSearchFilter(where, filterDoc);
            }

            // The valid-profile restriction is added whether or not a filter is active, as long as
            // Xm8Tables is set.
            if (Xm8Tables != null)
            {
                where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, Xm8Tables.Core.GetValidProfiles()));
            }
        }

        /// <summary>
        /// Null gives an empty string. Otherwise every character outside a-z, A-Z and 0-9 is
        /// removed before SQLLikePhrase runs and % is added on both sides; for example, "(12)
        /// 345-678" is reduced to "12345678".
        /// </summary>
        [NotNull]
        private string GetPhoneLikeSearchText([CanBeNull] string searchText)
        {
            if (searchText == null)
            {
                return string.Empty;
            }

            searchText = Regex.Replace(searchText, "[^a-zA-Z0-9]", "");
            return "%" + SQLLikePhrase(searchText.Trim()) + "%";
            
        }

        /// <summary>
        /// Turns a filter day into that day's local midnight in tzi, converted to UTC. A null date
        /// or null tzi gives a new XWDateTime, and an empty date is returned unchanged. Example:
        /// midnight in a zone two hours ahead of UTC becomes 22:00 UTC on the previous day.
        /// </summary>
        [NotNull]
        private static XWDateTime GetFilterFromDate([CanBeNull] XWDateTime filterFromDate, [CanBeNull] TimeZoneInfo tzi)
        {
            if (filterFromDate == null || tzi == null)
            {
                return new XWDateTime();
            }

            if (filterFromDate.IsEmpty) return filterFromDate;
            var date = new DateTime(filterFromDate.Year, filterFromDate.Month, filterFromDate.Day);

            return new XWDateTime(TimeZoneInfo.ConvertTimeToUtc(date, tzi), SaveFormat.DateTime);
        }

        /// <summary>
        /// Works like GetFilterFromDate but uses 23:59:59 local time, so the whole final day falls
        /// inside an inclusive upper bound.
        /// </summary>
        [NotNull]
        private static XWDateTime GetFilterToDate([CanBeNull] XWDateTime filterToDate, [CanBeNull] TimeZoneInfo tzi)
        {
            if (filterToDate == null || tzi == null)
            {
                return new XWDateTime();
            }

            if (filterToDate.IsEmpty) return filterToDate;
            var date = new DateTime(filterToDate.Year, filterToDate.Month, filterToDate.Day, 23, 59, 59);

            return new XWDateTime(TimeZoneInfo.ConvertTimeToUtc(date, tzi), SaveFormat.DateTime);
        }

        /// <summary>
        /// Groups keys by profile and returns (profile = P1 AND name IN (...)) OR (profile = P2 AND
        /// name IN (...)). For example, keys (A,x), (A,y) and (B,z) give two groups. Returns null
        /// when keys is null or every key was skipped.
        /// </summary>
        private static WhereConditions GetRecentProjectsWhereConditions([CanBeNull] IEnumerable<EstimateKeyItem> estimateKeys)
        {
            WhereConditions result = null;
            if (estimateKeys != null)
            {
                var profilesToMatchedNames = new Dictionary<string, List<string>>();

                foreach (var item in estimateKeys)
                {
                    var profile = item.Profile;
                    var name = item.Name;
                    // Keys with an empty profile or an empty name are skipped.
                    if ((profile.Length <= 0) || (name.Length <= 0)) { continue; }

                    List<string> matchedNames;
                    if (!profilesToMatchedNames.TryGetValue(profile, out matchedNames))
                    {
                        matchedNames = new List<string>();
                        profilesToMatchedNames[profile] = matchedNames;
                    }
                    matchedNames.Add(name);
                }

                foreach (var kvp in profilesToMatchedNames)
                {
                    if (result == null)
                    {
                        result = new WhereConditions();
                    }

                    var subWhere = new WhereConditions(new WhereCondition(colProfile, kvp.Key));
                    subWhere.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.InList, kvp.Value.ToArray()));
                    result.Or(subWhere);
                }
            }
            return result;
        }

        /// <summary>
        /// Static variant used by the instance-specific Exists and Get; it does not apply the base
        /// filter conditions. An instance of -1, a null profile and a null name each mean no
        /// condition on that column. If all three are absent, the result is null.
        /// </summary>
        private static WhereConditions GetWhereConditions(int instance, string profile, string name)
        {
            bool nilCondition = true;
            var result = new WhereConditions();

            if (instance != -1)
            {
                result.And(new WhereCondition(colInstance, instance));
                nilCondition = false;
            }

            if (profile != null)
            {
                result.And(new WhereCondition(colProfile, profile));
                nilCondition = false;
            }

            if (name != null)
            {
                result.And(new WhereCondition(colName, name));
                nilCondition = false;
            }

            return nilCondition ? null : result;
        }

        /// <summary>
        /// Attempts to acquire a lock on a specified estimate.
        /// </summary>
        /// <param name="profile">The specified profilesCode.</param>
        /// <param name="name">This is the name of the estimate to lock.</param>
        /// <param name="lockType">Specifies how to take out the lock.</param>
        /// <param name="owner">The owner to take out the lock under. If NULL is specified
        /// then the default owner for this instance of Core.Tables is used.</param>
        /// <param name="lockedBy">If the attempt to take out the lock fails, the list of
        /// owners who hold locks on this file is placed here.</param>
        /// <returns>Returns TRUE if the lock was taken out, FALSE if it was not</returns>
        public bool Lock(string profile, string name, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            lockedBy = new string[0];

            // Locks are taken in the core lock table under the "EST" type, with an ID composed
            // from profile and name, so IsLocked and Unlock must compose the same ID. Without
            // Xm8Tables, or when CheckProfile rejects the profile, the result is false and
            // lockedBy stays empty.
            return Xm8Tables != null && CoreStateBase.CheckProfile(profile, "Estimate.Lock")
                       ? Xm8Tables.Core.Locks.Lock("EST", EstimateSelectionItem.ComposeUniqueID(profile, name), lockType, owner, out lockedBy)
                       : false;
        }

        /// <summary>
        /// Determines whether the specified estimate is locked.
        /// </summary>
        /// <param name="profile">The specified profilesCode.</param>
        /// <param name="name">This is the name of the estimate to check to see if it's locked.</param>
        /// <param name="minLockType">The minimum type of lock to check for.</param>
        /// <returns>True if the estimate is locked, False otherwise.</returns>
        public bool IsLocked(string profile, string name, LockTypeEnum minLockType)
        {
            return Xm8Tables != null && CoreStateBase.CheckProfile(profile, "Estimate.IsLocked")
                       ? Xm8Tables.Core.Locks.IsLocked("EST", EstimateSelectionItem.ComposeUniqueID(profile, name), minLockType)
                       : false;
        }


        /// <summary>
        /// Determines whether the specified estimate by projectTask is locked.
        /// </summary>
        /// <param name="profile">The specified profilesCode.</param>
        /// <param name="projectID">The projectID to read the associated internal estimate code</param>
        /// <param name="minLockType">The minimum type of lock to check for.</param>
        /// <returns>True if the estimate is locked, False otherwise.</returns>
        public bool IsLockedByProjectTask(string profile, string projectID, LockTypeEnum minLockType)
        {
            EstimateRecord value;

            // Resolves the project ID to the estimate's own profile and name first, so the lock
            // checked is the one Lock would take for that estimate.
            return Xm8Tables != null && GetByProjectTask(profile, projectID, out value) &&
                   Xm8Tables.Core.Locks.IsLocked("EST", EstimateSelectionItem.ComposeUniqueID(value.Profile, value.Name), minLockType);
        }

        /// <summary>
        /// Releases a lock on a specified estimate.
        /// </summary>
        /// <param name="profile">The specified profilesCode.</param>
        /// <param name="name">Specifies the estimate to release the lock on.</param>
        /// <returns>True if the lock was release, false if it wasn't</returns>
        public bool Unlock(string profile, string name)
        {
            // Releases the lock with the same "EST" type and composed ID that Lock uses.
            return Xm8Tables != null && CoreStateBase.CheckProfile(profile, "Estimate.Unlock")
                       ? Xm8Tables.Core.Locks.Unlock("EST", EstimateSelectionItem.ComposeUniqueID(profile, name))
                       : false;
        }

        /// <summary>
        /// Activates the filter if the FilterDoc specifies an actual filter. If FilterDoc
        /// does not exist or is all on, then the filter is not activated (though calling
        /// this function doesn't change the current value of Filter if FilterDoc is missing
        /// or on).
        /// </summary>
        public void ActivateFilterIfNecessary()
        {
            // Filter ends up false when there is no document or all criteria are on, and true
            // otherwise.
            Filter = FilterDoc != null && !FilterDoc.AllCriteriaOn();
        }

        /// <summary>
        /// Resets the table to the initial state. This may be used to optimize
        /// repeated reuse of the object as with generics since this object
        /// has no members that cause the destructor to be called.
        /// </summary>
        public void ResetFilter()
        {
            // Delegates to EstimateFilterParams.Clear on this table's own parameters; copies made
            // earlier through the copy constructor keep theirs.
            _filterParams.Clear();
        }

        #endregion
        #endregion

        /// <summary>
        /// Returns the first name above greaterThanName in ascending order, or an empty string when
        /// there is none. With greaterThanName null, it returns the lowest name in the profile.
        /// Passing each result back in walks the names one by one.
        /// </summary>
        public string GetFirstCode(string profile, string greaterThanName)
        {
            int[] columns = { colName };
            // The false flag is in the position where GetSelectionItemsWhere passes
            // queryParams.Descending, so names sort ascending.
            OrderBy[] orderByArray = { new OrderBy(colName, false)};
            var where = GetWhereConditions(profile, null);

            if (greaterThanName != null)
            {
                where.And(new WhereCondition(colName, WhereCondition.CompareTypeEnum.GreaterThan, greaterThanName));
            }
            DataRowCollection rows;
            if (GetDataRows(columns, where, orderByArray, out rows))
            {
                foreach (DataRow row in rows)
                {
                    if (row != null)
                        return GetColumnAsString(colName, row);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Applies the base profile conditions, optionally adds an exact user match, and passes
        /// atMost on to the base Count.
        /// </summary>
        public int Count(string profile, string user, int atMost)
        {
            var where = GetFilterConditions(profile);
            if (user != null)
            {
                where.And(new WhereConditions(new WhereCondition(colUser, user)));
            }
            return Count(where, atMost);
        }

        /// <summary>
        /// A limit of 1 is enough to decide whether any row exists.
        /// </summary>
        public bool AnyExist(string profile)
        {
            return Count(GetWhereConditions(profile, null), 1) > 0;
        }

        /// <summary>
        /// Any exception from building or running the query is reported as false, the same as not
        /// found.
        /// </summary>
        public bool Exists(string profile, string name)
        {
            try
            {
                return Count(GetWhereConditions(profile, name), 1) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the static key builder, so it checks instance, profile and name without the base
        /// filter conditions. Exceptions give false.
        /// </summary>
        internal bool Exists(int instance, string profile, string name)
        {
            try
            {
                return Count(GetWhereConditions(instance, profile, name), 1) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Cuts text to maxLength characters; for example, a 25-character value becomes its first
        /// 20 with dbLengthXnID. Null and short values pass through unchanged.
        /// </summary>
        private static string TrimToColumnWidth(string text, int maxLength)
        {
            return (text == null) || text.Length <= maxLength ? text : text.Substring(0, maxLength);
        }

        /// <summary>
        /// Maps each summary field of rec onto its column, then serializes the whole record into
        /// the record column; opened is stored as the inverse of Unopened. rec_modified and doc are
        /// left for the caller to add. Selection queries read back only the record column, so the
        /// separate columns serve filtering, sorting and indexes and must stay consistent with the
        /// record.
        /// </summary>
        private bool ColumnValuesFromRec([NotNull] EstimateRecord rec, [NotNull] List<ColumnValue> values, out string reason)
        {
            values.AddRange(new[]
                    {
                        new ColumnValue(colInstance, Instance),
                        new ColumnValue(colProfile, rec.Profile),
                        new ColumnValue(colName, rec.Name),
                        new ColumnValue(colUser, rec.User),
                        new ColumnValue(colEstType, rec.ProjectType),
                        new ColumnValue(colStatus, rec.ProjectStatus),
                        new ColumnValue(colAsgnName, rec.AssignmentName),
                        new ColumnValue(colCreated, XWDateTime.ToDb(rec.Created)),
                        new ColumnValue(colModified, XWDateTime.ToDb(rec.Modified)),
                        new ColumnValue(colDesc, rec.Description),
                        new ColumnValue(colValuationCode, rec.ValuationCode),
                        new ColumnValue(colXactInfoCode, rec.XactInfoCode),
                        new ColumnValue(colEstimateCode, rec.EstimateCode),
                        new ColumnValue(colProfileCompany, rec.ProfileCompany),
                        new ColumnValue(colExtra, rec.Extra),
                        new ColumnValue(colExtra2, rec.Extra2),
                        new ColumnValue(colXnID, TrimToColumnWidth(rec.XnID, dbLengthXnID)),
                        new ColumnValue(colXnID2, TrimToColumnWidth(rec.XnID2, dbLengthXnID)),
                        new ColumnValue(colOpened, !rec.Unopened),
                        new ColumnValue(colGrandTotal, rec.GrandTotal),
                        new ColumnValue(colProjID, rec.ProjectID),
                        new ColumnValue(colOrigProjID, rec.OrigProjectID),
                        new ColumnValue(colTotalLineItems, rec.TotalLineItems),
                    });
            string strRec;
            // If serialization fails, SaveToString's reason is returned; values already holds the
            // field columns but not the record.
            if (!rec.SaveToString(out strRec, out reason)) { return false; }

            values.Add(new ColumnValue(colRecord, strRec));

            reason = null;
            return true;
        }

        /// <summary>
        /// Derives the record from the document first, so the field columns and the record column
        /// reflect what is stored in doc.
        /// </summary>
        private bool ColumnValuesFromDoc([NotNull] ProjectDoc doc, [NotNull] List<ColumnValue> values, [NotNull] IXm8State xm8State, out EstimateRecord rec, [CanBeNull] out string reason)
        {
            rec = new EstimateRecord();
            rec.LoadFromDoc(xm8State, doc, null);
            if (!ColumnValuesFromRec(rec, values, out reason))
            {
                return false;
            }


            // rec_modified is written as false because record and document now agree. SelectDoc
            // and SelectDocBytes skip reapplying the record for such rows.
            values.AddRange(new[]
                    {
                        new ColumnValue(colRecModified, false),
                        new ColumnValue(colDoc, doc)
                    });

            reason = null;
            return true;
        }

        /// <summary>
        /// Inserts a complete row built from the document. On success, the name is deleted from the
        /// profile's ReservedEstimateName list.
        /// </summary>
        public bool Add([NotNull] IXm8State xm8State, [NotNull] ProjectDoc doc)
        {
            string reason;
            EstimateRecord rec;
            var values = new List<ColumnValue>();

            if (!ColumnValuesFromDoc(doc, values, xm8State, out rec, out reason)) { return false; }

            var result = Insert(values.ToArray());
            if (result)
            {
                Xm8Tables.Core.ProfileLists.DeleteItem(rec.Profile, ProfileListType.ReservedEstimateName, rec.Name);
            }

            return result;
        }

        /// <summary>
        /// Inserts a bare row with only instance, profile, user and name when no row with that
        /// profile and name exists; the other columns stay unset until a later update. Returns true
        /// both when the row was inserted and when it already existed; alreadyExists tells which.
        /// </summary>
        public bool AddIfNotExist(string profile, string name, string user, out bool alreadyExists)
        {
            alreadyExists = false;
            var columns = new[]
                    {
                        new ColumnValue(colInstance, Instance), 
                        new ColumnValue(colProfile, profile??string.Empty), 
                        new ColumnValue(colUser, user??string.Empty), 
                        new ColumnValue(colName, name), 
                    };
            if (Exists(profile, name))
            {
                alreadyExists = true;
                return true;
            }

            var exec = string.Empty;
            // Insert receives alreadyExists by reference and may set it. The return value below
            // treats that case as success too.
            var result = Insert(columns, ref alreadyExists, ref exec);
            if (result)
            {
                Xm8Tables.Core.ProfileLists.DeleteItem(profile, ProfileListType.ReservedEstimateName, name);
            }

            return alreadyExists || result;
        }

        public bool AddIfNotExist(string profile, string name, out bool alreadyExists)
        {
            return AddIfNotExist(profile, name, null, out alreadyExists);
        }

        /// <summary>
        /// Looks up the estimate by project ID, then deletes it and its pricing tasks through
        /// Delete(profile, name).
        /// </summary>
        public bool DeleteByProjectTask(string profile, string projectID)
        {
            EstimateRecord value;
            if (GetByProjectTask(profile, projectID, out value))
            {
                Delete(value.Profile, value.Name);
            }
            return false;
        }

        /// <summary>
        /// Reads the record before deleting because its ProjectID is needed afterwards.
        /// Pricing-task rows in the same profile whose orig_proj_id points at the deleted project
        /// are then deleted. Any exception yields false.
        /// </summary>
        public bool Delete(string profile, string name)
        {
            try
            {
                EstimateRecord originalRecord;
                Get(profile, name, out originalRecord);

                var result = Delete(GetWhereConditions(profile, name)) > 0;

                // Pricing-task cleanup runs only after the main row was actually deleted.
                if (result && originalRecord != null)
                {
                    // Delete the pricing task records that originate from the deleted project
                    var where = GetFilterConditions(profile);
                    where.And(new WhereConditions(new WhereCondition(colEstType, (int)ProjectType.PricingTask)));
                    where.And(new WhereConditions(new WhereCondition(colOrigProjID, originalRecord.ProjectID)));

                    Delete(where);
                }

                return result;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Resolves the project ID to a profile and name, then writes the document through
        /// UpdateDoc. Fails if the lookup finds no row or the record lacks a profile or name.
        /// </summary>
        public bool UpdateDocByProjectTask([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string projectID, [NotNull] ProjectDoc doc)
        {
            EstimateRecord value;
            return GetByProjectTask(profile, projectID, out value) && value.Profile != null && value.Name != null && UpdateDoc(xm8State, value.Profile, value.Name, doc);
        }

        /// <summary>
        /// Writes the extended record into doc first, so the stored document and the columns
        /// derived from it carry the record's values.
        /// </summary>
        public bool UpdateRecordEx([NotNull] IXm8State xm8State, [NotNull] ProjectDoc doc, [NotNull] string profile, [NotNull] string name, [NotNull] EstimateRecordEx record)
        {
            record.SaveToDoc(doc, xm8State);
            return UpdateDoc(xm8State, profile, name, doc);
        }

        /// <summary>
        /// Rewrites the whole row from the document and resets rec_modified to false. profile and
        /// name locate the existing row, while rec.Profile and rec.Name come from the document, so
        /// a document with a different code renames the row.
        /// </summary>
        public bool UpdateDoc([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string name, [NotNull] ProjectDoc doc)
        {
            if (doc == null) { return false; }

            string reason;
            EstimateRecord rec;
            var values = new List<ColumnValue>();

            if (!ColumnValuesFromDoc(doc, values, xm8State, out rec, out reason)) { return false; }

            // Exactly one row must change; zero or several count as failure.
            var result = Update(values.ToArray(), GetWhereConditions(profile, name)) == 1;
            if (result)
            {
                // update any child records whose names didn't match this but that are now matching due to rename
                RenameIfNecessary(profile, name, rec.Profile, rec.Name);
            }

            return result;
        }

        /// <summary>
        /// Updates only the summary columns and the record, not the document. It marks rec_modified
        /// true so later reads reapply the record to the stored document.
        /// </summary>
        public bool UpdateRec(string profile, string name, EstimateRecord rec)
        {
            if (rec == null) { return false; }

            string reason;
            var values = new List<ColumnValue>();

            if (!ColumnValuesFromRec(rec, values, out reason)) { return false; }
            values.Add(new ColumnValue(colRecModified, true));

            // Any positive number of updated rows counts as success here, unlike UpdateDoc, which
            // requires exactly one.
            var result = Update(values.ToArray(), GetWhereConditions(profile, name)) > 0;
            if (result)
            {
                // update any child records whose names didn't match this but that are now matching due to rename
                RenameIfNecessary(profile, name, rec.Profile, rec.Name);
            }

            return result;
        }

        /// <summary>
        /// Resolves the project ID to the estimate key and loads its document through SelectDoc.
        /// </summary>
        public bool SelectDocByProjectTask([NotNull] string profile, [NotNull] string projectID, [NotNull] ProjectDoc doc, bool failIfNull, [CanBeNull] out string reason)
        {
            reason = null;
            EstimateRecord rec;
            return GetByProjectTask(profile, projectID, out rec) && rec.Profile != null && rec.Name != null && SelectDoc(rec.Profile, rec.Name, doc, failIfNull, out reason);
        }

        /// <summary>
        /// Does the work synchronously before onComplete runs. Most of the ...Async methods below
        /// follow the same pattern: they call the synchronous method and pass its results to the
        /// callback.
        /// </summary>
        public void SelectDocBytesAsync([NotNull] string profile, [NotNull] string name, [CanBeNull] List<string> zippedFiles, [NotNull] Action<bool, byte[], string> onComplete)
        {
            byte[] bytes;
            string reason;
            var result = SelectDocBytes(profile, name, zippedFiles, out bytes, out reason);

            SysAction.RunAction(onComplete, result, bytes, reason);
        }

        /// <summary>
        /// Returns the stored document bytes for one estimate. When rec_modified is set, the bytes
        /// are loaded into a ProjectDoc, the record is applied and the document is saved back to
        /// bytes, so the caller sees the record's edits. Otherwise the stored bytes are returned as
        /// they are, possibly null.
        /// </summary>
        public bool SelectDocBytes([NotNull] string profile, [NotNull] string name, [CanBeNull] List<string> zippedFiles, [CanBeNull] out byte[] bytes, [CanBeNull] out string reason)
        {
            bytes = null;
            var doc = new ProjectDoc();
            // When zippedFiles is given, only those entries of the doc column are requested,
            // through a ZippedFilesIn keyed by colDoc.
            Dictionary<int, ZippedFilesIn> zippedColumnFiles = null;
            if (zippedFiles != null)
            {
                var zippedFilesIn = new ZippedFilesIn(doc.DoubleZip);
                foreach (var zippedFileName in zippedFiles)
                {
                    zippedFilesIn.RelativePaths.Add(zippedFileName);
                }
                zippedColumnFiles = new Dictionary<int, ZippedFilesIn> { { colDoc, zippedFilesIn } };
            }

            DataRowCollection rows;
            if (!GetDataRows(GetRecordColumns(true), GetWhereConditions(profile, name), (OrderBy[])null, zippedColumnFiles, out rows) || rows.Count == 0)
            {
                reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                return false;
            }

            var firstRow = rows[0];
            if (firstRow == null)
            {
                reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                return false;
            }

            bytes = GetColumnAsBlob(colDoc, firstRow);
            var modified = GetColumnAsBoolean(colRecModified, firstRow);

            // With a partial file list, the record is merged only when the list includes
            // doc.InternalFilename. Otherwise the requested parts are returned unmerged.
            if (modified && (zippedFiles == null || zippedFiles.Contains(doc.InternalFilename)))
            {
                if (bytes == null)
                {
                    reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                    return false;
                }
                if (!doc.Load(bytes, true))
                {
                    reason = doc.LastErrorMsg;
                    return false;
                }

                EstimateRecord rec;
                if (!GetRecordFromRow(firstRow, out rec, out reason))
                {
                    return false;
                }

                // Saves the record into the document, using Xm8Tables as the state, then
                // re-serializes so bytes reflects the merge.
                rec.SaveToDoc(doc, Xm8Tables);
                if (!doc.Save(out bytes, true))
                {
                    reason = CoreRS.COULD_NOT_SAVE_XML;
                    return false;
                }
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// Loads one estimate's document into doc. A load error, a missing row or document, or a
        /// null document with failIfNull set each fail with a reason. When rec_modified is set, the
        /// record is read from the same row and applied to doc.
        /// </summary>
        public bool SelectDoc([NotNull] string profile, [NotNull] string name, [NotNull] ProjectDoc doc, bool failIfNull, [CanBeNull] out string reason)
        {
            reason = null;

            DataRowCollection rows;
            if (!GetDataRows(GetRecordColumns(true), GetWhereConditions(profile, name), null, out rows) || rows.Count == 0)
            {
                reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                return false;
            }

            var firstRow = rows[0];
            if (firstRow == null)
            {
                reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                return false;
            }

            var modified = GetColumnAsBoolean(colRecModified, firstRow);
            bool docNull;
            var haveDoc = GetDecompressedDocFromRow(colDoc, firstRow, doc, out docNull);

            // The load error is checked before the null checks, so a document that fails to load
            // reports the document's own error message.
            if (doc.LastErrorType != XactDocErrorType.None)
            {
                reason = doc.LastErrorMsg;
                return false;
            }

            if ((failIfNull && docNull) || !haveDoc)
            {
                reason = RS.IXRERIO_TBL_EST_NOT_FOUND(name);
                return false;
            }

            // Applying the record makes record-only edits from UpdateRec and RenameIfNecessary
            // visible in the loaded document without rewriting the stored one.
            if (modified)
            {
                EstimateRecord rec;
                if (!GetRecordFromRow(firstRow, out rec, out reason))
                {
                    return false;
                }
                rec.SaveToDoc(doc, Xm8Tables);
            }
            return true;
        }

        /// <summary>
        /// Loads the XML from the other column into a ProjectOtherDoc. Exactly one matching row is
        /// required; a null column gives an empty document and true.
        /// </summary>
        public bool SelectOtherDoc(string profile, string code, out ProjectOtherDoc doc)
        {
            doc = null;

            int[] cols = { colOther };

            DataRowCollection rows;
            if (!GetDataRows(cols, GetWhereConditions(profile, code), (OrderBy[])null, out rows) || rows == null || rows.Count != 1)
            {
                return false;
            }

            var firstRow = rows[0];

            var xml = GetColumnAsString(colOther, firstRow);

            doc = new ProjectOtherDoc();
            if (xml == null) { return true; }

            string reason;
            return doc.LoadFromString(xml, out reason);
        }

        /// <summary>
        /// A null doc clears the other column. Exactly one row must be updated.
        /// </summary>
        public bool UpdateOtherDoc(string profile, string code, ProjectOtherDoc doc)
        {
            string reason;
            string xml;

            if (doc == null)
            {
                xml = null;
            }
            else if (!doc.SaveToString(out xml, out reason))
            {
                return false;
            }

            var values = new[]
                {
                    new ColumnValue(colOther,          xml),
                };

            return Update(values, GetWhereConditions(profile, code)) == 1;
        }

        /// <summary>
        /// Record columns are the record string and rec_modified, plus doc when the document is
        /// needed.
        /// </summary>
        [NotNull]
        private static int[] GetRecordColumns(bool includeDoc)
        {
            var columns = new List<int>(GetSelectionItemColumns()) { colRecModified };

            if (includeDoc)
            {
                columns.Add(colDoc);
            }
            return columns.ToArray();
        }

        private bool GetRecordFromRow([NotNull] DataRow row, [NotNull] out EstimateRecord rec, out string reason)
        {
            rec = new EstimateRecord();
            return FillRecordFromRow(rec, row, out reason);
        }

        /// <summary>
        /// Reads the first non-null row into record. Returns false when the query fails or no row
        /// is found, leaving record as a new empty EstimateRecord in both cases.
        /// </summary>
        private bool GetRec([CanBeNull] WhereConditions where, out EstimateRecord record)
        {
            record = new EstimateRecord();
            DataRowCollection rows;
            if (!GetDataRows(GetRecordColumns(false), where, null, out rows))
            {
                return false;
            }
            string reason;
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    return GetRecordFromRow(row, out record, out reason);
                }
            }
            return false;
        }

        /// <summary>
        /// Finds the estimate whose proj_id equals projectID, within the profile's base conditions.
        /// </summary>
        public bool GetByProjectTask(string profile, string projectID, out EstimateRecord record)
        {
            var where = GetFilterConditions(profile);
            where.And(new WhereConditions(new WhereCondition(colProjID, projectID)));
            return GetRec(where, out record);
        }

        internal bool Get(int instance, string profile, string name, out EstimateRecord record)
        {
            return GetRec(GetWhereConditions(instance, profile, name), out record);
        }

        public bool Get(string profile, string name, out EstimateRecord record)
        {
            return GetRec(GetWhereConditions(profile, name), out record);
        }

        public bool GetRecords(string profile, out EstimateRecord[] records)
        {
            return GetRecords(GetWhereConditions(profile, null), out records);
        }

        /// <summary>
        /// An empty result is reported as false, the same as a query failure. If one row fails to
        /// parse, false is returned with records holding the array filled so far. Null rows leave
        /// null entries.
        /// </summary>
        private bool GetRecords(WhereConditions where, out EstimateRecord[] records)
        {
            records = null;
            var ret = false;

            DataRowCollection rows;
            if (GetDataRows(GetRecordColumns(false), where, null, out rows))
            {
                int rowCount;
                if ((rowCount = rows.Count) > 0)
                {
                    records = new EstimateRecord[rowCount];
                    for (var i = 0; i < rowCount; i++)
                    {
                        var row = rows[i];
                        if (row != null)
                        {
                            string reason;
                            EstimateRecord linePlan;
                            if (!GetRecordFromRow(row, out linePlan, out reason))
                            {
                                return false;
                            }
                            records[i] = linePlan;
                        }
                    }

                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// Combines the exact profile and name with the active filter and the valid profiles, using
        /// the local time zone for date bounds. The record is therefore found only if the current
        /// filter would list it. A show-none filter or any exception gives false.
        /// </summary>
        public bool FilteredGet(string profile, string code, out EstimateRecord record)
        {
            record = new EstimateRecord();
            try
            {
                var where = GetWhereConditions(profile, code) ?? new WhereConditions();

                bool showNone;
                AddFilterWhereConditions(where, TimeZoneInfo.Local, out showNone);

                return !showNone && GetRec(where, out record);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// record starts with defaults, so on failure the caller still receives a defaulted
        /// EstimateRecordEx. On success it is filled from the document SelectDoc loaded into doc,
        /// with the record already merged.
        /// </summary>
        public bool GetRecordEx([NotNull] IXm8State state, [NotNull] ProjectDoc doc, [NotNull] string profile, [NotNull] string name, [CanBeNull] out EstimateRecordEx record)
        {
            record = new EstimateRecordEx();
            record.SetDefaults();
            string reason;
            if (SelectDoc(profile, name, doc, true, out reason))
            {
                record.LoadFromDoc(state, doc, "");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finds an estimate by xnID and xnID2. Each non-empty ID is matched against both xn_id and
        /// xn_id2 in one OR group; project type and QR assignment then narrow the result. Rows are
        /// ranked: xn_id = xnID adds 8, xn_id2 = xnID2 adds 4, xn_id2 = xnID adds 2 and xn_id =
        /// xnID2 adds 1.
        /// </summary>
        public bool GetByXn(string xnID, string xnID2, ProjectType type, bool? isQR, out EstimateRecord record)
        {
            var where = GetWhereConditions(null, null);

            var whereList = new List<WhereCondition>();
            if (!string.IsNullOrEmpty(xnID))
            {
                whereList.Add(new WhereCondition(colXnID, xnID));
                whereList.Add(new WhereCondition(colXnID2, xnID));
            }

            if (!string.IsNullOrEmpty(xnID2))
            {
                whereList.Add(new WhereCondition(colXnID, xnID2));
                whereList.Add(new WhereCondition(colXnID2, xnID2));
            }

            if (whereList.Count > 0)
            {
                var whereConditions = new WhereConditions(whereList[0]);
                for (var i = 1; i < whereList.Count; i++)
                {
                    whereConditions.Or(whereList[i]);
                }

                where.And(whereConditions);
            }

            // ProjectType.Unknown means any type.
            if (type != ProjectType.Unknown)
            {
                where.And(new WhereCondition(colEstType, type));
            }

            // A null isQR means no restriction; true keeps only rows whose asgn_name is QR, and
            // false excludes them.
            if (isQR != null)
            {
                where.And(new WhereCondition(colAsgnName, (isQR.Value) ? WhereCondition.CompareTypeEnum.Equal : WhereCondition.CompareTypeEnum.NotEqual, "QR"));
            }

            DataRowCollection rows;
            if (!GetDataRows(GetRecordColumns(false), where, null, out rows))
            {
                record = null;
                return false;
            }

            var matches = new List<EstimateRecord>();
            foreach (DataRow row in rows)
            {
                var rec = new EstimateRecord();
                string reason;
                // Rows whose record cannot be parsed are skipped instead of failing the lookup.
                if (FillRecordFromRow(rec, row, out reason))
                {
                    matches.Add(rec);
                }
            }

            if (matches.Count == 0)
            {
                record = null;
                return false;
            }

            // create priority list of results
            int key;
            // Example: with xnID "A" and xnID2 "B", a row with xn_id A and xn_id2 B gets key 12, a
            // row with only xn_id2 A gets 2, and a row with xn_id B gets 1. Rows with equal keys
            // are passed to AddIfNotExists.
            var matchList = new SysSortedList<int, EstimateRecord>();

            foreach (var rec in matches)
            {
                key = 0;
                if (!string.IsNullOrEmpty(xnID))
                {
                    if (rec.XnID == xnID) key |= 0x8;
                    if (rec.XnID2 == xnID) key |= 0x2;
                }
                if (!string.IsNullOrEmpty(xnID2))
                {
                    if (rec.XnID2 == xnID2) key |= 0x4;
                    if (rec.XnID == xnID2) key |= 0x1;
                }

                matchList.AddIfNotExists(key, rec);
            }

            // The last entry of matchList is returned. If matchList is ordered by key, that is the
            // highest-ranked match.
            record = matchList.Values[matchList.Count - 1];

            return true;
        }

        /// <summary>
        /// Finds the standard estimate in the profile whose name, valuation_code or xactinfo_code
        /// equals name, and returns that row's three values. Given a valuation's name, for example,
        /// it returns the estimate row that refers to it. The first row found wins.
        /// </summary>
        public bool GetAssociatedEstimates(
                    [NotNull] string profile,
                    [NotNull] string name,
                    out string estimate,
                    out string valuation,
                    out string xactInfo)
        {
            estimate = string.Empty;
            valuation = string.Empty;
            xactInfo = string.Empty;
            int[] cols = { colName, colValuationCode, colXactInfoCode };
            var where = new WhereConditions(new WhereCondition(colName, name));
            where.Or(new WhereCondition(colValuationCode, name));
            where.Or(new WhereCondition(colXactInfoCode, name));

            var tblWhere = GetWhereConditions(profile, null);
            tblWhere.And(new WhereCondition(colEstType, ProjectType.Standard));
            tblWhere.And(where);

            DataRowCollection rows;
            if (GetDataRows(cols, tblWhere, null, out rows))
            {
                foreach (DataRow row in rows)
                {
                    if (row != null)
                    {
                        estimate = GetColumnAsString(colName, row, false);
                        valuation = GetColumnAsString(colValuationCode, row, false);
                        xactInfo = GetColumnAsString(colXactInfoCode, row, false);
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Reverse lookup: returns the row whose valuation_code holds valuationName.
        /// </summary>
        public bool GetEstimateForValuation(
            [NotNull] string profile,
            [NotNull] string valuationName,
            out EstimateRecord record)
        {

            var tblWhere = GetWhereConditions(profile, null);
            tblWhere.And(new WhereCondition(colValuationCode, valuationName));

            return GetRec(tblWhere, out record);
        }

        public bool GetEstimateForXactInfo(
            [NotNull] string profile,
            [NotNull] string xactInfoName,
            [CanBeNull] out EstimateRecord record)
        {

            var tblWhere = GetWhereConditions(profile, null);
            tblWhere.And(new WhereCondition(colXactInfoCode, xactInfoName));

            return GetRec(tblWhere, out record);
        }

        public List<EstimateSelectionItem> GetSelectionItems(
                [CanBeNull] string profile,
                [CanBeNull] string name)
        {
            return GetSelectionItems(profile, name, null);
        }

        /// <summary>
        /// GetWhereConditions applies the partial-name prefix when name is null. The result then
        /// goes through HideValuations and optional paging.
        /// </summary>
        public List<EstimateSelectionItem> GetSelectionItems(
                [CanBeNull] string profile,
                [CanBeNull] string name,
                EstimatePagedQueryParams queryParams)
        {
            return GetSelectionItemsWhere(GetWhereConditions(profile, name), queryParams);
        }

        public List<EstimateSelectionItem> GetFilteredSelectionItems()
        {
            return GetFilteredSelectionItems(null, TimeZoneInfo.Local);
        }

        public List<EstimateSelectionItem> GetFilteredSelectionItems(EstimatePagedQueryParams queryParams)
        {
            return GetFilteredSelectionItems(queryParams, TimeZoneInfo.Local);
        }

        /// <summary>
        /// Runs the filtered query using the filter document and, when a search string is given, a
        /// temporary search on top of it. Paging and ordering come from queryParams, which also
        /// receives TotalRows. A show-none filter returns an empty list and sets TotalRows to 0.
        /// </summary>
        public List<EstimateSelectionItem> GetFilteredSelectionItems(EstimatePagedQueryParams queryParams, [CanBeNull] TimeZoneInfo tzi)
        {
            // The original parameters object is put back in finally, so a replacement made below
            // does not outlive this call.
            var oldParams = _filterParams;
            try
            {
                ProjFilterDoc projFilterDoc;
                if ((queryParams != null) && !string.IsNullOrEmpty(queryParams.SearchString))
                {
                    // A copy of the parameters is made before the search settings are written.
                    // Without a search string no copy is made, so the Filter flag set by
                    // ActivateFilterIfNecessary stays on this table after return.
                    _filterParams = _filterParams == null ? new EstimateFilterParams() : new EstimateFilterParams(_filterParams);
                    projFilterDoc = FilterDoc;

                    if (projFilterDoc == null)
                    {
                        projFilterDoc = new ProjFilterDoc();
                        FilterDoc = projFilterDoc;
                    }
                    else if (projFilterDoc.IsShowNone())
                    {
                        // A show-none document would make AddFilterWhereConditions return before
                        // any search condition, so it is switched to show all before the search is
                        // added.
                        projFilterDoc.ShowAll();
                    }

                    projFilterDoc.UseSearch = true;
                    projFilterDoc.FilterData = queryParams.SearchString;
                    projFilterDoc.FilterType = queryParams.FilterType;
                    projFilterDoc.FilterOff = false;
                }

                // Filter is recomputed from the document, possibly with search settings added,
                // before the conditions are built.
                ActivateFilterIfNecessary();
                // The profile comes from queryParams when given; otherwise null goes to the base
                // conditions.
                var where = GetWhereConditions(queryParams == null ? null : queryParams.Profile, null) ?? new WhereConditions();

                bool showNone;
                AddFilterWhereConditions(where, tzi, out showNone);

                if (showNone)
                {
                    if (queryParams != null) { queryParams.TotalRows = 0; }
                    return new List<EstimateSelectionItem>();
                }

                var selectionItems = GetSelectionItemsWhere(where, queryParams);

                return selectionItems;
            }
            finally
            {
                _filterParams = oldParams;
            }
        }

        /// <summary>
        /// Uses only the base conditions, with no profile, partial name or filter document.
        /// HideValuations and paging still apply through GetSelectionItemsWhere.
        /// </summary>
        public List<EstimateSelectionItem> GetUnfilteredSelectionItems(EstimatePagedQueryParams queryParams)
        {
            return GetSelectionItemsWhere(GetFilterConditions((string)null), queryParams);
        }

        /// <summary>
        /// Lists recent projects: rows not yet opened that belong to user, plus any rows named in
        /// keys. The list is limited to the base conditions and the valid profiles. Without
        /// searchParams, it is sorted by modified date, newest first.
        /// </summary>
        public List<EstimateSelectionItem> GetRecentProjectsSelectionItems(
                [CanBeNull] IEnumerable<EstimateKeyItem> keys,
                [NotNull]string user,
                [CanBeNull] EstimatePagedQueryParams searchParams)
        {
            // Example: user U and keys (A,x) give (opened = false AND user = U) OR (profile = A
            // AND name IN (x)).
            var overallWhere = new WhereConditions(new WhereCondition(colOpened, false));
            overallWhere.And(new WhereConditions(new WhereCondition(colUser, user)));

            var estimateWhere = GetRecentProjectsWhereConditions(keys);
            if (estimateWhere != null)
            {
                overallWhere.Or(estimateWhere);
            }

            var where = GetFilterConditions((string)null);
            where.And(overallWhere);

            if (Xm8Tables != null)
            {
                var validProfiles = Xm8Tables.Core.GetValidProfiles();
                // An empty valid-profile list adds no restriction here. AddFilterWhereConditions,
                // by contrast, adds its InList whatever the list holds.
                if (validProfiles.Length > 0)
                {
                    where.And(new WhereConditions(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, validProfiles)));
                }
            }

            // searchParams, when given, is used as it is, including its ordering and paging.
            var queryParams = searchParams ?? new EstimatePagedQueryParams
            {
                OrderBy = EstimateOrderByEnum.Modified,
                Descending = true
            };

            var selectionItems = GetSelectionItemsWhere(where, queryParams);

            return selectionItems;
        }

        /// <summary>
        /// The joined row carries this table's user code and, at position 2, a user-table column
        /// read through UserTable. Without Xm8Tables, the name is null.
        /// </summary>
        private void FillUserItemFromRow([NotNull] EstimateUserSelectionItem item, [NotNull] DataRow row)
        {
            item.User = GetColumnAsString(colUser, row, false);
            item.Name = Xm8Tables == null ? null : Xm8Tables.CoreTables.UserTable.GetColumnAsString(2, row, false);
        }

        /// <summary>
        /// Only the record column is parsed; every other field of the item comes from that
        /// serialized string.
        /// </summary>
        private bool FillItemFromRow([NotNull] EstimateSelectionItem item, [NotNull] DataRow row, out string reason)
        {
            var itemString = GetColumnAsString(colRecord, row);
            if (!item.LoadFromString(itemString, out reason))
            {
                return false;
            }

            reason = null;
            return true;
        }

        /// <summary>
        /// EstimateRecord is accepted as an EstimateSelectionItem, so records are parsed from the
        /// same record string as list items.
        /// </summary>
        private bool FillRecordFromRow([NotNull] EstimateRecord record, [NotNull] DataRow row, [CanBeNull] out string reason)
        {
            return FillItemFromRow(record, row, out reason);
        }

        /// <summary>
        /// Selection items need only the record column, so list queries do not read the document.
        /// </summary>
        [NotNull]
        private static int[] GetSelectionItemColumns()
        {
            return new[]
                    {
                        colRecord
                    };
        }

        /// <summary>
        /// Maps a sort choice to a column. Insured and any unlisted value sort by name.
        /// </summary>
        private static int GetPagedQueryColumn(EstimateOrderByEnum orderBy)
        {
            switch (orderBy)
            {
                case EstimateOrderByEnum.Created:
                    return colCreated;
                case EstimateOrderByEnum.Name:
                    return colName;
                case EstimateOrderByEnum.Description:
                    return colDesc;
                case EstimateOrderByEnum.Extra:
                    return colExtra;
                case EstimateOrderByEnum.Extra2:
                    return colExtra2;
                case EstimateOrderByEnum.GrandTotal:
                    return colGrandTotal;
                case EstimateOrderByEnum.Modified:
                    return colModified;
                case EstimateOrderByEnum.Insured:
                    return colName;
                case EstimateOrderByEnum.Profile:
                    return colProfile;
                case EstimateOrderByEnum.ProfileCompany:
                    return colProfileCompany;
                case EstimateOrderByEnum.ProjectType:
                    return colEstType;
                case EstimateOrderByEnum.Status:
                    return colStatus;
                case EstimateOrderByEnum.TotalLineItems:
                    return colTotalLineItems;
                case EstimateOrderByEnum.User:
                    return colUser;
                default:
                    return colName;
            }
        }

        /// <summary>
        /// Parses each non-null row. If any row fails, the whole result is null rather than a
        /// partial list.
        /// </summary>
        [CanBeNull]
        private List<EstimateSelectionItem> RowsToItems([NotNull] DataRowCollection rows)
        {
            var items = new List<EstimateSelectionItem>();
            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    var item = new EstimateSelectionItem();
                    string reason;
                    if (!FillItemFromRow(item, row, out reason))
                    {
                        return null;
                    }

                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Runs an unordered, unpaged query; a failed query gives null.
        /// </summary>
        [CanBeNull]
        private List<EstimateSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where)
        {
            DataRowCollection rows;
            if (!GetDataRows(GetSelectionItemColumns(), where, null, out rows) || rows == null)
            {
                return null;
            }

            var selectionItems = RowsToItems(rows);
            return selectionItems;
        }

        /// <summary>
        /// Adds the HideValuations exclusion, then runs either the unpaged query or an ordered,
        /// paged one using FirstRow and MaxRows. For a paged query, TotalRows is counted over the
        /// whole where with a limit of -1, not just over the rows returned.
        /// </summary>
        [CanBeNull]
        private List<EstimateSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where, EstimatePagedQueryParams queryParams)
        {
            if ( HideValuations)
            {
                // If where is null, the exclusion becomes the only condition.
                var cond1 = new WhereCondition(colEstType, WhereCondition.CompareTypeEnum.NotEqual, (int)ProjectType.Valuation);
                if (where == null)
                {
                    where = new WhereConditions(cond1);
                }
                else
                {
                    where.And(cond1);
                }
            }
            if (queryParams == null)
            {
                return GetSelectionItemsWhere(where);
            }

            var orderItem = new OrderBy[]
                    {
                        new OrderBy(GetPagedQueryColumn(queryParams.OrderBy), queryParams.Descending)           
                    };

            DataRowCollection rows;
            if (!GetDataRows(GetSelectionItemColumns(), where, orderItem, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
            {
                return null;
            }

            queryParams.TotalRows = Count(where, -1);

            var selectionItems = RowsToItems(rows);
            return selectionItems;
        }

        /// <summary>
        /// Left-outer joins this table's user column against the user table, so each row carries
        /// the user code and a user-table column. Returns null without Xm8Tables or when the join
        /// returns no data set.
        /// </summary>
        public List<EstimateUserSelectionItem> GetEstimateUserSelectionItems(bool allUsers)
        {
            int[] selectColumns = { colUser };
            int[] outerJoinColumns = { 2 };
            var where = GetWhereConditions(null, null);
            int[] localJoinColumns = { colUser };
            int[] localColumns = { 1 };

            if (Xm8Tables == null)
            {
                return null;
            }

            var ds = GetJoin(selectColumns, Xm8Tables.CoreTables.UserTable, localJoinColumns, outerJoinColumns, localColumns, where, null, GetName(NameStyleEnum.Database), true, JoinTypeEnum.LeftOuter);
            if (ds == null)
            {
                return null;
            }

            var items = new List<EstimateUserSelectionItem>();
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row != null)
                {
                    var item = new EstimateUserSelectionItem();
                    FillUserItemFromRow(item, row);
                    items.Add(item);
                }
            }

            return items;
        }

        /// <summary>
        /// Moves an estimate into the archive table under an exclusive lock held for the whole
        /// move. If the row has record-only edits or the archive lives in another database, the
        /// document is loaded with the record merged and written through the archive table's Add.
        /// Otherwise the doc column is copied directly between tables. The estimate row is deleted
        /// last.
        /// </summary>
        public bool ArchiveEstimate([NotNull] string profile, [NotNull] string name, [CanBeNull] IArchivedEstimate archiveTbl, [NotNull] ProjectDoc estData, out string reason)
        {
            reason = "";
            string[] lockedBy;
            // A lock failure returns before the try block, so Unlock does not run for a lock that
            // was not taken. The reason lists the current holders, if any were reported.
            if (!Lock(profile, name, LockTypeEnum.Exclusive, null, out lockedBy))
            {
                reason = RS.IXRERIO_TBL_LOCKED_BY(name, string.Join(", ", lockedBy ?? new string[0]));
                return false;
            }

            if (Xm8Tables == null) { reason = "Xm8Tables is null"; return false; }
            try
            {
                var tbl = archiveTbl ?? Xm8Tables.ArchivedEstimate;
                // The two tables share a database when their FullIdentity strings match, ignoring
                // case. Only then can the direct column copy run.
                var usetblData = string.Compare(((Table)tbl).Database.FullIdentity, Database.FullIdentity, true) == 0;

                // A direct copy of the doc column would leave out edits held only in the record,
                // so rows with rec_modified set take the load, merge and add path.
                if (IsRecModified(profile, name) || !usetblData)
                {
                    if (!SelectDoc(profile, name, estData, true, out reason))
                    {
                        return false;
                    }

                    // Any archived copy with the same profile and code is removed first, so Add
                    // does not collide with it.
                    if (!tbl.Delete(estData.Info.ProfileCode, estData.Info.ProjCode))
                    {
                        reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(tbl.GetName(NameStyleEnum.Database) ?? "<null>",
                                                                 estData.Info.ProjCode ?? "<null>");
                        return false;
                    }

                    if (!tbl.Add(estData))
                    {
                        reason = CoreRS.COULD_NOT_ADD_TYPE_CODE(tbl.GetName(NameStyleEnum.Database) ?? "<null>", estData.Info.ProjCode ?? "<null>");
                        return false;
                    }
                }
                else
                {
                    if (!tbl.Delete(profile, name))
                    {
                        reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(tbl.GetName(NameStyleEnum.Database) ?? "<null>", name);
                        return false;
                    }

                    const int archiveColName = 2;
                    const int archiveColDoc = 4;

                    // values sets the archive row's instance, profile and name, with doc as null;
                    // colMap then fills archive column archiveColDoc from this table's doc column
                    // for the row selected by where.
                    var values = new[]
                    {
                        new ColumnValue(colInstance, Instance),
                        new ColumnValue(colProfile, profile),
                        new ColumnValue(archiveColName, name),
                        new ColumnValue(archiveColDoc, null)
                    };

                    var where = new ColumnValue[]
                    {
                        new ColumnValue(colInstance, Instance),
                        new ColumnValue(colProfile, profile),
                        new ColumnValue(colName, name)
                    };

                    var colMap = new ColumnMap { { archiveColDoc, colDoc } };

                    var multipleMatches = false;
                    reason = string.Empty;
                    var insertCount = 0;
                    // Exactly one row must be copied. Otherwise the estimate stays in place and
                    // false is returned.
                    var affected = InsertColumnsFromTable(this, Xm8Tables.ArchivedEstimateTable, where, values, colMap, ref multipleMatches, ref reason, false, out insertCount);
                    if (affected != 1)
                    {
                        return false;
                    }
                }

                // Deleting through Delete(profile, name) also removes pricing-task rows that
                // originate from this project.
                var result = Delete(profile, name);
                if (!result)
                {
                    reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(GetName(NameStyleEnum.Database), name);
                    return false;
                }
            }
            finally
            {
                // Releases the lock on every exit from the try block, including the failure
                // returns above.
                Unlock(profile, name);
            }

            return true;
        }
        /// <summary>
        /// Reads the archived document and renames it to newName. Any existing estimate with that
        /// profile and name is deleted, then the document is added back through Add, which rebuilds
        /// every column from it.
        /// </summary>
        public bool RestoreEstimate([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string name, string newName, [CanBeNull] IArchivedEstimate archiveTbl, [NotNull] ProjectDoc estData, [CanBeNull] out string reason)
        {
            if (Xm8Tables == null) { reason = "Xm8Tables is null"; return false; }

            var tbl = archiveTbl ?? Xm8Tables.ArchivedEstimate;

            var result = tbl.SelectDoc(profile, name, estData, true, out reason);
            if (result)
            {
                estData.Info.ProjCode = newName;
                Delete(estData.Info.ProfileCode, estData.Info.ProjCode);
                result = Add(xm8State, estData);
            }

            return result;
        }

        /// <summary>
        /// Collects every name in the profile in ascending order. Returns true even when there are
        /// none, and false only when the query fails.
        /// </summary>
        public bool AllKeys(out List<EstimateKeyItem> keys, string profile)
        {
            keys = new List<EstimateKeyItem>();
            int[] columns = { colName };
            OrderBy[] orderBy = { new OrderBy(colName, false) };

            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(profile, null), orderBy, out rows))
            {
                foreach (DataRow row in rows)
                {
                    if (row != null)
                    {
                        string estName = GetColumnAsString(colName, row);
                        if (estName != null)
                        {
                            keys.Add(new EstimateKeyItem { Profile = profile, Name = estName });
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds names of the form year-MM-DD-NNNN, where NNNN starts at the current hour times
        /// 100 plus the minute and counts up until an unused name is found. Example: at 14:37 the
        /// first try ends in -1437, then -1438. When the counter passes 9999, false is returned
        /// with estCode empty.
        /// </summary>
        public bool GenerateNextTemporaryName(string profile, out string estCode)
        {
            estCode = string.Empty;
            string tryName;

            const string baseName = "";
            var tryNameString = baseName;

            var now = new XWDateTime(true);
            tryNameString += now.Date.Year;
            tryNameString += "-";
            tryNameString += now.Date.Month.ToString("D2");
            tryNameString += "-";
            tryNameString += now.Date.Day.ToString("D2");

            var n = now.Hour * 100;
            n += now.Minute;

            do
            {
                tryName = tryNameString;

                if (n > 9999)
                {
                    return false;
                }
                var suffix = string.Format("{0:D4}", n);
                tryName += "-";
                tryName += suffix;
                ++n;
            } while (Exists(profile, tryName));

            estCode = tryName;
            return true;
        }

        /// <summary>
        /// Starts from the current time formatted as yyyy-MM-dd-HHmm. If that name is taken, it
        /// appends -1, -2 and so on until Exists reports a free name. Unlike
        /// GenerateNextTemporaryName, it has no upper limit.
        /// </summary>
        public void GenerateNextTemporaryNameAsync(string profileCode, Action<string> onComplete)
        {
            var baseName = new XWDateTime(true).DateTime.ToString("yyyy-MM-dd-HHmm");
            var result = baseName;
            if (Exists(profileCode, result))
            {
                var index = 0;
                do
                {
                    index += 1;
                    result = baseName + "-" + index;
                }
                while (Exists(profileCode, result));
            }
            onComplete.RunAction(result);
        }

        /// <summary>
        /// Repoints rows in the old profile whose valuation_code, xactinfo_code or estimate_code
        /// held oldCode so they hold newCode. The code comparison ignores case and the profile
        /// comparison does not, so a case-only change of code counts as no rename. Returns true
        /// only if every update succeeded.
        /// </summary>
        private bool RenameIfNecessary(string oldProfile, string oldCode, string newProfile, string newCode)
        {
            if ((string.Compare(oldCode, newCode, true) == 0) && (string.Compare(oldProfile, newProfile) == 0))
            {
                return true;
            }

            var where = new WhereConditions(new WhereCondition(colValuationCode, oldCode));
            where.Or(new WhereCondition(colXactInfoCode, oldCode));
            where.Or(new WhereCondition(colEstimateCode, oldCode));

            var tableWhere = GetFilterConditions(oldProfile);
            tableWhere.And(where);

            EstimateRecord[] records;
            // GetRecords reports false when no row matches, so this returns false when there is
            // nothing to repoint. UpdateDoc and UpdateRec ignore the result.
            if (!GetRecords(tableWhere, out records) || records == null) return false;
            var index = 0;
            foreach (var record in records)
            {
                if (record.ValuationCode == oldCode)
                {
                    record.ValuationCode = newCode;
                }

                if (record.XactInfoCode == oldCode)
                {
                    record.XactInfoCode = newCode;
                }

                if (record.EstimateCode == oldCode)
                {
                    record.EstimateCode = newCode;
                }

                // UpdateRec calls back into this method with identical old and new keys, which
                // returns at the first check, so the updates do not recurse further. Each update
                // also sets rec_modified on the changed row.
                if (!UpdateRec(record.Profile, record.Name, record))
                {
                    ++index;
                }
            }

            return index == 0;
        }

        /// <summary>
        /// Reads rec_modified from the first matching row. A failed query or no row gives false.
        /// </summary>
        private bool IsRecModified(string profile, string name)
        {
            var where = GetFilterConditions(profile);
            if (name != null)
            {
                where.And(new WhereConditions(new WhereCondition(colName, name)));
            }

            int[] columns = { colRecModified };

            DataRowCollection rows;
            if (!GetDataRows(columns, where, null, out rows))
            {
                return false;
            }

            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    return GetColumnAsBoolean(colRecModified, row);
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the full document to list its attached documents by file name, size and ID.
        /// Returns null when the document cannot be loaded.
        /// </summary>
        public List<EstimateAttachedDocumentSelectionItem> GetAttachedDocumentsSelectionItems([NotNull] string profile, [NotNull] string estimateName)
        {
            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return null;
            }

            var attachedDocs = doc.AttachedDocs;
            var items = new List<EstimateAttachedDocumentSelectionItem>(attachedDocs.Count);
            foreach (AttachedDocument doc1 in attachedDocs)
            {
                items.Add(new EstimateAttachedDocumentSelectionItem { FileName = doc1.Filename, FileSize = doc1.FileSize, ID = doc1.ID });
            }

            return items;
        }

        /// <summary>
        /// Returns the first attachment whose file name matches exactly, or null.
        /// </summary>
        public AttachedDocument GetAttachedDocument([NotNull] string profile, [NotNull] string estimateName, string fileName)
        {
            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return null;
            }

            var attachedDocs = doc.AttachedDocs;
            foreach (AttachedDocument attachedDoc in attachedDocs)
            {
                if (attachedDoc.Filename == fileName)
                {
                    return attachedDoc;
                }
            }

            return null;
        }

        /// <summary>
        /// Adds each attachment to the loaded document and writes the whole document back through
        /// UpdateDoc, which also resets rec_modified. Does nothing for a null or empty collection,
        /// or when the estimate cannot be loaded.
        /// </summary>
        public void AddAttachedDocuments([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, AttachedDocuments attachedDocuments)
        {
            if ((attachedDocuments == null) || (attachedDocuments.Count == 0)) { return; }

            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return;
            }

            var attachedDocs = doc.AttachedDocs;
            var newID = 0;

            foreach (AttachedDocument attachedDocument in attachedDocuments)
            {
                attachedDocs.Add(attachedDocument.Attachment, attachedDocument.Filename, out newID);
            }

            UpdateDoc(xm8State, profile, estimateName, doc);
        }

        /// <summary>
        /// Works like the other overload but reports each added document using the file name and ID
        /// that Add returns, rather than the input name.
        /// </summary>
        public void AddAttachedDocuments(IXm8State xm8State, string profile, string estimateName, AttachedDocuments attachedDocuments, out List<EstimateAttachedDocumentSelectionItem> addedDocuments)
        {
            addedDocuments = new List<EstimateAttachedDocumentSelectionItem>();

            if ((attachedDocuments == null) || (attachedDocuments.Count == 0)) { return; }

            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return;
            }

            var attachedDocs = doc.AttachedDocs;
            var newID = 0;
            string newFileName = null;

            foreach (AttachedDocument attachedDocument in attachedDocuments)
            {
                attachedDocs.Add(attachedDocument.Attachment, attachedDocument.Filename, out newID, out newFileName);
                addedDocuments.Add(new EstimateAttachedDocumentSelectionItem { FileName = newFileName, ID = newID, FileSize = attachedDocument.FileSize });
            }

            UpdateDoc(xm8State, profile, estimateName, doc);
        }

        /// <summary>
        /// Removes attachments whose file names are in fileNames. Matches are collected during the
        /// GetFirst/GetNext walk and removed afterwards, so the collection is not changed while
        /// being walked. Nothing is written when no name matches.
        /// </summary>
        public void DeleteAttachedDocuments([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, ICollection<string> fileNames)
        {
            if ((fileNames == null) || (fileNames.Count == 0)) { return; }


            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return;
            }

            var attachedDocs = doc.AttachedDocs;
            var toRemove = new List<AttachedDocument>();

            AttachedDocument attachedDoc;
            if (attachedDocs.GetFirst(out attachedDoc))
            {
                do
                {
                    if (fileNames.Contains(attachedDoc.Filename))
                    {
                        toRemove.Add(attachedDoc);
                    }
                }
                while (attachedDocs.GetNext(ref attachedDoc));
            }

            if (toRemove.Count == 0) { return; }

            foreach (var attachedDoc2 in toRemove)
            {
                attachedDocs.Remove(attachedDoc2);
            }

            UpdateDoc(xm8State, profile, estimateName, doc);
        }

        /// <summary>
        /// Lists the document's attachments with ID, name, date and the generated flag. Returns
        /// null when the document cannot be loaded.
        /// </summary>
        public List<EstimateXactNetAttachmentDocumentSelectionItem> GetXactNetAttachmentDocumentsSelectionItems(
            [NotNull] string profile, [NotNull] string estimateName)
        {
            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return null;
            }

            var attachments = doc.Attachments;
            var items = new List<EstimateXactNetAttachmentDocumentSelectionItem>(attachments.Count);
            foreach (AttachmentDoc attachment in attachments)
            {
                items.Add(new EstimateXactNetAttachmentDocumentSelectionItem
                              {
                                  ID = attachment.ID,
                                  Description = attachment.Name,
                                  DateSentReceived = attachment.DateTime,
                                  IsXactNetGenerated = attachment.GetIsXactNetGenerated()
                              });
            }

            return items;
        }

        public AttachmentDoc GetXactNetAttachmentDocument([NotNull] string profile, [NotNull] string estimateName, int id)
        {
            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return null;
            }

            var attachments = doc.Attachments;
            foreach (AttachmentDoc attachment in attachments)
            {
                if (attachment.ID == id)
                {
                    return attachment;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same collect-then-remove approach as DeleteAttachedDocuments, keyed by
        /// attachment ID.
        /// </summary>
        public void DeleteXactNetAttachmentDocuments([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, ICollection<int> ids)
        {
            if ((ids == null) || (ids.Count == 0)) { return; }

            var doc = new ProjectDoc();
            string reason;
            if (!SelectDoc(profile, estimateName, doc, true, out reason))
            {
                return;
            }

            var attachments = doc.Attachments;
            var toRemove = new List<AttachmentDoc>();

            AttachmentDoc attachment;
            if (attachments.GetFirst(out attachment))
            {
                do
                {
                    if (ids.Contains(attachment.ID))
                    {
                        toRemove.Add(attachment);
                    }
                }
                while (attachments.GetNext(ref attachment));
            }

            if (toRemove.Count == 0) { return; }

            foreach (var attachment2 in toRemove)
            {
                attachments.Remove(attachment2);
            }

            UpdateDoc(xm8State, profile, estimateName, doc);
        }

        /// <summary>
        /// Returns the subset of the given names that already exist in the profile, checking them
        /// one by one.
        /// </summary>
        public void CheckForExistingItemsAsync(string profile, [CanBeNull]IEnumerable<string> estimates, [NotNull] Action<IEnumerable<string>> OnCheckExistingItemsComplete)
        {
            var result = new List<string>();
            if (estimates != null)
            {
                foreach (var estimateName in estimates)
                {
                    if (Exists(profile, estimateName))
                    {
                        result.Add(estimateName);
                    }
                }
            }

            OnCheckExistingItemsComplete.RunAction(result);
        }

        /// <summary>
        /// Loads the document. If the load succeeds and the document is not already checked out, it
        /// is marked in memory as checked out by userCode, with the previous status saved and the
        /// current time as the last sync. This change is made only to the document passed to the
        /// callback; nothing here writes it back. In every other case, message is built from
        /// CheckedOutBy.
        /// </summary>
        public void SelectDocWithCheckoutAsync(string name, string profileCode, string userCode, bool failOnNull, Action<string, ProjectDoc> onComplete)
        {

            var doc = new ProjectDoc();
            string reason;
            var success = SelectDoc(profileCode, name, doc, failOnNull, out reason);

            var message = string.Empty;
            var infoDoc = doc.Info;
            if (success && infoDoc.Status != ProjectStatus.CheckedOut)
            {
                infoDoc.StatusBeforeCheckedOut = doc.Info.Status;
                infoDoc.Status = ProjectStatus.CheckedOut;
                infoDoc.CheckedOutBy = userCode;
                infoDoc.DateTimeLastSynced = new XWDateTime(true);
            }
            else
            {
                message = RS.PROJECT_CHECKED_OUT(name, infoDoc.CheckedOutBy);
            }

            if (onComplete != null)
                onComplete(message, doc);
        }

        public void GetRecordExAsync([NotNull] IXm8State state, [NotNull] ProjectDoc doc, [NotNull] string profile, [NotNull] string name, [NotNull] Action<EstimateRecordEx> onComplete)
        {
            EstimateRecordEx recordEx;
            GetRecordEx(state, doc, profile, name, out recordEx);
            onComplete.RunAction(recordEx);
        }

        public void UpdateRecordExAsync([NotNull] IXm8State xm8State, [NotNull] ProjectDoc doc, [NotNull] string profile, [NotNull] string name, [NotNull] EstimateRecordEx record, [CanBeNull] Action<bool> onComplete)
        {
            var result = UpdateRecordEx(xm8State, doc, profile, name, record);
            onComplete.RunAction(result);
        }

        public void SelectDocAsync([NotNull] string name, [NotNull] string profileCode, bool failOnNull, [NotNull] Action<bool, ProjectDoc> onComplete)
        {
            var doc = new ProjectDoc();
            string reason;
            var result = SelectDoc(profileCode, name, doc, failOnNull, out reason);
            onComplete.RunAction(result, doc);
        }

        /// <summary>
        /// Loads the document of every estimate in the current filtered list and gathers their
        /// activities. Missing EstCode and ProfileCode values are filled from the estimate each
        /// activity came from. Estimates whose document fails to load are skipped.
        /// </summary>
        public void GetAllActivitiesForEstimatesAsync(bool failOnNull, [NotNull] Action<ObservableCollection<ActivityDoc>> onComplete)
        {
            var activties = new ObservableCollection<ActivityDoc>();

            var estimateList = GetFilteredSelectionItems();
            foreach (var estimate in estimateList)
            {
                var doc = new ProjectDoc();
                string reason;
                if (SelectDoc(estimate.Profile, estimate.Name, doc, failOnNull, out reason))
                {
                    foreach (ActivityDoc activity in doc.ClaimInfo.Activities)
                    {
                        if (string.IsNullOrEmpty(activity.EstCode))
                        {
                            activity.EstCode = estimate.Name;
                        }

                        if (string.IsNullOrEmpty(activity.ProfileCode))
                        {
                            activity.ProfileCode = estimate.Profile;
                        }

                        activties.Add(activity);
                    }
                }

            }

            onComplete.RunAction(activties);
        }

        /// <summary>
        /// Does nothing at all when onComplete is null, not even the load.
        /// </summary>
        public void SelectDocAsync([NotNull] string name, [NotNull] ProjectDoc doc, [NotNull] string profileCode, bool failOnNull, [CanBeNull] Action<bool, ProjectDoc, string> onComplete)
        {
            if (onComplete != null)
            {
                string reason;
                var result = SelectDoc(profileCode, name, doc, failOnNull, out reason);
                onComplete.RunAction(result, doc, reason);
            }
        }

        public void SelectEstimateDocAsync([NotNull] EstimateDoc estimateDoc, [NotNull] string name, [NotNull] string profileCode, bool failOnNull, [NotNull] Action<bool, EstimateDoc, string> onComplete)
        {
            string reason;
            var result = SelectDoc(profileCode, name, estimateDoc, failOnNull, out reason);
            onComplete.RunAction(result, estimateDoc, reason);
        }

        public void UpdateDocAsync([NotNull] IXm8State state, [NotNull] string profile, [NotNull] string name, [NotNull] ProjectDoc doc, [CanBeNull] Action<bool> onComplete)
        {
            var result = UpdateDoc(state, profile, name, doc);
            onComplete.RunAction(result);
        }

        public void UpdateRecordAsync([NotNull] string profile, [NotNull] string name, [NotNull] EstimateRecord record, [CanBeNull] Action<bool> onComplete)
        {
            var result = UpdateRec(profile, name, record);
            onComplete.RunAction(result);
        }

        /// <summary>
        /// When the caller asks for no filtering, Filter is switched off for the Exists call and
        /// switched back on in finally, even if the callback throws.
        /// </summary>
        public void ExistsAsync([NotNull] string code, bool useFilter, [NotNull] string profileCode, [NotNull] Action<bool> onComplete)
        {
            var origFilter = Filter;

            if (origFilter && !useFilter)
            {
                Filter = false;
            }

            try
            {
                onComplete.RunAction(Exists(profileCode, code));
            }
            finally
            {
                if (origFilter && !useFilter)
                {
                    Filter = true;
                }
            }
        }

        public void GetAsync([NotNull] string code, [NotNull] string profileCode, [NotNull] Action<bool, EstimateRecord> onComplete)
        {
            EstimateRecord rec;
            var result = Get(profileCode, code, out rec);
            onComplete.RunAction(result, rec);
        }

        public void AddAsync([NotNull] IXm8State xm8State, [NotNull] ProjectDoc doc, [CanBeNull] Action<bool> onComplete)
        {
            var result = Add(xm8State, doc);
            onComplete.RunAction(result);
        }

        public void CountAsync([CanBeNull] string profile, [CanBeNull] string user, int atMost, [NotNull] Action<int> onComplete)
        {
            onComplete.RunAction(Count(profile, user, atMost));
        }

        public void GetAttachedDocumentsSelectionItemsAsync([NotNull] string profile, [NotNull] string estimateName, Action<ObservableCollection<EstimateAttachedDocumentSelectionItem>> onComplete)
        {
            var result = GetAttachedDocumentsSelectionItems(profile, estimateName);
            // A null result from the lookup gives an empty collection.
            onComplete.RunAction(new ObservableCollection<EstimateAttachedDocumentSelectionItem>(result ?? new List<EstimateAttachedDocumentSelectionItem>()));
        }

        public void GetAttachedDocumentAsync([NotNull] string profile, [NotNull] string estimateName, string fileName, Action<AttachedDocument> onComplete)
        {
            onComplete.RunAction(GetAttachedDocument(profile, estimateName, fileName));
        }

        /// <summary>
        /// Looks up each file name separately, reloading the document each time. A missing name
        /// adds null to the collection.
        /// </summary>
        public void GetAttachedDocumentsAsync([NotNull] string profile, [NotNull] string estimateName, [NotNull] IEnumerable<string> fileNames, [NotNull] Action<AttachedDocuments> onComplete)
        {
            var attachedDocs = new AttachedDocuments();
            foreach (var filename in fileNames)
            {
                attachedDocs.Add(GetAttachedDocument(profile, estimateName, filename));
            }

            onComplete.RunAction(attachedDocs);
        }

        public void AddAttachedDocumentsAsync([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, AttachedDocuments attachedDocuments, Action<ObservableCollection<EstimateAttachedDocumentSelectionItem>> onComplete)
        {
            List<EstimateAttachedDocumentSelectionItem> addedDocuments;
            AddAttachedDocuments(xm8State, profile, estimateName, attachedDocuments, out addedDocuments);
            onComplete.RunAction(new ObservableCollection<EstimateAttachedDocumentSelectionItem>(addedDocuments));
        }

        public void DeleteAttachedDocumentsAsync([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, ICollection<string> fileNames, Action onComplete)
        {
            DeleteAttachedDocuments(xm8State, profile, estimateName, fileNames);
            onComplete.RunAction();
        }

        public void GetXactNetAttachmentDocumentsSelectionItemsAsync([NotNull] string profile, [NotNull] string estimateName, Action<ObservableCollection<EstimateXactNetAttachmentDocumentSelectionItem>> onComplete)
        {
            var result = GetXactNetAttachmentDocumentsSelectionItems(profile, estimateName);
            // A null result from the lookup gives an empty collection.
            onComplete.RunAction(new ObservableCollection<EstimateXactNetAttachmentDocumentSelectionItem>(result ?? new List<EstimateXactNetAttachmentDocumentSelectionItem>()));
        }

        public void GetXactNetAttachmentDocumentAsync([NotNull] string profile, [NotNull] string estimateName, int id, Action<AttachmentDoc> onComplete)
        {
            onComplete.RunAction(GetXactNetAttachmentDocument(profile, estimateName, id));
        }

        public void DeleteXactNetAttachmentDocumentsAsync([NotNull] IXm8State xm8State, [NotNull] string profile, [NotNull] string estimateName, ICollection<int> ids, [CanBeNull] Action onComplete)
        {
            DeleteXactNetAttachmentDocuments(xm8State, profile, estimateName, ids);
            onComplete.RunAction();
        }

        public void IsLockedAsync([NotNull] string profile, [NotNull] string name, LockTypeEnum minLockType, [NotNull] Action<bool> onComplete)
        {
            onComplete.RunAction(IsLocked(profile, name, minLockType));
        }

        public void LockAsync([NotNull] string profile, [NotNull] string name, LockTypeEnum lockType, [CanBeNull] string owner, [NotNull] Action<bool, string[]> onComplete)
        {
            string[] lockedBy;
            onComplete.RunAction(Lock(profile, name, lockType, owner, out lockedBy), lockedBy);
        }

        public void UnlockAsync([NotNull] string profile, [NotNull] string name, [CanBeNull] Action<bool> onComplete)
        {
            onComplete.RunAction(Unlock(profile, name));
        }

        public void GetFilterSelectionItemsAsync(EstimatePagedQueryParams searchParams, [NotNull] Action<IEnumerable<EstimateSelectionItem>, EstimatePagedQueryParams> onComplete)
        {
            var results = GetFilteredSelectionItems(searchParams);
            onComplete.RunAction(results, searchParams);
        }
        public void GetFilterSelectionItemsAsync([NotNull] Action<IEnumerable<EstimateSelectionItem>> onComplete)
        {
            onComplete.RunAction(GetFilteredSelectionItems());
        }

        public void GetSelectionItemsAsync(string profile, [NotNull] string name, [NotNull] Action<IEnumerable<EstimateSelectionItem>> onComplete)
        {
            onComplete.RunAction(GetSelectionItems(profile, name));
        }

        public void GetRecentProjectsSelectionItemsAsync([CanBeNull] IEnumerable<EstimateKeyItem> keys, [NotNull] string user, [CanBeNull] EstimatePagedQueryParams searchParams, Action<IEnumerable<EstimateSelectionItem>> onComplete)
        {
            onComplete.RunAction(GetRecentProjectsSelectionItems(keys, user, searchParams));
        }

        /// <summary>
        /// A failed or empty lookup is passed on as an empty array rather than null.
        /// </summary>
        public void GetRecordsAsync([NotNull] string profileCode, [NotNull] Action<EstimateRecord[]> onComplete)
        {
            EstimateRecord[] records;
            if (!GetRecords(profileCode, out records))
            {
                records = new EstimateRecord[0];
            }
            onComplete.RunAction(records);
        }

        public void FilteredGetAsync(string profile, string code, Action<bool, EstimateRecord> onComplete)
        {
            EstimateRecord record;
            // This calls FilteredGet, so the table filter is applied.
            var result = FilteredGet(profile, code, out record);
            onComplete.RunAction(result, record);
        }

        /// <summary>
        /// Deletes each estimate independently and records the outcome in its Success flag; one
        /// failure does not stop the rest.
        /// </summary>
        public void DeleteMultipleAsync([NotNull] ObservableCollection<EstimateDescriptionObject> estimates, [NotNull] Action<ObservableCollection<EstimateDescriptionObject>> onComplete)
        {
            foreach (var discObj in estimates)
            {
                discObj.Success = Delete(discObj.ProfileCode, discObj.ProjectCode);
            }
            onComplete.RunAction(estimates);
        }

        public void DeleteAsync(string profile, [NotNull] string code, [NotNull] Action<bool> onComplete)
        {
            onComplete.RunAction(Delete(profile, code));
        }

        public void GetEstimateUserSelectionItemsAsync(bool allUsers, Action<ObservableCollection<EstimateUserSelectionItem>> onGetItemsComplete)
        {
            onGetItemsComplete.RunAction(new ObservableCollection<EstimateUserSelectionItem>(GetEstimateUserSelectionItems(allUsers)));
        }

        /// <summary>
        /// Moves every row of this instance from oldUserCode to newUserCode and marks those rows
        /// rec_modified. Success means Update did not report a negative count, so zero matching
        /// rows still returns true.
        /// </summary>
        public bool ChangeUserCode(string oldUserCode, string newUserCode)
        {
            var values = new[]
                    {
                        new ColumnValue(colUser, newUserCode),
						new ColumnValue(colRecModified,       true),
                    };

            var where = new WhereConditions(new WhereCondition(colInstance, Instance));
            where.And(new WhereCondition(colUser, oldUserCode));

            return Update(values, where) >= 0;
        }

        /// <summary>
        /// Without a blob storage path, the base copy is used. Otherwise rows of the source
        /// instance and profile are read with all columns and inserted one by one with the instance
        /// and profile replaced. This path returns false when fromProfile differs from toProfile,
        /// while a source with no rows succeeds.
        /// </summary>
        public override bool CopyProfile(int fromInstance, int toInstance, [CanBeNull] string fromProfile, [CanBeNull] string toProfile)
        {
            if (!HasBlobStoragePath)
            {
                return base.CopyProfile(fromInstance, toInstance, fromProfile, toProfile);
            }
            var where = new WhereConditions(new WhereCondition(colInstance, fromInstance));
            where.And(new WhereCondition(colProfile, fromProfile));

            var columns = GetAllColumns();

            DataRowCollection rows;
            if ((!GetDataRows(columns, where, null, out rows)) || rows == null)
            {
                return false;
            }
            if (rows.Count == 0)
            {
                return true;
            }
            if (fromProfile != toProfile)
            {
                return false;
            }

            foreach (DataRow row in rows)
            {
                if (row != null)
                {
                    // Each position i serves both as the index into columns and as the column
                    // number. That matches the layout as long as GetAllColumns returns the columns
                    // in order.
                    var values = new ColumnValue[columns.Length];
                    for (var i = 0; i < columns.Length; i++)
                    {
                        if (i == colInstance)
                        {
                            values[i] = new ColumnValue(i, toInstance);
                        }
                        else if (i == colProfile)
                        {
                            values[i] = new ColumnValue(i, toProfile);
                        }
                        else
                        {
                            values[i] = new ColumnValue(i, row[i]);
                        }
                    }

                    var affected = Insert(values);
                    if (!affected)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Brings older table layouts up to date: each version case adds the column introduced
        /// there and, for the later two, the index over it. Other versions do nothing and return
        /// true, and updateData is not used here.
        /// </summary>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                case 24:
                    //Added other
                    if (updateLayout)
                    {
                        if (!AddNewColumns(new[] { colOther }, out reason)) { return false; }
                    }
                    break;
                case 26:
                    // Added xn_id2
                    if (updateLayout)
                    {
                        if (!AddNewColumns(new[] { colXnID2 }, out reason)) { return false; }
                        // Indexes[8] is i8 over instance and xn_id2, and Indexes[9] below is i9
                        // over instance, profile and estimate_code. These positions must stay in
                        // step with CreateTableLayout.
                        if (!CreateIndex(_layout.Indexes[8])) { reason = CoreRS.COULD_NOT_CREATE_INDEX; return false; }
                    }
                    break;
                case 28:
                    //Added estimate_code
                    if (updateLayout)
                    {
                        if (!AddNewColumns(new[] { colEstimateCode }, out reason)) { return false; }
                        if (!CreateIndex(_layout.Indexes[9])) { reason = CoreRS.COULD_NOT_CREATE_INDEX; return false; }
                    }
                    break;
            }

            return true;

        }
    }
}
