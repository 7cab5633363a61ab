/*
 * Hosts a smart list built on this dialog's model and turns its OK and Cancel events into
 * Result.OK or Result.Cancel on the model's DialogResult before closing the window.
 */
using System;

using Ixrerio.MP.Global.Model.Low;

using Core.Sys;
using Core.MP.Presenter;
using Core.MP.Model;

namespace Ixrerio.MP.Global.Presenter.Low
    {


    public class EstimateProfileSLPresenter : PresenterDialog<EstimateProfileSLModel>
        {

        public SmartListPresenter SmartListPresenter { get; private set; }

        public EstimateProfileSLPresenter(EstimateProfileSLModel model)
            : base(model)
            {
            // Handlers are attached right after creation, so every OK or Cancel raised by the list
            // reaches this dialog.
            SmartListPresenter = new SmartListPresenter(model, false);

            SmartListPresenter.OkButtonClick += OkButtonClick;
            SmartListPresenter.CancelButtonClick += CancelButtonClick;

            // Fixed width for the list's combo box in this dialog.
            SmartListPresenter.ComboBoxWidth = 115;
            } // constructor

        public override void Initialized()
            {
            } // Initialized()

        private void CancelButtonClick(object sender, EventArgs e)
            {
            _model.DialogResult = Result.Cancel;
            CloseWindow();
            } // CancelButtonClick()

        private void OkButtonClick(object sender, EventArgs e)
            {
            _model.DialogResult = Result.OK;
            CloseWindow();
            } // OkButtonClick()

        } // class EstimateProfileSLPresenter
    } // namespace Ixrerio.MP.Global.Presenter.Low
