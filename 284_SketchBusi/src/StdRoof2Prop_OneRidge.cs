/*
 * Chooses how a single-ridge gable roof is recalculated when the user edits a rafter length, the
 * same-slopes flag, one eave height or all eave heights, and holds the geometry helpers that carry
 * out several of those choices. Each SaveSingleRidge_* method walks an ordered list of candidate
 * property sets and takes the first whose number is at least the incoming caseNum and whose
 * properties PropsLocked reports as unlocked. It writes that number back through caseNum, reports
 * the set through autoAdjProps, and calls a SetSingleRidge_* or SetGable_* routine to make the
 * change. Passing a larger caseNum skips the earlier candidates, and case 100 with
 * RC_ALL_DEPENDS_LOCKED means no candidate fit. With trial true the helpers only validate;
 * otherwise they move footprint sides through OffsetFPSide and update _ridges[0], eave heights and
 * _slope.
 */
using System;
using System.Linq;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;

using static System.Math;

using static Sketch.Interface.Extras.SktMathExt;
namespace Sketch.Busi {
    using Sketch.Data.Res;
    using Sketch.Sys;
    public partial class StdRoof2 : Roof2 {

        //  because there are so many special cases for SaveSingleRidge (for example, when both rafters are locked),
        // I've put that code her so it is easier to manage.
        private Result SaveSingleRidge_RafterLen(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps) {
            // True when the edited rafter is longer than the horizontal distance from its eave to
            // the ridge (p.ridgeLeft or p.ridgeRight); case 1 below and the span-locked check
            // after case 8 depend on it.
            bool adjustSpan = p.isLeft ? p.rafterLeft > p.ridgeLeft : p.rafterRight > p.ridgeRight;
            // When the eaves differ, case 1 also adjusts both ridge distances; otherwise those two
            // slots hold PropID.NONE.
            bool adjustEave = !p.eaveLeft.EQ(p.eaveRight);

            // Same-slopes branch: both sides share one slope, so the candidates adjust
            // PropID.Slope rather than SlopeLeft or SlopeRight.
            if (p.sameSlopes) {
                // Case 1 adjusts the opposite rafter, the shared slope and the ridge height, plus
                // the ridge distances only when the eaves differ.
                PropID[] ps = new PropID[] { p.isLeft ? PropID.RafterRight : PropID.RafterLeft,
                    PropID.Slope,  PropID.RidgeHeight, adjustEave ? PropID.RidgeLeft : PropID.NONE,
                    adjustEave ? PropID.RidgeRight : PropID.NONE,
                };
                if (caseNum <= 1 && adjustSpan && !PropsLocked(ps)) {
                    caseNum = 1;
                    autoAdjProps = ps;
                    // Only the edited side's new rafter length is passed, together with both eave
                    // heights.
                    return SetGable_RafterSS(p.isLeft ? p.rafterLeft : p.rafterRight, p.isLeft, p.eaveLeft, p.eaveRight, trial);
                }
                // Case 2 keeps the slope and lets the span, the ridge height and both ridge
                // distances move instead.
                ps = new PropID[] { p.isLeft ? PropID.RafterRight : PropID.RafterLeft,
                    PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, PropID.RoofSpan
                };
                if (caseNum <= 2 && !PropsLocked(ps)) {
                    caseNum = 2;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustSpanSS(p.slopeLeft, p.isLeft ? p.rafterLeft : p.rafterRight, p.isLeft, trial);
                }
                // Case 3 moves only the edited side: its ridge distance, its eave height and the
                // span, while the ridge height stays put.
                ps = new PropID[] { p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight,
                    p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight, PropID.RoofSpan,
                };
                if (caseNum <= 3 && !PropsLocked(ps)) {
                    caseNum = 3;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustEaveAndSpanSS(p.slopeLeft, p.isLeft ? p.rafterLeft : p.rafterRight, p.isLeft, trial);
                }
                // Case 4 keeps both ridge distances fixed and lets the slope, ridge height, span,
                // opposite rafter and opposite eave change.
                ps = new PropID[] { PropID.Slope, PropID.RidgeHeight, PropID.RoofSpan,
                    p.isLeft ? PropID.RafterRight : PropID.RafterLeft,
                    p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft
                };
                if (caseNum <= 4 && !PropsLocked(ps)) {
                    caseNum = 4;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterAdjustRidgeHeightAndSlopesSS(
                        (p.isLeft ? p.rafterLeft : p.rafterRight), p.ridgeLeft, p.ridgeRight, p.isLeft, trial);
                }
                // Case 5 is case 4 without the span, so both ridge distances stay fixed and the
                // opposite eave takes up the difference.
                ps = new PropID[]{ PropID.Slope, PropID.RidgeHeight,  p.isLeft? PropID.RafterRight : PropID.RafterLeft,
                        p.isLeft? PropID.EaveHeightRight : PropID.EaveHeightLeft
                };
                if (caseNum <= 5 && !PropsLocked(ps)) {
                    caseNum = 5;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustEaveSS(p.ridgeLeft, p.ridgeRight, (p.isLeft  ? p.rafterLeft : p.rafterRight), p.isLeft, trial);
                }
                // Cases 6 and 7 call the same routine and differ only in which eave may move: case
                // 6 frees the edited side's eave and passes false, case 7 frees the opposite eave
                // and passes true.
                ps = new PropID[] { PropID.RidgeHeight, PropID.RidgeRight, PropID.RidgeLeft,
                    p.isLeft? PropID.RafterRight : PropID.RafterLeft,
                    p.isLeft? PropID.EaveHeightLeft : PropID.EaveHeightRight
                };
                if (caseNum <= 6 && !PropsLocked(ps)) {
                    caseNum = 6;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustDistHeightAndEaveSS(p.slopeLeft, p.span,
                            (p.isLeft ? p.rafterLeft : p.rafterRight), p.isLeft, false, trial);
                }
                ps = new PropID[] { PropID.RidgeHeight, PropID.RidgeRight, PropID.RidgeLeft, 
                    p.isLeft? PropID.RafterRight : PropID.RafterLeft,
                    p.isLeft? PropID.EaveHeightRight : PropID.EaveHeightLeft };
                if (caseNum <= 7 && !PropsLocked(ps)) {
                    caseNum = 7;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustDistHeightAndEaveSS(p.slopeLeft, p.span,
                        (p.isLeft ? p.rafterLeft : p.rafterRight), p.isLeft, true, trial);
                }
                // Raft, Verts, Slope locked
                // when lenLock is adjusted, pick one eave to adjust based on which is unlocked:
                PropID prop1 = PropID.Slope, prop2 = PropID.RidgeLeft, prop3 = PropID.RidgeRight,
                    prop4 = PropID.RidgeHeight, propL = PropID.EaveHeightLeft, propR = PropID.EaveHeightRight;
                // Last resort, with rafters, ridge distances and slope held: the eave sets are
                // tried in order (both eaves, then left only, then right only), and the first that
                // is fully unlocked is used.
                PropID[] caseA = new PropID[] { prop1, prop2, prop3, prop4, propL, propR },
                    caseB = new PropID[] { prop1, prop2, prop3, prop4, propL },
                    caseC = new PropID[] { prop1, prop2, prop3, prop4, propR };
                if (caseNum <= 8) {
                    autoAdjProps = null;
                    if (!PropsLocked(caseA)) autoAdjProps = caseA;
                    else if (!PropsLocked(caseB)) autoAdjProps = caseB;
                    else if (!PropsLocked(caseC)) autoAdjProps = caseC;
                    if (autoAdjProps != null) {
                        caseNum = 8;
                        // Both current rafter lengths and the lock state of each eave are passed,
                        // so the routine can tell which eave it may move.
                        return SetSingleRidge_SpanRaftersLockedSS(
                            p.span, p.rafterLeft, p.rafterRight, IsPropertyLocked(PropID.EaveHeightLeft),
                            IsPropertyLocked(PropID.EaveHeightRight), p.eaveLeft, p.eaveRight,
                            trial, true);
                    }
                }
                // Reached only when cases 1 to 8 were all skipped; it returns the same code and
                // case number as the final fall-through.
                if (adjustSpan && IsPropertyLocked(PropID.RoofSpan)) {
                    autoAdjProps = null;
                    caseNum = 100;
                    return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
                }
            } else {        // not same slopes - code is very similar, but uses slopeLeft, slopeRight
                // Different-slopes branch, case 1: the opposite rafter, the ridge height and both
                // slopes change while the ridge distances stay fixed.
                PropID[] ps = new PropID[] { p.isLeft ? PropID.RafterRight : PropID.RafterLeft,
                    PropID.RidgeHeight, PropID.SlopeLeft, PropID.SlopeRight
                };
                if (caseNum <= 1 && !PropsLocked(ps)) {
                    caseNum = 1;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterAdjustRidgeHeightAndSlopes(
                        (p.isLeft ? p.rafterLeft : p.rafterRight), p.ridgeLeft, p.ridgeRight, p.isLeft, trial);

                }
                // Case 2 holds the edited side's slope and changes the opposite rafter and slope,
                // the ridge height and both ridge distances.
                ps = new PropID[] { p.isLeft ? PropID.RafterRight : PropID.RafterLeft, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft,
                     PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight
                };
                if (caseNum <= 2 && !PropsLocked(ps)) {
                    caseNum = 2;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustRafterAndOppositeSlope(
                        (p.isLeft ? p.rafterLeft : p.rafterRight), (p.isLeft ? p.slopeLeft : p.slopeRight), p.isLeft, trial);
                }
                // Case 3 keeps both slopes and lets the span, ridge height, ridge distances and
                // opposite rafter move.
                ps = new PropID[] { p.isLeft? PropID.RafterRight : PropID.RafterLeft,
                     PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight,
                     PropID.RoofSpan
                };
                if (caseNum <= 3 && !PropsLocked(ps)) {
                    caseNum = 3;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustSpanAndRafter(
                            (p.isLeft ? p.rafterLeft : p.rafterRight), p.slopeLeft, p.slopeRight, p.isLeft, trial);
                }
                // Case 4 holds both rafter lengths and both eaves, passing them all so only the
                // ridge and the two slopes are recomputed.
                ps = new PropID[]{PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, PropID.SlopeLeft, PropID.SlopeRight};
                if (caseNum <= 4 && !PropsLocked(ps)) {
                    caseNum = 4;
                    autoAdjProps = ps;
                    return SetGable_Rafter(p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight, trial);
                }
                // Case 5 moves only the span and the edited side's ridge distance and slope,
                // keeping the current ridge height.
                ps = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.SlopeLeft : PropID.SlopeRight, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight };
                if (caseNum <= 5 && !PropsLocked(ps)) {
                    caseNum = 5;
                    autoAdjProps = ps;
                    return SetSingleRidge_RafterLenAdjustSpan(p.rafterLeft, p.rafterRight, p.slopeLeft, p.slopeRight,
                        p.ridgeHeight, p.isLeft, trial);
                }
                // Cases 6 and 7 use the same flag convention as cases 6 and 7 in the same-slopes
                // branch: false frees the edited side's eave, true frees the opposite eave along
                // with the ridge height.
                ps = new PropID[] { PropID.RoofSpan, p.isLeft? PropID.RidgeLeft : PropID.RidgeRight,
                                p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight
                };
                 if (caseNum <= 6 && !PropsLocked(ps)) {
                    caseNum = 6;
                    autoAdjProps = ps;
                    return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, p.isLeft, false, trial);
                }
                ps = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight,
                    p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft
                };
                if (caseNum <= 7 && !PropsLocked(ps)) {
                    caseNum = 7;
                    autoAdjProps = ps;
                    return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, p.isLeft,
                        true, trial);
                }
            }
            // Every candidate was locked or skipped by caseNum.
            caseNum = 100;
            autoAdjProps = null;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }

        /// <summary>
        /// Turns the same-slopes flag on or off. Turning it on when the slopes differ makes one
        /// slope equal to the other: cases 1 to 4 change the right side and cases 5 to 7 change the
        /// left.
        /// </summary>
        private Result SaveSingleRidge_SameSlopes(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps) {
            // Set up front so every early return below leaves it null.
            autoAdjProps = null;
            // True when the requested flag already matches the stored one.
            bool unChanged = p.sameSlopes == GetSameSlopes();
            // Turning the flag off needs no geometry change. A real save stores it and returns; a
            // trial returns only when the flag is already off, and otherwise falls through to the
            // slope checks below.
            if (!p.sameSlopes) {
                if (!trial) SetSameSlopes(false);
                if (!trial || unChanged) return new Result(ResultCodes.RC_OK);
            } else if (trial && p.sameSlopes == GetSameSlopes()) return new Result(ResultCodes.RC_OK);
            // sameSlopes require both slopes to be the same
            if (p.slopeLeft.EQ(p.slopeRight)) {        // no need to pick eave since slopes are same
                if (!trial) SetSameSlopes(true);
                return new Result(ResultCodes.RC_OK);          // no need to try others
            }
            // if both slopes are locked, can't go to same slopes so return error
            if (IsPropertyLocked(PropID.SlopeLeft) && IsPropertyLocked(PropID.SlopeRight)) return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);

            // Case 1 copies the left slope to the right and lets both rafters, the ridge height
            // and both ridge distances follow.
            PropID[] ps = new PropID[] { PropID.SlopeRight, PropID.RafterLeft, PropID.RafterRight,
                            PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight};
            // The flag is stored before the helper runs, and only on a real save.
            if (caseNum <= 1 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 1; autoAdjProps = ps;
                return SetSingleRidge_Slope(p.slopeLeft, trial);
            }
            // Case 2 keeps the ridge height and distances as passed and lets the right rafter,
            // right ridge distance and span move.
            ps = new PropID[] { PropID.SlopeRight, PropID.RafterRight, PropID.RoofSpan, PropID.RidgeRight };
            if (caseNum <= 2 &&  !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 2; autoAdjProps = ps;
                p.slopeRight = p.slopeLeft;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                // The false argument marks the right side as the one being changed; cases 5 onward
                // pass true for the left side.
                return SetSingleRidge_SlopeAdjustSpanAdjOnly(p.slopeLeft, p.slopeRight, p.ridgeHeight, p.ridgeLeft,
                    p.ridgeRight, false, trial);
            }
            // Case 3 frees the right eave instead of the right rafter; the last two flags (false,
            // false) mean right side and adjacent eave.
            ps = new PropID[] { PropID.SlopeRight, PropID.EaveHeightRight, PropID.RoofSpan, PropID.RidgeRight };
            if (caseNum <= 3 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 3; autoAdjProps = ps;
                p.slopeRight = p.slopeLeft;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, false, false, trial);
            }
            // Case 4 frees the opposite (left) eave and the ridge height, which is why its final
            // flag is true.
            ps = new PropID[] { PropID.SlopeRight, PropID.EaveHeightLeft, PropID.RidgeHeight, PropID.RoofSpan, PropID.RidgeRight };
            if (caseNum <= 4 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 4; autoAdjProps = ps;
                p.slopeRight = p.slopeLeft;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, false, true, trial);
            }

            // now, try to change the left side of slopes
            ps = new PropID[] { PropID.SlopeLeft, PropID.RafterLeft, PropID.RoofSpan, PropID.RidgeLeft };
            if (caseNum <= 5 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 5; autoAdjProps = ps;

                p.slopeLeft = p.slopeRight;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                return SetSingleRidge_SlopeAdjustSpanAdjOnly(p.slopeLeft, p.slopeRight, p.ridgeHeight, p.ridgeLeft,
                    p.ridgeRight, true, trial);
            }
            ps = new PropID[] { PropID.SlopeLeft, PropID.EaveHeightLeft, PropID.RoofSpan, PropID.RidgeLeft };
            if (caseNum <= 6 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 6; autoAdjProps = ps;
                p.slopeLeft = p.slopeRight;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, true, false, trial);
            }
            ps = new PropID[] { PropID.SlopeLeft, PropID.EaveHeightRight, PropID.RidgeHeight, PropID.RoofSpan, PropID.RidgeLeft };
            if (caseNum <= 7 && !PropsLocked(ps)) {
                if (!trial) SetSameSlopes(true);
                caseNum = 7; autoAdjProps = ps;
                p.slopeLeft = p.slopeRight;     // for trial - assume that slopes are going to be changed to p.slope - for CalcRafterLength
                return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, true, true, trial);
            }

            // autoAdjProps is still null from the start of the method.
            caseNum = 100;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }
        /// <summary>
        /// Keeps the slope and rafter length on one side and moves only that side's footprint edge
        /// and eave, so the opposite run and the ridge height stay as they are.
        /// </summary>
        private Result SetSingleRidge_RafterLenAdjustEaveAndSpanSS(double slope, double rafterLength, bool isLeft, bool trial) {
            int eaveIdx = isLeft ? 0 : 1;
            Side slr = isLeft ? Side.A : Side.B;
            double ridgeHeight;
            // Returns the horizontal run from the chosen eave to the ridge and, through
            // ridgeHeight, the ridge height that rafter length and slope reach from that eave.
            double span = CalcSpanFromRafterLength(slope, rafterLength, eaveIdx, out ridgeHeight);
            // Runs shorter than 254 are rejected before anything changes.
            if (span < 254) return new Result(ResultCodes.RC_NEGATIVE_SLOPE);

            double width = CalcWidth();
            // Distances from each eave to the ridge follow from the width and the ridge's
            // fractional position; e.g. width 6000 at position 0.4 gives 2400 on the left and 3600
            // on the right.
            double distToRidgeFromLeft = width * _ridges[0].position;
            double distToRidgeFromRight = width - distToRidgeFromLeft;
            // The ridge height is never set here, so the edited eave is lowered by this difference
            // instead; e.g. a computed 3200 against a current 3000 drops that eave by 200.
            double eaveHeightDiff = ridgeHeight - GetRidgeHeight(0);
            // The ridge line is read once, before either side moves, so the offset is measured
            // against the unchanged ridge.
            LineSeg ridgeLine; GetRidgeLine(out ridgeLine, 0, false);
            if (!trial) {
                if (isLeft) {
                    // The left edge moves out by the change in run, and the position is rescaled
                    // so the right run keeps its length; e.g. width 6000, position 0.4, span 3000:
                    // offset 600, new width 6600, position 3000/6600 ≈ 0.4545, right run still
                    // 3600.
                    OffsetFPSide(0, span - distToRidgeFromLeft, ridgeLine);
                    double newWidth = width + span - distToRidgeFromLeft;
                    SetRidgePosition(0, span / newWidth);
                } else {
                    // For the right side the position keeps the left run; e.g. width 6000,
                    // position 0.4, span 4000: offset 400, new width 6400, position 2400/6400 =
                    // 0.375.
                    OffsetFPSide(2, span - distToRidgeFromRight, ridgeLine);
                    double newWidth = width + span - distToRidgeFromRight;
                    SetRidgePosition(0, ((newWidth - span) / newWidth));
                }
                SetEaveHeight(slr, GetEaveHeight(slr) - eaveHeightDiff);
            }
            return new Result(ResultCodes.RC_OK);
        }
        /// <summary>
        /// Handles an edit to one eave height. It tries the candidates in order and, for cases 4 to
        /// 6, picks a same-slopes or a separate-slopes variant.
        /// </summary>
        private Result SaveSingleRidge_EaveHeight(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps) {
            // get set of variables chosen by looking at sets of candidate variables, adjusting the first non-locked one
            PropID[] ps = new PropID[] { PropID.RafterRight, PropID.RafterLeft, PropID.RidgeHeight,  PropID.RidgeRight,
                                PropID.RidgeLeft};
            // Case 1 keeps both slopes and eaves as passed and lets both rafters, the ridge height
            // and the ridge distances follow.
            if (caseNum <= 1 && !PropsLocked(ps)) {
                caseNum = 1; autoAdjProps = ps;
                return SetSingleRidge_Slope(p.slopeLeft, p.slopeRight, p.eaveLeft, p.eaveRight, trial);
            }
            // Case 2 keeps the edited side's rafter and slope, raises or lowers the ridge, and
            // moves the opposite eave to match.
            ps = new PropID[] { PropID.RidgeHeight, (p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft) };
            if (caseNum <= 2 && !PropsLocked(ps)) {
                caseNum = 2; autoAdjProps = ps;
                return SetSingleRidge_EaveHeightAdjustHeightAndOppositeEave(p.isLeft ? p.rafterLeft: p.rafterRight, p.isLeft ? p.slopeLeft : p.slopeRight,
                    p.isLeft ? p.eaveLeft : p.eaveRight, p.isLeft, trial);
            }
            // Case 3 keeps the ridge height and slope and lets the span, plus the edited side's
            // rafter and ridge distance, move.
            ps = new PropID[] { PropID.RoofSpan, p.isLeft? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight };
            if (caseNum <= 3 && !PropsLocked(ps)) {
                caseNum = 3; autoAdjProps = ps;
                return SetSingleRidge_EaveHeightAdjustSpan(p.ridgeHeight, p.slopeLeft, p.isLeft ? p.eaveLeft : p.eaveRight , p.isLeft, trial);
            }
            // Case 4 keeps the ridge position: with shared slopes the slope, both rafters and the
            // opposite eave move; otherwise only the edited side's rafter and slope move.
            if (p.sameSlopes) {
                ps = new PropID[] { PropID.Slope, PropID.RafterLeft, PropID.RafterRight, p.isLeft? PropID.EaveHeightRight : PropID.EaveHeightLeft };
                if (caseNum <= 4 && !PropsLocked(ps)) {
                    caseNum = 4; autoAdjProps = ps;
                    return SetSingleRidge_EaveHeightPositionLockedSS(p.ridgeLeft, p.ridgeRight, p.ridgeHeight, p.eaveLeft, p.eaveRight, p.isLeft, trial);
                }
            } else {
                ps = new PropID[] { p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft? PropID.SlopeLeft : PropID.SlopeRight, };
                if (caseNum <= 4 && !PropsLocked(ps)) {
                    caseNum = 4; autoAdjProps = ps;
                    return SetSingleRidge_EaveHeightPositionLocked(p.isLeft ? p.eaveLeft : p.eaveRight, p.isLeft, trial);
                }
            }
            // Case 5 keeps the rafter lengths. With shared slopes it also frees the span;
            // otherwise both slopes move while the span stays fixed.
            if (p.sameSlopes) {
                ps = new PropID[] { PropID.RidgeHeight,  PropID.RidgeRight, PropID.RidgeLeft, PropID.Slope, PropID.RoofSpan };
                if (caseNum <= 5 && !PropsLocked(ps)) {
                    caseNum = 5; autoAdjProps = ps;
                    return SetSingleRidge_EaveHeightBothRafterLockedSS(p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight, trial);
                }
            } else {
                // RidgeHeight,  RidgeRight, RidgeLeft not locked - can take care of Raft, Slopes, locked case
                ps = new PropID[] { PropID.RidgeHeight, PropID.RidgeRight, PropID.RidgeLeft, PropID.SlopeLeft, PropID.SlopeRight };
                if (caseNum <= 5 && !PropsLocked(ps)) {
                    caseNum = 5; autoAdjProps = ps;
                    return SetGable_Rafter(p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight, trial);
                }
            }
            // Case 6, for shared slopes only, mirrors case 1 of the rafter-length path, with the
            // locked rafter standing in as the edited side.
            if (p.sameSlopes) {
                bool adjustEave = !p.eaveLeft.EQ(p.eaveRight);
                // This local isLeft reflects whether the left rafter is locked, not which eave was
                // edited. When the left rafter is locked its length is kept and the right rafter
                // goes into the adjusted set.
                bool isLeft = IsPropertyLocked(PropID.RafterLeft);
                ps = new PropID[] { isLeft ? PropID.RafterRight : PropID.RafterLeft,
                    PropID.Slope,  PropID.RidgeHeight, adjustEave ? PropID.RidgeLeft : PropID.NONE,
                    adjustEave ? PropID.RidgeRight : PropID.NONE,
                };
                if (caseNum <= 6 && !PropsLocked(ps)) {
                    caseNum = 6; autoAdjProps = ps;
                    return SetGable_RafterSS(isLeft ? p.rafterLeft : p.rafterRight, isLeft, p.eaveLeft, p.eaveRight, trial);
                }
            }
            caseNum = 100; autoAdjProps = null;
            return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }
        /// <summary>
        /// Handles setting both eave heights to one value, p.eaveLeft. When the eaves are already
        /// level the whole roof is shifted; otherwise the candidates below run.
        /// </summary>
        private Result SaveSingleRidge_AllEaveHeight(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps) {
            autoAdjProps = null;
            // if eave heights are equal, change ridge height (unless ridgeheight is locked)
            // and then change rafter or slope
            if (GetEaveHeight(Side.A).EQ(GetEaveHeight(Side.B))) {
                PropID[] ps2 = new PropID[]{PropID.RidgeHeight};
                if (!PropsLocked(ps2)) {
                    caseNum = 0; autoAdjProps = ps2;
                    return SetSingleRidge_ShiftUpAndDown(p.eaveLeft  - GetEaveHeight(Side.A), trial);
                }
            }
            // Case 1 keeps the slopes and lets the ridge height, ridge distances and both rafters
            // follow the new eaves.
            PropID[] ps = new PropID[]{PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, PropID.RafterLeft, PropID.RafterRight};
            if (caseNum <= 1 && !PropsLocked(ps)) {
                caseNum = 1; autoAdjProps = ps;
                return SetSingleRidge_Slope(p.slopeLeft, p.slopeRight, p.eaveLeft, p.eaveRight, trial);
            }
            // id ridge pos locked, set ridge height and adjust minimum slope to get there
            bool ridgeLeftLocked = IsPropertyLocked(PropID.RidgeLeft);
            ps = new PropID[]{PropID.RidgeHeight, PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, ridgeLeftLocked ? PropID.RidgeRight : PropID.RidgeLeft};
            if (caseNum <= 2 && !PropsLocked(ps)) {
                caseNum = 2; autoAdjProps = ps;
                return SetSingleRidge_AllEaveHeightsOneRidgePosLocked(p.eaveLeft, p.ridgeLeft, p.ridgeRight, p.slopeLeft, p.slopeRight, ridgeLeftLocked, trial);
            }
            // if ridge heigth is locked, find opposite slope or same slope if p.sameSlope.
            ps = new PropID[]{PropID.RidgeLeft, PropID.RidgeRight, PropID.RafterLeft, PropID.RafterRight,
                p.sameSlopes ? PropID.Slope : PropID.SlopeLeft, p.sameSlopes ? PropID.NONE: PropID.SlopeRight};
            if (caseNum <= 3 && !PropsLocked(ps)) {
                caseNum = 3; autoAdjProps = ps;
                return SetSingleRidge_AllEaveHeightsRidgeHeightLocked(p.eaveLeft, p.ridgeLeft, p.ridgeRight, p.ridgeHeight, p.sameSlopes, trial);
            }
            // If Both ridges are locked, we will not know which to adjust
            ps = new PropID[]{PropID.RafterLeft, PropID.RafterRight, p.sameSlopes ? PropID.Slope : PropID.SlopeLeft,
                p.sameSlopes ? PropID.NONE: PropID.SlopeRight};
            // Case 4 holds both ridge distances. With shared slopes there is no way to pick a
            // side, so it returns an error message without setting caseNum or autoAdjProps.
            if (caseNum <= 4 && !PropsLocked(ps)) {
                if (p.sameSlopes) {
                    return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED, RS.IDS_INVALID_EAVE_HEIGHT_RIDGE_POS_LOCKED);
                } else {
                    caseNum = 4; autoAdjProps = ps;
                    return SetSingleRidge_AllEaveHeightsBothRidgePosLocked(p.eaveLeft, trial);
                }
            }
            // Case 5 keeps the ridge height and slopes and lets the span, rafters and ridge
            // distances move.
            ps = new PropID[]{PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeLeft, PropID.RidgeRight};
            if (caseNum <= 5 && !PropsLocked(ps)) {
                caseNum = 5; autoAdjProps = ps;
                return SetSingleRidge_AllEaveHeightsRidgeHeightAndSlopeLocked(p.eaveLeft, p.slopeLeft, p.slopeRight, p.ridgeHeight, trial);
            }
            caseNum = 100; return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
        }

        // distance to the left ridge is given - rafterLength constraints noted
        private Result SetSingleRidge_RafterLenAdjustSpanSS(double slope, double rafterLength, bool isLeft, bool trial) {
            double ridgeHeight, distFromLeftEave, distFromRightEave;
            if (isLeft) {
                distFromLeftEave = CalcSpanFromRafterLength(slope, rafterLength, 0, out ridgeHeight);
                distFromRightEave = CalcSpanFromRidgeHeight(slope, ridgeHeight, 1);   // should work even if 'distFromRightEave' is negative (ridgedist < 0)
                // Both runs must be at least 127, and the new ridge may not sit below the opposite
                // eave; otherwise nothing changes.
                if (distFromLeftEave < 127 || distFromRightEave < 127
                        || ridgeHeight < GetEaveHeight(Side.B)) return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            } else {        // calc distance to ridge from left based on distance to ridge from right
                distFromRightEave = CalcSpanFromRafterLength(slope, rafterLength, 1, out ridgeHeight);
                distFromLeftEave = CalcSpanFromRidgeHeight(slope, ridgeHeight, 0);   // should work even if 'distFromLeftEave' is negative (ridgedist < 0)
                if (distFromLeftEave < 127 || distFromRightEave < 127
                        || ridgeHeight < GetEaveHeight(Side.A)) return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            }

            double width = CalcWidth();
            double distToRidgeFromLeft = width * _ridges[0].position;
            double distToRidgeFromRight = width - distToRidgeFromLeft;
            LineSeg ridgeLine;
            GetRidgeLine(out ridgeLine, 0, false);
            // Both offsets use distances measured before either edge moves, and the ridge line is
            // read once for both.
            if (!trial) {       // make changes
                OffsetFPSide(0, distFromLeftEave - distToRidgeFromLeft, ridgeLine);
                OffsetFPSide(2, distFromRightEave - distToRidgeFromRight, ridgeLine);
                // The new position is the left run's share of the new width; e.g. runs 3000 and
                // 3600 give 3000/6600 ≈ 0.4545.
                _ridges[0].position = distFromLeftEave / (distFromLeftEave + distFromRightEave);
                SetRidgeHeight(0, ridgeHeight);
                // Unlike SetGable_Ridge, which calls CalcSlope, this path stores -1 in _slope.
                _slope = -1;
            }
            return new Result(ResultCodes.RC_OK);
        }

        /// <summary>
        /// Keeps both ridge distances and the edited rafter length. It raises or lowers the ridge,
        /// then moves the opposite eave so that side keeps the same pitch.
        /// </summary>
        private Result SetSingleRidge_RafterLenAdjustEaveSS(double distToRidgeLeft, double distToRidgeRight, double rafterLength, bool isLeft, bool trial) {
            double distFromLeftEave = distToRidgeLeft;       // notation
            double distFromRightEave = distToRidgeRight;
            // A rafter shorter than its horizontal run cannot reach the ridge, so it is rejected
            // before any change and in trials too.
            if (rafterLength < (isLeft ? distToRidgeLeft : distToRidgeRight)) return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            if (!trial) {
                // The value is used as the rise above the edited eave, since that eave's height is
                // added to it below.
                double ridgeHeight = CalcHeightFromRafterLen(rafterLength, isLeft ? distToRidgeLeft : distToRidgeRight);
                double oppSlope, otherEaveHeight;
                if (isLeft) {
                    // Pitch from rise over run, then the opposite eave drops the same pitch over
                    // its own run; e.g. rise 2000 over run 4000 on a 2400 eave gives ridge 4400,
                    // and a right run of 3000 puts the right eave at 4400 − 1500 = 2900.
                    oppSlope = Atan(ridgeHeight / distFromLeftEave);
                    ridgeHeight += GetEaveHeight(Side.A);
                    otherEaveHeight = ridgeHeight - (distFromRightEave * Tan(oppSlope));
                } else {
                    oppSlope = Atan(ridgeHeight / distFromRightEave);
                    ridgeHeight += GetEaveHeight(Side.B);
                    otherEaveHeight = ridgeHeight - (distFromLeftEave * Tan(oppSlope));
                }
                SetRidgeHeight(0, ridgeHeight);
                SetEaveHeight(isLeft ? Side.B : Side.A, otherEaveHeight);
            }
            return new Result(ResultCodes.RC_OK);
        }
        /// <summary>
        /// Finds the run reached by the rafter at the given slope, gives the rest of the span to
        /// the other side, and leaves the rest to SetSingleRidge_RidgeLocationAdjustOneEaveSS. The
        /// edited side's rafter slot gets the length and the other slot gets 0.
        /// </summary>
        private Result SetSingleRidge_RafterLenAdjustDistHeightAndEaveSS(double slope, double span, double rafterLength, bool isLeft,
            bool eaveAdjacentLocked, bool trial) {
            double distFromLeftEave, distFromRightEave, distToRidge;
            // The ridge-height output is not used here.
            distFromLeftEave = CalcSpanFromRafterLength(slope, rafterLength, -1, out distToRidge);
            distFromRightEave = span - distFromLeftEave;
            return SetSingleRidge_RidgeLocationAdjustOneEaveSS((isLeft ?  distFromLeftEave : distFromRightEave), (isLeft ? distFromRightEave : distFromLeftEave), (isLeft ? rafterLength : 0), (isLeft ? 0 : rafterLength), 
                slope, isLeft, eaveAdjacentLocked, false, false, trial);
        }

        /// <summary>
        /// Places the single ridge at a height and a horizontal distance from one eave; isLeft
        /// false means distToRidge was measured from the right eave. It checks everything before
        /// committing and only commits when not in a trial.
        /// </summary>
        private Result SetGable_Ridge(double height, double distToRidge, bool isLeft, bool trial) {
            double width = CalcWidth();
            // Converted so the rest of the method measures from the left eave.
            if (!isLeft) distToRidge = width - distToRidge;

            // Rejects a negative distance, a non-positive width, or a ridge not above the higher
            // eave. Passing this check guarantees both rises are positive.
            bool invalid = distToRidge < 0 || width <= 0
                || height <= Max(GetEaveHeight(Side.A),
                                   GetEaveHeight(Side.B));
            if (invalid)
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE,
                            null);

            // A ridge at or beyond the far eave is refused with a message; the comparison goes
            // through the LT extension.
            if (!distToRidge.LT(width))
                return new Result(ResultCodes.RC_RIDGE_DIST_EXCEEDS_WIDTH, RS.IDS_RIDGE_DIST_EXCEEDS_WIDTH);

            double leftRise = height - GetEaveHeight(Side.A),
                    rightRise = height - GetEaveHeight(Side.B);
            // Each side's rise over run is scaled by 1524 and compared with DimDefs.MaxRoofSlope;
            // e.g. rise 2000 over run 4000 gives 762. A zero left run makes the ratio infinite, so
            // it is also rejected here.
            invalid = leftRise / distToRidge * 1524 > DimDefs.MaxRoofSlope
                || rightRise / (width - distToRidge) * 1524 > DimDefs.MaxRoofSlope;
            if (invalid)
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE,
                            null);
            // Committing stores the position as a fraction of width and forces the roof to a
            // single ridge.
            if (!trial) {
                _ridges[0].position = distToRidge / width;
                _ridges[0].height = height;
                _ridgeCount = 1;
                // Hip roofs have their two end slopes cleared to 0.
                if (RoofType == RoofType.Hip) {
                    SetHipEndSlope(Side.HipC, 0);
                    SetHipEndSlope(Side.HipD, 0);
                }
                // _slope is recomputed from the left side once the new ridge is stored.
                _slope = CalcSlope(0);
            }
            return new Result(ResultCodes.RC_OK, null);
        }

        // for simple gable roof - ridge is parallel to eaves,
        // It doesn't matter which eave has slope locked, as long as ridge (or both eaves) are not locked
        private Result SetGable_RidgeSlopeLocked(double ridgeHeight, bool leftLocked, bool trial) {
            double width = CalcWidth();
            double slope = CalcSlope(leftLocked ? 0 : 1);
            // Index 0 measures from the left eave and index 1 from the right, matching the side
            // whose slope is locked.
            double distFromOppEave = CalcSpanFromRidgeHeight(slope, ridgeHeight, leftLocked ? 0 : 1);
            // A run from the right eave becomes a distance from the left; e.g. width 6000 and a
            // right run of 2000 give 4000.
            if (!leftLocked) distFromOppEave = width - distFromOppEave;
            if (distFromOppEave > width || distFromOppEave < 0) {
                return new Result(ResultCodes.RC_RIDGE_DIST_EXCEEDS_WIDTH, RS.IDS_RIDGE_DIST_EXCEEDS_WIDTH);
            }
            return SetGable_Ridge(ridgeHeight, distFromOppEave, true, trial);
        }

        // for simple gable roof - ridge is parallel to eaves,
        // rafter is adjacent to eave not lockedl
        private Result SetGable_RidgeRafterLenLocked(double ridgeHeight, bool leftLocked, double lockLen, bool trial) {
            double width = CalcWidth();
            double eaveRise = ridgeHeight - GetEaveHeight(leftLocked ? Side.A : Side.B);
            if (ridgeHeight > lockLen) {
                return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            }
            double distFromOppEave = CalcSpanFromRafterLengthAndHeight(lockLen, eaveRise);
            // The width check runs on the raw run, before conversion to a distance from the left
            // eave.
            if (distFromOppEave > width) {
                return new Result(ResultCodes.RC_RIDGE_DIST_EXCEEDS_WIDTH, RS.IDS_RIDGE_DIST_EXCEEDS_WIDTH);
            }
            if (!leftLocked) distFromOppEave = width - distFromOppEave;

            return SetGable_Ridge(ridgeHeight, distFromOppEave, true, trial);
        }

        // for simple Gable roofs - adjust position of ridge relative to eave - requires distances to BOTH ridges in case
        // slope (and position) of eave is changed.  Unchanged distances are adjusted to maintain ridge height
        // after slope or width change is made
        private Result SetGable_RidgeLocationAdjustSpan(double distToRidgeLeft, double distToRidgeRight, double ridgeHeight,
                                                            bool leftChanged, bool afterWidthChanged, bool trial) {
            if (!trial && !afterWidthChanged) {
                LineSeg ridgeLine;
                GetRidgeLine(out ridgeLine, 0, false);
                double width = CalcWidth();
                // A positive value widens the roof; e.g. distances 3000 and 3600 on a width of
                // 6000 push the changed side out by 600.
                double distOut = distToRidgeRight + distToRidgeLeft - width;
                OffsetFPSide(leftChanged ? 0 : 2, distOut, ridgeLine);
            }

            // In a trial the edge is not moved, so SetGable_Ridge checks the distance against the
            // current width.
            return SetGable_Ridge(ridgeHeight, distToRidgeLeft, true, trial);
        }
    }
}
