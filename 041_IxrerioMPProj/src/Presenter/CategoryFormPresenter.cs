/*
 * Presenter for a category edit dialog that holds no view reference and drives the view only
 * through the delegate properties the view assigns. Initialized sets the initial control states,
 * then the current states, then loads every field value. When a distribution percentage changes,
 * the view's values are pushed into the model, only the market percentage is reloaded, and states
 * are refreshed. OK pushes field values, validates the code, and saves through the model, either
 * closing the dialog or showing a warning. After a warning closes, focus returns to the code field
 * at the remembered error position.
 */
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    public class CategoryFormPresenter : PresenterDialog<CategoryFormModel>
    {
        /// <summary>
        /// Character position for the caret in the code field, filled by IsCodeValid and reset to 0
        /// when saving fails, so CatWarningClosed puts focus at the start.
        /// </summary>
        private int _codeErrorPos;
        private bool _fieldsAreValid;

        /// <summary>
        /// Each delegate is invoked without a null check, so the view must assign all of them
        /// before any presenter method that calls them runs.
        /// </summary>
        public DelegateSetStates EventSetInitialStates { get; set; }
        public DelegateSetStates EventSetStates { get; set; }
        public DelegateLoadFieldValues EventLoadFieldValues { get; set; }
        public DelegateSaveFieldValues EventSaveFieldValues { get; set; }
        public DelegateShowWarning EventShowWarning { get; set; }
        public DelegateSetFocusToCode EventSetFocusToCode { get; set; }
        public DelegateCloseForm EventCloseForm { get; set; }

        public CategoryFormPresenter(CategoryFormModel model)
            : base(model)
        {
        }

        /// <summary>
        /// Initial states must be set before the current states are applied; the false argument
        /// asks the view to load every field, not just the market percentage.
        /// </summary>
        public override void Initialized()
        {
            TestEvents();

            EventSetInitialStates();
            EventSetStates();
            EventLoadFieldValues(false);
        }

        private void TestEvents()
        {
        }

        /// <summary>
        /// Saving first gives the model the just-edited percentages, so the market percentage
        /// reloaded with true reflects them; states are refreshed last.
        /// </summary>
        public void DistFieldChanged()
        {
            EventSaveFieldValues();
            EventLoadFieldValues(true);
            EventSetStates();
        }

        public void OKPressed()
        {
            EventSaveFieldValues();

            // If validation fails, the warning is already shown and the dialog stays open.
            ValidateFields();
            if (_fieldsAreValid)
            {
                string msg; bool serious;
                // A failed save shows the model's message, with its serious flag, and keeps the
                // dialog open.
                if (!_model.SaveChanges(out msg, out serious))
                {
                    _codeErrorPos = 0;
                    EventShowWarning(msg, serious);
                    return;
                }
                CloseForm(true);
            }
        }

        public void CancelPressed()
        {
            CloseForm(false);
        }

        private void CloseForm(bool accept)
        {
            // The result is stored on the model before the view is told to close, so whoever reads
            // DialogAccepted after closing sees it.
            _model.DialogAccepted = accept;
            EventCloseForm(accept);
        }

        private void ValidateFields()
        {
            string errorText;

            // Only the code is validated here; the model's error text is wrapped in a resource
            // message and shown as non-serious.
            if (!_model.IsCodeValid(out _codeErrorPos, out errorText))
            {
                _fieldsAreValid = false;
                errorText = RS.EWD2_CAT_INVALID(errorText);
                EventShowWarning(errorText, false);
            }
            else _fieldsAreValid = true;
        }

        public void CatWarningClosed()
        {
            EventSetFocusToCode(_codeErrorPos);
        }

        public string GetTitle(string text)
        {
            return _model.GetTitle(text);
        }

        public string GetCancelButtonText(string text)
        {
            return _model.GetCancelButtonText(text);
        }

        public bool IsCodeEnabled { get { return _model.IsCodeEnabled; } }
        public bool AreAllOtherEnabled { get { return _model.AreAllOtherEnabled; } }
        public bool IsOKVisible { get { return _model.IsOKVisible; } }

        public string DispCatCode 
        { 
            get { return _model.DispCatCode; } 
            set { _model.DispCatCode = value; }
        }

        public string DispCatDesc
        {
            get { return _model.DispCatDesc; }
            set { _model.DispCatDesc = value; }
        }

        public int LabDistPercent
        {
            get { return _model.LabDistPercent; }
            set { _model.LabDistPercent = value; }
        }

        public int MatDistPercent
        {
            get { return _model.MatDistPercent; }
            set { _model.MatDistPercent = value; }
        }

        public int EquDistPercent
        {
            get { return _model.EquDistPercent; }
            set { _model.EquDistPercent = value; }
        }

        /// <summary>
        /// Read-only here: the view never writes it, it is only reloaded from the model.
        /// </summary>
        public int MktDistPercent { get { return _model.MktDistPercent; } }

        public bool Taxable
        {
            get { return _model.Taxable; }
            set { _model.Taxable = value; }
        }

        public bool OPAble
        {
            get { return _model.OPAble; }
            set { _model.OPAble = value; }
        }

        public bool ShowPrefix
        {
            get { return _model.ShowPrefix; }
            set { _model.ShowPrefix = value; }
        }

        public double MaxLabPercent { get { return _model.MaxLabPercent; } }
        public double MaxMatPercent { get { return _model.MaxMatPercent; } }
        public double MaxEquPercent { get { return _model.MaxEquPercent; } }

        // DELEGATES
        public delegate void DelegateSetStates();
        public delegate void DelegateLoadFieldValues(bool justMktDistPercent);
        public delegate void DelegateSaveFieldValues();
        public delegate void DelegateShowWarning(string msg, bool serious);
        public delegate void DelegateSetFocusToCode(int pos);
        public delegate void DelegateCloseForm(bool accept);
    }
}
