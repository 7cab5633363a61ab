/*
 * Backs one mortgagee row: the mortgagee name and loan number fields, bound to a MortgageDoc, plus
 * labels, link commands, visibility flags and length limits for the view. When the text differs
 * from the document, the setters write it there and set EstData.Changed, and they always raise
 * PropertyChanged. The owner supplies callbacks for the Add and Remove links, for text changes and
 * for the loan number duplicate check. That check can set DuplicateOccured before LoanNumText
 * stores its value. Visibility and read-only state are set only by the constructor.
 */
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using System.Windows.Input;
using Ixrerio.Data.Res;
using Core.Sys;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Ixrerio.MP.EWD.Model
{
    public class MortgageeItem : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private string _mortgageeText;
        private string _loanNumText;
        private readonly EstData _estData;
        public Action<MortgageeItem> AddLinkClickedAction;
        public Action<MortgageeItem> RemoveLinkClickedAction;
        public Action OnTextChanged;
        public Action<MortgageeItem,string> CheckDuplicateLoanNumAction;

        #region Constructors

        public MortgageeItem(EstData estData, MortgageDoc mortgageDoc, bool mortgageeAvail, bool loanAvail, bool readOnly)
        {
            AddLinkCommand = new RelayCommand(AddLinkClicked);
            RemoveLinkCommand = new RelayCommand(RemoveLinkClicked);

            _estData = estData;
            // A null document is replaced by a new MortgageDoc, which this code does not add to
            // any collection.
            MortgageDoc = mortgageDoc ?? new MortgageDoc();

            // Assigns through the setters. Values already equal to the document leave
            // EstData.Changed alone, and the owner's callbacks are not yet attached, so nothing
            // reaches the owner.
            MortgageeText = MortgageDoc.Mortgagee;
            LoanNumText = MortgageDoc.LoanNumber;
            SetVisible(mortgageeAvail, loanAvail);
            SetReadOnly(readOnly);
        }

        #endregion

        #region Public properties

        public string MortgageeLabelText
        {
            get
            {
                return RS.MORTGAGEE_MORTGAGEE;
            }
        }

        public string MortgageeText
        {
            get
            {
                return _mortgageeText;
            }
            set
            {
                // Compares with the document, not the field. With no EstData, the text is shown
                // but never written to the document.
                if (_estData != null && value != MortgageDoc.Mortgagee)
                {
                    MortgageDoc.Mortgagee = value;
                    _estData.Changed = true;
                }

                _mortgageeText = value;
                // Raised on every assignment, even when the value is unchanged.
                OnChange(() => MortgageeText);
                TextChanged();
            }
        }

        public string LoanNumberText
        {
            get
            {
                return RS.MORTGAGEE_LOAN_NUMBER;
            }
        }

        public string LoanNumText
        {
            get
            {
                return _loanNumText;
            }
            set
            {
                // Only non-empty values are checked, so an empty loan number is never flagged as a
                // duplicate.
                if (!String.IsNullOrEmpty(value))
                {
                    CheckDuplicateLoanNumber(this,value);                    
                }

                // Unbind the text if here is duplicate
                _loanNumText = DuplicateOccured ? String.Empty : value;                               
                // Cleared right after use, so the next assignment starts unflagged. For example,
                // if another row holds "A1" and "A1" is typed here, the owner flags this row, the
                // text becomes empty, the flag is cleared, and the document's loan number is set
                // to empty if it was not already.
                DuplicateOccured = false;

                // The loan number is written to the document after the duplicate check, so the
                // document holds what the row shows.
                if (_estData != null && _loanNumText != MortgageDoc.LoanNumber)
                {
                    MortgageDoc.LoanNumber = _loanNumText;
                    _estData.Changed = true;
                }
                OnChange(() => LoanNumText);
            }
        }

        public string AddText
        {
            get
            {
                return RS.IXRERIO_ADD;
            }
        }

        public string RemoveText
        {
            get
            {
                return RS.REMOVE;
            }
        }

        public bool MortgageeVisible { get; private set; }

        public bool LoanVisible { get; private set; }

        /// <summary>
        /// The Add and Remove links show only when both the mortgagee and loan number fields are
        /// available.
        /// </summary>
        private bool LinkVisible
        {
            get
            {
                return LoanVisible && MortgageeVisible;
            }
        }

        /// <summary>
        /// AddLinkVisible and RemoveLinkVisible can never both be true. IsFirst raises no change
        /// notice, so these are not re-announced when it changes.
        /// </summary>
        public bool AddLinkVisible
        {
            get
            {
                return LinkVisible && IsFirst;
            }
        }

        public bool RemoveLinkVisible
        {
            get
            {
                return LinkVisible && !IsFirst;
            }
        }

        /// <summary>
        /// Fixed limits of 80 and 50 characters. The setters do not enforce them.
        /// </summary>
        public int MortgageeMaxLength { get { return 80; } }
        public int LoanNumMaxLength { get { return 50; } }

        public ICommand AddLinkCommand { get; private set; }

        public ICommand RemoveLinkCommand { get; private set; }

        public MortgageDoc MortgageDoc { get; private set; }

        /// <summary>
        /// Set by the owner's duplicate check and read and cleared by the LoanNumText setter.
        /// </summary>
        public bool DuplicateOccured { get; set; }        

        public bool MortgageeReadOnly
        {
            get;
            private set;
        }

        public bool IsFirst { get; set; }

        #region INotifyPropertyChanged members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Hands the property expression to INotifyPropertyChangedExtensions.OnChange, which raises
        /// the notice for this item.
        /// </summary>
        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

        #endregion

        #endregion

        #region Private methods

        private void SetReadOnly(bool readOnly)
        {
            MortgageeReadOnly = readOnly;
        }

        private void SetVisible(bool mortgageeAvail, bool loanNumAvail)
        {
            MortgageeVisible = mortgageeAvail;
            LoanVisible = loanNumAvail;
        }

        /// <summary>
        /// Both link commands forward this row to the owner's callback. They do nothing when no
        /// callback is set.
        /// </summary>
        private void AddLinkClicked()
        {
            if (AddLinkClickedAction != null)
            {
                AddLinkClickedAction(this);
            }
        }

        private void RemoveLinkClicked()
        {
            if (RemoveLinkClickedAction != null)
            {
                RemoveLinkClickedAction(this);
            }
        }

        /// <summary>
        /// Only the MortgageeText setter calls this. Loan number changes do not reach
        /// OnTextChanged.
        /// </summary>
        private void TextChanged()
        {
            if (OnTextChanged != null)
            {
                OnTextChanged();
            }
        }

        private void CheckDuplicateLoanNumber(MortgageeItem mortgageeItem, string value)
        {
            if (CheckDuplicateLoanNumAction != null)
            {
                CheckDuplicateLoanNumAction(mortgageeItem, value);
            }
        }
                
        #endregion
    }
}
