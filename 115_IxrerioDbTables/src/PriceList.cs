using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;

using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface.Convert;
using Ixrerio.Busi.PL;
using Ixrerio.Data;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using CoreRS = Core.Data.Res.RS;

namespace Ixrerio.Db.Tables
{
	[Serializable]
	public class PriceList : Xm8InstanceTable, IPriceList
	{
		#region Construction on this class

		static TableLayout _layout;
        private const int colInstance = 0;
		private const int colProfile = 1;
		private const int colName = 2;
		private const int colFendanexPricing = 3;
		private const int colAssign = 4;
		private const int colDesc = 5;
		private const int colVersion = 6;
		private const int colNote = 7;
        private const int colCreate = 8;
        private const int colModify = 9;
        private const int colSTModify = 10;
        private const int colArchive = 11;
        private const int colCollect = 12;
        private const int colSend = 13;
        private const int colSmartObj = 14;
        private const int colDoc = 15;
        private const int colCurrencyID = 16;
        private const int colFlags = 17;
		private const int colCulture = 18;
		
		/// <summary>This is the maximum length of Name.</summary>
		internal const int dbLengthName = 20;
		/// <summary>This is the maximum length of AssignmentStamp.</summary>
		internal const int dbLengthAssignmentStamp = 16;
		/// <summary>This is the maximum length of Description.</summary>
		internal const int dbLengthDesc = 40;
		/// <summary>This is the maximum length of Version.</summary>
		internal const int dbLengthVersion = 16;
		/// <summary>This is the maximum length of Notes.</summary>
		internal const int dbLengthNotes = 1600;
        /// <summary>This is the maximum length of Filename.</summary>
        internal new const int dbLengthFilename = 12;
		internal const int dbLengthCulture = 5;

        private const string OracleEmptyString = " ";

