namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a filter with instance. This only has an instance
/// field. It is null if the instance is not important.
/// </summary>
public interface
   IInstanceFilter
    : ITableFilter
{
 /// <summary>
 /// A nullable int of the instance (may be null)
 /// </summary>
	int?
	   Instance
		  {get; }
} // IInstanceFilter
}
