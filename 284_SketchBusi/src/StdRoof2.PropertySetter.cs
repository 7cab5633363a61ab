/*
 * Handles property edits and property illustrations for StdRoof2. SetProperty sends an edited
 * Property through a chain of handlers. Properties that are not roof properties go to the base
 * class first, then shared non-dimension and common setters, then the roof-type change, then the
 * zero eave-height helper, and last a handler picked by the current RoofType. Only edits that
 * reach the end of that chain and succeed raise the structure, image, save and lock update flags,
 * lock the property and mark the roof dirty. GetImageResID maps a roof type and property to an
 * illustration resource name and an optional title. For slope properties it picks a degree or a
 * slope picture from GetIsMetric.
 */
using Sketch.Data.Res;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Utils;


namespace  Sketch.Busi
{

    public partial class StdRoof2 : Roof2
    {

        /// <summary>
        /// Returns the illustration name for a property of the given roof type, and through title a
        /// caption for height properties. Each listed roof type has its own inner switch, and most
        /// of them end in a general picture for that type. The result is null only when the roof
        /// type has no case here, or for an N_Sided property other than its two listed ones.
        /// </summary>
        private string GetImageResID(RoofType roofType, PropID id, out string title)
        {
            // Title is cleared first and set only by the height cases, so every other property,
            // and every null result, comes back with a null title.
            title = null;
            // The outer switch reads the roofType argument, not the roof's own RoofType, so a
            // caller can ask for the pictures of a type the roof does not have yet.
            switch(roofType)
            {
                case RoofType.Standing:
                {
                    switch (id)
                    {
                        // On a Standing roof only the two eave heights and the ridge height get a
                        // title, and all three use the same measured-from-level text.
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gabl_eave_a.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gabl_eave_b.jpg";
                        case PropID.RidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gabl_rdght.jpg";
                        case PropID.RidgeLeft:
                            return "illus.gabl_rdgdist-l.jpg";
                        case PropID.RidgeRight:
                            return "illus.gabl_rdgdist-r.jpg";
                        case PropID.RoofSpan:
                            return "illus.gabl_span3.jpg";
                        case PropID.EaveOverhang:
                            // Overhang entries end in .png while most others end in .jpg, and the
                            // name is returned whole, extension included.
                            return "illus.gabl_eave_o.png";
                        case PropID.RakeOverhang:
                            return "illus.gabl_rake_o.png";
                        case PropID.RafterLeft:
                            return "illus.gable_rafter_l.jpg";
                        case PropID.RafterRight:
                            return "illus.gable_rafter_r.jpg";
                        // Slope properties depend on the unit mode. When GetIsMetric is true the
                        // degree picture is returned, otherwise the slope picture. For example,
                        // Slope on a metric Standing roof gives "illus.gabl_degree_a.jpg".
                        case PropID.Slope:
                        {
                            if (GetIsMetric())
                                return "illus.gabl_degree_a.jpg";
                            else
                                return "illus.gabl_slope_a.jpg";
                        }
                        // SlopeLeft returns the same pictures as Slope, both on the a side, while
                        // SlopeRight uses the b pictures.
                        case PropID.SlopeLeft:
                        {
                            if (GetIsMetric())
                                return "illus.gabl_degree_a.jpg";
                            else
                                return "illus.gabl_slope_a.jpg";
                        }
                        case PropID.SlopeRight:
                        {
                            if (GetIsMetric())
                                return "illus.gabl_degree_b.jpg";
                            else
                                return "illus.gabl_slope_b.jpg";
                        }
                        // Any other property on a Standing roof falls back to the general gable
                        // picture, so this roof type never yields null.
                        default:
                            return "illus.gable2.jpg";
                    }
                }
                // Shed has one slope property, SlopeSingle. A Slope, SlopeLeft or SlopeRight id is
                // not matched here and gets the general shed picture.
                case RoofType.Shed:     // Shed or flat
                    switch (id)
                    {
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.shed_eave_l.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.shed_eave_r.jpg";
                        case PropID.EaveOverhang:
                            return "illus.shed_eave_o.jpg";
                        case PropID.RakeOverhang:
                            return "illus.shed_rake_o.png";
                        case PropID.RafterLength:
                            return "illus.shed_rafter.jpg";
                        // The same metric rule applies: degrees when GetIsMetric is true, slope
                        // otherwise.
                        case PropID.SlopeSingle:
                        {
                            if (GetIsMetric())
                                return "illus.shed_degree.jpg";
                            else
                                return "illus.shed_slo.jpg";
                        }
                        case PropID.RoofSpan:
                            return "illus.shed_span.jpg";
                        default:
                            return "illus.shed.jpg";
                    }
                // A gambrel is described by a single eave height and by upper and lower ridge
                // heights and slopes. The left/right eave ids fall to the general gambrel picture
                // with no title.
                case RoofType.Gambrel:
                {
                    switch (id)
                    {
                        case PropID.EaveHeightSingle:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gamb_eave.jpg";
                        case PropID.EaveOverhang:
                            return "illus.gamb_eave_o.jpg";
                        case PropID.RakeOverhang:
                            return "illus.gamb_rake_o.png";
                        // Both gambrel ridge heights carry the measured-from-level title, like the
                        // eave height.
                        case PropID.UpperRidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gamb_upht.jpg";
                        case PropID.LowerRidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gamb_lowht.jpg";
                        case PropID.LowerRidgeDistance:
                            return "illus.gamb_lowdist.jpg";
                        case PropID.RafterLengthUpper:
                            return "illus.gamb_uplen.jpg";
                        case PropID.RafterLengthLower:
                            return "illus.gamb_lowlen.jpg";
                        case PropID.SlopeUpper:
                        {
                            if (GetIsMetric())
                                return "illus.gamb_degree_up.jpg";
                            else
                                return "illus.gamb_slopup.jpg";
                        }
                        case PropID.SlopeLower:
                        {
                            if (GetIsMetric())
                                return "illus.gamb_degree_dn.jpg";
                            else
                                return "illus.gamb_slopdn.jpg";
                        }
                        case PropID.RoofSpan:
                            return "illus.gambrel_span.jpg";
                        default:
                            return "illus.gambrel.jpg";
                    }
                }
                // Full hip has four eave heights, A, B, HipC and HipD, each titled. RakeOverhang
                // has no case here, so it ends in the default picture, which is the same one
                // HipEnds returns.
                case RoofType.Hip:      // full hip
                {
                    switch (id)
                    {
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.hip_eave-a.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.hip_eave-b.jpg";
                        case PropID.EaveHeightHipC:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.hip_eave-c.jpg";
                        case PropID.EaveHeightHipD:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.hip_eave-d.jpg";
                        case PropID.RidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.hip_ridge_height.jpg";
                        case PropID.RidgeLeft:
                            return "illus.hip_span_ridgdist_l.jpg";
                        case PropID.RidgeRight:
                            return "illus.hip_span_ridgdist_r.jpg";
                        case PropID.RoofSpan:
                            return "illus.hip_span.jpg";
                        case PropID.Slope:
                        {
                            if (GetIsMetric())
                                return "illus.hip_degree_a.jpg";
                            else
                                return "illus.hipend_slop_a.jpg";
                        }
                        case PropID.SlopeRight:
                        {
                            if (GetIsMetric())
                                return "illus.hip_degree_b.jpg";
                            else
                                return "illus.hipend_slop_b.jpg";
                        }
                        case PropID.SlopeLeft:
                        {
                            if (GetIsMetric())
                                return "illus.hip_degree_a.jpg";
                            else
                                return "illus.hipend_slop_a.jpg";
                        }
                        // The hip-end slopes C and D follow the same degree-or-slope rule as the
                        // main slopes.
                        case PropID.HipEndSlopeC:
                        {
                            if (GetIsMetric())
                                return "illus.hip_degree_c.jpg";
                            else
                                return "illus.hipend_slop_c.jpg";
                        }
                        case PropID.HipEndSlopeD:
                        {
                            if (GetIsMetric())
                                return "illus.hip_degree_d.jpg";
                            else
                                return "illus.hipend_slop_d.jpg";
                        }
                        case PropID.EaveOverhang:
                            return "illus.hip_eave_o.png";
                        case PropID.RafterLeft:
                            return "illus.hipend_rafter-a2.jpg";

                        case PropID.RafterRight:
                            return "illus.hipend_rafter-b3.jpg";
                        case PropID.HipEnds:
                            return "illus.hipend.jpg";
                        case PropID.RidgeLength:
                            return "illus.hip_ridgelen.jpg";
                        default:
                            return "illus.hipend.jpg";
                    }
                }
                // PartialHip mirrors the hip cases and adds HipWidth and RakeOverhang.
                case RoofType.PartialHip:   // part hip
                    switch (id)
                    {
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.phip_eave_a.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.phip_eave_b.jpg";
                        case PropID.EaveHeightHipC:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.phip_eave_c.jpg";
                        case PropID.EaveHeightHipD:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.phip_eave_d.jpg";
                        case PropID.RidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.phip_ridge.jpg";
                        case PropID.RidgeLeft:
                            return "illus.phip_ridgdist_l.jpg";
                        case PropID.RidgeRight:
                            return "illus.phip_ridgdist_r.jpg";
                        // HipWidth has a case only for PartialHip. For any other type it ends in
                        // that type's default picture.
                        case PropID.HipWidth:
                            return "illus.phip_width.jpg";
                        case PropID.Slope:
                        {
                            if (GetIsMetric())
                                return "illus.phip_degree_a.jpg";
                            else
                                return "illus.phip_slo_a.jpg";
                        }
                        case PropID.SlopeLeft:
                        {
                            if (GetIsMetric())
                                return "illus.phip_degree_a.jpg";
                            else
                                return "illus.phip_slo_a.jpg";
                        }
                        case PropID.SlopeRight:
                        {
                            if (GetIsMetric())
                                return "illus.phip_degree_b.jpg";
                            else
                                return "illus.phip_slo_b.jpg";
                        }
                        case PropID.HipEndSlopeC:
                        {
                            if (GetIsMetric())
                                return "illus.phip_degree_c.jpg";
                            else
                                return "illus.phipend_slo_c.jpg";
                        }
                        case PropID.HipEndSlopeD:
                        {
                            if (GetIsMetric())
                                return "illus.phip_degree_d.jpg";
                            else
                                return "illus.phipend_slo_d.jpg";
                        }
                        case PropID.EaveOverhang:
                            return "illus.phip_eave2.png";
                        case PropID.RakeOverhang:
                            return "illus.phip_rake_o.png";
                        case PropID.RafterLeft:
                            return "illus.phip_rafter_a.jpg";
                        case PropID.RafterRight:
                            return "illus.phip_rafter_b.jpg";
                        case PropID.RoofSpan:
                            return "illus.phip_span.png";
                        case PropID.HipEnds:
                            return "illus.phip_ends.jpg";
                        case PropID.RidgeLength:
                            return "illus.phip_ridgelen.jpg";
                        default:
                            return "illus.phip.jpg";
                    }
                // In DutchGable, HipEnds, RakeOverhang and the default all return the same general
                // picture.
                case RoofType.DutchGable:
                    switch (id)
                    {
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.dhip_eaveheight_a.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.dhip_eaveheight_b.jpg";
                        case PropID.EaveHeightHipC:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.dhip_eaveheight_c.jpg";
                        case PropID.EaveHeightHipD:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.dhip_eaveheight_d.jpg";
                        case PropID.HipEnds:
                            return "illus.dhip.jpg";
                        case PropID.RidgeHeight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.dhip_ridge.jpg";
                        case PropID.RidgeLeft:
                            return "illus.dhip_ridgdist_l.jpg";
                        case PropID.RidgeRight:
                            return "illus.dhip_ridgdist_r.png";
                        case PropID.Slope:
                        {
                            if (GetIsMetric())
                                return "illus.dhip_degree_a.jpg";
                            else
                                return "illus.dhip_slo_a.jpg";
                        }
                        case PropID.SlopeLeft:
                        {
                            if (GetIsMetric())
                                return "illus.dhip_degree_a.jpg";
                            else
                                return "illus.dhip_slo_a.jpg";
                        }
                        case PropID.SlopeRight:
                        {
                            if (GetIsMetric())
                                return "illus.dhip_degree_b.jpg";
                            else
                                return "illus.dhip_slo_b.jpg";
                        }
                        case PropID.HipEndSlopeC:
                        {
                            if (GetIsMetric())
                                return "illus.dhip_degree_c.jpg";
                            else
                                return "illus.dhip_slo_c.jpg";
                        }
                        case PropID.HipEndSlopeD:
                        {
                            if (GetIsMetric())
                                return "illus.dhip_degree_d.jpg";
                            else
                                return "illus.dhip_slo_d.jpg";
                        }
                        case PropID.EaveOverhang:
                            return "illus.dhip_eave_o.png";
                        case PropID.RakeOverhang:
                            return "illus.dhip.jpg";
                        // DutchGableHeight is a height but sets no title, unlike the eave and
                        // ridge heights.
                        case PropID.DutchGableHeight:
                            return "illus.dhip_gableheight.jpg";
                        case PropID.RoofSpan:
                            return "illus.dhip_span.jpg";
                        case PropID.RafterLeft:
                            return "illus.dhip_rafter_l.jpg";
                        case PropID.RafterRight:
                            return "illus.dhip_rafter_r.jpg";
                        case PropID.RidgeLength:
                            return "illus.dhip_ridgelen.jpg";
                        default:
                            return "illus.dhip.jpg";
                    }
                // Barrel lists a single eave height, the two overhangs and BarrelHeight.
                // BarrelHeight gets no title, and everything else gets the general barrel picture.
                case RoofType.Barrel:
                    switch (id)
                    {
                        case PropID.EaveHeightSingle:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.barrel_eave_ht.jpg";
                        case PropID.EaveOverhang:
                            return "illus.barrel_eave_o.jpg";
                        case PropID.RakeOverhang:
                            return "illus.barrel_rake_o.png";
                        case PropID.BarrelHeight:
                            return "illus.barrel_ht.jpg";
                        default:
                            return "illus.barrel.jpg";
                    }
                // For Turret, PeakHeights and the single eave height are the titled entries, and
                // EdgeLength returns the same picture as the default.
                case RoofType.Turret:
                    switch (id)
                    {
                        case PropID.PeakHeights:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.turret_peakheight.jpg";
                        // Turret also uses SlopeSingle and switches on GetIsMetric like the other
                        // slopes.
                        case PropID.SlopeSingle:
                        {
                            if (GetIsMetric())
                                return "illus.turret_degree.jpg";
                            else
                                return "illus.turret_slope.jpg";
                        }
                        case PropID.EaveOverhang:
                            return "illus.turret_eave_o.jpg";
                        case PropID.EaveHeightSingle:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.turret_eaveheight.jpg";
                        case PropID.Radius:
                            return "illus.turret_radius.jpg";
                        case PropID.HipLength:
                            return "illus.turret_hiplength.jpg";
                        case PropID.RafterLength:
                            return "illus.turret_rafterlength.jpg";
                        case PropID.SegmCount:
                            return "illus.turret_sides.jpg";
                        case PropID.EdgeLength:
                            return "illus.turret.jpg";
                        default:
                            return "illus.turret.jpg";
                    }
                // HalfHip has no SlopeLeft or SlopeRight case, so those ids fall to the general
                // half-hip picture. Slope and the two hip-end slopes follow the metric rule.
                case RoofType.HalfHip:
                    switch (id)
                    {
                        case PropID.EaveHeightLeft:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.half_hip_ridgeheight.jpg";
                        case PropID.EaveHeightRight:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.half_hip_eaveheight_a.jpg";
                        case PropID.EaveHeightHipC:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.half_hip_eaveheight_c.jpg";
                        case PropID.EaveHeightHipD:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.half_hip_eaveheight_d.jpg";
                        case PropID.HipEnds:
                            return "illus.half_hip.jpg";
                        case PropID.Slope:
                        {
                            if (GetIsMetric())
                                return "illus.half_hip_degree_a.jpg";
                            else
                                return "illus.half_hip_slope_a.jpg";
                        }
                        case PropID.HipEndSlopeC:
                        {
                            if (GetIsMetric())
                                return "illus.half_hip_degree_c.jpg";
                            else
                                return "illus.half_hip_slope_c.jpg";
                        }
                        case PropID.HipEndSlopeD:
                        {
                            if (GetIsMetric())
                                return "illus.half_hip_degree_d.jpg";
                            else
                                return "illus.half_hip_slope_d.jpg";
                        }
                        case PropID.EaveOverhang:
                            return "illus.half_hip_eave_o.png";
                        case PropID.RafterLength:
                            return "illus.half_hip_rafter.jpg";
                        case PropID.RidgeLength:
                            return "illus.half_hip_ridgelen.jpg";
                        case PropID.RoofSpan:
                            return "illus.half_hip_span.jpg";
                        default:
                            return "illus.half_hip.jpg";
                    }
                // N_Sided matches only EaveHeightAll and Slope. It returns gable pictures for
                // them, and Slope ignores GetIsMetric. Any other id breaks out of the switch.
                case RoofType.N_Sided:
                    switch (id)
                    {
                        case PropID.EaveHeightAll:
                            title = RS.ROOF_PROP_MEASURED_FROM_LEVEL;
                            return "illus.gabl_eave_a.jpg";
                        case PropID.Slope:
                            return "illus.gabl_slope_a.jpg";
                    }
                    break;
            }
            // Reached for N_Sided properties other than those two and for roof types with no case
            // above, such as Gable or SketchUpImport.
            return null;
        }

