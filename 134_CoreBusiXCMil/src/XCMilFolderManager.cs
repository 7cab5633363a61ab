/*
 * Manages Lucene index folders on disk, grouped by country, then department, then timestamped
 * instance. A new instance is built in a "creating" path from CreateNew…Folder and then moved to
 * its normal-use path by the matching Finalize… call, which also prunes older instances of that
 * department. CleanupDownloadFolders walks every country folder, deletes departments missing from
 * the downloadable department list, and trims each department's instances. Pruning skips instances
 * that XCMilUseTracker reports as still in use. The static cleanup counter and the web request
 * factory are shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Core.Data;
using Core.Data.Res;
using Core.Data.XCMil;
using Core.Interface.ITables;
using Core.Sys;

namespace Core.Busi.XCMil
{
    public class XCMilFolderManager
    {
        #region static members

        /// <summary>
        /// Used by GetUIDepartments to obtain the web client that fetches the department list; it
        /// defaults to LocalWebRequestFactory.
        /// </summary>
        [NotNull]
        private static XCMilUpdateMgr.XCWebRequestFactory _xcWebRequestFactory = LocalWebRequestFactory;
        /// <summary>
        /// Gates cleanup to two runs at most: the first run needs a core state, the second needs
        /// none. Example: a call without a core state at count 0 does nothing, a call with one runs
        /// and sets 1, the next call without one runs and sets 2, and any later call returns at
        /// once.
        /// </summary>
        private static int _cleanupCount;
        private static readonly object _cleanupLock = new object();

        public static void CleanupDownloadFolders(ICoreState coreState = null, string basePath = null)
        {
            // we don't want to run the following more than once with and once without a core state.
            bool doStuff = false;
            // Only the check and increment are locked; the cleanup itself runs after the lock is
            // released.
            lock (_cleanupLock)
            {
                if ((_cleanupCount == 0 && coreState != null) || (_cleanupCount == 1 && coreState == null))
                {
                    doStuff = true;
                    ++_cleanupCount;
                }
            }
            if (!doStuff)
                return;

            XCMilPaths xcMilPaths = new XCMilPaths(basePath);
            
            // UNKNOWN and countries without a search folder are skipped.
            foreach (CountryType country in Enum.GetValues(typeof(CountryType)))
            {
                if (country == CountryType.UNKNOWN) continue;

                // Setting Country changes which country LuceneIndexCountrySearchPath resolves to.
                xcMilPaths.Country = country;
                string countrySearchPath = xcMilPaths.LuceneIndexCountrySearchPath;
                if (!Directory.Exists(countrySearchPath)) continue;

                // Department removal needs the options and web access held by the core state, so
                // it happens only in the core-state run; instance pruning happens in both runs.
                if (coreState != null)
                    RemoveUnrequestedDepartments(xcMilPaths, countrySearchPath, coreState.XCOptions, coreState);

                CountryRemoveInstancePeers(xcMilPaths, countrySearchPath);
            }
        }

        // returns the last delete error, or an empty string when all deletes succeeded
        public static string RemoveUnusedDepartmentInstances(string parentPath, string specificInstanceToKeep = null, bool zeroUseCount = false, int totalInstancesToKeep = 1)
        {
            List<Tuple<string, DateTime>> instancePaths = new List<Tuple<string, DateTime>>();
            var instancePathCandidates = Directory.GetDirectories(parentPath);
            int newInstancesSkipped = 0;
            foreach (string candidate in instancePathCandidates)
            {
                // Folders whose name has an extension, and the instance the caller wants kept, are
                // left alone but still count toward the number kept.
                if (Path.HasExtension(candidate) || specificInstanceToKeep != null && candidate == specificInstanceToKeep)
                {
                    ++newInstancesSkipped;
                    continue;
                }
                // With zeroUseCount, a candidate whose use-tracker entry cannot be removed counts
                // as kept.
                if (zeroUseCount && !XCMilUseTracker.Remove(candidate))
                {
                    ++newInstancesSkipped;
                    continue;
                }
                if (XCMilUseTracker.InUseFileExists(candidate))
                {
                    ++newInstancesSkipped;
                    continue;
                }

                string instanceString = null; DateTime timestamp = new DateTime();
                // Folders whose name does not parse as an instance are neither deleted nor counted
                // as kept.
                if (XCMilPaths.GetInstanceFromPath(candidate, out instanceString, out timestamp))
                    instancePaths.Add(new Tuple<string, DateTime>(candidate, timestamp));
            }

            // sort oldest to newest
            instancePaths.Sort((tuple1, tuple2) => tuple1.Item2.CompareTo(tuple2.Item2));

            // start deleting from the oldest.
            int leastInstanceCountToKeep = totalInstancesToKeep - newInstancesSkipped;
            // Example: keep 3 with 1 skipped gives 2, so of 4 parsed instances the 2 oldest go. If
            // more are skipped than may be kept, the target goes negative and every parsed
            // instance is deleted; the Count > 0 test ends the loop.
            while (instancePaths.Count > 0 && instancePaths.Count > leastInstanceCountToKeep)
            {
                string folderToDelete = instancePaths[0].Item1;
                instancePaths.RemoveAt(0);
                string error = DeleteFolderWithRetry(folderToDelete);
                // The first failed delete stops pruning, so newer instances past it stay on disk.
                if (error != null) return error;
            }

            return String.Empty;
        }

        /// <summary>
        /// Country is switched only to resolve the path and is then restored, so the caller's
        /// XCMilPaths keeps its country. A failed delete is not reported.
        /// </summary>
        public static void DeleteCountryFolderTree(XCMilPaths xcMilPaths, CountryType country)
        {
            CountryType oldCountry = xcMilPaths.Country;
            xcMilPaths.Country = country;
            string countryPath = xcMilPaths.LuceneIndexCountrySearchPath;
            if (Directory.Exists(countryPath))
                DeleteFolderWithRetry(countryPath);
            xcMilPaths.Country = oldCountry;
        }

        /// <summary>
        /// Pairs with FinalizeNewDownloadLuceneIndexSearchFolder, which moves this creating path to
        /// the search path.
        /// </summary>
        public static bool CreateNewDownloadLuceneIndexSearchFolder(XCMilPaths xcMilPaths, out string newInstanceCreatePath, out string reason)
        {
            newInstanceCreatePath = xcMilPaths.LuceneIndexDepartmentInstanceSearchCreatingPath;
            return CreateNewLuceneIndexFolder(newInstanceCreatePath, out reason);
        }

        public static bool CreateNewLuceneIndexDeployFolder(XCMilPaths xcMilPaths, out string newInstanceDeployPath, out string reason)
        {
            newInstanceDeployPath = xcMilPaths.LuceneIndexDepartmentInstanceDeployCreatingPath;
            return CreateNewLuceneIndexFolder(newInstanceDeployPath, out reason);
        }

        /// <summary>
        /// Clears any leftovers at the target, then creates it. It returns false with a reason only
        /// for an empty path or a failed create.
        /// </summary>
        private static bool CreateNewLuceneIndexFolder(string newInstancePath, out string reason)
        {
            if (String.IsNullOrEmpty(newInstancePath))
            {
                reason = "Target instance path cannot be null or empty";
                return false;
            }

            reason = String.Empty;

            // remove leftovers from the folders that will be used for the new instance
            if (Directory.Exists(newInstancePath))
            {
                // A failed delete here is not reported; CreateDirectory below then either succeeds
                // over the remains or fails with its own reason.
                DeleteFolderWithRetry(newInstancePath);
            }

            string baseTemp;
            if (!String.IsNullOrEmpty(baseTemp = Path.GetDirectoryName(newInstancePath)))
            {
                string create;
                // For a target ending in name.ext, a sibling folder named just name is also
                // cleared.
                string newPath = Path.Combine(baseTemp, Path.GetFileNameWithoutExtension(newInstancePath));
                if (!String.IsNullOrEmpty(create = newPath) && Directory.Exists(create)) DeleteFolderWithRetry(create);
            }

            try
            {
                Directory.CreateDirectory(newInstancePath);
            }
            catch (Exception ex)
            {
                Core.Data.Log.LogException(ex);
                reason = ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null on success, or the last exception message after every attempt fails.
        /// </summary>
        private static string DeleteFolderWithRetry(string folder)
        {
            string lastError = null;

            // maximum of about 10 seconds
            for (int retryCount = 21; retryCount > 0; --retryCount)
            {
                try
                {
                    Directory.Delete(folder, true);
                    return null;
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                    Thread.Sleep(500);
                }
            }
            return lastError;
        }

        /// <summary>
        /// Search instances are pruned without clearing use counts (zeroUseCount false).
        /// </summary>
        public static bool FinalizeNewDownloadLuceneIndexSearchFolder(XCMilPaths xcMilPaths, int totalInstancesToKeep, out string reason)
        {
            string newInstancePath = xcMilPaths.LuceneIndexDepartmentInstanceSearchCreatingPath;
            string targetPath = xcMilPaths.LuceneIndexDepartmentInstanceSearchPath;
            return FinalizeLuceneIndexFolder(xcMilPaths, newInstancePath, targetPath, totalInstancesToKeep, false, out reason);
        }

        /// <summary>
        /// Deploy instances are pruned with zeroUseCount true, so only instances whose use-tracker
        /// entry is removed can be deleted.
        /// </summary>
        public static bool FinalizeNewLuceneIndexDeployFolder(XCMilPaths xcMilPaths, int totalInstancesToKeep, out string reason, bool removeOldInstances = true)
        {
            string newInstancePath = xcMilPaths.LuceneIndexDepartmentInstanceDeployCreatingPath;
            string targetPath = xcMilPaths.LuceneIndexDepartmentInstanceDeployPath;
            return FinalizeLuceneIndexFolder(xcMilPaths, newInstancePath, targetPath, totalInstancesToKeep, true, out reason, removeOldInstances);
        }

        /// <summary>
        /// Requires the new instance folder to exist and the normal-use folder to be absent.
        /// Exceptions from Directory.Move reach the caller. The result is true only when pruning
        /// reports no error.
        /// </summary>
        public static bool FinalizeLuceneIndexFolder(XCMilPaths xcMilPaths, string newInstancePath, string normalUsePath, int totalInstancesToKeep, bool zeroUseCount, out string reason,
                                                     bool removeOldInstances = true)
        {
            reason = String.Empty;
            if (!Directory.Exists(newInstancePath))
            {
                reason = String.Format("Can't Finalize, source Lucene index folder {0} can't be found", newInstancePath);
                return false;
            }
            if (Directory.Exists(normalUsePath))
            {
                reason = String.Format("Can't Finalize, target Lucene index folder {0} still exists", normalUsePath);
                return false;
            }

            Directory.Move(newInstancePath, normalUsePath);
            if (removeOldInstances)
                reason = RemoveUnusedDepartmentInstances(XCMilPaths.GetDepartmentPathFromInstancePath(normalUsePath), normalUsePath, zeroUseCount, totalInstancesToKeep);

            return String.IsNullOrEmpty(reason);
        }

        /// <summary>
        /// Returns the department list cached in the options, refreshing it from the web only when
        /// it is stale. On a failed fetch the result is false and uiDepartments still holds the
        /// stale cached copy.
        /// </summary>
        public static bool GetUIDepartments(DepartmentRequestType requestType, [NotNull] out XCMILUIDepartmentsDoc uiDepartments, XCOptionsDoc xcOptions, ICoreState coreState)
        {
            bool result = true;
            uiDepartments = xcOptions.LocalSearchDepartments;
            if (!uiDepartments.IsUpToDate)
            {
                XCMILUIDepartmentsDoc webDeps;
                result = XCMilFolderManager._xcWebRequestFactory().GetAllCountryDepartments(requestType, coreState, out webDeps);
                if (result)
                    uiDepartments.SynchronizeCountries(webDeps);
            }
            return result;
        }

        private static void RemoveUnrequestedDepartments(XCMilPaths xcMilPaths, string countrySearchPath, XCOptionsDoc xcOptions, ICoreState coreState)
        {
            XCMILUIDepartmentsDoc uiDepartments;
            bool okDepartments = GetUIDepartments(DepartmentRequestType.Downloadable, out uiDepartments, xcOptions, coreState);
            // now we use our set of departments, if we were able to get data from the web, or if we have no data at all.
            if (okDepartments || uiDepartments.Count == 0)
            {
                // A country with no entry gives null, which marks every department folder in it
                // for removal.
                XCMILDepartmentsDoc countryDepartments = uiDepartments.GetCountryDepartments(xcMilPaths.Country);
                string[] departmentFolders = Directory.GetDirectories(countrySearchPath);
                foreach (string departmentFolder in departmentFolders)
                {
                    string departID = XCMilPaths.GetDepartmentIDFromPath(departmentFolder);

                    //When the country isn't right, it returns null.  This is expected.
                    if (countryDepartments == null || !countryDepartments.ContainsDepartment(departID, true))
                    {
                        //not in the XML, so we should delete it and stop indexing it
                        //Removal failed because some instance in department has a session lock, so don't try to remove the folder
                        bool removalFailed = false; 
                        string[] instanceFolders = Directory.GetDirectories(departmentFolder);
                        foreach (string instanceFolder in instanceFolders)
                        {
                            // Every instance gets a Remove call. InUseFileExists is checked only
                            // when Remove succeeds. One failure keeps the whole department.
                            if (!XCMilUseTracker.Remove(instanceFolder) || XCMilUseTracker.InUseFileExists(instanceFolder))
                                removalFailed = true;
                        }
                        if (!removalFailed)
                            DeleteFolderWithRetry(departmentFolder);
                    }
                }
            }
        }

        /// <summary>
        /// Trims every department of the country to one instance, clearing use counts as it goes.
        /// </summary>
        private static void CountryRemoveInstancePeers(XCMilPaths xcMilPaths, string countrySearchPath)
        {
            string[] departmentDirectories = Directory.GetDirectories(countrySearchPath);
            foreach (string depPath in departmentDirectories)
            {
                // Points Department at this folder so LuceneIndexDepartmentSearchPath resolves to
                // it.
                xcMilPaths.Department = depPath;
                RemoveUnusedDepartmentInstances(xcMilPaths.LuceneIndexDepartmentSearchPath, null, true, 1);
            }
        }

        /// <summary>
        /// Returns a new XCRequestWebClient on each call.
        /// </summary>
        [NotNull]
        private static IXCRequestWebClient LocalWebRequestFactory()
        {
            return new XCRequestWebClient();
        }

        #endregion
    }
}
