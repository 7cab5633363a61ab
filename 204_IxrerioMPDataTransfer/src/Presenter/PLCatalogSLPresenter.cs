/*
 * Wraps a PLCatalogSLModel in a SmartListPresenter and turns its OK and Cancel clicks into a
 * dialog outcome on the model. OK records acceptance and the codes of the selected rows, Cancel
 * records refusal, and both close the window. CleanUp should run when the dialog is done, so the
 * handlers no longer tie this presenter to the list presenter.
 */
using Core.Sys;
using Ixrerio.MP.DataTransfer.Model;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys.ButtonControllers;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Ixrerio.MP.DataTransfer.Presenter
{
    public class PLCatalogSLPresenter : PresenterDialog<PLCatalogSLModel>
    {
        #region Public Properties

        public ICommand CloseCommand { get; private set; }

        public SmartListPresenter SLPresenter { get; private set; }

        #endregion

        #region Public Methods

        public PLCatalogSLPresenter(PLCatalogSLModel model)
            : base(model)
        {
            SLPresenter = new SmartListPresenter(model, false);
            SLPresenter.OkButtonClick += SLPresenterOkButtonClick;
            SLPresenter.CancelButtonClick += SLPresenterCancelButtonClick;
            // Closing through this command changes neither DialogAccepted nor LocationCodes.
            CloseCommand = new RelayCommand(CloseWindow);
        }

        public void CleanUp()
        {
            SLPresenter.OkButtonClick -= SLPresenterOkButtonClick;
            SLPresenter.CancelButtonClick -= SLPresenterCancelButtonClick;
            CloseCommand = null;
        }

        public void SLPresenterCancelButtonClick(object sender, EventArgs e)
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }

        public void SLPresenterOkButtonClick(object sender, EventArgs e)
        {
            _model.DialogAccepted = true;
            // Save selected row
            List<string> locationCodes = new List<string>();
            // Selected rows of any other row type are skipped; an empty selection stores an empty
            // list, not null.
            foreach (Core.Data.SmartListRow row in _model.GetSelectedRows())
            {
                PLCatalogSLRow plRow = row as PLCatalogSLRow;
                if (plRow != null)
                {
                    locationCodes.Add(plRow.Code);
                }
            }
            _model.LocationCodes = locationCodes;
            CloseWindow();
        }

        public override void Initialized()
        {
            // No initialization is required
        }

        #endregion
    }
}
