namespace Shared.Res
{
	/// <summary>
	/// Central class for accessing resource strings.
	/// </summary>
	public partial class RS
	{
		/// <summary>
		/// Your Fendanex ID needs email verification. Added to an email sent to the user when they add an Fendanex ID and it has not been email verified.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string FENDANEX_ID_NEEDS_EMAIL_VERIFICATION => RC.GetStr( "FENDANEX_ID_NEEDS_EMAIL_VERIFICATION" );

		/// <summary>
		/// This value is used to convert square centimeters to square meters.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XC_CM_MULT => RC.GetStr( "XC_CM_MULT" );

		/// <summary>
		/// An error that occurs when a user tries to update their Fendanex ID to one that already exists.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_ALREADY_EXISTS => RC.GetStr( "XID_ALREADY_EXISTS" );

		/// <summary>
		/// Fendanex Network ID does not have a user. This value is returned by an API call when a user tries to verify their email.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_DOES_NOT_HAVE_USER => RC.GetStr( "XID_DOES_NOT_HAVE_USER" );

		/// <summary>
		/// This is returned in cases when Fendanex ID is '0' and '0' is returned from the server.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_IS_ZERO => RC.GetStr( "XID_IS_ZERO" );

		/// <summary>
		/// The XID does not exist.  Returned from API calls when indicating that the provided Fendanex ID is does not exist.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_NOT_EXIST => RC.GetStr( "XID_NOT_EXIST" );

		/// <summary>
		/// A generic message used to when the response to an API call contains an error.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_RESPONSE_ERROR => RC.GetStr( "XID_RESPONSE_ERROR" );

		/// <summary>
		/// The main Fendanex server is having a problem. Try back later.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_SERVER_NOT_FUNCTIONING => RC.GetStr( "XID_SERVER_NOT_FUNCTIONING" );

		/// <summary>
		/// Returned from API calls when there was a mistake made in a back-end server.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XID_SERVICE_FAILURE => RC.GetStr( "XID_SERVICE_FAILURE" );

		/// <summary>
		/// A label that indicates the area of something.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string IXRERIO_SURFACE_AREA => RC.GetStr( "IXRERIO_SURFACE_AREA" );

		/// <summary>
		/// A label that indicates the perimeter length of an object.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string IXRERIO_TOTAL_PERIM_LEN => RC.GetStr( "IXRERIO_TOTAL_PERIM_LEN" );

		/// <summary>
		/// This is shown to indicate that the network connection has been lost with the server.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XNET_CONNECTION_LOST => RC.GetStr( "XNET_CONNECTION_LOST" );

		/// <summary>
		/// Displayed in an alert when there is a problem determining the OS version of a device. When Androids are not yet sending this information when registering for Fendanex's push notification registration.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XNET_MFN_ERROR => RC.GetStr( "XNET_MFN_ERROR" );

		/// <summary>
		/// This is shown in a dialog when the device has lost network connectivity.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XNET_NOT_REGISTERED => RC.GetStr( "XNET_NOT_REGISTERED" );

		/// <summary>
		/// This is returned from a call to the Moxy API when the registration is completed with the server.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XNET_REGISTRATION_COMPLETE => RC.GetStr( "XNET_REGISTRATION_COMPLETE" );

		/// <summary>
		/// A message shown in dialog box or toast when file cannot be deleted. Used where appropriate.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XS_DELETE_FAILED( [Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1 ) => RC.GetStr( "XS_DELETE_FAILED", arg0, arg1 );

		/// <summary>
		/// This is returned from the server cloud sync app when it cannot find the credentials that it requires to connect to the database.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XSS_CRED_NOT_FOUND => RC.GetStr( "XSS_CRED_NOT_FOUND" );

		/// <summary>
		/// A toast message that indicates that a file upload to the LordeVex server failed due to a network error.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string XSS_UPLOAD_FAILED => RC.GetStr( "XSS_UPLOAD_FAILED" );

		/// <summary>
		/// A string appended to provide the four digit year in XXX years ago.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YEAR => RC.GetStr( "YEAR" );

		/// <summary>
		/// A response shown to the user in a dialog where they are presented a choice between yes and no.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES => RC.GetStr( "YES" );

		/// <summary>
		/// An multiple choice options for Masonry Veneer Item: Cast Beams exist (Y/N)
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CASTBEAM => RC.GetStr( "YES_CASTBEAM" );

		/// <summary>
		/// An multiple choice option for Masonry Veneer Item: Backup Materials = Cavity.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CAVITY => RC.GetStr( "YES_CAVITY" );

		/// <summary>
		/// A multiple choice option for Masonry Veneer Item Trim: Type = Metal.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CHAINLINK => RC.GetStr( "YES_CHAINLINK" );

		/// <summary>
		/// An multiple choice option for Masonry Veneer Item: Backup Material = CMU.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CMU => RC.GetStr( "YES_CMU" );

		/// <summary>
		/// A multiple choice option for Masonry Veneer Item: Backup Material = Concrete.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CONCRETE => RC.GetStr( "YES_CONCRETE" );

		/// <summary>
		/// An multiple choice option for Masonry Veneer Item: Foundation Material = Constructed
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_CONSTRUCTED => RC.GetStr( "YES_CONSTRUCTED" );

		/// <summary>
		/// An multiple choice option for Masonry Veneer Item: Backup Material = Framed.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YES_FRAMED => RC.GetStr( "YES_FRAMED" );

		/// <summary>
		/// A programmatically inserted string that represents 24 hours prior to the current time.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YESTERDAY=> RC.GetStr( "YESTERDAY" );

		/// <summary>
		/// A string used to indicate that the user has the ability to add or edit options from a picklist.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YOU_CAN_ADD_OR_EDIT_SELECTION => RC.GetStr( "YOU_CAN_ADD_OR_EDIT_SELECTION" );

		/// <summary>
		/// The user must first select their fendanex ID so that the photo will be saved to the correct library when uploaded.
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YOU_MUST_HAVE_FENDANEX_ID => RC.GetStr( "YOU_MUST_HAVE_FENDANEX_ID" );

		/// <summary>
		/// Informing the user that they will be charged going forward for AR development
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YOUR_ACCOUNT_WILL_BE_CHARGED_GOING_FORWARD => RC.GetStr( "YOUR_ACCOUNT_WILL_BE_CHARGED_GOING_FORWARD" );

		/// <summary>
		/// Information the user that the progress during import will go to the plan
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string YOUR_PROGRESS_WILL_BE_SAVED => RC.GetStr( "YOUR_PROGRESS_WILL_BE_SAVED" );

		/// <summary>
		/// Returns a string reading "Zoom To Fit Pins".
		/// </summary>
		[Core.Sys.NoRes.NotNull]
		public static string ZOOM_TO_FIT_PINS => RC.GetStr( "ZOOM_TO_FIT_PINS" );
	}
}
