/*
 * Looks up the numeric rule id for an inspection rule name in the cache given at construction.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys;

namespace Ixrerio.Busi.Inspections
{
  class IdHelper
  {
    #region Fields (1)

    private readonly Dictionary<string, InspectionRuleCache> _inspectionRulesCache;

    #endregion

    #region Constructors (1)

    public IdHelper(Dictionary<string, InspectionRuleCache> inspRulesCache)
    {
      #region Check Parameters

      // A null cache is rejected with ArgumentException.
      if (inspRulesCache == null)
      {
        throw new System.ArgumentException();
      }
      #endregion

      _inspectionRulesCache = inspRulesCache;
    } 

    #endregion

    internal Core.Sys.Result<int> GetId(string ruleName)
    {
      // A linear scan by key. A missing key, or a null cached value, both produce a failed Result.
      var rule = _inspectionRulesCache.FirstOrDefault(pair => pair.Key == ruleName).Value;

      return rule == null ? Result<int>.Fail() : rule.RuleId.ToResult();
    }
  }
}
