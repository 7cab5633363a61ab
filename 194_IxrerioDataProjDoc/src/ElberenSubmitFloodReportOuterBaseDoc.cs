/*
 * Shared base for the outer submit-report envelopes: the constructor writes the fixed xmlns
 * attribute, so every subclass element carries that namespace from creation.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public abstract class ElberenSubmitFloodReportOuterBaseDoc : XactDoc
   {
      private static readonly XMLTag AttrXmlns = XMLTagStrings.GetTag( "xmlns" );
      private const string ValueXmlns = @"http://flood-services.example/ClaimsAdjustingClientService";

      protected ElberenSubmitFloodReportOuterBaseDoc( XMLTag tag )
         : base( tag )
      {
         Write( AttrXmlns, ValueXmlns );
      }
   }
}
