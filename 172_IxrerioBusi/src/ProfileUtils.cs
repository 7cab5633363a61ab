using System.Linq;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using System;

namespace Ixrerio.Busi
{
    public static class ProfileUtils
    {
        /// <summary>
        /// Always records the profile as last used.
        /// </summary>
        public static void SwitchProfile([NotNull]string profileCode, [NotNull]IXm8State xm8State)
        {
            SwitchProfile(profileCode, xm8State, true);
        }

        public static void SwitchProfile([NotNull]string profileCode, [NotNull] IXm8State xm8State, bool setLastUsedProfile)
        {
            if (setLastUsedProfile)
                xm8State.UserRecord.UserDoc.SetLastUsedProfile(xm8State.Application, profileCode);

            string msg;
            xm8State.ChangeProfile(profileCode, out msg);
            // dont use results, already handled by changeprofile
        }

        public static void SwitchProfileCode(string profileCode, IXm8State xm8State, bool setLastUsed)
        {
            if (xm8State == null)
                return;

            // An empty code is ignored, but a null code still proceeds to the comparison and the
            // change.
            if (profileCode != null && profileCode.Length == 0)
                return;

            if (xm8State.ProfileCode != profileCode)
            {
                string msg;
                xm8State.ChangeProfile(profileCode, out msg);

                if (setLastUsed)
                    xm8State.UserRecord.UserDoc.SetLastUsedProfile(xm8State.Application, profileCode);
            }
        }

        /// <summary>
        /// Retrieves the profile name from a profile code.
        /// </summary>
        /// <param name="profileCode">"P" must have a profile code</param>
        /// <param name="coreTables">Access to core table</param>
        /// <returns></returns>
        public static string GetProfileName([CanBeNull] string profileCode, ICoreTables coreTables)
        {
            if (profileCode == null || profileCode.Trim().Length == 0)
                return String.Empty;
            var result = Language.GetTranslatedProfileName(coreTables.ProfileMethods.GetProfileName(profileCode));
            return result;
        }

        /// <summary>
        /// Retrieves the profile code from a profile name.
        /// </summary>
        /// <param name="profileDisplayName">Display name may be prettied up during UI processing</param>
        /// <param name="coreTables">Access to core table</param>
        /// <returns>Empty if not found else the profile code</returns>
        public static string GetProfileCode(string profileDisplayName, [NotNull] ICoreTables coreTables)
        {
            if (profileDisplayName == null || profileDisplayName.Trim().Length == 0)
                return String.Empty;
            return coreTables.ProfileMethods.GetProfileCode(Language.ProfileNameFromDisplay(profileDisplayName));
        }

        /// <summary>
        /// Online, the name lookup must give an index above 0 and a non-empty name. Offline, the
        /// code must be among the installed profiles.
        /// </summary>
        public static bool IsProfileInstalled(IXm8State xm8State, string profileCode, bool excludeExpired, bool backupMode)
        {
            var coreTables = xm8State.CoreTables;
            //
            // Special case.
            // If we are NOT in offline mode, the profile only needs to exist.
            //
            if (SmartObject.IsOnlineBaseInstance(coreTables))
            {
                string junk;
                int leadIndex = coreTables.Profile.LookupName(profileCode, out junk);

                return leadIndex > 0 && junk.Length > 0;
            }

            var app = xm8State.Application;
            // The plus variants look up profiles installed under Jalterel_R1.
            if (app == ApplicationEnum.XMEplus || app == ApplicationEnum.XMEstimatePlus)
                app = ApplicationEnum.Jalterel_R1;

            var nested = false;                     // Can only get these when we're offline, which we are here

            var profs = coreTables.GetInstalledProfileRecs(app, false, nested, !backupMode);

            foreach (var item in profs)
            {
                if (item.Profile.Code == profileCode)
                    return true;
            }
            return false;
        }
    }
}
