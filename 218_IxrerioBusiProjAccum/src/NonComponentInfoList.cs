/*
 * Holds non-component detail entries and merges an added entry into an existing one with the same
 * description, unit and unit cost, so no duplicate is appended.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;

namespace Ixrerio.Busi.ProjAccum
{
	public class NonComponentInfoList : List<NonComponentInfo>
	{
		#region public methods

		public void Add(string desc, string unit, double unitCost, double qty, string cat, string sel, double extAmt, bool isPwi)
		{
			NonComponentInfo info;

			// On a merge only quantity and amounts grow; the first entry's category and selector
			// stay.
			if (Get(desc, unit, unitCost, out info)) info.Add(qty, extAmt, isPwi);
			else Add(new NonComponentInfo(desc, qty, unit, unitCost, cat, sel, extAmt, isPwi));
		}

		public bool Get(string desc, string unit, double unitCost, out NonComponentInfo info)
		{
			// Matching uses static fields on NonComponentInfo, which are set just before the
			// search and read by IsSummable for each element.
			NonComponentInfo.SetFindMembers(desc, unit, unitCost);
			info = this.FirstOrDefault(NonComponentInfo.IsSummable);

			return info != null;
		}

		[NotNull]
		public static NonComponentInfoList operator +(NonComponentInfoList left, NonComponentInfoList right)
		{
			var newList = new NonComponentInfoList();

			// Null operands count as empty. The new list holds the same entry objects, so changing
			// one also changes it in its source list.
			if (left != null) newList.AddRange(left);
			if (right != null) newList.AddRange(right);

			return newList;
		}

		#endregion public methods
	}
}
