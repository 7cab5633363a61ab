/*
 * Stores a grand-total adjustment as double attributes on one element: the cost categories,
 * subtotal, other adjustments, adjustment amount and percent, deductible, comparable average and
 * the base, homeowner and contractor totals. Every amount property reads or writes its own
 * attribute, and none is derived from another, so keeping them consistent falls to the code that
 * sets them. A child holding comparable estimates is made on first access and cached in a field.
 * DestroySubElements clears that field so the next access builds the child afresh.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data.ProjDoc
{
   
   public class RDGrandTotalAdjustmentDoc : XactDoc
   {
      /// <summary>
      /// The element name, given to the base by the parameterless and parent constructors; the peer
      /// constructor passes only the peer.
      /// </summary>
      private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GRAND_TOTAL_ADJUSTMENT");
      private static readonly XMLTag ATTR_LABOR = XMLTagStrings.GetTag("labor"); // labor
      private static readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material"); // material
      private static readonly XMLTag ATTR_EQUIPMENT = XMLTagStrings.GetTag("equipment"); // equipment
      private static readonly XMLTag ATTR_OTHER = XMLTagStrings.GetTag("other"); // other
      private static readonly XMLTag ATTR_TAXES = XMLTagStrings.GetTag("taxes"); // taxes
      private static readonly XMLTag ATTR_SUBTOTAL = XMLTagStrings.GetTag("subtotal"); // subtotal
      private static readonly XMLTag ATTR_OTHER_ADJUSTMENTS = XMLTagStrings.GetTag("otherAdjustments"); // otherAdjustments
      private static readonly XMLTag ATTR_ADJ_AMOUNT = XMLTagStrings.GetTag("adjustmentAmount"); // adjustmentAmount
      private static readonly XMLTag ATTR_ADJ_PERCENT = XMLTagStrings.GetTag("adjustmentPercent"); // adjustmentPercent
      /// <summary>
      /// Backs the Deductible property, so the attribute name differs from the property name.
      /// </summary>
      private static readonly XMLTag ATTR_DEDUCT = XMLTagStrings.GetTag("deduct"); // deduct
      private static readonly XMLTag ATTR_COMPARABLE_AVERAGE = XMLTagStrings.GetTag("comparableAverage"); // comparableAverage
      private static readonly XMLTag ATTR_BASE_GRAND_TOTAL = XMLTagStrings.GetTag("baseGrandTotal"); // baseGrandTotal
      /// <summary>
      /// This and the next tag back HomeownerAmount and ContractorAmount, whose names end in Amount
      /// while the attribute names end in Total.
      /// </summary>
      private static readonly XMLTag ATTR_HOMEOWNER_TOTAL = XMLTagStrings.GetTag("homeownerTotal"); // homeownerTotal
      private static readonly XMLTag ATTR_CONTRACTOR_TOTAL = XMLTagStrings.GetTag("contractorTotal"); // contractorTotal


      /// <summary>
      /// Lazily created wrapper for the comparable estimates child, with this document as its
      /// parent; null until ComparableEstimates is first read.
      /// </summary>
      private RDComparableEstimatesDoc _comparableEstimates;

      public RDGrandTotalAdjustmentDoc() : base( TAG_NAME )
      {
      }
      /// <summary>
      /// Passes the peer straight to the base and no tag, unlike the other two constructors.
      /// </summary>
      public RDGrandTotalAdjustmentDoc( RDGrandTotalAdjustmentDoc peer ) : base( peer )
      {
         }
      public RDGrandTotalAdjustmentDoc( XactDoc parent ) : base( parent, TAG_NAME )
      {
      }

      /// <summary>
      /// Clears only the cached wrapper; the next read of ComparableEstimates makes a new one over
      /// this document.
      /// </summary>
      protected override void DestroySubElements()
      {
         _comparableEstimates = null;
      }

      public RDComparableEstimatesDoc ComparableEstimates
      {
         [SchemaMethod( SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToMany, RequiresReview = true )]
         get { return _comparableEstimates ?? (_comparableEstimates = new RDComparableEstimatesDoc( this )); }
         // The setter first reads the property, so the child exists, then hands value to its
         // Assign; the cached wrapper keeps its identity rather than being replaced by value.
         set { ComparableEstimates.Assign( value ); }
      }

      /// <summary>
      /// Each amount getter asks ReadDouble for its attribute on every call, and each setter writes
      /// through Write at once, so there is no local copy to refresh.
      /// </summary>
      public double Labor
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Labor amount" )]
         get { return ReadDouble( ATTR_LABOR ); }
         set { Write( ATTR_LABOR, value ); }
      }

      public double Material
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Material amount" )]
         get { return ReadDouble( ATTR_MATERIAL ); }
         set { Write( ATTR_MATERIAL, value ); }
      }

      public double Equipment
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Equipment amount" )]
         get { return ReadDouble( ATTR_EQUIPMENT ); }
         set { Write( ATTR_EQUIPMENT, value ); }
      }

      public double Other
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Soft cost amount" )]
         get { return ReadDouble( ATTR_OTHER ); }
         set { Write( ATTR_OTHER, value ); }
      }

      public double Taxes
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Tax amount" )]
         get { return ReadDouble( ATTR_TAXES ); }
         set { Write( ATTR_TAXES, value ); }
      }

      /// <summary>
      /// Stored as given; it is not summed from Labor, Material, Equipment, Other and Taxes here.
      /// </summary>
      public double Subtotal
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Subtotal including taxes" )]
         get { return ReadDouble( ATTR_SUBTOTAL ); }
         set { Write( ATTR_SUBTOTAL, value ); }
      }

      public double OtherAdjustments
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Other adjusments including salvage and amounts over limits" )]
         get { return ReadDouble( ATTR_OTHER_ADJUSTMENTS ); }
         set { Write( ATTR_OTHER_ADJUSTMENTS, value ); }
      }

      /// <summary>
      /// Amount and percent are separate attributes with no conversion between them; setting one
      /// leaves the other unchanged.
      /// </summary>
      public double AdjustmentAmount
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Adjustment amount" )]
         get { return ReadDouble( ATTR_ADJ_AMOUNT ); }
         set { Write( ATTR_ADJ_AMOUNT, value ); }
      }   

      public double AdjustmentPercent
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Adjustment percentage" )]
         get { return ReadDouble( ATTR_ADJ_PERCENT ); }
         set { Write( ATTR_ADJ_PERCENT, value ); }
      }

      public double Deductible
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Total applied deductible" )]
         get { return ReadDouble( ATTR_DEDUCT ); }
         set { Write( ATTR_DEDUCT, value ); }
      }

      /// <summary>
      /// Written by callers and not recomputed from ComparableEstimates, so it can differ from the
      /// children's actual average until it is set again.
      /// </summary>
      public double ComparableAverage
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Average amount of comparable estimates" )]
         get { return ReadDouble( ATTR_COMPARABLE_AVERAGE ); }
         set { Write( ATTR_COMPARABLE_AVERAGE, value ); }
      }

      /// <summary>
      /// Like the totals below, this is a stored value; for example, setting Labor to 100 does not
      /// change BaseGrandTotal.
      /// </summary>
      public double BaseGrandTotal
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Base grand total amount before adjustments" )]
         get { return ReadDouble( ATTR_BASE_GRAND_TOTAL ); }
         set { Write( ATTR_BASE_GRAND_TOTAL, value ); }
      }

      public double HomeownerAmount
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Grand total with homeowner labor" )]
         get { return ReadDouble( ATTR_HOMEOWNER_TOTAL ); }
         set { Write( ATTR_HOMEOWNER_TOTAL, value ); }
      }

      /// <summary>
      /// Paired with HomeownerAmount; both are stored side by side, and neither is derived from the
      /// labor figures.
      /// </summary>
      public double ContractorAmount
      {
         [SchemaMethod( SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.required, RequiresReview = true, Documentation = "Grand total with contractor labor" )]
         get { return ReadDouble( ATTR_CONTRACTOR_TOTAL ); }
         set { Write( ATTR_CONTRACTOR_TOTAL, value ); }
      }
   }
}
