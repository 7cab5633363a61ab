namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents an entry in a receipts history collection.
   /// </summary>
   public interface IReceiptsHistoryEntryDoc : IBaseRequestResponseHistoryEntryDoc, IBaseHistoryEntryDoc
   {
      /// <summary>
      /// Gets the receipts document
      /// </summary>
      IReceiptsDoc Receipts
      {
         // Each history entry holds its own receipts document along with the request and response
         // details.
         get;
      }
   }
}
