/*
 * Base view models for a searchable, optionally paged row list with a separately held selection.
 * The row and selection collections re-raise their changes as Rows and SelectedRows notifications,
 * and a search-text edit or UpdateRowData drops selected rows no longer in Rows. HasPaging swaps
 * the shared NullPagingModule for a SmartListPagingModule whose page moves call UpdateRowData. The
 * dialog subclass records OK, Cancel or None in DialogResult and enables OK only when a single row
 * is selected.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Threading;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;

namespace Core.MP.ViewModel
{
    public class XactSmartListViewModelBase<T> : ViewModelBase<SmartListFinishedEventArgs<T>> where T : ISmartListRow
    {
        /// <summary>
        /// Dispatcher of the thread that ran the constructor, kept for subclasses;
        /// Dispatcher.CurrentDispatcher creates one if that thread had none, so construct this on
        /// the thread whose dispatcher subclasses need.
        /// </summary>
        protected readonly Dispatcher _currentDispathcer;

        public RelayCommand ClearSearchTextCommand { get; private set; }

        private string _searchTBText;
        /// <summary>
        /// Rows is announced before SearchTextChanged prunes the selection, and SelectedRows after
        /// it, so listeners see the pruned selection. There is no equality check, so assigning the
        /// same text reruns every step.
        /// </summary>
        public string SearchTBText
        {
            get
            {
                return _searchTBText;
            }
            set
            {
                _searchTBText = value;
                OnChange("Rows");
                SearchTextChanged();
                OnChange("SearchTBText");
                OnChange("SelectedRows");
            }
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }

        private bool _hasPaging;
        /// <summary>
        /// Acts only when the flag changes. Turning it on builds a fresh module, at 10 rows per
        /// page and page 1, that calls UpdateRowData on page moves; turning it off returns to the
        /// shared null module, and the old module's page state is lost.
        /// </summary>
        public bool HasPaging
        {
            get
            {
                return _hasPaging;
            }
            set
            {
                if (value != _hasPaging)
                {
                    if (value)
                    {
                        PagingModule = new SmartListPagingModule(PagingModuleUpdatePageIndex);
                    }
                    else
                    {
                        PagingModule = NullPagingModule.Instance;
                    }
                    _hasPaging = value;
                    OnChange("PagingModule");
                }
            }
        }

        private void PagingModuleUpdatePageIndex()
        {
            UpdateRowData();
        }


        public SmartListPagingModule PagingModule { get; private set; }

        // Sorts

        public virtual string SortColumn
        {
            // Base sort state is fixed: SortColumn reads empty, SortDecending reads true, and both
            // setters discard the value unless a subclass overrides them.
            get { return string.Empty; }
            set { }
        }

        public virtual bool SortDecending
        {
            get { return true; }
            set { }
        }


        #region SearchText

        /// <summary>
        /// Keeps SelectedRows a subset of Rows: with A, B and C selected and Rows now holding A and
        /// C, B is removed. The loop runs over a snapshot so it never enumerates the collection it
        /// removes from.
        /// </summary>
        protected virtual void SearchTextChanged()
        {
            var validRows = _selectedRows.Intersect(Rows.Cast<ISmartListRow>()).ToArray();
            var selectedRows = _selectedRows.ToArray();
            _selectedRows.SuppressNotifications();
            foreach (var row in selectedRows)
            {
                if (!validRows.Contains<ISmartListRow>(row))
                {
                    _selectedRows.Remove(row);
                }
            }
            _selectedRows.StopSuppressingNotifications();
        }


        private void OnClearFilter()
        {
            SearchTBText = "";
        }


        #endregion

        #region ViewModel Overrides

        /// <summary>
        /// PagingModule starts as the null module so it is never null; CleanUpMemory unhooks the
        /// two handlers attached here.
        /// </summary>
        protected XactSmartListViewModelBase()
        {
            PagingModule = NullPagingModule.Instance;
            _rows = new BatchObservableCollection<T>();
            _rows.CollectionChanged += RowsOnCollectionChanged;
            _selectedRows = new BatchObservableCollection<ISmartListRow>();
            _selectedRows.CollectionChanged += SelectedItemsCollectionChanged;
            ClearSearchTextCommand = new RelayCommand(OnClearFilter);
            _currentDispathcer = Dispatcher.CurrentDispatcher;
        }

        public override void CleanUpMemory()
        {
            if (_rows != null)
            {
                _rows.CollectionChanged -= RowsOnCollectionChanged;
            }
            if (_selectedRows != null)
            {
                _selectedRows.CollectionChanged -= SelectedItemsCollectionChanged;
            }
            base.CleanUpMemory();
        }

        private void RowsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnChange("Rows");
        }

        /// <summary>
        /// OnSelectionChanged runs before SelectedRows is announced, so the dialog's OK state is
        /// already updated when listeners react.
        /// </summary>
        private void SelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnSelectionChanged();
            OnChange("SelectedRows");
        }

        #endregion

        #region Rows

        /// <summary>
        /// Pruning compares against the virtual Rows, not this field, so an override of Rows
        /// decides which selected rows survive.
        /// </summary>
        protected readonly BatchObservableCollection<T> _rows;
        public virtual IEnumerable<T> Rows
        {
            get
            {
                return _rows;
            }
        }

        #endregion

        #region SelectedRow(s)
        /// <summary>
        /// Held as ISmartListRow, not T; SelectedRows returns this live list, so a view that edits
        /// it directly triggers SelectedItemsCollectionChanged.
        /// </summary>
        protected readonly BatchObservableCollection<ISmartListRow> _selectedRows;
        public virtual IList<ISmartListRow> SelectedRows
        {
            get
            {
                return _selectedRows;
            }
        }

        protected virtual void OnSelectionChanged()
        {
        }


        #endregion

        #region UpdateRowData

        /// <summary>
        /// The paging module calls this with no argument on page changes and on refresh. The base
        /// version only prunes the selection, as SearchTextChanged does, and leaves reloading rows
        /// to overrides.
        /// </summary>
        protected virtual void UpdateRowData(Action onComplete = null)
        {
            var validRows = _selectedRows.Intersect(Rows.Cast<ISmartListRow>()).ToArray();
            var selectedRows = _selectedRows.ToArray();
            _selectedRows.SuppressNotifications();
            foreach (var row in selectedRows)
            {
                if (!validRows.Contains<ISmartListRow>(row))
                {
                    _selectedRows.Remove(row);
                }
            }
            _selectedRows.StopSuppressingNotifications();
        }

        #endregion
    }

    public class DialogSmartListViewModelBase<T> : XactSmartListViewModelBase<T> where T : ISmartListRow
    {
        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand NoneCommand { get; private set; }

        public event Action<DialogSmartListViewModelBase<T>> DialogClosing;
        public RelayCommand ClosingCommand { get; private set; }
        public RelayCommand ClosedCommand { get; private set; }
        public bool IsOkCancelVisible { get; set; }

        /// <summary>
        /// Named by Ixrerio.MP.Proj's price list selection (base(true)); no other member makes the commands. The
        /// flag says whether the OK and Cancel buttons show; each command runs the handler of its name below.
        /// </summary>
        public DialogSmartListViewModelBase(bool isOkCancelVisible)
        {
            IsOkCancelVisible = isOkCancelVisible;
            OKCommand = new RelayCommand(OnOK);
            CancelCommand = new RelayCommand(OnCancel);
            NoneCommand = new RelayCommand(OnNone);
            ClosingCommand = new RelayCommand(OnClose);
            ClosedCommand = new RelayCommand(OnClosed);
        }



        /// <summary>
        /// True after OK or None and false after Cancel; it stays false if the dialog closes
        /// without any of them.
        /// </summary>
        public bool DialogResult { get; private set; }

        private bool _isViewOpen;
        public bool IsViewOpen
        {
            get
            {
                return _isViewOpen;
            }
            set
            {
                _isViewOpen = value;
                OnChange("IsViewOpen");
            }
        }

        protected virtual void OnNone()
        {
            DialogResult = true;
            IsViewOpen = false;
        }

        protected virtual void OnClose()
        {
        }

        protected virtual void OnClosed()
        {
            DialogClosing.RunAction(this);
        }

        protected virtual void OnCancel()
        {
            DialogResult = false;
            IsViewOpen = false;
        }

        protected virtual void OnOK()
        {
            DialogResult = true;
            IsViewOpen = false;
        }

        /// <summary>
        /// OK is enabled only when exactly one row is selected, so 0 or 2 selected rows disable it.
        /// The null check covers selection changes raised before the constructor assigns OKCommand.
        /// </summary>
        protected override void OnSelectionChanged()
        {
            if (OKCommand != null)
            {
                OKCommand.IsEnabled = _selectedRows.Count == 1;
            }
            base.OnSelectionChanged();
        }
    }

    /// <summary>
    /// ItemCount sets PageCount, a changed PageCount resets PageIndex to 1, and a changed PageIndex
    /// runs the callback passed to the constructor.
    /// </summary>
    public class SmartListPagingModule : INotifyPropertyChanged
    {
        private int _itemCount;
        private int _pageIndex;
        private int _pageCount;
        public int ItemCount
        {
            get { return _itemCount; }
            // Negative values become 0. PageCount is an integer ceiling: at 10 rows per page, 0
            // items gives (-1/10)+1 = 1 because division truncates toward zero, 11 gives 2 and 25
            // gives 3. Set MaxRowsPerPage first and never to 0, because changing it later does not
            // recompute PageCount.
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                _itemCount = value;
                PageCount = ((_itemCount - 1)/MaxRowsPerPage) + 1;
                OnChange("ItemCount");
            }
        }

        private Action UpdatePageIndex;

        public virtual int PageIndex
        {
            get { return _pageIndex; }
            // Values outside 1 to PageCount throw before the commands are touched. The callback
            // runs only on a real change, but the command states and the notification refresh on
            // every valid set: at page 3 of 3, First and Previous are enabled and Next and Last
            // are not.
            set
            {
                if ((value > 0) && (value <= _pageCount))
                {
                    if (value != _pageIndex)
                    {
                        _pageIndex = value;
                        UpdatePageIndex.RunAction();
                    }
                }
                else
                {
                    throw new ApplicationException("The Page Index must be between 1 and the number of pages, inclusive.");
                }
                MoveToFirstPageCommand.IsEnabled = _pageIndex > 1;
                MoveToPreviousPageCommand.IsEnabled = _pageIndex > 1;
                MoveToNextPageCommand.IsEnabled = _pageIndex < _pageCount;
                MoveToLastPageCommand.IsEnabled = _pageIndex < _pageCount;
                OnChange("PageIndex");
            }
        }

        public virtual int MaxRowsPerPage { get; set; }

        public virtual int PageCount
        {
            get { return _pageCount; }
            // Set only from ItemCount, and values below 1 become 1. _pageCount is stored before
            // PageIndex = 1 so the range check sees the new count.
            private set
            {
                if (value < 1)
                {
                    value = 1;
                }
                if (_pageCount != value)
                {
                    _pageCount = value;
                    PageIndex = 1;
                }
                OnChange("PageCount");
            }
        }

        /// <summary>
        /// The commands are created before PageIndex = 1 because its setter sets their IsEnabled,
        /// and _pageCount is written directly as 1 so the range check admits page 1.
        /// </summary>
        public SmartListPagingModule(Action updatePageIndex)
        {
            RefreshCommand = new RelayCommand(OnRefresh);
            MoveToFirstPageCommand = new RelayCommand(OnMoveToFirst);
            MoveToPreviousPageCommand = new RelayCommand(OnMoveToPrevious);
            MoveToNextPageCommand = new RelayCommand(OnMoveToNext);
            MoveToLastPageCommand = new RelayCommand(OnMoveToLast);
            MaxRowsPerPage = 10;
            _pageCount = 1;
            PageIndex = 1;
            UpdatePageIndex = updatePageIndex;
        }

        private void OnMoveToLast()
        {
            PageIndex = PageCount;
        }

        private void OnMoveToNext()
        {
            PageIndex = PageIndex + 1;
        }

        private void OnMoveToPrevious()
        {
            PageIndex = PageIndex - 1;
        }

        private void OnMoveToFirst()
        {
            PageIndex = 1;
        }

        private void OnRefresh()
        {
            UpdatePageIndex.RunAction();
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local so an unsubscribe between the null check and the call
        /// cannot leave it null.
        /// </summary>
        private void OnChange(string prop)
        {
            var eh = PropertyChanged;
            if (eh != null)
            {
                eh.Invoke(this, new PropertyChangedEventArgs(prop));
            }
        }

        // Commands

        public RelayCommand RefreshCommand { get; private set; }
        public RelayCommand MoveToFirstPageCommand { get; private set; }
        public RelayCommand MoveToPreviousPageCommand { get; private set;  }
        public RelayCommand MoveToNextPageCommand { get; private set;  }
        public RelayCommand MoveToLastPageCommand { get; private set; }
    }

    /// <summary>
    /// Used when paging is off: PageIndex and PageCount always read 1, page assignments are
    /// ignored, and the move commands change nothing.
    /// </summary>
    public class NullPagingModule : SmartListPagingModule
    {
        static private NullPagingModule _instance;
        static public NullPagingModule Instance
        {
            get
            {
                return _instance ?? (_instance = new NullPagingModule());
            }
        }

        private NullPagingModule() : base(null)
        {
        }
        /// <summary>
        /// The base setter still stores 10, but this getter reports int.MaxValue, so ItemCount
        /// yields one page: 5 items gives (4/int.MaxValue)+1 = 1.
        /// </summary>
        public override int MaxRowsPerPage
        {
            get
            {
                return int.MaxValue;
            }
        }

        public override int PageCount
        {
            get
            {
                return 1;
            }
        }

        public override int PageIndex
        {
            get
            {
                return 1;

            }
            set
            {
            }
        }
    }
}
