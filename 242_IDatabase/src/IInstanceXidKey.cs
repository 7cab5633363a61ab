namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a key with instance and xid fields. Must only define at most one of
/// the fields and the other one must be null.
/// </summary>
public interface
   IInstanceXidKey
      : IInstanceKey, ITableKey
{
/// <summary>
/// A long of the xid
/// </summary>
	long
	   Xid
		  {get; }
} // IInstanceXidKey
}
