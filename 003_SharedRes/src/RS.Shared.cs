namespace Shared.Res
{
	using Core.Sys.NoRes;

	/// <summary>
	/// Resource string class.
	/// </summary>
	public static partial class RS
	{
		/// <summary>
		/// Format: before syncing offline changes to server...
		/// Before syncing offline changes to the server, please choose the company instance you wish to login to below.
		/// </summary>
		[NotNull]
		public static string OFFLINE_SYNC_MESSAGE { get { return RC.GetStr(nameof(OFFLINE_SYNC_MESSAGE)); } }

		/// <summary>
		/// Format: OK
		/// <para><value>OK</value></para>
		/// </summary>
		[NotNull]
		public static string OK { get { return RC.GetStr(nameof(OK)); } }

		/// <summary>
		/// Format: Older:
		/// </summary>
		[NotNull]
		public static string OLDER { get { return RC.GetStr(nameof(OLDER)); } }

		/// <summary>
		/// Format: indicates only one video associated with a claim...
		/// 1 video
		/// </summary>
		[NotNull]
		public static string ONE_VIDEO { get { return RC.GetStr(nameof(ONE_VIDEO)); } }

		/// <summary>
		/// Format: Online Instance
		/// <para><value>Online Instance</value></para>
		/// </summary>
		[NotNull]
		public static string ONLINE_INSTANCE { get { return RC.GetStr(nameof(ONLINE_INSTANCE)); } }

		/// <summary>
		/// Format: Online Instance
		/// <para>There is no internet connection.</para>
		/// <para><value>An Online Instance is required. Please connect to the internet and try again.</value></para>
		/// </summary>
		[NotNull]
		public static string ONLINE_INSTANCE_REQUIRED { get { return RC.GetStr(nameof(ONLINE_INSTANCE_REQUIRED)); } }

		/// <summary>
		/// Format: Online Instance
		/// 
		/// Missing internet connection message...
		/// There is no internet connection.
		/// <value>An Online Instance is required. Please connect to the internet and try again.\n\nIf you continue to have trouble please contact your company administrator.\n\n\n\nError: {0}</value>
		/// </summary>
		[NotNull]
		public static string ONLINE_INSTANCE_REQUIRED_CONTACT([NotNull] object arg0) { return RC.GetStr("ONLINE_INSTANCE_REQUIRED_CONTACT", arg0); }

		/// <summary>
		/// Format: ...training center title...
		/// Online Jalterel® Training Center
		/// </summary>
		[NotNull]
		public static string ONLINE_TRAINING_CENTER { get { return RC.GetStr(nameof(ONLINE_TRAINING_CENTER)); } }

		/// <summary>
		/// Verifies that the site was physically inspected
		/// Format: Field Access
		/// Onsite Inspection
		/// <value>Onsite Inspection</value>
		/// </summary>
		[NotNull]
		public static string ONSITE_INSPECTION { get { return RC.GetStr(nameof(ONSITE_INSPECTION)); } }

		/// <summary>
		/// Site Access
		/// Onsite Payment
		/// <value>Onsite Payment</value>
		/// </summary>
		[NotNull]
		public static string ONSITE_PAYMENT { get { return RC.GetStr(nameof(ONSITE_PAYMENT)); } }

		/// <summary>
		/// Format: Open
		/// Title...
		/// <value>Open</value>
		/// </summary>
		[NotNull]
		public static string OPEN { get { return RC.GetStr(nameof(OPEN)); } }

		/// <summary>
		/// Format: OPEN_LINK
		/// Context Menu Item...
		/// <value>Open Link</value>
		/// </summary>
		[NotNull]
		public static string OPEN_LINK { get { return RC.GetStr(nameof(OPEN_LINK)); } }

		/// <summary>
		/// Format: OPEN_SKETCH
		/// Menu Item...
		/// <value>Open Sketch</value>
		/// </summary>
		[NotNull]
		public static string OPEN_SKETCH { get { return RC.GetStr(nameof(OPEN_SKETCH)); } }

		/// <summary>
		/// Format: OPEN_VOICE_NOTE
		/// Menu Item...
		/// <value>Open Voice Note</value>
		/// </summary>
		[NotNull]
		public static string OPEN_VOICE_NOTE { get { return RC.GetStr(nameof(OPEN_VOICE_NOTE)); } }

		/// <summary>
		/// Format: 
		/// Opening Height
		/// <value>Opening Height</value>
		/// </summary>
		[NotNull]
		public static string OPENING_HEIGHT { get { return RC.GetStr(nameof(OPENING_HEIGHT)); } }

		/// <summary>
		/// Format: Product line ID
		/// Opens a claim report (agent view)...
		/// <value>Opening Statement</value>
		/// </summary>
		[NotNull]
		public static string OPENING_STATEMENT { get { return RC.GetStr(nameof(OPENING_STATEMENT)); } }

		/// <summary>
		/// Format: 
		/// Operation Abort Message
		/// <value>{0} operation aborted, please restart CMH and try again.</value>
		/// </summary>
		[NotNull]
		public static string OPERATION_ABORT([NotNull] object arg0) { return RC.GetStr(nameof(OPERATION_ABORT), arg0); }

		/// <summary>
		/// Format: Opposite Longest Wall button caption...
		/// <value>Opposite Longest Wall</value>
		/// </summary>
		[NotNull]
		public static string OPPOSITE_LONGEST_WALL { get { return RC.GetStr(nameof(OPPOSITE_LONGEST_WALL)); } }

		/// <summary>
		/// Format: Opposite Widest Wall button caption...
		/// <value>Opposite Widest Wall</value>
		/// </summary>
		[NotNull]
		public static string OPPOSITE_WIDEST_WALL { get { return RC.GetStr(nameof(OPPOSITE_WIDEST_WALL)); } }

		/// <summary>
		/// Format: Optional Caption
		/// Optional
		/// <value>Optional</value>
		/// </summary>
		[NotNull]
		public static string OPTIONAL { get { return RC.GetStr(nameof(OPTIONAL)); } }

		/// <summary>
		/// Format: Original estimate...
		/// <value>Original Estimate</value>
		/// </summary>
		[NotNull]
		public static string ORIGINAL_ESTIMATE { get { return RC.GetStr(nameof(ORIGINAL_ESTIMATE)); } }

		/// <summary>
		/// Format: 'Other' item on rooms/areas list
		/// 
		/// Claim Explorer roomareas list: to indicate non-listed room/areas option.
		/// Other
		/// <value>Other</value>
		/// </summary>
		[NotNull]
		public static string OTHER { get { return RC.GetStr(nameof(OTHER)); } }

		/// <summary>
		/// Format: OVERHEAD, TO BE LABEL...
		/// Overhead
		/// <value>Overhead</value>
		/// </summary>
		[NotNull]
		public static string OVERHEAD { get { return RC.GetStr(nameof(OVERHEAD)); } }

		/// <summary>
		/// Format: OVERHEAD_PROFIT, TO BE LABEL...
		/// Overhead &amp; Profit
		/// <value>Overhead &amp; Profit</value>
		/// </summary>
		[NotNull]
		public static string OVERHEAD_PROFIT { get { return RC.GetStr(nameof(OVERHEAD_PROFIT)); } }

		/// <summary>
		/// Format: OVERVIEW, TO BE LABEL...
		/// Overview
		/// <value>Overview</value>
		/// </summary>
		[NotNull]
		public static string OVERVIEW { get { return RC.GetStr(nameof(OVERVIEW)); } }
		
		/// <summary>
		/// Format: short form of pagenumber
		/// 
		/// xpc page navigator
		/// Pager
		/// <value>Pager</value>
		/// </summary>
		[NotNull]
		public static string PAGER { get { return RC.GetStr(nameof(PAGER)); } }

		/// <summary>
		/// Format: Pan
		/// Photo Menu Item..
		/// <value>Pan</value>
		/// </summary>
		[NotNull]
		public static string PAN { get { return RC.GetStr(nameof(PAN)); } }

		/// <summary>
		/// Format: Paneled
		/// Wall Type
		/// <value>Paneled</value>
		/// </summary>
		[NotNull]
		public static string PANELED { get { return RC.GetStr(nameof(PANELED)); } }

		/// <summary>
		/// Format: Parameters used by Cyclops, must not be translated
		/// Parameters
		/// <value>PARAMETERS</value>
		/// </summary>
		[NotNull]
		public static string PARAMETERS { get { return RC.GetStr(nameof(PARAMETERS)); } }

		/// <summary>
		/// Format: Used in xlevel.themes.light.[platform].texts.xml & xlevel.themes.light.[platform].texts.xml
		/// Manual
		/// <value>Manual</value>
		/// </summary>
		[NotNull]
		public static string PARAPET_TYPE_MANUAL { get { return RC.GetStr(nameof(PARAPET_TYPE_MANUAL)); } }

		/// <summary>
		/// Format: Used in xlevel.themes.light.[platform].texts.xml & xlevel.themes.light.[platform].texts.xml
		/// Roof Contour
		/// <value>Roof Contour</value>
		/// </summary>
		[NotNull]
		public static string PARAPET_TYPE_ROOF_CONTOUR { get { return RC.GetStr(nameof(PARAPET_TYPE_ROOF_CONTOUR)); } }

		/// <summary>
		/// Format: dialog button caption...
		/// Partial Denial
		/// <value>Partial Denial</value>
		/// </summary>
		[NotNull]
		public static string PARTIAL_DENIAL { get { return RC.GetStr(nameof(PARTIAL_DENIAL)); } }

		/// <summary>
		/// Format: short form of partical hip
		/// <value>Partial Hip</value>
		/// </summary>
		[NotNull]
		public static string PARTIAL_HIP { get { return RC.GetStr(nameof(PARTIAL_HIP)); } }

		/// <summary>
		/// Format: Password
		/// <value>Password</value>
		/// </summary>
		[NotNull]
		public static string PASSWORD { get { return RC.GetStr(nameof(PASSWORD)); } }

		/// <summary>
		/// Format: Password
		/// 
		/// Error message shown when a new password does not comply with length and complexity rules.
		/// <value>Password must be at least 8 characters and include at least three character attributes from the four following types: upper case letters, lower case letters, numbers, special characters.</value>
		/// </summary>
		[NotNull]
		public static string PASSWORD_COMPLEXITY_NOT_MET { get { return RC.GetStr(nameof(PASSWORD_COMPLEXITY_NOT_MET)); } }

		/// <summary>
		/// Format: Password Expired
		/// 
		/// Error message shown on login when the current password has expired and a new one is required.
		/// <value>The password has expired.</value>
		/// </summary>
		[NotNull]
		public static string PASSWORD_EXPIRED { get { return RC.GetStr(nameof(PASSWORD_EXPIRED)); } }

		/// <summary>
		/// Format: Password required
		/// <value>Password is required.</value>
		/// </summary>
		[NotNull]
		public static string PASSWORD_REQUIRED { get { return RC.GetStr(nameof(PASSWORD_REQUIRED)); } }

		/// <summary>
		/// Format: Password Reset
		/// 
		/// Message shown when password reset is successful.
		/// <value>Your password has been reset.</value>
		/// </summary>
		[NotNull]
		public static string PASSWORD_RESET_MSG { get { return RC.GetStr(nameof(PASSWORD_RESET_MSG)); } }

		/// <summary>
		/// Format: paste line item from Clipboard
		/// Xactimation Paste Menu Item...
		/// <value>Paste</value>
		/// </summary>
		[NotNull]
		public static string PASTE { get { return RC.GetStr(nameof(PASTE)); } }

		/// <summary>
		/// Format: for paste fail
		/// 
		/// Use Case - Paste Items: Clipboard is empty
		/// Paste Item Failure Text
		/// <value>There are no items in the clipboard to paste.</value>
		/// </summary>
		[NotNull]
		public static string PASTE_ITEMS { get { return RC.GetStr(nameof(PASTE_ITEMS)); } }

		/// <summary>
		/// Format: with bracket numbers(s)
		/// 
		/// Paste Menu Item from Xactimation - [paste count] pasted!
		/// <value>Pasted%s</value>
		/// </summary>
		[NotNull]
		public static string PASTED { get { return RC.GetStr(nameof(PASTED)); } }

		/// <summary>
		/// Format: When the user attempts to open a PDF file, but does not have a viewer.
		/// 
		/// User needs to download a PDF viewer
		/// <value>You must download a PDF viewer to view the file.</value>
		/// </summary>
		[NotNull]
		public static string PDF_VIEWER_NOT_FOUND { get { return RC.GetStr(nameof(PDF_VIEWER_NOT_FOUND)); } }

		/// <summary>
		/// Format: Peak Height...
		/// <value>Peak Height</value>
		/// </summary>
		[NotNull]
		public static string PEAK_HEIGHT { get { return RC.GetStr(nameof(PEAK_HEIGHT)); } }

		/// <summary>
		/// Format: Title of peaked hip dialog...
		/// Peaked
		/// <value>Peaked</value>
		/// </summary>
		[NotNull]
		public static string PEAKED { get { return RC.GetStr(nameof(PEAKED)); } }

		/// <summary>
		/// Format: To be used with Voice Notes plugin for Solo, only qualifies for Cyclops "Personnel"
		/// <value>Personnel</value>
		/// </summary>
		[NotNull]
		public static string PERSONNEL { get { return RC.GetStr(nameof(PERSONNEL)); } }

		/// <summary>
		/// Format: error message for phone number input validation
		/// 
		/// (Used to)indicate that a phone number is invalid.
		/// <value>Please enter a valid phone number.</value>
		/// </summary>
		[NotNull]
		public static string PHONE_ERROR { get { return RC.GetStr(nameof(PHONE_ERROR)); } }

		/// <summary>
		/// Format: The customer's phone number...
		/// Phone Number
		/// <value>Phone Number</value>
		/// </summary>
		[NotNull]
		public static string PHONE_NUM { get { return RC.GetStr(nameof(PHONE_NUM)); } }

		/// <summary>
		/// Format: PHONE_PERMISSION_MESSAGE
		/// 
		/// Telephony: permission message.
		/// <value>Please grant phone permissions so we can dial for you.</value>
		/// </summary>
		[NotNull]
		public static string PHONE_PERMISSION_MESSAGE { get { return RC.GetStr(nameof(PHONE_PERMISSION_MESSAGE)); } }

		/// <summary>
		/// Format: Phone Type
		/// 
		/// Work
		/// <value>Work</value>
		/// </summary>
		[NotNull]
		public static string PHONE_TYPE_BUSINESS { get { return RC.GetStr(nameof(PHONE_TYPE_BUSINESS)); } }

		/// <summary>
		/// Format: Phone Type
		/// 
		/// Cellular
		/// <value>Cell</value>
		/// </summary>
		[NotNull]
		public static string PHONE_TYPE_CELLULAR { get { return RC.GetStr(nameof(PHONE_TYPE_CELLULAR)); } }

		/// <summary>
		/// Format: Phone Type
		/// 
		/// Fax
		/// <value>Fax</value>
		/// </summary>
		[NotNull]
		public static string PHONE_TYPE_FAX { get { return RC.GetStr(nameof(PHONE_TYPE_FAX)); } }

		/// <summary>
		/// Format: Phone Type
		/// 
		/// Home
		/// <value>Home</value>
		/// </summary>
		[NotNull]
		public static string PHONE_TYPE_HOME { get { return RC.GetStr(nameof(PHONE_TYPE_HOME)); } }

		/// <summary>
		/// Format: Phone Type
		/// 
		/// Page
		/// <value>Page</value>
		/// </summary>
		[NotNull]
		public static string PHONE_TYPE_PAGER { get { return RC.GetStr(nameof(PHONE_TYPE_PAGER)); } }

		/// <summary>
		/// Format: the product line fax number.
		/// <value>Xactnet Fax</value>
		/// </summary>
		[NotNull]
		public static string PHONE_XACTNET_FAX { get { return RC.GetStr(nameof(PHONE_XACTNET_FAX)); } }

		/// <summary>
		/// Format: the product line phone number.
		/// 
		/// Xactnet phone number label
		/// <value>Xactnet</value>
		/// </summary>
		[NotNull]
		public static string PHONE_XACTNET_VOICE { get { return RC.GetStr(nameof(PHONE_XACTNET_VOICE)); } }

		/// <summary>
		/// Format: Photo Prompt
		/// <value>Photo Selected:</value>
		/// </summary>
		[NotNull]
		public static string PHOTO_SELECTED { get { return RC.GetStr(nameof(PHOTO_SELECTED)); } }

		/// <summary>
		/// Format: Cyclops Gallery title and also used in claim explorer as a tool tip in claim browser.
		/// <value>Photos</value>
		/// </summary>
		[NotNull]
		public static string PHOTOS { get { return RC.GetStr(nameof(PHOTOS)); } }

		/// <summary>
		/// Format: Photo Prompt
		/// <value>Photos featured: {0}/{1}</value>
		/// </summary>
		[NotNull]
		public static string PHOTOS_FEATURED([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr(nameof(PHOTOS_FEATURED), arg0, arg1); }

		/// <summary>
		/// Format: Photo Prompt
		/// <value>Moved {0} Photos</value>
		/// </summary>
		[NotNull]
		public static string PHOTOS_MOVED([NotNull] object arg0) { return RC.GetStr(nameof(PHOTOS_MOVED), arg0); }

		/// <summary>
		/// Format: Photo Prompt
		/// <value>Photos Selected: {0}</value>
		/// </summary>
		[NotNull]
		public static string PHOTOS_SELECTED([NotNull] object arg0) { return RC.GetStr(nameof(PHOTOS_SELECTED), arg0); }

		/// <summary>
		/// Format: Picture...
		/// <value>Picture</value>
		/// </summary>
		[NotNull]
		public static string PICTURE { get { return RC.GetStr(nameof(PICTURE)); } }

		/// <summary>
		/// Format: Picture...
		/// <value>Picture Taken</value>
		/// </summary>
		[NotNull]
		public static string PICTURE_TAKEN { get { return RC.GetStr(nameof(PICTURE_TAKEN)); } }

		/// <summary>
		/// Format: Pitch
		/// 
		/// Pitch of the roof.
		/// <value>Pitch</value>
		/// </summary>
		[NotNull]
		public static string PITCH { get { return RC.GetStr(nameof(PITCH)); } }

		/// <summary>
		/// Format: Options dialog button caption (not impl)...
		/// Play Instruction Video
		/// <value>Play Instruction Video</value>
		/// </summary>
		[NotNull]
		public static string PLAY_INSTRUCTION_VIDEO { get { return RC.GetStr(nameof(PLAY_INSTRUCTION_VIDEO)); } }

		/// <summary>
		/// Format: Video playback error
		/// <value>Playback Error</value>
		/// </summary>
		[NotNull]
		public static string PLAYBACK_ERROR { get { return RC.GetStr(nameof(PLAYBACK_ERROR)); } }

		/// <summary>
		/// Format: Video playback error
		/// 
		/// label in VideoNotesForm
		/// <value>Unable to play this video.\nPlease connect to the internet to download the latest app update.</value>
		/// </summary>
		[NotNull]
		public static string PLAYBACK_ERROR_FULL_DESCRIPTION { get { return RC.GetStr(nameof(PLAYBACK_ERROR_FULL_DESCRIPTION)); } }

		/// <summary>
		/// Format: Note: - Client Add New Category...
		/// Choose another caption
		/// <value><![CDATA[
		/// Please choose a different category. 
		/// A category with that name already exists. 
		/// ]]></value>
		/// </summary>
		[NotNull]
		public static string PLEASE_CHOOSE_A_DIFFERENT_CATEGORY { get { return RC.GetStr(nameof(PLEASE_CHOOSE_A_DIFFERENT_CATEGORY)); } }

		/// <summary>
		/// Format: error message for price list download...
		/// <value>Please connect to the internet to initiate price list download.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_CONNECT_TO_THE_INTERNET { get { return RC.GetStr(nameof(PLEASE_CONNECT_TO_THE_INTERNET)); } }

		/// <summary>
		/// Format: Internet connectivity lost mid-claim.
		/// <value>Can't perform your voice search because the internet connection was lost. Please check your data connection and re-try.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_CONNECT_TO_THE_INTERNET_TO_USE_VOICE_SEARCH { get { return RC.GetStr(nameof(PLEASE_CONNECT_TO_THE_INTERNET_TO_USE_VOICE_SEARCH)); } }

		/// <summary>
		/// Format: Missing required fields message...
		/// <value>Please correct the highlighted error(s).</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_CORRECT_ERROR_MESSAGE { get { return RC.GetStr(nameof(PLEASE_CORRECT_ERROR_MESSAGE)); } }

		/// <summary>
		/// Format: Error message...
		/// <value>Please enter a document code.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_ENTER_A_DOC_CODE { get { return RC.GetStr(nameof(PLEASE_ENTER_A_DOC_CODE)); } }

		/// <summary>
		/// Format: Error message...
		/// <value>Please enter a level code.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_ENTER_A_LEVEL_CODE { get { return RC.GetStr(nameof(PLEASE_ENTER_A_LEVEL_CODE)); } }

		/// <summary>
		/// Format: Info and error messages...
		/// <value>Please enter the required information.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_ENTER_THE_REQUIRED_INFORMATION { get { return RC.GetStr(nameof(PLEASE_ENTER_THE_REQUIRED_INFORMATION)); } }

		/// <summary>
		/// Format: Client Registration...
		/// Message shown in client registration dialog about Servicing licenses.
		/// <value>Please register</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_REGISTER { get { return RC.GetStr(nameof(PLEASE_REGISTER)); } }

		/// <summary>
		/// Format: RESTART_APP...
		/// <value>Please restart CMH to take affect.</value>
		/// </summary>
		[NotNull]
		public static string PLEASE_RESTART_APP { get { return RC.GetStr(nameof(PLEASE_RESTART_APP)); } }

		/// <summary>
		/// Format: Pocket...
		/// (Used to)indicate that a wall is being drawn by the pocket sizes.
		/// <value>Pocket</value>
		/// </summary>
		[NotNull]
		public static string POCKET { get { return RC.GetStr(nameof(POCKET)); } }

		/// <summary>
		/// Format: anti-alias
		/// 
		/// Point skew tool cursor mode...
		/// Point...
		/// <value>Point</value>
		/// </summary>
		[NotNull]
		public static string POINT { get { return RC.GetStr(nameof(POINT)); } }

		/// <summary>
		/// Format: Policy Deductible...
		/// <value>Policy Deductible</value>
		/// </summary>
		[NotNull]
		public static string POLICY_DEDUCTIBLE { get { return RC.GetStr(nameof(POLICY_DEDUCTIBLE)); } }

		/// <summary>
		/// Format: Policy Limit...
		/// <value>Policy Limit</value>
		/// </summary>
		[NotNull]
		public static string POLICY_LIMIT { get { return RC.GetStr(nameof(POLICY_LIMIT)); } }

		/// <summary>
		/// Format: Policy Number...
		/// <value>Policy Number</value>
		/// </summary>
		[NotNull]
		public static string POLICY_NUMBER { get { return RC.GetStr(nameof(POLICY_NUMBER)); } }

		/// <summary>
		/// Format: Policy Type...
		/// <value>Policy Type</value>
		/// </summary>
		[NotNull]
		public static string POLICY_TYPE { get { return RC.GetStr(nameof(POLICY_TYPE)); } }

		/// <summary>
		/// Format: Baseline claim details - Type of address (both postal and location).
		/// <value>Postal</value>
		/// </summary>
		[NotNull]
		public static string POSTAL { get { return RC.GetStr(nameof(POSTAL)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Comp.</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_COMP { get { return RC.GetStr(nameof(PR_ST_A_COMP)); } }

		/// <summary>
		/// Format: Database column value for a specific claim status...
		/// 
		/// Awaiting Compensation status value (DB Value used to lookup a String resource key = ProjectStatusValueMapping[DbColValue])
		/// <value>ADJ</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_DOWN { get { return RC.GetStr(nameof(PR_ST_A_DOWN)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Out</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_OUT { get { return RC.GetStr(nameof(PR_ST_A_OUT)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Pend</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_PEND { get { return RC.GetStr(nameof(PR_ST_A_PEND)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Prog</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_PROG { get { return RC.GetStr(nameof(PR_ST_A_PROG)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Transfer</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_A_UP { get { return RC.GetStr(nameof(PR_ST_A_UP)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Supplement Complete</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_C_COMP { get { return RC.GetStr(nameof(PR_ST_C_COMP)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Completed/Upload</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_C_DOWN { get { return RC.GetStr(nameof(PR_ST_C_DOWN)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Supplement Checked Out</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_C_OUT { get { return RC.GetStr(nameof(PR_ST_C_OUT)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Supplement In Progress</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_C_PROG { get { return RC.GetStr(nameof(PR_ST_C_PROG)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status: Closed - Need to Transfer...
		/// <value>Supplement Transferred</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_C_UP { get { return RC.GetStr(nameof(PR_ST_C_UP)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Closed Out</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_CL_OUT { get { return RC.GetStr(nameof(PR_ST_CL_OUT)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Closed</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_CLOSED { get { return RC.GetStr(nameof(PR_ST_CLOSED)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// 
		/// Status: Completed Not Transferred
		/// Claim Status
		/// <value>Completed</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_COMP { get { return RC.GetStr(nameof(PR_ST_COMP)); } }

		/// <summary>
		/// Format: Phoenix - Status...
		/// <value>Claim Down</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_DOWN { get { return RC.GetStr(nameof(PR_ST_DOWN)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Complete - Finaling</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_F_COMP { get { return RC.GetStr(nameof(PR_ST_F_COMP)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Finaling Out</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_F_OUT { get { return RC.GetStr(nameof(PR_ST_F_OUT)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Finaling</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_F_PROG { get { return RC.GetStr(nameof(PR_ST_F_PROG)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Awaiting Finaling Transfer</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_F_UP { get { return RC.GetStr(nameof(PR_ST_F_UP)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status: Closed - Still has a lock restored...
		/// <value>Reopened</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_LOCKBROKEN { get { return RC.GetStr(nameof(PR_ST_LOCKBROKEN)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status: Closed - Still has a lock restored that isn't found (Lock file exists since lockbroken status entered)...
		/// <value>Reopened</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_LOCKBROKEN_NOT_FOUND { get { return RC.GetStr(nameof(PR_ST_LOCKBROKEN_NOT_FOUND)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>New Claim</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_NEW { get { return RC.GetStr(nameof(PR_ST_NEW)); } }

		/// <summary>
		/// Format: Phoenix - Status...
		/// <value>No Status</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_NO_STAT { get { return RC.GetStr(nameof(PR_ST_NO_STAT)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Pending</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_PEND { get { return RC.GetStr(nameof(PR_ST_PEND)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>Claim in Progress</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_PROG { get { return RC.GetStr(nameof(PR_ST_PROG)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Supp Qr Comp</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_COMP { get { return RC.GetStr(nameof(PR_ST_QR_COMP)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Quick Review Download</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_DOWN { get { return RC.GetStr(nameof(PR_ST_QR_DOWN)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Quick Review Out</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_OUT { get { return RC.GetStr(nameof(PR_ST_QR_OUT)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Quick Review Prog</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_PROG { get { return RC.GetStr(nameof(PR_ST_QR_PROG)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>QR In Review</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_REVIEW { get { return RC.GetStr(nameof(PR_ST_QR_REVIEW)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Quick Review Trans</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_QR_UP { get { return RC.GetStr(nameof(PR_ST_QR_UP)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status: Closed - Still has a lock restored...
		/// <value>Reopened</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_REASGN { get { return RC.GetStr(nameof(PR_ST_REASGN)); } }

		/// <summary>
		/// Format: Phoenix - Claim Status...
		/// <value>In Review</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_REVIEW { get { return RC.GetStr(nameof(PR_ST_REVIEW)); } }

		/// <summary>
		/// Format: Phoenix - Transferred...
		/// <value>Transferred</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_UP { get { return RC.GetStr(nameof(PR_ST_UP)); } }

		/// <summary>
		/// Format: Phoenix - Self-Check in...
		/// <value>Self-Check In</value>
		/// </summary>
		[NotNull]
		public static string PR_ST_X_PROG { get { return RC.GetStr(nameof(PR_ST_X_PROG)); } }

		/// <summary>
		/// Format: Name of XM Photos folder, string must not be trimmed!
		/// Preliminary Report
		/// <value>Preliminary Report</value>
		/// </summary>
		[NotNull]
		public static string PRELIMINARY_REPORT_ALBUM_NAME { get { return RC.GetStr(nameof(PRELIMINARY_REPORT_ALBUM_NAME)); } }

		/// <summary>
		/// Format: Hint for new notes list
		/// <value>Press + to add new notes.</value>
		/// </summary>
		[NotNull]
		public static string PRESS_PLUS_TO_ADD { get { return RC.GetStr(nameof(PRESS_PLUS_TO_ADD)); } }

		/// <summary>
		/// Format: Previous job info...
		/// <value>Previous Loss</value>
		/// </summary>
		[NotNull]
		public static string PREVIOUS_LOSS { get { return RC.GetStr(nameof(PREVIOUS_LOSS)); } }

		/// <summary>
		/// Format: Price...
		/// <value>Price</value>
		/// </summary>
		[NotNull]
		public static string PRICE { get { return RC.GetStr(nameof(PRICE)); } }

		/// <summary>
		/// Format: Manage Lists...
		/// Common...
		/// <value>Price List</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST { get { return RC.GetStr(nameof(PRICE_LIST)); } }

		/// <summary>
		/// Format: Price List Operation Busy
		/// Message shown when a price list download operation is progress.
		/// 
		/// alert
		/// <value>A price list download operation is currently in progress.</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_DOWNLOAD_BUSY { get { return RC.GetStr(nameof(PRICE_LIST_DOWNLOAD_BUSY)); } }

		/// <summary>
		/// Format: YPS...
		/// 
		/// alert
		/// Price List Download Error Message
		/// <value>New price lists are available for download. Please check your internet connection and try again from</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_DOWNLOAD_ERROR_MESSAGE { get { return RC.GetStr(nameof(PRICE_LIST_DOWNLOAD_ERROR_MESSAGE)); } }

		/// <summary>
		/// Format: YPS...
		/// 
		/// Title for the activity indicator displayed while a price list is downloading...
		/// 
		/// Price List Info
		/// <value>Price List Error</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_ERROR { get { return RC.GetStr(nameof(PRICE_LIST_ERROR)); } }

		/// <summary>
		/// Format: YPS...
		/// 
		/// Used in alert body to denote both a price list and a claim have the "same" price list, did you mean to switch it...
		/// Price List Exists
		/// <value>Price list exists.</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_EXISTS { get { return RC.GetStr(nameof(PRICE_LIST_EXISTS)); } }

		/// <summary>
		/// Format: Price List Failed To Download
		/// 
		/// Message shown when an automatic price list download fails...
		/// <value>The {0} pricelist failed to download.</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_FAILED_TO_DOWNLOAD([NotNull] object arg0) { return RC.GetStr(nameof(PRICE_LIST_FAILED_TO_DOWNLOAD), arg0); }

		/// <summary>
		/// Format: Price List Items Added
		/// Message shown when the line items from a price lists are inserted into a macro
		/// 0: Number of line items
		/// 1: Price list name
		/// <value>{0} item(s) from the {1} price list were successfully added to the macro.</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_ITEMS_ADDED_TO_MACRO([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr(nameof(PRICE_LIST_ITEMS_ADDED_TO_MACRO), arg0, arg1); }

		/// <summary>
		/// Format: YPS...
		/// 
		/// <value>Price List Not Found.</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_NOT_FOUND { get { return RC.GetStr(nameof(PRICE_LIST_NOT_FOUND)); } }
		
		/// <summary>
		/// Format: YPS...
		/// <value>Price Lists</value>
		/// </summary>
		[NotNull]
		public static string PRICE_LISTS { get { return RC.GetStr(nameof(PRICE_LISTS)); } }

		/// <summary>
		/// Format: Data Entry Menu - Pricing...
		/// <value>Pricing</value>
		/// </summary>
		[NotNull]
		public static string PRICING { get { return RC.GetStr(nameof(PRICING)); } }

		/// <summary>
		/// Format: Agent Plus
		/// Primary...
		/// <value>Primary</value>
		/// </summary>
		[NotNull]
		public static string PRIMARY { get { return RC.GetStr(nameof(PRIMARY)); } }

		/// <summary>
		/// Format: PRINT
		/// Text...
		/// <value>Print</value>
		/// </summary>
		[NotNull]
		public static string PRINT { get { return RC.GetStr(nameof(PRINT)); } }

		/// <summary>
		/// Format: Used in a message to inform the user that a claim is being Site Access printed.
		/// 
		/// 
		/// Printed Onsite
		/// <value>Printed Onsite</value>
		/// </summary>
		[NotNull]
		public static string PRINTED_ONSITE { get { return RC.GetStr(nameof(PRINTED_ONSITE)); } }

		/// <summary>
		/// Format: YPS...
		/// <value>PriceList</value>
		/// </summary>
		[NotNull]
		public static string PRM_CHK_PRICE_LIST { get { return RC.GetStr(nameof(PRM_CHK_PRICE_LIST)); } }

		/// <summary>
		/// Format: YPS...
		/// <value>Inc List</value>
		/// </summary>
		[NotNull]
		public static string PRM_OVERHEAD { get { return RC.GetStr(nameof(PRM_OVERHEAD)); } }

		/// <summary>
		/// Format: YPS...
		/// <value>PriceList</value>
		/// </summary>
		[NotNull]
		public static string PRM_PRICE_LIST { get { return RC.GetStr(nameof(PRM_PRICE_LIST)); } }

		/// <summary>
		/// Format: YPS...
		/// <value>Inc List</value>
		/// </summary>
		[NotNull]
		public static string PRM_PROFIT { get { return RC.GetStr(nameof(PRM_PROFIT)); } }

		/// <summary>
		/// Format: Success dialog message...
		/// Button caption...
		/// Proceed To Clear Walls
		/// <value>Proceed To Clear Walls</value>
		/// </summary>
		[NotNull]
		public static string PROCEED_TO_CLEAR_WALLS { get { return RC.GetStr(nameof(PROCEED_TO_CLEAR_WALLS)); } }

		/// <summary>
		/// Format: Item List Update Dialog...
		/// <value>Error processing data. Operation canceled.</value>
		/// </summary>
		[NotNull]
		public static string PROCESSING_DATA_ERROR { get { return RC.GetStr(nameof(PROCESSING_DATA_ERROR)); } }

		/// <summary>
		/// Format: Item List Update Dialog...
		/// <value>Processing downloaded data...</value>
		/// </summary>
		[NotNull]
		public static string PROCESSING_DOWNLOADED_DATA { get { return RC.GetStr(nameof(PROCESSING_DOWNLOADED_DATA)); } }

		/// <summary>
		/// Format: SiteMate (Image processing)
		/// <value>Processing Images ..</value>
		/// </summary>
		[NotNull]
		public static string PROCESSING_IMAGES { get { return RC.GetStr(nameof(PROCESSING_IMAGES)); } }

		/// <summary>
		/// Format: Zone abbreviation...
		/// <value>Prod</value>
		/// </summary>
		[NotNull]
		public static string PROD { get { return RC.GetStr(nameof(PROD)); } }

		/// <summary>
		/// Format: Download profile page composition tool instance.
		/// 
		/// Settings Caption
		/// Profile
		/// <value>Profile</value>
		/// </summary>
		[NotNull]
		public static string PROFILE { get { return RC.GetStr(nameof(PROFILE)); } }

		/// <summary>
		/// Format: Profile Data
		/// <value>Profile Data</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_DATA { get { return RC.GetStr(nameof(PROFILE_DATA)); } }

		/// <summary>
		/// Format: SYN...
		/// <value>{0} profile data is not installed.</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_NOT_INSTALLED([NotNull] object arg0) { return RC.GetStr(nameof(PROFILE_NOT_INSTALLED), arg0); }

		/// <summary>
		/// Format: P_ErrorMessage...
		/// <value>Unable to read profile settings.</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SETTINGS_NOT_FOUND { get { return RC.GetStr(nameof(PROFILE_SETTINGS_NOT_FOUND)); } }

		/// <summary>
		/// Format: Shown if the profile filter has no profile content.
		/// 
		/// alert desciription for global profile sync failure
		/// DOWNLOAD_PROFILE_SYNC_DESCRIPTION
		/// <value>No Jalterel® desktop profiles were updated successfully.</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_DESCRIPTION { get { return RC.GetStr(nameof(PROFILE_SYNC_DESCRIPTION)); } }

		/// <summary>
		/// Format: HOM
		/// 
		/// alert title on sync failure
		/// DOWNLOAD_PROFILE_SYNC_ERROR
		/// <value>Error Notice</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_ERROR { get { return RC.GetStr(nameof(PROFILE_SYNC_ERROR)); } }

		/// <summary>
		/// Format: alert title on connection failure
		/// 
		/// YPS DL-elim connection error title
		/// DOWNLOAD_PROFILE_SYNC_ERROR_CONNEXION
		/// <value>Please connect to wifi.</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_ERROR_CONNECTION { get { return RC.GetStr(nameof(PROFILE_SYNC_ERROR_CONNECTION)); } }

		/// <summary>
		/// Format: Removing profile from profile filter logging message
		/// <value>No Jalterel® desktop profiles were updated successfully for: {0}</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_ERROR_REMOVING_FROM_FILTER([NotNull] object arg0) { return RC.GetStr(nameof(PROFILE_SYNC_ERROR_REMOVING_FROM_FILTER), arg0); }

		/// <summary>
		/// Format: 
		/// Synchronizing profiles status message. Used when no company instances are selected...
		/// No profiles to sync
		/// <value>{0}</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_PROGRESS([NotNull] object arg0) { return RC.GetStr(nameof(PROFILE_SYNC_PROGRESS), arg0); }

		/// <summary>
		/// Format: Title for the global profile sync alert...
		/// Profile Sync
		/// <value>Profile Sync</value>
		/// </summary>
		[NotNull]
		public static string PROFILE_SYNC_TITLE { get { return RC.GetStr(nameof(PROFILE_SYNC_TITLE)); } }

		/// <summary>
		/// Format: Synchronizing profiles status message...
		/// "Profiles" button caption..
		/// ->Profiles
		/// <value>Profiles</value>
		/// </summary>
		[NotNull]
		public static string PROFILES { get { return RC.GetStr(nameof(PROFILES)); } }

		/// <summary>
		/// Format: Xhr Login.
		/// 
		/// Failed to download profiles message...
		/// <value>Profiles Failed</value>
		/// </summary>
		[NotNull]
		public static string PROFILES_FAILED { get { return RC.GetStr(nameof(PROFILES_FAILED)); } }

		/// <summary>
		/// Format: Profit...
		/// <value>Profit</value>
		/// </summary>
		[NotNull]
		public static string PROFIT { get { return RC.GetStr(nameof(PROFIT)); } }

		/// <summary>
		/// Format: Profile filter load failure error message...
		/// <value>Error loading active profiles.</value>
		/// </summary>
		[NotNull]
		public static string PROJ_FILTER_LOAD_FAIL { get { return RC.GetStr(nameof(PROJ_FILTER_LOAD_FAIL)); } }

		/// <summary>
		/// Format: Profile filter save failure...
		/// 
		/// Error message shown when the profile filter fails to save.
		/// <value>Error saving profile filter.</value>
		/// </summary>
		[NotNull]
		public static string PROJ_FILTER_UPDATE_FAIL { get { return RC.GetStr(nameof(PROJ_FILTER_UPDATE_FAIL)); } }

		/// <summary>
		/// Format: Zone Download Attempt Broken Lock.
		/// <value>Your lock has been broken.</value>
		/// </summary>
		[NotNull]
		public static string PROJ_LOCK_BROKEN { get { return RC.GetStr(nameof(PROJ_LOCK_BROKEN)); } }

		/// <summary>
		/// Format: Zone Download Attempt Broken Lock Title.
		/// <value>Lock Broken</value>
		/// </summary>
		[NotNull]
		public static string PROJ_LOCK_BROKEN_TITLE { get { return RC.GetStr(nameof(PROJ_LOCK_BROKEN_TITLE)); } }

		/// <summary>
		/// Format: Zone Download Attempt Broken Lock when claim completed.
		/// <value>Your lock has been broken. The Claim will be moved to Closed status.</value>
		/// </summary>
		[NotNull]
		public static string PROJ_LOCK_BROKEN_WHILE_COMPLETING { get { return RC.GetStr(nameof(PROJ_LOCK_BROKEN_WHILE_COMPLETING)); } }

		/// <summary>
		/// Format: Message shown in claim downloader when a project lock error is returned, project is locked...
		/// <value>Claim checked out to {0} on {1}. Please try again later.</value>
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr(nameof(PROJECT_CHECKED_OUT), arg0, arg1); }

		/// <summary>
		/// Format: Message shown in claim downloader when a project lock issue is returned, project is locked w/o a lock...
		/// <value>Claim checked out. Forcing lock reset... try again later.</value>
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT_RESET { get { return RC.GetStr(nameof(PROJECT_CHECKED_OUT_RESET)); } }

		/// <summary>
		/// Format: Message shown in claim downloader when a project lock issue is returned, project is locked w/o a lock and lock file hasn't propogated yet..
		/// <value>Claim checked out. Forcing lock reset... Please try again in a few seconds.</value>
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT_RESET_NOT_FOUND { get { return RC.GetStr(nameof(PROJECT_CHECKED_OUT_RESET_NOT_FOUND)); } }
	}
}
