using System;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using System.Collections.Generic;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

using System.Collections.ObjectModel;

namespace Ixrerio.Interface.ITables {
    /// <summary>
    /// Session state: the active profile's tables plus cached settings documents.
    /// </summary>
    public interface IXm8State : ICoreState {
        IXm8Tables Xm8Tables { get; }
        /// <summary>The device's settings document (the global-data DeviceSettings row), read once and cached.</summary>
        DeviceSettingsDoc DeviceSettings { get; }
        /// <summary>Stores the device's settings document back in the global data.</summary>
        bool SaveDeviceSettingsDoc(out string reason);

        /// <summary>
        /// Gives tables for another profile without changing ProfileCode.
        /// </summary>
        IXm8Tables GetXm8TablesForProfile (string profileCode);

		List<string> GetInstalledProfilesWithRptEdRights();

        Translator Translator { get; }
        string ProfileCode { get; }

         /// <summary> Profile setting defaults </summary> 
        ProjDefaultsDoc ProjDefaults { get; set; }

         /// <summary> Profile setting defaults </summary> 
        ProjDefaultsDoc ProfileProjDefaults { get; set; }

        /// <summary> Default price adjustment settings</summary> 
        PriceAdjustmentsDoc PriceAdjustments { get; set; }

        /// <summary> Default Permits and Fees settings</summary> 
        PermitsFeesDoc PermitsFeesDefaults { get; set; }

        /// <summary> Default Last Used values </summary> 
        LastUsedDoc ProfileLastUsed { get; }

        /// <summary> OLD! No longer used user specific settings </summary>

        UserSettingsDoc UserSettings { get; }

          /// <summary> Most recently used Profile specific settings.  </summary> 
        XTSettingsDoc XTSettings { get; set; }

        /// <summary> Current Sketch Options translated doc. </summary>
        SketchOptionsDoc SketchOptionsDoc { get; set; }
        
        /// <summary> The sketch utility translated dictionary to use with the sketchops class. </summary>
        Dictionary<string, object> SketchOptions { get; set; }

        /// <summary> The most recently used filter, when browsing estimates</summary>
        ProjFilterDoc EstimateFilter { get; set; }

        ThirdPartyDoc ThirdParty { get; set; }

        XCUserDataDoc XCUserData { get; }

        RoofingFactorsDoc RoofingFactors { get; }

        SystemSettingsDoc SystemSettings { get; set; }

		InspectionSettingsDoc InspectionSettings { get; set; }

        /// <summary>
        /// Kept in the session state; it is a credential, so it must not be logged.
        /// </summary>
        string SeamlessLoginTicket { get; set; }

        /// <summary>
        /// Nullable, so null stands apart from an explicit true or false.
        /// </summary>
        bool? UserFaked { get; set; }

        #region State Methods

        bool DeleteUser(string userID);

        void DeleteUserAsync(ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete);
        
        bool ClearUserPreferences();

        bool DeleteUserRoles(string code);

		void DeleteUserRolesAsync([NotNull]ObservableCollection<string> codes, Action<ObservableCollection<string>> onComplete);

        /// <summary>
        /// On false, reason carries the explanation.
        /// </summary>
        bool Save(bool saveUserProjectDefaults, out string reason);

        bool SaveProjectDefaultsDoc(out string reason);

        void SaveProjectDefaultsDocAsync(Action<bool> onComplete);

        bool SaveProfileProjectDefaultsDoc(out string reason);

        bool SavbrimeRelOptionsDoc(out string reason);

        bool SaveSystemSettingsDoc(out string reason);

        /// <summary>
        /// Drops the cached copy of one item from the Xm8CacheItem list.
        /// </summary>
        void Clear(Xm8CacheItem item);

        void GetSketchOptionsAsync(Action<Dictionary<string, object>> onComplete);

        XWDateTime MILGetGreatestPriceDate();

        void MILGetGreatestPriceDateAsync(Action<XWDateTime> onComplete);

        /// <summary>
        /// Resets the value that MILGetGreatestPriceDate returns.
        /// </summary>
        void ResetGreatestPriceDate();

        void GetProfileDefaultsAsync([NotNull] Action<bool, ProjDefaultsDoc> onComplete);
        
        #endregion
    }

}
