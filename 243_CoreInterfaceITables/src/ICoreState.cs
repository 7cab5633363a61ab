/*
 * Declares the session-state contracts. IBaseState covers resetting and copying. ICoreState covers
 * the current user, profile and instance, together with the core tables and per-user documents
 * read through them. IAlternateAvailableCheck is a pluggable availability test that receives the
 * state. UserStateBase implements IBaseState: its ConstructICopy uses its copy constructor, and
 * its ResetAll calls Reset(true).
 */
using Core.Compat.Messaging;
using Jalterel.Core.Pricelist;
using Core.Data;
using Core.Data.XCMil;
using Core.Interface.IDatabase;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist.Busi;

namespace Core.Interface.ITables
{
    public interface IAlternateAvailableCheck
    {
        bool CheckIsAvailable(ICoreState coreState, AvailableEnum availableEnum, out bool isAvailable);
    }

    public interface IBaseState
    {
        void ResetAll();

        /// <summary>
        /// UserStateBase returns a new object whose tables come from ICoreTables.ConstructICopy and
        /// whose cache is fetched again for the same user code.
        /// </summary>
        [NotNull] IBaseState ConstructICopy();
    }

    public interface ICoreState : IBaseState
    {
        /// <summary>
        /// This one has to be checked before anything else!
        /// </summary>
        bool IsEldaVioBuildType();

        /// <summary>
        /// These change methods report success as a bool and put the failure text in reason.
        /// </summary>
        bool SetUserAndProfile(string userCode, string profileCode, out string reason);
        bool ChangeProfile(string profileCode, out string reason);
        bool ChangeUser(string userCode, out string reason);

        /// <summary>
        /// The result arrives through OnComplete, which receives a state object and a string.
        /// </summary>
        void ChangeProfileAsCopyAsync(string profileCode, Action<ICoreState, string> OnComplete);

        string ProfileCode { get; }
        int Instance { get; }

        void SetInstance(int instance);

        int BaseInstance { get; }
        BuildProductEnum InstanceProduct { get; }
        InstanceType InstanceType { get; }
        bool IsXactContentsInstance { get; }
        bool IsGlobalVersion { get; }
        string UserCode { get; }
        /// <summary>
        /// UserStateBase derives this from the user record and yields 0 when there is none.
        /// </summary>
        long UserXid { get; }

        /// <summary>
        /// Get the actual IP Address of the server including any directory name
        /// </summary>
        string GetXactNetAddress(out bool isTemporary);
        CompanyTypeEnum CompanyType { get; }

        ICoreTables CoreTables { get; }
        bool IsAvailable(AvailableEnum avail);
        List<string> GetPriceListProfiles(bool forEstimateSelection);
        void GetPriceListProfilesAsync(bool forEstimateSelectionItem, System.Action<IEnumerable<string>> onGetProfilesComplete);
        PostalTimeZonesDoc? PostalTimeZones { get; }
        IInspectionRulesCache InspectionRulesCache { get; }
        bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec);
        void GetRoofProviderCodesAsync(bool forProperty, bool ignoreProfileChecks, Action<List<MsrProviderDoc>, MsrProviderDoc>? onComplete);
        IEnumerable<ProfilesSelectionItem> GetInstalledProfileItemsWithOverrides(ApplicationEnum app, bool excludeSystem, bool excludeExpired, bool excludeDisallowedVersions);

        UserRecord UserRecord { get; }
        XCSearchOptionsDoc XCSearchOptions { get; }
        XCUserDataDoc XCUserData { get; }
        InstanceSettingsDoc InstanceSettings { get; }
        UserLastUsedDoc UserLastUsed { get; }
        CurrencyInfoDoc CurrencyInfo { get; }
        Translator Translator { get; }
        /// <summary>
        /// This is the only member in the interface with a setter.
        /// </summary>
        string CultureCode { get; set; }
        CountryFilterTypeEnum CountryFilterType { get; }

    }
}
