/*
 * Moves an estimate file into a recycle-bin folder under a generated name and writes its metadata
 * beside it. Recycle builds both paths with GetFilePaths and copies the source to the renamed path
 * in the source's own folder. It then moves that copy into the bin, either on a background task or
 * inline, depending on MoveToRecycleBinInNewThread. All file-system work goes through the
 * IRecycleBinHelper. Failures are appended to a log returned by GetLog, and
 * IDbUtils.RecycleBinError, when set, is called with true on failure and with false once the move
 * has been started.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Core.Data;
using Core.Interface.IDatabase;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.XactDocs;

namespace Core.Busi
{

    /// <summary>
    /// Recycle Bin class for encapsulating the functionality of saving estimate file backups. <para />
    /// Expects to generate only RecycledEstimateMetaDataDoc type metadata files. <para />
    /// </summary>
    public class RecycleBin : IRecycleBin
    {
        /// <summary>
        /// Accumulates failure text across calls. HandleException appends to it, possibly from the
        /// background move task.
        /// </summary>
        private readonly StringBuilder _log;
        [NotNull]
        protected readonly IRecycleBinHelper _helper;
        protected readonly int _numExpirationDays;

        public string RecycleBinPath { get; private set; }
        public bool MoveToRecycleBinInNewThread { get; set; }

        public RecycleBin([NotNull]IRecycleBinHelper helper, string recycleBinPath, int numExpirationDays)
        {
            _helper = helper;
            _numExpirationDays = numExpirationDays;
            _log = new StringBuilder();

            RecycleBinPath = recycleBinPath;
            // Moves run on a background task by default. Setting this to false makes Recycle
            // finish the move and metadata save before it returns.
            MoveToRecycleBinInNewThread = true;
        }

        public void Recycle(string sourceFilename, bool isEstimateTable, XactDoc metaDataDoc, out string destinationFilePath)
        {
            // Stays empty if validation fails. Otherwise it is set before any file work, so it
            // holds the intended bin path even if the copy or move later fails.
            destinationFilePath = "";

            // Validate parameters
            if (string.IsNullOrEmpty(RecycleBinPath) || string.IsNullOrEmpty(sourceFilename))
            {
                return;
            }

            try
            {
                // A metaDataDoc of another type throws InvalidCastException, and a null one fails
                // on the next line. Both are handled like any other failure.
                var estimateMetaDataDoc = (RecycledEstimateMetaDataDoc)metaDataDoc;
                var paths = GetFilePaths(sourceFilename, isEstimateTable, string.Empty, estimateMetaDataDoc.Grandtotal, estimateMetaDataDoc.CurrencyId, estimateMetaDataDoc.ProjectName);
                destinationFilePath = paths.RecycleBinFilePath;

                // The primary copy needs renamed to the recycle bin without affecting the original file.
                _helper.CopyFile(sourceFilename, paths.RenamedOriginalFilePath);

                // Now it can be moved fast to the recycle bin.
                // The metadata doc can take a while to serialize, so do it in a 
                // thread so that we can move the file over to the recycle bin as fast as possible.
                if (MoveToRecycleBinInNewThread)
                {
                    // Recycle returns without waiting for this task, so the false signal below can
                    // come before a true signal from a later failure inside the task.
                    Task.Factory.StartNew(() => MoveToRecycleBin(paths, metaDataDoc));
                }
                else
                {
                    MoveToRecycleBin(paths, metaDataDoc);
                }

                var recycleBinError = IDbUtils.RecycleBinError;
                if (recycleBinError != null)
                {
                    recycleBinError(false);
                }
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }

        public StringBuilder GetLog()
        {
            return _log;
        }

        /// <summary>
        /// The file name to use in the source file name.
        /// 
        /// Formatted as Date_Time_EstimateName.ESX
        /// </summary>
        [NotNull]
        protected virtual RecycleBinPaths GetFilePaths([NotNull]string originalFilePath, bool isEstimateTable, [NotNull]string userCode,
            double grandTotal, int currencyId, string projectName = null)
        {
            string newFilename;
            // The invariant culture keeps the decimal point a period regardless of locale; for
            // example, 250.5 becomes "250.5".
            string totalText = grandTotal.ToString(CultureInfo.InvariantCulture);
            string currencyIdAndTotalText = String.Format(".{0}.{1}", currencyId, totalText);
            string sortedDateTime = SysConvert.FormatDateTimeSortableWithUnderscores(_helper.GetDateTime());
            string newFilePath;
            if (!string.IsNullOrEmpty(projectName))
            {
                // For example, project "Roof", total 250.5 gives "Roof.<sortable date>-250.5.ESX".
                // This form has no currency id.
                newFilename = projectName + "." + sortedDateTime + "-" + totalText + ".ESX";
            }
            else
            {
                string sourceFilename = GetFileNameWithoutTableName(originalFilePath, isEstimateTable);

                // The lookahead inserts text before the trailing ".doc.ESX". For example,
                // "Job.doc.ESX" with currency 1 and total 250.5 becomes "Job.1.250.5.doc.ESX", and
                // the date prefix is then added.
                sourceFilename = Regex.Replace(sourceFilename, @"(?=.doc.ESX$)",
                    currencyIdAndTotalText);
                newFilename = string.Format("{0}_{1}", sortedDateTime, sourceFilename);
            }

            // The renamed copy lives in the source file's own directory, and the bin path uses the
            // same file name.
            string originalRenamedFilePath = Path.Combine(Path.GetDirectoryName(originalFilePath), newFilename);
            newFilePath = Path.Combine(RecycleBinPath, newFilename);
            return new RecycleBinPaths(originalRenamedFilePath, newFilePath);
        }

        protected string GetFileNameWithoutTableName(string sourceFileName, bool isEstimateTable)
        {
            string filename;
            filename = Path.GetFileName(sourceFileName);
            if (filename != null)
            {
                int index = filename.IndexOf('.');
                // Drops everything up to and including the first dot, so "T.Job.doc.ESX" becomes
                // "Job.doc.ESX". With no dot, IndexOf returns -1 and the whole name is kept.
                filename = filename.Substring((index + 1));

                if (isEstimateTable)
                {
                    // Replaces the last extension with .ESX, so "Job.doc.tmp" becomes
                    // "Job.doc.ESX".
                    filename = string.Format("{0}{1}", Path.GetFileNameWithoutExtension(filename),
                        ".ESX");
                }
            }
            return filename;
        }

        private void MoveToRecycleBin([NotNull]object pathsParam, XactDoc metaDataDoc)
        {
            var paths = (RecycleBinPaths) pathsParam;
            string sourceFilePath = paths.RenamedOriginalFilePath;
            string destinationFilePath = paths.RecycleBinFilePath;

            if (!string.IsNullOrEmpty(sourceFilePath) && !string.IsNullOrEmpty(destinationFilePath))
            {
                try
                {
                    string directory = Path.GetDirectoryName(destinationFilePath);
                    // The bin folder is created first, so the move does not fail on a missing
                    // directory.
                    _helper.CreateDirectoryIfNotExists(directory);
                    _helper.MoveFile(paths.RenamedOriginalFilePath, paths.RecycleBinFilePath);

                    string filenameWithoutExtension = Path.GetFileNameWithoutExtension(destinationFilePath);
                    // The metadata sits next to the moved file, with the last extension replaced
                    // by .xml, so "A.doc.ESX" gives "A.doc.xml".
                    _helper.SaveMetaDataDoc(Path.Combine(directory, filenameWithoutExtension + ".xml"), metaDataDoc);
                }
                catch (Exception e)
                {
                    HandleException(e);

                    // Touch up
                    try
                    {
                        // Removes the renamed copy left in the source folder after a failed move
                        // or save. Errors from this cleanup are ignored.
                        _helper.DeleteFile(paths.RenamedOriginalFilePath);
                    }
                    catch { }
                }
            }
        }

        private void HandleException(Exception e)
        {
            _log.AppendLine();
            // The timestamp comes from the helper, so a substitute helper controls it.
            _log.AppendLine(string.Format("{0} Recycle Bin Failure: Does the path exist? {1}", _helper.GetDateTime(),
                RecycleBinPath));
            _log.AppendLine(e.Message);

            // Set error status
            var recycleError = IDbUtils.RecycleBinError;
            if (recycleError != null)
            {
                recycleError(true);
            }
        }
    }
}
