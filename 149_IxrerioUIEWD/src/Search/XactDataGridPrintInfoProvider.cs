/*
 * Adapts an XactDataGrid to the data grid print-info interface. Columns are wrapped in new column
 * providers each time they are enumerated, and Items copies ItemsSource into a new list, or is
 * null when there is no source. Column headers are always shown, grouping is reported as empty,
 * and Groups is null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Core.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.UI.DataGrid;

namespace Ixrerio.UI.EWD.Search
{

  public class XactDataGridPrintInfoProvider : IDataGridPrintInfoProvider
  {
    readonly XactDataGrid _dataGrid;

    #region Constructors
    public XactDataGridPrintInfoProvider(XactDataGrid dataGrid)
    {
      _dataGrid = dataGrid;
    }
    #endregion

    #region IDataGridPrintInfoProvider Members
    public T ParentOfType<T>() where T : DependencyObject => _dataGrid.ParentOfType<T>();
    public IEnumerable<IDataGridColumnPrintInfoProvider> Columns => _dataGrid.Columns.Select(column=> new DataGridColumnPrintInfoProvider(column));
    public IList Items => _dataGrid.ItemsSource?.Cast<object>().ToList();
    public bool ShowColumnHeaders => true;
    public GroupDescriptorCollection GroupDescriptors => new GroupDescriptorCollection();
    public ReadOnlyObservableCollection<object> Groups => null;
    #endregion
  }
}
