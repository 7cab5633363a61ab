namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
	/// <summary>
	/// Enum for when a connection to the server is required.
	/// </summary>
	public enum RequiredConnectionStyleEnum
	{
		/// <summary>
		/// Unable to connect. No licenses.
		/// </summary>
		NoLicenses,
		/// <summary>
		/// Unable to connect. Auto connection is not enabled.
		/// </summary>
		DisabledAddressManual,
		/// <summary>
		/// Unable to connect automatically. Auto connection is enabled.
		/// </summary>
		DisabledAddressAuto,
		/// <summary>
		/// Unable to connect automatically. Periodic connection is enabled.
		/// </summary>
		PeriodicConnection,
		/// <summary>
		/// Unable to connect. Invalid address moved.
		/// </summary>
		InvalidAddressMoved,
		/// <summary>
		/// Unable to connect. Invalid address.
		/// </summary>
		InvalidAddress,
		// Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
		AutoConnectWorkflow,
		ConnectNow,
		ContinueConnecting,
		OkConnected,
		RetryError,
		RetryNoConnection
	}
}
