/*
 * Shared base for the inner submit-report elements, holding a required assignmentId attribute and
 * a required integer adjusting-firm child element. The child wrapper is created on first access
 * and cached in a field, and DestroySubElements clears that field so the next access rebuilds the
 * wrapper. Subclasses pass their own element tag through the constructors.
 */
#region Using Directives
using System;
using System.Globalization;
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{
   public abstract class ElberenSubmitFloodReportInnerBaseDoc : XactDoc
   {
      private AdjustingFirmIdDoc _adjustingFirmIdDoc;
      private static readonly XMLTag AttrAssignmentid = XMLTagStrings.GetTag( "assignmentId" );

      protected ElberenSubmitFloodReportInnerBaseDoc( XMLTag tag )
         : base( tag )
      {
      }

      protected ElberenSubmitFloodReportInnerBaseDoc( XactDoc parent, XMLTag tag )
         : base( parent, tag )
      {

      }

      protected override void DestroySubElements()
      {
         _adjustingFirmIdDoc = null;
      }

      public string AssignmentId
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true )]
         get { return ReadString( AttrAssignmentid ); }
         set { WriteEmptyIsSig( AttrAssignmentid, value ); }
      }

      public int AdjustingFirmId
      {
         [SchemaMethod( SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true )]
         get
         {
            // Both accessors create the child wrapper when it is missing, so either one may run
            // first.
            if ( null == _adjustingFirmIdDoc )
            {
               _adjustingFirmIdDoc = new AdjustingFirmIdDoc( this );
            }
            // Convert.ToInt32 gives 0 for a null value and throws when the text is not an integer.
            return Convert.ToInt32( _adjustingFirmIdDoc.ElementValue );
         }
         set
         {
            if ( null == _adjustingFirmIdDoc )
            {
               _adjustingFirmIdDoc = new AdjustingFirmIdDoc( this );
            }
            // Written with the invariant culture so the stored text reads back the same way on
            // machines with a different number format.
            _adjustingFirmIdDoc.ElementValue = value.ToString( CultureInfo.InvariantCulture );
         }
      }
   }
}
