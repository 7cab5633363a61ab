#region Using Directives

using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.ViewModel;

#endregion Using Directives

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// Presenter that owns ModelStatementSLDialogModel
    /// </summary>
    public class ModelStatementSLDialogPresenter : PresenterDialog<ModelStatementSLDialogModel>
    {

        #region Public Constructor(s)

        /// <summary>
        /// Default public constructor initializing the reference to the provided ModelStatementSLDialogModel
        /// And creates a ModelStatementPagedSLViewModel with provided parameters.
        /// Assigns an action to the CloseWindow parameter of the view model.
        /// </summary>
        /// <param name="model">The ModelStatementSLDialogModel reference</param>
        public ModelStatementSLDialogPresenter(ModelStatementSLDialogModel model) : base(model)
        {
            // The fourth argument is always true for this dialog; the view model gets Close so it
            // can end the dialog with an accept or cancel result.
            StatementSLViewModel = new ModelStatementPagedSLViewModel(
				model.State,
                model.ProfileFilterAndLookup, 
                model.ProfilesAllowingEdit, 
                true, 
				model.ShowNoneItem,
                model.IsReadOnly
            ) {
                CloseWindow = Close
            };
        }
        #endregion Constructors

        #region PublicMembers

        /// <summary>
        /// The initialized event
        /// Implementation placed here because it is not needed by presenter at beginning thus far
        /// Abstract Presenter requires implementation of this event
        /// Public due to the abstract class
        /// </summary>
        public override void Initialized()
        {

        }

        /// <summary>
        /// Returns the ModelStatementPagedSLViewModel that references the DialogModel provided in the constructor
        /// </summary>
        public ModelStatementPagedSLViewModel StatementSLViewModel { get; private set; }

        /// <summary>
        /// Returns the resource string used as the dialog title
        /// </summary>
        public string Title { get { return RS.MODEL_STATEMENT_SL; } }

        #endregion PublicMembers

        #region PrivateMembers

        /// <summary>
        /// Sets the PresenterDialog DialogResult and the closes CloseWindow action based on a passed in boolean
        /// </summary>
        /// <param name="accepted">Boolean value designating if the result is positive or negative for the dialog window being closed</param>
        private void Close(bool accepted)
        {
            // DialogResult is set before the window closes so callers reading it afterwards see
            // this outcome.
            DialogResult = accepted;
            // Detached first so a second close request from the view model cannot close the window
            // again.
            StatementSLViewModel.CloseWindow = null;
            CloseWindow();
        }
        #endregion PrivateMembers
    }
}
