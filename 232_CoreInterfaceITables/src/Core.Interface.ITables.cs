/*
 * Plain data carriers and lookup helpers that records pass through between callers and storage.
 * JoinedProfileRecord pairs a profile with its installed copy and matches it by application plus
 * code or name, optionally rejecting expired installs. InstanceDataTypes and ListsTypes map enum
 * members to stored names and back with exact, case-sensitive text, returning null or Unknown when
 * nothing matches. InventorySelectionItem parses an update's INI text into fields and per-profile
 * lists, and InventoryRecord.NeedsToRunForProfiles combines several records' status and lists to
 * decide whether any requested profile still needs the update. The other classes are property bags
 * or constant sets.
 */
namespace Core.Interface.ITables
{
    using Core.Data;
    using Core.Sys;
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// A profile record joined with its installed counterpart; both travel through the data
    /// contract, and the matching methods below read Profile for the application, code and name,
    /// and the installed part only for expiry.
    /// </summary>
    [DataContract]
    public class JoinedProfileRecord
    {
        private InstalledProfileRecord _installedProfile;

        [DataMember]
        public ProfileRecord Profile { get; set; }

        [DataMember]
        public InstalledProfileRecord InstalledProfile
        {
            get => 
                this._installedProfile;
            set => 
                this._installedProfile = value;
        }

