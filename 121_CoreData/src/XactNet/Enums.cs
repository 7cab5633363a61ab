using System;
using Core.Data.VelmeRo;

namespace Core.Data.XactNet
{
	/// <summary>
	/// The delegate that is used when an exception is processed in the client
	/// </summary>
	public delegate void BaseExceptionEventHandler(object sender, BaseExceptionEventArgs e);
	/// <summary>
	/// The delegate that is used when a socket exception occurs
	/// </summary>
	public delegate void SocketExceptionEventHandler(object sender, SocketExceptionEventArgs e);
	/// <summary>
	/// The delegate used when file is being transferred
	/// </summary>
	public delegate void FileTransferEventHandler(object sender, FileTransferEventArgs e);
	/// <summary>
	/// This delegate takes the sender plus the event arguments, following the usual .NET event
	/// pattern used by the other handlers in this file.
	/// </summary>
	public delegate void TextEventHandler(object sender, TextEventArgs e);
	/// <summary>
	/// This is raised with ConnectEventArgs. It shares the sender-plus-args shape of the other
	/// handlers, so it can back a standard event.
	/// </summary>
	public delegate void ConnectEventHandler(object sender, ConnectEventArgs e);

	/// <summary>
	/// Opcodes used for transactions between a hub and a client
	/// </summary>
	public enum Opcode
	{
		/// <summary>
		/// No opcode was passed into the parameters
		/// </summary>
		None = -1,
		/// <summary>
		/// Asking for a status about an address on the server
		/// </summary>
		Address,
		/// <summary>
		/// Assigning a new address to the server with a specific serial number
		/// </summary>
		AddressLic,
		/// <summary>
		/// Assigning an address for a new company to receive an Assignment
		/// </summary>
		AsgnAddress,
		/// <summary>
		/// Closing the connection to the server
		/// </summary>
		Bye,
		/// <summary>
		/// Checking the status of an address to determine if it's available,
		/// in use or invalid
		/// </summary>
		CheckAddress,
		/// <summary>
		/// The receiving the status of the client running in Citrix
		/// </summary>
		Citrix,
		/// <summary>
		/// This value sits between Citrix and Error and has no description. Its implicit number is
		/// 6, since None is -1 and Address starts at 0. Moving it or inserting above it renumbers
		/// every later opcode sent between hub and client.
		/// </summary>
		Control,
		/// <summary>
		/// A general error has occurred
		/// </summary>
		Error,
		/// <summary>
		/// Asking for general information about a serial number or company
		/// </summary>
		GeneralInfo,
		/// <summary>
		/// Specifies if it is ok for the client to continue past the last command
		/// </summary>
		Go,
		/// <summary>
		/// Account creation and installation 
		/// </summary>
		Install,
		/// <summary>
		/// Account creation and installation
		/// </summary>
		Install2,
		/// <summary>
		/// Requesting installation information about a serial number or company account
		/// </summary>
		InstallInfo,
		/// <summary>
		/// Requesting installation information about a serial number or company account
		/// </summary>
		InstallInfoLic,
		/// <summary>
		/// Account installation for a supplied serial number
		/// </summary>
		InstallLic,
		/// <summary>
		/// Specifies if the client should halt execution
		/// </summary>
		Interrupt,

		/// <summary>
		/// Used to transfer an invoice number 
		/// </summary>
		Inv,

		/// <summary>
		/// Marks an invoice number has been entered into the mil file.
		/// </summary>
		InvMil,

		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		KeyInfo,

		/// <summary>
		/// Used to send down the MIL vendor area list to the client.
		/// </summary>
		MilArea,
		/// <summary>
		/// Used to send down the MIL hierarchy list to the client.
		/// </summary>
		MilHier,
		/// <summary>
		/// Tells the hub to begin sending MIL options to the current hierarchy being used.
		/// </summary>
		MilOptionsBegin,
		/// <summary>
		/// Tells the hub that the client is finished with getting MIL options for the
		/// current hierarchy.
		/// </summary>
		MilOptionsEnd,
		/// <summary>
		/// This wasn't defined before this point, but it is used for the MIL vendor
		/// system to get pricing data.
		/// </summary>
		MilPL,
		/// <summary>
		/// Used to send down the available sections in a MIL pricelist and empty price list
		/// objects to fill with new data.
		/// </summary>
		MilPLAvailable,
		/// <summary>
		/// Tells the hub that the client is wanting pricelist data from the MIL vendor.
		/// </summary>
		MilPLRequest,
		/// <summary>
		/// Used to send down the MIL vendor list to the client.
		/// </summary>
		MilVendor,
		/// <summary>
		/// Used to send down the MIL vendor country list to the client.
		/// </summary>
		MilVendorCountry,
		/// <summary>
		/// Sends the client a new profile that was saved on the client
		/// </summary>
		NewProfile,

