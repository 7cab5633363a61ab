/*
 * Holds one item in an item comparison: bindable display fields that raise change notifications, a
 * command that forwards to an add-or-replace callback, and a feature-by-feature comparison against
 * a baseline item. Both callbacks are injected after construction. SetBaselineAction must run
 * before IsCompareBaseline is set to true or cleared from true, because that setter invokes the
 * callback. CompareFeaturesTo then marks each of this item's Features as better, worse or equal by
 * comparing scores with the baseline's attribute of the same name.
 */
using System;
using System.Collections.Generic;
using Core.Data;
using Core.Sys;
using GalaSoft.MvvmLight;
using Ixrerio.Busi.Search;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
    public class CompareItem : ViewModelBase
    {
        private Action<CompareItem> _addOrReplaceAction;
        private ItemComparisonAddReplaceLinkMode _mode;
        private bool _isOriginal;
        private string _header;
        private string _uri;
        private string _toolTip;
        private Uri _image;
        private Uri _thumbnailImage;
        private ItemPosition _position;
        private Boolean _isCompareBaseline;
        /// <summary>
        /// Set by SetBaselineAction. It is called with this item plus either this item, when it
        /// becomes the baseline, or null, when it stops being one.
        /// </summary>
        private Action<CompareItem, CompareItem> _setBaselineAction;

        public String Header
        {
            get { return _header; }
            set
            {
                _header = value;
                this.RaisePropertyChanged("Header");
            }
        }
        public String Uri
        {
            get { return _uri; }
            set
            {
                _uri = value;
                this.RaisePropertyChanged("Uri");
            }
        }

        public String ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value;
                this.RaisePropertyChanged("ToolTip");
            }
        }

        public Uri Image
        {
            get { return _image; }
            set
            {
                _image = value;
                this.RaisePropertyChanged("Image");
            }
        }

        public Uri ThumbnailImage
        {
            get { return _thumbnailImage; }
            set
            {
                _thumbnailImage = value;
                this.RaisePropertyChanged("ThumbnailImage");
            }
        }

        /// <summary>
        /// Rows that CompareFeaturesTo updates in place. Assigning a new list raises no change
        /// notification, and the list must be non-null before comparing.
        /// </summary>
        public List<FeatureGridEntry> Features { get; set; }

        public ItemPosition Position
        {
            get
            {
                return _position;
            }

            set
            {
                _position = value;
                this.RaisePropertyChanged("Position");
            }
        }

        /// <summary>
        /// 是否为比较的基线
        /// </summary>
        public bool IsCompareBaseline
        {
            get
            {
                return _isCompareBaseline;
            }

            set
            {
                // Reads the old value before the field changes, so only a true-to-false change
                // sends null; setting false when already false calls nothing.
                if(IsCompareBaseline && !value)
                {
                    _setBaselineAction(this, null);
                }
                _isCompareBaseline = value;

                // Reads the new value, so every assignment of true calls the callback, even when
                // the item was already the baseline.
                if (IsCompareBaseline)
                {
                    _setBaselineAction(this, this);
                }

                RaisePropertyChanged("IsCompareBaseline");
            }
        }

        public enum ItemPosition
        {
            First,
            Normal,
            Last
        }

        public bool IsOriginal
        {
            get { return _isOriginal; }

            set
            {
                _isOriginal = value;
                this.RaisePropertyChanged("IsOriginal");
                // ShowAddReplaceLink is computed from IsOriginal, so bindings to it need their own
                // notification.
                this.RaisePropertyChanged("ShowAddReplaceLink");
            }
        }

        public String AddReplaceLinkText
        {
            get
            {
                switch (AddReplaceMode)
                {
                    case ItemComparisonAddReplaceLinkMode.Add:
                        return "Add";
                    case ItemComparisonAddReplaceLinkMode.Replace:
                        return "Replace";
                    default:
                        return "";
                }
            }
        }

        public String AddReplaceLinkToolTip
        {
            get
            {
                switch (AddReplaceMode)
                {
                    case ItemComparisonAddReplaceLinkMode.Add:
                        return RS.ADD_ITEM_TO_ESTIMATE;
                    case ItemComparisonAddReplaceLinkMode.Replace:
                        return RS.REPLACE_SELECTED_ITEM_IN_ESTIMATE;
                    default:
                        return "";
                }
            }
        }

        public bool ShowAddReplaceLink
        {
            get
            {
                // True only when this item is not the original, a mode other than None is set, and
                // the drill-down type is not AlternateItems. For example, a non-original item in
                // Add mode shows the link.
                return !IsOriginal
                    && AddReplaceMode != ItemComparisonAddReplaceLinkMode.None
                    && SearchResultItem.DrillDownType != SearchResultItem.DrillDownEnum.AlternateItems;
            }
        }

        public ItemComparisonAddReplaceLinkMode AddReplaceMode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                this.RaisePropertyChanged("AddReplaceMode");
                // ShowAddReplaceLink depends on the mode, so it is re-notified here as well.
                this.RaisePropertyChanged("ShowAddReplaceLink");
            }
        }

        public SearchResultItem SearchResultItem { get; set; }

        public RelayCommand<CompareItem> AddOrReplaceCommand { get; private set; }

        public CompareItem()
        {
            AddOrReplaceCommand = new RelayCommand<CompareItem>(AddOrReplaceCommandExecute);
        }

        public void AddOrReplaceCommandExecute(CompareItem compareItem)
        {
            // The command parameter, which may be a different item than this one, is what reaches
            // the callback.
            SysAction.RunAction(this._addOrReplaceAction, compareItem);
        }

        public void SetAddOrReplaceAction(Action<CompareItem> addOrReplaceAction)
        {
            this._addOrReplaceAction = addOrReplaceAction;
        }

        public void SetBaselineAction(Action<CompareItem, CompareItem> setBaselineAction)
        {
            this._setBaselineAction = setBaselineAction;
        }

        public void CompareFeaturesTo(CompareItem baseline, FeatureInfos featureInfos)
        {
            foreach(FeatureGridEntry feature in Features)
            {
                int compareResult = CompareWithBaseline(baseline, featureInfos, feature);
                // Copies this item's baseline flag onto every feature row, whatever the comparison
                // result.
                feature.IsCompareBaseline = IsCompareBaseline;
                // Only the sign matters: a result of 2 sets better and clears worse, -1 does the
                // reverse, and 0 clears both.
                feature.IsBetterThanOriginal = compareResult > 0;
                feature.IsWorseThanOriginal = compareResult < 0;
            }
        }

        private int CompareWithBaseline(CompareItem baseline, FeatureInfos featureInfos, FeatureGridEntry feature)
        {
            // Zero means no marking. It is returned whenever the baseline, the feature infos, the
            // baseline's attribute, its feature info or its values are missing.
            if (baseline == null || featureInfos == null) return 0;
            ItemAttr baseFeatureValue;
            // The feature name serves both as the attribute key here and as the description lookup
            // below; baseline.SearchResultItem must be non-null.
            baseline.SearchResultItem.Attributes.Get(feature.Name, out baseFeatureValue);
            if (baseFeatureValue == null) return 0;
            FeatureInfo featureInfo = featureInfos.GetByDescription(feature.Name);
            if (featureInfo == null) return 0;
            FeatureValues values = featureInfo.Values;
            if (values == null) return 0;
            // This item's value goes first and the baseline's second, so CompareFeaturesTo reads
            // the sign from this item's side.
            return values.CompareScores(feature.Value, baseFeatureValue.Val);
        }
    }
}
