/*
 * Deductible field holding a double, with a maximum numerator length and a deductible credit flag.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class DeductibleFieldState : BaseFieldState<double>
	{
		public DeductibleFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Deductible, requiredField)
		{
		}

		public int MaxNumeratorLength { get; set; }
		public bool DeductibleCreditAvailable { get; set; }
	}
}