		[NotNull]
		internal static TableLayout GetLayout()
		{
			// The layout is built once and cached in a static field. Building it is not locked, so
			// two threads arriving first may each build one, and the last assignment wins.
			if (_layout == null)
			{
				#region Columns
				Column[] columns = {
									   new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
									   new Column("profile", Column.DataTypeEnum.String, false, CoreTables.dbLengthProfile, 0, true, true),
									   new Column("pl_name", Column.DataTypeEnum.String, false, dbLengthName, 0),
									   new Column("readonly", Column.DataTypeEnum.Boolean, false, 1, 0),
									   new Column("asgnstmp", Column.DataTypeEnum.String, true, dbLengthAssignmentStamp, 0),
									   new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
									   new Column("version", Column.DataTypeEnum.String, true, dbLengthVersion, 0),
									   new Column("note", Column.DataTypeEnum.String, true, dbLengthNotes, 0),
                                       new Column("created", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("modified", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("stmod", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("archived", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("collected", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("sent", Column.DataTypeEnum.XDateTime, true, -1, 0),
									   new Column("smrtobj", Column.DataTypeEnum.String, true, dbLengthFilename, 0),
									   Column.XactDocColumn("doc", true, 8388608),
									   new Column("currency_id", Column.DataTypeEnum.Integer, true, -1, 0),
									   new Column("flags", Column.DataTypeEnum.Integer, true, -1, 0),
									   new Column("culture", Column.DataTypeEnum.String, true, dbLengthCulture, 0)
								   };
				#endregion

				#region Indexes
				// The column order here must match the col constants above, since every lookup
				// indexes columns by those constants.
				Column[] i0 = {columns[colInstance], columns[colName]};
				// This index uses the literal positions 0, 1 and 2, which are instance, profile
				// and name.
				Column[] i1 = {columns[0], columns[1], columns[2]};

				Index[] indexes = {
									  new Index("i0", i0, true, true),
									  new Index("i1", i1, true, false)
								  };
				
				#endregion

				_layout = new TableLayout("pricelists", columns, indexes);
			}
			return _layout;
		}

		/// <summary>
		/// Create a new object using the database to create the table.
		/// </summary>
		/// <param name="database"></param>
		/// <param name="tableOwner">
		/// For Sql Server, users should supply the user name or schema under which the
		/// table is located.  Other database drivers ignore this parameter.
		/// </param>
		/// <param name="xm8Tables"></param>
		public PriceList(Database database, string tableOwner, Xm8Tables xm8Tables)
			: base(_layout ?? GetLayout(), database, tableOwner, xm8Tables)
		{
		    // Only SQL Server Compact gets a blob storage path and blob files. Other drivers keep
		    // the document in the doc column.
		    if (_driver == DriverEnum.SQLSERVERCE)
            {
                // A UNC base takes priority. If there is none, a configured blob storage base is
                // used with Ixrerio\Data appended. If neither is set, the default IXRERIO data path is
                // used.
                _blobStoragePath = !string.IsNullOrEmpty(database.UncBase) ? database.UncBase : (string.IsNullOrEmpty(database.BlobStorageBase) ? Paths.DataXM8DataPath : Path.Combine(Path.Combine(database.BlobStorageBase, "Ixrerio"), "Data"));

                // Set blob files on interface.
                BlobFiles = xm8Tables.Core.BlobFiles;
            }
		}

		/// <summary>
		/// This constructor makes a non-database handle used as a container for the variables of this
		/// class.  It cannot be used to write to the database, but it can make other tables
		/// for write use.
		/// </summary>
		/// <param name="table"></param>
		public PriceList(PriceList table)
			: base(table)
		{
		}

		/// <summary>
		/// Make a non-database copy of this table.
		/// </summary>
		/// <returns></returns>
		public override ITable ConstructCopy()
		{
			return new PriceList(this);
		}

		#endregion

		#region Overrides of Xm8Table

		public override int InstanceColumn { get { return colInstance; } }
        #endregion

        /// <summary>
        /// Name price list should be renamed to.
        /// </summary>
        public string NewNameDuringImport { get; set; }

        private string ProfileToDb(string profileCode)
        {
            if (Database.Server.Driver == DriverEnum.SQLSERVERCE)
            {
                if (profileCode != null && profileCode.Length == 0)
                    return OracleEmptyString;
            }
            return profileCode;
        }

        private string ProfileFromDb(string profileCode)
        {
            if (Database.Server.Driver == DriverEnum.SQLSERVERCE)
            {
                if (profileCode == OracleEmptyString)
                    return String.Empty;
            }
            return profileCode;
        }

        private WhereConditions GetWhereConditions(List<string> profiles, string code, bool matchExactCode)
        {
            WhereConditions where = GetFilterConditions();

            if (profiles != null && profiles.Count > 0)
            {
                string[] oracleProfiles = profiles.ToArray();
                for (int i = 0; i < oracleProfiles.Length; i++)
                {
                    // Profiles are converted to their stored form so that an empty profile still
                    // matches on SQL Server Compact.
                    oracleProfiles[i] = ProfileToDb(oracleProfiles[i]);
                }
                where.And(new WhereCondition(colProfile, WhereCondition.CompareTypeEnum.InList, oracleProfiles));
            }

            if (code != null)
            {
                if (matchExactCode)
                    where.And(new WhereCondition(colName, code));
                else
                {
                    WhereConditions fieldsCombination = new WhereConditions();
                    // The code is escaped for LIKE before the wildcards are added. For example,
                    // "AB" becomes "%AB%", so it matches "XABY" in either column.
                    String value = "%" + SQLLikePhrase(code) + "%";
                    fieldsCombination.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, value));
                    fieldsCombination.Or(new WhereCondition(colDesc, WhereCondition.CompareTypeEnum.Like, value));
                    where.And(fieldsCombination);
                }

            }
            return where;
        }

        private WhereConditions GetWhereConditions(string code)
        {
            WhereConditions where = GetFilterConditions();
            if (code != null)
                where.And(new WhereCondition(colName, code));

            return where;
        }

        public bool Lock(string name, Core.Interface.ITables.LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            // Locks are keyed by the "PL" type and the composed unique ID. IsLocked and Unlock
            // must use the same pair to see this lock.
            return Xm8Tables.Core.Locks.Lock("PL", PriceListSelectionItem.ComposeUniqueID(name), lockType, owner, out lockedBy);
        }

        public bool Lock(string name, Core.Interface.ITables.LockTypeEnum lockType)
        {
            string[] lockedBy;
            return Lock(name, lockType, null, out lockedBy);
        }

        public bool IsLocked(string code, LockTypeEnum minLockType)
        {
            return Xm8Tables.Core.Locks.IsLocked("PL", PriceListSelectionItem.ComposeUniqueID(code), minLockType);
        }

        public bool Unlock(string code)
        {
            return Xm8Tables.Core.Locks.Unlock("PL", PriceListSelectionItem.ComposeUniqueID(code));
        }

        public string GetFirstCode(List<string> profiles)
        {
            int[] columns = { colName };
            // Sorts by name ascending, so the first row is the alphabetically first code. An empty
            // string is returned when there are no rows or the query fails.
            OrderBy[] orderBy = { new OrderBy(colName, false) };

            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(profiles, null, true), orderBy, out rows))
            {
                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    return GetColumnAsString(colName, row);
                }
            }
            return String.Empty;
        }

        public string GetMostRecentlyModifiedPL(List<string> profiles)
        {
            List<PriceListSelectionItem> items = GetSelectionItems(profiles, null, false, PLSelectionRestriction.None);
            if (items == null || items.Count == 0)
                return null;
            SortedList<string, PriceListSelectionItem> names = new SortedList<string, PriceListSelectionItem>();
            foreach (PriceListSelectionItem item in items)
            {
                // The key sorts Fendanex price lists after the others, then by the stored modified
                // date, then by name. Walking backwards therefore sees Fendanex lists first, newest
                // first. For example, "1|...|A" sorts after "0|...|Z".
                string key = string.Format("{0}|{1}|{2}", 
                                            item.FendanexPricing ? "1" : "0", 
                                            XWDateTime.ToDb(item.Modified), 
                                            item.Name);
                // Rows with identical keys are dropped, and the first one seen is kept.
                if (!names.ContainsKey(key))
                    names.Add(key, item);
            }

            string defaultCode = string.Empty;
            string engCode = string.Empty;
            // Return the most recent item. Note that the collection should be sorted ascending,
            // so the last item in the collection should be the most recent item.
            for (int i = names.Count - 1; i >= 0; i--)
            {
                PriceListSelectionItem item = names.Values[i];
                string name = item.Name;
                string culture = item.Culture;
                if (string.Compare(culture, Cultures.Current, StringComparison.OrdinalIgnoreCase) == 0)
                    return name;
                // Only the first, most preferred English or empty-culture match is kept, because
                // the loop runs from most preferred to least.
                if (engCode.Length == 0 && (string.IsNullOrEmpty(culture) || culture.StartsWith("en", StringComparison.OrdinalIgnoreCase)))
                    engCode = name;
                if (defaultCode.Length == 0)
                    defaultCode = name;
            }
            return engCode.Length != 0 ? engCode : defaultCode;
        }        

