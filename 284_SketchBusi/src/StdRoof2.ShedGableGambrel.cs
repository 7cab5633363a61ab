/*
 * Solves the standard roof's geometry after one dimension is edited, for single-ridge, shed, gable
 * and gambrel shapes. Each solver works out the spans, eave heights and ridge height that keep the
 * locked properties fixed. It then writes them through SetEaveHeight, SetRidgeHeight,
 * SetRidgePosition and OffsetFPSide. The footprint offset given for side 0 or 2 is the new span
 * minus the current span, where the current span is read from width times _ridges[0].position.
 * With trial set, the checks still run and a Result comes back, but none of the setters here is
 * reached. The SaveGambrel_ methods try their cases in rising Case order from the caseNum passed
 * in, and take the first case whose dependent properties are unlocked.
 */
using System;

using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    /// <summary>
    /// Standard roofs are rectangles with either gable or gambril 
    /// ends. This class has support for the standard roofs
    /// </summary>
    public partial class StdRoof2 : Roof2
    {
        // Single point 0 ridge - scale up/down Left or right portions to adjust span and eave, ridge constant
        private Result SetSingleRidge_SlopeAdjustSpanAndEave(double lSlope, double rSlope,
            double lRafterLen, double rRafterLen, bool isLeft, bool adjustOppositeEave, bool trial)
        {
            // The out values are heights returned with each span; only their difference is used,
            // to move one eave so that both sides meet at the ridge.
            double leftEave, rightEave;
            double lSpan = CalcSpanFromRafterLength(lSlope, lRafterLen, 0, out leftEave);
            double rSpan = CalcSpanFromRafterLength(rSlope, rRafterLen, 1, out rightEave);
            LineSeg ridge;
            // The ridge line is read before any eave or footprint change, so the offsets below are
            // measured against the ridge as it was.
            GetRidgeLine(out ridge, 0, false);

            double width = CalcWidth();
            double op = 0;
            if (!trial)
            {
                // Only the edited side's footprint is moved. The opposite side keeps its span, and
                // the ridge position is recomputed from both new spans.
                if (isLeft)
                {
                    if (!adjustOppositeEave)
                        SetEaveHeight(Side.A, (GetEaveHeight(Side.A) + (rightEave - leftEave)));
                    else
                    {
                        // The opposite eave moves the other way by the same height gap, and the
                        // ridge is raised or lowered by that amount further down, so the edited
                        // side's eave stays put.
                        op = -(rightEave - leftEave);
                        SetEaveHeight(Side.B, (GetEaveHeight(Side.B) + op));
                    }
                    // wcxf is the current left span, for example 4000 wide at position 0.5 gives
                    // 2000; a new lSpan of 2500 moves side 0 out by 500.
                    double wcxf = width * _ridges[0].position;
                    OffsetFPSide(0, lSpan - wcxf, ridge);
                    // Example: lSpan 2000 and rSpan 3000 give position 2000/5000 = 0.4.
                    _ridges[0].position = lSpan/(lSpan + rSpan);
                }
                else
                {
                    if (!adjustOppositeEave)
                        SetEaveHeight(Side.B, (GetEaveHeight(Side.B) + (leftEave - rightEave)));
                    else
                    {
                        op = -(leftEave - rightEave);
                        SetEaveHeight(Side.A, (GetEaveHeight(Side.A) + op));
                    }
                    // The right span is the width left of the ridge's complement, width times (1 -
                    // position).
                    double wcxf = width * (1 - _ridges[0].position);
                    OffsetFPSide(2, rSpan - wcxf, ridge);
                    _ridges[0].position = lSpan / (lSpan + rSpan);
                }
                // op stays 0 when adjustOppositeEave is false, so the ridge height changes only in
                // the opposite-eave case.
                if (adjustOppositeEave)
                {
                    _ridges[0].height += op;
                }
            }
            // No input is checked here, so trial calls always report RC_OK.
            return new Result(ResultCodes.RC_OK);
        }

        // Same but shed instead (had same constant) to adjust spans and eaves
        private Result SetSingleRidge_SlopeAdjustSpanAndEaveSS(double slope,
            double lRafterLen, double rRafterLen, double ridgeHeight, bool trial)
        {
            double leftEave, rightEave;
            // One slope serves both sides, while each rafter length gives its own span and out
            // height.
            double lSpan = CalcSpanFromRafterLength(slope, lRafterLen, 0, out leftEave);
            double rSpan = CalcSpanFromRafterLength(slope, rRafterLen, 1, out rightEave);
            LineSeg ridge;
            GetRidgeLine(out ridge, 0, false);
            if (!trial)
            {
                // Each eave is shifted by the gap between its out height and the target
                // ridgeHeight, so both sides reach that ridge height.
                SetEaveHeight(Side.A, (GetEaveHeight(Side.A) - (leftEave - ridgeHeight)));
                SetEaveHeight(Side.B, (GetEaveHeight(Side.B) - (rightEave - ridgeHeight)));

                double totalSpan = lSpan + rSpan;
                // If both spans are zero this double division yields NaN, which then flows into
                // the ridge position.
                double ridgePos = lSpan / totalSpan;
                double width = CalcWidth();
                // wcxf and wcrm are the current spans, read before SetRidgePosition changes
                // position.
                double wcxf = width * _ridges[0].position;
                double wcrm = width - wcxf;
                OffsetFPSide(0, lSpan - wcxf, ridge);
                OffsetFPSide(2, rSpan - wcrm, ridge);
                SetRidgePosition(0, ridgePos);
                // _slope is set to -1 here, while SetShed_Slope stores the slope it is given.
                _slope = -1;
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Constant ridge height and eaves, adjust spans and ridge position
        private Result SetSingleRidge_AllSlope(double slope, double ridgeHeight,
            double leftEave, double rightEave, bool trial)
        {
            // Both current spans are taken from the old ridge position before SetRidgePosition
            // runs, because the offsets need old-to-new deltas.
            double width = CalcWidth();
            double wcxf = width * _ridges[0].position;
            double wcrm = width - wcxf;
            // The ridge height and both eaves stay fixed, so each span follows from the shared
            // slope and that side's rise alone.
            double span1 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, leftEave);
            double span2 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, rightEave);
            if (!trial)
            {
                SetRidgePosition(0, span1/(span1 + span2));
                // Unlike the rafter-length solvers, the ridge line is read after the new position
                // is stored.
                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                OffsetFPSide(0, (span1 - wcxf), ridge);
                OffsetFPSide(2, (span2 - wcrm), ridge);
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Same except position adjusted based on dist to ridge
        private Result SetSingleRidge_AllSlopeRidgePosLocked(double slope, double distToRidgeLeft, double distToRidgeRight,
            double leftEave, double rightEave, bool isLeft, bool trial)
        {
            // One side's horizontal distance to the ridge is locked. The ridge height follows from
            // it, and the other side's span follows from that height.
            double width = CalcWidth();
            double ridgeHeight, span1, span2;
            double xLeftFinal = width*_ridges[0].position;
            double xRightFinal = width - xLeftFinal;
            if (isLeft)
            {
                // Left locked: the ridge height is the rise over distToRidgeLeft plus the left
                // eave, and span2 is whatever the right side needs to reach that height at the
                // same slope.
                span1 = distToRidgeLeft;
                ridgeHeight = CalcHeightFromSlope(slope, span1) + leftEave;
                span2 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, rightEave);
            }
            else
            {
                span2 = distToRidgeRight;
                ridgeHeight = CalcHeightFromSlope(slope, span2) + rightEave;
                span1 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, leftEave);
            }
            // The new ridge must not sit below the opposite eave. This check runs in trial mode
            // too, so a trial call can report RC_NEGATIVE_HEIGHT.
            if (ridgeHeight < (isLeft ? rightEave : leftEave))
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);

            if (!trial)
            {
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, span1/(span1 + span2));

                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                // Only the side opposite the locked distance is offset; the locked side's
                // footprint edge is not moved.
                if (!isLeft)
                    OffsetFPSide(0, (span1 - xLeftFinal), ridge);
                else
                    OffsetFPSide(2, span2 - xRightFinal, ridge);
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Same except span is adjusted keeping distance to ridge where ridge is centered
        private Result SetSingleRidge_AllSlopeSpanLocked(double slope,
            double leftEave, double rightEave, bool trial)
        {
            double width = CalcWidth();
            double wcxf = width * _ridges[0].position;
            double wcrm = width - wcxf;
            // Ridge height is chosen so the two spans add up to the current width: (h - L)*1524/s
            // + (h - R)*1524/s = width solves to this expression. Example: width 6000, slope 1524,
            // eaves 1000 and 2000 give h = (6000 + 3000)/2 = 4500.
            double ridgeHeight = ((width*slope/1524) + leftEave + rightEave)/2;
            // With the example above, span1 = 3500 and span2 = 2500, which add up to 6000. The two
            // offsets therefore sum to zero, and the position is 0.5 only when both eaves are
            // equal.
            double span1 = ((ridgeHeight - leftEave)*1524)/slope;
            double span2 = ((ridgeHeight - rightEave)*1524)/slope;
            if (!trial)
            {
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, span1/(span1 + span2));
                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                OffsetFPSide(0, (span1 - wcxf), ridge);
                OffsetFPSide(2, (span2 - wcrm), ridge);
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Same with one rafter len locked
        private Result SetSingleRidge_AllSlopeOneRafterLenLocked(double slope, double rafterLen,
            double leftEave, double rightEave, bool isLeftRafterLenLocked, bool trial)
        {
            double width = CalcWidth();
            double ridgeHeight, span1, span2;
            double xLeftFinal = width * _ridges[0].position;
            double xRightFinal = width - xLeftFinal;
            if (isLeftRafterLenLocked)
            {
                // pitch is the rise of the locked rafter at this slope. The locked side's span
                // comes from the rafter length and that rise, and the ridge sits pitch above that
                // side's eave.
                double pitch = CalcHeightFromRafterLenAndSlope(rafterLen, slope);
                span1 = CalcSpanFromRafterLengthAndHeight(rafterLen, pitch);
                ridgeHeight = pitch + leftEave;
                span2 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, rightEave);
            }
            else
            {
                double pitch = CalcHeightFromRafterLenAndSlope(rafterLen, slope);
                span2 = CalcSpanFromRafterLengthAndHeight(rafterLen, pitch);
                ridgeHeight = pitch + rightEave;
                span1 = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, leftEave);
            }
            // The ridge must not end up below the eave on the unlocked side; this is checked
            // before the trial test.
            if (ridgeHeight < (isLeftRafterLenLocked ? rightEave : leftEave))
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);

            if (!trial)
            {
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, span1/(span1 + span2));

                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                // Both sides are offset here, unlike the ridge-distance-locked solver, which moves
                // only one side.
                OffsetFPSide(0, span1 - xLeftFinal, ridge);
                OffsetFPSide(2, span2 - xRightFinal, ridge);
            }
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Takes a new rafter length on one side and keeps its slope. The out height from that side
        /// becomes the new ridge height, and the other side's span is derived from that height at
        /// its own slope.
        /// </summary>
        private Result SetSingleRidge_RafterLenAdjustSpanAndRafter(double newRafterLen, double lSlope, double rSlope,
            bool isLeft, bool trial)
        {
            double leftEave;
            double lSpan, rSpan;
            if (isLeft)
            {
                // leftEave receives the height returned with the left span and is later stored as
                // the ridge height.
                lSpan = CalcSpanFromRafterLength(lSlope, newRafterLen, 0, out leftEave);
                rSpan = CalcSpanFromRidgeHeight(rSlope, leftEave, 1);
                // The derived ridge height must not fall below the other side's eave; checked even
                // in trial mode.
                if (leftEave < GetEaveHeight(Side.B))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            }
            else
            {
                // For the right side the same leftEave variable holds the height from the right
                // rafter.
                rSpan = CalcSpanFromRafterLength(rSlope, newRafterLen, 1, out leftEave);
                lSpan = CalcSpanFromRidgeHeight(lSlope, leftEave, 0);
                if (leftEave < GetEaveHeight(Side.A))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            }

            double width = CalcWidth();
            double wcxf = width * _ridges[0].position;
            double wcrm = width - wcxf;
            LineSeg ridge;
            GetRidgeLine(out ridge, 0, false);
            if (!trial)
            {
                OffsetFPSide(0, lSpan - wcxf, ridge);
                OffsetFPSide(2, rSpan - wcrm, ridge);
                _ridges[0].position = lSpan/(lSpan + rSpan);
                // The derived height is written as ridge 0's height after the footprint and
                // position are updated.
                SetRidgeHeight(0, leftEave);
            }
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Changes one rafter length while the other side keeps its rafter and slope. The unedited
        /// side fixes the ridge height, and the edited side's span comes from its rafter and its
        /// rise to that height.
        /// </summary>
        private Result SetSingleRidge_RafterLenAdjustSpan(double lRafter, double rRafter,
            double lSlope, double rSlope, double ridgeHeight, bool isLeft, bool trial)
        {
            double lSpan, rSpan;
            if (isLeft)
            {
                // The edited rafter must be at least as long as the rise from side A's eave. This
                // uses the ridgeHeight passed in; the out argument on the next call then replaces
                // it.
                if (lRafter < ridgeHeight - GetEaveHeight(Side.A))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
                // ridgeHeight is overwritten with the height from the right rafter and slope, and
                // the left span is computed against that value.
                rSpan = CalcSpanFromRafterLength(rSlope, rRafter, 1, out ridgeHeight);
                lSpan = CalcSpanFromRafterLengthAndHeight(lRafter, ridgeHeight - GetEaveHeight(Side.A));
            }
            else
            {
                // Mirror of the left case: the right rafter is checked against its rise from side
                // B's eave, and the left side supplies the ridge height.
                if (rRafter < ridgeHeight - GetEaveHeight(Side.B))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
                lSpan = CalcSpanFromRafterLength(lSlope, lRafter, 0, out ridgeHeight);
                rSpan = CalcSpanFromRafterLengthAndHeight(rRafter, ridgeHeight - GetEaveHeight(Side.B));
            }
            double width = CalcWidth();
            double wcxf = width * _ridges[0].position;
            double wcrm = width - wcxf;
            LineSeg ridge;

            GetRidgeLine(out ridge, 0, false);
            // The ridge height itself is not stored here; only the footprint spans and the ridge
            // position change.
            if (!trial)
            {
                OffsetFPSide(0, lSpan - wcxf, ridge);
                OffsetFPSide(2, rSpan - wcrm, ridge);
                _ridges[0].position = lSpan/(lSpan + rSpan);
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Shed = rafter length is hypoteneuse of width and height diff between eaves
        private Result SetShed_Rafter(double rafterLengthCoord, double lowerEaveHeight, double upperEaveHeight,
            bool upperLocked, bool trial)
        {
            // For a shed, the rafter runs from eave to eave, so the width and the eave height
            // difference are the two legs of a right triangle.
            double width = CalcWidth();
            Result retVal = new Result();
            // A rafter shorter than the width, truncated to an integer, cannot span the roof and
            // is rejected with the invalid-lengths message.
            if (rafterLengthCoord.LT((int)width))
            {
                retVal.Set(ResultCodes.RC_INVALID_RAFTER_LENGTHS, RS.IDS_INVALID_RAFTER_LENGTHS);
                return retVal;
            }
            // Example: width 3000 and rafter 5000 give sqrt(25,000,000 - 9,000,000) = 4000.
            double heightDiff = Math.Sqrt((rafterLengthCoord*rafterLengthCoord) - (width*width));
            if (!trial)
            {
                // Side A is treated as the high eave. When the upper eave is locked, side B drops
                // by heightDiff; otherwise side B keeps the lower height and side A rises by
                // heightDiff.
                if (upperLocked)
                {
                    SetEaveHeight(Side.A, upperEaveHeight);
                    SetEaveHeight(Side.B, upperEaveHeight - heightDiff);
                }
                else
                {
                    SetEaveHeight(Side.A, lowerEaveHeight + heightDiff);
                    SetEaveHeight(Side.B, lowerEaveHeight);
                }
            }
            return new Result(ResultCodes.RC_OK);
        }

        private Result SetShed_Slope(double slope, double lowerEaveHeight, double upperEaveHeight, 
            bool upperLocked, bool trial)
        {
            Result retVal = new Result();
            // A negative slope is rejected with a message; a zero slope passes and gives equal
            // eaves.
            if (slope < 0)
            {
                retVal.Set(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_NEGATIVE_ROOF_SLOPE);
                return retVal;
            }
            double width = CalcWidth();
            // The rise across the whole width at this slope, for example width 3048 and slope 762
            // give 1524.
            double heightDiff = width*slope/1524;
            if (!trial)
            {
                // The slope is stored only when the change is applied, not on a trial.
                _slope = slope;
                if (upperLocked)
                {
                    SetEaveHeight(Side.A, upperEaveHeight);
                    SetEaveHeight(Side.B, upperEaveHeight - heightDiff);
                }
                else
                {
                    SetEaveHeight(Side.A, lowerEaveHeight + heightDiff);
                    SetEaveHeight(Side.B, lowerEaveHeight);
                }
            }
            return new Result(ResultCodes.RC_OK);
        }

        private Result SetGable_Rafter(double left, double right, double lEaveHeight, double rEaveHeight, bool trial)
        {
            Result retVal = new Result();
            double span = CalcWidth();
            // diff is the vector from the left eave to the right eave; its magnitude is the
            // straight eave-to-eave distance.
            PointD diff = new PointD(span, rEaveHeight - lEaveHeight, 0);
            double hypot = diff.Magnitude;

            // retVal is preset to the invalid-lengths result so every early exit below returns it.
            retVal.Set(ResultCodes.RC_INVALID_RAFTER_LENGTHS, RS.IDS_INVALID_RAFTER_LENGTHS);
            // The two rafters and the eave-to-eave line must form a triangle. Example: span 6000
            // with equal eaves accepts 4000 and 4000, but rejects 2000 and 3000 because 5000 is
            // not greater than 6000.
            if (left <= 0 || right <= 0 || !(left + right).GT(hypot) || !Math.Abs(left - right).LT(hypot))
                return retVal;

            // diff is passed by ref and replaced. Below, its Y plus the left eave is used as the
            // ridge height and its X as the ridge's horizontal place.
            if (!CalcRidgeFromRafters(ref diff, left, right))
                return retVal;

            // Eaves are stored before the ridge solver runs, and only when not a trial.
            if (!trial)
            {
                SetEaveHeight(Side.A, lEaveHeight);
                SetEaveHeight(Side.B, rEaveHeight);
            }
            Result r2 = SetGable_Ridge(diff.Y+lEaveHeight, diff.X, true, trial);
            // The ridge-centred flag is set only when the ridge solve succeeds and the change is
            // applied.
            if (!r2.IsError() && !trial)
                SktMath.SetFlag(ref _flags, (uint)GableFlags.ridgeCentered);
            return r2;
        }

        private Result SetGable_RafterSS(double length, bool isLeft, double lEaveHeight, double rEaveHeight, bool trial)
        {
            PointD ridgeCoords = PointD.Origin;
            double height;
            double x;
            Result retVal = new Result();

            double span = CalcWidth();
            // For the right side the eave difference is negated, so the solve below always works
            // outward from the edited side's eave.
            double heightDiff = rEaveHeight - lEaveHeight;
            if (!isLeft)
                heightDiff = -heightDiff;
            PointD eavesDiff = new PointD(span, heightDiff, 0);
            double hypot = eavesDiff.Magnitude;

            retVal.Set(ResultCodes.RC_INVALID_RAFTER_LENGTHS, RS.IDS_INVALID_RAFTER_LENGTHS);

            //Check margins
            if (!length.DoubleGT(0) || !length.DoubleGT(hypot/2) || (length/(hypot/2))*1524 > DimDefs.MaxRoofSlope)
                return retVal;

            // Equal eaves give a closed form. Example: span 6000 and length 5000 give a rise of
            // sqrt(25,000,000 - 9,000,000) = 4000 at x = 3000.
            if (heightDiff.EQ0())
            {
                double hhypot = span/2;
                height = Math.Sqrt((length*length) - (hhypot*hhypot)) + lEaveHeight;
                x = span/2;
            }
            else
            {
                // Bisection on the rafter angle from the edited eave, between the eave-to-eave
                // angle and vertical, looking for the angle at which the far rafter has the same
                // slope.
                double angle1 = Math.PI/2;
                double angle2 = Math.Atan2(eavesDiff.Y, eavesDiff.X);
                double height2, angle = height2 = angle2;

                int infLoopCount = 0;
                while (!angle.EQ(angle1, 1e-7) && infLoopCount++ < 100)
                {
                    angle2 = (angle + angle1)/2;
                    ridgeCoords = new PointD(Math.Cos(angle2), Math.Sin(angle2), 0);
                    ridgeCoords *= length;
                    PointD otherCoords = ridgeCoords - eavesDiff;
                    // height2 holds an angle: the far rafter's inclination, measured from the far
                    // eave back toward the ridge.
                    height2 = Math.PI - Math.Atan2(otherCoords.Y, otherCoords.X);
                    // A near angle steeper than the far one lowers the upper bound, and a
                    // shallower one raises the lower bound. The loop stops when they match, when
                    // the bracket is narrower than 1e-7, or after 100 passes.
                    if (angle2.GT(height2, 1e-7))
                        angle1 = angle2;
                    else if (angle2.LT(height2, 1e-7))
                        angle = angle2;
                    else break;
                }
                // If the two angles still differ after the loop, no same-slope ridge was found and
                // the invalid-lengths result is returned.
                if (!angle2.EQ(height2))
                    return retVal;
                if (isLeft)
                {
                    height = ridgeCoords.Y + lEaveHeight;
                    x = ridgeCoords.X;
                }
                else
                {
                    height = ridgeCoords.Y + rEaveHeight;
                    // For the right side ridgeCoords was measured from the right eave, so x is
                    // mirrored back to a distance from the left.
                    x = span - ridgeCoords.X;
                }
            }
            if (!trial)
            {
                SetEaveHeight(Side.A, lEaveHeight);
                SetEaveHeight(Side.B, rEaveHeight);
            }
            Result r2 = SetGable_Ridge(height, x, true, trial);
            if (!r2.IsError() && !trial)
                SktMath.SetFlag(ref _flags, (uint)(GableFlags.ssFlagBased | GableFlags.ridgeCentered));
            return r2;
        }

        private Result SetGable_RidgeAdjustSpan(double newRidgeHeight, bool slopesLocked, bool trial)
        {
            double lSpan, rSpan;

            // Must be greater than eaves
            if (newRidgeHeight <= Math.Max(GetEaveHeight(Side.A), GetEaveHeight(Side.B)))
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            if (slopesLocked)
            {
                // With slopes locked, each span follows from the new height at that side's current
                // slope.
                lSpan = CalcSpanFromRidgeHeight(newRidgeHeight, 0);
                rSpan = CalcSpanFromRidgeHeight(newRidgeHeight, 1);
            }
            else
            {
                double lRafterLength = CalcRafterLength(0);
                double rRafterLength = CalcRafterLength(1);
                // With rafter lengths locked, the rise on each side cannot exceed its rafter
                // length.
                if (newRidgeHeight > lRafterLength + GetEaveHeight(Side.A) ||
                    newRidgeHeight > rRafterLength + GetEaveHeight(Side.B))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
                double lPitch = newRidgeHeight - GetEaveHeight(Side.A);
                double rPitch = newRidgeHeight - GetEaveHeight(Side.B);
                lSpan = CalcSpanFromRafterLengthAndHeight(lRafterLength, lPitch);
                rSpan = CalcSpanFromRafterLengthAndHeight(rRafterLength, rPitch);
                // A zero span or a slope above DimDefs.MaxRoofSlope is rejected. Example: rise
                // 3000 over span 4000 gives 3000/4000*1524 = 1143 before the comparison.
                if (lSpan == 0 || rSpan == 0 || (lPitch/lSpan)*1524 > DimDefs.MaxRoofSlope ||
                    (rPitch/rSpan)*1524 > DimDefs.MaxRoofSlope)
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            }
            if (!trial)
            {
                double width = CalcWidth();
                // The current spans come from the stored ridge position. _ridges[0].position is
                // not updated by this method.
                double wcxf = width*_ridges[0].position;
                double wcrm = width - wcxf;
                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                OffsetFPSide(0, lSpan - wcxf, ridge);
                OffsetFPSide(2, rSpan - wcrm, ridge);
                SetRidgeHeight(0, newRidgeHeight);
            }
            return new Result(ResultCodes.RC_OK);
        }

        private Result SetGable_RidgeAdjustSpan2(double newRidgeHeight, bool slopeLeftLocked, bool trial)
        {
            double lSpan, rSpan;

            // Must be greater than eaves
            if (newRidgeHeight <= Math.Max(GetEaveHeight(Side.A), GetEaveHeight(Side.B)))
                return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            // One side keeps its slope and the other keeps its rafter length, so each span is
            // found a different way.
            if (slopeLeftLocked)
            {
                double leftSlope = CalcSlope(0);
                lSpan = CalcSpanFromRidgeHeight(leftSlope, newRidgeHeight, 0);
                double rRafterLength = CalcRafterLength(1);
                double rPitch = newRidgeHeight - GetEaveHeight(Side.B);
                rSpan = CalcSpanFromRafterLengthAndHeight(rRafterLength, rPitch);
                // The same zero-span, rise and MaxRoofSlope checks as the rafter-locked branch,
                // applied only to the side whose rafter is kept.
                if (rSpan == 0 || newRidgeHeight > rRafterLength + GetEaveHeight(Side.B) ||
                    (rPitch/rSpan)*1524 > DimDefs.MaxRoofSlope)
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            }
            else
            {
                double rightSlope = CalcSlope(1);
                rSpan = CalcSpanFromRidgeHeight(rightSlope, newRidgeHeight, 1);
                double lRafterLength = CalcRafterLength(0);
                double lPitch = newRidgeHeight - GetEaveHeight(Side.A);
                lSpan = CalcSpanFromRafterLengthAndHeight(lRafterLength, lPitch);
                if (lSpan == 0 || newRidgeHeight > lRafterLength + GetEaveHeight(Side.A) ||
                    (lPitch/lSpan)*1524 > DimDefs.MaxRoofSlope)
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
            }
            if (!trial)
            {
                double width = CalcWidth();
                LineSeg ridge;
                GetRidgeLine(out ridge, 0, false);
                // The whole change in width, lSpan + rSpan - width, is applied to the slope-locked
                // side's footprint edge; the ridge position is then recomputed from the two spans.
                OffsetFPSide(slopeLeftLocked ? 0 : 2, lSpan + rSpan - width, ridge);
                SetRidgeHeight(0, newRidgeHeight);
                SetRidgePosition(0, lSpan / (lSpan + rSpan));
            }
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Moves the whole roof up or down: the ridge and both eaves all shift by the same amount,
        /// so spans and slopes are unchanged.
        /// </summary>
        private Result SetGableRidgeAdjustEaves(double newRidgeHeight, bool trial)
        {
            if (!trial)
            {
                // The difference must be read before SetRidgeHeight overwrites the ridge. Example:
                // ridge 5000 to 5500 with eaves 3000 and 3200 gives eaves 3500 and 3700.
                double diffHeight = newRidgeHeight - GetRidgeHeight(0);
                SetRidgeHeight(0, newRidgeHeight);
                SetEaveHeight(Side.A, GetEaveHeight(Side.A) + diffHeight);
                SetEaveHeight(Side.B, GetEaveHeight(Side.B) + diffHeight);
            }
            return new Result(ResultCodes.RC_OK);
        }

        // Adjust eaves only
        private Result SetGableRidgeAdjustEaves(double newRidgeHeight, bool leftEaveLocked, bool trial)
        {
            // Only the unlocked eave follows the ridge by the same difference; the locked eave
            // keeps its height.
            double diffHeight = newRidgeHeight - GetRidgeHeight(0);
            if (leftEaveLocked)
            {
                // The new ridge may equal the locked eave but not go below it; this is checked
                // even in trial mode.
                if (newRidgeHeight < GetEaveHeight(Side.A))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
                if (!trial)
                    SetEaveHeight(Side.B, (GetEaveHeight(Side.B) + diffHeight));
            }
            else
            {
                if (newRidgeHeight < GetEaveHeight(Side.B))
                    return new Result(ResultCodes.RC_NEGATIVE_HEIGHT);
                if (!trial)
                    SetEaveHeight(Side.A, GetEaveHeight(Side.A) + diffHeight);
            }
            if (!trial)
                SetRidgeHeight(0, newRidgeHeight);
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Bits of _flags that the gable solvers set, declared by no version of the tree. The
        /// same-slopes bit is 16 (IsSameSlopes reads it); the ridge-centred bit is taken as 128,
        /// the bit the ridge-from-heights solver clears when it places the ridge off centre.
        /// </summary>
        [Flags]
        private enum GableFlags : uint
        {
            ssFlagBased = 16,
            ridgeCentered = 128
        }

        /// <summary>
        /// The gambrel solver cases, which no version of the tree declares. The case loop of
        /// SetGambrelProperties starts at 0 and steps by one until a case succeeds or 100 is
        /// reached, so: the fixed-slope cases, tested for equality, are 0; the cases of each
        /// solver rise in the order that solver tries them; error is 100.
        /// </summary>
        private enum Case
        {
            slopeUpperFixed = 0,
            slopeLowerFixed = 0,
            slopeRafterLenUpperSlopeLower = 1,
            uhuslslUheightUslopeLslope = 1,
            uhuslslUsUlUl = 1,
            uslsdhSlopeUSlopeL = 1,
            lhAll = 2,
            lhlduslsUpperSlopeLowerSlope = 3,
            lhlduslsUpperRafterLenLowerRafterLen = 4,
            lhee = 5,
            error = 100
        }

        /// <summary>
        /// An upper-ridge edit tries cases 1 to 5 in order. Each branch runs only if caseNum has
        /// not passed its case and none of its dependent properties is locked. It records its case
        /// in caseNum and its properties in autoAdjProps before solving.
        /// </summary>
        private Result SaveGambrel_UpperHeight(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] upper = new PropID[] { PropID.SlopeUpper, PropID.RafterLengthUpper }; 
            // Case 1: the upper slope and rafter length absorb the change while the lower ridge
            // keeps its height and distance.
            if (caseNum <= (int)Case.slopeRafterLenUpperSlopeLower && !PropsLocked(upper))
            {
                caseNum = (int)Case.slopeRafterLenUpperSlopeLower;
                autoAdjProps = upper;
                return SetGambrel_Ridge(
                    p.upperRidgeHeight,
                    p.lowerRidgeHeight,
                    p.lowerRidgeDist,
                    trial);
            }
            PropID[] lower = new PropID[] {PropID.LowerRidgeHeight, PropID.SlopeLower, PropID.RafterLengthLower};
            if (caseNum <= (int) Case.lhAll && !PropsLocked(lower))
            {
                caseNum = (int)Case.lhAll;
                autoAdjProps = lower;
                // Case 2: the lower ridge moves by the same amount as the upper ridge. Example:
                // requested upper 6000, ridge 1 at 5500 and lower 4000 give a lower height of
                // 4500.
                double diff = p.upperRidgeHeight - GetRidgeHeight(1);
                p.lowerRidgeHeight += diff;
                return SetGambrel_Ridge(
                    p.upperRidgeHeight,
                    p.lowerRidgeHeight,
                    p.lowerRidgeDist,
                    trial);
            }
            PropID[] LowerHeightUpperSlopeLowerSlope = new PropID[]
            {
                PropID.LowerRidgeHeight, PropID.LowerRidgeDistance, PropID.SlopeUpper,
                PropID.SlopeLower
            };
            // Case 3: the rafter-based gambrel solver re-derives the lower ridge and slopes from
            // the new upper height and the given rafter lengths.
            if (caseNum <= (int) Case.lhlduslsUpperSlopeLowerSlope && !PropsLocked(LowerHeightUpperSlopeLowerSlope))
            {
                caseNum = (int)Case.lhlduslsUpperSlopeLowerSlope;
                autoAdjProps = LowerHeightUpperSlopeLowerSlope;
                return SetGambrel_Rafter(
                    p.upperRidgeHeight,    
                    p.upperRafter,
                    p.lowerRafter,
                    false,
                    trial);
            }
            PropID[] LowerHeightUpperRafterLowerRafter = new PropID[]
            {
                PropID.LowerRidgeHeight, PropID.LowerRidgeDistance, PropID.RafterLengthUpper,
                PropID.RafterLengthLower
            };
            // Case 4: the slopes solver keeps the span and eave height and derives the rest from
            // the new upper height.
            if (caseNum <= (int) Case.lhlduslsUpperRafterLenLowerRafterLen && !PropsLocked(LowerHeightUpperRafterLowerRafter))
            {
                caseNum = (int)Case.lhlduslsUpperRafterLenLowerRafterLen;
                autoAdjProps = LowerHeightUpperRafterLowerRafter;
                return SetGambrelSlopes(
                    p.upperRidgeHeight, //doesn't change
                    p.eaveHeight,  
                    p.upperSlope,
                    p.lowerSlope,
                    p.span, // should not change - by design
                    trial);
            }
            PropID[] oneRidgeLowerRidgeHeightEave = new PropID[] { PropID.LowerRidgeHeight, PropID.EaveHeightSingle };
            if (caseNum <= (int)Case.lhee && !PropsLocked(oneRidgeLowerRidgeHeightEave))
            {
                // Case 5: the lower ridge and the eave both shift by the upper ridge's change,
                // with the eave taken from side A.
                caseNum = (int)Case.lhee;
                autoAdjProps = oneRidgeLowerRidgeHeightEave;
                double diff = p.upperRidgeHeight - GetRidgeHeight(1);
                p.lowerRidgeHeight += diff;
                double h = GetEaveHeight(Side.A) + diff;
                return SetGambrel_Ridge(
                    p.upperRidgeHeight,    
                    p.lowerRidgeHeight,
                    p.lowerRidgeDist,
                    h,      
                    p.span, // should not change - by design            
                    trial);
            }
            // No case was open, so caseNum becomes Case.error and the locked-dependencies result
            // is returned.
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);   
        }

        /// <summary>
        /// A lower-ridge height edit has a single case, in which the slopes and rafter lengths on
        /// both sections absorb the change.
        /// </summary>
        private Result SaveGambrel_LowerHeight(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] slopes = new PropID[]
            {
                  PropID.SlopeUpper, PropID.SlopeLower, PropID.RafterLengthUpper,
                PropID.RafterLengthLower
            };
            if (caseNum <= (int)Case.uhuslslUheightUslopeLslope && !PropsLocked(slopes))
            {
                caseNum = (int)Case.uhuslslUheightUslopeLslope;
                autoAdjProps = slopes;
                return SetGambrel_Ridge(
                    p.upperRidgeHeight,
                    p.lowerRidgeHeight,
                    p.lowerRidgeDist,
                    trial);
            }
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);   
        }

        /// <summary>
        /// A lower-ridge distance edit also has a single case, which re-solves with the same four
        /// slope and rafter properties adjustable.
        /// </summary>
        private Result SaveGambrel_LowerDist(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] props = new PropID[]
            {
                  PropID.SlopeUpper, PropID.SlopeLower, PropID.RafterLengthUpper,
                PropID.RafterLengthLower
            };
            if (caseNum <= (int)Case.uhuslslUsUlUl && !PropsLocked(props))
            {
                caseNum = (int)Case.uhuslslUsUlUl;
                autoAdjProps = props;
                return SetGambrel_Ridge(
                    p.upperRidgeHeight,
                    p.lowerRidgeHeight,
                    p.lowerRidgeDist,
                    trial);
            }
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);   
        }

        /// <summary>
        /// An upper rafter edit tries case 1, which keeps the upper ridge height and adjusts the
        /// slopes and lower ridge. Case 2 instead uses the rafter-and-slope overload, which lets
        /// the ridge heights, lower distance and span change.
        /// </summary>
        private Result SaveGambrel_UpperRafter(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] s_l_d_h = new PropID[]
            {
                  PropID.SlopeUpper, PropID.SlopeLower, PropID.LowerRidgeDistance,
                PropID.LowerRidgeHeight
            };
            if (caseNum <= (int)Case.uslsdhSlopeUSlopeL && !PropsLocked(s_l_d_h))
            {
                caseNum = (int)Case.uslsdhSlopeUSlopeL;
                autoAdjProps = s_l_d_h;
                return SetGambrel_Rafter(
                    p.upperRidgeHeight,    
                    p.upperRafter,
                    p.lowerRafter,
                    false,
                    trial);
            }
            PropID[] lowerRidgeHeight_Distance_UpperRidgeHeight_Span = new PropID[] { PropID.LowerRidgeDistance, PropID.LowerRidgeHeight, PropID.UpperRidgeHeight, PropID.RoofSpan };
            if (caseNum <= (int)Case.lhAll && !PropsLocked(lowerRidgeHeight_Distance_UpperRidgeHeight_Span))
            {
                caseNum = (int)Case.lhAll;
                autoAdjProps = lowerRidgeHeight_Distance_UpperRidgeHeight_Span;
                return SetGambrel_Rafter(
                    p.upperRafter,
                    p.lowerRafter,
                    p.upperSlope,
                    p.lowerSlope,
                    trial);
            }
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);   
        }

        /// <summary>
        /// Matches SaveGambrel_UpperRafter branch for branch, passing both rafter lengths in each
        /// case.
        /// </summary>
        private Result SaveGambrel_LowerRafter(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] s_l_d_h = new PropID[]
            {
                  PropID.SlopeUpper, PropID.SlopeLower, PropID.LowerRidgeDistance,
                PropID.LowerRidgeHeight
            };
            if (caseNum <= (int)Case.uslsdhSlopeUSlopeL && !PropsLocked(s_l_d_h))
            {
                caseNum = (int)Case.uslsdhSlopeUSlopeL;
                autoAdjProps = s_l_d_h;
                return SetGambrel_Rafter(
                    p.upperRidgeHeight,    
                    p.upperRafter,
                    p.lowerRafter,
                    false,
                    trial);
            }
            PropID[] lowerRidgeHeight_Distance_UpperRidgeHeight_Span = new PropID[] { PropID.LowerRidgeDistance, PropID.LowerRidgeHeight, PropID.UpperRidgeHeight, PropID.RoofSpan };
            if (caseNum <= (int)Case.lhAll && !PropsLocked(lowerRidgeHeight_Distance_UpperRidgeHeight_Span))
            {
                caseNum = (int)Case.lhAll;
                autoAdjProps = lowerRidgeHeight_Distance_UpperRidgeHeight_Span;
                return SetGambrel_Rafter(
                    p.upperRafter,
                    p.lowerRafter,
                    p.upperSlope,
                    p.lowerSlope,
                    trial);
            }
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);   
        }

        private Result SaveGambrel_UpperSlope(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] l_d_r_r = new PropID[]
            {
                  PropID.LowerRidgeHeight, PropID.LowerRidgeDistance, PropID.RafterLengthUpper,
                PropID.RafterLengthLower
            };
            // Unlike the other cascades, this tests caseNum for equality with 0, so only the first
            // pass can succeed; caseNum is left unchanged when it does.
            if (caseNum == (int)Case.slopeUpperFixed && !PropsLocked(l_d_r_r))
            {
                autoAdjProps = l_d_r_r;
                return SetGambrelSlopes(
                    p.upperRidgeHeight, 
                    p.eaveHeight, 
                    p.upperSlope, 
                    p.lowerSlope, 
                    p.span,
                    trial);
            }
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }

        private Result SaveGambrel_LowerSlope(bool trial, ref Int32 caseNum, SaveGambrelParams p, out PropID[] autoAdjProps)
        {
            autoAdjProps = null;
            PropID[] l_d_r_r = new PropID[]
            {
                  PropID.LowerRidgeHeight, PropID.LowerRidgeDistance, PropID.RafterLengthUpper,
                PropID.RafterLengthLower
            };
            // Same equality test as the upper-slope cascade: any caseNum other than 0 falls
            // straight through to the error result.
            if (caseNum == (int)Case.slopeLowerFixed && !PropsLocked(l_d_r_r))
            {
                autoAdjProps = l_d_r_r;
                return SetGambrelSlopes(
                    p.upperRidgeHeight, 
                    p.eaveHeight, 
                    p.upperSlope, 
                    p.lowerSlope, 
                    p.span,
                    trial);
            }            
            caseNum = (int)Case.error;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }

        /// <summary>
        /// The shorter overload uses the lower of the two eave heights and the current width for
        /// the eave and span.
        /// </summary>
        private Result SetGambrel_Ridge(double upperHeight, double lowerHeight, double distToLower, bool trial)
        {
            return SetGambrel_Ridge(upperHeight, lowerHeight, distToLower,
                Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B)), CalcWidth(), trial);
        }

    }
}
