/*
 * Dialog view that edits one note text and is driven by its presenter through events. OnInitialize
 * subscribes four presenter events, so the presenter can ask the view to copy the text box into
 * Note, load Note back into the box, place the caret or show a warning. The base initialization
 * runs only after these handlers are attached. Button clicks and the closing of a warning box are
 * passed back to the presenter, which decides what follows.
 */
using System.Windows;
using Core.MP.Model;
using Core.UI;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.UI.Proj
{
    public class PriceNoteFormViewWrapper : WindowBase<PriceNoteFormPresenter, PriceNoteFormModel>
    {
    }

    /// <summary>
    /// Interaction logic for PriceNoteFormView.xaml
    /// </summary>
    public partial class PriceNoteFormView : PriceNoteFormViewWrapper
    {
        public PriceNoteFormView()
        {
            InitializeComponent();

            // The window grows or shrinks to fit its content in both directions.
            SizeToContent = SizeToContent.WidthAndHeight;
        }

        protected override void OnInitialize(PriceNoteFormPresenter presenter)
        {
            _presenter.EventShowWarning += ShowWarning;
            _presenter.EventFocusNote += FocusNote;
            _presenter.EventSaveFieldValues += SaveFieldValues;
            _presenter.EventLoadFieldValues += LoadFieldValues;

            Title = presenter.GetTitle();

            base.OnInitialize(presenter);
        }


        #region Presenter Event Handlers

        private void ShowWarning(string msg, bool serious)
        {
            // Both box kinds call ShowWarningClosed when dismissed, so the presenter hears back
            // either way.
            if(serious)
                MessageBoxNew.SeriousError(this, msg, ShowWarningClosed);
            else
                MessageBoxNew.Warning(this, msg, ShowWarningClosed);
        }

        #endregion


        #region View Event Handlers

        /// <summary>
        /// The result and model of the box are ignored; the presenter is only told that the box
        /// closed.
        /// </summary>
        private void ShowWarningClosed(Core.MP.Model.Result result, MessageBoxModel model)
        {
            _presenter.NoteWarningClosed();
        }

        private void FocusNote(int pos)
        {
            _note.Focus();
            // pos is a character index in the text, so 0 puts the caret before the first
            // character.
            _note.SelectionStart = pos;
        }

        private void SaveFieldValues()
        {
            // This is the counterpart of LoadFieldValues and copies in the opposite direction.
            _presenter.Note = _note.Text;
        }

        private void LoadFieldValues()
        {
            _note.Text = _presenter.Note;
        }

        #endregion


        #region User Interaction Handlers

        private void OkBtnClick(object sender, RoutedEventArgs e)
        {
            _presenter.OkPressed();
        }

        private void CancelBtnClick(object sender, RoutedEventArgs e)
        {
            _presenter.CancelPressed();
        }

        #endregion
    }
}
