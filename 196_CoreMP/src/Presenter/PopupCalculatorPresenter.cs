/*
 * Dialog presenter that wraps a CalculatorPresenter built over the model's CalcModel. It adds
 * OK/Cancel handling, Enter-key handling and an optional list of named items to insert. Closing
 * always records DialogAccepted on the model first and then closes the window. OK closes only when
 * evaluation succeeds. Picking a formula in the inner calculator closes the dialog as accepted.
 */
namespace Core.MP.Presenter
{
    using System.Windows.Input;
    using Core.Data;
    using Core.MP.Model;
    using Core.Sys;

    public class PopupCalculatorPresenter : PresenterDialog<PopupCalculatorModel>
    {
        public delegate void ToggleSubroomListVisibilityDelegate(bool showSubroomList);

        public ToggleSubroomListVisibilityDelegate ToggleSubroomListVisibility;

        public PopupCalculatorPresenter([NotNull] PopupCalculatorModel model) : base(model)
        {
            this._model.PropertyChanged += this.OnChange;
            this.CalcPresenter = new CalculatorPresenter(model.CalcModel);
            this.CalcPresenter.FormulaSelected += this.CalcPresenter_FormulaSelected;
        }

        /// <summary>It is called when view is initialized</summary>
        public override void Initialized()
        {
            // The list is shown only when ListData is non-null and has at least one item.
            this.ToggleListDataVisibility(this._model.ListData != null && 0 < this._model.ListData.Count);
        }

        public CalculatorPresenter CalcPresenter { get; set; }
        public bool AcceptButtonIsEquals { get; set; }

        public CalculatorData.ListData ListData => this._model.ListData;

        public bool DialogAccepted => this._model.DialogAccepted;

        public bool IsOkEnabled
        {
            get { return this._model.IsOkEnabled; }
            set { this._model.IsOkEnabled = value; }
        }

        /// <summary>
        /// Returns true only when the key was handled here, which means Return from a non-button
        /// source. Keys from buttons are left unhandled.
        /// </summary>
        public bool OnKeyDown(Key key, bool sourceIsButton)
        {
            if (sourceIsButton)
            {
                return false;
            }

            // Enter either evaluates in place when AcceptButtonIsEquals is set, or acts like OK.
            if (Key.Return == key || Key.Return == key)
            {
                this.EnterPressed();
                return true;
            }
            else
            {
                return false;
            }
        }

        public void OKPressed()
        {
            // Pulls the view's text into the model first. If evaluation fails, the dialog stays
            // open.
            this.CalcPresenter.UpdateExpression();
            if (this.CalcPresenter.Evaluate())
            {
                this.Close(true);
            }
        }

        public void CancelPressed()
        {
            this.Close(false);
        }

        public void ListDataItemChosen([CanBeNull] CalculatorData.ListMember chosenItem)
        {
            if (chosenItem != null)
            {
                // Syncs the typed text before appending, so the item's name is added after what
                // the user typed.
                this.CalcPresenter.UpdateExpression();
                this._model.CalcModel.Expression = this._model.CalcModel.Expression + chosenItem.Name;
            }
        }

        private void Close(bool accepted)
        {
            // Set before the window closes, so code reading DialogAccepted after closing sees the
            // outcome.
            this._model.DialogAccepted = accepted;
            this.CloseWindow();
        }

        private void EnterPressed()
        {
            if (this.AcceptButtonIsEquals)
            {
                this.CalcPresenter.EqualButtonPressed();
            }
            else
            {
                this.OKPressed();
            }
        }

        private void ToggleListDataVisibility(bool visible)
        {
            this.ToggleSubroomListVisibility?.Invoke(visible);
        }

        private void CalcPresenter_FormulaSelected(object sender, System.EventArgs e)
        {
            this.Close(true);
        }
    }
}
