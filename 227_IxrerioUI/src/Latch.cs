using System;
using System.Collections.Generic;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Core.UI.XactNet;
using Ixrerio.Busi.DataTransfer;
using Core.Busi.XactNet;
using Ixrerio.Interface.ITables;
using Ixrerio.UI.DataTransfer;
using Core.Data.Res;

namespace Ixrerio.UI
{
    /// <summary>
    /// Provides functionality to test if the application has "latched"
    /// when subscription has expired. 
    /// </summary>
    public class Latch
    {
        #region construction

        private Latch() { }

        #endregion construction

        #region public interfaces

        /// <summary>
        /// Returns false when the method will latch - this is the condition
        /// that indicates the application should close or quit otherwise. 
        /// </summary>
        public static bool CheckLatchDate(bool needAtLeastOneGoodXm8Profile, 
                 System.Windows.Forms.IWin32Window parent, string profileCode,
                 IXm8State xm8State, XfrDelegates xfrDelegates)
        {
            // We won't latch for eldaVio
            if (BuildType.IsEldaVio) 
            {
                return true;
            }

            List<string> goodXm8Profiles;
            // This passes false for style2, so only an exact name match, or the "00" profile for
            // non-Ixrerio applications, is used here.
            JoinedProfileRecord profileRec = GetProfileRec(false,out goodXm8Profiles,profileCode,xm8State);

            // Here "found" means a required Ixrerio profile is missing. In that case the days
            // remaining stay at zero, which forces the dialog and the later latch check.
            bool found = (needAtLeastOneGoodXm8Profile && (goodXm8Profiles.Count == 0));

            #region Days Remaining

            // The two lines below just set the TimeSpan object to zero.
            TimeSpan daysRemaining = new TimeSpan();
            // Subtracting the value from itself is a long way of getting TimeSpan.Zero.
            daysRemaining = daysRemaining.Subtract(daysRemaining);

            DateTime expDate = DateTime.Now;
            if ((profileRec != null) && (!found))
            {
                expDate = profileRec.InstalledProfile.ExpirationDate.DateTime;
                daysRemaining = expDate.Subtract(DateTime.Now);
            }

            // TimeSpan.Days truncates toward zero, so -0.5 days becomes 0, which still latches at
            // the check below.
            int iDaysRemaining = daysRemaining.Days;

            #endregion

            if ((iDaysRemaining <= 22) || (found))
            {
                string message;
                bool latchResult = TestExpiration(ref iDaysRemaining, expDate, 
                    needAtLeastOneGoodXm8Profile, found, profileCode, xm8State,
                    xfrDelegates, out message);

                // If we are shut down, exit.
                if (XactNetConnect.CheckForShutdown(null, xfrDelegates)) { return false; }

                bool shouldClose = !latchResult;

                if (!String.IsNullOrEmpty(message))
                {
                    MessageBoxOld.WarningNoParent(message);
                }

                if (shouldClose)
                    return false;
            }

            // TestExpiration sets this to 1 on success, so a successful connect or install keeps
            // the application open even when it had expired.
            if (iDaysRemaining <= 0)
                return false;

            return true;
        }

        #endregion public interfaces

        #region private methods

        private static string MessageBoxCaption
        {
            get
            {
                return ApplicationData.GetApplicationForDisplay();
            }
        }

