/*
 * Keeps labor components in a sorted list keyed by ID and merges lists component by component. Add
 * of a list sums hours into matching IDs and copies in IDs it lacks. Subtract can drive hours
 * negative. CalculateLabCompHrs totals the hours across every entry.
 */
using System;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Accumulation
{
	public class LaborComponentList : SysSortedList<Int32, LaborComponentInfo>
	{
		public LaborComponentList()
		{
		}

		public LaborComponentList(LaborComponentList peer)
		{
			// Uses the merging Add, so the new list gets its own info objects rather than the
			// peer's.
			Add(peer);
		}

		public void Assign(LaborComponentList peer)
		{
			// Clearing first turns the merge into a replacement.
			Clear();
			Add(peer);
		}

		public void Add(LaborComponentList peer)
		{
			int cnt = peer.Count;
			for (int i = 0; i < cnt; i++)
			{
				int key = peer.Keys[i];
				LaborComponentInfo info = peer.Values[i];
				LaborComponentInfo lci;
				if (TryGetValue(key, out lci))
				{
					lci.AddHours(info.Hours);
				}
				else
				{
					// A new info object is made rather than storing the peer's, so later AddHours
					// on this list leaves the peer untouched.
					Add(info.ID, info.Code, info.Hours);
				}
			}
		}

		public void Subtract(LaborComponentList peer)
		{
			int cnt = peer.Count;
			for (int i = 0; i < cnt; i++)
			{
				int key = peer.Keys[i];
				LaborComponentInfo info = peer.Values[i];
				LaborComponentInfo lci;
				if (!TryGetValue(key, out lci))
				{
					// Example: if the peer has ID 5 at 3 hours and this list has no ID 5, the
					// result is ID 5 at -3 hours.
					lci = new LaborComponentInfo(key, info.Code, 0);
					this[key] = lci;
				}
				lci.SubtractHours(info.Hours);
			}
		}

		public void Add(int ID, string code, double hours)
		{
			var info = new LaborComponentInfo(ID, code, hours);
			// The indexer replaces any existing entry with the same ID; it does not add to its
			// hours.
			this[ID] = info;
		}

		public double CalculateLabCompHrs()
		{
			double labCompHrs = 0;
			LaborComponentInfo laborComponent;
			for (int i = 0; i < Count; i++)
			{
				laborComponent = Values[i];
				labCompHrs += laborComponent.Hours;
			}
			return labCompHrs;
		}
	}
}
