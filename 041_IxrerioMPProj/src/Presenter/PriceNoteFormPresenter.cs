using System;
using Core.Data.Res;
using Core.Sys;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// Dialog presenter for editing a single price note. The view supplies four delegates: load
    /// field values, save field values, focus the note at a position, and show a warning.
    /// Initialized loads the values, then places the caret at the end of the note. OK copies the
    /// view's fields into the model, validates through a callback from the model, and closes as
    /// accepted only when valid. An invalid note shows a warning, and NoteWarningClosed refocuses
    /// the note. Cancel closes as not accepted.
    /// </summary>
    public class PriceNoteFormPresenter : PresenterDialog<PriceNoteFormModel>
    {
        #region Delegates

        public delegate void DelegateFocusNote(int pos);

        public delegate void DelegateLoadFieldValues();

        public delegate void DelegateSaveFieldValues();

        public delegate void DelegateShowWarning(string msg, bool serious);

        #endregion

        #region Fields

        /// <summary>
        /// Set only inside the validation callback and read by OkPressed's completion action.
        /// </summary>
        private bool _fieldsAreValid;

        #endregion

        #region Waypoint Methods

        public PriceNoteFormPresenter(PriceNoteFormModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
            TestEvents();
            // The delegates are called through Invoke without null checks, so the view must assign
            // them before Initialized runs.
            EventLoadFieldValues.Invoke();
            // The position is the note length, which is its end; for the note "ABC" it is 3.
            EventFocusNote.Invoke(Note.Length);
        }

        private void TestEvents()
        {
        }

        public void OkPressed()
        {
            // Saving comes first so validation sees the text currently shown in the view.
            EventSaveFieldValues.Invoke();
            // Closing happens inside the callback, so the dialog stays open until IsNoteValid
            // reports back.
            ValidateFields(() =>
                               {
                                   if (_fieldsAreValid)
                                   {
                                       CloseForm(true);
                                   }
                               });
        }

        public void CancelPressed()
        {
            CloseForm(false);
        }

        public void NoteWarningClosed()
        {
            EventFocusNote.Invoke(Note.Length);
        }

        private void CloseForm(bool accept)
        {
            // The outcome is stored before CloseWindow so the caller can read it afterwards.
            _model.DialogAccepted = accept;
            CloseWindow();
        }

        private void ValidateFields(Action onValidateComplete)
        {
            _model.IsNoteValid(delegate(string reason)
                               {
                                   // A null or empty reason means valid; any other reason is shown
                                   // as a non-serious warning, and the dialog stays open.
                                   if (string.IsNullOrEmpty(reason))
                                   {
                                       _fieldsAreValid = true;
                                   }
                                   else
                                   {
                                       _fieldsAreValid = false;
                                       EventShowWarning.Invoke(reason, false);
                                   }
                                   onValidateComplete();
                               });
        }

        public string GetTitle()
        {
            return _model.GetTitle();
        }

        #endregion

        #region Exposed Properties

        // Fields

        public string Note
        {
            get { return _model.Note; }

            set { _model.Note = value; }
        }

        public int PriceNoteMaxLength
        {
            // A fixed value for the view to bind; the presenter doesn't trim Note to it.
            get { return 13; }
        }

        // Events
        public DelegateShowWarning EventShowWarning { get; set; }

        public DelegateFocusNote EventFocusNote { get; set; }

        public DelegateLoadFieldValues EventLoadFieldValues { get; set; }

        public DelegateSaveFieldValues EventSaveFieldValues { get; set; }

        #endregion
    }
}
