using System;
using System.Collections.Generic;
using System.Data;
using System.Collections.ObjectModel;

using Core.Db.Database;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Data;
using Core.Data.Res;

namespace Core.Db.Tables
{
	/// <summary>
	/// This class defines the user roles table.
	/// </summary>
	[Serializable]
	public class UserRoles : CoreInstanceTable, IUserRoles 
	{
	//============================================================================================================================================
	//== Columns

		// Column names and numbers
		public const int colUser = 0;
		/// <summary>
		/// Column numbers are positions in the columns array built by GetLayout, so reordering that
		/// array means renumbering these constants.
		/// </summary>
		public const int colLastModified = 1;
		public const int colDoc = 2;
		public const int colInstance = 3;

		//============================================================================================================================================
		//== Layout

		private static TableLayout _layout;

		/// <summary>
		/// Get the layout of this table.
		/// </summary>
		/// <returns></returns>
		[NotNull]
		public static TableLayout GetLayout()
		{
			// The layout is built once and shared by every UserRoles table. UpdateLayout changes a
			// column's case setting on this shared object for a while.
			if (_layout == null)
			{
				// Define columns
				Column[] columns = new Column[]
					{
						new Column("user_code", Column.DataTypeEnum.String, false, 256, 0, false, true, null, StringCaseEnum.Upper), // 0
						new Column("last_modified", Column.DataTypeEnum.DateTime, true, 0, 0), // 1
						Column.XactDocColumn("doc", true, 1048576), // 2
						new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0)
					};

				// Define indexes
				Index[] indexes = new Index[]
					{
						new Index("i0", new Column[] {columns[colInstance], columns[colUser]}, true, true), // Primary index
						new Index("i1", new Column[] {columns[colInstance], columns[colLastModified]}, false, false) // For accessing by last modified
					};

				// Construct the layout
				_layout = new TableLayout("user_roles", columns, indexes);
			}
			return _layout;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="database"></param>
		/// <param name="tableOwner"></param>
		public UserRoles([CanBeNull] Database.Database database, [CanBeNull] string tableOwner, [CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables) // Uses default GetLayout
		{
		}

		/// <summary>
		/// Copy constructor for derived tables.
		/// </summary>
		/// <param name="table"></param>
		public UserRoles([NotNull] UserRoles table) : base(table)
		{
		}

		/// <summary>
		/// Construct a derived table.
		/// </summary>
		/// <returns></returns>
		public override ITable ConstructCopy()
		{
			// Copy constructor for derived tables. The copy uses the same static layout as the
			// source.
			return new UserRoles(this);
		}

		/// <summary>
		/// Get the instance column.
		/// </summary>
		public override int InstanceColumn { get { return colInstance;  } }

		//============================================================================================================================================
		//== User selection
		
		// The user of this object - could be null
		private string _user;

		/// <summary>
		/// Set the user for which to read the table.
		/// </summary>
		/// <param name="user">User. Could be null if no user filtering is required.</param>
		public void SetUser(string user)
		{
			// A null user turns off user filtering in GetFilterConditions. The user is only added
			// when the filter level includes all conditions.
			_user = user;
		}

		// IUserTable (as 241's copy has it): the list form of SetUser; callers pass one user, or
		// null for no user filter.
		public void SetUsers(List<string> users)
		{
			SetUser(users == null || users.Count == 0 ? null : users[0]);
		}

		public List<string> GetUsers()
		{
			return _user == null ? null : new List<string> { _user };
		}

		public bool FilterToUserDuringImport { get; set; }

		/// <summary>
		/// Get the filter conditions for the passed filter level.
		/// </summary>
		/// <param name="filterLevel"></param>
		/// <returns></returns>
		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions conds = base.GetFilterConditions(filterLevel);
			if (FilterIncludesAll(filterLevel)
			 && _user != null)
			{
				conds.And(new WhereCondition(colUser, _user));
			}
			return conds;
		}

