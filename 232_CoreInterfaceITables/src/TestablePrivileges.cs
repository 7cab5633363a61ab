using System.Collections.Generic;
using Core.Data;
using Core.Sys;

namespace Core.Interface.ITables
{
  /// <summary>
  /// Holds only the privileges switched on. A missing key means off, and IsSuper overrides every
  /// check.
  /// </summary>
  public class TestablePrivileges<T> where T : System.IComparable
  {
    public bool IsSuper;
    [NotNull] public readonly PrivilegesBase<T> PrivilegesBase;

    public TestablePrivileges([NotNull] PrivilegesBase<T> privilegesBase)
    {
      PrivilegesBase = privilegesBase;
      _privileges = new System.Collections.Generic.Dictionary<T, bool>(privilegesBase.PrivilegeList.Count);
    }

    /// <summary>
    /// Copy constructor: shares the PrivilegesBase but copies the on/off map.
    /// </summary>
    public TestablePrivileges([NotNull] TestablePrivileges<T> peer) : this(peer.PrivilegesBase)
    {
      IsSuper = peer.IsSuper;
      foreach (T privilege in peer._privileges.Keys)
        _privileges.Add(privilege, peer._privileges[privilege]);
    }

    /// <summary>
    /// Only adds privileges and never clears one; names that map to the unknown value are skipped.
    /// </summary>
    public void Merge(PrivilegesDoc doc)
    {
      if (doc == null)
        return;

      PrivilegeDoc privDoc;
      if (!doc.GetFirst(out privDoc))
        return;

      do
      {
        T privilege = PrivilegesBase.NameToPrivilege(privDoc.Name);
        if (!privilege.Equals(PrivilegesBase.PrivilegeList.UnknownValue))
        {
          if (_privileges.ContainsKey(privilege))
            _privileges[privilege] = true; // bit set!
          else
            _privileges.Add(privilege, true);
          // Add the on privileges to the dictionary!
        }
      } while (doc.GetNext(ref privDoc));
    }

    public List<T> GetPrivsThatAreOn()
    {
      var results = new List<T>();

      if (IsSuper)
      {
        // Super users "have" all privs, so put 'em all in the list!
        results.AddRange(PrivilegesBase.PrivilegeList.Keys);
      }
      else
      {
        // Add the on privileges to the list!
        foreach (var item in _privileges)
        {
          if (item.Value)
          {
            results.Add(item.Key);
          }
        }
      }

      return results; // list of T privs - those that are on!
    }

    public bool HasPriv([NotNull] T privilege)
    {
      // Supers have ALL privileges!
      if (IsSuper)
        return true;

      bool have;
      if (_privileges.TryGetValue(privilege, out have))
        return have;

      return false; // if we do not have it, we haven't got it, so therefore, no priv!
    }

    /// <summary>
    /// Two nulls count as equal. Otherwise a and b differ on IsSuper or on any key or value in the
    /// map, even when both are super.
    /// </summary>
    public static bool IsDifferent(TestablePrivileges<T> a, TestablePrivileges<T> b)
    {
      if (a == null)
      {
        return (b != null);
      }

      if (b == null)
      {
        return true;
      }

      if (a.IsSuper != b.IsSuper)
      {
        return true;
      }

      if (a._privileges.Count != b._privileges.Count)
      {
        return true;
      }

      foreach (var aPrivilege in a._privileges.Keys)
      {
        if (!b._privileges.ContainsKey(aPrivilege))
        {
          return true;
        }

        if (a._privileges[aPrivilege] != b._privileges[aPrivilege])
        {
          return true;
        }
      }

      return false;
    }

    private readonly Dictionary<T, bool> _privileges;
  }
}
