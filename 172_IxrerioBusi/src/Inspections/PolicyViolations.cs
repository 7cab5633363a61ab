/*
 * Four contents inspection rules. Each is a ViolationCreatorBase subclass whose constructor does
 * all the work: if shouldRun approves its rule name and its check fails, it adds one violation
 * built from the cached rule, or a default, to Violations. The checks flag contents on a policy
 * that started at most 30 days ago, contents in a theft loss over 10,000, any item in a furniture
 * or appliance category, and theft losses where at least three quarters of the items are a year
 * old or less.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Inspections
{
  class ContentsNewPolicy : ViolationCreatorBase
  {
    #region Fields (3)
    private const string RULE_NAME = "INSPECT_CONTENTS_CLAIM_NEW_POLICY";
    #endregion Fields

    #region Constructors (1)

    public ContentsNewPolicy(Func<string, bool> shouldRun, IDictionary<string, InspectionRuleCache> rulesCache,           
      List<IEstItem> items, XWDateTime policyStartDate)
    {
      #region Check Parameters

      // Only shouldRun is checked up front. When it returns false, the && short-circuits and the
      // rule check never runs.
      if (shouldRun == null)
      {
        throw new ArgumentNullException();
      }
      #endregion

      if (shouldRun(RULE_NAME)
        && RuleValidationFails(items, policyStartDate))
      {
        Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
      }
    }

    #endregion Constructors

    #region Methods (3)

    // Private Methods (3)

    private bool RuleValidationFails(List<IEstItem> items, XWDateTime policyStartDate)
    {
      // check for contents and if their agreement is no more than 30 days old
      if (items.Any(item => item.IsContents))
      {
        // Days run from the policy start to the current local time. A start 30.0 days ago or less
        // fails the rule, and so does a future start, which gives negative days.
        var days = (DateTime.Now - policyStartDate.Date).TotalDays;
        return days <= 30;
      }
      return false;
    }
    #endregion Methods
  }

  class ContentsLargeTheft : ViolationCreatorBase
  {
    #region Fields (2)
    private const string RULE_NAME = "INSPECT_CONTENTS_THEFT_OVER_10K";
    #endregion Fields

    #region Constructors (1)

    public ContentsLargeTheft(Func<string, bool> shouldRun, IDictionary<string, InspectionRuleCache> rulesCache,           
      List<IEstItem> items, string tolCode, double grandTotal)
    {
      #region Check Parameters

      if (shouldRun == null)
      {
        throw new ArgumentNullException();
      }
      #endregion

      if (shouldRun(RULE_NAME) && RuleValidationFails(items, tolCode, grandTotal))
      {
        Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
      }
    }

    #endregion Constructors

    #region Methods (3)

    // Private Methods (3)

    private bool RuleValidationFails(List<IEstItem> items, string tolCode, double grandTotal)
    {
      // All three conditions must hold. The grand total must be strictly above 10000, so exactly
      // 10000 passes; "theft" in any case matches the prefix.
      return items.Any(item => item.IsContents)
        && tolCode.StartsWith("Theft", StringComparison.InvariantCultureIgnoreCase)
        && grandTotal.CompareDoubles(10000) > 0;
    }
    #endregion Methods
  }

  class ContentsFurnitureAppliance : ViolationCreatorBase
  {
    #region Fields (3)
    private const string RULE_NAME = "INSPECT_CONTENTS_WITH_FURNITURE_OR_APPLIANCES";
    
    /// <summary>
    /// Compared against the item's Cat after it is upper-cased, so lower-case codes also match.
    /// </summary>
    private static readonly List<string> TARGET_CATEGORIES = new List<string>() { "FRN", "APM", "APP", "APS" };

    #endregion Fields

    #region Constructors (1)

    public ContentsFurnitureAppliance(Func<string, bool> shouldRun,
      IDictionary<string, InspectionRuleCache> rulesCache, List<IEstItem> items)
    {
      #region Check Parameters

      if (shouldRun == null)
      {
        throw new ArgumentNullException();
      }
      #endregion

      if (shouldRun(RULE_NAME) && RuleValidationFails(items))
      {
        Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
      }
    }

    #endregion Constructors

    #region Methods (3)

    // Private Methods (3)

    private static bool RuleValidationFails(List<IEstItem> items)
    {
      return items.Any(IsFurnitureOrAppliance);
    }

    private static bool IsFurnitureOrAppliance(IEstItem item)
    {
      return TARGET_CATEGORIES.Contains(item.Cat.ToUpper());
    }
    #endregion Methods
  }

  class ContentsTheftNewItems : ViolationCreatorBase
  {
    #region Fields (2)
    private const string RULE_NAME = "INSPECT_THEFT_75_PERCENT_NEW_ITEMS";
    #endregion Fields

    #region Constructors (1)

    public ContentsTheftNewItems(Func<string, bool> shouldRun, IDictionary<string, InspectionRuleCache> rulesCache, List<IEstItem> items, string tolDesc)
    {
      #region Check Parameters

      if (shouldRun == null)
      {
        throw new ArgumentNullException();
      }
      #endregion

      if (shouldRun(RULE_NAME) && RuleValidationFails(items, tolDesc))
      {
        Violations.Add(MakeViolation(RULE_NAME, GetRuleFromCacheOrDefault(RULE_NAME, rulesCache)));
      }
    }

    #endregion Constructors

    #region Methods (3)

    // Private Methods (3)

    private static bool RuleValidationFails(List<IEstItem> items, string tolDesc)
    {
      // An empty item list passes. Otherwise, for example, 3 of 4 items aged 1.0 or less gives
      // 0.75, which meets the threshold and fails the rule.
      return items.Count > 0 
        && tolDesc.StartsWith("Theft", StringComparison.InvariantCultureIgnoreCase)
        && (CountItemsYoungerThanOneYear(items) / (double)items.Count).CompareDoubles(0.75) >= 0;
    }

    private static int CountItemsYoungerThanOneYear(List<IEstItem> items)
    {
      // An age of exactly 1.0 counts as younger than one year.
      return items.Where(item => item.Age.CompareDoubles(1.0) <= 0).Count();
    }
    #endregion Methods
  }
}
