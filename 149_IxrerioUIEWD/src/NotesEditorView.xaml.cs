/*
 * Provides a notes-editor window that closes on Escape. It passes the notes selected in its list
 * to a NotesEditorPresenter and hosts an attachment pad bound to the same presenter. The presenter
 * calls back into the window to focus the pad's rich-text box, and is told before the window
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core.UI;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;
using Key = System.Windows.Input.Key;
namespace Ixrerio.UI.EWD
{
    public class NotesEditorViewWrapper : WindowBase<NotesEditorPresenter, NotesEditorModel>
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Close runs first, and base.OnKeyDown still handles the key afterwards.
            if (e.Key == Key.Escape)
            {
                Close();
            }
            base.OnKeyDown(e);
        }
    }

    public partial class NotesEditorView : NotesEditorViewWrapper
    {
        private NotesEditorPresenter _notesPresenter;

        public NotesEditorView()
        {
            InitializeComponent();
            // The window's height follows its content, while the width stays as set.
            SizeToContent = SizeToContent.Height;
        }

        protected override void OnInitialize(NotesEditorPresenter presenter)
        {
            base.OnInitialize(presenter);

            // The callback is set before the attachment pad is initialized, so the presenter can
            // ask for focus as soon as a note becomes selected.
            presenter.SelectedNoteChanged = FocusRichTextBox;
            _attachmentPadView.Initialize(presenter.AttachmentPadPresenter);

            _notesPresenter = presenter;
            DataContext = presenter;
        }

        private void HandleSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each change replaces the whole selection with a new list, and Cast throws if an item
            // is not a Note.
            _notesPresenter.SelectedNotes = new List<Note>(_listBox.SelectedItems.Cast<Note>());
        }

        public void FocusRichTextBox()
        {
            // BeginInvoke queues the focus request behind the dispatcher's current work, so it
            // takes effect after the selection change has finished.
            Dispatcher.BeginInvoke(
                new Action(() => _attachmentPadView.FocusRichTextBox()));
        }

        private void NotesEditorView_OnClosed(object sender, EventArgs e)
        {
            _notesPresenter.BeforeClose();
        }

        private void AttachmentUploadFailedOkClick(object sender, RoutedEventArgs e)
        {
            // Clearing the flag dismisses the upload-failure message on the attachment pad.
            _presenter.AttachmentPadPresenter.ShowErrorAddingAttachment = false;
        }
    }
}
