using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.Proj.Presenter.DataTransfer
{
    /// <summary>
    /// The XfrFrmInfo dialog's presenter class
    /// </summary>
    public class XfrFrmInfoDialogPresenter : PresenterDialog<XfrFrmInfoDialogModel>
    {
        #region Variables and Properties

        #region Buttons

        /// <summary>
        /// The button list of the dialog
        /// </summary>
        [NotNull]
        private ButtonListModel _buttonList;

        /// <summary>
        /// The button list of the dialog
        /// </summary>
        [NotNull]
        public ButtonListModel ButtonList
        {
            get { return _buttonList; }
            [param: NotNull]
            set
            {
                _buttonList = value;
                OnChange("ButtonList");
            }
        }

        #endregion

        #region Dialog Text

        #region ReportNameText
        /// <summary>
        /// The text for the report format name
        /// </summary>
        [NotNull]
        public string ReportNameText
        {
            get { return _model.ReportNameText; }
            [param: NotNull]
            set
            {
                _model.ReportNameText = value;
                OnChange("ReportNameText");
            }
        }
        #endregion

        #region ReportDescText
        /// <summary>
        /// The text for the report description
        /// </summary>
        [NotNull]
        public string ReportDescText
        {
            get { return _model.ReportDescText; }
            [param: NotNull]
            set
            {
                _model.ReportDescText = value;
                OnChange("ReportDescText");
            }
        }
        #endregion

        #region ReportText
        /// <summary>
        /// The text for the full form information, containing the .XFR file infromation
        /// </summary>
        [NotNull]
        public string ReportText
        {
            get { return _model.ReportText; }
            [param: NotNull]
            set
            {
                _model.ReportText = value;
                OnChange("ReportText");
            }
        }
        #endregion

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The XfrFrmInfo dialog's presenter constructor
        /// </summary>
        /// <param name="model">The models data context</param>
        public XfrFrmInfoDialogPresenter([NotNull] XfrFrmInfoDialogModel model)
            : base(model)
        {
            // One OK button, which closes the dialog with a true result.
            _buttonList = new ButtonListModel();
            _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick));

            OnChange("ButtonList");
        }

        #endregion

        #region Methods

        #region Initialized
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion

        #region Button Clicks

        #region OK Click
        /// <summary>
        /// The ok button click handler
        /// </summary>
        private void OKClick()
        {
            // DialogResult is set before closing so the caller sees true.
            DialogResult = true;

            CloseWindow();
        }
        #endregion

        #endregion

        #endregion
    }
}
