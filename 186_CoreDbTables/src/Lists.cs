/*
 * Maps the "lists" table, which holds coded entries (a code plus an optional description) grouped
 * by list type and instance, and offers lookup, add, update and delete over the currently selected
 * type. The selected type or types live in _types, and setting them through Type or Types also
 * rebuilds the set of codes that deletion refuses to remove. Reads go through GetSelectionItems,
 * which loads code and description rows once per type key and keeps them in a cache shared by
 * identity until ResetCache drops it. The add, update and delete methods require exactly one
 * selected type. The Async variants run the synchronous method and pass its result to a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

using Core.Interface.ITables;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Db.Database;

namespace Core.Db.Tables{
//Table name: Lists

[Serializable]
public class Lists: CoreInstanceTable, ILists
{
#region Columns

/// <summary>
/// Positions in the columns array built by GetLayout; they must match the order in which the
/// columns are declared there.
/// </summary>
private const int colInstance= 0;
private const int colType= 1;
private const int colCode= 2;
private const int colDesc= 3;

#endregion

#region Layout

/// <summary>
/// Maximum string lengths given to the type, code and description columns in GetLayout.
/// </summary>
internal const int dbLengthType= 16;
internal const int dbLengthCode= 64;
internal const int dbLengthDesc= 256;

/// <summary>
/// Selected list types; null means no type filter, and Type reports a value only when exactly one
/// is held.
/// </summary>
private ListsType[] _types;
/// <summary>
/// Codes that DeleteItem and DeleteItems refuse to remove, chosen by InitNonDeletable from the
/// single selected type; null when none apply.
/// </summary>
private string[] _nonDeletable;

/// <summary>
/// Built on the first GetLayout call and then reused by every instance.
/// </summary>
private static TableLayout _layout;

// GetLayout()

[NotNull]
public static TableLayout GetLayout()
{
if (_layout==null) 
   {
	Column[] columns= new Column[]
	{
              new Column("instance", Column.DataTypeEnum.Integer, false, 0, 0),
              new Column("type", Column.DataTypeEnum.String, false, dbLengthType, 0, false, true, null, StringCaseEnum.Fixed),
              new Column("code", Column.DataTypeEnum.String, false, dbLengthCode, 0),
	      new Column("description", Column.DataTypeEnum.String, true, dbLengthDesc, 0),
	};			     
	// Index over instance, type and code, so a code is identified within its list type and
	// instance.
	Index[] indexes= new Index[]
	{
	      new Index("i0", new Column[]{columns[colInstance], columns[colType], columns[colCode],}, true, true),
	};
	_layout= new TableLayout("lists", columns,  indexes);
   }
   return _layout;
}

#endregion

#region Construction

// Lists(database, tableOwner, coreTables)

public Lists([CanBeNull]Database.Database database, [CanBeNull]string tableOwner, [CanBeNull]CoreTables coreTables)
:base(GetLayout(), database,tableOwner, coreTables)
{
}

// Lists(peer)

public Lists([NotNull]Lists peer): 
base(peer)		// peer
{
// Clones the types array so that changing the copy's filter leaves the source unchanged;
// _nonDeletable is shared because this class only ever replaces that array and never edits it.
if (peer._types!=null) 
   {_types=new ListsType[peer._types.Length]; 
   peer._types.CopyTo(_types,0);
   }
_nonDeletable=peer._nonDeletable;
}

// ConstructCopy()

public override ITable ConstructCopy()
{
return new Lists(this);
}

public ILists ConstructFilteredCopy(ListsType type)
{
Lists r= new Lists(this);
// Setting Type after copying also recomputes the copy's protected codes.
r.Type = type;
return r;
}

#endregion

#region Properties

// InstanceColumn

public override int InstanceColumn
{
get {return colInstance;}
}

// Type

public ListsType Type
{
// With zero or several types selected this reports Unknown, which makes IsFilterSet false and
// blocks the single-type operations.
get {return _types==null || _types.Length!=1 ? ListsType.Unknown : _types[0];}
set
   {
   // Unknown clears the filter rather than storing a one-element Unknown array.
   _types= value==ListsType.Unknown ? null : new ListsType[1]{value};
   InitNonDeletable();
   }
}

// Types

public ListsType[] Types
{
get {return _types;}
set
   {
   _types= value;
   InitNonDeletable();
   }
}
 
// IdentitySelectionCache

private ListsCache IdentitySelectionCache
{
get
   {
   // Lowercased so that identities differing only in case share one cache entry.
   string identityKey= IdentityKey.ToLower(); 
   ListsCache cache;
   // The dictionary in CoreTables is shared across instances, so the lookup and the insert happen
   // under one lock and two threads cannot add the same key.
   lock (_syncRoot)
   	{
	if (!CoreTables.ListsCache.TryGetValue(identityKey, out cache))
      	   {
           cache = new ListsCache();
           CoreTables.ListsCache.Add(identityKey, cache);
      	   }
   	}	
   return cache;
   }
}

// GetCacheKey()

private string GetCacheKey(ListsType type)
{
// For Unknown the key describes the whole selection: no types gives "<null>", and two types give
// their two strings joined by a comma.
if (type==ListsType.Unknown)
   {
   if (_types==null) {return "<null>";}
   List<string> typesList = new List<string>();
   foreach (ListsType t in _types) {typesList.Add(ListsTypes.EnumToString(t));}
   return string.Join(",", typesList.ToArray());
   }
return ListsTypes.EnumToString(type);
}

// GetCacheSelectionSet()

private List<ListsSelectionItem> GetCacheSelectionSet(ListsType type)
{
string key= GetCacheKey(type);
return IdentitySelectionCache.TryGetValue(key, out List<ListsSelectionItem> typeSelectionSet) ? typeSelectionSet : null;
}

// ResetCache()

public override void ResetCache()
{
string identityKey= IdentityKey.ToLower(); 
lock (_syncRoot)
   	{
	// Drops every type key for this identity at once, so the next read reloads from the database.
	if (CoreTables.ListsCache.ContainsKey(identityKey)) {CoreTables.ListsCache.Remove(identityKey);}
   	}	
}

// InitNonDeletable()

private void InitNonDeletable()
{
_nonDeletable= null;
// Only a single selected AddressType or PhoneType yields protected codes; any other selection
// leaves none.
switch (Type)
	{
	case ListsType.AddressType: _nonDeletable= new string[]{"Billing", "Business", "Property", "Home"}; break;
	case ListsType.PhoneType:_nonDeletable= new string[]{"Business", "Home", "Fax", "Pager", "Cellular"}; break;
	}
}

// SetTypes()

public bool SetTypes([CanBeNull] IEnumerable<string> types)
{
return IDbUtils.StringsToTypes<ListsType>(types, ListsTypes.StringToEnum, ListsType.Unknown, out _types);
}

// GetFilterConditions()

[NotNull]
public override WhereConditions GetFilterConditions(FilterLevelEnum filterLevel)
{
// Adds the selected types on top of the base conditions, so GetWhereConditions limits the update,
// delete and description queries to those types.
WhereConditions r= base.GetFilterConditions(filterLevel);
AddTypesToWhere
	(
	filterLevel, colType, _types,
	ListsTypes.EnumToString,
	r
	);
return r;
}

// GetWhereConditions()

private WhereConditions GetWhereConditions(string code)
{
WhereConditions where= GetFilterConditions();
// A null code leaves only the type filter, which is how DeleteItems scopes a whole list.
if (code !=null) 
   {
   where.And(new WhereCondition(colCode, code));
   }
return where;
}

// IsFilterSet()

private bool IsFilterSet()
{
return Type!=ListsType.Unknown ? true : false;
}

// IsNonDeletable()

public bool IsNonDeletable(string code)
{
if (_nonDeletable!=null)
   {
   foreach (string s in _nonDeletable) 
      {
      // Exact, case-sensitive comparison, unlike the case-insensitive cache lookups.
      if (s==code) {return true;}
      }
   }
return false;
}

#endregion

#region Methods

//
// Async methods
//

// GetFilteredItemsAsync()

public void GetFilteredItemsAsync(ListsType type, Action<System.Collections.ObjectModel.ObservableCollection<string>> OnComplete)
{
// Works on a filtered copy, so this instance's own Type is left as it was.
List<string> itemsList= new List<string>(ConstructFilteredCopy(type).GetItems());
SysAction.RunAction(OnComplete, new System.Collections.ObjectModel.ObservableCollection<string>(itemsList));
}

// GetSelectionItemsAsync()

public void GetSelectionItemsAsync(ListsType type, Action<List<ListsSelectionItem>> OnComplete)
{
List<ListsSelectionItem> list= GetSelectionItems(type);
SysAction.RunAction(OnComplete, list);
}

// AddItemIfNotExistAsync()

public void AddItemIfNotExistAsync(ListsType type, string code, string desc, Action<ListsAddResults> OnComplete)
{
// Changes this instance's selected type, and the change stays in effect after the call.
Type= type;
if (ItemExists(code))
   {
   SysAction.RunAction(OnComplete, ListsAddResults.AlreadyExists);
   }
else
   {
   SysAction.RunAction(OnComplete, AddItem(code, desc) ? ListsAddResults.Success : ListsAddResults.AddError);
   }
}

// UpdateItemAsync()

public void UpdateItemAsync(ListsType type, string oldCode, string newCode, string newDesc, Action<bool> OnComplete)
{
Type= type;
SysAction.RunAction(OnComplete, UpdateItem(oldCode, newCode, newDesc));
}

// DeleteItemAsync()

public void DeleteItemAsync(ListsType type, string code, Action<bool> OnComplete)
{
Type= type;
SysAction.RunAction(OnComplete, DeleteItem(code));
}

// ConstructFilteredCopyAsync()

public void ConstructFilteredCopyAsync(ListsType type, Action<ILists> OnComplete)
{
SysAction.RunAction(OnComplete, ConstructFilteredCopy(type));
}

// AreNonDeleteableAsync()

public void AreNonDeleteableAsync(ListsType type, System.Collections.ObjectModel.ObservableCollection<string> codes, Action<System.Collections.ObjectModel.ObservableCollection<string>> onComplete)
{
// Collects the given codes that the selected type protects; the result is empty when no type or an
// unprotected type is selected.
System.Collections.ObjectModel.ObservableCollection<string> result = new System.Collections.ObjectModel.ObservableCollection<string>();
foreach (string code in codes) 
   {
   if (IsNonDeletable(code)) 
      {
      result.Add(code);
      }
   }
SysAction.RunAction(onComplete, result);
}


#endregion

#region Methods Execution

/// <summary>
/// _syncRoot guards the shared identity cache, and _syncRootIdentity serialises GetSelectionItems;
/// where the two nest, _syncRootIdentity is taken first.
/// </summary>
private static readonly object _syncRoot = new object();
private static readonly object _syncRootIdentity = new object();

// GetItems()

public string[] GetItems(ListsType type)
{
// Leaves the new type selected on this instance.
Type = type;
return GetItems();
}

public string[] GetItems()
{
if (!IsFilterSet()) {return null;}
try
	{
	// Passing Unknown makes GetSelectionItems use the instance's single selected type.
	List<ListsSelectionItem> set= GetSelectionItems(ListsType.Unknown);
	if (set!=null)
		{
		List<string> list= new List<string>();
		foreach (ListsSelectionItem i in set) {list.Add(i.Code);}
		return list.ToArray();
		}
	}
catch (XDbException)
	{
	}
// Reached when the read returns nothing or a database error was swallowed.
return null;	// nothing to return
}

// ItemExists()

public bool ItemExists(string code)
{
if (!IsFilterSet()) {return false;}
return ItemExists(Type, code);
}

public bool ItemExists(ListsType type, string code)
{
// Look in selection cache
List<ListsSelectionItem> typeSelectionSet= GetCacheSelectionSet(type);
// A cached list is treated as complete: if the code is not in it, false is returned without a
// query.
if (typeSelectionSet!=null)
   {
   // Search in cache
   foreach(ListsSelectionItem item in typeSelectionSet)
   	{
	if (String.Compare(item.Code, code, true)==0) {return true;}
   	}
   return false;
   }

// Ask DB
WhereConditions where= base.GetFilterConditions(FilterLevel);
// Builds on the base filter plus the explicit type rather than the selected types, so a type other
// than the current one can be checked.
if (type!=ListsType.Unknown) {where.And(new WhereCondition(colType, ListsTypes.EnumToString(type)));}
if (code!=null) 
   {where.And(new WhereCondition(colCode, code));}
return Count(where, 1)>0 ? true : false;
}

// AddItem()

public bool AddItem(string code)
{
return AddItem(code, "");
}

public bool AddItem(string code, string desc)
{
if (!IsFilterSet()) {return false;}
// Instance comes from the base table, so the new row belongs to this table's instance scope.
ColumnValue[] vals= new ColumnValue[]
	{
	new ColumnValue(colInstance, Instance),
	new ColumnValue(colType, ListsTypes.EnumToString(Type)),
	new ColumnValue(colCode, code),
	new ColumnValue(colDesc, desc),
	};
return Insert(vals);
}

// UpdateItem()

public bool UpdateItem(string oldCode, string newCode, string newDesc)
{
if (!IsFilterSet()) {return false;}
ColumnValue[] vals= new ColumnValue[]
	{
	new ColumnValue(colType, ListsTypes.EnumToString(Type)),
	new ColumnValue(colCode, newCode),
	new ColumnValue(colDesc, newDesc),
	};
// Success only when exactly one row matched oldCode within the selected type.
return Update(vals, GetWhereConditions(oldCode))==1;
}

// GetDescription()

public string GetDescription(string code)
{
// Look in selection cache
List<ListsSelectionItem> typeSelectionSet= GetCacheSelectionSet(ListsType.Unknown);
// Uses the cache entry for the current selection; on a miss the database is queried and the result
// is not cached.
if (typeSelectionSet!=null)
   {
   // Search in cache
   foreach(ListsSelectionItem item in typeSelectionSet)
   	{
	if (String.Compare(item.Code, code, true)==0) {return item.Desc;}
   	}
   return null;
   }

// Ask DB
string result= null;
int[] getCols= new int[]{colDesc};
DataRowCollection rows;
if (GetDataRows(getCols, GetWhereConditions(code), null, out rows)) 
   {
   if (rows.Count>0)
   	{
   	// When several rows match, the first returned row supplies the description.
   	result= GetColumnAsString(colDesc, rows[0]);
   	}
   }
return result;
}

// DeleteItem()

public bool DeleteItem(string code)
{
if (!IsFilterSet()) {return false;}
// Protected codes are refused before any delete is attempted.
if (IsNonDeletable(code)) {return false;}
WhereConditions where= GetWhereConditions(code);
return Delete(where)==1 ? true : false;
}

// DeleteItems()

public bool DeleteItems(string[] codes)
{
if (!IsFilterSet()) {return false;}
WhereConditions where= GetWhereConditions(null);
where.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.NotInList, _nonDeletable));
// With codes given, success needs every listed code removed; for example, codes {"Home","Other"}
// under AddressType can delete at most "Other", so 1 differs from 2 and false is returned.
if (codes!=null) {where.And(new WhereCondition(colCode, WhereCondition.CompareTypeEnum.InList, codes));}
int deleted= Delete(where);
if (codes!=null)
	{
	return deleted==codes.Length;
	}
else
	{
	// With no codes given, success means only the protected rows remain; for example, after
	// deleting all AddressType entries the count must be 4.
	return Count(GetWhereConditions(null), -1)==(_nonDeletable==null ? 0 : _nonDeletable.Length);
	}
}

// RowToItem()

private ListsSelectionItem RowToItem(DataRow row)
{
ListsSelectionItem item= new ListsSelectionItem();
item.Code= GetColumnAsString(colCode, row);
item.Desc= GetColumnAsString(colDesc, row);
return item;
}

// GetSelectionItems()

public List<ListsSelectionItem> GetSelectionItems(ListsType type)
{	
// Serialises loading so that two callers do not both query the database and add the same key.
lock (_syncRootIdentity)
	{
	// Look in selection cache
	type= type==ListsType.Unknown ? Type : type;
	List<ListsSelectionItem> typeSelectionSet= GetCacheSelectionSet(type);
	if (typeSelectionSet==null)
	   {
	   // Ask DB
	   int[] getCols= new int[]{colCode, colDesc};	   
	   // Uses the base filter, so only an explicit or single selected type narrows the query; rows
	   // come back ordered by code.
	   WhereConditions where= base.GetFilterConditions(FilterLevel);
	   if (type!=ListsType.Unknown) {where.And(new WhereCondition(colType, ListsTypes.EnumToString(type)));}
	   OrderBy[] orderBy= new OrderBy[]{new OrderBy(colCode, false)};
	   DataRowCollection rows;
	   // A failed read returns null and caches nothing, so the next call tries again.
	   if (!GetDataRows(getCols, where, orderBy, out rows)) {return null;}
	   typeSelectionSet= new List<ListsSelectionItem>();
	   foreach (DataRow row in rows) {typeSelectionSet.Add(RowToItem(row));}
	   IdentitySelectionCache.Add(GetCacheKey(type), typeSelectionSet);
	   }
	// Returns the cached list itself, which later callers share.
	return typeSelectionSet;
	}	
}

#endregion
}

}
