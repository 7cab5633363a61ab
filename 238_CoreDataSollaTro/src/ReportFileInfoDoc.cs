/*
 * Declares a FILE_INFO element that sits inside a larger document and has tag handles for report
 * code, report file name and report description attributes. The constructor and EleTag both use
 * the same static FILE_INFO tag.
 */
#region Using

using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

#endregion

namespace Core.Data.SollaTro {
   [ClassCertified(NoMonetaryCalculations = true)]
   public class ReportFileInfoDoc : XactDocContained {
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("FILE_INFO");
      /// <summary>
      /// Each attribute tag is looked up through XMLTagStrings once, when the class is first
      /// initialized, and all instances share it.
      /// </summary>
      private static readonly XMLTag ATTR_REPORT_CODE = XMLTagStrings.GetTag("reportCode");
      private static readonly XMLTag ATTR_REPORT_FILE_NAME = XMLTagStrings.GetTag("reportFileName");
      private static readonly XMLTag ATTR_REPORT_DESC = XMLTagStrings.GetTag("reportDesc");

      public ReportFileInfoDoc() : base(TAG_NAME) {
      }

      protected override XMLTag EleTag {
         get { return TAG_NAME; }
      }
   }
}