        #region IPriceList Members

        private bool ColumnValuesFromDoc(PLDoc doc, byte[] bytes, out ColumnValue[] columnValues)
        {
            PLInfoDoc infoDoc = doc.PLInfo;

            columnValues = new[]
                                {
                                    new ColumnValue(colInstance, Instance),
                                    new ColumnValue(colProfile, ProfileToDb(infoDoc.ProfileCode)),
                                    new ColumnValue(colCreate, infoDoc.Created),
                                    new ColumnValue(colDesc, infoDoc.Desc),
                                    new ColumnValue(colDoc, bytes),
                                    new ColumnValue(colModify, infoDoc.Modified),
                                    new ColumnValue(colName, infoDoc.Name),
                                    new ColumnValue(colNote, infoDoc.Note.Substring(0, Math.Min(infoDoc.Note.Length, dbLengthNotes))),
                                    new ColumnValue(colFendanexPricing, infoDoc.FendanexPricing),
                                    new ColumnValue(colSTModify, infoDoc.SalesTaxesModified),
                                    new ColumnValue(colVersion, doc.Version),
                                    new ColumnValue(colAssign, infoDoc.AssignmentStamp),
                                    new ColumnValue(colCurrencyID, infoDoc.Currency),
                                    new ColumnValue(colFlags, infoDoc.Flags),
                                    new ColumnValue(colCulture, infoDoc.Culture)
                                };
            // This always succeeds. The bool return only lets callers treat it as a step that can
            // fail.
            return true;
        }

        /// <summary>
        /// Add this doc to the table.
        /// </summary>
        /// <param name="doc">This must be an input doc.</param>
        /// <returns></returns>
        public bool Add(PLDoc doc)
        {
            return AddOrUpdateDoc(false, null, doc);
        }

