/*
 * Translates between UserDataType values and the fixed string codes stored for them, and defines a
 * small holder pairing a user data entry's instance, type, user, code and description.
 * EnumToString and StringToEnum are inverse tables: every enum value the first maps has a case in
 * the second returning the same value, so a value written with one reads back with the other.
 * Unmapped values give null going out and UserDataType.Unknown coming back.
 */
namespace Core.Interface.ITables
{
    // Stored as a string in the database - changing the value will break things!
    public class UserDataTypes
    {
        #region Constants

        /// <summary>
        /// Each code must stay unique; StringToEnum switches on them, and C# rejects a switch with
        /// two equal case labels, so a duplicate string fails to compile instead of silently
        /// aliasing two types.
        /// </summary>
        private const string TYPE_SMARTLIST_INFO = "SLInfo";
        private const string TYPE_XCO_CC_SMARTLIST_INFO = "XcoCcSlInfo";
        private const string TYPE_XCO_EW_SMARTLIST_INFO = "XcoEwSlInfo";
        /// <summary>
        /// TYPE_ESTIMAGE_UI holds Estimate_UI and maps to UserDataType.EstimateUI in both
        /// directions.
        /// </summary>
        private const string TYPE_ESTIMAGE_UI = "Estimate_UI";
        private const string TYPE_SMARTLIST_DIALOG_INFO = "SLDialogInfo";
        private const string TYPE_WORK_ORDER_INFO = "WorkOrderInfo";
        private const string TYPE_XC_USER_DATA = "XCUserData";
        private const string TYPE_SL2_INFO = "SL2Info";
        private const string TYPE_PROJ_FILTER = "ProjFilter";
        private const string TYPE_REMOTE_PROJ_FILTER = "RemoteProjFilter";
        private const string TYPE_CC_UI = "CC_UI";
        private const string TYPE_TAG_FILTER_DATA = "TagFilterData";
        private const string TYPE_SCHEDULE_TASK = "UserScheduleTask";
        private const string TYPE_ONLINE_PREFS = "OnlinePrefs";
        private const string TYPE_ONLINE_USER_SESSION = "OnlineUserSession";
        private const string TYPE_SCHEDULE_GANTT_SETTINGS = "UserScheduleGanttSettings";
        private const string TYPE_ALTABEX_SETTINGS = "AltaBexSettings";
        private const string TYPE_PREFERRED_CULTURE = "PreferredCulture";

		private const string TYPE_MSM_IMPORT = "MsmImport";

		/// <summary>
		/// The only public code constant here; the rest are reachable only through the two
		/// conversion methods.
		/// </summary>
		public const string TYPE_LAST_USED_PROJECTS = "LastUsedProjects";
		
		private const string TYPE_EST_FILTER_CRITERIA = "EstFilterCriteria";
		private const string TYPE_LAST_USED = "LastUsed";
		
		private const string TYPE_PL_OPTIONS = "PLOptions";

        private const string TYPE_XACTPRM = "XactPRM";
        private const string TYPE_ALTABEX = "AltaBex";

        private const string TYPE_XACTCONTENTS_SEARCH_OPTIONS = "XactContentsSearchOptions";
        private const string TYPE_OTGF = "OTGF";
        private const string TYPE_WHATS_NEW_FEATURES = "WhatsNewFeatures";
        #endregion

        #region Methods

        /// <summary>
        /// Returns the stored code for a type, e.g. PriceListOptions gives PLOptions. Any value
        /// without a case, including Unknown, falls to the default and yields null, so callers
        /// writing to storage must handle null. Adding a type takes a constant, a case here and the
        /// inverse case in StringToEnum; without the latter, the stored row reads back as Unknown.
        /// </summary>
        public static string EnumToString(UserDataType type)
        {
            switch (type)
            {
                case UserDataType.SmartListInfo:
                    return TYPE_SMARTLIST_INFO;

                case UserDataType.XcoCcSlInfo:
                    return TYPE_XCO_CC_SMARTLIST_INFO;

                case UserDataType.XcoEwSlInfo:
                    return TYPE_XCO_EW_SMARTLIST_INFO;

                case UserDataType.SmartListDialogInfo:
                    return TYPE_SMARTLIST_DIALOG_INFO;

                case UserDataType.WorkOrderInfo:
                    return TYPE_WORK_ORDER_INFO;

                case UserDataType.XactCentralUserData:
                    return TYPE_XC_USER_DATA;

                case UserDataType.SmartList2Info:
                    return TYPE_SL2_INFO;

                case UserDataType.ProjectFilter:
                    return TYPE_PROJ_FILTER;

                case UserDataType.RemoteProjectFilter:
                    return TYPE_REMOTE_PROJ_FILTER;

                case UserDataType.ControlCenterUI:
                    return TYPE_CC_UI;

                case UserDataType.TagFilterData:
                    return TYPE_TAG_FILTER_DATA;

                case UserDataType.OnlinePreferences:
                    return TYPE_ONLINE_PREFS;

                case UserDataType.OnlineUserSession:
                    return TYPE_ONLINE_USER_SESSION;

                case UserDataType.ScheduleTask:
                    return TYPE_SCHEDULE_TASK;

                case UserDataType.ScheduleGanttSettings:
                    return TYPE_SCHEDULE_GANTT_SETTINGS;

                case UserDataType.AltaBexSettings:
                    return TYPE_ALTABEX_SETTINGS;

                case UserDataType.PreferredCulture:
                    return TYPE_PREFERRED_CULTURE;

				// The enum is MSMImport but the code is MsmImport; only the string's exact casing
				// matters for lookups.
				case UserDataType.MSMImport:
					return TYPE_MSM_IMPORT;
				
					#region Obsoleted User Data
				// Despite the region name, these types still map both ways exactly like the ones
				// above.
				case UserDataType.LastUsedProjects:
					return TYPE_LAST_USED_PROJECTS;

				case UserDataType.EstimateUI:
					return TYPE_ESTIMAGE_UI;

				case UserDataType.EstimateFilterCriteria:
					return TYPE_EST_FILTER_CRITERIA;

				case UserDataType.LastUsed:
					return TYPE_LAST_USED;

				case UserDataType.PriceListOptions:
					return TYPE_PL_OPTIONS;

                case UserDataType.XactPRM:
                    return TYPE_XACTPRM;

                case UserDataType.AltaBex:
                    return TYPE_ALTABEX;

                case UserDataType.XactContentsSearchOptions:
                    return TYPE_XACTCONTENTS_SEARCH_OPTIONS;

                // The code is kept as the short OTGF, and StringToEnum must match it letter for
                // letter.
                case UserDataType.OnlineTriangulationGibberishFixer:
                    return TYPE_OTGF;


                case UserDataType.WhatsNewFeatures:
                    return TYPE_WHATS_NEW_FEATURES;

                // The types 243's copy adds, stored under the names it gives them.
                case UserDataType.UserOptions:
                    // These three are written as literals instead of named constants, so any
                    // change must be made to the matching literal in StringToEnum too.
                    return "UserOptions";
                case UserDataType.EstimateFiltersCriteria:
                    return "EstFiltersCriteria";
                case UserDataType.ScopeScriptLicense:
                    return "ScopeScriptLicense";
				#endregion

				default:
                    return null;
            }
        }

