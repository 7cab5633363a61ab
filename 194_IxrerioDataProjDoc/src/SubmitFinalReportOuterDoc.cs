/*
 * Outer submitFinalReport envelope that carries the namespace attribute from its base and exactly
 * one inner submitFinalReport element, created on first access and cached. The envelope and its
 * child use the same tag name, so they can be told apart only by nesting.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitFinalReportOuterDoc : ElberenSubmitFloodReportOuterBaseDoc
   {
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "submitFinalReport" );

      public SubmitFinalReportOuterDoc()
         : base( TAG_NAME )
      {
      }


      /// <summary>
      /// Clears the cached inner wrapper so the next SubmitFinalReportInner access builds a new one
      /// under this element.
      /// </summary>
      protected override void DestroySubElements()
      {
         _submitFinalReportInnerDoc = null;
      }
      private SubmitFinalReportInnerDoc _submitFinalReportInnerDoc;

      public SubmitFinalReportInnerDoc SubmitFinalReportInner
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            return _submitFinalReportInnerDoc ?? ( _submitFinalReportInnerDoc = new SubmitFinalReportInnerDoc( this ) );
         }
         set
         {
            // Copies value into the inner child through Assign; the passed object is not stored.
            SubmitFinalReportInner.Assign( value );
         }
      }

   }
}
