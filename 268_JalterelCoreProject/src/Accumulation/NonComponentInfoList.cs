/*
 * Keeps one accumulating entry per description, unit and unit cost, folding new quantity and
 * amount into a matching entry or appending a new one.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi.Transfer;

namespace Jalterel.Core.Project.Accumulation
{
    public class NonComponentInfoList : List<NonComponentInfo>
    {
        public void Add(string desc, string unit, double unitCost, double qty, string cat, string sel, double extAmt, bool isPwi)
        {
            NonComponentInfo info;
            if (Get(desc, unit, unitCost, out info))
            {
                // The cat and sel of a merged call are dropped; the first entry's values stay.
                info.Add(qty, extAmt, isPwi);
            }
            else
            {
                Add(new NonComponentInfo(desc, qty, unit, unitCost, cat, sel, extAmt, isPwi));
            }
        }

		public bool Get(string desc, string unit, double unitCost, out NonComponentInfo info)
        {
            NonComponentInfo.SetFindMembers(desc, unit, unitCost);
            // Linear scan returning the first match, driven by the static criteria set on the line
            // above.
            info = this.FirstOrDefault(NonComponentInfo.IsSummable);
            return info != null;
        }
    }
}