		/// <summary>
		/// Get where conditions.
		/// </summary>
		/// <returns></returns>
		internal WhereConditions GetWhereConditions([CanBeNull] string user)
		{
			// This takes the user as a parameter and does not use the _user field. Passing null
			// gives every user in the current filter level.
			WhereConditions conds = base.GetFilterConditions(FilterLevel);
			if (user != null)
			{
				conds.And(new WhereCondition(colUser, user));
			}
			return conds;
		}

		internal static WhereConditions GetWhereConditions(int instance)
		{
			WhereConditions conds = new WhereConditions();
			// An instance of -1 adds no condition, so the result matches rows in every instance.
			if (instance != -1) // -1 means all instances
			{
				conds.And(new WhereCondition(UserRoles.colInstance, instance));
			}
			return conds;
		}

		private void FillRecordFromRow([NotNull] DataRow row, [NotNull] UserRolesRecord record)
		{
			record.User = GetColumnAsString(colUser, row);
			record.LastModified = GetColumnAsXDateTime(colLastModified, row);

			bool isNull;
			UserRolesDoc roles = new UserRolesDoc();
			// Roles is only set when the document was read. If the read fails, Roles keeps the
			// value given by the UserRolesRecord constructor.
			if (GetDecompressedDocFromRow(colDoc, row, roles, out isNull))
			{
				record.Roles = isNull ? null : roles;
			}
		}

		public bool Exists([CanBeNull] string code)
		{
			// A limit of 1 is passed to Count, so the query can stop at the first matching row.
			return Count(GetWhereConditions(code), 1) > 0;
		}

		/// <summary>
		/// A null code matches every user in the filter, and the first row returned is used. No
		/// order is given, so which row that is depends on the database.
		/// </summary>
		public bool Get([CanBeNull] string code, [NotNull] out UserRolesRecord record)
		{
			record = new Core.Interface.ITables.UserRolesRecord();
			bool rc = false;

			int [] cols = new int [] {colUser, colLastModified, colDoc};
			DataRowCollection rows;
			if (GetDataRows(cols, GetWhereConditions(code), null, out rows))
			{
				// An empty result returns false, but record is still a new, empty record and never
				// null.
				if (rows.Count > 0)
				{
					FillRecordFromRow(rows[0], record);
					rc = true;
				}
			}

			return rc;
		}

		public bool GetRecords(XWDateTime changedSince, out UserRolesRecord[] records)
		{
			records = null;
			bool rc = false;

			List<UserRolesRecord> items = new List<UserRolesRecord>();

			int [] cols = new int [] {colUser, colLastModified, colDoc};

			WhereConditions where = GetWhereConditions(null);
			// Only rows changed strictly after changedSince are returned (Gr). A null changedSince
			// returns all rows in the filter.
			if (changedSince != null)
			{
				where.And(new WhereCondition(UserRoles.colLastModified, WhereCondition.CompareTypeEnum.GreaterThan, XWDateTime.ToDb(changedSince)));
			}

			DataRowCollection rows;
			if (GetDataRows(cols, where, null, out rows))
			{
				foreach (DataRow row in rows)
				{
					UserRolesRecord item = new UserRolesRecord();
					FillRecordFromRow(row, item);
					items.Add(item);
				}

                // On success, records is never null, though it may be empty. When the read fails,
                // records stays null.
                records = items.ToArray();
				rc = true;
			}

			return rc;
		}

		public bool Add(UserRolesRecord record)
		{
			// Add and Update both stamp the current time here instead of using
			// record.LastModified, so a caller cannot set the value stored.
			XWDateTime now = new XWDateTime(true, SaveFormat.DateTime);

			byte[] bytes;
			// If compression fails, nothing is written and the call returns false.
			if (!CompressDoc(record.Roles, colDoc, out bytes))
			{
				return false;
			}

			// The row is always inserted under this table's current Instance, whatever instance
			// the record came from.
			ColumnValue[] values = new ColumnValue[]
				{
					new ColumnValue(colInstance, Instance),
					new ColumnValue(colUser, record.User),
					new ColumnValue(colLastModified, XWDateTime.ToDb(now)),
					new ColumnValue(colDoc, bytes)
				};
                            
			return Insert(values);
		}

