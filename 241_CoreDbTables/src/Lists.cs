/*
 * Stores coded list entries, each with a description, in a "lists" table keyed uniquely by
 * instance, type and code, and serves them as selection items ordered by code. An optional set of
 * types, set through SetTypes, narrows both the filter conditions and the default type used for
 * lookups. Selection lists are read from the database on first request and kept in a per-identity
 * cache held in CoreTables.ListsCache, with one entry per type key. ResetCache drops that
 * identity's whole cache so the next lookup re-reads the rows.
 */
using System;
using System.Collections.Generic;
using Core.Db.Database;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Core.Db.Tables
{
	[Serializable]
	public class Lists : CoreInstanceTable, ILists
	{
		/// <summary>
		/// These indexes are positions in the columns array built in GetLayout, so they must stay
		/// in step with that order.
		/// </summary>
		private const int ColInstance = 0;
		private const int ColType = 1;
		private const int ColCode = 2;
		private const int ColDesc = 3;

		/// <summary>
		/// Null means no type filter has been set; the copy constructor gives each copy its own
		/// array.
		/// </summary>
		private ListsType[] _types;
		private string[] _nonDeletable;
		private static TableLayout _layout;

		public Lists([CanBeNull] Database.Database database, [CanBeNull] string tableOwner,
			[CanBeNull] CoreTables coreTables)
			: base(GetLayout(), database, tableOwner, coreTables)
		{
		}

		public Lists([NotNull] Lists peer)
			: base(peer)
		{
			if (peer._types != null)
			{
				_types = new ListsType[peer._types.Length];
				peer._types.CopyTo(_types, 0);
			}
			// Unlike _types, this array is shared by reference between the peer and the copy.
			_nonDeletable = peer._nonDeletable;
		}

		public override ITable ConstructCopy()
		{
			return new Lists(this);
		}

		[NotNull]
		public static TableLayout GetLayout()
		{
			// The layout is built on the first call and reused by every later instance through the
			// static field.
			if (_layout == null)
			{
				var columns = new[]
				{
					new Column("instance", Column.DataTypeEnum.Int, false, 0, 0, false, true, null, "", false), 
					new Column("type", Column.DataTypeEnum.String, false, 16, 0, false, true, null, StringCaseEnum.Lower, true), 
					new Column("code", Column.DataTypeEnum.String, false, 64, 0), 
					new Column("description", Column.DataTypeEnum.String, true, 256, 0), 
					Column.LastUpdatedColumn("last_updated")
				};
				// columns[2] is the code column, so the unique index spans instance, type and
				// code.
				var indexColumns = new[] {columns[ColInstance], columns[ColType], columns[2]};
				var indexes = new[] {new Index("i0", indexColumns, true, true)};
				_layout = new TableLayout("lists", columns, indexes);
			}
			return _layout;
		}

		public override int InstanceColumn => ColInstance;
		public int TypeColumn => ColType;

		/// <summary>
		/// A type is returned only when exactly one is configured; with none or several configured
		/// the result is NoneSpecified.
		/// </summary>
		public ListsType Type => _types == null || _types.Length != 1 ? ListsType.NoneSpecified : _types[0];

		private ListsCache IdentitySelectionCache
		{
			get
			{
				// Lowercasing the key means identity keys that differ only in case share one
				// cache.
				var key = IdentityKey.ToLower();
				lock (CoreTables.ListsCache)
				{
					if (!CoreTables.ListsCache.TryGetValue(key, out var cache))
					{
						cache = new ListsCache();
						CoreTables.ListsCache.Add(key, cache);
					}
					return cache;
				}
			}
		}

		/// <summary>
		/// For NoneSpecified the key is built from the configured types, so two types whose strings
		/// are "x" and "y" give "x,y", and no types gives "&lt;null&gt;"; different type filters
		/// therefore never share a cache entry.
		/// </summary>
		private string GetCacheKey(ListsType type)
		{
			if (type == ListsType.NoneSpecified)
			{
				if (_types == null)
					return "<null>";
				var s = new List<string>();
				foreach (var t in _types)
					s.Add(ListsTypes.EnumToString(t));
				return string.Join(",", s.ToArray());
			}
			return ListsTypes.EnumToString(type);
		}

		private List<ListsSelectionItem> GetCacheSelectionSet(ListsType type,
			Func<string, List<ListsSelectionItem>> func = null)
		{
			var key = GetCacheKey(type);
			var cache = IdentitySelectionCache;
			// Holding the lock across the lookup, the read and the add keeps the check and the
			// fill together, so func runs while the lock is held.
			lock (cache)
			{
				if (cache.TryGetValue(key, out var item))
					return item;
				item = null;
				if (func != null)
				{
					item = func(key);
					// A null result from a failed read is not stored, so a later call tries the
					// read again.
					if (item != null)
						cache.Add(key, item);
				}
				return item;
			}
		}

		public override void ResetCache()
		{
			// This removes the cache for every type key of this identity; the next
			// IdentitySelectionCache access creates a fresh empty one.
			var key = IdentityKey.ToLower();
			lock (CoreTables.ListsCache)
			{
				if (CoreTables.ListsCache.ContainsKey(key))
					CoreTables.ListsCache.Remove(key);
			}
		}

		public bool SetTypes([CanBeNull] IEnumerable<string> types)
		{
			return IDbUtils.StringsToTypes(types, ListsTypes.StringToEnum, ListsType.NoneSpecified, out _types);
		}

		public List<string> GetTypes()
		{
			return IDbUtils.TypesToStrings(_types, ListsTypes.EnumToString);
		}

		public bool FilterToTypeDuringImport { get; set; }

		[NotNull]
		public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
		{
			var conditions = base.GetFilterConditions(filterLevel);
			AddTypesToWhere(filterLevel, ColType, _types, ListsTypes.EnumToString, conditions);
			return conditions;
		}

		private ListsSelectionItem RowToItem(System.Data.DataRow row)
		{
			return new ListsSelectionItem
			{
				Code = GetColumnAsString(ColCode, row), 
				Desc = GetColumnAsString(ColDesc, row)
			};
		}

		public List<ListsSelectionItem> GetSelectionItems(ListsType type)
		{
			// A NoneSpecified argument falls back to Type, which is still NoneSpecified when zero
			// or several types are configured.
			var realType = type == ListsType.NoneSpecified ? Type : type;
			return GetCacheSelectionSet(realType,
				k =>
				{
					var columns = new[] {ColCode, ColDesc};
					// Only the base conditions are used here, so when realType is NoneSpecified
					// the query has no type restriction and reads rows of every type.
					var wheres = base.GetFilterConditions(FilterLevel);
					if (realType != ListsType.NoneSpecified)
						wheres.And(new WhereCondition(ColType, ListsTypes.EnumToString(realType)));
					var orderBys = new[] {new OrderBy(ColCode)};
					if (!GetDataRows(columns, wheres, orderBys, out var rows))
						return null;
					var list = new List<ListsSelectionItem>();
					foreach (System.Data.DataRow row in rows)
						list.Add(RowToItem(row));
					return list;
				});
		}

		public override bool UpdateLayout(int layoutVersion, bool updateLayout, List<string> descriptionsOnly,
			out string reason)
		{
			reason = null;
			switch (layoutVersion)
			{
				// For layout version 40 the type column is made not-null; when descriptionsOnly is
				// given, only the description is collected and the table is left unchanged.
				case 40: // change type to notnull
					if (updateLayout)
					{
						var colsToFix = new[] {ColType};
						if (descriptionsOnly != null)
							descriptionsOnly.Add(FixNotNullDescription(colsToFix));
						else if (!FixNotNull(colsToFix, out reason))
							return false;
					}
					break;
			}
			return true;
		}
	}

	[Serializable]
	public class ListsCache : Dictionary<string, List<ListsSelectionItem>>
	{
		public ListsCache()
		{
		}

		protected ListsCache(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
