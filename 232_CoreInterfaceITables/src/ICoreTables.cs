/*
 * Declares one aggregate contract that holds the current instance and profile selection and
 * exposes the table interfaces as read-only properties, so callers reach audit, config, profile,
 * lock, list and user tables through a single object. Instance, BaseInstance and ProfileCode are
 * settable. InstanceProduct and InstanceType can only be changed through
 * SetInstanceProductAndType. The instance-wide operations take explicit instance numbers as
 * arguments. Profile queries come in two forms: synchronous ones return collections, and
 * asynchronous ones hand an ObservableCollection or list to a callback. Instance and profile
 * changes are observed through paired add and remove handler methods.
 */
using System;
using Core.Sys;
using Core.Data;
using Core.Data.Res;

namespace Core.Interface.ITables
{
    public interface ICoreTables
    {
        /// <summary>
        /// Instance and BaseInstance are separate settable integers. DeleteInstanceRecords,
        /// CopyInstance and CopyProfile take their instance numbers as arguments instead of reading
        /// these properties.
        /// </summary>
        int Instance { get; set; }

        int BaseInstance { get; set; }

        string Identity { get; }

        BuildProductEnum InstanceProduct { get; }

        InstanceType InstanceType { get; }

        string ProfileCode { get; set; }

        ISharedTables Shared { get; }

        IDatabase.ITableManagerCollection TableManagerCollection { get; }

        ProfileMethods ProfileMethods { get; }

        IAudit Audit { get; }

        IBillingData BillingData { get; }

        IBlobFiles BlobFiles { get; }

        IConfig Config { get; }

        IGlobalData GlobalData { get; }

        IInstanceData InstanceData { get; }

        IIniFile IniFile { get; }

        IInstalledProfile InstalledProfile { get; }

        IInventory Inventory { get; }

        ILists Lists { get; }

        ILocks Locks { get; }

        // Named by Shared's NotificationModel, 103's notifications presenter and 144's CommunicationHelper.
        INotifications Notifications { get; }

        IPhase Phase { get; }

        IProfile Profile { get; }

        IProfileLists ProfileLists { get; }

        IProgramUpdate ProgramUpdate { get; }

        IReportDefinition ReportDefinition { get; }

        IReportTemplateDoc ReportTemplateDoc { get; }

        IReportTemplate ReportTemplate { get; }

        IRole Role { get; }

        ISecurityMaster SecurityMaster { get; }

        ISmartObject SmartObject { get; }

        ISmartObjectFile SmartObjectFile { get; }

        ISketchSymbols SketchSymbols { get; }

        IUser User { get; }

        IUserData UserData { get; }

        IUserRoles UserRoles { get; }

        IXpertAlias XpertAlias { get; }

        /// <summary>
        /// Returns another object of this same contract, so a caller can hold a second ICoreTables
        /// whose settable properties are assigned apart from this one.
        /// </summary>
        ICoreTables ConstructICopy();

        /// <summary>
        /// InstanceProduct and InstanceType are get-only here, so this method is the only way this
        /// contract offers to change them, and it sets both in one call.
        /// </summary>
        void SetInstanceProductAndType(BuildProductEnum instanceProduct, InstanceType instaceType);

        bool DeleteInstanceRecords(int instance);

        bool CopyInstance(int fromInstance, int toInstance);

        /// <summary>
        /// Takes a source and target instance as well as a source and target profile code, so a
        /// profile can be copied across instances in one call. IProfileTable declares the same
        /// signature.
        /// </summary>
        bool CopyProfile(int fromInstance, int toInstance, string fromProfile, string toProfile);

        IDatabase.ITable[] GetAllTables();

        void ClearInstanceCache();

        /// <summary>
        /// Get profile records.
        /// </summary>
        System.Collections.Generic.IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app,
                                                                                            bool excludeSystem, bool excludeExpired);

        /// <summary>
        /// Get profile records.
        /// </summary>
        System.Collections.Generic.IEnumerable<JoinedProfileRecord> GetInstalledProfileRecs(ApplicationEnum app,
                                                                                            bool excludeSystem, bool excludeExpired,
                                                                                            bool excludeDisallowedVersions);

        /// <summary>
        /// Get an array of profiles (unfiltered).
        /// </summary>
        [NotNull]
        string[] GetValidProfiles();

        string[] GetCDKeyFeatures();

        System.Collections.Generic.IEnumerable<JoinedProfileRecord> GetValidProfileRecs();

        System.Collections.Generic.IEnumerable<JoinedProfileRecord> GetValidProfileRecs(bool excludeDisallowedVersions);

        /// <summary>
        /// The async forms return void and deliver their result only through the callback, so work
        /// that needs the records must run inside OnComplete, not after the call returns.
        /// </summary>
        void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired,
                                          Action<System.Collections.ObjectModel.ObservableCollection<JoinedProfileRecord>> OnComplete);

        void GetInstalledProfileRecsAsync(ApplicationEnum app, bool excludeSystem, bool excludeExpired,
                                          bool excludeDisallowedVersions,
                                          Action<System.Collections.ObjectModel.ObservableCollection<JoinedProfileRecord>> OnComplete);

        void GetValidProfilesAsync(Action<System.Collections.ObjectModel.ObservableCollection<string>> onComplete);

        void GetValidProfileRecsAsync(Action<System.Collections.ObjectModel.ObservableCollection<JoinedProfileRecord>> OnComplete);


        void GetCDKeyFeaturesAsync(Action<System.Collections.Generic.IList<string>> OnComplete);


        /// <summary>
        /// country and luceneVersion must not be null. Progress goes through the supplied
        /// IDynamicProgress, and a false result comes with an explanatory out reason.
        /// </summary>
        bool UpdateMILNew(string[] files, IDynamicProgress prog,
                          string session, [NotNull] string country,
                          [NotNull] string luceneVersion, out string reason);

        // Observable:

        void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler);

        void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler);

        void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler);
        
        void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler);

        // Self-Authentication related methods.

        bool SetUserRolesModifyIfAllowed();

        /// <summary>
        /// The credential form takes a user name and password and reports a reason on failure. The
        /// parameterless SetUserRolesModifyIfAllowed takes no credentials. UserRolesModify is a
        /// separate IUserRoles property from UserRoles.
        /// </summary>
        bool SetUserRolesModifyCredentials(string user, string password, out string reason);

        IUserRoles UserRolesModify { get; }
    }
}
