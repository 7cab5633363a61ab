/*
 * A dictionary keyed by int that merges duplicates: adding an existing key adds the new
 * ActivityBreakdown into the stored one.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.Accumulation
{
	public class BSCActBDList : Dictionary<int, ActivityBreakdown>
	{
		public void Add(int cmpID, ActivityBreakdown actBD)
		{
			ActivityBreakdown actBDSet;
			if (!TryGetValue(cmpID, out actBDSet))
				base.Add(cmpID, actBD);
			else
				actBDSet.Add(actBD);
		}
	}
}
