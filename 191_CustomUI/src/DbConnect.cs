/*
 * Lazily connects to a database whose folder comes from the 64-bit machine registry and caches the
 * resulting state object in a static field shared by all callers.
 */
namespace CustomUI
{
    using Core.Data;
    using Core.Db.Database;
    using Core.Sys.Windows;
    using Microsoft.Win32;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Ixrerio.App.FieldApp;
    using Ixrerio.Interface.ITables;

    public class DbConnect
    {
        private const string GlobalBaseRegistryKey29 = "Software\\Fendanex\\JalterelDesktop";
        private static IXm8State _xm8State29;

        public static IXm8State Xm8State29
        {
            get
            {
                string reason;

                // A failed connection leaves the field null, so the next read of the property
                // tries to connect again and logs again.
                if (_xm8State29 == null)
                {

                    if (!GetClientXm8State29(out _xm8State29, out reason))
                    {
                        Log.WriteLog(LogLevel.Exception, $"Error connecting to 29 Database, {reason}");
                    }
                }
                return _xm8State29;
            }
        }

        private static bool GetClientXm8State29(out IXm8State xm8State, out string reason)
        {
            Core.Data.ApplicationData.SetApplicationInfo(ApplicationEnum.Jalterel, System.Environment.MachineName, out reason);
            // Reads the 64-bit registry view even from a 32-bit process; if the key or its
            // Location value is missing, xm8Path is null and is still passed to Connect.
            var regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            var key = regKey.OpenSubKey(GlobalBaseRegistryKey29);
            var xm8Path = key?.GetValue("Location")?.ToString();
            AppDatabase database = new AppDatabase();
            List<string> nameList = new List<string>();
            TableManager.ConnectFailureEnum connectFailure;

            // The reason from SetApplicationInfo is overwritten by Connect's, and on success it is
            // cleared to null.
            if (database.Connect(false, xm8Path, null, false, true, null, out connectFailure, out reason))
            {
                xm8State = database.Xm8State;
                reason = null;
            }
            else
            {
                xm8State = null;
                return false;
            }

            return true;
        }

    }
}
