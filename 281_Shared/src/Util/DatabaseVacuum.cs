using System;
using System.Data.Common;
using System.IO;
using Core.Data;
using Mono.Data.Sqlite;
using Shared.Interfaces;

namespace Shared.Util
{
    /// <summary>
    /// Compacts the item search database at most once every 30 days, tracked by a date stored in
    /// preferences.
    /// </summary>
    public static class DatabaseVacuum
    {
        public static void VacuumItemSearch(IPreferences prefs)
        {
            try
            {
                string lastVacuumString = prefs.LastDatabaseVacuumDate;
                DateTime lastVacuumDateTime;

                // If there is no date set, then set the date to now and do the vacuum
                if (string.IsNullOrEmpty(lastVacuumString))
                {
                    // On first run only the current date is recorded; the difference is then zero
                    // days, so no vacuum happens until 30 days later.
                    lastVacuumDateTime = DateTime.Now;
                    string lastVacuum = Convert.ToString(lastVacuumDateTime);
                    prefs.LastDatabaseVacuumDate = lastVacuum;
                }
                else // If there is a stored time, the get that date time to see if 30 days have passed.
                {
                    // The date is stored and read back with the current culture's format. A change
                    // of device locale can make this throw, which the outer catch logs.
                    lastVacuumDateTime = Convert.ToDateTime(lastVacuumString);
                }

                var now = DateTime.Now;
                var daySpan = now - lastVacuumDateTime;
                if (daySpan.Days < 30)
                {
                    // If the days are less that 30, don't do anything.
                    return;
                }

                var databaseFile = Path.Combine(prefs.DatabaseDir, Constants.ItemSearchDatabaseFileName);
                using (var connection = new SqliteConnection($"URI=file:{databaseFile}"))
                {
                    connection.Open();
                    using (var vacuumCommand = connection.CreateCommand())
                    {
                        vacuumCommand.CommandText = "VACUUM";
                        vacuumCommand.ExecuteNonQuery();
                    }
                    string vacuumDate = Convert.ToString(now);
                    // The date is updated only after a vacuum succeeds, so a failed vacuum is
                    // tried again on the next call.
                    prefs.LastDatabaseVacuumDate = vacuumDate;
                }
            }
            catch (Exception e)
            {
                // All failures are logged and swallowed so that startup is never interrupted.
                Log.LogException(e);
            }
        }
    }
}
