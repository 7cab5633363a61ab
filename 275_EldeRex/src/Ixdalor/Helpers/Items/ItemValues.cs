/*
 * Snapshots an item's editable values when editing starts, so the dialog can later tell whether
 * anything changed. The From overloads copy fields from either a single item model or a bulk edit
 * model. The matching HasChangesFrom overload compares the snapshot with the model's current state
 * and returns true at the first field that differs. Only the descriptive fields, the prices, the
 * unit, and the last calc and quantity travel through an Android Parcel. The other fields come
 * back as null, false, zero or the enum's default after the object is rebuilt from a parcel.
 */
using System;
using Android.OS;
using Shared.Project.ItemEntry;
using Jalterel.Core.Pricelist;

namespace Ixdalor.Helpers.Items
{
    /// <summary>
    /// Simple data class used to save the start value of certain items to make sure that
    /// they don't leave this dialog without changing those properties.
    /// </summary>
    public class ItemValues : Java.Lang.Object, IParcelable
    {
        public string OriginalCategory { get; set; }

        public string OriginalSelector { get; set; }

        public string OriginalCalc { get; set; }

        public string OriginalDescription { get; set; }

        public string OriginalAct { get; set; }

        public double OriginalReplacePrice { get; set; }

        public double OriginalRemovePrice { get; set; }

        public double OriginalPrice { get; set; }

        public string OriginalCoverage { get; set; }

        public string OriginalSubLimitCoverage { get; set; }

        public string OriginalUnit { get; set; }

        public string LastCalc { get; set; }

        public double LastQuantity { get; set; }

        public bool OriginalCredit { get; set; }

        public bool OriginalHomeowner { get; set; }

        public bool OriginalTaxable { get; set; }

        public bool OriginalOverheadProfit { get; set; }

        public int OriginalLaborMin { get; set; }

        public int OriginalTaxJobType { get; set; }

        public DeprecType OriginalDepreciateBy { get; set; }

        public double OriginalPercentage { get; set; }

        public double OriginalAge { get; set; }

        public double OriginalAmount { get; set; }

        public string OriginalCondition { get; set; }

        public bool OriginalRecoverable { get; set; }

        public string OriginalSketchOptions { get; set; }

        public string OriginalSKU { get; set; }

        public ItemValues()
        {
        }

        /// <summary>
        /// Tolerance for AreRelativelyEqual: two doubles within 0.0001 of each other count as
        /// unchanged.
        /// </summary>
        private const double DoublePrecision = 0.0001;

        /// <summary>
        /// Calls EvaluateCalc on the item's transfer item first, so the calc description and prices
        /// read below reflect the current calc before they are stored. OriginalPercentage and
        /// OriginalAmount both take DepreciationAmount. OriginalSketchOptions keeps the sketch
        /// options in their string form.
        /// </summary>
        public static ItemValues From(ItemDetailModel singleItem)
        {
            singleItem.EvaluateCalc(singleItem.TransferItem, false);

            return new ItemValues()
            {
                OriginalCategory = singleItem.TranslatedCategory,
                OriginalSelector = singleItem.TranslatedSelector,
                OriginalDescription = singleItem.Description,
                OriginalCalc = singleItem.CalcDescription,
                OriginalReplacePrice = singleItem.GetPrice("+"),
                OriginalRemovePrice = singleItem.GetPrice("-"),
                OriginalPrice = singleItem.GetPrice(singleItem.ActivityCode),
                OriginalUnit = singleItem.Unit,
                OriginalAct = singleItem.ActivityCode,
                OriginalCoverage = singleItem.SelectedCoverageDescription,
                OriginalSubLimitCoverage = singleItem.SelectedSubLimitCoverageDescription,
                LastCalc = singleItem.CalcDescription,
                LastQuantity = singleItem.Quantity,

                OriginalCredit = singleItem.CreditItem,
                OriginalHomeowner = singleItem.Homeowner,
                OriginalTaxable = singleItem.Taxable,
                OriginalOverheadProfit = singleItem.OPable,
                OriginalLaborMin = singleItem.SelectedLaborMinimumIndex,
                OriginalTaxJobType = singleItem.TaxJobType,
                OriginalDepreciateBy = singleItem.DepreciationType,
                OriginalPercentage = singleItem.DepreciationAmount,
                OriginalAge = singleItem.Age,
                OriginalAmount = singleItem.DepreciationAmount,
                OriginalCondition = singleItem.DepreciationConditionDescription,
                OriginalRecoverable = singleItem.Recoverable,
                OriginalSketchOptions = singleItem.TransferItem.SketchOptions.ToString(),
                OriginalSKU = singleItem.TransferItem.SKU
            };
        }

