/*
 * Adapts a Telerik GridViewDataControl to IDataGridPrintInfoProvider. Items, header visibility,
 * group descriptors and groups are passed through from the grid. Columns are wrapped one at a time
 * as the sequence is enumerated.
 */
using System.Collections;                           //For IList
using System.Collections.Generic;                   //For IEnumerable<T>
using System.Collections.ObjectModel;               //For ReadOnlyObservableCollection<T>
using System.Windows;                               //For DependencyObject
using Telerik.Windows.Controls;                     //For GridViewBoundColumnBase
using Telerik.Windows.Controls.GridView;            //For GridViewDataControl
using Telerik.Windows.Data;                         //For GroupDescriptorCollection

namespace Core.UI
{

    public class GridViewDataControlPrintInfoProvider : IDataGridPrintInfoProvider
    {
        private readonly GridViewDataControl _gridView;

        public GridViewDataControlPrintInfoProvider(GridViewDataControl gridView)
        {
            _gridView = gridView;
        }

        public IEnumerable<IDataGridColumnPrintInfoProvider> Columns
        {
            get
            {
                // The loop casts each column to GridViewBoundColumnBase, so a column of another
                // type throws during enumeration. Every enumeration creates new wrappers.
                foreach (GridViewBoundColumnBase column in _gridView.Columns)
                {
                    yield return new GridViewColumnPrintInfoProvider(column);
                }
            }
        }

        public IList Items
        {
            get { return _gridView.Items; }
        }

        public bool ShowColumnHeaders
        {
            get { return _gridView.ShowColumnHeaders; }
        }

        public GroupDescriptorCollection GroupDescriptors
        {
            get { return _gridView.GroupDescriptors; }
        }

        public ReadOnlyObservableCollection<object> Groups
        {
            // Groups come from the grid's Items collection, not from GroupDescriptors.
            get { return _gridView.Items.Groups; }
        }

        /// <summary>
        /// Passes the ancestor lookup for type T on to the wrapped grid view.
        /// </summary>
        public T ParentOfType<T>() where T : DependencyObject
        {
            return _gridView.ParentOfType<T>();
        }

    }
}
