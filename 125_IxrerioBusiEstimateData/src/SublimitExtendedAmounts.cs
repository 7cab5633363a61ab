/*
 * Maps each sublimit ID to its ExtendedPriceData in a sorted list. Add sums amounts filed under
 * the same sublimit, GetExtPriceData totals all or chosen sublimits, and the + and - operators
 * combine two maps key by key on a copy of the left operand.
 */
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
public class SublimitExtendedAmounts : SysSortedList<int, ExtendedPriceData>
{
	public SublimitExtendedAmounts()
	{ }

	public SublimitExtendedAmounts([NotNull]SublimitExtendedAmounts peer)
		: base(peer)
	{ }

	/// <summary>
	/// Adds the data to this object, organizing it by sublimit.
	/// </summary>
	public void Add(int sublimitID, [NotNull]ExtendedPriceData itemEPD)
	{
		ExtendedPriceData ep;
		// A repeated sublimit ID is summed into the existing amount instead of added again.
		if (this.TryGetValue(sublimitID, out ep))
			this[sublimitID] = ep + itemEPD;
		else
			base.Add(sublimitID, itemEPD);
	}

	/// <returns>Total of the specified sublimits, or of all sublimits if null</returns>
	[NotNull]
	public ExtendedPriceData GetExtPriceData([CanBeNull]IDRefList sublimitIDs)
	{
		if (sublimitIDs == null)
		{
			// One entry is returned as stored; an empty map yields the fresh empty seed from
			// Aggregate.
			if (this.Count == 1)
				return Values[0];
			else
			{
				var result = new ExtendedPriceData();
				return Values.Aggregate(result, (current, epd) => current + epd);
			}
		}

		var sum = new ExtendedPriceData();
		ExtendedPriceData value;
		// IDs not in this map are ignored, so an empty list gives an empty total.
		foreach (int sublimitID in sublimitIDs)
			if (this.TryGetValue(sublimitID, out value))
				sum += value;

		return sum;
	}

	#region Arithmetic operators

	internal static void Add([NotNull]SublimitExtendedAmounts left, [NotNull]SublimitExtendedAmounts right)
	{
		for (int i = 0; i < right.Count; ++i)
		{
			int sublimitID = right.Keys[i];

			ExtendedPriceData ep;
			if (!left.TryGetValue(sublimitID, out ep))
				ep = new ExtendedPriceData();

			// A sublimit only in right starts from empty, so it takes right's value.
			left[sublimitID] = ep + right[sublimitID];
		}
	}

	public static SublimitExtendedAmounts operator +([NotNull]SublimitExtendedAmounts left, [NotNull]SublimitExtendedAmounts right)
	{
		var result = new SublimitExtendedAmounts(left);
		Add(result, right);
		return result;
	}

	internal static void Subtract([NotNull]SublimitExtendedAmounts left, [NotNull]SublimitExtendedAmounts right)
	{
		for (int i = 0; i < right.Count; ++i)
		{
			int sublimitID = right.Keys[i];

			ExtendedPriceData ep;
			if (!left.TryGetValue(sublimitID, out ep))
				ep = new ExtendedPriceData();

			// If left lacks sublimit 4, the result for 4 is empty minus right[4].
			left[sublimitID] = ep - right[sublimitID];
		}
	}

	public static SublimitExtendedAmounts operator -([NotNull]SublimitExtendedAmounts left, [NotNull]SublimitExtendedAmounts right)
	{
		var result = new SublimitExtendedAmounts(left);
		Subtract(result, right);
		return result;
	}
	#endregion
}
}