        /// <summary>
        /// Does table have any price lists?
        /// </summary>
        /// <param name="profiles">The valid profiles in the operation.</param>
        /// <returns></returns>
        public bool AnyExist(List<string> profiles)
        {
            // A null code means any price list in the given profiles counts.
            return Count(GetWhereConditions(profiles, null, true), colProfile) > 0;
        }
        /// <summary>
        /// Does this doc exist in the table?
        /// </summary>
        /// <param name="profiles">The valid profiles in the operation.</param>
        /// <param name="code">The code to find.</param>
        /// <returns>True if it does, false if it doesn't, or an error occurs.</returns>
        public bool Exists(List<string> profiles, string code)
        {
            try
            {
                return Count(GetWhereConditions(profiles, code, true), colProfile) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Is this a Fendanex price list?
        /// </summary>
        /// <param name="code">The code to search for.</param>
        /// <returns></returns>
        public bool IsFendanexPricing(string code)
        {
            try
            {
                WhereConditions where = GetWhereConditions(code);
                where.And(new WhereCondition(colFendanexPricing, true));
                return Count(where, colProfile) > 0;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Add a price list name to the table, but only if it doesn't exist.
        /// </summary>
        /// <param name="code">The name of the price list.</param>
        /// <param name="profile">The profile of the price list.</param>
        /// <param name="alreadyExists">Will be true if the price list name already exists.</param>
        /// <returns>True if it was added.  False if there was an error or it already exists.</returns>
        public bool AddIfNotExist(string code, string profile, out bool alreadyExists)
        {
            ColumnValue[] values =
                                   {
                                       new ColumnValue(colInstance, base.Instance),
                                       new ColumnValue(colProfile, ProfileToDb(profile)),
                                       new ColumnValue(colName, code),
                                       new ColumnValue(colFendanexPricing, false),
                                       new ColumnValue(colFlags, 0)
                                   };
            string missingColumnWithNoDefaultValue = string.Empty;
            alreadyExists = false;

            // Assume insert value may fail because name constraint is violated.
            bool success = Insert(values, ref alreadyExists, ref missingColumnWithNoDefaultValue);
            return success || alreadyExists;
        }

        ///<summary>
        ///Delete the price list from the table.
        ///</summary>
        ///<param name="code">Name of the record to delete.</param>
        ///<returns>True if there was a record to delete.  False if there was no record or an error.</returns>
        public bool Delete(string code)
        {
            try
            {
                return Delete(GetWhereConditions(code))>0;
            }
            catch
            {
                return false;
            }
        }
		#endregion

        private bool AddOrUpdateDocOrBytes(bool? exists, string code, PLDoc doc, byte[] bytes, out string newCode, out bool alreadyExists)
        {
            newCode = null;
            alreadyExists = false;

            // If bytes are supplied, get doc from bytes.
            if (bytes != null)
            {
                doc = new PLDoc();
                if (!doc.Load(bytes, true))
                    return false;
            }
            if (doc == null)
                return false;

            // Save the new code from the loaded doc.
            newCode = doc.PLInfo.Name;

            // Update the inspection item categories and subcategories.
            if (doc.PLInfo.InspectionTagsVersion < PopulateInspTags.CurrentInspTagVersion)
                PopulateInspTags.ProcessInspectionItemTags(doc, BuildType.Product);

            // Update the sketch tags.
            if (doc.PLInfo.SketchTagsVersion < 3)
            {
                PopulateTags populateTags = new PopulateTags();
                Ixrerio.Busi.PL.PriceList priceList = new Ixrerio.Busi.PL.PriceList(doc);
                if (doc.PLInfo.SketchTagsVersion < 2)
                    populateTags.Process(priceList, string.Empty);
                if (LoadItemDefs())
                    populateTags.ProcessItemDefs(priceList);
            }

            // Compress.
            if (!CompressDoc(doc, colDoc, out bytes) || bytes == null)
                return false;

            // Default code, if necessary.
            if (code == null)
                code = newCode;

            // The match uses the old code with no profile filter, so a rename updates the existing
            // row in place.
            WhereConditions where = GetWhereConditions(null, code, true);

            if (!exists.HasValue)
            {
                // Exactly one matching row counts as existing. Zero rows, or more than one, leads
                // to an insert.
                exists = Count(where, colProfile) == 1;
            }

            ColumnValue[] values;
            if (!ColumnValuesFromDoc(doc, bytes, out values))
                return false;
            if (exists.Value)
            {
                // The update must hit exactly one row. On failure, alreadyExists shows whether
                // another row already holds the new name.
                bool success = Update(values, where) == 1;
                if (!success)
                    alreadyExists = Count(GetWhereConditions(null, newCode, true), colProfile) != 0;
                return success;
            }

            string missingColumnWithNoDefaultValue = null;
            return Insert(values, ref alreadyExists, ref missingColumnWithNoDefaultValue); 
        }

        public bool AddOrUpdateBytes(bool? exists, string code, byte[] bytes, out string newCode)
        {
            bool alreadyExists;
            return AddOrUpdateDocOrBytes(exists, code, null, bytes, out newCode, out alreadyExists);
        }

        /// <summary>
        /// Add or update a document.
        /// </summary>
        /// <param name="exists">Specify false only if you are sure the document doesn't exist. Specify true if you are not sure.</param>
        /// <param name="code">The PL code. If null, doc's name will be used.</param>
        /// <param name="doc">The document to add.</param>
        /// <returns>False if there was an error or the record once existed with a different code but is now missing due to an error.</returns>
        public bool AddOrUpdateDoc(bool? exists, string code, PLDoc doc)
        {
            string newCode;
            bool alreadyExists;
            return AddOrUpdateDocOrBytes(exists, code, doc, null, out newCode, out alreadyExists);
        }

        /// <summary>
        /// Loads item definitions once from global data. Returns false when the tables or the
        /// global data are not available.
        /// </summary>
        private bool LoadItemDefs()
        {
            // No version of Sketch.Interface.Convert.ItemDef holds the static item-definition loader
            // (ClassInit, IsItemDefsLoaded) this calls, and PopulateTags.ProcessItemDefs's body stays
            // out for the same reason: no item definitions are loaded.
#if false
            if (ItemDef.IsItemDefsLoaded())
                return true;

            if (_xm8Tables != null && _xm8Tables.CoreTables != null)
            {
                XactDoc globalData;
                if (!_xm8Tables.CoreTables.GlobalData.Get(Core.Interface.ITables.GlobalDataType.SketchItemDefinitions, out globalData))
                    return false;
                ItemDef.ClassInit(globalData.GetDOM(), _xm8Tables.Core.InstanceProduct == BuildProductEnum.Jalterel);
                return ItemDef.IsItemDefsLoaded();
            }
#endif
            return false;
        }

        /// <summary>
        /// Gets the documents in compressed binary form.
        /// </summary>
        /// <param name="code">Name of the rate doc to retrieve.</param>
        /// <param name="bytes">The bytes.</param>
        /// <param name="reason">The reason, if false is returned.</param>
        /// <returns>
        /// 	<c>true</c> if success, <c>false</c> [if database error]</returns>
        public bool SelectDocBytes(string code, out byte[] bytes, out string reason)
        {
            // Get the documents.
            PLDoc doc;
            if (!SelectDoc(code, out doc, out reason))
            {
                bytes = null;
                return false;
            }

            // Save to bytes.
            if (!XactDoc.Save(doc, out bytes))
            {
                bytes = null;
                return false;
            }

            reason = null;
            return true;
        }
        private bool SelectDocBytesInternal(string code, out byte[] bytes, out string reason)
        {
            if (!GetBlobBytes(colDoc, GetWhereConditions(code), out bytes))
            {
                reason = RS.IXRERIO_TBL_PL_NOT_FOUND(code);
                return false;
            }
            reason = null;
            return true;
        }

        public bool SelectDoc(string code, out PLDoc doc, out string reason)
        {
            byte[] bytes;
            if (!SelectDocBytesInternal(code, out bytes, out reason))
            {
                // The out doc is never null on a not-found result, so FixCRC can read
                // LastErrorType after any failure.
                doc = new PLDoc();
                return false;
            }

            if (!PLDoc.DocFromBytes(bytes, out doc, out reason))
            {
                // Check if this is a CRC failure.
                if (((XactDoc) doc).LastErrorType == XactDocErrorType.CRCError)
                {
                    // A bad document type is reported as an external change to the stored list,
                    // not as a not-found error.
                    reason = RS.IXRERIO_TBL_PL_EXT_MOD(code);
                }
                return false;
            }

            // Resave if this was an old inspection item.
            if (doc.PLInfo.InspectionTagsVersion < PopulateInspTags.CurrentInspTagVersion
                || doc.PLInfo.SketchTagsVersion < 3)
                AddOrUpdateDoc(true, code, doc);
            return true;
        }

        /// <summary>
        /// Replaces the crc value embedded within this priceList with the newly calculated crc.
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool FixCRC(string code)
        {
            string reason;
            PLDoc doc;
            // Note: updating the doc may have changed the CRC.
            return SelectDoc(code, out doc, out reason)
                || (((XactDoc)doc).LastErrorType == XactDocErrorType.CRCError && AddOrUpdateDoc(true, code, doc));
        }

        /// <summary>
        /// Get a record for one item.
        /// </summary>
        /// <param name="code">The PL code.</param>
        /// <param name="record">The record.</param>
        /// <returns>True if there was a record to get.</returns>
        public bool Get(string code, out PriceListRecord record)
        {
            record = new PriceListRecord();
            bool found = false;

            int[] columns = { colName, colProfile, colFendanexPricing, colAssign, colDesc, colVersion, colNote, 
                              colCreate, colModify, colSTModify, colCurrencyID, colFlags, colCulture};

            // Run the query.
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(code), null, out rows))
            {
                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    FillRecordFromRow(record, row);
                    found = true;
                }
            }
            return found;
        }

        public bool Get(string code, out PLDataCollectionInfo info)
        {
            info = new PLDataCollectionInfo();
            bool found = false;

            int[] columns = { colArchive, colCollect, colSend, colSmartObj };

            // Run the query.
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(code), null, out rows))
            {
                if (rows.Count > 0)
                {
                    DataRow row = rows[0];
                    info.Archived = GetColumnAsXDateTime(colArchive, row);
                    info.Collected = GetColumnAsXDateTime(colCollect, row);
                    info.Sent = GetColumnAsXDateTime(colSend, row);
                    info.SmartObject = GetColumnAsString(colSmartObj, row);
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Returns -1 when the price list is not found.
        /// </summary>
        public int GetCurrency(string code)
        {
            PriceListRecord record;
            if (!Get(code, out record))
                return -1;
            return record.CurrencyID;
        }

        public bool Update(string code, PLDataCollectionInfo info)
        {
            ColumnValue[] columnValues =
            {
                new ColumnValue(colArchive, info.Archived),
                new ColumnValue(colCollect, info.Collected),
                new ColumnValue(colSend, info.Sent),
                new ColumnValue(colSmartObj, info.SmartObject)
            };

            // The update must change exactly one row to count as success.
            return Update(columnValues, GetWhereConditions(code)) == 1;

        }

        private void FillItemFromRow(PriceListSelectionItem item, DataRow row)
        {
            item.Name = GetColumnAsString(colName, row);
            item.ProfileCode = ProfileFromDb(GetColumnAsString(colProfile, row));
            item.FendanexPricing = GetColumnAsBoolean(colFendanexPricing, row);
            item.Description = GetColumnAsString(colDesc, row);
            item.Created = GetColumnAsXDateTime(colCreate, row);
            item.Modified = GetColumnAsXDateTime(colModify, row);
            item.CurrencyID = GetColumnAsInteger(colCurrencyID, row);
            item.Flags = GetColumnAsInteger(colFlags, row);
            item.Culture = GetColumnAsString(colCulture, row);
        }

        /// <summary>
        /// A record is a selection item plus the assignment stamp, version, note and sales-tax
        /// modified date. The query in Get must include those columns.
        /// </summary>
        private void FillRecordFromRow(PriceListRecord record, DataRow row)
        {
            FillItemFromRow(record, row);
            record.AssignmentStamp = GetColumnAsString(colAssign, row);
            record.Version = GetColumnAsString(colVersion, row);
            record.Note = GetColumnAsString(colNote, row);
            record.SalesTaxesModified = GetColumnAsXDateTime(colSTModify, row);
        }

        /// <summary>
        /// Build a list of price list selection items, one for each PL.
        /// </summary>
        /// <param name="profiles">Profiles to include.</param>
        /// <param name="name">Restrict selection to this exact name, or null for all.</param>
        /// <returns>List containing the info, null if none found.</returns>
        public List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, PLSelectionRestriction restriction)
        {
            return GetSelectionItems(profiles, name, true, null, restriction);
        }

        public List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, bool matchExactName, PLSelectionRestriction restriction)
        {
            return GetSelectionItems(profiles, name, matchExactName, null, restriction);
        }

