/*
 * Keeps five boolean flags per estimate in process memory. Each flag's key is the estimate's
 * ToKey() text plus the flag name, and a flag reads true exactly when its key is in one shared
 * static list. Setters add or remove the key and getters test membership, both under the same
 * lock. CleanUp clears all five flags of one estimate. Nothing is written to storage, so every
 * flag reads false in a new process.
 */
using System;
using System.Collections.Generic;
using Ixrerio.Interface.ITables;

namespace Shared.Data
{
    public static class ProjectProperties
    {
        /// <summary>
        /// Holds only keys whose flag is true; a missing key means false, so a flag that was never
        /// set reads false.
        /// </summary>
        private static List<string> _persistedTrueValues = new List<string>();
        public static bool GetIsDownloading(EstimatePrimaryKey estKey)
        {
            return ProjectProperties.GetBoolValue(IsDownloadingKey(estKey));
        }

        public static void SetIsDownloading(EstimatePrimaryKey estKey, bool isDownloading)
        {
            ProjectProperties.SetBoolValue(IsDownloadingKey(estKey), isDownloading);
        }

        public static bool GetIsLocalProcessing(EstimatePrimaryKey estKey)
        {
            return GetBoolValue(IsLocalProcessingKey(estKey));
        }

        public static void SetIsLocalProcessing(EstimatePrimaryKey estKey, bool isDownloading)
        {
            SetBoolValue(IsLocalProcessingKey(estKey), isDownloading);
        }

        public static bool GetIsServerDeleting(EstimatePrimaryKey estKey)
        {
            return GetBoolValue(IsServerDeletingKey(estKey));
        }

        public static void SetIsServerDeleting(EstimatePrimaryKey estKey, bool isDownloading)
        {
            SetBoolValue(IsServerDeletingKey(estKey), isDownloading);
        }

        public static bool GetIsAssignmentDeleting(EstimatePrimaryKey estKey)
        {
            return GetBoolValue(IsAssignmentDeletingKey(estKey));
        }

        public static void SetIsAssignmentDeleting(EstimatePrimaryKey estKey, bool isDownloading)
        {
            SetBoolValue(IsAssignmentDeletingKey(estKey), isDownloading);
        }

        public static bool GetIsShowingOnMap(EstimatePrimaryKey estKey)
        {
            return GetBoolValue(IsShowingOnMapKey(estKey));
        }

        public static void SetIsShowingOnMap(EstimatePrimaryKey estKey, bool isDownloading)
        {
            SetBoolValue(IsShowingOnMapKey(estKey), isDownloading);
        }

        /// <summary>
        /// Removes all five keys of the estimate, so the list does not keep growing with estimates
        /// that are finished; afterwards every getter returns false for it.
        /// </summary>
        public static void CleanUp(EstimatePrimaryKey estKey)
        {
            SetIsDownloading(estKey, false);
            SetIsLocalProcessing(estKey, false);
            SetIsServerDeleting(estKey, false);
            SetIsAssignmentDeleting(estKey, false);
            SetIsShowingOnMap(estKey, false);
        }

        private static string IsDownloadingKey(EstimatePrimaryKey estKey)
        {
            // If ToKey() returns "K", this yields "K_IsDownloading"; the suffixes differ, so the
            // five flags of one estimate never share a key.
            return string.Format("{0}_{1}", estKey.ToKey(), "IsDownloading");
        }

        private static string IsLocalProcessingKey(EstimatePrimaryKey estKey)
        {
            return string.Format("{0}_{1}", estKey.ToKey(), "IsLocalProcessing");
        }

        private static string IsServerDeletingKey(EstimatePrimaryKey estKey)
        {
            return string.Format("{0}_{1}", estKey.ToKey(), "IsServerDeleting");
        }

        private static string IsAssignmentDeletingKey(EstimatePrimaryKey estKey)
        {
            return string.Format("{0}_{1}", estKey.ToKey(), "IsAssignmentDeleting");
        }

        private static string IsShowingOnMapKey(EstimatePrimaryKey estKey)
        {
            return string.Format("{0}_{1}", estKey.ToKey(), "IsShowingOnMap");
        }

        private static bool GetBoolValue(string key)
        {
            // List<T> is not thread-safe, so every read and write goes through these two methods
            // under this one lock.
            lock (_persistedTrueValues)
            {
                return _persistedTrueValues.Contains(key);
            }
        }

        private static void SetBoolValue(string key, bool value)
        {
            lock (_persistedTrueValues)
            {
                // List.Remove on an absent key does nothing, so clearing a flag that is already
                // false is harmless.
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
    }
}
