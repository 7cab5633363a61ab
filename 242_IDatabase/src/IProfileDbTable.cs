using Core.Sys.NoRes;


namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface that all instance tables with profile fields must implement -- any
/// common profile field gets the property here.
/// </summary>
public interface
   IProfileDbTable
      : IBaseProfileTable
{
/// <summary>
/// Return the number of the column we have for the profile
/// </summary>
int
   ProfileColumn
{ get; }
} // IProfileDbTable
}
