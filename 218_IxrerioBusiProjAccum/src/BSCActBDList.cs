/*
 * Keys activity breakdowns by an integer ID; adding under an ID already present passes the new
 * breakdown to the stored one's Add instead of throwing like Dictionary.Add.
 */
using System.Collections.Generic;
using Core.Sys;
using Core.Data;

using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.ProjAccum
{
  public class BSCActBDList : Dictionary<int, ActivityBreakdown>
  {
    public new void Add(int cmpID, [NotNull] ActivityBreakdown actBD)
    {
      ActivityBreakdown existing;
      if (!this.TryGetValue(cmpID, out existing))
      {
        base.Add(cmpID, actBD);
      }
      else
      {
        existing.Add(actBD);
      }
    }
  }
}
