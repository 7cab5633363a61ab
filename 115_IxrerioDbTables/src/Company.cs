/*
 * Stores companies in the "companies" table, keyed by instance, type and quick code, with address
 * columns and a document blob. A static layout, built once, lines the col constants up with column
 * positions. Queries, updates and locks are scoped by the current Type, which is set directly,
 * through ConstructFilteredCopy, or by the Async methods that take a type. A new company is
 * created in two steps: AddIfNotExist inserts the key columns, then UpdateDoc fills the rest and
 * must change exactly one row. Selection methods turn rows into CompanySelectionItem lists,
 * optionally searched, sorted and paged, and the Async methods run synchronously and hand their
 * results to callbacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using Core.Db.Database;
using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Db.Tables
{
	[Serializable]
	public class Company: Ixrerio.Db.Tables.Xm8InstanceTable, ICompany
	{
        // --- Column Indices ---
        // These must be in the same order as in the database.
        private const int   colInstance         =    0;
        private const int   colType             =    1;
        private const int   colCode             =    2;
        private const int   colName             =    3;
        private const int   colPhone            =    4;
        private const int   colStreet           =    5;
        private const int   colCity             =    6;
        private const int   colState            =    7;
        private const int   colPostalCode       =    8;
        private const int   colCountry          =    9;
        private const int   colXactNetAddress   =   10;
        /// <summary>
        /// colDoc is position 11, the twelfth entry of the layout's column array; the same
        /// constants index that array and address every condition, value and row read below.
        /// </summary>
        private const int   colDoc              =   11;

        // --- Column Lengths ---
        // These are passed to the database when tables are created,
		//	and are the maximum strings lengths used.
        internal const int  dbLengthCode        =   20;
        /// <summary>
        /// Each length becomes the length argument of its column in CreateTableLayout; code, phone
        /// and XactNet address are internal, the rest private.
        /// </summary>
        private const int   dbLengthType        =   16;
		private const int	dbLengthName		=	60;
        internal const int  dbLengthPhone       =   26;
        private const int   dbLengthStreet      =   40;
        private const int   dbLengthCity        =   30;
        private const int   dbLengthState       =   30;
        private const int   dbLengthPostalCode  =   16;
        private const int   dbLengthCountry     =   30;
        internal const int  dbLengthXactnetAddress = 40;

		// --- Table Layout ---
        private static TableLayout _layout = null;

		/// <summary>
		/// The layout is built on the first call and the same cached instance is returned to every
		/// later caller, including each constructor.
		/// </summary>
		[NotNull]
		internal static TableLayout GetLayout()
		{
			if (_layout == null)
			{
				_layout = CreateTableLayout();
			}
			return _layout;
		}

		[NotNull]
		internal static TableLayout CreateTableLayout()
		{
			// Entries follow the colInstance to colDoc order, so columns[colType] is the type
			// column; the first three pass false where every other column passes true, and the doc
			// column is capped at 1024 * 1024 = 1,048,576.
			Column[] columns = new Column[]
			{
				new Column("instance",  Column.DataTypeEnum.Long,     false,  0,                  0),
				new Column("type",      Column.DataTypeEnum.String,   false,  dbLengthType,       0),
				new Column("quickcode", Column.DataTypeEnum.String,   false,  dbLengthCode,       0),
				new Column("name",      Column.DataTypeEnum.String,   true,   dbLengthName,       0),
				new Column("phone",     Column.DataTypeEnum.String,   true,   dbLengthPhone,      0),
				new Column("street",    Column.DataTypeEnum.String,   true,   dbLengthStreet,     0),
				new Column("city",      Column.DataTypeEnum.String,   true,   dbLengthCity,       0),
				new Column("state",     Column.DataTypeEnum.String,   true,   dbLengthState,      0),
				new Column("postal",    Column.DataTypeEnum.String,   true,   dbLengthPostalCode, 0),
				new Column("country",   Column.DataTypeEnum.String,   true,   dbLengthCountry,    0),
				new Column("xnetaddr",  Column.DataTypeEnum.String,   true,   dbLengthXactnetAddress, 0),
				Column.XactDocColumn("doc", true, 1024 * 1024)
			};

			// The index spans instance, type and quickcode, the same three columns AddIfNotExist
			// writes when it creates a row.
			Column[] indexColumns = new Column[]
			{
				columns[colInstance],
				columns[colType],
				columns[colCode]
			};

			Index[] indices = new Index[]
			{
				new Index("i0",	indexColumns, true,	true)
			};

			return new TableLayout("companies", columns, indices);
		}

        // --- In-Memory Data that pertains to a filtered company ---

		private string			_type = "Company";


        // --- Construction ---

		public Company([NotNull]Database database, string tableOwner, Xm8Tables xm8Tables)
			: base(GetLayout(), database, tableOwner, xm8Tables)
        {
		}

		/// <summary>
		/// A copy keeps the source's type filter until its own Type is set.
		/// </summary>
		public Company([NotNull]Company table)
			: base(table)
        {
            _type = table._type;
        }

        public override ITable ConstructCopy()
        {
            return new Company(this);
        }

		/// <summary>
		/// The copy gets the new type while this table's filter stays unchanged.
		/// </summary>
		public ICompany ConstructFilteredCopy(string type)
		{
			Tables.Company newCompany = new Tables.Company(this);
			newCompany.Type = type;
			return newCompany;
		}

        // --- Accessors ---

        public string   Type
        {
            get { return _type; }
            // The value set here scopes later queries, locks and updates on this instance; null or
            // empty makes Lock, IsLocked, Unlock, AddIfNotExist, Delete and UpdateDoc return
            // false.
            set { _type = value; }
        }

        public override int InstanceColumn
        {
            get { return colInstance; }
        }

		// --- Database ---

        [NotNull]
        public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
        {
            // The type equality is added only when the level includes all filters and _type is not
            // null; with a null type the base conditions apply alone.
            WhereConditions where = base.GetFilterConditions(filterLevel);
            if (FilterIncludesAll(filterLevel) && _type != null)
            {
                where.And(new WhereCondition(colType, _type));
            }
			return where;
        }

		private WhereConditions GetWhereConditions(string code)
		{
			// A null code leaves the conditions unrestricted by code, which the selection listings
			// use to get every company matching the filter.
			WhereConditions where = GetFilterConditions();
			if (code != null)
			{
				where.And(new WhereCondition(colCode, code));
			}
			return where;
		}

		private WhereConditions GetSearchWhereConditions(string query)
		{
			// A null or empty query returns conditions with no terms.
			WhereConditions where = new WhereConditions();
			if (!String.IsNullOrEmpty(query))
			{
				// The phrase is passed through SQLLikePhrase and wrapped in % on both ends, so a
				// query of ac matches any code or name containing ac at any position.
				string likeQuery = "%" + SQLLikePhrase(query) + "%";
				where.Or(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.Like, likeQuery));
				where.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, likeQuery));
			}
			return where;
		}

        private bool IsFilterSet()
        {
            return !String.IsNullOrEmpty(_type);
        }

        public bool Lock(string code, LockTypeEnum lockType, string owner, out string[] lockedBy)
        {
            lockedBy = new string[0];
            // The lock ID is composed from both the current type and the code under the COM
            // category; with no type or no Xm8Tables nothing is locked and lockedBy stays an empty
            // array.
            if (!IsFilterSet() || Xm8Tables == null)
            {
				return false;
            }
			return Xm8Tables.Core.Locks.Lock("COM", CompanyRecord.ComposeUniqueID(_type, code), lockType, owner, out lockedBy);
        }

        public bool IsLocked(string code, LockTypeEnum minLockType)
        {
            // Uses the same COM key as Lock; without a type or Xm8Tables it reports not locked.
            if (!IsFilterSet() || Xm8Tables == null)
            {
				return false;
            }
			return Xm8Tables.Core.Locks.IsLocked("COM", CompanyRecord.ComposeUniqueID(_type, code), minLockType);
        }

        public bool Unlock(string code)
        {
            // Uses the same COM key as Lock; without a type or Xm8Tables nothing is released and
            // false is returned.
            if (!IsFilterSet() || Xm8Tables == null)
            {
                return false;
            }
			return Xm8Tables.Core.Locks.Unlock("COM", CompanyRecord.ComposeUniqueID(_type, code));
        }

        public bool Exists(string code)
        {
			try
			{
				// Any exception from the count is swallowed and reported as not existing, which
				// GenerateCode and AddOrUpdateIfValidAsync then read as a free code.
				return (Count(GetWhereConditions(code), 1) > 0);
			}
			catch
			{
			}
			return false;
        }

        public bool AddIfNotExist(string code)
        {
            if (!IsFilterSet())
            {
                return false;
            }

            // Only instance, type and code are inserted; every other column is left for UpdateDoc
            // to fill.
            ColumnValue[] values = new ColumnValue[]
			{
				new ColumnValue(colInstance, Instance),
				new ColumnValue(colType, _type ?? ""),
				new ColumnValue(colCode, code)
			};

            string uselessMessage = "";
            bool existsAlready = false;
            // A failed insert still returns true when Insert reports the row already existed; the
            // message it produces is discarded.
            if (!Insert(values, ref existsAlready, ref uselessMessage))
            {
                return existsAlready;
            }
            return true;
        }

        public bool Delete(string code)
        {
            if (!IsFilterSet())
            {
                return false;
            }
			
			try
			{
				// True when at least one row matching the filter and code was removed; an
				// exception gives false.
				return Delete(GetWhereConditions(code)) > 0;
			}
			catch
			{
			}
			return false;
        }

		public bool UpdateDoc(string code, [NotNull]CompanyDocData data)
		{
			// Don't make valid-character checks here, this is low-level and they were likely
			//	done in forms that take user input.

			if (!IsFilterSet())
			{
				return false;
			}

			// Instance and type are not written, so the row keeps them; the row is found by the
			// code argument but its code column is set from data.Code, so differing values move
			// the record to data.Code.
			ColumnValue[] values = new ColumnValue[]
			{
				new ColumnValue(colCode,    data.Code),
				new ColumnValue(colName,    TruncateIfNeeded(data.Name, colName)),
				new ColumnValue(colPhone,   TruncateIfNeeded(data.Phone, colPhone)),
				new ColumnValue(colStreet,  TruncateIfNeeded(data.Street, colStreet)),
				new ColumnValue(colCity,    TruncateIfNeeded(data.City, colCity)),
				new ColumnValue(colState,   TruncateIfNeeded(data.State, colState)),
				new ColumnValue(colPostalCode,  TruncateIfNeeded(data.Zip, colPostalCode)),
				new ColumnValue(colCountry, TruncateIfNeeded(data.Country, colCountry)),
				new ColumnValue(colXactNetAddress, TruncateIfNeeded(data.XactNetAddress, colXactNetAddress)),
				new ColumnValue(colDoc,     data.DocBytes)
			};

			// Zero changed rows, such as for a code that was never added, give false.
			return Update(values, GetWhereConditions(code)) == 1;
		}

		public bool UpdateDoc(string code, [NotNull]CompanyDoc doc)
		{
			CompanyDocData data = new CompanyDocData();
			// A document that cannot be converted returns false before the database is touched.
			if (!data.FromDoc(doc))
			{
				return false;
			}

			// This is a low-level function that does not check to see if it can make new records.
			// Use AddOrUpdateIfValidAsync for that.

			return UpdateDoc(code, data);
		}

		public bool SelectDocBytes(string code, out byte[] bytes)
		{
			// The blob is returned as stored, without the decompression that SelectDoc applies.
			return GetBlobBytes(colDoc, GetWhereConditions(code), out bytes);
		}

		/// <summary>
		/// Reads the company's document into doc (a new one when doc is null); false when the row
		/// cannot be read or holds no document.
		/// </summary>
		public bool SelectDoc<T>(string code, ref T doc) where T : CompanyDoc, new()
		{
			// A doc passed in is filled in place; otherwise the new instance reaches the caller
			// through the ref.
			if (doc == null)
				doc = new T();
			bool isEmpty;
			// Both a successful read and a non-empty document are needed for true.
			return GetDecompressedDoc(colDoc, GetWhereConditions(code), doc, out isEmpty) && !isEmpty;
		}

		public bool Get(string code, out CompanyRecord record)
		{
			record = new CompanyRecord();
			bool success = false;
			int[] columns = new int[]{ colType, colCode, colName, colPhone, colStreet, colCity, colState, colPostalCode, colCountry, colXactNetAddress };
			DataRowCollection rows;
			// Only the first matching row is read; its columns are the selection-item columns plus
			// type.
			if (GetDataRows(columns, GetWhereConditions(code), null, out rows) && rows.Count > 0)
			{
				DataRow row = rows[0];
				if (row != null)
				{
					// CompanyRecord is filled by the selection-item helper and then takes its type
					// from the row.
					FillItemFromRow(row, record);
					record.Type = GetColumnAsString(colType, row);
					success = true;
				}
			}
			return success;
		}

        public string   GenerateCode(int length, string name)
        {
            // A null name becomes empty, so codes are then tried as plain numbers 1, 2 and so on.
            // Example with length 6 and name Acme Corp: ACME CORP gives the first try ACME C.
            name = name == null ? string.Empty : name.ToUpper();

            // Start with just as many letters of [name] as we can
            string code = name.Substring(0, length <= name.Length ? length : name.Length);
            code = code.Trim();

            // If no codes exist with this initial code, return it as the generated code
            if (!Exists(code))
            {
                return code;
            }

            // Otherwise, if that code already exists, shorten the name some and add a number,
            //  incrementing the number until we get a valid code
            int limit = ((int)System.Math.Pow(10, length - 1));

            for (int i = 1; i < limit; i++)
            {
                if (name.Length + i.ToString().Length <= length)
                {
                    code = name + i.ToString();
                }
                else
                {
                   // Continuing the example, i = 1 gives ACME 1 and i = 10 gives ACME10; if every
                   // try is taken, the last one, A99999, is returned.
                   code = name.Substring(0, length - i.ToString().Length) + i.ToString();
                }

                if (!Exists(code))
                {
                    return code;
                }

            }
            // At this point, there are too many codes existing, so give up and use the last one
            return code;
        }

		public List<CompanySelectionItem> GetSelectionItems()
		{
			// Lists every company matching the filter; null when the query fails.
			return GetSelectionItemsWhere(GetWhereConditions(null));
		}

		public List<CompanySelectionItem> GetSearchSelectionItems(string query)
		{
			// The search terms are ANDed onto the filter conditions, so results stay within the
			// current type.
			WhereConditions where = GetWhereConditions(null);
			where.And(GetSearchWhereConditions(query));
			return GetSelectionItemsWhere(where);
		}

		public List<CompanySelectionItem> GetSelectionItems([NotNull] CompanyPagedQueryParams queryParams)
		{
			return GetSelectionItemsWhere(GetWhereConditions(null), queryParams);
		}

		public List<CompanySelectionItem> GetSearchSelectionItems(string query, [NotNull]CompanyPagedQueryParams queryParams)
		{
			WhereConditions where = GetWhereConditions(null);
			where.And(GetSearchWhereConditions(query));
			return GetSelectionItemsWhere(where, queryParams);
		}

		private static int GetPageQueryColumn(CompanyOrderByEnum orderBy)
		{
			// Any order other than Name sorts by code.
			switch (orderBy)
			{
				case CompanyOrderByEnum.Name:
					return colName;

				case CompanyOrderByEnum.Code:
					return colCode;
			}
			return colCode;
		}

		[NotNull]
		private List<CompanySelectionItem> RowsToItems([NotNull]DataRowCollection rows)
		{
			List<CompanySelectionItem> items = new List<CompanySelectionItem>();
			// Null rows are skipped, so the list can be shorter than rows.Count.
			foreach (DataRow row in rows)
			{
				if (row != null)
				{
					items.Add(RowToItem(row));
				}
			}
			return items;
		}

		[NotNull]
		private static int[] GetSelectionItemColumns()
		{
			return new int[]{ colCode, colName, colXactNetAddress, colPhone, colStreet, colCity, colState, colPostalCode, colCountry };
		}

		[CanBeNull]
		private List<CompanySelectionItem> GetSelectionItemsWhere([CanBeNull]WhereConditions where)
		{
			DataRowCollection rows;
			// A failed query returns null rather than an empty list.
			if (!GetDataRows(GetSelectionItemColumns(), where, null, out rows) || rows == null)
			{
				return null;
			}
			return RowsToItems(rows);
		}

		[CanBeNull]
		private List<CompanySelectionItem> GetSelectionItemsWhere(WhereConditions where, [NotNull]CompanyPagedQueryParams queryParams)
		{
			// With no paging parameters the unpaged query runs.
			if (queryParams == null)
			{
				return GetSelectionItemsWhere(where);
			}

			// Search String
			if (!string.IsNullOrEmpty(queryParams.SearchString))
			{
				if (where == null)
				{
					where = new WhereConditions();
				}
				string likeQuery = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
				// Paged search matches code, name, XactNet address and city, wider than the code
				// and name used by GetSearchWhereConditions.
				WhereConditions query = new WhereConditions(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.Like, likeQuery));
				query.Or(new WhereCondition(colName, WhereCondition.CompareTypeEnum.Like, likeQuery));
				query.Or(new WhereCondition(colXactNetAddress, WhereCondition.CompareTypeEnum.Like, likeQuery));
				query.Or(new WhereCondition(colCity, WhereCondition.CompareTypeEnum.Like, likeQuery));
				where.And(query);
			}

			// Sorting is on one column, with direction from queryParams.Descending.
			OrderBy[] orderBy = new OrderBy[]
			{
				new OrderBy(GetPageQueryColumn(queryParams.OrderBy), queryParams.Descending)
			};

			DataRowCollection rows;
			if (!GetDataRows(GetSelectionItemColumns(), where, orderBy, queryParams.FirstRow, queryParams.MaxRows, out rows) || rows == null)
			{
				return null;
			}

			// TotalRows is counted with the same conditions but no paging, so a pager can show the
			// full match count while rows holds at most MaxRows starting at FirstRow; it is set
			// only when the page query succeeds.
			queryParams.TotalRows = Count(where, -1);

			return RowsToItems(rows);
		}

		private void FillItemFromRow([NotNull]DataRow row, [NotNull]CompanySelectionItem item)
		{
			item.Code = GetColumnAsString(colCode, row);
			item.Name = GetColumnAsString(colName, row);
			item.XactNetAddress = GetColumnAsString(colXactNetAddress, row);
			item.Phone = GetColumnAsString(colPhone, row);
			item.Street = GetColumnAsString(colStreet, row);
			item.City = GetColumnAsString(colCity, row);
			item.State = GetColumnAsString(colState, row);
			item.PostalCode = GetColumnAsString(colPostalCode, row);
			item.Country = GetColumnAsString(colCountry, row);
		}

		private CompanySelectionItem RowToItem([NotNull]DataRow row)
		{
			CompanySelectionItem item = new CompanySelectionItem();
			FillItemFromRow(row, item);
			return item;
		}

		public bool AllKeys<T>([NotNull]List<T> docs, string companyType) where T : CompanyDoc, new()
		{
			// docs is emptied first, so after a failure it holds only the documents read before
			// the failing row.
			docs.Clear();
			int[] columns = new int[]{ colCode };
			// The companyType condition is added on top of whatever the current filter level
			// contributes.
			WhereConditions where = GetFilterConditions(FilterLevel);
			where.And(new WhereCondition(colType, companyType));
			OrderBy[] orderBy = new OrderBy[]
			{
				new OrderBy(colCode, false)
			};
			DataRowCollection rows;
			if (GetDataRows(columns, where, orderBy, out rows))
			{
				foreach (DataRow row in rows)
				{
					if (row != null)
					{
						// Each code gets its own document query keyed by filter, type and code;
						// the ascending code order of the key query sets the order of docs.
						WhereConditions thisWhere = GetFilterConditions(FilterLevel);
						thisWhere.And(new WhereCondition(colType, companyType));
						thisWhere.And(new WhereCondition(colCode, GetColumnAsString(colCode, row)));
						T doc = new T();
						bool isEmpty;
						// One failed read aborts the call with false; a row with an empty document
						// is skipped without failing.
						if (!GetDecompressedDoc(colDoc, thisWhere, doc, out isEmpty))
						{
							return false;
						}
						if (!isEmpty)
						{
							docs.Add(doc);
						}
					}
				}
				return true;
			}
			return false;
		}

		/*********************************************
		 * ASYNCHRONOUS FUNCTIONS
		 *********************************************/

		public void GetSelectionItemsAsync(string type, Action<ObservableCollection<CompanySelectionItem>> onComplete)
		{
			// Runs synchronously on the caller's thread, and the given type stays set for later
			// calls on this instance.
			Type = type;
			List<CompanySelectionItem> items = GetSelectionItems();
			// A null list from a failed query gives the callback an empty collection.
			ObservableCollection<CompanySelectionItem> observable = new ObservableCollection<CompanySelectionItem>(items ?? new List<CompanySelectionItem>());
			if (onComplete != null)
			{
				onComplete(observable);
			}
		}

		public void GenerateCodeAsync(int length, string name, string type, Action<string> onComplete)
		{
			Type = type;
			string code = GenerateCode(length, name);
			if (onComplete != null)
			{
				onComplete(code);
			}
		}

		public void GetAsync(string type, string code, Action<CompanyRecord> onComplete)
		{
			Type = type;
			CompanyRecord record;
			Get(code, out record);
			if (onComplete != null)
			{
				onComplete(record);
			}
		}

		public void AddOrUpdateIfValidAsync(string type, bool isEditing, string code, [NotNull]CompanyDocData data, Action<string> onComplete)
		{
			string message = string.Empty;
			Type = type;

			// Editing updates the row found by code; otherwise data.Code must be new, and an empty
			// message signals success to the callback.
			if (isEditing)
			{
				if (!UpdateDoc(code, data))
				{
					message = "UPDATE ERROR";
				}
			}
			else if (!Exists(data.Code))
			{
				// The record is added with only instance, type and code, and then filled by
				// UpdateDoc. If the add fails because the code already exists, the update still
				// runs. If the add fails for another reason, an error message is returned.
				if (!AddIfNotExist(data.Code) || !UpdateDoc(data.Code, data))
				{
					message = "UPDATE ERROR";
				}
			}
			else
			{
				// An existing code yields the message asking for a different quick code instead of
				// an error.
				message = RS.CONTACT_CHOOSE_DIFFERENT_QC(data.Code ?? "<null>");
			}

			if (onComplete != null)
			{
				onComplete(message);
			}
		}

		public void DeleteAsync(string code, Action<bool> onComplete)
		{
			// No type is taken here, so the delete uses whatever Type is already set.
			bool success = Delete(code);
			if (onComplete !=  null)
			{
				onComplete(success);
			}
		}

		public void DeleteListAsync(string type, [NotNull]List<string> codes, Action<ObservableCollection<string>> onComplete)
		{
			Type = type;
			ObservableCollection<string> deletedCodes = new ObservableCollection<string>();
			foreach (string code in codes)
			{
				// Only codes whose delete removed a row are passed back; failed deletes are left
				// out without a message.
				if (Delete(code))
				{
					deletedCodes.Add(code);
				}
			}
			if (onComplete != null)
			{
				onComplete(deletedCodes);
			}
		}

		public void SelectDocAsync([NotNull]string type, [NotNull]string code, [CanBeNull]Action<byte[]> onComplete)
		{
			// Without a callback nothing runs, not even the Type change.
			if (onComplete == null)
			{
				return;
			}
			Type = type;
			byte[] bytes;
			if (!SelectDocBytes(code, out bytes))
			{
				// A failed read hands the callback null rather than a partial array.
				bytes = null;
			}
			onComplete(bytes);
		}

		public void ExistsAsync(string type, string code, Action<bool> onComplete)
		{
			Type = type;
			if (onComplete != null)
			{
				onComplete(Exists(code));
			}
		}

		public void GetPagedSelectionItemsAsync(string type, CompanyPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<CompanySelectionItem>, CompanyPagedQueryParams> onComplete)
		{
			Type = type;
			List<CompanySelectionItem> items = GetSelectionItems(queryParams);
			// Unlike GetSelectionItemsAsync, a failed query passes null, not an empty collection,
			// to the callback along with queryParams.
			SysAction.RunAction(onComplete, (items == null ? null : new ObservableCollection<CompanySelectionItem>(items)), queryParams);
		}
	}
}
