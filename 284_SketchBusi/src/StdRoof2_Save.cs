/*
 * Decides how a single-ridge roof absorbs a change to a ridge location, the ridge height, one
 * slope or all slopes, by walking an ordered list of numbered cases per method. Each case names
 * the properties it would recompute. A case wins when its number is at least the incoming caseNum
 * and PropsLocked reports that list as not locked. The winner writes its number back to caseNum
 * and its list to autoAdjProps, then returns the result of one SetGable_ or SetSingleRidge_
 * setter, with trial passed through unchanged. If no case qualifies, caseNum becomes 100,
 * autoAdjProps is null and RC_ALL_DEPENDS_LOCKED is returned.
 */
using static Sketch.Busi.Roof2;
using Sketch.Interface;
using Sketch.Sys;
using static Sketch.Interface.Extras.SktMathExt;

namespace Sketch.Busi
{
  public partial class StdRoof2
  {
    /// <summary>
    /// Resolves a ridge-location change on the side picked by p.isLeft. It has separate case lists
    /// for unequal slopes (cases 1, 3, 5 to 14) and equal slopes (cases 1 to 13). Because caseNum
    /// is compared with &lt;=, passing 2 skips case 1 and starts at case 3; passing 4 starts at
    /// case 5. afterWidthChange is forwarded only to the span-adjusting setters that accept it.
    /// </summary>
    private Result SaveSingleRidge_Location(bool trial, ref int caseNum, SaveSingleRidgeParams p, 
                                            out PropID[] autoAdjProps, bool afterWidthChange)
    {
      // The ridge position on the other side; every case that keeps the roof span fixed lists it
      // as adjustable. For example, isLeft true gives RidgeRight.
      PropID following = p.isLeft ? PropID.RidgeRight : PropID.RidgeLeft;

      // With unequal slopes, each side's slope and rafter can be freed independently. Lists mix
      // SlopeLeft/SlopeRight and RafterLeft/RafterRight rather than the single PropID.Slope used
      // in the equal-slope branch.
      if (!p.sameSlopes)
      {
        PropID[] props = new PropID[] { following, PropID.RafterLeft, PropID.RafterRight, PropID.SlopeLeft, PropID.SlopeRight };
        // Case 1 lets both slopes and rafters move while the ridge height stays as given, so
        // SetGable_Ridge receives p.ridgeHeight together with the picked side's ridge value.
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetGable_Ridge(p.ridgeHeight, p.isLeft ? p.ridgeLeft : p.ridgeRight, p.isLeft, trial);
        }
        {
          PropID[] props1;
          bool slopeIsLocked = IsPropertyLocked(PropID.SlopeLeft);
          // When SlopeLeft is locked, SlopeRight is the slope named as adjustable; otherwise
          // SlopeLeft is. The same flag goes to the setter so it knows which slope to hold. Ridge
          // height joins the list here because one slope no longer moves.
          props1 = new PropID[] { following, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, slopeIsLocked ? PropID.SlopeRight : PropID.SlopeLeft };
          if (caseNum <= 3 && !PropsLocked(props1))
          {
            caseNum = 3; autoAdjProps = props1;
            return SetGable_RidgeLocationSlopeLocked(p.isLeft ? p.ridgeLeft : p.ridgeRight, p.isLeft, slopeIsLocked, trial);
          }
          // Mirrors case 3 for rafters: a locked RafterLeft makes RafterRight the adjustable one.
          // The locked side's rafter length (rafterLeft or rafterRight) is passed as the fixed
          // value.
          bool rafterIsLocked = IsPropertyLocked(PropID.RafterLeft);
          props1 = new PropID[] { following, PropID.SlopeRight, PropID.SlopeLeft, PropID.RidgeHeight, rafterIsLocked ? PropID.RafterRight : PropID.RafterLeft };
          if (caseNum <= 5 && !PropsLocked(props1))
          {
            caseNum = 5; autoAdjProps = props1;
            return SetGable_RidgeLocationRafterLocked(p.isLeft ? p.ridgeLeft : p.ridgeRight, rafterIsLocked ? p.rafterLeft : p.rafterRight,
                                                      p.isLeft, rafterIsLocked, trial);
          }
        }
        // From case 6 on, RoofSpan is in every list of this branch, so these cases absorb the
        // change by altering the span rather than the other ridge position. Case 6 frees only the
        // picked side's slope and rafter.
        props = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.SlopeLeft : PropID.SlopeRight, p.isLeft ? PropID.RafterLeft : PropID.RafterRight };
        if (caseNum <= 6 && !PropsLocked(props))
        {
          caseNum = 6; autoAdjProps = props;
          return SetGable_RidgeLocationAdjustSpan(p.ridgeLeft, p.ridgeRight, p.ridgeHeight, p.isLeft, afterWidthChange, trial);
        }
        {
          PropID[] props1;
          // Case 7 keeps the picked side's slope fixed, passes that slope's value, and frees the
          // opposite slope along with both rafters and the ridge height.
          props1 = new PropID[] { PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft };
          if (caseNum <= 7 && !PropsLocked(props1))
          {
            caseNum = 7; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanSlopeLocked(p.ridgeLeft, p.ridgeRight, p.isLeft ? p.slopeLeft : p.slopeRight,
                                                               p.isLeft, afterWidthChange, trial);
          }
          // Case 8 is the rafter counterpart of case 7: the picked side's rafter length is held
          // and the opposite rafter is freed.
          props1 = new PropID[] { PropID.RoofSpan, PropID.SlopeRight, PropID.SlopeLeft, PropID.RidgeHeight, p.isLeft ? PropID.RafterRight : PropID.RafterLeft };
          if (caseNum <= 8 && !PropsLocked(props1))
          {
            caseNum = 8; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanRafterLocked(p.ridgeLeft, p.ridgeRight, p.isLeft ? p.rafterLeft : p.rafterRight,
                                                                p.isLeft, afterWidthChange, trial);
          }
          // Cases 9 and 10 hold both slopes or both rafters and let the other ridge position, the
          // span and the ridge height move. The setters take both side values and no
          // afterWidthChange.
          props1 = new PropID[] { following, PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight };
          if (caseNum <= 9 && !PropsLocked(props1))
          {
            caseNum = 9; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanSlopesLocked(p.ridgeLeft, p.ridgeRight,
                                                                p.slopeLeft, p.slopeRight, p.isLeft, trial);
          }
          props1 = new PropID[] { following, PropID.RoofSpan, PropID.SlopeRight, PropID.SlopeLeft, PropID.RidgeHeight };
          if (caseNum <= 10 && !PropsLocked(props1))
          {
            caseNum = 10; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanRaftersLocked(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight,
                                                                 p.isLeft, trial);
          }
          // Cases 11 to 14 also move an eave height. Odd cases list the picked side's eave, and
          // the setter gets false. Even cases list the opposite eave plus RidgeHeight, and the
          // setter gets true. 11 and 12 hold slopes; 13 and 14 hold rafters.
          props1 = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
          if (caseNum <= 11 && !PropsLocked(props1))
          {
            caseNum = 11; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanAndEaveSlopeLocked(p.ridgeLeft, p.ridgeRight, p.slopeLeft, p.slopeRight, p.ridgeHeight,
                                                                              p.isLeft, false, afterWidthChange, trial);
          }
          props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft };
          if (caseNum <= 12 && !PropsLocked(props1))
          {
            caseNum = 12; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanAndEaveSlopeLocked(p.ridgeLeft, p.ridgeRight, p.slopeLeft, p.slopeRight, p.ridgeHeight,
                                                                              p.isLeft, true, afterWidthChange, trial);
          }
          props1 = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.SlopeLeft : PropID.SlopeRight, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
          if (caseNum <= 13 && !PropsLocked(props1))
          {
            caseNum = 13; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanAndEaveRafterLocked(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.ridgeHeight,
                                                                              p.isLeft, false, afterWidthChange, trial);
          }
          props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, p.isLeft ? PropID.SlopeLeft : PropID.SlopeRight, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft };
          if (caseNum <= 14 && !PropsLocked(props1))
          {
            caseNum = 14; autoAdjProps = props1;
            return SetGable_RidgeLocationAdjustSpanAndEaveRafterLocked(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight,
                                                                                  p.ridgeHeight, p.isLeft, true, afterWidthChange, trial);
          }
        }
      }
      else
      {
        // With equal slopes, the single PropID.Slope stands for both sides, and ridge is the
        // picked side's position as passed to several setters below.
        double ridge = p.isLeft ? p.ridgeLeft : p.ridgeRight;
        // Case 1 holds the shared slope, given as p.slopeLeft, and frees span, ridge height, both
        // rafters and the other ridge position. The false argument is a fixed setting of this
        // setter.
        PropID[] props = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.RafterLeft, PropID.RafterRight, following };
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetGable_RidgeLocationSlopeAndLenLockedSS(ridge, p.slopeLeft, false, p.isLeft, trial);
        }
        // Case 2 needs only one rafter free. props1 frees the opposite-side rafter and props2 the
        // picked-side rafter. props1 is preferred when both qualify. The setter receives the real
        // lock state of each rafter, right first.
        PropID[] props1 = new PropID[] { PropID.Slope, PropID.RidgeHeight, PropID.RoofSpan, following, p.isLeft ? PropID.RafterRight : PropID.RafterLeft };
        PropID[] props2 = new PropID[] { PropID.Slope, PropID.RidgeHeight, PropID.RoofSpan, following, p.isLeft ? PropID.RafterLeft : PropID.RafterRight };
        bool firstIsFree = !PropsLocked(props1);
        if (caseNum <= 2 && (firstIsFree || !PropsLocked(props2)))
        {
          caseNum = 2; autoAdjProps = firstIsFree ? props1 : props2;
          return SetGable_RidgeLocationRafterLenLockedSS(ridge, p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight,
                                                         IsPropertyLocked(PropID.RafterRight), IsPropertyLocked(PropID.RafterLeft), p.isLeft, trial);
        }
        // Case 3 frees the opposite eave height instead of a rafter and passes true for both
        // rafter-locked flags, so the setter treats both rafter lengths as fixed.
        props1 = new PropID[] { PropID.Slope, PropID.RidgeHeight, PropID.RoofSpan, following, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft };
        if (caseNum <= 3 && !PropsLocked(props1))
        {
          caseNum = 3; autoAdjProps = props1;
          return SetGable_RidgeLocationRafterLenLockedSS(ridge, p.rafterLeft, p.rafterRight, p.eaveLeft, p.eaveRight,
                                                         true, true, p.isLeft, trial);
        }
        // Case 4 holds the ridge height and frees the slope, span, both rafters and the other
        // ridge position.
        props1 = new PropID[] { PropID.Slope, PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, following };
        if (caseNum <= 4 && !PropsLocked(props1))
        {
          caseNum = 4; autoAdjProps = props1;
          return SetGable_RidgeLocationRidgeHeightLockedSS(ridge, p.ridgeHeight, p.isLeft, trial);
        }
        // Cases 5 and 6 move the span and one eave. Case 5 lists the picked side's eave and passes
        // false. Case 6 lists the opposite eave, ridge height, slope and opposite rafter, and
        // passes true together with the picked side's rafter length.
        props1 = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
        if (caseNum <= 5 && !PropsLocked(props1))
        {
          caseNum = 5; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustSpanAndEaveSS(p.ridgeLeft, p.ridgeRight, p.slopeLeft, p.ridgeHeight, p.rafterLeft,
                                                                 p.isLeft, false, afterWidthChange, trial);
        }
        props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.Slope, p.isLeft ? PropID.RafterRight : PropID.RafterLeft, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft };
        if (caseNum <= 6 && !PropsLocked(props1))
        {
          caseNum = 6; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustSpanAndEaveSS(p.ridgeLeft, p.ridgeRight, p.slopeLeft, p.ridgeHeight, p.isLeft ? p.rafterLeft : p.rafterRight,
                                                                 p.isLeft, true, afterWidthChange, trial);
        }
        // Cases 7 to 10 keep the span and move one eave. The two flags before the trailing true
        // follow the list. The first flag is true when the opposite eave is listed (8, 10). The
        // second flag is true when Slope and the opposite rafter replace both rafters (9, 10).
        props1 = new PropID[] { PropID.RidgeHeight, PropID.RafterLeft, PropID.RafterRight, following, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
        if (caseNum <= 7 && !PropsLocked(props1))
        {
          caseNum = 7; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustOneEaveSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                             p.isLeft, false, false, true, trial);
        }
        props1 = new PropID[] { PropID.RidgeHeight, PropID.RafterLeft, PropID.RafterRight, following, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft };
        if (caseNum <= 8 && !PropsLocked(props1))
        {
          caseNum = 8; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustOneEaveSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                             p.isLeft, true, false, true, trial);
        }
        props1 = new PropID[] { PropID.RidgeHeight, PropID.Slope, following, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight, p.isLeft ? PropID.RafterRight : PropID.RafterLeft };
        if (caseNum <= 9 && !PropsLocked(props1))
        {
          caseNum = 9; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustOneEaveSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                             p.isLeft, false, true, true, trial);
        }
        props1 = new PropID[] { PropID.RidgeHeight, PropID.Slope, following, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft, p.isLeft ? PropID.RafterRight : PropID.RafterLeft };
        if (caseNum <= 10 && !PropsLocked(props1))
        {
          caseNum = 10; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustOneEaveSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                             p.isLeft, true, true, true, trial);
        }
        // Cases 11 to 13 free both eave heights. Case 11 frees both rafters and passes (true,
        // false). Case 12 frees the slope and opposite rafter with (false, true). Case 13 frees
        // the slope and picked-side rafter with (false, false).
        props1 = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.EaveHeightLeft, PropID.EaveHeightRight, following };
        if (caseNum <= 11 && !PropsLocked(props1))
        {
          caseNum = 11; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustBothEavesSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                               p.isLeft, true, false, trial);
        }
        props1 = new PropID[] { PropID.Slope, PropID.EaveHeightLeft, PropID.EaveHeightRight, following, p.isLeft ? PropID.RafterRight : PropID.RafterLeft };
        if (caseNum <= 12 && !PropsLocked(props1))
        {
          caseNum = 12; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustBothEavesSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                               p.isLeft, false, true, trial);
        }
        props1 = new PropID[] { PropID.Slope, PropID.EaveHeightLeft, PropID.EaveHeightRight, following, p.isLeft ? PropID.RafterLeft : PropID.RafterRight };
        if (caseNum <= 13 && !PropsLocked(props1))
        {
          caseNum = 13; autoAdjProps = props1;
          return SetSingleRidge_RidgeLocationAdjustBothEavesSS(p.ridgeLeft, p.ridgeRight, p.rafterLeft, p.rafterRight, p.slopeLeft,
                                                               p.isLeft, false, false, trial);
        }
      }

      // Reached only when every case of the active branch was skipped or locked. 100 is above
      // every case number, so feeding it back skips all cases again.
      autoAdjProps = null;
      caseNum = 100;
      return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
    }  

    /// <summary>
    /// Resolves a ridge-height change. Cases 1 to 6 are restricted by p.sameSlopes: case 1 runs
    /// only for equal slopes, and cases 2, 4 and 6 only for unequal ones. Cases 7 to 13 apply to
    /// both kinds.
    /// </summary>
    private Result SaveSingleRidge_Height(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
    {  
      // Case 1 keeps the ridge positions by letting both rafters and the shared slope absorb the
      // new height.
      PropID[] props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.Slope };
      if (caseNum <= 1 && p.sameSlopes && !PropsLocked(props))
      {
        caseNum = 1; autoAdjProps = props;
        return SetGable_RidgeSS(p.ridgeHeight, trial);
      }

      // Case 2 frees both slopes and both rafters and passes p.ridgeLeft with true as the position
      // to keep.
      props = new PropID[] { PropID.SlopeLeft, PropID.SlopeRight, PropID.RafterLeft, PropID.RafterRight };
      if (caseNum <= 2 && !p.sameSlopes && !PropsLocked(props))
      {
        caseNum = 2; autoAdjProps = props;
        return SetGable_Ridge(p.ridgeHeight, p.ridgeLeft, true, trial);
      }
      {
        // This flag is the negation of SlopeLeft's lock state. When SlopeLeft is unlocked the flag
        // is true, SlopeLeft is listed as adjustable, and the setter receives false (the negated
        // flag back). A locked SlopeLeft lists SlopeRight and passes true.
        bool leftSlopeIsLocked = !IsPropertyLocked(PropID.SlopeLeft);
        PropID[] props1 = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeLeft, PropID.RidgeRight, leftSlopeIsLocked ? PropID.SlopeLeft : PropID.SlopeRight };
        if (caseNum <= 4 && !p.sameSlopes && !PropsLocked(props1))
        {
          caseNum = 4; autoAdjProps = props1;
          return SetGable_RidgeSlopeLocked(p.ridgeHeight, !leftSlopeIsLocked, trial);
        }
        // Despite its name, this flag reads RafterLeft's lock. When it is true, RafterRight is
        // listed as adjustable and p.rafterLeft is passed as the held length; otherwise RafterLeft
        // is listed and p.rafterRight is passed.
        bool rightRafterIsLocked = IsPropertyLocked(PropID.RafterLeft);
        props1 = new PropID[] { PropID.SlopeLeft, PropID.SlopeRight, PropID.RidgeLeft, PropID.RidgeRight, rightRafterIsLocked ? PropID.RafterRight : PropID.RafterLeft };
        if (caseNum <= 6 && !p.sameSlopes && !PropsLocked(props1))
        {
          caseNum = 6; autoAdjProps = props1;
          return SetGable_RidgeRafterLenLocked(p.ridgeHeight, rightRafterIsLocked, rightRafterIsLocked ? p.rafterLeft : p.rafterRight, trial); 
        }
      }
      // When slopes are equal, the fifth slot is PropID.NONE instead of a second slope id, so the
      // list names only the shared Slope. Case 7 frees slopes and passes false; case 8 frees
      // rafters instead and passes true.
      props = new PropID[] { PropID.RoofSpan, PropID.RidgeLeft, PropID.RidgeRight, p.sameSlopes ? PropID.Slope : PropID.SlopeLeft, p.sameSlopes ? PropID.NONE : PropID.SlopeRight };
      if (caseNum <= 7 && !PropsLocked(props))
      {
        caseNum = 7; autoAdjProps = props;
        return SetGable_RidgeAdjustSpan(p.ridgeHeight, false, trial);
      }
      props = new PropID[] { PropID.RoofSpan, PropID.RafterLeft, PropID.RafterRight, PropID.RidgeLeft, PropID.RidgeRight };
      if (caseNum <= 8 && !PropsLocked(props))
      {
        caseNum = 8; autoAdjProps = props;
        return SetGable_RidgeAdjustSpan(p.ridgeHeight, true, trial);
      }
      {
        // Here the flag is the direct lock state of SlopeLeft. If it is locked, the left rafter
        // and right slope are listed; otherwise the right rafter and left slope, plus span and
        // both ridge positions.
        bool leftSlopeIsLocked = IsPropertyLocked(PropID.SlopeLeft);
        PropID[] props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeLeft, PropID.RidgeRight, leftSlopeIsLocked ? PropID.RafterLeft : PropID.RafterRight, leftSlopeIsLocked ? PropID.SlopeRight : PropID.SlopeLeft };
        if (caseNum <= 10 && !PropsLocked(props1))
        {
          caseNum = 10; autoAdjProps = props1;
          return SetGable_RidgeAdjustSpan2(p.ridgeHeight, leftSlopeIsLocked, trial);
        }
      }
      {
        // Case 12 picks one side's rafter, slope and eave height from RafterLeft's lock: when
        // RafterLeft is locked it lists the right rafter and slope but EaveHeightLeft. The setter
        // is told whether EaveHeightLeft is locked.
        bool rightRafterIsLocked = IsPropertyLocked(PropID.RafterLeft);
        PropID[] props1 = new PropID[] { rightRafterIsLocked ? PropID.RafterRight : PropID.RafterLeft, rightRafterIsLocked ? PropID.SlopeRight : PropID.SlopeLeft, rightRafterIsLocked ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
        if (caseNum <= 12 && !PropsLocked(props1))
        {
          caseNum = 12; autoAdjProps = props1;
          return SetGableRidgeAdjustEaves(p.ridgeHeight, IsPropertyLocked(PropID.EaveHeightLeft), trial);
        }
      }
      // Case 13 frees only the two eave heights and uses the overload without a lock flag.
      props = new PropID[] { PropID.EaveHeightRight, PropID.EaveHeightLeft };
      if (caseNum <= 13 && !PropsLocked(props))
      {
        caseNum = 13; autoAdjProps = props;
        return SetGableRidgeAdjustEaves(p.ridgeHeight, trial);
      }

      caseNum = 100;
      autoAdjProps = null;
      return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
    }

    /// <summary>
    /// Resolves a change to one slope. With equal slopes it runs cases 1 to 4; with unequal slopes
    /// it runs cases 1 to 8 around the side picked by p.isLeft.
    /// </summary>
    private Result SaveSingleRidge_Slope(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
    {  
      if (p.sameSlopes)
      {
         PropID[] props;
        // The ridge positions are added to the adjustable set only when the two eave heights
        // differ by EQ. Equal eaves keep both ridge positions out of case 1.
        if (!p.eaveLeft.EQ(p.eaveRight))
          props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, };
        else
          props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, };
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetSingleRidge_Slope(p.slopeLeft, trial);
        }
        {
          PropID[] props1;
          // When the eaves differ, case 2 also frees one eave: EaveHeightLeft if the right eave is
          // locked, otherwise EaveHeightRight. The lock flag is passed on with the whole parameter
          // set.
          bool eaveRightIsLocked = IsPropertyLocked(PropID.EaveHeightRight);
          if (!p.eaveLeft.EQ(p.eaveRight))
            props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, eaveRightIsLocked ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
          else
            props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight };
          if (caseNum <= 2 && !PropsLocked(props1))
          {
            caseNum = 2; autoAdjProps = props1;
            return SetSingleRidge_AllSlopeAdjustSpanAndEave(p, eaveRightIsLocked, trial);
          }
        }
        // Cases 3 and 4 move both eave heights. Case 3 also frees the span and ridge positions and
        // keeps rafter lengths and ridge height; case 4 frees both rafters instead.
        props = new PropID[] { PropID.RoofSpan, PropID.EaveHeightLeft, PropID.EaveHeightRight, PropID.RidgeLeft, PropID.RidgeRight };
        if (caseNum <= 3 && !PropsLocked(props))
        {
          caseNum = 3; autoAdjProps = props;
          return SetSingleRidge_SlopeAdjustSpanAndEaveSS(p.slopeLeft, p.rafterLeft, p.rafterRight, p.ridgeHeight, trial);
        }
        props = new PropID[] { PropID.EaveHeightLeft, PropID.EaveHeightRight, PropID.RafterLeft, PropID.RafterRight };
        if (caseNum <= 4 && !PropsLocked(props))
        {
          caseNum = 4; autoAdjProps = props;
          return SetSingleRidge_SlopeAdjustEaveSS(p.slopeLeft, trial);
        }
      }
      else
      {
        // Case 1 frees both rafters, ridge height and both ridge positions. Both slope values and
        // both eave heights go to the two-slope overload of SetSingleRidge_Slope.
        PropID[] props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight };
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetSingleRidge_Slope(p.slopeLeft, p.slopeRight, p.eaveLeft, p.eaveRight, trial);
        }

        // Case 2 holds the picked side's ridge position and frees the opposite slope, both rafters
        // and the ridge height.
        PropID[] props1 = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft };
        if (caseNum <= 2 && !PropsLocked(props1))
        {
          caseNum = 2; autoAdjProps = props1;
          return SetSingleRidge_SlopeRidgePosLocked(p.isLeft ? p.slopeLeft : p.slopeRight, p.isLeft ? p.ridgeLeft : p.ridgeRight,
                                                    p.isLeft, p.eaveLeft, p.eaveRight, trial);
        }

        // Case 3 holds the picked side's rafter length and frees the opposite rafter and slope
        // plus the ridge height and both ridge positions.
        props1 = new PropID[] { p.isLeft ? PropID.RafterRight : PropID.RafterLeft, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft };
        if (caseNum <= 3 && !PropsLocked(props1))
        {
          caseNum = 3; autoAdjProps = props1;
          return SetSingleRidge_SlopeRafterLocked(p.isLeft? p.slopeLeft : p.slopeRight , p.isLeft ? p.rafterLeft : p.rafterRight, p.isLeft, trial);
        }

        // Cases 4 to 6 change the span. Case 4 frees the opposite slope and ridge height. Case 5
        // frees only the picked side's rafter and ridge position. Case 6 frees the opposite ridge,
        // opposite slope, picked rafter and ridge height, passing the opposite rafter length as
        // held.
        props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft };
        if (caseNum <= 4 && !PropsLocked(props1))
        {
          caseNum = 4; autoAdjProps = props1;
          return SetSingleRidge_SlopeAdjustSpan(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, p.isLeft, trial);
        }
        props1 = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight };
        if (caseNum <= 5 && !PropsLocked(props1))
        {
          caseNum = 5; autoAdjProps = props1;
          return SetSingleRidge_SlopeAdjustSpanAdjOnly(p.slopeLeft, p.slopeRight, p.ridgeHeight, p.ridgeLeft, p.ridgeRight, p.isLeft, trial);
        }
        props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, p.isLeft ? PropID.SlopeRight : PropID.SlopeLeft, p.isLeft ? PropID.RafterLeft : PropID.RafterRight, p.isLeft ? PropID.RidgeRight : PropID.RidgeLeft };
        if (caseNum <= 6 && !PropsLocked(props1))
        {
          caseNum = 6; autoAdjProps = props1;
          return SetSingleRidge_SlopeAdjustSpanOppOnly(p.isLeft ? p.slopeLeft : p.slopeRight, p.isLeft ? p.ridgeLeft : p.ridgeRight,
                                                      p.isLeft ? p.ridgeRight : p.ridgeLeft, p.isLeft ? p.rafterRight : p.rafterLeft,
                                                      p.eaveLeft, p.eaveRight, p.isLeft, trial);
        }
        // Cases 7 and 8 change the span and one eave height. Case 7 lists the picked side's eave
        // and passes false; case 8 lists the opposite eave plus ridge height and passes true.
        props1 = new PropID[] { PropID.RoofSpan, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight, p.isLeft ? PropID.EaveHeightLeft : PropID.EaveHeightRight };
        if (caseNum <= 7 && !PropsLocked(props1))
        {
          caseNum = 7; autoAdjProps = props1;
          return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, p.isLeft, false, trial);
        }
        props1 = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, p.isLeft ? PropID.EaveHeightRight : PropID.EaveHeightLeft, p.isLeft ? PropID.RidgeLeft : PropID.RidgeRight };
        if (caseNum <= 8 && !PropsLocked(props1))
        {
          caseNum = 8; autoAdjProps = props1;
          return SetSingleRidge_SlopeAdjustSpanAndEave(p.slopeLeft, p.slopeRight, p.rafterLeft, p.rafterRight, p.isLeft, true, trial);
        }
      }
      // No case qualified for the active branch; reported the same way as in the other methods.
      caseNum = 100;
      autoAdjProps = null;
      return new Result(ResultCodes.RC_ALL_DEPENDS_LOCKED);
    }  

    /// <summary>
    /// Resolves a change applied to all slopes. The value passed as the slope is always
    /// p.slopeLeft. The equal-slope branch has cases 1 to 4; the unequal branch has cases 1 to 6.
    /// </summary>
    private Result SaveSingleRidge_SlopesAll(bool trial, ref int caseNum, SaveSingleRidgeParams p, out PropID[] autoAdjProps)
    {  
      if (p.sameSlopes)
      {
        // Unlike SaveSingleRidge_Slope, case 1 here never adds the ridge positions, whatever the
        // eave heights are.
        PropID[] props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeHeight};
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetSingleRidge_Slope(p.slopeLeft, trial);
        }
        // Case 2 passes p.slopeLeft as both slopes and true as the side flag, so the
        // span-adjusting setter sees both sides with one slope.
        props = new PropID[] { PropID.RoofSpan, PropID.RidgeHeight, PropID.RidgeLeft, PropID.RidgeRight};
        if (caseNum <= 2 && !PropsLocked(props))
        {
          caseNum = 2; autoAdjProps = props;
          return SetSingleRidge_SlopeAdjustSpan(p.slopeLeft, p.slopeLeft, p.rafterLeft, p.rafterRight, true, trial);
        }
        // Cases 3 and 4 are the same lists and calls as the equal-slope cases 3 and 4 of
        // SaveSingleRidge_Slope.
        props = new PropID[] { PropID.RoofSpan, PropID.EaveHeightLeft, PropID.EaveHeightRight, PropID.RidgeLeft, PropID.RidgeRight };
        if (caseNum <= 3 && !PropsLocked(props))
        {
          caseNum = 3; autoAdjProps = props;
          return SetSingleRidge_SlopeAdjustSpanAndEaveSS(p.slopeLeft, p.rafterLeft, p.rafterRight, p.ridgeHeight, trial);
        }
        props = new PropID[] { PropID.EaveHeightLeft, PropID.EaveHeightRight, PropID.RafterLeft, PropID.RafterRight };
        if (caseNum <= 4 && !PropsLocked(props))
        {
          caseNum = 4; autoAdjProps = props;
          return SetSingleRidge_SlopeAdjustEaveSS(p.slopeLeft, trial);
        }
      }
      else
      {
        // Case 1 keeps the span and frees both rafters, both ridge positions and ridge height.
        // Case 2 keeps the ridge height and frees the span instead.
        PropID[] props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight };
        if (caseNum <= 1 && !PropsLocked(props))
        {
          caseNum = 1; autoAdjProps = props;
          return SetSingleRidge_AllSlopeSpanLocked(p.slopeLeft, p.eaveLeft, p.eaveRight, trial);
        }
        props = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RidgeLeft, PropID.RidgeRight, PropID.RoofSpan };
        if (caseNum <= 2 && !PropsLocked(props))
        {
          caseNum = 2; autoAdjProps = props;
          return SetSingleRidge_AllSlope(p.slopeLeft, p.ridgeHeight, p.eaveLeft, p.eaveRight, trial);
        }
        // Case 3 holds one rafter length. If RafterLeft is locked, RafterRight is listed and
        // p.rafterLeft is passed as held; otherwise the reverse.
        bool leftRafterIsLocked = IsPropertyLocked(PropID.RafterLeft);
        PropID[] props1 = new PropID[] { PropID.RidgeLeft, PropID.RidgeRight, PropID.RoofSpan, PropID.RidgeHeight, leftRafterIsLocked ? PropID.RafterRight : PropID.RafterLeft  };
        if (caseNum <= 3 && !PropsLocked(props1))
        {
          caseNum = 3; autoAdjProps = props1;
          return SetSingleRidge_AllSlopeOneRafterLenLocked(p.slopeLeft, leftRafterIsLocked ? p.rafterLeft : p.rafterRight, p.eaveLeft, p.eaveRight, leftRafterIsLocked, trial);
        }
        // Case 4 holds one ridge position chosen the same way from RidgeLeft's lock. Both
        // positions are passed, with the flag telling the setter which one to keep.
        bool isLeftRidgeLocked = IsPropertyLocked(PropID.RidgeLeft);
        props1 = new PropID[] { PropID.RafterLeft, PropID.RafterRight, PropID.RoofSpan, PropID.RidgeHeight, isLeftRidgeLocked ? PropID.RidgeRight : PropID.RidgeLeft };
        if (caseNum <= 4 && !PropsLocked(props1))
        {
          caseNum = 4; autoAdjProps = props1;
          return SetSingleRidge_AllSlopeRidgePosLocked(p.slopeLeft, p.ridgeLeft, p.ridgeRight, p.eaveLeft, p.eaveRight,
                                                       isLeftRidgeLocked, trial);
        }
        // Cases 5 and 6 free both ridge positions, ridge height and span plus one eave. Case 5
        // frees EaveHeightRight and passes false; case 6 frees EaveHeightLeft and passes true.
        props1 = new PropID[] { PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight, PropID.RoofSpan, PropID.EaveHeightRight };
        if (caseNum <= 5 && !PropsLocked(props1))
        {
          caseNum = 5; autoAdjProps = props1;
          return SetSingleRidge_AllSlopeAdjustSpanAndEave(p, false, trial);
        }
        props1 = new PropID[] { PropID.RidgeLeft, PropID.RidgeRight, PropID.RidgeHeight, PropID.RoofSpan, PropID.EaveHeightLeft };
        if (caseNum <= 6 && !PropsLocked(props1))
        {
          caseNum = 6; autoAdjProps = props1;
          return SetSingleRidge_AllSlopeAdjustSpanAndEave(p, true, trial);
        }
      }
      // Returned after both branches run out of qualifying cases, leaving caseNum at 100 so a
      // repeated call cannot select any case.
      caseNum = 100;
      autoAdjProps = null;
      return new Result (ResultCodes.RC_ALL_DEPENDS_LOCKED);
     }  
  }
} // end of namespace
