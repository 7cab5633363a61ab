/*
 * Ties the notes screen to a NotesPresenter. Each RTF editor gets the result of its own
 * GetRtfEditorPresenter call, and the grouping tree gets the presenter's tree presenter. Room
 * editor saves are redirected to the presenter for the group currently selected in the tree.
 * Import requests open DefaultNotesView as a modal dialog. OnDetatchEvents removes the
 * subscriptions made in Initialize.
 */
namespace Ixrerio.UI.WorkOrder
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Core.Sys;
    using Core.UI;
    using Core.UI.Extended;
    using Telerik.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Ixrerio.MP.WorkOrder.Presenter;
    using Ixrerio.MP.WorkOrder.Model;
    using Ixrerio.UI.Global;

    /// <summary>
    /// Interaction logic for NotesView.xaml
    /// </summary>
    public partial class NotesView : IViewControl<NotesPresenter, NotesModel>
    {
        private NotesPresenter _presenter;

        public NotesView()
        {
            InitializeComponent();
        }

        public void Initialize(NotesPresenter presenter)
        {
            DataContext = presenter;
            _presenter = presenter;
            _rtfCatEditor.Initialize(presenter.GetRtfEditorPresenter());
            _rtfRoomEditor.Initialize(presenter.GetRtfEditorPresenter());
            _groupingTreeControl.Initialize(presenter.GroupingTreeControlPresenter);
            _rtfRoomEditor.SaveAsync += RtfRoomEditorOnSaveAsync;
            presenter.YesNoQuestion += AskYesNoQuestion;
            presenter.Warning += SendWarning;
            presenter.ShowImportNoteView += OnShowImportViewClicked;
            // Initialized runs last, after every handler is attached, so any event raised during
            // it reaches this view.
            presenter.Initialized();
        }

        protected override void OnDetatchEvents()
        {
            if (_rtfRoomEditor != null)
            {
                _rtfRoomEditor.SaveAsync -= RtfRoomEditorOnSaveAsync;
            }

            if (_presenter != null)
            {
                _presenter.Warning -= SendWarning;
                _presenter.YesNoQuestion -= AskYesNoQuestion;
                _presenter.ShowImportNoteView -= OnShowImportViewClicked;
            }

            base.OnDetatchEvents();
        }

        /// <summary>
        /// Shows the dialog for importing default notes.
        /// </summary>
        private void OnShowImportViewClicked(DefaultNotesPresenter presenter)
        {
            DefaultNotesView view = new DefaultNotesView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }

        private void RtfRoomEditorOnSaveAsync(Action<bool> action)
        {
            // The note is saved for the group selected in the tree at save time. The editor's
            // callback gets true only once the presenter invokes the completion delegate, not when
            // this call returns.
            _presenter.SaveRoomNote(_presenter.GroupingTreeControlPresenter.SelectedGroup.ID, false, () =>
                {
                    // Must call action after saving note
                    action(true);
                });
        }
    }
}
