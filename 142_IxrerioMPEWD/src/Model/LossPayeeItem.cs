/*
 * Holds the text of one loss payee row and writes edits through to its LossPayeeDoc, marking the
 * estimate changed. The Add and Remove commands do no work themselves. They call whatever action
 * the owner has set, and do nothing when none is set; LossPayeeCtrlModel gives its first row only
 * Add and every later row only Remove. OnTextChanged lets the owner react after each text
 * assignment.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// One loss payee row for the screen, backed by a LossPayeeDoc (the loss payee counterpart of
    /// MortgageeItem).
    /// </summary>
    public class LossPayeeItem : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private string _lossPayeeText;
        private readonly EstData _estData;
        public Action<LossPayeeItem> AddLinkClickedAction;
        public Action<LossPayeeItem> RemoveLinkClickedAction;
        public Action OnTextChanged;

        public LossPayeeItem(EstData estData, LossPayeeDoc lossPayeeDoc, bool readOnly)
        {
            AddLinkCommand = new RelayCommand(AddLinkClicked);
            RemoveLinkCommand = new RelayCommand(RemoveLinkClicked);

            _estData = estData;
            // A null document is replaced by a fresh LossPayeeDoc, which is not added to any
            // LossPayeesDoc here.
            LossPayeeDoc = lossPayeeDoc ?? new LossPayeeDoc();
            // The value equals the stored one, so the estimate is not marked changed.
            // OnTextChanged is still null at this point.
            LossPayeeText = LossPayeeDoc.LossPayee;
            LossPayeeReadOnly = readOnly;
        }

        public string LossPayeeText
        {
            get { return _lossPayeeText; }
            set
            {
                // The estimate is marked changed only when the value differs from the stored one.
                if (_estData != null && value != LossPayeeDoc.LossPayee)
                {
                    LossPayeeDoc.LossPayee = value;
                    _estData.Changed = true;
                }

                // The field is set and the notifications fire even when nothing changed. With no
                // estimate data, the document is not written at all.
                _lossPayeeText = value;
                OnChange(() => LossPayeeText);
                if (OnTextChanged != null)
                {
                    OnTextChanged();
                }
            }
        }

        public ICommand AddLinkCommand { get; private set; }

        public ICommand RemoveLinkCommand { get; private set; }

        public LossPayeeDoc LossPayeeDoc { get; private set; }

        public bool LossPayeeReadOnly { get; private set; }

        public bool IsFirst { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        public void OnChange<T>(Expression<Func<T>> propertyExpression)
        {
            INotifyPropertyChangedExtensions.OnChange(this, propertyExpression);
        }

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
    }
}
