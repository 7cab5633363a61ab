using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Forms;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.XactDocs;
using Core.Data;
using Core.UI;
using Core.UI.Reporting;
using Core.UI.Extended;
using Telerik.Windows.Controls;

namespace Ixrerio.UI.Print
{
    /// <summary>
    /// Interaction logic for ReportMacroView.xaml
    /// </summary>
    public partial class ReportMacroView : ControlBase, Core.Sys.Windows.IViewControl<ReportMacroPresenter, ReportMacroModel>
    {
        #region Fields

        private ReportMacroPresenter _presenter;
        /// <summary>
        /// Static, so the last expanded macro is shared by every instance of this view;
        /// ProcessExited clears whichever macro was stored last.
        /// </summary>
        private static ReportMacroExpander _currentMacro;
        /// <summary>
        /// Counts open viewers (external processes and the preview form) across all instances; the
        /// shared macro is cleared only when it drops back to zero.
        /// </summary>
        private static int _processCount;

        #endregion

        #region Events

        /// <summary>
        /// Raised after an upload so listeners can reload the project's attachments; sender is
        /// always null.
        /// </summary>
        internal event System.EventHandler RefreshXactnet;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportMacroView"/> class.
        /// </summary>
        public ReportMacroView()
        {
            InitializeComponent();
		}

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the view and sets the data context with the supplied presenter.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
        public void Initialize(ReportMacroPresenter presenter)
        {
            _presenter = presenter;

            // These handlers must be detached in CleanUpControl, or the presenter keeps this view
            // alive.
            _presenter.PresentRptMacrosView += PresentRptMacrosView;
            _presenter.ProcessMacro += ProcessMacro;

            _macroSL.Initialize(_presenter.ReportMacroSmartListPresenter);
            DataContext = _presenter;
        }