        /// <summary>
        /// This is not on a thread; it needs to be executed on the main thread.
        /// </summary>
        private static bool TestExpiration(ref Int32 daysLeft, DateTime expDate, 
                    bool needAtLeastOneGoodXm8Profile, bool noXm8Profiles, 
                    string profileCode, IXm8State xm8State, XfrDelegates xfrDelegates,
                    out string message)
        {
            int updatedXm8Profiles = 0;
            message = null;
            bool updateDate;
            bool installNewProfiles = false;
            using (ExpirationDialog oExpireDialog = new ExpirationDialog())
            {
                oExpireDialog.Initialize(expDate, noXm8Profiles, profileCode,
                    xm8State, xfrDelegates);
                // Only OK, from Connect or Install, leads to further work. Cancel and a
                // postponement skip straight to returning true.
                updateDate = (oExpireDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) ? true : false;
                
                // The remind later was actually added to this dialog, so the connection
                // attempt could possibly fail due to an xactnet failure or something.  For this reason
                // be careful when updating the reminder value.
                
                // Stop all processing if a shutdown requested.
                if (XactNetConnect.CheckForShutdown(null, xfrDelegates))
                {
                    message = xfrDelegates.ConnectionResults.ShutdownInfo.Message;
                    return false;
                }

                if (updateDate)
                {
                    // This is read before the using block disposes the dialog.
                    installNewProfiles = oExpireDialog.IsInstallNewProfiles;
                }
            }

            if (updateDate)
            {
                // This code has not thrown exceptions since it can throw MissUsageException's
                // that would otherwise throw a messagebox because no main window handle exists.
                // Also, cannot show a message box in a thread.
                if (installNewProfiles)
                {
                    XactNetConnect.InstallNewProfiles(null, xm8State, null,
                        out updatedXm8Profiles, xfrDelegates);

                    message =
                        updatedXm8Profiles == 1 ? RS._1_NEW_PROFILE_INSTALLED :
                        updatedXm8Profiles != 0 ? RS.X_NEW_PROFILES_INSTALLED(updatedXm8Profiles) :
                        RS.NO_NEW_PROFILES_INSTALLED;

                    // Success is returned only if something was installed.
                    bool returnSuccess = (null == xfrDelegates) || // Normal case
                        // Or the XactNet update was successful with some new profiles.
                        (!xfrDelegates.ConnectionResults.ShutdownInfo.Shutdown &&
                           updatedXm8Profiles > 0);

                    // If success, set the days left so the user cannot exit the program.
                    if (returnSuccess)
                    {
                        daysLeft = 1;
                    }

                    return returnSuccess;
                }

                List<string> existingGoodXm8Profiles;

                #region Grab existing profile before XactNet updates it

                // This takes a snapshot of the good Ixrerio profiles before connecting, so new ones
                // can be counted afterward. Its record result is discarded.
                GetProfileRec(true, out existingGoodXm8Profiles, profileCode, xm8State);

                #endregion

#if false // the licence server's expiration-date query (XactNet StandardClient, in another version's forms); no licence server is here, so it refuses as a failed connection does.
                using (StandardClient client = new StandardClient())
                {
                    ProtocolParams pp = new ProtocolParams(
                        LicenseStyleEnum.FindExpirationDateOnly);
                    ConnectionParams cp = new ConnectionParams(pp,
                        OutboxFlagEnum.SendAll, RequestForUsersEnum.NoUsersAttempt,
                        SmartObjectTypeEnum.None);
                    client.Initialize(Core.MP.XactNet.Model.ClientStyleEnum.Standard,
                        cp, xm8State, null == xfrDelegates ? null : xfrDelegates.ConnectionResults);
                    // A cancelled or failed connection latches with no message.
                    if (!client.ShowDialog(false))
                    {
                        message = null;
                        // User cancelled or connection failed.
                        // Should block shutdown regardless of failure.
                        return false;
                    }
                }
#else
                message = null;
                return false;
#endif
               
                List<string> goodXm8Profiles;
                JoinedProfileRecord profileRec = GetProfileRec(true,out goodXm8Profiles,profileCode,xm8State);

                #region Update the expiration date of regular users.

                // In this mode, success is counted only from Ixrerio profiles that became valid during
                // the connection. Profiles that were already valid do not count.
                if (needAtLeastOneGoodXm8Profile)
                {
                    foreach (string profile in goodXm8Profiles)
                    {
                        if (!existingGoodXm8Profiles.Contains(profile))
                        {
                            updatedXm8Profiles++;
                        }
                    }

                    if (updatedXm8Profiles == 0)
                    {
                        message = RS.X_EXPIRATION_DATES_NOT_UPDATED(ApplicationData.SalesPhoneNumber);
                        return false;
                    }
                    
                    message = RS.X_EXPIRATION_DATES_UPDATED(updatedXm8Profiles);
                    daysLeft = 1;
                    return true;
                }

                #endregion
                // With no matching record and no profile code, daysLeft keeps its pre-connect
                // value and true is returned.
                if (null != profileRec)
                {
                    // An unchanged date is reported as not updated. An empty date is reported as
                    // locked, and daysLeft is then computed from that empty value.
                    if (profileRec.InstalledProfile.ExpirationDate.DateTime == expDate)
                    {
                        // Indicate to the user that the expiration date was not updated.
                        message = RS.EXPIRATION_DATE_NOT_UPDATED;
                    }
                    else if (profileRec.InstalledProfile.ExpirationDate.IsEmpty)
                    {
                        // Indicate to the user that the latch has been locked.
                        message = RS.EXPIRATION_DATE_LOCKED;
                    }
                    else
                    {
                        message = RS.EXPIRATION_DATE_UPDATED_TO(
                            profileRec.InstalledProfile.ExpirationDate.ToShortDateString());
                    }

                    // Set it now since in theory new != old, after this, we leave
                    // anyways since there is nothing left to do on our end.
                    daysLeft = Convert.ToInt32(Math.Floor(
                        profileRec.InstalledProfile.ExpirationDate.DateTime.Subtract(
                        DateTime.Now).TotalDays));
                }
                else if (!String.IsNullOrEmpty(profileCode))
                {
                    message = RS.EXPIRATION_DATE_NOT_UPDATED;
                }
            }

            return true;
        }

