using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface for a base instance-aware table. This is a table that
/// can have an occasional instance number associated with a row instead of the
/// commonly used null/zero.
/// </summary>
public interface
   IBaseInstanceDbTable
      : IBaseInstanceTable, ITable
{
/// <summary>
/// Return the number of the column we have for the instance
/// </summary>
int
   BaseInstanceColumn
{ get; }

/// <summary>
/// Change the base instance number for a row. This might normally fail on 
/// things that are significant like quote lines added, since a line could
/// not be deleted. Normally this is not a concern since everything is
/// NullInstance by default.
/// </summary>
/// <param name="oldValue">The previous base instance value</param>
/// <param name="newValue">The new base instance value</param>
/// <param name="reason">The reason it failed (user prompt)</param>
/// <returns>True if succeeds, false if it fails</returns>
bool
   ChangeBaseInstance
      (
      int oldValue,
      int newValue,
      out string reason
      );
} // IBaseInstanceDbTable
}
