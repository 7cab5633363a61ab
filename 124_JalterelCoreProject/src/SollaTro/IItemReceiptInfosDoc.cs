using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents all receipt related information for a given line item.
   /// </summary>
   public interface IItemReceiptInfosDoc : ICollectionDoc<IItemReceiptInfoDoc>
   {
      /// <summary>
      /// Gets or sets the previous purchase price for the line item.
      /// </summary>
      double PreviousPuchasePrice
      {
         // The property name is spelled "Puchase"; implementers and callers must use that exact
         // spelling.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the previous quantity replaced for the line item.
      /// </summary>
      int PreviousQuantityReplaced
      {
         // Kept beside the per-receipt entries so the earlier quantity stays readable after the
         // receipts change.
         get;
         set;
      }
   }
}
