/*
 * Builds, once and on first use, the list of work types that pairs each WorkTypeEnum value with a
 * display label and an RS resource entry.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using Core.Sys.NoRes;
using Ixrerio.Data.Res;
using R = Ixrerio.Data.Res.RS;
using System;
namespace Ixrerio.Data.ClaimDoc
{
  public static class ExpenseDocHelper {

    public static EnumDbUIList<WorkTypeEnum> WorkTypeList {
      get { return _workTypeList.Value; }
    }
    /// <summary>
    /// Lazy&lt;T&gt; in its default mode runs this factory at most once, even if several threads
    /// read WorkTypeList at the same time; the list is given the enum's default value, followed by
    /// four entries.
    /// </summary>
    static Lazy<EnumDbUIList<WorkTypeEnum>> _workTypeList = new Lazy<EnumDbUIList<WorkTypeEnum>>(
      () => new EnumDbUIList<WorkTypeEnum>(default(WorkTypeEnum)
        , new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.CostPlus, "CP - Cost Plus",
          R.CLMDOC_CP)
        , new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.FlatRate, "FR - Flat Rate",
          R.CLMDOC_FR)
        , new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.LimitedAssignment,
          "LA - Limited Assignment", R.CLMDOC_LA)
        , new EnumDbUI<WorkTypeEnum>(WorkTypeEnum.TimeAndExpenses,
          "TE - Time &amp; Expense", R.CLMDOC_TE)));
  }
}
