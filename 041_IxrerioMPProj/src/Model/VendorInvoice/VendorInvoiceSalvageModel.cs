/*
 * Builds the salvage grid for a vendor invoice. Each summed estimate item becomes one row holding
 * its category and selection, its salvage type, its RCV subtotal minus depreciation, and its
 * salvage amount, the last two formatted as currency. With no items, the grid holds one blank row
 * of type None. DialogResult starts as OK and is not changed here.
 */
namespace Ixrerio.MP.Proj.Model.VendorInvoice
{
   using Core.Data.Estimation;
   using Core.MP.Model;
   using Core.Sys;
   using Ixrerio.Busi.EstimateData;
   using Ixrerio.Busi.Transfer;
   using Ixrerio.Data.ProjDoc;

   public class VendorInvoiceSalvageModel: IModel
   {
      private readonly EstData _estData;

      public Result DialogResult { get; private set; }

      public VendorInvoiceSalvageModel([NotNull] EstData estData)
      {
         _estData = estData;
         DialogResult = Result.OK;

         Initialize();
      }

      private void Initialize()
      {
         VendorInvoiceSalvageItems = new System.Collections.ObjectModel.ObservableCollection<VendorInvoiceSalvageItemRow>();


         if (_estData.GetFirstItemForSum(0, out ItemDoc item, true))
         {
            var extendedPriceCalculator = new ProjExtendedPriceCalculator(_estData);
            var priceData = new ProjExtendedPriceData();

            do
            {
               TransferItemDoc transferItem = TransferItemDoc.Create();
               transferItem.GetFromLinObj(_estData, item);

               // Category followed by selection, joined with no separator.
               string itemString = transferItem.Cat + transferItem.Sel;
               var diff = 0d;

               string errorMessage = string.Empty;
               // diff stays 0 when price data cannot be built from the transfer item; otherwise an
               // RCV subtotal of 500 and depreciation of 120 give 380.
               if (priceData.GetFromTransferItem(extendedPriceCalculator, transferItem, out errorMessage))
               {
                  diff = priceData.GetRcvSubtotal() - priceData.GetDepreciationBeforeAddons(extendedPriceCalculator, transferItem, transferItem.Act);
               }

               VendorInvoiceSalvageItems.Add(new VendorInvoiceSalvageItemRow(itemString, transferItem.SalvageType, diff, transferItem.SalvageAmount));
               
            } while (_estData.GetNextItemForSum(0, item, out item, true));
         }
         else
         {
            VendorInvoiceSalvageItems.Add(new VendorInvoiceSalvageItemRow(string.Empty, SalvageType.None, 0, 0));
         }
      }

      [NotNull]
      internal System.Collections.ObjectModel.ObservableCollection<VendorInvoiceSalvageItemRow> VendorInvoiceSalvageItems { get; private set; }
   }

   public class VendorInvoiceSalvageItemRow
   {
      private string _item;
      private SalvageType _salvageType;
      private string _acv;
      private string _salvageAmount;

      /// <summary>
      /// Amounts become currency strings here using the current culture; the acv argument receives
      /// the RCV-minus-depreciation value, so 380 is shown as $380.00 under a US culture.
      /// </summary>
      public VendorInvoiceSalvageItemRow(string item, SalvageType salvageType, double acv, double salvageAmount)
      {
         _item = item;
         _salvageType = salvageType;
         _acv = string.Format("{0:C}", acv);
         _salvageAmount = string.Format("{0:C}", salvageAmount);
      }

      [CanBeNull]
      public string Item
      {
         get {return _item;}
      }

      [NotNull]
      public bool IsInsuredRetained
      {
         get
         {
            return _salvageType == SalvageType.Insured;
         }
      }

      [NotNull]
      public bool IsSalvor
      {
         get
         {
            return _salvageType == SalvageType.Salvor;
         }
      }

      /// <summary>
      /// Any type other than Insured or Salvor, None included, counts as abandoned.
      /// </summary>
      [NotNull]
      public bool IsAbandoned
      {
         get
         {
            return !IsInsuredRetained && !IsSalvor;
         }
      }

      [CanBeNull]
      public string ACV
      {
         get {return _acv;}
      }

      [CanBeNull]
      public string SalvageAmount
      {
         get {return _salvageAmount;}
      }
   }
}
