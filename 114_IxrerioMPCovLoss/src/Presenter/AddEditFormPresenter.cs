/*
 * Backs a dialog for entering a form's title, number and edition date, passing each property
 * straight through to the model. The OK handler asks the model to validate itself and either sends
 * the error text through an optional warning delegate or marks the dialog accepted and closes it.
 * Cancel marks it not accepted and closes it.
 */
using System;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    public class AddEditFormPresenter : PresenterDialog<AddEditFormModel>
    {
        #region Properties
        
        /// <summary>
        /// Gets or sets the Title.
        /// </summary>
        [NotNull]
        public string Title
        {
            get { return _model.Title; }
            set { _model.Title = value; }
        }

        /// <summary>
        /// Gets or sets the Number
        /// </summary>
        [NotNull]
        public string FormNumber
        {
            get { return _model.FormNumber; }
            set { _model.FormNumber = value; }
        }

        /// <summary>
        /// Gets or sets the Date.
        /// </summary>
        [NotNull]
        public string EditionDate
        {
            get { return _model.EditionDate; }
            set { _model.EditionDate = value; }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Used by the source to indicate that a message should be sent.
        /// </summary>
        [CanBeNullAttribute]
        public Action<string> ShowWarningMessage;

        #endregion

        #region Constructors

        public AddEditFormPresenter( [NotNull] AddEditFormModel model )
            : base( model )
        {
        }

        #endregion

        #region Methods

        public override void Initialized()
        {
        }

        public void OkClicked()
        {
            string errMsg = "";
            // Validate returns false and puts its message in errMsg. On failure the window stays
            // open, and if ShowWarningMessage is not assigned the click has no visible effect.
            if( !_model.Validate( ref errMsg ) )
            {
                if( ShowWarningMessage != null )
                {
                    ShowWarningMessage( errMsg );
                    return;
                }
            }
            else
            {
                // The flag is set before CloseWindow, so it is already on the model when the
                // window closes.
                _model.DialogAccepted = true;
                CloseWindow();
            }
        }

        public void CancelClicked()
        {
            _model.DialogAccepted = false;
            CloseWindow();
        }

        #endregion
    }
}
