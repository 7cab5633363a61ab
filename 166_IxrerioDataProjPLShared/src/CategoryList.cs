using System.Collections.Generic;
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
  {
  public class CategoryList : List<CategoryInfo>
    {
    public CategoryList()
      {
      }

    /// <summary>
    /// This is a deep copy: each item is cloned, and null entries are dropped rather than copied.
    /// </summary>
    public CategoryList([NotNull] CategoryList peer)
      {
      foreach (CategoryInfo ci in peer)
        {
        if (ci != null)
          {
          CategoryInfo newCi = new CategoryInfo (ci);
          Add(newCi);
          }
        }
      }

    /// <summary>
    /// This is a linear scan using ordinal string equality, and it returns false on an empty list.
    /// </summary>
    public bool Exists(string code)
      {
      foreach (CategoryInfo ci in this)
        {
        if (ci.Code == code)
          return true;
        }
      return false;
      }

    /// <summary>
    /// The list index of the nth entry (n counts from 1); false, with -1, when the list has no nth entry.
    /// </summary>
    public bool Get(int n, out int index)
      {
      index = n >= 1 && n <= Count ? n - 1 : -1;
      return index >= 0;
      }
    }
  }
