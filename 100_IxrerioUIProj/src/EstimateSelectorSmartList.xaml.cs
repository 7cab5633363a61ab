/*
 * A window for choosing estimates from a smart list. OnInitialize binds the list and gives the
 * IsGreen column the GreenTemplate cell template when that column exists. It also subscribes
 * OpenItemActivityView, which opens a modal ItemActivityView owned by this window. The Unloaded
 * handler removes that subscription and then itself, so it runs only once.
 */
using System.Windows;
using System.Windows.Controls;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Telerik.Windows.Controls;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;



namespace Ixrerio.UI.Proj
{
    public partial class EstimateSelectorSmartList : EstimateSelectorSmartListWrapper
    {
        #region Constructor

        public EstimateSelectorSmartList()
        {
            InitializeComponent();
            SizeToContent = SizeToContent.Manual;
            Unloaded += UnloadControl;
        }

        #endregion

        #region Event Handlers

        private void UnloadControl(object sender, RoutedEventArgs e)
        {
            // _presenter is null if the window unloads before OnInitialize ran.
            if (_presenter != null)
            {
                _presenter.OpenItemActivityView -= DisplayItemActivityView;
            }
            // Removing itself keeps a later Unloaded from running the cleanup twice.
            Unloaded -= UnloadControl;
        }
        #endregion

        #region Override Methods

        protected override void OnInitialize(EstimateSelectorSmartListPresenter presenter)
        {
            _smartListView.Initialize(presenter.SmartListPresenter);

            //attach the greenTemplate to the IsGreen column
            Telerik.Windows.Controls.GridViewColumn col = _smartListView.GetColumn("IsGreen");
            // When the list has no IsGreen column, its default cell template is kept.
            if (col != null)
            {
                // If the resource is missing or not a DataTemplate, the cast yields null and the
                // cell template is cleared.
                col.CellTemplate = Resources["GreenTemplate"] as DataTemplate;
            }

            _presenter.OpenItemActivityView += DisplayItemActivityView;
            base.OnInitialize(presenter);
        }

        #endregion

        #region Private Methods

        private void DisplayItemActivityView(ItemActivityPresenter presenter)
        {
            var view = new ItemActivityView();
            view.Initialize(presenter);
            view.SetOwner(this);
            view.ShowDialog();
        }

        #endregion
    }

    /// <summary>
    /// Closes WindowBase over the presenter and model types, giving the partial class a non-generic
    /// base.
    /// </summary>
    public class EstimateSelectorSmartListWrapper : WindowBase<EstimateSelectorSmartListPresenter, EstimateSelectorSmartListModel>
    {
    }
}