        /// <summary>
        /// Fills only the fields a bulk edit exposes. Category, selector, description, calc,
        /// prices, unit, sketch options, SKU, and the last calc and quantity stay null or zero. If
        /// this snapshot were compared with the single-item overload, those empty fields would show
        /// up as changes.
        /// </summary>
        public static ItemValues From(BulkEditItemDetailModel bulkItem)
        {
            return new ItemValues
            {
                OriginalAct = bulkItem.ActivityCode,
                OriginalCoverage = bulkItem.SelectedCoverageDescription,
                OriginalSubLimitCoverage = bulkItem.SelectedSubLimitCoverageDescription,

                OriginalCredit = bulkItem.CreditItem,
                OriginalHomeowner = bulkItem.Homeowner,
                OriginalTaxable = bulkItem.Taxable,
                OriginalOverheadProfit = bulkItem.OPable,
                OriginalLaborMin = bulkItem.SelectedLaborMinimumIndex,
                OriginalTaxJobType = bulkItem.TaxJobType,
                OriginalDepreciateBy = bulkItem.DepreciationType,
                OriginalPercentage = bulkItem.DepreciationAmount,
                OriginalAge = bulkItem.Age,
                OriginalAmount = bulkItem.DepreciationAmount,
                OriginalCondition = bulkItem.DepreciationConditionDescription,
                OriginalRecoverable = bulkItem.Recoverable
            };
        }

        /// <summary>
        /// Does not call EvaluateCalc, so the calc description is compared as it currently stands.
        /// The three prices use the 0.0001 tolerance. Percentage, age and amount are compared
        /// through their default string form, so 10 and 10.00001 count as a change here because
        /// their strings differ. Percentage and amount were both taken from DepreciationAmount, so
        /// a change to it is already caught at the percentage comparison.
        /// </summary>
        public bool HasChangesFrom(ItemDetailModel singleItem)
        {
            return OriginalCategory != singleItem.TranslatedCategory
                || OriginalSelector != singleItem.TranslatedSelector
                || OriginalDescription != singleItem.Description
                || OriginalCalc != singleItem.CalcDescription
                || OriginalAct != singleItem.ActivityCode
                || !AreRelativelyEqual(OriginalReplacePrice, singleItem.GetPrice("+"))
                || !AreRelativelyEqual(OriginalRemovePrice, singleItem.GetPrice("-"))
                || !AreRelativelyEqual(OriginalPrice, singleItem.GetPrice(singleItem.ActivityCode))
                || OriginalCoverage != singleItem.SelectedCoverageDescription
                || OriginalSubLimitCoverage != singleItem.SelectedSubLimitCoverageDescription
                || OriginalUnit != singleItem.Unit
                || OriginalCredit != singleItem.CreditItem
                || OriginalHomeowner != singleItem.Homeowner
                || OriginalTaxable != singleItem.Taxable
                || OriginalOverheadProfit != singleItem.OPable
                || OriginalLaborMin != singleItem.SelectedLaborMinimumIndex
                || OriginalTaxJobType != singleItem.TaxJobType
                || OriginalDepreciateBy != singleItem.DepreciationType
                || OriginalPercentage.ToString() != singleItem.DepreciationAmount.ToString()
                || OriginalAge.ToString() != singleItem.Age.ToString()
                || OriginalAmount.ToString() != singleItem.DepreciationAmount.ToString()
                || OriginalCondition != singleItem.DepreciationConditionDescription
                || OriginalRecoverable != singleItem.Recoverable
                || OriginalSketchOptions != singleItem.TransferItem.SketchOptions
                || OriginalSKU != singleItem.TransferItem.SKU;
        }

