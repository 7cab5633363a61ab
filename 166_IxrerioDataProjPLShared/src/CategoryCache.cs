/*
 * Sorted map from each LabelFilters key to its CategoryList.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjPLShared
  {
  public class CategoryCache : SysSortedList<LabelFilters, CategoryList>
    {
    public CategoryCache ()
      {
      }
    }
  }
