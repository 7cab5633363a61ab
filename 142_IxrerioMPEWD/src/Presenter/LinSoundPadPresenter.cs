/*
 * Presents the dialog for attaching a recorded sound, with the date, description and play state
 * read from the model. The OK, Cancel and Play commands go straight to the model, and the file
 * button passes one file name to it. The view assigns ShowWarning, ShowSeriousError and
 * validateDate, then calls Initialized to subscribe them to the model's events. FlushData removes
 * them and flushes the model.
 */
using System;
using System.Windows.Input;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.Data;
using Ixrerio.Busi.Monetary;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class LinSoundPadPresenter : Presenter<LinSoundPadModel>
    {
        #region Delegate Methods
        /// <summary>
        /// Read when Initialized runs and again in FlushData. Assign it before Initialized and
        /// leave it unchanged until FlushData so the unsubscribe matches the subscribe.
        /// </summary>
        public LinSoundPadModel.ValidateDateDelegate validateDate;
        #endregion

        #region Public Delegate Methods
        public Action<string> ShowWarning;
        public Action<string> ShowSeriousError;
        #endregion

        #region Public Interface - Properties

        #region View Properties

        public RtfEditorPresenter SoundDescriptionPresenter
        {
            get { return _model.SoundDescriptionPresenter; }
        }

        public ICommand OkCommand { get; set; }
        public ICommand CancelCommand { get; set; }
        public ICommand PlayCommand { get; set; }

        public AttachmentTypeEnum AttachmentType
        {
            // Returns the same value on every read, independent of the model.
            get { return AttachmentTypeEnum.Image; }
        }

        public bool PlayButtonEnabled
        {
            get { return _model.PlayButtonEnabled; }
        }

        public XWDateTime SelectedDate
        {
            get { return _model.SelectedDate; }
            set { _model.SelectedDate = value; }
        }
        #endregion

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

        public string RecordedText
        {
            get { return RS.EWD2_RECORDED; }
        }

        public string DescriptionLabelText
        {
            get { return RS.FILTER_DESC; }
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

        public bool IsReadOnly
        {
            get { return _model.IsReadOnly; }
        }
        #endregion
        #endregion

        #endregion

        #region Construction
  
        public LinSoundPadPresenter(LinSoundPadModel model) : base(model)
        {
            // Model property changes are re-raised through OnChange, so the model-backed
            // properties here refresh in the view.
            _model.PropertyChanged += this.OnChange;

            OkCommand = new RelayCommand(_model.OkClicked);
            CancelCommand = new RelayCommand(_model.CancelClicked);
            PlayCommand = new RelayCommand(_model.PlaySoundClicked);
        }
        #endregion

        #region Methods

        public override void Initialized()
        {
            _model.ShowWarning += ShowWarning;
            _model.ShowSeriousError += ShowSeriousError;
            _model.ValidateDate += validateDate;
        }

        public void FileButtonClicked(string filename)
        {
            // Takes a single file name, whereas the image pad takes a list.
            _model.FileClicked(filename);
        }

        public void CancelClicked()
        {
            _model.CancelClicked();
        }

        internal void FlushData()
        {
            // Unsubscribes the values subscribed in Initialized before the model flushes.
            _model.ShowWarning -= ShowWarning;
            _model.ShowSeriousError -= ShowSeriousError;
            _model.ValidateDate -= validateDate;

            _model.FlushData();
        }
        #endregion
    }
}
