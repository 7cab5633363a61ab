/*
 * Backs an image attachment pad for a transfer item: it loads image files from disk, fills the
 * name, date and taken-by fields, and writes edited values back into the item's ItemImageDoc.
 * SetPadData copies the item's values into the fields and takes a copy of the doc as the baseline
 * for IsChanged. FileClicked reads files through GetImages and hands them to LoadImages, which
 * stores a single image in the item or passes several to AddMultipleImages. OkClicked validates
 * the date, requires an image, then runs SaveData and reports through AcceptItem. Most field
 * setters raise PropertyChanged with the property's name.
 */
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.Res;
using System.IO;
using System;
using Ixrerio.Data;

namespace Ixrerio.MP.EWD.Model
{
    //	ModelClass
    public class LinImagePadModel: IModel, IAttachPadModel
    {
        #region Delegates and Events
        /// <summary>
        /// Called by OnChange with the changed property's name, such as "SelectedDate"; nothing is
        /// raised while it is null.
        /// </summary>
        internal delegate void OnPropertyChangedDelegate(string propertyName);

        internal OnPropertyChangedDelegate PropertyChanged { get; set; }

        public Action CancelItem { get; set; }

        public Action<bool, TransferItemDoc> AcceptItem { get; set; }

        /// <summary>
        /// Every call site checks this for null first, so a pad without a handler just skips its
        /// warnings.
        /// </summary>
        public Action<string> ShowWarningMessage;

        public delegate void AddMultipleImagesDelegate(byte[][] images);
        /// <summary>
        /// Receives every image read when more than one file was picked; single images stay in this
        /// pad instead.
        /// </summary>
        public AddMultipleImagesDelegate AddMultipleImages;

        public delegate bool ValidateDateDelegate(string dateDesc, out string errorMessage);
        /// <summary>
        /// Returns false and fills errorMessage when the date is rejected; only the label
        /// RS.DATE_TAKEN is passed, not the date value.
        /// </summary>
        public ValidateDateDelegate ValidateDate;

        public Action<FullImageModel> ShowFullImage;
        public delegate XWDateTime GetDefaultDateDelegate(FileStream file);
        /// <summary>
        /// Called only for single-file picks, with the stream after ReadFully has consumed it; a
        /// null result falls back to XWDateTime.MinValue.
        /// </summary>
        public GetDefaultDateDelegate GetDefaultDate;

        #endregion

        #region Fields

        TransferItemDoc _trItem;
        EstData _estData;
        string _profileCode;
        bool _isModal;
        /// <summary>
        /// Day last seen by CheckDateChanged; SetPadData seeds it so saving an untouched date skips
        /// validation.
        /// </summary>
        DateTime _lastDate;
        /// <summary>
        /// Copy taken in SetPadData; IsChanged reads it, so SetPadData must run before IsChanged is
        /// queried.
        /// </summary>
        ItemImageDoc _initialDoc;
        #endregion

        public LinImagePadModel(TransferItemDoc trItem, EstData estData, string profileCode, bool isModal)
        {
            _trItem = trItem;
            _estData = estData;
            _profileCode = profileCode;
            _isModal = isModal;

            OkButtonEnabled = true;
            CancelButtonVisible = true;
            ParentHandleSet = false;

            // The description editor is built from _estData.Xm8State, so estData must not be null.
            ImageDescriptionModel = new RtfEditorModel(_estData.Xm8State);
            ImageDescriptionPresenter = new RtfEditorPresenter(ImageDescriptionModel);
        }

