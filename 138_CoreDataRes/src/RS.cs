#pragma warning disable 1591

namespace Core.Data.Res {
	
	
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	public static partial class RS {
		
		/// <summary>
		///   Looks up a localized string similar to ({0} selected row(s)).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_SELECTED_ROW([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The "_0_SELECTED_ROW" and "_0_SELECTED_ROWS" keys are separate entries whose texts
			// differ only in capitalisation. Editing one leaves the other unchanged.
			return RC.GetStr("_0_SELECTED_ROW", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to ({0} Selected row(s)).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_SELECTED_ROWS([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// This key is distinct from "_0_SELECTED_ROW" even though both texts take one count
			// argument. The key string must keep the trailing S.
			return RC.GetStr("_0_SELECTED_ROWS", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to
		///&lt;font size="2.5"&gt;&lt;font color="#990000"&gt;
		///Questionnaire&lt;/font&gt;:{0}&lt;br&gt;
		///
		///&lt;br&gt;
		///&lt;/font&gt;
		///&lt;font size="3"&gt;&lt;b&gt;GENERAL CONTENTS&lt;/b&gt;&lt;br&gt;
		///&lt;b&gt;&lt;br&gt;
		///&lt;/b&gt;Choice of date format&lt;br&gt;
		///Change Password Setting&lt;br&gt;
		///Change session time out setting&lt;br&gt;
		///Display Settings (Font, Theme)&lt;br&gt;
		///List/Grid row count options&lt;br&gt;
		///Automatic sign in and out options&lt;br&gt;
		///
		///&lt;br&gt;
		///&lt;/font&gt;&lt;img alt="" src="file:///C:/Users/user1/Desktop/tuTheek.JPG" align="baseline" border="0" height="654" width="833"&gt;&lt;font size="3"&gt;
		///
		///&lt;br&gt; 
		///&lt;br&gt;
		///&lt;b&gt;DISP [rest of string was truncated]&quot;;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_UNINSTALL_BACKUP([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The stored text is HTML markup with one placeholder. The argument is inserted where
			// the questionnaire name appears, so callers render the result as HTML rather than as
			// plain text.
			return RC.GetStr("_0_UNINSTALL_BACKUP", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} will perform a complete backup of {1} data, including all structure and index definitions.
		///Any database objects that are present in the database being backed up, but not in {0} will be also be backed up by this utility.
		///It is needed to be able to restore ANY lost data, if your database is somehow damaged. {0}&apos;s backup utility will
		///have the ability to completely restore all of your {1} data from the complete backup data files it creates.&lt;br&gt;&lt;br&gt;
		///
		///You should perform a backup of all of your {1} databases at regular intervals to insure data integrity. 
		///While the data and structure can be restored from the Sql Server logs and .mdf file, those 
		///Sql Server tools are rather complex to use. After the IT staff h [rest of string was truncated]&quot;;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_WILL_PERFORM_A_BACKUP_OF([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The text uses {0} several times and also {1}, but only one argument is passed here.
			// Every {0} occurrence receives the same value.
			return RC.GetStr("_0_WILL_PERFORM_A_BACKUP_OF", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to 5) Adjustments Checkbox.&lt;br&gt;
		///Copies adjustment notes from this workfile to a new workfile, when this option is checked, 
		///and the new workfiles are created in the Claim Toolbar.
		///
		///  
		///
		///&lt;br&gt;&lt;br&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _1_5 {
			// Keys "_1_5" through "_5_5" hold numbered help sections, but the key number does not
			// match the section number inside the text. "_5_5" holds section 1 and "_1_5" holds
			// section 5, so ordering by key does not give the reading order.
			get {
				return RC.GetStr("_1_5");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 2) Activities Section.&lt;br&gt;
		///For all claims (workfile levels), activities can be created using the associated activities from the
		///workfile groups for this task (if any groups).  For activites (workfile levels) activities can be 
		///created using associated cost categories from the workfile groups for this task (if any groups).
		///Either an insert workfile, or an update or replace can be added to the selected leve [rest of string was truncated]&quot;;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _2_5 {
			get {
				return RC.GetStr("_2_5");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 3) Rooms Section.&lt;br&gt;
		///This section is valid for activities (workfile levels) only (indicated by the icon in the tree).
		///Insert workfile or update new cost items can be created for rooms using associated
		///activities from the workfile groups from this task (if any groups). If no workfile groups for this task,
		///rooms can be created linked to an associated cost category if there are cost categories assigned
		///to this task (if any cost categories ) 
		///&lt;br&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _3_5 {
			get {
				return RC.GetStr("_3_5");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 4) Items Section.&lt;br&gt;
		///This section is valid for rooms (work file levels) only (indicated by the icon in the tree).
		///Only new cost items can be added. Any Choices Act. Template, B1 Repare/Replace Template,Common Act Templates,
		///or Common Cost Templates can be used to create new cost items on the selected room.
		///&lt;br&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _4_5 {
			get {
				return RC.GetStr("_4_5");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 1) General Section.&lt;br&gt;
		///At the highest level of the folder, or at the level of the claim (file), the 
		///note template files can be opened and images added (these are note like modifications),
		///Insert new workfiles or create new activities with this folder selected in the tree.&lt;br&gt;&lt;br&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _5_5 {
			// This key holds section "1) General Section", not section 5. Any code that lists the
			// sections should order them by the number in the text, not by the key.
			get {
				return RC.GetStr("_5_5");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Accept.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _ACCEPT {
			get {
				// "_ACCEPT" and "ACCEPT" are separate keys with the same English text. A
				// translation has to be supplied for each one.
				return RC.GetStr("_ACCEPT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _ADD {
			get {
				// "_ADD", "ADD" and "ADD_BUTTON" are three keys with the same English text.
				// Changing one does not change the others.
				return RC.GetStr("_ADD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Backup my data before updating.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _BACKUP_MY_DATA_BEFORE {
			get {
				return RC.GetStr("_BACKUP_MY_DATA_BEFORE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Bold.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _BOLD {
			get {
				// The ampersand in the stored text marks the access key letter for a menu or
				// button caption.
				return RC.GetStr("_BOLD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Both Local and Network Data.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _BOTH_LOCAL_AND_NETWORK_DATA {
			get {
				return RC.GetStr("_BOTH_LOCAL_AND_NETWORK_DATA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Browse....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _BROWSE {
			get {
				// The trailing ellipsis is part of the stored text. Callers do not append one.
				return RC.GetStr("_BROWSE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Cancel.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _CANCEL {
			get {
				return RC.GetStr("_CANCEL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Change....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _CHANGE {
			get {
				return RC.GetStr("_CHANGE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Close this window upon successful processing.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _CLOSE_THIS_WINDOW_UPON {
			get {
				return RC.GetStr("_CLOSE_THIS_WINDOW_UPON");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;{0} Configuration....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _CONFIGURATION([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The single argument is the name shown before "Configuration". The ampersand in the
			// stored text marks the menu access key, so a caller does not need to add one.
			return RC.GetStr("_CONFIGURATION", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Custom.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _CUSTOM {
			get {
				return RC.GetStr("_CUSTOM");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Database.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _DATABASE {
			get {
				return RC.GetStr("_DATABASE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to D&amp;own.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _DOWN {
			get {
				// The ampersand sits before "o", so O rather than D is the access key.
				return RC.GetStr("_DOWN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Duplicate.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _DUPLICATE {
			get {
				return RC.GetStr("_DUPLICATE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Edit.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _EDIT {
			get {
				return RC.GetStr("_EDIT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to E&amp;xit.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _EXIT {
			// The ampersand before "x" makes X the access key. Another caption in the same menu
			// using the same letter would clash with it.
			get {
				return RC.GetStr("_EXIT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;File.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _FILE {
			get {
				return RC.GetStr("_FILE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Find....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _FIND_ELLIPSIS {
			get {
				return RC.GetStr("_FIND_ELLIPSIS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Find Next.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _FIND_NEXT {
			get {
				return RC.GetStr("_FIND_NEXT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Finish.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _FINISH {
			get {
				return RC.GetStr("_FINISH");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Go.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _GO {
			get {
				return RC.GetStr("_GO");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Italic.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _ITALIC {
			get {
				return RC.GetStr("_ITALIC");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Item Count.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _ITEM_COUNT {
			get {
				return RC.GetStr("_ITEM_COUNT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &lt;&lt; &amp;Back.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _LESS_THAN_LESS_THAN_BACK {
			get {
				// The member name spells out the two "<" characters that begin the stored caption,
				// because an identifier cannot contain them.
				return RC.GetStr("_LESS_THAN_LESS_THAN_BACK");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Local Data.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _LOCAL_DATA {
			get {
				return RC.GetStr("_LOCAL_DATA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Max Server Memory (MB).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _MAX_SERVER_MEMORY_MB {
			get {
				return RC.GetStr("_MAX_SERVER_MEMORY_MB");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Network Data.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _NETWORK_DATA {
			get {
				return RC.GetStr("_NETWORK_DATA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Next &gt;&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _NEXT {
			get {
				// The stored caption ends with ">>". The ampersand marks N as the access key.
				return RC.GetStr("_NEXT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;OK.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _OK {
			get {
				// The ampersand marks O as the access key for the OK caption.
				return RC.GetStr("_OK");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Options.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _OPTIONS {
			get {
				return RC.GetStr("_OPTIONS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Other Options.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _OTHER_OPTIONS {
			get {
				return RC.GetStr("_OTHER_OPTIONS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Owner.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _OWNER {
			get {
				return RC.GetStr("_OWNER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Password.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _PASSWORD {
			get {
				return RC.GetStr("_PASSWORD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Path (driveletter:\Backup\):.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _PATH_COLON {
			get {
				// The text shows the expected path form in parentheses. It describes the input and
				// does not check it.
				return RC.GetStr("_PATH_COLON");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Printer.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _PRINTER {
			get {
				return RC.GetStr("_PRINTER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Redo.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _REDO {
			get {
				return RC.GetStr("_REDO");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Refresh.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _REFRESH {
			get {
				return RC.GetStr("_REFRESH");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Replace.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _REPLACE {
			get {
				return RC.GetStr("_REPLACE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Results.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _RESULTS {
			get {
				return RC.GetStr("_RESULTS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Save.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SAVE {
			get {
				// The ampersand marks S as the access key. "_SAVE_AS_ELLIPSIS" puts its marker on
				// A to avoid a clash.
				return RC.GetStr("_SAVE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Save &amp;As....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SAVE_AS_ELLIPSIS {
			get {
				// The ampersand sits on "A" so that this caption does not share S with "_SAVE".
				return RC.GetStr("_SAVE_AS_ELLIPSIS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Search.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SEARCH {
			get {
				return RC.GetStr("_SEARCH");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Select All.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SELECT_ALL {
			get {
				return RC.GetStr("_SELECT_ALL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Server.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SERVER {
			get {
				return RC.GetStr("_SERVER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Spell Check....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _SPELL_CHECK_ELLIPSIS {
			get {
				return RC.GetStr("_SPELL_CHECK_ELLIPSIS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Standard.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _STANDARD {
			get {
				return RC.GetStr("_STANDARD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Tools.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _TOOLS {
			get {
				return RC.GetStr("_TOOLS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Underline.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _UNDERLINE {
			get {
				// This caption has the same access letter as "_UP".
				return RC.GetStr("_UNDERLINE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Up.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _UP {
			get {
				// The ampersand marks U as the access key. "_UNDERLINE" uses the same letter.
				return RC.GetStr("_UP");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Use.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _USE {
			get {
				return RC.GetStr("_USE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to User.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _USER {
			get {
				return RC.GetStr("_USER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} can not be found.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_CANNOT_BE_FOUND([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The lookup key keeps the literal "{0}" text, so it differs from the member name.
			// Renaming the key in the resource file without updating this string breaks the link
			// between the two.
			return RC.GetStr("{0}_CANNOT_BE_FOUND", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to FendaNex {0} does not have any Program Licenses on it&apos;s information record in the
		///membership database. You can not purchase any Programs until Program Licenses are available. Please contact technical
		///support.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_HAS_NO_LICENSES([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The key here also carries "{0}" literally and does not follow the member name. Both
			// sides have to be changed together.
			return RC.GetStr("{0}_HAS_NO_LICENSES", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} Matching Items.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_MATCHING_ITEMS([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// As with the other "{0}" keys, the braces belong to the key name. They are not filled
			// in by the argument passed alongside.
			return RC.GetStr("{0}_MATCHING_ITEMS", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} of {1}.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _0_OF_1([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
			
			// The key contains both "{0}" and "{1}" as plain text. The two arguments are passed
			// separately, in that order, and the order must match the placeholders in the stored
			// text.
			return RC.GetStr("{0}_OF_{1}", arg0, arg1);
		}
		
		/// <summary>
		///   Looks up a localized string similar to &lt;NONE&gt;.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string GTNONELT {
			// The member name and the key do not match. The key is "<NONE>", angle brackets
			// included. A search by member name will not find the resource entry.
			get {
				return RC.GetStr("<NONE>");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 1 new profile installed.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _1_NEW_PROFILE_INSTALLED {
			// The key starts with a digit while the member name adds a leading underscore, because
			// a C# identifier cannot begin with a digit. Keep the key without the underscore.
			get {
				return RC.GetStr("1_NEW_PROFILE_INSTALLED");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to 24 Hour Online Support.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string _24_HOUR_ONLINE_SUPPORT {
			// The key drops the leading underscore that the member name needs, for the same digit
			// rule as above.
			get {
				return RC.GetStr("24_HOUR_ONLINE_SUPPORT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to A file named &apos;{0}&apos; already exists, overwrite it.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string A_FILE_NAMED_0_ALREADY_EXISTS_OVERWRITE_IT([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The key embeds "{0}" as literal text. The single argument is passed separately for
			// the quoted file name.
			return RC.GetStr("A_FILE_NAMED_{0}_ALREADY_EXISTS_OVERWRITE_IT", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to A file with extension &apos;{0}&apos; already exists in the SmartObject.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string A_FILE_WITH_EXTENSION_0_ALREADY_EXISTS_IN_THE_SMARTOBJECT([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The key embeds "{0}" as literal text. The argument is passed separately for the
			// quoted extension.
			return RC.GetStr("A_FILE_WITH_EXTENSION_{0}_ALREADY_EXISTS_IN_THE_SMARTOBJECT", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Aberdeen.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ABERDEEN {
			get {
				// Region names such as US states and UK counties share this class with interface
				// texts. Their keys are the upper-case names with spaces turned into underscores,
				// for example "ARGYLL_AND_BUTE".
				return RC.GetStr("ABERDEEN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Aberdeenshire.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ABERDEENSHIRE {
			get {
				return RC.GetStr("ABERDEENSHIRE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to About.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ABOUT_DIALOG_ABOUT {
			get {
				return RC.GetStr("ABOUT_DIALOG_ABOUT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Version:.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ABOUT_DIALOG_VERSION {
			get {
				return RC.GetStr("ABOUT_DIALOG_VERSION");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to About FendaNex.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ABOUT_FENDANEX {
			get {
				return RC.GetStr("ABOUT_FENDANEX");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Accept.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACCEPT {
			get {
				return RC.GetStr("ACCEPT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The account for {0} is disabled. Please click save or apply to redisplay{0}.
		///
		///An account password reset email has been generated to allow the user to specify a new password. Click On the Logins Tab to 
		///Find or Change the password of a Login. Changes made to password block will take effect on the Server when SAVE or APPLY button is pressed 
		///on License Manager.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACCOUNT_DISABLED_COMPANY([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The single argument is used twice in the stored text, and both places receive the
			// same value.
			return RC.GetStr("ACCOUNT_DISABLED_COMPANY", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Install Updates Only.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_INST_ONLY {
			get {
				return RC.GetStr("ACT_INST_ONLY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Material Update Only.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_MAT_ONLY {
			get {
				return RC.GetStr("ACT_MAT_ONLY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Remove And Replace.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_REM_REP {
			get {
				return RC.GetStr("ACT_REM_REP");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Remove.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_REMOVE {
			get {
				// The ampersand marks R as the access key. "ACT_RESET" uses the same letter.
				return RC.GetStr("ACT_REMOVE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Repair.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_REPAIR {
			get {
				return RC.GetStr("ACT_REPAIR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Repair Damaged Files.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_REPLACE {
			get {
				// The key name says replace, but the stored text is "Repair Damaged Files". The
				// key name does not describe the caption.
				return RC.GetStr("ACT_REPLACE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Reset the database or databases???.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ACT_RESET {
			get {
				// This caption has the same access letter as "ACT_REMOVE". The stored text also
				// ends with several question marks, which are part of the text.
				return RC.GetStr("ACT_RESET");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD {
			get {
				return RC.GetStr("ADD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add All.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD_ALL {
			get {
				return RC.GetStr("ADD_ALL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add Another....
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD_ANOTHER {
			get {
				return RC.GetStr("ADD_ANOTHER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD_BUTTON {
			get {
				return RC.GetStr("ADD_BUTTON");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add Licenses To Your Account.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD_LICENSES_DIALOG_TITLE {
			get {
				return RC.GetStr("ADD_LICENSES_DIALOG_TITLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add Range.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD_RANGE {
			get {
				return RC.GetStr("ADD_RANGE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Add 1st Company or License.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADD1 {
			get {
				return RC.GetStr("ADD1");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Address.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS {
			get {
				return RC.GetStr("ADDRESS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The city is a required field.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_CITY_EMPTY_ERROR {
			get {
				// The address validation messages all follow the ADDRESS_*_EMPTY_ERROR pattern,
				// one for each required field.
				return RC.GetStr("ADDRESS_CITY_EMPTY_ERROR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The county is a required field.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_COUNTY_EMPTY_ERROR {
			get {
				return RC.GetStr("ADDRESS_COUNTY_EMPTY_ERROR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Address:.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_LBL {
			get {
				return RC.GetStr("ADDRESS_LBL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to You will need to reauthenticate using the Membership Activation Code to insure you use the new address.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_MOVED_NEED_TO_CONNECT {
			// The text refers to reauthenticating after an address change. It appears together
			// with "ADDRESS_MOVED_TITLE".
			get {
				return RC.GetStr("ADDRESS_MOVED_NEED_TO_CONNECT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Your Address Has Changed.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_MOVED_TITLE {
			get {
				// This is the title shown with "ADDRESS_MOVED_NEED_TO_CONNECT".
				return RC.GetStr("ADDRESS_MOVED_TITLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Do you wish to change your picking list preference from {0} to {1}?.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_MOVED_WANT_TO_REREGISTER {
			get {
				// This member is a property and takes no arguments, so the caller receives the
				// stored text as it is.
				return RC.GetStr("ADDRESS_MOVED_WANT_TO_REREGISTER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The state is a required field.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_STATE_EMPTY_ERROR {
			get {
				return RC.GetStr("ADDRESS_STATE_EMPTY_ERROR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The street is a required field.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS_STREET_EMPTY_ERROR {
			get {
				return RC.GetStr("ADDRESS_STREET_EMPTY_ERROR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Address 1.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADDRESS1 {
			get {
				return RC.GetStr("ADDRESS1");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Admin.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN {
			get {
				return RC.GetStr("ADMIN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Administrator Login.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_LOGIN {
			get {
				return RC.GetStr("ADMIN_LOGIN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Administrator Login .
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_LOGIN_MENU {
			get {
				// The stored text differs from "ADMIN_LOGIN" only by a trailing space. It is a
				// separate key, and a translation must keep the difference if the menu layout
				// depends on it.
				return RC.GetStr("ADMIN_LOGIN_MENU");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Password.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_PASSWORD {
			get {
				// "ADMIN_PASSWORD" and "_PASSWORD" are separate keys with the same English text.
				return RC.GetStr("ADMIN_PASSWORD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Administrative roles determine the level of control this user has to manage the account or a some portion of the account. Administrative roles do not affect access to the program or access to any of the program capabilities, it&apos;s purely administrative.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_ROLES_TAB_DESCRIPTION {
			get {
				return RC.GetStr("ADMIN_ROLES_TAB_DESCRIPTION");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to FendaNex ID (xID).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_FENDANEX_ID {
			get {
				// The stored label includes "(xID)", which is the term used in the key
				// "ASSOCIATE_XID".
				return RC.GetStr("ADMIN_FENDANEX_ID");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} Email cannot be found, please locate your FendaNex ID#. 
		///(The ID is a 12 digit number you received when you signed up for the FendaNex 24 Hour Online Support.) 
		///Please contact support for assistance.
		///Please leave your name, company, phone number and email address, and a member of our technical support team will
		///respond as soon as they are able.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMIN_FENDANEX_ID_EMAIL {
			get {
				// This member is a property and takes no arguments, so the caller receives the
				// stored text as it is.
				return RC.GetStr("ADMIN_FENDANEX_ID_EMAIL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Administrative Roles.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ADMINISTRATIVE_ROLES {
			get {
				return RC.GetStr("ADMINISTRATIVE_ROLES");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Aerial Sketch License.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AERIAL_SKETCH_LICENSE {
			get {
				return RC.GetStr("AERIAL_SKETCH_LICENSE");
			}
		}
		
		/// <summary>
		///   Looks up the localized address of the agreement page.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AGREEMENT_LINK {
			get {
				// The stored value is used as a page address rather than display wording. It is
				// still looked up by key, so each language can supply its own.
				return RC.GetStr("AGREEMENT_LINK");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Alabama.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALABAMA {
			get {
				// The US state keys are plain upper-case names with no country prefix, unlike the
				// Australian ones.
				return RC.GetStr("ALABAMA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Alaska.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALASKA {
			get {
				return RC.GetStr("ALASKA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Alberta.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALBERTA {
			get {
				// This key is a plain upper-case name with no country prefix, like the US states.
				return RC.GetStr("ALBERTA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to All configuration files are present..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALL_CONFIG_GOOD {
			get {
				return RC.GetStr("ALL_CONFIG_GOOD");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to All required gallery image files are present..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALL_IMAGES_FOUND_FOR_HTML_FILES {
			get {
				return RC.GetStr("ALL_IMAGES_FOUND_FOR_HTML_FILES");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to All Instances.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALL_INSTANCES_AVAILABLE {
			get {
				// The key name and the stored text differ ("All Instances"). Search by key, not by
				// the displayed wording.
				return RC.GetStr("ALL_INSTANCES_AVAILABLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to All Pages.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALL_PAGES {
			get {
				return RC.GetStr("ALL_PAGES");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to All Rights Reserved..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALL_RIGHTS_RESERVED {
			get {
				return RC.GetStr("ALL_RIGHTS_RESERVED");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Allows you to specify an existing {0} database server or start a new one.  Please select a server before configuring {0}.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALLOWS_YOU_TO_SPECIFY_AN_EXISTING_SERVER {
			get {
				// This member is a property and takes no arguments, so the caller receives the
				// stored text as it is.
				return RC.GetStr("ALLOWS_YOU_TO_SPECIFY_AN_EXISTING_SERVER");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Alphabetical.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALPHABETICAL {
			get {
				return RC.GetStr("ALPHABETICAL");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to It appears the program did not exit properly in that it did not turn off the online session timer.  The timer is expired and the system may not upload your online experience reports.  If program was not properly installed, please call support..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALREADY_IN_VALID_SESSION_DESCRIPTION {
			get {
				// This key and "ALREADY_IN_VALID_SESSION_DESCRIPTION_CONTENTS" hold two different
				// explanations for the same state. They are not interchangeable.
				return RC.GetStr("ALREADY_IN_VALID_SESSION_DESCRIPTION");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to It appears the program did not exit properly in that it did not turn off the online session timer.  Please do a global search for the  file and delete it:.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALREADY_IN_VALID_SESSION_DESCRIPTION_CONTENTS {
			get {
				// The stored text ends with a colon and leaves a gap where a file name would
				// normally go. The caller shows the file name next to it, from
				// "ALREADY_IN_VALID_SESSION_TITLE".
				return RC.GetStr("ALREADY_IN_VALID_SESSION_DESCRIPTION_CONTENTS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to lastSessionInfo.xeps exists.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ALREADY_IN_VALID_SESSION_TITLE {
			get {
				// The stored title names a file, and the description under the key
				// "ALREADY_IN_VALID_SESSION_DESCRIPTION_CONTENTS" asks the user to find and delete
				// a file. Keep the two texts consistent.
				return RC.GetStr("ALREADY_IN_VALID_SESSION_TITLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} is available from ACT.com or MagicPlan Marketplace.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AMAZON_ITEM_AVAILABLE_FROM([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
			
			// Two arguments are passed in order, arg0 then arg1. Each reaches whichever
			// placeholders the stored text defines for it.
			return RC.GetStr("AMAZON_ITEM_AVAILABLE_FROM", arg0, arg1);
		}
		
		/// <summary>
		///   Looks up a localized string similar to An image named &apos;{0}&apos; already exists, overwrite it.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AN_IMAGE_NAMED_0_ALREADY_EXISTS_OVERWRITE_IT([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The key embeds "{0}" as literal text. The argument is passed separately for the
			// quoted image name.
			return RC.GetStr("AN_IMAGE_NAMED_{0}_ALREADY_EXISTS_OVERWRITE_IT", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Angus.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ANGUS {
			get {
				return RC.GetStr("ANGUS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Antrim.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ANTRIM {
			get {
				return RC.GetStr("ANTRIM");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Applicaton Progress ({0} remaining).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APP_PROGRESS([global::Core.Sys.NotNullAttribute()] object arg0) {
			
			// The single argument fills the remaining-amount slot inside the parentheses. For
			// example, an argument of 3 gives a text ending in "(3 remaining)".
			return RC.GetStr("APP_PROGRESS", arg0);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Copyright 2003-2010 FendaNex Solutions Inc..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_COPYRIGHT {
			get {
				return RC.GetStr("APPLICATION_COPYRIGHT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Fendanex Data Manager.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_DESCRIPTION {
			get {
				return RC.GetStr("APPLICATION_DESCRIPTION");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Application Error.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_ERROR {
			get {
				return RC.GetStr("APPLICATION_ERROR");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The program has not been assigned an installation key..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_HAS_NOT_BEEN_ASSIGNED {
			get {
				return RC.GetStr("APPLICATION_HAS_NOT_BEEN_ASSIGNED");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to FendaNex Data Manager.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_TITLE {
			get {
				return RC.GetStr("APPLICATION_TITLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Version 28.0.4700.30617.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_VERSION {
			get {
				// The version string is a resource text. Each language entry carries its own copy
				// and is not derived from the assembly version.
				return RC.GetStr("APPLICATION_VERSION");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to {0} License {1} for {2}
		///You need to renew before the expiration date to maintain your support for the  program.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLICATION_WILL_EXPIRE([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
			
			// Two arguments are passed in order, arg0 then arg1, for the first two placeholders of
			// the stored text.
			return RC.GetStr("APPLICATION_WILL_EXPIRE", arg0, arg1);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Apply.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string APPLY {
			get {
				return RC.GetStr("APPLY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Are you sure you wish to delete the selected item?.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM {
			get {
				// The singular and plural confirmations are separate keys. The caller picks one by
				// the count of selected items.
				return RC.GetStr("ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEM");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Are you sure you wish to delete the selected items?.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS {
			get {
				// This is the plural form, for more than one selected item.
				return RC.GetStr("ARE_YOU_SURE_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Argyll and Bute.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARGYLL_AND_BUTE {
			get {
				// The key follows the region rule: "Argyll and Bute" becomes "ARGYLL_AND_BUTE".
				return RC.GetStr("ARGYLL_AND_BUTE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Arizona.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARIZONA {
			get {
				return RC.GetStr("ARIZONA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Arkansas.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARKANSAS {
			get {
				return RC.GetStr("ARKANSAS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Armagh.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ARMAGH {
			get {
				return RC.GetStr("ARMAGH");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Assigned.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ASSIGNED {
			get {
				return RC.GetStr("ASSIGNED");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Associate.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ASSOCIATE {
			get {
				return RC.GetStr("ASSOCIATE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Associate Last xID.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ASSOCIATE_XID {
			get {
				// The label refers to the ID shown by "ADMIN_FENDANEX_ID". Keep the wording of the
				// two in step.
				return RC.GetStr("ASSOCIATE_XID");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Association Failed.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string ASSOCIATION_FAILED {
			get {
				return RC.GetStr("ASSOCIATION_FAILED");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to New South Wales.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_NEW_SOUTH_WALES {
			get {
				// The Australian region keys carry an "AUS_" prefix, except
				// "AUSTRALIAN_CAPITAL_TERRITORY". A lookup that builds keys from that prefix would
				// miss that one.
				return RC.GetStr("AUS_NEW_SOUTH_WALES");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Northern Territory.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_NORTHERN_TERRITORY {
			get {
				return RC.GetStr("AUS_NORTHERN_TERRITORY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Queensland.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_QUEENSLAND {
			get {
				return RC.GetStr("AUS_QUEENSLAND");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to South Australia.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_SOUTH_AUSTRALIA {
			get {
				return RC.GetStr("AUS_SOUTH_AUSTRALIA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Tasmania.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_TASMANIA {
			get {
				return RC.GetStr("AUS_TASMANIA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Victoria.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_VICTORIA {
			get {
				return RC.GetStr("AUS_VICTORIA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Western Australia.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUS_WESTERN_AUSTRALIA {
			get {
				return RC.GetStr("AUS_WESTERN_AUSTRALIA");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Australian Capital Territory.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUSTRALIAN_CAPITAL_TERRITORY {
			get {
				// This key has no "AUS_" prefix, unlike the other Australian regions.
				return RC.GetStr("AUSTRALIAN_CAPITAL_TERRITORY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Authenticate with old Login.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUTHENTICATE_WITH_OLD_LOGIN {
			get {
				return RC.GetStr("AUTHENTICATE_WITH_OLD_LOGIN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Auto Hide.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUTO_HIDE {
			get {
				// The ampersand marks A as the access key. "AUTO_ROTATE" uses the same letter, so
				// the two should not share a menu.
				return RC.GetStr("AUTO_HIDE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Auto Rotate.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AUTO_ROTATE {
			get {
				// This caption has the same access letter as "AUTO_HIDE".
				return RC.GetStr("AUTO_ROTATE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Available.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AVAILABLE {
			get {
				return RC.GetStr("AVAILABLE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Available Instances.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AVAILABLE_INSTANCES {
			get {
				return RC.GetStr("AVAILABLE_INSTANCES");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Ayrshire and Arran.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string AYRSHIRE_AND_ARRAN {
			get {
				// The key follows the region rule: "Ayrshire and Arran" becomes
				// "AYRSHIRE_AND_ARRAN".
				return RC.GetStr("AYRSHIRE_AND_ARRAN");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Back.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACK {
			get {
				return RC.GetStr("BACK");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Back To List.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACK_TO_LIST {
			get {
				return RC.GetStr("BACK_TO_LIST");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Backing up database(s).
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACKINGUP_DATABASES {
			get {
				// The key contains "(S)", which the member name cannot hold, so the two differ.
				// The parentheses must stay in this string to match the resource entry.
				return RC.GetStr("BACKINGUP_DATABASE(S)");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Backup.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACKUP {
			get {
				return RC.GetStr("BACKUP");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to &amp;Backup data: Retain old Backups.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACKUP_DATA_RETAIN_OLD_BACKUPS {
			get {
				// The ampersand marks B as the access key. It has the same access letter as
				// "BACKUP", so the two captions should not appear together.
				return RC.GetStr("BACKUP_DATA_RETAIN_OLD_BACKUPS");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The backup path must be empty or contain backup files..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACKUP_PATH_MUST_BE_EMPTY {
			get {
				// This message pairs with "BACKUP_PATH_MUST_NOT_BE_LEFT_BLANK". The path
				// validation decides which of the two is shown.
				return RC.GetStr("BACKUP_PATH_MUST_BE_EMPTY");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to The backup path must not be left blank..
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BACKUP_PATH_MUST_NOT_BE_LEFT_BLANK {
			get {
				// This message is shown for an empty path. The message under
				// "BACKUP_PATH_MUST_BE_EMPTY" covers a path that is not empty.
				return RC.GetStr("BACKUP_PATH_MUST_NOT_BE_LEFT_BLANK");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Banffshire.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BANFFSHIRE {
			get {
				return RC.GetStr("BANFFSHIRE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to BCP Utility failed, exit code {0}, please view the log file {1}.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BCP_UTILITY_FAILED_EXIT_CODE([global::Core.Sys.NotNullAttribute()] object arg0, [global::Core.Sys.NotNullAttribute()] object arg1) {
			
			// The first argument is the exit code and the second is the log file path, in that
			// order, as the stored text places them.
			return RC.GetStr("BCP_UTILITY_FAILED_EXIT_CODE", arg0, arg1);
		}
		
		/// <summary>
		///   Looks up a localized string similar to Bedfordshire.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BEDFORDSHIRE {
			get {
				return RC.GetStr("BEDFORDSHIRE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Begin Edit.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BEGIN_EDIT {
			get {
				return RC.GetStr("BEGIN_EDIT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Begin Insert.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BEGIN_INSERT {
			get {
				return RC.GetStr("BEGIN_INSERT");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Belfast.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BELFAST {
			get {
				return RC.GetStr("BELFAST");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Belgium.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BELGIUM {
			get {
				// This key is a country name, and it sits in the same flat key list as the
				// regions.
				return RC.GetStr("BELGIUM");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Berkshire.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BERKSHIRE {
			get {
				return RC.GetStr("BERKSHIRE");
			}
		}
		
		/// <summary>
		///   Looks up a localized string similar to Berwickshire.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BERWICKSHIRE {
			get {
				return RC.GetStr("BERWICKSHIRE");
			}
		}
		
		/// <summary>
		///   Looks up the localized billing phone number text.
		/// </summary>
		[global::Core.Sys.NotNullAttribute()]
		public static string BILLING_PHONE_NUMBER_JALTEREL {
			get {
				return RC.GetStr("BILLING_PHONE_NUMBER_JALTEREL");
			}
		}
	}
}

#pragma warning restore 1591
