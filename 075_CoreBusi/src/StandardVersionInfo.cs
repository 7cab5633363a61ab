using System;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi
{
	/// <summary>
	/// Determines if the local environment is registered as 'Standard' or as
	/// a 'Nightly/Developer build'
	/// 
	/// Standard Status
	///  IsLargestStandardVersion = Our version is greater than the current standard version
	///  IsOnlyStandardVersion = Only version installed as standard
	///  Standard Version = Any profile that has a VersionID as StoredValue directly such as 9xx to any 21.998
	///  Nightly Version = Any profile that has a VersionID as StoredValue of .xxx	such as any nightly or regression build
	/// Example Scenarios
	/// <code>
	/// Given: Installed Version = 21.9xx   Profile 3 = 21.9xx  Profile 15 = 20.8xx   Profile 16 = 21.786
	/// Then:  IsLargestStandardVersion = true  IsOnlyStandardVersion = false
	/// 
	/// Given: Installed Version = 21.9xx   Profile 3 = 21.886  Profile 15 = 20.8xx   Profile 16 = 21.786
	/// Then:  IsLargestStandardVersion = false IsOnlyStandardVersion = false
	/// 
	/// Given: Installed Version = 21.9xx   Profile 3 = 21.9788 Profile 14 = 21.9788  Profile 15 = 21.9788   Profile 16 = 21.9788
	/// Then:  IsLargestStandardVersion = true IsOnlyStandardVersion = true
	/// 
	/// Given: Installed Version = 21.9xx   Profile 3 = 21.9xx  Profile 15 = 21.9788  Profile 16 = 21.9788
	/// Then:  IsLargestStandardVersion = false IsOnlyStandardVersion = false
	/// 
	/// Given: Installed Version = 21.9xx Profile 3 = 21.9xx  Profile 15 = 21.9xx  Profile 16 = 21.9xx
	/// Then:  IsLargestStandardVersion = true IsOnlyStandardVersion =  true
	/// </code>
	/// </summary>
	public class StandardVersionInfo
	{
		/// <summary>
		/// Whether or not we are the only version installed and can do anything we want
		/// </summary>
		public bool IsOnlyStandardVersion { get; private set; }

		/// <summary>
		/// Is our executing version greater than any modified, standard, prior, so on version
		/// </summary>
		public bool IsLargestStandardVersion { get; private set; }

		/// <summary>
		/// Returns true if loaded. Load data use InstalledProfiles table.
		/// Using LastLive as input data.
		/// </summary>
		/// <param name="coreTables"></param>
		/// <returns></returns>
		public bool Load([NotNull] ICoreTables coreTables)
		{

			// Init to base state
			IsOnlyStandardVersion = false;
			IsLargestStandardVersion = false;

			// A historical build leaves both flags false.
			if (VersionData.IsHistoricalVersion)
			{
				return true;
			}

			// Only existing standards
			string largest;
			string smallest;

			int versionCount = GetStandardVersionCount(coreTables, out largest, out smallest);
			// No standard profiles at all means this build is both the only and the largest
			// standard version.
			if (versionCount == 0)
			{
				IsOnlyStandardVersion = true;
				IsLargestStandardVersion = true;
				return true;
			}

			if (versionCount == 1)
			{
				// Exactly one distinct standard version counts as "only" when it equals this
				// build's stored value. With two or more, the flag stays false.
				IsOnlyStandardVersion = (VersionData.CurrentVersionStoredValue == largest);
			}

			IsLargestStandardVersion = (VersionData.CompareVersions(
					VersionData.CurrentVersionStoredValue, largest) >= 0);

			return true;
		}

		/// <summary>
		/// returns standard versions number.
		/// reuturn largest, smallest StoredVersion of StandardVersions;
		/// </summary>
		/// <param name="coreTables"></param>
		/// <param name="largest"></param>
		/// <param name="smallest"></param>
		/// <returns></returns>
		private static int GetStandardVersionCount([NotNull] ICoreTables coreTables, out string largest, out string smallest)
		{
			largest = string.Empty;
			smallest = string.Empty;
			int result = 0;

			string[] liveVersions = coreTables.InstalledProfile.GetDistinctStoredVersions();

			if (liveVersions != null)
			{
				foreach (string liveVersion in liveVersions)
				{
					// filter out historical versions
					if (!InstalledVersionInfo.IsHistoricalVersion(liveVersion))
					{
						result++;
						if ((largest.Length == 0)
								|| (VersionData.CompareVersions(liveVersion, largest) > 0))
						{
							largest = liveVersion;
						}

						if (smallest.Length == 0 ||
								(VersionData.CompareVersions(liveVersion, smallest) < 0))
						{
							smallest = liveVersion;
						}
					}
				}
			}
			return result;
		}
	}
}
