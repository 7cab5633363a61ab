using System;
using System.Collections.Generic;
using System.IO;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;


namespace Ixrerio.Rpt.ProjAB
{
    /// <summary>
    /// Builds a set of filled office files from stored profile and global profile templates, using
    /// merge values computed once per call from the estimate given to the constructor.
    /// </summary>
    public class TemplateCollectionReplacer
    {
        public const string CUST_DOC_ADDON = "XW_CUST_DOCS";

        private EstData _estData;
        private IProfileData _profileData;
        private IGlobalProfileData _globalProfileData;


        public TemplateCollectionReplacer(EstData estData, IProfileData profileData, IGlobalProfileData globalProfileData)
        {
            _estData = estData;
            _profileData = profileData;
            _globalProfileData = globalProfileData;
        }


        /// <summary>
        /// Saves each stored document into the folder and records every saved path in writtenFiles,
        /// so a caller can pass the same list to several calls and collect the results. Stops at
        /// the first failure and returns false with the reason; files saved before that stay on
        /// disk and stay in the list.
        /// </summary>
        private static bool WriteDocs([NotNull] List<byte[]> byteArrays, [NotNull] string path,
                                      [NotNull] List<string> writtenFiles, [CanBeNull] out string reason)
        {
            try
            {
                foreach (byte[] b in byteArrays)
                {
                    CustomDocumentDoc doc = new CustomDocumentDoc();

                    if (!doc.Load(b, true))
                    {
                        reason = doc.LastErrorMsg;
                        return false;
                    }

                    byte[] fileBytes = doc.FileBytes;

                    string savePath = Path.Combine(path, doc.File);
                    // The stored file name is joined to the folder, so a name with ".." parts or a
                    // rooted path could land outside it; such a document is rejected instead of
                    // saved.
                    if (!IsInsideFolder(path, savePath))
                    {
                        reason = "Invalid document file name: " + doc.File;
                        return false;
                    }

                    // CreateNew throws if a file with that name already exists, so two documents
                    // with the same name fail the whole batch instead of one overwriting the
                    // other.
                    using (FileStream fs = new FileStream(savePath, FileMode.CreateNew, FileAccess.Write))
                    {
                        fs.Write(fileBytes, 0, fileBytes.Length);
                        writtenFiles.Add(savePath);
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
                return false;
            }

            reason = null;
            return true;
        }


        private static bool IsInsideFolder(string folder, string filePath)
        {
            // The trailing separator is added so that a sibling folder whose name starts with the
            // same text, such as "Temp2" next to "Temp", does not count as inside. Windows paths
            // are case-insensitive, so the comparison ignores case.
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                              .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                          + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Replaces tokens on selected profile and/or global profile documents and then returns a zip byte[]. Null if the documents could not be gotten from the tables.
        /// </summary>
        /// <param name="profileDataKeys">An IEnumerable of profile document keys to pull from the table.</param>
        /// <param name="globalProfileDataKeys">An IEnumerable of global profile document keys to pull from the table.</param>
        /// <param name="reason">The desired profile document failed to be gotten from the profile table, or at least one of the documents failed to be loaded into our local memory, or at least one of the documents failed to be saved to the local hard drive.</param>
        public byte[] ReplaceCollection(IEnumerable<ProfileDataKey> profileDataKeys,
                                       IEnumerable<GlobalProfileDataKey> globalProfileDataKeys,
                                       out string reason)
        {
            // Each call works in its own fresh temp folder, which the finally block deletes along
            // with everything in it, whether the call succeeds, fails or throws.
            string tempFolderPath = SysFile.GetTempDirectoryName(Paths.TempPath);

            if (!Directory.Exists(tempFolderPath))
                Directory.CreateDirectory(tempFolderPath);

            try
            {
                // List is defined outside so it can be passed to multiple calls to WriteDocs() and accumulate the results.
                List<string> writtenFiles = new List<string>();

                List<byte[]> byteArrays;
                if (!_profileData.GetList(profileDataKeys, out byteArrays))
                {
                    reason = RS.COULD_NOT_GET_FROM_TABLE;
                    return null;
                }
                // A failed write is thrown instead of returned, so reason is not handed back to
                // the caller; the finally block still removes the folder.
                if (!WriteDocs(byteArrays, tempFolderPath, writtenFiles, out reason))
                    throw new Exception(reason);

                // If either list cannot be fetched, the call returns null and nothing is zipped,
                // even when the other list was fetched.
                if (!_globalProfileData.GetList(globalProfileDataKeys, out byteArrays))
                {
                    reason = RS.COULD_NOT_GET_FROM_TABLE;
                    return null;
                }
                if (!WriteDocs(byteArrays, tempFolderPath, writtenFiles, out reason))
                    throw new Exception(reason);

                TemplateTokenReplacerFactory ttrf = new TemplateTokenReplacerFactory(_estData);

                // Files with an extension the factory does not handle are zipped unchanged.
                foreach (string filePath in writtenFiles)
                {
                    TemplateTokenReplacer ttr = ttrf.GetTemplateReplacer(filePath);
                    if (ttr != null && !ttr.ReplaceTokens(filePath))
                    {
                        reason = ttr.ErrorMessage;
                        return null;
                    }
                }

                XactZip zipper = new XactZip();
                foreach (string filePath in writtenFiles)
                {
                    // A file that fails to add does not stop the loop; reason holds only the last
                    // message from the zipper and is still returned with the zipped bytes.
                    zipper.AddFile(filePath, out reason);
                }

                byte[] zippedBytes;
                zipper.SaveToByteArray(true, out zippedBytes);

                return zippedBytes;
            }
            finally
            {
                Directory.Delete(tempFolderPath, true);
            }
        }


        /// <summary>
        /// Initiates the async fetching of the templates. Calls templateInfoPrepared with the path of the tokenized templates once all templates have been fetched and tokenized. 
        /// </summary>
        /// <param name="pdKeys">An IEnumerable of profile document keys to pull from the table.</param>
        /// <param name="gpdKeys">An IEnumerable of global profile document keys to pull from the table.</param>        
        /// <param name="templateInfoPrepared">User callback that accepts a string which represents whether the whole transaction succeeded or failed.
        /// WARNING: When success, the user is responsible to clean up the folder created at the end of this method after it's finished being used.</param>
        /// <remarks>Path is an absolute path to the folder containing the fetched templates.
        /// Only application file(ie. Word, Excel, etc.) is prepared to export in this manner.
        /// </remarks>
        public void PrepareTokenizedTemplateInfoAsync([NotNull] List<ProfileDataKey> pdKeys, 
                                                      [NotNull] List<GlobalProfileDataKey> gpdKeys, 
                                                      Action<string> templateInfoPrepared)
        {
            // If the estimate or either profile source is missing, the callback receives an empty
            // string and nothing is fetched.
            if (_estData != null && _profileData != null && _globalProfileData != null)
            {
                _profileData.GetListAsync(pdKeys, (pdResult, pdByteArrays) =>
                {
                    _globalProfileData.GetListAsync(gpdKeys, (gpdResult, gpdByteArrays) =>
                    {
                        // Goes on if at least one of the two lists was fetched, and writes only
                        // the lists that succeeded. The callback gets an empty string when both
                        // fetches fail or when a later step fails.
                        if (pdResult || gpdResult)
                        {
                            // Unlike ReplaceCollection, this uses one fixed folder name. Any
                            // earlier contents are deleted first, so a caller still using the
                            // folder from a previous call loses it. The folder is left in place
                            // for the caller to remove.
                            string folderPath = Path.Combine(Paths.TempPath, CUST_DOC_ADDON);

                            if (Directory.Exists(folderPath))
                                Directory.Delete(folderPath, true);

                            Directory.CreateDirectory(folderPath);

                            List<string> writtenFiles = new List<string>();

                            string reason;
                            // This runs inside the fetch callback, so a failure is reported to
                            // templateInfoPrepared as an empty string instead of being thrown.
                            if (pdResult && !WriteDocs(pdByteArrays, folderPath, writtenFiles, out reason))
                            {
                                SysAction.RunAction(templateInfoPrepared, string.Empty);
                                return;
                            }

                            if (gpdResult && !WriteDocs(gpdByteArrays, folderPath, writtenFiles, out reason))
                            {
                                SysAction.RunAction(templateInfoPrepared, string.Empty);
                                return;
                            }

                            TemplateTokenReplacerFactory ttrf = new TemplateTokenReplacerFactory(_estData);

                            foreach (string filePath in writtenFiles)
                            {
                                TemplateTokenReplacer ttr = ttrf.GetTemplateReplacer(filePath);
                                if (ttr != null && !ttr.ReplaceTokens(filePath))
                                {
                                    SysAction.RunAction(templateInfoPrepared, string.Empty);
                                    return;
                                }
                            }

                            SysAction.RunAction(templateInfoPrepared, folderPath);
                        }
                        else
                            SysAction.RunAction(templateInfoPrepared, string.Empty);
                    });
                });
            }
            else
                SysAction.RunAction(templateInfoPrepared, string.Empty);
        }
    }

}