        /// <summary>
        /// Reverse lookup on the stored code. The match is exact and case-sensitive, so SLInfo maps
        /// to SmartListInfo while slinfo, an empty string or null all give Unknown.
        /// </summary>
        public static UserDataType StringToEnum(string text)
        {
            switch (text)
            {
                case TYPE_SMARTLIST_INFO:
                    return UserDataType.SmartListInfo;

                case TYPE_XCO_CC_SMARTLIST_INFO:
                    return UserDataType.XcoCcSlInfo;

                case TYPE_XCO_EW_SMARTLIST_INFO:
                    return UserDataType.XcoEwSlInfo;

                case TYPE_SMARTLIST_DIALOG_INFO:
                    return UserDataType.SmartListDialogInfo;

                case TYPE_WORK_ORDER_INFO:
                    return UserDataType.WorkOrderInfo;

                case TYPE_XC_USER_DATA:
                    return UserDataType.XactCentralUserData;

                case TYPE_SL2_INFO:
                    return UserDataType.SmartList2Info;

                case TYPE_PROJ_FILTER:
                    return UserDataType.ProjectFilter;

                case TYPE_REMOTE_PROJ_FILTER:
                    return UserDataType.RemoteProjectFilter;

                case TYPE_CC_UI:
                    return UserDataType.ControlCenterUI;

                case TYPE_TAG_FILTER_DATA:
                    return UserDataType.TagFilterData;

                case TYPE_ONLINE_PREFS:
                    return UserDataType.OnlinePreferences;

                case TYPE_ONLINE_USER_SESSION:
                    return UserDataType.OnlineUserSession;

                case TYPE_SCHEDULE_TASK:
                    return UserDataType.ScheduleTask;

                case TYPE_SCHEDULE_GANTT_SETTINGS:
                    return UserDataType.ScheduleGanttSettings;

                case TYPE_ALTABEX_SETTINGS:
                    return UserDataType.AltaBexSettings;

                case TYPE_PREFERRED_CULTURE:
                    return UserDataType.PreferredCulture;

				case TYPE_MSM_IMPORT:
					return UserDataType.MSMImport;

                // LastUsedProjects sits outside the obsoleted region here but inside it in
                // EnumToString; the mapping is the same either way.
                case TYPE_LAST_USED_PROJECTS:
					return UserDataType.LastUsedProjects;
				
					#region Obsoleted User Data
				case TYPE_ESTIMAGE_UI:
					return UserDataType.EstimateUI;

				// EstFilterCriteria and EstFiltersCriteria differ by one letter yet name two
				// distinct types, EstimateFilterCriteria and EstimateFiltersCriteria.
				case TYPE_EST_FILTER_CRITERIA:
					return UserDataType.EstimateFilterCriteria;

				case TYPE_LAST_USED:
					return UserDataType.LastUsed;
								
				case TYPE_PL_OPTIONS:
					return UserDataType.PriceListOptions;

                case TYPE_XACTPRM:
                    return UserDataType.XactPRM;

                case TYPE_ALTABEX:
                    return UserDataType.AltaBex;

                case TYPE_XACTCONTENTS_SEARCH_OPTIONS:
                    return UserDataType.XactContentsSearchOptions;

                case TYPE_OTGF:
                    return UserDataType.OnlineTriangulationGibberishFixer;

                case TYPE_WHATS_NEW_FEATURES:
                    return UserDataType.WhatsNewFeatures;

                case "UserOptions":
                    return UserDataType.UserOptions;
                case "EstFiltersCriteria":
                    return UserDataType.EstimateFiltersCriteria;
                case "ScopeScriptLicense":
                    return UserDataType.ScopeScriptLicense;
				#endregion

				// Unknown is the result for any code this method does not recognise; EnumToString
				// has no case for it and would turn it back into null.
				default:
					return UserDataType.Unknown;
			}
		}
		#endregion
	}

    //used so one object can handle both User and App Data
    public class UserDataSelectionItem
    {
        /// <summary>
        /// Plain mutable holder with no validation; every field starts at its type's default.
        /// </summary>
        public int Instance { get; set; }
        public UserDataType Type { get; set; }
        public string User { get; set; }
        public string Code { get; set; }
        public string Desc { get; set; }
    }
}
