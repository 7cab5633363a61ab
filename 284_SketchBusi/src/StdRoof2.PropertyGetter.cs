/*
 * Fills a Property object for one roof property ID from this roof's current state, so a property
 * list can show its value, options, range, units, label, sort order and group. GetProperty is a
 * single switch on the ID. Each case reads stored fields such as _roofType, _ridges, _segmCount or
 * _hipWidth, or asks geometry helpers like CalcWidth, CalcDistToRidge, GetRidgeHeight, CalcSlope
 * and GetEaveHeight, and chooses what to show from the roof type. Header cases build a read-only
 * summary text with MultiMeasureData. Slopes are shown as raw values in imperial mode and as
 * degrees with one decimal in metric mode. IDs handled here then get shared lock, read-only and
 * image settings and return true, while any other ID is passed to the base Roof2 implementation,
 * whose result is returned directly.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Utils;
using System;
using s = Sketch.Sys.SysCore;


namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2 
    {
        // Roof property methods
        public override bool GetProperty(PropID id, Property prop)
        {
            // Only receives the image title from GetImageResID after the switch; no case reads or
            // writes it.
            string matName;

            // Every handled case ends with break so the shared tail after the switch runs; only
            // the default case returns early and skips that tail.
            switch (id)
            {
                case PropID.RoofSheathing:
                    // Sheathing choices are loaded through LoadFromSKDDItems with the "SKDDRSG"
                    // key and the current Sheathing value, together with this roof's ID, name and
                    // level; other SKDD-backed cases further down use the same call with their own
                    // keys.
                    prop.LoadFromSKDDItems(Host, "SKDDRSG", Sheathing, (long)ID, Name, GetLevel());
                    break;

                case PropID.RoofType:
                    prop.Value = _roofType;
                    // SortIndex fixes where this row is ordered against others; the eave and slope
                    // cases below also use -1 and -2, and the header cases use 100.
                    prop.SortIndex = -2;
                    // A custom roof linked to a valid custom room ID gets only the Custom option
                    // and is locked, so its type can't be switched here. A custom roof whose room
                    // ID is not valid falls through to the full list in the last branch.
                    if (_roofType == RoofType.Custom && IDMethods.IsValid(_custRoomId))
                    {
                        prop.AddOption(RoofType.Custom, GetRoofTypeUIName(RoofType.Custom));
                        prop.ReadOnly = true;
                    }
                    else if (_roofType == RoofType.MultipleSlope)
                    {
                        // Multiple-slope roofs are also shown with one locked option, since that
                        // type is never offered in the editable list below.
                        prop.AddOption(RoofType.MultipleSlope, GetRoofTypeUIName(RoofType.MultipleSlope));
                        prop.ReadOnly = true;
                    }
                    else
                    {
                        // The editable list follows EnumMethods.ROOF_ORDER, so changing that order
                        // changes the option order; MultipleSlope is skipped so it can't be chosen
                        // from here.
                        foreach (RoofType rt in EnumMethods.ROOF_ORDER)
                        {
                            if (rt == RoofType.MultipleSlope) continue;
                            prop.AddOption(rt, GetRoofTypeUIName(rt)); 
                        }
                    }
                    break;

                case PropID.CustomRoofButton:
                    // For non-custom roofs prop.Value is left as the caller passed it in.
                    if (_roofType == RoofType.Custom) 
                        prop.Value = RS.CUSTOM_ROOF_EDIT;
                    break;

                case PropID.RidgeHeight:      // all peaked roof types
                    // Only roof types with a single peak on ridge 0 report a height; Gambrel,
                    // Custom, MultipleSlope, Shed, HalfHip, Turret and Barrel show 0.0 and have
                    // their own height rows (for example UpperRidgeHeight, PeakHeights,
                    // BarrelHeight).
                    if (_roofType != RoofType.Gambrel && _roofType != RoofType.Custom && 
                        _roofType != RoofType.MultipleSlope && _roofType != RoofType.Shed && 
                        _roofType != RoofType.HalfHip && _roofType != RoofType.Turret && 
                        _roofType != RoofType.Barrel)
                        prop.Value = GetRidgeHeight(0);
                    else
                        prop.Value = 0.0;
                    // The range is set for every roof type, including those where 0.0 was shown.
                    prop.SetRange(DimDefs.MinRoofWidthHeight, DimDefs.MaxRidgeHeight, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.PeakHeights:
                    // Turret height is read straight from the first entry of _ridges rather than
                    // through GetRidgeHeight; for other types the value is not set but the range
                    // still is.
                    if (_roofType == RoofType.Turret)
                        prop.Value = _ridges[0].height;
                    prop.SetRange(0.0, DimDefs.MaxRidgeHeight, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.BarrelHeight:
                    // Barrel height comes from ridge index 7 through GetRidgeHeight; every other
                    // type shows 0.0.
                    prop.Value = _roofType == RoofType.Barrel ? GetRidgeHeight(7) : 0.0;
                    prop.SetRange(0.0, DimDefs.MaxRidgeHeight, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.RidgeHeader:
                {
                    // Builds a read-only summary row. The last constructor argument carries the
                    // metric flag so the text uses the current unit system; entries are added as
                    // label/value pairs and ToString produces the shown text.
                    MultiMeasureData mmData = new MultiMeasureData(false, null, false, GetIsMetric());
                    double roofWidth = CalcWidth();
                    // insert ridge height and 1-4 left-right dim strings
                    if (_roofType != RoofType.Shed && _roofType != RoofType.MultipleSlope &&
                        _roofType != RoofType.Custom && _roofType != RoofType.Turret && 
                        _roofType != RoofType.HalfHip && _roofType != RoofType.Barrel)
                    {
                        // A and B split the roof width at ridge 0. With a width of 300 and a ridge
                        // distance of 120, the row shows peak height, A = 120 and B = 180; the
                        // excluded types add no entries at all.
                        double ridgeDist = CalcDistToRidge(0);
                        mmData.Add(RS.SKPROPDEF_PEAK_HEIGHT_ABBREV, GetRidgeHeight(0));
                        mmData.Add("A", ridgeDist);
                        mmData.Add("B", roofWidth - ridgeDist);
                    }
                    prop.Value = mmData.ToString();
                    // All header rows in this method are read-only and use the same "256c" text
                    // mask.
                    prop.ReadOnly = true; prop.TextMask = "256c";
                    break;
                }

                case PropID.PeakHeader:
                {
                    // This header never receives entries; it only shows what an empty
                    // MultiMeasureData prints.
                    MultiMeasureData mmData = new MultiMeasureData(false, null, false, GetIsMetric());
                    prop.Value = mmData.ToString();
                    prop.ReadOnly = true; prop.TextMask = "256c";
                    break;
                }

                case PropID.RidgeLeft:
                    // Same roof-type exclusion as RidgeHeader; for excluded types value, range and
                    // SortIndex are all left untouched.
                    if (_roofType != RoofType.Shed && _roofType != RoofType.MultipleSlope &&
                        _roofType != RoofType.Custom && _roofType != RoofType.Turret && 
                        _roofType != RoofType.HalfHip && _roofType != RoofType.Barrel)
                    {
                        prop.Value = CalcDistToRidge(0);
                        prop.SetRange(DimDefs.MinPeakDistance, DimDefs.MaxPeakDistance, DimDefs.MinPeakDistance);
                        prop.SortIndex = 1;
                    }
                    break; 

                case PropID.RidgeRight:
                    if (_roofType != RoofType.Shed && _roofType != RoofType.MultipleSlope && 
                        _roofType != RoofType.Custom && _roofType != RoofType.Turret && 
                        _roofType != RoofType.HalfHip && _roofType != RoofType.Barrel)
                    {
                        // Derived as width minus the left distance, so RidgeLeft and RidgeRight
                        // always add up to CalcWidth at the moment of reading; a width of 300 with
                        // a left distance of 120 gives 180 here.
                        prop.Value = CalcWidth() - CalcDistToRidge(0);
                        prop.SetRange(DimDefs.MinPeakDistance, DimDefs.MaxPeakDistance, DimDefs.MinPeakDistance);
                        prop.SortIndex = 1;
                    }
                    break;

                case PropID.RidgeLength:
                    // Half-hip ridge length is the 2D distance between ridge points 1 and 3; if
                    // either GetRidgePt call fails the length shown is 0.0. The row is also moved
                    // into the Dimensions group with no subgroup.
                    if (_roofType == RoofType.HalfHip)
                    {
                        PointD[] endRidgePts = new PointD[2];
                        if (GetRidgePt(1, out endRidgePts[0], -1, true) &&
                            GetRidgePt(3, out endRidgePts[1], -1, true))
                        {
                            prop.Value = endRidgePts[0].Distance2D(endRidgePts[1]);
                        }
                        else prop.Value = 0.0;
                        prop.Category = PROP_GROUP_ID.DIMENSIONS;
                        prop.SubGroup = PropSubGroupID.None;
                    }
                    else
                    {
                        LineSeg seg;
                        prop.Value = GetRidgeLine(out seg, 0, true) ? seg.GetLengthXY() : 0.0;
                        prop.UIName = RS.SKPROPDEF_RIDGE_LENGTH_TRUNCATED;
                    }
                    // SortIndex and range apply to both branches above.
                    prop.SortIndex = 2;
                    prop.SetRange(0.0, DimDefs.MaxPeakDistance, 127.0);
                    break; 

                case PropID.HipLength:
                    // Turret only; for other roof types this case sets nothing, yet the method
                    // still returns true with the shared lock and image settings applied.
                    // SegmCount, EdgeLength and Radius follow the same pattern.
                    if (_roofType == RoofType.Turret)
                    {
                        prop.Value = CalcTurretHipLength();
                        prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                        prop.SortIndex = 90;
                    }
                    break;

                case PropID.SegmCount: 
                    if (_roofType == RoofType.Turret)
                    {
                        prop.Value = _segmCount;
                        // Segment count runs between the DimDefs minimum and maximum with a step
                        // argument of 1.
                        prop.SetRange(DimDefs.MinSegmentCount, DimDefs.MaxSegmentCount, 1);
                    }
                    break;

                case PropID.EdgeLength:
                    if (_roofType == RoofType.Turret)
                    {
                        prop.Value = CalcTurretSegmLength();
                        prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    }
                    break;

                case PropID.Radius:
                    if (_roofType == RoofType.Turret)
                    {
                        prop.Value = CalcTurretRadius();
                        prop.SetRange(0.0, DimDefs.MaxPeakDistance, DimDefs.MinPeakDistance);
                    }
                    break;

                case PropID.RoofSpan:
                    // Shed, half-hip and gambrel spans are moved to the Dimensions group; every
                    // other type has ReadOnly cleared instead. The value is always CalcWidth, and
                    // the upper bound is twice MaxPeakDistance.
                    if (_roofType == RoofType.Shed || _roofType == RoofType.HalfHip || 
                        _roofType == RoofType.Gambrel)
                    {
                        prop.Category = PROP_GROUP_ID.DIMENSIONS;
                        prop.SubGroup = PropSubGroupID.None;
                    }
                    else prop.ReadOnly = false;
                    prop.Value = CalcWidth();
                    prop.SetRange(0.0, DimDefs.MaxPeakDistance * 2.0, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.UpperRidgeHeight:
                    // Gambrel roofs keep their upper ridge at index 1 and their lower ridge at
                    // index 0; other types show 0.0.
                    prop.Value = _roofType == RoofType.Gambrel ? GetRidgeHeight(1) : 0.0;
                    prop.SetRange(DimDefs.MinRoofWidthHeight, DimDefs.MaxRidgeHeight, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.LowerRidgeHeight:             
                    prop.Value = _roofType == RoofType.Gambrel ? GetRidgeHeight(0) : 0.0;
                    prop.SetRange(0.0, DimDefs.MaxRidgeHeight, DimDefs.MinRoofWidthHeight);
                    break; 

                case PropID.LowerRidgeDistance:
                    prop.Value = _roofType == RoofType.Gambrel ? CalcDistToRidge(0) : 0.0;
                    // The upper bound keeps the lower ridge inside the first half of the span. If
                    // the width were 400 and MinRoofWidthHeight were 10, the range would run from
                    // 10 to 190.
                    prop.SetRange(DimDefs.MinRoofWidthHeight, CalcWidth() / 2.0 - DimDefs.MinRoofWidthHeight, DimDefs.MinRoofWidthHeight);
                    break; 

                case PropID.EaveHeightSingle:  // single-sided roofs (holds left or right height)
                {
                    // The option flag is true for above and false for below. The stored height is
                    // signed: -30 becomes magnitude 30 with false, and 0 counts as above here
                    // because the test is >= 0.
                    prop.AddOption(true, RS.SKPROPDEF_EAVE_ABOVE);
                    prop.AddOption(false, RS.SKPROPDEF_EAVE_BELOW);
                    prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    double heightVal = GetEaveHeight(Side.A);
                    prop.Value = new MeasureWithOpt(Math.Abs(heightVal), heightVal >= 0);
                    break;
                }

                case PropID.EaveHeightHeader:
                {
                    MultiMeasureData mmData = new MultiMeasureData(true, RS.SKPROPDEF_EAVE_BELOW, false, GetIsMetric());
                    // Relies on enum ordering: every RoofType from Hip_Gable to GableRect
                    // inclusive counts as a hip type, so reordering those enum members changes
                    // which roofs take this branch.
                    bool isHip = _roofType >= RoofType.Hip_Gable && 
                                 _roofType <= RoofType.GableRect;
                    // assemble string with heights
                    if (_roofType == RoofType.Gable || isHip)
                    {
                        mmData.Add("A", GetEaveHeight(Side.A));
                        mmData.Add("B", GetEaveHeight(Side.B));
                        // DoubleHip roofs show only A and B; other hip types add C and D only for
                        // ends that IsHipEnd reports as hipped.
                        if (isHip && _roofType != RoofType.DoubleHip)
                        {
                            if (IsHipEnd(0))
                                mmData.Add("C", GetEaveHeight(Side.HipC));
                            if (IsHipEnd(1))
                                mmData.Add("D", GetEaveHeight(Side.HipD));
                        }
                    }
                    else if (_roofType == RoofType.Shed || _roofType == RoofType.HalfHip)
                    {
                        // Shed and half-hip roofs show side A as the upper eave and side B as the
                        // lower eave.
                        mmData.Add(RS.SKPROPDEF_EAVE_UPPER_HEIGHT, GetEaveHeight(Side.A));
                        mmData.Add(RS.SKPROPDEF_EAVE_LOWER_HEIGHT, GetEaveHeight(Side.B));
                    }
                    else if (_roofType == RoofType.Turret)
                    {
                        // Turrets replace the builder with one whose second argument is null
                        // instead of the below-eave text, then add a single height from side A.
                        mmData = new MultiMeasureData(true, null, false, GetIsMetric());
                        mmData.Add(RS.SKPROPDEF_EAVE_HEIGHT, GetEaveHeight(Side.A)); 
                    }
                    else if (_roofType == RoofType.MultipleSlope)
                    {
                        double eaveHeight;
                        // The bool returned by GetRoofWallEaveHeights is not used here; only the
                        // height passed back through out is shown, as an absolute value.
                        GetRoofWallEaveHeights(out eaveHeight);
                        mmData.Add(RS.SKPROPDEF_EAVE_HEIGHTS, Math.Abs(eaveHeight)); 
                    }
                    else
                    {
                        // Remaining roof types show one height taken from side B.
                        mmData.Add(RS.SKPROPDEF_EAVE_HEIGHT, GetEaveHeight(Side.B));
                    }
                    // The label switches to the plural form only when at least two entries were
                    // added.
                    if (mmData.Count > 1) prop.UIName = RS.SKPROPDEF_EAVE_HEIGHTS;
                    prop.Value = mmData.ToString(); 
                    prop.ReadOnly = true; prop.TextMask = "256c";
                    break;
                }

                // One body serves five IDs. The side-specific IDs read one side, while
                // EaveHeightAll works out one shared value for the whole roof.
                case PropID.EaveHeightAll:   // all but single-sided roofs, holds A/B or C/D end - requires addition sorting
                case PropID.EaveHeightLeft: case PropID.EaveHeightRight:
                case PropID.EaveHeightHipC: case PropID.EaveHeightHipD:
                {
                    prop.AddOption(true, RS.SKPROPDEF_EAVE_ABOVE);
                    prop.AddOption(false, RS.SKPROPDEF_EAVE_BELOW);
                    prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    // For EaveHeightAll, eaveSide stays Side.None; the zero-height step below uses
                    // that to decide between one side and the whole-roof comparison.
                    double heightVal = 0;
                    Side eaveSide = Side.None;
                    if (id == PropID.EaveHeightLeft)
                    {
                        eaveSide = Side.A;
                        heightVal = GetEaveHeight(Side.A);
                    }
                    else if (id == PropID.EaveHeightRight)
                    {
                        eaveSide = Side.B;
                        heightVal = GetEaveHeight(Side.B);
                    }
                    else if (id == PropID.EaveHeightHipC)
                    {
                        eaveSide = Side.HipC;
                        heightVal = GetEaveHeight(Side.HipC);
                    }
                    else if (id == PropID.EaveHeightHipD)
                    {
                        eaveSide = Side.HipD;
                        heightVal = GetEaveHeight(Side.HipD);
                    }
                    else if (id == PropID.EaveHeightAll)
                    {
                        // multiple slope roof? eave heights come from the roof walls
                        if (_roofType == RoofType.MultipleSlope)
                        {
                            // Multiple-slope roofs take the height from the roof walls, mark the
                            // row as mixed when that call reports it, and break out at once, so
                            // the label and zero-height handling below are skipped while the
                            // shared tail still runs.
                            prop.IsMultipleValue = GetRoofWallEaveHeights(out heightVal);
                            prop.Value = new MeasureWithOpt(Math.Abs(heightVal), SktMathExt.GE0(heightVal));
                            break;
                        }
                        prop.SortIndex = -1;
                        double aAveHeight = GetEaveHeight(Side.A);
                        // The roof counts as mixed when side B differs from A by SktMathExt.EQ,
                        // or, for types other than DoubleHip, when a hipped end differs from A.
                        // With A = 240, B = 240 and hipped end C = 250, the row is mixed and
                        // heightVal stays 0.
                        if (!SktMathExt.EQ(aAveHeight, GetEaveHeight(Side.B)) ||
                            (_roofType != RoofType.DoubleHip && 
                            ((IsHipEnd(0) && !SktMathExt.EQ(aAveHeight, GetEaveHeight(Side.HipC))) ||
                             (IsHipEnd(1) && !SktMathExt.EQ(aAveHeight, GetEaveHeight(Side.HipD))))))
                        {
                            prop.IsMultipleValue = true;
                        }
                        else
                        {
                            heightVal = aAveHeight;
                        }
                    }
                    // Shed and half-hip rows get upper and lower labels and are ordered left
                    // before right; other types use the letters A to D.
                    if (_roofType == RoofType.Shed || _roofType == RoofType.HalfHip)
                    {
                        if (id == PropID.EaveHeightLeft)
                        {
                            prop.UIName = RS.SKPROPDEF_EAVE_UPPER_HEIGHT;
                            prop.SortIndex = -2;
                        }
                        else if (id == PropID.EaveHeightRight)
                        {
                            prop.SortIndex = -1;
                            prop.UIName = RS.SKPROPDEF_EAVE_LOWER_HEIGHT;
                        }
                    }
                    else
                    {
                        if (id == PropID.EaveHeightLeft) 
                            prop.UIName = "A";   
                        else if (id == PropID.EaveHeightRight) 
                        {
                            prop.UIName = "B";
                        }
                        else if (id == PropID.EaveHeightHipC) 
                        {
                            prop.UIName = "C";
                        }
                        else if (id == PropID.EaveHeightHipD)
                        {
                           prop.UIName = "D";
                        }
                    }
                    // A height of exactly 0.0, which includes the forced 0 for a mixed
                    // EaveHeightAll, takes its above or below flag from GetEavesAboveBelowFor0
                    // instead of from the sign.
                    if (heightVal == 0.0)  // set to zero, so grab preset eaves settings
                    {
                        if (eaveSide != Side.None)
                        {
                            prop.Value = new MeasureWithOpt(Math.Abs(heightVal),
                                GetEavesAboveBelowFor0(eaveSide));
                        }
                        else
                        {
                            // For the whole roof, the flag from side A is compared with side B and
                            // any hipped ends; if any differs the row is marked mixed, and side
                            // A's flag is still the one shown.
                            bool newEAB = GetEavesAboveBelowFor0(Side.A);
                            if (newEAB != GetEavesAboveBelowFor0(Side.B) ||
                                (IsHipEnd(0) && newEAB != GetEavesAboveBelowFor0(Side.HipC)) ||
                                (IsHipEnd(1) && newEAB != GetEavesAboveBelowFor0(Side.HipD)))
                            {
                                prop.IsMultipleValue = true;
                            }
                            prop.Value = new MeasureWithOpt(Math.Abs(heightVal), newEAB);
                        }
                    }
                    else
                    {
                        // A non-zero height shows its magnitude, with a flag of true for positive
                        // values and false for negative ones.
                        prop.Value = new MeasureWithOpt(Math.Abs(heightVal), heightVal >= 0);
                    }
                    break;
                }

                case PropID.EaveOverhang:
                    // Custom roofs show their stored EaveOverhangCustom; all others ask the walls,
                    // which also report whether the walls disagree.
                    if (RoofType == RoofType.Custom)
                    {
                        prop.Value = EaveOverhangCustom;
                    }
                    else
                    {
                        bool isMulti;
                        // The first argument picks which overhang is read: false here for the
                        // eave, true in RakeOverhang below.
                        prop.Value = GetOverhangFromWalls(false, out isMulti);
                        prop.IsMultipleValue = isMulti;
                    }
                    // Inch is passed as the default unit along with the metric flag; the same call
                    // is used for both overhangs and for the custom framing spacing.
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    prop.SetRange(0.0, DimDefs.MaxEaveOverhang, 127.0); 
                    break;

                case PropID.RakeOverhang:
                {
                    bool isMulti;
                    prop.Value = GetOverhangFromWalls(true, out isMulti);
                    prop.IsMultipleValue = isMulti;
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    prop.SetRange(0.0, DimDefs.MaxRakeOverhang, 127.0); 
                    break;
                }

                // roof global property methods
                case PropID.RafterLeft:
                {                              
                    // The left rafter also counts half-hip roofs as hip-like and uses the shed
                    // rafter length for them; RafterRight does not include half-hip, so half-hip
                    // roofs show 0.0 there.
                    bool hp =   (_roofType >= RoofType.Hip_Gable && 
                                _roofType <= RoofType.GableRect) || IsHalfHip;
                    if (_roofType == RoofType.Gable || hp)
                        prop.Value = IsHalfHip ? CalcShedRafterLength() : CalcRafterLength(0);  // zero or rafter length
                    else
                        prop.Value = 0.0;
                    prop.SetRange(DimDefs.MinPeakDistance, 1.524e+006, DimDefs.MinPeakDistance);
                    break;
                }

                case PropID.RafterRight:
                {
                    bool hp = _roofType >= RoofType.Hip_Gable && 
                              _roofType <= RoofType.GableRect;
                    // Gable and hip roofs use rafter index 1 for the right side; every other type
                    // shows 0.0.
                    if (_roofType == RoofType.Gable || hp)
                        prop.Value = CalcRafterLength(1);  // zero or rafter length
                    else
                        prop.Value = 0.0;
                    prop.SetRange(DimDefs.MinPeakDistance, 1.524e+006, DimDefs.MinPeakDistance);
                    break;
                }

                case PropID.SlopeSame:
                    // Whatever GetSameSlopes returns is shown as-is, placed ahead of the
                    // individual slope rows.
                    prop.Value = GetSameSlopes();
                    prop.SortIndex = -1;
                    break; 

                case PropID.SlopeHeader:
                {
                    // Unlike the eave header, this builder gets true as its third argument.
                    // Half-hip roofs list only slope A, gable and hip roofs list A and B, and
                    // hipped ends add C and D from GetHipSlope with end index 0 or 1.
                    MultiMeasureData mmData = new MultiMeasureData(true, RS.SKPROPDEF_EAVE_BELOW, true, GetIsMetric());
                    bool isHip = _roofType >= RoofType.Hip_Gable && 
                                  _roofType <= RoofType.GableRect;
                    if (_roofType == RoofType.Gable || isHip || _roofType == RoofType.HalfHip)
                    {
                        if (_roofType == RoofType.HalfHip)
                        {
                            mmData.Add("A", CalcSlope(0));
                        }
                        else 
                        {
                            mmData.Add("A", CalcSlope(0));
                            mmData.Add("B", CalcSlope(1));
                        }
                        if (isHip || _roofType == RoofType.HalfHip)
                        {
                            if (IsHipEnd(0))
                                mmData.Add("C", GetHipSlope(0));
                            if (IsHipEnd(1))
                                mmData.Add("D", GetHipSlope(1));
                        }
                    }
                    prop.Value = mmData.ToString();
                    prop.SortIndex = 100;
                    prop.ReadOnly = true; prop.TextMask = "256c";
                    break;
                }

                case PropID.SlopeSingle:  // SHED and TURRET roofs
                {
                    // Only shed and turret roofs are filled here; other types get nothing but
                    // SortIndex 100.
                    switch (RoofType)
                    {
                        case RoofType.Shed:
                            prop.Category = PROP_GROUP_ID.DIMENSIONS;
                            prop.SubGroup = PropSubGroupID.None;
                            // Imperial mode shows the raw slope. Metric mode turns the row into a
                            // one-decimal DECIMAL and converts the slope to degrees with
                            // SlopeToDegree. The shed lower bound is 0.0, while the turret case
                            // below starts at MinRoofSlope.
                            if (!GetIsMetric())
                            {
                                prop.Value = CalcSlope(0);
                                prop.SetRange(0.0, DimDefs.MaxRoofSlope, 31.75);
                                prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                            }
                            else
                            {
                                prop.PropType = PROP_TYPE.DECIMAL;
                                double newSlope = CalcSlope(0);
                                prop.Value = s.SlopeToDegree(newSlope);
                                prop.SetRange(0.0, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                prop.DecimalPlaces = 1;
                            }
                            break;
                        case RoofType.Turret:
                            prop.Category = PROP_GROUP_ID.DIMENSIONS;
                            prop.SubGroup = PropSubGroupID.None;
                            if (!GetIsMetric())
                            {
                                // Turret slope comes from CalcTurretSlope rather than CalcSlope.
                                prop.Value = CalcTurretSlope();
                                prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                                prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                            }
                            else
                            {
                                prop.PropType = PROP_TYPE.DECIMAL;
                                double newSlope = CalcTurretSlope();
                                prop.Value = s.SlopeToDegree(newSlope);
                                prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                prop.DecimalPlaces = 1;
                            }
                            break;
                    }
                    prop.SortIndex = 100;
                    break;
                }

                case PropID.Slope:  // single slope for whole roof
                {
                    // Picks where the single whole-roof slope comes from: the stored _slope for
                    // custom roofs, slope 0 for half-hip and most types, the roof walls for
                    // multiple slope, and nothing for shed and turret, which use SlopeSingle
                    // instead.
                    switch (RoofType)
                    {
                        case RoofType.Custom:
                            prop.Category = PROP_GROUP_ID.DIMENSIONS;
                            prop.SubGroup = PropSubGroupID.None;
                            if (!GetIsMetric())
                            {
                                // Custom roofs show the stored _slope field directly instead of a
                                // computed face slope.
                                prop.Value = _slope;
                                prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                                prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                            }
                            else
                            {
                                prop.PropType = PROP_TYPE.DECIMAL;
                                prop.Value = s.SlopeToDegree(_slope);
                                prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                prop.DecimalPlaces = 1;
                            }
                            break;
                        case RoofType.HalfHip:
                            // Half-hip roofs label this row "A", since only the main face takes
                            // part; the imperial lower bound is 0.0.
                            prop.UIName = "A";
                            if (!GetIsMetric())
                            {
                                prop.Value = CalcSlope(0);
                                prop.SetRange(0.0, DimDefs.MaxRoofSlope, 31.75);
                                prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                            }
                            else
                            {
                                prop.PropType = PROP_TYPE.DECIMAL;
                                double newSlope = CalcSlope(0);
                                prop.Value = s.SlopeToDegree(newSlope);
                                prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                prop.DecimalPlaces = 1;
                            }
                            break;
                        // Shed and turret roofs leave this row untouched apart from the shared
                        // tail.
                        case RoofType.Shed:    case RoofType.Turret:    break;

                            // all roofs eligible for global properties get these setting
                        default:
                            // multiple slope roof: slope taken from the roof walls
                            if (_roofType == RoofType.MultipleSlope)
                            {
                                prop.Category = PROP_GROUP_ID.DIMENSIONS;
                                prop.SubGroup = PropSubGroupID.None;
                                double wallSlope;
                                // GetRoofWallSlope reports whether the roof walls differ and
                                // passes back the slope to show.
                                bool wallMulti = GetRoofWallSlope(out wallSlope);
                                prop.IsMultipleValue = wallMulti;
                                if (!GetIsMetric())
                                {
                                    prop.Value = wallSlope;
                                    prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                                }
                                else
                                {
                                    prop.PropType = PROP_TYPE.DECIMAL;
                                    prop.Value = s.SlopeToDegree(wallSlope);
                                    prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                    prop.DecimalPlaces = 1;
                                }
                            }
                            else
                            {
                                // Every other roof type shows slope 0 in the Framing group.
                                prop.Category = PROP_GROUP_ID.FRAMING;
                                prop.SubGroup = PropSubGroupID.None;
                                if (!GetIsMetric())
                                {
                                    prop.Value = CalcSlope(0);
                                    prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                                }
                                else
                                {
                                    prop.PropType = PROP_TYPE.DECIMAL;
                                    double newSlope = CalcSlope(0);
                                    prop.Value = s.SlopeToDegree(newSlope);
                                    prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                    prop.DecimalPlaces = 1;
                                }
                            }
                            break;
                    }
                    // Gable and hip roofs (same enum-range test as isHip) get a combined "A"/"B"
                    // label, because one value stands for both sides.
                    if (_roofType == RoofType.Gable || 
                        (_roofType >= RoofType.Hip_Gable && _roofType <= RoofType.GableRect))
                    {
                        prop.UIName = RS.COMPOUND_FORMAT("A", "B");
                    }
                    break;
                }

                case PropID.SlopeLeft:
                    // Turret, half-hip and multiple-slope roofs get no left slope row values at
                    // all.
                    if (RoofType != RoofType.Turret && !IsHalfHip && RoofType != RoofType.MultipleSlope)
                    {
                        prop.UIName = "A";                        
                        if (!GetIsMetric())
                        {
                            prop.Value = CalcSlope(0);
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                            prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                        }
                        else
                        {
                            prop.PropType = PROP_TYPE.DECIMAL;
                            double newSlope = CalcSlope(0);
                            prop.Value = s.SlopeToDegree(newSlope);
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                            prop.DecimalPlaces = 1;
                        }
                    }
                    break;

                case PropID.SlopeRight:
                    if (!IsHalfHip)
                    {
                        // Shed, turret, multiple-slope, custom and barrel roofs show 0 as their
                        // right slope, while label, range and units are still set; half-hip roofs
                        // skip the whole row.
                        double rightSlope = _roofType != RoofType.Shed &&
                                            _roofType != RoofType.Turret &&
                                            _roofType != RoofType.MultipleSlope &&
                                            _roofType != RoofType.Custom &&
                                            _roofType != RoofType.Barrel ?
                                                CalcSlope(1) : 0;
                        prop.UIName = "B";
                        if (!GetIsMetric())
                        {
                            prop.Value = rightSlope;
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                            prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                        }
                        else
                        {
                            prop.PropType = PROP_TYPE.DECIMAL;
                            // In metric mode a 0 slope is still passed through SlopeToDegree.
                            prop.Value = s.SlopeToDegree(rightSlope);
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                            prop.DecimalPlaces = 1;
                        }
                    }
                    break; 

                case PropID.HipEndSlopeC:   // global
                    if (!GetIsMetric())
                    {
                        // Hip end C reads GetHipSlope with end index 0, and hip end D below uses
                        // index 1, matching the C/D order in the slope header.
                        prop.Value = GetHipSlope(0);
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                        prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    }
                    else
                    {
                        prop.PropType = PROP_TYPE.DECIMAL;
                        double hipSlope = GetHipSlope(0);
                        prop.Value = s.SlopeToDegree(hipSlope);
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                        prop.DecimalPlaces = 1;
                    }
                    break; 

                case PropID.HipEndSlopeD:  // global
                    if (!GetIsMetric())
                    {
                        prop.Value = GetHipSlope(1);
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                        prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    }
                    else
                    {
                        prop.PropType = PROP_TYPE.DECIMAL;
                        double hipSlope = GetHipSlope(1);
                        prop.Value = s.SlopeToDegree(hipSlope);
                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                        prop.DecimalPlaces = 1;
                    }
                    break; 

                case PropID.SlopesAll:  // always loaded from first roof, if MultiRoofTypeSelected--i.e. all but TURRET, SHED, CUSTOM, MULTIPLE SLOPE, BARREL
                    if (_roofType != RoofType.Turret && _roofType != RoofType.Shed && 
                        _roofType != RoofType.Custom && _roofType != RoofType.Barrel &&
                        _roofType != RoofType.MultipleSlope)
                    {
                        // The shown value is always slope 0, even when the row is marked mixed.
                        // With A = B = 6 and hipped end C at 8, the row shows 6 but is marked
                        // mixed.
                        double testSlope = CalcSlope(0);
                        // Non-half-hip roofs compare slope 1 and any hipped ends with slope 0;
                        // half-hip roofs have no side-B face to compare, so only the hipped ends
                        // are checked. Ends use GetHipEndSlope with a Side value here, not
                        // GetHipSlope with an index as in the header.
                        if (!IsHalfHip)
                        {
                            if (!SktMathExt.EQ(testSlope, CalcSlope(1)) ||
                                (IsHipEnd(0) && !SktMathExt.EQ(testSlope, GetHipEndSlope(Side.HipC))) ||
                                (IsHipEnd(1) && !SktMathExt.EQ(testSlope, GetHipEndSlope(Side.HipD))))
                            {
                                prop.IsMultipleValue = true;
                            }
                            else
                            {
                                prop.IsMultipleValue = false;
                            }
                        }
                        // HalfHip roof
                        else if ((IsHipEnd(0) && !SktMathExt.EQ(testSlope, GetHipEndSlope(Side.HipC))) ||
                                 (IsHipEnd(1) && !SktMathExt.EQ(testSlope, GetHipEndSlope(Side.HipD))))
                        {
                            prop.IsMultipleValue = true;
                        }
                        else
                        {
                            prop.IsMultipleValue = false;
                        }
                        if (!GetIsMetric())
                        {
                            prop.Value = testSlope;
                            prop.SortIndex = -2;
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                            prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                        }
                        else
                        {
                            prop.PropType = PROP_TYPE.DECIMAL;
                            prop.Value = s.SlopeToDegree(testSlope);
                            prop.SortIndex = -2;
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                            prop.DecimalPlaces = 1;
                        }
                    }
                    // special setup for multi-roof type selections
                    if (MultiRoofTypeSelected)
                    {
                        if (_roofType == RoofType.Shed || _roofType == RoofType.Turret)
                        {
                            switch (RoofType)
                            {
                                case RoofType.Shed:
                                    prop.Category = PROP_GROUP_ID.FRAMING;
                                    if (!GetIsMetric())
                                    {
                                        prop.Value = CalcSlope(0);
                                        prop.SetRange(0.0, DimDefs.MaxRoofSlope, 31.75);
                                        prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                                    }
                                    else
                                    {
                                        prop.PropType = PROP_TYPE.DECIMAL;
                                        double newSlope = CalcSlope(0);
                                        prop.Value = s.SlopeToDegree(newSlope);
                                        prop.SetRange(0.0, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                        prop.DecimalPlaces = 1;
                                    }
                                    break;
                                case RoofType.Turret:
                                    prop.Category = PROP_GROUP_ID.FRAMING;
                                    if (!GetIsMetric())
                                    {
                                        prop.Value = CalcTurretSlope();
                                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlope, 127.0);
                                        prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                                    }
                                    else
                                    {
                                        prop.PropType = PROP_TYPE.DECIMAL;
                                        double newSlope = CalcTurretSlope();
                                        prop.Value = s.SlopeToDegree(newSlope);
                                        prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                                        prop.DecimalPlaces = 1;
                                    }
                                    break;
                            }
                        }
                    }
                    break;


                case PropID.SlopeUpper:   // GAMBREL roofs
                    if (_roofType == RoofType.Gambrel)
                    {
                        if (!GetIsMetric())
                        {
                            // The upper gambrel slope is read from index 1 only when at least one
                            // ridge exists; otherwise the value is left as passed in, while range
                            // and units are still set.
                            if (_ridgeCount > 0)
                                prop.Value = CalcSlope(1);
                            // Gambrel slopes are capped by MaxGambrelSlope in imperial mode but by
                            // MaxRoofSlopeDegrees in metric mode.
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxGambrelSlope, DimDefs.MinRoofSlope);
                            prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                        }
                        else
                        {
                            prop.PropType = PROP_TYPE.DECIMAL;
                            if (_ridgeCount > 0)
                            {
                                double newSlope = CalcSlope(1);
                                prop.Value = s.SlopeToDegree(newSlope);
                            }
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                            prop.DecimalPlaces = 1;
                        }
                    }
                    break; 

                case PropID.SlopeLower:   // GAMBREL roofs
                    if (_roofType == RoofType.Gambrel)
                    {
                        if (!GetIsMetric())
                        {
                            prop.Value = CalcSlope(0);
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxGambrelSlope, DimDefs.MinRoofSlope);
                            prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                        }
                        else
                        {
                            prop.PropType = PROP_TYPE.DECIMAL;
                            double newSlope = CalcSlope(0);
                            prop.Value = s.SlopeToDegree(newSlope);
                            prop.SetRange(DimDefs.MinRoofSlope, DimDefs.MaxRoofSlopeDegrees, DimDefs.MinRoofSlope);
                            prop.DecimalPlaces = 1;
                        }
                    }
                    break; 

                case PropID.RafterLength:
                    // Rafter length depends on the roof type: turrets and shed or half-hip roofs
                    // have their own calculations, and all other types use rafter index 0.
                    if (_roofType == RoofType.Turret)
                    {
                        prop.Value = CalcTurretRafterLength();
                    }
                    else if (_roofType == RoofType.Shed || _roofType == RoofType.HalfHip)
                    {
                        prop.Value = CalcShedRafterLength();
                    }
                    else 
                    {
                        prop.Value = CalcRafterLength(0);                       
                    }
                    prop.SetRange(DimDefs.MinPeakDistance, 1.524e+006, DimDefs.MinPeakDistance);
                    break;

                case PropID.RafterLengthUpper:     // GAMBREL roof setting
                    // Gambrel upper rafter is index 1 and lower rafter is index 0; other types
                    // show 0.
                    prop.Value = _roofType == RoofType.Gambrel ? CalcRafterLength(1) : 0;
                    prop.SetRange(DimDefs.MinPeakDistance, 1.524e+006, DimDefs.MinPeakDistance);
                    break;

                case PropID.RafterLengthLower:     // GAMBREL roof setting
                    prop.Value = _roofType == RoofType.Gambrel ? CalcRafterLength(0) : 0;
                    prop.SetRange(DimDefs.MinPeakDistance, 1.524e+006, DimDefs.MinPeakDistance);
                    break;

                case PropID.DutchGableHeight:
                    // Index 1 is used when end 1 is hipped and index 0 otherwise, including when
                    // neither end is hipped.
                    prop.Value = GetDutchHipGableHeight(IsHipEnd(1) ? 1 : 0);  // hip end D is the default
                    prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    break;

                case PropID.HipWidth:
                    prop.Value = _hipWidth;
                    prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    break; 

                case PropID.HipEnds:   // all but single-sided roofs
                    HIP_TYPE hipType;
                    // Both ends hipped gives HIP_BOTH and only end 0 gives HP_END_A; every other
                    // case, including no hipped end, is shown as HP_END_B.
                    if (IsHipEnd(0) && IsHipEnd(1))
                        hipType = HIP_TYPE.HIP_BOTH;
                    else if (IsHipEnd(0))
                        hipType = HIP_TYPE.HP_END_A;
                    else 
                        hipType = HIP_TYPE.HP_END_B;
                    prop.Value = hipType;
                    prop.SortIndex = -1;
                    // Options are built by casting 0, 1 and 2 to HIP_TYPE, so the list follows the
                    // first three numeric values of that enum.
                    for (int i = 0; i < 3; i++)
                        prop.AddOption((HIP_TYPE)i, GetHipTypeUIName((HIP_TYPE)i));
                    break;

                // roof framing: common settings
                case PropID.RoofFramingCenters:
                {
                    bool isStudFraming =  RoofFramingType == RoofConstruction.RFT_STICK_FRAME;
                    // Every framing center known to RoofFramingEnums is offered by index, with a
                    // label resource that depends on the metric flag.
                    for (int i = 0, iCount = RoofFramingEnums.FRC_GetCount(); i < iCount; i++)
                    {
                        FramingCenterID iID = RoofFramingEnums.FRC_GetID(i);
                        prop.AddOption(iID, RC.GetStr(FramingItem.FRMC_GetSketchResID(iID, GetIsMetric())));
                    }
                    // The custom spacing option is added only for gable roofs that are not stick
                    // framed.
                    if (!isStudFraming && _roofType == RoofType.Gable)
                    {
                        prop.AddOption(FramingCenterID.FRMC_CUSTOM, RC.GetStr(FramingCenterID.FRMC_CUSTOM.GetSketchResID()));
                    }
                    // Stick-framed roofs show joist centers from FrameCenterStickID; other framing
                    // types show truss centers from FrameCenterID, so the two spacings are stored
                    // separately.
                    if (isStudFraming)
                    {
                        prop.UIName = RS.SKPROPDEF_ROOF_JOIST_CENTERS;
                        prop.Value = FrameCenterStickID;
                    }
                    else
                    {
                        prop.UIName = RS.SKPROPDEF_ROOF_TRUSS_CENTERS;
                        prop.Value = FrameCenterID;
                    }
                    break;
                }

                case PropID.RoofFramingCustomCenters:     // custom setting for joists and trusses
                    prop.Value = FrameCustomCenters;
                    prop.SetDefaultUnits(SktDimensionUnit.Inch, GetIsMetric());
                    prop.SetRange(DimDefs.MinCustomSpacing, DimDefs.MaxCustomSpacing, DimDefs.MinRoofWidthHeight);
                    break; 

                case PropID.RoofFramingTrussPlies:
                    prop.Value = FrameTrussPlies;
                    prop.SetRange(1.0, DimDefs.MaxTrussPlies, 1);
                    break;

                case PropID.RoofFramingCommonRafter: case PropID.RoofFramingRidgeBeam:
                case PropID.RoofFramingHipRafter: case PropID.RoofFramingCollarTie:
                {
                    string matApID = "";
                    string skddID = "";
                    // Each framing member picks its stored material ID and its SKDD key, then all
                    // four load through the same LoadFromSKDDItems call as sheathing.
                    switch (id)
                    {
                        case PropID.RoofFramingCommonRafter:
                            matApID = CommonRafterMatID;
                            skddID = "SKDDCR";
                            break;
                        case PropID.RoofFramingRidgeBeam:
                            matApID = RidgeBeamMatID;
                            skddID = "SKDDRR";
                            break;
                        case PropID.RoofFramingHipRafter:
                            matApID = HipRafterMatID;
                            skddID = "SKDDHR";
                            break;
                        case PropID.RoofFramingCollarTie:
                            matApID = CollarTieMatID;
                            skddID = "SKDDCT";
                            break;
                    }
                    prop.LoadFromSKDDItems(Host, skddID, matApID, (long)ID, Name, GetLevel());
                    break;
                }

                case PropID.RoofFramingSubFacia:
                    prop.LoadFromSKDDItems(Host, "SKDDRF", SubfasciaMatID, (long)ID, Name, GetLevel());
                    break;

                case PropID.RoofFramingRidgeBeamCount: // count including double and triple joists
                    // Ridge beam counts are offered from 1 to 6, with named labels for 1 to 3; the
                    // hip rafter count below adds 0 for none.
                    prop.AddOption(1, RS.SINGLE); prop.AddOption(2, RS.DOUBLE); prop.AddOption(3, RS.TRIPLE); 
                    prop.AddOption(4, "4"); prop.AddOption(5, "5"); prop.AddOption(6, "6");
                    prop.Value = RidgeBeamCount;
                    break; 

                case PropID.RoofFramingRafterHipCount: // count including double and triple
                    prop.AddOption(0, SktRC.StringNone); prop.AddOption(1, RS.SINGLE); prop.AddOption(2, RS.DOUBLE); prop.AddOption(3, RS.TRIPLE); 
                    prop.AddOption(4, "4"); prop.AddOption(5, "5"); prop.AddOption(6, "6");
                    prop.Value = HipRafterCount;
                    break; 

                case PropID.RoofFramingCollarTiePos:
                    prop.Value = CollarTiePosition;
                    // Collar tie options are built by casting 0 to 4 to CollarTiePosition, so the
                    // list follows that enum's first five numeric values.
                    for (int i = 0; i < 5; i++)
                        prop.AddOption((CollarTiePosition)i, GetRoofCollarTieTypeUIName((CollarTiePosition)i));
                    break;

                case PropID.RoofFramingType:
                    // Custom roofs get no framing type options or value.
                    if (_roofType != RoofType.Custom)
                    {
                        // Gambrel, multiple-slope, turret and barrel roofs are offered only truss
                        // and stick framing; other types get the first three RoofConstruction
                        // values, made by casting 0 to 2.
                        if (_roofType == RoofType.Gambrel || _roofType == RoofType.MultipleSlope ||
                            _roofType == RoofType.Turret || _roofType == RoofType.Barrel)
                        {
                            prop.AddOption(RoofConstruction.RFT_TRUSS, RC.GetStr(RoofConstruction.RFT_TRUSS.GetSketchResID()));
                            prop.AddOption(RoofConstruction.RFT_STICK_FRAME, RC.GetStr(RoofConstruction.RFT_STICK_FRAME.GetSketchResID()));
                        }
                        else
                        {
			                for (int i = 0; i < 3; i++)
                            {
                                RoofConstruction rcTest = (RoofConstruction)i;
				                string test = RC.GetStr(rcTest.GetSketchResID());
                                prop.AddOption(rcTest, test);
			                }
                        }
                        prop.Value = RoofFramingType;
                    }
                    break;
 
                // roof framing walls
                case PropID.WallConstruction:
                    if (_roofType != RoofType.Custom)
                    {
                        // Wall construction is read from GetRoofWallConstruction; a result of -1
                        // marks the row as mixed. In metric mode the framed choice is shown with
                        // the timber-stud label, and a framed option with the resource label is
                        // also added when the host has the RoofingEngineering feature.
                        prop.Value = GetRoofWallConstruction();
                        prop.AddOption(WallConstructionID.WC_NONE, RC.GetStr(WallConstructionID.WC_NONE.GetSketchResID()));
                        if (GetIsMetric())
                        {    
                            prop.AddOption(WallConstructionID.WC_FRAMED, RS.YES_TIMBER_STUD);
                            if (Host.HasFeature(ClientFeature.RoofingEngineering))
                                prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
                        }
                        else
                        {
                            prop.AddOption(WallConstructionID.WC_FRAMED, RC.GetStr(WallConstructionID.WC_FRAMED.GetSketchResID()));
                        }
                        if ((int)GetRoofWallConstruction() == -1) prop.IsMultipleValue = true;
                        // If the label doesn't already contain the roof-wall text, the title-cased
                        // wall word in it is replaced with the roof-wall text.
                        if (!prop.UIName.Contains(RS.ROOF_WALL))
                        {
                            string toFind = s.StringToTitle(RS.SKWALL_WALL);
                            prop.UIName = prop.UIName.Replace(toFind, RS.ROOF_WALL);
                        }
                    }
                    break;

                // misc. categorized roof properties
                case PropID.RoofColor:
                    // Color, texture and render material are all placed in the Display group with
                    // roof-specific labels.
                    prop.Value = _color;
                    prop.UIName = RS.SKPROPDEF_ROOF_COLOR;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.RoofTexture:
                    prop.Value = _textureID;
                    prop.UIName = RS.SKPROPDEF_ROOF_TEXTURE;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.RenderMaterial: case PropID.RenderMaterialRoof:
                    // Both render material IDs show the same _renderMaterialSurface value.
                    prop.Value = _renderMaterialSurface;
                    prop.UIName = RS.SKPROPDEF_RENDER_MATERIAL_ROOF;
                    prop.Category = PROP_GROUP_ID.DISPLAY;
                    break;

                case PropID.ExtendRoofWalls: 
                    prop.Value = ExtendRoofWalls;
                    break; 

                case PropID.RoofWallHeight: 
                {
                    // True means the wall height is set automatically and false means it is set
                    // manually. The measure part is read-only while AutoExtendWalls is on, so a
                    // height can only be typed in manual mode.
                    prop.AddOption(true, RS.SKPROPDEF_EXTEND_ROOF_WALLS_AUTO);
                    prop.AddOption(false, RS.SKPROPDEF_EXTEND_ROOF_WALLS_MANUAL);
                    prop.SetRange(0.0, 1.524e+006, DimDefs.MinRoofWidthHeight);
                    MeasureWithOpt wallHeight = new MeasureWithOpt(RoofWallHeight, AutoExtendWalls);
                    wallHeight.MeasureReadOnly = AutoExtendWalls;
                    prop.Value = wallHeight;
                    prop.Category = PROP_GROUP_ID.FRAMING;
                    prop.SubGroup = PropSubGroupID.None;
                    break;
                }

                // default to parent roof properties handling for others
                default:
                    // Unhandled IDs return the base result directly, so the lock, read-only and
                    // image settings below are never applied to them here.
                    return base.GetProperty(id, prop);
            }
            // Third-party roofs force every handled row to read-only, which overrides the ReadOnly
            // = false set for RoofSpan; otherwise each row keeps its own ReadOnly and gets its
            // lock state from GetLockedSetting.
            if (ThirdParty)
                prop.ReadOnly = true;
            else prop.LockState = GetLockedSetting(id);
            // The image depends on both the roof type and the property ID; the title comes back
            // through matName.
            prop.ImageResID = GetImageResID(_roofType, id, out matName);
            prop.ImageTitle = matName;
            // Returns true for every handled ID, even when its case set nothing, such as HipLength
            // on a non-turret roof.
            return true;
        }
    }
}
