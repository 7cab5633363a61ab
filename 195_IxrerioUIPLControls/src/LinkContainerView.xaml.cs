/*
 * Fills a panel with one LinkView for each tag whose name is in a filter list, and rebuilds the
 * panel whenever the bound TagCollectionPresenter raises its list-changed event. Initialize must
 * be called once with a non-null presenter before any rebuild can happen; it sets the data context
 * and subscribes the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Ixrerio.MP.PL.Presenter;
using Core.UI;

namespace Ixrerio.UI.PLControls
{
    /// <summary>
    /// Interaction logic for LinkContainerView.xaml
    /// </summary>
    public partial class LinkContainerView : ControlBase
    {
        private TagCollectionPresenter _presenter;
        private List<String> _filters;

        public LinkContainerView()
        {
            InitializeComponent();
        }

        ~LinkContainerView()
        {
            if( _presenter != null )
            {
                _presenter.EventTagListChanged -= OnTagListChanged;
                _presenter = null;
            }
        }

        public void Initialize( TagCollectionPresenter presenter, List<String> filters )
        {
            if( presenter == null )
            {
                throw new ArgumentNullException( "presenter" );
            }

            if( _presenter != null )
            {
                throw new System.InvalidOperationException( "LinkContainerView already initialized" );
            }

            // The list is stored as passed, and a null list is accepted here but makes each later
            // rebuild throw at Contains.
            _filters = filters;
            _presenter = presenter;
            DataContext = presenter;
            _presenter.EventTagListChanged += OnTagListChanged;
        }

        #region Events

        private void OnTagListChanged()
        {
            // Clearing first makes every change rebuild the panel from scratch instead of adding
            // views beside the old ones.
            _pnlLinkViewLayout.Children.Clear();

            IEnumerator<TagPresenter> items = _presenter.TagPresenters;
            while( items.MoveNext() )
            {
                TagPresenter item = items.Current;
                // Tags whose name is not in the filter list get no view; for example, filters {A,
                // B} with tags A and C yields one LinkView.
                if( _filters.Contains( item.TagName ) )
                {
                    LinkView view = new LinkView();
                    view.Initialize( item );
                    _pnlLinkViewLayout.Children.Add( view );
                }
            }
        }

        #endregion
    }
}
