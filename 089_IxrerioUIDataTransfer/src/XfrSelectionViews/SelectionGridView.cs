/*
 * Telerik grid that exposes its selection as a bindable collection of ISmartListRow and offers a
 * header context menu for hiding, showing and restoring columns. The constructor configures the
 * grid and wires one shared RadContextMenu whose items come from the _headerContextMenu
 * collection, and each opening over a header cell rebuilds that collection from the current
 * columns. Selection flows both ways: grid changes are copied into BindableSelectedItems, and a
 * new bound collection is pushed back into the grid while _clearingItems mutes the echo. The first
 * Loaded event snapshots the column layout that Restore later reapplies, and CleanUp detaches the
 * handlers when the owner tears down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Data.Res;
using Core.Sys;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

// ReSharper disable once CheckNamespace
namespace Ixrerio.UI.DataTransfer.XfrSelectionViews {
    public class SelectionGridView : RadGridView {
        #region Fields
        #region Private Fields
        /// <summary>
        /// Set while a bound collection is being copied into the grid so OnSelectionChanged does
        /// not write the grid's selection back into the property.
        /// </summary>
        private bool _clearingItems;                                         
        private RadContextMenu _contextMenu;                              
        [NotNull]
        private readonly ObservableCollection<ContextMenuController> _headerContextMenu = new ObservableCollection<ContextMenuController>();
        /// <summary>
        /// Column layout captured on first load; stays null until then.
        /// </summary>
        private ViewDoc _viewDefaults;
        #endregion  // Private Fields
        #endregion  // Fields

        #region Constructor and Destructor
        public SelectionGridView() {
            ResourceDictionaryBase.SetDictionaryForControl(this);
            Style = new Style(typeof (SelectionGridView), Resources["Xm8RadGridViewStyle"] as Style);
            AutoGenerateColumns = false;
            ShowGroupPanel = false;
            IsFilteringAllowed = false;
            CanUserFreezeColumns = false;
            RowIndicatorVisibility = Visibility.Collapsed;
            EditTriggers = GridViewEditTriggers.CellClick;
            SelectionChanged += OnSelectionChanged;
            RowHeight = 20d;
            GridContextMenu.Opened += OnContextMenuOpened;
            GridContextMenu.ItemTemplate = (DataTemplate) Resources["MenuItemTemplate"];
            GridContextMenu.ItemContainerStyle = (Style) Resources["ContextMenuStyle"];
            // The menu renders this collection directly, so rebuilding it changes the menu items.
            GridContextMenu.SetCurrentValue(System.Windows.Controls.ItemsControl.ItemsSourceProperty, _headerContextMenu);
            SetValue(RadContextMenu.ContextMenuProperty, GridContextMenu);
            Loaded += SetData;
        }
        #endregion // Constructor and Destructor  
      
        #region Private Methods
        /// <summary>
        /// Order matters: the three fixed commands occupy indices 0 to 2, which OnShowAll skips.
        /// </summary>
        private void BuildHeaderContextMenu() {     
            ContextMenuController restoreDefaults = new ContextMenuController("restore", RS.CUI_RESTORE_COL_DEF, OnRestoreDefaults);
            ContextMenuController hideSelectedColumn = new ContextMenuController("hide", RS.CUI_HIDE_COL, OnHideSelectedColumn);
            ContextMenuController showAllColumns = new ContextMenuController("showAll", RS.CUI_SHOW_ALL_COL, OnShowAll);       
            _headerContextMenu.Add(restoreDefaults);
            _headerContextMenu.Add(hideSelectedColumn);
            _headerContextMenu.Add(showAllColumns);
            int numberVisible = 0;
            foreach (GridViewColumn column in Columns) {                
                var header = column.Header.ToString();
                if (!string.IsNullOrEmpty(header)) {  
                    if(column.IsVisible){                                
                        ++numberVisible ;
                    }
                    // One entry per named column, keyed by header text, shown only while that
                    // column is hidden; the column itself is passed to OnShowColumn.
                    ContextMenuController cmc = new ContextMenuController(header, RS.CUI_SHOW_COL(header), OnShowColumn, column){ IsVisible = !column.IsVisible};
                    _headerContextMenu.Add(cmc);
                }
            }
            // Hiding is disabled when at most one column is visible, so the last column cannot be
            // hidden.
            hideSelectedColumn.IsEnabled = numberVisible > 1;
            // Example: five columns with four visible gives numberVisible 4, so Show All is
            // enabled; with all five visible it is disabled.
            showAllColumns.IsEnabled = !(numberVisible == Columns.Count);
        }
            
        [NotNull]
        private RadContextMenu GridContextMenu{
            get{
                // Created lazily on first access, which happens in the constructor.
                return _contextMenu ?? (_contextMenu = new RadContextMenu());
            }
        }  
        
        private void OnContextMenuOpened(object sender, RoutedEventArgs e) {
            RadContextMenu contextMenu = (RadContextMenu)sender;
            if (contextMenu != null) {
                GridViewHeaderCell cell = contextMenu.GetClickedElement<GridViewHeaderCell>();
                GridViewRow row = contextMenu.GetClickedElement<GridViewRow>();                
                
                // A right-click on an unselected row replaces the selection with that row before
                // the menu decides whether to show.
                if (row != null && !row.IsSelected) {
                    SelectedItems.Clear();
                    row.IsSelected = true;
                    row.IsCurrent = true;
                    SetSelectionAnchor(row.Item);
                }          
                bool dataRowClicked = false;
                if (cell != null) {                
                    // Cleared first so entries do not pile up across openings and reflect current
                    // column visibility.
                    _headerContextMenu.Clear();
                    BuildHeaderContextMenu();                
                    dataRowClicked = true;
                }
                // The menu is shown only when a header cell was clicked; row clicks only adjust
                // selection.
                GridContextMenu.Visibility = dataRowClicked ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        
        private void OnHideSelectedColumn() {
            GridViewHeaderCell headerCell = GridContextMenu.GetClickedElement<GridViewHeaderCell>();            
            headerCell.DataColumn.IsVisible = false;
            // Reveals the matching Show entry so the hidden column can be brought back.
            _headerContextMenu.First(c => c != null && c.Name == headerCell.DataColumn.Header.ToString()).IsVisible = true;
        }   
        
        private void OnRestoreDefaults() {
            this.LoadColumnSettings(_viewDefaults);
        }
        
        private void OnShowAll() {
            // First skip restore, hide and the show all             
            for (int i = 3; i < _headerContextMenu.Count; ++i){
                _headerContextMenu[i].IsVisible = false;
            }            
            // Show all columns
            foreach (var column in Columns){
                if (column != null) {
                    column.IsVisible = true;
                }
            }
        }
        
        private void OnShowColumn(object parameter) {
            GridViewColumn column = parameter as GridViewColumn;
            if (column == null) {
                return;
            }
            column.IsVisible = true;
            ContextMenuController cmc = _headerContextMenu.First(c => c != null && c.Name == column.Header.ToString());
            cmc.IsVisible = false;            
        } 
        #endregion // Private Methods
    
    #region Xaml bound presentation logic
    /*************************************************/
    /* Doublewire SelectedItems to expose ISmartListRows, not RowItems */
    /*************************************************/
    public static readonly DependencyProperty BindableSelectedItemsProperty = 
    	DependencyProperty.Register("BindableSelectedItems", 
                                     typeof(ObservableCollection<ISmartListRow>), 
                                     typeof(SelectionGridView), 
                                     new PropertyMetadata(null, OnSelectedItemsChanged));
    
    public ObservableCollection<ISmartListRow> BindableSelectedItems {
        get { return (ObservableCollection<ISmartListRow>)GetValue(BindableSelectedItemsProperty); }
        set { SetValue(BindableSelectedItemsProperty, value); }
    }
    
    private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        var grid = d as SelectionGridView;
        if (grid == null) { return; }
        grid._clearingItems = true;
        grid.SelectedItems.Clear();
        // A null value leaves the grid with nothing selected.
        var enumerable = (System.Collections.IEnumerable) e.NewValue;
        if (enumerable != null) { grid.Select((System.Collections.IEnumerable) e.NewValue); }
        grid._clearingItems = false;
    }
      
    private void OnSelectionChanged(object sender, SelectionChangeEventArgs e) {
        if (_clearingItems) { return; }
        // A new collection each time gives the property a new reference, so the change
        // notification fires; its callback then reselects the same items with _clearingItems set.
        var selectedItems = new ObservableCollection<ISmartListRow>();
        // Every selected item must implement ISmartListRow or the cast throws.
        foreach (var sli in SelectedItems.Cast<ISmartListRow>()){
             selectedItems.Add(sli);
        }
        BindableSelectedItems = selectedItems;																							
    }
    #endregion

    #region Event handlers        
    private void SetData(object sender, RoutedEventArgs e) {
        // Unsubscribing limits the snapshot to the first load, so later reloads do not overwrite
        // the defaults.
        Loaded -= SetData;  
        _viewDefaults = this.SaveColumnSettings(); 
    }                     
    #endregion   // Event handlers

    #region Public Methods
    /// <summary>
    /// Detaches the handlers attached in the constructor; owners call it during their own cleanup.
    /// </summary>
    public void CleanUp() {
        SelectionChanged -= OnSelectionChanged;  
        GridContextMenu.Opened -= OnContextMenuOpened;
    }
    #endregion // Public Methods
  }
}
