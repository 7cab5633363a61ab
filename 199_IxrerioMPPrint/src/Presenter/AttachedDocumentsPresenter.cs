using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.XactDocs;
using Core.Sys.Windows;
using Core.Sys.ButtonControllers;
using Core.Sys.Zip;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Report;
using Jalterel.Core.Report;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SmartListRows;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Rpt.DataParse;

namespace Ixrerio.MP.Print.Presenter
{
    /// <summary>
    /// The AttachedDocumentsPresenter is the presenter class
    /// for the Attached Documents Tab in the Print Forms UI
    /// </summary>
    public class AttachedDocumentsPresenter : CustomDocumentsTabPresenter<Model.AttachedDocumentsModel>
    {
        #region Fields

        /* The 'Import' button that allows the user to import one or more documents from disk */
        private ButtonController _importButton;

        /* The 'Export' button that allows the user to export one or more documents to disk */
        private ButtonController _exportButton;

        /* The last directory that the user selected with the 'Export' button */
        private string _lastDir;

        #endregion

        #region Events

        /// <summary>
        /// The event that is raised when the user clicks the 'Import'
        /// button and needs to select file(s) to import
        /// </summary>
        public event Action<string, Action<IEnumerable<string>>> ShowOpenFileDialog;

        /// <summary>
        /// The event that is raised when the selected rows on the smart list change
        /// </summary>
        public override event Action<int> SelectedRowsChanged;

        /// <summary>
        /// The event that is raised when a folder is needed for where
        /// to save a document that is being exported
        /// </summary>
        public event Func<string, string> GetSaveFolder;

        /// <summary>
        /// The event that is raised when a document needs to be sent to the printer
        /// </summary>
        public event Action<string> PrintPdf;

        /// <summary>
        /// The event that is raised when a document needs to be generated locally for file CD
        /// </summary>
        public event Func<string, string, EstData, bool> GenerateReport;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the enum representation of the tab
        /// </summary>
        public override CustomDocumentsTab Tab
        {
            get { return CustomDocumentsTab.AttachedDocuments; }
        }

        /// <summary>
        /// Gets or sets the List of Print Form Buttons to show
        /// </summary>
        /// <remarks>Please Note that the PrintButtons value
        /// Export should ALWAYS be included in the Hidden
        /// Buttons properties because that button should
        /// NEVER be shown</remarks>
        public override List<PrintFormPresenter.PrintButtons> HiddenButtons { get; set; }

        /// <summary>
        /// Gets the Header for this Tab
        /// </summary>
        public override object Header
        {
            get { return RS.PRINT_UI_CUSTOM_DOCUMENTS_ATTACHED_DOCUMENTS_CONTENT; }
        }

        /// <summary>
        /// Gets or sets whether or not the screen is busy 
        /// from doing an action, such as loading/refreshing
        /// the smart list
        /// </summary>
        public bool IsBusy
        {
            get { return _model.IsBusy; }
            set
            {
                this._model.IsBusy = value;
                this.OnChange(() => this.IsBusy);
            }
        }

        /// <summary>
        /// Gets or sets the text on the busy indicator
        /// </summary>
        public string BusyContent
        {
            get { return _model.BusyContent; }
            set
            {
                _model.BusyContent = value;
                OnChange(() => BusyContent);
            }
        }

        /// <summary>
        /// Gets the smart list presenter, that handles the presentation 
        /// related to the smart list
        /// </summary>
        public SmartListPresenter SmartListPresenter { get; private set; }

        /// <summary>
        /// Gets the estimate data
        /// </summary>
        public EstData EstData
        {
            get
            {
                return this._model.EstData;
            }
        }

