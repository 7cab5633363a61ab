/*
 * Drives a dialog that lists group receipts. Initialize stores the callbacks and the editability,
 * then creates a GroupReceiptDataHandler over the PT's group receipts, which the list binds to
 * through Rows. The Selection collection feeds the OneSelected, SomeSelected and AllowDelete
 * flags, which are re-announced whenever that collection is replaced or its contents change.
 * Delete goes through a confirmation event, then marks the rows deleted in the handler and
 * refreshes it. OK passes the accumulated deleted IDs and the first selected receipt number to the
 * caller before closing, and Edit opens the first selected receipt through the openGT callback.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Core.Sys;
using Core.Data;
using Core.Busi;
using Ixrerio.MP.Global;
using Ixrerio.Busi.PaymentTracker;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Busi.Search;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.PaymentTracker;

namespace Ixrerio.MP.Proj.ViewModel.PaymentTracker
{
    /// <summary>
    /// View model for the smartlist for selecting group receipts...that is payments made in prior claims
    /// </summary>
    public class GroupReceiptSLViewModel : PTViewModelBase
    {
        #region Fields

        private bool _readOnly;
        /// <summary>
        /// Set for LimitedEdit; it keeps Editable false while OK stays visible.
        /// </summary>
        private bool _adding;
        private ObservableCollection<IPagedSmartListRow> _selection;
        private GroupReceiptDataHandler _rows;
        /// <summary>
        /// Receives the handler's deleted receipt numbers and the first selected receipt number,
        /// which is -1 when none is selected.
        /// </summary>
        private Action<ObservableCollection<int>, int> _okCallback;
        private Action<int, ItemActIDList, Editability> _openGT;

        #endregion Fields

        #region Events

        /// <summary>
        /// Receives the action to run once the user confirms and whether more than one row is
        /// selected.
        /// </summary>
        public event Action<Action, bool> ShowDeleteConfirm;

        #endregion Events

        #region Constructors 

        public GroupReceiptSLViewModel()
        {
            OKCommand = new RelayCommand(OnOK);
            CancelCommand = new RelayCommand(OnCancel);
            EditCommand = new RelayCommand(OnEdit);
            DeleteCommand = new RelayCommand(OnDelete);
        }

        #endregion Constructors

        #region Commands 

        public RelayCommand OKCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand EditCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }

        #endregion Commands 

        #region Initialize 

        /// <summary>
        /// Initialize the smartlist
        /// </summary>
        /// <param name="ptInfo">PTInfo instance that has the document data for Group Receipts</param>
        /// <param name="readOnly">Flags whether the smartlist is read-only</param>
        /// <param name="amountFormat">Number format to use for the Total colum values</param>
        /// <param name="okCallback">OK callback.  This callback provides the deleted row IDs and the sequence number
        /// of the receipt to show if the GroupTreatment SL is opened.</param>
        /// <param name="openGT">Callback used to open the property form (GroupTreatmentSL) when double clicking
        /// a Group Receipt line in the print dialog.</param>
        public void Initialize(PTInfo ptInfo, Editability readOnly, System.Globalization.NumberFormatInfo amountFormat,
            [CanBeNull] Action<ObservableCollection<int>, int> okCallback, [CanBeNull] Action<int, ItemActIDList, Editability> openGT)
        {
            _openGT = openGT;
            _okCallback = okCallback;
            // ReadOnly gives read-only with nothing editable, LimitedEdit gives an OK button with
            // Editable false, and any other value gives full editing.
            ReadOnly = (readOnly == Editability.ReadOnly);
            _adding = (readOnly == Editability.LimitedEdit);

            // Each call creates a fresh handler, so deletions marked under an earlier handler are
            // not carried over.
            Rows = new GroupReceiptDataHandler(ptInfo.PaymentTracker.GroupReceipts);
        }

        #endregion Initialize

        #region Silverlight UI Properties 

        public Int32 MaxItemsPerPage
        {
            get
            {
                // A fixed page size.
                return 100;
            }
        }

        /// <summary>
        /// Gets or sets the data that will be presented on a page in the SmartList
        /// </summary>
        public GroupReceiptDataHandler Rows
        {
            get { return _rows; }
            set
            {
                _rows = value;
                OnChange("Rows");
            }
        }

        public ObservableCollection<IPagedSmartListRow> Selection
        {
            get
            {
                return _selection;
            }
            set
            {
                // Detaching from the old collection stops it from raising notifications for this
                // view model after it is replaced.
                if (_selection != null)
                {
                    _selection.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_selection_CollectionChanged);
                }

                _selection = value;

                if (_selection != null)
                {
                    _selection.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(_selection_CollectionChanged);
                }

                // The flags are derived from Selection, so they are announced together with it.
                OnChange("Selection");
                OnChange("OneSelected");
                OnChange("AllowDelete");
            }
        }

        /// <summary>
        /// Changes to the contents do not replace the collection, so the same three notifications
        /// are raised here.
        /// </summary>
        private void _selection_CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnChange("Selection");
            OnChange("OneSelected");
            OnChange("AllowDelete");
        }

        public string CancelButtonText
        {
            get
            {
                return ReadOnly ? "Close" : "Cancel";
            }
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                _readOnly = value;
                OnChange("ReadOnly");
                // Editable is derived from _readOnly.
                OnChange("Editable");
            }
        }

        public bool OkButtonVisible
        {
            get { return !_readOnly; }
        }

        public bool Editable
        {
            get { return !_readOnly && !_adding; }
        }

        public bool OneSelected
        {
            get
            {
                return (Selection != null) && (Selection.Count == 1);
            }
        }

        public bool SomeSelected
        {
            get
            {
                return (Selection != null) && (Selection.Count > 0);
            }
        }

        public bool AllowDelete
        {
            get
            {
                // Deletion is allowed only when at least one row is selected and every selected
                // item is an unpaid PTGroupRecRow. Example: two rows selected with one of them
                // paid gives false.
                return SomeSelected && Selection.All(
                    item =>
                        {
                            PTGroupRecRow lvi = item as PTGroupRecRow;
                            return (item is PTGroupRecRow) && (!lvi.WasPaid);
                        });
            }
        }

        #endregion Silverlight UI Properties

        #region OnDelete 

        /// <summary>
        /// Delete the selected group receipt rows IF the ones listed are not paid on a check.
        /// </summary>
        private void OnDelete()
        {
            if (Rows != null)
            {
                // The actual deletion happens only in DeleteConfirmed, which is passed along with
                // the several-rows flag for the confirmation prompt.
                SysAction.RunAction(ShowDeleteConfirm, DeleteConfirmed, Selection.Count > 1);
            }
        }

        private void DeleteConfirmed()
        {
            // Rows are marked deleted before the selection is cleared, because DeleteRows reads
            // the selected items.
            Rows.DeleteRows(Selection);
            // Clearing the selection detaches its handler and re-announces the selection flags.
            Selection = null;
            //refresh the page...
            Rows.Refresh();
        }

        #endregion OnDelete

        #region OnEdit 

        private void OnEdit()
        {
            if ((Selection != null) && (Selection.Count > 0))
            {
                // Only the first selected row is opened.
                PTGroupRecRow row = Selection[0] as PTGroupRecRow;
                if (row != null)
                {
                    int num = row.Num;
                    if (_openGT != null)
                    {
                        ItemActIDList ids = new ItemActIDList();
                        // The receipt opens read-only when the dialog is read-only or the receipt
                        // was paid, and in OpenEdit mode otherwise.
                        _openGT(num, ids, _readOnly || row.WasPaid ? Editability.ReadOnly : Editability.OpenEdit);
                    }
                }
                // The rows are rebuilt from the document so edits show up. This runs even when no
                // callback is set or the first item is not a row.
                Rows.Refresh();
            }
        }

        #endregion OnEdit

        #region Ok/Cancel Handling 

        private void OnCancel()
        {
            OnClose();
        }

        private void OnOK()
        {
            Action<ObservableCollection<int>, int> callback = _okCallback;
            // Stays -1 when nothing is selected or the first selected item is not a row.
            int num = -1;
            if ((Selection != null) && (Selection.Count > 0) && (Selection[0] is PTGroupRecRow))
            {
                num = (Selection[0] as PTGroupRecRow).Num;
            }
            if (callback != null)
            {
                // The handler's own collection is passed, covering every deletion marked since
                // Initialize.
                callback(Rows.DeletedRowIDs, num);
            }
            OnClose();
        }
        #endregion Ok/Cancel Handling

        #region FinalCleanUp 

        public override void FinalCleanUp()
        {
            //nothing at this time
        }

        #endregion FinalCleanUp
    }
}
