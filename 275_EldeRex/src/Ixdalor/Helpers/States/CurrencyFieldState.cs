/*
 * Currency field holding a double, with a debounce toggle and a decimal place count.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class CurrencyFieldState : BaseFieldState<double>
	{
		public CurrencyFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Currency, requiredField)
		{
		}

		public bool IsDebounceEnabled { get; set; }
		public int DecimalPlaces { get; set; }
	}
}
