/*
 * Keeps labor components keyed by ID and merges whole lists: Add sums hours per key and Subtract
 * takes them away.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
	public class LaborComponentList : SysSortedList<int, LaborComponentInfo>
	{
		public LaborComponentList()
		{
		}

		public LaborComponentList(LaborComponentList peer)
		{
			Add(peer);
		}

		public void Add(LaborComponentList peer)
		{
			int iCount = peer.Count;
			for (int i = 0; i < iCount; i++)
			{
				int iKey = peer.Keys[i];
				LaborComponentInfo peerEntry = peer.Values[i];
				// Matching keys sum their hours: {5: 2.0} plus peer {5: 1.5, 7: 3.0} gives {5:
				// 3.5, 7: 3.0}, and key 7 is a new entry rather than the peer's object.
				if (TryGetValue(iKey, out LaborComponentInfo info))
				{
					info.AddHours(peerEntry.Hours);
				}
				else
				{
					Add(peerEntry.ID, peerEntry.Code, peerEntry.Hours);
				}
			}
		}

		public void Subtract(LaborComponentList peer)
		{
			int iCount = peer.Count;
			for (int i = 0; i < iCount; i++)
			{
				int iKey = peer.Keys[i];
				LaborComponentInfo peerEntry = peer.Values[i];
				// A key missing here starts at zero hours, so the result can go negative: an empty
				// list minus {9: 4.0} gives {9: -4.0}.
				if (!TryGetValue(iKey, out LaborComponentInfo info))
				{
					info = new LaborComponentInfo(iKey, peerEntry.Code, 0.0);
					this[iKey] = info;
				}
				info.SubtractHours(peerEntry.Hours);
			}
		}

		public void Add(int ID, string code, double hours)
		{
			LaborComponentInfo info = new LaborComponentInfo(ID, code, hours);
			// Setting through the indexer replaces any entry already stored under this ID.
			this[ID] = info;
		}
	}
}
