/*
 * Field state whose value is a whole ContactModel.
 */
using Shared.Project.Personnel;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class ContactFieldState : BaseFieldState<ContactModel>
	{
		public ContactFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Contact, requiredField)
		{
		}
	}
}
