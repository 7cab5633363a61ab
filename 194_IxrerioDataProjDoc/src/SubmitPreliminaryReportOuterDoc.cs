/*
 * Outer submitPreliminaryReport envelope that carries the base namespace attribute and exactly one
 * inner submitPreliminaryReport element of the same tag name. The inner wrapper is created on
 * first access and cached, and DestroySubElements clears the cache.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitPreliminaryReportOuterDoc : ElberenSubmitFloodReportOuterBaseDoc
   {
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "submitPreliminaryReport" );

      public SubmitPreliminaryReportOuterDoc()
         : base( TAG_NAME )
      {
      }


      protected override void DestroySubElements()
      {
         // Dropping the cached reference makes the next SubmitPreliminaryReportInner access build
         // a fresh inner wrapper under this element.
         _submitPreliminaryReportInnerDoc = null;
      }

      private SubmitPreliminaryReportInnerDoc _submitPreliminaryReportInnerDoc;

      public SubmitPreliminaryReportInnerDoc SubmitPreliminaryReportInner
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            return _submitPreliminaryReportInnerDoc ?? ( _submitPreliminaryReportInnerDoc = new SubmitPreliminaryReportInnerDoc( this ) );
         }
         set
         {
            // Goes through the getter so the inner element exists, then copies value into it
            // rather than storing the caller's object.
            SubmitPreliminaryReportInner.Assign( value );
         }
      }
   }
}
