using Core.Data;

namespace Core.Interface.ITables
{
  /// <summary>
  ///   Class to contain a user' summary data. If the security master table is changed, then this code needs changing accordingly.
  /// </summary>
  public class SecurityMasterSelectionItem
  {
    public ApplicationEnum Application;

    public string Profile = string.Empty;

    /// <summary>
    /// Equal when Profile (ordinal, case-sensitive) and Application match; null is never equal.
    /// </summary>
    public bool Equals(SecurityMasterSelectionItem record)
    {
      if (record == null)
        return false;

      if (Profile != record.Profile)
        return false;

      if (Application != record.Application)
        return false;

      return true;
    }
  }
}
