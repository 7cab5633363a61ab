/*
 * Hosts the project center: it sets up the smart-list and preview child views and keeps the
 * docking layout in sync with the presenter. Initialize first hands the presenter the layout as
 * built, then applies any layout saved in UIDoc, and subscribes to the presenter's events. Through
 * those events the presenter asks the view to save, reset or show a dialog. Layouts travel as
 * text: GetCurrentLayout serializes the docking control and LoadLayout feeds the text back as
 * UTF-8 bytes.
 */
using System.IO;
using System.Text;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.App;
using Ixrerio.UI;
using Ixrerio.UI.Proj;

namespace Ixrerio.App.Helper
{
    /// <summary>
    /// Interaction logic for ProjectCenterView.xaml
    /// </summary>
    public partial class ProjectCenterView : ControlBase, IViewControl<ProjectCenterPresenter, ProjectCenterModel>
    {
        private ProjectCenterPresenter _presenter;
        public ProjectCenterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the ProjectCenterView with the given presenter.
        /// </summary>
        /// <param name="presenter"></param>
        public void Initialize(ProjectCenterPresenter presenter)
        {
            DataContext = _presenter = presenter;

            _projectSLView.Initialize(presenter.ProjectSmartListViewModel);

            _projectPreview.Initialize(presenter.ProjectPreviewPresenter);

            _presenter.ResetLayoutEvent += OnResetLayout;
            _presenter.SaveLayoutEvent += OnSaveLayout;
            _presenter.CleanUpEvent += OnCleanUp;
            _presenter.ShowRecycleBinEvent += ShowRecycleBin;


            // The layout is captured before any saved layout is loaded, so the original handed
            // back later through ResetLayoutEvent is the layout the control was built with.
            _presenter.SaveOriginalLayout(GetCurrentLayout());

            string layout = _presenter.UIDoc.ProjectCenterLayout;
            // A null or empty saved layout leaves the built-in layout in place and skips the
            // presenter's saved-layout and constraint steps.
            if (!string.IsNullOrEmpty(layout))
            {
                LoadLayout(layout);
                _presenter.LoadSavedLayout();
                _presenter.ApplyLayoutConstriants();
            }


            // These subscriptions come after the layout steps, so none of the layout calls above
            // can raise them into this view.
            _presenter.OpenItemUploadView += ShowItemUploadView;
            _presenter.ConfirmUpload += ConfirmUploads;

            _presenter.OnShowMessageBox += ShowMessageBox;
        }

        private void OnCleanUp()
        {
            // Removes every subscription made in Initialize, including this handler itself, so the
            // presenter no longer references the view.
            _presenter.ResetLayoutEvent -= OnResetLayout;
            _presenter.SaveLayoutEvent -= OnSaveLayout;
            _presenter.CleanUpEvent -= OnCleanUp;
            _presenter.ShowRecycleBinEvent -= ShowRecycleBin;
            _presenter.OpenItemUploadView -= ShowItemUploadView;
            _presenter.ConfirmUpload -= ConfirmUploads;
            _presenter.OnShowMessageBox -= ShowMessageBox;
        }

        private void ShowRecycleBin(RecycleBinSLPresenter recycleBinSLPresenter)
        {
            var view = new RecycleBinSLView();
            view.SetOwner(this);
            view.Initialize(recycleBinSLPresenter);

            view.ShowDialog();

        }

        private void OnSaveLayout()
        {
            // Stores the current layout on UIDoc as text; Initialize reads this same property to
            // restore it.
            _presenter.UIDoc.ProjectCenterLayout = GetCurrentLayout();
        }

        private void OnResetLayout(string originalLayout)
        {
            LoadLayout(originalLayout);
        }

        private void ShowMessageBox(string title, string message)
        {
            MessageBoxNew.Info(this, title, message, (d, e) => { });
        }

        private void ShowItemUploadView(ItemUploadPresenter presenter)
        {
            var view = new ItemUploadView();
            view.SetOwner(this);
            view.AddEvents(presenter);
            // Shown modelessly, unlike the recycle bin and confirmation dialogs, which block until
            // closed.
            view.Show(presenter);
        }

        private void ConfirmUploads(ConfirmationDialogPresenter presenter)
        {
            var view = new ConfirmationDialogView();
            view.SetOwner(this);
            view.ShowDialog(presenter);
        }

        private string GetCurrentLayout()
        {
            var memStream = new MemoryStream();
            _projectCenterDocking.SaveLayout(memStream);
            // SaveLayout leaves the stream position at its end, so the stream is rewound before
            // reading or the result would be empty.
            memStream.Seek(0, SeekOrigin.Begin);
            // StreamReader reads UTF-8 by default, matching the encoding LoadLayout uses to turn
            // the text back into bytes.
            var stream = new StreamReader(memStream);

            return stream.ReadToEnd();
        }

        private void LoadLayout(string layout)
        {
            _projectCenterDocking.SafeLoadLayout(Encoding.UTF8.GetBytes(layout));
        }
    }
}
