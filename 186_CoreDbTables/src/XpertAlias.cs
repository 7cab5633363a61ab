using System;
using System.Collections.Generic;
using System.Data;

using Core.Db.Database;
using Core.Sys;
using Core.Interface.ITables;
using Core.Interface.IDatabase;

namespace Core.Db.Tables
{
    //! An XpertAlias table
    /*!
          This class defines an XpertAlias table. Such a table is a table which has a base instance and rows
          are accessed by name within the filter for that base instance.
    */
    [Serializable]
	public class XpertAlias : DalmeNixInstanceTable, IXpertAlias 
	{	
		//! The limit on the length of the name column.
        internal const int dbLengthName = 60;

        //! The limit on the length of the description column.
        internal const int dbLengthDesc = 128;  
	
	    //============================================================================================================================================
		//== Columns

        //! Column 0 is a name (key column)
		private const int colName = 0;

        //! Column 1 is a description
		private const int colDescription = 1;

        //! Column 2 is the base instance
		private const int colBaseInstance = 2;
		

		//============================================================================================================================================
	    //== Layout
	
	   private static TableLayout _layout;

        //! Gets the layout
        /*!
         The layout describes the columns and indexes that comprise the table.
         
         \return 
        */
        [NotNull]
        public static TableLayout GetLayout()
        {
            // The layout is built once and shared. Column numbers index into this array.
            if (_layout == null)
            {
                // Define columns
                Column[] columns = new Column[]
					{
						new Column("name",             Column.DataTypeEnum.String,  false, dbLengthName, 0, false, true, null, StringCaseEnum.Upper), // 0
						new Column("description",      Column.DataTypeEnum.String,  true,  dbLengthDesc, 0), // 1
						new Column("base_instance",    Column.DataTypeEnum.Integer, false, 0, 0, false, false, "0") // 2
					};

				// Define indexes
				Index[] indexes = new Index[]
					{
						new Index("i0", new Column[] {columns[colBaseInstance], columns[colName]}, true, true) // Primary index
					};

				// Construct the layout
                _layout = new TableLayout("xpert_aliases", columns, indexes);
            }
            // The primary key is base instance plus name, so the same name can exist in different
            // base instances.
            return _layout;
        }

	    //============================================================================================================================================
	    //== Constructors
	    
