/*
 * Hosts the unit-of-measure smart list. The constructor wraps the model in a SmartListPresenter
 * and routes its Add, Edit, Cancel, Delete, OK and Insert key events to the model's handlers.
 * Initialized subscribes the current EventShowAddEdit value and CloseForm to the model's events.
 * CleanUpMemory removes the smart list handlers.
 */
using System;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class UnitOfMeasureSLPresenter : PresenterDialog<UnitOfMeasureSLModel>
    {
        public UnitOfMeasureSLModel.DelegateAddEditUnitOfMeasureShowDialog EventShowAddEdit { get; set; }

        public string Title
        {
            get { return _model.Title; }
            set { _model.Title = value; }
        }

        public SmartListPresenter SlPresenter { get; set; }

        public UnitOfMeasureSLPresenter([NotNull] UnitOfMeasureSLModel model)
            : base(model)
        {
            SlPresenter = new SmartListPresenter(_model, false);
            HookupSmartlistEvents();
        }

        public override void Initialized()
        {
            // The delegate's value at this moment is what gets subscribed, so EventShowAddEdit
            // must be set before Initialized; a later assignment is not seen by the model.
            _model.EventShowAddEdit += EventShowAddEdit;
            _model.CloseForm += CloseForm;
        }

        private void HookupSmartlistEvents()
        {
            SlPresenter.AddButtonClick += _model.AddButtonClicked;
            SlPresenter.EditButtonClick += _model.EditButtonClicked;
            SlPresenter.CancelButtonClick += _model.CancelClicked;
            SlPresenter.DeleteButtonClick += _model.DeleteSelectedUnitsOfMeasure;
            SlPresenter.OkButtonClick += _model.OkButtonPressed;
            SlPresenter.InsertKeyEvent += _model.AddButtonClicked;
        }

        public override void CleanUpMemory()
        {
            // Skipped when either is null, and the base cleanup still runs.
            if (SlPresenter != null && _model != null)
            {
                SlPresenter.AddButtonClick -= _model.AddButtonClicked;
                SlPresenter.EditButtonClick -= _model.EditButtonClicked;
                SlPresenter.CancelButtonClick -= _model.CancelClicked;
                SlPresenter.DeleteButtonClick -= _model.DeleteSelectedUnitsOfMeasure;
                SlPresenter.OkButtonClick -= _model.OkButtonPressed;
                SlPresenter.InsertKeyEvent -= _model.AddButtonClicked;
            }

            base.CleanUpMemory();
        }

        /// <summary>
        /// Its signature fits an EventHandler for the add/edit window's closing; the model handles
        /// it.
        /// </summary>
        public void AddEditClosing(object obj, EventArgs e)
        {
            _model.AddEditClosing();
        }

        private void CloseForm()
        {
            CloseWindow();
        }
    }
}
