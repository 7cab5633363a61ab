/*
 * Holds the selection and busy state shared by the transfer grid controllers and reports changes
 * through PropertyChanged for binding. Setting SelectedRows raises a SelectedRows change, then
 * SelectedRowsChanged, and then recounts the rows. The recount raises a ListName change, so the
 * list heading shows the count. The display name of the data type is read once, at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.DataTransfer.ViewModel.DataTransferGridControllers
{
    public abstract class DataTransferGridControllerBase : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private bool _isBusy;
        private string _name;
        /// <summary>
        /// Protected, so subclasses can read or assign it directly. Assigning it directly bypasses
        /// the setter, so no notifications are raised and the count is not updated.
        /// </summary>
        protected IEnumerable<ISmartListRow> _selectedRows;
        private int _selectionCount;
        private int _maximumSelectableRows;

        protected DataTransferGridControllerBase([NotNull] IXm8State xm8State, XfrDataType type)
        {
            DataType = type;
            // Computed once. ListName reuses this value for as long as the controller lives.
            _name = XfrData.GetTypeDisplayName(DataType, xm8State, false);
        }

        /// <summary>
        /// The types of SL row for the items being displayed by this controller
        /// </summary>
        public XfrDataType DataType { get; private set; }

        /// <summary>
        /// Whether the grid is busy at the moment
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            protected set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        public bool IsProfileSpecific
        {
            get { return XfrData.IsProfileData(DataType); }
        }

        public void ClearSelection()
        {
            SelectedRows = null;
        }

        public string ListName
        {
            get
            {
                int selectionCount = _selectionCount;
                // For example, the name "Items" with 3 selected rows gives "Items (3)". With 0
                // rows it gives just "Items".
                return selectionCount <= 0 ? _name : string.Format("{0} ({1})", _name, selectionCount);
            }
        }

        /// <summary>
        /// Raised properly when selected rows change
        /// </summary>
        public event Action SelectedRowsChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The rows that are selected by user
        /// </summary>
        [CanBeNull]
        public IEnumerable<ISmartListRow> SelectedRows
        {
            get
            {
                return _selectedRows;
            }

            set
            {
                _selectedRows = value;
                OnChange("SelectedRows");
                // SelectedRowsChanged handlers run before SelectionCount is updated, so they still
                // see the previous count.
                SysAction.RunAction(SelectedRowsChanged);

                // Count() enumerates the sequence at this point. A null selection counts as 0.
                SelectionCount = _selectedRows == null ? 0 : _selectedRows.Count();
            }
        }

        public int SelectionCount
        {
            get
            {
                return _selectionCount;
            }
            private set
            {
                _selectionCount = value;
                // Raises a change for ListName, because its text includes this count.
                OnChange("ListName");
            }
        }

        public int MaximumSelectableRows
        {
            get
            {
                return _maximumSelectableRows;
            }
            set
            {
                _maximumSelectableRows = value;
                OnChange("MaximumSelectableRows");
            }
        }

        /// <summary>
        /// Empty by default. Subclasses may override it to unhook their handlers.
        /// </summary>
        public virtual void DetachEvents()
        {
        }

        public void UpdateBindings()
        {
            // An empty property name tells binding listeners that every property may have changed.
            OnChange(String.Empty);
        }

        public void OnChange(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
