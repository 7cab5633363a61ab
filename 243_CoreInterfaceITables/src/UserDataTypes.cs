/*
 * Maps each UserDataType value to the short string used for it in text form, through one shared
 * instance of an EnumStringMapBase subclass. The protected constructor registers every pair. The
 * static field builds that single instance at type initialization, and the two static methods
 * forward to it. Default reports Unknown, which has no string registered here.
 */
namespace Core.Interface.ITables
{
    public class UserDataTypes : EnumStringMapBase<UserDataType>
    {
        #region Public Properties

        public override UserDataType Default
        {
            get { return UserDataType.Unknown; }
        }

        #endregion

        #region Constructors

        protected UserDataTypes()
        {
	        // Registers 31 pairs. Several strings differ from the enum names, for example
	        // ProjectFilter as ProjFilter and EstimateUI as Estimate_UI, so the text cannot be
	        // rebuilt from enum names. UserDataKey.ToString writes these strings, so changing one
	        // changes the text of keys.
	        AddToDictionaries(UserDataType.SmartListInfo, "SLInfo");
	        AddToDictionaries(UserDataType.XcoCcSlInfo, "XcoCcSlInfo");
	        AddToDictionaries(UserDataType.XcoEwSlInfo, "XcoEwSlInfo");
	        AddToDictionaries(UserDataType.SmartListDialogInfo, "SLDialogInfo");
	        AddToDictionaries(UserDataType.WorkOrderInfo, "WorkOrderInfo");
	        AddToDictionaries(UserDataType.XactCentralUserData, "XCUserData");
	        AddToDictionaries(UserDataType.SmartList2Info, "SL2Info");
	        AddToDictionaries(UserDataType.ProjectFilter, "ProjFilter");
	        AddToDictionaries(UserDataType.RemoteProjectFilter, "RemoteProjFilter");
	        AddToDictionaries(UserDataType.ControlCenterUI, "CC_UI");
	        AddToDictionaries(UserDataType.TagFilterData, "TagFilterData");
	        AddToDictionaries(UserDataType.OnlinePreferences, "OnlinePrefs");
	        AddToDictionaries(UserDataType.OnlineUserSession, "OnlineUserSession");
	        AddToDictionaries(UserDataType.ScheduleTask, "UserScheduleTask");
	        AddToDictionaries(UserDataType.ScheduleGanttSettings, "UserScheduleGanttSettings");
	        AddToDictionaries(UserDataType.AltaBexSettings, "AltaBexSettings");
	        AddToDictionaries(UserDataType.PreferredCulture, "PreferredCulture");
	        AddToDictionaries(UserDataType.MSMImport, "MsmImport");
	        AddToDictionaries(UserDataType.LastUsedProjects, "LastUsedProjects");
	        AddToDictionaries(UserDataType.EstimateUI, "Estimate_UI");
	        AddToDictionaries(UserDataType.EstimateFilterCriteria, "EstFilterCriteria");
	        AddToDictionaries(UserDataType.LastUsed, "LastUsed");
	        AddToDictionaries(UserDataType.PriceListOptions, "PLOptions");
	        AddToDictionaries(UserDataType.XactPRM, "XactPRM");
	        AddToDictionaries(UserDataType.AltaBex, "AltaBex");
	        AddToDictionaries(UserDataType.XactContentsSearchOptions, "XactContentsSearchOptions");
	        AddToDictionaries(UserDataType.OnlineTriangulationGibberishFixer, "OTGF");
	        AddToDictionaries(UserDataType.WhatsNewFeatures, "WhatsNewFeatures");
	        AddToDictionaries(UserDataType.UserOptions, "UserOptions");
	        AddToDictionaries(UserDataType.EstimateFiltersCriteria, "EstFiltersCriteria");
	        AddToDictionaries(UserDataType.ScopeScriptLicense, "ScopeScriptLicense");
        }

        #endregion

        /// <summary>
        /// Used by UserDataKey.ToString. The result for a value with no registered string depends
        /// on the base map.
        /// </summary>
        public static string EnumToString(UserDataType type)
        {
            return INSTANCE.GetString(type);
        }

        public static UserDataType StringToEnum(string text)
        {
            return INSTANCE.GetEnum(text);
        }

        #region Static members

        /// <summary>
        /// Built once at type initialization and shared by both static methods.
        /// </summary>
        private static readonly UserDataTypes INSTANCE = new UserDataTypes();

        #endregion
    }
}
