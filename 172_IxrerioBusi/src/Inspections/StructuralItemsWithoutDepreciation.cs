/*
 * An inspection rule that flags non-contents items without depreciation once the RCV total reaches
 * 2500. The violation carries those items and is set to the LinPad editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Inspections
{
  public class StructuralItemsWithoutDepreciation : ViolationCreatorBase
  {
    #region Fields (1)

    private const string RULE_NAME = "INSPECT_STRUCTURAL_ITEMS_WITHOUT_DEPRECIATION";

    #endregion Fields

    #region Constructors (1)

    public StructuralItemsWithoutDepreciation(Func<string, bool> shouldRun, IDictionary<string, InspectionRuleCache> rulesCache, [CanBeNull]Func<double> getRCVTotal, List<IEstItem> items)
    {
      #region Check Parameters

      if (shouldRun == null)
      {
        throw new ArgumentNullException();
      }
      // A null getter becomes one that returns 0. That is below the threshold, so the rule then
      // never fires.
      getRCVTotal = getRCVTotal ?? (() => 0);
      #endregion
      
      if (shouldRun(RULE_NAME) && RuleValidationFails(getRCVTotal, items))
      {
        // Where is lazy here. The items are collected by ToList inside MakeViolation.
        var offendingItems = items.Where(ItemShouldBeFlagged);
        Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache), offendingItems));
      }
    }

    #endregion Constructors

    #region Methods (3)

    // Private Methods (2)

    private bool ItemShouldBeFlagged(IEstItem item)
    {
      return !item.IsContents && !item.IsDepreciated;
    }

    private bool RuleValidationFails([NotNull]Func<double> getRCVTotal, List<IEstItem> items)
    {
      // The threshold is inclusive. An RCV total of exactly 2500.0 with one undepreciated
      // non-contents item fails the rule.
      return Jalterel.Core.Calculations.SysMath.CompareDoubles(getRCVTotal.Invoke(), 2500.0) >= 0 && items.Any(ItemShouldBeFlagged);
    }

    // Protected Methods (1)

    protected Violation MakeViolation(string ruleName, InspectionRuleCache cachedRule,
      IEnumerable<IEstItem> offendingItems)
    {
      // Builds the base violation first, then sets the editor and attaches the offending items to
      // it.
      var violation = base.MakeViolation(ruleName, cachedRule);
      violation.ViolationEditor = ViolationEditor.LinPad;
      violation.AddOffendingItems(offendingItems.ToList());
      return violation;
    }

    #endregion Methods
  }
}
