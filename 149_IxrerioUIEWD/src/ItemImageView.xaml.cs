/*
 * Shows an item image bound to an ItemImagePresenter and gives the presenter ways to open two more
 * windows: an item definition graphic form and a feature comparison dialog. Initialize sets the
 * data context, installs both callbacks, subscribes to Warning, and only then calls Initialized on
 * the presenter. CleanUpControl unsubscribes from Warning.
 */
using System;
using System.Windows.Controls;

using Core.Sys;
using Core.UI;

using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
    using Ixrerio.MP.EWD.ViewModel.XactContents;
    using Ixrerio.UI.EWD.XactContents.ItemComparison;

    public partial class ItemImageView : ControlBase, IViewControl<ItemImagePresenter, ItemImageModel>
    {
        #region ::  Private Fields

        private ItemImagePresenter _presenter;

        #endregion

        #region ::  Constructors

        public ItemImageView()
        {
            InitializeComponent();
        }

        #endregion

        #region ::  Public Methods

        public void Initialize(ItemImagePresenter presenter)
        {
            // A null presenter leaves the control unwired, and cleanup then skips unsubscribing.
            if (presenter == null)
                return;

            _presenter = presenter;
            DataContext = _presenter;

            _presenter.ShowImageDefView = new Action<Ixrerio.MP.Proj.Presenter.ItemDefGraphicFormPresenter>(ShowImageDefinitionView);
            _presenter.Warning += SendWarning;

            _presenter.ShowFeatureComparisonForm = ShowFeatureComparisonForm;

            // Called last, so anything the presenter does at this point can already use the
            // callbacks and the Warning handler.
            _presenter.Initialized();
        }

        public override void CleanUpControl()
        {
            base.CleanUpControl();
            if (_presenter != null) 
            _presenter.Warning -= SendWarning;

        }

        private void ShowFeatureComparisonForm(ItemFeatureComparisonViewModel viewModel)
        {
            // Opening is queued on the dispatcher, so the caller returns at once instead of
            // waiting on ShowDialog.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                var window = new ItemFeatureComparison();
                window.Initialize(viewModel);
                window.SetOwnerControl(this);
                window.ShowDialog();
            }));

        }

        /// <summary>
        /// Opens item definition in graphical form and configures it to handle the request
        /// </summary>
        /// <param name="presenter">The initialized ItemDefGraphicFormPresenter</param>
        private void ShowImageDefinitionView([NotNull]Ixrerio.MP.Proj.Presenter.ItemDefGraphicFormPresenter presenter)
        {
            var ItemDefGraphicFormView = new Ixrerio.UI.Proj.ItemDefGraphicFormView();
            ItemDefGraphicFormView.SetOwner(this);
            ItemDefGraphicFormView.Initialize(presenter);

            // The form is always created and initialized, but it is shown only when the presenter
            // asks for the information window.
            if (presenter.ShowItemInformationWindow)
            {
                ItemDefGraphicFormView.ShowDialog();
            }
        }

        #endregion
    }
}
