/*
 * Connects lazily to the version 28 database and exposes its state, and switches Paths.DataPath
 * between the version 28 and 29 locations. The Xm8State28 getter tries a connection on first use
 * and caches the result in a static field. A failed attempt is logged at Fatal level and leaves
 * the field null, so the next read tries again. Connecting opens the shared tables under a Common
 * folder beside the version 28 data path, then the version tables on top of them.
 */
namespace Ixrerio.App.Helper
{
    using System.Collections.Generic;
    using System.IO;
    using Core.Data;
    using Core.Db.Database;
    using Core.Db.Tables;
    using Ixrerio.Data.Res;
    using Ixrerio.Db.Tables;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj.Data;

    public class DbConnect28
    {
        private static IXm8State _xm8State28;

        public static IXm8State Xm8State28
        {
            get
            {
                // The out argument writes straight into the cache field, so a successful
                // connection is kept for all later reads.
                if (_xm8State28 == null
                    && !GetClientXm8State28(DbAccess28.DataPath28, out _xm8State28, out var reason))
                {
                    Log.WriteLog(LogLevel.Fatal, $"Error connecting to 28 Database, {reason}");
                }

                return _xm8State28;
            }
        }

        private static string CommonDataPath
        {
            get
            {
                if (DbAccess28.DataPath28 != null)
                {
                    DirectoryInfo di = new DirectoryInfo(
                        DbAccess28.DataPath28);

                    // Common is a sibling of the version folder: a data path of C:\Data\28 gives
                    // C:\Data\Common.
                    return Path.Combine(di.Parent.FullName, "Common");
                }

                return null;
            }
        }

        public static void SetDataPathTo28()
        {
            // Both setters overwrite the static Paths.DataPath; nothing here restores the previous
            // value.
            Paths.DataPath = DbAccess28.DataPath28;
        }

        public static void SetDataPathTo29()
        {
            Paths.DataPath = DbAccess28.DataPath29;
        }

        /// <summary>
        /// This function is not attempting to mimic how 28.8 works; it is used solely to connect to a common path if models are needed exclusively for the 28 version of Ixrerio. If we need to modify this connection in the future for accuracy, that is acceptable
        /// </summary>
        private static bool GetClientXm8State28(
            string versionSpecificDataPath,
            out IXm8State xm8State,
            out string reason)
        {
            xm8State = null;
            Core.Db.Database.TableManager.ConnectFailureEnum connectFailureEnum;
            string exceptionMessage = "";
            // Shared tables must connect first because the Ixrerio tables are built on top of
            // sharedTables.Shared.
            SharedTableManagers sharedTables = new SharedTableManagers(new SharedTables());
            if (!sharedTables.Connect(
                    CommonDataPath,
                    false,
                    out connectFailureEnum,
                    ref exceptionMessage))
            {
                // The reason passes an empty first argument and the formatted connection error,
                // with a null error replaced by an empty string.
                reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON(
                    string.Empty,
                    TableManager.FormatConnectionError(connectFailureEnum, exceptionMessage) ?? string.Empty);

                return false;
            }

            Xm8TableManagers xm8Tables = new Xm8TableManagers(new Xm8Tables(new CoreTables(sharedTables.Shared)));
            if (!xm8Tables.Connect(
                    versionSpecificDataPath,
                    false,
                    out connectFailureEnum,
                    ref exceptionMessage))
            {
                reason = RS.UNABLE_TO_CONNECT_TO_DATABASE_WITH_REASON(
                    string.Empty,
                    TableManager.FormatConnectionError(connectFailureEnum, exceptionMessage) ?? string.Empty);

                return false;
            }

            // Only the Ixrerio table set from the connected version tables goes into the state;
            // reason is null on success.
            xm8State = new Xm8State(
                xm8Tables.Ixrerio);

            reason = null;
            return true;
        }
    }
}
