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
    }
  }
