/*
 * Wraps a SmartListPresenter in a dialog whose OK and Cancel buttons record the user's choice in
 * _model.DialogAccepted and then close the window.
 */
using Ixrerio.MP.Global.Model.Low;
using Core.MP.Presenter;
using Core.Sys;
using System;

namespace Ixrerio.MP.Global.Presenter.Low
{
    public class ActivitySLPresenter : PresenterDialog<ActivitySLModel>
    {
        public ActivitySLPresenter(ActivitySLModel model) : base(model)
        {
            // The smart list shares this dialog's model.
            SLPresenter = new SmartListPresenter(model, false);
            SLPresenter.OkButtonClick += SLPresenterOkButtonClick;
            SLPresenter.CancelButtonClick += SLPresenterCancelButtonClick;
        }

        public override void Initialized()
        {
        }
        public void SLPresenterCancelButtonClick(object sender, EventArgs e)
        {
            // The accepted flag is set before CloseWindow so the caller sees the choice once the
            // window closes.
            _model.DialogAccepted = false;
            CloseWindow();
        }

        public void SLPresenterOkButtonClick(object sender, EventArgs e)
        {
            _model.DialogAccepted = true;
            CloseWindow();
        }

        public SmartListPresenter SLPresenter { get; private set; }
    }
}