        private static int GetPageQueryColumn(PriceListOrderByEnum orderBy)
        {
            switch (orderBy)
            {
                case PriceListOrderByEnum.Name:         return colName;
                case PriceListOrderByEnum.Description:  return colDesc;
                case PriceListOrderByEnum.Profile:      return colProfile;
                case PriceListOrderByEnum.FendanexPricing:     return colFendanexPricing;
                case PriceListOrderByEnum.Created:      return colCreate;
                case PriceListOrderByEnum.Modified:     return colModify;
            }
            // Any unmapped sort option falls back to sorting by name.
            return colName;
        }

        private static int[] GetSelectionItemColumns()
        {
            return new[] { colName, colProfile, colDesc, colFendanexPricing, colCreate, colModify, colCurrencyID, colFlags, colCulture };
        }

        private List<PriceListSelectionItem> RowsToItems(DataRowCollection rows)
        {
            List<PriceListSelectionItem> items = new List<PriceListSelectionItem>();

            foreach (DataRow row in rows)
            {
                PriceListSelectionItem item = new PriceListSelectionItem();
                FillItemFromRow(item, row);
                items.Add(item);
            }
            return items;

        }

        private List<PriceListSelectionItem> GetSelectionItemsWhere(WhereConditions where)
        {
            DataRowCollection rows;

            if (!GetDataRows(GetSelectionItemColumns(), where, null, out rows) || rows == null)
                return null;

            return RowsToItems(rows);
        }

