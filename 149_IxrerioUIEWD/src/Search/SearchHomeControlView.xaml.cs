/*
 * Code-behind for a search home view whose tree is fully expanded once it loads and is otherwise
 * kept from expanding or collapsing. A flag set around ExpandAll lets the preview-expand handler
 * let that one expansion through. A key-up in the suggest box runs the view model's search
 * command, so Initialize must run before any typing.
 */
using System;
using System.CodeDom;
using Telerik.Windows;
using Telerik.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Ixrerio.Busi.Search;
using Ixrerio.MP.EWD.ViewModel.Search;
using Core.UI;
using Ixrerio.UI.EWD.XactContents.Search;

namespace Ixrerio.UI.EWD.Search
{
    public partial class SearchHomeControlView: Core.UI.ControlBase
    {
        private SearchHomeControlViewModel _viewModel;
        /// <summary>
        /// True only while RadTreeView_Loaded is calling ExpandAll; the preview-expand handler
        /// reads it.
        /// </summary>
        bool _autoExpanding = false;

        public SearchHomeControlView()
        {
            InitializeComponent();
        }

        public void Initialize(SearchHomeControlViewModel viewModel)
        {
            _viewModel = viewModel;
            DataContext = _viewModel;
        }

        void RadTreeView_PreviewCollapsed(object sender, RadRoutedEventArgs e)
        {
            // Handling the preview event stops every collapse, so nodes stay open.
            e.Handled = true;
        }

        void RadTreeView_PreviewExpanded(object sender, RadRoutedEventArgs e)
        {
            if (!_autoExpanding)
            {
                e.Handled = true;
            }
        }

        void RadTreeView_Loaded(object sender, RoutedEventArgs e)
        {
            //workaround to get treeview expanded by default (only way I know how to do this without expand property always being true)
            _autoExpanding = true;
            _treeDropDown.ExpandAll();
            _autoExpanding = false;
        }

        void _autoSuggestSearchBox_KeyUp(object sender, EventArgs e)
        {
            // Runs on every key-up with no parameter; _viewModel is null until Initialize runs.
            _viewModel.SearchCommand.Execute(null);
        }
    }
}
