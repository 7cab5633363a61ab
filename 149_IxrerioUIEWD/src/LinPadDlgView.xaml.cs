/*
 * Dialog window that shows the line item pad beside a list of related items, each initialised from
 * the dialog presenter. Work that needs measured layout waits for the first Loaded event: it sizes
 * the related card to its grid row, selects the category, fills the pad data and focuses the
 * category. The handler removes itself so this runs once. Later size changes keep the card height
 * matched to the row.
 */
using System.Windows;
using Core.UI;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.UI.EWD
{
	public class LinPadDlgViewWrapper : WindowBase<LinPadDlgPresenter, LinPadDlgModel>
	{
	}
	
    /// <summary>
    /// Interaction logic for LinPadDlgView.xaml
    /// </summary>
    public partial class LinPadDlgView : LinPadDlgViewWrapper
    {
        #region Constructors
        public LinPadDlgView()
        {
            InitializeComponent();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// A null presenter skips all setup, including the Loaded handler.
        /// </summary>
        protected override void OnInitialize(LinPadDlgPresenter presenter)
        {
            if (presenter is not null)
            {
                _lineItemPad.Initialize(presenter.LineItemPadPresenter);
                _relatedItemsList.Initialize(presenter.RelatedItemsListPresenter);
                DataContext = presenter;

                Loaded += HandleFirstTimeLoad;
            }
        }
        #endregion

        #region Event Handlers

        private void HandleFirstTimeLoad(object sender, RoutedEventArgs args)
        {
            Loaded -= HandleFirstTimeLoad;
            _relatedCard.Height = _relatedRow.ActualHeight;
            // _presenter is not declared in this class, so it comes from the base window.
            _presenter.SetSelectedCategory();
            _presenter.LineItemPadPresenter.SetPadData();
            _presenter.LineItemPadPresenter.SetFocusToCategory();
        }

        /// <summary>
        /// Only the line item pad is cleaned up here.
        /// </summary>
        public void Cleanup()
        {
            _lineItemPad.CleanUpControl();
        }

        #endregion

        #region Private Methods

        private void HandleSizeChanged(object sender, SizeChangedEventArgs e)
        {
            _relatedCard.Height = _relatedRow.ActualHeight;
        }

        #endregion
    }
}