        #region Utility Methods
        /// <summary>
        /// Copies the stream into memory in 16 KB chunks until Read returns 0, leaving the stream
        /// positioned at its end.
        /// </summary>
        private static byte[] ReadFully(Stream input)
        {
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Reads each file into one byte array; files that fail to open or read are gathered into a
        /// single warning. Returns true when at least one file was read. Example: three names with
        /// one unreadable gives two arrays, a warning naming that file, and true. An empty list
        /// gives null images and false. The date and name are set only when the list holds exactly
        /// one name.
        /// </summary>
        private bool GetImages(out List<byte[]> images, out XWDateTime dateTaken, out string singleFileName, List<string> filenames)
        {
            dateTaken = null;
            singleFileName = null;
            if (filenames.Count > 0)
            {
                images = new List<byte[]>(filenames.Count);
                string errorMsg = "";
                foreach (string filename in filenames)
                {
                    try
                    {
                        var file = new FileStream(filename, FileMode.Open, FileAccess.Read);
                        images.Add(ReadFully(file));
                        // This tests the requested list, not the number read successfully.
                        if (filenames.Count == 1)
                        {
                            if (null != GetDefaultDate) dateTaken = GetDefaultDate(file);
                            if (dateTaken == null) dateTaken = XWDateTime.MinValue;
                            singleFileName = Path.GetFileNameWithoutExtension(filename);
                        }
                    }
                    catch
                    {
                        // Any exception while opening or reading puts that file name on its own
                        // line in the warning.
                        errorMsg += "\n" + filename;
                    }
                }
                if (errorMsg.Length > 0)
                {
                    var name = RS.EWD2_ONLY_JPEGS_ALLOWED + "  " + RS.EWD2_NOT_JPEGS(errorMsg);
                    if (null != ShowWarningMessage) ShowWarningMessage(name);
                }
                return images.Count > 0;
            }
            images = null;
            return false;
        }

        /// <summary>
        /// Returns true and remembers the new day when it differs from _lastDate, so a second call
        /// with the same day returns false.
        /// </summary>
        private bool CheckDateChanged(DateTime newDate)
        {
            if (newDate != _lastDate)
            {
                _lastDate = newDate;
                return true;
            }
            return false;
        }
        #endregion

        #region IModel Members
        /// <summary>
        /// ImageNameText, DateText, PlainText and TakenByText must be non-null here, since Length
        /// is read on each.
        /// </summary>
        private bool AllFieldsEmpty()
        {
            return ImageNameText.Length == 0 && DateText.Length == 0 && PlainText.Length == 0
                   && _trItem.ItemImage.Image == null && TakenByText.Length == 0;
        }

        [NotNull]
        public string PlainText { get; set; }


        private void SafeWarningMessageCall(string warning)
        {
            if (ShowWarningMessage != null)
                ShowWarningMessage(warning);
        }

        #endregion

        #region Xaml Bound Properties and Subroutines
        private void OnChange(string prop)
        {
            if (PropertyChanged != null)
                PropertyChanged(prop);
        }



        public RtfEditorModel ImageDescriptionModel { get; private set; }

        public RtfEditorPresenter ImageDescriptionPresenter { get; private set; }

        string _rtfContent;
        /// <summary>
        /// Description text of the image; SaveData copies it into the doc only when it differs from
        /// Desc.
        /// </summary>
        internal string RtfContent
        {
            get { return _rtfContent; }
            set
            {
                _rtfContent = value;
                OnChange("RtfContent");
            }
        }

        /// <summary>
        /// Writes the fields into the item's own ItemImageDoc when the item is an Image, otherwise
        /// into a new doc that then replaces _trItem.ItemImage. The date is written only when it
        /// changed since the last check, ValidateDate is set and it accepts; a rejected date resets
        /// the field to the stored DateTaken.
        /// </summary>
        void SaveData()
        {
            var imageDoc = new ItemImageDoc();

            if (_trItem.Type == Jalterel.Core.Project.TransferItemType.Image)
                imageDoc = _trItem.ItemImage;

            imageDoc.Type = ImageNameText;
            imageDoc.TakenBy = TakenByText;
            // The null test short-circuits, so CheckDateChanged, which also updates _lastDate,
            // runs only for a picked date. Example: _lastDate day A and SelectedDate day B returns
            // true and stores B; saving again with B skips.
            if (null != SelectedDate && CheckDateChanged(SelectedDate.Date))
            {
                if (ValidateDate != null)
                {
                    string errMsg;
                    if (!ValidateDate(RS.DATE_TAKEN, out errMsg))
                    {
                        SafeWarningMessageCall(errMsg);
                        SelectedDate = imageDoc.DateTaken;
                    }
                    else
                        imageDoc.DateTaken = SelectedDate;
                }
            }
            if (RtfContent != imageDoc.Desc)
                imageDoc.Desc = RtfContent;

            _trItem.ItemImage = imageDoc;

        }

        /// <summary>
        /// Loads the fields from trItem; a DateTaken with zero ticks shows as no date. The image
        /// buttons are turned on only when an image exists and are otherwise left as they were.
        /// </summary>
        public void SetPadData(TransferItemDoc trItem)
        {
            _trItem = trItem;

            ItemImageDoc imageDoc = _trItem.ItemImage;

            ImageNameText = imageDoc.Type;

            if (imageDoc.DateTaken.Ticks > 0)
            {
                SelectedDate = imageDoc.DateTaken;
                // Only the day part is stored, matching the SelectedDate.Date value SaveData
                // passes to CheckDateChanged.
                _lastDate = SelectedDate.Date.Date;
            }
            else
                SelectedDate = null;

            RtfContent = imageDoc.Desc;
            TakenByText = imageDoc.TakenBy;

            _initialDoc = new ItemImageDoc(imageDoc);

            if (imageDoc.Image != null)
            {
                // Setting CurrentImageBytes also writes the bytes back into
                // _trItem.ItemImage.Image.
                CurrentImageBytes = imageDoc.Image;
                FullImageBtnVisible = true;
                RotateBtnVisible = true;
            }
        }

        /// <summary>
        /// Callbacks are cleared before saving so the host's handlers are not reached afterwards;
        /// ShowWarningMessage is left in place.
        /// </summary>
        public void FlushData()
        {
            AddMultipleImages = null;
            ValidateDate = null;
            CancelItem = null;
            AcceptItem = null;

            SaveData();
        }

        public bool IsChanged
        {
            get
            {
                // A stored MinValue counts as no date, matching SetPadData, which shows such dates
                // as null. The image bytes are not part of this comparison.
                var date = _initialDoc.DateTaken == XWDateTime.MinValue ? null : _initialDoc.DateTaken;
                return ImageNameText != _initialDoc.Type
                       || SelectedDate != date
                       || RtfContent != _initialDoc.Desc
                       || TakenByText != _initialDoc.TakenBy;
            }
        }

        public void CancelClicked()
        {
            if (null != CancelItem)
                CancelItem();
        }

        /// <summary>
        /// The picked date goes into the item before validation, so the item keeps it even when
        /// validation fails and the method returns.
        /// </summary>
        public void OkClicked()
        {
            _trItem.ItemImage.DateTaken = SelectedDate;

            string errorMessage;
            if (ValidateDate != null && !ValidateDate(RS.DATE_TAKEN, out errorMessage))
            {
                SafeWarningMessageCall(errorMessage);
                return;
            }

            // Without an image nothing is saved or accepted, and the usage count is raised only on
            // the accepted path.
            if(_trItem.ItemImage.Image != null)
            {
                SaveData();
                if (null != AcceptItem)
                    AcceptItem(false, _trItem);
                UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.LinAttachmentImg, _profileCode);
            }
            else
            {
                if (null != ShowWarningMessage) ShowWarningMessage(RS.LIN_PAD_IMAGE_WARNING);
            }
        }

