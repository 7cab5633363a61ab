/*
 * Prompts the user about each duplicate that the EDPL duplicate check reports, then feeds the
 * answer back into that check. OpenPLAskUserView builds the prompt model and presenter and raises
 * ShowPLAskUserView for a view to display them. On close it records the response and calls
 * CheckForDuplicates again with itself as the callback, so the check and the prompt alternate.
 */
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.EWD.Model
{
    public class DuplicateItemDialog
    {
        public event System.Action<Presenter.PLAskUserPresenter> ShowPLAskUserView;

        public void OpenPLAskUserView(EDPL edpl, EDPL.DuplicateCheckObject duplicateObj,
                                      EDPL.DuplicateCheck duplicateChecker)
        {
            var plAskModel = new PLAskUserModel
            {
                MessageText = duplicateObj.WarningMessage,
                ShowToAll = false,
                Item = duplicateObj.GrpID
            };

            var presenter = new Presenter.PLAskUserPresenter(plAskModel);
            // Yes and Yes to All mark the group. Ignore leaves the all-items response at Delete; any
            // other button becomes that response.
            presenter.WindowClosedEvent += (model) =>
            {
                if (plAskModel.LastButtonClicked == EDPL.ReturnValue.IDP_PL_OK ||
                    plAskModel.LastButtonClicked == EDPL.ReturnValue.IDP_PL_ASK_FORM_OKALL)
                {
                    duplicateChecker.GroupMarks.Mark((int)model.Item);
                }

                duplicateChecker.UserAllResponse = EDPL.ReturnValue.Delete;
                if (model.LastButtonClicked != EDPL.ReturnValue.Ignore)
                {
                    duplicateChecker.UserAllResponse = model.LastButtonClicked;
                }
                // The don't-ask choice is stored on edpl before the check resumes, so the next
                // round can read it.
                edpl.DuplicateDontAskAgain = model.IsDontAskChecked;
                // Passing OpenPLAskUserView back in lets the next duplicate reopen this same
                // prompt.
                edpl.CheckForDuplicates(OpenPLAskUserView, duplicateChecker);
            };

            OnOpenView(presenter, ShowPLAskUserView);
        }
        /// <summary>
        /// If nobody has subscribed, no prompt is shown, the closed handler never runs and the
        /// duplicate check is not resumed.
        /// </summary>
        private static void OnOpenView<P>(P presenter, System.Action<P> open)
        {
            if (open != null)
            {
                open(presenter);
            }
        }
    }
}
