using System;
using Core.Sys;

namespace Core.Data
{
  /// <summary>
  /// Name and display lookups all go through PrivilegeList, so a subclass only has to supply that
  /// list and the integer conversions.
  /// </summary>
  public abstract class PrivilegesBase<T> : IPrivileges<T>
    where T : IComparable
  {
    /// <summary>
    /// Returns the list of privileges for the product
    /// </summary>
    public abstract EnumDbUIList<T> PrivilegeList { get; }

    /// <summary>
    /// Gets the integer value of the privilege
    /// </summary>
    /// <param name="privilege">The privilege to get the integer value of</param>
    /// <returns>The privilege's integer value</returns>
    public abstract int PrivilegeToInt(T privilege);

    /// <summary>
    /// Gets the privilege value of the integer
    /// </summary>
    /// <param name="i">The integer to get the privilege value of</param>
    /// <returns>The privilege value</returns>
    public abstract T IntToPrivilege(int i);

    /// <summary>
    /// Gets the database field value attached to the privilege
    /// </summary>
    /// <param name="privilege">The privilege to get the database field value of</param>
    /// <returns>The database field value</returns>
    public string PrivilegeToName(T privilege)
    {
      return PrivilegeList.GetDbValue(privilege);
    }

    /// <summary>
    /// Gets the privilege value from the database field value
    /// </summary>
    /// <param name="name">The database field value</param>
    /// <returns>The privilege value</returns>
    public T NameToPrivilege(string name)
    {
      // Maps a stored name back to the enum; what an unknown name yields is decided by
      // EnumDbUIList.
      return PrivilegeList.GetEnumValue(name);
    }

    /// <summary>
    /// Gets the display name of the privilege
    /// </summary>
    /// <param name="privilege">The privilege to get the display name of</param>
    /// <returns>The display name</returns>
    public string PrivilegeToDisplayName(T privilege)
    {
      return PrivilegeList.GetDisplayText(privilege);
    }
  }
}
