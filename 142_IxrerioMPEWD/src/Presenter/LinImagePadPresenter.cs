/*
 * Presents the dialog for adding or viewing an image attachment, passing each bound field straight
 * to the model and re-raising the model's property changes. The view fills the public Action and
 * delegate fields and then calls Initialized, which subscribes their current values to the model's
 * events; FlushData removes those same values and flushes the model. The full-image path runs from
 * FullImageCommand to UpdateImageSize so the view can measure itself, then back through
 * ImageSizeUpdated to the model. The model's ShowFullImage event then comes out as a new
 * FullImagePresenter handed to ShowFullImage.
 */
using System;
using System.Windows.Input;
using System.Collections.Generic;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.Data.Res;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.Transfer;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinImagePadPresenter : Presenter<Ixrerio.MP.EWD.Model.LinImagePadModel>
    {
        #region Delegate Methods
        /// <summary>
        /// Subscribed to the model's ValidateDate event in Initialized. Set it before that call,
        /// because later assignments are not picked up.
        /// </summary>
        public Model.LinImagePadModel.ValidateDateDelegate validateDate;
        #endregion

        #region Public Delegate Methods
        /// <summary>
        /// Follows the same rule as validateDate: it is read once by Initialized and again by
        /// FlushData to unsubscribe, so the value should not change in between.
        /// </summary>
        public Action<string> ShowWarningMessage;
        public Action<FullImagePresenter> ShowFullImage;
        /// <summary>
        /// Called by the full-image command so the view can report its size back through
        /// ImageSizeUpdated. When it is null, the full image is never requested.
        /// </summary>
        public Action UpdateImageSize;
        public Model.LinImagePadModel.GetDefaultDateDelegate GetDefaultDate;
        #endregion

        #region Public Interface - Properties

        public ICommand OkCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand FullImageCommand { get; set; }

        #region Databinding properties

        public string ImageNameText
        {
            get { return _model.ImageNameText; }
            set { _model.ImageNameText = value; }
        }


        public string TakenByText
        {
            get { return _model.TakenByText; }
            set { _model.TakenByText = value; }
        }

        public bool RotateBtnVisible
        {
            get { return _model.RotateBtnVisible; }
        }

        public bool FullImageBtnVisible
        {
            get { return _model.FullImageBtnVisible; }
        }

        public byte[] CurrentImageBytes
        {
            get { return _model.CurrentImageBytes; }
            set { _model.CurrentImageBytes = value; }
        }

        public XWDateTime SelectedDate
        {
            get { return _model.SelectedDate; }
            set { _model.SelectedDate = value; }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly;  }
        }

        public bool CancelButtonVisible
        {
            get { return _model.CancelButtonVisible; }
        }

        public bool OkButtonEnabled
        {
            get { return _model.OkButtonEnabled; }
        }

        public bool OkButtonVisible
        {
            // The OK button is shown exactly when the pad is editable.
            get { return !_model.ReadOnly; }
        }

        public string DateText
        {
            get { return _model.DateText; }
            set { _model.DateText = value; }
        }
         
        [NotNull]
        public string PlainText 
        {
            get { return _model.PlainText; }
            set { _model.PlainText = value; }
        }
        #endregion

        /// <summary>
        /// Returns IntPtr.Zero unless the model reports that a parent handle was set.
        /// </summary>
        public IntPtr ParentHandle
        {
            get
            {
                if (_model.ParentHandleSet)
                    return _model.ParentHandle;
                else
                    return IntPtr.Zero;
            }
        }

        #region Gui Strings

        public string OkButtonText
        {
            get
            {
                return RS.GENERIC_OK_BUTTON;
            }
        }

        public string CancelButtonText
        {
            get
            {
                return RS.GENERIC_CANCEL_BUTTON;
            }
        }

        public string FileButtonText
        {
            get
            {
                return RS.GENERIC_FILE_BUTTON;
            }
        }

        public string AcquireButtonText
        {
            get
            {
                return RS.EWD2_ACQUIRE;
            }
        }

        public string FullImageButtonText
        {
            get
            {
                return RS.EWD2_FULL_IMAGE;
            }
        }

        public string DateTakenText 
        {
            get { return RS.EWD2_DATE_TAKEN; }
        }

        public string ImageNameLabelText
        {
            get { return RS.EWD2_IMAGE_NAME; }

        }

        public string TakenByLabelText
        {
            get { return RS.EWD2_TAKEN_BY; }
        }

        public string DescriptionLabelText
        {
            get { return RS.FILTER_DESC; }
        }

        #endregion

        #region Presenter Nesting
        public RtfEditorPresenter ImageDescriptionPresenter
        {
            get { return _model.ImageDescriptionPresenter; }
        }
        #region RTF

        public string RtfContent
        {
            get
            {
                return _model.RtfContent;
            }
            set
            {
                _model.RtfContent = value;
            }
        }
        #endregion
        #endregion

        #endregion

        #region Construction

        public LinImagePadPresenter(Model.LinImagePadModel model) : base(model)
        {
            _model.PropertyChanged += this.OnChange;
            // OK and Cancel bind straight to the model. Full image goes through the presenter so
            // the image size can be obtained first.
            OkCommand =  new RelayCommand(_model.OkClicked);
            CancelCommand = new RelayCommand(_model.CancelClicked);
            FullImageCommand = new RelayCommand(FullImageButtonClicked);
        }

        #endregion

        #region Methods

        public override void Initialized()
        {
            // ShowFullImageModel wraps the model's FullImageModel in a presenter before passing it
            // to the view's ShowFullImage.
            _model.ShowFullImage += ShowFullImageModel;
            _model.ShowWarningMessage += ShowWarningMessage;
            _model.GetDefaultDate += GetDefaultDate;
            _model.ValidateDate += validateDate;
        }

        public void CancelButtonClicked()
        {
            _model.CancelClicked();
        }

        public void LoadImages(List<Byte[]> images, XWDateTime date, string name)
        {
            // A null list is ignored and leaves the model unchanged. The date and name are passed
            // along with the images.
            if (images != null)
                _model.LoadImages(images, date, name);
        }

        public void FileButtonClicked(List<string> filenames)
        {
            _model.FileClicked(filenames);
        }

        public void FullImageButtonClicked()
        {
            if (UpdateImageSize != null)
                UpdateImageSize();
        }

        public void ImageSizeUpdated(int width, int height)
        {
            // The size is stored before FullImageClicked so it is in place when the model handles
            // the click.
            _model.ImageHeight = height;
            _model.ImageWidth = width;
            _model.FullImageClicked();
        }

        internal void FlushData() 
        {
            // Unsubscribes the same field values that Initialized subscribed, before the model
            // flushes its data.
            _model.ShowFullImage -= ShowFullImageModel;
            _model.ShowWarningMessage -= ShowWarningMessage;
            _model.GetDefaultDate -= GetDefaultDate;
            _model.ValidateDate -= validateDate;

            _model.FlushData();
        }
        #endregion

        #region Event Handlers
        private void ShowFullImageModel(FullImageModel model)
        {
            // A new presenter is created for each request, even when no ShowFullImage handler is
            // set.
            var fullImagePresenter = new FullImagePresenter(model);
            if (ShowFullImage != null)
                ShowFullImage(fullImagePresenter);
        }
        #endregion
        
    }
}