        /// <summary>
        /// Passing false skips the expiry test, so the installed part is not read at all and the
        /// result is true.
        /// </summary>
        public bool IsValid(bool checkExpiration)
        {
            // The installed part is read only when checkExpiration is true; an expired install
            // then makes the pair invalid.
            if (checkExpiration && this._installedProfile.IsExpired)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Equal apps match. Jalterel and DataCollectionStudio also count as alike in either
        /// order, so profiles can be shared between the two.
        /// </summary>
        public bool LikeApps(ApplicationEnum app1, ApplicationEnum app2)
        {
            // Identical applications match at once; the switch below only widens the match for the
            // one special pair.
            bool alike = app1 == app2;
            if (!alike)
            {
                ApplicationEnum firstApp = app1;
                // Each case tests the opposite member, so the pairing holds in both orders:
                // (Jalterel, DataCollection) and (DataCollection, Jalterel) both give true, while
                // any other pair of different applications stays false.
                switch (firstApp)
                {
                    case ApplicationEnum.Jalterel:
                        alike = app2 == ApplicationEnum.DataCollection;
                        break;

                    case ApplicationEnum.DataCollection:
                        alike = app2 == ApplicationEnum.Jalterel;
                        break;
                }
            }
            return alike;
        }

        /// <summary>
        /// Matches by application and exact code, and unlike MatchesName never checks expiry, so an
        /// expired install still matches by code.
        /// </summary>
        public bool MatchesCode(ApplicationEnum app, string code)
        {
            // The caller's app is compared against the stored profile's application through
            // LikeApps, so a code saved under one member of the shared pair is found when the
            // other is asked for.
            if (this.LikeApps(app, this.Profile.Application) && (code == this.Profile.Code))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Conditions short-circuit left to right, so expiry is looked at only after the
        /// application and the exact, case-sensitive name both match.
        /// </summary>
        public bool MatchesName(ApplicationEnum app, string name, bool checkExpiration) => 
            ((this.LikeApps(app, this.Profile.Application) && (name == this.Profile.Name)) && this.IsValid(checkExpiration));
    }

    /// <summary>
    /// One instance-data entry; its XactDoc is sent in serialized form through DocBytes, because
    /// Doc itself is excluded from the contract.
    /// </summary>
    [DataContract]
    public class InstanceDataSelectionItem
    {
        [DataMember]
        public InstanceDataType Type { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Desc { get; set; }

        /// <summary>
        /// Serialization reads and writes the document only through this property, so it is the
        /// single path by which Doc crosses the data contract.
        /// </summary>
        [DataMember]
        public byte[] DocBytes
        {
            get
            {
                // Reading the bytes with no document set creates an empty one and keeps it in Doc,
                // so a getter call has a side effect and always has something to save.
                if (this.Doc == null)
                {
                    this.Doc = new XactDoc();
                }
                byte[] bytes;
                // Save fills the out array, which is returned as the serialized form.
                this.Doc.Save(out bytes, true);
                return bytes;
            }
            set
            {
                // A null array leaves the current Doc untouched; any other array replaces Doc with
                // a freshly loaded document instead of loading into the old one.
                if (value != null)
                {
                    this.Doc = new XactDoc();
                    this.Doc.Load(value, true);
                }
            }
        }

        /// <summary>
        /// Excluded from the contract; its content is carried by DocBytes instead.
        /// </summary>
        [IgnoreDataMember]
        public XactDoc Doc { get; set; }
    }

    /// <summary>
    /// Fixed code strings for instance-data values; callers compare against this exact text.
    /// </summary>
    public class InstanceDataValues
    {
        public const string CODE_MAINT_ID = "Maint ID";
        public const string CODE_VERSION_ID = "Version ID";
    }

    /// <summary>
    /// The private constants spell out the stored names, and the switch arms below repeat the same
    /// text as literals, so renaming a stored name means editing both the constant and the matching
    /// arm in each method.
    /// </summary>
    public class InstanceDataTypes
    {
        private const string TYPE_AERIAL_SKETCH_ALLOW_ANY_IMAGE = "AerialSketchAllowAnyImage";
        private const string TYPE_AERIAL_SKETCH_INFO_URL = "AerialSketchInfoUrl";
        private const string TYPE_ALLOWED_IP_RANGES = "AllowedIpRanges";
        private const string TYPE_ALTERNATE_HELP_PATH = "AlternateHelpPath";
        private const string TYPE_ARCHIVE_SETTINGS = "ArchiveSettings";
        private const string TYPE_BACKUP_PROPERTIES = "BackupProperties";
        private const string TYPE_BASE_INSTANCE = "BaseInstance";
        private const string TYPE_BUILD_PRODUCT = "BuildProduct";
        private const string TYPE_COMPANY_HEADER_UPDATE = "CompanyHeaderUpdate";
        private const string TYPE_CONTACT_LETTER_RTF_TEMP = "ContactLetterRtfTemp";
        private const string TYPE_DATA_COPIED_FROM = "CopiedDataFrom";
        private const string TYPE_DATA_VERSION = "DataVersion";
        private const string TYPE_ECS_DOWNLOAD = "ECSDownload";
        private const string TYPE_ECS_DOWNLOAD_LIST = "ECSDownloadList";
        private const string TYPE_GENERAL_LOSS_REMARKS = "GLRemarks";
        private const string TYPE_GROUP_CODE_UPDATE = "GroupCodeUpdate";
        private const string TYPE_HIDDEN_SCHEDULES = "HiddenSchedules";
        private const string TYPE_IH_EXCEPTION = "IHException";
        private const string TYPE_IMPORT_EXPORT_API_USERS = "ImportExportAPIUsers";
        private const string TYPE_INSTANCE_SETTINGS = "InstanceSettings";
        private const string TYPE_INSTANCE_TYPE = "InstanceType";
        private const string TYPE_KEY_CODE_PRODUCTS = "KeyCodeProducts";
        private const string TYPE_LAST_LICENCE_UPDATE_CRC = "LastLicenseUpdateCRC";
        private const string TYPE_LAST_UPLOAD_TIMER = "LastUploadTime";
        private const string TYPE_MACRO_UPDATE = "MacroUpdate";
        private const string TYPE_MIL_CARRIER_DISCOUNTS = "MILCarrierDiscounts";
        private const string TYPE_MIL_DOWNLOAD_BLOCKED = "MILDownloadBlocked";
        private const string TYPE_MOBILE_PROJECT_QUEUE = "MobileProjQueue";
        private const string TYPE_MOBILE_PROJECT_UPDATE = "MobileProjectUpdate";
        private const string TYPE_NARRATIVE_SECTION_TEXT = "NarrativeSectionText";
        private const string TYPE_NET_ADDRESS_GROUP = "NetAddressGroup";
        private const string TYPE_NOTE_TEMPLATE = "NoteTemplate";
        private const string TYPE_ORIGINAL_FEATURE_FLAGS = "OriginalFeatureFlags";
        private const string TYPE_OPEN_STATEMENT_UPDATE = "OpenStatementUpdate";
        private const string TYPE_PROJECT_FILTER = "ProjectFilters";
        private const string TYPE_PROPERTY_MEASUREMENT = "PropertyMeasurement";
        private const string TYPE_RECYCLE_BIN = "RecycleBin";
        private const string TYPE_ROOF_MEASUREMENT_XN_ADDR = "RoofMeasurementXNAddr";
        private const string TYPE_SCHEDULABLE_DAYS = "SchedulableDays";
        private const string TYPE_SCHEDULABLE_RESOURCES = "SchedulableResources";
        private const string TYPE_SCHEDULE = "Schedule";
        private const string TYPE_SCHEDULE_PHASES = "SchedulePhases";
        private const string TYPE_SCHEDULE_TASKS = "ScheduleTasks";
        private const string TYPE_SCHEDULE_TEMPLATE = "ScheduleTemplate";
        private const string TYPE_TAG_DATA = "TagData";
        private const string TYPE_TEMPORARY_SLOT = "TemporarySlot";
        private const string TYPE_TIMER_SETTINGS = "TimerSettings";
        private const string TYPE_USAGE_COUNTS = "UsageCounts";
        private const string TYPE_XACTNET_CONNECT_ID = "XactNetConnectID";
        private const string TYPE_XC_OPTIONS = "XCOptions";
        private const string TYPE_XCMIL_UPDATE_CONTROL = "XCMilUpdateControl";

        /// <summary>
        /// Maps a member to its stored name, which sometimes differs from the member name:
        /// GeneralLossRemarks gives "GLRemarks", ProjectFilter gives "ProjectFilters",
        /// XactContentsOptions gives "XCOptions".
        /// </summary>
        public static string EnumToString(InstanceDataType type)
        {
            InstanceDataType dataType = type;
            switch (dataType)
            {
                case InstanceDataType.TimerSettings:
                    return "TimerSettings";

                case InstanceDataType.ContactLetterRTFTemplate:
                    return "ContactLetterRtfTemp";

                case InstanceDataType.NarrativeSectionText:
                    return "NarrativeSectionText";

                case InstanceDataType.BackupProperties:
                    return "BackupProperties";

                case InstanceDataType.MILDownloadBlocked:
                    return "MILDownloadBlocked";

                case InstanceDataType.MILCarrierDiscounts:
                    return "MILCarrierDiscounts";

                case InstanceDataType.UsageCounts:
                    return "UsageCounts";

                case InstanceDataType.ProjectFilter:
                    return "ProjectFilters";

                case InstanceDataType.OriginalFeatureFlags:
                    return "OriginalFeatureFlags";

                case InstanceDataType.GeneralLossRemarks:
                    return "GLRemarks";

                case InstanceDataType.XactNetConnectID:
                    return "XactNetConnectID";

                case InstanceDataType.DataCopiedFrom:
                    return "CopiedDataFrom";

                case InstanceDataType.InstanceSettings:
                    return "InstanceSettings";

                case InstanceDataType.ArchiveSettings:
                    return "ArchiveSettings";

                case InstanceDataType.XactContentsOptions:
                    return "XCOptions";

                case InstanceDataType.TagData:
                    return "TagData";

                case InstanceDataType.SchedulableDays:
                    return "SchedulableDays";

                case InstanceDataType.SchedulableResources:
                    return "SchedulableResources";

                case InstanceDataType.Schedule:
                    return "Schedule";

                case InstanceDataType.HiddenSchedules:
                    return "HiddenSchedules";

                case InstanceDataType.SchedulePhases:
                    return "SchedulePhases";

                case InstanceDataType.ScheduleTasks:
                    return "ScheduleTasks";

                case InstanceDataType.ScheduleTemplate:
                    return "ScheduleTemplate";

                case InstanceDataType.RecycleBin:
                    return "RecycleBin";

                case InstanceDataType.AlternateHelpPath:
                    return "AlternateHelpPath";

                case InstanceDataType.RoofMeasurementXNAddr:
                    return "RoofMeasurementXNAddr";

                case InstanceDataType.IHException:
                    return "IHException";

                case InstanceDataType.TemporarySlot:
                    return "TemporarySlot";

                case InstanceDataType.DataVersion:
                    return "DataVersion";

                case InstanceDataType.AerialSketchInfoUrl:
                    return "AerialSketchInfoUrl";

                case InstanceDataType.NetAddressGroup:
                    return "NetAddressGroup";

                case InstanceDataType.ImportExportAPIUsers:
                    return "ImportExportAPIUsers";

                case InstanceDataType.EcsDownload:
                    return "ECSDownload";

                case InstanceDataType.AerialSketchAllowAnyImage:
                    return "AerialSketchAllowAnyImage";

                case InstanceDataType.EcsDownloadList:
                    return "ECSDownloadList";

                case InstanceDataType.XCMilUpdateControl:
                    return "XCMilUpdateControl";

                case InstanceDataType.CompanyHeaderUpdate:
                    return "CompanyHeaderUpdate";

                case InstanceDataType.MobileProjectUpdate:
                    return "MobileProjectUpdate";

                case InstanceDataType.LastUploadTime:
                    return "LastUploadTime";

                case InstanceDataType.OpenStatementUpdate:
                    return "OpenStatementUpdate";

                case InstanceDataType.MacroUpdate:
                    return "MacroUpdate";

                case InstanceDataType.GroupCodeUpdate:
                    return "GroupCodeUpdate";

                case InstanceDataType.KeyCodeProducts:
                    return "KeyCodeProducts";

                case InstanceDataType.BaseInstance:
                    return "BaseInstance";

                case InstanceDataType.BuildProduct:
                    return "BuildProduct";

                case InstanceDataType.InstanceType:
                    return "InstanceType";

                case InstanceDataType.AllowedIpRanges:
                    return "AllowedIpRanges";

                case InstanceDataType.LastLicenseUpdateCRC:
                    return "LastLicenseUpdateCRC";

                case InstanceDataType.NoteTemplate:
                    return "NoteTemplate";

                case InstanceDataType.MobileProjQueue:
                    return "MobileProjQueue";

                case InstanceDataType.PropertyMeasurement:
                    return "PropertyMeasurement";

                case InstanceDataType.MsrProviderListProperty:
                    return "MsrProviderListProperty";

                case InstanceDataType.MsrProviderListLoss:
                    return "MsrProviderListLoss";

                case InstanceDataType.SlotMap:
                    return "SlotMap";

                case InstanceDataType.EstPlusHelpURL:
                    return "EstPlusHelpURL";
            }
            // Any member without a case, such as Unknown, yields null rather than a name, so
            // callers must handle null before storing.
            return null;
        }

        /// <summary>
        /// Inverse of EnumToString: each name returned there maps back to the same member here, so
        /// a round trip is stable.
        /// </summary>
        public static InstanceDataType StringToEnum(string text)
        {
            string str = text;
            // A null string skips every comparison and falls through to Unknown.
            if (str != null)
            {
                // Comparisons use string equality, which is ordinal and case-sensitive, so
                // "timersettings" or a name with extra spaces is not recognised.
                if (!(str == "TimerSettings"))
                {
                    if (str == "ContactLetterRtfTemp")
                    {
                        return InstanceDataType.ContactLetterRTFTemplate;
                    }
                    if (str == "NarrativeSectionText")
                    {
                        return InstanceDataType.NarrativeSectionText;
                    }
                    if (str == "BackupProperties")
                    {
                        return InstanceDataType.BackupProperties;
                    }
                    if (str == "MILDownloadBlocked")
                    {
                        return InstanceDataType.MILDownloadBlocked;
                    }
                    if (str == "MILCarrierDiscounts")
                    {
                        return InstanceDataType.MILCarrierDiscounts;
                    }
                    if (str == "UsageCounts")
                    {
                        return InstanceDataType.UsageCounts;
                    }
                    if (str == "ProjectFilters")
                    {
                        return InstanceDataType.ProjectFilter;
                    }
                    if (str == "OriginalFeatureFlags")
                    {
                        return InstanceDataType.OriginalFeatureFlags;
                    }
                    if (str == "GLRemarks")
                    {
                        return InstanceDataType.GeneralLossRemarks;
                    }
                    if (str == "XactNetConnectID")
                    {
                        return InstanceDataType.XactNetConnectID;
                    }
                    if (str == "CopiedDataFrom")
                    {
                        return InstanceDataType.DataCopiedFrom;
                    }
                    if (str == "InstanceSettings")
                    {
                        return InstanceDataType.InstanceSettings;
                    }
                    if (str == "ArchiveSettings")
                    {
                        return InstanceDataType.ArchiveSettings;
                    }
                    if (str == "XCOptions")
                    {
                        return InstanceDataType.XactContentsOptions;
                    }
                    if (str == "TagData")
                    {
                        return InstanceDataType.TagData;
                    }
                    if (str == "SchedulableDays")
                    {
                        return InstanceDataType.SchedulableDays;
                    }
                    if (str == "SchedulableResources")
                    {
                        return InstanceDataType.SchedulableResources;
                    }
                    if (str == "Schedule")
                    {
                        return InstanceDataType.Schedule;
                    }
                    if (str == "HiddenSchedules")
                    {
                        return InstanceDataType.HiddenSchedules;
                    }
                    if (str == "SchedulePhases")
                    {
                        return InstanceDataType.SchedulePhases;
                    }
                    if (str == "ScheduleTasks")
                    {
                        return InstanceDataType.ScheduleTasks;
                    }
                    if (str == "ScheduleTemplate")
                    {
                        return InstanceDataType.ScheduleTemplate;
                    }
                    if (str == "RecycleBin")
                    {
                        return InstanceDataType.RecycleBin;
                    }
                    if (str == "AlternateHelpPath")
                    {
                        return InstanceDataType.AlternateHelpPath;
                    }
                    if (str == "RoofMeasurementXNAddr")
                    {
                        return InstanceDataType.RoofMeasurementXNAddr;
                    }
                    if (str == "IHException")
                    {
                        return InstanceDataType.IHException;
                    }
                    if (str == "TemporarySlot")
                    {
                        return InstanceDataType.TemporarySlot;
                    }
                    if (str == "DataVersion")
                    {
                        return InstanceDataType.DataVersion;
                    }
                    if (str == "AerialSketchInfoUrl")
                    {
                        return InstanceDataType.AerialSketchInfoUrl;
                    }
                    if (str == "NetAddressGroup")
                    {
                        return InstanceDataType.NetAddressGroup;
                    }
                    if (str == "ImportExportAPIUsers")
                    {
                        return InstanceDataType.ImportExportAPIUsers;
                    }
                    if (str == "ECSDownload")
                    {
                        return InstanceDataType.EcsDownload;
                    }
                    if (str == "AerialSketchAllowAnyImage")
                    {
                        return InstanceDataType.AerialSketchAllowAnyImage;
                    }
                    if (str == "ECSDownloadList")
                    {
                        return InstanceDataType.EcsDownloadList;
                    }
                    if (str == "XCMilUpdateControl")
                    {
                        return InstanceDataType.XCMilUpdateControl;
                    }
                    if (str == "CompanyHeaderUpdate")
                    {
                        return InstanceDataType.CompanyHeaderUpdate;
                    }
                    if (str == "MobileProjectUpdate")
                    {
                        return InstanceDataType.MobileProjectUpdate;
                    }
                    if (str == "LastUploadTime")
                    {
                        return InstanceDataType.LastUploadTime;
                    }
                    if (str == "OpenStatementUpdate")
                    {
                        return InstanceDataType.OpenStatementUpdate;
                    }
                    if (str == "MacroUpdate")
                    {
                        return InstanceDataType.MacroUpdate;
                    }
                    if (str == "GroupCodeUpdate")
                    {
                        return InstanceDataType.GroupCodeUpdate;
                    }
                    if (str == "KeyCodeProducts")
                    {
                        return InstanceDataType.KeyCodeProducts;
                    }
                    if (str == "BaseInstance")
                    {
                        return InstanceDataType.BaseInstance;
                    }
                    if (str == "BuildProduct")
                    {
                        return InstanceDataType.BuildProduct;
                    }
                    if (str == "InstanceType")
                    {
                        return InstanceDataType.InstanceType;
                    }
                    if (str == "AllowedIpRanges")
                    {
                        return InstanceDataType.AllowedIpRanges;
                    }
                    if (str == "LastLicenseUpdateCRC")
                    {
                        return InstanceDataType.LastLicenseUpdateCRC;
                    }
                    if (str == "NoteTemplate")
                    {
                        return InstanceDataType.NoteTemplate;
                    }
                    if (str == "MobileProjQueue")
                    {
                        return InstanceDataType.MobileProjQueue;
                    }
                    if (str == "PropertyMeasurement")
                    {
                        return InstanceDataType.PropertyMeasurement;
                    }
                    if (str == "MsrProviderListProperty")
                    {
                        return InstanceDataType.MsrProviderListProperty;
                    }
                    if (str == "MsrProviderListLoss")
                    {
                        return InstanceDataType.MsrProviderListLoss;
                    }
                    if (str == "SlotMap")
                    {
                        return InstanceDataType.SlotMap;
                    }
                    if (str == "EstPlusHelpURL")
                    {
                        return InstanceDataType.EstPlusHelpURL;
                    }
                }
                else
                {
                    return InstanceDataType.TimerSettings;
                }
            }
            // Reached for null or for any text with no matching arm; Unknown is the single failure
            // value and no exception is thrown.
            return InstanceDataType.Unknown;
        }
    }

    public class InventorySelectionItem
    {
        // Named by Core.Db.Tables (186): the intended/completed profile entry that stands for all
        // profiles ("00", as NeedsToRunForProfiles below reads it).
        public const string AllProfiles = "00";
        /// <summary>
        /// Key names inside the About section of an update's INI text; the parsing constructor
        /// looks keys up with literals of the same text.
        /// </summary>
        public const string KEY_DESC = "Description";
        public const string KEY_ID = "ID";
        public const string KEY_INTENDED_PROFILES = "Intended Profiles";
        public const string KEY_PROD = "Product";
        public const string KEY_REVISION = "Revision";
        public const string KEY_SIZE = "Size";
        public const string KEY_STATUS = "Status";
        public const string KEY_SUCCEEDED_PROFILES = "Succeeded Profiles";
        public const string KEY_TARGET = "Update for";
        public const string SEC_ABOUT = "About";
        public const string SEC_HEADER = "[Header]";
        /// <summary>
        /// Backing fields for the lazily created profile lists and the cached INI text; the getters
        /// below replace null with an empty list or string.
        /// </summary>
        private KeyList _completedProfiles;
        private KeyList _intendedProfiles;
        private string _iniString;

        public InventorySelectionItem()
        {
        }

        /// <summary>
        /// Builds a data update with Status Notify and Target Data, whereas the INI constructor
        /// starts Target at Unknown.
        /// </summary>
        public InventorySelectionItem(int id, SmartObjectTypeEnum type, string product)
        {
            this.ID = id;
            this.Type = type;
            this.Product = product;
            this.Status = InventoryStatusEnum.Notify;
            this.Target = InventoryTargetEnum.Data;
        }

        /// <summary>
        /// Fills the item from INI bytes; a key that is absent leaves its field at the default set
        /// above, and if the bytes do not load, every field except Type, Status, Target, IniString
        /// and Info keeps its default.
        /// </summary>
        public InventorySelectionItem(byte[] iniBytes, byte[] infoBytes)
        {
            this.Type = SmartObjectTypeEnum.UpdateInformation;
            this.Status = InventoryStatusEnum.Notify;
            this.Target = InventoryTargetEnum.Unknown;
            string str = null;
            // The INI parser is created with a null argument and filled from bytes in memory
            // rather than from a path.
            IniFile file = new IniFile((string)null);
            if (file.LoadFromBytes(iniBytes, out str))
            {
                // One buffer is reused for every key; each value is copied out only inside the
                // branch where GetValue reported success.
                string text = "";
                if (file.GetValue("About", "ID", ref text, out str))
                {
                    // ID, Size, Status and Revision are parsed with Convert.ToInt32, which throws
                    // FormatException on non-numeric text and so fails the whole constructor.
                    this.ID = Convert.ToInt32(text);
                }
                if (file.GetValue("About", "Product", ref text, out str))
                {
                    this.Product = text;
                }
                if (file.GetValue("About", "Description", ref text, out str))
                {
                    this.Description = text;
                }
                if (file.GetValue("About", "Update for", ref text, out str))
                {
                    // Only the first character counts, compared in lower case: "Data" or "d…"
                    // gives Data, "Program" or "p…" gives Program, and any other letter leaves
                    // Target at Unknown.
                    switch (text.ToLower()[0])
                    {
                        case 'd':
                            this.Target = InventoryTargetEnum.Data;
                            break;

                        case 'p':
                            this.Target = InventoryTargetEnum.Program;
                            break;
                    }
                }
                if (file.GetValue("About", "Size", ref text, out str))
                {
                    this.Size = Convert.ToInt32(text);
                }
                // The comma-separated lists can hold plain profile codes, "00" for all profiles
                // and "-code" exclusions made by ExcludedProfile; NeedsToRunForProfiles reads all
                // three forms.
                if (file.GetValue("About", "Intended Profiles", ref text, out str))
                {
                    this.IntendedProfiles.FillFromCommaDelimitedList(text);
                }
                if (file.GetValue("About", "Succeeded Profiles", ref text, out str))
                {
                    this.CompletedProfiles.FillFromCommaDelimitedList(text);
                }
                if (file.GetValue("About", "Status", ref text, out str))
                {
                    // The integer is cast straight to the enum, which C# accepts even when no
                    // member has that value.
                    this.Status = (InventoryStatusEnum) Convert.ToInt32(text);
                }
                if (file.GetValue("About", "Revision", ref text, out str))
                {
                    this.Version = Convert.ToInt32(text);
                }
            }
            // The raw INI and info texts are kept next to the parsed fields; GetHeader later works
            // on the stored INI text.
            this.IniString = (iniBytes == null) ? null : SysConvert.ByteArrayToString(iniBytes);
            this.Info = (infoBytes == null) ? null : SysConvert.ByteArrayToString(infoBytes);
        }

        /// <summary>
        /// Marks a profile as excluded by prefixing a minus sign: "AB" becomes "-AB", the form
        /// NeedsToRunForProfiles looks for in the intended list.
        /// </summary>
        public static string ExcludedProfile(string profileCode) => 
            ("-" + profileCode);

        /// <summary>
        /// Returns the text after the first "[Header]" marker, with its first two characters
        /// dropped, or "" if there is no INI text or the split yields fewer than two pieces.
        /// </summary>
        public string GetHeader()
        {
            if (this._iniString != null)
            {
                // Empty pieces are removed, so text that begins with "[Header]" yields only one
                // piece and gives "": for "x[Header]\r\nabc" the pieces are "x" and "\r\nabc", and
                // the result is "abc".
                string[] strArray = this._iniString.Split(new string[] { "[Header]" }, StringSplitOptions.RemoveEmptyEntries);
                if (strArray.Length >= 2)
                {
                    return strArray[1].Substring(2);
                }
            }
            return "";
        }

        public int ID { get; set; }

        public bool InstanceLess { get; set; }

        public string Product { get; set; }

        /// <summary>
        /// Never returns null: a missing list, including one set to null, is replaced by a new
        /// empty KeyList on the next read.
        /// </summary>
        public KeyList CompletedProfiles
        {
            get
            {
                if (this._completedProfiles == null)
                {
                    this._completedProfiles = new KeyList();
                }
                return this._completedProfiles;
            }
            set => 
                this._completedProfiles = value;
        }

        public string Description { get; set; }

        /// <summary>
        /// Same lazy creation as CompletedProfiles, so callers can call Contains or fill it without
        /// a null check.
        /// </summary>
        public KeyList IntendedProfiles
        {
            get
            {
                if (this._intendedProfiles == null)
                {
                    this._intendedProfiles = new KeyList();
                }
                return this._intendedProfiles;
            }
            set => 
                this._intendedProfiles = value;
        }

        public int Instance { get; set; }

        /// <summary>
        /// Reads convert a null backing value to "" and store it, so this property never returns
        /// null, though GetHeader still tests the field for null.
        /// </summary>
        public string IniString
        {
            get
            {
                if (this._iniString == null)
                {
                    this._iniString = string.Empty;
                }
                return this._iniString;
            }
            set => 
                this._iniString = value;
        }

        public string Info { get; set; }

        public InventoryStatusEnum Status { get; set; }

        public SmartObjectTypeEnum Type { get; set; }

        public InventoryTargetEnum Target { get; set; }

        public int Size { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// True for the listed smart-object types, for which only one item of that type is
        /// expected; every other type gives false.
        /// </summary>
        public static bool OnlyOneOfThisType(SmartObjectTypeEnum type)
        {
            switch (type)
            {
                case SmartObjectTypeEnum.MILCarrierDiscounts:
                case SmartObjectTypeEnum.MILReplacement:
                case SmartObjectTypeEnum.ReferralDocument:
                case SmartObjectTypeEnum.ScheculableResources:
                case SmartObjectTypeEnum.HiddenSchedules:
                case SmartObjectTypeEnum.PriceListFilter:
                case SmartObjectTypeEnum.SoldeFenZipCodes:
                case SmartObjectTypeEnum.JalterelZipCodes:
                case SmartObjectTypeEnum.QRRules:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Inventory entry with the same fields as the selection item, adding the check that decides
    /// whether an update still has profiles to run for.
    /// </summary>
    public class InventoryRecord : InventorySelectionItem
    {
        public InventoryRecord()
        {
        }

        public InventoryRecord(int id, SmartObjectTypeEnum type, string product) : base(id, type, product)
        {
        }

        public InventoryRecord(byte[] iniBytes, byte[] infoBytes) : base(iniBytes, infoBytes)
        {
        }

        /// <summary>
        /// Returns true when the update must still run for some profile in profiles; records are
        /// read in order, and the first one that settles the answer stops the scan.
        /// </summary>
        public static bool NeedsToRunForProfiles(InventoryRecord[] recs, [NotNull] List<string> profiles, List<string> profilesToForceToUpdate)
        {
            // With no records there is nothing showing the update has run, so it must run.
            if ((recs == null) || (recs.Length == 0))
            {
                return true;
            }
            // Works on a copy, so the caller's profiles list is never changed.
            List<string> remaining = new List<string>(profiles);
            foreach (InventoryRecord rec in recs)
            {
                // Any record not yet Accepted forces a run at once, whatever the later records
                // hold.
                if (rec.Status != InventoryStatusEnum.Accepted)
                {
                    return true;
                }
                // A record meant for all profiles ("00") that also completed for all of them
                // settles the question with false, even if an earlier record left profiles
                // pending.
                if (rec.IntendedProfiles.Contains("00") && rec.CompletedProfiles.Contains("00"))
                {
                    return false;
                }
                // Removals are collected first and applied after the inner loop, since removing
                // from remaining while enumerating it would throw InvalidOperationException.
                List<string> toRemove = new List<string>();
                // A profile is dropped when it is "00", is excluded as "-code" in the intended
                // list, is not targeted (intended list lacks both "00" and its code), or has
                // completed and is not in profilesToForceToUpdate; for profiles [A, B] and
                // intended [00, -B], completed [A], both drop and the result is false, but with A
                // forced it stays and the result is true.
                foreach (string str in remaining)
                {
                    if (str == "00")
                    {
                        toRemove.Add(str);
                    }
                    else if (rec.IntendedProfiles.Contains(InventorySelectionItem.ExcludedProfile(str)) || ((!rec.IntendedProfiles.Contains("00") && !rec.IntendedProfiles.Contains(str)) || (rec.CompletedProfiles.Contains(str) && ((profilesToForceToUpdate == null) || !profilesToForceToUpdate.Contains(str)))))
                    {
                        toRemove.Add(str);
                    }
                }
                foreach (string done in toRemove)
                {
                    remaining.Remove(done);
                }
                // Once every profile is settled, later records cannot add one back, so the scan
                // stops early.
                if (remaining.Count == 0)
                {
                    break;
                }
            }
            // True when at least one profile survived every record; an empty profiles list ends
            // with false unless a record was not Accepted.
            return (remaining.Count != 0);
        }
    }

    public class ListsSelectionItem
    {
        public string Code { get; set; }

        public string Desc { get; set; }
    }

    /// <summary>
    /// A code and description pair whose fields start as "" rather than null; the two-argument
    /// constructor stores its arguments as given, null included.
    /// </summary>
    public class ListsData
    {
        private string _code = "";
        private string _desc = "";

        public ListsData()
        {
        }

        public ListsData(string code, string desc)
        {
            this._code = code;
            this._desc = desc;
        }

        public string Code
        {
            get => 
                this._code;
            set => 
                this._code = value;
        }

        public string Desc
        {
            get => 
                this._desc;
            set => 
                this._desc = value;
        }
    }

    /// <summary>
    /// Same scheme as InstanceDataTypes: the private constants hold the stored names, some shorter
    /// than the member names, and both methods below repeat them as literals.
    /// </summary>
    public class ListsTypes
    {
        private const string RESOURCE_CLASS = "ResourceClass";
        private const string TYPE_ADDRESS_TYPE = "AddressType";
        private const string TYPE_CONTACT_GROUP = "ContactGroup";
        private const string TYPE_CONTACT_SOURCE = "ContactSource";
        private const string TYPE_CONTACT_STATUS = "ContactStatus";
        private const string TYPE_EXPENSE_CODES = "ExpenseCodes";
        private const string TYPE_IMPORTANT_DATE_TYPE = "ImpDateType";
        private const string TYPE_INITIALIZED_PROFILES = "InitializedProfs";
        private const string TYPE_PHONE_TYPE = "PhoneType";
        private const string TYPE_RELATIONSHIP_TYPE = "RelType";
        private const string TYPE_UNITS = "Units";

        /// <summary>
        /// Abbreviated names appear for some members: ImportantDateType gives "ImpDateType",
        /// RelationshipType gives "RelType", InitializedProfiles gives "InitializedProfs".
        /// </summary>
        public static string EnumToString(ListsType type)
        {
            ListsType listType = type;
            switch (listType)
            {
                case ListsType.AddressType:
                    return "AddressType";

                case ListsType.ContactGroup:
                    return "ContactGroup";

                case ListsType.ContactSource:
                    return "ContactSource";

                case ListsType.ContactStatus:
                    return "ContactStatus";

                case ListsType.ExpenseCodes:
                    return "ExpenseCodes";

                case ListsType.ImportantDateType:
                    return "ImpDateType";

                case ListsType.PhoneType:
                    return "PhoneType";

                case ListsType.RelationshipType:
                    return "RelType";

                case ListsType.Units:
                    return "Units";

                case ListsType.InitializedProfiles:
                    return "InitializedProfs";

                case ListsType.ResourceClass:
                    return "ResourceClass";
            }
            // Members without a case, such as Unknown, produce null.
            return null;
        }

        /// <summary>
        /// Case-sensitive inverse of EnumToString; null or unmatched text returns ListsType.Unknown
        /// instead of throwing.
        /// </summary>
        public static ListsType StringToEnum(string text)
        {
            string str = text;
            if (str != null)
            {
                if (!(str == "AddressType"))
                {
                    if (str == "ContactGroup")
                    {
                        return ListsType.ContactGroup;
                    }
                    if (str == "ContactSource")
                    {
                        return ListsType.ContactSource;
                    }
                    if (str == "ContactStatus")
                    {
                        return ListsType.ContactStatus;
                    }
                    if (str == "ExpenseCodes")
                    {
                        return ListsType.ExpenseCodes;
                    }
                    if (str == "ImpDateType")
                    {
                        return ListsType.ImportantDateType;
                    }
                    if (str == "PhoneType")
                    {
                        return ListsType.PhoneType;
                    }
                    if (str == "RelType")
                    {
                        return ListsType.RelationshipType;
                    }
                    if (str == "Units")
                    {
                        return ListsType.Units;
                    }
                    if (str == "InitializedProfs")
                    {
                        return ListsType.InitializedProfiles;
                    }
                    if (str == "ResourceClass")
                    {
                        return ListsType.ResourceClass;
                    }
                }
                else
                {
                    return ListsType.AddressType;
                }
            }
            return ListsType.Unknown;
        }
    }

    /// <summary>
    /// Short code strings, one per kind of lockable object; changing a value changes what every
    /// caller passes without any compile error, so the values must stay as written.
    /// </summary>
    public class LockObjects
    {
        public const string ARCHIVED_ESTIMATE = "AE";
        public const string ARCHIVED_PRICELIST = "AP";
        public const string BACKUP = "BKP";
        public const string CHECKING_LIMIT = "LIM";
        public const string COMPANY = "COM";
        public const string COMPANY_HEADER = "CH";
        public const string CONTACT = "CON";
        public const string DATABASE_UTILS = "DBU";
        public const string ESTIMATE = "EST";
        public const string FILE = "FIL";
        public const string GLOBAL_DATA = "GD";
        public const string INSTANCE_DATA = "ID";
        public const string MACRO = "MAC";
        public const string MODEL_OPENING_STATEMENT = "MOS";
        public const string PRICE_LIST = "PL";
        public const string PRICE_LIST_FILTER = "PLF";
        public const string PROFILE_DATA = "PD";
        public const string REPORT_DEFINITION = "RD";
        public const string REPORT_TEMPLATE = "RPT";
        public const string SCHEDULE_RESOURCE = "SCR";
        public const string SCHEDULE_USER_TASK = "SUT";
        public const string SKETCH_TEMPLATE = "SKT";
        public const string SMART_OBJECT = "SMT";
        public const string USER_DATA = "UD";
        public const string USER_PROFILE_DATA = "UPD";
        public const string JALTEREL = "IXRERIO";
    }

    /// <summary>
    /// One schedule phase row; Predecessors is kept as a single string and is not parsed here.
    /// </summary>
    public class PhaseSelectionItem
    {
        public string Description { get; set; }

        public int Phase { get; set; }

        public string Predecessors { get; set; }
    }
}
