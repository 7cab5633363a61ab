/*
 * Helpers for the contents mobile feature: checking availability, building the sender address,
 * queuing an assignment smart object and supplying registration API credentials. The callback
 * overload of SendAssignmentToMobile builds the address through GetXnAddress with the user code
 * forced on. It then hands that address to the overload that fills a SmartObject and writes it to
 * the outbox, and reports the outcome to the callback. Credentials are read from DataIni once and
 * kept in a static field shared by all callers.
 */
using System;
using System.Net;
using Core.Busi.SmartObjects;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Jalterel.Core.Project;
using Core.Data.ContentsMobile;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;
using BuildOnlineEnum = Core.Data.BuildOnlineEnum;

namespace Ixrerio.Busi.ContentsMobile
{
    public static class ContentsMobileUtil
    {
        public const string CONTENTS_MOBILE_XNET_ADDR = @"XACTCONTENTSMOBILE";

        /// <summary>
        /// Returns null when the state reports a local address. Otherwise it returns the address,
        /// with the user code and an @ put in front only when alwaysIncludeUser is set or the build
        /// is the online contents build, and the user code is non-empty.
        /// </summary>
        public static string GetXnAddress(string userCode, IXm8State state, bool alwaysIncludeUser = false)
        {
            string xnaddr = state.GetXactNetAddress(out var localAddr);
            if (localAddr)
            {
                xnaddr = null;
            }
            else if (alwaysIncludeUser || IsOnlineBuild())
            {
                if (!string.IsNullOrEmpty(userCode)) xnaddr = $@"{userCode}@{xnaddr}";
            }

            return xnaddr;
        }

        public static bool IsOnlineBuild()
        {
            return BuildType.Online == BuildOnlineEnum.Contents;
        }

        public static bool IsContentsMobileAvailable(IXm8State state)
        {
            // Both availability flags must be set, and a null state yields false rather than
            // throwing.
            return state != null && state.IsAvailable(AvailableEnum.ContentsMobile) && state.IsAvailable(AvailableEnum.ContentsMobileToggle);
        }

        public static void SendAssignmentToMobile(IXm8State state, string transactionId, string projCode, string claimNumber, string profileCode, Action<bool> onComplete)
        { 
            string userCode = state.UserCode;

            // Passing true prefixes the user code even outside the online build, but a local
            // address still gives null as sender.
            string xnaddr = GetXnAddress(userCode, state, true);

            bool success = SendAssignmentToMobile(state, xnaddr, transactionId, projCode, claimNumber, profileCode);

            // callback
            SysAction.RunAction(onComplete, success);
        }

        public static bool SendAssignmentToMobile(IXm8State state, string xactNetAddress, string transactionId, string projCode, string claimNumber, string profileCode)
        {
            var soNewProject = new SmartObject(SmartObjectTypeEnum.Assignment, state)
            {
                DestinationApplication = @"XactContents Mobile",
                Sender = xactNetAddress
            };
            // we have to set some of these values because none of the other apps do and
            // we are firing off the SO right away without showing the form.
            soNewProject.SetProperty(PropertyID.TransactionID, transactionId, false);
            soNewProject.SetProperty(PropertyID.From, xactNetAddress, true);
            soNewProject.SetProperty(PropertyID.AttentionAddress, CONTENTS_MOBILE_XNET_ADDR, true);
            soNewProject.SetProperty(PropertyID.PROJECT_CODE, projCode, true);
            soNewProject.SetProperty(PropertyID.ClaimNum, claimNumber, true);
            soNewProject.SetProfiles(new[] { profileCode });

            // The same constant serves as both the attention address and a recipient.
            soNewProject.Recipients.Add(CONTENTS_MOBILE_XNET_ADDR);

            // The result of writing to the outbox is the only success signal, and callers get
            // false when Create fails.
            bool success = soNewProject.Create(DirectoryType.Outbox, state.CoreTables);
            return success;
        }

        private static NetworkCredential _cachedCredentials;
        public static void GetCredentialsAsync(Action<NetworkCredential> oncomplete)
        {
            // After the first call the same credential object is reused, so later changes to the
            // stored username or password are not picked up while the static field lives.
            if (_cachedCredentials != null)
            {
                SysAction.RunAction(oncomplete, _cachedCredentials);
                return;
            }

            var username = DataIni.GetContentsMobileRegistrationApiUsername();
            var password = DataIni.GetContentsMobileRegistrationApiPassword();

            _cachedCredentials = new NetworkCredential(username, password);
            SysAction.RunAction(oncomplete, _cachedCredentials);
        }
    }
}
