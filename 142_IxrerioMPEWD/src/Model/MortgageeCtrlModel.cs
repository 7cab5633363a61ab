/*
 * Keeps a collection of MortgageeItem rows in step with the client's MortgagesDoc. The constructor
 * reads the availability flags and builds one row per stored mortgage. When none are stored, it
 * builds one row over a newly added, empty MortgageDoc. The first row gets the Add action and each
 * later row gets the Remove action. Adding a new row and removing a row change both the document
 * and the collection, then raise CollectionChanged. Each row calls back here to check its loan
 * number against the other rows.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using System;

namespace Ixrerio.MP.EWD.Model
{
    public class MortgageeCtrlModel : IInspectionModel
    {
        public Action<string> ShowWarning;
        public Action CollectionChanged;
        
        private readonly MortgagesDoc _mortgagesDoc;
        private readonly bool _loanNumAvailable;
        private readonly bool _mortgageeAvailable;
        /// <summary>
        /// True only until the first row is created. AddMortgagees resets it at the start of each
        /// rebuild.
        /// </summary>
        private bool _isFirstMortgagee;

        #region Constructor

        /// <summary>
        /// All fields are set before AddMortgagees, because each row is built from EstData,
        /// IsReadOnly, the availability flags and _mortgagesDoc.
        /// </summary>
        public MortgageeCtrlModel(EstData estData, ICoreState state, bool isReadOnly, bool showValidationErrors)
        {
            ShowErrors = showValidationErrors;
            EstData = estData;
            IsReadOnly = isReadOnly;
            _loanNumAvailable = state.IsAvailable(AvailableEnum.MortLoanNum);
            _mortgageeAvailable = state.IsAvailable(AvailableEnum.Mortgagee);
            _mortgagesDoc = EstData.Contacts.Client.Mortgages;
            AddMortgagees();
        }

        #endregion

        #region Properties

        public EstData EstData { get; set; }

        public bool ShowErrors { get; private set; }

        public ObservableCollection<MortgageeItem> MortgageeCollection { get; set; }

        public bool NoneChecked
        {
            get { return _mortgagesDoc.NoneChecked; }
            set { _mortgagesDoc.NoneChecked = value; }
        }

        public bool IsReadOnly { get; private set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Replaces MortgageeCollection with a new instance on each call, so anything bound to the
        /// old instance has to pick up the new one. CollectionChanged fires once for each row
        /// added.
        /// </summary>
        public void AddMortgagees()
        {
            MortgageeCollection = new ObservableCollection<MortgageeItem>();

            // There should always be one MortgageeItem.
            _isFirstMortgagee = true;
            MortgageDoc mortgageDoc;
            if (_mortgagesDoc.GetFirst(out mortgageDoc))
            {
                do
                {
                    AddMortgagee(mortgageDoc);
                }
                while (_mortgagesDoc.GetNext(ref mortgageDoc));
            }
            else
            {
                // When no mortgage is stored, a new MortgageDoc is created and added to the
                // document, so at least one row exists.
                AddMortgagee(null);
            }            
        }

        public void RemoveEmptyMortgagee()
        {
            // Returns without change when the mortgagee field is not available.
            if (!_mortgageeAvailable)
            {
                return;
            }

            var itemsCopy = MortgageeCollection.ToList();
            // Count is read again for each item as rows are removed, so the last row is kept even
            // when it is empty. The first row, which holds the Add link, is always kept.
            var emptyItems = itemsCopy.Where(ctrl => !ctrl.IsFirst && string.IsNullOrEmpty(ctrl.MortgageeText) && MortgageeCollection.Count > 1);
            foreach (var item in emptyItems)
            {
                RemoveMortgageeItem(item);
            }
        }

        private void AddMortgagee(MortgageDoc mortgageDoc)
        {
            // A null argument means a new row: a fresh MortgageDoc is created and stored in the
            // document. An existing document is only wrapped in a row.
            if (mortgageDoc == null)
            {
                mortgageDoc = new MortgageDoc();
                _mortgagesDoc.Add(mortgageDoc);
            }

            // The object initializer runs after the MortgageeItem constructor has set its text.
            // Building the row therefore triggers neither OnTextChanged nor the duplicate check.
            var item = new MortgageeItem(EstData, mortgageDoc, _mortgageeAvailable, _loanNumAvailable, IsReadOnly)
            {
                OnTextChanged = MortageeCollectionChanged,
                CheckDuplicateLoanNumAction = CheckDuplicateLoanNum,
                IsFirst = _isFirstMortgagee
            };

            if (_isFirstMortgagee)
            {
                item.AddLinkClickedAction = AddMortgageeItem;                
                _isFirstMortgagee = false;
            }
            else
            {
                item.RemoveLinkClickedAction = RemoveMortgageeItem;
            }

            MortgageeCollection.Add(item);
            MortageeCollectionChanged();
        }

        /// <summary>
        /// Compares against every other row's LoanNumText by exact string match, so "123" matches
        /// "123" but not "123 ". On a match it flags the row, so the row's setter clears the value,
        /// and it calls ShowWarning with no null check.
        /// </summary>
        void CheckDuplicateLoanNum(MortgageeItem mortItem, string loanNumString)
        {
            if (MortgageeCollection.Any(item => mortItem != item && item.LoanNumText == loanNumString))
            {
                mortItem.DuplicateOccured = true;
                ShowWarning(RS.DUPLICATE_LOAN_NUMBER);
            }
        }

        /// <summary>
        /// Takes the row's document out of MortgagesDoc as well as removing the row, then notifies
        /// listeners.
        /// </summary>
        private void RemoveMortgageeItem([NotNull] MortgageeItem item)
        {
            _mortgagesDoc.Remove(item.MortgageDoc);
            MortgageeCollection.Remove(item);
            MortageeCollectionChanged();
        }

        /// <summary>
        /// The item argument is not used. A new empty row with its own document is appended at the
        /// end.
        /// </summary>
        private void AddMortgageeItem([NotNull] MortgageeItem item)
        {
            AddMortgagee(null);
        }

        private void MortageeCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged();
            }
        }

        #endregion              
    }
}
