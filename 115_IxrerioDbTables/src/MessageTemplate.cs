/*
 * Keeps named message templates per instance in the "message_templates" table, each with a
 * description and a text body. Single-template calls find a row by instance and name through
 * GetWhereConditions. Listing instead uses the base filter conditions and returns only names and
 * descriptions. FillItemFromRow fills the name and description shared by full records and list
 * items, and Get adds the text. The Async methods run synchronously and report through a callback.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Core.Sys;

using Core.Db.Database;

using Core.Interface.ITables;

using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
    [Serializable]
    public class MessageTemplate : Xm8InstanceTable, IMessageTemplate
    {
        /// <summary>
        /// Column positions, also used as indexes into colList when the key is built.
        /// </summary>
        private const int colInstance    = 0;
        private const int colName        = 1;
        private const int colDesc        = 2;
        private const int colText        = 3;

        //
        // length constants to be used by client-applications
        //
        internal const int dbLengthDescription = 58;
        internal const int dbLengthName = 12;
        internal const int dbLengthMessage = 2048;

        //
        // The initial, unupdated layout
        //
        private static TableLayout _layout; 
        
        [NotNull]
        internal static TableLayout GetLayout()
        {
            // Built once and cached in the static field, so every MessageTemplate table shares
            // this TableLayout.
            if (_layout == null)
            {
                Column[] colList = new Column[4]
                {
                    new Column("instance", Column.DataTypeEnum.Integer, false, 0,   0), // IDataInstance
                    new Column("name",        Column.DataTypeEnum.String, false,     dbLengthName,  0),
                    new Column("description", Column.DataTypeEnum.String, true,      dbLengthDescription, 0),
                    new Column("text",        Column.DataTypeEnum.String, true,      dbLengthMessage, 0),
                };

                // Key i0 is instance plus name, the same pair GetWhereConditions matches on.
                Column[] key0Cols = new Column[2]
                {
                    colList[(int)colInstance], 
                    colList[(int)colName],
                };

                Index[] indexList = new Index[1] { new Index("i0", key0Cols, true,  true) };

                _layout = new TableLayout("message_templates", colList, indexList);
            }

            return _layout;
        }
        
        public MessageTemplate(Database database, string tableOwner, Xm8Tables xm8Tables)
            : base(GetLayout(), database, tableOwner, xm8Tables)
        {

        }

        //
        // Copy constructor, needed by ConstructCopy
        //
        public MessageTemplate(MessageTemplate table)
            : base(table)
        {

        }

        //
        // Used after database layout update
        //
        public override Core.Interface.IDatabase.ITable ConstructCopy()
        {
            return new MessageTemplate(this);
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

        WhereConditions GetWhereConditions(string name)
        {
            // Scopes by this table's Instance directly rather than through GetFilterConditions,
            // and adds the name condition even when name is null.
            WhereConditions wc = new WhereConditions(new WhereCondition(colInstance, Instance));

            wc.And(new WhereCondition(colName, name));

            return wc;
        }

        bool Get(WhereConditions where, out MessageTemplateRecord record)
        {
            // The record is always assigned and stays empty when nothing matches or XDbException
            // is thrown. Only the first matching row is read.
            record = new MessageTemplateRecord();

            int[] cols = new int[]
              { 
                colName,
                colDesc,
                colText, 
              };

            try
            {
                DataRowCollection rows;

                if (GetDataRows(cols, where, null, out rows) && rows.Count > 0)
                {
                    DataRow row = rows[0];
                    
                    // Name and description come from the shared helper. The text is read
                    // separately because list items do not carry it.
                    FillItemFromRow(record, row);

                    record.Text       = GetColumnAsString(colText, row);
                    
                    return true;
                }

                return false;
            }
            catch (XDbException)
            {
                return false;
            }
        }

        public bool AnyExist()
        {
            // Passes no where conditions of its own, unlike Exists.
            return (Count(null, 1) > 0);
        }

        public bool Exists(string name)
        {
            return (Count(GetWhereConditions(name), 1) > 0);
        }

        public bool Add(MessageTemplateRecord record)
        {
            // The instance value comes from the table, not from the record.
            ColumnValue[] fields = new ColumnValue[]
             {
                new ColumnValue(colInstance, Instance),
                new ColumnValue(colName, record.Name),
                new ColumnValue(colDesc, record.Description),
                new ColumnValue(colText, record.Text),
             };

            return Insert(fields);
        }

        public bool Get(string name, out MessageTemplateRecord record)
        {
            return Get(GetWhereConditions(name), out record);
        }

        public bool Update(string name, MessageTemplateRecord record)
        {
            // The name argument finds the row, and record.Name may rename it. The call returns
            // true only when exactly one row changed.
            ColumnValue[] fields = new ColumnValue[]
             {
                new ColumnValue(colName, record.Name),
                new ColumnValue(colDesc, record.Description),
                new ColumnValue(colText, record.Text),
             };

            return Update(fields, GetWhereConditions(name)) == 1;
        }

        public bool Delete(string name)
        {
            // True only when exactly one row was removed.
            return Delete(GetWhereConditions(name)) == 1;
        }

        /// <summary>
        /// Lists all templates sorted by name; returns null when the query fails, which
        /// GetSelectionItemsAsync reports as an empty collection.
        /// </summary>
        public List<MessageTemplateSelectionItem> GetSelectionItems()   
        {
            int[] cols = new int[2] // Don't return message text
            { 
                colName,
                colDesc, 
            };
            
            OrderBy[] orderBy = new OrderBy[1]
            {
                new OrderBy(colName, false)
            };

            DataRowCollection rows;

            // Filtering uses the base conditions, unlike GetWhereConditions, which builds its own
            // instance condition.
            if (!GetDataRows(cols, GetFilterConditions(), orderBy, out rows))
                return null;

            List<MessageTemplateSelectionItem> items = new List<MessageTemplateSelectionItem>();

            foreach (DataRow row in rows)
            {
                items.Add(RowToItem(row));
            }

            return items;
        }
        #endregion

        private MessageTemplateSelectionItem RowToItem(DataRow row)
        {
            MessageTemplateSelectionItem item = new MessageTemplateSelectionItem();
            
            FillItemFromRow(item, row);

            return item;
        }

        /// <summary>
        /// Shared by list items and, through Get, by full records, so these two fields must stay
        /// the ones both types use.
        /// </summary>
        private void FillItemFromRow(MessageTemplateSelectionItem item, DataRow row)
        {
            item.Name = GetColumnAsString(colName, row);
            item.Description = GetColumnAsString(colDesc, row);
        }
       
        #region IMessageTemplate

        public void AddIfNotExistAsync(MessageTemplateRecord record, Action<bool> onComplete)
        {
            // A null record or an existing name reports false without inserting. The existence
            // check and the insert are separate calls, and Add runs only when a callback is given.
            if(record != null && !Exists(record.Name))
            {
                if (onComplete != null)
                    onComplete(Add(record));
            }
            else
            {
                if(onComplete != null)
                    onComplete(false);
            }
        }

        public void ExistsAsync(string name, Action<bool> onComplete)
        {
            if (onComplete != null)
                onComplete(Exists(name));
        }

        public void GetAsync(string name, Action<bool, MessageTemplateRecord> onComplete)
        {
            if (onComplete != null)
            {
                MessageTemplateRecord record;
            
                onComplete(Get(name, out record), record);
            }
        }
       
        public void DeleteAsync(string name, Action<bool> onComplete)
        {
            // The delete runs whether or not a callback is supplied.
            var success = Delete(name);
            if (onComplete != null)
                onComplete(success);
        }

        /// <summary>
        /// A name is reported only when its Delete removed exactly one row, and a null list yields
        /// an empty collection.
        /// </summary>
        public void DeleteListAsync(ObservableCollection<string> names, Action<ObservableCollection<string>> onComplete)
        {
            ObservableCollection<string> deleted = new ObservableCollection<string>();

            if (names != null)
            {
                foreach (var name in names)
                {
                    if (Delete(name))
                        deleted.Add(name);
                }
            }

            if (onComplete != null)
                onComplete(deleted);

        }

        public void GetSelectionItemsAsync(Action<ObservableCollection<MessageTemplateSelectionItem>> onComplete)
        {
            // Nothing is queried when onComplete is null.
            if (onComplete != null)
            {
                List<MessageTemplateSelectionItem> items = GetSelectionItems();

                onComplete(items != null
                    ? new ObservableCollection<MessageTemplateSelectionItem>(items)
                    : new ObservableCollection<MessageTemplateSelectionItem>());
            }
        }
        
        #endregion
    }
}
