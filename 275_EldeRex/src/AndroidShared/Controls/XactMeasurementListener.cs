using System;

namespace EldeRex.AndroidShared.Controls
{
	/// <summary>
	/// Measurement listener that forwards changes to an action
	/// </summary>
	public class XactMeasurementListener : XactMeasurementControl.VelroFenMeasurementListener
	{
		/// <summary>
		/// When no action is set, changes are ignored.
		/// </summary>
		public Action<double> OnMeasurementChangeAction { get; set; }

		public void OnMeasurementChanged(XactMeasurementControl measurementControl, double newMeasurement)
		{
			OnMeasurementChangeAction?.Invoke(newMeasurement);
		}
	}
}
