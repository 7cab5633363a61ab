/*
 * List window of missing walls built around a smart list. OnInitialize stores the presenter,
 * initializes the smart list control with SmartListPresenter and subscribes to ShowAddEdit before
 * calling the base class. Each ShowAddEdit event opens a new MissingWallView for the presenter it
 * carries, as a modal child of this window.
 */
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.UI.Proj
{
    public class MissingWallsSLViewWrapper : WindowBase<MissingWallsSLPresenter, MissingWallsSLModel>
    {
    }

    /// <summary>
    /// Interaction logic for MissingWallsSLView.xaml
    /// </summary>
    public partial class MissingWallsSLView : MissingWallsSLViewWrapper
    {
        public MissingWallsSLView()
        {
            InitializeComponent();
        }

        protected override void OnInitialize([NotNull] MissingWallsSLPresenter presenter)
        {
            _presenter = presenter;
            _smartList.Initialize(_presenter.SmartListPresenter);
            presenter.ShowAddEdit += ShowAddEdit;
            base.OnInitialize(presenter);
        }

        private void ShowAddEdit([NotNull] MissingWallPresenter addEditPresenter)
        {
            var form = new MissingWallView();

            form.Initialize(addEditPresenter);
            // Owner is set before ShowDialog so the form is tied to this list window, and
            // ShowDialog blocks until the form closes.
            form.Owner = this;
            form.ShowDialog();
        }
    }
}
