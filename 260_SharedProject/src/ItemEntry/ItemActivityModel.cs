/*
 * Exposes one activity of a transfer item as a set of editable money amounts: unit price,
 * material, equipment, labor, soft amount, material vendor price and price plus tax. Each setter
 * checks its input, writes into the activity doc (or, for the vendor price, into a material
 * component) and then clears the cached extended price data, so the next SalesTax read
 * recalculates tax from the changed item. The material, equipment and labor setters first predict
 * the new unit price and may use that prediction to move a negative soft amount through
 * AdjustSoftAmountIfNecessary. Setters return false when they reject the input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project;
using Xm8Operations;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.Transfer;
using Jalterel.Core.Pricelist.Calculations;
using Jalterel.Core.Calculations;
using ProjExtendedPriceData = Ixrerio.Busi.EstimateData.ProjExtendedPriceData;
using ProjExtendedPriceCalculator = Ixrerio.Busi.EstimateData.ProjExtendedPriceCalculator;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Holds the item and the one activity doc resolved in the constructor, so every getter and
    /// setter of an instance works on the same activity.
    /// </summary>
    public class ItemActivityModel
    {
        private readonly string _activityType;
        private readonly IXm8ItemEntryOperations _xm8ItemEntryOperations;
        private readonly TransferItemActivityDoc _activityDoc;
        /// <summary>
        /// Maps a Cat to the Sels that make an item an Lannera item; read only by IsLanneraItem.
        /// </summary>
        private readonly Dictionary<string, List<string>> _lanneraCatSels;
        /// <summary>
        /// Cache behind SalesTax; each setter that changes amounts sets it to null so the next read
        /// rebuilds it.
        /// </summary>
        private ProjExtendedPriceData _extendedPriceData;
        /// <summary>
        /// Captured once at construction; a PriceNote added or cleared later does not change
        /// SalesTax for this instance.
        /// </summary>
        private bool _isPriceNote;

        public ItemActivityModel(TransferItemDoc transferItem, IXm8ItemEntryOperations xm8ItemEntryOperations, string translatedCatSel, string activityType)
        {
            this.TransferItem = transferItem;
            // Creates the activity on the item when none of this type exists, so the model always
            // has an activity doc to edit.
            this._activityDoc = this.TransferItem.ItemActivities.FindActivityCreateIfNeeded(activityType);
            this.TranslatedCatSel = translatedCatSel;
            this._xm8ItemEntryOperations = xm8ItemEntryOperations;
            this._activityType = activityType;
            this._lanneraCatSels = LanneraConstants.CatSelDictionary;
            this._isPriceNote = !string.IsNullOrEmpty(TransferItem.PriceNote);
        }

        /// <summary>
        /// Enabled only while ComponentTypesUsed reports no material component on the activity;
        /// labor and equipment follow the same pattern.
        /// </summary>
        public bool IsMaterialEnabled
        {
            get
            {
                bool hasLaborComponent;
                bool hasMaterialComponent;
                bool hasEquipmentComponent;
                _activityDoc.ComponentTypesUsed(TransferItem.Container, out hasLaborComponent, out hasMaterialComponent, out hasEquipmentComponent);

                return !hasMaterialComponent;
            }
        }

        public bool IsLaborEnabled
        {
            get
            {
                // Labor is never editable on homeowner items, whatever components the activity
                // uses.
                if (TransferItem.Homeowner)
                    return false;

                bool hasLaborComponent;
                bool hasMaterialComponent;
                bool hasEquipmentComponent;
                _activityDoc.ComponentTypesUsed(TransferItem.Container, out hasLaborComponent, out hasMaterialComponent, out hasEquipmentComponent);

                return !hasLaborComponent;
            }
        }

        public bool IsEquipmentEnabled
        {
            get
            {
                bool hasLaborComponent;
                bool hasMaterialComponent;
                bool hasEquipmentComponent;
                _activityDoc.ComponentTypesUsed(TransferItem.Container, out hasLaborComponent, out hasMaterialComponent, out hasEquipmentComponent);

                return !hasEquipmentComponent;
            }
        }

        public bool IsLanneraItem
        {
            get
            {
                List<string> sels;
                // A Cat missing from the dictionary leaves sels null, which counts as not an Lannera
                // item.
                _lanneraCatSels.TryGetValue(this.TransferItem.Cat, out sels);
                return (sels != null) && sels.Contains(this.TransferItem.Sel);
            }
        }

        public bool IsContentsItem
        {
            get
            {
                return this._xm8ItemEntryOperations.IsContentsItem(this.TransferItem);
            }
        }

        public bool IsReplaceOnlyItem
        {
            get
            {
                // Only the activity code "+" counts as replace-only.
                return this.TransferItem.Act == "+";
            }
        }

        public bool IsReplaceOnlyContentsItem
        {
            get
            {
                return this.IsContentsItem && this.IsReplaceOnlyItem;
            }
        }

        /// <summary>
        /// Read from the estimate's parameters on each access and passed to ApportionSoftCosts by
        /// SetPrice and SetSoftAmount.
        /// </summary>
        public bool ShouldDistributeMarketConditions { get { return _xm8ItemEntryOperations.EDPL.ED.EstimateDoc.Prm.ApportionSoftCosts; } }

        public double SalesTax
        {
            get 
            {
                // Per-unit tax: the extended tax total divided by the item's Qty and rounded to
                // the unit price precision, or 0 when the item had a price note at construction;
                // for example a tax total of 12 on Qty 4 gives 3.
                return SysMath.Round(((_isPriceNote) ? 0 : GetExtendedPriceData().GetTaxTotal()) / this.TransferItem.Qty, _xm8ItemEntryOperations.UnitPriceDecimalPlaces); 
            }
        }

        public TransferItemDoc TransferItem { get; private set; }
        public string TranslatedCatSel { get; private set; }

        public double GetPrice()
        {
            // Unit price for this activity type at the configured decimal places; the setters
            // compare against and predict from this value.
            return this.TransferItem.GetUnitPrice(_activityType, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);
        }

        public bool SetPrice(double amount)
        {
            // Rejects negative amounts and amounts equal to the current price, so an unchanged
            // value never triggers soft cost apportionment.
            if (amount < 0 || SysMath.CompareDoubles(amount, GetPrice()) == 0)
                return false;

            this._activityDoc.SetUnitPrice(amount, this.TransferItem.Homeowner, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);


            var ed = _xm8ItemEntryOperations.EDPL.ED;
            // Re-apportions soft costs for the new price, using the estimate's ApportionSoftCosts
            // setting.
            this._activityDoc.ApportionSoftCosts(ed.EstimateDoc, TransferItem, ShouldDistributeMarketConditions, true, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);

            this._extendedPriceData = null;

            return true;
        }


        public double GetMaterialAmount()
        {
            return _activityDoc.GetMaterialTotal();
        }

        public bool SetMaterialAmount(double amount)
        {
            if (SysMath.CompareDoubles(amount, 0) < 0)
                return false;

            // Predicted unit price after the change: the current price with the old material total
            // replaced by the new amount, e.g. price 50, material 20, amount 5 gives 35. It is
            // used only by AdjustSoftAmountIfNecessary.
            double originalAmount = GetPrice() - GetMaterialAmount() + amount;
            // Positive when material grows, and every increase goes into MatCS; e.g. material
            // total 10 and amount 15 give a difference of 5 added to MatCS.
            double difference = amount - _activityDoc.GetMaterialTotal();
            if (SysMath.CompareDoubles(difference, 0) > 0)  // If amount is larger
            {
                _activityDoc.MatCS = _activityDoc.MatCS + difference;
            }
            else
            {
                if (SysMath.CompareDoubles(_activityDoc.MatCS, Math.Abs(difference)) >= 0)
                {
                    // If MatCS has enough funds to cover deficits
                    _activityDoc.MatCS = _activityDoc.MatCS + difference;
                }
                else 
                {
                    // Bring MatCS to 0 and offset to MatNCS
                    _activityDoc.MatCS = 0;
                    _activityDoc.MatNCS = amount;
                }                
            }

            AdjustSoftAmountIfNecessary(amount, originalAmount);

            this._extendedPriceData = null;

            return true;
        }

        public double GetEquipmentAmount()
        {
            return _activityDoc.Equipment;
        }

        public bool SetEquipmentAmount(double amount)
        {
            if(SysMath.CompareDoubles(amount, 0) < 0)
                return false;
	   
            // Same prediction as for material: the current price minus the old equipment amount
            // plus the new one.
            double originalAmount = GetPrice() - GetEquipmentAmount() + amount;
            _activityDoc.Equipment = amount;

            AdjustSoftAmountIfNecessary(amount, originalAmount);

            this._extendedPriceData = null;

            return true;
        }

        public double GetLaborAmount()
        {
            return this._activityDoc.GetLabTotal(this.TransferItem.Homeowner);
        }

        public bool SetLaborAmount(double amount)
        {
            // Back-solves the markup so that base plus burden plus markup equals the requested
            // amount; e.g. amount 100, base 60 and burden 15 give markup 25. Calculate.Lab with
            // that markup must not be negative.
            double calculatedLabMarkup = amount - this._activityDoc.LabBurden - this._activityDoc.LabBase;
            if (SysMath.CompareDoubles(Calculate.Lab(this._activityDoc.LabBase, calculatedLabMarkup, this._activityDoc.LabBurden), 0) < 0)
                return false;

            double originalAmount = GetPrice() - GetLaborAmount() + amount;
            this._activityDoc.LabMarkup = calculatedLabMarkup;

            // After the markup is written, the activity is repriced from its components and only
            // then is the labor burden recomputed against the estimate.
            this._activityDoc.RepriceFromComponents(this.TransferItem.Container, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);
            this._activityDoc.RecomputeLabBurForProjItemAct(this._xm8ItemEntryOperations.EDPL.ED.EstimateDoc);

            AdjustSoftAmountIfNecessary(amount, originalAmount);

            this._extendedPriceData = null;

            return true;
        }

        public double GetMaterialVendorAmount()
        {
            // Uses the first material component in the item's container whose Code equals the
            // item's code; with no match the amount is 0.
            var matComp = this.TransferItem.Container.Components.MaterialComponents.Items.FirstOrDefault(x => x.Code == this.TransferItem.GetCode());

            if (matComp == null)
                return 0;

            return matComp.GetComponentUnitPrice();
        }

        public bool SetMaterialVendorAmount(double amount)
        {
            ITransferMaterialComponentDoc matComp = this.TransferItem.Container.Components.MaterialComponents.Items.FirstOrDefault(x => x.Code == this.TransferItem.GetCode());

            if (matComp != null)
            {
                // Repricing covers the whole item, not just this activity, and the change is
                // recorded in the project audit trail.
                matComp.BaseUnitPrice = amount;
                this.TransferItem.RepriceFromComponents(this.TransferItem.Container, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);
                this._xm8ItemEntryOperations.EDPL.ED.ProjectAuditTrail(Ixrerio.Data.ProjDoc.AuditType.ComponentUnitPriceChange, string.Empty, "", "", "");
            }

            // Returns true even when no matching component exists and nothing was changed.
            this._extendedPriceData = null;
            return true;
        }

        public double GetUnitAndTaxAmount()
        {
            return GetPrice() + SalesTax;
        }

        public bool SetUnitAndTaxAmount(double amount)
        {
            double currentPrice = GetPrice();
            // If price is 0 we create it with this 0 price and resume to calculate extra amouts, 
            // otherwise we will never be able to recalculate it as divide by 0 later
            if (SysMath.CompareDoubles(currentPrice, 0) == 0)
            {
                if (!SetPrice(amount))
                    return false;
                currentPrice = GetPrice();
            }

            // Tax rate implied by the current price, e.g. price 100 with tax 10 gives 0.1.
            double taxPercentage = SalesTax / currentPrice;

            // First guess at the pre-tax price: amount 121 at rate 0.1 gives 110.
            double newPrice = amount / (1 + taxPercentage);
            double difference = 0;
            int numRetries = 0;
            // Each pass stores the guess, reads back the rounded price and the tax recalculated
            // after SetPrice cleared the cache, then moves the guess by half the remaining gap;
            // the loop stops once the gap is within 0.01 or after at most 27 passes.
            do
            {
                if (!SetPrice(newPrice))
                    return false;
                
                newPrice = GetPrice();
                
                difference = amount - (newPrice + SalesTax);

                newPrice = SysMath.Round(newPrice + difference / 2, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);
            }
            while (numRetries++ <= 25 && Math.Abs(difference) > 0.01);

            return true;
        }

        public double GetSoftAmount()
        {
            // Homeowner items report HomeownerAdjustment and all others report MarketConditions.
            if (this.TransferItem.Homeowner)
                return this._activityDoc.HomeownerAdjustment;
            else
                return this._activityDoc.MarketConditions;
        }

        public bool SetSoftAmount(double amount)
        {
            // Rejects a soft amount that would make material plus equipment plus labor plus soft
            // negative, and one equal to the current soft amount; e.g. components totalling 30
            // allow any amount down to -30.
            if (SysMath.CompareDoubles(this.GetMaterialAmount() + this.GetEquipmentAmount() + this.GetLaborAmount() + amount, 0) < 0 || SysMath.CompareDoubles(amount, this.GetSoftAmount()) == 0)
                return false;

            // Without labor or equipment both soft fields get the amount, so homeowner and
            // non-homeowner reads return the same value.
            if (!this.TransferItem.HasLabOrEqu())
            {
                _activityDoc.HomeownerAdjustment = amount;
                _activityDoc.MarketConditions = amount;
            }
            else if (this.TransferItem.Homeowner)
                _activityDoc.HomeownerAdjustment = amount;
            else
                _activityDoc.MarketConditions = amount;

            var ed = _xm8ItemEntryOperations.EDPL.ED;
            // Re-apportions soft costs with the new soft amount, as SetPrice does after a price
            // change.
            this._activityDoc.ApportionSoftCosts(ed.EstimateDoc, this.TransferItem, ShouldDistributeMarketConditions, true, _xm8ItemEntryOperations.UnitPriceDecimalPlaces);

            this._extendedPriceData = null;
            
            return true;
        }

        private void AdjustSoftAmountIfNecessary(double amount, double predictedTotal)
        {
            // Acts only when the soft amount is already negative and the predicted price is below
            // zero, then sets the soft amount to minus the new component amount; e.g. soft -10 and
            // predicted -5 after setting equipment to 5 call SetSoftAmount(-5), whose own checks
            // can still reject it.
            if (SysMath.CompareDoubles(GetSoftAmount(), 0) < 0 && SysMath.CompareDoubles(predictedTotal, 0) < 0)
                SetSoftAmount(-amount);
        }

        private ProjExtendedPriceData GetExtendedPriceData()
        {
            // Built on first use from the transfer item through a calculator for the current
            // estimate; a failed build throws with the calculator's error text.
            if (_extendedPriceData == null)
            {
                _extendedPriceData = new ProjExtendedPriceData();
                var extendedPriceCalculator = new ProjExtendedPriceCalculator(_xm8ItemEntryOperations.EDPL.ED);
                string error;
                if(!_extendedPriceData.GetFromTransferItem(extendedPriceCalculator, this.TransferItem, out error))
                    throw new Exception(error);
            }

            return _extendedPriceData;
        }
    }
}