		public bool Update([CanBeNull] string code, [NotNull] UserRolesRecord record)
		{
			XWDateTime now = new XWDateTime(true, SaveFormat.DateTime);

			byte[] bytes;
			if (!CompressDoc(record.Roles, colDoc, out bytes))
			{
				return false;
			}

			// The instance column is left out, so an update never moves a row to another instance.
			// The user code can still be renamed through record.User.
			ColumnValue[] values = new ColumnValue[]
				{
					new ColumnValue(colUser, record.User),
					new ColumnValue(colLastModified, XWDateTime.ToDb(now)),
					new ColumnValue(colDoc, bytes)
				};

            // A null code has no user condition, so every row in the filter is updated.
            int n = Update(values,
                           GetWhereConditions(code));

			return n > 0;
		}

		public bool Delete([CanBeNull] string code)
		{
			// A null code deletes every row in the current filter.
			int n = Delete(GetWhereConditions(code));

			return n > 0;
		}

		//============================================================================================================================================
		//== Item access

		[NotNull]
		private static int[] GetSelectionItemColumns()
		{
			// It's okay to send a larger object than the minimum required but you need to read in columns starting from the first
			return new int[]
						{
							colUser,
							colDoc
						};
		}

		/// <summary>
		/// Null rows are skipped, so the list may be shorter than rows.Count.
		/// </summary>
		[NotNull]
		private List<UserRolesRecord> RowsToItems([NotNull] DataRowCollection rows)
		{
			List<UserRolesRecord> items = new List<UserRolesRecord>();
			foreach (DataRow row in rows)
			{
				if (row != null)
				{
					UserRolesRecord item = new UserRolesRecord();
					FillItemFromRow(item, row);
					items.Add(item);
				}
			}

            return items;
		}
		
		[NotNull]
		public List<UserRolesRecord> GetSelectionItems()
		{
			// Get the required columns from the database
			DataRowCollection rows;
			// The search conditions are null here, so no condition is passed and the read is not
			// filtered by instance or user.
			if (!GetDataRows(GetSelectionItemColumns(), GetSearchWhereConditions(null), null, out rows)
			 || rows == null)
			{
				return new List<UserRolesRecord>();
			}

			// Convert them to an array
			return RowsToItems(rows);
		}

		[NotNull]
		public List<UserRolesRecord> GetPagedSelectionItems(int[] instances, UserRolesPagedQueryParams queryParams)
		{
			WhereConditions where = new WhereConditions();
			// An empty or null array adds no instance condition. A single instance goes through
			// GetWhereConditions(int), so an instance of -1 there also means all instances.
			if (instances != null && instances.Length > 1)
			{
				where.And(new WhereCondition(colInstance, WhereCondition.CompareTypeEnum.InList, instances));
			}
			else if (instances != null && instances.Length == 1)
			{
				where = GetWhereConditions(instances[0]);
			}
			return GetSelectionItems(where, queryParams);
        }

		[NotNull]
		public List<UserRolesRecord> GetSelectionItems(WhereConditions where, [CanBeNull] UserRolesPagedQueryParams queryParams)
		{
			// If a null query object was passed in just get all items unpaged
			if (queryParams == null)
			{
				return GetSelectionItems();
			}

			// Specific where
			if (where == null)
			{
				where = new WhereConditions();
			}

			// Conditions for the search
			WhereConditions searchConditions = GetSearchWhereConditions(queryParams);

			// Add it on to the main where
			if(searchConditions != null)
			{
				where.And(searchConditions);
			}
			
			// Handle ordering
			OrderBy[] orderBys = new OrderBy[]{new OrderBy(colUser, queryParams.Descending)};

			// Get the required number of rows
			DataRowCollection rows;
			// FirstRow and MaxRows limit only this read. TotalRows below counts with the same
			// where, giving the unpaged total for the pager.
			if (!GetDataRows(GetSelectionItemColumns(), where, orderBys, queryParams.FirstRow, queryParams.MaxRows, out rows)
				|| rows == null)
			{
				return new List<UserRolesRecord>();
			}

			// Get the total number we could have had if we hadn't limited to MaxRows
			queryParams.TotalRows = Count(where, -1);

			// Convert them to an array
			return RowsToItems(rows);
		}


