using System;
using Ixrerio.Busi.DataTransfer;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// Encapsulation of event args that usually result from estimate navigation operations (such as loading an estimate).
	/// </summary>
	public class EstimateNavigationEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the EWDestination chosen by a navigation operation, such as loading an estimate.
		/// </summary>
		public EstimateNavigationEventArgs( EWDestination ewDestination )
		{
			EwDestination = ewDestination;
		}

		public EWDestination EwDestination { get; private set; }
	}
}
