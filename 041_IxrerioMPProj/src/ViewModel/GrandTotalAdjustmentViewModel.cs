/*
 * Presents the grand total adjustment screen over a GrandTotalAdjustments model built from the
 * estimate data. Figures are read from the model and formatted as currency. Every change to the
 * adjusted amount or percent goes through the model's setters, then raises AdjustedGTAmtChanged
 * and notifies each display that depends on it. The view model also keeps a list of up to four
 * comparable estimate rows whose positions match the model's entries by index, and raises
 * CompAverageChanged whenever their average may have moved.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Core.Sys;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Jalterel.Core.Calculations;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using RelayCommand = Core.Sys.Windows.RelayCommand;
using RelayCommandBase = Core.Sys.Windows.RelayCommandBase;
using SysMath = Jalterel.Core.Calculations.SysMath;

namespace Ixrerio.MP.Proj.ViewModel
{
    public class GrandTotalAdjustmentViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Step used by the plus and minus buttons. AutoAdjustedAmount shows it with no decimals,
        /// for example "$50" under an en-US culture.
        /// </summary>
        public const double AUTO_AUGMENT_AMOUNT = 50;
        private GrandTotalAdjustments _model;
        public bool IsReadOnly => _model.IsReadOnly;

        public RelayCommandBase AddComparableEstimate { get; private set; }

        /// <summary>
        /// Each read builds a new command. It resets the adjustment percent to 0, then notifies the
        /// amount, the adjustment, both percent views and the adjusted subtotal, because all of
        /// them come from the model.
        /// </summary>
        public RelayCommand ClearChangesCommand
        {
            get
            {
                return new RelayCommand(() =>
                                        {
                                            _model.SetAdjustedGrandTotalPercent(0);
                                            OnChange("AdjustedGTAmt");
                                            AdjustedGTAmtChanged?.Invoke(_model.AdjustedGTAmt);
                                            OnChange("AdjustmentNumberValue");
                                            OnChange("AdjustedGTPercent");
                                            OnChange("AdjustedGTPercentTextBlock");
                                            OnChange("SubtotalAfterAdjustment");
                                        });
            }
        }

        public RelayCommand OnSubmitButtonClicked
        {
            get { return new RelayCommand(_model.SaveGrandTotalValues); }
        }

        public void SaveAdjustment()
        {
            _model.SaveAdjustment();
        }

        public void SaveComparableEstimates()
        {
            _model.SaveGTAComparableEstimates();
        }

        public RelayCommand OnAutoAddButtonClicked
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        // The amount is capped at 999999999.99. At 999999960.00, adding 50 would
                        // pass the cap, so the amount is set to the cap itself; at 100.00 it
                        // becomes 150.00.
                        if (AdjustedGTAmt + AUTO_AUGMENT_AMOUNT > 999999999.99)
                        {
                            _model.SetAdjustedGrandTotalAmt(999999999.99);
                        }
                        else
                        {
                            _model.SetAdjustedGrandTotalAmt(AdjustedGTAmt + AUTO_AUGMENT_AMOUNT);
                        }
                        OnChange("AdjustedGTAmt");
                        AdjustedGTAmtChanged?.Invoke(_model.AdjustedGTAmt);
                        OnChange("AdjustmentNumberValue");
                        OnChange("AdjustedGTPercent");
                        OnChange("AdjustedGTPercentTextBlock");
                        OnChange("SubtotalAfterAdjustment");
                    });
            }
        }

        public RelayCommand OnAutoMinusButtonClicked
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        // The step is subtracted without a cap here, so 150.00 becomes 100.00,
                        // followed by the same notifications as the add button.
                        _model.SetAdjustedGrandTotalAmt(AdjustedGTAmt - AUTO_AUGMENT_AMOUNT);
                        OnChange("AdjustedGTAmt");
                        AdjustedGTAmtChanged?.Invoke(_model.AdjustedGTAmt);
                        OnChange("AdjustmentNumberValue");
                        OnChange("AdjustedGTPercent");
                        OnChange("AdjustedGTPercentTextBlock");
                        OnChange("SubtotalAfterAdjustment");
                    });
            }
        }

        public ObservableCollection<GtaComparison> ComparableEstimates { get; set; }

        public string LaborValue => _model.Labor.ToString("C2");

        public string MaterialValue => _model.Material.ToString("C2");

        public string EquipmentValue => _model.Equipment.ToString("C2");

        public string OtherValue => _model.Other.ToString("C2");

        public string TaxValue => _model.Taxes.ToString("C2");

        public string Subtotal => _model.Subtotal.ToString("C2");

        public string SubtotalAfterAdjustment => _model.SubtotalAfterAdjustment.ToString("C2");

        public string AdjustmentNumberValue => _model.Adjustment.ToString("C2");

        public string ExcessDeductionValue => _model.Excess.ToString("C2");

        /// <summary>
        /// The model's average is rounded to whole units before currency formatting, so 1234.56
        /// shows as 1,235.00. Math.Round rounds halves to even by default, so 1234.5 becomes 1234.
        /// </summary>
        public double ComparableAverageDouble => Math.Round(_model.ComparableAverage, 0);

        public string ComparableAverage => ComparableAverageDouble.ToString("C2");

        public double HomeownerTotalDouble => _model.HomeownerTotal;

        public string HomeownerTotal => HomeownerTotalDouble.ToString("C2");

        public double ContractorTotalDouble => _model.ContractorTotal;

        public string ContractorTotal => ContractorTotalDouble.ToString("C2");

        /// <summary>
        /// P0 multiplies by 100, so the model's whole-number percentage is divided first: 8 becomes
        /// 0.08 and shows as about "8%".
        /// </summary>
        public string TaxPercent => (_model.TaxPercent / 100).ToString("P0");

        public event Action<double> AdjustedGTAmtChanged;

        public double AdjustedGTAmt
        {
            get { return _model.AdjustedGTAmt; }
            set
            {
                // Writing the current model value returns early, so no event or notification is
                // raised.
                if (value == _model.AdjustedGTAmt)
                    return;
                this._model.SetAdjustedGrandTotalAmt(value);
                // The event is raised with the value the model holds after the set, which can
                // differ from the value passed in.
                AdjustedGTAmtChanged?.Invoke(_model.AdjustedGTAmt);
                OnChange("AdjustedGTAmt");
                OnChange("AdjustmentNumberValue");
                OnChange("AdjustedGTPercent");
                OnChange("AdjustedGTPercentTextBlock");
                OnChange("SubtotalAfterAdjustment");
            }
        }

        public string AdjustedGTPercentTextBlock => (_model.AdjustedGTPercent / 100).ToString("P0");

        /// <summary>
        /// The getter rounds to a whole percent, but the guard compares against the unrounded model
        /// value. If the model holds 12.4 and the view writes back the displayed 12, the guard lets
        /// it through and the model is set to 12.
        /// </summary>
        public double AdjustedGTPercent
        {
            get { return SysMath.Round(_model.AdjustedGTPercent, 0); }
            set
            {
                if (value == _model.AdjustedGTPercent)
                    return;
                this._model.SetAdjustedGrandTotalPercent(value);
                AdjustedGTAmtChanged?.Invoke(_model.AdjustedGTAmt);

                // These lambda-based notifications also include Subtotal, which the amount setter
                // does not notify.
                OnChange<double>(() => AdjustedGTAmt);
                OnChange<string>(() => Subtotal);
                OnChange<string>(() => AdjustmentNumberValue);
                OnChange<double>(() => AdjustedGTPercent);
                OnChange<string>(() => AdjustedGTPercentTextBlock);
                OnChange<string>(() => SubtotalAfterAdjustment);
            }
        }

        public string AutoAdjustedAmount => AUTO_AUGMENT_AMOUNT.ToString("C0");

        public string PricingType
        {
            get
            {
                // A zero subtotal gives an empty label. Otherwise both repair flags give the
                // combined text, the homeowner flag alone gives homeowner, and every other case,
                // including neither flag, gives contractor.
                if (!SysMath.IsZero(_model.Subtotal))
                {
                    return RS.PRICING_COLON(
                        _model.AnyRepairedByHomeowner && _model.AnyRepairedByContractor
                            ? RS.HOMEOWNER_AND_CONTRACTOR
                            : (_model.AnyRepairedByHomeowner ? RS.HOMEOWNER : RS.CONTRACTOR));
                }
                return string.Empty;
            }
        }

        public GrandTotalAdjustmentViewModel( EstData estData)
        {
            _model = new GrandTotalAdjustments(estData);
            // After each add, the command disables itself once four rows exist. For example,
            // adding the fourth row turns the button off.
            AddComparableEstimate = new RelayCommand(() =>
                                                     {
                                                         AddComparison(string.Empty, 0);
                                                         if(ComparableEstimates.Count >= 4 && AddComparableEstimate.IsEnabled)
                                                         {
                                                             AddComparableEstimate.IsEnabled = false;
                                                         }
                                                     });

            // The collection is created after the command. This is fine because the command only
            // reads it when it runs, which comes later.
            ComparableEstimates = new ObservableCollection<GtaComparison>();
            FillComparableEstimates();
            // Rows loaded from the model set the starting state, so an estimate that already has
            // four comparisons opens with adding disabled.
            AddComparableEstimate.IsEnabled = ComparableEstimates.Count < 4;
        }

        public event Action<double> CompAverageChanged;

        private void AddComparison(string name, double amount)
        {
            // The index is the current row count, so the new row points at the entry that
            // AddComparableEstimate appends just after. The object initializer runs the row's
            // setters, which call UpdateComparableEstimate at that index before the entry is
            // appended.
            GtaComparison newComparison = new GtaComparison(_model, ComparableEstimates.Count)
            {
                EstimateCompanyName = name,
                EstimateAmount = amount
            };

            MakeCollectionItem(newComparison);
            _model.AddComparableEstimate(name, amount);
            OnEstimateAmountChanged();
        }

        /// <summary>
        /// Every row, new or rebuilt, is wired the same way: removal goes back to RemoveGtaItem,
        /// and amount edits refresh the average.
        /// </summary>
        private void MakeCollectionItem(GtaComparison comparisonItemToAdd)
        {
            comparisonItemToAdd.RemoveAction = RemoveGtaItem;
            comparisonItemToAdd.EstimateAmountChanged += OnEstimateAmountChanged;
            ComparableEstimates.Add(comparisonItemToAdd);
        }

        private void RemoveGtaItem(GtaComparison itemToRemove)
        {
            // IndexOf must run before Remove, while the row still marks the position of its model
            // entry.
            _model.RemoveEstimateAt(ComparableEstimates.IndexOf(itemToRemove));
            ComparableEstimates.Remove(itemToRemove);
            // The remaining rows are rebuilt so that each index matches its model entry.
            foreach (var item in ComparableEstimates)
            {
                // Handlers are detached from the old rows before the collection is cleared, so
                // discarded rows stop refreshing the average.
                item.EstimateAmountChanged -= OnEstimateAmountChanged;
            }
            ComparableEstimates.Clear();
            // The rows are rebuilt from the model so that their indices run 0 to n-1 again.
            // Removing the middle of three rows leaves rows with indices 0 and 1 rather than 0 and
            // 2.
            FillComparableEstimates();
            if(ComparableEstimates.Count < 4 && !AddComparableEstimate.IsEnabled)
            {
                AddComparableEstimate.IsEnabled = true;
            }
            // The removed row is no longer in the collection, so the loop above skipped it and it
            // is detached separately.
            itemToRemove.EstimateAmountChanged -= OnEstimateAmountChanged;
            OnEstimateAmountChanged();
        }

        private void OnEstimateAmountChanged()
        {
            // Listeners get the rounded average, the same value that ComparableAverage displays.
            CompAverageChanged?.Invoke(ComparableAverageDouble);
            OnChange(() => this.ComparableAverage);
        }

        /// <summary>
        /// Rows are appended and indexed from the current Count without clearing first. In the code
        /// here it is called only on an empty collection, in the constructor and after Clear.
        /// </summary>
        public void FillComparableEstimates()
        {
            foreach (var estimate in _model.GetComparableEstimates())
            {
                MakeCollectionItem(new GtaComparison(_model, ComparableEstimates.Count)
                {
                    EstimateCompanyName = estimate.Key,
                    EstimateAmount = estimate.Value,
                });
            }
        }
    }
}
