/*
 * Implements IState directly instead of through BaseState; its type is always
 * RequiredFieldsIndicator, and its id is set only by the constructor.
 */
namespace Ixdalor.Helpers.States
{
	public class RequiredFieldsIndicatorFieldState : IState
	{
		public RequiredFieldsIndicatorFieldState(string id)
		{
			Id = id;
		}

		public string Id { get; private set; }

		public int ViewId { get; set; }
		public string Title { get; set; }
		public StateType StateType => StateType.RequiredFieldsIndicator;
		public bool Visible { get; set; }
	}
}