        /// <summary>
        /// A zero eave height carries no sign, so when an eave height that is already zero is
        /// set to zero again only its above/below choice is kept, as the side's preset that
        /// GetProperty shows back. True when the property was handled that way.
        /// </summary>
        private bool HandleEaveAboveBelowFor0(Property prop)
        {
            // The pattern tests must all pass: the value is a MeasureWithOpt, its Value is exactly
            // 0.0, and its OptValue is a boxed bool. For example, 0.0 with OptValue true
            // qualifies, while 0.0 with a null OptValue or 0.5 with any option returns false and
            // lets SetProperty continue to the roof-type handlers.
            if (!(prop.Value is MeasureWithOpt measure) || measure.Value != 0.0 || !(measure.OptValue is bool above))
                return false;
            // Sides are the eave sides the property covers: one side for the left, right and
            // hip-end ids, all four for EaveHeightAll.
            Side[] sides;
            switch (prop.ID)
            {
                case PropID.EaveHeightLeft: sides = new[] { Side.A }; break;
                case PropID.EaveHeightRight: sides = new[] { Side.B }; break;
                case PropID.EaveHeightHipC: sides = new[] { Side.HipC }; break;
                case PropID.EaveHeightHipD: sides = new[] { Side.HipD }; break;
                case PropID.EaveHeightAll: sides = new[] { Side.A, Side.B, Side.HipC, Side.HipD }; break;
                // Any other property id is not an eave height, so it is left to the normal
                // handlers.
                default: return false;
            }
            // Every side is checked before any preset changes. For EaveHeightAll, a single
            // non-zero side among A, B, HipC and HipD leaves all four presets untouched and hands
            // the edit to the roof-type handler.
            foreach (Side side in sides)
            {
                if (GetEaveHeight(side) != 0.0)
                    return false;
            }
            // Only runs once every listed side already reads 0.0, so the same above/below choice
            // is stored for each of them.
            foreach (Side side in sides)
                SetEavesAboveBelowFor0(side, above);
            return true;
        }

