/*
 * Attaches a context menu to a RadGridView whose items depend on what was right-clicked. On the
 * grid's first Loaded, it records every column's layout and installs the menu once. When the menu
 * opens, a header cell gets sort, reset and column-visibility items. A cell or row gets selected
 * and receives a copy of RowContextMenuItems. MenuItemsCreated handlers may then replace the list
 * or cancel the menu. Clicking a header item either restores the recorded layout or changes
 * sorting, after the Sorting event lets listeners cancel the change or take it over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using Core.Data.Res;
using Core.Sys;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace Core.UI.WPF
{
  public class GridViewMenuBehavior : Behavior<RadGridView>
  {
    /// <summary>
    /// Tag marking the reset item; sort items carry SortingState values in Tag, and all other items
    /// have a null Tag.
    /// </summary>
    private const int ResetLayoutTag = -1;

    /// <summary>
    /// Filled once in SaveLayoutDefaults and read by ResetToDefaultLayout; the list order follows
    /// the column collection order at load.
    /// </summary>
    private readonly List<ColumnProxy> _layout = new List<ColumnProxy>();

    /// <summary>
    /// Created on the first Loaded only; a non-null value stops later Loaded events from building a
    /// second menu or taking a second snapshot.
    /// </summary>
    private RadContextMenu _menu;

    /// <summary>
    /// Defaults to true; set it false on a column to leave that column out of the header menu's
    /// visibility list.
    /// </summary>
    public static readonly DependencyProperty IsDisplayedInColumnMenuProperty =
      DependencyProperty.RegisterAttached("IsDisplayedInColumnMenu", typeof (bool),
        typeof (GridViewMenuBehavior), new PropertyMetadata(true));

    public static readonly DependencyProperty HeaderMenuEnabledProperty =
      DependencyProperty.Register("HeaderMenuEnabled", typeof (bool), typeof (GridViewMenuBehavior),
        new PropertyMetadata(false));

    /// <summary>
    /// The metadata default is null, so no single list is shared between behaviors; the constructor
    /// gives each instance its own list.
    /// </summary>
    public static readonly DependencyProperty RowContextMenuItemsProperty =
      DependencyProperty.Register("RowContextMenuItems", typeof (List<RadMenuItem>), typeof (GridViewMenuBehavior),
        new PropertyMetadata(null));

    /// <summary>
    /// Raised at the end of ResetToDefaultLayout, after the columns are restored.
    /// </summary>
    public event EventHandler AfterResetLayout;

    public static void SetIsDisplayedInColumnMenu([NotNull] DependencyObject dependencyObject, bool isDisplayed)
    {
      dependencyObject.SetValue(IsDisplayedInColumnMenuProperty, isDisplayed);
    }

    public static bool GetIsDisplayedInColumnMenu([NotNull] DependencyObject dependencyObject)
    {
      return (bool) dependencyObject.GetValue(IsDisplayedInColumnMenuProperty);
    }

    public bool HeaderMenuEnabled
    {
      get { return (bool) GetValue(HeaderMenuEnabledProperty); }
      set { SetValue(HeaderMenuEnabledProperty, value); }
    }

    [CanBeNull]
    public List<RadMenuItem> RowContextMenuItems
    {
      get { return (List<RadMenuItem>) GetValue(RowContextMenuItemsProperty); }
      set { SetValue(RowContextMenuItemsProperty, value); }
    }

    public event EventHandler<GridViewMenuEventArgs> MenuItemsCreated;
    public event EventHandler<GridViewMenuSortingEventArgs> Sorting;

    public GridViewMenuBehavior()
    {
      RowContextMenuItems = new List<RadMenuItem>();
    }

    /// <summary>
    /// Builds a two-column header with the text on the left and, when a shortcut is given, the
    /// shortcut on the right after a 50-unit gap. Stretch alignment lets the shortcut reach the
    /// item's right edge. A null or empty shortcut adds only the left text.
    /// </summary>
    [NotNull]
    public static RadMenuItem CreateMenuItem([CanBeNull] string header, [CanBeNull] ICommand command = null,
      [CanBeNull] string shortcut = null, bool enabled = true, [CanBeNull] object parameter = null)
    {
      var grid = new Grid();
      grid.ColumnDefinitions.Add(new ColumnDefinition());
      grid.ColumnDefinitions.Add(new ColumnDefinition());

      var textBlock = new TextBlock { Text = header, HorizontalAlignment = HorizontalAlignment.Left };
      Grid.SetColumn(textBlock, 0);
      grid.Children.Add(textBlock);

      if ( !string.IsNullOrEmpty(shortcut) ) {
        var right = new TextBlock { Text = shortcut, HorizontalAlignment = HorizontalAlignment.Right };
        right.Margin = new Thickness(50, 0, 0, 0);
        Grid.SetColumn(right, 1);
        grid.Children.Add(right);
      }

      return new RadMenuItem {
        Header = grid,
        Command = command,
        CommandParameter = parameter,
        HorizontalContentAlignment = HorizontalAlignment.Stretch,
        IsEnabled = enabled
      };
    }

    /// <summary>
    /// Setup waits for Loaded because SaveLayoutDefaults reads the columns the grid holds at that
    /// point.
    /// </summary>
    protected override void OnAttached()
    {
      base.OnAttached();

      AssociatedObject.Loaded += AssociatedObjectOnLoaded;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.Loaded -= AssociatedObjectOnLoaded;
      if ( _menu != null ) {
        _menu.Opening -= OnMenuOpening;
        _menu.ItemClick -= OnMenuItemClick;
      }

      base.OnDetaching();
    }

    private void AssociatedObjectOnLoaded(object sender, RoutedEventArgs routedEventArgs)
    {
      if ( _menu != null ) {
        return;
      }

      // The snapshot must come before the menu exists, so it records the layout before any menu
      // action can change it.
      SaveLayoutDefaults();

      _menu = new RadContextMenu();
      // The menu takes the grid's theme so it matches the grid.
      StyleManager.SetTheme(_menu, StyleManager.GetTheme(AssociatedObject));
      _menu.Opening += OnMenuOpening;

      _menu.ItemClick += OnMenuItemClick;
      RadContextMenu.SetContextMenu(AssociatedObject, _menu);
    }

    private void OnMenuOpening(object sender, RadRoutedEventArgs eventArgs)
    {
      // Skips the opening if another handler already handled it.
      if ( eventArgs.Handled ) {
        return;
      }

      AssociatedObject.Focus();
      var menu = (RadContextMenu)sender;

      // Tries a header cell first, then a data cell, then a row. If none matches, MenuItems stays
      // null and the menu is closed below.
      var header = menu.GetClickedElement<GridViewHeaderCell>();
      GridViewMenuEventArgs menuEventArgs = new GridViewMenuEventArgs();
      if ( header != null ) {
        menuEventArgs.HeaderMenu = true;
        menuEventArgs.MenuItems = GetHeaderMenuItems(header);
      }
      else {
        var cell = menu.GetClickedElement<GridViewCell>();
        if ( cell != null ) {
          GridViewRowItem parentRow = cell.ParentRow;

          // Right-clicking an unselected row makes it the selected and current item. An already
          // selected row keeps the existing selection.
          if ( !parentRow.IsSelected ) {
            AssociatedObject.SelectedItem = parentRow.DataContext;
            cell.IsCurrent = true;
          }

          var rowItems = RowContextMenuItems;
          // Each opening gets a new list, so handlers can add or remove items without changing
          // RowContextMenuItems.
          menuEventArgs.MenuItems = rowItems != null ? new List<RadMenuItem>(rowItems) : new List<RadMenuItem>();
        }
        else {
          var rowElement = menu.GetClickedElement<GridViewRow>();
          if ( rowElement != null ) {
            if ( !rowElement.IsSelected ) {
              AssociatedObject.SelectedItem = rowElement.DataContext;
              rowElement.IsCurrent = true;
            }

            var rowItems = RowContextMenuItems;
            menuEventArgs.MenuItems = rowItems != null ? new List<RadMenuItem>(rowItems) : new List<RadMenuItem>();
          }
        }
      }

      var handler = MenuItemsCreated;
      if ( handler != null ) {
        handler(sender, menuEventArgs);
      }

      // A null list or Cancel closes the menu and marks the event handled. An empty list is not
      // null, so the menu still opens with no items.
      var items = menuEventArgs.MenuItems;
      if ( items != null && !menuEventArgs.Cancel ) {
        menu.SetValue(ItemsControl.ItemsSourceProperty, items);
      }
      else {
        menu.IsOpen = false;
        eventArgs.Handled = true;
      }
    }

    /// <summary>
    /// Items appear only when the header text is non-empty and the column is sortable; otherwise
    /// the list is empty. Each visibility item is bound TwoWay to its column's IsVisible, so
    /// ticking it shows or hides the column. The binding then replaces the initial IsChecked value.
    /// </summary>
    private List<RadMenuItem> GetHeaderMenuItems([NotNull] GridViewHeaderCell cell)
    {
      object o = cell.Column.Header;
      string header = o != null ? o.ToString() : string.Empty;

      var items = new List<RadMenuItem>();
      if ( !string.IsNullOrEmpty(header) && cell.Column.IsSortable ) {
        items.Add(new RadMenuItem { Tag = SortingState.Ascending, Header = RS.SORT_ASCENDING_BY(header) });
        items.Add(new RadMenuItem { Tag = SortingState.Descending, Header = RS.SORT_DESCENDING_BY(header) });
        items.Add(new RadMenuItem { Tag = SortingState.None, Header = RS.CLEAR_SORTING_BY(header) });

        items.Add(new RadMenuItem() { IsSeparator = true });

        items.Add(new RadMenuItem { Tag = ResetLayoutTag, Header = RS.RESET_COLUMNS_GENERIC });

        foreach ( GridViewColumn column in AssociatedObject.Columns ) {
          if ( !GetIsDisplayedInColumnMenu(column) ) {
            continue;
          }

          var item = new RadMenuItem { Header = column.Header, IsCheckable = true, IsChecked = true };
          var binding = new Binding("IsVisible") { Mode = BindingMode.TwoWay, Source = column };
          item.SetBinding(RadMenuItem.IsCheckedProperty, binding);
          items.Add(item);
        }
      }

      return items;
    }

    /// <summary>
    /// Only header menus are handled here; clicks in row menus just return focus to the grid.
    /// </summary>
    private void OnMenuItemClick(object sender, RoutedEventArgs e)
    {
      var menu = (RadContextMenu)sender;
      var clickedItem = ( e as RadRoutedEventArgs ).OriginalSource as RadMenuItem;

      var header = menu.GetClickedElement<GridViewHeaderCell>();
      if ( header != null ) {
        HeaderMenuItemClick(header, clickedItem);
      }

      AssociatedObject.Focus();
    }

    private void HeaderMenuItemClick([NotNull] GridViewHeaderCell cell, [CanBeNull] RadMenuItem clickedItem)
    {
      // A null Tag covers separators and column-visibility items, which the binding already
      // handles.
      if ( clickedItem == null || clickedItem.Tag == null ) {
        return;
      }

      if ((int)clickedItem.Tag == ResetLayoutTag) {
        ResetToDefaultLayout();
        return;
      }

      // Items nested inside another menu item are ignored; only top-level sort items change
      // sorting.
      if ( clickedItem.Parent is RadMenuItem ) {
        return;
      }

      var column = cell.Column;
      var newSortingState = (SortingState)clickedItem.Tag;
      // The args carry the column's current and requested states. A handler sets Cancel to skip
      // the change, or CustomSort to sort by itself.
      var sortingArgs = new GridViewMenuSortingEventArgs(column, column.SortingState, newSortingState);

      var handler = Sorting;
      if ( handler != null ) {
        handler(this, sortingArgs);
      }

      if ( !sortingArgs.Cancel && !sortingArgs.CustomSort ) {
        // DeferRefresh makes the remove and add cause a single refresh. Removing the column's old
        // descriptor first keeps one descriptor per column. Other columns' descriptors remain:
        // sorting A ascending and then B descending gives [A asc, B desc].
        using ( AssociatedObject.DeferRefresh() ) {
          var currentDescriptor = AssociatedObject.SortDescriptors.OfType<ColumnSortDescriptor>().Where(d => Equals(d.Column, column)).FirstOrDefault();
          var descriptors = AssociatedObject.SortDescriptors;
          switch ( newSortingState ) {
            case SortingState.None:
              if ( currentDescriptor != null ) {
                descriptors.Remove(currentDescriptor);
              }
              break;
            case SortingState.Ascending:
              if ( currentDescriptor != null ) {
                descriptors.Remove(currentDescriptor);
              }

              descriptors.Add(new ColumnSortDescriptor {
                Column = column,
                SortDirection = System.ComponentModel.ListSortDirection.Ascending,
              });
              break;
            case SortingState.Descending:
              if ( currentDescriptor != null ) {
                descriptors.Remove(currentDescriptor);
              }

              descriptors.Add(new ColumnSortDescriptor {
                Column = column,
                SortDirection = System.ComponentModel.ListSortDirection.Descending,
              });
              break;
          }
        }
      }

      // With CustomSort, the grid's descriptors are untouched, so the column sort indicators are
      // set directly instead.
      if ( sortingArgs.CustomSort ) {
        UpdateColumnSortStatesOnSort(sortingArgs, AssociatedObject.Columns);
      }
    }

    /// <summary>
    /// Clears the sort state of every column except the sorted one, then gives that column the new
    /// state. For example, with columns A, B and C, sorting B descending leaves A = None, B =
    /// Descending and C = None.
    /// </summary>
    public static void UpdateColumnSortStatesOnSort(
      [NotNull] GridViewSortingEventArgs sortingArgs,
      IEnumerable<GridViewColumn> columns)
    {
      foreach ( GridViewColumn column in columns.OfType<GridViewColumn>()
        .Where(c => c != sortingArgs.Column) ) {
        column.SortingState = SortingState.None;
      }

      sortingArgs.Column.SortingState = sortingArgs.NewSortingState;
    }

    /// <summary>
    /// DisplayOrder records the column's index in the collection at load time, which
    /// ResetToDefaultLayout writes back as DisplayIndex.
    /// </summary>
    private void SaveLayoutDefaults()
    {
      for ( int i = 0; i < AssociatedObject.Columns.Count; i++ ) {
        var column = AssociatedObject.Columns[i];
        var colMemento = new ColumnProxy {
          UniqueName = column.UniqueName,
          IsVisible = column.IsVisible,
          DisplayOrder = i,
          Width = column.Width,
        };
        _layout.Add(colMemento);
      }
    }


    /// <summary>
    /// Matches columns by UniqueName. Columns recorded but since removed are skipped, and columns
    /// added after load are left as they are. Before the first Loaded, the list is empty, so only
    /// the event fires.
    /// </summary>
    public void ResetToDefaultLayout() {
      foreach ( var proxy in _layout ) {
        var column = AssociatedObject.Columns[proxy.UniqueName];
        if ( column == null ) {
          continue;
        }

        column.IsVisible = proxy.IsVisible;
        column.DisplayIndex = proxy.DisplayOrder;
        column.Width = proxy.Width;
      }

      var handler = AfterResetLayout;
      if ( handler != null ) {
        handler(this, new EventArgs());
      }
    }
  }
}
