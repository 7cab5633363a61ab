/*
 * Wraps a FeatureInfo's values in selectable adapters for a filterable drop-down. The constructor
 * builds the list in score or alphabetical order, always dropping entries with empty text and,
 * unless asked to keep them, entries with a zero count. It keeps a snapshot of the full list, so
 * that each change to the filter string rebuilds the visible SortedFeatures from that snapshot.
 * DropDownText sums up the current selection, and Cleanup releases both lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Data;
using Core.Sys;
using GalaSoft.MvvmLight;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class FeatureInfoAdapter : ViewModelBase
    {
        private readonly bool _showEmptyFeatureValues;
        /// <summary>
        /// Always stored lowercased, so it can be matched against lowercased values.
        /// </summary>
        private string _featureValueFilterString;

        /// <summary>
        /// Full list as built by the constructor. Filtering always starts from it, so entries
        /// hidden by a narrow filter come back when the filter is widened.
        /// </summary>
        private List<FeatureValueAdapter> _allFeatures;

        public FeatureInfo FeatureInfo { get; private set; }

        public BatchObservableCollection<FeatureValueAdapter> SortedFeatures { get; private set; }

        public string Description
        {
            get { return FeatureInfo.Description; }
        }

        /// <summary>
        /// Looks only at the visible, filtered entries, so a selected entry hidden by the filter is
        /// not counted.
        /// </summary>
        public bool HasFeaturesSelected
        {
            get { return SortedFeatures.Any(f => f.IsSelected); }
        }

        public string FeatureValueFilterString
        {
            get { return _featureValueFilterString; }
            set
            {
                // The value must not be null, because ToLower is called on it directly.
                _featureValueFilterString = value.ToLower();
                RaisePropertyChanged("FeatureValueFilterString");
                FilterFeatureValues();
            }
        }

        /// <summary>
        /// No visible selection gives the select prompt, two or more give the multiple text, and
        /// exactly one gives that value, such as "Oak".
        /// </summary>
        public string DropDownText
        {
            get
            {
                if (!HasFeaturesSelected)
                {
                    return RS.RSP_PAREN_SELECT_PAREN;
                }

                IEnumerable<FeatureValueAdapter> selectedValuesEnum = SortedFeatures.Where(f => f.IsSelected);
                var selectedValues = selectedValuesEnum.ToList();
                if (selectedValues.Count > 1)
                {
                    return RS.RSP_MULTIPLE;
                }

                return selectedValues[0].Value;
            }
        }

        /// <summary>
        /// sortType must be Score or Alphabetical. Any other value leaves SortedFeatures null, and
        /// the snapshot below cannot then be built.
        /// </summary>
        public FeatureInfoAdapter(FeatureInfo feature, bool showEmptyFeatureValues, FeatureSortType sortType)
        {
            _showEmptyFeatureValues = showEmptyFeatureValues;
            FeatureInfo = feature;
            switch (sortType)
            {
                case FeatureSortType.Score:
                    SortedFeatures = GetScoreSortedFeatures();
                    break;
                case FeatureSortType.Alphabetical:
                    SortedFeatures = GetAlphabeticallySortedFeatures();
                    break;
            }

            // Both lists hold the same adapter instances, so IsSelected set on a visible entry
            // persists across refilters.
            _allFeatures = new List<FeatureValueAdapter>(SortedFeatures);
        }

        private void FilterFeatureValues()
        {
            // Substring match on lowercased text. For example, the filter "oa" keeps "Oak" and
            // "Boat", and an empty filter keeps every entry.
            IEnumerable<FeatureValueAdapter> filtered =
                _allFeatures.Where(f => f.Value.ToLower().Contains(FeatureValueFilterString));

            // The clear and the refill sit between the suppress calls, which must stay paired.
            SortedFeatures.SuppressNotifications();
            SortedFeatures.Clear();
            SortedFeatures.AddRange(filtered);
            SortedFeatures.StopSuppressingNotifications();
        }

        private BatchObservableCollection<FeatureValueAdapter> GetAlphabeticallySortedFeatures()
        {
            // first we get an enumerable list of all the features which have values
            IEnumerable<FeatureValue> valuesEnum = FeatureInfo.Values;

            // if we aren't showing empty feature values, we remove
            // the features which have a featurecount of 0
            if (!_showEmptyFeatureValues)
            {
                // For example, a value with FeatureCount 0 is left out here.
                valuesEnum = valuesEnum.Where(f => f.FeatureCount > 0);
            }

            // next we filter out any features with no value and we then
            // do an alphabetical sort on the values
            IEnumerable<FeatureValueAdapter> alphabeticalFeatures =
                valuesEnum.Where(f => !string.IsNullOrEmpty(f.Value))
                    .OrderBy(f => f.Value)
                    .Select(f => new FeatureValueAdapter(f));

            // return a new observable collection containing all the feature values
            return new BatchObservableCollection<FeatureValueAdapter>(alphabeticalFeatures);
        }

        /// <summary>
        /// Keeps the order given by GetInScoreSortedOrder and applies the same two filters as the
        /// alphabetical list.
        /// </summary>
        private BatchObservableCollection<FeatureValueAdapter> GetScoreSortedFeatures()
        {
            IEnumerable<FeatureValue> valuesEnum;
            if (_showEmptyFeatureValues)
            {
                valuesEnum = FeatureInfo.Values.GetInScoreSortedOrder();
            }
            else
            {
                valuesEnum = FeatureInfo.Values.GetInScoreSortedOrder().Where(f => f.FeatureCount > 0);
            }

            IEnumerable<FeatureValueAdapter> adapters = valuesEnum.Where(f => !string.IsNullOrEmpty(f.Value))
                .Select(f => new FeatureValueAdapter(f));

            return new BatchObservableCollection<FeatureValueAdapter>(adapters);
        }

        /// <summary>
        /// Both lists are cleared and nulled, along with FeatureInfo. After this, filtering,
        /// Description and DropDownText can no longer be used.
        /// </summary>
        public override void Cleanup()
        {
            foreach (FeatureValueAdapter featureValue in SortedFeatures)
            {
                featureValue.Cleanup();
            }
            foreach (FeatureValueAdapter featureValue in _allFeatures)
            {
                featureValue.Cleanup();
            }
            _allFeatures.Clear();
            _allFeatures = null;

            SortedFeatures.Clear();
            SortedFeatures = null;
            FeatureInfo = null;
        }
    }

    public class FeatureValueAdapter : ViewModelBase
    {
        private bool _selected;

        public FeatureValue FeatureValue { get; private set; }

        public bool IsSelected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// For example, "Oak" with count 3 gives "Oak (3)", and with count 0 it gives just "Oak".
        /// </summary>
        public string ValueWithCount
        {
            get
            {
                string s = Value;
                if (FeatureCount > 0)
                {
                    s += string.Format(" ({0})", FeatureCount);
                }
                return s;
            }
        }

        public string Value
        {
            get { return FeatureValue.Value; }
        }

        public int FeatureCount
        {
            get { return FeatureValue.FeatureCount; }
        }

        public FeatureValueAdapter(FeatureValue featureValue)
        {
            FeatureValue = featureValue;
        }

        /// <summary>
        /// After this, Value and FeatureCount can no longer be read.
        /// </summary>
        public override void Cleanup()
        {
            FeatureValue = null;
        }
    }
}
