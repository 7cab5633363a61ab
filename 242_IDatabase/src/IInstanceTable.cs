namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for the default table used in Xact Fusion applications. The
/// table is normally instance-aware and has a number of common properties
/// which are handled by this interface.
/// </summary>
public interface
      IInstanceTable
        : ITable
{
/// <summary>
/// Get the instance of the table
/// </summary>
int
   Instance
{get;}

/// <summary>
/// Construct an interface version of a table with a different instance. This
/// is useful for copying the table (used in dialogs for preloading export or
/// informing the user where the error actually occurred). The table is not actually
/// copied, just the structure is enough.
/// </summary>
/// <param name="instance">The instance for the copied table</param>
/// <returns>A new ITable just like this one but with a new instance</returns>
IInstanceTable
   ConstructICopy
      (
      int instance
      );
} // IInstanceTable
}
