/*
 * Runs SQLite VACUUM on the item search database at most once per 30 days, keeping the last run
 * time as a string preference. Any exception is logged and swallowed.
 */
using System;
using System.Data;
using System.IO;
using Mono.Data.Sqlite;
using Shared.Interfaces;
using Core.Data;

namespace Shared.Util
{
	public static class DatabaseVacuum
	{
		public static void VacuumItemSearch(IPreferences prefs)
		{
			try
			{
				string dateVauumed = prefs.LastDatabaseVacuumDate;
				DateTime lastVacuumed;

				// On the first run, now is stored and the vacuum is skipped, since the gap is zero
				// days.
				if (string.IsNullOrEmpty(dateVauumed))
				{
					lastVacuumed = DateTime.Now;
					string dt = Convert.ToString(lastVacuumed);
					prefs.LastDatabaseVacuumDate = dt;
				}
				else
				{
					lastVacuumed = Convert.ToDateTime(dateVauumed);
				}

				DateTime now = DateTime.Now;
				// Days counts whole days only, so a gap of 29 days and 23 hours still skips.
				TimeSpan diff = now - lastVacuumed;
				const int timeBetweenVacuums = 30; // Days

				if (diff.Days < timeBetweenVacuums)
				{
					// We vacuumed less than a month since so no need to VACUUM
					return;
				}

				string vacuumPath = Path.Combine(prefs.DatabaseDir, "itemSearch.db");
				SqliteConnection dbconnection = new SqliteConnection($"URI=file:{vacuumPath}");

				if (dbconnection != null)
				{
					if (dbconnection.State == ConnectionState.Closed)
					{
						dbconnection.Open();
					}

					using (SqliteCommand cmd = dbconnection.CreateCommand())
					{
						cmd.CommandText = "VACUUM";
						cmd.ExecuteNonQuery();
					}

					dbconnection.Close();
					dbconnection.Dispose();
					
					string dt = Convert.ToString(now);
					// The date is saved only after VACUUM succeeds, so a failed run is tried again
					// on the next call.
					prefs.LastDatabaseVacuumDate = dt;
				}
			}
			catch (Exception ex)
			{
				Log.LogException(ex);
			}
		}
	}
}