        public void SetFieldStates()
        {
            OkButtonEnabled = !AllFieldsEmpty();
        }

        /// <summary>
        /// Swaps the item without reloading any field; SetPadData is what copies values in.
        /// </summary>
        public void RefreshTrItem(TransferItemDoc trItem)
        {
            _trItem = trItem;
        }

        public void FileClicked(List<string> fileNames)
        {
            List<byte[]> images;
            XWDateTime dateTaken;
            string singleFileName;
            if (GetImages(out images, out dateTaken, out singleFileName, fileNames))
            {
                LoadImages(images, dateTaken, singleFileName);
            }
        }

        /// <summary>
        /// One image is stored in the item; its buttons are hidden and shown again only if the item
        /// is an Image holding bytes. Empty taken-by, date and name fields are then filled from
        /// defaults, dateTaken and fileName, which GetImages sets only for single picks. Several
        /// images are handed to AddMultipleImages after the date passes validation.
        /// </summary>
        internal void LoadImages([NotNull] List<byte[]> bitmaps, XWDateTime dateTaken, string fileName)
        {
            int cnt = bitmaps.Count;
            if (cnt == 1)
            {
				// Stored whatever the item type; the preview below is refreshed only for Image
				// items.
				_trItem.ItemImage.Image = bitmaps[0];
                RotateBtnVisible = false;
                FullImageBtnVisible = false;
                if (_trItem.Type == Jalterel.Core.Project.TransferItemType.Image)
                {
                    var imageDoc = _trItem.ItemImage;

                    if(imageDoc.Image != null)
                    {
                        CurrentImageBytes = imageDoc.Image;
                        FullImageBtnVisible = true;
                        RotateBtnVisible = true;
                    }
                }

                // TakenByText must be non-null here; a value the user already typed is kept.
                if (TakenByText.Length == 0)
                    TakenByText = _estData.GetDefTakenByForImage();

                if (dateTaken != null)
                {
                    // Only an empty date is replaced, so a date the user picked is kept.
                    if (SelectedDate == XWDateTime.MinValue || SelectedDate == null)
                        SelectedDate = dateTaken;
                }

                if (fileName != null && ImageNameText.Length == 0)
                    ImageNameText = fileName;

            }
            else
            {
                string errorMessage;
                if (ValidateDate != null && !ValidateDate(RS.DATE_TAKEN, out errorMessage))
                {
                    SafeWarningMessageCall(errorMessage);
                    return;
                }
                var images = bitmaps.ToArray();
                if (null != AddMultipleImages) AddMultipleImages(images);
            }
        }

