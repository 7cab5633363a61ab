namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents an entry in a reports history collection.
   /// </summary>
   public interface IReportsHistoryEntryDoc : IBaseHistoryEntryDoc
   {
      /// <summary>
      /// Gets the reports document
      /// </summary>
      IReportsDoc Reports
      {
         // Read-only, so a history entry keeps the same reports document throughout.
         get;
      }

      /// <summary>
      /// Gets or sets whether the reports have been visited
      /// during a project load.
      /// </summary>
      bool Visited
      {
         // Set while a project loads, so the same reports entry can be told apart later as already
         // visited.
         get;
         set;
      }
   }
}
