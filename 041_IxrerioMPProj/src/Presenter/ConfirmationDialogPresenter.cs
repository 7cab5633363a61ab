/*
 * Backs a yes/no import confirmation dialog. It serves the model's question and details plus fixed
 * resource texts, and keeps the user's answer in the public Response field.
 */
using Core.MP.Model;
using Ixrerio.MP.Proj.Model;
using Core.Sys;
using Core.Data;

namespace Ixrerio.MP.Proj.Presenter
{
    public class ConfirmationDialogPresenter : PresenterDialog<ConfirmationDialogModel>
    {
        public Response Response = Response.NONE;

        public string Details { get { return _model.Details; } }
        public string Question { get { return _model.Question; } }
        public string EstimateNoteText { get { return Ixrerio.Data.Res.RS.ESTIMATE_ATTACHMENT_NOTE; } }
        public string TitleText { get { return Ixrerio.Data.Res.RS.CONFIRM_IMPORT; } }
        public string YesText { get { return SysString.GetYesNoDisplay(true); } }
        public string NoText { get { return SysString.GetYesNoDisplay(false); } }

        public ConfirmationDialogPresenter(ConfirmationDialogModel model) : base(model) { }

        /// <summary>
        /// This is a finalizer, so it runs when the garbage collector reclaims the presenter, not
        /// when the dialog closes. It unlocks the estimate only if Response was left at NONE or set
        /// to NO.
        /// </summary>
        ~ConfirmationDialogPresenter()
        {
            if(Response == Response.NONE || Response == Response.NO)
                _model.UnlockEstimate();
        }

        public override void Initialized()
        {
        }
    }
}
