/*
 * Shared base of form states: a fixed id and state type, plus a mutable title, visibility and view
 * id.
 */
namespace Ixdalor.Helpers.States
{
	public abstract class BaseState : IState
	{
		public BaseState(string id, StateType stateType)
		{
			Id = id;
			StateType = stateType;
		}
		
		public string Id { get; }
		public string Title { get; set; }
		public StateType StateType { get; }
		public bool Visible { get; set; }
		public int ViewId { get; set; }
	}
}