	    //! Construct the table.
	    /*!
            \param database A reference to the database this table is part of.
            \param tableOwner Optionally provide the prefix that identifies the owner of the table.
            \param coreTables 
		*/
		public XpertAlias([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables) // Uses default GetLayout
		{
		}

		//! Copy construct for derived tables.
	    /*!
           \param table The table to copy.
		*/
		public XpertAlias([NotNull] XpertAlias table) : base(table)
		{
		}
		
		//! Deep copy the table and construct it as a derived table.
	    /*!
            \return The copied table.
		*/
		public override ITable ConstructCopy()
		{
			// Copy constructor for derived tables. The copy uses the same static layout.
			return new XpertAlias(this);
		}

		//! Gets the column number of the base instance.
        /*!
            \return The column number as an integer.
        */
		public override int BaseInstanceColumn { get { return colBaseInstance; }	}		
		//============================================================================================================================================
		//== Item access
        
        //! Convert a db row to an item.
        /*!
            \param row The row from which to draw information from the DB.

            \return A record filled with the appropriate data from the row.
        */
        private XpertAliasSelectionItem RowToItem(DataRow row)
        {
            // The row must hold name and description at the positions FillItemFromRow reads.
            XpertAliasSelectionItem item = new XpertAliasSelectionItem();
            FillItemFromRow(item, row);
            return item;
        }		

        //============================================================================================================================================
		//== Get selection items.
		
        
		private List<XpertAliasSelectionItem> GetSelectionItems([CanBeNull] WhereConditions where)
		{
			// It's okay to send a larger object than the minimum required but you need to read in columns starting from the first
			int[] cols = new int[]
						{
							colName,
							colDescription
						};
						
			// Order by name
			OrderBy[] orderBys = new OrderBy[]{new OrderBy(colName, false)};
			
			DataRowCollection rows;
			// Returns null on read failure, not an empty list. The public GetSelectionItems passes
			// this null on to callers.
			if (!GetDataRows(cols, where, orderBys, out rows))
			{
				return null;
			}
			
			// Convert them to an array
			List<XpertAliasSelectionItem> items = new List<XpertAliasSelectionItem>();
			foreach (DataRow row in rows)
			{
				items.Add(RowToItem(row));
			}
				
            return items;
		}

		//============================================================================================================================================
		//== Crud
		
		//! Adds an XpertAliasRecord to the table.
		/*!
         \param record The record representing the row to add.
         
         \return A bool signifying success.
        */
		public bool Add(XpertAliasRecord record)
		{
			// The row is always inserted under this table's BaseInstance.
			ColumnValue[] values = new ColumnValue[]
				{
					new ColumnValue(colBaseInstance, BaseInstance),
					new ColumnValue(colName, record.Name),
					new ColumnValue(colDescription, record.Desc)
				};

			return Insert(values);
		}

		//! Fill an item from the passed row.
					/*!
						The row contains the name and description columns in that order.
						 \param item The XpertAliasSelectionItem that will be filled.
                         \param row The data for the item.
						*/
		private void FillItemFromRow(XpertAliasSelectionItem item, DataRow row)
		{
			item.Name = GetColumnAsString(colName, row);
			item.Desc = GetColumnAsString(colDescription, row);
		}

		//! Fill a record from the passed row.
					/*!
						The row contains the name and description columns in that order.
						 \param record The XpertAliasRecord that will be filled.
                         \param row The data for the record.
						*/
		private void FillRecordFromRow(XpertAliasRecord record, DataRow row)
		{
			// Only name and description are filled, because the record is treated as a selection
			// item here.
			FillItemFromRow(record, row);
		}

		//! Get a XpertAliasRecord from the database given a code.
        /*! 
         \param name The name of the alias to retrieve.
         \record A reference to a record for the alias.
         
         \return A bool indicating success.
        */
		public bool Get(string name, out XpertAliasRecord record)
		{
			// Just get the columns we're interested in.
            int [] cols = new int [] {colName, colDescription};

            WhereConditions where;
			DataRowCollection rows;
			try
			{
				where = GetFilterConditions(FilterLevel);
				where.And(new WhereCondition(XpertAlias.colName, name));
				// A name that is not found, or a database exception, both give false with a null
				// record.
				if (GetDataRows(cols, where, null, out rows) && rows.Count > 0)
				{
					record = new XpertAliasRecord();
					FillRecordFromRow(record, rows[0]);
					return true;
				}
			}
			catch (XDbException)
			{
			}
			
			record = null;
			return false;
		}
		
		//! Update the row with the passed name.
					/*!
						 \param name The name of the alias to update.
						 \param record The new values for the row.
                         
                         \return A bool indicating success.
						*/
		public bool Update(string name, XpertAliasRecord record)
		{
			ColumnValue[] values = new ColumnValue[]
                {
					new ColumnValue(colName, record.Name),
					new ColumnValue(colDescription, record.Desc)
                };

			// The name is matched within the current filter, so rows from other base instances are
			// not touched.
			WhereConditions where = GetFilterConditions(FilterLevel);
			where.And(new WhereCondition(XpertAlias.colName, name));
			
            int n = Update(values, where);

			// Success needs exactly one row. Given the primary key, this fails when no row has
			// that name.
			return (n == 1);
		}

        //! Delete.
        /*!
         
         \return A bool indicating success.
        */
		public bool Delete(string name)
		{
			WhereConditions where = GetFilterConditions(FilterLevel);
			where.And(new WhereCondition(XpertAlias.colName, name));
			
			// Returns false when no row had this name.
			int n = Delete(where);

			return (n == 1);
		}

		//============================================================================================================================================
		//== Get selection items.

		public List<XpertAliasSelectionItem> GetSelectionItems()
		{
			// The results are limited to the current filter level and sorted by name in ascending
			// order.
			return GetSelectionItems(GetFilterConditions(FilterLevel));
		}
		
		/// <summary>
		/// Asynchronous version of GetSelectionItems
		/// </summary>
		/// <param name="OnComplete"></param>
		public void GetSelectionItemsAsync(Action<List<XpertAliasSelectionItem>> OnComplete)
		{
			if(OnComplete != null)
			{
				// This runs synchronously. The list may be null if the read failed.
				OnComplete(GetSelectionItems());
			}
		}

		
	}
}
