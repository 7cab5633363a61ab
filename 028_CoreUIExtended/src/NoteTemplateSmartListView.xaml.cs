/*
 * Shows a modal note-template picker and hands the chosen template's note text back through a
 * callback. DoLoadTemplate builds the model, presenter and window, and subscribes to the
 * presenter's close event. When the presenter asks for the add/edit editor, it opens as a nested
 * modal dialog owned by this window. OnClosedCleanUp removes that subscription again.
 */
using System;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI.WPF;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Threading;

namespace Core.UI.Extended
{
    public class NoteTemplateSmartListViewWrapper : WindowBase<NoteTemplateSmartListPresenter, NoteTemplateSmartListModel>
    {
    }

    public partial class NoteTemplateSmartListView : NoteTemplateSmartListViewWrapper
    {
        public NoteTemplateSmartListView()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Height;
        }

        protected override void OnInitialize(NoteTemplateSmartListPresenter presenter)
        {
            // Binds the inner smart list to the presenter's list presenter before the add/edit
            // handler is attached.
            _smartList.Initialize(presenter.SLPresenter);
            presenter.ShowAddEditNoteTemplate += ShowAddEditNote;
        }

        private void ShowAddEditNote(AddEditNoteTemplatePresenter noteTemplatePresenter)
        {
            var v = new AddEditNoteTemplateView();
            v.Initialize(noteTemplatePresenter);
            v.SetOwner(this);
            // Blocks until the editor closes, so the list window waits for it.
            v.ShowDialog();
        }

        protected override void OnClosedCleanUp()
        {
            // Removes the handler so the presenter no longer holds a reference to this closed
            // window.
            if (_presenter != null)
            {
                _presenter.ShowAddEditNoteTemplate -= ShowAddEditNote;
            }
            base.OnClosedCleanUp();
        }

        public static void DoLoadTemplate(UIElement owner, ICoreState coreState, bool isReadOnly, Action<string> callback)
        {
            var forms = new NoteTemplateSmartListView();

            // Starts with an empty template list; the window shows nothing from this code's side
            // until something fills the list.
            var m = new NoteTemplateSmartListModel(coreState, new List<NoteTemplateDoc>());
            var p = new NoteTemplateSmartListPresenter(m, isReadOnly);

            // Runs on close whatever the outcome; the callback runs only when a template was
            // selected.
            p.WindowClosedEvent += mdl =>
            {
                if (mdl.SelectedNoteTemplate != null)
                    SysAction.RunAction(callback, mdl.SelectedNoteTemplate.Note);
            };

            // With no owner, the dialog opens without an owner control.
            if (owner != null) forms.SetOwnerControl(owner);
            forms.ShowDialog(p);
        }
    }
}
