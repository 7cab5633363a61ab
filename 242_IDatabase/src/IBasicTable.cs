using System;
using System.Collections.Generic;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A common interface for a basic (internal) table. Each basic table has a filter,
/// a key, a selection item and some kind of data item.
/// </summary>
 public interface
     IBasicTable <Filter, Key, SelectionItem, Data>
	 {
 /// <summary>
 /// Get the count of records conforming to the filter
 /// </summary>
 /// <param name="filter">The filter to use</param>
 /// <param name="atMost">The most to return or null for all</param>
 /// <returns>The count of instances found</returns>
 int
    Count
       (
	    Filter filter,
		 int? atMost
		 );

 /// <summary>
 /// Get a record of data from the table given a key or no matching key
 /// </summary>
 /// <typeparam name="Key">The key type</typeparam>
 /// <typeparam name="Data">The type of data</typeparam>
 /// <param name="key">The key to retrieve</param>
 /// <param name="data">The destination data or null if the data is not needed (will be null on fail too)</param>
 /// <returns>True if the record exists, false otherwise</returns>
 bool
    Get
       (
	    Key key,
		 out Data data
		 );

 /// <summary>
 /// Get a list of record keys for a particular filter. Note that the filter must
 /// have no unique values at all (not the instance of the instanceOrXid)
 /// </summary>
 /// <param name="filter">The filter (should have no unique fields)</param>
 /// <returns>The list of keys</returns>
 List<Key>
    GetKeys
	   (
	   Filter filter
	   );

 /// <summary>
 /// Get a list of selection item records for a particular filter.
 /// </summary>
 /// <param name="filter">The filter of the records</param>
 /// <returns>The list of selection item records</returns>
 List <SelectionItem>
    GetSelectionItems
	   (
	   Filter filter
	   );

/// <summary>
/// Get a list of keys first followed by a list of data items. The key in position
/// for position i corresponds to the data in that position. Both lists are the same
/// size and each key has a corresponding data item.
/// </summary>
/// <param name="filter">The filter to select the records</param>
/// <returns>The list of data items</returns>
List<Data>
   GetDataItems
	  (
	  Filter filter
	  );

 /// <summary>
 /// Add a new record to the workbook/table
 /// </summary>
 /// <typeparam name="Data">The type of the data to add</typeparam>
 /// <param name="data">The data to set for the row</param>
 /// <returns>True if succesful false otherwise</returns>
 bool
    Add
       (
	    Data data
		 );

 /// <summary>
 /// Write a record for a key. The record must exist or this fails.
 /// </summary>
 /// <typeparam name="Key">The key type</typeparam>
 /// <typeparam name="Data">The type of the data to write</typeparam>
 /// <param name="key">The key to use</param>
 /// <param name="data">The data to update with</param>
 /// <returns>True if succesful false otherwise</returns>
bool
   Update
      (
      Key key,
      Data data
      );

 /// <summary>
 /// Set the data, writin either a new record or modify an existing record.
 /// </summary>
 /// <typeparam name="Key">The key type (must be IEquatable, normally a class)</typeparam>
 /// <typeparam name="Data">The type of data for this table</typeparam>
 /// <param name="exists">True if the row exists, false if we know it doesn't, null if doesn't know</param>
 /// <param name="key">The key for data/row to write</param>
 /// <param name="data">The data to write</param>
 /// <returns>True if successful, false otherwise</returns>
 bool
    AddOrUpdate
       (
       bool? exists,
       Key key,
       Data data
       );

 /// <summary>
 /// Delete a record by its key
 /// </summary>
 /// <typeparam name="Filter">The type of the filter object, which must have an instance,
 /// an instanceOrXid or neither (table with entire table wiped out)</typeparam>
 /// <param name="filter">The filter to select records to delete</param>
 /// <returns>True if the record was deleted, false if something failed</returns>
 bool
    Delete
       (
      Filter filter
      );
} // IBasicTable
}