        /// <summary>
        /// Checks the same subset that the bulk From overload fills. Here percentage, age and
        /// amount use the 0.0001 tolerance, so 25 and 25.00005 count as unchanged.
        /// </summary>
        public bool HasChangesFrom(BulkEditItemDetailModel bulkItem)
        {
            return OriginalAct != bulkItem.ActivityCode
                || OriginalCoverage != bulkItem.SelectedCoverageDescription
                || OriginalSubLimitCoverage != bulkItem.SelectedSubLimitCoverageDescription
                || OriginalCredit != bulkItem.CreditItem
                || OriginalHomeowner != bulkItem.Homeowner
                || OriginalTaxable != bulkItem.Taxable
                || OriginalOverheadProfit != bulkItem.OPable
                || OriginalLaborMin != bulkItem.SelectedLaborMinimumIndex
                || OriginalTaxJobType != bulkItem.TaxJobType
                || OriginalDepreciateBy != bulkItem.DepreciationType
                || !AreRelativelyEqual(OriginalPercentage, bulkItem.DepreciationAmount)
                || !AreRelativelyEqual(OriginalAge, bulkItem.Age)
                || !AreRelativelyEqual(OriginalAmount, bulkItem.DepreciationAmount)
                || OriginalCondition != bulkItem.DepreciationConditionDescription
                || OriginalRecoverable != bulkItem.Recoverable;
        }

        /// <summary>
        /// Compares by absolute difference, not by ratio, so the same tolerance applies at any
        /// magnitude. For example, 12.5 and 12.50008 differ by 0.00008 and are equal, while 12.5
        /// and 12.5002 differ by 0.0002 and are not.
        /// </summary>
        private bool AreRelativelyEqual(double lhs, double rhs)
        {
            return Math.Abs(lhs - rhs) <= DoublePrecision;
        }

        /// <summary>
        /// Rebuilds the snapshot from a parcel. The reads must follow exactly the order and types
        /// that WriteToParcel writes, because a Parcel carries no field names and one mismatch
        /// shifts every later value.
        /// </summary>
        public ItemValues(Parcel parcel)
        {
            OriginalCategory = parcel.ReadString();
            OriginalSelector = parcel.ReadString();
            OriginalCalc = parcel.ReadString();
            OriginalDescription = parcel.ReadString();
            OriginalAct = parcel.ReadString();
            OriginalReplacePrice = parcel.ReadDouble();
            OriginalRemovePrice = parcel.ReadDouble();
            OriginalPrice = parcel.ReadDouble();
            OriginalCoverage = parcel.ReadString();
            OriginalSubLimitCoverage = parcel.ReadString();
            OriginalUnit = parcel.ReadString();
            LastCalc = parcel.ReadString();
            LastQuantity = parcel.ReadDouble();
        }

        /// <summary>
        /// Zero means the parcel holds no special objects such as file descriptors.
        /// </summary>
        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Writes the thirteen parceled fields. Any field added here needs a matching read at the
        /// same position in the Parcel constructor.
        /// </summary>
        public void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(OriginalCategory);
            dest.WriteString(OriginalSelector);
            dest.WriteString(OriginalCalc);
            dest.WriteString(OriginalDescription);
            dest.WriteString(OriginalAct);
            dest.WriteDouble(OriginalReplacePrice);
            dest.WriteDouble(OriginalRemovePrice);
            dest.WriteDouble(OriginalPrice);
            dest.WriteString(OriginalCoverage);
            dest.WriteString(OriginalSubLimitCoverage);
            dest.WriteString(OriginalUnit);
            dest.WriteString(LastCalc);
            dest.WriteDouble(LastQuantity);
        }
    }
}
