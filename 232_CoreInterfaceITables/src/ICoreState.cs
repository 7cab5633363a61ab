/*
 * Extends the base state with the session's user, profile and instance, and with the documents and
 * settings tied to them. User and profile changes come both as synchronous calls that return a
 * bool and an out reason and as async calls whose callback gets a string. Many queries pair a
 * synchronous method with an Async twin that takes a callback. Handlers for instance, user and
 * profile changes are added and removed through matching method pairs.
 */
using Core.Data;
using Core.Sys;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Core.Interface.ITables
{
	public interface ICoreState : IBaseState
	{
		/// <summary>
		/// Sets the user and the profile in one call; like the two single changes below, it reports
		/// a reason through the out string.
		/// </summary>
		bool SetUserAndProfile(string userCode, string profileCode, out string reason);
		bool ChangeProfile(string profileCode, out string reason);
		bool ChangeUser(string userCode, out string reason);

		/// <summary>
		/// Unlike ChangeProfileAsync, this callback receives an ICoreState as well as the string.
		/// </summary>
		void ChangeProfileAsCopyAsync(string profileCode, Action<ICoreState, string> OnComplete);
		void ChangeProfileAsync(string profileCode, Action<string> OnComplete);
		void ChangeUserAsync(string userCode, Action<string> OnComplete);

		/// <summary>
		/// The names arrive as an ObservableCollection rather than a List.
		/// </summary>
		void GetDuplicatePLProfileNamesAsync(Action<ObservableCollection<string>> OnComplete);

		string            ProfileCode       { get; }

		/// <summary>
		/// Returns the address and also reports through the out flag whether it is temporary.
		/// </summary>
		string            GetXactNetAddress(out bool isTemporary);
		/// <summary>
		/// Each Save method returns a bool with an out reason; the Clear methods below return
		/// nothing.
		/// </summary>
		bool              SaveUserRecord(out string reason);
		bool              SaveUsageCounts(out string reason);
		bool 			  SaveInstanceSettings(out string reason);
		void              ClearUserRecord();
		void              ClearWindowPositions();
		bool              SaveXCSearchOptionsDoc(out string reason);
		bool              SaveXCOptionsDoc(out string reason);
		void              ClearInstanceSettingsDoc();
		void              ClearCompanyType();
		void              ClearInstallType();
		void              ClearPostalTimeZones();

		/// <summary>
		/// toPrevious picks the direction between this install and the one described by
		/// previousDataPath and previousDataStoredVersion; replace is passed as a separate flag.
		/// </summary>
		bool MoveLicensesBetweenInstalls(string previousDataPath, string previousDataStoredVersion, bool toPrevious, bool replace, out string reason);
		bool IsLanguageAvailable(string cultureCode, bool profileLess);

		bool IRMSInstalled();

		/// <summary>
		/// Availability is asked three ways: for the current state, as a list of profile codes, or
		/// as whether any profile qualifies, each with an async form.
		/// </summary>
		bool IsAvailable(AvailableEnum avail);
		List<string> GetProfilesWithAvailable(AvailableEnum avail);
		void GetProfilesWithAvailableAsync(AvailableEnum avail, Action<List<string>> OnComplete);
		void AnyProfilesWithAvailableAsync(AvailableEnum avail, Action<bool> OnComplete);
		bool AnyProfilesWithAvailable(AvailableEnum avail);
		void IsAvailableAsync(AvailableEnum avail, Action<bool> OnComplete);
		List<string> GetPriceListProfiles(bool forEstimateSelection);
		/// <summary>
		/// The async callback receives an IEnumerable of profile codes, while the synchronous form
		/// returns a List.
		/// </summary>
		void GetPriceListProfilesAsync(bool forEstimateSelectionItem, Action<IEnumerable<string>> onGetProfilesComplete);
		void GenericMILTextAsync(Action<string> OnComplete);
		/// <summary>
		/// Looks up a zip code within one country and returns the record through the out parameter.
		/// </summary>
		bool GetZipCodeRecord(CountryType country, string zipCode, out XEZipCodeRecord zipCodeRec);
		void GetZipCodeRecordAsync(CountryType country, string zipCode, Action<bool, XEZipCodeRecord> onComplete);
		void ClearXEZipCodes();
		void ClearFeatures();
		/// <summary>
		/// The callback gets a list of provider documents and a separate single MsrProviderDoc.
		/// </summary>
		void GetRoofProviderCodesAsync(bool forProperty, Action<List<MsrProviderDoc>, MsrProviderDoc> onComplete);
		XEZipCodeData GetCountryZipData(CountryType country);

		/// <summary>
		/// Instance and profile handlers use CoreTablesDelegates types, while user handlers use
		/// CoreStateDelegates.
		/// </summary>
		void AddInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler);
		void RemoveInstanceChangingHandler(CoreTablesDelegates.InstanceChangingHandler handler);

		void AddUserChangingHandler(CoreStateDelegates.UserChangingHandler handler);
		void RemoveUserChangingHandler(CoreStateDelegates.UserChangingHandler handler);

		void AddProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler);
		void RemoveProfileChangingHandler(CoreTablesDelegates.ProfileChangingHandler handler);

		/// <summary>
		/// PhaseHash and CultureCode are the state properties a caller can assign directly.
		/// </summary>
		PhaseHash           PhaseHash           { get; set; }
        ApplicationEnum     Application         { get; }
		bool                IsRemote            { get; }
		/// <summary>
		/// Instance and BaseInstance are read-only here; SetInstance and SetBaseInstance are the
		/// calls that change them.
		/// </summary>
		int                 Instance            { get; }
		void                SetInstance(int instance);
		int                 BaseInstance        { get; }
		void                SetBaseInstance(int baseInstance);
		BuildProductEnum    InstanceProduct     { get; }
		InstanceType        InstanceType        { get; }
		bool                IsXactContentsOnline{ get; }
		bool                IsGlobalVersion     { get; }
		string              UserCode            { get; }
		ICoreTables          CoreTables       { get; }
		CompanyTypeEnum     CompanyType         { get; }
		InstallTypeEnum     InstallType			{ get; }
		PostalTimeZonesDoc	PostalTimeZones		{ get; }
		InappropriateWordsDoc InappropriateWords { get; }
		ChangesEstimateTotalCollectionDoc ChangesEstimateTotalCollection { get; }
		SecurityMasterDoc   SecurityMasterDoc   { get; }
		UserRecord          UserRecord          { get; }
		/// <summary>The signed-in user's xid (0 without a user record); 243's copy of the interface has it.</summary>
		long                UserXid             { get; }
		SmartListsDoc       SmartListsDoc       { get; }
		LastUsedProjectsDoc LastUsedProjectsDoc { get; }
		XcoSmartListsDoc    XcoCcSmartListsDoc  { get; }
		XcoSmartListsDoc    XcoEwSmartListsDoc  { get; }
		XCSearchOptionsDoc  XCSearchOptions     { get; }
		DialogsDoc          DialogsDoc          { get; }
		SL2sDoc             SL2sDoc             { get; }
		UsageCounts         UsageCounts         { get; }
		string              GenericMILText      { get; }
		bool				IsRemoteClientServer{ get; }
		InstanceSettingsDoc InstanceSettings    { get; }
		UserLastUsedDoc     UserLastUsed        { get; }
		XCOptionsDoc        XCOptions           { get; }
		CompanyTypeProfiles CompanyTypeProfiles { get; }
		/// <summary>
		/// OwnedProfiles is marked NotNull, so callers can use it without a null check.
		/// </summary>
		[NotNull] SysDictionary<string> OwnedProfiles { get; }
		CurrencyInfoDoc			CurrencyInfo		{ get; }
		Translator				Translator			{ get; }
		string          		CultureCode         { get; set; }
		/// <summary>
		/// Which countries' projects the user sees (written after 243's ICoreState, which names it).
		/// </summary>
		Jalterel.Core.Pricelist.Busi.CountryFilterTypeEnum CountryFilterType { get; }
		LanguageMethods			LanguageMethods		{ get; }
		TestablePrivileges<PrivilegeEnum> TestablePrivileges { get; }
		/// <summary>
		/// ICoreState extends only IBaseState, so this is its own member and not the one in
		/// IBaseProfileTable.
		/// </summary>
		bool AllowEmptyProfile { get; set; }
	}
}
