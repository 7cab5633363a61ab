using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.EstimateData
{
/// <summary>
/// Collection of coverage IDs and sublimit IDs.
/// </summary>
public class CoverageAndSublimitCollection : Dictionary<int, IDRefList>
{
	/// <summary>
	/// Map of coverage ID to the sublimit IDs wanted; a null sublimit list means the coverage's
	/// full total.
	/// </summary>
	public CoverageAndSublimitCollection()
	: base()
	{ }

	public CoverageAndSublimitCollection(int capacity)
	: base(capacity)
	{ }

	public IEnumerable<int> CoverageIDs
	{
		get { return this.Keys; }
	}

	/// <summary>
	/// Clear any existing items and add the specified coverage/sublimit pair to this object.
	/// </summary>
	/// <param name="covID">Coverage ID for which to get accumulation info</param>
	/// <param name="sublimits">If null, then the total for the coverage is used</param>
	public void ClearThenAdd(int covID, [CanBeNull]IDRefList sublimits = null)
	{
		// Clearing first keeps the collection to exactly one coverage, so a repeated call cannot
		// fail on a duplicate key.
		Clear();
		Add(covID, sublimits);
	}
}
}
