/*
 * Drives a dialog for picking one instance from an ordered list of id/name pairs held in the
 * model. The OK and Cancel commands both close the window and differ only in the IsOkClicked flag
 * they leave in the model. The current selection is written straight through to the model.
 */
using Core.Sys;
using Ixrerio.MP.DataTransfer.Model;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    /// <summary>
    /// Presenter of "Choose Instance" window.
    /// </summary>
    public class ChooseInstancePresenter : PresenterDialog<ChooseInstanceModel>
    {
        public RelayCommandBase OkCommand { get; private set; }
        public RelayCommandBase CancelCommand { get; private set; }

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model"></param>
        public ChooseInstancePresenter(ChooseInstanceModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkClicked);
            CancelCommand = new RelayCommand(OnCancelClicked);
        }

        #endregion

        #region Events

        /// <summary>
        /// OK button is clicked.
        /// </summary>
        private void OnOkClicked()
        {
            // The flag is set before CloseWindow, so the model already records OK by the time the
            // window closes.
            _model.IsOkClicked = true;
            CloseWindow();
        }

        /// <summary>
        /// Cancel button is clicked.
        /// </summary>
        private void OnCancelClicked()
        {
            _model.IsOkClicked = false;
            CloseWindow();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialized.
        /// </summary>
        public override void Initialized()
        {
        }

        #endregion

        #region Model Access Fields and Properties

        public IOrderedEnumerable<KeyValuePair<int, string>> ListOfInstances
        {
            get { return _model.ListOfInstances; }
        }

        public KeyValuePair<int, string> SelectedInstanceDict
        {
            get { return _model.SelectedInstance; }
            // The selection is stored in the model before the change notice, so anything reacting
            // to the notice reads the new value.
            set { _model.SelectedInstance = value; OnChange("SelectedInstanceDict"); }
        }
        #endregion
    }
}
