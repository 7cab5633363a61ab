/*
 * Percent field holding a double, with a debounce toggle and a decimal place count.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class PercentFieldState : BaseFieldState<double>
	{
		public PercentFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Percent, requiredField)
		{
		}

		public bool IsDebounceEnabled { get; set; }
		public int DecimalPlaces { get; set; }
	}
}
