using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation
{
    /// <summary>
    /// Keyed by component ID. A second breakdown for the same ID is merged into the first, so each
    /// ID keeps one running total.
    /// </summary>
    public class BSCActBDList : Dictionary<int, ActivityBreakdown>
    {
        public void Add(int cmpID, ActivityBreakdown actBD)
        {
            ActivityBreakdown linkedActBD;
            //See if there is another activity breakdown for linked 
            //local replacements and the wider replacement item
            if (!base.TryGetValue(cmpID, out linkedActBD))
            {
                // The first breakdown for an ID is stored as the caller's instance, not a copy, so
                // later merges change that object.
                base.Add(cmpID, actBD);
            }
            //If there is we add the new one to the existing one
            else
            {
                linkedActBD.Add(actBD);
            }
        }
    }
}
