/*
 * Code-behind for a snapshot list window. It binds the embedded smart list to the presenter's list
 * presenter, and each add event opens a save dialog owned by this window.
 */
namespace Ixrerio.UI.Proj
{
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Presenter;

    public partial class SnapshotSLView
    {
        #region Ctor

        public SnapshotSLView()
        {
            InitializeComponent();

            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;

        }

        protected override void OnInitialize(SnapshotSLPresenter presenter)
        {
            _slSnapShots.Initialize(_presenter.SmartListPresenter);
            presenter.EventOnAdd += OnAdd;
            base.OnInitialize(presenter);
        }
      
        #endregion

        #region Event Handlers

        private void OnAdd(SaveSnapshotPresenter saveSnapshotPresenter)
        {
            var view = new SaveSnapshotView();
            view.SetOwner(this);
            view.Initialize(saveSnapshotPresenter);
            // Opened as a modal dialog, so the list window waits until the save dialog closes.
            view.ShowDialog();

        }

       
        #endregion

    }
}