        public List<PriceListSelectionItem> GetSelectionItems(List<string> profiles, string name, bool matchExactName, PriceListPagedQueryParams queryParams, PLSelectionRestriction restriction)
        {
            WhereConditions where = GetWhereConditions(profiles, name, matchExactName);
            switch (restriction)
            {
                case PLSelectionRestriction.Fendanex:
                    where.And(new WhereCondition(colFendanexPricing, true));
                    break;
                case PLSelectionRestriction.ReadOnly:
                    // The read-only restriction matches Fendanex lists as well as lists whose flags
                    // value, ANDed with the ReadOnly bit, equals that bit.
                    ModifiedColumn column = new ModifiedColumn(colFlags, ModifiedColumn.ModifyFunctionEnum.BitAnd, ((int)PriceListSelectionItem.FlagsEnum.ReadOnly).ToString(), null);
                    WhereConditions bitFlag = new WhereConditions(new WhereCondition(colFendanexPricing, true));
                    bitFlag.Or(new WhereCondition(column, WhereCondition.CompareTypeEnum.Equal, ((int)PriceListSelectionItem.FlagsEnum.ReadOnly)));

                    where.And(bitFlag);            
                    break;
            }
            
            // If no query params, return all results.
            if (queryParams == null)
                return GetSelectionItemsWhere(where);

            if (!String.IsNullOrEmpty(queryParams.SearchString))
            {
                String value = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
                WhereConditions nameOrDescriptionConditions = new WhereConditions(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, value));
                nameOrDescriptionConditions.Or(new WhereCondition(colDesc, WhereCondition.CompareTypeEnum.Like, value));

                where.And(nameOrDescriptionConditions);
            }

