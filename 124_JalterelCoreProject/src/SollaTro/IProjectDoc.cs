namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents the project document
   /// </summary>
   public interface IProjectDoc
   {
      /// <summary>
      /// Gets or sets the document version
      /// </summary>
      int DocVersion
      {
         // Version number stored with the saved document, so readers can tell which document
         // layout was written.
         get;
         set;
      }

      /// <summary>
      /// Gets the project info
      /// </summary>
      IProjectInfoDoc ProjectInfo
      {
         // The info and history collections have no setters; callers change their contents in
         // place and never replace them.
         get;
      }

      /// <summary>
      /// Gets the inventory history collection
      /// </summary>
      IInventoryHistoryDoc InventoryHistory
      {
         get;
      }

      /// <summary>
      /// Gets the additional info history collection
      /// </summary>
      IAdditionalInfoHistoryDoc AdditionalInfoHistory
      {
         get;
      }

      /// <summary>
      /// Gets the reports history collection
      /// </summary>
      IReportsHistoryDoc ReportsHistory
      {
         get;
      }

      /// <summary>
      /// Gets the receipts history collection
      /// </summary>
      IReceiptsHistoryDoc ReceiptsHistory
      {
         get;
      }

      /// <summary>
      /// Gets or sets the name of the last Receipt smart object that was sent
      /// for the project.
      /// </summary>
      string LastReceiptSmartObjectName
      {
         // Only the most recent Receipt smart object name is kept; each new send overwrites it.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the name of the last Report smart object that was sent
      /// for the project.
      /// </summary>
      string LastReportSmartObjectName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets whether the project was manually sent independent of the automatic
      /// message generation.
      /// </summary>
      bool WasManuallySent
      {
         // Records a send made apart from the automatic message generation.
         get;
         set;
      }
   }
}
