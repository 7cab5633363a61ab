/*
 * Field state whose value is an array of phone JSON.
 */
using Shared;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class PhoneFieldState : BaseFieldState<PhoneJSON[]>
	{
		public PhoneFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Phone, requiredField)
		{
		}
	}
}
