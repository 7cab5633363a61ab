/*
 * Inner submitPreliminaryReport element that adds one preliminary-report child to the assignment
 * id and adjusting-firm id from the inner base. The child is built on first get or set and cached,
 * and setters copy into it rather than replacing it.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitPreliminaryReportInnerDoc : ElberenSubmitFloodReportInnerBaseDoc
   {
      private static readonly XMLTag TagName = XMLTagStrings.GetTag( "submitPreliminaryReport" );

      public SubmitPreliminaryReportInnerDoc()
         : base( TagName )
      {
      }

      public SubmitPreliminaryReportInnerDoc( XactDoc parent )
         : base( parent, TagName )
      {
      }

      protected override void DestroySubElements()
      {
         _preliminaryReport = null;
      }

      private PreliminaryReportDoc _preliminaryReport;
      public PreliminaryReportDoc PreliminaryReport
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            // Built with this element as its parent on first read and reused by every later read
            // and write.
            return _preliminaryReport ?? ( _preliminaryReport = new PreliminaryReportDoc(this) );
         }
         set
         {
            // Assign copies value into the child returned by the getter, so the caller's object
            // stays separate from this tree.
            PreliminaryReport.Assign( value );
         }
      }
   }
}
