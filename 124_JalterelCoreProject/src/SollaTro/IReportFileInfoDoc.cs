namespace Jalterel.Core.Project.SollaTro
{
   /// <summary>
   /// Represents an individual report info entry
   /// </summary>
   public interface IReportFileInfoDoc
   {
      /// <summary>
      /// Gets or sets the report code
      /// </summary>
      string ReportCode
      {
         // The code string identifies the report; the file name and description are separate,
         // free-form fields.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the report file name
      /// </summary>
      string ReportFileName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the report description
      /// </summary>
      string ReportDescription
      {
         get;
         set;
      }
   }
}