		/// <summary>
		/// Basic acceptance response from the server.
		/// </summary>
		OK,

		/// <summary>
		/// Requests the list of special mapping components for a price list from the
		/// mil vendor to the client.
		/// </summary>
		PLMapping,

		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		ProfileList,

		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Profiles,

		/// <summary>
		/// Gets information about a user account and the estimating profiles assigned
		/// to specific service hubs.
		/// </summary>
		Profs,
		/// <summary>
		/// Get the licencing profile for the product
		/// </summary>
		PunchCard,
		/// <summary>
		/// Not used
		/// </summary>
		Ready,
		/// <summary>
		/// Asking the server for the address that was assigned to the last serial that was attempted
		/// </summary>
		RecoverAddr,
		/// <summary>
		/// Asking for the address that was assigned to the serial that is supplied as the
		/// parameter.
		/// </summary>
		RecoverAddressLic,
		/// <summary>
		/// A response that the account is already registered to a hub
		/// </summary>
		Registered,
		/// <summary>
		/// Requests that the client download the object detail from the server
		/// </summary>
		RequestDownload,
		/// <summary>
		/// Requests the client what types of objects they want to receive
		/// </summary>
		RequestObjects,
		/// <summary>
		/// Requests the server to send a license that hasn't been registered to a hub
		/// </summary>
		RequestRegister,
		/// <summary>
		/// Requests the client to upload object detail to the server
		/// </summary>
		RequestUpload,
		/// <summary>
		/// Requests the client to upload object detail to the server
		/// </summary>
		RequestUpload2,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Send,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		SendFile,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		SeqNames,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		SerialNumber,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Skip,
		/// <summary>
		/// Asks the server to create a temporary account for the serial number
		/// supplied as the parameter.
		/// </summary>
		TemporaryAddressLic,
		/// <summary>
		/// This was removed and is no longer used.
		/// </summary>
		Uninstall,
		/// <summary>
		/// Tells the server to uninstall the address that is tied to the supplied serial
		/// number.
		/// </summary>
		UninstallLic,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		UpdateCount,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Updates,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		UpdatesAvailable,
		/// <summary>
		/// Requests an upgrade to the serial number supplied.
		/// </summary>
		UpgradeLic,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Version,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		VersionInfo,
		// Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
		Abort,
		BuildData,
		ClientUninstall,
		Continue,
		Continuing,
		CorrectedCDKey,
		Done,
		FileTransferGoodbye,
		FileTransferSendNext,
		FileTypeNext,
		GetSerialNumber,
		Identify,
		Inventory,
		Latch,
		LatchUpdates,
		NewKeyCode,
		NewProducts,
		OP_CSTA_REQUEST_ADDRESS,
		OP_CSTA_VALIDATE_ADDRESS,
		OP_CS_REGISTER,
		OP_CS_SEND_CONFIRMATION,
		OP_CS_SIW,
		OP_EXCHANGE_FILE,
		OP_EXIT,
		OP_REQ_REGISTER,
		OP_RSLT_CSTA_ADDRESS,
		OP_RSLT_REGISTER,
		OP_RSLT_SEND_CONFIRMATION,
		PermGeneralInfo,
		PostalMatchedPL,
		ProductFile,
		ProductList,
		Punchcard2,
		REQUEST_UPLOAD_DATA,
		ReceiptNotification,
		ReceiveTransmissionComplete,
		ReceivedOK,
		SEND_OBJECT,
		SEND_WAITING_OBJECT,
		SENT_NOTIFICATION,
		SENT_NOTIFICATION_WITH_MFN,
		SendAll,
		TestAddress,
		UninstallProduct,
		Waiver,
		rqInventory,
	}

