/*
 * Exports an estimate as an XML file into the directory named in its third-party settings. The
 * export runs either synchronously with message callbacks or on a BackgroundWorker whose outcome
 * comes back in a result container. Both paths check the directory, use the project code as the
 * file name with a rising number added until the name is unused, generate the XML there and record
 * an audit entry on success. The background path picks the name under a static lock and creates an
 * empty file to reserve it. It also copies the caller's culture onto the worker and hands the
 * container to the completion callback after detaching and disposing the worker.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;


namespace Ixrerio.Rpt.DataReports
{
    /// <summary>
    /// Carries the outcome of a background export: a result code, a message on failure, and the
    /// full path of the reserved file once a name has been chosen.
    /// </summary>
    public class PSAExportResultContainer
    {
        public PSAExportResult Result { get; set; }
        public string ErrorMessage { get; set; }
        public string Location { get; set; }
    }

    /// <summary>
    /// Export PSA XML report.
    /// </summary>
    public static class PSAExport
    {
        /// <summary>
        /// Passes the estimate, culture and callback into the worker, and carries the result
        /// container back through DoWorkEventArgs.Result.
        /// </summary>
        private class PSAExportBackgroundHelper
        {
            public PSAExportBackgroundHelper()
            {
                ResultContainer = new PSAExportResultContainer();
            }

            public EstData EstData { get; set; }
            public PSAExportResultContainer ResultContainer { get; private set; }
            public Action<PSAExportResultContainer> ActionWhenFinished { get; set; }
            public string CultureName { get; set; }
        }
        
        /// <summary>This should be safe to call on any thread as long as actionWhenFinished uses its parameter safely and does not
        /// perform any actions the updates the UI.</summary>
        private static void DoPSAExportBackground([NotNull] object sender, [NotNull] DoWorkEventArgs e)
        {
            var backgroundHelper = e.Argument as PSAExportBackgroundHelper;
            if (backgroundHelper != null)
            {
                // Result is set before any work so the completion handler receives the container
                // even after an early return or a caught exception.
                e.Result = backgroundHelper;

                try
                {
                if (!string.IsNullOrEmpty(backgroundHelper.CultureName))
                {
                    // Applies the culture captured on the calling thread in DoPSAExportAsync to
                    // this worker.
                    Cultures.Current = backgroundHelper.CultureName;
                }

                var resultContainer = backgroundHelper.ResultContainer;
                var estData = backgroundHelper.EstData;

                var exportPath = estData.Xm8State.ThirdParty.PSAExportPath;
                // No handler is passed here; the failure is reported through the container's
                // result and message instead.
                if (!CheckPSAExportPath(exportPath, null))
                {
                    resultContainer.Result = PSAExportResult.InvalidPath;
                    resultContainer.ErrorMessage = RS.PSA_EXPORT_PATH_BAD;
                    return;
                }

                var projCode = estData.Info.ProjCode;
                var psaFilename = projCode + ".xml";

                //Lock so only one thread creates a psaFile at a time.
                var lockEntered = false;
                try
                {
                    // Monitor.Enter with the ref flag lets the finally block release the lock only
                    // if the lock was actually taken.
                    Monitor.Enter(_fileLockObj, ref lockEntered);

                    //Find the next name to use for the psaFile.
                    var psaFileNum = 1;
                    // Starts from code.xml, then tries code1.xml, code2.xml and so on. For
                    // example, with ABC.xml and ABC1.xml present, the loop ends at ABC2.xml.
                    while (File.Exists(Path.Combine(exportPath, psaFilename)))
                    {
                        psaFilename = string.Format("{0}{1}.xml", projCode, psaFileNum);
                        ++psaFileNum;
                    }

                    // Creating the file while the lock is held stops another export in this
                    // process from choosing the same name once the lock is released.
                    resultContainer.Location = Path.Combine(exportPath, psaFilename);

                    //Create an empty file to mark the path/filename as being used by us.
                    File.Create(resultContainer.Location).Close();
                }
                finally
                {
                    if (lockEntered)
                    {
                        Monitor.Exit(_fileLockObj);
                    }
                }

                var genRoughDraftXml = new GenRoughDraftXml(estData, true, false, null);
                if (!genRoughDraftXml.Run(resultContainer.Location, true))
                {
                    resultContainer.Result = PSAExportResult.XMLGenerationFailed;
                    resultContainer.ErrorMessage = RS.PSA_EXPORT_FAILED(projCode);
                    return;
                }

                estData.ProjectAuditTrail(AuditType.ExportedToPsaRestorationContractor, RS.AUDIT_EXPORTED_TO_PSARC);

                resultContainer.Result = PSAExportResult.Success;
                }
                catch (Exception ex)
                {
                    // Any exception, including one from the path check or file creation, is
                    // reported as an XML generation failure with its message.
                    backgroundHelper.ResultContainer.Result = PSAExportResult.XMLGenerationFailed;
                    backgroundHelper.ResultContainer.ErrorMessage = ex.Message;
                }
            }
        }

        private static void DoPSAExportBackgroundComplete([NotNull] object sender, [NotNull] RunWorkerCompletedEventArgs e)
        {
            var backgroundHelper = e.Result as PSAExportBackgroundHelper;

            var senderAsBackgroundWorker = sender as BackgroundWorker;
            if (senderAsBackgroundWorker != null)
            {
                // Detaches both handlers and disposes the worker, which is created anew for each
                // export, before running the caller's callback.
                senderAsBackgroundWorker.DoWork -= DoPSAExportBackground;
                senderAsBackgroundWorker.RunWorkerCompleted -= DoPSAExportBackgroundComplete;
                senderAsBackgroundWorker.Dispose();
            }

            if (backgroundHelper != null)
            {
                SysAction.RunAction(backgroundHelper.ActionWhenFinished, backgroundHelper.ResultContainer);
            }
        }

        /// <summary>Perform a PSA Export on a background thread.</summary>
        /// <param name="OnComplete">Method to call when completed. Do not attempt to update UI here, use InvokeOntoUIThread.</param>
        public static void DoPSAExportAsync([NotNull] EstData estData, [CanBeNull] Action<PSAExportResultContainer> OnComplete)
        {
            var worker = new BackgroundWorker
            {
                WorkerSupportsCancellation = false,
                WorkerReportsProgress = false
            };

            worker.DoWork += DoPSAExportBackground;
            worker.RunWorkerCompleted += DoPSAExportBackgroundComplete;

            var backgroundHelper = new PSAExportBackgroundHelper();
            backgroundHelper.EstData = estData;
            backgroundHelper.ActionWhenFinished = OnComplete;
            backgroundHelper.CultureName = Cultures.Current;

            worker.RunWorkerAsync(backgroundHelper);
        }

        /// <summary>
        /// The synchronous variant reports problems through warningHandler and success through
        /// infoHandler. Unlike the background path, it neither locks nor reserves the chosen file
        /// name.
        /// </summary>
        public static PSAExportResult DoPSAExport([NotNull] EstData estData, [CanBeNull] Action<string> warningHandler, [CanBeNull] Action<string> infoHandler)
        {
            var exportPath = estData.Xm8State.ThirdParty.PSAExportPath;
            if (!CheckPSAExportPath(exportPath, warningHandler))
            {
                return PSAExportResult.InvalidPath;
            }

            var projCode = estData.Info.ProjCode;
            var psaFilename = projCode + ".xml";

            var psaFileNum = 1;
            while (File.Exists(Path.Combine(exportPath, psaFilename)))
            {
                psaFilename = string.Format("{0}{1}.xml", projCode, psaFileNum);
                ++psaFileNum;
            }

            var genRoughDraftXml = new GenRoughDraftXml(estData, true, false, null);
            if (!genRoughDraftXml.Run(Path.Combine(exportPath, psaFilename), true))
            {
                SysAction.RunAction(warningHandler, RS.PSA_EXPORT_FAILED(projCode));
                return PSAExportResult.XMLGenerationFailed;
            }

            SysAction.RunAction(infoHandler, RS.PSA_EXPORT_SUCCESS);

            estData.ProjectAuditTrail(AuditType.ExportedToPsaRestorationContractor, RS.AUDIT_EXPORTED_TO_PSARC);
            return PSAExportResult.Success;
        }

        private static bool CheckPSAExportPath(string exportPath, [CanBeNull] Action<string> errorMessageHandler)
        {
            // The path is valid only when it is non-empty and names an existing directory;
            // otherwise the bad-path message goes to the handler, if one is given.
            if ((exportPath.Length > 0) && (Directory.Exists(exportPath)))
            {
                return true;
            }

            SysAction.RunAction(errorMessageHandler, RS.PSA_EXPORT_PATH_BAD);
            return false;
        }

        private static readonly object _fileLockObj = new object();
    }
}
