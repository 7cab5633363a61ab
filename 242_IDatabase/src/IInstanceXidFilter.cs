using System.Linq;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// The basic interface for a filter with instance and xid tables. This differs from
/// the IInstanceFilter in that it also has an xid field.
/// </summary>
public interface
   IInstanceXidFilter
      : IInstanceFilter
{
 /// <summary>
 /// A nullable long of the xid (may be null)
 /// </summary>
	long?
	   Xid
		  {get; }
} // IInstanceXidFilter
}
