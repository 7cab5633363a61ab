/*
 * Hosts a smart list built on this dialog's model and maps its three exits to the model's
 * DialogResult: OK to Result.OK, Cancel to Result.Cancel and the none link to Result.NoLink, each
 * followed by closing the window. The handlers attached in the constructor are removed in
 * OnClosing before the base closing logic runs and supplies the return value.
 */
using System;
using Core.MP.Presenter;
using Ixrerio.MP.Global.Model.Low;
using Core.Sys;
using Core.MP.Model;

namespace Ixrerio.MP.Global.Presenter.Low
    {
    public class ScenarioSLPresenter : PresenterDialog<ScenarioSLModel>
        {
        public SmartListPresenter SmartListPresenter { get; private set; }

        public ScenarioSLPresenter(ScenarioSLModel model) : base(model)
            {
            SmartListPresenter = new SmartListPresenter(model, false);

            SmartListPresenter.CancelButtonClick += CancelButtonClick;
            SmartListPresenter.OkButtonClick += OkButtonClick;
            SmartListPresenter.NoneLinkClick += NoneLinkClick;

            }

        private void NoneLinkClick(object sender, EventArgs e)
        {
            // NoLink gives the caller a third outcome besides OK and Cancel.
            _model.DialogResult = Result.NoLink;
            CloseWindow();
        }

        public override void Initialized()
        {
            
        }

        private void CancelButtonClick(object sender, EventArgs e)
        {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
        }

        private void OkButtonClick(object sender, EventArgs e)
        {
            _model.DialogResult = Result.OK;
            CloseWindow();
        }

        public override bool OnClosing()
        {
            SmartListPresenter.CancelButtonClick -= CancelButtonClick;
            SmartListPresenter.OkButtonClick -= OkButtonClick;
            SmartListPresenter.NoneLinkClick -= NoneLinkClick;
            return base.OnClosing();
        }
    }
}
