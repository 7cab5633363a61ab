/*
 * Wraps the advancePaymentRequest XML element, which carries four required double attributes: the
 * building and contents advance amounts and the building and contents reserve amounts. Each
 * property reads its attribute through ReadDouble and writes it through WriteEmptyIsSig, keyed by
 * a static tag resolved once from XMLTagStrings. The class keeps no instance fields, so all of its
 * state lives in the inherited XactDoc. Constructors build a standalone element, copy a peer, or
 * create the element under a parent document.
 */
#region Using Directives
using Core.Sys;
#endregion

namespace Ixrerio.Data.ProjDoc
{

   public class AdvancePaymentRequestReportDoc : XactDoc
   {
      // constructors
      public AdvancePaymentRequestReportDoc()
         : base( TAG_NAME )
      {
      }

      public AdvancePaymentRequestReportDoc( ProofOfLossFloodDoc peer )
         : base( peer )
      {
      }

      /// <summary>
      /// Copy constructor; passes the peer to the base copy constructor.
      /// </summary>
      public AdvancePaymentRequestReportDoc( AdvancePaymentRequestReportDoc peer )
         : base( peer )
      {
      }

      /// <summary>
      /// Creates the element beneath parent, using the same tag as the parameterless constructor.
      /// </summary>
      public AdvancePaymentRequestReportDoc( XactDoc parent )
         : base( parent, TAG_NAME )
      {
      }

      /// <summary>
      /// Gives the base class the tag this document serializes under, which must match the TAG_NAME
      /// used by the constructors.
      /// </summary>
      protected override XMLTag EleTag
      {
         get { return TAG_NAME; }
      }

      /// <summary>
      /// Delegates the copy to the base class, since this type has no fields of its own to copy.
      /// </summary>
      public void Assign( AdvancePaymentRequestReportDoc peer )
      {
         base.Assign( peer );
      }

      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "advancePaymentRequest" );

      /// <summary>
      /// The four properties share one pattern: the getter parses the attribute with ReadDouble,
      /// and the setter stores it with WriteEmptyIsSig, keyed by the tag declared just after each
      /// property.
      /// </summary>
      public double BuildingAdvance
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
         get { return ReadDouble( AttrBuildingAdvance ); }
         set { WriteEmptyIsSig( AttrBuildingAdvance, value ); }
      }
      private static readonly XMLTag AttrBuildingAdvance = XMLTagStrings.GetTag( "buildingAdvance" );

      public double ContentsAdvance
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
         get { return ReadDouble( AttrContentsAdvance ); }
         set { WriteEmptyIsSig( AttrContentsAdvance, value ); }
      }
      private static readonly XMLTag AttrContentsAdvance = XMLTagStrings.GetTag( "contentsAdvance" );

      public double BuildingReserve
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
         get { return ReadDouble( AttrBuildingReserve ); }
         set { WriteEmptyIsSig( AttrBuildingReserve, value ); }
      }
      private static readonly XMLTag AttrBuildingReserve = XMLTagStrings.GetTag( "buildingReserve " ); // typo in schema

      public double ContentsReserve
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true )]
         get { return ReadDouble( AttrContentsReserve ); }
         set { WriteEmptyIsSig( AttrContentsReserve, value ); }
      }
      private static readonly XMLTag AttrContentsReserve = XMLTagStrings.GetTag( "contentsReserve" );
   }
}
