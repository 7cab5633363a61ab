using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.Sys;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Model.XactContents;
using Ixrerio.MP.EWD.ViewModel.XactContents;
using Ixrerio.UI.Converters;
using Control = System.Windows.Controls.Control;

namespace Ixrerio.UI.EWD.XactContents.Search
{
    /// <summary>
    /// Grid column whose cells host a SearchImageButton bound to the row's search status.
    /// </summary>
    public class SearchColumn : GridViewDataColumn
    {
        public override FrameworkElement CreateCellElement([NotNull] GridViewCell cell, [NotNull] object dataItem)
        {

            var gridRow = dataItem as InventoryGridRow;

            GridViewDataControl grid = cell.ParentRow != null ? cell.ParentRow.GridViewDataControl : null;

            //No row content or not attached to a grid.
            if (gridRow == null || gridRow.IsDetachedNote || grid == null)
            {
                return null;
            }

            //Item is orphaned, has no viewmodel.
            var viewModel = grid.DataContext as InventoryGridViewModel;
            if (viewModel == null)
            {
                return null;
            }

            //get the button or create it if this is the first time being viewed.
            var button = cell.Content as SearchImageButton;
            if (button == null)
            {
                //Create the button and bind some properties:
                button = new SearchImageButton(gridRow.SearchStatus);
                button.SetBinding(SearchImageButton.StatusProperty,      new Binding("SearchStatus"));

                // The button is disabled whenever the grid's view model is read-only.
                var bind = new Binding
                {
                    Source = grid.DataContext,
                    Path = new PropertyPath("IsReadOnly"),
                    Converter = new InvertedBoolConverter()
                };
                button.SetBinding(Control.IsEnabledProperty, bind);

                // The button is hidden for rows whose IsDistributed is true.
                var vis = new Binding
                {
                    Path = new PropertyPath("IsDistributed"),
                    Converter = new InvertedBoolToVisibilityConverter()
                };
                button.SetBinding(Control.VisibilityProperty, vis);

                //Wire the search delegate.
                button.PerformSearch = viewModel.PerformSearch;
            }
            else
            {
                //Check the cache with the new datacontext.
                button.checkCacheWithDataContext();
            }
            return button;
        }
    }
    
}
