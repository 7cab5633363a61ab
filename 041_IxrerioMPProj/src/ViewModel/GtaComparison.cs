/*
 * One comparable estimate row, tied to a fixed index in the shared grand total model. Each edit to
 * the company name or amount writes both fields back to the model at that index. Amount edits also
 * raise EstimateAmountChanged, and removal is handed to RemoveAction, which the owning view model
 * assigns.
 */
using System;
using System.ComponentModel;
using Core.Sys;
using Core.Sys.Windows;
using Ixrerio.Busi;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class GtaComparison : INotifyPropertyChangedHandler, INotifyPropertyChanged
    {
        private string _estimateCompanyName;
        private double _estimateAmount;
        private GrandTotalAdjustments _model;
        private int _index;

        public RelayCommandBase RemoveComparableEstimate { get; private set; }

        public Action<GtaComparison> RemoveAction { get; set; }

        public GtaComparison(GrandTotalAdjustments grandTotalModel, int index)
        {
            RemoveComparableEstimate = new Core.Sys.Windows.RelayCommand<GtaComparison>(RemoveComparison);
            _model = grandTotalModel;
            // The index is fixed for the row's lifetime. The owner rebuilds every row after a
            // removal, so no row keeps an index that has shifted.
            _index = index;
        }

        public string EstimateCompanyName
        {
            get { return _estimateCompanyName; }
            set
            {
                _estimateCompanyName = value;
                // Both fields are always sent together. In an object initializer that sets the
                // name first, the first call sends the name with an amount of 0, and the amount
                // setter then sends the full pair.
                _model.UpdateComparableEstimate(_index, _estimateCompanyName, _estimateAmount);
                OnChange("EstimateCompanyName");
            }
        }

        public event Action EstimateAmountChanged;

        public double EstimateAmount
        {
            get { return _estimateAmount; }
            set
            {
                _estimateAmount = value;
                _model.UpdateComparableEstimate(_index, _estimateCompanyName, _estimateAmount);
                OnChange("EstimateAmount");
                // Only amount edits raise this event; name edits do not affect the comparable
                // average the owner recomputes.
                EstimateAmountChanged?.Invoke();
                
            }
        }

        private void RemoveComparison(GtaComparison comparisionToRemove)
        {
            // The command's parameter is the row to remove. It is passed unchanged to the owner's
            // callback, which removes it from both the model and the list.
            Core.Sys.SysAction.RunAction(RemoveAction, comparisionToRemove);
        }

        #region Implementation of INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnChange(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
