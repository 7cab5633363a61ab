/*
 * A header state groups other states by their ids. SetStateIds replaces the list by copying, and
 * null or empty leaves it empty. StateIds returns the internal list itself.
 */
using System.Collections.Generic;

namespace Ixdalor.Helpers.States
{
	public interface IHeaderState : IState
	{
		IList<string> StateIds { get; }
		void SetStateIds(IList<string> stateIds);
		bool HasDividerLine { get; set; }
	}

	public class HeaderState : BaseState, IHeaderState
	{
		private List<string> _stateIds;

		public HeaderState(string id) : base(id, StateType.Header)
		{
			_stateIds = new List<string>();
		}

		public void SetStateIds(IList<string> stateIds)
		{
			_stateIds.Clear();
			if (stateIds != null && stateIds.Count > 0)
			{
				_stateIds.AddRange(stateIds);
			}
		}

		public IList<string> StateIds => _stateIds;
		public bool HasDividerLine { get; set; }
	}
}
