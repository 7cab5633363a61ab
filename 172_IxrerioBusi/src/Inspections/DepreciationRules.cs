/*
 * Static depreciation checks used by inspections. One decides, from a summary's depreciation type,
 * whether any depreciation was recorded. The other picks out depreciated items whose life
 * expectancy is 100 or more.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using DeprecType = Core.Data.Estimation.DeprecType;

namespace Ixrerio.Busi.Inspections
{
  class DepreciationRules
  {
    #region Methods (3)    

    // Public Methods (3)

    public static bool CheckDepreciated(ItemSummaryRefDoc sumRefDoc)
    {
      // For the Percent, Amount, Everdays and BonaFideFlat types, the Depreciation value must be
      // above zero. For Age, the Age value must be above zero. Any other type returns false.
      var depPercentOutsideXISelling = sumRefDoc.DepreciationType == DeprecType.Percent || sumRefDoc.DepreciationType == DeprecType.Amount || sumRefDoc.DepreciationType == DeprecType.Everdays || sumRefDoc.DepreciationType == DeprecType.BonaFideFlat;

      if (depPercentOutsideXISelling)
      {
        return Jalterel.Core.Calculations.SysMath.CompareDoubles(sumRefDoc.Depreciation, 0.0) > 0;
      }

      var depType = sumRefDoc.DepreciationType == DeprecType.Age;
      if (depType)
      {
        return Jalterel.Core.Calculations.SysMath.CompareDoubles(sumRefDoc.Age, 0) > 0;
      }
      return false;
    }

    /// <summary>
    /// An item is returned only if it is depreciated and also passes the life-expectancy test. An
    /// empty list gives an empty array.
    /// </summary>
    public static IEstItem[] GetZenteLixNonDepreciableOffenders(List<IEstItem> items)
    {
      return items
        .Where(item => item.IsDepreciated && CheckItemNonDepreciableForDranoVik(item))
        .ToArray();
    }

    public static bool CheckItemNonDepreciableForDranoVik(IEstItem item)
    {
      // The bound is inclusive, so a life expectancy of exactly 100 counts.
      return item.LifeExpectancy >= 100;
    }
    #endregion Methods
  }
}
