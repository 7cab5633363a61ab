/*
 * Maps every InstanceDataType value to a fixed text name and back, through one shared instance of
 * this class that is built when the type is first used. The constructor registers each pair with
 * AddToDictionaries from EnumStringMapBase, and the two static methods forward to that instance's
 * GetString and GetEnum. Unknown is never registered, so it has no text of its own and appears
 * only as Default.
 */
using Core.Sys.NoRes;

namespace Core.Interface.ITables
{
    /// <summary>
    /// Callers use only the static EnumToString and StringToEnum; the constructor is protected, so
    /// outside code cannot build another map except through a subclass, and INSTANCE holds the
    /// shared one.
    /// </summary>
    public class InstanceDataTypes : EnumStringMapBase<InstanceDataType>
    {
        /// <summary>
        /// Created by the static initializer, so every pair below is registered before either
        /// static method first reads the map.
        /// </summary>
        private static readonly InstanceDataTypes INSTANCE = new InstanceDataTypes();

        /// <summary>
        /// Unknown is absent from the constructor's list, so this override is the only place it
        /// appears in this class.
        /// </summary>
        public override InstanceDataType Default
        {
            get
            {
                return InstanceDataType.Unknown;
            }
        }

        /// <summary>
        /// Each call links one enum value with one text. The text is what StringToEnum must be
        /// given to get that value back, so changing a string changes which inputs map to the
        /// value.
        /// </summary>
        protected InstanceDataTypes()
        {
            AddToDictionaries(InstanceDataType.TimerSettings, "TimerSettings");
            // Several texts differ from their enum names, as here and for GeneralLossRemarks,
            // XactContentsOptions and the Ecs entries. Use the text exactly as written here, not
            // the enum name.
            AddToDictionaries(InstanceDataType.ContactLetterRTFTemplate, "ContactLetterRtfTemp");
            AddToDictionaries(InstanceDataType.NarrativeSectionText, "NarrativeSectionText");
            AddToDictionaries(InstanceDataType.BackupProperties, "BackupProperties");
            AddToDictionaries(InstanceDataType.MILCarrierDiscounts, "MILCarrierDiscounts");
            // The text is plural while the enum name is singular.
            AddToDictionaries(InstanceDataType.ProjectFilter, "ProjectFilters");
            AddToDictionaries(InstanceDataType.OriginalFeatureFlags, "OriginalFeatureFlags");
            AddToDictionaries(InstanceDataType.GeneralLossRemarks, "GLRemarks");
            AddToDictionaries(InstanceDataType.XactNetConnectID, "XactNetConnectID");
            AddToDictionaries(InstanceDataType.InstanceSettings, "InstanceSettings");
            AddToDictionaries(InstanceDataType.ArchiveSettings, "ArchiveSettings");
            AddToDictionaries(InstanceDataType.XactContentsOptions, "XCOptions");
            AddToDictionaries(InstanceDataType.TagData, "TagData");
            AddToDictionaries(InstanceDataType.SchedulableDays, "SchedulableDays");
            AddToDictionaries(InstanceDataType.SchedulableResources, "SchedulableResources");
            AddToDictionaries(InstanceDataType.Schedule, "Schedule");
            AddToDictionaries(InstanceDataType.HiddenSchedules, "HiddenSchedules");
            AddToDictionaries(InstanceDataType.SchedulePhases, "SchedulePhases");
            AddToDictionaries(InstanceDataType.ScheduleTasks, "ScheduleTasks");
            AddToDictionaries(InstanceDataType.ScheduleTemplate, "ScheduleTemplate");
            AddToDictionaries(InstanceDataType.RecycleBin, "RecycleBin");
            AddToDictionaries(InstanceDataType.AlternateHelpPath, "AlternateHelpPath");
            AddToDictionaries(InstanceDataType.RoofMeasurementXNAddr, "RoofMeasurementXNAddr");
            AddToDictionaries(InstanceDataType.IHException, "IHException");
            AddToDictionaries(InstanceDataType.TemporarySlot, "TemporarySlot");
            AddToDictionaries(InstanceDataType.DataVersion, "DataVersion");
            AddToDictionaries(InstanceDataType.AerialSketchInfoUrl, "AerialSketchInfoUrl");
            AddToDictionaries(InstanceDataType.NetAddressGroup, "NetAddressGroup");
            AddToDictionaries(InstanceDataType.ImportExportAPIUsers, "ImportExportAPIUsers");
            AddToDictionaries(InstanceDataType.EcsDownload, "ECSDownload");
            AddToDictionaries(InstanceDataType.EcsDownloadNew, "ECSDownloadNew");
            AddToDictionaries(InstanceDataType.UseNewEcs, "UseNewEcs");
            AddToDictionaries(InstanceDataType.AerialSketchAllowAnyImage, "AerialSketchAllowAnyImage");
            AddToDictionaries(InstanceDataType.EcsDownloadList, "ECSDownloadList");
            AddToDictionaries(InstanceDataType.XCMilUpdateControl, "XCMilUpdateControl");
            AddToDictionaries(InstanceDataType.LastUploadTime, "LastUploadTime");
            AddToDictionaries(InstanceDataType.KeyCodeProducts, "KeyCodeProducts");
            AddToDictionaries(InstanceDataType.BaseInstance, "BaseInstance");
            AddToDictionaries(InstanceDataType.BuildProduct, "BuildProduct");
            AddToDictionaries(InstanceDataType.InstanceType, "InstanceType");
            AddToDictionaries(InstanceDataType.AllowedIpRanges, "AllowedIpRanges");
            AddToDictionaries(InstanceDataType.LastLicenseUpdateCRC, "LastLicenseUpdateCRC");
            AddToDictionaries(InstanceDataType.NoteTemplate, "NoteTemplate");
            AddToDictionaries(InstanceDataType.PropertyMeasurement, "PropertyMeasurement");
            AddToDictionaries(InstanceDataType.AutoAcceptType, "AutoAcceptType");
            AddToDictionaries(InstanceDataType.InstalledProfileOverride, "InstalledProfileOverride");
            AddToDictionaries(InstanceDataType.LicenseLatchDate, "LicenseLatchDate");
            AddToDictionaries(InstanceDataType.PricingTaskVendors, "PricingTaskVendors");
            AddToDictionaries(InstanceDataType.DisabledNotificationType, "DisabledNotificationType");
            AddToDictionaries(InstanceDataType.XnUserUpdateInfo, "XnUserUpdateInfo");
            AddToDictionaries(InstanceDataType.OpenProjectsInNewTab, "OpenProjectsInNewTab");
            AddToDictionaries(InstanceDataType.UpdatePending, "UpdatePending");
            AddToDictionaries(InstanceDataType.MonthsToKeepPriceLists, "MonthsToKeepPriceLists");
        }

        /// <summary>
        /// Looks the value up in the shared map. What comes back for a value not registered above
        /// is decided by GetString in the base class.
        /// </summary>
        public static string EnumToString(InstanceDataType type)
        {
            return InstanceDataTypes.INSTANCE.GetString(type);
        }

        /// <summary>
        /// Reverse lookup through the same map. Text that is not registered above is handled by
        /// GetEnum in the base class.
        /// </summary>
        public static InstanceDataType StringToEnum(string text)
        {
            return InstanceDataTypes.INSTANCE.GetEnum(text);
        }
    }
}
