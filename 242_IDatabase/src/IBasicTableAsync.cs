using System;
using System.Collections.Generic;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A common interface for a basic (internal) table with asynchronous members.
/// Each basic table has a filter, a key, a selection item and some kind of data item.
/// </summary>
 public interface
     IBasicTableAsync <Filter, Key, SelectionItem, Data>
        : IBasicTable<Filter, Key, SelectionItem, Data>
	 {
 /// <summary>
 /// Get the count of records conforming to the filter
 /// </summary>
 /// <param name="filter">The filter to use</param>
 /// <param name="atMost">The most to return or null for all</param>
 /// <param name="onComplete">Action to take on complete (gets int result)</param>
 /// <returns>The count of instances found</returns>
 void
    CountAsync
       (
	    Filter filter,
		 int? atMost,
		 Action <int> onComplete
		 );

 /// <summary>
 /// Get a record of data from the table given a key or no matching key
 /// </summary>
 /// <typeparam name="Key">The key type</typeparam>
 /// <typeparam name="Data">The type of data</typeparam>
 /// <param name="key">The key to retrieve</param>
 /// <param name="onComplete">Action to take on complete (gets bool and resulting data)</param>
 void
    GetAsync
       (
	    Key key,
		 Action <bool, Data> onComplete
		 );

 /// <summary>
 /// Get a list of selection item records for a particular filter.
 /// </summary>
 /// <param name="filter">The filter of the records</param>
 /// <param name="onComplete">Action to take on complete (gets selection item list)</param>
 /// <returns>The list of selection item records</returns>
 void
    GetSelectionItemsAsync
	   (
	   Filter filter,
		 Action <List <SelectionItem>> onComplete
		 );

 /// <summary>
 /// Add a new record to the workbook/table
 /// </summary>
 /// <typeparam name="Data">The type of the data to add</typeparam>
 /// <param name="data">The data to set for the row</param>
 /// <param name="onComplete">Action to take on complete (gets bool)</param>
 /// <returns>True if succesful false otherwise</returns>
 void
    AddAsync
       (
	    Data data,
		 Action <bool> onComplete
		 );

 /// <summary>
 /// Write a record for a key. The record must exist or this fails.
 /// </summary>
 /// <typeparam name="Key">The key type</typeparam>
 /// <typeparam name="Data">The type of the data to write</typeparam>
 /// <param name="key">The key to use</param>
 /// <param name="data">The data to update with</param>
 /// <param name="onComplete">Action to take on complete (gets bool)</param>
 /// <returns>True if succesful false otherwise</returns>
 void
    UpdateAsync
       (
	    Key key,
		 Data data,
		 Action <bool> onComplete
		 );

 /// <summary>
 /// Set the data, writin either a new record or modify an existing record.
 /// </summary>
 /// <typeparam name="Key">The key type (must be IEquatable, normally a class)</typeparam>
 /// <typeparam name="Data">The type of data for this table</typeparam>
 /// <param name="exists">True if the row exists, false if we know it doesn't, null if doesn't know</param>
 /// <param name="key">The key for data/row to write</param>
 /// <param name="data">The data to write</param>
 /// <param name="onComplete">Action to take on complete (gets bool)</param>
 /// <returns>True if successful, false otherwise</returns>
 void
    AddOrUpdateAsync
       (
       bool? exists,
       Key key,
       Data data,
		 Action <bool> onComplete
       );

 /// <summary>
 /// Delete a record by its key
 /// </summary>
 /// <typeparam name="Filter">The type of the filter object, which must have an instance,
 /// an instanceOrXid or neither (table with entire table wiped out)</typeparam>
 /// <param name="filter">The filter to select records to delete</param>
 /// <param name="onComplete">Action to take on complete (gets bool)</param>
 /// <returns>True if the record was deleted, false if something failed</returns>
 void
    DeleteAsync
       (
      Filter filter,
		 Action <bool> onComplete
      );

 /// <summary>
 /// Delete a list of records by their keys
 /// </summary>
 /// <param name="keys">The keys of the records to delete</param>
 /// <param name="onComplete">Action to take on complete (gets a list of keys)</param>
 void
    DeleteListAsync
       (
      List <Key> keys,
		 Action <List <Key>> onComplete
      );
} // IBasicTableAsync <Filter, Key, SelectionItem, Data>

 /// <summary>
 /// This interface joins the async basic table with best-match lookups for tables that follow the
 /// instance-XOR-xid rule. Each result comes through a callback and not as a return value.
 /// </summary>
 public interface
     IInstanceOrXidTableAsync <Filter, Key, SelectionItem, Data>
        : IInstanceOrXidTable <Filter, Key, SelectionItem, Data>, IBasicTableAsync <Filter, Key, SelectionItem, Data>
 {
 /// <summary>
 /// Exists the peak value given a filter
 /// </summary>
 /// <param name="filter">The filter to use</param>
 /// <param name="onComplete">Action to take on complete (gets bool and resulting key)</param>
 void
    BestMatchExistsAsync
       (
       Filter filter,
		 Action <bool, Key> onComplete
		 );

 /// <summary>
 /// Get a record from an instanceOrXid table given a filter that will
 /// give us "the closest match". The filter may contain the instance or
 /// the xid.
 /// </summary>
 /// <typeparam name="Filter">The filter type</typeparam>
 /// <typeparam name="Data">The data type</typeparam>
 /// <param name="filter">The filter, contains values for instance and/or xid</param>
 /// <param name="onComplete">Action to take on complete (gets bool and resulting data)</param>
 void
    GetBestMatchAsync
       (
	    Filter filter,
		 Action <bool, Data> onComplete
		 );

 /// <summary>
 /// Get a list of records that match a given filter. Result is sorted from "model to local".
 /// </summary>
 /// <param name="filter">The filter to use</param>
 /// <param name="onComplete">Action to take on complete (gets bool and resulting data list)</param>
 void
    GetListOfBestMatchesAsync
	   (
       Filter filter,
		 Action <bool, List<Data>> onComplete
	   );
 } // IInstanceOrXidTableAsync <Filter, Key, SelectionItem, Data>
}