            OrderBy[] orderBys =
                           {
                               new OrderBy(GetPageQueryColumn(queryParams.OrderBy), queryParams.Descending)
                           };
            // Run the paged query.
            DataRowCollection rows;
            if (!GetDataRows(GetSelectionItemColumns(), where, orderBys, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
                return null;
            // The total is counted with the same filter but without paging, so screens can show
            // the full count. It is set only when the page query succeeds.
            queryParams.TotalRows = Count(where, -1);

            return RowsToItems(rows);
        }

        #region Archive and restore

        public bool ArchivePriceList(string name, IArchivedPriceList archiveTbl, bool deleteAfter, out string reason)
        {
            // Try to lock.
            string[] lockedBy = { };
            if (!Lock(name, LockTypeEnum.Exclusive, null, out lockedBy))
            {
                reason = RS.IXRERIO_TBL_LOCKED_BY(name, string.Join(", ", lockedBy));
                return false;
            }

            try
            {
                // Use a specified table.
                IArchivedPriceList p = archiveTbl ?? Xm8Tables.ArchivedPriceList;

                // A case-insensitive match on database identity means both tables share one
                // database. In that case rows are copied directly without loading the doc.
                bool copyBlob = (String.Compare(((Table)p).Database.FullIdentity, Database.FullIdentity, true) == 0);
                 
                // If this is the same table, use special, fast routines.
                if (copyBlob)
                {
                    // Delete existing one.
                    if (!p.Delete(name))
                    {
                        reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(p.GetName(NameStyleEnum.Full), name);
                        return false;
                    }

                    // Copy the database.
                    ColumnValue[] key = { new ColumnValue(colInstance, base.Instance), new ColumnValue(colProfile, String.Empty), new ColumnValue(colName, name), new ColumnValue(colFendanexPricing, null) };
                    ColumnValue[] newInstance = { new ColumnValue(colInstance, base.Instance), new ColumnValue(colName, name) };
                    ColumnMap blobColumnMap = new ColumnMap{{colFendanexPricing, colDoc}, {colProfile, colProfile}};
                    bool lockError = false;
                    int insertedCount = 0;
                    reason = string.Empty;
                    if (InsertColumnsFromTable(this, Xm8Tables.ArchivedPriceListTable, newInstance, key, blobColumnMap, ref lockError, ref reason, false, out insertedCount) != 1)
                        return false;
                }
                else // Connection.
                {
                    // Get the documents.
                    PLDoc doc;
                    // Across different databases the doc is loaded, any existing archive copy is
                    // deleted, and the doc is added again.
                    if (!SelectDoc(name, out doc, out reason))
                        return false;

                    // Delete existing one.
                    if (!p.Delete(doc.PLInfo.Name))
                    {
                        reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(p.GetName(NameStyleEnum.Full), doc.PLInfo.Name);
                        return false;
                    }
                    if (!p.Add(doc))
                    {
                        reason = CoreRS.COULD_NOT_ADD_TYPE_CODE(p.GetName(NameStyleEnum.Full), doc.PLInfo.Name);
                        return false;
                    }
                }

                // The source is deleted only after a successful copy, so a failed archive never
                // loses the price list.
                if (deleteAfter && !Delete(name))
                {
                    reason = CoreRS.COULD_NOT_DELETE_TYPES_CODES(GetName(NameStyleEnum.Full), name);
                    return false;
                }
            }
            finally
            {
                Unlock(name);
            }
            reason = string.Empty;

            return true;
        }

        public bool RestorePriceList(PLDoc doc, out string reason)
        {
            // A null exists value lets AddOrUpdateDoc decide between insert and update, so
            // restoring over a current list works.
            if (!AddOrUpdateDoc(null, doc.PLInfo.Name, doc))
            {
                reason = CoreRS.COULD_NOT_UPDATE_TABLE;
                return false;
            }
            reason = null;
            return true;
        }
        #endregion


        /// <summary>
        /// Get all keys in sorted order.
        /// </summary>
        /// <param name="keys">Receives the keys</param>
        /// <returns>False if there was an error.</returns>
        public bool AllKeys(out List<PriceListKeyItem> keys)
        {
            keys = new List<PriceListKeyItem>();
            int[] columns = {colName};
            OrderBy[] orderBy = {new OrderBy(colName, false)};
            DataRowCollection rows;
            if (GetDataRows(columns, GetWhereConditions(null), orderBy, out rows))
            {
                PriceListKeyItem item;
                foreach (DataRow row in rows)
                {
                    item = new PriceListKeyItem { Name = GetColumnAsString(colName, row) };
                    keys.Add(item);
                }
                return true;
            }
            return false;
        }

        public bool IsTaxableDefaultVersion(string priceList)
        {
            PLDoc doc;
            string reason;
            return SelectDoc(priceList, out doc, out reason) && doc.IsTaxableDefaultVersion();
        }

        public bool GetJurisdictions(string priceList, ref JurisdictionsDoc doc, out string reason)
        {
            PLDoc plDoc;
            if (SelectDoc(priceList, out plDoc, out reason))
            {
                doc = new JurisdictionsDoc(plDoc.Jurisdictions);
                return true;
            }
            
            doc = new JurisdictionsDoc();
            
            return false;
        }

        public bool IsDocNewer(string priceList, XWDateTime dateLastUpdated)
        {
            // A missing last-update date or a missing record counts as newer, so the caller will
            // refresh.
            if (dateLastUpdated == null)
                return true;

            PriceListRecord record;
            if (!Get(priceList, out record))
                return true;
            return record.Created > dateLastUpdated || record.Modified > dateLastUpdated;
        }

        public override PreWriteDataRow GetPreWriteFunctionForUpdate()
        {
            return PreWriteCheckName;       
        }

        private PreWriteResultEnum PreWriteCheckName(DataRow row, out string reason)
        {
            var result = PreWriteChangeInstance(row, out reason);
            if (result != PreWriteResultEnum.Continue)
                return result;

            // During import, a rename rewrites both the name column and the name stored inside the
            // compressed doc, so the two stay in agreement.
            if (NewNameDuringImport != null && NewNameDuringImport != GetColumnAsString(colName, row))
            {
                try
                {
                    var xactDoc = new XactDoc();
                    bool blobIsNull;
                    if (GetDecompressedDocFromRow(colDoc, row, xactDoc, out blobIsNull))
                    {
                        var doc = new PLDoc();
                        doc.CloneReferenceFrom(xactDoc);
                        doc.PLInfo.Name = NewNameDuringImport;
                        byte[] bytes;
                        if (!CompressDoc(doc, colDoc, out bytes))
                            return PreWriteResultEnum.Fail;
                        
                        SetColumnValue(row, colDoc, bytes);
                    }
                    SetColumnValue(row, colName, NewNameDuringImport);
                }
                catch
                {
                    // Any exception while rewriting the doc fails the write with an empty reason.
                    reason = string.Empty;
                    return PreWriteResultEnum.Fail;
                }
            }
            return PreWriteResultEnum.Continue;
        }

        // IPriceList names this, but no version of the table holds it and nothing calls it (the
        // checkpoint rule lives in 227's EstimateManager, on the estimate's price list).
        void IPriceList.AssignmentRequiresCheckpointPriceListAsync(string priceList, string stamp, Action<bool, bool, string> onComplete)
        {
            throw new NotSupportedException("AssignmentRequiresCheckpointPriceListAsync");
        }

        public void IsTaxableDefaultVersionAsync(string priceList, Action<bool> onComplete)
        {
            onComplete(IsTaxableDefaultVersion(priceList));
        }

        public void GetFirstCodeAsync(List<string> profiles, Action<string> onComplete)
        {
            onComplete(GetFirstCode(profiles));
        }

        public void GetMostRecentlyModifiedPLAsync(List<string> profiles, Action<string> onComplete)
        {
            var code = GetMostRecentlyModifiedPL(profiles);
            if (onComplete != null)
                onComplete(code);
        }

        public void GetJurisdictionsAsync(string priceList, Action<JurisdictionsDoc, string> onComplete)
        {
            JurisdictionsDoc doc = new JurisdictionsDoc();
            string reason;
            GetJurisdictions(priceList, ref doc, out reason);
            onComplete(doc, reason);
        }

        public void GetSelectionItemsAsync(List<string> profiles, string name, PLSelectionRestriction restriction, Action<ObservableCollection<PriceListSelectionItem>> onComplete)
        {
            ObservableCollection<PriceListSelectionItem> priceLists = new ObservableCollection<PriceListSelectionItem>(GetSelectionItems(profiles, name, restriction) ?? new List<PriceListSelectionItem>());
            onComplete(priceLists);
        }

        public void GetPagedSelectionItemsAsync(List<string> profiles, string name, PLSelectionRestriction restriction, 
                                                PriceListPagedQueryParams queryParams,
                                                Action<ObservableCollection<PriceListSelectionItem>, PriceListPagedQueryParams> onComplete)
        {
            ObservableCollection<PriceListSelectionItem> items = null;
            // Exact name matching is used only when name is null or empty. A non-empty name is
            // matched as a substring.
            var results = GetSelectionItems(profiles, name, string.IsNullOrEmpty(name), queryParams, restriction);
            if (results != null)
            {
                items = new ObservableCollection<PriceListSelectionItem>(results);
            }

            SysAction.RunAction(onComplete, items, queryParams);
        }

        public void LockAsync(string name, LockTypeEnum lockType, string owner, Action<bool, string[]> onComplete)
        {
            string[] lockedBy;
            SysAction.RunAction(onComplete, Lock(name, lockType, owner, out lockedBy), lockedBy);
        }

        /// <summary>
        /// Deletes a price item asyncronously.
        /// </summary>
        /// <param name="code">Name of the item to delete.</param>
        /// <param name="onComplete">Action to invoke when complete.</param>
        public void DeleteAsync(string code, Action<bool> onComplete)
        {
            onComplete(Delete(code));
        }

        /// <summary>
        /// Deletes price list items asyncronously.
        /// </summary>
        /// <param name="codes">List of item names to delete.</param>
        /// <param name="onComplete">Action to invoke when complete.</param>
        public void DeleteCodesAsync(ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete)
        {
            ObservableCollection<string> deletedCodes = new ObservableCollection<string>();
            foreach (var code in codes)
            {
                if (Delete(code))
                {
                    // The lock is released only after the row is deleted, and only if a shared or
                    // stronger lock was held.
                    if (IsLocked(code, LockTypeEnum.Shared))
                        Unlock(code);
                    deletedCodes.Add(code);
                }
            }
            onComplete(deletedCodes);
        }

        public void AddAsync(PLDoc doc, Action<DBOperationStatus> onComplete)
        {
            DBOperationStatus status = DBOperationStatus.Success;
            string newCode;
            bool alreadyExists;
            // Passing false for exists forces an insert. A duplicate name is reported as
            // AlreadyExists and not as Failure.
            if (!AddOrUpdateDocOrBytes(false, null, doc, null, out newCode, out alreadyExists))
            {
                if (alreadyExists)
                    status = DBOperationStatus.DuplicateKey;
                else
                    status = DBOperationStatus.Error;
            }
            SysAction.RunAction(onComplete, status);
        }

        public void AddAsync(byte[] bytes, Action<DBOperationStatus, string> onComplete)
        {
            DBOperationStatus status = DBOperationStatus.Success;
            string newCode;
            bool alreadyExists;
            if (!AddOrUpdateDocOrBytes(false, null, null, bytes, out newCode, out alreadyExists))
            {
                if (alreadyExists)
                    status = DBOperationStatus.DuplicateKey;
                else
                    status = DBOperationStatus.Error;
            }
            SysAction.RunAction(onComplete, status, newCode);
        }

        public void AddOrUpdateDocAsync(bool? exists, string code, PLDoc doc, Action<bool> onComplete)
        {
            bool success = AddOrUpdateDoc(exists, code, doc);
            SysAction.RunAction(onComplete, success);
        }

        public void ExistsAsync(List<string> profiles, string code, Action<bool> onComplete)
        {
            SysAction.RunAction(onComplete, Exists(profiles, code));
        }

        public void SelectDocBytesAsync(string code, Action<byte[], string> onComplete)
        {
            string reason;
            PLDoc doc;
            // When selection fails, doc is set to null before Save is called, and bytes are
            // reported as null if Save fails.
            if (!SelectDoc(code, out doc, out reason))
                doc = null;

            byte[] bytes;
            if (!XactDoc.Save(doc, out bytes))
                bytes = null;

            onComplete(bytes, reason);
        }

        public void SelectDocAsync(string priceList, Action<PLDoc, string> onComplete)
        {
            string reason;
            PLDoc doc;
            if (!SelectDoc(priceList, out doc, out reason))
                doc = null;
            onComplete(doc, reason);
        }

        public void SelectDocIfExists(string priceList, List<string> profiles, Action<PLDoc, string> onComplete)
        {
            if (Exists(profiles, priceList))
                SelectDocAsync(priceList, onComplete);
            else
                onComplete(null, String.Empty);
        }

        public void GetAsync(string priceList, Action<PriceListRecord> onComplete)
        {
            PriceListRecord record;
            if (!Get(priceList, out record))
                record = null;
            onComplete(record);
        }

        public void GetInfoAsync(string plCode, Action<PLDataCollectionInfo> onComplete)
        {
            PLDataCollectionInfo info;
            if (!Get(plCode, out info))
                info = null;
            onComplete(info);
        }

        public void UnlockAsync(string code, Action<bool> onComplete)
        {
            SysAction.RunAction(onComplete, this.Unlock(code));
        }

        /// <summary>
        /// Updates the table to the specified layout version. 
        /// </summary>
        /// <param name="layoutVersion">Updates the table columns and values to the specified 
        /// layout version.</param>
        /// <param name="updateLayout">Whether or not layout/schema should be updated.</param>
        /// <param name="updateData">Whether or not data should be updated.</param>
        /// <param name="reason"></param>
        /// <returns>
        /// True if successful; False otherwise
        /// </returns>
        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;
            switch (layoutVersion)
            {
                case 27:
                    // Layout version 27 widens the note column from 1536 to the current notes
                    // length of 1600.
                    if (updateLayout && !AlterColumnWidth(_layout.Columns[colNote].GetName(NameStyleEnum.Database), 1536, dbLengthNotes, out reason))
                        return false;
                    break;
            }
            return true;
        }
    }
}
