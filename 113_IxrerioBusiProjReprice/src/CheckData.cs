/*
 * Backs one row of a reprice check. It pairs an estimate item with its price-list item and
 * collects the remove and replace unit prices the user settles on. When no price-list item is
 * supplied, a clone of the estimate item stands in and IsPriceListItemVisible is false. Entered
 * prices are held in two doubles, where NaN means not set, and each setter also writes a set value
 * into the matching "-" or "+" activity of a separate target copy that GetRepriceRecord hands out.
 * The estimate's activity code decides which prices are required, how UnitPrice is shown and
 * whether the row is ready to continue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjReprice
{
    public class CheckData : INotifyPropertyChanged
    {
        /// <summary>
        /// Each name matches a public property below so that bound views refresh it; renaming a
        /// property needs the same change here.
        /// </summary>
        private const string PROPERTY_REMOVE_PRICE = "RemovePrice";
        private const string PROPERTY_REPLACE_PRICE = "ReplacePrice";
        private const string PROPERTY_IS_VALID_FOR_CONTINUE = "IsValidForContinue";
        private const string PROPERTY_UNIT_PRICE = "UnitPrice";

        private int _unitPriceDecimalPlaces;

        /// <summary>
        /// Clone of the price-list source whose "-" and "+" activities receive every non-NaN price
        /// set through RemovePrice or ReplacePrice.
        /// </summary>
        private TransferItemDoc _targetPricelistItem;
        private TransferItemDoc _estimateTransferItem;
        /// <summary>
        /// Source for the price-list prices that are shown and copied by UsePriceListValue and
        /// OnSetFromPricelist; it is either the item passed in or a clone of the estimate item.
        /// </summary>
        private TransferItemDoc _pricelistTransferItem;
        /// <summary>
        /// Chooses which pair of labels GetAttributeString uses for the operating flag.
        /// </summary>
        private bool _hasMarginAndMarkup;

        private Translator _translator;

        private string _displayCategory;
        private string _displaySelector;

        private bool _usePriceListValue;
        /// <summary>
        /// NaN here means the user has not set this price yet; UnitPrice and CanAddToItemsToChange
        /// test for it.
        /// </summary>
        private double _removePrice;
        private double _replacePrice;
        
        private CheckData()
        {
            // Both public constructors chain here, so the command always exists and runs
            // OnSetFromPricelist.
            SetFromPricelistCommand = new RelayCommand(OnSetFromPricelist);
        }

        public CheckData(
            [CanBeNull] TransferItemDoc pricelistTransferItem,
            [NotNull] TransferItemDoc estimateTransferItem, 
            int unitPriceDecimalPlaces,
            CheckSituation situation,
            bool hasMarginAndMarkup,
            Translator translator
            )
            : this()
        {
            _hasMarginAndMarkup = hasMarginAndMarkup;
            _translator = translator;

            _unitPriceDecimalPlaces = unitPriceDecimalPlaces;
            // A null price-list item is allowed: the estimate clone keeps the later getters and
            // the target clone non-null, and the flag hides the price-list column.
            if(pricelistTransferItem != null)
            {
                _pricelistTransferItem = pricelistTransferItem;
                IsPriceListItemVisible = true;
            }
            else
            {
                _pricelistTransferItem = estimateTransferItem.Clone();
                IsPriceListItemVisible = false;
            }

            _estimateTransferItem = estimateTransferItem;
            // Cloned only after the source is chosen, so with no price-list item the target starts
            // as a copy of the estimate item.
            _targetPricelistItem = _pricelistTransferItem.Clone();

            DisplayCategory = estimateTransferItem.Cat;
            DisplaySelector = estimateTransferItem.Sel;

            // Assigned through the properties, whose setters return early on NaN, so the target
            // copy keeps its cloned prices until a real value arrives.
            RemovePrice = Double.NaN;
            ReplacePrice = Double.NaN;
            Situation = situation;
        }

        public CheckData(
            [CanBeNull] TransferItemDoc pricelistTransferItem,
            [NotNull] TransferItemDoc estimateTransferItem,
            int unitPriceDecimalPlaces,
            CheckSituation situation,
            bool hasMarginAndMarkup,
            Translator translator,
            double percentDifference
            )
            : this(pricelistTransferItem, estimateTransferItem, unitPriceDecimalPlaces, situation, hasMarginAndMarkup, translator)
        {
            // The shorter constructor leaves PercentDifference at its default of 0.
            PercentDifference = percentDifference;
        }

        public TransferItemDoc TransferItem
        {
            get { return _estimateTransferItem; }
        }

        public RelayCommandBase SetFromPricelistCommand
        {
            get; 
            private set;
        }

        public string DisplayCategory
        {
            get
            {
                return _translator.CatCodeToDisplay(_displayCategory);
            }

            private set
            {
                _displayCategory = value;
            }
        }

        public string DisplaySelector
        {
            get
            {
                // The selector is translated together with the stored category code, not on its
                // own.
                return _translator.SelCodeToDisplay(_displayCategory, _displaySelector);
            }

            private set
            {
                _displaySelector = value;
            }
        }

        public CheckSituation Situation
        {
            get; 
            private set;
        }

        public string DisplaySituation
        {
            get
            {
                // Any situation other than these three falls back to the generic unknown text.
                switch(Situation)
                {
                    case CheckSituation.PriceDiffers:
                        return RS.PRICE_DIFFERENCE;

                    case CheckSituation.DescriptionDiffers:
                        return RS.DESCRIPTION_DIFFERENCE;

                    case CheckSituation.NotInPriceList:
                        return RS.NOT_IN_PRICELIST;

                    default:
                        return RS.GLOBAL_UNKNOWN;
                }
            }
        }

        public bool IsRemoveVisible
        {
            get
            {
                // Remove is shown for "-" and "&" items, and replace for every code except "-", so
                // an "&" item shows both.
                return IsRemoveOnly || IsRemoveReplace;
            }
        }
        
        public bool IsReplaceVisible
        {
            get
            {
                return !IsRemoveOnly;
            }
        }

        public double PercentDifference
        {
            get;
            private set;
        }

        public string EstimateDescription
        {
            get
            {
                return _translator.ItemDescToDisplay(_displayCategory, _displaySelector, _estimateTransferItem.Desc);
            }
        }

        public string EstimateAttributes
        {
            get
            {
                return GetAttributeString(_estimateTransferItem, true);
            }
        }

        public string EstimateUnitCode
        {
            get
            {
                return _translator.UnitCodeToDisplay(_estimateTransferItem.Unit);
            }
        }

        public string EstimateActivity
        {
            get
            {
                return _translator.ActCodeToDisplay(_estimateTransferItem.Act);
            }
        }

        public string EstimateCalculation
        {
            get
            {
                return _translator.CalcToDisplay(_estimateTransferItem.Calc);
            }
        }

        public string EstimateLifeExpectancy
        {
            get
            {
                // Rounded to two places, then formatted with the current culture.
                return SysMath.Round(_estimateTransferItem.GetLifeExpectancy(), 2).ToString();
            }
        }

        public string EstimateMaxDepreciation
        {
            get
            {
                return _estimateTransferItem.MaxDeprecPercent.ToString();
            }
        }

        public double EstimateRemovePrice
        {
            get
            {
                // "-" asks for the remove price and "+" for the replace price; the unit price
                // getters below pass the item's own activity code instead.
                return _estimateTransferItem.GetUnitPrice("-", _unitPriceDecimalPlaces);
            }
        }

        public double EstimateReplacePrice
        {
            get
            {
                return _estimateTransferItem.GetUnitPrice("+", _unitPriceDecimalPlaces);
            }
        }

        public double EstimateUnitPrice
        {
            get
            {
                return _estimateTransferItem.GetUnitPrice(_estimateTransferItem.Act, _unitPriceDecimalPlaces);
            }
        }

        public string EstimateIncludeInStraightLineDeprec
        {
            get
            {
                return _estimateTransferItem.XVACV ? RS.EWD2_YES : RS.EWD2_NO;
            }
        }

        public bool EstimateHomeowner
        {
            get
            {
                return _estimateTransferItem.Homeowner;
            }
        }

        public TransferItemActivitiesDoc EstimateTransferItemActivitiesDoc
        {
            get
            {
                return _estimateTransferItem.ItemActivities;
            }
        }
            
        public bool IsPriceListItemVisible
        {
            get; 
            private set;
        }

        public string PricelistDescription
        {
            get
            {
                return _pricelistTransferItem.Desc;
            }
        }

        public string PricelistAttributes
        {
            get
            {
                return GetAttributeString(_pricelistTransferItem, false);
            }
        }

        public double PricelistRemovePrice
        {
            get
            {
                return _pricelistTransferItem.GetUnitPrice("-", _unitPriceDecimalPlaces);
            }
        }

        public double PricelistReplacePrice
        {
            get
            {
                return _pricelistTransferItem.GetUnitPrice("+", _unitPriceDecimalPlaces);
            }
        }

        public double PricelistUnitPrice
        {
            get
            {
                return _pricelistTransferItem.GetUnitPrice(_pricelistTransferItem.Act, _unitPriceDecimalPlaces);
            }
        }

        /// <summary>
        /// When true, CanAddToItemsToChange returns false whatever prices are set; setting it
        /// raises no change notification.
        /// </summary>
        public bool IsSkipChecked
        {
            get; 
            set;
        }

        public bool UsePriceListValue
        {
            get
            {
                return _usePriceListValue;
            }
            set
            {
                _usePriceListValue = value;
                // Turning this on copies the price-list prices into both fields and the target
                // copy. Turning it off only resets the fields to NaN, because the setters ignore
                // NaN, so the target keeps the last prices written.
                if(_usePriceListValue)
                {
                    RemovePrice = PricelistRemovePrice;
                    ReplacePrice = PricelistReplacePrice;
                }
                else
                {
                    RemovePrice = Double.NaN;
                    ReplacePrice = Double.NaN;
                }

                // Raised once after both prices change, so the row recomputes RemovePrice,
                // ReplacePrice, IsValidForContinue and UnitPrice together.
                UpdatePriceStatus();
            }
        }

        private void UpdatePriceStatus()
        {
            OnChange(PROPERTY_REMOVE_PRICE);
            OnChange(PROPERTY_REPLACE_PRICE);
            OnChange(PROPERTY_IS_VALID_FOR_CONTINUE);
            OnChange(PROPERTY_UNIT_PRICE);
        }

        public double RemovePrice
        {
            get
            {
                return _removePrice;
            }
            set
            {
                // Stored first because SetRemovePrice reads the value back through the getter.
                _removePrice = value;
                SetRemovePrice();
            }
        }

        public double ReplacePrice
        {
            get
            {
                return _replacePrice;
            }
            set
            {
                _replacePrice = value;
                SetReplacePrice();
            }
        }

        public string UnitPrice
        {
            get
            {
                //Assign global text for NaN price value
                string unitPrice = RS.REPRICE_NOT_SET;

                // Each flag is true once the user has given that price a number.
                var isReplaceValueSet = !Double.IsNaN(ReplacePrice);
                var isRemoveValueSet = !Double.IsNaN(RemovePrice);
                
                // For a "-" item only the remove price counts; for example RemovePrice 12.5 shows
                // as 12.5 in the current culture's currency format.
                if(IsRemoveOnly)
                {
                    if(isRemoveValueSet)
                    {
                        unitPrice = String.Format("{0:c}", RemovePrice);
                    }
                }
                else if(IsRemoveReplace)
                {
                    if(isReplaceValueSet)
                    {
                        if(isRemoveValueSet)
                        {
                            // For an "&" item both prices are needed and the total is shown; for
                            // example 12.5 and 40 give 52.5. If either is NaN the not-set text
                            // stays.
                            unitPrice = String.Format("{0:c}", RemovePrice + ReplacePrice);
                        }
                    }
                }
                else if(isReplaceValueSet)
                {
                    // Any other code, such as "+", shows the replace price alone.
                    unitPrice = String.Format("{0:c}", ReplacePrice);
                }

                return unitPrice;
            }
        }

        public bool IsRemoveOnly
        {
            get
            {
                return _estimateTransferItem.Act == "-";
            }
        }

        public bool IsRemoveReplace
        {
            get
            {
                return _estimateTransferItem.Act == "&";
            }
        }

        public bool CanAddToItemsToChange()
        {
            var act = _estimateTransferItem.Act;

            // A price the activity does not use counts as set. For example, a "-" item with
            // RemovePrice 5 and ReplacePrice NaN passes both checks, while a "+" item with
            // ReplacePrice NaN fails.
            var isReplaceValueSet = !Double.IsNaN(ReplacePrice) || act == "-";
            var isRemoveValueSet = !Double.IsNaN(RemovePrice) || act == "+";
            
            if(!IsSkipChecked)
            {
                if(isReplaceValueSet)
                {
                    return isRemoveValueSet;
                }
            }

            return false;
        }

        public bool IsValidForContinue
        {
            get
            {
                return CanAddToItemsToChange();
            }
        }

        public void OnSetFromPricelist()
        {
            // The branch follows the target copy's activity code, while the prices come from the
            // price-list source; for "&" both prices are copied.
            if(_targetPricelistItem.Act == "&")
            {
                RemovePrice = _pricelistTransferItem.GetUnitPrice("-", _unitPriceDecimalPlaces);
                ReplacePrice = _pricelistTransferItem.GetUnitPrice("+", _unitPriceDecimalPlaces);
            }
            else
            {
                // Get our activity price
                double price = _pricelistTransferItem.GetUnitPrice(_targetPricelistItem.Act, _unitPriceDecimalPlaces);

                // Assign to the correct value
                if (_targetPricelistItem.Act == "-")
                {
                    RemovePrice = price;
                }
                else
                {
                    ReplacePrice = price;
                }
            }
            
            // The setters above raise no notifications, so the bound properties are refreshed
            // here.
            UpdatePriceStatus();
        }
            
        /// <summary>
        /// The record carries the target copy, which holds the entered prices over the price-list
        /// item passed in or the estimate clone.
        /// </summary>
        internal RepriceRecord GetRepriceRecord()
        {
            // The sum reference is taken from the estimate item, not from the price-list copy.
            return new RepriceRecord()
            {
                plTr = _targetPricelistItem,
                sTr = _estimateTransferItem,
                sumID = _estimateTransferItem.RefSumItemID
            };
        }

        private void SetRemovePrice()
        {
            if(Double.IsNaN(RemovePrice))
            {
                return;
            }

            TransferItemActivityDoc act;
            // If the target has no "-" activity, the price stays only in the field and does not
            // reach the reprice record.
            if(_targetPricelistItem.ItemActivities.Get("-", out act))
            {
                act.SetUnitPrice(RemovePrice, _targetPricelistItem.Homeowner, _unitPriceDecimalPlaces);
            }
        }

        private void SetReplacePrice()
        {
            if(Double.IsNaN(ReplacePrice))
            {
                return;
            }

            TransferItemActivityDoc act;
            // Same as SetRemovePrice, but for the "+" activity.
            if(_targetPricelistItem.ItemActivities.Get("+", out act))
            {
                act.SetUnitPrice(ReplacePrice, _targetPricelistItem.Homeowner, _unitPriceDecimalPlaces);
            }
        }

        private string GetAttributeString([NotNull] TransferItemDoc transferItem, bool isEstItem)
        {
            // Labels are joined with " / " in fixed order: operating, tax, then for estimate items
            // homeowner or contractor and an optional credit label, giving three or four parts for
            // estimate items and two for price-list items.
            var list = new List<string>();
            
            // Check for 'Operating' and 'Margin and Markup' item
            if (transferItem.RawOPable)
            {
                // With margin and markup the operating flag uses the margin-and-markup labels
                // instead of the operating labels.
                list.Add(_hasMarginAndMarkup ? RS.EWD2_M_M : RS.REPRICE_ATTR_OP);
            }
            else
            {
                list.Add(_hasMarginAndMarkup ? RS.EWD2_NON_M_M : RS.REPRICE_ATTR_NON_OP);
            }
            
            // Check for 'Taxable' item
            list.Add(transferItem.Taxable ? RS.TAXABLE : RS.EXEMPT);
            
            // Check for 'Homeowner' and 'Credit' item
            if (isEstItem)
            {
                // Homeowner
                list.Add(transferItem.Homeowner ? RS.REP_BY_HOMEOWNER : RS.REP_BY_CONTRACTOR);

                // Credit
                if (transferItem.CreditItem)
                {
                    list.Add(RS.EDPL_CREDIT_ITEM);
                }
            }

            // Join our lists
            return String.Join(" / ", list);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnChange(string name)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