        bool _okButtonEnabled;
        internal bool OkButtonEnabled
        {
            get { return _okButtonEnabled; }
            set
            {
                _okButtonEnabled = value;
                OnChange("OkButtonEnabled");
            }
        }

        IntPtr _parentHandle;
        /// <summary>
        /// Records that a handle was given; unlike most setters here it raises no change notice.
        /// </summary>
        internal IntPtr ParentHandle
        {
            get { return _parentHandle; }
            set
            {
                _parentHandle = value;
                ParentHandleSet = true;
            }
        }
        internal bool ParentHandleSet { get; set; }

        internal string DateText { get; set; }

        XWDateTime _selectedDate;
        internal XWDateTime SelectedDate
        {
            get { return _selectedDate; }
            set
            {
                _selectedDate = value;
                OnChange("SelectedDate");
            }
        }

        bool _readOnly;
        /// <summary>
        /// In a non-modal pad the cancel button is hidden while read-only; a modal pad leaves it
        /// unchanged.
        /// </summary>
        internal bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                if (!_isModal)
                    CancelButtonVisible = !_readOnly;
                OnChange("ReadOnly");
            }
        }

        bool _cancelButtonVisible;
        public bool CancelButtonVisible
        {
            get { return _cancelButtonVisible; }
            set
            {
                _cancelButtonVisible = value;
                OnChange("CancelButtonVisible");
            }
        }

        byte[] _currentImageBytes;
        internal byte[] CurrentImageBytes
        {
            get { return _currentImageBytes; }
            set
            {
                // A null value clears only the preview and leaves the item's stored image
                // untouched.
                _currentImageBytes = value;
				// Inserting a new line item containing a digital image, then clicking on a different 
				// section: the current section disappears and the current line item goes into edit mode. Therefore,
				// we must reacquire the current ItemImage doc from the current _trItem.
				if (value != null)
					_trItem.ItemImage.Image = value;
                OnChange("CurrentImageBytes");
            }
        }

        string _takenByText;
        internal string TakenByText
        {
            get { return _takenByText; }
            set
            {
                _takenByText = value;
                OnChange("TakenByText");
            }
        }

        string _imageNameText;
        internal string ImageNameText
        {
            get { return _imageNameText; }
            set
            {
                _imageNameText = value;
                OnChange("ImageNameText");
            }
        }

        bool _rotateBtnVisible;
        internal bool RotateBtnVisible
        {
            get { return _rotateBtnVisible; }
            set
            {
                _rotateBtnVisible = value;
                OnChange("RotateBtnVisible");
            }
        }

        bool _fullImageBtnVisible;
        internal bool FullImageBtnVisible
        {
            get { return _fullImageBtnVisible; }
            set
            {
                _fullImageBtnVisible = value;
                OnChange("FullImageBtnVisible");
            }
        }

        /// <summary>
        /// Does nothing without a current image; image data comes from the item only when it is an
        /// Image, else from a newly constructed doc.
        /// </summary>
        internal void FullImageClicked()
        {
            if (CurrentImageBytes == null)
                return;
            var imageDoc = new ItemImageDoc();

            if (_trItem.Type == Jalterel.Core.Project.TransferItemType.Image)
                imageDoc = _trItem.ItemImage;

            var image = new FullImageModel
                            {
                                ImageData = imageDoc.Image,
                                Name = RS.DIG_IMAGE,
								Height = ImageHeight,
								Width = ImageWidth
                            };
            if (ShowFullImage != null)
                ShowFullImage(image);
        }

        /// <summary>
        /// Passed to FullImageModel by FullImageClicked; nothing in this class assigns them.
        /// </summary>
        internal int ImageHeight { get; set; }
        internal int ImageWidth { get; set; }
        #endregion
    }
}
