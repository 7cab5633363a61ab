using System;
using System.Collections.Generic;
using Core.Data;
using Core.Data.Estimation;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;
using Ixrerio.Interface.ITables;
using Ixrerio.Rpt.ProjAB;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.Rpt.XVAB {
   /// <summary>
   /// Value Itemized Estimate.
   /// </summary>
   public partial class XVAB : AnswerBase {
      #region Work Methods
      
      /// <summary>
      /// Does the work for all Additional Structure attributes.
      /// </summary>
      /// <param name="auxStructure"></param>
      /// <returns></returns>
      private string GetAuxiliaryStructureAttributes(XVAuxiliaryStructureDoc auxStructure) {
         // Text attributes are added only when their code is non-empty, and the Desc form is what
         // gets translated. Numeric attributes are added only when non-zero, so a real value of 0
         // is left out.
         List<string> attributes = new List<string>();
         string val = "";

         if (!String.IsNullOrEmpty(auxStructure.Type))
            attributes.Add(XVRS.TYPECOLON + " " + Translate(auxStructure.TypeDesc));
         if (!String.IsNullOrEmpty(auxStructure.FloorMaterial))
            attributes.Add(XVRS.FLOOR_MATERIALCOLON + " " + Translate(auxStructure.FloorMaterialDesc));
         if (!String.IsNullOrEmpty(auxStructure.ExteriorWallFinish))
            attributes.Add(XVRS.EXTERIOR_FINISHCOLON + " " + Translate(auxStructure.ExteriorWallFinishDesc));
         if (!String.IsNullOrEmpty(auxStructure.RoofCovering))
            attributes.Add(XVRS.ROOF_COVERINGCOLON + " " + Translate(auxStructure.RoofCoveringDesc));
         if (!String.IsNullOrEmpty(auxStructure.Size))
            attributes.Add(XVRS.SIZECOLON + " " + Translate(auxStructure.SizeDesc));
         if (!String.IsNullOrEmpty(auxStructure.Height))
            attributes.Add(XVRS.HEIGHTCOLON + " " + Translate(auxStructure.HeightDesc));
         if (!String.IsNullOrEmpty(auxStructure.Width))
            attributes.Add(XVRS.WIDTHCOLON + " " + Translate(auxStructure.WidthDesc));
         if (!String.IsNullOrEmpty(auxStructure.Enclosure))
            attributes.Add(XVRS.ENCLOSURECOLON + " " + Translate(auxStructure.EnclosureDesc));
         if (!String.IsNullOrEmpty(auxStructure.Illumination))
            attributes.Add(XVRS.ILLUMINATIONCOLON + " " + Translate(auxStructure.IlluminationDesc));
         if (!String.IsNullOrEmpty(auxStructure.Material))
            attributes.Add(XVRS.MATERIALCOLON + " " + Translate(auxStructure.MaterialDesc));
         if (!String.IsNullOrEmpty(auxStructure.NumberOfStalls))
            attributes.Add(XVRS.NUMBER_OF_STALLSCOLON + " " + Translate(auxStructure.NumberOfStallsDesc));
         if (!String.IsNullOrEmpty(auxStructure.PostType))
            attributes.Add(XVRS.POST_TYPECOLON + " " + Translate(auxStructure.PostTypeDesc));
         if (!String.IsNullOrEmpty(auxStructure.RoofType))
            attributes.Add(XVRS.ROOF_TYPECOLON + " " + Translate(auxStructure.RoofTypeDesc));

         if (auxStructure.Length != 0)
            attributes.Add(XVRS.LENGTHCOLON + " " + auxStructure.Length);
         if (auxStructure.SF != 0)
            attributes.Add(XVRS.SQUARE_FOOTAGECOLON + " " + auxStructure.SF);
         if (auxStructure.Watt != 0)
            attributes.Add(XVRS.WATTAGECOLON + " " + auxStructure.Watt);

         // Joins with ", " and no trailing separator. No attributes gives "".
         for (int i = 0; i < attributes.Count; i++) {
            val += attributes[i];
            if (i != (attributes.Count - 1))
               val += ", ";
         }

         return val;

      }


      /// <summary>
      /// Used for the Cost-to-Build Other Construction:
      /// "Total for All Other Construction".
      /// </summary>
      /// <returns></returns>
      private double GetAuxilaryStructuresTotal() {
         // Builds a fresh XVDoc from the estimate on every call. Callers that need several values
         // each pay for this build.
         XVDoc xvDoc = XVDoc.NewFromProjDoc((ProjectDoc)_estData);
         XVAuxiliaryStructuresDoc container = xvDoc.AuxiliaryStructures;

         XVAuxiliaryStructureDoc auxStructureDoc;
         double total = 0;
         // GetFirst/GetNext yields each auxiliary structure once. An empty container adds nothing.
         if (container.GetFirst(out auxStructureDoc)) {
            do {
               total += auxStructureDoc.Total;
            } while (container.GetNext(auxStructureDoc, out auxStructureDoc));
         }

         // User-defined features are added on top of the structure totals.
         total += GetUserDefinedFeaturesTotal(container.AddFeatures);

         return total;
      }

      /// <summary>
      /// Sums up the totals for additional "Miscellaneous" strucutres.
      /// </summary>
      /// <param name="addFeaturesDoc"></param>
      /// <returns></returns>
      private static double GetUserDefinedFeaturesTotal(XactDocContainer<XVAddFeatureDoc> addFeaturesDoc) {
         double val = 0;
         foreach (XVAddFeatureDoc addFeatureDoc in addFeaturesDoc) {
            // Each line adds Count × Amount. For example, 3 items at 150.00 add 450.00. Count 0 or
            // Amount 0 adds nothing.
            val += addFeatureDoc.Count * addFeatureDoc.Amount;
         }

         return val;
      }

      /// <summary>
      /// Evaluates to True if any secondary occupancy exist.
      /// </summary>
      /// <returns></returns>
      private bool SecondaryOccupanciesExist() {
         XVDoc xvDoc = XVDoc.NewFromProjDoc((ProjectDoc)_estData);
         XVSecondaryOccupanciesDoc container = xvDoc.SecondaryOccupancies;
         int count = container.GetCount();
         if (count > 0)
            return true;
         return false;
      }











      /// <summary>
      /// Used for the Cost-to-Build Primary Construction:
      /// "Avg Story Height" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryAvgStoryHeight() {
         return GetTopLevelIntValue(TAG_AVG_STORY_HEIGHT);
      }

      /// <summary>
      /// Used for the Cost-to-Build Primary Construction:
      /// "% Finished" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryBelowGradeUse() {
         return GetTopLevelIntValue(TAG_BELOW_GRADE_USE);
      }

      /// <summary>
      /// Used for the Cost-to-Build Primary Construction:
      /// "Subtotal" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimarySubtotal() {
         return GetTopLevelIntValue(TAG_SUBTOTAL);
      }

      #region Exterior Specs methods

      #region Seismic Zone methods

      /// <summary>
      /// Used for the "Seismic Zone".
      /// </summary>
      /// <returns></returns>
      private int GetSeismicZone() {
         return GetTopLevelIntValue(TAG_SEISMIC_ZONE);
      }

      #endregion Seismic Zone methods

      /// <summary>
      /// Evaluates to True if a garage or carport group exists
      /// at the root or among its direct children.
      /// </summary>
      /// <returns></returns>
      private bool GaragesExist() {
         // Looks only at the root and its direct children. Garages nested deeper are not seen
         // here, although GetNumGarages and GetGaragesNumCarAndStyles do find them.
         GroupingDoc grp = ((ProjectDoc)_estData).RootGroup;
         if (GroupingRoutines.IsGarageType(grp.Type))
            return true;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (GroupingRoutines.IsGarageType(childGrp.Type))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }
         return false;
      }

      /// <summary>
      /// Evaluates to True if a site-built addition exists at any level.
      /// </summary>
      /// <returns></returns>
      private static bool SiteBuiltAttachmentsExist(GroupingDoc grp) {
         // Unlike GaragesExist, this recurses through every level.
         if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grp.Type))
            return true;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (SiteBuiltAttachmentsExist(childGrp))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }
         return false;
      }

      /// <summary>
      /// Evaluates to True if a deck group exists
      /// at the root or among its direct children.
      /// </summary>
      /// <returns></returns>
      private bool DecksExist() {
         GroupingDoc grp = ((ProjectDoc)_estData).RootGroup;
         if (grp.Type == GroupingType.Deck)
            return true;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (childGrp.Type == GroupingType.Deck)
                  return true;
            } while (grp.GetNext(ref childGrp));
         }
         return false;
      }

      /// <summary>
      /// Evaluates to True if a porch group exists
      /// at the root or among its direct children.
      /// </summary>
      /// <returns></returns>
      private bool PorchesExist() {
         GroupingDoc grp = ((ProjectDoc)_estData).RootGroup;
         if (grp.Type == GroupingType.Porch)
            return true;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (childGrp.Type == GroupingType.Porch)
                  return true;
            } while (grp.GetNext(ref childGrp));
         }
         return false;
      }



      /// <summary>
      /// Evaluates to True if any of a set of several different
      /// group types exist at the root or among its direct children.
      /// </summary>
      /// <returns></returns>
      private bool OtherAttachedExist() {
         // The same five types are tested at the root and at each direct child. Keep both lists
         // the same.
         GroupingDoc grp = ((ProjectDoc)_estData).RootGroup;
         if (grp.Type == GroupingType.Attic ||
             grp.Type == GroupingType.Porte_Cochere ||
             grp.Type == GroupingType.Sunroom ||
             grp.Type == GroupingType.Basement_Walkout ||
             grp.Type == GroupingType.Winter_Garden)
            return true;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (childGrp.Type == GroupingType.Attic ||
                   childGrp.Type == GroupingType.Porte_Cochere ||
                   childGrp.Type == GroupingType.Sunroom ||
                   childGrp.Type == GroupingType.Basement_Walkout ||
                   childGrp.Type == GroupingType.Winter_Garden)
                  return true;
            } while (grp.GetNext(ref childGrp));
         }
         return false;
      }
      /// <summary>
      /// Evaluates to True if any building addition exist.
      /// </summary>
      /// <returns></returns>
      private bool AdditionsExist() {
         XVDoc xvDoc = XVDoc.NewFromProjDoc((ProjectDoc)_estData);
         XVAdditionsDoc container = xvDoc.Additions;
         if (container.Count > 0)
            return true;

         return false;
      }
      #endregion Exterior Specs methods

      #region Dwelling Foundation methods










      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Construction" label.
      /// </summary>
      /// <returns></returns>
      private string GetFoundationShape() {
         // A null group means the sections are read at the estimate level, not from any one room
         // or group.
         return GetSingleDescriptionFromSections((GroupingDoc)null, FOUNDATION_SHAPE_SECTION, true, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Slope" label.
      /// </summary>
      /// <returns></returns>
      private string GetFoundationSlope() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, FOUNDATION_SLOPE_SECTION, true, ValueType.Percent);
      }
      #endregion Dwelling Foundation methods

      #region Exterior Specs methods

      #region general Primary and Additions methods
     
      /// <summary>
      /// Evaluates to true since the Primary dimensions input
      /// are always defined by HeightToEaves/LengthAndWidth and
      /// if the "DimBy" field is "LW".
      /// </summary>
      /// <returns></returns>
      private bool GetPrimaryHeightToEavesApplies() {
         // Exact, case-sensitive match against "LW". Any other DimBy value, empty included, gives
         // false.
         if (GetTopLevelStringValue(DIM_BY) == "LW")
            return true;
         return false;
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Height to Eaves" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryHeight() {
         return GetTopLevelIntValue(HEIGHT);
      }

      #endregion general Primary and Additions methods

      #region Length And Width Agricultural methods

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Length" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryLength() {
         return GetTopLevelIntValue(LENGTH);
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Width" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryWidth() {
         return GetTopLevelIntValue(WIDTH);
      }

      #endregion Length And Width Agricultural methods

      #region Basic Lines Agricultural methods

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Diameter" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryDiameter() {
         return GetTopLevelIntValue(DIAMETER);
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Bushel Capacity" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryBushelCapacity() {
         return GetTopLevelIntValue(BUSHEL_CAPACITY);
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Loft" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryLoft() {
         return GetTopLevelIntValue(LOFT);
      }

      #endregion Basic Lines Agricultural methods

      /// <summary>
      /// Evaluates to True if an Auxiliary Structures exist.
      /// </summary>
      /// <returns></returns>
      private bool GetAuxiliaryStructuresExist() {
         XVDoc xvDoc = XVDoc.NewFromProjDoc((ProjectDoc)_estData);
         XVAuxiliaryStructuresDoc container = xvDoc.AuxiliaryStructures;
         bool exist = container.Count > 0;

         return exist;
      }

      /// <summary>
      /// Evaluates to true if cost breakdown items found.
      /// </summary>
      /// <returns></returns>
      private bool GetCostBreakdownsExist() {
         // The cost-breakdown lists are read only after LoadCostBreakdowns has run, and each Exist
         // check calls it first.
         LoadCostBreakdowns();
         return this._costBreakdownsDesc.Count > 0;
      }

      /// <summary>
      /// Evaluates to true if allelse cost breakdown items found.
      /// </summary>
      /// <returns></returns>
      private bool GetCostBreakdownsAllElseExist() {
         LoadCostBreakdowns();
         return this._costBreakdownsAllElseDesc.Count > 0;
      }

      /// <summary>
      /// Evaluates to true if additional cost breakdown items found.
      /// </summary>
      /// <returns></returns>
      private bool GetCostBreakdownsAddtlExist() {
         LoadCostBreakdowns();
         return this._costBreakdownsAddtlDesc.Count > 0;
      }

      /// <summary>
      /// Evaluates to true if STF cost breakdown items found.
      /// </summary>
      /// <returns></returns>
      private bool GetCostBreakdownsSTFExist() {
         LoadCostBreakdowns();
         return this._costBreakdownsSTFDesc.Count > 0;
      }

      /// <summary>
      /// Evaluates to true if FE cost breakdown items found.
      /// </summary>
      /// <returns></returns>
      private bool GetCostBreakdownsFEExist() {
         LoadCostBreakdowns();
         return this._costBreakdownsFEDesc.Count > 0;
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Ag Building Features" Label.
      /// </summary>
      /// <returns></returns>
      private bool GetPrimaryFeaturesExist() {
         // The features list must be loaded before its count is read.
         LoadAgriculturalOtherFeatures();
         return this._otherFeaturesList.Count > 0;
      }

      /// <summary>
      /// Used for the Exterior Specifications:
      /// "Number Of Walls" label.
      /// </summary>
      /// <returns></returns>
      private int GetPrimaryNumberOfWalls() {
         return GetTopLevelIntValue(NUMBER_OF_WALLS);
      }

      #endregion Exterior Specs methods

      #region Interior Specs methods

      #region Dwelling Foundation methods

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Types" label.
      /// </summary>
      /// <returns></returns>
      private string GetFoundationConstruction() {
         // Uses the literal section code "F", not a named constant like the other foundation
         // sections.
         return GetSingleDescriptionFromSections((GroupingDoc)null, "F", false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Materials'" label.
      /// </summary>
      /// <returns></returns>
      private string GetFoundationMaterials() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, FOUNDATION_MATERIALS_SECTION, false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Basement Finished" label.
      /// </summary>
      /// <returns></returns>
      private int GetFinishedBasementPercent() {
         return GetSingleIntValueFromSection(null, FOUNDATION_OPTIONS_SECTION, FOUNDATION_OPTION_FINISHED_BASEMENT);
      }

      /// <summary>
      /// Used for the Commercial Foundation
      /// "Basement Finished" label.
      /// </summary>
      /// <returns></returns>
      private int GetFinishedBasementPercentCommercial() {
         return GetTopLevelIntValue(PERCENT_BASE_FINISHED);
      }

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Basement Has Walkout" label.
      /// </summary>
      /// <returns></returns>
      private string GetBasementHasWalkout() {
         // Any positive stored value counts as Yes. Zero or negative counts as No.
         bool value = GetSingleIntValueFromSection(null, FOUNDATION_OPTIONS_SECTION, FOUNDATION_OPTION_WALK_OUT) > 0;
         return SysString.GetYesNoDisplay(value);
      }

      /// <summary>
      /// Used for the Dwelling Foundation
      /// "Ave Post Height" label.
      /// </summary>
      /// <returns></returns>
      private int GetAveragePostHeight() {
         int avePostHeightInInches = GetSingleIntValueFromSection(null, FOUNDATION_OPTIONS_SECTION, FOUNDATION_OPTION_AVERAGE_POST_HEIGHT);
         // Integer division cuts off, so inches below a full foot are lost. 30 in gives 2 ft, and
         // 11 in gives 0.
         int avePostHeightInFt = avePostHeightInInches / 12;   // converted from inches to ft
         return avePostHeightInFt;
      }

      #endregion Dwelling Foundation methods

      #region Dwelling Roof methods

      /// <summary>
      /// Used for the Dwelling Roof
      /// "Roof Types" label.
      /// </summary>
      /// <returns></returns>
      private string GetRoofType() {
         string value = GetSingleDescriptionFromSections((GroupingDoc)null, ROOF_TYPE_SECTION, true, ValueType.Percent);
         return value;
      }

      /// <summary>
      /// Used for the Dwelling Roof
      /// "Materials" label.
      /// </summary>
      /// <returns></returns>
      private string GetRoofMaterials() {
         // Uses the literal section code "RC" for roof coverings.
         return GetSingleDescriptionFromSections((GroupingDoc)null, "RC", false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Dwelling Roof
      /// "Dormers" label.
      /// </summary>
      /// <returns></returns>
      private int GetRoofNumDormers() {
         return GetSingleIntValueFromSection(null, ROOF_OPTIONS_SECTION, ROOF_OPTION_NUM_DORMERS);
      }

      #endregion Dwelling Roof methods

      #region Interior Wall Surfaces methods

      /// <summary>
      /// Used for the Interior Wall Surfaces
      /// "Ave. Wall Height" label.
      /// </summary>
      /// <returns></returns>
      private int GetAveWallHeight() {
         int ave = GetSingleIntValueFromSection(null, INTERIOR_OPTIONS_SECTION, INTERIOR_OPTION_AVE_WALL_HEIGHT);
         return ave;
      }

      /// <summary>
      /// Used for the Interior Wall Surfaces
      /// "Interior Wall Materials" label.
      /// </summary>
      /// <returns></returns>
      private string GetInteriorWallMaterials() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, INTERIOR_WALL_MATERIAL_SECTION, false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Interior Wall Surfaces
      /// "Interior Wall Finishes" label.
      /// </summary>
      /// <returns></returns>
      private string GetInteriorWallFinishes() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, INTERIOR_WALL_FINISHES_SECTION, false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Interior Wall Surfaces
      /// "Ceiling Finishes" label.
      /// </summary>
      /// <returns></returns>
      private string GetCeilingFinishes() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, CEILING_FINISHES_SECTION, false, ValueType.Percent);
      }

      /// <summary>
      /// Used for the Interior Wall Surfaces
      /// "Floor Coverings" label.
      /// </summary>
      /// <returns></returns>
      private string GetResidentialFloorCoverings() {
         return GetSingleDescriptionFromSections((GroupingDoc)null, FLOOR_COVERING_SECTION, false, ValueType.Percent);
      }

      #endregion Interior Wall Surfaces methods

      #region Utility Lines and Systems methods

      /// <summary>
      /// Used for the Utility Lines and Systems
      /// "Cooling Systems" label.
      /// </summary>
      /// <returns></returns>
      private string GetCoolingSystems() {
         string val = GetSingleDescriptionFromSections((GroupingDoc)null, COOLING_SYSTEMS_SECTION, false, ValueType.Number);

         // An empty result shows the NONE label instead of a blank field. The same rule applies in
         // the other list getters below.
         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Utility Lines and Systems
      /// "Heating Systems" label.
      /// </summary>
      /// <returns></returns>
      private string GetHeatingSystems() {
         string val = GetSingleDescriptionFromSections((GroupingDoc)null, HEATING_SYSTEMS_SECTION, false, ValueType.Number);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Utility Lines and Systems
      /// "Home Speciality Systems" label.
      /// </summary>
      /// <returns></returns>
      private string GetHomeSpecialitySystems() {
         string val = GetSingleDescriptionFromSections((GroupingDoc)null, HOME_SPECIALITY_SYSTEMS_SECTION, false, ValueType.Number);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Utility Lines and Systems
      /// "Fireplaces" label.
      /// </summary>
      /// <returns></returns>
      private string GetFileplaces() {
         string val = GetSingleDescriptionFromSections((GroupingDoc)null, FIRE_PLACE_SECTION, false, ValueType.Number);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      #endregion Utility Lines and Systems methods

      #region Interior Design methods

      /// <summary>
      /// Used for the Interior Design
      /// "Kitchen Count and Sizes" label.
      /// </summary>
      /// <returns></returns>
      private string GetKitchenCountAndSizes() {
         string val = GetRoomCountAndSizes(GroupingType.Kitchen);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Interior Design
      /// "Bedroom Count and Sizes" label.
      /// </summary>
      /// <returns></returns>
      private string GetBedroomCountAndSizes() {
         string val = GetRoomCountAndSizes(GroupingType.Bed);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Interior Design
      /// "Detached Structures" label.
      /// </summary>
      /// <returns></returns>
      private string GetDetachedStructures() {
         string val = GetSingleDescriptionFromSections((GroupingDoc)null, DETACHED_STRUCTURES_SECTION, false, ValueType.Number);

         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }
      #endregion Interior Design methods

      #region Garages methods

      /// <summary>
      /// Used for the Garages
      /// "Number of Gargages and Style" label.
      /// </summary>
      /// <returns></returns>
      private string GetGaragesNumCarAndStyles() {
         var rootGroup = ((ProjectDoc)_estData).RootGroup;
         string val = GetGaragesNumCarAndStyle(rootGroup);
         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Used for the Garages
      /// "Garage Size" label.
      /// </summary>
      /// <returns></returns>
      private string GetGarageSize(GroupingDoc grp) {
         return GetRoomStringValue(grp, ROOM_SIZE);
      }

      /// <summary>
      /// Used for the Garages
      /// "Garage Living Space Above?" label.
      /// </summary>
      /// <returns></returns>
      private static int GetGarageLivingSpaceAbove(GroupingDoc grp) {
         int value = GetRoomIntValue(grp, LIVING_SPACE_ABOVE);
         return value;
      }

      /// <summary>
      /// Used for Garages.
      /// Provides Garage Styles readable values from database oriented tokens.
      /// </summary>
      /// <returns></returns>
      private string GetGarageSubType(GroupingDoc grp) {
         // Carports have no garage subtype token, so a fixed label is used in place of the lookup.
         if (grp.Type == GroupingType.Carport)
            return XVRS.CARPORT;

         string grgStyleToken = GetRoomStringValue(grp, GARAGE_SUBTYPE);
         return GetReadableGarageSubType(grgStyleToken);
      }

      /// <summary>
      /// Recursively searches the estimate for garages
      /// and returns a string that shows the size and 
      /// style for all garages found.
      /// </summary>
      /// <param name="grp">Recursive incremented estimate groups</param>
      /// <returns></returns>
      private string GetGaragesNumCarAndStyle(GroupingDoc grp) {
         // Builds a comma-joined list in pre-order. This group's entry comes first, then the
         // entries from each child subtree. Example: "2 CAR ATTACHED, 1 CAR CARPORT", with the
         // literal words coming from the XVRS resources.
         string s = "";

         if (GroupingRoutines.IsGarageType(grp.Type)) {
            string sz = GetGarageSize(grp);
            s = s + sz + " " + XVRS.CAR + " " + GetGarageSubType(grp);
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               string s2 = GetGaragesNumCarAndStyle(childGrp);
               // The separator is added only when both sides have text, so subtrees with no
               // garages add no stray ", ".
               if (s.Length > 0 && s2.Length > 0)
                  s += ", ";
               s += s2;
            } while (grp.GetNext(ref childGrp));
         }

         return s;
      }

      /// <summary>
      /// Provides Garage Styles readable values from database oriented tokens.
      /// </summary>
      /// <param name="subType"></param>
      /// <returns></returns>
      private static String GetReadableGarageSubType(string subType) {
         // Any token other than the two known ones gives an empty string. The style part of the
         // garage text is then blank, leaving a trailing space.
         switch (subType) {
            case GARAGE_SUBTYPE_ATT_TOKEN:
               return XVRS.ATTACHED;
            case GARAGE_SUBTYPE_DU_TOKEN:
               return XVRS.BASEMENT;
         }

         return String.Empty;
      }

      /// <summary>
      /// Used for the Garages
      /// "Number of Garages" label.
      /// </summary>
      /// <returns></returns>
      private int GetNumGarages() {
         var rootGroup = ((ProjectDoc)_estData).RootGroup;
         return GetNumGarages(rootGroup);
      }

      /// <summary>
      /// Recursive method for calculating the number of garages
      /// in the estimate. The recursion is prerequisite to evaluating
      /// a hierarchial object like an estimate.
      /// </summary>
      /// <param name="grp">Recursive incremented estimate group</param>
      /// <returns></returns>
      private static int GetNumGarages(GroupingDoc grp) {
         // Counts only Garage and Carport, at any depth. The other garage walks use
         // GroupingRoutines.IsGarageType, so the two may not count the same set.
         int val = 0;
         if (grp.Type == GroupingType.Garage || grp.Type == GroupingType.Carport)
            val++;

         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               val += GetNumGarages(childGrp);
            } while (grp.GetNext(ref childGrp));
         }

         return val;
      }

      #endregion Garages methods

      #region Decks and Porches methods

      /// <summary>
      /// Used for the Deck,
      /// "All decks" label.
      /// </summary>
      /// <returns></returns>
      private string GetDecks() {
         var rootGroup = ((ProjectDoc)_estData).RootGroup;
         string val = GetDecks(rootGroup);
         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Recursively lists the size and flooring of all decks.
      /// </summary>
      /// <returns></returns>
      private string GetDecks(GroupingDoc grp) {
         // Same pre-order, comma-joined scheme as GetGaragesNumCarAndStyle. Each deck gives "<sq
         // ft> <sq. ft. label> <flooring>", for example "240 sq. ft. Wood".
         string s = "";
         int squareFeet;
         string materials;

         if (grp.Type == GroupingType.Deck) {
            squareFeet = GetRoomIntValue(grp, TOTAL_SF);
            materials = GetSingleDescriptionFromSections(grp, DECK_FLOORING_SECTION, true, ValueType.Number);

            s = s + squareFeet + " " + XVRS._SQDOT_FTDOT_ + " " + materials;
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               string s2 = GetDecks(childGrp);
               if (s.Length > 0 && s2.Length > 0)
                  s += ", ";
               s += s2;
            } while (grp.GetNext(ref childGrp));
         }

         return s;
      }

      /// <summary>
      /// Used for Patios,
      /// "All patios" label.
      /// </summary>
      /// <returns></returns>
      private string GetPatios() {
         var rootGroup = ((ProjectDoc)_estData).RootGroup;
         string val = GetPatios(rootGroup);
         if (val.Length == 0)
            val = XVRS.NONE;

         return val;
      }

      /// <summary>
      /// Provided as a utility for certain subdata in the XValue report.
      /// </summary>
      /// <param name="grp"></param>
      /// <returns></returns>
      private string GetPatios(GroupingDoc grp) {
         // Lists Porch groups, not a separate patio type, with their flooring taken from the patio
         // flooring section. Same joining rule as GetDecks.
         string s = "";
         int squareFeet;
         string materials;

         if (grp.Type == GroupingType.Porch) {
            squareFeet = GetRoomIntValue(grp, TOTAL_SF);
            materials = GetSingleDescriptionFromSections(grp, PATIO_FLOORING_SECTION, true, ValueType.Number);

            s = s + squareFeet + " " + XVRS._SQDOT_FTDOT_ + " " + materials;
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               string s2 = GetPatios(childGrp);
               if (s.Length > 0 && s2.Length > 0)
                  s += ", ";
               s += s2;
            } while (grp.GetNext(ref childGrp));
         }

         return s;
      }

      #endregion Decks and Porches methods

      #region User Defined Features methods

      /// <summary>
      /// Used for the user defined features eg.
      /// "Additional Features 1"
      /// </summary>
      /// <param name="xvAdds"></param>
      /// <returns></returns>
      private string GetUserDefFeaturesList(XactDocContainer<XVAddFeatureDoc> xvAdds) {
         XVAddFeatureDoc addDoc;
         string val = "";

         if (xvAdds.GetFirst(out addDoc)) {
            do {
               if (val.Length > 0)
                  val += ", ";
               // Each feature reads as "<count> <feature> (<amount as currency> <each label>".
               // Items are comma-separated. An empty container gives "".
               val += addDoc.Count + " " + Translate(addDoc.Feature) + " (" + addDoc.Amount.ToString("C") + " " + XVRS._EACH;
            } while (xvAdds.GetNext(ref addDoc));
         }

         return val;
      }

      #endregion User Defined Features methods

      #region Group recurse methods

      /// <summary>
      /// Starts the walk with getNextOneFound true, so the incoming grpID is ignored and the first
      /// garage in pre-order is returned.
      /// </summary>
      private bool GetFirstGarageID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetGarageID(rootGroup, ref grpID, ref getNextOneFound);
      }

      /// <summary>
      /// grpID must hold the ID of the garage returned by the previous call. Each call walks again
      /// from the root, so stepping through n garages costs O(n) walks.
      /// </summary>
      private bool GetNextGarageID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetGarageID(rootGroup, ref grpID, ref getNextOneFound);
      }

      /// <summary>
      /// Depth-first, pre-order walk over garage and carport groups. With getNextOneFound true on
      /// entry, the first garage reached is returned. With it false, the walk skips garages until
      /// the one whose ID equals grpID, then returns the next garage after it. getNextOneFound is
      /// shared by ref so that the "seen it" state carries across sibling subtrees.
      /// </summary>
      private static bool GetGarageID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound) {
         if (GroupingRoutines.IsGarageType(grp.Type)) {
            // This check comes before the ID match, so a garage is returned only if it follows the
            // previous one. If the two were swapped, a garage whose ID equals grpID would be
            // returned again.
            if (getNextOneFound) {
               grpID = grp.ID;
               return true;
            }
            if (grp.ID == grpID) {
               getNextOneFound = true;
            }
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               // Stop at the first subtree that returns a match. grpID has already been
               // overwritten with the found ID, so going on would replace it.
               if (true == GetGarageID(childGrp, ref grpID, ref getNextOneFound))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }

         // False means no garage follows grpID, or there is none at all. In that case grpID keeps
         // its input value. If grpID matches no garage, "next" never triggers and the result is
         // false.
         return false;
      }

      private bool GetFirstAttachedRoomID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetAttachedRoomID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetNextAttachedRoomID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetAttachedRoomID(rootGroup, ref grpID, ref getNextOneFound);
      }

      /// <summary>
      /// Same first/next walk as GetGarageID, but the filter is GroupingRoutines.IsAttachedType.
      /// </summary>
      private static bool GetAttachedRoomID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound) {
         if (GroupingRoutines.IsAttachedType(grp.Type)) {
            if (getNextOneFound) {
               grpID = grp.ID;
               return true;
            }
            if (grp.ID == grpID) {
               getNextOneFound = true;
            }
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (true == GetAttachedRoomID(childGrp, ref grpID, ref getNextOneFound))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }

         return false;
      }

      private bool GetFirstAttachedDeckID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetAttachedDeckID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetNextAttachedDeckID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetAttachedDeckID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetFirstSiteBuiltAttachmentID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetSiteBuiltAttachmentID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetNextSiteBuiltAttachmentID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetSiteBuiltAttachmentID(rootGroup, ref grpID, ref getNextOneFound);
      }

      /// <summary>
      /// Same first/next walk as GetGarageID, but the filter is site-built additions to a
      /// manufactured home, at any depth.
      /// </summary>
      private static bool GetSiteBuiltAttachmentID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound) {
         if (GroupingRoutines.IsManufacturedHomeSiteBuiltAdditionGrpType(grp.Type)) {
            if (getNextOneFound) {
               grpID = grp.ID;
               return true;
            }
            if (grp.ID == grpID) {
               getNextOneFound = true;
            }
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (true == GetSiteBuiltAttachmentID(childGrp, ref grpID, ref getNextOneFound))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }

         return false;
      }

      /// <summary>
      /// Same first/next walk as GetGarageID, but the filter is Deck groups at any depth.
      /// DecksExist looks only at the root and its direct children.
      /// </summary>
      private static bool GetAttachedDeckID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound) {
         if (grp.Type == GroupingType.Deck) {
            if (getNextOneFound) {
               grpID = grp.ID;
               return true;
            }
            if (grp.ID == grpID) {
               getNextOneFound = true;
            }
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (true == GetAttachedDeckID(childGrp, ref grpID, ref getNextOneFound))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }

         return false;
      }

      private bool GetFirstAttachedPorchID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetAttachedPorchID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetNextAttachedPorchID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetAttachedPorchID(rootGroup, ref grpID, ref getNextOneFound);
      }

      /// <summary>
      /// Same first/next walk as GetGarageID, but the filter is Porch groups at any depth.
      /// PorchesExist looks only at the root and its direct children.
      /// </summary>
      private static bool GetAttachedPorchID(GroupingDoc grp, ref int grpID, ref bool getNextOneFound) {
         if (grp.Type == GroupingType.Porch) {
            if (getNextOneFound) {
               grpID = grp.ID;
               return true;
            }
            if (grp.ID == grpID) {
               getNextOneFound = true;
            }
         }

         // increment through children
         GroupingDoc childGrp;
         if (grp.GetFirst(out childGrp)) {
            do {
               if (true == GetAttachedPorchID(childGrp, ref grpID, ref getNextOneFound))
                  return true;
            } while (grp.GetNext(ref childGrp));
         }

         return false;
      }

      private bool GetFirstAttachedOtherID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = true;
         return GetAttachedOtherID(rootGroup, ref grpID, ref getNextOneFound);
      }

      private bool GetNextAttachedOtherID(ref int grpID) {
         GroupingDoc rootGroup = ((ProjectDoc)_estData).RootGroup;
         bool getNextOneFound = false;
         return GetAttachedOtherID(rootGroup, ref grpID, ref getNextOneFound);
      }

      #endregion Group recurse methods
      #endregion Interior Specs methods
      #endregion Work Methods

   }
}
