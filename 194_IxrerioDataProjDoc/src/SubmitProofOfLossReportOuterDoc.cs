/*
 * Outer submitProofOfLoss envelope that carries the base namespace attribute and exactly one inner
 * submitProofOfLoss element of the same tag name. The inner wrapper is created on first access and
 * cached, and DestroySubElements clears the cache.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitProofOfLossReportOuterDoc : ElberenSubmitFloodReportOuterBaseDoc
   {
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "submitProofOfLoss" );

      public SubmitProofOfLossReportOuterDoc()
         : base( TAG_NAME )
      {
      }


      protected override void DestroySubElements()
      {
         // Dropping the cached reference makes the next SubmitProofOfLossReportInner access build
         // a fresh inner wrapper under this element.
         _submitProofOfLossReportInnerDoc = null;
      }

      private SubmitProofOfLossReportInnerDoc _submitProofOfLossReportInnerDoc;

      public SubmitProofOfLossReportInnerDoc SubmitProofOfLossReportInner
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            return _submitProofOfLossReportInnerDoc ?? ( _submitProofOfLossReportInnerDoc = new SubmitProofOfLossReportInnerDoc( this ) );
         }
         set
         {
            // Goes through the getter so the inner element exists, then copies value into it
            // rather than storing the caller's object.
            SubmitProofOfLossReportInner.Assign( value );
         }
      }
   }
}
