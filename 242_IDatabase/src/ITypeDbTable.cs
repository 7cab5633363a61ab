using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface that all typed tables must implement -- any
/// common type field gets the property here.
/// </summary>
public interface
   ITypeDbTable
       : ITypeTable, ITable
{
/// <summary>
/// Return the number of the column we have for the type in this table
/// </summary>
int
    TypeColumn
{ get; }
} // ITypeDbTable
}