        /// <summary>
        /// Gets the number of rows selected, so long as this presenter 
        /// handles the SelectedRowCountChanged method for an action
        /// </summary>
        public override int SelectedRowCount
        {
            get
            {
                // Returns 0 until the list data and the selection delegate both exist, so
                // listeners can be called before loading finishes.
                return this.SmartListPresenter != null &&
                    this.SmartListPresenter.ListData != null &&
                    this._model.GetSelectedRows != null 
                    ? this._model.GetSelectedRows().Count : 0;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The standard constructor which also takes the model for this new presenter as a parameter
        /// </summary>
        /// <param name="model">The model of the Attached Documents Tab presentation</param> 
        public AttachedDocumentsPresenter(Model.AttachedDocumentsModel model)
            : base(model)
        {
            // The selection handler is attached before the buttons are set up, and DetachEvents
            // removes it. Both handlers attached here must be detached together.
            this.SmartListPresenter = new SmartListPresenter(this._model, false);
            this.SmartListPresenter.SelectionChanged += this.SmartListPresenterSelectionChanged;
            this.SetUpSmartListButtons();
            this.SetUpSmartListOptions();
            this.SetUpSmartListColumns();
            this.SetUpSmartListVisiblePieces();
            this.SetUpPrintFormButtons();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the filenames of the selected document rows on the smart list
        /// </summary>
        /// <param name="fileName">The selected filename(s)</param>
        /// <returns>Whether or not rows are selected</returns>
        public override bool GetSelectedFileNames(out string[] fileName)
        {
            // With no selection delegate, the result is an empty array and false rather than null.
            if (this._model.GetSelectedRows == null)
            {
                fileName = new string[0];

                return false;
            }

            fileName = this._model.GetSelectedRows()
                .Cast<AttachedDocumentRow>()
                .Select(row => row.FileName)
                .ToArray();

            // The result is true only when at least one row is selected.
            return fileName.Any();
        }

        /// <summary>
        /// The method that is run when the Attached Documents
        /// Tab has been selected and needs to be initialized.
        /// </summary>
        public override void Initialized()
        {
            this.IsBusy = true;
            this.BusyContent = Core.Data.Res.RS.LOADING_ELLIPSIS;

            // The busy indicator stays up until the model reports that loading is complete.
            this._model.LoadData(() => this.IsBusy = false);
        }

        /// <summary>
        /// The method that is run when the Attached Documents
        /// Tab needs to be refreshed. This will cause the
        /// smart list to be refreshed.
        /// </summary>
        public override void Refresh()
        {
            this._model.Refresh();
        }

        /// <summary>
        /// The method that will setup the 'System' button list,
        /// which in this tab is an empty list.
        /// </summary>
        /// <param name="buttonList">The list that will show the buttons
        ///     which were shown in the print forms UI before this tab 
        ///     was selected</param>
        public override void SetUpButtonList(ButtonListModel buttonList)
        {
            // This tab adds no system buttons; only a null list is rejected.
            if (buttonList == null)
            {
                throw new ArgumentNullException("buttonList");
            }
        }

        /// <summary>
        /// The method that runs the print, or other functionality, of a report
        /// when the corresponding button has been pressed.
        /// </summary>
        /// <param name="format">The format to print</param>
        public override void OnPrint(PrintFormat format)
        {
            // The busy flag stops a second print from starting while one is in progress. Every
            // exit path after this point has to clear it again.
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            if (this._model.GetSelectedRows == null)
            {
                IsBusy = false;
                return;
            }
            foreach (int id in this._model.GetSelectedRows()
                .Cast<AttachedDocumentRow>()
                .Select(row => row.ID))
            {
                IAttachedDocument doc;
                if (!this.GetDocUsingID(id, true, out doc)) continue;

                // The document ID is put in front of the name so that two attachments with the
                // same file name get different temp files. For example, ID 12 with "photo.pdf"
                // becomes "12-photo.pdf" in the temp folder.
                string filename = Path.Combine(Core.Data.Paths.TempPath, (id + "-") + doc.Filename);

                if (!this.SaveDocToFile(doc, filename, true)) continue;

                // Only PDFs in Print format go to the PrintPdf handler. Everything else, and PDFs
                // in other formats, opens in the associated external application using the verb
                // for the format.
                if (this.IsDocPdf(filename) && format == PrintFormat.Print)
                {
                    // Let the code behind in mp.exe print it
                    if (this.PrintPdf != null)
                    {
                        this.PrintPdf(filename);
                    }
                }
                else
                {
                    string errorString = null;

                    // If not a pdf then try to view it with an external application
                    if (!App.LaunchAppForFile(filename, this.GetVerb(format), out errorString))
                    {
                        this.ShowMessageBox(MessageType.Error, errorString);
                    }
                }
            }

            IsBusy = false;
        }

        internal Result<MailParams> MakeMailParams(string rptName, EstData estData)
        {
            if (_model.GetSelectedRows == null)
            {
                return Result<MailParams>.Fail("No attached documents selected.");
            }

            bool reportNotNeeded = string.IsNullOrEmpty(rptName);

            var attachedRows = this._model.GetSelectedRows().OfType<AttachedDocumentRow>().ToList();
            var attachedFiles = attachedRows.Count;
            // The array has one slot per selected attached row, plus one trailing slot for the
            // generated report when a report name is given. For example, 3 rows and a report name
            // give 4 slots, and the report goes at index 3.
            var length = attachedFiles + (reportNotNeeded ? 0 : 1);
            var attachments = new string[length];

            this.AddSelectedAttachedFiles(attachedRows, ref attachments);

            if (!reportNotNeeded)
            {
                var attach = new ReportDocExt(
                    estData.Xm8Tables.Core.ReportTemplate.GetReportDoc(rptName));

                var title = attach.Doc.ReportName;
                attach.Doc.GetNameAndDesc(out _, out MultiLangString reportDesc);
                var tempFile = reportDesc?.ToString();

                if (string.IsNullOrEmpty(tempFile))
                {
                    tempFile = title;
                }
                else
                {
                    var cult = estData.Xm8State.Translator.Culture;
                    // When the report has a description, it is a multi-language string resolved in
                    // the estimate's translator culture; if it is empty, the report name is used
                    // for the temp file name instead.
                    tempFile = Report.GetReportDescription(cult, new MultiLangString(tempFile).GetString(cult));
                }

                string ext, desc;
                PrintLib.GetFormatInformation(PrintFormat.PDF, out desc, out ext);

                // The extension comes from the PDF print format, and the whole name is made
                // legal before it is combined with the temp folder path.
                var fi = Path.Combine(Paths.TempPath, SysFile.MakeFileNameLegal(tempFile + ext));

                // The report fills only the last slot, which is reserved when a report name is
                // given. If no handler is attached or it returns false, the report file is not
                // attached.
                if (this.GenerateReport != null && this.GenerateReport(title, fi, estData))
                {
                    attachments[length - 1] = fi;
                }
            }

            var settings = estData.Xm8State.SystemSettings;
            // An empty default title falls back to the project code after the "Jalterel: "
            // prefix.
            var subject = settings.EmailDefaultTitle.Length == 0
                ? string.Format("Jalterel: {0}", estData.EstimateDoc.Info.ProjCode)
                : settings.EmailDefaultTitle;

            var result = new MailParams
            {
                Attachments = attachments,
                Subject = subject,
                EmailText = settings.EmailDefaultText,
                UseOutlook = !settings.NoEmailSignature
            };

            // The insured client's address is used as the only recipient only when the setting
            // asks for it; otherwise the To list is left unset.
            if (settings.UseInsuredEmail)
            {
                result.ToAddresses = new[] { estData.EstimateDoc.Contacts.Client.ContactMethods.Email.Address };
            }

            return Result<MailParams>.OK(result);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets up the buttons for the smart list, adding the 
        /// 'Import' and 'Export' buttons
        /// </summary>
        private void SetUpSmartListButtons()
        {
            this.SmartListPresenter.DeleteButtonClick += this.SmartListPresenterDeleteButtonClick;

            this._model.RemoveButtons(new[]
            {
                this.SmartListPresenter.OkButton,
                this.SmartListPresenter.OpenButton,
                this.SmartListPresenter.AddButton,
                this.SmartListPresenter.ViewButton,
                this.SmartListPresenter.CancelButton,
                this.SmartListPresenter.EditButton,
            });

            // For read-only estimates, Import is never added and Delete is removed. Export is
            // still available, because it only reads documents.
            if (!this._model.EstData.IsReadOnlyStatus())
            {
                this._importButton = new ButtonController(true, Core.Data.Res.RS.IMPORT, this.SmartListPresenterImportButtonClick, "_btnCntrlAttachImport");
                // Import is inserted next to the Delete button. When Delete has been removed,
                // Export is anchored to that same Delete reference.
                this._model.InsertButton(this._importButton, this.SmartListPresenter.DeleteButton, true);
            }
            else
            {
                this._model.RemoveButtons(new[]
                {
                    this.SmartListPresenter.DeleteButton
                });
            }
            
            this._exportButton = new ButtonController(true, Core.Data.Res.RS.EXPORT, this.SmartListPresenterExportButtonClick, "_btnCntrlAttachExport");
            this._model.InsertButton(this._exportButton, this.SmartListPresenter.DeleteButton, true);
        }

        /// <summary>
        /// Detaches the button listeners.
        /// </summary>
        public override void DetachEvents()
        {
            this.SmartListPresenter.DeleteButtonClick -= 
                this.SmartListPresenterDeleteButtonClick;

            this.SmartListPresenter.SelectionChanged -=
                this.SmartListPresenterSelectionChanged;
        }

        /// <summary>
        /// Sets up the options for the smart list, making it
        /// so that the grid can't have cut, copy, paste, or
        /// duplicate performed.
        /// </summary>
        private void SetUpSmartListOptions()
        {
            this._model.RemoveCutCopyPasteDuplicate();
        }

        /// <summary>
        /// Sets up the columns, sorting options, and width of the columns
        /// for the smart list
        /// </summary>
        private void SetUpSmartListColumns()
        {
            // File column

            var fileColumn = new SmartListColumn("FileName", RS.PRINT_UI_CD_FILE, typeof(string))
            {
                FillWidthProportion = 1,
                SortState = SmartListColumn.SortingState.Ascending,
            };

            this.SmartListPresenter.ColumnsList.Add(fileColumn);

            // Filesize column

            var filesizeColumn = new SmartListColumn("FileSizeFormatted", RS.ATTACHED_DOC_FILE_SIZE, typeof(string))
            {
                AutoWidth = true,
                SortMemberPath = "FileSize",
                TextAlignment = TextAlignment.Right,
            };

            this.SmartListPresenter.ColumnsList.Add(filesizeColumn);
        }

        /// <summary>
        /// Sets up visible pieces for the smart list,
        /// including the buttons panel and row number
        /// </summary>
        private void SetUpSmartListVisiblePieces()
        {
            this.SmartListPresenter.ShowButtonsPanel = true;
            this.SmartListPresenter.ShowGroupPanel = false;
            this.SmartListPresenter.ShowSearchPanel = false;
            this.SmartListPresenter.ShowRowIndicator = true;
        }

        /// <summary>
        /// Sets up hidden print form buttons for currently unsupported features.
        /// </summary>
        private void SetUpPrintFormButtons()
        {
            // Export, ExportList and Upload are always hidden on this tab. The HiddenButtons
            // remarks require Export to stay in this list.
            HiddenButtons = new List<PrintFormPresenter.PrintButtons>
            {
                PrintFormPresenter.PrintButtons.Export,
                PrintFormPresenter.PrintButtons.ExportList,
                PrintFormPresenter.PrintButtons.Upload
            };

            // These two profile codes hide the single Email button and keep EmailList. Every other
            // profile hides EmailList instead.
            if (this.EstData.Xm8State.ProfileCode == "6F" || this.EstData.Xm8State.ProfileCode == "9O")
            {
                this.HiddenButtons.Add(PrintFormPresenter.PrintButtons.Email);
            }
            else
            {
                this.HiddenButtons.Add(PrintFormPresenter.PrintButtons.EmailList);
            }
        }

        /// <summary>
        /// Do things when the selected rows in the smart list change
        /// </summary>
        /// <param name="sender">Who sent this</param>
        /// <param name="e">More information</param>
        private void SmartListPresenterSelectionChanged(object sender, EventArgs e)
        {
            // This assumes GetSelectedRows has been set by the time selection changes; unlike the
            // other handlers, it does not check for null here.
            var rows = this._model.GetSelectedRows().Cast<AttachedDocumentRow>();
            
            // Delete is turned off as soon as any selected row is memorialized and not archived.
            // With no rows selected, Any is false, so Delete stays enabled.
            this.SmartListPresenter.DeleteButton.IsEnabled = !rows.Any(row =>
                // cannot delete memorialized documents that are not archived
                row.MemorializedType != MemorializedTypeEnum.NONE && !row.Archived);

            if (this.SelectedRowsChanged != null)
            {
                // Let the people who want it know that the
                // selected row count has changed
                this.SelectedRowsChanged(this.SelectedRowCount);
            }
        }

        /// <summary>
        /// The event handler that is raised when the user 
        /// clicks on the smart list 'Export' button
        /// </summary>
        private void SmartListPresenterExportButtonClick()
        {
            if (this.GetSaveFolder == null)
            {
                return;
            }

            var rows = this._model.GetSelectedRows();
            if (rows == null)
            {
                return;
            }

            // The folder chosen here is remembered and passed back as the starting folder on the
            // next export.
            this._lastDir = this.GetSaveFolder(this._lastDir);

            this.IsBusy = true;
            this.BusyContent = RS.EXPORTING_DATA;

            foreach (AttachedDocumentRow row in rows.Cast<AttachedDocumentRow>())
            {
                IAttachedDocument doc;
                if (!this.GetDocUsingID(row.ID, true, out doc)) continue;

                // Exports are not temp saves, so an existing file is only replaced if the user
                // confirms the overwrite for that file.
                this.SaveDocToFile(doc, Path.Combine(this._lastDir, doc.Filename), false);
            }

            this.IsBusy = false;
        }

        /// <summary>
        /// The event handler that is raised when the user 
        /// clicks on the smart list 'Import' button
        /// </summary>
        private void SmartListPresenterImportButtonClick()
        {
            SysAction.RunAction(this.ShowOpenFileDialog,
                RS.PRINT_UI_CD_ALL_FILE_FILTER, ImportSelectedFiles);
        }

        /// <summary>
        /// Gets the file's bytes
        /// </summary>
        /// <param name="file">The file to read</param>
        /// <param name="fileBytes">The bytes of the file</param>
        /// <param name="reason">The reason why attaching the file failed, if the read failed</param>
        /// <returns>Whether or not reading the file was successful</returns>
        private bool GetFileBytes(string file, out byte[] fileBytes, out string reason)
        {
            // Both outputs are set before the read, so callers always get defined values. Any read
            // exception becomes the generic "can't be imported" reason.
            reason = null;
            fileBytes = null;
            try
            {
                fileBytes = SysFile.ReadAllBytes(file);
            }
            catch (Exception)
            {
                reason = RS.FILE_CANT_BE_IMPORTED;
                return false;
            }

            return true;
        }

        private void SetAttachment(string filename, byte[] file)
        {
            // The attachment cache is created on first use, so SetAttachment always has a cache to
            // write into.
            if (_model.EstData.AttachmentCache == null)
                _model.EstData.InitXSSCache(false);

            _model.EstData.SetAttachment(filename, file);
        }

        /// <summary>
        /// The Smart List Delete event handler, which gets the selected documents from
        /// the smart list and deletes them using the model
        /// </summary>
        /// <param name="sender">Who sent this</param>
        /// <param name="e">More information</param>
        private void SmartListPresenterDeleteButtonClick(object sender, EventArgs e)
        {
            var rows = this._model.GetSelectedRows();
            if (rows == null)
            {
                return;
            }

            this.IsBusy = true;
            this.BusyContent = RS.DELETING_DOCUMENTS;

            // Documents are deleted by file name, not by ID. Busy is cleared in the model's
            // completion callback.
            this._model.DeleteDocuments(rows
                .Cast<AttachedDocumentRow>()
                .Select(row => row.FileName)
                .ToList(),
                () => this.IsBusy = false);
        }

        /// <summary>
        /// Gets the document from the estimate data, our ProjectDoc, and sets it to
        /// the given out, and returns whether or not the document could be found and loaded.
        /// </summary>
        /// <param name="id">The id of the document</param>
        /// <param name="showErrorMsg">Whether or not to show an error message</param>
        /// <param name="doc">The doc to get, which is given back through an out</param>
        /// <returns>True or false depending on whether or not the document was gotten</returns>
        private bool GetDocUsingID(int id, bool showErrorMsg, out IAttachedDocument doc)
        {
            doc = this.EstData.EstimateDoc.AttachedDocs.GetById(id);
            // A document counts as found only if it exists in the estimate and it also resolves to
            // a non-empty existing attachment file for this project, using the extension taken
            // from its file name.
            if (doc != null && !string.IsNullOrEmpty(doc.GetExistingAttachmentFile(new CreateAttachmentOptions(this.EstData.EstimateDoc.Info.ProjectGUID)
            {
                Extension = GetExtension(doc.Filename)
            })))
            {
                return true;
            }

            if (showErrorMsg)
            {
                this.ShowMessageBox(MessageType.Warning, RS.PRINT_UI_UD_ATT_NO_FOUND);
            }

            return false;
        }

        /// <summary>
        /// Saves the given document to the given file, and returns whether or not
        /// the saving was successful.
        /// </summary>
        /// <param name="doc">The document to save to file</param>
        /// <param name="filename">The filename of the saved document</param>
        /// <param name="usingTempDir">Whether or not the document is being saved in the temporary directory</param>
        /// <returns>True or false depending on whether or not the saving was successful</returns>
        private bool SaveDocToFile(IAttachedDocument doc, string filename, bool usingTempDir)
        {
            // Temp saves are refused unless the target path is inside the temp folder.
            if (usingTempDir && !DirectoryUtilities.IsSafeDirectory(filename, Paths.TempPath))
            {
                return false;
            }

            // If the file already exists, then confirm the user wants to overwrite it
            if (File.Exists(filename))
            {
                bool answer = false;

                // Let them overwrite each file by file, instead of all of them upfront
                MessageBoxInfo info = new MessageBoxInfo
                {
                    ClosedEvent = (r, m) => answer = r == Core.Sys.Windows.Result.Yes
                };

                this.ShowMessageBox(MessageType.YesNo,
                    RS.FILE_NAME_ALREADY_EXIST_OVERWRITE(filename), info);

                // If using temp directory then still delete the file if the file wasn't created there, 
                // otherwise, it could be something remaining from an improper shutdown, and if we try
                // to save to it without confirming the user wants to overwrite it, then we can't guarantee
                // the current file is the same as the one the user wants, if we say it is, on a next attempt
                if (usingTempDir || answer)
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch
                    {
                        this.ShowMessageBox(MessageType.Warning, RS.DATA_TRANS_ITEM_IN_USE(filename));
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            
            using (new WaitIndicator())
            {
                // Don't do anything in the event there is no attachment, just show message
                try
                {
                    // The bytes come from the same existing attachment file that GetDocUsingID
                    // checked, so the extension passed here must match the one used there. Any
                    // failure, including a missing attachment, is reported as "not found".
                    File.WriteAllBytes(filename, this.EstData.GetAttachmentSync(
                        doc.GetExistingAttachmentFile(new CreateAttachmentOptions(this.EstData.EstimateDoc.Info.ProjectGUID)
                        {
                            Extension = GetExtension(doc.Filename)
                        })));
                }
                catch
                {
                    this.ShowMessageBox(MessageType.Error, RS.PRINT_UI_UD_ATT_NO_FOUND);
                    return false;
                }

                // If the saved file is a zip holding a CUSTOM.IXRERIO file,
                // replace the saved file with that inner file
                var xactzip = new XactZip();
                string error;
                // Files that don't load as a zip are left as written. A zip without CUSTOM.IXRERIO, or
                // one where that entry reads as null, is also kept as the zip.
                if (xactzip.Load(filename, out error))
                {
                    if (xactzip.ContainsFile("CUSTOM.IXRERIO"))
                    {
                        var buff = xactzip.ReadFile("CUSTOM.IXRERIO");
                        if (buff != null)
                        {
                            if (File.Exists(filename))
                            {
                                try
                                {
                                    File.Delete(filename);
                                }
                                catch
                                {
                                    this.ShowMessageBox(MessageType.Warning, RS.DATA_TRANS_ITEM_IN_USE(filename));
                                    return false;
                                }
                            }

                            // The saved file keeps its original name but now holds only the inner
                            // CUSTOM.IXRERIO bytes.
                            File.WriteAllBytes(filename, buff);
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Adds the selected attached files to the attaches
        /// </summary>
        /// <param name="rows">The rows to add</param>
        /// <param name="attaches">The attaches to add to</param>
        private void AddSelectedAttachedFiles(List<AttachedDocumentRow> rows, ref string[] attaches)
        {
            var length = rows.Count;

            for (var i = 0; i < length; i++)
            {
                var id = rows[i].ID;
                IAttachedDocument doc;
                if (!this.GetDocUsingID(id, true, out doc)) continue;

                // The temp name uses the same ID prefix as printing, "id-filename", so different
                // attachments with the same name don't overwrite each other's temp copies.
                var filename = Path.Combine(Paths.TempPath,
                    string.Format("{0}-{1}", id, doc.Filename));

                // A file is attached only when the save succeeded and the file is really on disk
                // afterwards.
                if (!(this.SaveDocToFile(doc, filename, true) &&
                          !string.IsNullOrEmpty(filename) &&
                          File.Exists(filename)))
                {
                    continue;
                }

                // The index matches the row's position in the selection, so each file keeps the
                // slot of its row and never takes the slot reserved for the report.
                attaches[i] = filename;
            }
        }

        /// <summary>
        /// Gets the extension from the given filename
        /// </summary>
        /// <param name="filename">The filename with possible extension</param>
        /// <returns>The extension, or an empty string if there is no extension</returns>
        private string GetExtension(string filename)
        {
            // The extension is returned without its dot, in the form CreateAttachmentOptions
            // expects.
            return Util.GetExtensionWithoutDot(filename);
        }

        #endregion

        #region Button Handlers

        private void ImportSelectedFiles(IEnumerable<string> files)
        {
            if (files == null) return;

            this.IsBusy = true;
            this.BusyContent = RS.UPLOADING_DOCUMENTS;
            // Create a collection of attached docs to be imported
            // into the estimate.
            var newDocs = new AttachedDocuments();

            // Null entries from the dialog are skipped; a file that fails the type check, cannot
            // be read or is refused by Add only shows a message, and the loop goes on with the
            // next file.
            foreach (var file in files.Where(file => file != null))
            {
                // Get the extension
                var options = new CreateAttachmentOptions(this.EstData.EstimateDoc.Info.ProjectGUID)
                {
                    Extension = GetExtension(file)
                };

                if (!FileFilterUtils.ValidateFileType(new FileInfo(file),
                    FileFilterUtils.ParseFileTypesFromFileDialogFilter(RS.PRINT_UI_CD_ALL_FILE_FILTER)))
                {
                    this.ShowMessageBox(MessageType.Error, RS.UNSUPPORTED_FILE_FORMAT);
                    continue;
                }

                byte[] bytes;
                string reason;

                // Read the file; if that fails, tell the user why
                if (this.GetFileBytes(file, out bytes, out reason))
                {
                    int id = 0;

                    // Add stores the bytes through SetAttachment, returns the new document's ID
                    // through id, and on failure puts the reason in reason.
                    var wasAdded = newDocs.Add(
                        bytes,
                        Path.GetFileName(file), out id, out reason,
                        this.SetAttachment, options);

                    if (wasAdded)
                    {
                        // The method above does NOT set the title. Set the title.
                        var doc = newDocs.GetById(id);
                        string docTitle = null;
                        // The title is set only when a title can be read from the source file and
                        // the new document can be found by its ID; otherwise the title is left
                        // unset.
                        if (AttachmentHelper.GetDocumentTitle(file, out docTitle) && doc != null)
                            doc.Title = docTitle;
                    }
                    else
                    {
                        this.ShowMessageBox(MessageType.Warning, reason);
                    }
                }
                else
                {
                    this.ShowMessageBox(MessageType.Warning, reason);
                }
            }

            // Import the new documents into the estimate data in
            // the presentation model.
            this._model.UploadDocuments(newDocs, () => this.IsBusy = false);
        }

        #endregion
    }
}
