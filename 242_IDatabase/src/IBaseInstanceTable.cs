namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for a base instance-aware table. This is a table that
/// can have an occasional instance number associated with a row
/// instead of null/zero.
/// </summary>
public interface
   IBaseInstanceTable
        : ITable
{
/// <summary>
/// Get the base instance of the table
/// </summary>
int
   BaseInstance
{get;}
} // IBaseInstanceTable
}
