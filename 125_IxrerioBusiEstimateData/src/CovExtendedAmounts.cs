/*
 * Keeps extended price amounts in two levels, as a sorted map from coverage ID to a
 * SublimitExtendedAmounts that maps each sublimit ID to its ExtendedPriceData. Add files an amount
 * under its coverage and sublimit, creating the coverage entry when needed. GetExtPriceData sums
 * either everything or chosen coverage and sublimit pairs by asking each coverage's sublimit map
 * for its total. The + and - operators copy the left operand and then combine it entry by entry
 * with the right one.
 */
using Core.Sys;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.Busi.EstimateData
{
public class CovExtendedAmounts : SysSortedList<int, SublimitExtendedAmounts>
{
	public CovExtendedAmounts()
	{ }

	public CovExtendedAmounts([NotNull]CovExtendedAmounts peer)
		: base(peer)
	{ }

	/// <summary>
	/// Adds the data to this object, organizing it by coverage and sublimit ID.
	/// </summary>
	public void Add(int covID, int sublimitID, [NotNull]ExtendedPriceData itemEPD)
	{
		SublimitExtendedAmounts sublimitAmounts;
		// The coverage entry is created first so the sublimit-level Add always has a target; that
		// Add sums repeated sublimit IDs.
		if (!this.TryGetValue(covID, out sublimitAmounts))
		{
			sublimitAmounts = new SublimitExtendedAmounts();
			this.Add(covID, sublimitAmounts);
		}

		sublimitAmounts.Add(sublimitID, itemEPD);
	}

	/// <returns>Extended price data info for the specified coverage, or null if it doesn't exist in the dictionary.</returns>
	[CanBeNull]
	public ExtendedPriceData GetExtPriceData(int covID)
	{
		// Any negative coverage ID asks for the total across all coverages.
		if (covID < 0)
			return this.GetExtPriceData(null);

		SublimitExtendedAmounts sl;
		// An unknown coverage gives null, while the collection overload gives an empty total.
		return TryGetValue(covID, out sl) ? sl.GetExtPriceData(null) : null;
	}

	/// <param name="coveragesAndSublimits">If specified, then only return the total of the specified coverage/sublimit pairs</param>
	/// <returns>Total of the specified coverage/sublimit pairs</returns>
	[NotNull]
	public ExtendedPriceData GetExtPriceData([CanBeNull]CoverageAndSublimitCollection coveragesAndSublimits)
	{
		if (coveragesAndSublimits == null)
		{
			// With one coverage its total is returned directly, without summing.
			if (this.Count == 1)
				return Values[0].GetExtPriceData(null);
			var epd = new ExtendedPriceData();
			for (int i = 0; i < Count; ++i)
				epd += Values[i].GetExtPriceData(null);
			return epd;
		}
		else
		{
			var epd = new ExtendedPriceData();
			SublimitExtendedAmounts sublimits;
			// Coverages missing here are skipped; each pair's sublimit list, or null for all,
			// limits what is summed, so {5:[1,2]} against sublimits 1 and 3 of coverage 5 counts
			// only 1.
			foreach (var kvp in coveragesAndSublimits)
				if (this.TryGetValue(kvp.Key, out sublimits))
					epd += sublimits.GetExtPriceData(kvp.Value);

			return epd;
		}
	}

	#region Arithmetic operators

	internal static void Add([NotNull]CovExtendedAmounts left, [NotNull]CovExtendedAmounts right)
	{
		for (int i = 0; i < right.Count; ++i)
		{
			int covID = right.Keys[i];
			SublimitExtendedAmounts sublimitAmts;
			if (!left.TryGetValue(covID, out sublimitAmts))
				sublimitAmts = new SublimitExtendedAmounts();

			// A coverage only in right starts from empty, so it ends up holding right's amounts;
			// coverages only in left are left alone.
			left[covID] = sublimitAmts + right[covID];
		}
	}

	public static CovExtendedAmounts operator +([NotNull]CovExtendedAmounts left, [NotNull]CovExtendedAmounts right)
	{
		// Add stores a new sum for each key rather than changing the nested amounts taken from
		// left.
		var result = new CovExtendedAmounts(left);
		Add(result, right);
		return result;
	}

	internal static void Subtract([NotNull]CovExtendedAmounts left, [NotNull]CovExtendedAmounts right)
	{
		for (int i = 0; i < right.Count; ++i)
		{
			int covID = right.Keys[i];
			SublimitExtendedAmounts sublimitAmts;
			if (!left.TryGetValue(covID, out sublimitAmts))
				sublimitAmts = new SublimitExtendedAmounts();

			// A coverage missing from left gives empty minus right, the negation of right's
			// amounts.
			left[covID] = sublimitAmts - right[covID];
		}
	}

	public static CovExtendedAmounts operator -([NotNull]CovExtendedAmounts left, [NotNull]CovExtendedAmounts right)
	{
		var result = new CovExtendedAmounts(left);
		Subtract(result, right);
		return result;
	}
	#endregion
}
}
