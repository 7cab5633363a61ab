/*
 * Recalculates gambrel, shed and turret roof geometry after one property is edited, and chooses
 * which unlocked properties absorb the change. A gambrel span edit runs SaveGambrel_Span. That
 * method either only moves footprint sides, or derives a lower ridge from the two slopes through
 * SetGambrelSlopes into SetGambrel_Ridge, which stores three ridges and both eave heights. Shed
 * savers try a fixed order of fallbacks keyed on which of rafter length, eave heights and span are
 * locked, and resize through SaveShed_AdjustWidth. Turret savers map the edited property and the
 * first unlocked group to a SetTurret_ method. With trial set, most branches only validate or
 * record auto-adjust messages instead of writing.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Utils;
using Sketch.Sys;
using Sketch.Data.Res;
using static Sketch.Data.Res.RS;
using static Sketch.Interface.Extras.SktMath;
using static Sketch.Interface.Extras.SktMathExt;

namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2
    {

        //
        // distToLower  dist from A eave to lower ridge
        // span   span of roof
        //
        Result SetGambrel_Ridge(double upperHeight, double lowerHeight, double distToLower,
                                double minEave, double span, bool trial)
        {// CPP DropOverrideBZ.cpp 753-851
            // Span must be positive before it is used as a divisor at the ratio step; zero or
            // negative spans fail here.
            if (SktMathExt.LE0(span))
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);	// Roof is too small.
            // The lower ridge must sit strictly before the midpoint, where the upper ridge goes. A
            // distance equal to half the span is rejected, so the outer ridges never meet the
            // middle one.
            if (!SktMathExt.LT(distToLower, span / 2.0))
                return new Result(ResultCodes.RC_LOWER_RIDGE_PAST_MIDPOINT, IDS_LOWER_RIDGE_PAST_MIDPOINT);
            // Ratio stores the lower ridge as a fraction of the span; with span 24 and distToLower
            // 6 it is 0.25.
            var ratio = distToLower / span;
            if (!SktMathExt.Range0_1(ratio))
                return new Result(ResultCodes.RC_INVALID_RAFTER_LENGTHS, IDS_INVALID_RAFTER_LENGTHS);
            // Heights must not increase going down from the peak. Equal heights pass, but a lower
            // ridge above the peak or an eave above the lower ridge fails.
            if (DoubleGT(lowerHeight, upperHeight) || DoubleGT(minEave, lowerHeight))
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT, null);
            // With trial set, every check above still runs but nothing is written, so a caller can
            // test a value before committing it.
            if (!trial)
            {
                SetEaveHeight(Side.A, minEave);
                SetEaveHeight(Side.B, minEave);

                // The three ridges mirror each other about the middle. With ratio 0.25 they sit at
                // 0.25, 0.5 and 0.75 of the span; the outer two share lowerHeight and the middle
                // one carries upperHeight.
                _ridges[0].height = lowerHeight;
                _ridges[0].position = ratio;
                _ridges[1].height = upperHeight;
                _ridges[1].position = 0.5;
                _ridges[2].height = lowerHeight;
                _ridges[2].position = 1.0 - ratio;
                // _ridgeCount marks the first three entries of _ridges as the active ones.
                _ridgeCount = 3;
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Length of the slope lines SetGambrelSlopes intersects: unit length, since IntersectsXY
        /// finds their meeting point beyond their ends as well.
        /// </summary>
        private const double ExtendLines = 1.0;

        /// <summary>
        /// Finds the lower ridge of a gambrel where the lower slope, rising from the A eave, meets
        /// the upper slope, falling from the peak at mid-span, and hands that point to
        /// SetGambrel_Ridge. Coordinates are local: x runs from the A eave along the span and y is
        /// height above eaveHeight. Example: span 24, peak 10 above the eave, lower slope rising 2
        /// per unit of run and upper slope 0.5. The lines y = 2x and y = 4 + 0.5x cross at about
        /// (2.67, 5.33), so the lower ridge sits 2.67 from the A eave and 5.33 above it.
        /// </summary>
        Result SetGambrelSlopes(double upperHeight, double eaveHeight, double upperSlope, double lowerSlope, double span, bool trial)
        {// CPP DropOverrideBZ.cpp 853-893 
            // The lower slope line starts at the A eave, the origin of the local frame.
            PointD lowerSlopeIntercept = PointD.Origin;
            // The direction vector is built as a run of one foot (SKU_PER_FOOT) against a rise of
            // the slope value, so slope reads as rise per foot of run.
            PointD ls = new PointD(SkConstants.SKU_PER_FOOT, lowerSlope, 0.0).NormalizeXY();
            LineSeg lowerSlopeLine = new LineSeg(lowerSlopeIntercept, ls,ExtendLines);

            //  get the slopes; note that slope is always negative
            PointD upperSlopeIntercept = new PointD(span / 2.0, upperHeight - eaveHeight, 0.0);
            // The upper slope direction uses the same one-foot run as the lower one.
            PointD us = new PointD(SkConstants.SKU_PER_FOOT, upperSlope, 0.0).NormalizeXY();
            // Negating the direction makes the upper line run from the peak back toward the A
            // side; for a positive upperSlope it also heads downward.
            LineSeg upperSlopeLine = new LineSeg(upperSlopeIntercept, -us, ExtendLines);
            // Only the found flag and the crossing point are used below, and the crossing may lie
            // beyond either unit-length segment.
            var found = lowerSlopeLine.IntersectsXY(upperSlopeLine, out var segIdx, out var extended, out var pointOfIntersect);

            //
            //  No Intercept, Invalid Roof
            //
            if (!found)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);// Roof is too small.

            //
            //  Lines Cross Above Eave, Invalid Roof
            //
            if (pointOfIntersect.Y > upperHeight - eaveHeight)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);// Roof is too small.

            //
            //  Try New Lower Ridge Position
            //
            double newRidgeHeight = eaveHeight + pointOfIntersect.Y;
            // X is measured from the A eave, so it goes in as SetGambrel_Ridge's distToLower. The
            // midpoint check there then rejects a crossing at or past mid-span.
            double newRidgePosition = pointOfIntersect.X;
            // trial passes straight through, so a trial call validates the derived ridge without
            // storing it.
            return SetGambrel_Ridge(upperHeight, newRidgeHeight, newRidgePosition, eaveHeight, span, trial);
        }



        /// <summary>Offsets depend on values in base class fpLeft, fpRight</summary>
        Result SetGambrel_Rafter(double upperRafter, double lowerRafter, double upperSlope, double lowerSlope, bool trial)
        {// CPP DropOverrideBZ.cpp 900-963
            // A trial call returns success without computing or checking anything, so rafter
            // lengths are only validated on a real save.
            if (trial)
                return new Result(ResultCodes.RC_OK, null);
            // Each call returns a horizontal run and, through the out value, the rise of that
            // rafter at its slope. The third argument differs between the upper and lower rafter.
            double upperSpan = CalcSpanFromRafterLength(upperSlope, upperRafter, -1, out var upperHeight);
            double lowerSpan = CalcSpanFromRafterLength(lowerSlope, lowerRafter, 0, out var lowerHeight);
            // The roof is symmetric about the middle ridge, so the full span is twice the run from
            // eave to peak: runs of 5 and 7 give a span of 24.
            double span = (upperSpan + lowerSpan) * 2;
            double width = CalcWidth();
            // The width change is split equally between the two sides. A span of 24 against a
            // current width of 20 moves sides 0 and 2 by 2 each, measured against the ridge line
            // fetched with index 1.
            double offset_dist = (span - width) / 2;
            // The middle ridge line is read before either side moves, so both offsets use the same
            // reference.
            GetRidgeLine(out LineSeg middleRidgeLine, 1, false);
            OffsetFPSide(0, offset_dist, middleRidgeLine);
            OffsetFPSide(2, offset_dist, middleRidgeLine);
            // The peak height is the sum of both rises, the lower rise becomes the lower-ridge
            // height, and the lower run becomes the distance from the A eave. The ridges are
            // always written here, since a trial call returned earlier.
            return SetGambrel_Ridge(upperHeight + lowerHeight, lowerHeight, lowerSpan, false);
        }




        /// <summary>
        /// Places the lower ridge so that the lower and upper rafters, at the given lengths, join
        /// the eave to the peak at upperHeight. It works in a frame with the A eave at the origin
        /// and heights measured above the lower of the two eaves. With invert set, the rafter order
        /// is swapped and the found point is mirrored across the eave-to-peak line.
        /// </summary>
        private Result SetGambrel_Rafter(double upperHeight, double upperLength, double lowerLength, bool invert, bool trial)
        {//CPP DropOverrideBZ.cpp 1061-1237
            var res = new Result();		// first code has default result of OK
            // The lower eave is the reference height, so both rafters are measured from it.
            double eaveHeights_min = Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B));
            double width = CalcWidth();
            // This is the vector from the eave to the peak: half the width across and the rise
            // above the lower eave. It is later overwritten with the lower-ridge point.
            var baseRidgeStart = new PointD(width / 2.0, upperHeight - eaveHeights_min, 0);
            // This is the chord from eave to peak, which must form a triangle with the two
            // rafters. Half width 12 and rise 5 give 13. Rafters 8 and 7 pass, since 15 > 13 and 1
            // < 13; rafters 10 and 2 fail, since 12 is not above 13.
            double upperToLowerRidge = baseRidgeStart.Magnitude;
            // The rafter-length error is set before any test, so each early return below carries
            // it without setting it again.
            res.Set(ResultCodes.RC_INVALID_RAFTER_LENGTHS, IDS_INVALID_RAFTER_LENGTHS);
            if (upperLength <= 0 || lowerLength <= 0) // invalid rafter length
                return res;
            // check for the factored angles going over 90 degrees:
            if (SktMathExt.GT(upperLength + lowerLength, upperToLowerRidge) && SktMathExt.LT(Math.Abs(upperLength - lowerLength), upperToLowerRidge))
            {
                // the angle factors fine

                if (!invert)
                {
                    // On success, baseRidgeStart is read afterwards as the lower-ridge point in
                    // the eave-relative frame.
                    if (!CalcRidgeFromRafters(ref baseRidgeStart, lowerLength, upperLength))//FindIntercept
                    {
                        return res;
                    }
                }
                else
                {
                    var baseRidgeEnd = PointD.Origin;
                    // This is the same search with the rafter order swapped; its point is then
                    // reflected below.
                    if (!CalcRidgeFromRafters(ref baseRidgeStart, upperLength, lowerLength))//FindIntercept
                        return res;
                    var upperRidgeEnd = new PointD(width / 2, upperHeight - eaveHeights_min, 0);
                    var upperRidgeLine = new LineSeg(baseRidgeEnd, upperRidgeEnd);

                    // Reflects the found point across the eave-to-peak chord. SnapPoint gives the
                    // point's foot on the chord, and adding the point-to-foot vector to the foot
                    // lands the same distance on the other side. With foot (6, 4), point (6, 6)
                    // maps to (6, 2).
                    baseRidgeEnd = baseRidgeStart;
                    upperRidgeEnd = upperRidgeLine.SnapPoint(baseRidgeEnd, 1e-06);
                    baseRidgeStart = PointD.Vector(baseRidgeEnd, upperRidgeEnd);
                    baseRidgeStart += upperRidgeEnd;
                }
                // Converts back to an absolute height by adding the lower eave. A lower ridge
                // above the peak is rejected with the rafter error.
                double lower_height = baseRidgeStart.Y + eaveHeights_min;
                if (DoubleGT(lower_height, upperHeight))
                {//The height of the roof is greater than the peak height of the roof
                    return res;
                }
                // The X of the lower-ridge point is its distance from the A eave, and it is used
                // as the ridge distance.
                var span = baseRidgeStart.X;
                // res is replaced by the ridge result, so a ridge validation failure takes the
                // place of the rafter error code. Bit value 4 in _flags is set only after a
                // successful non-trial save.
                res = SetGambrel_Ridge(upperHeight, lower_height, span, trial);
                if (!res.IsError() && !trial)
                {
                    //if we specified a roof height, that means the user specified bottom to bottom rafters rather
                    //than bottom to height, so the height of the roof is:
                    SetFlag(ref _flags, 4u);
                }
            }
            // If the triangle test fails, res still holds the rafter-length error set above.
            return res;
        }



        /// <summary>
        /// Shorthand for the full overload with afterWidthChange false, so footprint sides may be
        /// moved.
        /// </summary>
        Result SaveGambrel_Span(bool trial, ref int caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {                                                                                                                                 //CPP DropOverrideBZ.cpp 1298-1441
            return SaveGambrel_Span(trial, ref caseNum, p, out autoAdjProps, false);
        }




        /// <summary>
        /// Chooses how a new gambrel span is absorbed. caseNum is the first case to try, and on
        /// return it holds the case used. Case 1 applies when the slopes, lower-ridge distance and
        /// both rafter lengths are free; case 2 applies when the lower-ridge distance, lower-ridge
        /// height and rafter lengths are free. A caller can pass a higher caseNum to skip earlier
        /// cases. autoAdjProps lists the properties the chosen case recalculates.
        /// </summary>
        Result SaveGambrel_Span(bool trial, ref int caseNum, SaveGambrelParams p, out PropID[] autoAdjProps, bool afterWidthChange)
        {                                                                                                                                 //CPP DropOverrideBZ.cpp 1298-1441    
            // autoAdjProps stays null until a case is chosen, so the failure path returns no
            // adjustable properties.
            autoAdjProps = null;
            PropID[] adjProps;

            adjProps = new PropID[] { PropID.SlopeLower, PropID.SlopeUpper, PropID.LowerRidgeDistance,	// dist from A
                 PropID.RafterLengthUpper, PropID.RafterLengthLower };
            // A caseNum of 0 or 1 tries this case; any locked property in the group sends control
            // on to case 2.
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1; // 1st slop
                             // both slopes of angle are read-only
                             // set ridges to match rise
                autoAdjProps = adjProps;
                // Case 1 keeps the ridges as stored and only moves footprint sides 0 and 2 by half
                // the span change about the middle ridge; a span of 30 against a width of 24 moves
                // each side by 3. Nothing moves in trial mode or when afterWidthChange is set.
                if (!afterWidthChange && !trial)
                {
                    GetRidgeLine(out LineSeg middleRidgeLine, 1, false);
                    double width = CalcWidth();
                    double offset_dist = (p.span - width) / 2;
                    OffsetFPSide(0, offset_dist, middleRidgeLine);
                    OffsetFPSide(2, offset_dist, middleRidgeLine);
                }
                return new Result(ResultCodes.RC_OK, null);
            }

            adjProps = new PropID[] { PropID.LowerRidgeDistance, PropID.LowerRidgeHeight,
             PropID.RafterLengthUpper, PropID.RafterLengthLower};
            // Case 2 recomputes the lower ridges from the stored slopes through SetGambrelSlopes
            // using p.span. It then moves the footprint sides only if that succeeded, so a
            // rejected slope pair leaves the footprint as it was.
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2; // 2nd middle slope
                autoAdjProps = adjProps;
                // either slope of angle can be read-only
                Result sasRc = SetGambrelSlopes(p.upperRidgeHeight, p.eaveHeight,
                    p.upperSlope, p.lowerSlope, p.span, trial);
                if (!afterWidthChange && !trial && sasRc.Code == ResultCodes.RC_OK)
                {
                    GetRidgeLine(out LineSeg middleRidgeLine, 1, false);
                    double width = CalcWidth();
                    double offset_dist = (p.span - width) / 2;
                    OffsetFPSide(0, offset_dist, middleRidgeLine);
                    OffsetFPSide(2, offset_dist, middleRidgeLine);
                }
                return sasRc; // middle ridge sets min rise adjustment
            }

            // 100 marks that no case applied.
            caseNum = 100;
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);	// inconsistent input to Gambrel Roof Calculator
        }



        //****************************************
        //          SHED ROOF SETTERS
        //****************************************
        //Order of checks might go

        // order
        // ROOEF_SPAN -> RAFTER_LENGTH -> [EAVE_HEIGHT_RIGHT, EAVE_HEIGHT_LEFT] ->
        // SLOPE ->

        //
        // this method should only be called when EAVE_HEIGHT_RIGHT, _LEFT, and ROOF_SPAN are LOCKED any of the others can be locked too
        //
        Result SaveShed_RoofSpan(bool trial, double oldSpan, double newSpan, bool setSpan, double rafterLength,
            double slope,//HAVE TO CALC
            double lEaveHeight, double rEaveHeight,//HAVE TO CALC
            Properties dependentProps)//HAVE TO CALC
        {// CPP DropOverrideBZ.cpp 1463-1569 Method 2
            // Rebuilds a shed roof for a new span. modifyLeftSide is true when the left eave
            // height is locked; it selects which eave is recomputed and which footprint side
            // moves. oldSpan is only read when setSpan is true. The loop holds up to two checks: N
            // == 0 for rafter-length freedom and N == 1 for the eave heights.
            bool modifyLeftSide = IsPropertyLocked(PropID.EaveHeightLeft);
            //	eave heights can't be modified
            if (SktMathExt.LE0(newSpan))
                return new Result(ResultCodes.RC_VALIDATION_FAILED, ROOF_DIM_INVALID);
            // For a Shed roof, the first pass turns N from 0 to 1 and the increment then ends the
            // loop, so only the eave-height check runs. Other roof types run N = 0 and then N = 1.
            for (var N = 0; N < 2; ++N)
            {
                if (_roofType == RoofType.Shed) //Skipping N==0 ie, dont check rafter span
                    N = (N + 1) % 2;

                if (N == 0) //Check rafter span
                {
                    if (!IsPropertyLocked(PropID.RafterLength) && !IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength))
                    {
                        if (trial)
                            SetAutoAdjMessage(dependentProps, PropID.RafterLength, _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength);
                        // The footprint moves by the raw span change on one side: the right side
                        // (index 2) when the left eave is locked, else the left side (index 0). A
                        // span change from 20 to 24 offsets that side by 4.
                        if (setSpan) //
                        {
                            int iSide = modifyLeftSide ? 2 : 0;
                            OffsetFPSide(iSide, newSpan - oldSpan);
                        }
                        return new Result(ResultCodes.RC_OK, null);
                    }
                }
                else if (N == 1)//Check Eave Heights
                {
                    // With both eave heights locked, neither eave can take the change, so this
                    // check is skipped.
                    if (IsPropertyLocked(PropID.EaveHeightRight) && modifyLeftSide)
                        continue;
                    if (!IsPropertyLocked(PropID.RafterLength))
                    {
                        if (trial)
                            SetAutoAdjMessage(dependentProps, modifyLeftSide ? PropID.EaveHeightLeft : PropID.EaveHeightRight, PropID.RafterLength);
                        else
                        {
                            // The locked eave stays put and the other is set from the slope's rise
                            // over the new span, leaving the left eave offsetHeight above the
                            // right.
                            double offsetHeight = CalcHeightFromSlope(slope, newSpan);
                            if (modifyLeftSide)
                                rEaveHeight = lEaveHeight - offsetHeight;
                            else
                                lEaveHeight = rEaveHeight + offsetHeight;
                            // With setSpan, the eaves and width go through SaveShed_AdjustWidth;
                            // otherwise only the eave heights change.
                            if (setSpan)
                                SaveShed_AdjustWidth(modifyLeftSide, lEaveHeight, rEaveHeight, newSpan);
                            else
                            {
                                SetEaveHeight(Side.A, lEaveHeight);
                                SetEaveHeight(Side.B, rEaveHeight);
                            }
                        }
                        return new Result(ResultCodes.RC_OK, null);
                    }
                }
            }//Loop for model

            // Same as calcRafterLength except it compares newEaveHeight with rafter length
            if (IsPropertyLocked(PropID.EaveHeightRight) && modifyLeftSide)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            // This fallback takes the rise from the rafter length instead of the slope.
            if (!IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength))
            {
                // A rafter cannot be shorter than the span it crosses, so a span greater than the
                // rafter length fails.
                if (DoubleGT(newSpan, rafterLength))
                    return new Result(ResultCodes.RC_VALIDATION_FAILED, INVALID_SLED_ROOF_SLOPE_LENGTH);
                if (trial)
                    SetAutoAdjMessage(dependentProps, modifyLeftSide ? PropID.EaveHeightLeft : PropID.EaveHeightRight,
                             _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength);
                else
                {
                    // The rise comes from the rafter length and span and is applied to the
                    // unlocked eave, as in the slope branch above. The width change here always
                    // moves side 0.
                    double offsetHeight = CalcHeightFromRafterLen(rafterLength, newSpan);
                    if (modifyLeftSide)
                        rEaveHeight = lEaveHeight - offsetHeight;
                    else
                        lEaveHeight = rEaveHeight + offsetHeight;
                    if (setSpan)
                        SaveShed_AdjustWidth(true, lEaveHeight, rEaveHeight, newSpan);
                    else
                    {
                        SetEaveHeight(Side.A, lEaveHeight);
                        SetEaveHeight(Side.B, rEaveHeight);
                    }
                }
                return new Result(ResultCodes.RC_OK, null);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }




        /// <summary>
        /// Applies a new shed rafter length through three fallbacks. First, SetShed_Rafter moves
        /// the unlocked eave. Otherwise the span and the free eave are reworked from the stored
        /// slope. Otherwise the span is derived from the rafter and the current eave difference.
        /// Each fallback is skipped when its properties are locked, and if all three are blocked
        /// the method returns a validation failure.
        /// </summary>
        Result SaveShed_RafterLength(bool trial, double rafterLength,
            double slope,//HAVE TO CALC
            double lEaveHeight, double rEaveHeight,//HAVE TO CALC
            Properties dependentProps)//HAVE TO CALC
        {//CPP DropOverrideBZ.cpp 1572-1630 Method 3
            // A locked left eave means the right eave is the one recomputed; with both eaves
            // locked, the first two branches are blocked.
            bool modifyLeftSide = IsPropertyLocked(PropID.EaveHeightLeft);
            if (!IsPropertyLocked(PropID.EaveHeightRight) || !modifyLeftSide)
            {
                if (!IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength))
                {
                    if (trial)
                        SetAutoAdjMessage(dependentProps, modifyLeftSide ? PropID.EaveHeightLeft : PropID.EaveHeightRight,
                            _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength);
                    return SetShed_Rafter(rafterLength, rEaveHeight, lEaveHeight, modifyLeftSide, trial);
                }
            }
            // The second branch reports success without checking the width and eave it derives.
            if (!IsPropertyLocked(PropID.EaveHeightRight) || !modifyLeftSide)
            {
                if (!IsPropertyLocked(PropID.RoofSpan))
                {
                    SaveShed_RafterOrSlope_AdjustWidth(modifyLeftSide, trial, dependentProps,
                        rafterLength, rEaveHeight, lEaveHeight, slope);
                    return new Result(ResultCodes.RC_OK, null);
                }
            }
            if (!IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength) && !IsPropertyLocked(PropID.RoofSpan))
            {
                // The rise is the left minus the right eave. A rafter no longer than that rise has
                // no horizontal run, so it fails.
                var rise = lEaveHeight - rEaveHeight;
                if (rafterLength <= rise)
                    return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
                double newSpan = CalcSpanFromRafterLengthAndHeight(rafterLength, rise);
                // A derived span below DimDefs.MinRoofWidthHeight is rejected before anything is
                // written.
                if (newSpan < DimDefs.MinRoofWidthHeight)
                    return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
                if (trial)
                    SetAutoAdjMessage(dependentProps, PropID.RoofSpan,
                        _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength);
                else
                    SaveShed_AdjustWidth(false, lEaveHeight, rEaveHeight, newSpan);
                return new Result(ResultCodes.RC_OK, null);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);

        }



        /// <summary>
        /// Recomputes the shed width and the free eave from a rafter length and slope. With
        /// upperEaveLocked set, the left eave is kept and the right one lowered; otherwise the
        /// right eave stays and the left is raised. Trial mode only records that the span
        /// auto-adjusts.
        /// </summary>
        void SaveShed_RafterOrSlope_AdjustWidth(bool upperEaveLocked, bool trial,
            Properties dependentProps, double rafterLength, double rEaveHeight, double lEaveHeight,
                    double slope)

        {
            if (trial)
            {
                SetAutoAdjMessage(dependentProps,
                   upperEaveLocked ? PropID.EaveHeightLeft : PropID.EaveHeightRight,
                   PropID.RoofSpan);
                return;
            }
            double eaveHeightDelta;
            double newWidth;
            // An exactly zero slope is flat: the rafter spans the whole width and both eaves end
            // at the same height.
            if (slope == 0)
            {
                newWidth = rafterLength;
                eaveHeightDelta = 0;
            }
            else newWidth = CalcSpanFromRafterLength(slope, rafterLength, -1, out eaveHeightDelta);
            // For example, a left eave locked at 10 and a rise of 3 set the right eave to 7.
            if (upperEaveLocked)
                rEaveHeight = lEaveHeight - eaveHeightDelta;
            else
                lEaveHeight = rEaveHeight + eaveHeightDelta;
            // Width changes are always taken on side 0 here, whichever eave was kept.
            SaveShed_AdjustWidth(true, lEaveHeight, rEaveHeight, newWidth);
        }





        /// <summary>
        /// Applies a new shed slope with the same fallback order as the rafter-length saver. First
        /// SetShed_Slope moves an eave, then the span and eave are reworked from rafter and slope,
        /// and last the span is derived from the slope and the current eave difference.
        /// </summary>
        Result SaveShed_Slope(bool trial, double rafterLength,
            double slope,//HAVE TO CALC
            double lEaveHeight, double rEaveHeight,//HAVE TO CALC
            Properties dependentProps)//HAVE TO CALC
        {// cppish  SaveDropOverrideForShed (case PIT_PTY_ANGLE)//  CPP DropOverrideBZ.cpp 1633-1770 Method 4
            bool modifyLeftSide = IsPropertyLocked(PropID.EaveHeightLeft);
            if (!modifyLeftSide || !IsPropertyLocked(PropID.EaveHeightRight))
            {
                if (!IsPropertyLocked(PropID.RafterLength)) // lock lowest value
                {
                    if (trial)
                        SetAutoAdjMessage(dependentProps, modifyLeftSide ? PropID.EaveHeightLeft : PropID.EaveHeightRight,
                                            PropID.RafterLength);
                    // The last argument repeats the left-eave lock state already held in
                    // modifyLeftSide.
                    return SetShed_Slope(slope, rEaveHeight, lEaveHeight, IsPropertyLocked(PropID.EaveHeightLeft), trial);
                }
            }

            if (!modifyLeftSide || !IsPropertyLocked(PropID.EaveHeightRight))
            {
                if (!IsPropertyLocked(PropID.RoofSpan)) // lock lowest value
                {
                    SaveShed_RafterOrSlope_AdjustWidth(modifyLeftSide, trial, dependentProps,
                        rafterLength, rEaveHeight, lEaveHeight, slope);
                    return new Result(ResultCodes.RC_OK, null);
                }
            }

            // The last fallback keeps both eave heights and changes only the span; it needs both
            // rafter length and span unlocked.
            if (!IsPropertyLocked(PropID.RafterLength) && !IsPropertyLocked(PropID.RoofSpan))
            {
                if (trial)
                    SetAutoAdjMessage(dependentProps, PropID.RoofSpan, PropID.RafterLength);
                else
                {
                    // A zero slope is rejected before a span is derived from it; this check runs
                    // only on the non-trial path.
                    if (SktMathExt.EQ0(slope))
                        return new Result(ResultCodes.RC_VALIDATION_FAILED, INVALID_GABLE_ROOF_SLOPE);
                    double newSpan = CalcSpanFromSlopeAndHeights(slope, lEaveHeight, rEaveHeight);
                    SaveShed_AdjustWidth(true, lEaveHeight, rEaveHeight, newSpan);
                }
                return new Result(ResultCodes.RC_OK, null);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }




        Result SaveShed_EaveHeight(bool trial, bool leftEaveChanged,
            double rafterLength,
            double slope,//HAVE TO CALC
            double lEaveHeight, double rEaveHeight,//HAVE TO CALC
            Properties dependentProps)//HAVE TO CALC
        {//CPP DropOverrideBZ.cpp 1773-1855  Method 5
            // The left eave is the high side of a shed, so a left eave below the right fails at
            // once; equal heights pass here.
            if (lEaveHeight < rEaveHeight)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, SKT_RESULT_BAD_EAVE_UPPER_LOWER);

            // In the first fallback, with rafter length unlocked, both eaves are written as given.
            if (!IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength) && !IsPropertyLocked(PropID.RafterLength)) // lock lowest value
            {
                if (trial)
                    SetAutoAdjMessage(dependentProps, _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength,
                                        PropID.RafterLength);
                else
                {
                    SetEaveHeight(Side.A, lEaveHeight);
                    SetEaveHeight(Side.B, rEaveHeight);
                }
                return new Result(ResultCodes.RC_OK, null);
            }

            // In the second fallback, if the eave opposite the edited one is unlocked, both eaves
            // shift by the same amount and keep their difference. Moving the left eave from 10 to
            // 12 with the right at 8 moves both up 2, to 12 and 10.
            if (leftEaveChanged ? !IsPropertyLocked(PropID.EaveHeightRight) : !IsPropertyLocked(PropID.EaveHeightLeft))
            {
                if (trial)
                    SetAutoAdjMessage(dependentProps, leftEaveChanged ?
                                PropID.EaveHeightLeft : PropID.EaveHeightRight);
                else
                {
                    // The delta is the edited eave's new value minus its stored one, read before
                    // either eave is written.
                    double deltaHeight = leftEaveChanged ? lEaveHeight - GetEaveHeight(Side.A) : rEaveHeight - GetEaveHeight(Side.B);
                    SetEaveHeight(Side.A, GetEaveHeight(Side.A) + deltaHeight);
                    SetEaveHeight(Side.B, GetEaveHeight(Side.B) + deltaHeight);
                }
                return new Result(ResultCodes.RC_OK, null);
            }

            // The third fallback keeps the new eaves and reworks the span from slope and rise.
            // Equal eaves or a zero slope are rejected before the span is derived.
            if (!IsPropertyLocked(PropID.RafterLength) && !IsPropertyLocked(PropID.RoofSpan))
            {
                if (trial)
                    SetAutoAdjMessage(dependentProps, PropID.RoofSpan, PropID.RafterLength);
                else
                {
                    if (SktMathExt.EQ(lEaveHeight, rEaveHeight) || SktMathExt.EQ0(slope))
                        return new Result(ResultCodes.RC_VALIDATION_FAILED, INVALID_GABLE_ROOF_SLOPE);
                    double newSpan = CalcSpanFromSlopeAndHeights(slope, lEaveHeight, rEaveHeight);
                    SaveShed_AdjustWidth(leftEaveChanged, lEaveHeight, rEaveHeight, newSpan);
                }

                return new Result(ResultCodes.RC_OK, null);
            }

            // The fourth fallback derives the span from rafter length and rise. The
            // rafter-versus-rise check also runs in trial mode, after the message is recorded.
            if (!IsPropertyLocked(_roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength) && !IsPropertyLocked(PropID.RoofSpan))
            {
                if (trial)
                    SetAutoAdjMessage(dependentProps, PropID.RoofSpan, _roofType == RoofType.Shed ? PropID.RafterLength : PropID.RafterLength);
                if (rafterLength < lEaveHeight - rEaveHeight)
                    return new Result(ResultCodes.RC_INVALID_RAFTER_LENGTHS, IDS_SHED_EAVE_HEIGHT_GREATER_THAN_RAFTER);
                if (!trial)
                {
                    double newSpan = CalcSpanFromRafterLengthAndHeight(rafterLength, (lEaveHeight - rEaveHeight));
                    SaveShed_AdjustWidth(leftEaveChanged, lEaveHeight, rEaveHeight, newSpan);
                }
                return new Result(ResultCodes.RC_OK, null);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }

        /// <summary>
        /// Writes both eave heights, then moves one footprint side by the width difference: side 0
        /// for adjustLeftSide, side 2 otherwise. A current width of 20 with newWidth 23 offsets
        /// that side by 3; a narrower newWidth gives a negative offset.
        /// </summary>
        void SaveShed_AdjustWidth(bool adjustLeftSide, double lEaveHeight, double rEaveHeight,
                                  double newWidth)
        {// CPP 1857-1896
            var delta = newWidth - CalcWidth(); var isign = adjustLeftSide ? 0 : 2;
            SetEaveHeight(Side.A, lEaveHeight);
            SetEaveHeight(Side.B, rEaveHeight);
            OffsetFPSide(isign, delta);
        }




        /// <summary>
        /// Handles a new turret ridge height by trying four cases in order, each needing its group
        /// of properties unlocked. Case 1 changes slope, hip and rafter lengths; cases 2 to 4 call
        /// setters named for slope, rafter length or hip length being held. caseNum gives the first
        /// case to try and is set to the case taken; it stays unchanged when every case is blocked.
        /// </summary>
        Result SaveTurret_Height(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
        {// cppish SaveDropOverrideForTurret (     case RIDGE_PTY_HEIGHT:        //CPP DropOverrideBZ.cpp 1977-2082
            autoAdjProps = null;
            // A ridge lower than the higher eave is rejected before any case runs, leaving
            // autoAdjProps null.
            if (p.ridgeHeight < Math.Max(p.eaveRight, p.eaveLeft))
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            PropID[] adjProps;
            adjProps = new PropID[] { PropID.SlopeSingle,   PropID.HipLength, PropID.RafterLength };
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1;
                autoAdjProps = adjProps;
                return SetTurret_HeightNoneLocked(p.ridgeHeight, trial);
            }
            adjProps = new PropID[] { PropID.EdgeLength, PropID.HipLength, PropID.RafterLength, PropID.Radius};
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2;
                autoAdjProps = adjProps;
                return SetTurret_HeightSlopeLocked(p.ridgeHeight, trial);
            }
            adjProps = new PropID[] {PropID.SlopeSingle,   PropID.HipLength, PropID.EdgeLength,  PropID.Radius };
            if (caseNum <= 3 && !PropsLocked(adjProps))
            {
                caseNum = 3;
                autoAdjProps = adjProps;
                return SetTurret_HeightRafterLengthLocked(p.ridgeHeight, trial);
            }
            adjProps = new PropID[] {PropID.SlopeSingle,   PropID.Radius,      PropID.RafterLength, PropID.EdgeLength };
            if (caseNum <= 4 && !PropsLocked(adjProps))
            {
                caseNum = 4;
                autoAdjProps = adjProps;
                return SetTurret_HeightHipLengthLocked(p.ridgeHeight, trial);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }




        /// <summary>
        /// Uses the same ladder for a new turret slope: the none-locked setter, then the
        /// rafter-length, hip-length and peak-height setters. Each is chosen when its adjusted
        /// group is unlocked.
        /// </summary>
        Result SaveTurret_Slope(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
        {//  CPP ddropoverridebz.cpp  2084 - 2179     cppish  case RIDGE_PTY_ANGLE:
            autoAdjProps = null;
            // Only slopeLeft is read; values outside DimDefs.MinRoofSlope to MaxRoofSlope fail
            // before any case runs.
            if (p.slopeLeft < DimDefs.MinRoofSlope || p.slopeLeft > DimDefs.MaxRoofSlope)
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            PropID[] adjProps;

            adjProps = new PropID[] { PropID.PeakHeights, PropID.HipLength, PropID.RafterLength };
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1;
                autoAdjProps = adjProps;
                return SetTurret_SlopeNoneLocked(p.slopeLeft, trial);
            }
            adjProps = new PropID[] { PropID.PeakHeights, PropID.HipLength, PropID.Radius, PropID.EdgeLength };
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2;
                autoAdjProps = adjProps;
                return SetTurret_SlopeRafterLengthLocked(p.slopeLeft, trial);
            }

            adjProps = new PropID[] { PropID.PeakHeights, PropID.RafterLength, PropID.Radius, PropID.EdgeLength };
            if (caseNum <= 3 && !PropsLocked(adjProps))
            {
                caseNum = 3;
                autoAdjProps = adjProps;
                return SetTurret_SlopeHipLengthLocked(p.slopeLeft, trial);
            }
            adjProps = new PropID[] { PropID.RafterLength, PropID.HipLength, PropID.Radius, PropID.EdgeLength };
            if (caseNum <= 4 && !PropsLocked(adjProps))
            {
                caseNum = 4;
                autoAdjProps = adjProps;
                return SetTurret_SlopePeakHeightLocked(p.slopeLeft, trial);
            }

            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);

        }



        /// <summary>
        /// Uses the same four-case ladder for a new turret rafter length, passing p.rafterLeft. The
        /// first case whose group is unlocked wins, and its group is returned in autoAdjProps.
        /// </summary>
        Result SaveTurret_RafterLen(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
        {// CPP dropoverride bz.cpp 2182 - 2278     cppish case RIDGE_PTY_RAFT_LEN:
            // see if we can use this formula:
            //
            //    A sin beta / sin alpha = B
            //    alpha = 180 - delta - beta
            //    delta = acos (C^2 + B^2 - A^2) / (2BC)
            autoAdjProps = null;
            PropID[] adjProps;

            adjProps = new PropID[] { PropID.PeakHeights, PropID.HipLength, PropID.SlopeSingle };
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1;
                autoAdjProps = adjProps;
                return SetTurret_RafterLenNoneLocked(p.rafterLeft, trial);
            }

            adjProps = new PropID[] { PropID.PeakHeights, PropID.HipLength, PropID.EdgeLength, PropID.Radius };
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2;
                autoAdjProps = adjProps;
                return SetTurret_RafterLenSlopeLocked(p.rafterLeft, trial);
            }
            adjProps = new PropID[] { PropID.EdgeLength, PropID.HipLength, PropID.Radius, PropID.SlopeSingle };
            if (caseNum <= 3 && !PropsLocked(adjProps))
            {
                caseNum = 3;
                autoAdjProps = adjProps;
                return SetTurret_RafterLenPeakHeightLocked(p.rafterLeft, trial);
            }

            adjProps = new PropID[] { PropID.PeakHeights, PropID.Radius, PropID.EdgeLength, PropID.SlopeSingle };
            if (caseNum <= 4 && !PropsLocked(adjProps))
            {
                caseNum = 4;
                autoAdjProps = adjProps;
                return SetTurret_RafterLenHipLengthLocked(p.rafterLeft, trial);
            }

            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);

        }




        /// <summary>
        /// Uses the same ladder for a new turret hip length, passing p.hipLength to the
        /// none-locked, slope, peak-height and rafter-length setters in that order.
        /// </summary>
        Result SaveTurret_HipLength(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
        {//CPP DropOverrideBZ.cpp 2280 - 2459   cppish case RIDGE_PTY_HIP_LEN:
            // see if we can use this formula:
            //                             A
            //    gamma = sin    ((1 - ------) sin (beta) )
            //           inverse         B

            // where: beta = angle that hip makes with eave
            //        A    = length of hip
            //        B    = length of horz distance from corner to ++ridge, which is really:
            //               eave - ridge height - ++( sin (beta / tan angle) )
            autoAdjProps = null;
            PropID[] adjProps;
            adjProps = new PropID[] {PropID.PeakHeights, PropID.SlopeSingle, PropID.RafterLength };
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1;
                autoAdjProps = adjProps;
                return SetTurret_HipLengthNoneLocked(p.hipLength, trial);
            }

            adjProps = new PropID[] { PropID.PeakHeights, PropID.EdgeLength, PropID.RafterLength, PropID.Radius };
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2;
                autoAdjProps = adjProps;
                return SetTurret_HipLengthSlopeLocked(p.hipLength, trial);
            }
            adjProps = new PropID[] { PropID.EdgeLength, PropID.SlopeSingle, PropID.RafterLength, PropID.Radius };
            if (caseNum <= 3 && !PropsLocked(adjProps))
            {
                caseNum = 3;
                autoAdjProps = adjProps;
                return SetTurret_HipLengthPeakHeightLocked(p.hipLength, trial);
            }
            adjProps = new PropID[] { PropID.PeakHeights, PropID.SlopeSingle, PropID.EdgeLength, PropID.Radius };
            if (caseNum <= 4 && !PropsLocked(adjProps))
            {
                caseNum = 4;
                autoAdjProps = adjProps;
                return SetTurret_HipLengthRafterLengthLocked(p.hipLength, trial);
            }
            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }



        /// <summary>
        /// Uses the same ladder for a new turret edge length. All four groups include Radius, so a
        /// locked radius blocks every case and returns a validation failure.
        /// </summary>
        Result SaveTurret_EdgeLength(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
        {//CPP DropOverrideBZ.cpp 2461 - 2658    cppish case RIDGE_PTY_EDGE_LEN:
            // see if we can use this formula:
            //              edge    ( (raft ^2 ) - (variable ^2) )
            // cos(beta - ----- xsin |  1 -     --------------   | beta) = variable which is:
            //              hip     ( (hip  ^2 ) - (raft     ^2) )

            // where: A = angle between right and left rafters
            //        B = length of rafter
            //        C = length of edge (half the length of base)
            //       "variable" is the height of the ridge over the ++base
            // the resulting ridge height is  get eave rafter_length ---

            //        height + sqrt ( (base_hlf ^2) - (variable ^2) )
            autoAdjProps = null;
            PropID[] adjProps;
            adjProps = new PropID[] {PropID.Radius, PropID.RafterLength, PropID.HipLength, PropID.SlopeSingle };
            if (caseNum <= 1 && !PropsLocked(adjProps))
            {
                caseNum = 1;
                autoAdjProps = adjProps;
                return SetTurret_EdgeLengthNoneLocked(p.edgeLength, trial);
            }

            adjProps = new PropID[] { PropID.Radius, PropID.RafterLength, PropID.HipLength, PropID.PeakHeights };
            if (caseNum <= 2 && !PropsLocked(adjProps))
            {
                caseNum = 2;
                autoAdjProps = adjProps;
                return SetTurret_EdgeLengthSlopeLocked(p.edgeLength, trial);
            }
            adjProps = new PropID[] { PropID.Radius, PropID.SlopeSingle, PropID.HipLength, PropID.PeakHeights };
            if (caseNum <= 3 && !PropsLocked(adjProps))
            {
                caseNum = 3;
                autoAdjProps = adjProps;
                return SetTurret_EdgeLengthRafterLengthLocked(p.edgeLength, trial);
            }
            adjProps = new PropID[] { PropID.Radius, PropID.RafterLength, PropID.SlopeSingle, PropID.PeakHeights };
            if (caseNum <= 4 && !PropsLocked(adjProps))
            {
                caseNum = 4;
                autoAdjProps = adjProps;
                return SetTurret_EdgeLengthHipLengthLocked(p.edgeLength, trial);
            }

            return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
        }
    }
}
