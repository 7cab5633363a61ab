/*
 * Wraps a smart list in a dialog: the embedded list presenter's OK and Cancel events set
 * DialogAccepted to true or false on the shared model and then close the window.
 */
using System;

using Ixrerio.MP.Global.Model.Low;

using Core.Sys;
using Core.MP.Presenter;

namespace Ixrerio.MP.Global.Presenter.Low
    {
    public class CatSLPresenter : PresenterDialog<CatSLModel>
        {
        public SmartListPresenter SLPresenter { get; private set;  }

        public CatSLPresenter(CatSLModel model)
            : base(model)
            {
            // The list presenter receives this dialog's own model, so both presenters work on one
            // model instance.
            SLPresenter = new SmartListPresenter(model, false);

            SLPresenter.OkButtonClick += new EventHandler(SLPresenterOkButtonClick);
            SLPresenter.CancelButtonClick += new EventHandler(SLPresenterCancelButtonClick);
            } // constructor

        public override void Initialized()
            {
            } // Initialized()

        public void SLPresenterCancelButtonClick(object sender, EventArgs e)
            {
            _model.DialogAccepted = false;
            CloseWindow();
            } // SLPresenterCancelButtonClick()

        public void SLPresenterOkButtonClick(object sender, EventArgs e)
            {
            _model.DialogAccepted = true;
            CloseWindow();
            } // SLPresenterOkButtonClick()
        } // class CatSLPresenter
    } // namespace Ixrerio.MP.Global.Presenter.Low
