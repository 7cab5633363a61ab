/*
 * Declares the contracts for a set of per-instance data tables, plus the enums and the ordering
 * type those tables use. ICoreTables gathers one accessor per table (global data, instance data,
 * ini file, installed profiles, locks, notifications, users and others) along with the current
 * Instance, BaseInstance and ProfileCode, so callers reach every table through one object. Most
 * synchronous members report success as a bool and hand data back through out parameters. Async
 * variants deliver their results to a callback instead. The extension interfaces pair after-add,
 * after-update and after-delete hooks with per-code exclusion methods.
 */
using Core.Data;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
namespace Core.Interface.ITables
{
    /// <summary>
    /// Only Instance and ProfileCode can be set through this interface; BaseInstance and every
    /// table accessor are read-only here, whereas ISharedTables allows both its Instance and its
    /// BaseInstance to be set.
    /// </summary>
    public interface ICoreTables
    {
        int Instance
        {
            get;
            set;
        }
        int BaseInstance
        {
            get;
        }
        string Identity
        {
            get;
        }
        BuildProductEnum InstanceProduct
        {
            get;
        }
        InstanceType InstanceType
        {
            get;
        }
        string ProfileCode
        {
            get;
            set;
        }
        ISharedTables Shared
        {
            get;
        }
        ProfileMethods ProfileMethods
        {
            get;
        }
        IBlobFiles BlobFiles
        {
            get;
        }
        IGlobalData GlobalData
        {
            get;
        }
        IInstanceData InstanceData
        {
            get;
        }
        IIniFile IniFile
        {
            get;
        }
        IInstalledProfile InstalledProfile
        {
            get;
        }
        ILists Lists
        {
            get;
        }
        ILocks Locks
        {
            get;
        }
        INotifications Notifications
        {
            get;
        }
        IPhase Phase
        {
            get;
        }
        IProfile Profile
        {
            get;
        }
        IProfileLists ProfileLists
        {
            get;
        }
        IReportTemplate ReportTemplate
        {
            get;
        }
        IRole Role
        {
            get;
        }
        IUser User
        {
            get;
        }
        IUserData UserData
        {
            get;
        }
        ISketchSymbols SketchSymbols
        {
            get;
        }
        /// <summary>
        /// Returns the same interface type, so the copy exposes every accessor and setter declared
        /// here.
        /// </summary>
        ICoreTables ConstructICopy();
        ITable[] GetAllTables();
        void ClearInstanceCache();
        /// <summary>
        /// excludeDisallowedVersions is optional and defaults to true, so a three-argument call
        /// gets true for it; the async form below has no such parameter.
        /// </summary>
        IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions = true);
        /// <summary>
        /// Marked NotNull, so callers may iterate the returned array without a null check.
        /// </summary>
        [NotNull]
        string[] GetValidProfiles();
        IEnumerable<JoinedProfileRecord> GetValidProfileRecs();
        /// <summary>
        /// Takes the same app and exclusion flags as the synchronous form but returns nothing; the
        /// records arrive as an ObservableCollection passed to OnComplete.
        /// </summary>
        void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired, Action<ObservableCollection<JoinedProfileRecord>> OnComplete);
    }
    /// <summary>
    /// Global records are addressed either by type alone or by type plus code, and each addressing
    /// form offers both raw bytes and an XactDoc. DeleteAllExcept names the types to keep rather
    /// than the ones to remove.
    /// </summary>
    public interface IGlobalData : IBaseInstanceTable, ITable
    {
        bool Get(GlobalDataType type, out byte[] bytes);
        bool Get(GlobalDataType type, out XactDoc doc);
        /// <summary>
        /// The exists argument is a nullable bool, so a caller can pass true, false or null for it.
        /// </summary>
        bool AddOrUpdate(bool? exists, GlobalDataType type, XactDoc doc);
        bool DeleteAllExcept(List<GlobalDataType> typesToKeep);
        bool Get(GlobalDataType type, string code, out string desc, out byte[] bytes);
        bool Get(GlobalDataType type, string code, out string desc, out XactDoc doc);
        bool Add(GlobalDataType type, string code, string desc, XactDoc doc);
        bool Update(GlobalDataType type, string code, string desc, XactDoc doc);
        bool AddOrUpdate(bool? exists, GlobalDataType type, string code, string desc, XactDoc doc);
        List<GlobalDataSelectionItem> GetSelectionItems(GlobalDataType type);
        void GetAsync(GlobalDataType type, Action<byte[]> onComplete);
        /// <summary>
        /// The callback's bool, string and byte[] line up with the synchronous Get's return value
        /// and its desc and bytes outputs.
        /// </summary>
        void GetAsync(GlobalDataType type, string code, Action<bool, string, byte[]> onComplete);
    }
    public interface IIniFile : IInstanceTable, ITable
    {
        /// <summary>
        /// The return value reports the lookup result and the text comes back through value.
        /// </summary>
        bool Get(string file, string section, string key, out string value);
        IniFileRecord[] GetRecords(string file, string section, string key);
        /// <summary>
        /// Marked CanBeNull, so callers must check the returned list for null before using it; each
        /// argument is a list, so one call can cover several instances, files, sections and keys.
        /// </summary>
        [CanBeNull]
        List<IniFileRecordWithInstance> GetRecords(List<int> instances, List<string> files, List<string> sections, List<string> keys);
    }
    public interface IInstalledProfile : IInstanceTable, ITable
    {
        bool Delete(int id);
        InstalledProfileRecord[] Get(string version, int id);
        /// <summary>
        /// Needs the IProfile table as an argument; its remaining flags and its callback match
        /// ICoreTables.GetInstalledProfileRecsAsync, with excludeDisallowedVersions added.
        /// </summary>
        void GetJoinAsync(IProfile profileTable, ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions, Action<ObservableCollection<JoinedProfileRecord>> OnComplete);
    }
    /// <summary>
    /// Besides its own typed members, the table inherits the generic table contracts, each
    /// parameterized by InstanceDataFilter, InstanceDataKey, InstanceData2SelectionItem and
    /// InstanceDataData.
    /// </summary>
    public interface IInstanceData : IInstanceTable, ITable, IInstanceData2, IXidTable, IInstanceOrXidTableAsync<InstanceDataFilter, InstanceDataKey, InstanceData2SelectionItem, InstanceDataData>, IInstanceOrXidTable<InstanceDataFilter, InstanceDataKey, InstanceData2SelectionItem, InstanceDataData>, IBasicTable<InstanceDataFilter, InstanceDataKey, InstanceData2SelectionItem, InstanceDataData>, IBasicTableAsync<InstanceDataFilter, InstanceDataKey, InstanceData2SelectionItem, InstanceDataData>
    {
        IInstanceDataExtensions Extensions
        {
            get;
        }
        bool Get(InstanceDataType type, out XactDoc doc);
        bool Update(InstanceDataType type, XactDoc data);
        bool AddOrUpdate(bool? exists, InstanceDataType type, XactDoc doc);
        bool Get(InstanceDataType type, string code, out string desc, out XactDoc doc);
        bool Add(InstanceDataType type, string code, string desc, XactDoc doc);
        bool Update(InstanceDataType type, string code, string desc, XactDoc doc);
        bool AddOrUpdate(bool? exists, InstanceDataType type, string code, string desc, XactDoc doc);
        bool Delete(InstanceDataType type, string code);
        List<InstanceDataSelectionItem> GetSelectionItems(InstanceDataType type);
        /// <summary>
        /// Unlike the single-type overload above it, this overload takes a list of types and an
        /// includeDocs flag.
        /// </summary>
        List<InstanceDataSelectionItem> GetSelectionItems(List<InstanceDataType> types, bool includeDocs);
        /// <summary>
        /// onComplete is marked NotNull here, while AddIfNotCodeExistsAsync below marks its
        /// callback CanBeNull and reports two bools instead of a collection.
        /// </summary>
        void GetSelectionItemsAsync(InstanceDataType type, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);
        void GetSelectionItemsAsync(List<InstanceDataType> types, bool includeDocs, [NotNull] Action<ObservableCollection<InstanceDataSelectionItem>> onComplete);
        void AddIfNotCodeExistsAsync(InstanceDataType type, string code, string desc, byte[] bytes, [CanBeNull] Action<bool, bool> onComplete);
    }
    /// <summary>
    /// Hooks keyed by code and InstanceDataType; the exclusion methods take only a code.
    /// </summary>
    public interface IInstanceDataExtensions
    {
        void OnAfterAdd(string code, InstanceDataType type);
        /// <summary>
        /// Parameter order is old code then new code, the reverse of
        /// IProfileListExtensions.OnAfterUpdate.
        /// </summary>
        void OnAfterUpdate(string oldCode, string newCode, InstanceDataType type);
        void OnAfterDelete(string code, InstanceDataType type);
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
    public interface ILists : IInstanceTable, ITable
    {
        List<ListsSelectionItem> GetSelectionItems(ListsType type);
    }
    /// <summary>
    /// DefaultOwner is both readable and settable, separate from the owner argument that Lock
    /// takes.
    /// </summary>
    public interface ILocks : IInstanceTable, ITable
    {
        string DefaultOwner
        {
            get;
            set;
        }
        /// <summary>
        /// On the out lockedBy array the owners come back as strings. maxLockTimeOverride defaults
        /// to null, canIncrementLock to true, and clientCallstack to null.
        /// </summary>
        bool Lock(string objType, string objName, LockTypeEnum lockType, string owner, out string[] lockedBy, TimeSpan? maxLockTimeOverride = null, bool canIncrementLock = true, string clientCallstack = null);
        /// <summary>
        /// minLockType defaults to Shared, which has the underlying value 2 in LockTypeEnum.
        /// </summary>
        bool IsLocked(string objType, string objName, LockTypeEnum minLockType = LockTypeEnum.Shared, string clientCallstack = null);
        /// <summary>
        /// By default self is true and others is false.
        /// </summary>
        bool Unlock(string objType, string objName, bool self = true, bool others = false, string clientCallstack = null);
    }
    public interface INotifications : IInstanceTable, ITable
    {
        bool ChangeStatus(List<NotificationKey> keys, int status);
        /// <summary>
        /// Every filter is either nullable or a list, and the paging parameters are optional with a
        /// default of null.
        /// </summary>
        List<NotificationRecord> GetRecs(bool? local, List<long> xids, List<int> instances, XWDateTime from, XWDateTime to, List<int> types, List<int> statuses, NotificationsPagedQueryParams queryParams = null);
        bool GetRecord(NotificationKey key, out NotificationRecord record);
        bool AddOrUpdate(bool? exists, NotificationKey key, NotificationRecord rec);
        bool Exists(NotificationKey key);
    }
    public interface IPhase : IBaseInstanceTable, ITable
    {
        List<PhaseSelectionItem> GetSelectionItems(bool includePreds, bool sortByDesc);
    }
    public interface IProfile : IBaseInstanceTable, ITable
    {
        /// <summary>
        /// Single-record and multi-record reads both return a bool and pass the records back
        /// through out parameters.
        /// </summary>
        bool Get(int id, out ProfileRecord record);
        bool GetRecs(List<int> ids, out List<ProfileRecord> recs);
        bool GetRecs(ApplicationEnum app, bool excludeSystem, out List<ProfileRecord> recs);
        List<ProfilesSelectionItem> GetSelectionItems(ApplicationEnum[] app);
        bool GetSelectionItems(List<int> ids, out List<ProfilesSelectionItem> items);
        /// <summary>
        /// Unlike the other lookups, this one returns an int, and the name comes back through the
        /// out parameter.
        /// </summary>
        int LookupName(string code, out string name);
    }
    public interface IProfileListExtensions
    {
        void OnAfterAdd(string listCode, string profileCode, ProfileListType type);
        /// <summary>
        /// Parameter order is new code then old code, the reverse of the instance-data and
        /// user-data hooks.
        /// </summary>
        void OnAfterUpdate(string newCode, string oldCode, string profileCode, ProfileListType type);
        void OnAfterDelete(string listCode, string profileCode, ProfileListType type);
        void AddExclusion(string listCode);
        void RemoveExclusion(string listCode);
    }
    /// <summary>
    /// Type reports the list type, which ties in with ConstructFilteredCopy taking a
    /// ProfileListType; the generic table contracts are parameterized by the ProfileList filter,
    /// key, selection-item and data types.
    /// </summary>
    public interface IProfileLists : IBaseProfileTable, IInstanceTable, ITable, IXidTable, IInstanceOrXidTableAsync<ProfileListFilter, ProfileListKey, ProfileListSelectionItem, ProfileListData>, IInstanceOrXidTable<ProfileListFilter, ProfileListKey, ProfileListSelectionItem, ProfileListData>, IBasicTable<ProfileListFilter, ProfileListKey, ProfileListSelectionItem, ProfileListData>, IBasicTableAsync<ProfileListFilter, ProfileListKey, ProfileListSelectionItem, ProfileListData>
    {
        ProfileListType Type
        {
            get;
        }
        IProfileListExtensions Extensions
        {
            get;
        }
        IProfileLists ConstructFilteredCopy(ProfileListType type);
        bool ItemExists(ProfileListType type, string code);
        bool AddItem(string profile, ProfileListType type, string code, string desc);
        string GetDescription(string profile, ProfileListType type, string code);
        bool DeleteItem(string code);
        /// <summary>
        /// The one-argument DeleteItem above takes only a code, while this overload also names the
        /// profile and the type.
        /// </summary>
        bool DeleteItem(string profile, ProfileListType type, string code);
        List<ProfileListsSelectionItem> GetSelectionItems(ProfileListType type);
        List<ProfileListsSelectionItem> GetSelectionItems(string profile, ProfileListType type, bool distinct);
        void GetSelectionItemsAsync(ProfileListType type, Action<IEnumerable<ProfileListsSelectionItem>> OnComplete);
        void ItemExistsAsync(string code, ProfileListType type, Action<bool> OnComplete);
        /// <summary>
        /// Neither this method nor UpdateItemAsync takes a profile argument, unlike the synchronous
        /// AddItem.
        /// </summary>
        void AddItemAsync(string code, string desc, ProfileListType profileType, Action<bool> OnComplete);
        void UpdateItemAsync(string oldCode, string newCode, string newDesc, ProfileListType profileType, Action<bool> OnComplete);
    }
    public interface IProfileVersions : IInstanceTable, ITable
    {
        /// <summary>
        /// Answers for one id as a bool.
        /// </summary>
        bool AllowedInCurrentVersion(int id);
    }
    public interface IReportTemplate : IBaseInstanceTable, ITable, IInstanceTable
    {
        IReportTemplateDoc ReportTemplateDoc
        {
            get;
        }
        /// <summary>
        /// companyType is nullable and types is an array, so one call can request several template
        /// types at once.
        /// </summary>
        List<ReportTemplateDocSelectionItem> GetSelectionItems(CompanyTypeEnum? companyType, string profile, TemplateTypeEnum[] types);
    }
    public interface IRole : IInstanceTable, ITable
    {
        bool Get(ApplicationEnum app, string profile, string code, out RoleRecord record);
    }
    /// <summary>
    /// Here both Instance and BaseInstance are settable, which differs from ICoreTables.
    /// </summary>
    public interface ISharedTables
    {
        int Instance
        {
            get;
            set;
        }
        int BaseInstance
        {
            get;
            set;
        }
        ISharedLocks SharedLocks
        {
            get;
        }
        ITable[] GetAllTables();
    }
    public interface ISketchSymbols : IBaseInstanceTable, ITable, IInstanceTable
    {
        /// <summary>
        /// The callback receives a success flag together with the record.
        /// </summary>
        void GetAsync(SketchSymbolKey key, Action<bool, SketchSymbolRecord> onComplete);
        void GetSelectionItemsAsync(InstanceFilterStyleEnum instanceFilterStyle, Action<List<SketchSymbolSelectionItem>> onComplete);
    }
    /// <summary>
    /// Records can be updated either by numeric xid or by string code, and they are deleted by
    /// code.
    /// </summary>
    public interface IUser : IInstanceTable, ITable, IUserTable
    {
        bool Exists(string code);
        bool Get(string code, out UserRecord record);
        /// <summary>
        /// The out list is marked CanBeNull, so callers should check recs as well as the return
        /// value.
        /// </summary>
        bool GetRecs([CanBeNull] out List<UserRecord> recs);
        bool Add(UserRecord record);
        bool Update(long xid, UserRecord record);
        bool Update(string code, UserRecord record);
        bool Delete(string code);
    }
    /// <summary>
    /// Read and write access goes through the user, type and code triple, on top of the generic
    /// UserData table contracts.
    /// </summary>
    public interface IUserData : IInstanceTable, ITable, IUserTable, ITypeTable, IUserData2, IXidTable, IInstanceOrXidTableAsync<UserDataFilter, UserDataKey, UserData2SelectionItem, UserDataData>, IInstanceOrXidTable<UserDataFilter, UserDataKey, UserData2SelectionItem, UserDataData>, IBasicTable<UserDataFilter, UserDataKey, UserData2SelectionItem, UserDataData>, IBasicTableAsync<UserDataFilter, UserDataKey, UserData2SelectionItem, UserDataData>
    {
        IUserDataExtensions Extensions
        {
            get;
        }
        bool Get(string user, UserDataType type, string code, out string desc, out XactDoc doc);
        /// <summary>
        /// The nullable exists flag works the same way as in the other AddOrUpdate methods in this
        /// file.
        /// </summary>
        bool AddOrUpdate(bool? exists, string user, UserDataType type, string code, string desc, XactDoc doc);
    }
    public interface IUserDataExtensions
    {
        void OnAfterAdd(string code, UserDataType type);
        void OnAfterUpdate(string oldCode, string newCode, UserDataType type);
        void OnAfterDelete(string code, UserDataType type);
        void AddExclusion(string code);
        void RemoveExclusion(string code);
    }
    /// <summary>
    /// These hooks receive whole UserRecord objects rather than codes; the update hook gets the old
    /// fields first and the new record second.
    /// </summary>
    public interface IUserExtensions
    {
        void OnAfterAdd(UserRecord newRec);
        void OnAfterUpdate(UserRecord oldFields, UserRecord newRec);
        void OnAfterDelete(UserRecord oldFields);
    }
    /// <summary>
    /// No member has the value 0, so default(InstallTypeEnum) is an unnamed value rather than
    /// Unknown.
    /// </summary>
    public enum InstallTypeEnum
    {
        XactNet = 2,
        Unknown = 3
    }
    /// <summary>
    /// Values are explicit and not contiguous (5, 7 and 12 among others are unused), so a new
    /// member needs a number chosen by hand, and inserting one elsewhere does not shift existing
    /// values.
    /// </summary>
    public enum InstanceDataType
    {
        Unknown = 0,
        TimerSettings = 1,
        ContactLetterRTFTemplate = 2,
        NarrativeSectionText = 3,
        BackupProperties = 4,
        MILCarrierDiscounts = 6,
        ProjectFilter = 8,
        OriginalFeatureFlags = 9,
        GeneralLossRemarks = 10,
        XactNetConnectID = 11,
        InstanceSettings = 13,
        ArchiveSettings = 14,
        XactContentsOptions = 15,
        TagData = 16,
        SchedulableDays = 17,
        SchedulableResources = 18,
        Schedule = 19,
        HiddenSchedules = 20,
        SchedulePhases = 21,
        ScheduleTasks = 22,
        ScheduleTemplate = 23,
        RecycleBin = 24,
        AlternateHelpPath = 25,
        RoofMeasurementXNAddr = 26,
        IHException = 27,
        TemporarySlot = 28,
        DataVersion = 29,
        AerialSketchInfoUrl = 30,
        NetAddressGroup = 31,
        ImportExportAPIUsers = 32,
        EcsDownload = 33,
        AerialSketchAllowAnyImage = 34,
        EcsDownloadList = 35,
        XCMilUpdateControl = 36,
        LastUploadTime = 39,
        KeyCodeProducts = 43,
        BaseInstance = 44,
        BuildProduct = 45,
        InstanceType = 46,
        AllowedIpRanges = 47,
        LastLicenseUpdateCRC = 48,
        NoteTemplate = 49,
        PropertyMeasurement = 51,
        AutoAcceptType = 52,
        InstalledProfileOverride = 53,
        LicenseLatchDate = 54,
        PricingTaskVendors = 55,
        DisabledNotificationType = 56,
        XnUserUpdateInfo = 57,
        OpenProjectsInNewTab = 58,
        EcsDownloadNew = 59,
        UseNewEcs = 60,
        UpdatePending = 61,
        MonthsToKeepPriceLists = 62
    }
    /// <summary>
    /// Either is first, so it has the value 0 and is the default.
    /// </summary>
    public enum InstanceOrXidEnum
    {
        Either,
        Instance,
        Xid
    }
    /// <summary>
    /// Values are implicit in declaration order with Unknown as 0, so inserting or reordering
    /// members changes the underlying values of later members.
    /// </summary>
    public enum ListsType
    {
        Unknown,
        AddressType,
        ContactGroup,
        ContactSource,
        ContactStatus,
        ExpenseCodes,
        ImportantDateType,
        PhoneType,
        RelationshipType,
        Units,
        InitializedProfiles,
        ResourceClass
    }
    /// <summary>
    /// Implicit values run from Exclusive at 0 to None at 3.
    /// </summary>
    public enum LockTypeEnum
    {
        Exclusive,
        Modify,
        Shared,
        None
    }
    /// <summary>
    /// Sent is the only member, with the value 0.
    /// </summary>
    public enum NotificationsColumnEnum
    {
        Sent
    }
    /// <summary>
    /// Values are implicit with Unknown as 0, so appending new members keeps existing numbers while
    /// inserting shifts them.
    /// </summary>
    public enum ProfileListType
    {
        Unknown,
        PriceNotes,
        SubroomCode,
        ProfileCompany,
        Coverage,
        SupplementReason,
        CorrectionReason,
        SubCoverageHome,
        SubCoverageComm,
        SubCoverageHomeStructural,
        AddlCoverageStructural,
        AddlCoverageOtherStructures,
        AddlCoverageContents,
        AddlCoverageStructuralComm,
        AddlCoverageOtherStructuresComm,
        AddlCoverageContentsComm,
        ReservedEstimateName,
        SubCoverageHomeStructuralFema
    }
    /// <summary>
    /// Implicit values start with Unknown at 0; only appending keeps later numbers unchanged.
    /// </summary>
    public enum SharedInstanceDataType
    {
        Unknown,
        AllowedProfileVersions,
        DesiredProfileVersions,
        LiveProfileVersions,
        LastInstalledProfilesCRC,
        VersionsLookup1,
        VersionsLookup2,
        SharedSettings,
        AltaBexSuiteIDs,
        AltaBexCompanyName,
        DatabaseVersion
    }
    /// <summary>
    /// Members take implicit values 0 through 10 in declaration order, so reordering them changes
    /// their underlying values.
    /// </summary>
    public enum UserColumnEnum
    {
        Code,
        Name,
        Email,
        Instance,
        AlternateLogin,
        LastLogin,
        XidLogin,
        LicenseType,
        Added,
        Admin,
        ContentsLicense
    }
    /// <summary>
    /// Implicit values start with Unknown at 0 and follow declaration order, so new types belong at
    /// the end.
    /// </summary>
    public enum UserDataType
    {
        Unknown,
        SmartListInfo,
        XcoCcSlInfo,
        XcoEwSlInfo,
        SmartListDialogInfo,
        WorkOrderInfo,
        XactCentralUserData,
        SmartList2Info,
        ProjectFilter,
        RemoteProjectFilter,
        ControlCenterUI,
        TagFilterData,
        OnlinePreferences,
        OnlineUserSession,
        EstimateUI,
        ScheduleTask,
        ScheduleGanttSettings,
        MSMImport,
        LastUsedProjects,
        AltaBexSettings,
        PreferredCulture,
        EstimateFilterCriteria,
        LastUsed,
        PriceListOptions,
        XactPRM,
        AltaBex,
        XactContentsSearchOptions,
        OnlineTriangulationGibberishFixer,
        WhatsNewFeatures,
        UserOptions,
        EstimateFiltersCriteria,
        ScopeScriptLicense
    }
    /// <summary>
    /// DataContract serialization writes only members marked DataMember, and both fields here carry
    /// that mark.
    /// </summary>
    [DataContract]
    public class UserOrderBy
    {
        /// <summary>
        /// Column defaults to Code unless a caller or a data contract serializer sets another
        /// column.
        /// </summary>
        [DataMember]
        public UserColumnEnum Column;
        /// <summary>
        /// Left false unless a caller or the serializer sets it.
        /// </summary>
        [DataMember]
        public bool Descending;
    }
}
