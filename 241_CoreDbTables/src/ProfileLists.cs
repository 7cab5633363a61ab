/*
 * Maps the profile_lists table, whose rows are keyed by instance, xid, profile, type and code and
 * carry an optional description, onto the shared profile table base class. GetLayout builds the
 * column and index layout once and caches it, and the column order there is the numbering used by
 * DbColumn, the key and value column arrays and the row fill methods. A table object can be
 * narrowed to one or more list types through Type or SetTypes, and the item helpers take the
 * instance, profile and single Type from that state and write rows with xid 0. ProfileListFilter
 * values become WHERE conditions in GetWhereConditions, and the add, update and delete hooks pass
 * changes to Extensions when it is set. UpdateLayout applies the schema steps for layout versions
 * 40 and 53.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;


namespace Core.Db.Tables
{
	#region Description
	//    Description for table 'Profile Lists'
	//
	//    **List of Columns**
	//
	//    Name        Data Type    Nullable    Notes
	//    *instance    integer     no          
	//    *xid         bigint      no          
	//    *profile     char(200)   no          
	//    *type        char(16)    no
	//    *code        char(64)    no          
	//     description char(256)   yes         
	//     last_updated timestamp  no          
	//
	//    **Indexes**
	//
	//    Name   Columns                         Duplicates    Type
	//    *i0    instance,xid,profile,type,code  No            Unique
	//
	#endregion

	[Serializable]
	public class ProfileLists : CoreXidProfileTable, IProfileLists
	{
		/// <summary>
		/// Each value is the position of its column in the array built by GetLayout, not its place
		/// in the description above: xid is 6 because it is the last column in that array.
		/// </summary>
		private enum DbColumn
		{
			Instance = 0,
			Profile = 1,
			Type = 2,
			Code = 3,
			Description = 4,
			LastUpdated = 5,
			Xid = 6
		}

		private enum DbIndex
		{
			I0 = 0
		}

		/// <summary>
		/// Null means no type restriction. With exactly one element, Type returns it and the item
		/// helpers can run. With several elements, queries are limited to all of them, but Type
		/// reports NotSet.
		/// </summary>
		private ProfileListType[] _types = null;														// subfilter

		#region Layout, Constructors

		/// <summary>
		/// Static, so it is shared by every ProfileLists object, and setting Type on any of them
		/// resets it through InitNonDeletable.
		/// </summary>
		private static string[] _nonDeletable = null;

		private static TableLayout _layout = null;
		[NotNull]
		internal static TableLayout GetLayout()
		{
			// Built on the first call and cached for all later calls and instances.
			if (_layout == null)
			{
				// Profile values are stored lower case and type values upper case. The array order
				// must match DbColumn, because the index and the column numbers elsewhere look
				// columns up by those enum values.
				Column[] columns =
				{
					new Column(											// (0)
						"instance",
						Column.DataTypeEnum.Integer,
						false, 0, 0, false, true
					),
					new Column(                                         // (1)
						"profile",
						Column.DataTypeEnum.String,
						false, CoreTables.dbLengthProfile, 0,
						CoreTables.dbFixedProfileLength,
						true, null, StringCaseEnum.ForcedLower
					),
					new Column(                                         // (2)
						"type",
						Column.DataTypeEnum.String,
						false, 16, 0, false, true, null,
						StringCaseEnum.ForcedUpper,
						true
					),
					new Column(                                         // (3)
						"code",
						Column.DataTypeEnum.String,
						false, 64, 0, false, true
					),
					new Column(                                         // (4)
						"description",
						Column.DataTypeEnum.String,
						true, 256, 0, false, true
					),
					Column.LastUpdatedColumn("last_updated"),           // (5)
					new Column(                                         // (6)
						"xid",
						Column.DataTypeEnum.BigInt,
						false, 0, 0, false, true, 
						"0"
					)
				};

				// Unique index over the same five columns, in the same order, that GetKeyColumns
				// returns.
				Index[] indexes =
				{
					new Index(											// (0)
						"i0", new Column[]
						{
							columns[(int)DbColumn.Instance],
							columns[(int)DbColumn.Xid],
							columns[(int)DbColumn.Profile],
							columns[(int)DbColumn.Type],
							
							columns[(int)DbColumn.Code]
						}, true, true
					),
				};

				_layout = new TableLayout("profile_lists", columns, indexes);
			}
			return _layout;
		}

		public ProfileLists([CanBeNull]Database.Database database, [CanBeNull]string tableOwner, [CanBeNull]CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
			SetExtensions();
		}

		public ProfileLists([NotNull]ProfileLists peer)
			: base(peer)
		{
			// Copies into a new array, so changing an element in one object's type list does not
			// change the other's.
			if (peer._types != null)
			{
				this._types = new ProfileListType[peer._types.Length];
				peer._types.CopyTo(this._types, 0);
			}
			SetExtensions();
		}

		[NotNull]
		public override ITable ConstructCopy()
		{
			return new ProfileLists(this);
		}

		[NotNull]
		public IProfileLists ConstructFilteredCopy(ProfileListType type)
		{
			// The copy keeps every other filter setting of this object, and only its type list is
			// replaced. Passing NotSet clears the type restriction on the copy.
			ProfileLists copy = new ProfileLists(this);
			copy.Type = type;
			return copy;
		}

		private void SetExtensions()
		{
			// The post-add, post-update and post-delete hooks call Extensions with ?., so when
			// this yields null those hooks do nothing.
			Extensions = CreateProfileListExtensions.RunFunc(null);
		}

		#endregion

		#region Properties

		public override int InstanceColumn { get { return (int)DbColumn.Instance; } }	// (0)
		public override int XidColumn { get { return (int)DbColumn.Xid; } }				// (6)
		public override int ProfileColumn { get { return (int)DbColumn.Profile; } }	// (1)
		public int TypeColumn { get { return (int)DbColumn.Type; } }					// (2)

		public override bool XidXorInstance { get { return true; } }

		public ProfileListType Type
		{
			get
			{
				// Example: a list of two types returns NotSet even though queries are still
				// limited to both types.
				return (_types == null || _types.Length != 1) ? ProfileListType.NotSet : _types[0];
			}
			set
			{
				// NotSet clears the restriction instead of storing a one-element NotSet list.
				_types = (value == ProfileListType.NotSet) ? null : new ProfileListType[] { value };
				InitNonDeletable();
			}
		}

		public IProfileListExtensions Extensions { get; private set; }

		private static Func<IProfileListExtensions> _createProfileListExtensions;

		public static Func<IProfileListExtensions> CreateProfileListExtensions { get { return _createProfileListExtensions; } }

		#endregion

		#region internal and private functions

		#region Filter Functions

		/// <summary>
		/// Returns false when the base filter is not set. Once it is set, it throws unless exactly
		/// one type is selected, so the item helpers that call it need Type set beforehand.
		/// </summary>
		private bool IsFilterSet()
		{
			if (!base.IsFilterSet())
			{
				return false;
			}

			if (Type == ProfileListType.NotSet)
			{
				throw new Exception("Should not call this until type has been set");
			}

			return true;
		}

		/// <summary>
		/// Strings are mapped through ProfileListTypes.StringToEnum with NotSet as the fallback
		/// value, and the result is written straight into _types by reference. The return value
		/// comes from that helper.
		/// </summary>
		public bool SetTypes([CanBeNull]IEnumerable<string> types)
		{
			return types.StringsToTypes<ProfileListType>(
				ProfileListTypes.StringToEnum, ProfileListType.NotSet, ref _types
				);
		}

		public List<string> GetTypes()
		{
			return _types.TypesToStrings(ProfileListTypes.EnumToString);
		}

		#endregion

		#region General Helpers

		public bool FilterToTypeDuringImport { get; set; }

		/// <summary>
		/// When the base class adds no xid condition, this adds xid = 0 and reports that a
		/// condition was added. When the base added one, it returns false.
		/// </summary>
		protected override bool AddXidToWhere(FilterLevelEnum filterLevel, WhereConditions where)
		{
			if (!base.AddXidToWhere(filterLevel, where))
			{
				where.And(new WhereCondition(XidColumn, 0));
				return true;
			}

			return false;
		}

		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			WhereConditions where = base.GetFilterConditions(filterLevel);

			// Adds the type list of this object, if any, to the conditions for the requested
			// filter level.
			AddTypesToWhere(filterLevel, TypeColumn, _types, ProfileListTypes.EnumToString, where);

			return where;
		}

		#endregion

		#region DB Manipulation

		private static void InitNonDeletable()
		{
			_nonDeletable = null;
		}

		/// <summary>
		/// Returns true only for an exact, case-sensitive match. While the list is null, every code
		/// counts as deletable.
		/// </summary>
		public bool IsNonDeletable([CanBeNull]string code)
		{
			if (_nonDeletable != null)
			{
				foreach (string non in _nonDeletable)
				{
					if (non == code)
					{
						return true;
					}
				}
			}
			return false;
		}

		[CanBeNull]
		private List<ProfileListType> TypeToList(ProfileListType type, bool nullIfUnknown)
		{
			// With nullIfUnknown false, NotSet still produces a one-element list, so the type is
			// tested against whatever string NotSet maps to. With true, NotSet drops the type
			// condition.
			if (type == ProfileListType.NotSet && nullIfUnknown)
			{
				return null;
			}

			List<ProfileListType> types = new List<ProfileListType>();
			types.Add(type);
			return types;
		}

		[CanBeNull]
		private List<string> CodeToList(string code)
		{
			// A null code gives a null list, which GetWhereConditions turns into no code condition
			// at all.
			if (code == null)
			{
				return null;
			}

			List<string> codes = new List<string>();
			codes.Add(code);
			return codes;
		}

		public bool ItemExists(ProfileListType type, [CanBeNull]string code)
		{
			// Tests xid 0 rows of the current instance and profile only. With atMost 1 the count
			// can stop after the first match.
			ProfileListFilter filter = new ProfileListFilter(
				Instance, 0, false, _profile, TypeToList(type, false), CodeToList(code)
				);
			return Count(filter, 1) > 0;
		}

		public bool AddItem([CanBeNull]string code, [CanBeNull]string desc)
		{
			if (!IsFilterSet()) return false;
			// Profile and type come from this object's filter state. The row is written with xid
			// 0.
			return AddItem(_profile, Type, code, desc);
		}

		public bool AddItem(string profile, ProfileListType type, string code, string desc)
		{
			ProfileListData data = new ProfileListData(
				new ProfileListSelectionItem(
					new ProfileListKey(Instance, 0, profile, type, code),
					desc
					)
				);
			return Add(data);
		}

		public bool UpdateItem([CanBeNull]string oldCode, [CanBeNull]string newCode, [CanBeNull]string newDesc)
		{
			if (!IsFilterSet()) return false;
			// Only the code and description can change: the old key and the new data share the
			// instance, xid 0, profile and type.
			ProfileListKey key = new ProfileListKey(Instance, 0, _profile, Type, oldCode);
			ProfileListData data = new ProfileListData(new ProfileListSelectionItem(
				new ProfileListKey(
					Instance, 0, _profile, Type, newCode), newDesc
					)
				);
			return Update(key, data);
		}

		[CanBeNull]
		public string GetDescription([CanBeNull]string profile, ProfileListType type, [CanBeNull]string code)
		{
			// A NotSet type leaves out the type condition, and a null profile leaves out the
			// profile condition. Either can match rows from several lists.
			ProfileListFilter filter = new ProfileListFilter(
				Instance, 0, false, profile, TypeToList(type, true), CodeToList(code)
				);
			List<ProfileListSelectionItem> items = GetSelectionItems(filter);
			// Takes the description of the first item returned. Null when nothing matches or that
			// item has no description.
			string desc = (items != null && items.Count > 0) ? items[0]?.Desc : null;
			return desc;
		}

		public bool DeleteItem([CanBeNull]string code)
		{
			if (!IsFilterSet()) return false;
			// The non-deletable check is made only here. The overload below deletes without it.
			if (IsNonDeletable(code)) return false;
			return DeleteItem(_profile, Type, code);
		}

		public bool DeleteItem(string profile, ProfileListType type, string code)
		{
			// A null code matches every code for the profile and type.
			ProfileListFilter filter = new ProfileListFilter(
				Instance, 0, false, profile, TypeToList(type, false), CodeToList(code)
				);
			return Delete(filter);
		}

		[NotNull]
		private ProfileListsSelectionItem ProfileListSelectionItemToProfileListsSelectionItem(
			[NotNull]ProfileListSelectionItem selItem
			)
		{
			// Keeps only code and description, dropping the key fields that
			// ProfileListSelectionItem carries.
			return new ProfileListsSelectionItem()
			{
				Code = selItem.Code,
				Desc = selItem.Desc
			};
		}

		[CanBeNull]
		public List<ProfileListsSelectionItem> GetSelectionItems(ProfileListType type)
		{
			return GetSelectionItems(_profile, type, false);
		}

		[CanBeNull]
		public List<ProfileListsSelectionItem> GetSelectionItems([CanBeNull]string profile, ProfileListType type, bool distinct)
		{
			List<ProfileListType> types =
				(type == ProfileListType.NotSet) ? _types?.ToList() : TypeToList(type, false);
			ProfileListFilter filter = new ProfileListFilter(Instance, 0, false, profile, types, null);
			List<ProfileListSelectionItem> items = GetSelectionItems(filter);
			// A null result from the query is passed on as null, not as an empty list.
			if (items == null) return null;
			List<ProfileListsSelectionItem> selItems = new List<ProfileListsSelectionItem>();
			selItems.AddRange(
				items.Select(ProfileListSelectionItemToProfileListsSelectionItem)
				);
			return selItems;
		}

		#endregion

		#endregion

		#region Async Functions

		public void GetSelectionItemsAsync(
			ProfileListType type,
			[NotNull]Action<IEnumerable<ProfileListsSelectionItem>> onComplete
			)
		{
			// Runs the query synchronously on the calling thread and then hands the result to the
			// callback. Nothing runs when the callback is null.
			if (onComplete == null) return;
			onComplete.RunAction(GetSelectionItems(type));
		}

		public void ItemExistsAsync([CanBeNull]string code, ProfileListType type, [NotNull]Action<bool> onComplete)
		{
			if (onComplete == null) return;
			onComplete.RunAction(ItemExists(type, code));
		}

		public void AddItemAsync([CanBeNull]string code, [CanBeNull]string desc, ProfileListType profileType, [NotNull]Action<bool> onComplete)
		{
			// Uses the same filter state as the synchronous AddItem, so it returns false when no
			// single Type is set.
			bool rc = AddItem(code, desc);
			onComplete.RunAction(rc);
		}

		public void UpdateItemAsync([CanBeNull]string oldCode, [CanBeNull]string newCode, [CanBeNull]string newDesc, ProfileListType profileType, [NotNull]Action<bool> onComplete)
		{
			bool rc = UpdateItem(oldCode, newCode, newDesc);
			onComplete.RunAction(rc);
		}

		#endregion

		#region Layout Functions

		public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason)
		{
			return UpdateLayout(layoutVersion, updateLayout, descriptionsOnly, out reason, null);
		}
		internal bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly, out string reason, [CanBeNull] List<string> warnings)
		{
			// Each case applies the schema change for one layout version. When descriptionsOnly is
			// given, the change is only described in that list and the database is left alone.
			// Versions without a case change nothing.
			switch (layoutVersion)
			{
				// Version 40 applies a NOT NULL fix to the type column.
				case 40:
				{
					if (updateLayout)
					{
						int[] columns = { (int)DbColumn.Type };
						if (descriptionsOnly != null)
						{
							descriptionsOnly.Add(FixNotNullDescription(columns));
						}
						else if (!FixNotNull(columns, out reason))
						{
							// reason has been set by FixNotNull at this point.
							return false;
						}
					}
				}
					break;
				// Version 53 adds the xid column, recreates index i0 to include it, and creates
				// the audit trigger. The steps run in that order so the index is built after its
				// new column exists.
				case 53:
				{
					if (updateLayout)
					{
						int[] columns = { (int)DbColumn.Xid };
						int[] indexes = { (int)DbIndex.I0 };
						if (descriptionsOnly != null)
						{
							descriptionsOnly.Add(AddNewColumnsDescription(columns));
							descriptionsOnly.Add(CreateIndexesDescription(indexes, true));
							descriptionsOnly.Add(CoreTables.CreateAuditTriggerDescription(this));
						}
						else
						{
							if (!AddNewColumns(columns, out reason)) return false;
							if (!CreateIndexes(indexes, true, out reason)) return false;
							if (!CoreTables.CreateAuditTrigger(this, null, null, out reason)) return false;
						}
					}
				}
					break;
			}

			// Reached on success and for versions with nothing to do, so reason is always
			// assigned.
			reason = null;
			return true;
		}

		#endregion

		#region ITable Implmenetations

		protected override WhereConditions GetWhereConditions(ITableFilter filter)
		{
			// Filters of any other type give null instead of throwing.
			ProfileListFilter f = filter as ProfileListFilter;
			if (f == null) return null;

			WhereConditions where = new WhereConditions();

			// The instance and xid tests come first. Every other condition is joined to them with
			// And.
			AddInstanceAndXidToWhere(
				f.Instance, f.Xid, f.InstanceOrXid, where
				);

			// Codes null (-1) adds no code condition. An empty list (0) compares the code column
			// with null, which no row matches as the column is not nullable. One code gives an equality test, and two or
			// more give an IN list.
			switch (f.Codes?.Count ?? -1)
			{
				case -1:
					break;
				case 0:
					where.And(new WhereCondition((int)DbColumn.Code, (string)null));
					break;
				case 1:
					where.And(new WhereCondition((int)DbColumn.Code, f.Codes[0]));
					break;
				default:
					where.And(new WhereCondition((int)DbColumn.Code, WhereCondition.CompareTypeEnum.IN, f.Codes));
					break;
			}

			if (f.Types != null)
			{
				// Uses FilterAll for the filter's own type list, in contrast to
				// GetFilterConditions, which uses the caller's filter level for this object's type
				// list.
				AddTypesToWhere(FilterLevelEnum.FilterAll, TypeColumn, f.Types.ToArray(), ProfileListTypes.EnumToString, where);
			}

			// A null profile adds no condition, so rows for every profile can match.
			if (f.Profile != null)
			{
				where.And(new WhereCondition(ProfileColumn, f.Profile));
			}

			return where;
		}

		protected override ITableKey NewKey()
		{
			return new ProfileListKey();
		}

		protected override ITableSelectionItem NewSelectionItem()
		{
			return new ProfileListSelectionItem();
		}

		protected override ITableData NewData()
		{
			return new ProfileListData();
		}

		protected override int[] GetKeyColumns()
		{
			// Same order as the columns of index i0.
			int[] cols = new int[]
			{
				(int)DbColumn.Instance,
				(int)DbColumn.Xid,
				(int)DbColumn.Profile,
				(int)DbColumn.Type,
				(int)DbColumn.Code
			};
			return cols;
		}

		protected override int[] GetSelectionItemColumns()
		{
			// Key columns followed by description. GetDataColumns returns the same set, so data
			// and selection items read identical columns.
			List<int> cols = new List<int>(GetKeyColumns());
			cols.AddRange(new int[]
			{
				(int)DbColumn.Description
			});
			return cols.ToArray();
		}

		protected override int[] GetDataColumns()
		{
			return GetSelectionItemColumns();
		}

		protected override void FillKeyFromRow(ITableKey key, DataRow row)
		{
			(key as ProfileListKey).Instance =
				GetColumnAsInteger((int)DbColumn.Instance, row);
			(key as ProfileListKey).Xid =
				GetColumnAsLong((int)DbColumn.Xid, row);
			(key as ProfileListKey).Profile =
				GetColumnAsString((int)DbColumn.Profile, row);
			(key as ProfileListKey).Type =
				ProfileListTypes.StringToEnum(GetColumnAsString((int)DbColumn.Type, row));
			(key as ProfileListKey).Code =
				GetColumnAsString((int)DbColumn.Code, row);
		}

		protected override void FillItemFromRow(ITableSelectionItem item, DataRow row)
		{
			// A selection item is filled through FillKeyFromRow first, so key and description are
			// read from the same row.
			FillKeyFromRow(item, row);
			(item as ProfileListSelectionItem).Desc =
				GetColumnAsString((int)DbColumn.Description, row);
		}

		protected override void FillDataFromRow(ITableData data, DataRow row)
		{
			FillItemFromRow(data, row);
		}

		protected override Database.ColumnValue[] GetColumnValues(ITableData data)
		{
			ProfileListData d = data as ProfileListData;
			// Writes six of the seven columns. last_updated gets no value here.
			Database.ColumnValue[] vals =
			{
				new Database.ColumnValue((int)DbColumn.Instance, d.Instance),
				new Database.ColumnValue((int)DbColumn.Xid, d.Xid),
				new Database.ColumnValue((int)DbColumn.Profile, d.Profile),
				new Database.ColumnValue((int)DbColumn.Type, ProfileListTypes.EnumToString(d.Type)),
				new Database.ColumnValue((int)DbColumn.Code, d.Code),
				new Database.ColumnValue((int)DbColumn.Description, d.Desc)
			};
			return vals;
		}

		protected override Database.OrderBy[] GetSelectionOrderBy()
		{
			// Higher xid values come first. Rows with the same xid are then ordered by code, for
			// example xid 5 rows before xid 0 rows.
			return new Database.OrderBy[]
			{
				new Database.OrderBy((int)DbColumn.Xid, descending: true),
				new Database.OrderBy((int)DbColumn.Code)
			};
		}

		#endregion

		#region IProfile<type>s Implementations

		#region synchronous

		/// <summary>
		/// These typed wrappers cast to the base interfaces so the call reaches the shared base
		/// implementation.
		/// </summary>
		public int Count(ProfileListFilter filter, int? atMost)
		{
			return Count(filter as ITableFilter, atMost);
		}

		public bool Get(ProfileListKey key, out ProfileListData data)
		{
			return Get(key as ITableKey, out data);
		}

		public List<ProfileListKey> GetKeys(ProfileListFilter filter)
		{
			return GetKeys<ProfileListKey>(filter as ITableFilter);
		}

		public List<ProfileListSelectionItem> GetSelectionItems(ProfileListFilter filter)
		{
			return GetSelectionItems<ProfileListSelectionItem>(filter as ITableFilter);
		}
		
		public List<ProfileListData> GetDataItems(ProfileListFilter filter)
		{
			return GetDataItems<ProfileListData>(filter as ITableFilter);
		}

		public bool Add(ProfileListData data)
		{
			return Add(data as ITableData);
		}

		protected override bool PostAdd(ITableData data, object passThroughData)
		{
			ProfileListData d = data as ProfileListData;
			if (d != null)
			{
				// Passes the new code, profile and type, and only when the data is a
				// ProfileListData.
				Extensions?.OnAfterAdd(d.Code, d.Profile, d.Type);
			}

			return true;
		}

		protected override bool PostUpdate(ITableKey key, ITableData data, object passThroughData)
		{
			ProfileListKey k = key as ProfileListKey;
			ProfileListData d = data as ProfileListData;

			if (d != null && k != null)
			{
				// Passes the new code from the data and the old code from the key, so a rename can
				// be followed.
				Extensions?.OnAfterUpdate(d.Code, k.Code, d.Profile, d.Type);
			}

			return true;
		}

		protected override bool PreDelete(ITableFilter filter, out object passThroughData)
		{
			// Collects the keys of the rows about to be deleted before the delete runs, and hands
			// them on as passThroughData.
			passThroughData = GetKeys(
				filter as ProfileListFilter);
			return true;
		}

		protected override bool PostDelete(ITableFilter filter, object passThroughData)
		{
			ProfileListFilter f = filter as ProfileListFilter;
			if (f != null)
			{
				// The hook fires once, with the first code and the first type of the filter, and
				// only when both lists are non-empty. Deletes that use a null code list or no type
				// list fire no hook.
				if (f.Codes != null && f.Codes.Count > 0)
				{
					if (f.Types != null && f.Types.Count > 0)
					{
						Extensions?.OnAfterDelete(f.Codes[0], f.Profile, f.Types[0]);
					}
				}
			}
			return true;
		}

		public bool Update(ProfileListKey key, ProfileListData data)
		{
			return Update(key as ITableKey, data as ITableData);
		}

		public bool AddOrUpdate(bool? exists, ProfileListKey key, ProfileListData data)
		{
			return AddOrUpdate(exists, key as ITableKey, data as ITableData);
		}

		public bool Delete(ProfileListFilter filter)
		{
			return Delete(filter as ITableFilter);
		}

		#endregion

		#region asynchronous / onComplete

		public void CountAsync(
			ProfileListFilter filter, int? atMost, Action<int> onComplete
			)
		{
			CountAsync(filter as ITableFilter, atMost, onComplete);
		}

		public void GetAsync(ProfileListKey key, Action<bool, ProfileListData> onComplete)
		{
			GetAsync(key as ITableKey, onComplete);
		}

		public void GetSelectionItemsAsync(
			ProfileListFilter filter, Action<List<ProfileListSelectionItem>> onComplete)
		{
			GetSelectionItemsAsync(filter as ITableFilter, onComplete);
		}

		public void AddAsync(ProfileListData data, Action<bool> onComplete)
		{
			AddAsync(data as ITableData, onComplete);
		}

		public void UpdateAsync(ProfileListKey key, ProfileListData data, Action<bool> onComplete)
		{
			UpdateAsync(key as ITableKey, data as ITableData, onComplete);
		}

		public void AddOrUpdateAsync(
			bool? exists, ProfileListKey key, ProfileListData data, Action<bool> onComplete
			)
		{
			AddOrUpdateAsync(exists, key as ITableKey, data as ITableData, onComplete);
		}

		public void DeleteAsync(ProfileListFilter filter, Action<bool> onComplete)
		{
			DeleteAsync(filter as ITableFilter, onComplete);
		}

		public void DeleteListAsync(List<ProfileListKey> keys, Action<List<ProfileListKey>> onComplete)
		{
			base.DeleteListAsync(keys, onComplete);
		}
		#endregion

		#endregion

		#region IInstanceOrXidTable<ProfileListFilter, ProfileListKey, ProfileListSelectionItem, ProfileListData, bool?> Implementations

		#region synchronous

		/// <summary>
		/// These wrappers pass the typed filter to the generic base best-match methods with the
		/// ProfileListKey and ProfileListData types.
		/// </summary>
		public bool BestMatchExists(ProfileListFilter filter, out ProfileListKey key)
		{
			return BestMatchExists<ProfileListKey>(filter, out key);
		}

		public bool GetBestMatch(ProfileListFilter filter, out ProfileListData data)
		{
			return GetBestMatch<ProfileListKey, ProfileListData>(filter, out data);
		}

		#endregion

		#region asynchronous / onComplete

		public void BestMatchExistsAsync(
			ProfileListFilter filter, Action<bool, ProfileListKey> onComplete
			)
		{
			BestMatchExistsAsync<ProfileListKey>(filter as IInstanceOrXidFilter, onComplete);
		}

		public void GetBestMatchAsync(
			ProfileListFilter filter, Action<bool, ProfileListData> onComplete
			)
		{
			GetBestMatchAsync<ProfileListKey, ProfileListData>(filter as IInstanceOrXidFilter, onComplete);
		}

		public void GetListOfBestMatchesAsync(
			ProfileListFilter filter, Action<bool, List<ProfileListData>> onComplete
			)
		{
			GetListOfBestMatchesAsync<ProfileListKey, ProfileListData>(filter as IInstanceOrXidFilter, onComplete);
		}
		#endregion

		#endregion
	}
}
