/*
 * Lets a grid edit a valuation pricing schedule: amount ranges, each with a percentage rate. Every
 * ValuationPricingSchedule is wrapped in a ValuationPricingScheduleWrapper, which adds change
 * notification and a row number, and the wrappers are kept in PricingSchedule. Wrappers write
 * straight into the wrapped objects, so field edits reach the caller's items at once. SaveData
 * then rebuilds ValuationPricingSchedules in the grid's current membership and order. ResetGrid
 * and SortData refill PricingSchedule and set IsModifyingPricingSchedule while they do it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.MP.Proj.Model.Preferences.Valuation
{
    public class EldaVioScheduleModel: IModel
    {
        private ObservableCollection<ValuationPricingScheduleWrapper> _pricingSchedule;
        private List<ValuationPricingSchedule> _valuationPricingSchedules;
        /// <summary>
        /// Held by reference and not edited here; ResetToDefaults wraps copies of its items.
        /// </summary>
        private List<ValuationPricingSchedule> _defaults;

        public EldaVioScheduleModel([NotNull]List<ValuationPricingSchedule> gridDataArray, [NotNull]List<ValuationPricingSchedule> defaults, EldaVioScheduleType dataTableType, bool readOnly)
        {
            _defaults = defaults;
            PricingSchedule = new ObservableCollection<ValuationPricingScheduleWrapper>();

            // A new list holding the same object references. Clearing or reordering it leaves the
            // caller's list alone, while field edits still reach its items.
            ValuationPricingSchedules = new List<ValuationPricingSchedule>(gridDataArray);
            ResetGrid(ValuationPricingSchedules);
            IsReadOnly = readOnly;
            EldaVioScheduleType = dataTableType;

        }

         [NotNull]
        internal ObservableCollection<ValuationPricingScheduleWrapper> PricingSchedule
        {
            get { return _pricingSchedule; }
            private set
            {
                _pricingSchedule = value;
            }
        }

        internal bool IsReadOnly { get; private set; }

        internal EldaVioScheduleType EldaVioScheduleType { get; private set; }

        public bool DialogAccepted { get; internal set; }

        /// <summary>
        /// True only while ResetGrid or SortData clears and refills PricingSchedule. Code watching
        /// the collection can use it to tell those bulk refills apart from single edits.
        /// </summary>
        internal bool IsModifyingPricingSchedule { get; private set; }

         [NotNull]
        public List<ValuationPricingSchedule> ValuationPricingSchedules
        {
            get { return _valuationPricingSchedules; }
            private set
            {
                _valuationPricingSchedules = value;
            }
        }

        internal void ResetToDefaults()
        {
            // Wraps copies of the default items, so edits leave the defaults as they were and each
            // reset shows them again.
            ResetGrid(_defaults.ConvertAll(d => new ValuationPricingSchedule(d.beginningAmount, d.endingAmount, d.percentageRate)));
        }

        /// <summary>
        /// Replaces the list's contents rather than the list, so anyone holding
        /// ValuationPricingSchedules sees the rows in grid order.
        /// </summary>
        internal void SaveData()
        {
            if (ValuationPricingSchedules != null)
            {
                ValuationPricingSchedules.Clear();
                ForAllInPricingSchedule(item => ValuationPricingSchedules.Add(item.WrappedItem));
            }
        }

        internal void SortData()
        {
            IsModifyingPricingSchedule = true;

            // Sorts a copy, refills the collection, then renumbers from 1. For example, rows
            // beginning at 500, 0 and 200 become rows 1, 2 and 3 holding 0, 200 and 500. List.Sort
            // is not stable, so rows with equal BeginningAmount may swap places.
            var pricingScheduleList = new List<ValuationPricingScheduleWrapper>(PricingSchedule);
            pricingScheduleList.Sort(CompareValuationPricingScheduleWrapper);
            PricingSchedule.Clear();
            var count = pricingScheduleList.Count;
            for (var i = 0; i < count; ++i)
            {
                var item = pricingScheduleList[i];
                item.RowNumber = i + 1;
                PricingSchedule.Add(item);
            }

            IsModifyingPricingSchedule = false;
        }

        /// <summary>
        /// Null rows sort first; two non-null rows are ordered by BeginningAmount through
        /// SysMath.CompareDoubles.
        /// </summary>
        private static int CompareValuationPricingScheduleWrapper(ValuationPricingScheduleWrapper first, ValuationPricingScheduleWrapper second)
        {
            if (first == null)
                return second == null ? 0 : -1;

            return second == null ? 1 : SysMath.CompareDoubles(first.BeginningAmount, second.BeginningAmount);
        }

        private void ResetGrid([NotNull]IEnumerable<ValuationPricingSchedule> pricingScheduleCollection)
        {
            IsModifyingPricingSchedule = true;
            PricingSchedule.Clear();
            var i = 1;
            foreach (var schedule in pricingScheduleCollection)
            {
                PricingSchedule.Add(new ValuationPricingScheduleWrapper(schedule) {  RowNumber = i++});
            }

            IsModifyingPricingSchedule = false;
        }

        internal void ForAllInPricingSchedule([NotNull]Action<ValuationPricingScheduleWrapper> actionToPerform)
        {
            // The count is read once, so actionToPerform must not add or remove rows of
            // PricingSchedule.
            var numItems = PricingSchedule.Count;
            for (var i = 0;i < numItems; ++i)
            {
                actionToPerform(PricingSchedule[i]);
                
            }

        }
    }

    /// <summary>
    /// Fronts one ValuationPricingSchedule for the grid. Each setter passes the value through
    /// SysMath.KeepInRange, with bounds 0 to 1e11 for the two amounts and 0 to 999.9 for the rate.
    /// It stores the result only when it differs from the stored field, then raises PropertyChanged
    /// with the matching constant name.
    /// </summary>
    public class ValuationPricingScheduleWrapper : global::System.ComponentModel.INotifyPropertyChanged
    {

        public const string BEGINNING_AMOUNT_PROPERTY_NAME = "BeginningAmount";
        public const string ENDING_AMOUNT_PROPERTY_NAME = "EndingAmount";
        public const string PERCENTAGE_RATE_PROPERTY_NAME = "PercentageRate";
        private ValuationPricingSchedule _wrappedItem;
        private int _rowNumber;

        /// <summary>
        /// Wraps a fresh ValuationPricingSchedule, for a row with no existing item behind it.
        /// </summary>
        public ValuationPricingScheduleWrapper()
        {
            WrappedItem = new ValuationPricingSchedule();
        }

        public ValuationPricingScheduleWrapper([NotNull]ValuationPricingSchedule schedule)
        {
            WrappedItem = schedule;
        }

        public double BeginningAmount
        {
            get { return WrappedItem.beginningAmount; }
            set
            {
                var clampedValue = SysMath.KeepInRange(value, 0D, 1e11);
                // The adjusted value is what gets compared, so a set whose result equals the
                // stored field raises no notification.
                if (WrappedItem.beginningAmount == clampedValue) return;
                WrappedItem.beginningAmount = clampedValue;
                OnChange(BEGINNING_AMOUNT_PROPERTY_NAME);
            }
        }

        public double EndingAmount
        {
            get { return WrappedItem.endingAmount; }
            set
            {
                var clampedValue = SysMath.KeepInRange(value, 0D, 1e11);
                if (WrappedItem.endingAmount == clampedValue) return;
                WrappedItem.endingAmount = clampedValue;
                OnChange(ENDING_AMOUNT_PROPERTY_NAME);
            }
        }

        public double PercentageRate
        {
            get { return WrappedItem.percentageRate; }
            set
            {
                var clampedValue = SysMath.KeepInRange(value, 0D, 999.9);
                if (WrappedItem.percentageRate == clampedValue) return;
                WrappedItem.percentageRate = clampedValue;
                OnChange(PERCENTAGE_RATE_PROPERTY_NAME);
            }
        }

        public int RowNumber
        {
            get { return _rowNumber; }
            set
            {
                if (_rowNumber == value) return;
                _rowNumber = value;
                OnChange("RowNumber");
            }
        }

        [NotNull]
        internal ValuationPricingSchedule WrappedItem
        {
            get { return _wrappedItem; }
            private set { _wrappedItem = value; }
        }

        private void OnChange([NotNull]string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
