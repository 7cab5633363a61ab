/*
 * Keeps activity instances in insertion order and finds them by a linear scan on the Act code.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Pricelist.Busi
{
	public class ActivityList
	{
		private readonly List<ActivityInstance> _actList;
		public ActivityList() { _actList = new List<ActivityInstance>(); }
		public int ActivityCount													{ get { return _actList.Count; } }
		public List<ActivityInstance> ActList										{ get { return _actList; } }




		/// <summary>
		/// Replaces the first entry with the same code in place, keeping its position, or else
		/// appends it.
		/// </summary>
		public void AddActivity(ActivityInstance act)
		{
			int cnt = _actList.Count;
			string thisAct = act.Act;
			for (int i = 0; i < cnt; i++)
			{
				if (_actList[i].Act == thisAct)
				{
					// overwrite
					_actList[i] = act;
					return;
				}
			}
			_actList.Add(act);
		}
		/// <summary>
		/// Skips the duplicate check, so for repeated codes GetActivity returns only the earliest.
		/// </summary>
		public void AddActivityToEnd(ActivityInstance act)
		{
			_actList.Add(act);
		}
		public ActivityInstance GetActivity(string actCode)
		{
			int cnt = _actList.Count;
			for (int i = 0; i < cnt; i++)
			{
				if ( _actList[i].Act == actCode)
					return _actList[i];
			}
			return null;
		}
	}
}
