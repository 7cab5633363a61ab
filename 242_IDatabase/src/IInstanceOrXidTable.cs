namespace
   Core.Interface.IDatabase
{
/// <summary>
/// A synchronous table whose rows have an instance number and/or an xid. There is an xor
/// rule (special difference that means that exactly one is set and not both and not neither
/// determining whether we will get an instance or an xid). It may be null depending on
/// the table and the row. The parameters to get the best match could indicate a null
/// instance/xid to retrieve (based on the level), otherwise it is required that both
/// values be set (one non-null and one null, never both non-null).
/// </summary>
 public interface
     IInstanceOrXidTable <Filter, Key, SelectionItem, Data>
        : IInstanceTable, IBasicTable<Filter, Key, SelectionItem, Data>
   {
/// <summary>
/// Exists the peak value given a filter
/// </summary>
/// <param name="filter">The filter to use</param>
/// <param name="key">And out key containing the instance of xid that succeeds or null on fail</param>
/// <returns>True if the value exists, false otherwise or the key can't be set properly</returns>
bool
    BestMatchExists
       (
       Filter filter,
       out Key key
       );

 /// <summary>
 /// Get a record from an instanceOrXid table given a filter that will
 /// give us "the closest match". The filter may contain the instance or
 /// the xid.
 /// </summary>
 /// <typeparam name="Filter">The filter type</typeparam>
 /// <typeparam name="Data">The data type</typeparam>
 /// <param name="filter">The filter, contains values for instance and/or xid</param>
 /// <param name="data">The destination data or null if the data is not needed (will be null on fail too)</param>
 /// <returns>True if the peak value object, null if failure occurred, or an error occurred.</returns>
 bool
    GetBestMatch
       (
	    Filter filter,
		 out Data data
       );
   } // IInstanceOrXidTable
}