	/// <summary>
	/// This wasn't defined before this point.
	/// </summary>
	public enum TransferMode
	{
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Normal,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Header,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		File
	}

	/// <summary>
	/// The status that installing or upgrading licenses
	/// </summary>
	[Flags]
	public enum InstallFlags
	{
		/// <summary>
		/// Zero means no install options are set. With [Flags], test for it by equality, because
		/// HasFlag(None) is always true and (x &amp; None) is always 0.
		/// </summary>
		None = 0x0,
		/// <summary>
		/// This is used by XactNet to specify that a serial number should
		/// not actually be registered.
		/// </summary>
		DisableKeyCode = 0x0001,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Licences = 0x0008,
		/// <summary>
		/// After installing is complete, the system will clear out any profile information and reinstall it from
		/// the server.
		/// </summary>
		InstallNewProfiles = 0x0010,
		/// <summary>
		/// This isn't used at all and was supposedly used to identify if XactNet
		/// was going to be installed.
		/// </summary>
		Uninstall = 0x0020,
		/// <summary>
		/// The bits are single powers of two so they can be combined. Values 0x0002 and 0x0004 are
		/// unassigned, and any new flag must use an unused bit. For example, Licences |
		/// InstallNewProfiles equals 0x0018.
		/// </summary>
		Ixrerio = 0x0040,
		/// <summary>
		/// This identifies if AltaBex needs to be installed to process the installation.
		/// </summary>
		AltaBex = 0x0080,
		// Named by 089 (Ixrerio.UI.DataTransfer), which no version of the enum held; added at the end, no number moved.
		InstBilling = 0x0100,
		InstDraftRecvr = 0x0200,
		InstRpmAdmin = 0x0400,
		AllOptions = 0x0800,
		// Named by 107 (Ixrerio.App.Helper's JalterelView/LaunchSpecial), which no version of the enum held; added at the end, no number moved.
		Count = 0x1000,
		NoTwinSpecCount = 0x2000,
		Quick = 0x4000,
		NoSms = 0x8000,
		PreferCache = 0x10000,
		UninstallQuery = 0x20000
	};

	/// <summary>
	/// Defines the return states for the license manager
	/// </summary>
	[Flags]
	public enum InstallReturnState
	{
		/// <summary>
		/// Tell the license manager to cancel the current action and not try to execute the next command.
		/// </summary>
		Cancel = 0x0000,
		/// <summary>
		/// Identifies that XactNet should be executed after installation or upgrade is complete.
		/// </summary>
		XactNet = 0x0001,
		/// <summary>
		/// This wasn't defined before this point.
		/// </summary>
		Continue = 0x0002,
		/// <summary>
		/// Previous button was pressed, no action was taken.
		/// </summary>
		Back = 0x0003,
		/// <summary>
		/// Specifies that installation or upgrade has completed successfully.  There are no other actions that need to be performed
		/// by the license manager.
		/// </summary>
		Finish = 0x0004,
		// Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
		Ok = 0x0005,
		NoUpdate = 0x0006,
		Failure = 0x0007,
		InteractiveMode = 0x0008,
		// Named by 178 (Core.MP's LicensesDialogPresenter), which no version of the enum held; added at the end, no number moved.
		CheckAssignedUnassigned = 0x0009,
		UpdateBoth = 0x000A,
	}

	/// <summary>
	/// The error is used to specify an error or exception status for XactNet.
	/// </summary>
	/// <remarks>
	/// These error enumerations should not be changed in any way.
	/// </remarks>
	public enum XactNetErrorTypeEnum
	{
		/// <summary>
		/// No errors were reported
		/// </summary>
		NoError = 0,
		/// <summary>
		/// The error is unknown or better yet unhandled by the system.
		/// </summary>
		Unknown = 1,
		/// <summary>
		/// A collaboration project was sent down with a Project ID that was marked as
		/// completed on the client.
		/// </summary>
		RecievedCollaborationSmartObjectButProjectIsCompleted = 2,
		/// <summary>
		/// A contents mobile project was sent down with a Project ID that was marked as
		/// completed on the client.
		/// </summary>
		RecievedContentsMobileSmartObjectButProjectIsCompleted = 3,
		// Named by 112 (Ixrerio.MP.XactNet), which no version of the enum held; added at the end, no number moved.
		ErrorRequestErrorReceived = 4
	}
}
