/*
 * Wraps a smart list in a dialog. The constructor builds a SmartListPresenter over the same model,
 * sends its OK and Cancel clicks to handlers that record the result on the model and close the
 * window, and initializes the list at once.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.MP.ViewModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ChooseItemFromRoomSLPresenter : PresenterDialog<ChooseItemFromRoomSLModel>
    {
        public SmartListPresenter SLPresenter { get; private set; }
        public ChooseItemFromRoomSLPresenter(ChooseItemFromRoomSLModel model)
            : base(model)
        {

            SLPresenter = new SmartListPresenter(_model, false);
            SLPresenter.OkButtonClick += OkButtonClick;
            SLPresenter.CancelButtonClick += CancelClicked;
            // The inner list is initialized here in the constructor, because this presenter's own
            // Initialized does nothing.
            SLPresenter.Initialized();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            _model.DialogResult = Result.OK;
            CloseWindow();
        }
        private void CancelClicked(object sender, EventArgs e)
        {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }

        public override void Initialized()
        {
        }

        public string ChooseItemWindowTitle
        {
            get { return _model.ChooseItemWindowTitle; }
        }
    }
}
