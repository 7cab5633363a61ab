/*
 * Works on the client XSS cache folder, where each cached file sits next to an .xml file of the
 * same name plus ".xml". A file counts as a cached attachment when both it and its .xml file
 * exist. ArchiveFailedXssAttachments copies a project's cached attachments into the archive folder
 * through AttachmentIndexer. GetProjectsWithAttachmentsNotInXss groups every .xml file in the
 * cache by project guid. GetTimeout turns the attachments' total size into a wait time, and
 * CopyXssFilesIfNecessary copies a version 28 cache folder into the version 29 project folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using Core.Data;
using Ixrerio.Busi.XssCache;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.ControlCenter.Data;

namespace DataMigrationTool.Data
{
    public class XssHelper
    {
        /// <summary>
        /// Written from its callers (another version's Core.Data.BaseXssCache; no part holds it): the client XSS
        /// cache folder under the current data path, as XssClientCache lays it out.
        /// </summary>
        internal static string BaseXssCache => Path.Combine(Paths.DataXM8DataPath, "XssCache");

        /// <summary>
        /// Written from its callers (another version's Core.Data.Paths.TryGetXssFolderPath; no part holds it): the folder
        /// of the project's attachments in the client XSS cache (CacheID.ShortName under BaseXssCache), false for a guid
        /// that is none. The folder need not exist.
        /// </summary>
        internal static bool TryGetXssFolderPath(string projectGuid, string profileCode, out string xssFolderPath)
        {
            xssFolderPath = null;
            // Only the guid's format is checked; the profile code is used as given.
            if (!Guid.TryParse(projectGuid, out _))
            {
                return false;
            }
            var cacheId = new XssCacheBase.CacheID { ProfileCode = profileCode, Guid = projectGuid };
            xssFolderPath = Path.Combine(BaseXssCache, cacheId.ShortName);
            return true;
        }

        private static void SearchDirectoryForExtension(string directory, string extension, List<FileInfo> files)
        {
            try
            {
                // FileInfo.Extension includes the dot and the comparison is case-sensitive, so
                // ".XML" files are not collected.
                files.AddRange(Directory.GetFiles(directory).Select(file => new FileInfo(file)).Where(info => info.Extension == extension));
                foreach (var dir in Directory.GetDirectories(directory))
                {
                    // Each subfolder has its own try block, so a failure deep in the tree skips
                    // only that subtree.
                    SearchDirectoryForExtension(dir, extension, files);
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable folder is logged, and the files collected up to that
                // point stay in the list.
                Log.LogException(ex);
            }
        }

        public static Dictionary<string, List<FileInfo>> GetProjectsWithAttachmentsNotInXss()
        {
            var xmlFiles = new List<FileInfo>();
            SearchDirectoryForExtension(BaseXssCache, ".xml", xmlFiles);
            var divider = new Dictionary<string, List<FileInfo>>();
            foreach (var file in xmlFiles)
            {
                // Each .xml file is parsed as a CacheID; parse errors are not caught here and
                // propagate to the caller.
                var xmlReader = XmlReader.Create(file.FullName);
                var cacheID = new XssCacheBase.CacheID();
                cacheID.ReadXml(xmlReader);
                // Files with the same guid go into one list; for example, two .xml files of one
                // project give a single entry with two files.
                if (!divider.ContainsKey(cacheID.Guid))
                {
                    divider.Add(cacheID.Guid, new List<FileInfo> { file });
                }
                else
                {
                    divider[cacheID.Guid].Add(file);
                }
            }

            return divider;
        }

        private static List<FileInfo> XssAttachments(string profileCode, string projectGuid)
        {
            var xmlFiles = new List<FileInfo>();
            var filesNotInXss = new List<FileInfo>();

            if (!TryGetXssFolderPath(projectGuid, profileCode, out string xssFolderPath))
            {
                return new List<FileInfo>();
            }

            SearchDirectoryForExtension(xssFolderPath, ".xml", xmlFiles);
            foreach (var file in xmlFiles)
            {
                if (file != null)
                {
                    // "photo.jpg.xml" maps to "photo.jpg"; a pair is kept only when both files
                    // exist.
                    var filePath = GetFilePathWithoutExtension(file);
                    if (File.Exists(filePath) && File.Exists(file.FullName))
                    {
                        filesNotInXss.Add(new FileInfo(filePath));
                    }
                }
            }

            return filesNotInXss;
        }

        public static void ArchiveFailedXssAttachments(ProjectDoc estimateDoc)
        {
            var infoDoc = estimateDoc.Info;
            var filesNotInXss = XssAttachments(infoDoc.ProfileCode, infoDoc.ProjectGUID);

            // Returning early avoids creating the archive folder when the project has nothing in
            // the cache.
            if (filesNotInXss.Count == 0)
            {
                return;
            }

            // The indexer needs the project's image and attachment documents to name the copies,
            // and the two calls must run in this order.
            var attachmentIndexer = new AttachmentIndexer(CreateAttachmentsDirectory(infoDoc), estimateDoc.Images, estimateDoc.AttachedDocs);
            attachmentIndexer.PopulateBackupActions(filesNotInXss);
            attachmentIndexer.PerformBackupActions();
        }

        private static string CreateAttachmentsDirectory(ProjInfoDoc infoDoc)
        {
            // Files go to <archive attachments folder>/<ProfileCode>/<ProjCode>.
            var attachmentDestinationDir = Path.Combine(MigFile.ArchiveProjectAttachmentsFolderPath, infoDoc.ProfileCode, infoDoc.ProjCode);
            if (!Directory.Exists(attachmentDestinationDir))
            {
                // Unlike the base class, a creation failure here throws to the caller of
                // ArchiveFailedXssAttachments.
                Directory.CreateDirectory(attachmentDestinationDir);
            }
            return attachmentDestinationDir;
        }

        public static int GetTimeout(MigrationRow migrationRow)
        {
            double totalSizeInKilobytes = 0;
            var files = new List<FileInfo>();
            const int minutesBeforeTimeout = 1;
            const double formatKbToMb = 1000;
            const int kbxUploadSpeedAssumption = 25;

            if (!TryGetXssFolderPath(migrationRow.Guid, migrationRow.ProfileCode, out string xssFolderPath))
            {
                // An invalid guid gives 0, not the one-minute minimum returned when no files are
                // found.
                return 0;
            }

            SearchDirectoryForExtension(xssFolderPath, ".xml", files);
            if (files.Count > 0)
            {
                foreach (var file in files)
                {
                    if (file != null)
                    {
                        var filePath = GetFilePathWithoutExtension(file);
                        if (File.Exists(filePath) && File.Exists(file.FullName))
                        {
                            var fileInfo = new FileInfo(filePath);
                            // The sum is of FileInfo.Length values, so it adds up the full size of
                            // every cached attachment that is present.
                            totalSizeInKilobytes += (double) fileInfo.Length;
                        }
                    }
                }
            }

            // The sum is divided by 1000 and then by 25, truncated, converted to milliseconds and
            // then increased by 60000; for a sum of 5,000,000 that is 200 × 1000 + 60000 = 260000.
            // With no files the result is 60000.
            return ((int) (totalSizeInKilobytes / formatKbToMb / kbxUploadSpeedAssumption) * 1000) + (int)TimeSpan.FromMinutes(minutesBeforeTimeout).TotalMilliseconds;
        }

        private static string GetFilePathWithoutExtension(FileInfo fileInfo)
        {
            if (fileInfo?.Directory == null)
            {
                // The empty string makes both File.Exists checks in the callers false, so the pair
                // is skipped.
                return "";
            }
            return Path.Combine(fileInfo.Directory.FullName, Path.GetFileNameWithoutExtension(fileInfo.FullName));
        }

        public static void CopyXssFilesIfNecessary(bool has28Files, string xssCache28, string proj29Guid, string proj29ProfileCode)
        {
            if (!has28Files)
            {
                return;
            }

            var currentFile = string.Empty; var destinationFile = string.Empty;
            try
            {
                // The boolean result is ignored; for an invalid guid the path stays null and
                // nothing is copied.
                TryGetXssFolderPath(proj29Guid, proj29ProfileCode, out string xssFolderPath);
                if (!string.IsNullOrEmpty(xssFolderPath))
                {
                    System.IO.Directory.CreateDirectory(xssFolderPath);
                    foreach (var sourceFile in System.IO.Directory.GetFiles(xssCache28, "*.*", System.IO.SearchOption.AllDirectories))
                    {
                        currentFile = sourceFile;
                        // The string replacement maps each source path under the 28 folder onto
                        // the same relative path under the 29 folder.
                        destinationFile = sourceFile.Replace(xssCache28, xssFolderPath);
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(destinationFile));
                        // Copying without overwrite throws if the target exists, and that ends the
                        // whole loop.
                        System.IO.File.Copy(sourceFile, destinationFile); 
                    }
                }
            }
            catch (Exception ex)
            {
                // The log names the file that was being copied when the error happened; files
                // after it are not copied.
                Log.WriteLog("Failed to copy XSS files from:" + currentFile + " to:" + destinationFile + " Exception: " + ex.Message, LogLevel.Warning);
            }

        }
	}
}