		/// <summary>
		/// Only the user column can be searched. Every enum value maps to colUser.
		/// </summary>
		private static int GetColumnFromEnum(UserRolesColumnEnum col)
		{
			switch (col)
			{
				case UserRolesColumnEnum.Code: return colUser;
				default:               return colUser;
			}
		}

		/// <summary>
		/// Get an item from the passed row. The row must contain columns in the order defined by the item.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="row"></param>
		private void FillItemFromRow([NotNull] UserRolesRecord item, [NotNull] DataRow row)
		{
			item.User = GetColumnAsString(colUser, row);
			item.UserRolesBytes = GetColumnAsBlob(colDoc, row);
		}

		/// <summary>
		/// Returns null when there is nothing to search, so callers must check before combining.
		/// Search columns are joined with Or, then added to the main where with And by the caller.
		/// </summary>
		[CanBeNull]
		internal WhereConditions GetSearchWhereConditions([CanBeNull] UserRolesPagedQueryParams queryParams)
		{
			WhereConditions where = null;

			// Construct search where conditions if required
			if (queryParams != null
				&& !String.IsNullOrEmpty(queryParams.SearchString)
				&& queryParams.SearchCols != null
				&& queryParams.SearchCols.Length > 0)
			{
				where = new WhereConditions();
				// The search string is wrapped for a contains match. For example, "ab" becomes
				// "%ab%".
				string phrase = "%" + SQLLikePhrase(queryParams.SearchString) + "%";
				foreach (UserRolesColumnEnum col in queryParams.SearchCols)
				{
					where.Or(new WhereCondition(GetColumnFromEnum(col), WhereCondition.CompareTypeEnum.Like, phrase));
				}
			}

			return where;
		}

		
		/// <summary>
		/// This runs synchronously on the caller's thread. The callback gets null when Get finds
		/// nothing.
		/// </summary>
		public void GetUserRolesAsync(string code, Action<UserRolesRecord> onComplete)
		{
			if (onComplete == null)
			{
				return;
			}

			UserRolesRecord record;
			if( Get(code, out record ) == true)
			{		
				onComplete(record);
				return;
			}

			onComplete(null);
		}

		
		public void GetSelectionItemsAsync([CanBeNull] Action<ObservableCollection<UserRolesRecord>> onComplete)
		{
			List<UserRolesRecord> items = GetSelectionItems();
			if (onComplete != null)
			{
				onComplete(new ObservableCollection<UserRolesRecord>(items));
			}
		}

		
		public void GetPagedSelectionItemsAsync([CanBeNull] int[] instances, [CanBeNull] UserRolesPagedQueryParams queryParams, [NotNull] Action<ObservableCollection<UserRolesRecord>, UserRolesPagedQueryParams> onComplete)
		{
			List<UserRolesRecord> items = GetPagedSelectionItems(instances, queryParams);
			// onComplete is called without a null check, unlike the other Async methods.
			onComplete(new ObservableCollection<UserRolesRecord>(items), queryParams);
		}

		public void AddUpdateUserRolesAsync(string code, UserRolesRecord record, Action<bool> onComplete)
		{
			// Tries update first and falls back to insert when no row matched. This is two
			// separate calls, with no lock between them.
			if(Update(code, record) == true )
			{
				if (onComplete != null)
				{
					onComplete(true);
				}
				return;
			}
			bool ret = Add(record);
			
			if( onComplete != null )
				onComplete(ret);
		}

		public void DeleteListAsync(ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete  )
		{
			ObservableCollection<string> deletedItemId = new ObservableCollection<string>();
			// Codes are deleted one at a time. The callback gets only those where at least one row
			// was removed.
			foreach( string code in codes)
			{
				 if( Delete( code ) )
				 {
					deletedItemId.Add( code );
				 }
			}
			if (onComplete != null)
			{
				onComplete(deletedItemId);
			}
		}
				
		
		public void CheckExistsAsync([CanBeNull] string code, [CanBeNull] Action<bool> onComplete)
		{
			if (onComplete != null)
			{				
				onComplete(Exists(code));
			}
		}

