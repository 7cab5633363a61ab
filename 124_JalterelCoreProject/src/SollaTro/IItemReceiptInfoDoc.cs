namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents an individual receipt's info entry.
   /// </summary>
   public interface IItemReceiptInfoDoc
   {
      /// <summary>
      /// Gets or sets the guid of the receipt.
      /// </summary>
      string ReceiptGuid
      {
         // Holds a receipt guid as a string, so it can be matched against the Guid string of a
         // receipt document.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the quantity purchased in this receipt.
      /// </summary>
      int QuantityReplaced
      {
         // Quantity covered by this one receipt; several receipts can each cover part of one line
         // item.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the purchase price of the quantity replaced
      /// within this receipt.
      /// </summary>
      double PurchasePrice
      {
         // Price for the whole quantity replaced on this receipt, not a per-unit price.
         get;
         set;
      }
   }
}
