/*
 * Collects non-component lines and merges each new one into an existing line with the same
 * description, unit and unit cost.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalterel.Core.Project.Accumulation
{
	public class NonComponentInfoList : List<NonComponentInfo>
	{
		public void Add(string desc, string unit, double unitCost, double qty, string cat, string sel, double extAmt,  bool isPwi)
		{
			NonComponentInfo info;
			if (Get(desc, unit, unitCost, out info))
			{
				// On a merge, the first line's category and selector are kept, and the new cat and
				// sel are ignored.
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
			// The first matching line wins. It goes through the shared static find fields.
			info = this.FirstOrDefault(NonComponentInfo.IsSummable);
			return info != null;
		}

		public static NonComponentInfoList operator +(NonComponentInfoList left, NonComponentInfoList right)
		{
			// The result holds the same line objects as both operands and does no merging, so
			// equal lines can appear twice. A null operand counts as empty.
			var list = new NonComponentInfoList();
			if (left != null)
			{
				list.AddRange(left);
			}
			if (right != null)
			{
				list.AddRange(right);
			}
			return list;
		}
	}
}