        /// <summary>
        /// Picks the installed profile record matching the profile code's name. A false style2 uses
        /// the exact name match, or else the "00" record for non-Ixrerio applications. A true style2
        /// replaces any match whose application is not Core with the non-exact name match, which
        /// may be null. goodXm8Profiles always collects the codes of valid Ixrerio profiles, whatever
        /// match is returned.
        /// </summary>
        private static JoinedProfileRecord GetProfileRec(bool style2, out List<string> goodXm8Profiles, string profileCode,
                    ICoreState coreState)
        {
            // Style 2, we're looking for a perfect match only
            string currentProfileName = coreState.CoreTables.ProfileMethods.GetProfileName(profileCode);

            IEnumerable<JoinedProfileRecord> profileRecs = 
                            coreState.CoreTables.GetInstalledProfileRecs(ApplicationEnum.None, false, false);

            JoinedProfileRecord exactMatch = null;
            JoinedProfileRecord style2Match = null;
            JoinedProfileRecord allMatch = null; 
            goodXm8Profiles = new List<string>();

            foreach (JoinedProfileRecord profileRec in profileRecs)
            {
                if (profileRec.MatchesName(coreState.Application, currentProfileName, true))
                {
                    // When several records match, the last one in enumeration order wins.
                    exactMatch = profileRec;
                }
              
                if (profileRec.MatchesCode(coreState.Application, "00"))
                {
                    allMatch = profileRec;
                }

                if (style2 && profileRec.MatchesName(coreState.Application, currentProfileName, false))
                {
                    style2Match = profileRec;
                }

                if (profileRec.Profile.Application == ApplicationEnum.Ixrerio &&
                    profileRec.IsValid(true))
                {
                    goodXm8Profiles.Add(profileRec.Profile.Code);
                }
            }

            if (exactMatch == null)
            {
                if (coreState.Application != ApplicationEnum.Ixrerio)
                {
                    exactMatch = allMatch;
                }
            }

            if (exactMatch != null)
            {
                if (style2 && exactMatch.Profile.Application != ApplicationEnum.Core )
                {
                    exactMatch = style2Match;
                }
            }

            if (exactMatch == null)
            {
                return null;
            }

            return exactMatch;
        }
        #endregion private methods

    }
}
