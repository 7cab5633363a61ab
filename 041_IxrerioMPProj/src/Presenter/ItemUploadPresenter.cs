#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Data.SystemDoc;
using Ixrerio.MP.Proj.Model;
using System.Linq;
using Ixrerio.Rpt.ProjAB;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// Presenter for the upload item progress dialog
    /// </summary>
    public class ItemUploadPresenter
        : PresenterDialog<ItemUploadModel>
    {
        #region Fields

        /// <summary>
        /// Kept as float so that PercentComplete divides without integer truncation of the ratio
        /// itself.
        /// </summary>
        private float _numItemsUploaded;

        private float _numItemsToUpload;

        private string _currentItem = "";

        private int _numSuccessful;

        private int _numFailed;

        private string _successfulItemDetails = "";

        private string _failedItemDetails = "";

        private List<string> _imageFilesArray;

        private List<string> _documentFilesArray;

        private List<string> _filesToProcess;

        private string _importSuccess = "";

        public Action TextChanged;

        private bool _cancel;

        private bool _close;

        private bool _hideImportDetails;

        private FlowDocument _attachmentDetails;

        #endregion

        #region Properties

        public string AttachmentDetailsText
        {
            get { return RS.ATTACHMENT_DETAILS; }
        }

        public string ProcessingText
        {
            get { return RS.PROCESSING_COLON; }
        }

        public string SuccessfulText
        {
            get { return RS.SUCCESSFUL; }
        }

        public string FailedText
        {
            get { return RS.FAILED; }
        }

        public string CancelBtnText
        {
            get { return RS.CANCEL; }
        }

        public string LessDetailText
        {
            get { return RS.LESS_DETAIL; }
        }

        public string MoreDetailText
        {
            get { return RS.MORE_DETAIL; }
        }

        public string CancelText
        {
            get { return RS.CANCEL; }
        }

        public string OkText
        {
            get { return RS.GENERIC_OK_BUTTON; }
        }

        public FlowDocument AttachmentDetails
        {
            get { return _attachmentDetails; }
        }

        public EstData ED
        {
            get { return _model.ED; }
        }

        public string ProjectName
        {
            get { return _model.ProjectName; }
        }

        public bool Cancel
        {
            get { return _cancel; }
            set
            {
                _cancel = value;
                if (Cancel)
                {
                    // Forcing uploaded to equal the total makes PercentComplete read 100, so
                    // Complete and OkVisible turn true once cancelled.
                    _numItemsUploaded = _numItemsToUpload;
                    _model.UnlockEstimate();
                }
                OnChange(() => PercentComplete);
                OnChange(() => OkVisible);
            }
        }

        public bool Close
        {
            get
            {
                return _close;
            }
            set
            {
                _close = value;
            }
        }

        public bool Complete
        {
            get { return PercentComplete == 100; }
        }

        public int PercentComplete
        {
            // The cast truncates, e.g. 3 of 7 items gives 42.857 and shows 42; it reaches 100 only
            // when every counted item has been recorded.
            get { return (int) ((_numItemsUploaded/_numItemsToUpload)*100); }
        }

        public string CurrentItem
        {
            get { return _currentItem; }
            set
            {
                _currentItem = value;
                OnChange(() => CurrentItem);
            }
        }

        public bool OkVisible
        {
            get { return PercentComplete == 100; }
        }

        public Visibility ShowLinkVisible
        {
            // The Show and Hide links never both show, and both stay collapsed until the run is
            // complete; details start hidden, so Show appears first.
            get
            {
                if (Complete && _hideImportDetails)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
        }

        public Visibility HideLinkVisible
        {
            get
            {
                if (Complete && !_hideImportDetails)
                {
                    return Visibility.Visible;
                }
                return Visibility.Collapsed;
            }
            set
            {
                // Any value other than Collapsed counts as showing the details.
                if (value == Visibility.Collapsed)
                {
                    _hideImportDetails = true;
                }
                else
                {
                    _hideImportDetails = false;
                }
                OnChange(() => HideLinkVisible);
                OnChange(() => ShowLinkVisible);
            }
        }

        public int Successful
        {
            get { return _numSuccessful; }
        }

        public int Failed
        {
            get { return _numFailed; }
        }

        public string ImportSuccess
        {
            get { return _importSuccess; }
            set
            {
                _importSuccess = value;
                OnChange(() => ImportSuccess);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"> model class </param>
        /// <param name="filesToProcess"> set of file paths in Explorer Folders </param>
        public ItemUploadPresenter([NotNull] ItemUploadModel model, [NotNull] List<string> filesToProcess)
                : base(model)
        {
            _hideImportDetails = true;
            _filesToProcess = filesToProcess;
            // The denominator is at least 1, so an empty file list gives 0 of 1 instead of
            // dividing by zero.
            _numItemsToUpload = _filesToProcess.Count > 0 ? _filesToProcess.Count : 1;

            // The image and document extension lists share no entry, so a file lands in at most
            // one of the two lists.
            _imageFilesArray = _filesToProcess.FindAll(AcceptImageExtension);

            _documentFilesArray = _filesToProcess.FindAll(AcceptExtension);

            _attachmentDetails = new FlowDocument();
            foreach (string file in _filesToProcess)
            {
                // A file matching neither list is reported as failed right away and counts toward
                // progress. With 4 files and 1 unsupported, progress starts at 25.
                if (!_documentFilesArray.Contains(file) && !_imageFilesArray.Contains(file))
                {
                    AddAttachmentDetail(file, RS.UNSUPPORTED_FILE_FORMAT, false);
                }
            }
        }

        #endregion

        #region Methods

        public override void Initialized()
        {
        }

        /// <summary>
        ///     Attach valid with the estimate and saves the estimate
        /// </summary>
        /// <returns> whether the attachment operation is completed </returns>
        public void AttachFiles()
        {
            //open a cache file for all our image processing
            _model.ED.InitXSSCache(true);

            // Both steps must run between the cache open above and the close below. Images are
            // added before documents.
            AddImagesToEstimate();
            AddDocumentsToEstimate();

            // After a cancel the estimate is not saved, even if some items were already added to
            // it in memory.
            if (!Cancel)
            {
                string error;
                bool success = _model.SaveEstimateData(out error);
                if (success)
                {
                    ImportSuccess = RS.ESTIMATE_SAVED_SUCCESSFULLY;
                }
                else
                {
                    ImportSuccess = RS.COULD_NOT_SAVE_ESTIMATE_RECORD;
                }
                if (TextChanged != null)
                {
                    TextChanged();
                }
            }

            //close our file; this deletes it as a temp file.
            _model.ED.CloseXSSCache();
        }

        /// <summary>
        ///     What to do with members when this Presenter is no longer used
        /// </summary>
        public override void CleanUpMemory()
        {
            // cancel file intake & close dialog
            Cancel = true;
            // Cancel is set first so its setter unlocks the estimate and the add loops stop at
            // their next check.
            Close = true;

            base.CleanUpMemory();
        }

        public void ViewClosed()
        {
            // Once the run is complete, closing leaves the flags as they are; before that, it
            // stops the loops and unlocks the estimate.
            if (!Complete)
            {
                Close = true;
                Cancel = true;
            }
        }

        /// <summary>
        ///     Records info about why the file with the given name was or wasn't
        ///     added to the estimate
        /// </summary>
        /// <param name="fileName"> name of file </param>
        /// <param name="reason"> reason for success or failure </param>
        /// <param name="success"> whether or not the file was added to the estimate </param>
        private void AddAttachmentDetail(string fileName, string reason, bool success)
        {
            //add the item's info to the appropriate string
            Attachment attachment = new Attachment(fileName, reason, success);

            if (success)
            {
                _numSuccessful++;
                _successfulItemDetails += attachment + "\n";
            }
            else
            {
                _numFailed++;
                _failedItemDetails += attachment + "\n";
            }

            //progress is only counting items that are to be 
            // added to an estimate
            _numItemsUploaded++;

            // Each recorded item, success or failure, advances progress by one and refreshes every
            // dependent binding.
            CurrentItem = fileName;
            OnChange(() => PercentComplete);
            OnChange(() => OkVisible);
            OnChange(() => HideLinkVisible);
            OnChange(() => ShowLinkVisible);
            OnChange(() => Successful);
            OnChange(() => Failed);

            // After the last item, the status line shows the finished text instead of a file name.
            if (Complete)
            {
                CurrentItem = RS.CLMDOC_BMT_FIN;
            }
        }

        /// <summary>
        ///     Adds the selected image files to the current estimate
        /// </summary>
        private void AddImagesToEstimate()
        {
            string error = null;
            bool isGeneric = false;
            //some filenames are too long to be accepted by the program
            bool fromPhotoReport = false;
            string defTakenBy = _model.ED.GetDefTakenByForImage();
            foreach (string file in _imageFilesArray)
            {
                // Checked before each file, so closing or cancelling the dialog stops intake
                // between files, never in the middle of one.
                if (Cancel || Close)
                {
                    break;
                }
                if (File.Exists(file))
                {
                    CurrentItem = Path.GetFileName(file);
                    string title = Path.GetFileNameWithoutExtension(file);
                    // The title keeps at most the first 20 characters, e.g. a 27-character name is
                    // cut to 20.
                    title = title.Length > 20 ? title.Substring(0, 20) : title;

                    // The ID is read before the image is added below, so it is still the free one.
                    uint myID = (uint)((ProjectDoc)_model.ED).Images.NextAvailID;
                    PhotoObject imgInfo = new PhotoObject(title, "", defTakenBy, (XWDateTime)null, myID, 0)
                    {
                        FileName = file,
                        IsLoadFromFile = true,
                    };

                    //before trying to add this image to the estimate, make sure that it's loadable
                    if (imgInfo.Initialize(file, out error))
                    {
                        var img = new ProjImageDoc
                                  {
                                      ID = ((ProjectDoc)_model.ED).Images.NextAvailID,
                                      DateTaken = imgInfo.Date,
                                      FromPhotoReport = fromPhotoReport,
                                      Type = imgInfo.Title,
                                      TakenBy = _model.ED.GetDefTakenByForImage(),
                                      ExcludeFromReports = false,
                                      IsGeneric = isGeneric
                                  };
                        // The bytes are stored under the image's file name before the image record
                        // joins the list.
                        _model.ED.SetAttachment(((ImageDoc)img).GetImageFile(true), imgInfo.ImageBytes);
                        ((ProjectDoc)_model.ED).Images.Add(img);

                        // On success the error text may be empty; Attachment then prints the file
                        // name alone.
                        AddAttachmentDetail(file, error, true);
                    }
                    else
                    {
                        //something wrong with the image, don't add it
                        AddAttachmentDetail(file, error, false);
                    }
                }
            }
        }

        /// <summary>
        ///     Adds the selected document files to the current estimate
        /// </summary>
        private void AddDocumentsToEstimate()
        {
            int id = 0;
            string reason = null;
            string title = null;
            AttachedDocument attachedDoc = null;
            if (_documentFilesArray != null && _documentFilesArray.Count > 0)
            {
                AttachedDocuments attachedDocs = ((ProjectDoc)_model.ED).AttachedDocs;
                foreach (string file in _documentFilesArray)
                {
                    if (Cancel || Close)
                    {
                        break;
                    }
                    CurrentItem = Path.GetFileName(file);

                    // Add fills in id and reason; the id is used below to look up the new
                    // document.
                    bool addAttached = attachedDocs.Add(file, (string)null, true, out id, out reason);

                    // set the description of the attached doc to match the title of the word doc
                    if (addAttached && SysFile.IsWordFileExt(Path.GetExtension(file)) && WordBusi.GetDocumentTitle(file, out title) && attachedDocs.Get(id, out attachedDoc))
                    {
                        attachedDoc.Title = title;
                    }

                    AddAttachmentDetail(file, reason, addAttached);
                }
            }
        }

        public void UpdateAttachmentDoc()
        {
            _attachmentDetails = new FlowDocument();
            // Failed items are listed before attached ones, and a section is left out when it has
            // no entries.
            if (_failedItemDetails != "")
            {
                _attachmentDetails.Blocks.Add(new Paragraph(new Run(RS.NOT_ATTACHED){FontWeight = FontWeights.Bold}));
                _attachmentDetails.Blocks.Add(new Paragraph(new Run(_failedItemDetails)));
            }
            if (_successfulItemDetails != "")
            {
                _attachmentDetails.Blocks.Add(new Paragraph(new Run(RS.ATTACHED){FontWeight = FontWeights.Bold}));
                _attachmentDetails.Blocks.Add(new Paragraph(new Run(_successfulItemDetails)));
            }
            // The save result always comes last, in bold.
            AttachmentDetails.Blocks.Add(new Paragraph(new Run(ImportSuccess){FontWeight = FontWeights.Bold}));
        }

        /// <summary>
        ///     Returns true if the given file has a supported image extension
        /// </summary>
        /// <param name="fileName"> the name of the file to test </param>
        /// <returns> true if the file has a supported extension </returns>
        internal static bool AcceptImageExtension(string fileName)
        {
            // get the extension of the file given
            string ext = Path.GetExtension(fileName);

            // test against each acceptable extension
            switch (ext.ToLower())
            {
                case ".jpeg":
                case ".jpg":
                case ".png":
                    return true;
            }

            return false;
        }

        /// <summary>
        ///     Returns true if the given file has a supported extension other than
        ///     .jpeg, .jpg, or .png
        /// </summary>
        /// <param name="fileName"> the name of the file to test </param>
        /// <returns> true if the file has a supported extension </returns>
        internal static bool AcceptExtension(string fileName)
        {
            // get the extension of the file given
            string ext = Path.GetExtension(fileName);

            // test against each acceptable extension
            switch (ext.ToLower())
            {
                case ".txt":
                case ".rtf":
                case ".xls":
                case ".xlsx":
                case ".xlsm":
                case ".xlsb":
                case ".xlt":
                case ".xltx":
                case ".xltm":
                case ".doc":
                case ".docm":
                case ".docx":
                case ".dot":
                case ".dotx":
                case ".dotm":
                case ".mht":
                case ".msg":
                case ".wav":
                case ".mp3":
                case ".wma":
                case ".giff":
                case ".gif":
                case ".tif":
                case ".tiff":
                case ".bmp":
                case ".pdf":
                case ".zip":
                    return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Destructor 
        /// </summary>
        ~ItemUploadPresenter()
        {
            // Runs on the finalizer thread. Cleanup happens only when the run did not complete.
            if (!Complete)
            {
                CleanUpMemory();
            }
        } // Destructor
    }
}
