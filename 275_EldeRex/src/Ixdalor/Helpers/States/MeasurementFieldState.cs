/*
 * Measurement field holding a double, with no extra settings.
 */
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States
{
	public class MeasurementFieldState : BaseFieldState<double>
	{
		public MeasurementFieldState(string id, RequiredField requiredField = RequiredField.Required)
			: base(id, StateType.Measurement, requiredField)
		{
		}
	}
}
