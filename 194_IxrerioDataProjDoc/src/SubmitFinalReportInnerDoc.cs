/*
 * Inner submitFinalReport element that adds one final-report child, created on first access, to
 * the assignment and adjusting-firm data of the inner base. Its DestroySubElements calls the base
 * first, so the adjusting-firm cache is cleared along with the final-report cache.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitFinalReportInnerDoc : ElberenSubmitFloodReportInnerBaseDoc
   {
      private static readonly XMLTag TagName = XMLTagStrings.GetTag( "submitFinalReport" );

      public SubmitFinalReportInnerDoc()
         : base( TagName )
      {
      }

      public SubmitFinalReportInnerDoc( XactDoc parent )
         : base( parent, TagName )
      {
      }

      public FinalReportDoc FinalReport
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            return _finalReportDoc ?? ( _finalReportDoc = new FinalReportDoc(this) );
         }
         set
         {
            // Copies value into the existing or newly built child instead of storing the passed
            // object.
            FinalReport.Assign( value );
         }
      }

      protected override void DestroySubElements()
      {
         base.DestroySubElements();
         _finalReportDoc = null;
      }
      private FinalReportDoc _finalReportDoc;
   }
}
