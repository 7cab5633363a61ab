using System;
using System.Windows;
using System.Windows.Controls;
using Core.Sys;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.MP.PL.Presenter;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Interaction logic for LinkView.xaml
    /// </summary>
    public partial class LinkView : ControlBase
    {
        private TagPresenter _presenter;

        public LinkView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds one tag presenter; a second call throws.
        /// </summary>
        public void Initialize( [NotNull] TagPresenter presenter )
        {
            if( presenter == null )
            {
                throw new ArgumentNullException( "presenter" );
            }

            if( _presenter != null )
            {
                throw new System.InvalidOperationException( "LinkView has already been initialized" );
            }

            _presenter = presenter;
            DataContext = _presenter;
            _presenter.Initialized();
        }

        #region Events

        private void OnAddItemsClicked( Object sender, RoutedEventArgs e )
        {
            // Pushes any pending edit to the presenter before the item picker opens.
            _presenter.TagChanged();

#if false // SelectPriceListItemsDialog, the view of 048's SelectPriceListItemsPresenter, is in no part (its XAML is not in the tree).
            SelectPriceListItemsDialog dlg = new SelectPriceListItemsDialog();
            dlg.SetOwner( this );
            dlg.Show( _presenter.SelectionPresenter );
#endif
        }

        /// <summary>
        /// Edits are pushed only when the text box loses focus, not on each keystroke.
        /// </summary>
        private void OnFocusLost( object sender, RoutedEventArgs e )
        {
            _presenter.TagChanged();
        }

        #endregion
    }
}
