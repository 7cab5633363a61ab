/*
 * Inner submitProofOfLoss element that adds one proof-of-loss child to the assignment id and
 * adjusting-firm id from the inner base. The child is built on first get or set and cached, and
 * setters copy into it rather than replacing it.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public class SubmitProofOfLossReportInnerDoc : ElberenSubmitFloodReportInnerBaseDoc
   {
      private static readonly XMLTag TagName = XMLTagStrings.GetTag( "submitProofOfLoss" );
   
      public SubmitProofOfLossReportInnerDoc()
         : base( TagName )
      {
      }

      public SubmitProofOfLossReportInnerDoc( XactDoc parent )
         : base( parent, TagName )
      {        
      }

      protected override void DestroySubElements()
      {
         _proofOfLossFlood = null;
      }
      
      private ProofOfLossFloodDoc _proofOfLossFlood;

      public ProofOfLossFloodDoc ProofOfLossFlood
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true )]
         get
         {
            // Built with this element as its parent on first read and reused by every later read
            // and write.
            return _proofOfLossFlood ?? ( _proofOfLossFlood = new ProofOfLossFloodDoc(this) );
         }
         set
         {
            // Assign copies value into the child returned by the getter, so the caller's object
            // stays separate from this tree.
            ProofOfLossFlood.Assign( value );
         }
      }
   }
}
