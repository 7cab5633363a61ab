/*
 * Exposes resource strings for formula templates as instance properties, each getter returning one
 * RS member and nothing else. The class holds no fields, so every instance returns the same
 * strings. Each getter reads RS afresh on every access rather than caching the value.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
   public class FormulaTemplatesTranslationHelper {
      /// <summary>
      /// AnticipatedWastePctLabel
      /// </summary>
      public String AnticipatedWastePctLabel {
         get {
            // Each property name is the PascalCase form of the upper-case RS member built from the
            // same words, apart from the exceptions noted below.
            return RS.ANTICIPATED_WASTE_PERCENTAGE_LABEL;
         }
      }
      /// <summary>
      /// BundlesPerSquareLabel
      /// </summary>
      public String BundlesPerSquareLabel {
         get {
            return RS.BUNDLES_PER_SQUARE_LABEL;
         }
      }
      /// <summary>
      /// CeilingLengthLabel
      /// </summary>
      public String CeilingLengthLabel {
         get {
            return RS.CEILING_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// CeilingWidthLabel
      /// </summary>
      public String CeilingWidthLabel { 
         get {
            return RS.CEILING_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// CornersOpeningIntersectionsLabel
      /// </summary>
      public String CornersOpeningIntersectionsLabel {
         get {
            return RS.CORNERS_OPENING_INTERSECTIONS_LABEL;
         }
      }
      /// <summary>
      /// DepthLabel
      /// </summary>
      public String DepthLabel {
         get {
            return RS.DEPTH_LABEL;
         }
      }
      /// <summary>
      /// DiameterLabel
      /// </summary>
      public String DiameterLabel {
         get {
            return RS.DIAMETER_LABEL;
         }
      }
      /// <summary>
      /// DoubledRaftersLabel
      /// </summary>
      public String DoubledRaftersLabel {
         get {
            return RS.DOUBLED_RAFTERS_LABEL;
         }
      }
      /// <summary>
      /// ExteriorFootingFoundationLabel
      /// </summary>
      public String ExteriorFootingFoundationLabel {
         get {
            return RS.EXTERIOR_FOOTING_FOUNDATION_LABEL;
         }
      }
      /// <summary>
      /// FasciaLengthLabel
      /// </summary>
      public String FasciaLengthLabel {
         get {
            return RS.FASCIA_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// FaceWallHeightLabel
      /// </summary>
      public String FaceWallHeightLabel {
         get {
            return RS.FACE_WALL_HEIGHT_LABEL;
         }
      }
      /// <summary>
      /// FaceWallWidthLabel
      /// </summary>
      public String FaceWallWidthLabel {
         get {
            return RS.FACE_WALL_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// HeaderLengthLabel
      /// </summary>
      public String HeaderLengthLabel {
         get {
            return RS.HEADER_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// HeaderWidthLabel
      /// </summary>
      public String HeaderWidthLabel {
         get {
            return RS.HEADER_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// HeaderThicknessLabel
      /// </summary>
      public String HeaderThicknessLabel {
         get {
            return RS.HEADER_THICKNESS_LABEL;
         }
      }
      /// <summary>
      /// HeadersLabel
      /// </summary>
      public String HeadersLabel {
         get {
            return RS.HEADERS_LABEL;
         }
      }
      /// <summary>
      /// HeightLabel
      /// </summary>
      public String HeightLabel {
         get {
            return RS.HEIGHT_LABEL;
         }
      }
      /// <summary>
      /// HeightOfTallEndLabel
      /// </summary>
      public String HeightOfTallEndLabel {
         get {
            // The RS name leaves out the word Of, so HeightOfTallEndLabel reads
            // HEIGHT_TALL_END_LABEL.
            return RS.HEIGHT_TALL_END_LABEL;
         }
      }
      /// <summary>
      /// HeightOfShortEndLabel
      /// </summary>
      public String HeightOfShortEndLabel {
         get {
            // As with the tall end, the RS member for the short end drops Of from the property
            // name.
            return RS.HEIGHT_SHORT_END_LABEL;
         }
      }
      /// <summary>
      /// InteriorShovelFootingLabel
      /// </summary>
      public String InteriorShovelFootingLabel {
         get {
            return RS.INTERIOR_SHOVEL_FOOTING_LABEL;
         }
      }
      /// <summary>
      /// JoistCentersLabel
      /// </summary>
      public String JoistCentersLabel {
         get {
            return RS.JOIST_CENTERS_LABEL;
         }
      }
      /// <summary>
      /// JoistWidthLabel
      /// </summary>
      public String JoistWidthLabel {
         get {
            return RS.JOIST_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// LandingLengthLabel
      /// </summary>
      public String LandingLengthLabel {
         get {
            return RS.LANDING_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// LandingWidthLabel
      /// </summary>
      public String LandingWidthLabel {
         get {
            return RS.LANDING_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// LengthLabel
      /// </summary>
      public String LengthLabel {
         get {
            return RS.LENGTH_LABEL;
         }
      }
      /// <summary>
      /// LowerSlopeWidthLabel
      /// </summary>
      public String LowerSlopeWidthLabel {
         get {
            return RS.LOWER_SLOPE_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// MainRoofLabel
      /// </summary>
      public String MainRoofLabel {
         get {
            return RS.MAIN_ROOF_LABEL;
         }
      }
      /// <summary>
      /// NoTemplateAvailable
      /// </summary>
      public String NoTemplateAvailable {
         get {
            // Unlike the other members, this property and its RS resource have no Label suffix.
            return RS.NO_TEMPLATE_AVAILABLE;
         }
      }
      /// <summary>
      /// OpeningLengthLabel
      /// </summary>
      public String OpeningLengthLabel {
         get {
            return RS.OPENING_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// OpeningWidthLabel
      /// </summary>
      public String OpeningWidthLabel {
         get {
            return RS.OPENING_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// OpeningHeightLabel
      /// </summary>
      public String OpeningHeightLabel {
         get {
            return RS.OPENING_HEIGHT_LABEL;
         }
      }
      /// <summary>
      /// QuantityLabel
      /// </summary>
      public String QuantityLabel {
         get {
            return RS.QUANTITY_LABEL;
         }
      }
      /// <summary>
      /// RafterCentersLabel
      /// </summary>
      public String RafterCentersLabel {
         get {
            return RS.RAFTER_CENTERS_LABEL;
         }
      }
      /// <summary>
      /// RafterLengthLabel
      /// </summary>
      public String RafterLengthLabel {
         get {
            return RS.RAFTER_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// RafterWidthLabel
      /// </summary>
      public String RafterWidthLabel {
         get {
            return RS.RAFTER_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// RecessedCeilingLengthLabel
      /// </summary>
      public String RecessedCeilingLengthLabel {
         get {
            // The recessed ceiling labels read their own resources instead of reusing
            // CeilingLengthLabel and CeilingWidthLabel, so their text can differ.
            return RS.RECESSED_CEILING_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// RecessedCeilingWidthLabel
      /// </summary>
      public String RecessedCeilingWidthLabel {
         get {
            return RS.RECESSED_CEILING_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// RidgeLengthLabel
      /// </summary>
      public String RidgeLengthLabel {
         get {
            return RS.RIDGE_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// RoofLengthLabel
      /// </summary>
      public String RoofLengthLabel {
         get {
            return RS.ROOF_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// RoofWidthLabel
      /// </summary>
      public String RoofWidthLabel {
         get {
            return RS.ROOF_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// RiseLabel
      /// </summary>
      public String RiseLabel {
         get {
            return RS.RISE_LABEL;
         }
      }
      /// <summary>
      /// RunLabel
      /// </summary>
      public String RunLabel {
         get {
            return RS.RUN_LABEL;
         }
      }
      /// <summary>
      /// SecondTieInRoofLabel
      /// </summary>
      public String SecondTieInRoofLabel {
         get {
            // Reads SECOND_TIE_IN_ROOF_LABEL, a resource separate from the one behind
            // TieInRoofLabel further down.
            return RS.SECOND_TIE_IN_ROOF_LABEL;
         }
      }
      /// <summary>
      /// SegmentsLabel
      /// </summary>
      public String SegmentsLabel {
         get {
            return RS.SEGMENTS_LABEL;
         }
      }
      /// <summary>
      /// SlopeLabel
      /// </summary>
      public String SlopeLabel {
         get {
            return RS.SLOPE_LABEL;
         }
      }
      /// <summary>
      /// SpansLabel
      /// </summary>
      public String SpansLabel {
         get {
            return RS.SPANS_LABEL;
         }
      }
      /// <summary>
      /// SquareFeetLabel
      /// </summary>
      public String SquareFeetLabel {
         get {
            return RS.SQUARE_FEET_LABEL;
         }
      }
      /// <summary>
      /// StepsLabel
      /// </summary>
      public String StepsLabel {
         get {
            return RS.STEPS_LABEL;
         }
      }
      /// <summary>
      /// StepWidthLabel
      /// </summary>
      public String StepWidthLabel {
         get {
            return RS.STEP_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// StudWidthLabel
      /// </summary>
      public String StudWidthLabel {
         get {
            return RS.STUD_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// StudLengthLabel
      /// </summary>
      public String StudLengthLabel {
         get {
            return RS.STUD_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// StudCentersLabel
      /// </summary>
      public String StudCentersLabel {
         get {
            return RS.STUD_CENTERS_LABEL;
         }
      }
      /// <summary>
      /// SystemLengthLabel
      /// </summary>
      public String SystemLengthLabel {
         get {
            return RS.SYSTEM_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// SystemWidthLabel
      /// </summary>
      public String SystemWidthLabel {
         get {
            return RS.SYSTEM_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// TieInRidgeLengthLabel
      /// </summary>
      public String TieInRidgeLengthLabel {
         get {
            // The TieIn members from here to TieInRoofLabel each read a separate TIE_IN_ resource.
            // They do not reuse the plain ridge, rafter and fascia labels above, so their text can
            // differ.
            return RS.TIE_IN_RIDGE_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// TieInRafterLengthLabel
      /// </summary>
      public String TieInRafterLengthLabel {
         get {
            return RS.TIE_IN_RAFTER_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// TieInRafterWidthLabel
      /// </summary>
      public String TieInRafterWidthLabel {
         get {
            return RS.TIE_IN_RAFTER_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// TieInFasciaLengthLabel
      /// </summary>
      public String TieInFasciaLengthLabel {
         get {
            return RS.TIE_IN_FASCIA_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// TieInRafterCentersLabel
      /// </summary>
      public String TieInRafterCentersLabel {
         get {
            return RS.TIE_IN_RAFTER_CENTERS_LABEL;
         }
      }
      /// <summary>
      /// TieInDoubledRaftersLabel
      /// </summary>
      public String TieInDoubledRaftersLabel {
         get {
            return RS.TIE_IN_DOUBLED_RAFTERS_LABEL;
         }
      }
      /// <summary>
      /// TieInRoofLabel
      /// </summary>
      public String TieInRoofLabel {
         get {
            return RS.TIE_IN_ROOF_LABEL;
         }
      }
      /// <summary>
      /// ThicknessLabel
      /// </summary>
      public String ThicknessLabel {
         get {
            return RS.THICKNESS_LABEL;
         }
      }
      /// <summary>
      /// TopPlatesLabel
      /// </summary>
      public String TopPlatesLabel {
         get {
            return RS.TOP_PLATES_LABEL;
         }
      }
      /// <summary>
      /// TrussCentersLabel
      /// </summary>
      public String TrussCentersLabel {
         get {
            return RS.TRUSS_CENTERS_LABEL;
         }
      }
      /// <summary>
      /// UpperRoofLengthLabel
      /// </summary>
      public String UpperRoofLengthLabel {
         get {
            return RS.UPPER_ROOF_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// UpperRoofWidthLabel
      /// </summary>
      public String UpperRoofWidthLabel {
         get {
            return RS.UPPER_ROOF_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// UpperSlopeWidthLabel
      /// </summary>
      public String UpperSlopeWidthLabel {
         get {
            return RS.UPPER_SLOPE_WIDTH_LABEL;
         }
      }
      /// <summary>
      /// WallLengthLabel
      /// </summary>
      public String WallLengthLabel {
         get {
            return RS.WALL_LENGTH_LABEL;
         }
      }
      /// <summary>
      /// WidthLabel
      /// </summary>
      public String WidthLabel {
         get {
            // A new label follows the same pattern: one more getter returning one RS member, with
            // no state added to the class.
            return RS.WIDTH_LABEL;
         }
      }
   }
}
