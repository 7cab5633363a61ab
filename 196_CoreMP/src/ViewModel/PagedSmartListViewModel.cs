/*
 * A dialog view model for picking rows from a paged list, plus event args for a row being dragged
 * over. OK and Cancel commands end the dialog through ForceFinish with event args carrying the
 * result. OK passes the current SelectedItems collection, while Cancel passes null, so handlers
 * should check DialogResult before reading SelectedItems.
 */
using System;
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.MVVM;
using Core.Data;

namespace Core.MP.ViewModel
{
    public class DragOverRowEventArgs : EventArgs
    {
        public DragOverRowEventArgs( IPagedSmartListRow smartListRow ) { Data = smartListRow; }

        public IPagedSmartListRow Data { get; set; }
    }

    public class PagedSmartListViewModel : ViewModelBase<PagedSmartListEventArgs>
    {
        protected ObservableCollection<IPagedSmartListRow> _selectedItems;

        public PagedSmartListViewModel()
        {
            OkCommand = new RelayCommand( OnOk );
            CancelCommand = new RelayCommand( OnCancel );
        }

        public ObservableCollection<IPagedSmartListRow> SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                // The setter raises a change notification for SelectedItems; OnOk hands whatever
                // collection is held here to the finishing event args.
                _selectedItems = value;
                OnChange( () => SelectedItems );
            }
        }
        public RelayCommand OkCommand { get; protected set; }
        public RelayCommand CancelCommand { get; protected set; }

        protected virtual void OnOk()
        {
            ForceFinish( new PagedSmartListEventArgs( Result.OK, SelectedItems ) );
        }

        protected virtual void OnCancel()
        {
            ForceFinish( new PagedSmartListEventArgs( Result.Cancel, null ) );
        }
    }

    public class PagedSmartListEventArgs : ViewModelBaseEventArgs
    {
        public Result DialogResult { get; private set; }

        public ObservableCollection<IPagedSmartListRow> SelectedItems { get; private set; }

        public PagedSmartListEventArgs( Result dialogResult, ObservableCollection<IPagedSmartListRow> selectedItems )
        {
            DialogResult = dialogResult;
            SelectedItems = selectedItems;
        }
    }
}
