/*
 * State of type HintText with nothing beyond the base id, title, visibility and view id.
 */
namespace Ixdalor.Helpers.States
{
	public class HintTextState : BaseState
	{
		public HintTextState(string id): base(id, StateType.HintText)
		{
		}
	}
}