		/// <summary>
		/// Update layout and data for the passed versions of the layout.
		/// Returns a reason if the function failed.
		/// </summary>
		/// <param name="layoutVersion"></param>
		/// <param name="updateLayout"></param>
		/// <param name="updateData"></param>
		/// <param name="reason"></param>
		/// <returns></returns>
		[CanBeNull]
		public virtual bool UpdateLayout(int layoutVersion, bool updateLayout, bool updateData, out string reason)
		{
			reason = null;

			switch (layoutVersion)
			{
				// Layout version 7 drops and recreates the table, so existing rows are not kept.
				case 7:
					if (updateLayout)
					{
						if (!Drop())
						{
							return false;
						}
						if (!Create())
						{
							return false;
						}
					}
					break;

				case 20:
					// Convert the user column to upper
					if(updateData)
					{
						// Case-forcing on the user column is turned off during the conversion.
						// Otherwise the lookup value would be forced to upper case and fail to
						// match rows that still hold lower-case codes.
						Column col = _layout.Columns[0];	// 0 = colUser
						StringCaseEnum oldStringCase = col.StringCase;
						col.SetStringCase(StringCaseEnum.Fixed);

						try
						{
							if (!UserToUpper(out reason))
							{
								return false;
							}
						}
						finally
						{
							// The column's case setting is restored even if the conversion throws,
							// because the layout object is shared.
							col.SetStringCase(oldStringCase);
						}
					}
					break;
			}

			return true;
		}

		/// <summary>
		/// Change user to upper case.
		/// </summary>
		/// <returns></returns>
		private bool UserToUpper([CanBeNull] out string reason)
		{
			// Ask for all data to be read, including ones with lower case in the user.
			ModifiedColumn upperCol = new ModifiedColumn(UserRoles.colUser, ModifiedColumn.ModifyFunctionEnum.Upper, null, null);
			// Selects only rows where user differs from UPPER(user), so running this again finds
			// nothing to change.
			WhereConditions where = new WhereConditions(new WhereCondition(UserRoles.colUser, WhereCondition.CompareTypeEnum.NotEqual, upperCol));

			// Read it out
			DataRowCollection rows;
			if (!GetDataRows(_layout.PrimaryIndexColumns(), where, null, out rows) || rows == null)
			{
				reason = RS.COULD_NOT_GET_TYPE_CODE(GetName(NameStyleEnum.Display), "<all>");
				return false;
			}

			// Make list for any columns that could not be converted
			List<string> errors = new List<string>();
            
			// Handle results
			foreach (DataRow row in rows)
			{
				if (row != null)
				{
					// Get the current code - to ensure we hit the info in the database
					int instance = GetColumnAsInteger(UserRoles.colInstance, row);
					string user = GetColumnAsString(UserRoles.colUser, row);

					WhereConditions where1 = new WhereConditions(new WhereCondition(UserRoles.colInstance, instance));
					where1.And(new WhereCondition(UserRoles.colUser, user));

					ColumnValue[] values = new ColumnValue[1];
					values[0] = new ColumnValue(UserRoles.colUser, user.ToUpper());
					// Each row is updated by its exact instance and user. Any count other than 1
					// is collected as an error, for example when the upper-case code already
					// exists in that instance.
					if (Update(values, where1) != 1)
					{
						// List any errors
						errors.Add(RS.COULD_NOT_MODIFY_TYPE_CODE(GetName(NameStyleEnum.Display), String.Format("{0}|{1}", instance, user)));
					}
				}
			}

			// Handle return
			if (errors.Count > 0)
			{
				// All failures are joined with newlines into a single reason after trying every
				// row.
				reason = String.Join("\n", errors.ToArray());
				return false;
			}

			reason = null;
			return true;
		}

		public bool ChangeUserCode([CanBeNull] string oldUserCode, string newUserCode)
		{
			ColumnValue[] values = new ColumnValue[]
                {
					new ColumnValue(UserRoles.colUser, newUserCode),
                    
                };

			int n = Update(values,
						   GetWhereConditions(oldUserCode));
            
			// Zero rows changed still counts as success, so this returns false only on a negative
			// count. A null oldUserCode renames every row in the filter.
			return (n >= 0);
		}
	}
}
