namespace Ixrerio.MP.Proj.Model
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Threading.Tasks;

    using Core.Interface.ITables;
    using Core.Sys;
    using Core.Sys.XactDocs;
    using Ixrerio.Data.Res;
    using Core.Sys.Windows;
    using Shared;

    using Core.Interface.IDatabase;
    using Core.Data;

    using Shared.Data;
    using Shared.Interfaces;
    using Shared.Models;

    using Shared.Networking.Api;

    using Ixrerio.IDb.Windows.ITables;
    using Ixrerio.Interface.ITables;

    #endregion

    public class DesktopLoginModel : LoginWizardModel
    {
        public string Acr { get; set; }

        public LoginResult DialogResult { get; set; } = LoginResult.Failed;

        public Shared.Models.InstanceModel InstanceModel { get; private set; } = new Shared.Models.InstanceModel();

        public DataResult LoginUrl { get; set; }

        public DesktopLoginModel(IPreferences deviceSettings) : base(deviceSettings)
        {
        }
        /// <returns>The return value indicates whether the current windows user and the last stored Fendanex ID are the same.</returns>
        /// <summary>
        /// Determines whether the current windows user and the last stored Fendanex ID are the same.
        /// </summary>
        public static bool GetCanLoginOffline(IWindowsUserAssociationTable iTable)
        {
            return iTable.FendanexIdMatchesCurrentWindowsUser(Global.Model.DeviceSettings.Instance.FendanexID) &&
                   Global.Model.UserDeviceSettings.Instance.GetInstancesAvailableOffline().Count > 0;
        }

        /// <returns>
        /// Returns a single matching userRecord, or null if no match was found.
        /// </returns>
        /// <summary>
        /// Iterates over user records, and returns the single one with an ID that matches the last stored Fendanex ID.
        /// </summary>
        public static UserRecord GetUserRecord(IXm8State xm8State)
        {
            UserRecord userRecord = null;
            var records = GetUserRecords(xm8State);
            if (records != null && records.Count != 0)
            {
                userRecord = records.SingleOrDefault(record => string.Compare(Global.Model.DeviceSettings.Instance.FendanexID, record.UserDoc.XidLogin, System.StringComparison.OrdinalIgnoreCase) == 0);
            }

            return userRecord;
        }
        /// <summary>
        /// Returns a list of all user records associated with the last synced instance, on this device, as a user who has already been synced at that instance.
        /// </summary>
        public static List<UserRecord> GetUserRecords(IXm8State xm8State)
        {
            Log.WriteLog(LogLevel.Info, "In DesktopLoginModel.");
            Log.WriteLog(LogLevel.Info, String.Format("Now passing the instance Id for the last instance with a synced user record to a different overload of GetUserRecords. This will set the instance on Xm8State. The Id for the last instance wwith a synced user record is {0}.", Global.Model.UserDeviceSettings.Instance.LastInstanceWithUserRecSynced));
            return GetUserRecords(xm8State, Global.Model.UserDeviceSettings.Instance.LastInstanceWithUserRecSynced).Values.ToList();
        }

        /// <summary>
        /// Returns a dictionary of all of the user codes and their associated user records at the parameterized instance that have been synced with the current user on this device.
        /// </summary>
        public static Dictionary<string, UserRecord> GetUserRecords(IXm8State xm8State, int instance)
        {
            var records = new Dictionary<string, UserRecord>();

            if (instance == 0)
            {
                return records;
            }

            // retrieve all user records for the instance we are attempting a syncless login.
            // The instance doc is the one that should have been synced once this user synced successfully,
            // which basically identifies that this user has an account at this instance

            //read from Core.User
            // Set the instance for both core and fendanex tables.
            xm8State.SetInstance(instance);
            var currInstance = xm8State.Instance;

            var userTable = xm8State.Xm8Tables.Core.User;
            if (userTable != null)
            {
                List<UserRecord> userRecords = null;
                userTable.GetRecs(out userRecords);
                records = userRecords.ToDictionary(rec => rec.Code, rec => rec);
            }

            // After we get user records, sometimes the Ixrerio InstanceTable resets instance in the Core table, so we need to point back.
            if (currInstance != 0)
            {
                Log.WriteLog(LogLevel.Info, "In DesktopLoginModel.");
                Log.WriteLog(LogLevel.Info, "Because " + nameof(currInstance) + " is not zero, we are setting the instance on xm8State to the value of " + nameof(currInstance) + ", which is " + currInstance + ".");
                xm8State.SetInstance(currInstance);
            }

            return records;
        }

        /// <summary>
        /// The desktop help file (help type 0, FullHelpDoc): Shared's file name for it in 121's help folder.
        /// </summary>
        internal static string HelpFilePath =>
            Path.Combine(Paths.DataXM8HelpPath, HelpFileModel.GetHelpFileNameByType(Ixrerio.Data.NetworkingModels.HelpFileDocs.FullHelpDoc));

        public static async Task DownloadHelpFile(long timestamp, object sender)
        {
            try
            {
                // the first issue with Timestamps is that might not find a current help file anywhere, even in the executable structure
                // so in that case we initially set it to 0
                timestamp = File.Exists(HelpFilePath) ? timestamp : 0;

                // 0 is desktop
                int helpType = 0;
                var response = await NetworkApi.Resolve<IHelpApi>().Execute(api => api.GetHelpFile(timestamp, 1, helpType));
                
                if (response.HelpFileBytes != null && response.HelpFileBytes.Length != 0)
                {
                    
                    var filePath = HelpFilePath;

                    var directory = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }

                    File.WriteAllBytes(filePath, response.HelpFileBytes);
                    // The per-culture help file stamp is kept in the device settings (HelpFileTable binds nowhere).
                    long timestampTicks;
                    if (long.TryParse(response.TimeStamp, out timestampTicks))
                    {
                        Ixrerio.MP.Global.Model.DeviceSettings.Instance.SetHelpFileTimestamp(Ixrerio.Data.NetworkingModels.HelpFileDocs.FullHelpDoc, Cultures.Current, timestampTicks);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Log.WriteLog(LogLevel.Error, string.Format("Help File retrieval failed.\n{0}", ex.Message));
            }
        }

        public static bool HasWritePermission(string path)
        {
            var isInRoleWithAccess = false;

            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                var acl = di.GetAccessControl();
                var rules = acl.GetAccessRules(true, true, typeof(NTAccount));

                var currentUser = new WindowsPrincipal(WindowsIdentity.GetCurrent());
                foreach (AuthorizationRule rule in rules)
                {
                    var fileSystemAccessRule = rule as FileSystemAccessRule;
                    if (fileSystemAccessRule == null)
                        continue;

                    if ((fileSystemAccessRule.FileSystemRights &
                         (FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.WriteExtendedAttributes | FileSystemRights.WriteAttributes)) > 0)
                    {
                        var ntAccount = rule.IdentityReference as NTAccount;
                        if (ntAccount == null)
                        {
                            continue;
                        }

                        if (currentUser.IsInRole(ntAccount.Value))
                        {
                            if (fileSystemAccessRule.AccessControlType == AccessControlType.Deny)
                                return false;
                            isInRoleWithAccess = true;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            return isInRoleWithAccess;
        }

    }
}
