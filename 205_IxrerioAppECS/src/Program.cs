namespace Ixrerio.App.ECS
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using Core.Data;
    using Core.Sys;

    using Ixrerio.Busi.DataTransfer;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    ///     Program - This is a simple ixrerio plugin for call to ECS.
    /// </summary>
    class Program
    {
        private const string ECS_URL = "ecsUrl";

        private const string REQ_DOC = "reqDoc";

        private const string OUT_DOC = "outDoc";

        /// <summary>
        /// The default log filename.
        /// </summary>
        private const string DEFAULT_LOG = "EcsError.log";

        /// <summary>
        /// Master ECS error log
        /// </summary>
        private static string _errorLog;

        /// <summary>
        /// Warning string
        /// </summary>
        private static string _warning;

        private static void Main(string[] args)
        {
            string globalRegKey = null;
            try
            {
                // This starts empty so HandleWarning can append to it.
                _warning = string.Empty;
                // initialize the global registry, if necessary.
                Registry.InitGlobalRegistryKey(out globalRegKey);

                // reregister the installation key overriding
                string regFilename = IniFile.GetBaseRegFilename();
                BuildType.UtilityApplicationOverrideProduct(IniFile.GetBaseInstall(regFilename));

                // _errorLog must be set before the first WriteError call, because WriteError opens
                // this path; a failure earlier in the try block reaches the catch with _errorLog
                // still null.
                _errorLog = System.IO.Path.Combine(Paths.LogPath, DEFAULT_LOG);

                // look to see if we need to write a specific log file.
                if (!string.IsNullOrEmpty(globalRegKey))
                {
                    // A non-empty key is logged, and its exit code is set, but the run still
                    // continues.
                    WriteError(globalRegKey, EcsExeError.UnableToInitializeRegistry);
                }
             
                CommandLine parser = new CommandLine("ECS");
                // mandatory params
                parser.AddParam(OptionType.String, true, ECS_URL, "The url to ECSfake");
                parser.AddParam(OptionType.String, true, REQ_DOC, "The path to the request doc to pass to ECS");
                parser.AddParam(OptionType.String, true, OUT_DOC, "The path to the output doc for the response from ECS");

                // A null result means parsing failed, and ErrorMessage then holds the reason.
                Dictionary<string, object> parsedArgs = parser.Parse(args);
                if (parsedArgs == null)
                {
                    WriteError(parser.ErrorMessage, EcsExeError.InvalidParameters);
                    return;
                }

                var ecsUrl = parsedArgs[ECS_URL] as string;
                var reqdocPath = parsedArgs[REQ_DOC] as string;
                var outdocPath = parsedArgs[OUT_DOC] as string;

                if (string.IsNullOrEmpty(ecsUrl))
                {
                    WriteError("ecsUrl is invalid", EcsExeError.InvalidUrl);
                    return;
                }

                // The request file must already exist; the output path is only checked for being
                // non-empty, and a failed save is reported as UnableToSaveResult.
                if (string.IsNullOrEmpty(reqdocPath) || !System.IO.File.Exists(reqdocPath))
                {
                    WriteError("reqdocPath is invalid", EcsExeError.InvalidAdminReqDoc);
                    return;
                }

                if (string.IsNullOrEmpty(outdocPath))
                {
                    WriteError("outdocPath is invalid", EcsExeError.InvalidOutputPath);
                    return;
                }

                // load the request document
                AdminReqDoc reqdoc = new AdminReqDoc();
                // The cast makes the XactDoc Load overload run rather than any AdminReqDoc member
                // of the same name.
                if (!((XactDoc)reqdoc).Load(reqdocPath, false))
                {
                    WriteError("reqdoc is invalid", EcsExeError.UnableToLoadReqDoc);
                    return;
                }

                // create and execute the download.
                ECSClient downloader = new ECSClient(ecsUrl, reqdoc);
                downloader.WarningMessage += HandleWarning;

                if (!downloader.Download())
                {
                    // _warning holds every message raised through HandleWarning during Download,
                    // so the log shows why the download failed.
                    WriteError(_warning, EcsExeError.UnableToDownload);
                    return;
                }

                // The handler is detached only after a successful download; the failure path
                // returns with it still attached.
                downloader.WarningMessage -= HandleWarning;

                XactDoc responseDoc = new XactDoc();
                if (!downloader.GetResultDocument(ref responseDoc))
                {
                    WriteError("no result document", EcsExeError.EmptyResultReturned);
                    return;
                }

                if (!responseDoc.Save(outdocPath, false))
                {
                    WriteError("unable to write outdoc", EcsExeError.UnableToSaveResult);
                    return;
                }
            }
            catch (Exception e)
            {
                // Only the message is logged, not the stack trace.
                if (_errorLog == null)
                {
                    _errorLog = DEFAULT_LOG;
                }
                WriteError("UnhandledException\n" + e.Message, EcsExeError.UnhandledException);
            }
        }

        private static void HandleWarning(string warning)
        {
            // Warnings are appended with no separator between them.
            _warning += warning;
        }

        /// <summary>
        /// Write an error to the log file, with a given code.
        /// </summary>
        /// <remarks>
        /// There is nothing valuable to a user if we try to do UI here.
        /// </remarks>
        private static void WriteError(string errorMessage, EcsExeError code)
        {
            // The log is opened in append mode, so each failure adds one line instead of replacing
            // earlier entries.
            using (System.IO.StreamWriter stream = new System.IO.StreamWriter(_errorLog, true))
            {
                string logMessage = string.Format("{0} - {1}",
                    DateTime.Now.ToString(CultureInfo.InvariantCulture), errorMessage);
                stream.WriteLine(logMessage);
                // The exit code is set on every call, so when several errors are written the last
                // one decides the process result.
                Environment.ExitCode = (int)code;
            }
        }
    }
}
