using System.Collections.Generic;
using System.Linq;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a filter. The filter has a list of fields/values.
/// Some tables support only certain kinds of filter so to use them you should
/// use the InstanceFilter, InstanceUserFilter, etc.
/// </summary>
public interface
   ITableFilter
{
 /// <summary>
 /// Get unique filters from the current one. 
 /// </summary>
 /// <returns>The unique filters</returns>
	List <ITableFilter>
	   GetUniqueFilters
		  (
		  );
} // ITableFilter
}
