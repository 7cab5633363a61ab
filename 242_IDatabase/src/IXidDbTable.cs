using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface that all xid tables must implement -- any
/// common xid field gets the property here.
/// </summary>
public interface
   IXidDbTable
       : IXidTable, ITable
{
/// <summary>
/// Return the number of the column we have for the xid
/// </summary>
int
    XidColumn
{ get; }
} // IXidDbTable
}