        /// <summary>
        /// Applies one edited property to the roof and returns the result of the handler that took
        /// it. updateFlags gathers the update kinds the caller must perform, and dependentProps is
        /// passed to the handlers that accept it.
        /// </summary>
        public override Sketch.Sys.Result SetProperty(Property prop, ref UpdateType updateFlags,
                                                  Properties dependentProps)
    {
      Sketch.Sys.Result result;
      PropID id = prop.ID;
      // A property the roof does not recognise is given to the base class unchanged, with no roof
      // handling and no flags added here.
      if (!IsValidRoofProperty(id))
        return base.SetProperty(prop, ref updateFlags, dependentProps);

      // Short-circuit order: SetCommonProperties runs only when SetNonDimensionProperties did not
      // take the property. Either way result has been assigned through out from here on. Taking
      // this early return skips the success block at the end, so no Structure/Image/Save/Locks
      // flags, no locking and no Dirty come from this method.
      if (
        (SetNonDimensionProperties(prop, ref updateFlags, out result)) ||
        (SetCommonProperties(prop, ref updateFlags, out result))
    )
      {
        if (dependentProps != null)
        {
          int c = dependentProps.Count;
        }
        return result;
      }

      // A roof type change goes through SetRoofType, and Visibility is added whatever SetRoofType
      // returns.
      if (id == PropID.RoofType)
      {
        // The cast unboxes prop.Value, so the value must be a boxed RoofType or an
        // InvalidCastException is thrown.
        Sketch.CoreEnumerations.RoofType roofType = (Sketch.CoreEnumerations.RoofType) prop.Value;
        result = SetRoofType(roofType, false, true);
            updateFlags |= UpdateType.Visibility;
            // The check reads the roof's RoofType after the call rather than the requested value,
            // so the takeoff flag follows whatever type SetRoofType left in place.
            if (RoofType == RoofType.SketchUpImport)
                updateFlags |= UpdateType.UpdateMaterialTakeoff;
      }
      else if (id == PropID.ShowLabel)
      {
        // ShowLabel is delegated to the base class and returns at once, skipping the success block
        // below.
        return base.SetProperty(prop, ref updateFlags, dependentProps);
      }
      else if (HandleEaveAboveBelowFor0(prop))
      {
        // A zero eave height that only changed its above/below choice is reported as OK without
        // the success block. No structure or image update is requested, the property is not locked
        // and Dirty is not set.
        return new Sketch.Sys.Result(ResultCodes.RC_OK, null);
      }
      else  // all properties
      {
            // Every other property goes to the handler for the roof's current type. Each handler
            // writes result through out, and that value decides whether the success block runs.
            Sketch.CoreEnumerations.RoofType rt = this.RoofType;
            switch (rt)
        {
          case Sketch.CoreEnumerations.RoofType.Hip:
          case Sketch.CoreEnumerations.RoofType.PartialHip:
          case Sketch.CoreEnumerations.RoofType.DutchGable:
            {
                  // The hip family tries the single-ridge handler first. The hip handler runs when
                  // that handler did not take the property, and also always for EaveHeightAll and
                  // SlopesAll. When the hip handler runs, its result replaces the single-ridge
                  // result. For example, EaveHeightAll on a Hip roof runs both handlers and
                  // returns the hip handler's result.
                  if (!SetSingleRidgeProperties(false, prop, dependentProps, ref updateFlags, out result)  // if not handled ...
                      || ((prop.ID == PropID.EaveHeightAll) || (prop.ID == PropID.SlopesAll)))   // do ALL single ridge options
                      SetHipProperties(false, prop, ref updateFlags, out result);
                  break;
            }
          case Sketch.CoreEnumerations.RoofType.Gable:
          case Sketch.CoreEnumerations.RoofType.Standing:
            {
                // A gable or standing roof only goes through the single-ridge handler, and result is kept
                // whether or not the property was taken.
                if (SetSingleRidgeProperties(false, prop, dependentProps, ref updateFlags, out result))
                    break;
                break;
            }
          case Sketch.CoreEnumerations.RoofType.Shed:
            {
              // Shed uses only the shed handler, and its result is kept whether or not it took the
              // property.
              SetShedProperties(false, prop, dependentProps, ref updateFlags, out result);
              break;
            }
          case Sketch.CoreEnumerations.RoofType.HalfHip:
            {
                        // HalfHip tries the shed handler and falls back to the hip handler only
                        // when the shed handler returns false. The result comes from the last
                        // handler that ran.
                        if(SetShedProperties(false, prop, dependentProps, ref updateFlags, out result)
                           || SetHipProperties(false, prop, ref updateFlags, out result))
                            break;
                  break;
            }
          case Sketch.CoreEnumerations.RoofType.Gambrel:
            {
              // Gambrel takes its flag as the fourth argument rather than the first, unlike the
              // other handlers.
              SetGambrelProperties(prop, dependentProps, ref updateFlags, false,
                                   out result);
              break;
            }
          case Sketch.CoreEnumerations.RoofType.Barrel:
            {
              SetBarrelProperties(prop, dependentProps, ref updateFlags,
                                  out result);
              break;
            }
          case Sketch.CoreEnumerations.RoofType.Turret:
            {
              SetTurretProperties(false, prop, dependentProps, ref updateFlags, out result);
              break;
            }
          case Sketch.CoreEnumerations.RoofType.SketchUpImport:
            {
                // A SketchUp import keeps only the eave overhang and the slope, written straight
                // into fields. Every other id is ignored.
                switch (id)
                {
                    case PropID.EaveOverhang:
                        // The casts unbox prop.Value, so these ids must carry a boxed double.
                        this._eaveOverhangCustom = (double)prop.Value;
                        break;
                    case PropID.Slope:
                        {
                            // Outside metric mode the value is stored as given. In metric mode it
                            // is treated as degrees and converted with SysCore.DegreesToSlope, so
                            // this branch stores the slope form in both unit modes.
                            if (!GetIsMetric())
                                this._slope = (double)prop.Value;
                            else
                                this._slope = SysCore.DegreesToSlope((double)prop.Value);
                            break;
                        }
                }
                    // OK is returned for every id here, including ignored ones, so the success
                    // block below still adds its flags and locks the property.
                    result = new Sketch.Sys.Result(ResultCodes.RC_OK, null);
                break;
            }
          case Sketch.CoreEnumerations.RoofType.N_Sided:
            {
                switch (id)
                {
                    // The value's sign carries the option. Value is passed unchanged when the bool
                    // read into metric is true and negated when it is false. For example, 8.0 with
                    // OptValue false is saved as -8.0. The cast throws if OptValue is not a boxed
                    // bool.
                    case PropID.EaveHeightAll:
                        MeasureWithOpt mo = (MeasureWithOpt)prop.Value;
                        double v = mo.Value;
                        bool metric = (bool)mo.OptValue;
                        result = this.SaveNSidedEaveHeight(false, metric ? v : -v);
                        break;
                    case PropID.Slope:
                        // The slope value goes to SaveNSidedSlope as given, with no metric
                        // conversion here.
                        result = this.SaveNSidedSlope(false, (double)prop.Value);
                        break;
                    default:
                        // Other ids on an N_Sided roof are accepted without a change and still
                        // count as success below.
                        result = new Sketch.Sys.Result(ResultCodes.RC_OK, null);
                        break;
                }
                break;
            }
          default:
            // Result still holds what the earlier handler calls at the top left in it, and Set
            // changes its code to a validation failure, which skips the success block.
            result.Set(ResultCodes.RC_VALIDATION_FAILED);
            break;
        }
      }
      // RC_NAMED_OBJ_EXISTS counts as success alongside RC_OK. Both request structure, image, save
      // and lock updates.
      if ((result.Code == ResultCodes.RC_OK) || (result.Code == ResultCodes.RC_NAMED_OBJ_EXISTS))
      {
        updateFlags |= UpdateType.Structure;
        updateFlags |= UpdateType.Image;
        updateFlags |= UpdateType.Save;
        updateFlags |= UpdateType.Locks;
        // A property whose lock setting is Unlocked becomes locked after a successful set, while
        // other lock settings are left as they are. The roof type change reaches this block too,
        // so PropID.RoofType is locked the same way.
        if (this.GetLockedSetting(id) == LockOptions.Unlocked)
          SetPropertyLocked(id, true);
        // Dirty is set only on this success path, so the early returns above never mark the roof
        // dirty from this method.
        Dirty = true;
      }
      return result;
    }

  }
}
