/*
 * Code-behind for a pane that uses its TagMaterialPanePresenter as its binding source and gives
 * the presenter callbacks to open contact and tag smart-list dialogs and to show snackbars.
 * Initialize must run before the presenter is used, and CleanUpControl removes the same hooks.
 */
using System.Windows.Controls;
using Core.Sys.Windows;
using Core.UI;
using Ixrerio.MP.Contact.Model;
using Ixrerio.MP.Contact.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Contact;

namespace Ixrerio.UI.Global
{
    public partial class TagMaterialPaneView : ControlBase, IViewControl<TagMaterialPanePresenter, TagMaterialPaneModel>
    {
        private TagMaterialPanePresenter _presenter;

        public TagMaterialPaneView()
        {
            InitializeComponent();
        }

        public void Initialize(TagMaterialPanePresenter presenter)
        {
            // The presenter is stored for cleanup and also becomes the DataContext, so the XAML
            // bindings resolve against it.
            DataContext = _presenter = presenter;

            _presenter.ShowContactSmartList = OpenDialogWithOpaqueParent<ContactSmartListView, ContactSmartListPresenter, ContactSmartListModel>;
            _presenter.ShowTagSmartList = OpenDialogWithOpaqueParent<TagListView, TagSmartListPresenter, TagSmartListModel>;
            _presenter.ShowSnackbarEvent += ShowSnackbar;
            // Initialized is called last so that the presenter already has both dialog callbacks
            // and the snackbar handler.
            _presenter.Initialized();
        }

        public override void CleanUpControl()
        {
            // If Initialize never ran, only the base cleanup happens.
            if (_presenter != null)
            {
                _presenter.Cleanup();
                // Clearing the delegates and the event handler drops the presenter's references
                // back to this view.
                _presenter.ShowContactSmartList = null;
                _presenter.ShowTagSmartList = null;
                _presenter.ShowSnackbarEvent -= ShowSnackbar;
            }
            base.CleanUpControl();
        }
    }
}
