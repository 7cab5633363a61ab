/*
 * Renders a staircase, places its edit handles and fills its property panel. CameraDisplay chooses
 * outline or filled drawing and then draws either the framing or the steps and ceiling before
 * handing off to the Room base. GetEditHandleInfos adds an angled-tread handle whose position is
 * recomputed through GetEditHandlePt. GetEditHandlePt raises the move handle by
 * GetOffsetFromFloorToStair. GetProperties lists the staircase property IDs, and GetProperty fills
 * each one with its value, range, options and image; for several room-only ceiling IDs it returns
 * false instead.
 */
using System;
using System.Linq;

using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    /// <summary>
    /// Staircase class for Sketch9 and Sketch2020 B.2
    /// </summary>
    public partial class Staircase : Room
    {
        /// <summary>
        /// When the selective view mode is HIDE the method returns before anything is drawn, so
        /// base.CameraDisplay is skipped too. The render list is reset only if no reset has been
        /// made yet.
        /// </summary>
        public override void CameraDisplay(DisplayParams dp)
        {
            SelectiveViewMode renderMode = GetSelectiveViewMode(this.PIElementType, this.PIElementClass, dp);
            if (renderMode == SelectiveViewMode.HIDE)
                return;

            if (!RenderList.ResetWasRenderedAlreadyCalled()) RenderList.ResetWasRendered();
            // The two actions given to the Cage set the engine's current object ID to this
            // staircase's ID and set it back to 0 with an empty tag, which brackets the staircase
            // drawing below.
            using (Cage _ = new Cage(() => dp.engine.SetCurrentObjectID((long)ID, "staircase"), () => dp.engine.SetCurrentObjectID(0, "")))
            {
                RenderFillType renderFillType = RenderFillType.RFT_FILL;

                // wireframe takes precedence
                if (dp.view.IsDisplayFlagOn(ViewDisplayFlags.FORCE_WIREFRAME) || renderMode == SelectiveViewMode.OUTLINE)
                    renderFillType = RenderFillType.RFT_OUTLINE;

                // && binds tighter than ||, so framing is drawn only for a Framed staircase, and
                // then either in the framing working view or whenever it is exterior; every other
                // case draws steps and ceiling.
                if (_staircaseConstruction == StaircaseFramingConstructionType.Framed && dp.view.IsDisplayFlagOn(ViewDisplayFlags.FRAMING_WORKING_VIEW) || _staircaseConstruction == StaircaseFramingConstructionType.Framed && IsExterior)
                    DisplayFraming(dp, renderFillType);
                else
                {
                    CameraDisplaySteps(dp, renderFillType);
                    CameraDisplayCeiling(dp, renderFillType);
                }
            }

            // The Room base drawing runs after and outside the Cage block.
            base.CameraDisplay(dp);
        }
        
        /// <summary>
        /// The base result is returned unchanged. The angled-tread handle is added only when
        /// _angledTreads is set.
        /// </summary>
        public override bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
        {
            bool ret = base.GetEditHandleInfos(dp, ehInfos);

            if (_angledTreads)
            {
                // The derive delegate returns false while the staircase is invalid. Otherwise it
                // recomputes the handle position through GetEditHandlePt on each call, so the
                // handle follows changes to _angledTreadCenterPt.
                EditHandleInfo.DerivePosition derive = rederiveInfo =>
                {
                    if (IsValid)
                    {
                        // The bool result is ignored. If no center point is stored, Position is
                        // left at PointD.Origin, because GetEditHandlePt assigns that before
                        // returning false.
                        GetEditHandlePt(dp, SKT_EH_TYPE_ID.SKT_EHT_ANGLED_TREAD_MOVE, 0, out rederiveInfo.Position);
                        rederiveInfo.RotationNormal = PointD.Origin;
                        return true;
                    }
                    return false;
                };

                EditHandleInfo info = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_ANGLED_TREAD_MOVE, 0, true, derive);
                ehInfos.Add(info);
            }
            return ret;
        }
        /// <summary>
        /// Only the move, height-change and angled-tread handle types are handled here; any other
        /// type returns false with pt at the origin.
        /// </summary>
        public override bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID, out PointD pt)
        {
            pt = PointD.Origin;
            // The Default EH position - puts at the centerpoint of the bounding cube of the room polygon
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_MOVE)
            {
                if (!base.GetEditHandlePt(dp, ehType, ehID, out pt))
                    return false;
                // With t = 0.5 the move handle sits halfway up the rise. For example, TotalRise
                // 100, RiserHeight 7 and TreadBaseHeight 1 give 50 + 7 + 1 = 58 above the base
                // handle point.
                double z = GetOffsetFromFloorToStair(0.5);
                pt = pt.AddZ(z);
                return true;
            }
            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE)
                return base.GetEditHandlePt(dp, ehType, ehID, out pt);

            if (ehType == SKT_EH_TYPE_ID.SKT_EHT_ANGLED_TREAD_MOVE)
            {
                // With no angled-tread center point the handle has no position.
                if (!_angledTreadCenterPt.HasValue)
                    return false;
                    
                PointD axis = _angledTreadCenterPt.Value;            
                // Keeps the X and Y of the tread center and puts Z at the floor elevation of the
                // staircase's level.
                pt = axis.SetZ(GetLevel().FloorElev);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Linear in the t value. At t = 0 the result is RiserHeight + TreadBaseHeight, and at t =
        /// 1 it adds the full TotalRise on top of that.
        /// </summary>
        public double GetOffsetFromFloorToStair(double tValueOfStairs)
        {
            return tValueOfStairs * TotalRise + RiserHeight + TreadBaseHeight;
        }

        /// <summary>
        /// The base Z is picked from three cases, then raised by RiserHeight plus a quarter of the
        /// gap to the top of the bounding cube. For example, a base of 10, a riser of 7 and a top
        /// of 90 give 10 + 7 + 0.25 × 80 = 37. x and y matter only in the sloped-plane case.
        /// </summary>
        public double GetEditHandleHeightAlongStairs(double x, double y)
        {
            double z;
            BoundingCube bounds;
            
            // setup z to the base
            if (this.IsValidShape())
            {
                if (!IsALanding())
                {
                    PlaneEq ped;
                    // On a valid non-landing staircase, Z follows the stair plane at (x, y), so
                    // the height varies along the run.
                    GetStairPlaneEq(out ped);
                    z = ped.GetZ(x, y);
                }
                else
                {
                    // A landing is flat, so its height is the first interior polygon point's Z
                    // plus the tread base height.
                    z = TreadBaseHeight + _interiorPoly.P0.Z;
                }
            }
            else if (_badStairs != null && _badStairs.Any())
            {
                // For an invalid shape the base is taken from the first point of the first bad
                // stair, or 0 when there are none.
                z = _badStairs[0].P0.Z;
            }
            else
            {
                z = 0;
            }

            bounds = GetBoundingCube();
            
            // and get it half way there...
            z += RiserHeight + 0.25 * (bounds.Hi.Z - z);
            return z;
        }

        public override void InitializeFromUserPrefs(Document pDoc, bool limitPrefsForImport = false)
        {
            // The base is called first, then the host's staircase construction defaults are
            // applied, then the stair overcut is read from the document preferences. The base
            // always receives limitPrefsForImport as false.
            base.InitializeFromUserPrefs(pDoc, limitPrefsForImport: false);
            InitializeFromOpts(pDoc.Host.GetStaircaseConstructionDefaults());
            var docPrefs = pDoc.DocPrefs;
            _stairOvercut = docPrefs.StairOvercut;
        }

        public override void GetProperties(Properties props)
        {
            base.GetProperties(props);
            // A DisplayParams is built on the internal working view only to read its NO_PROPS
            // flag. That flag gates the whole staircase list; the base properties are added
            // regardless.
            View pWnd = this.Document.GetView("--Internal Working View--");
            DisplayParams dp = new DisplayParams(0, pWnd, null);
            if (!dp.view.IsDisplayFlagOn(ViewDisplayFlags.NO_PROPS))
            {
                AddProperty(PropID.EXTERIOR, props);
                AddProperty(PropID.RISER_COUNT, props);
                AddProperty(PropID.RISER_HEIGHT, props);
                AddProperty(PropID.TOTAL_RISE, props);
                AddProperty(PropID.TREAD_DEPTH, props);
                AddProperty(PropID.TREAD_OVERHANG, props);
                AddProperty(PropID.TREAD_BASE_HEIGHT, props);
                AddProperty(PropID.ANGLED_TREADS, props);
                AddProperty(PropID.CALC_ABOVE_SURF, props);
                AddProperty(PropID.CEILING_HEIGHT_HEADER, props);
                AddProperty(PropID.HEIGHT_TOP, props);
                AddProperty(PropID.HEIGHT_BASE, props);
                AddProperty(PropID.HEIGHT_LEVEL, props);
                AddProperty(PropID.STEP_LENGTH, props);

	            AddProperty(PropID.STAIR_OVERCUT, props);
                AddProperty(PropID.FLOORING_CUT_METHOD_HEADER, props);
                AddProperty(PropID.FLOORING_CUT_METHOD, props);
                AddProperty(PropID.NUMBER_OF_CUTS, props);
                AddProperty(PropID.STAIR_OPEN, props);
                AddProperty(PropID.STAIR_WRAP_TREAD, props);
                AddProperty(PropID.STAIRCASE_CONSTRUCTION, props);
                AddProperty(PropID.SHOW_STAIRCASE_REF_WIN, props);
            }
        }

        /// <summary>
        /// Cases that break fall through to the ImageResID assignment and return true. Cases that
        /// return directly skip the image ID, and a return of false reports that the staircase has
        /// no such property.
        /// </summary>
        public override bool GetProperty(PropID id, Property prop)
        {
            switch (id)
            {
                case PropID.FloorHeight:
                case PropID.WallThickness:
                case PropID.FloorAbove:
                    return base.GetProperty(id, prop);

                case PropID.RISER_COUNT:
                    // The adjusted riser count is shown as an int and may range from 0 to 99 in
                    // steps of 1.
                    prop.Value = (int)AdjRiserCount;
                    prop.SetRange(0, 99, 1);
                    break;
                case PropID.RISER_HEIGHT:
                    prop.Value = RiserHeight;
                    // With zero risers the minimum riser height drops to 0, so a staircase without
                    // risers can hold a zero riser height.
                    double min = RiserCount == 0 ? 0 : DimDefs.MinRiserHeight;
                    prop.SetRange(min, DimDefs.MaxRiserHeight, TREAD_THICKNESS);
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    break;
                case PropID.TOTAL_RISE:
                    prop.Value = TotalRise;
                    prop.SetRange(0, 150876, TREAD_THICKNESS);
                    break;
                case PropID.TREAD_DEPTH:
                    bool bMetric = GetIsMetric();
                    SktUnitConvert convert = new SktUnitConvert(bMetric);
                    // Tread depth is formatted as text, in centimeters for metric documents and
                    // feet and inches otherwise, and cannot be edited.
                    prop.Value = convert.MakeString(TreadWidth, bMetric ? SktConvertFormat.Centimeters : SktConvertFormat.FtInch);
                    prop.ReadOnly = true;
                    prop.TextMask = "256c";
                    break;
                case PropID.TREAD_OVERHANG:
                    prop.Value = TreadOverhang;
                    prop.SetRange(0.0/*min*/, DimDefs.MaxTreadOverhang/*max*/, 31.75 /*increment*/);

                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    break;
                case PropID.TREAD_BASE_HEIGHT:
                    prop.Value = TreadBaseHeight;
                    prop.SetRange(0, 150876, TREAD_THICKNESS);
                    break;
                case PropID.ANGLED_TREADS:
                    prop.Value = _angledTreads;
                    break;
                case PropID.STAIR_OPEN:
                    prop.Value = _isOpen;
                    break;
                case PropID.STAIR_WRAP_TREAD:
                    prop.Value = _wrapTreads;
                    break;
                case PropID.CALC_ABOVE_SURF:
                    prop.Value = CalcTopSurfaces;
                    break;
                case PropID.EXTERIOR:
                    prop.Value = IsExterior;
                    break;
                case PropID.CeilingType:
                    prop.Value = CeilingType;
                    // The attic and sloped options are always offered. Stepped is offered only
                    // when there is at least one riser. Flat is offered only when the
                    // MULTI_CEILING feature flag is on and the staircase has no subgroups.
                    prop.AddOption(CeilingTypeID.ATTIC_CEILING, RC.GetStr("CEILING_TYPE_0"));

                    //for stairs step only makes sense if there is more than 1 riser
                    if (RiserCount > 0)
                        prop.AddOption(CeilingTypeID.STEPPED_CEILING, RC.GetStr("CEILING_TYPE_1"));  // step

                    //inclined makes sense for any/all types, including landing
                    prop.AddOption(CeilingTypeID.SLOPED_CEILING, RC.GetStr("CEILING_TYPE_2"));  // inclined

                    // Multi-ceiling - Flat Ceiling
                    if (this.Document.GetFeatureFlag(Sketch.CoreEnumerations.FeatureFlags.MULTI_CEILING))
                    {
                        var subgroups = new Groups();
                        GetSubGroups(subgroups);
                        if (subgroups.Count == 0)
                            prop.AddOption(CeilingTypeID.FLAT_CEILING, RC.GetStr("CEILING_TYPE_3"));
                    }

                    break;
                case PropID.HEIGHT_TOP:
                    prop.Value = TopCeilingHeight;
                    prop.SortIndex = 2;
                    prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, TREAD_THICKNESS);
                    break;
                case PropID.HEIGHT_BASE:
                    prop.Value = CeilingHeight;
                    prop.SortIndex = 1;
                    prop.SetRange(DimDefs.MinCeilingHeight, DimDefs.MaxCeilingHeight, TREAD_THICKNESS);
                    break;
                case PropID.HEIGHT_LEVEL:
                    prop.SortIndex = 3;
                    // The signed level is split into a magnitude and an above/below choice. For
                    // example, -300 is shown as 300 with false (below), and 0 counts as above.
                    prop.Value = new MeasureWithOpt(Math.Abs(CeilingHeightLevel), CeilingHeightLevel >= 0);
                    prop.AddOption(true, RC.GetStr("SKPROPDEF_RELATION_ABOVE"));
                    prop.AddOption(false, RC.GetStr("SKPROPDEF_RELATION_BELOW"));
                    prop.SetRange(0, 1524000, TREAD_THICKNESS);
                    break;
                case PropID.CEILING_HEIGHT_HEADER:
                    // The header row carries no value and returns at once, so it gets no image ID.
                    prop.Value = "";
                    prop.SortIndex = 100;
                    prop.ReadOnly = true;
                    return true;
                case PropID.STEP_LENGTH:
                    prop.Value = CeilingStepLength;
                    // The upper bound is TotalLength truncated to an int.
                    prop.SetRange(0, (int)TotalLength, TREAD_THICKNESS);
                    break;
                case PropID.STAIRCASE_CONSTRUCTION:
                        prop.Value = _staircaseConstruction;
                        prop.AddOption(StaircaseFramingConstructionType.None, RC.GetStr(SketchResIDAttribute.GetSketchResID(StaircaseFramingConstructionType.None)));
                        prop.AddOption(StaircaseFramingConstructionType.Framed, RC.GetStr(SketchResIDAttribute.GetSketchResID(StaircaseFramingConstructionType.Framed)));
                    break;
                case PropID.SFRM_ROUGH_STRINGERS:
                    // Each framing item list is loaded with its own key string, together with the
                    // staircase ID, name and level.
                    prop.LoadFromSKDDItems(Host, "SKDDSS", RoughStringers, (long)ID, Name, GetLevel());
                    break;
                case PropID.SFRM_RISERS:
                    prop.LoadFromSKDDItems(Host, "SKDDSR", Risers, (long)ID, Name, GetLevel());
                    break;
                case PropID.SHOW_STAIRCASE_REF_WIN:
                    {
                        prop.Value = RC.GetStr("PROPGROUPID_FRAMING");
                    }
                    break;
                case PropID.SFRM_FINISHED_TREADS:
                    prop.LoadFromSKDDItems(Host, "SKDDFT", FinishedTreads, (long)ID, Name, GetLevel());
                    break;
                case PropID.SFRM_STARTING_STEP:
                    prop.LoadFromSKDDItems(Host, "SKDDSST", StartingStep, (long)ID, Name, GetLevel());
                        break;
                case PropID.SFRM_SKIRT_WALL:
                    prop.LoadFromSKDDItems(Host, "SKDDSW", SkirtWall, (long)ID, Name, GetLevel());
                    break;
                case PropID.SFRM_SKIRT_OPEN:
                    prop.LoadFromSKDDItems(Host, "SKDDSO", SkirtOpen, (long)ID, Name, GetLevel());
                    break;
                case PropID.SFRM_TREADS:
                    // Treads use a different key for exterior staircases.
                    prop.LoadFromSKDDItems(Host, IsExterior ? "SKDDRET" : "SKDDRT", Treads, (long)ID, Name, GetLevel());
                    break;
                case PropID.STAIR_OVERCUT:
                        prop.Value = _stairOvercut;
                        prop.SetRange(DimDefs.MinStairOvercut, DimDefs.MaxStairOvercut, TREAD_THICKNESS);
                    break;

                case PropID.SFRM_NUM_STRINGERS:
                    prop.Value = _numRoughStringers; // Either 2, 3, or 4.
                    // The stringer count is limited to 2 through 4.
                    prop.SetRange(2,4,1);
                    break;

                case PropID.FLOORING_CUT_METHOD_HEADER:
                    // A NumContinuousCuts of 0 or less means one cut per stair, and a positive
                    // value means a custom count. The header text and the method flag below are
                    // both derived from this.
                    prop.Value = NumContinuousCuts <= 0 ? RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_ONE_PER_STAIR") : RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_CUSTOM");
                    prop.ReadOnly = true;
                    break;
                case PropID.FLOORING_CUT_METHOD:
                    prop.AddOption(true, RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_ONE_PER_STAIR"));
                    prop.AddOption(false, RC.GetStr("SKPROPDEF_FLOORING_CUT_METHOD_CUSTOM"));
                    prop.Value = NumContinuousCuts <= 0;
                    break;
                case PropID.NUMBER_OF_CUTS:
                    // A landing is always a single cut, fixed at 1.
                    if (IsALanding())
                    {
                        prop.Value = 1.0;
                        prop.SetRange(1, 1, 1);
                    }
                    else
                    {
                        //Need to base the parameters of the box for this based upon "_stairPolygon"
                        GeomD poly = GetStaircasePolygon();
                        PointD orient = new PointD(0, 1, 0);
                        // The angle between +Y and _orientation, in degrees, is turned into a
                        // turn-degree rotation of the polygon. The X extent of its bounding cube
                        // is then measured in that rotated frame, with the stair overcut added to
                        // it.
                        double stairsAngle = Angle.RadToDeg(orient.AngleBetweenXY(_orientation, true));

                        poly.RotateXY(Angle.ToTurnDegrees(stairsAngle)); //this is a turn degree value so be carefull
                        BoundingCube cube = poly.GetBoundingCube();
                        double width = cube.DeltaX + StairOvercut;
                        double kMaxLength = 18 * Sketch.Interface.Extras.SktUnits.SketchUnitsPerFoot;
                        prop.Value = NumContinuousCuts;
                        // Each cut can span up to 18 feet. A width under that needs 1 cut;
                        // otherwise the count is rounded up, so a 40 ft width needs ceil(2.22) =
                        // 3. The maximum is the stair count.
                        double minCuts = width < kMaxLength ? 1 : Math.Ceiling(width / kMaxLength);
                        // min cannot be greater than the number of steps...otherwise it is a pain to undo the increment arrows
                        prop.SetRange(minCuts, AllStairs.Count, 1);
                    }
                    break;
                case PropID.GroupType:
                case PropID.CeilingHeight:
                case PropID.TallWall:
                case PropID.PeakHeight:
                case PropID.DistanceToPeak:
                case PropID.AtticHeight:
                case PropID.AtticWidth:
                case PropID.DistanceToAttic:
                case PropID.TrayHeight:
                case PropID.TrayDistance:
                case PropID.TrayRecessDistance:
                    // These room properties are reported as absent for a staircase.
                    return false;
                case PropID.RenderMaterialTread:
                    prop.Value = _renderMaterialTread;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_TREAD;
                    prop.Category = PROP_GROUP_ID.WALL_FRAMING;
                    break;
                case PropID.RenderMaterialRiser:
                    prop.Value = _renderMaterialRiser;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_RISER;
                    prop.Category = PROP_GROUP_ID.WALL_FRAMING;
                    break;
                default:
                    return base.GetProperty(id, prop);
            }
            // Every case that breaks gets its image resource here before true is returned.
            prop.ImageResID = GetImageResID(id);

            return true;
        }
    }
}
