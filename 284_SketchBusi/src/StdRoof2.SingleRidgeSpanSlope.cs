/*
 * Recomputes a single-ridge roof's geometry when the ridge position, span, an eave height or a
 * slope is edited, each method keeping a different set of quantities fixed. Each method works in
 * the vertical plane across the span: distance is the horizontal run from the Side.A (left) edge
 * to the ridge, comp is the run on the Side.B side, and slope is rise * 1524 / run. Invalid
 * geometry is reported through an error Result before anything is written. When trial is false,
 * the results are applied through SetRidgeHeight, SetRidgePosition (a fraction of the width),
 * SetEaveHeight and, where the runs change, OffsetFPSide on footprint sides 0 and 2. Shared state
 * is _ridges[0] (position and height), _ridgeCount and _slope.
 */
using System;
using System.Xml.Linq;
using Sketch.Sys;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Utils;
using Sketch.Interface.Extras;
using Sketch.Data.Res;

namespace Sketch.Busi
{
    public partial class StdRoof2 : Roof2
    {
        #region Setter Methods Single Ridge

        #region Adjust Ridge Position

        /// <summary>
        /// Moves the ridge to a new plan location while keeping the span, and rebalances one eave
        /// so that both sides keep one slope. If eaveAdjacentLocked is false, the eave on the
        /// edited side moves. If it is true, that eave stays and the opposite eave moves. If
        /// rafterAdjacentLocked is true, the slope is derived from the edited side's rafter instead
        /// of from the slope argument. Example: width 6000, isLeft, distToRidgeLeft 2400 gives
        /// distance 2400 and comp 3600. With slope 762, the left rise is 2400 * 762 / 1524 = 1200.
        /// </summary>
        Result SetSingleRidge_RidgeLocationAdjustOneEaveSS(
            double distToRidgeLeft, double distToRidgeRight, double lRafterLen, double rRafterLen, double slope,
            bool isLeft, bool eaveAdjacentLocked, bool rafterAdjacentLocked, bool keepRidgeLocation, bool trial)
        {
            // It is assumed that the validity of the function arguments has been checked before 
            // this function was invoked. That means that 0.0 <= distToRidgeLeft/Right <= width etc etc.

            #region Init and arg Validity check

            double height = 0.0;
            double eaveCompliment = 0.0;
            double distance = 0.0, comp = 0.0;
            int leftIndex, rightIndex;
            // leftIndex is the edited side and rightIndex is the opposite side, so the write-back
            // below can pick the eave to move without branching on isLeft again.
            leftIndex = (isLeft) ? (int)Roof2.Side.A : (int)Roof2.Side.B;
            rightIndex = (isLeft) ? (int)Roof2.Side.B : (int)Roof2.Side.A;
            double width = CalcWidth();
            // ridgedist and ridgedistC are the current runs, taken before any setter runs. The
            // footprint offsets further down are measured against these values.
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            // A run equal to or wider than the whole span would leave no room for the opposite
            // side, so the span itself would have to change.
            if ((isLeft && distToRidgeLeft >= width) ||
                (!isLeft && distToRidgeRight >= width))
            {
                return new Result(ResultCodes.RC_INVALID_BECAUSE_SPAN_LOCKED, RS.IDS_UNLOCK_ROOF_SPAN);
            }

            if (rafterAdjacentLocked)
            {
                // The rafter is the hypotenuse over its run, so a locked rafter cannot cover a
                // horizontal run longer than its own length.
                if ((isLeft && distToRidgeLeft > lRafterLen) ||
                    (!isLeft && distToRidgeRight > rRafterLen))
                {
                    return new Result(ResultCodes.RC_BAD_ARGUMENT, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
                }
            }
            #endregion

            // distance is always the Side.A run and comp the Side.B run, whichever side the user
            // measured from.
            if (isLeft)
            {
                distance = distToRidgeLeft;
                comp = width - distance;
            }
            else
            {
                comp = distToRidgeRight;
                distance = width - comp;
            }
            if (!eaveAdjacentLocked)
            {
                if (!rafterAdjacentLocked)
                {
                    // The opposite eave stays fixed here. Its rise plus its eave height gives the
                    // ridge height, held in eaveCompliment. height is then replaced by the edited
                    // side's rise, and the edited eave is set to ridge minus that rise.
                    if (isLeft)
                    {
                        height = CalcHeightFromSlope(slope, comp);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.B);
                        height = distance * slope / 1524d;
                    }
                    else
                    {
                        height = CalcHeightFromSlope(slope, distance);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.A);
                        height = comp * slope / 1524d;
                    }
                }
                else
                {
                    if (isLeft)
                    {
                        // The rise comes from the locked rafter over the new run. The slope is
                        // derived back from it (rise 1200 over run 2400 gives 762), and the
                        // opposite side is raised with that same slope.
                        height = CalcHeightFromRafterLen(lRafterLen, distance);
                        slope = 1524d * height / distance;
                        eaveCompliment = CalcHeightFromSlope(slope, comp) + GetEaveHeight(Roof2.Side.B);
                    }
                    else
                    {
                        height = CalcHeightFromRafterLen(rRafterLen, comp);
                        slope = 1524d * height / comp;
                        eaveCompliment = CalcHeightFromSlope(slope, distance) + GetEaveHeight(Roof2.Side.A);
                    }
                }
            }
            else
            {
                if (!rafterAdjacentLocked)
                {
                    if (isLeft)
                    {
                        // The edited eave stays fixed. The ridge is that eave plus the edited
                        // side's rise, and height becomes the opposite rise, which sets the
                        // opposite eave further down.
                        height = CalcHeightFromSlope(slope, distance);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.A);
                        height = comp * slope / 1524d;
                    }
                    else
                    {
                        height = CalcHeightFromSlope(slope, comp);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.B);
                        height = distance * slope / 1524d;
                    }
                }
                else
                {
                    if (isLeft)
                    {
                        // eaveCompliment is computed before slope is overwritten, and it only
                        // depends on the rafter-derived rise. The recomputed slope then gives the
                        // opposite side's rise.
                        height = CalcHeightFromRafterLen(lRafterLen, distance);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.A);
                        slope = 1524d * height / distance;
                        height = CalcHeightFromSlope(slope, comp);
                    }
                    else
                    {
                        height = CalcHeightFromRafterLen(rRafterLen, comp);
                        eaveCompliment = height + GetEaveHeight(Roof2.Side.B);
                        slope = 1524d * height / comp;
                        height = CalcHeightFromSlope(slope, distance);
                    }
                }
            }
            if (!trial) // If not trial, then actually make the changes
            {
                LineSeg lsRidge;
                // The ridge line is read before the ridge height and position are changed, and
                // OffsetFPSide receives that line.
                GetRidgeLine(out lsRidge, 0, false);
                SetRidgeHeight(0, eaveCompliment);
                SetRidgePosition(0, distance / width);
                if (!eaveAdjacentLocked)
                {
                    // The eave that moves is the edited side when its eave is unlocked, and the
                    // opposite side otherwise. It ends up at ridge height minus the rise held in
                    // height.
                    SetEaveHeight((Side)((leftIndex == 0) ? (int)Side.A : (int)Side.B), (eaveCompliment - height));
                }
                else
                {
                    SetEaveHeight((Side)((rightIndex == 0) ? (int)Side.A : (int)Side.B), (eaveCompliment - height));
                }
                // Since distance + comp and ridgedist + ridgedistC both equal the width, the two
                // offsets cancel out. Example: old run 3000, new run 2400 gives side 0 -600 and
                // side 2 +600, so the footprint shifts with the ridge and keeps the same width.
                if (keepRidgeLocation)
                {
                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Moves the ridge within a fixed span while keeping the ridge height, so both eaves are
        /// recomputed as ridge height minus each side's rise. Three cases are handled. With
        /// slopeUnchanged, both rises come from the given slope. With rafterAdjUnchanged, the
        /// edited side's rafter sets the slope. Otherwise the opposite side's rafter sets the
        /// slope.
        /// </summary>
        Result SetSingleRidge_RidgeLocationAdjustBothEavesSS(double distToRidgeLeft, double distToRidgeRight, double lRafterLen, double rRafterLen,
            double slope, bool isLeft, bool slopeUnchanged, bool rafterAdjUnchanged, bool trial)
        {
            // It is assumed that the validity of the function arguments has been checked before 
            // this function was invoked. That means that 0.0 <= distToRidgeLeft/Right <= width etc etc.

            #region Init and arg Validity check

            double adjEave, compEave;
            double distance = 0.0, comp = 0.0;
            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            if ((isLeft && distToRidgeLeft >= width) ||
                (!isLeft && distToRidgeRight >= width))
            {
                return new Result(ResultCodes.RC_INVALID_BECAUSE_SPAN_LOCKED, RS.IDS_UNLOCK_ROOF_SPAN);
            }

            if (rafterAdjUnchanged)
            {
                if ((isLeft && distToRidgeLeft > lRafterLen) ||
                    (!isLeft && distToRidgeRight > rRafterLen))
                {
                    return new Result(ResultCodes.RC_BAD_ARGUMENT, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
                }
            }
            #endregion

            if (isLeft)
            {
                distance = distToRidgeLeft;
                comp = width - distance;
            }
            else
            {
                comp = distToRidgeRight;
                distance = width - comp;
            }

            // adjEave is always the Side.A rise over distance and compEave the Side.B rise over
            // comp, whichever side isLeft names. Example: slope 762 with runs 2400 and 3600 gives
            // rises 1200 and 1800.
            if (slopeUnchanged)
            {
                adjEave = distance * slope / 1524d;
                compEave = comp * slope / 1524d;
            }
            else
            {
                if (rafterAdjUnchanged)
                {
                    // Keeps the edited side's rafter. For isLeft that is the left rafter over
                    // distance, otherwise the right rafter over comp. The shared slope then gives
                    // the other rise.
                    if (isLeft)
                    {
                        adjEave = CalcHeightFromRafterLen(lRafterLen, distance);
                        slope = 1524d * adjEave / distance;
                        compEave = CalcHeightFromSlope(slope, comp);
                    }
                    else
                    {
                        compEave = CalcHeightFromRafterLen(rRafterLen, comp);
                        slope = 1524d * compEave / comp;
                        adjEave = CalcHeightFromSlope(slope, distance);
                    }
                }
                else
                {
                    // Neither the slope nor the edited rafter is kept, so the opposite side's
                    // rafter over its new run sets the common slope.
                    if (isLeft)
                    {
                        compEave = CalcHeightFromRafterLen(rRafterLen, comp);
                        slope = 1524d * compEave / comp;
                        adjEave = CalcHeightFromSlope(slope, distance);
                    }
                    else
                    {
                        adjEave = CalcHeightFromRafterLen(lRafterLen, distance);
                        slope = 1524d * adjEave / distance;
                        compEave = CalcHeightFromSlope(slope, comp);
                    }
                }
            }
            if (!trial) // If not trial, then actually make the changes
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                SetRidgePosition(0, distance / width);
                // Both eaves hang from the ridge height already stored, which this method leaves
                // unchanged.
                SetEaveHeight(Roof2.Side.A, _ridges[0].height - adjEave);
                SetEaveHeight(Roof2.Side.B, _ridges[0].height - compEave);
                // The offsets sum to zero, so the width stays the same while the footprint follows
                // the moved ridge.
                OffsetFPSide(0, distance - ridgedist, lsRidge);
                OffsetFPSide(2, comp - ridgedistC, lsRidge);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        #endregion

        #region Single Ridge Span setter
        /// <summary>
        /// Sets a new span with both slopes and both eave heights fixed, by finding the ridge where
        /// the two slope lines meet. Solving (H - leftEave) * 1524 / lSlope + (H - rightEave) *
        /// 1524 / rSlope = newSpan for the ridge height H gives the formula below. Example: span
        /// 6000, both slopes 762, eaves 0 and 600 gives H = 1800, runs 3600 and 2400.
        /// </summary>
        Result SetSingleRidge_Span(double newSpan, double lSlope, double rSlope, double leftEave, double rightEave,
            bool trial, bool afterWidthChange)
        {
            double ridgeHeight;
            #region Validity check and Results

            // The lower eave's slope, carried over the whole span, must rise above the higher
            // eave. Otherwise the ridge would fall on or beyond the higher edge, giving a zero or
            // negative run. Example: span 6000 at slope 762 rises 3000, so eaves 0 and 600 pass.
            if (leftEave > rightEave)
            {
                double rise = newSpan * rSlope / 1524d;
                if ((rightEave + rise) <= leftEave)
                {
                    return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
                }
            }
            else
            {
                double rise = newSpan * lSlope / 1524d;
                if ((leftEave + rise) <= rightEave)
                {
                    return new Result(ResultCodes.RC_VALIDATION_FAILED, RS.ROOF_DIM_INVALID);
                }
            }
            #endregion

            ridgeHeight = (newSpan * lSlope * rSlope + 1524d * rSlope * leftEave +
                1524d * lSlope * rightEave) / (1524d * (rSlope + lSlope));
            // Each run is its side's rise converted back through its own slope. The two runs add
            // up to newSpan.
            double distance = (ridgeHeight - leftEave) * 1524d / lSlope;
            double comp = (ridgeHeight - rightEave) * 1524d / rSlope;
            if (!trial)    // If not trial then make the changes
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, distance / (distance + comp));
                // When afterWidthChange is true, only the ridge is updated and the footprint sides
                // are left as they are.
                if (!afterWidthChange)
                {
                    double width = CalcWidth();
                    double ridgedist = width * _ridges[0].position;
                    double ridgedistC = width - ridgedist;

                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Sets a new span while both rafter lengths and both eave heights stay fixed. The ridge is
        /// found as the apex of the triangle whose base runs from the left eave to the right eave
        /// and whose other sides are the two rafters. Both sides are also checked against
        /// DimDefs.MaxRoofSlope.
        /// </summary>
        Result SetSingleRidge_SpanRaftersLocked(double newSpan, double lRafterLen, double rRafterLen,
            double lEaveHeight, double rEaveHeight, bool trial, bool afterWidthChange)
        {
            if (SktMathExt.LE0(newSpan))
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, RS.ROOF_DIM_INVALID);
            }
            double width = newSpan;

            #region Init CornerM and width, if locked validity check

            Result result = new Result();
            // M spans from the left eave point to the right eave point: horizontally by the span,
            // vertically by the eave difference. m is the base length of the triangle.
            PointD M = new PointD(width, rEaveHeight - lEaveHeight, 0.0);
            double m = M.Magnitude;
            // result is preset with the rafter-lengths-locked message and shared by both early
            // returns below.
            result.Set(ResultCodes.RC_VALIDATION_FAILED, RS.IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED);
            // The triangle inequality: the rafters must together be longer than the base, and
            // their difference shorter than it, or no apex exists.
            if (!(((lRafterLen + rRafterLen).GT(m)) && (System.Math.Abs(lRafterLen - rRafterLen)).LT(m)))
            {
                return result;
            }
            if (!CalcRidgeFromRafters(ref M, lRafterLen, rRafterLen))
            {
                return result;
            }
            #endregion
            # region Calc heights and slopes

            // After CalcRidgeFromRafters, M is read as the ridge's offset from the left eave: X is
            // the left run and Y is the rise.
            double ridgeHeight = M.Y + lEaveHeight;

            double distance = M.X, comp = width - distance;
            // Each side's slope, rise * 1524 / run, must not exceed DimDefs.MaxRoofSlope.
            if (((ridgeHeight - lEaveHeight) / distance * 1524d) > DimDefs.MaxRoofSlope ||
                ((ridgeHeight - rEaveHeight) / comp * 1524d) > DimDefs.MaxRoofSlope)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            #endregion
            #region Make changes if not trial
            if (!trial) // If not trial, then actually make the changes
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, distance / (distance + comp));
                if (!afterWidthChange)
                {
                    double width1 = CalcWidth();
                    double ridgedist = width1 * _ridges[0].position;
                    double ridgedistC = width1 - ridgedist;

                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                }
            }
            #endregion
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Sets a new span with both rafter lengths fixed, splitting the span in proportion to the
        /// rafters so that both sides get the same slope. Example: rafters 3000 and 2000, span 4000
        /// gives factor 0.8, runs 2400 and 1600, and rises 1800 and 1200. In trial mode only the
        /// length check below is performed.
        /// </summary>
        Result SetSingleRidge_SpanRaftersLockedSS(double newSpan, double lRafterLen, double rRafterLen,
            bool leftEaveLocked, bool rightEaveLocked, double lEaveHeight, double rEaveHeight, bool trial, bool afterWidthChange)
        {
            // The rafters together must be at least as long as the new span.
            double ml = lRafterLen + rRafterLen;
            // If the rafters sum to exactly the span, factor is 1 and both rises are zero.
            if (ml < newSpan) return new Result(ResultCodes.RC_VALIDATION_FAILED, RS.IDS_INVALID_ROOF_SPAN_RAFTER_LENGTH_LOCKED);
            if (!trial)
            {
                // factor is at most 1 here, so each run is no longer than its rafter and both
                // square-root arguments are non-negative.
                double factor = newSpan / ml;
                bool leftGreaterThanRight = lRafterLen > rRafterLen;
                double newM = lRafterLen * factor, newL = rRafterLen * factor;
                double c = Math.Sqrt(rRafterLen * rRafterLen - newL * newL);
                double b = Math.Sqrt(lRafterLen * lRafterLen - newM * newM);
                // right chooses the eave that anchors the ridge. A locked right eave anchors the
                // right side, and a locked left eave alone anchors the left. With neither locked
                // and both eaves at zero, the longer rafter's side is anchored, the left side on a
                // tie. Otherwise the side whose eave is zero is anchored.
                bool right = rightEaveLocked;
                if (!(rightEaveLocked || leftEaveLocked))
                {
                    if (rEaveHeight.EQ0() && lEaveHeight.EQ0())
                    {
                        right = !leftGreaterThanRight;
                    }
                    else
                    {
                        right = rEaveHeight.EQ0();
                    }
                }
                double ridgeHeight;
                if (right)
                {
                    // The anchored eave keeps its height and the other eave is placed one rise
                    // below the ridge. Example: anchored left eave 0 gives ridge 1800 and right
                    // eave 1800 - 1200 = 600.
                    ridgeHeight = rEaveHeight + c;
                    lEaveHeight = ridgeHeight - b;
                }
                else
                {
                    ridgeHeight = lEaveHeight + b;
                    rEaveHeight = ridgeHeight - c;
                }
                SetEaveHeight(Roof2.Side.A, lEaveHeight);
                SetEaveHeight(Roof2.Side.B, rEaveHeight);
                if (!afterWidthChange)
                {
                    LineSeg lsRidge;
                    GetRidgeLine(out lsRidge, 0, false);
                    double width = CalcWidth();
                    double ridgedist = width * _ridges[0].position;
                    double ridgedistC = width - ridgedist;

                    // The footprint is offset using ridgedist from the current position, before
                    // SetRidgePosition below changes it.
                    OffsetFPSide(0, newM - ridgedist, lsRidge);
                    OffsetFPSide(2, newL - ridgedistC, lsRidge);
                }
                SetRidgeHeight(0, ridgeHeight); 
                // newM / newSpan is the new fractional position, for example 2400 / 4000 = 0.6.
                SetRidgePosition(0, newM / newSpan);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Scales the span while keeping the ridge height and its fractional position, so each run
        /// grows or shrinks in proportion. Example: position 0.4, old width 5000, new span 6000
        /// gives runs 2400 and 3600, and offsets +400 on side 0 and +600 on side 2.
        /// </summary>
        Result SetSingleRidge_SpanRidgeHeightLocked(double newSpan, bool trial, bool afterWidthChange)
        {
            double distance = newSpan * _ridges[0].position;
            double comp = newSpan - distance;

            if (!trial)
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                // distance / (distance + comp) equals the current fractional position.
                SetRidgePosition(0, distance / (distance + comp));
                if (!afterWidthChange)
                {
                    double width = CalcWidth();
                    double ridgedist = width * _ridges[0].position;
                    double ridgedistC = width - ridgedist;

                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        #endregion

        #region Single Ridge Eave Height Setter Methods

        /// <summary>
        /// Changes one eave while the ridge height and both runs stay fixed. The edited side's new
        /// rise sets a slope, and the same slope then gives the opposite side's rise and eave.
        /// Example: ridge 3000, left eave 1800 over run 2400 gives rise 1200 and slope 762.
        /// </summary>
        Result SetSingleRidge_EaveHeightPositionLockedSS(
            double distToRidgeLeft, double distToRidgeRight, double ridgeHeight,
            double lEaveHeight, double rEaveHeight, bool isLeft, bool trial)
        {
            ///	It is assumed that all errors in the arguments have been checked before this
            ///	function was called. 
            double tmp = isLeft ? lEaveHeight : rEaveHeight;
            // Only the edited eave is checked against the ridge. An eave equal to the ridge passes
            // this test but gives zero slope, which is rejected below.
            if ((tmp) > ridgeHeight)
            {
                return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED);
            }
            double leftHeight, rightHeight, slope;
            if (!isLeft)
            {
                rightHeight = ridgeHeight - rEaveHeight;
                slope = rightHeight * 1524d / distToRidgeRight;
                leftHeight = CalcHeightFromSlope(slope, distToRidgeLeft);
            }
            else
            {
                leftHeight = ridgeHeight - lEaveHeight;
                slope = leftHeight * 1524d / distToRidgeLeft;
                rightHeight = CalcHeightFromSlope(slope, distToRidgeRight);
            }
            if (slope.EQ0())
            {
                return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED);
            }
            if (!trial)
            {
                // Both eaves are written back as ridge minus rise. The edited eave therefore gets
                // its requested height and the other follows the shared slope.
                SetEaveHeight(Roof2.Side.A, ridgeHeight - leftHeight);
                SetEaveHeight(Roof2.Side.B, ridgeHeight - rightHeight);
            }

            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Given both rafter lengths and both eave heights, finds the ridge height at which both
        /// sides have the same rise-to-rafter ratio. Setting (H - lEave) / lRafter equal to (H -
        /// rEave) / rRafter and solving for H gives the formula below. Example: rafters 3000 and
        /// 2000, eaves 0 and 600 gives H = 1800, with ratios 0.6 on both sides and runs 2400 and
        /// 1600.
        /// </summary>
        Result SetSingleRidge_EaveHeightBothRafterLockedSS(double lRafterLen, double rRafterLen, double lEaveHeight, double rEaveHeight,
            bool trial)
        {
            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            // With a shared ratio, the longer rafter rises more, so its eave must be the lower
            // one. Any other combination cannot be met.
            if ((lRafterLen > rRafterLen && lEaveHeight > rEaveHeight) ||
                (lRafterLen < rRafterLen && lEaveHeight < rEaveHeight))
            {
                return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_INVALID_EAVE_HEIGHT_RAFTER_LENGTHS_LOCKED);
            }
            // Equal rafters would zero the denominator below, and equal eaves would give equal
            // runs with no single solution.
            if ((lRafterLen).EQ(rRafterLen) || (lEaveHeight).EQ(rEaveHeight))
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }

            double ridgeHt = (lRafterLen * rEaveHeight - rRafterLen * lEaveHeight) / (lRafterLen - rRafterLen);

            // The ridge must sit above both eaves, and it is also kept no higher than either
            // rafter length.
            if (ridgeHt <= lEaveHeight || ridgeHt <= rEaveHeight || ridgeHt > lRafterLen || ridgeHt > rRafterLen)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);

            }
            // Each run is the horizontal leg of its rafter triangle, found with Pythagoras from
            // the rafter and its rise.
            double distance = Math.Sqrt(lRafterLen * lRafterLen - (ridgeHt - lEaveHeight) * (ridgeHt - lEaveHeight));
            double comp = Math.Sqrt(rRafterLen * rRafterLen - (ridgeHt - rEaveHeight) * (ridgeHt - rEaveHeight));
            if (!trial)    // If not trial then make the changes
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                SetRidgeHeight(0, ridgeHt); 
                SetRidgePosition(0, distance / (distance + comp));
                SetEaveHeight(Roof2.Side.A, lEaveHeight);
                SetEaveHeight(Roof2.Side.B, rEaveHeight);
                OffsetFPSide(0, distance - ridgedist, lsRidge);
                OffsetFPSide(2, comp - ridgedistC, lsRidge);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Changes one eave while that side's rafter and slope stay fixed, so its rise stays the
        /// same and the ridge moves by the same amount as the eave. The opposite eave is moved by
        /// the same amount, which keeps the opposite rise as well. Example: rise 1200 and new eave
        /// 500 give ridge 1700. With an old ridge of 1500, ht1 is 200, so the opposite eave rises
        /// 200.
        /// </summary>
        Result SetSingleRidge_EaveHeightAdjustHeightAndOppositeEave(double rafterLen, double slope, double newEaveHeight,
            bool isLeft, bool trial)
        {
            double height = CalcHeightFromRafterLenAndSlope(rafterLen, slope) + newEaveHeight;
            // ht1 is taken before SetRidgeHeight so that it measures the change from the old ridge
            // height.
            double ht1 = height - GetRidgeHeight(0);
            if (!trial)
            {
                SetRidgeHeight(0, height);
                SetEaveHeight((Roof2.Side)((isLeft) ? 0 : (int)Roof2.Side.B), newEaveHeight);
                SetEaveHeight((Roof2.Side)((isLeft) ? (int)Roof2.Side.B : 0),
                    GetEaveHeight((Roof2.Side)((isLeft) ? (int)Roof2.Side.B : (int)Roof2.Side.A)) + ht1);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Changes one eave while the ridge height and slope stay fixed, so only the edited side's
        /// run changes, and with it the span. Example: runs 2400 and 3600, isLeft, new left run
        /// 3000 gives span 6600, position 3000 / 6600, and side 0 offset by +600.
        /// </summary>
        Result SetSingleRidge_EaveHeightAdjustSpan(double ridgeHeight, double slope, double newEaveHeight,
            bool isLeft, bool trial)

        {
            if (newEaveHeight > ridgeHeight)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            double distance = CalcSpanFromSlopeAndHeights(slope, ridgeHeight, newEaveHeight);
            // A zero run means the new eave sits at the ridge height.
            if (SktMathExt.EQ0(distance))
            {
                return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED);
            }
            // distance is the edited side's new run, and the opposite run is kept from the current
            // geometry.
            double newSpan = distance + ((isLeft) ? ridgedistC : ridgedist);
            if (!trial)
            {
                // For the right side, newSpan - distance is the unchanged left run, so the
                // position always measures from the Side.A edge.
                SetRidgePosition(0, ((isLeft) ? distance : newSpan - distance) / newSpan);
                SetEaveHeight((Roof2.Side)(isLeft ? 0 : (int)Roof2.Side.B), newEaveHeight);
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                // Only the footprint side under the edited slope is offset, by the change in its
                // run.
                if (isLeft)
                {
                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                }
                else
                {
                    OffsetFPSide(2, distance - ridgedistC, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Sets one eave while the ridge stays fixed. That side's slope then changes without being
        /// stored. An eave equal to the ridge is allowed.
        /// </summary>
        Result SetSingleRidge_EaveHeightPositionLocked(double eaveHeight, bool isLeft, bool trial)
        {
            if (eaveHeight > GetRidgeHeight(0))
            {
                return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_INVALID_EAVE_HEIGHT_RIDGE_HEIGHT_LOCKED);
            }
            if (!trial)
            {
                SetEaveHeight((Roof2.Side)(isLeft ? 0 : (int)Roof2.Side.B), eaveHeight);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Moves the whole roof vertically by offset, which may be negative, so slopes, runs and
        /// rafters are unchanged. No validation is done.
        /// </summary>
        Result SetSingleRidge_ShiftUpAndDown(double offset, bool trial)
        {
            if (!trial)
            {
                SetEaveHeight(Side.A, GetEaveHeight(Side.A) + offset);
                SetEaveHeight(Side.B, GetEaveHeight(Side.B) + offset);
                SetRidgeHeight(0, GetRidgeHeight(0) + offset);
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Sets both eaves to one height while the run on one side stays fixed. The fixed side's
        /// slope over that run gives the rise, and the other side's slope turns that rise into its
        /// run. The rise is measured from zero, so it is independent of eaveHeight, and the ridge
        /// height becomes eaveHeight plus the rise. Only the unlocked side's footprint is offset.
        /// </summary>
        Result SetSingleRidge_AllEaveHeightsOneRidgePosLocked(double eaveHeight, double distToRidgeLeft, double distToRidgeRight,
            double lSlope, double rSlope, bool leftRidgePosLocked, bool trial)
        {
            double width = CalcWidth();
            double ridgeHeight, distance, comp;
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            if (leftRidgePosLocked)
            {
                distance = distToRidgeLeft;
                ridgeHeight = CalcHeightFromSlope(lSlope, distToRidgeLeft);
                comp = CalcSpanFromSlopeAndHeights(rSlope, ridgeHeight, 0d);
            }
            else
            {
                comp = distToRidgeRight;
                ridgeHeight = CalcHeightFromSlope(rSlope, distToRidgeRight);
                distance = CalcSpanFromSlopeAndHeights(lSlope, ridgeHeight, 0d);
            }
            if (!trial) // If not trial, then actually make the changes
            {
                SetEaveHeight(Roof2.Side.A, eaveHeight);
                SetEaveHeight(Roof2.Side.B, eaveHeight);
                SetRidgeHeight(0, ridgeHeight + eaveHeight);
                SetRidgePosition(0, distance / (distance + comp));
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                if (leftRidgePosLocked)
                {
                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                }
                else
                {
                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Sets both eaves to one height while the ridge height and position stay fixed. The slopes
        /// then follow from the geometry. An eave equal to the ridge is allowed.
        /// </summary>
        Result SetSingleRidge_AllEaveHeightsBothRidgePosLocked(double eaveHeight, bool trial)
        {
            if (eaveHeight > GetRidgeHeight(0))
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            if (!trial) // If not trial, then actually make the changes
            {
                SetEaveHeight(Roof2.Side.A, eaveHeight);
                SetEaveHeight(Roof2.Side.B, eaveHeight);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Sets both eaves to one height under a fixed ridge height. Without sameSlopes, the given
        /// runs are kept and the footprint is left unchanged. With sameSlopes, the ridge is centred
        /// so that equal runs under equal eaves give equal slopes. Example: runs 2400 and 3600 both
        /// become 3000.
        /// </summary>
        Result SetSingleRidge_AllEaveHeightsRidgeHeightLocked(double eaveHeight, double distToRidgeLeft, double distToRidgeRight,
            double ridgeHeight, bool sameSlopes, bool trial)
        {
            if (eaveHeight > ridgeHeight)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            double distance, comp;
            if (!sameSlopes)
            {
                distance = distToRidgeLeft;
                comp = distToRidgeRight;
            }
            else
            {
                distance = (distToRidgeLeft + distToRidgeRight) / 2;
                comp = distance;
            }

            if (!trial) // If not trial, then actually make the changes
            {
                SetEaveHeight(Roof2.Side.A, eaveHeight);
                SetEaveHeight(Roof2.Side.B, eaveHeight);
                SetRidgePosition(0, distance / (distance + comp));
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                if (sameSlopes)
                {
                    double width = CalcWidth();
                    double ridgedist = width * _ridges[0].position;
                    double ridgedistC = width - ridgedist;

                    OffsetFPSide(2, comp - ridgedistC, lsRidge);
                    OffsetFPSide(0, distance - ridgedist, lsRidge);
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Sets both eaves to one height while the ridge height and both slopes stay fixed. Each
        /// run follows from its slope and the height difference, so both footprint sides move and
        /// the span can change.
        /// </summary>
        Result SetSingleRidge_AllEaveHeightsRidgeHeightAndSlopeLocked(double eaveHeight, double lSlope, double rSlope,
            double ridgeHeight, bool trial)
        {
            if (eaveHeight > ridgeHeight)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            double distance = CalcSpanFromSlopeAndHeights(lSlope, ridgeHeight, eaveHeight);
            double comp = CalcSpanFromSlopeAndHeights(rSlope, ridgeHeight, eaveHeight);
            if (!trial) // If not trial, then actually make the changes
            {
                SetEaveHeight(Roof2.Side.A, eaveHeight);
                SetEaveHeight(Roof2.Side.B, eaveHeight);
                SetRidgePosition(0, distance / (distance + comp));
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                OffsetFPSide(2, comp - ridgedistC, lsRidge);
                OffsetFPSide(0, distance - ridgedist, lsRidge);
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Applies a single slope to the roof through CalcRidgeFromSlope. A negative slope is
        /// rejected at once, and a zero slope goes on to the position check.
        /// </summary>
        public Result SetSingleRidge_Slope(double slope, bool trial)
        {
            if (slope < 0)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }
            double position, height;
            CalcRidgeFromSlope(slope, out position, out height);
            // The derived ridge must lie strictly inside the span. A position at or beyond either
            // edge is reported as a negative slope.
            if ((position.LE0()) || (position.GE1()))
            {
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_NEGATIVE_ROOF_SLOPE);
            }
            if (!trial)
            {
                // The ridge fields are written directly, and _ridgeCount is set to 1 to mark a
                // single ridge.
                _ridges[0].position = position;
                _ridges[0].height = height;
                _ridgeCount = 1;
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Applies separate left and right slopes, together with new eave heights, through
        /// CalcRidgeFromSlope. The derived ridge must lie strictly between the two edges.
        /// </summary>
        Result SetSingleRidge_Slope(double lSlope, double rSlope, double leftEave, double rightEave, bool trial)
        {
            if (lSlope < 0 || rSlope < 0)
            {
                return new Result(ResultCodes.RC_VALIDATION_FAILED, null);
            }

            double position, height;
            CalcRidgeFromSlope(lSlope, rSlope, out position, out height, leftEave, rightEave);

            if ((position.LE0()) || (position.GE1()))
            {
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_NEGATIVE_ROOF_SLOPE);
            }
            if (!trial)
            {
                SetEaveHeight(Roof2.Side.A, leftEave);
                SetEaveHeight(Roof2.Side.B, rightEave);
                _ridges[0].position = position;
                _ridges[0].height = height;
                _ridgeCount = 1;
                // _slope is set to -1.0, as in SetSingleRidge_SlopeAdjustSpanOppOnly, whereas
                // SetSingleRidge_SlopeAdjustSpan stores lSlope there.
                _slope = -1.0;
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Applies a new slope to one side while the ridge position stays fixed. Only the ridge
        /// height changes, to that side's rise over ridgeAdj plus its eave. The opposite eave is
        /// untouched, so the opposite slope changes implicitly. No validation is done.
        /// </summary>
        Result SetSingleRidge_SlopeRidgePosLocked(double slope, double ridgeAdj, bool isLeft, double lEaveHeight, double rEaveHeight,
            bool trial)
        {
            double ridgeHeightAdj = CalcHeightFromSlope(slope, ridgeAdj);
            if (!trial)
            {
                SetRidgeHeight(0, ridgeHeightAdj + (isLeft ? lEaveHeight : rEaveHeight));
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Keeps one side's rafter length and applies a new slope to it. CalcSpanFromRafterLength
        /// returns that side's run and the ridge height, and the span stays fixed.
        /// </summary>
        Result SetSingleRidge_SlopeRafterLocked(double slope, double rafterAdj, bool isLeft, bool trial)
        {
            double ridgeHeight;
            double adjSpan = CalcSpanFromRafterLength(slope, rafterAdj, isLeft ? 0 : 1, out ridgeHeight);
            double width = CalcWidth();
            if (adjSpan > width)
            {
                return new Result(ResultCodes.RC_INVALID_BECAUSE_SPAN_LOCKED, RS.IDS_UNLOCK_ROOF_SPAN);
            }
            if (!trial)
            {
                // The right side's run is measured from the right edge, so the position is width
                // minus the run over the width. Example: width 6000 and right run 2000 give 4000 /
                // 6000.
                if (!isLeft)
                {
                    adjSpan = (width - adjSpan) / width;
                }
                else
                {
                    adjSpan = adjSpan / width;
                }
                SetRidgeHeight(0, ridgeHeight);
                SetRidgePosition(0, adjSpan);
            }
            return new Result(ResultCodes.RC_OK, null);
        }
        /// <summary>
        /// Keeps the ridge height and applies a new slope to one side, so that side's run, and only
        /// that footprint side, changes. Example: runs 2400 and 3600, isLeft, new left run 3000
        /// gives adj 600, span 6600, and position 3000 / 6600.
        /// </summary>
        Result SetSingleRidge_SlopeAdjustSpanAdjOnly(double lSlope, double rSlope, double ridgeHeight, double ridgeLeft, double ridgeRight,
            bool isLeft, bool trial)
        {
            double span = CalcSpanFromRidgeHeight(isLeft ? lSlope : rSlope, ridgeHeight,
                isLeft ? (int)Roof2.Side.A : (int)Roof2.Side.B);

            double adj = span - (isLeft ? ridgeLeft : ridgeRight);
            if (!trial)
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                OffsetFPSide(isLeft ? 0 : 2, adj, lsRidge);
                if (isLeft)
                {
                    // The new span is ridgeLeft + ridgeRight + adj. The numerator is whichever
                    // value is now the left run.
                    SetRidgePosition(0, span / (ridgeLeft + ridgeRight + adj));
                }
                else
                {
                    SetRidgePosition(0, ridgeLeft / (ridgeLeft + ridgeRight + adj));
                }
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Keeps the edited side's run and applies a new slope to it, which fixes the ridge height.
        /// The opposite rafter length then sets the opposite run. Only the opposite footprint side
        /// is offset, by the change in its run. Here lheight and rheight mean the edited and
        /// opposite eaves, not literally left and right.
        /// </summary>
        Result SetSingleRidge_SlopeAdjustSpanOppOnly(double slopeAdj, double ridgePosAdj, double ridgePosOpp,
            double rafterOpposite, double lEaveHeight, double rEaveHeight, bool isLeft, bool trial)
        {
            double lheight = isLeft ? lEaveHeight : rEaveHeight;
            double rheight = isLeft ? rEaveHeight : lEaveHeight;
            // The ridge height is a function of the ridge position
            double ridgeHeight = CalcHeightFromSlope(slopeAdj, ridgePosAdj) + lheight;
            double span = CalcSpanFromRafterLengthAndHeight(rafterOpposite, ridgeHeight - rheight);
            double adj = span - ridgePosOpp;
            if (!trial)
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                OffsetFPSide(isLeft ? 2 : 0, adj, lsRidge);
                // The position is always the left run over the total: span is the left run when
                // isLeft is false, and ridgePosAdj is the left run when it is true.
                if (!isLeft)
                {
                    SetRidgePosition(0, span / (ridgePosAdj + span));
                }
                else
                {
                    SetRidgePosition(0, ridgePosAdj / (ridgePosAdj + span));
                }
                SetRidgeHeight(0, ridgeHeight);
                _slope = -1.0;
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Keeps one side's rafter and slope, which fix that side's run and the ridge height. The
        /// opposite run then follows from its rafter length and its current eave by Pythagoras.
        /// Both footprint sides are offset by their run changes, so the span can change.
        /// </summary>
        Result SetSingleRidge_SlopeAdjustSpan(double lSlope, double rSlope, double lRafterLen, double rRafterLen, bool isLeft,
            bool trial)
        {
            double lspan, rspan, height;
            if (isLeft)
            {
                lspan = CalcSpanFromRafterLength(lSlope, lRafterLen, 0, out height);
                rspan = Math.Sqrt(rRafterLen * rRafterLen - (height - GetEaveHeight(Roof2.Side.B)) * (height - GetEaveHeight(Roof2.Side.B)));
            }
            else
            {
                rspan = CalcSpanFromRafterLength(rSlope, rRafterLen, 1, out height);
                lspan = Math.Sqrt(lRafterLen * lRafterLen - (height - GetEaveHeight(Roof2.Side.A)) * (height - GetEaveHeight(Roof2.Side.A)));
            }

            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            if (!trial)
            {
                LineSeg lsRidge;
                GetRidgeLine(out lsRidge, 0, false);
                OffsetFPSide(0, lspan - ridgedist, lsRidge);
                OffsetFPSide(2, rspan - ridgedistC, lsRidge);
                // The position is written directly as the left run over the new total. _slope
                // records lSlope.
                _ridges[0].position = lspan / (lspan + rspan);
                SetRidgeHeight(0, height);
                _slope = lSlope;
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        /// <summary>
        /// Keeps the ridge height and position and applies one slope to both sides, so each eave
        /// becomes the ridge height minus that side's rise. The changes are written on every call,
        /// whatever trial holds.
        /// </summary>
        Result SetSingleRidge_SlopeAdjustEaveSS(double slope, bool trial)
        {
            double width = CalcWidth();
            double ridgedist = width * _ridges[0].position;
            double ridgedistC = width - ridgedist;

            double height = CalcHeightFromSlope(slope, ridgedist);
            double compEave = CalcHeightFromSlope(slope, ridgedistC);
            SetEaveHeight(Roof2.Side.A, _ridges[0].height - height);
            SetEaveHeight(Roof2.Side.B, _ridges[0].height - compEave);
            return new Result(ResultCodes.RC_OK, null);
        }
        #endregion
        #endregion
    }
}
