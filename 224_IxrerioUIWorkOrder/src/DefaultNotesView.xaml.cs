/*
 * WPF window for default notes: on initialization it connects the smart list and RTF editor views
 * to the presenter's sub-presenters. It also subscribes to the presenter's ShowAddEditNote event,
 * and each raise opens a modal add/edit note window.
 */
using System;
using System.Windows;
using Ixrerio.MP.WorkOrder.Presenter;

namespace Ixrerio.UI.WorkOrder
{
    /// <summary>
    /// Interaction logic for DefaultNotesView.xaml
    /// </summary>
    public partial class DefaultNotesView : DefaultNotesViewWrapper
    {
        public DefaultNotesView()
        {
            InitializeComponent();

            // Set after InitializeComponent, so it overrides any XAML setting and the window keeps
            // its given size instead of fitting its content.
            this.SizeToContent = SizeToContent.Manual;
        }

        protected override void OnInitialize(DefaultNotesPresenter presenter)
        {
            // With a null presenter the sub-views and the event are skipped, but the base still
            // initializes.
            if (presenter != null)
            {
                _smartListView.Initialize(presenter.SlPresenter);
                _defaultNoteEditorView.Initialize(
                    presenter.GetRtfEditorPresenter());
                presenter.ShowAddEditNote += new Action<AddEditDefaultNotePresenter>(OnShowAddEditDefaultNote);
            }
            base.OnInitialize(presenter);
        }

        void OnShowAddEditDefaultNote(
            AddEditDefaultNotePresenter presenter)
        {
            AddEditDefaultNoteView view = new AddEditDefaultNoteView();
            view.Initialize(presenter);
            // Blocks until the add/edit window closes.
            view.ShowDialog();
        }
    }
}
