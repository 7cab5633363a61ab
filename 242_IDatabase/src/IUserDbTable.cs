using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface that all user tables must implement -- any
/// common user code field gets the property here.
/// </summary>
public interface
   IUserDbTable
       : IUserTable, ITable
{
/// <summary>
/// Return the number of the column we have for the user
/// </summary>
int
    UserColumn
{ get; }
} // IUserDbTable
}
