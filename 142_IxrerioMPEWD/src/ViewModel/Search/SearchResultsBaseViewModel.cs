using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

using Core.Data;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter;

using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    /// <summary>
    /// Base for the search result list view models. Rows and SelectedRows are created once in the
    /// constructor and never replaced, so views can bind to them for the object's lifetime. The
    /// view fills in the navigation actions, and any of them may stay null.
    /// </summary>
    public abstract class SearchResultsBaseViewModel<T> : ISearchResultsViewModel<T>, INotifyPropertyChanged where T : SmartListRow
    {
        /// <summary>
        /// Gets a reference to the WPF dispatcher that was supplied by the view.
        /// </summary>
        public Dispatcher Dispatcher { get; private set; }

        /// <summary>
        /// Gets the rows.
        /// </summary>
        /// <value>
        /// The rows.
        /// </value>
        public BatchObservableCollection<T> Rows { get; private set; }

        /// <summary>
        /// Gets the selected rows.
        /// </summary>
        /// <value>
        /// The selected rows.
        /// </value>
        public BatchObservableCollection<T> SelectedRows { get; private set; }

        /// <summary>
        /// Gets or sets the current item.
        /// </summary>
        /// <value>
        /// The current item.
        /// </value>
        public T CurrentItem { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether dragging is allowed.
        /// </summary>
        /// <value>
        /// <c>true</c> if dragging is allowed, otherwise <c>false</c>.
        /// </value>
        public bool AllowDrag { get; protected set; }

        #region Command Properties

        public ICommand RowActivatedCommand { get; private set; }
        public ICommand FindCommand { get; private set; }
        public ICommand SelectAllCommand { get; private set; }
        public ICommand ItemCountCommand { get; private set; }
        public ICommand ResetCommand { get; private set; }
        public ICommand SendToPrinterCommand { get; private set; }
        public ICommand SendToPreviewCommand { get; private set; }
        public ICommand SendToExcelCommand { get; private set; }
        #endregion

        #region Navigation Action Properties
        /// <summary>
        /// Gets or sets the row double clicked.
        /// </summary>
        /// <value>
        /// The row double clicked.
        /// </value>
        public Action<T> RowDoubleClicked { get; set; }

        /// <summary>
        /// Gets or sets the show find.
        /// </summary>
        /// <value>
        /// The show find.
        /// </value>
        public Action ShowFind { get; set; }

        /// <summary>
        /// Gets or sets the scroll to top.
        /// </summary>
        /// <value>
        /// The scroll to top.
        /// </value>
        public Action ScrollToTop { get; set; }

        /// <summary>
        /// Gets or sets the select row.
        /// </summary>
        /// <value>
        /// The select row.
        /// </value>
        public Action<IEnumerable<T>> SelectRows { get; set; }

        /// <summary>
        /// Gets or sets the select rows.
        /// </summary>
        /// <value>
        /// The select rows.
        /// </value>
        public Action SelectAllRows { get; set; }

        /// <summary>
        /// Gets or sets the show item count.
        /// </summary>
        /// <value>
        /// The show item count.
        /// </value>
        public Action ShowItemCount { get; set; }

        /// <summary>
        /// Gets or sets the reset columns.
        /// </summary>
        /// <value>
        /// The reset columns.
        /// </value>
        public Action ResetColumns { get; set; }

        /// <summary>
        /// Gets or sets the send to printer.
        /// </summary>
        /// <value>
        /// The send to printer.
        /// </value>
        public Action SendToPrinter { get; set; }

        /// <summary>
        /// Gets or sets the send to preview.
        /// </summary>
        /// <value>
        /// The send to preview.
        /// </value>
        public Action SendToPreview { get; set; }

        /// <summary>
        /// Gets or sets the send to excel.
        /// </summary>
        /// <value>
        /// The send to excel.
        /// </value>
        public Action SendToExcel { get; set; }
        #endregion

        #region Find

        /// <summary>
        /// Exposes the row filter to the find box as a delegate. Each derived class decides which
        /// row fields are matched against the typed text.
        /// </summary>
        public Func<string, object, bool> FindMatchEvaluator
        {
            get { return RowMatchEvaluator; }
        }

        /// <summary>
        /// Called for every row each time the find text changes, so it must not throw on a row of
        /// another type or on an empty search string.
        /// </summary>
        protected abstract bool RowMatchEvaluator(string searchString, object row);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchResultsBaseViewModel{T}"/> class.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        public SearchResultsBaseViewModel(Dispatcher dispatcher)
        {
            // Save the parameter in an instance property to be used later when
            // executing code through the dispatcher, which was originally
            // retrieved from the actual view object (Window).
            Dispatcher = dispatcher;

            // Initialize the collections
            Rows = new BatchObservableCollection<T>();
            SelectedRows = new BatchObservableCollection<T>();

            // Dragging is off by default. A derived class that supports drag must set it after the
            // base constructor has run.
            AllowDrag = false;

            // Commands are created here so they are never null while the view binds to them.
            SetUpBaseCommandMethods();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnChange(string propertyName)
        {
            // Copies the handler to a local first, so an unsubscribe on another thread between the
            // null check and the call cannot cause a null reference.
            PropertyChangedEventHandler eh = PropertyChanged;
            if (eh != null)
            {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Sets the rows in a thread safe way.
        /// </summary>
        /// <param name="rows">The rows.</param>
        public void SetRows(IEnumerable<T> rows)
        {
            // Rows are swapped on the dispatcher thread because the bound collection may only be
            // changed there. Callers can pass results from a background search callback.
            BeginInvoke(() => UpdateRows(rows));
        }

        /// <summary>
        /// Clears the rows.
        /// </summary>
        public void ClearRows()
        {
            // Passing null clears the list without adding anything back.
            BeginInvoke(() => UpdateRows(null));
        }

        /// <summary>
        /// Updates the rows observable collection.
        /// </summary>
        /// <param name="rows">The replacement rows.</param>
        void UpdateRows(IEnumerable<T> rows)
        {
            // Notifications are held back so the view redraws once for the whole batch, not once
            // per cleared or added row.
            Rows.SuppressNotifications();
            Rows.Clear();

            if (rows != null)
            {
                Rows.AddRange(rows);
            }
            // Notifications must resume even when rows is null, or the list stays frozen.
            Rows.StopSuppressingNotifications();
        }

        public virtual void CleanUp()
        {
        }

        void BeginInvoke(Action action)
        {
            // With no dispatcher, for example in tests or when none was supplied, the update runs
            // synchronously on the calling thread.
            if (Dispatcher != null)
            {
                Dispatcher.BeginInvoke(action);
            }
            else
            {
                // Invoke the action on the current thread, if the Dispatcher was null.
                SysAction.RunAction(action);
            }
        }

        // the following is the CanExecute/Execute logic that all derived view models will give the buttons 
        void SetUpBaseCommandMethods()
        {
           RowActivatedCommand = new RelayCommand(OnRowActivated);
           FindCommand = new RelayCommand(OnFind);
           SelectAllCommand = new RelayCommand(OnSelectAll);
           ItemCountCommand = new RelayCommand(OnItemCount);
           ResetCommand = new RelayCommand(OnReset);
           SendToPrinterCommand = new RelayCommand(OnSendToPrinter);
           SendToPreviewCommand = new RelayCommand(OnSendToPreview);
           SendToExcelCommand = new RelayCommand(OnSendToExcel);
        }

        // the following is the default functionality for mouse click behavior

        protected virtual void OnRowActivated()
        {
            // Only the first selected row is used for a double click. With an empty selection
            // nothing happens.
            if (SelectedRows != null)
            {
                T row = SelectedRows.FirstOrDefault();

                if (row != null)
                {
                    // Copied to a local so a concurrent reassignment cannot null the delegate
                    // after the check.
                    Action<T> ra = RowDoubleClicked;
                    if (ra != null)
                    {
                        SysAction.RunAction(ra, row);
                    }
                }
            }
        }

        void OnFind()
        {
            RunAction(ShowFind);
        }

        void OnSelectAll()
        {
            // Rows is never null once constructed, so in practice only SelectAllRows being unset
            // stops the action.
            if (Rows != null)
            {
                RunAction(SelectAllRows);
            }
        }

        void OnItemCount()
        {
            RunAction(ShowItemCount);
        }

        void OnReset()
        {
            RunAction(ResetColumns);
        }

        void OnSendToPrinter()
        {
            RunAction(SendToPrinter);
        }

        void OnSendToPreview()
        {
            RunAction(SendToPreview);
        }

        void OnSendToExcel()
        {
            RunAction(SendToExcel);
        }

        protected void RunAction(Action action)
        {
            // Copied to a local for the same null-race reason as OnChange. An unset action is
            // silently ignored.
            Action a = action;

            if (null != a)
            {
                SysAction.RunAction(a);
            }
        }
    }
}
