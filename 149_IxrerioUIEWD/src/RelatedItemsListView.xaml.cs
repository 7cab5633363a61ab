using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.Busi.EDPL;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.EWD.Model;
using Core.Sys;
using Core.UI;
using Core.Interface.ITables;
using System.Windows.Controls;
using Core.Data.Res;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Ixrerio.UI.EWD
{
	/// <summary>
	/// This is the View(MVP) for the relatedItemsListView control(s).
	/// </summary>
    public partial class RelatedItemsListView : ControlBase, IViewControl<RelatedItemsListPresenter, RelatedItemsListModel>
    {
        public const string SALVAGE = "Salvage";
        public const string NOTES = "Notes";
        public const string UNIT_PRICE = "UnitPrice";
        public const string REFRESH_UNIQUE_NAME = "CellRefreshSearch";
        public const string ITEM_PROPERTIES = "Item Properties";

        private Dictionary<string, ColumnMenuSyncronize> _lineItemColumns = new Dictionary<string, ColumnMenuSyncronize>();
        private readonly ObservableCollection<RadMenuItem> _lineItemHeaderContextMenu = new ObservableCollection<RadMenuItem>();
        private readonly ObservableCollection<RadMenuItem> _rowContextMenu = new ObservableCollection<RadMenuItem>();
        RelatedItemsListPresenter _presenter;

        public RelatedItemsListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be called once before the control is used. The presenter becomes the DataContext
        /// that the double-click handler casts back, and the menus are built here, so the column
        /// visibility read at this point becomes each column's restore default.
        /// </summary>
        public void Initialize([NotNull] RelatedItemsListPresenter presenter)
        {
            _presenter = presenter;
            _presenter.YesNoQuestion += AskYesNoQuestion;
            _presenter.Warning += SendWarning;
            this.DataContext = presenter;
            InitializeContextMenusAndDefaults();

            if (!_presenter.EstData.Xm8State.IsAvailable(AvailableEnum.Coverages))
            {
                // The lookup is by UniqueName "Coverage" from the XAML. If that column is not a
                // QuickEntryDataColumn the cast gives null and the column is left visible.
                QuickEntryDataColumn coverageColumn = _relatedItemsListGrid.Columns["Coverage"] as QuickEntryDataColumn;
                if (coverageColumn != null)
                {
                    // Marking it unavailable makes show, show all and restore skip this column, so
                    // it stays hidden. Its show menu item was already built while it was still
                    // visible, so that item stays collapsed.
                    coverageColumn.IsUnavailableColumn = true;
                    coverageColumn.IsVisible = false;
                }
            }
        }

        /// <summary>
		/// override to make sure that we properly unhook all event handlers.
        /// </summary>
        public override void CleanUpControl()
        {
            // With no presenter, Initialize never hooked anything and the base cleanup is skipped
            // as well.
            if (_presenter == null)
                return;

            _presenter.YesNoQuestion -= AskYesNoQuestion;
            _presenter.Warning -= SendWarning;
            base.CleanUpControl();
        }

        /// <summary>
        /// This method loops through each of the grid columns found and populates the RadContextMenu
        /// and adds it to the columnvisibility dictionary. (AR#21010) and 'sets' the visibility of
        /// each column according to the properties of each column
        /// </summary>
        void InitializeContextMenusAndDefaults()
        {
            AddDefaultHeaderContextMenuItems(_lineItemHeaderContextMenu);

            // Columns are keyed by x:Name. A duplicate name would make Dictionary.Add throw, so
            // every column needs a unique x:Name. A column with no x:Name would pass a null key,
            // and Add throws on that too.
            foreach (GridViewColumn column in _relatedItemsListGrid.Columns)
            {
                string columnX = (string)column.GetValue(FrameworkElement.NameProperty);
                string columnName = GetColumnDisplayName(column);

				//Don't show depreciation when the state does not handle it. (e.g IN ROI)
				if (columnX == "_depreciationColumn" && !_presenter.DepreciationAvailable)
				{
					column.IsVisible = false;
					continue;
				}

                QuickEntryDataColumn dataColumn = column as QuickEntryDataColumn;

                //Post 21-Dec-2011.  There were two show menu items for every column that wasn't lineitem-only
                bool alreadyAdded = false;

                // The header item is built only to copy its visibility and is never added to a
                // menu. Each GetNewShowContextMenuItem call still hooks a click handler.
                RadMenuItem headerClickMenuItem = GetNewShowContextMenuItem(columnX, columnName, column);
                RadMenuItem showClickMenuItem = GetNewShowContextMenuItem(columnX, columnName, column);
                showClickMenuItem.Visibility = headerClickMenuItem.Visibility = column.IsVisible ? Visibility.Collapsed : Visibility.Visible;
                
                // This was added in the front end as these columns do not need their visibility hooked up. As the 
                // results they do not need to appear twice in the list; therefore we will break early and move on
                // to the next item. (AR21582)
                if (dataColumn != null && !dataColumn.IsUnavailableColumn && dataColumn.IsLineItemonlyColumn)
                {
                    _lineItemHeaderContextMenu.Add(showClickMenuItem);
                    _lineItemColumns.Add(columnX, new ColumnMenuSyncronize(column, showClickMenuItem));
                    
                    alreadyAdded = true;
                }

                //Post 21-Dec-2011.  There were two show menuitems for all columns previo.  Added layering to prevent double show sub-menuitems
                if (!alreadyAdded)
                {
                    _lineItemHeaderContextMenu.Add(showClickMenuItem);
                    _lineItemColumns.Add(columnX, new ColumnMenuSyncronize(column, showClickMenuItem));
                }
            }
        }

        /// <summary>
        /// This method builds a RadMenuItem and registers it to an _OnClickHandler.
        /// This method was added as it was used more than once and is an efficient use of code.
        /// </summary>
        /// <param name="name">The _ourheaderName Tag for the radmenuitem</param>
        /// <param name="headerContent">The header for the radmenuitem</param>
        /// <param name="column">GridViewColumns</param>
        /// <returns>RadMenuItem</returns>
        RadMenuItem GetNewShowContextMenuItem(string name, string headerContent, GridViewColumn column)
        {
            var showClickMenuItem = new RadMenuItem();
            showClickMenuItem.Header = RS.CUI_SHOW_COL(headerContent);
            showClickMenuItem.Tag = name;
            showClickMenuItem.Visibility = column.IsVisible ? Visibility.Collapsed : Visibility.Visible;
            showClickMenuItem.Click += ShowItemClick; //Custom one just for CUI

            return showClickMenuItem;
        }

        /// <summary>
        /// This method adds Allows the ability to hide a column based on whether or not the user selected
        /// to show that column. (This is opposed to the filter option which hides a column1
        /// </summary>
        /// <param name="contextMenu"></param>
        void AddDefaultHeaderContextMenuItems(ObservableCollection<RadMenuItem> contextMenu)
        {
            contextMenu.Clear();

            RadMenuItem restoreDefaults = new RadMenuItem() { Header = RS.RESTORE };
            restoreDefaults.Click += restoreDefaults_Click;

            RadMenuItem hideThis = new RadMenuItem() { Header = RS.CUI_HIDE_COL };
            hideThis.Click += HideThisClick;

            RadMenuItem showAll = new RadMenuItem() { Header = RS.CUI_SHOW_ALL_COL };
            showAll.Click += showAll_Click;

            contextMenu.Add(restoreDefaults);
            contextMenu.Add(hideThis);
            contextMenu.Add(showAll);
        }
        /// <summary>
        /// This method ensures that only the appropriate context menu is shown.
        /// As Desired Results demand the right click should open up the header
        /// context menu -- OR -- the row context menu but never both.
        /// </summary>
        private void RadContextMenuOpening(object sender, RadRoutedEventArgs e)
        {
            // The same menu instance is reused; its items are swapped each time depending on
            // whether a header, a row or nothing was right-clicked.
            RadContextMenu menu = (RadContextMenu)sender;
            if (menu != null)
            {
                GridViewHeaderCell headerCell = menu.GetClickedElement<GridViewHeaderCell>();
                if (headerCell != null)
                {
                    _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, _lineItemHeaderContextMenu);
                }
                else
                {
                    GridViewRow row = menu.GetClickedElement<GridViewRow>();
                    if (row != null)
                    {
                        _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, _rowContextMenu);
                    }
                    else //No Click
                    {
                        _contextMenu.SetValue(ItemsControl.ItemsSourceProperty, null);
                    }
                }

                // With no items, for example a click outside any header or row, the menu is
                // collapsed so an empty popup does not open.
                if (!_contextMenu.HasItems)
                {
                    _contextMenu.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _contextMenu.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// This method returns a string for the column name
        /// </summary>
        /// <param name="column">GridViewColumn</param>
        /// <returns>string</returns>
        string GetColumnDisplayName(GridViewColumn column)
        {
            // Headers that are not plain strings, such as templated content, fall back to
            // UniqueName. That can be null when neither is set, and the menu text is then built
            // from null.
            string columnHeader = column.Header as string;
            if (!string.IsNullOrEmpty(columnHeader))
            {
                return columnHeader;
            }
            return column.UniqueName;
        }
        /// <summary>
        /// This method sets the ability to show an item based on the column name or colId.
        /// </summary>
        private void ShowItemClick(object sender, RadRoutedEventArgs e)
        {
            RadMenuItem clickedItem = sender as RadMenuItem;
            // The Tag holds the column's x:Name, which is the dictionary key. Only items built by
            // GetNewShowContextMenuItem carry a Tag.
            string columnX = clickedItem.Tag.ToString();
            ColumnMenuSyncronize showColumnData;
            if (_lineItemColumns.TryGetValue(columnX, out showColumnData))
            {
                showColumnData.SetColumnVisibility(true);
            }
        }
        /// <summary>
        /// This method ensures that all available columns (not unavaialable or restricted) are shown
        /// </summary>
        void showAll_Click(object sender, RadRoutedEventArgs e)
        {
            foreach (var item in _lineItemColumns.Values)
            {
                item.SetColumnVisibility(true);
            }
        }
        /// <summary>
        /// This method hides a clicked column if this option is selected
        /// </summary>
        void HideThisClick(object sender, RoutedEventArgs e)
        {
            // The header cell that was right-clicked is read back from the menu. This assumes the
            // menu was opened from a header, which holds because the hide item only appears in the
            // header menu.
            GridViewHeaderCell cell = _contextMenu.GetClickedElement<GridViewHeaderCell>();
            string columnX = ((GridViewColumn)cell.DataColumn).GetValue(FrameworkElement.NameProperty).ToString();
            ColumnMenuSyncronize showColumnData;
            if (_lineItemColumns.TryGetValue(columnX, out showColumnData))
            {
                showColumnData.SetColumnVisibility(false);
            }
        }

        /// <summary>
        /// This menu item restore all columns back to the default visibility set by the client. AR19196
        /// </summary>
        void restoreDefaults_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _lineItemColumns.Values)
            {
                item.RestoreDefault();
            }
        }


        private void RelatedItemsGridCellLoaded(object sender, CellEventArgs e)
        {
            // Cells are recycled by virtualization, so any earlier double-click handler is removed
            // first. Only Item Properties cells then get it back, and no cell ends up with the
            // handler twice.
            IQuickEntryRow rowData = ((FrameworkElement)e.Cell).DataContext as IQuickEntryRow;
            GridViewCellBase cell = e.Cell;
            string columnUniqueName = cell.Column.UniqueName;

            cell.CellDoubleClick -= ItemPropertiesDoubleClick;

            if (columnUniqueName == null || rowData == null)
            {
                return;
            }

            // Salvage cells on rows that are not modify rows or cannot salvage return early, but
            // nothing else is done to them.
            if (columnUniqueName == SALVAGE)
            {
                var modifyRow = rowData as IQuickEntryModifyRow;
                if (modifyRow == null || !modifyRow.CanSalvage)
                {
                    return;
                }
            }
            else if (columnUniqueName == ITEM_PROPERTIES)
            {
                cell.CellDoubleClick += ItemPropertiesDoubleClick;
            }
        }

        private void RelatedItemsGridCellUnloaded(object sender, CellEventArgs e)
        {
            GridViewCellBase cell = e.Cell;

            cell.CellDoubleClick -= ItemPropertiesDoubleClick;
        }

        private void ItemPropertiesDoubleClick(object sender, RoutedEventArgs e)
        {
            // Each double-click opens a new modal properties dialog owned by this control. A null
            // presenter means there is nothing to show.
            var presenter = ((RelatedItemsListPresenter)DataContext).GetItemPropertiesPresenter();
            if (presenter == null)
            {
                return;
            }

            var view = new ItemPropertiesView();
            view.Initialize(presenter);
            view.SetOwnerControl(this);
            view.ShowDialog();
        }
        /// <summary>
        /// Links a column to its "show" menu item, so the item is visible exactly when the column
        /// is hidden. It also keeps the visibility the column had when built, which is used as the
        /// restore default.
        /// </summary>
        private class ColumnMenuSyncronize
        {
            private readonly RadMenuItem _menuItem;
            public bool _isVisibleByDefault;

            public GridViewColumn DataColumn { get; private set; }

            public ColumnMenuSyncronize([NotNull]GridViewColumn column, [NotNull]RadMenuItem menuItem)
            {
                DataColumn = column;
                _menuItem = menuItem;
                _isVisibleByDefault = DataColumn.IsVisible;
            }

            public void SetColumnVisibility(bool isVisible)
            {
                // Unavailable columns ignore every visibility change, including restore, so they
                // stay as Initialize left them.
                if (DataColumn is QuickEntryDataColumn && ((QuickEntryDataColumn)DataColumn).IsUnavailableColumn)
                {
                    return;
                }
                DataColumn.IsVisible = isVisible;
                _menuItem.Visibility = isVisible ? Visibility.Collapsed : Visibility.Visible;
            }

            public void RestoreDefault()
            {
                SetColumnVisibility(_isVisibleByDefault);
            }
        }
    }
}
