/*
 * Field state whose value is a raw byte array.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class SignatureFieldState : BaseFieldState<byte[]>
	{
		public SignatureFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Signature, requiredField)
		{
		}
	}
}
