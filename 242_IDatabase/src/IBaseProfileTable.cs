namespace
   Core.Interface.IDatabase
{
/// <summary>
/// An interface that all base instance tables with profile fields must implement -- any
/// common profile field gets the property here.
/// </summary>
public interface
   IBaseProfileTable
{
/// <summary>
/// Get the profile field
/// </summary>
string
   Profile
{get;}
} //  IBaseProfileTable
}
