/*
 * Builds the editable loss payee rows over the client's loss payees document. The constructor
 * calls AddLossPayees, which wraps each stored loss payee in a LossPayeeItem. If the document
 * holds none, it creates a blank one and stores it, so there is always a first row. The first row
 * carries the add action and every later row carries the remove action. Each add, remove or row
 * text change raises CollectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Keeps the claim's loss payee rows in step with the loss payees document (the loss payee
    /// counterpart of MortgageeCtrlModel).
    /// </summary>
    public class LossPayeeCtrlModel : IInspectionModel
    {
        public Action<string> ShowWarning;
        /// <summary>
        /// Raised after each row is added or removed and on each row's text change. It is null
        /// while the constructor runs, so rows built there raise nothing.
        /// </summary>
        public Action CollectionChanged;

        private readonly LossPayeesDoc _lossPayeesDoc;
        /// <summary>
        /// Stays true until the first row is built, and picks the one row that gets the add link.
        /// </summary>
        private bool _isFirstLossPayee;

        public LossPayeeCtrlModel(EstData estData, ICoreState state, bool isReadOnly, bool showValidationErrors)
        {
            ShowErrors = showValidationErrors;
            EstData = estData;
            IsReadOnly = isReadOnly;
            _lossPayeesDoc = EstData.Contacts.Client.LossPayees;
            AddLossPayees();
        }

        public EstData EstData { get; set; }

        public bool ShowErrors { get; private set; }

        public ObservableCollection<LossPayeeItem> LossPayeeCollection { get; set; }

        public bool NoneChecked
        {
            // Reads and writes the document's flag directly, with no copy kept here.
            get { return _lossPayeesDoc.NoneChecked; }
            set { _lossPayeesDoc.NoneChecked = value; }
        }

        public bool IsReadOnly { get; private set; }

        public void AddLossPayees()
        {
            // Each call starts a new collection, so rows are rebuilt from the document rather than
            // appended.
            LossPayeeCollection = new ObservableCollection<LossPayeeItem>();

            _isFirstLossPayee = true;
            LossPayeeDoc lossPayeeDoc;
            if (_lossPayeesDoc.GetFirst(out lossPayeeDoc))
            {
                do
                {
                    AddLossPayee(lossPayeeDoc);
                }
                while (_lossPayeesDoc.GetNext(ref lossPayeeDoc));
            }
            else
            {
                AddLossPayee(null);
            }
        }

        private void AddLossPayee(LossPayeeDoc lossPayeeDoc)
        {
            // A null document means a new blank loss payee, which is added to the stored document
            // right away.
            if (lossPayeeDoc == null)
            {
                lossPayeeDoc = new LossPayeeDoc();
                _lossPayeesDoc.Add(lossPayeeDoc);
            }

            var item = new LossPayeeItem(EstData, lossPayeeDoc, IsReadOnly)
            {
                OnTextChanged = LossPayeeCollectionChanged,
                IsFirst = _isFirstLossPayee
            };

            // Only the first row can add, so it can never be removed.
            if (_isFirstLossPayee)
            {
                item.AddLinkClickedAction = AddLossPayeeItem;
                _isFirstLossPayee = false;
            }
            else
            {
                item.RemoveLinkClickedAction = RemoveLossPayeeItem;
            }

            LossPayeeCollection.Add(item);
            LossPayeeCollectionChanged();
        }

        private void RemoveLossPayeeItem([NotNull] LossPayeeItem item)
        {
            // The document is changed first, keeping it and the rows in step.
            _lossPayeesDoc.Remove(item.LossPayeeDoc);
            LossPayeeCollection.Remove(item);
            LossPayeeCollectionChanged();
        }

        private void AddLossPayeeItem([NotNull] LossPayeeItem item)
        {
            // The clicked row plays no part; a blank loss payee is appended after the last row.
            AddLossPayee(null);
        }

        private void LossPayeeCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged();
            }
        }
    }
}
