/*
 * Tracks five per-project, per-profile boolean flags in memory only, in one static list shared by
 * the whole process. A flag is true exactly when its key is in the list, so an absent key reads as
 * false and setting a flag false removes its key. Keys join the project code, the profile code and
 * the flag name with underscores, and every read or write locks the list.
 */
using Shared.Models;
using Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Shared.Data
{
	public static class ProjectProperties
	{
		/// <summary>
		/// Holds only the keys of flags that are true, and also serves as the lock object for every
		/// access.
		/// </summary>
		private static List<string> _persistedTrueValues = new List<string>();

		#region Getter/Setters
		public static bool GetIsDownloading(string projectCode, string profileCode)
		{
			return GetBoolValue(IsDownloadingKey(projectCode, profileCode));
		}

		public static void SetIsDownloading(string projectCode, string profileCode, bool isDownloading)
		{
			SetBoolValue(IsDownloadingKey(projectCode, profileCode), isDownloading);
		}

		public static bool GetIsLocalProcessing(string projectCode, string profileCode)
		{
			return GetBoolValue(IsLocalProcessingKey(projectCode, profileCode));
		}

		public static void SetIsLocalProcessing(string projectCode, string profileCode, bool isDownloading)
		{
			SetBoolValue(IsLocalProcessingKey(projectCode, profileCode), isDownloading);
		}

		public static bool GetIsServerDeleting(string projectCode, string profileCode)
		{
			return GetBoolValue(IsServerDeletingKey(projectCode, profileCode));
		}

		public static void SetIsServerDeleting(string projectCode, string profileCode, bool isDownloading)
		{
			SetBoolValue(IsServerDeletingKey(projectCode, profileCode), isDownloading);
		}

		public static bool GetIsAssignmentDeleting(string projectCode, string profileCode)
		{
			return GetBoolValue(IsAssignmentDeletingKey(projectCode, profileCode));
		}

		public static void SetIsAssignmentDeleting(string projectCode, string profileCode, bool isDownloading)
		{
			SetBoolValue(IsAssignmentDeletingKey(projectCode, profileCode), isDownloading);
		}

        public static bool GetIsShowingOnMap(string projectCode, string profileCode)
        {
            return GetBoolValue(IsShowingOnMapKey(projectCode, profileCode));
        }

        public static void SetIsShowingOnMap(string projectCode, string profileCode, bool isDownloading)
        {
            SetBoolValue(IsShowingOnMapKey(projectCode, profileCode), isDownloading);
        }
		#endregion

		#region Methods
		/// <summary>
		/// Sets all five flags false for the pair, which removes their keys and leaves no entries
		/// behind for it.
		/// </summary>
		public static void CleanUp(string projectCode, string profileCode)
		{
			SetIsDownloading(projectCode, profileCode, false);
			SetIsLocalProcessing(projectCode, profileCode, false);
			SetIsServerDeleting(projectCode, profileCode, false);
			SetIsAssignmentDeleting(projectCode, profileCode, false);
            SetIsShowingOnMap(projectCode, profileCode, false);
		}
		#endregion

		#region Key Methods
		private static string IsDownloadingKey(string projectCode, string profileCode)
		{
			// Example: project "P1" and profile "A" give "P1_A_IsDownloading". string.Format
			// writes a null code as an empty string, so a null project code gives
			// "_A_IsDownloading".
			return string.Format("{0}_{1}_{2}", projectCode, profileCode, "IsDownloading");
		}
		private static string IsLocalProcessingKey(string projectCode, string profileCode)
		{
			return string.Format("{0}_{1}_{2}", projectCode, profileCode, "IsLocalProcessing");
		}
		private static string IsServerDeletingKey(string projectCode, string profileCode)
		{
			return string.Format("{0}_{1}_{2}", projectCode, profileCode, "IsServerDeleting");
		}
		private static string IsAssignmentDeletingKey(string projectCode, string profileCode)
		{
			return string.Format("{0}_{1}_{2}", projectCode, profileCode, "IsAssignmentDeleting");
		}
        private static string IsShowingOnMapKey(string projectCode, string profileCode)
        {
            return string.Format("{0}_{1}_{2}", projectCode, profileCode, "IsShowingOnMap");
        }
		#endregion

		#region Private Helpers
		private static bool GetBoolValue(string key)
		{
			lock (_persistedTrueValues)
			{
				// Contains is a linear, ordinal, case-sensitive search, so codes that differ only
				// in case are separate flags.
				return _persistedTrueValues.Contains(key);
			}
		}

		/// <summary>
		/// The Contains check keeps each key in the list at most once, so the single Remove for a
		/// false value always clears the flag; removing a key that is absent does nothing.
		/// </summary>
		private static void SetBoolValue(string key, bool value)
		{
			lock (_persistedTrueValues)
			{
				if (!value)
				{
					_persistedTrueValues.Remove(key);
				}
				else if (!_persistedTrueValues.Contains(key))
				{
					_persistedTrueValues.Add(key);
				}
			}
		}
		#endregion
	}
}
