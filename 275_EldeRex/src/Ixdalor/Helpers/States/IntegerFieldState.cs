/*
 * Field state whose value is an int, with no extra settings.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class IntegerFieldState : BaseFieldState<int>
	{
		public IntegerFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Integer, requiredField)
		{
		}
	}
}