        /// <summary>
        /// Removes event handlers from the presenter.
        /// </summary>
        public override void CleanUpControl()
        {
            if (_presenter != null)
            {
                // The presenter is cleaned up before the handlers are detached, so any event it
                // raises while cleaning up still reaches this view.
                _presenter.CleanUp();

                _presenter.PresentRptMacrosView -= PresentRptMacrosView;
                _presenter.ProcessMacro -= ProcessMacro;
            }

            base.CleanUpControl();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Handles presentation of the generation report macros view.
        /// </summary>
        /// <param name="presenter">The presenter.</param>
		private void PresentRptMacrosView(RptMacrosViewPresenter presenter)
		{
#if false // The add/edit macro window (RptMacrosView) is in no part: no .cs or .xaml of it is in the tree, and its
          // callers show only Initialize and ShowDialog, not what the window holds; so the macro add/edit opens nothing.
            RptMacrosView rpt = new RptMacrosView();
            rpt.Initialize(presenter);
            rpt.ShowDialog();
#endif
		}
        
        /// <summary>
        /// Processes the macro.
        /// </summary>
        /// <param name="code">The code.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="xid">The xid.</param>
        /// <param name="convertToPdf">if set to <c>true</c> [convert to PDF].</param>
        /// <param name="merge">if set to <c>true</c> [merge].</param>
        /// <param name="docs">The docs.</param>
        /// <param name="action">The action.</param>
        private void ProcessMacro(string code, int instance, long xid, bool convertToPdf, bool merge, ReportMacroDocs docs,
            ReportMacroPresenter.ReportMacroAction action)
        {
            // Only printing asks for confirmation; view, export and upload start straight away.
            if (action == ReportMacroPresenter.ReportMacroAction.Print)
            {
                ShowMessage(MessageType.YesNo, RS.PRINT_UI_RM_PRINT_RM,
                    new MessageBoxInfo
                    {
                        Owner = this,
                        ClosedEvent =
                        delegate(Result result, object model)
                        {
                            if (result == Result.Yes)
                            {
                                // Runs only on Yes; any other answer drops the request without
                                // expanding anything.
                                OnProcessMacro(code, instance, xid, convertToPdf, merge, docs, action);
                            }
                        }
                    });
            }
            else
            {
                OnProcessMacro(code, instance, xid, convertToPdf, merge, docs, action);
            }
        }

        /// <summary>
        /// Uses the ReportMacroExpandProgressHandler to add all of the requested reports to a ReportMacroExpander,
        /// and then views, prints, exports or uploads it based on the requested action
        /// </summary>
        /// <param name="code"></param>
        /// <param name="instance"></param>
        /// <param name="xid"></param>
        /// <param name="convertToPdf"></param>
        /// <param name="merge"></param>
        /// <param name="docs"></param>
        /// <param name="action"></param>
        private void OnProcessMacro(string code, int instance, long xid, bool convertToPdf, bool merge, ReportMacroDocs docs, ReportMacroPresenter.ReportMacroAction action)
        {
            ReportMacroExpandProgressHandler progHandler = new ReportMacroExpandProgressHandler();

            // BuildSelectedMacro runs before the async expansion starts, so its warning about
            // reports that could not be added appears first.
            progHandler.DoAsyncExpansion(this, this.BuildSelectedMacro(code, instance, xid, convertToPdf, merge, docs),
                delegate(ReportMacroExpander macro, bool success, bool cancelled)
                {
                    // A null macro means there is nothing to act on or clear.
                    if (macro == null)
                    {
                        return;
                    }

                    // Stored before the action so ProcessExited can clear it once the last viewer
                    // closes.
                    _currentMacro = macro;

                    if (!success)
                    {
                        Log.WriteLog(LogLevel.Warning, "Failed to expand macro {0}", macro.Name);
                    }

                    if (!success || cancelled)
                    {
                        // A failed or cancelled expansion is cleared here and never reaches any
                        // action.
                        macro.Clear();
                    }
                    else
                    {
                        switch (action)
                        {
                            case ReportMacroPresenter.ReportMacroAction.View:
                                {
                                    this.ViewMacro(macro);
                                    break;
                                }
                            case ReportMacroPresenter.ReportMacroAction.Print:
                                {
                                    this.PrintMacro(macro);
                                    break;
                                }

                            case ReportMacroPresenter.ReportMacroAction.Export:
                                {
                                    this.ExportMacro(macro);
                                    break;
                                }
                            case ReportMacroPresenter.ReportMacroAction.Upload:
                                {
                                    this.UploadMacro(macro);
                                    break;
                                }
                        }
                    }
                });
        }

        /// <summary>
        /// Shows all PDF macro files in one preview and opens every other macro file in its associated application.
        /// </summary>
        /// <param name="macro">The macro to be viewed.</param>
        private void ViewMacro(ReportMacroExpander macro)
        {
            List<string> pdfFiles = new List<string>();
            List<string> pdfDescriptions = new List<string>();

            foreach (var file in macro.Expanded)
            {
                if (file.Format == MacroFileFormat.Pdf)
                {
                    pdfFiles.Add(file.FileName);
                    pdfDescriptions.Add(file.Desc);
                }
                else
                {
                    // Each non-PDF file is opened on its own as it is met; the PDFs are gathered
                    // and shown together in one preview.
                    ViewCustomFile(file.FileName);
                }
            }

            if (pdfFiles.Count > 0)
            {
                using (FrmPreview frmPreview = new FrmPreview())
                {
                    frmPreview.Init(_presenter.EstData.Xm8State, pdfFiles, pdfDescriptions, true, false);
                    // The count goes up before the handler is attached, so ProcessExited's
                    // decrement always matches it.
                    _processCount++;
                    frmPreview.Closed += ProcessExited;
                    // Modal, so the preview is closed and disposed before this method returns.
                    frmPreview.ShowDialog(Win32Window);
                }
            }
        }

        /// <summary>
        /// Loops each requested report and prints based on its type.
        /// </summary>
        /// <param name="macro">The macro to be printed.</param>
        private void PrintMacro(ReportMacroExpander macro)
        {
            List<string> pdfFiles = new List<string>();
            List<string> pdfDescriptions = new List<string>();

            // Files missing from disk are skipped silently.
            foreach (var file in macro.Expanded.Where(file => File.Exists(file.FileName)))
            {
                switch (file.Source)
                {
                    case MacroFileSource.Tag:
                        using (FrmTagReport tagAuto = new FrmTagReport())
                        {
                            PrintSettingsWrapper settingsWrapper = new PrintSettingsWrapper
                            {
                                DisablePageRange = macro.Expanded.Count > 1
                            };

                            tagAuto.Initialize(_presenter.EstData);
                            tagAuto.PrintReport(PrintFormat.PrintNoUI, null, false, this,
                                                _presenter.EstData.Translator, ref settingsWrapper, null);
                        }
                        break;

                    case MacroFileSource.Custom:
                    case MacroFileSource.Template:
                        if (file.Format == MacroFileFormat.Pdf)
                        {
                            pdfFiles.Add(file.FileName);
                            pdfDescriptions.Add(file.Desc);
                        }
                        else
                        {
                            if (DirectoryUtilities.IsSafePathToOpen(file.FileName))
                            {
                                var startInfo = new ProcessStartInfo
                                {
                                    FileName = file.FileName,
                                    Verb = "print",
                                    WindowStyle = ProcessWindowStyle.Normal
                                };
                                // The "print" verb hands the file to its associated application,
                                // which prints it outside this app.
                                Process.Start(startInfo);
                            }
                        }
                        break;
                }
            }

            // The preview is built even when pdfFiles is empty; any error from it is logged and
            // shown, not thrown.
            using (FrmPreview frmPreview = new FrmPreview())
            {
                try
                {
                    frmPreview.Init(this._presenter.EstData.Xm8State, pdfFiles, pdfDescriptions, true, false);
                    frmPreview.PrintAll(true, false);
                }
                catch (System.Exception ex)
                {
                    Log.LogException(ex);
                    ShowMessage(MessageType.Error, ex.Message, new MessageBoxInfo { Owner = this });
                }
                
            }
            // Printing never counts viewers, so the macro is cleared as soon as everything has
            // been handed off.
            macro.Clear();
        }

        /// <summary>
        /// Based on chosen options exports reports to the file system wherever user wants.
        /// </summary>
        /// <param name="macro">The macro to be exported.</param>
        private void ExportMacro(ReportMacroExpander macro)
        {
            foreach (MacroFile file in macro.Expanded)
            {
                // Files with no name or no format get no save prompt.
                if (file != null && file.FileName != null && file.Format != MacroFileFormat.Unknown)
                {
                    string fileExtension = System.IO.Path.GetExtension(file.FileName);

                    // A format with no case here leaves the filter empty.
                    string filter = string.Empty;
                    switch (file.Format)
                    {
                        case MacroFileFormat.Pdf:
                            filter = RS.FILE_FILTER_PDF + @"|*.pdf";
                            break;
                        case MacroFileFormat.Word:
                            // Word, Excel and images reuse the source file's own extension, so
                            // "a.docx" gives the filter "*.docx"; PDF always uses "*.pdf".
                            filter = RS.FILE_FILTER_WORD + @"|*" + fileExtension;
                            break;
                        case MacroFileFormat.Excel:
                            filter = RS.FILE_FILTER_EXCEL + @"|*" + fileExtension;
                            break;
                        case MacroFileFormat.Image:
                            filter = RS.FILE_FILTER_IMAGES + @"|*" + fileExtension;
                            break;
                    }

                    // One save dialog is shown per file, so a batch of 3 files prompts 3 times.
                    SaveFileDialog saveFileDialog = new SaveFileDialog
                    {
                        Filter = filter,
                        FileName = file.Desc
                    };

                    if (saveFileDialog.ShowDialog(Win32Window) == DialogResult.OK &&
                        !string.IsNullOrEmpty(saveFileDialog.FileName))
                    {
                        // The source extension is appended if the chosen name lacks it, e.g.
                        // "Claim" becomes "Claim.pdf". The comparison is case-sensitive, so
                        // "Claim.PDF" becomes "Claim.PDF.pdf".
                        if (!string.IsNullOrEmpty(fileExtension) && !saveFileDialog.FileName.EndsWith(fileExtension))
                        {
                            saveFileDialog.FileName += fileExtension;
                        }

                        try
                        {
                            if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                            {
                                // Delete comes first because File.Copy without overwrite fails
                                // when the target exists; deleting a missing file does not throw.
                                File.Delete(saveFileDialog.FileName);
                                File.Copy(file.FileName, saveFileDialog.FileName);
                            }
                        }
                        catch (System.IO.IOException exception)
                        {
                            // IO and access errors are reported per file and the loop moves on to
                            // the next one.
                            ShowMessage(MessageType.Error, exception.Message, new MessageBoxInfo { Owner = this });
                        }
                        catch (System.UnauthorizedAccessException exception)
                        {
                            ShowMessage(MessageType.Error, exception.Message, new MessageBoxInfo { Owner = this });
                        }
                    }
                }
            }
            
            macro.Clear();
        }

        /// <summary>
        /// Uploads the macro.
        /// </summary>
        /// <param name="macro">The macro.</param>
        private void UploadMacro(ReportMacroExpander macro)
        {
            //if this the only code accessing the db cursor, we are initiating it and closing the cursor
            bool needsToClose = false;
            // A cache already open belongs to other code and is left open; only a cache opened
            // here is closed here.
            if (_presenter.EstData.AttachmentCache == null)
            {
                _presenter.EstData.InitXSSCache(true);
                needsToClose = true;
            }

            // Starts with the heading; each failure adds a "desc - error" line, and the whole text
            // is shown only if count is above zero.
            string fileIgnoredList = RS.PRINT_UI_CD_FILE_NOT_INCLUDED;
            int count = 0;
            string error = null;

            foreach (MacroFile file in macro.Expanded)
            {
                string type = GetReportTypeString(file.TypeCode);
                string fileName = Path.GetFileName(file.FileName);

                if (file.Format == MacroFileFormat.Pdf)
                {
                    // The title is the file name without extension, e.g. "Summary" for
                    // "C:\t\Summary.pdf".
                    // The same error variable is reused for every file, so it is reset by each
                    // upload call.
                    if (!_presenter.EstData.UploadDocument(file.FileName, Path.GetFileNameWithoutExtension(file.FileName), null, ".pdf", true, string.Empty, file.TypeCode, type, out error))
                    {
                        ++count;
                        fileIgnoredList += string.Format("{0} - {1}\n", file.Desc, error);
                    }
                }
                else
                {
                    if (!TemplateDocumentsView.UploadCustomReport(_presenter.EstData, fileName, file.FileName, out error))
                    {
                        ++count;
                        fileIgnoredList += string.Format("{0} - {1}\n", file.Desc, error);
                    }
                }
            }

            // Closed only after every file has been tried, so one failure does not end the
            // remaining uploads.
            if (needsToClose)
            {
                _presenter.EstData.CloseXSSCache();
            }

            if (count > 0)
            {
                ShowMessage(MessageType.Warning, fileIgnoredList);
            }

            // Raised even when some or all uploads failed.
            if (RefreshXactnet != null)
            {
                RefreshXactnet(null, System.EventArgs.Empty);
            }

            // Uploading never counts viewers, so the macro is cleared at once.
            macro.Clear();
        }

        /// <summary>
        /// Views the custom file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        private static void ViewCustomFile([Core.Sys.NoRes.NotNull] string fileName)
        {
            // A missing file is logged and skipped without changing the viewer count, so it never
            // holds up the macro clear.
            if (!File.Exists(fileName))
            {
                Log.WriteLog("Unable to view nonexistant file '{0}'", fileName);
                return;
            }

            Log.WriteLog("Viewing File {0}", fileName);

            try
            {
                if (DirectoryUtilities.IsSafePathToOpen(fileName))
                {
                    ProcessStartInfo startInfo = new ProcessStartInfo
                    {
                        FileName = fileName,
                        Verb = "open"
                    };

                    var process = Process.Start(startInfo);

                    // Process.Start can return null when no new process is started; such a file is
                    // not counted, so it does not delay the clear.
                    if (process != null)
                    {
                        _processCount++;
                        // Exited is raised only when EnableRaisingEvents is true.
                        process.EnableRaisingEvents = true;
                        process.Exited += ProcessExited;
                    }

                    Log.WriteLog("Opened copy of file '{0}' for viewing", fileName);
                }
            }
            catch (System.Exception ex)
            {
                Log.LogException(ex);
            }
        }

        /// <summary>
        /// Processes the exited.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private static void ProcessExited(object sender, System.EventArgs eventArgs)
        {
            // Handles both external processes and preview forms, so sender may be either type.
            Process process = sender as Process;

            if (process != null)
            {
                process.Exited -= ProcessExited;
            }

            FrmPreview frmPreview = sender as FrmPreview;

            if (frmPreview != null)
            {
                frmPreview.Closed -= ProcessExited;
            }

            // Once the count reaches zero, every viewer is closed and the shared macro's files can
            // be cleared.
            _processCount--;
           
            if (_processCount == 0)
            {
                _currentMacro.Clear();
            }
        }

        /// <summary>
        /// Adds each document to a new expander, choosing the add method in a fixed order: "TAG",
        /// external file, template document, attached document, then stock report. Documents that
        /// fail to add are listed in one warning, and the expander is still returned.
        /// </summary>
        private ReportMacroExpander BuildSelectedMacro(string code, int instance, long xid, bool convertToPdf, bool merge, ReportMacroDocs docs)
        {
            EstData estData = _presenter.EstData;
            ReportMacroExpander ret = new ReportMacroExpander(code, estData, estData.Xm8Tables.Core.ReportTemplate, convertToPdf, merge);

            List<ReportMacroDoc> failureList = new List<ReportMacroDoc>();
            foreach (ReportMacroDoc doc in docs)
            {
                // Null entries are skipped and are not reported as failures.
                if (doc != null)
                {
                    bool success;
                    string desc = Core.Rpt.Data.Report.GetReportDescription(Core.Rpt.Data.Report.GetReportCultureName(), doc.Description);
                    if (doc.ReportName == "TAG")
                    {
                        success = ret.AddTagReport(desc);
                    }
                    else if (doc.IsExternalFile)
                    {
                        success = ret.AddCustomReport(doc.ReportName, desc, doc.ExternalFileBytes, "CD");
                    }
                    else if(doc.ReportName.Contains("Template Document") || doc.Description.Contains("Template Document"))
                    {
                        success = ret.AddTemplateDocument(doc.ReportName, doc.ProfileCode, "TD");
                    }
                    else if(doc.ReportName == "Attached Document")
                    {
                        success = ret.AddAttachedDocument(desc);
                    }
                    else
                    {
                        success = ret.AddStockReport(doc.ReportName, desc);
                    }

                    if (!success)
                    {
                        failureList.Add(doc);
                    }
                }
            }

            if (failureList.Count > 0)
            {
                StringBuilder errorString = new StringBuilder();

                foreach (ReportMacroDoc doc in failureList)
                {
                    errorString.AppendLine(doc.Description);
                }

                this.ShowMessage(MessageType.Warning, RS.PRINT_MACRO_ADDITION_FAILURES(ret.Name, errorString.ToString()),
                    new MessageBoxInfo { Owner = this });
            }

            return ret;
        }

        /// <summary>
        /// Gets the type of the report.
        /// </summary>
        /// <param name="code">The code.</param>
        private static string GetReportTypeString(string code)
        {
            // Unknown codes, including null, give an empty string.
            switch (code)
            {
                case "AR":
                    return "Admin Report";
                case "ER":
                    return "ER";
                case "MR":
                    return "Merged Reports";
                case "CD":
                    return "CD";
                default:
                    return "";
            }
        }

        #endregion
	}
}
