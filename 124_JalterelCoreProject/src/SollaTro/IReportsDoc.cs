using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents a reports document within a project document.
   /// </summary>
   public interface IReportsDoc : ICollectionDoc<IReportFileInfoDoc>
   {
      /// <summary>
      /// Gets or sets the raw data.
      /// </summary>
      byte[] Data
      {
         // Raw bytes are held next to the report file entries in this one collection.
         get;
         set;
      }
   }
}
