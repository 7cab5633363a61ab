/*
 * Stores mail-style messages per instance and user in the "messages" table and offers add, get,
 * update, delete, counting and paged listing. Most lookups are built by GetWhereConditions, which
 * starts from the base table's filter conditions and narrows by user, inbox flag and name. Reads
 * go through GetDataRows and map either the first matching row into a MessageRecord or all rows
 * into selection items. The Async methods call the same synchronous methods and hand the result to
 * a callback before returning. GetLayout creates the static layout once, and UpdateLayout edits
 * that cached layout while upper-casing stored user codes during a version-22 upgrade.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Sys;

using Core.Data;
using Core.Data.Res;

using Core.Db.Database;

using Core.Interface.ITables;

using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class Message : Xm8InstanceTable, IMessage, IUserCode
    {
        /// <summary>
        /// Column positions in GetLayout's colList. Each constant is also used as an index into
        /// colList when the keys are built, so their order must match the Column array.
        /// </summary>
        private const int colInstance     =  0;
        private const int colUserID       =  1;
        private const int colName         =  2;
        private const int colInbox        =  3;
        private const int colFrom         =  4;
        private const int colTo           =  5;
        private const int colSubject      =  6;
        private const int colDate         =  7;
        private const int colStatus       =  8;
        private const int colMessage      =  9;
        private const int colAttach       = 10;

        //
        // length constants to be used by client-applications
        //
        internal const int dbLengthName =  12;
        internal const int dbLengthFrom =  40;
        internal const int dbLengthTo =  40;
        internal const int dbLengthSubject =  58;
        internal const int dbLengthMessage = 2048;

        //
        // The initial, unupdated layout
        //
        private static TableLayout _layout; 
        
        /// <summary>
        /// Built lazily on the first call and cached in the static field, so every Message table
        /// shares one TableLayout object, including the column that UpdateLayout changes.
        /// </summary>
        [NotNull]
        internal static TableLayout GetLayout()
        {
            if (_layout == null)
            {
                // Eleven columns in colXxx order. The userid column alone carries the extra
                // arguments ending in StringCaseEnum.Upper, and UpdateLayout temporarily overrides
                // that setting.
                Column[] colList = new Column[11]
                {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0,   0), // IDataInstance
                    new Column("userid",   Column.DataTypeEnum.String, false, 
                                           256, 0, false, true, null,
                                           StringCaseEnum.Upper),    
                    new Column("name",     Column.DataTypeEnum.String, false,     dbLengthName,  0),
                    new Column("inbox",    Column.DataTypeEnum.Boolean, false,  0,   0),
                    new Column("from_",    Column.DataTypeEnum.String, true,      dbLengthFrom, 0),
                    new Column("to_",      Column.DataTypeEnum.String, true,      dbLengthTo,    0),
                    new Column("subject",  Column.DataTypeEnum.String, true,      dbLengthSubject, 0),
                    new Column("date_",    Column.DataTypeEnum.DateTime, false, 0,    0),
                    new Column("status",   Column.DataTypeEnum.Integer, false,      1,    0),
                    new Column("message",  Column.DataTypeEnum.String, true,      dbLengthMessage, 0),
                    Column.BlobColumn("data", true, 33554432, "zip", false),
                };

                // Key i0 is instance, userid and name, the same three columns UserToUpper matches
                // on when it rewrites one row.
                Column[] key0Cols = new Column[]
                {
                    colList[(int)colInstance], 
                    colList[(int)colUserID],
                    colList[(int)colName],
                };

                // Key i1 puts inbox between userid and name, the same column order in which
                // GetWhereConditions adds its filters.
                Column[] key1Cols = new Column[]
                {
                    colList[(int)colInstance], 
                    colList[(int)colUserID],
                    colList[(int)colInbox],
                    colList[(int)colName],
                };

                Index[] indexList = new Index[2] 
                { 
                    new Index("i0", key0Cols, true,  true),
                    new Index("i1", key1Cols, true,  false),
                };

                _layout = new TableLayout("messages", colList, indexList);
            }

            return _layout;
        }
        
        public Message(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {

        }

        //
        // Copy constructor, needed by ConstructCopy
        //
        public Message(Message table)
            : base(table)
        {

        }

        //
        // Used after database layout update
        //
        public override Core.Interface.IDatabase.ITable ConstructCopy()
        {
            return new Message(this);
        }

        //
        // Implementation (abstract) of IXm8InstanceTable
        //
        #region IXm8InstanceTable

        public override int InstanceColumn
        {
           get { return colInstance; }
        }

        #endregion

        #region Classic API

        /// <summary>
        /// Starts from the base filter conditions and ANDs one equality per non-null argument, so a
        /// null argument leaves that column unfiltered. For example ("U1", null, null) matches U1's
        /// messages with either inbox value, while ("U1", true, "N1") narrows to U1's inbox rows
        /// named N1.
        /// </summary>
        WhereConditions GetWhereConditions(string userID, bool? inbox, string name)
        {
            WhereConditions wc = GetFilterConditions();

            if (userID != null)
                wc.And(new WhereCondition(colUserID, userID));

            if (inbox != null)
                wc.And(new WhereCondition(colInbox, inbox.Value));

            if (name != null)
                wc.And(new WhereCondition(colName, name));

            return wc;
        }

        bool GetRecord(WhereConditions where, out MessageRecord record)
        {
            // The record is assigned before anything else, so callers get an empty MessageRecord
            // when no row matches or the query throws XDbException.
            record = new MessageRecord();
            
            // Every column except instance is fetched.
            int[] cols = new int[]
              { 
                colUserID,
                colName,
                colInbox,
                colFrom,
                colTo,
                colSubject, 
                colDate,
                colStatus,
                colMessage, 
                colAttach,
              };

            try
            {
                DataRowCollection rows;

                // Only the first row is used, and any further matches are ignored. A failed query
                // and an empty result both lead to false.
                if (GetDataRows(cols, where, null, out rows) && rows.Count > 0)
                {
                    DataRow row = rows[0];

                    record.UserID     = GetColumnAsString(colUserID, row);
                    record.Name       = GetColumnAsString(colName, row);
                    record.Inbox      = GetColumnAsBoolean(colInbox, row);
                    record.From       = GetColumnAsString(colFrom, row);
                    record.To         = GetColumnAsString(colTo, row);
                    record.Subject    = GetColumnAsString(colSubject, row);
                    record.Date       = GetColumnAsXDateTime(colDate, row);
                    // Status is stored as an integer and cast back to MessageStatus with no range
                    // check.
                    record.Status     = (MessageStatus)GetColumnAsInteger(colStatus, row);
                    record.Message    = GetColumnAsString(colMessage, row);
                    record.Attach     = GetColumnAsBlob(colAttach, row);
                    
                    return true;
                }

                return false;
            }
            catch (XDbException)
            {
                return false;
            }
        }

        public bool Exists(string userID, bool inbox, string name)
        {
            // True when Count reports at least one row for this user, inbox flag and name.
            return (Count(GetWhereConditions(userID, inbox, name), 1) > 0);
        }

        public bool Add(MessageRecord record, ref string reason)
        {
            bool isMatch = false;
            
            // The instance value comes from this table's Instance rather than from the record, so
            // the message is written into the current instance.
            ColumnValue[] fields = new ColumnValue[]
             {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colUserID, record.UserID),
                new ColumnValue(colName, record.Name),
                new ColumnValue(colInbox, record.Inbox),
                new ColumnValue(colFrom, record.From),
                new ColumnValue(colTo, record.To),
                new ColumnValue(colSubject, record.Subject),
                new ColumnValue(colDate, record.Date),
                new ColumnValue(colStatus, record.Status),
                new ColumnValue(colMessage, record.Message),
                new ColumnValue(colAttach, record.Attach),
             };

            // Insert fills isMatch, but the value is not passed on. reason carries Insert's
            // explanation back to the caller.
            return Insert(fields, ref isMatch, ref reason);
        }

        public bool Get(string userID, bool inbox, string name, out MessageRecord record)
        {
            return GetRecord(GetWhereConditions(userID, inbox, name), out record);
        }

        public bool Update(string userID, bool inbox, string name, MessageRecord record)
        {
            // The key arguments locate the row, and the record may carry a different userid, inbox
            // or name, which moves the message to that key. Instance is not written.
            ColumnValue[] fields = new ColumnValue[]
             {
                new ColumnValue(colUserID, record.UserID),
                new ColumnValue(colName, record.Name),
                new ColumnValue(colInbox, record.Inbox),
                new ColumnValue(colFrom, record.From),
                new ColumnValue(colTo, record.To),
                new ColumnValue(colSubject, record.Subject),
                new ColumnValue(colDate, record.Date),
                new ColumnValue(colStatus, record.Status),
                new ColumnValue(colMessage, record.Message),
                new ColumnValue(colAttach, record.Attach),
             };

            // Success means exactly one row changed. Zero matches and more than one match both
            // return false.
            return Update(fields, GetWhereConditions(userID, inbox, name)) == 1;
        }

        public bool Delete(string userID, bool inbox, string name)
        {
            // True only when exactly one row was removed.
            return Delete(GetWhereConditions(userID, inbox, name)) == 1;
        }

        /// <summary>
        /// Builds counts[inbox][userid] = message count from one grouped COUNT query. For example,
        /// grouped rows (true, U1, 3), (false, U1, 2) and (true, U2, 5) give counts[true] = {U1: 3,
        /// U2: 5} and counts[false] = {U1: 2}.
        /// </summary>
        public bool GetCounts([CanBeNull] string userID, [CanBeNull] bool? inbox, [NotNull] out InboxUserCountList counts)
        {
            counts = new InboxUserCountList();

            int[] groupByCols = new int[] { colInbox, colUserID };
            AggregateColumn agColumn = new AggregateColumn(colName, AggregateFunctionEnum.Count);
            
            // The name filter is always left open, so every message of the selected users and
            // inbox flags is counted.
            WhereConditions wc = GetWhereConditions(userID, inbox, null);

            DataRowCollection rows;

            // On failure, counts stays the empty list created above, which keeps the NotNull
            // promise of the out parameter.
            if (!GetAggregateDataRows(groupByCols, agColumn, wc, null, out rows) || rows == null)
                return false;

            foreach (System.Data.DataRow row in rows)
            {
                if (row == null)
                    continue;
             
                bool rowInbox    = GetColumnAsBoolean(colInbox, row);
                string rowUser   = GetColumnAsString(colUserID, row);
                
                // Rows with a null userid are skipped rather than stored under a null key.
                if (rowUser == null)
                    continue;

                Dictionary<string, int> dict;

                if (!counts.TryGetValue(rowInbox, out dict))
                {
                    dict = new Dictionary<string,int>(); 
                    counts.Add(rowInbox, dict);
                }

                // The key is created with 0 and then overwritten below. If the same (inbox, user)
                // pair came back twice, the later row's count would replace the earlier one.
                if (!dict.ContainsKey(rowUser))
                    dict.Add(rowUser, 0);
            
                // The aggregate is read through agColumn's alias rather than a column constant,
                // because it is not a table column.
                int messageCount = Core.Interface.IDatabase.IDbUtils.ObjectToInteger(row[agColumn.Alias]);

                dict[rowUser] = messageCount;
            }

            return true;
        }
        
        #endregion

        private MessageSelectionItem RowToItem(DataRow row)
        {
            // Reads the same seven columns that GetSelectionItemColumns lists. Userid, message
            // body and attachment are left out of list items.
            MessageSelectionItem item = new MessageSelectionItem
            {
                Name = GetColumnAsString(colName, row),
                Inbox = GetColumnAsBoolean(colInbox, row),
                From = GetColumnAsString(colFrom, row),
                To = GetColumnAsString(colTo, row),
                Subject = GetColumnAsString(colSubject, row),
                Date = GetColumnAsXDateTime(colDate, row),
                Status = (MessageStatus)GetColumnAsInteger(colStatus, row),
            };

            return item;
        }

        //
        // Given an offset into the "column name space", get a column index to query from the database
        //
        static int GetPageQueryColumn(MessageOrderByEnum orderBy)
        {
            // Any unknown enum value falls back to ordering by date, the same as
            // MessageOrderByEnum.Date.
            switch (orderBy)
            {
                case MessageOrderByEnum.Date: return colDate;
                case MessageOrderByEnum.From:return colFrom;
                case MessageOrderByEnum.Inbox: return colInbox;
                case MessageOrderByEnum.Message: return colMessage;
                case MessageOrderByEnum.Name: return colName;
                case MessageOrderByEnum.Subject: return colSubject;
                case MessageOrderByEnum.To: return colTo;
                case MessageOrderByEnum.User: return colUserID;
                default: return colDate;
            }
        }

        [NotNull]
        static int[] GetSelectionItemColumns()
        {
            // Must stay in step with RowToItem, which reads each of these columns from the fetched
            // rows.
            return new int[]
               { 
                colName,
                colInbox,
                colFrom,
                colTo,
                colSubject, 
                colDate,
                colStatus,
              };
        }

        [NotNull]
        List<MessageSelectionItem> RowsToItems([NotNull] DataRowCollection rows)  
        {
            List<MessageSelectionItem> items = new List<MessageSelectionItem>();

            foreach (DataRow row in rows)
            {
                items.Add(RowToItem(row));
            }

            return items;
        }

        [CanBeNull]
        List<MessageSelectionItem> GetSelectionItemsWhere([CanBeNull] WhereConditions where)   
        {
            // Used for the unpaged listing: ordered by inbox, then by name. The false flag sits in
            // the same argument that carries queryParams.Descending on the paged path.
            OrderBy[] orderBy = new OrderBy[]      
            {
                new OrderBy(colInbox, false),
                new OrderBy(colName, false),
            };

            DataRowCollection rows;

            // Returns null when the query fails, and GetSelectionItemsAsync turns that into an
            // empty collection.
            if (!GetDataRows(GetSelectionItemColumns(), where, orderBy, out rows) || rows == null)
                return null;

            return RowsToItems(rows);
        }

        //
        // Get all current subjects, along with the corresponding (name, inbox, date) columns
        // If queryParams are provided, we will only return a selected and possibly ordered subset of 
        // rows.
        //
        public List<MessageSelectionItem> GetSelectionItems(string userID, bool? inbox, MessagePagedQueryParams queryParams)
        {
            // The name is always null here, so every message of the user is listed, limited to one
            // inbox value only if inbox is given.
            WhereConditions where = GetWhereConditions(userID, inbox, null); 

            if (queryParams == null)
                return GetSelectionItemsWhere(where);

            // Paged path: a single ordering column chosen by queryParams.OrderBy, with rows
            // starting at FirstRow and at most MaxRows of them.
            OrderBy[] orderBy = new OrderBy[1]
            {
                new OrderBy(GetPageQueryColumn(queryParams.OrderBy), queryParams.Descending),
            };

            DataRowCollection rows;

            if (!GetDataRows(GetSelectionItemColumns(), where, orderBy, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
                return null;

            // TotalRows is the full count under the same filters, regardless of paging, so the
            // caller can size a pager. It is set only after the page query succeeds.
            queryParams.TotalRows = Count(where, -1);

            return RowsToItems(rows);
        }

        #region IMessage

        /// <summary>
        /// Runs synchronously and calls back before returning. The Add itself happens only when a
        /// callback is supplied.
        /// </summary>
        public void AddAsync(MessageRecord record, Action<bool, string> onComplete)
        {
            string reason = String.Empty;

            if (onComplete != null)
                onComplete(Add(record, ref reason), reason);
        }

        public void ExistsAsync(string userID, bool inbox, string name, Action<bool> onComplete)
        {
            if (onComplete != null)
                onComplete(Exists(userID, inbox, name));
        }

        public void GetAsync(string userID, bool inbox, string name, Action<bool, MessageRecord> onComplete)
        {
            if (onComplete != null)
            {
                MessageRecord record;
            
                onComplete(Get(userID, inbox, name, out record), record);
            }
        }
       
        /// <summary>
        /// The update runs only when onComplete is non-null, so with a null callback nothing is
        /// written.
        /// </summary>
        public void UpdateAsync(string userID, bool inbox, string name, MessageRecord record, Action<bool> onComplete)
        {
            if (onComplete != null)
                onComplete(Update(userID, inbox, name, record));
        }

        public void DeleteAsync(string userID, bool inbox, string name, Action<bool> onComplete)
        {
            // Unlike UpdateAsync, the delete runs even when no callback is given.
            var success = Delete(userID, inbox, name);
            if (onComplete != null)
                onComplete(success);
        }

        /// <summary>
        /// Keys are message names and values are their inbox flags. A name is reported only when
        /// its Delete removed exactly one row, and a null dictionary yields an empty collection.
        /// </summary>
        public void DeleteListAsync(string userID, Dictionary<string, bool> nameAndInbox, Action<ObservableCollection<string>> onComplete)
        {
            List<string> deleted = new List<string>();

            if (nameAndInbox != null)
            {
                foreach (var pair in nameAndInbox)
                {
                    if (Delete(userID, pair.Value, pair.Key))
                        deleted.Add(pair.Key);
                }
            }

            if (onComplete != null)
                onComplete(new ObservableCollection<string>(deleted));
        }

        public void GetCountsAsync([CanBeNull] string userID, [CanBeNull] bool? inbox, [NotNull] Action<bool, InboxUserCountList> onComplete)
        {
            InboxUserCountList counts;

            bool queryStatus = GetCounts(userID, inbox, out counts);

            // onComplete is invoked without a null check, so a non-null callback is a precondition
            // here.
            onComplete(queryStatus, counts);
        }

        public void GetSelectionItemsAsync(string userID, bool? inbox, MessagePagedQueryParams queryParams, Action<ObservableCollection<MessageSelectionItem>, int> onComplete)
        {
            if (onComplete != null)
            {
                List<MessageSelectionItem> items = GetSelectionItems(userID, inbox, queryParams);

                if (items == null)
                {
                    // A failed query is reported as an empty collection with a total of 0.
                    onComplete(new ObservableCollection<MessageSelectionItem>(), 0);
                    return;
                }

                // The second argument is the total: items.Count when there is no paging, otherwise
                // the TotalRows that GetSelectionItems filled in.
                onComplete(new ObservableCollection<MessageSelectionItem>(items), queryParams == null ? items.Count : queryParams.TotalRows);
            }
        }

        #endregion

        #region Update layout

        public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
        {
            reason = null;

            // Only layout version 22 has a step, and it runs only when updateData is set. Any
            // other version returns true with reason null.
            switch (layoutVersion)
            {
                case 22:

                    #region Convert userid column to upper-case

                    if (updateData)
                    {  // force columns to upper-case
                        // Index 1 is colUserID in the shared cached layout. Its case setting is
                        // switched to Fixed while UserToUpper runs and restored in finally, so the
                        // column returns to its previous setting even if the conversion fails or
                        // throws.
                        Column c = _layout.Columns[1];
                        StringCaseEnum sce = c.StringCase;

                        c.SetStringCase(StringCaseEnum.Fixed);

                        try
                        {
                            if (!UserToUpper(out reason))
                                return false;
                        }
                        finally
                        {
                            c.SetStringCase(sce);
                        }
                    }

                    #endregion

                    break;

            } // switch

            return true;
        }

        bool UserToUpper([CanBeNull] out string reason)     
        {
            // Selects rows whose userid is NOT LIKE its own upper-cased value, then rewrites each
            // such row with its own update.
            ModifiedColumn userid = new ModifiedColumn(colUserID, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);

            WhereConditions where = new WhereConditions(new WhereCondition(colUserID, WhereCondition.CompareTypeEnum.NotLike, userid));

            DataRowCollection rows;

            // Only the primary index columns are fetched, which is enough to address each row for
            // its update.
            if (!GetDataRows(_layout.PrimaryIndexColumns(), where, null, out rows) || rows == null)
            {
                reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(Core.Interface.IDatabase.NameStyleEnum.Database), "<all>");
                return false;
            }

            List<string> failedConversions = new List<string>();

            foreach (DataRow row in rows)
            {
                if (row == null)
                    continue;

                int instance     = GetColumnAsInteger(colInstance, row);
                string userCode  = GetColumnAsString(colUserID, row);
                string name      = GetColumnAsString(colName, row);
                
                // Each row is matched by instance, original userid and name. For example, the row
                // (7, "ab1", "N1") gets userid "AB1".
                WhereConditions wc = new WhereConditions(new WhereCondition(colInstance, instance));
                wc.And(new WhereCondition(colUserID, userCode));
                wc.And(new WhereCondition(colName, name));

                ColumnValue[] newValue = new ColumnValue[] { new ColumnValue(colUserID, userCode.ToUpper()) };

                // A row counts as failed unless exactly one row changed. Failures are collected as
                // instance|user|name, so every row is attempted before anything is reported.
                if (Update(newValue, wc) != 1)
                {
                    failedConversions.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(Core.Interface.IDatabase.NameStyleEnum.Database), string.Format("{0}|{1}|{2}", instance, userCode, name)));
                }
            }

            if (failedConversions.Count != 0)
            {
                // The reason lists one failed row per line.
                reason = string.Join("\n", failedConversions.ToArray());
                return false;
            }

            reason = null;
            return true;
        }
        
        #endregion

        #region IUserCode

        public bool ChangeUserCode(string oldUserCode, string newUserCode)
        {
            ColumnValue[] newValue = new ColumnValue[] { new ColumnValue(colUserID, newUserCode) };

            // Scoped only by this instance and the old user code, not by GetFilterConditions, so
            // every message of that user in the instance is renamed.
            WhereConditions where = new WhereConditions(new WhereCondition(colInstance, Instance));
            where.And(new WhereCondition(colUserID, oldUserCode));

            // Any non-negative row count counts as success, including 0 when the user had no
            // messages.
            return Update(newValue, where) >= 0;
        }
        
        #endregion
    }
}
