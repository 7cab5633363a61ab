using System;

namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents a receipt document within a project document.
   /// </summary>
   public interface IReceiptDoc
   {
      /// <summary>
      /// Gets or sets the date purchased.
      /// </summary>
      DateTime DatePurchased
      {
         // Non-nullable, so a receipt with no purchase date still holds a DateTime value.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the guid
      /// </summary>
      string Guid
      {
         // A string, not System.Guid; item receipt entries refer to a receipt through this value.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the file name
      /// </summary>
      string FileName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the description
      /// </summary>
      string Description
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the data
      /// </summary>
      byte[] Data
      {
         // Raw file bytes for the receipt. The External flag records whether these bytes are kept
         // outside the document.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets whether receipt data is stored externally.
      /// </summary>
      bool External
      {
         get;
         set;
      }
   }
}
