using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for an instance-aware database table.
/// </summary>
public interface
   IInstanceDbTable
      : IInstanceTable, ITable
{
/// <summary>
/// Return the number of the column we have for the instance
/// </summary>
int
   InstanceColumn
{ get; }

/// <summary>
/// Change the instance number for a row. This might normally fail on
/// things that are significant to a particular instance. For example,
/// changing the instance of a specification line containing dimensions
/// requires transporting the dimensions as well, and only if they are consistent
/// could this succeed. Additionally, we cannot change an instance whose attributes
/// table is the same as the row being changed, nor if any details or note lines
/// or other items that belong to a particular specification are affected.
/// Other tables like unit costs, etc. can be changed up until the usage of
/// import/export but how to avoid collisions with new records with in the
/// same instance is unknown as of yet.
/// </summary>
/// <param name="oldValue">The previous instance value</param>
/// <param name="newValue">The new instance value</param>
/// <param name="reason">The reason it failed (user prompt)</param>
/// <returns>True if succeeds, false if it fails</returns>
bool
   ChangeInstance
      (
      int oldValue,
      int newValue,
      out string reason
      );
} // IInstanceDbTable
}
