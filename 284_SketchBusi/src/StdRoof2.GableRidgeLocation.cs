/*
 * Recalculates the single gable ridge (ridge 0) of the roof when a ridge distance, ridge height or
 * rafter length is entered under a given combination of locked span, slopes, rafters and eave
 * heights. Each method first derives the runs from each eave to the ridge, the rise and the ridge
 * height, and returns an error Result when the geometry cannot be built. When trial is false it
 * then writes _ridges[0] through SetRidgePosition, SetRidgeHeight and SetEaveHeight, moves the
 * wall sides with OffsetFPSide (0 is the A/left side, 2 the B/right side), or passes the result on
 * to SetGable_Ridge. The ridge line is read with GetRidgeLine before anything moves, so the
 * offsets are measured against the old ridge. _ridges[0].position is the left run as a fraction of
 * the width, and _slope is set to -1 after changes.
 */
using System;
using System.Linq;
using Sketch;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
   /// <summary>
   /// Holds all of the ridges currently defined for a roof.
   /// </summary>
   public partial class StdRoof2 : Roof2
   {
      /// <summary>
      /// Attempt to set the indicated ridge distance for an RT_Gable or RT_Skillion roof
      /// </summary>
      Result SetGable_RidgeLocationRidgeHeightLockedSS(double distToRidge, double ridgeHeight,
         bool leftChanged, bool trial)
      {
         // The old runs come from the width and the stored position fraction; the side offsets
         // below are the change from these runs.
         double width = CalcWidth();
         double widL, widR;
         double oldRidgeOffAL= width * _ridges[0].position;
         double oldRidgeOffAR = width - oldRidgeOffAL;

         // With the entered run on one side and a fixed ridge height, the other run is scaled by
         // rise ratio so both pitches match. Example: ridge 10, eave A 4, eave B 6, left run 12
         // gives right run 4*12/6 = 8.
         if (leftChanged)
         {
            widL = distToRidge;
            var aheight = ridgeHeight - GetEaveHeight(Side.A);
            // A zero rise on the entered side would make the scaling below divide by zero.
            if (aheight == 0)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            widR = ((ridgeHeight - GetEaveHeight(Side.B)) * distToRidge) / aheight;
         }
         else
         {
            widR = distToRidge;
            var aheight = ridgeHeight - GetEaveHeight(Side.B);
            if (aheight == 0)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
            widL = ((ridgeHeight - GetEaveHeight(Side.A)) * distToRidge) / aheight;
         }
         // A zero total run would make the position fraction below undefined.
         if (SktMathExt.EQ0(widL + widR))
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         if (!trial)
         {
            LineSeg oldRidgeLine;            
            // The ridge line is read before the position changes, because both OffsetFPSide calls
            // use it as their reference.
            GetRidgeLine(out oldRidgeLine, 0, false);
            // With the example runs 12 and 8 the position becomes 12/20 = 0.6.
            SetRidgePosition(0, widL / (widL + widR));
            // Each side moves by the change in its own run, so the new width is widL + widR.
            OffsetFPSide(0, widL - oldRidgeOffAL, oldRidgeLine);
            OffsetFPSide(2, widR - oldRidgeOffAR, oldRidgeLine);
         }
         return new Result(ResultCodes.RC_OK);
      }

      /// <summary>
      /// Adjust the width to achieve the desired ridge location. The distToRidgeLeft and distToRidgeRight
      /// must already be valid for the entered ridge height at this point.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanSlopeLocked(double distToRidgeLeft, double distToRidgeRight, 
         double slopeAdj, bool leftChanged, bool afterWidthChanged, bool trial)
      {
         // Despite its name, slope holds the new ridge height: the rise from the locked slope over
         // the changed run, plus that side's eave.
         double slope = CalcHeightFromSlope(slopeAdj, leftChanged ? distToRidgeLeft : distToRidgeRight);
         slope += GetEaveHeight(leftChanged ? Side.A : Side.B);
         // A ridge lower than the opposite eave would give the opposite side a downward pitch.
         if (slope < GetEaveHeight(leftChanged ? Side.B : Side.A))
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         // When afterWidthChanged is set, the width already matches the runs, so only the changed
         // side is moved here.
         if (!trial && !afterWidthChanged)
         {
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            double width = CalcWidth();
            double widDif = distToRidgeRight + distToRidgeLeft - width;
            OffsetFPSide(leftChanged ? 0 : 2, widDif, oldRidgeLine);
         }
         // SetGable_Ridge gets the new height and the left run, and it receives the trial flag.
         return SetGable_Ridge(slope, distToRidgeLeft, true, trial);
      }        

      /// <summary>
      /// Attempt to set the indicated ridge distance when span and slopes are locked.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanSlopesLocked(double distToRidgeLeft, double distToRidgeRight,
         double lSlope, double rSlope, bool leftChanged, bool trial)
      {
         // The changed side's slope and run fix the ridge height, and the other side keeps its own
         // slope.
         double slope = CalcHeightFromSlope(leftChanged ? lSlope : rSlope, 
            leftChanged ? distToRidgeLeft : distToRidgeRight);
         slope += GetEaveHeight(leftChanged ? Side.A : Side.B);
         if (slope < GetEaveHeight(leftChanged ? Side.B : Side.A))
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         // The unchanged side's run is rebuilt from its locked slope and the new ridge height, and
         // it replaces the entered value.
         double widAdj = CalcSpanFromRidgeHeight(leftChanged ? rSlope : lSlope, slope,
            leftChanged ? 1 : 0);
         if (leftChanged)
            distToRidgeRight = widAdj;
         else
            distToRidgeLeft = widAdj;
         // In trial mode only the negative-slope check above runs, and SetGable_Ridge is not
         // called.
         if (!trial)
         {
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            double width = CalcWidth();
            double widDif = distToRidgeRight + distToRidgeLeft - width;
            OffsetFPSide(leftChanged ? 0 : 2, widDif, oldRidgeLine);
            return SetGable_Ridge(slope, distToRidgeLeft, true, false);
         }
         return new Result(ResultCodes.RC_OK);
      }

      /// <summary>
      /// Attempt to set the indicated ridge distance when span and rafter length are locked.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanRafterLocked(double distToRidgeLeft, double distToRidgeRight, 
         double rafterAdj, bool leftChanged, bool afterWidthChanged, bool trial)
      {
         // A rafter shorter than its horizontal run cannot reach the ridge.
         if (rafterAdj < (leftChanged ? distToRidgeLeft : distToRidgeRight))
            return new Result(ResultCodes.RC_INVALID_RAFTER_LENGTHS, RS.IDS_INVALID_RAFTER_LENGTHS);
         double height;
         // The width is moved before the height is derived, and the height depends only on the
         // passed runs.
         if (!trial && !afterWidthChanged)
         {
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            double width = CalcWidth();
            double widDif = distToRidgeRight + distToRidgeLeft - width;
            OffsetFPSide(leftChanged ? 0 : 2, widDif, oldRidgeLine);
         }

         // The rise comes from the locked rafter length and the changed run, and it is raised by
         // that side's eave to give an absolute ridge height.
         height = CalcHeightFromRafterLen(rafterAdj, leftChanged ? distToRidgeLeft : distToRidgeRight);
         height += GetEaveHeight(leftChanged ? Side.A : Side.B);
         return SetGable_Ridge(height, distToRidgeLeft, true, trial);
      }

      /// <summary>
      /// Attempt to set the indicated ridge distance when span and both rafter lengths are locked.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanRaftersLocked(double distToRidgeLeft, double distToRidgeRight,
         double rafterLeft, double rafterRight,
         bool leftChanged, bool trial)
      {
         double rafterLen = leftChanged ? rafterLeft : rafterRight;
         double dist = leftChanged ? distToRidgeLeft : distToRidgeRight;
         // The run must be strictly shorter than the rafter, otherwise there is no rise.
         if (dist >= rafterLen)
            return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         double newHeight = CalcHeightFromRafterLen(rafterLen, dist);
         newHeight += GetEaveHeight(leftChanged ? Side.A : Side.B);
         // Even a vertical opposite rafter cannot reach higher than its length above its eave, so
         // a taller ridge is rejected.
         if (newHeight > (leftChanged ? rafterRight : rafterLeft) + GetEaveHeight(leftChanged ? Side.B : Side.A))
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
         // The opposite run comes from the opposite rafter length and its rise above its own eave.
         var newSpan = CalcSpanFromRafterLengthAndHeight(leftChanged ? rafterRight : rafterLeft, newHeight - GetEaveHeight(leftChanged ? Side.B : Side.A));
         if (leftChanged)
         {
            distToRidgeRight = newSpan;
            // The opposite pitch, rise over run scaled by 1524.0, must not exceed
            // DimDefs.MaxRoofSlope.
            if ((newHeight - GetEaveHeight(Side.B)) / distToRidgeRight * 1524.0 > DimDefs.MaxRoofSlope)
               return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         }
         else
         {
            distToRidgeLeft = newSpan;
            if ((newHeight - GetEaveHeight(Side.A)) / distToRidgeLeft * 1524.0 > DimDefs.MaxRoofSlope)
               return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         }
         // The width changes by the difference between the new total run and the current width,
         // applied to the changed side.
         if (!trial)
         {
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            double width = CalcWidth();
            double widDif = distToRidgeRight + distToRidgeLeft - width;
            OffsetFPSide(leftChanged ? 0 : 2, widDif, oldRidgeLine);
         }
         return SetGable_Ridge(newHeight, distToRidgeLeft, true, trial);
      }

      /// <summary>
      /// Attempt to set the indicated ridge distance when span and eave slope are locked.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanAndEaveSlopeLocked(double distToRidgeLeft, double distToRidgeRight, 
         double lSlope, double rSlope, double ridgeHeight,
         bool leftChanged, bool adjEaveLocked, bool afterWidthChanged, bool trial)
      {
         // In trial mode this returns OK without any check.
         if (!trial)
         {
            // adjSlope is a rise, not a slope: the changed side's locked slope applied to its run.
            var adjSlope = CalcHeightFromSlope(leftChanged ? lSlope : rSlope,
               leftChanged ? distToRidgeLeft : distToRidgeRight);
            SetGable_RidgeLocationAdjustSpanAndEave(leftChanged, distToRidgeLeft,
               distToRidgeRight, afterWidthChanged, adjEaveLocked, ridgeHeight,
               adjSlope);
         }
         return new Result(ResultCodes.RC_OK);
      }

      /// <summary>
      /// Attempt to set the indicated ridge distance when span and eave rafter length are locked.
      /// </summary>
      Result SetGable_RidgeLocationAdjustSpanAndEaveRafterLocked(double distToRidgeLeft, double distToRidgeRight, 
         double lRafter, double rRafter, double ridgeHeight,
         bool leftChanged, bool adjEaveLocked, bool afterWidthChanged, bool trial)
      {
         // The locked rafter on the changed side must be at least as long as its run.
         if ((leftChanged ? lRafter : rRafter) < (leftChanged ? distToRidgeLeft : distToRidgeRight))
            return new Result(ResultCodes.RC_INVALID_RAFTER_LENGTHS, RS.IDS_INVALID_RAFTER_LENGTHS);
         if (!trial)
         {
            // The rise comes from the locked rafter length and run, and the helper applies it.
            var adjSlope = CalcHeightFromRafterLen(leftChanged ? lRafter : rRafter,
               leftChanged ? distToRidgeLeft : distToRidgeRight);
            SetGable_RidgeLocationAdjustSpanAndEave(leftChanged, distToRidgeLeft,
                           distToRidgeRight, afterWidthChanged, adjEaveLocked, ridgeHeight,
                           adjSlope);
         }
         return new Result(ResultCodes.RC_OK);
      }

      /// <summary>
      /// Applies a new rise on the changed side. Either that side's eave moves to meet a fixed
      /// ridge, or the eave stays and the opposite eave and the ridge rise together. Nothing here
      /// is validated, so callers check first.
      /// </summary>
      void SetGable_RidgeLocationAdjustSpanAndEave(bool leftChanged, double distToRidgeLeft, double distToRidgeRight, bool afterWidthChanged,
         bool adjEaveLocked, double ridgeHeight, double newAdjRise)
      {
         // Unless the width was already changed, the changed side moves so the width equals the
         // sum of the two runs.
         if (!afterWidthChanged)
         {
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            double width = CalcWidth();
            double widDif = distToRidgeRight + distToRidgeLeft - width;
            OffsetFPSide(leftChanged ? 0 : 2, widDif, oldRidgeLine);
         }
         SetRidgePosition(0, distToRidgeLeft / (distToRidgeLeft + distToRidgeRight));
         // With the changed eave free, the ridge height stays and the eave drops to ridgeHeight
         // minus the new rise.
         if (!adjEaveLocked)
            SetEaveHeight(leftChanged ? Side.A : Side.B, ridgeHeight - newAdjRise);
         else
         {
            // With that eave locked, delta is how far the ridge must move. Example: eave 8, rise
            // 5, ridge 12 gives delta 1, so the opposite eave and the ridge both go up by 1 and
            // the opposite rise stays the same.
            double delta = GetEaveHeight(leftChanged ? Side.A : Side.B) + newAdjRise - ridgeHeight;
            var otherHeight = GetEaveHeight(leftChanged ? Side.B : Side.A);
            SetEaveHeight(leftChanged ? Side.B : Side.A, otherHeight + delta);
            SetRidgeHeight(0, ridgeHeight + delta);
         }
      }

      /// <summary>
      /// Attempt to set the indicated ridge percentage when the slope on the indicate side is locked.
      /// </summary>
      Result SetGable_RidgeLocationSlopeLocked(double enteredRidgePos, 
         bool isLeft, bool leftSlopeLocked, bool trial)
      {
         // Index 0 is the left slope and 1 the right one, and only the locked side's slope is
         // used.
         double lockedSlope = CalcSlope(leftSlopeLocked ? 0 : 1);
         // The entered ridge distance cannot exceed the full width.
         if (enteredRidgePos > CalcWidth())
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         double adjHeightDistance;
         // This takes the run on the locked side. If the entered distance is measured from the
         // other side, it is the width minus the entry. Example: width 20, left entry 8, right
         // slope locked gives run 12.
         if (leftSlopeLocked)
            adjHeightDistance = isLeft ? enteredRidgePos : CalcWidth() - enteredRidgePos;
         else
            adjHeightDistance = isLeft ? CalcWidth() - enteredRidgePos : enteredRidgePos;
         // The factor is the reciprocal of 1524.0, so the run times the scaled slope gives the
         // rise.
         double ridgeHeight = adjHeightDistance * (lockedSlope * 0.0006561679790026247);
         // Both branches add the locked side's eave and compare the result with the other side's
         // eave, which would otherwise get a downward pitch.
         if ((isLeft && leftSlopeLocked || (!isLeft && !leftSlopeLocked)))
         {
            ridgeHeight += GetEaveHeight(isLeft ? Side.A : Side.B);
            if (ridgeHeight < GetEaveHeight(isLeft ? Side.B : Side.A))
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         }
         else
         {
            ridgeHeight += GetEaveHeight(isLeft ? Side.B : Side.A);
            if (ridgeHeight < GetEaveHeight(isLeft ? Side.A : Side.B))
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         }
         // isLeft tells SetGable_Ridge which eave enteredRidgePos is measured from.
         return SetGable_Ridge(ridgeHeight, enteredRidgePos, isLeft, trial);
      }

      /// <summary>
      /// Attempt to set the indicated ridge percentage when the rafter length on the indicated side is locked.
      /// </summary>
      Result SetGable_RidgeLocationRafterLocked(double enteredRidgePos, double lockedRafterLen,
         bool isLeft, bool isleftRafter, bool trial)
      {
         double adjDistance;
         // locEave holds the full width, used only for the range check below.
         double locEave = CalcWidth();
         if (enteredRidgePos > locEave)
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE);
         // When the entry and the locked rafter are on the same side, the entered run must fit
         // within that rafter.
         if ((isLeft && isleftRafter) || (!isLeft && !isleftRafter))
         {
            if (enteredRidgePos > lockedRafterLen)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
         }
         // When they are on opposite sides, the locked rafter must cover the remaining run, width
         // minus the entry.
         if ((isLeft && !isleftRafter) || (!isLeft & isleftRafter))
         {
            if (lockedRafterLen < CalcWidth() - enteredRidgePos)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
         }
         double eaveHeight;
         // The run and eave are taken on the locked rafter's side, so the ridge height is its rise
         // plus that eave.
         if (isleftRafter)
         {
            adjDistance = isLeft ? enteredRidgePos : CalcWidth() - enteredRidgePos;
            eaveHeight = GetEaveHeight(Side.A);
         }
         else
         {
            adjDistance = isLeft ? CalcWidth() - enteredRidgePos : enteredRidgePos;
            eaveHeight = GetEaveHeight(Side.B);
         }
         double ridgeHeight = CalcHeightFromRafterLen(lockedRafterLen, adjDistance);
         ridgeHeight += eaveHeight;
         return SetGable_Ridge(ridgeHeight, enteredRidgePos, isLeft, trial);
      }

      /// <summary>
      /// Attempt to set the indicated ridge distance when slope and rafter length are locked.
      /// </summary>
      Result SetGable_RidgeLocationSlopeAndLenLockedSS(double enteredRidgePos, double slope, 
         bool leftLocked,
         bool leftChanged, bool trial)
      {
         LineSeg oldRidgeLine;
         // The old ridge line is kept as the reference for both side offsets below.
         GetRidgeLine(out oldRidgeLine, 0, false);
         double oldWidth = CalcWidth();
         // oldLoc starts as the left run; with the left locked it becomes the right run.
         double oldLoc = GetRidgePosition(0) * oldWidth;
         if (leftLocked)
            oldLoc = oldWidth - oldLoc;
         double widAdj;
         // widAdj is how far the entered run moves past the old run on the changed side.
         if (leftChanged)
            widAdj = enteredRidgePos - oldLoc;
         else
            widAdj = enteredRidgePos - (oldWidth - oldLoc);
         // Both sides move by widAdj, so the width changes by twice that amount. Example: width
         // 20, position 0.5, left entry 12 gives widAdj 2, width 24 and position 12/24 = 0.5.
         double width = oldWidth + widAdj * 2;
         // When the eaves differ, the rise from the entered run and slope, scaled by 1524.0, is
         // compared with the other eave's height.
         if (width <= 0 || (GetEaveHeight(Side.A) != GetEaveHeight(Side.B) &&
             (enteredRidgePos * slope / 1524.0) < (leftChanged ? GetEaveHeight(Side.B) : GetEaveHeight(Side.A))))
            return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_ROOF_WIDTH_TOO_SMALL);
         var ridgeHeight = CalcHeightFromSlope(slope, enteredRidgePos);
         if (!trial)
         {
            // The position is always stored as the left run over the width, so a right-side entry
            // is turned into width minus entry first.
            if (leftChanged)
            {
               SetRidgeHeight(0, ridgeHeight + GetEaveHeight(Side.A));
               SetRidgePosition(0, enteredRidgePos / width);
            }
            else
            {
               SetRidgeHeight(0, ridgeHeight + GetEaveHeight(Side.B));
               SetRidgePosition(0, (width - enteredRidgePos) / width);
            }
            OffsetFPSide(0, widAdj, oldRidgeLine);
            OffsetFPSide(2, widAdj, oldRidgeLine);
            _slope = -1; // force calc latter
         }
         return new Result(ResultCodes.RC_OK);
      }

      Result SetGable_RidgeLocationRafterLenLockedSS(double newRidgeLocation, 
         double lRafterLen, double rRafterLen, double lEaveHeight, double rEaveHeight,
         bool rightLocked, bool leftLocked,
         bool leftChanged, bool trial)
      {
         // newLeft holds the changed side's rise and later the ridge height. newRight and newLocR
         // hold the runs from the A and B eaves.
         double newLeft, newRight, newLocR;
         double oldWidth = CalcWidth();
         double oldLoc = GetRidgePosition(0) * oldWidth;
         double oldLocR = oldWidth - oldLoc;

         // The entered run cannot exceed the changed side's rafter.
         if (newRidgeLocation > (leftChanged ? lRafterLen : rRafterLen))
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
         // With unequal eaves, the run cannot exceed the leg of a right triangle whose hypotenuse
         // is the changed rafter and whose other leg is the opposite eave height.
         if (lEaveHeight != rEaveHeight &&
            !(rightLocked & leftLocked)) //addresses special test in case of locked rafters
         {
            bool notPossible = false;
            if (leftChanged)
            {
               if (newRidgeLocation > Math.Sqrt(lRafterLen * lRafterLen - rEaveHeight * rEaveHeight))
                  notPossible = true;
            }
            else if (newRidgeLocation > Math.Sqrt(rRafterLen * rRafterLen - lEaveHeight * lEaveHeight))
               notPossible = true;
            if (notPossible)
               return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_RIDGE_DIST_EXCEEDS_WIDTH);
         }
         double? leftEave = null;
         double? rightEave = null;
         // With one rafter locked, the rise is either taken directly from the locked side or found
         // by a search.
         if (!(rightLocked & leftLocked))
         {
            // When the changed side is the locked side, its rafter and the entered run give the
            // rise directly.
            if ((leftLocked && leftChanged) || (!leftLocked && !leftChanged))
               newLeft = CalcHeightFromRafterLen(leftLocked ? lRafterLen : rRafterLen, newRidgeLocation);
            else
            {
               // Otherwise a bisection on the ridge height is run, starting from the current ridge
               // height.
               int count = 0;
               double approxRidgeHeight;
               double tryingHeight = _ridges[0].height;
               double lowerBound = leftLocked ? lRafterLen + GetEaveHeight(Side.A) : rRafterLen + GetEaveHeight(Side.B);
               double upperBound = GetEaveHeight(Side.A) > GetEaveHeight(Side.B) ?
                  GetEaveHeight(Side.A) : GetEaveHeight(Side.B);
               var leftIndex = leftChanged ? 0 : 1;
               var rightIndex = leftChanged ? 1 : 0;
               // Each pass points from the trial ridge toward the changed side's eave. It turns
               // the direction by an amount taken from its own angle, scales it to the opposite
               // rafter length, and reads where that rafter's end lands.
               do
               {
                  var end1 = new PointD(0, tryingHeight, 0);
                  var end0 = new PointD(leftChanged ? -newRidgeLocation : newRidgeLocation, GetEaveHeight(leftIndex == 0 ? Side.A : Side.B), 0);
                  var nvec = PointD.NormalizedVector(end1, end0);
                  double slopeRadians;
                  if (leftChanged)
                  {
                     slopeRadians = -nvec.Angle - 90;
                     nvec = nvec.RotateXY(Angle.ToTurnDegrees(slopeRadians * 2));
                     nvec *= rRafterLen;
                  }
                  else
                  {
                     slopeRadians = 90 + nvec.Angle;
                     nvec = nvec.RotateXY(Angle.ToTurnDegrees((-slopeRadians * 2)));
                     nvec *= lRafterLen;
                  }
                  approxRidgeHeight = nvec.Y + tryingHeight;
                  // An end above the opposite eave moves the trial height toward upperBound,
                  // otherwise toward lowerBound. The search stops when the end matches the eave.
                  if (approxRidgeHeight > GetEaveHeight(rightIndex == 0 ? Side.A : Side.B))
                  {
                     lowerBound = tryingHeight;
                     tryingHeight = (tryingHeight + upperBound) / 2;
                  }
                  else
                  {
                     upperBound = tryingHeight;
                     tryingHeight = (tryingHeight + lowerBound) / 2;
                  }
                  if (SktMathExt.EQ(approxRidgeHeight, GetEaveHeight(rightIndex == 0 ? Side.A : Side.B)))
                     break;
               }
               while (count++ < 100);
               // The loop runs at most 101 passes. A break leaves count at 100 or less, and
               // running out leaves 101, which is reported as failure.
               if (count <= 100)
                  newLeft = tryingHeight - GetEaveHeight(leftIndex == 0 ? Side.A : Side.B);
               else
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT, RS.IDS_RIDGE_DIST_EXCEEDS_WIDTH);
            }
         }
         else
         {
            // With both rafters locked, the changed side's rafter and run give the rise, and the
            // opposite side takes the same pitch.
            newLeft = CalcHeightFromRafterLen(leftChanged ? lRafterLen : rRafterLen, newRidgeLocation);
            double angle = Math.Atan2(newLeft, newRidgeLocation);
            // rightAdj is the opposite rafter's rise at that pitch. Example: sin(angle) 0.6 and a
            // rafter of 5 give 3, so the opposite eave is set 3 below the ridge.
            double rightAdj = (leftChanged ? rRafterLen : lRafterLen) * Math.Sin(angle);
            if (!trial)
            {
               if (leftChanged)
               {
                  // The old eave is saved so the NaN path below can restore it.
                  rightEave = GetEaveHeight(Side.B);
                  SetEaveHeight(Side.B, newLeft + GetEaveHeight(Side.A) - rightAdj);
               }
               else
               {
                  leftEave = GetEaveHeight(Side.A);
                  SetEaveHeight(Side.A, newLeft + GetEaveHeight(Side.B) - rightAdj);
               }
            }
         }
         // The ridge height is the rise plus the changed eave. The other run then follows by
         // similar triangles against the other eave, so both sides keep the same pitch.
         if (leftChanged)
         {
            newLeft += GetEaveHeight(Side.A);
            newRight = newRidgeLocation;
            newLocR = newRidgeLocation * (newLeft - GetEaveHeight(Side.B)) / (newLeft - GetEaveHeight(Side.A)); //length from eave B to ridge
         }
         else
         {
            newLeft = newLeft + GetEaveHeight(Side.B);
            newLocR = newRidgeLocation;
            newRight = newRidgeLocation * (newLeft - GetEaveHeight(Side.A)) / (newLeft - GetEaveHeight(Side.B));
         }
         var newWidth = newRight + newLocR;
         // Any NaN from the calculations rejects the entry, and an eave height changed above is
         // put back first.
         if (Double.IsNaN(newWidth) || Double.IsNaN(newLeft) || Double.IsNaN(newRidgeLocation))
         {
            if (leftEave != null)
               SetEaveHeight(Side.A, leftEave.Value);
            if (rightEave != null)
               SetEaveHeight(Side.B, rightEave.Value);
            return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
         }
         if (!trial)
         {
            // Both branches store the left run over the width. In the right branch that is
            // newWidth minus the entry, which equals newRight.
            if (leftChanged)
            {
               SetRidgeHeight(0, newLeft);
               SetRidgePosition(0, newRidgeLocation / newWidth);
            }
            else
            {
               SetRidgeHeight(0, newLeft);
               SetRidgePosition(0, (newWidth - newRidgeLocation) / newWidth);
            }
            _slope = -1; // force calc later
            // These offsets take no old ridge line, unlike the other methods in this file.
            OffsetFPSide(0, newRight - oldLoc);
            OffsetFPSide(2, newLocR - oldLocR);
         }
         return new Result(ResultCodes.RC_OK);
      }

      Result SetGable_RidgeSS(double height, bool trial)
      {
         // The ridge must be above both eaves.
         if (height <= Math.Max(GetEaveHeight(Side.A), GetEaveHeight(Side.B)))
            return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         if (height >= Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B)) &&
            height <= Math.Max(GetEaveHeight(Side.A), GetEaveHeight(Side.B)))
            return new Result(ResultCodes.RC_CANT_CREATE_SAME_SLOPES, RS.IDS_CANT_CREATE_SAME_SLOPES);
         double width = CalcWidth();
         // dist is the current left run, taken from the position before it is recomputed below.
         double dist = width * _ridges[0].position;
         // The slope check uses the rise above the A eave over the left run.
         if (((height - GetEaveHeight(Side.A)) / dist * 1524.0) > DimDefs.MaxRoofSlope)
           return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         if (!trial)
         {
            var aheight = height - GetEaveHeight(Side.A);
            var bheight = height - GetEaveHeight(Side.B);
            // The position splits the width in proportion to the two rises, so both pitches match.
            // Example: eaves 8 and 10, height 14 give rises 6 and 4 and position 0.6, which on
            // width 20 gives runs 12 and 8, each with pitch 0.5.
            _ridges[0].position = aheight/(aheight+bheight);
            _ridges[0].height = height;
            // Only one ridge remains, and three flag bits are set or cleared at the same time.
            _ridgeCount = 1;
            SktMath.SetFlag(ref _flags, 16u);
            SktMath.ClearFlag(ref _flags, 4u);
            SktMath.ClearFlag(ref _flags, 128u);
            _slope = -1; // force calc latter
         }
         return new Result(ResultCodes.RC_OK);
      }

      #region Single Ridge

      /// <summary>
      /// Attempt to adjust eave height and ridge height from the indicated parameters.
      /// </summary>
      Result SetSingleRidge_RafterAdjustRidgeHeightAndSlopes(double newRafterLen,
         double distToRidgeLeft, double distToRidgeRight,
         bool leftChanged, bool trial)
      {
         // A rafter shorter than its run cannot reach the ridge.
         if (newRafterLen < (leftChanged ? distToRidgeLeft : distToRidgeRight))
            return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         // In trial mode only the length check runs, and the eave comparisons below are skipped.
         if (!trial)
         {
            var newHeight = CalcHeightFromRafterLen(newRafterLen, leftChanged ?
              distToRidgeLeft : distToRidgeRight);
            // Only the ridge height changes and the position stays, so both pitches change.
            if (leftChanged)
            {
               if (newHeight + GetEaveHeight(Side.A) < GetEaveHeight(Side.B))
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               SetRidgeHeight(0, GetEaveHeight(Side.A) + newHeight);
            }
            else
            {
               if (newHeight + GetEaveHeight(Side.B) < GetEaveHeight(Side.A))
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               SetRidgeHeight(0, GetEaveHeight(Side.B) + newHeight);
            }
         }
         return new Result(ResultCodes.RC_OK);
      }

      Result SetSingleRidge_RafterAdjustRidgeHeightAndSlopesSS(double newRafterLen,
         double distToRidgeLeft, double distToRidgeRight,
         bool leftChanged, bool trial)
      {
         double angleRoof;
         // Both runs start from the passed values, and one is recomputed below.
         double ridgePositionLeft = distToRidgeLeft;
         double ridgePositionRight = distToRidgeRight;
         if (newRafterLen < (leftChanged ? distToRidgeLeft : distToRidgeRight))
            return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
         if (!trial)
         {
            var newHeight = CalcHeightFromRafterLen(newRafterLen, leftChanged ?
              distToRidgeLeft : distToRidgeRight);
            if (leftChanged)
            {
               if (newHeight + GetEaveHeight(Side.A) < GetEaveHeight(Side.B))
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               // The changed side's pitch angle sets the other run. A zero angle would mean no
               // rise and a divide by zero in Math.Tan below.
               angleRoof = Math.Atan(newHeight / ridgePositionLeft);
               if (angleRoof == 0)
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               newHeight = newHeight + GetEaveHeight(Side.A);
               // The other run is its rise divided by the tangent, so both sides share a pitch.
               // Example: eave A 8, eave B 10, rise 5 over left run 12 give ridge 13 and right run
               // 3/(5/12) = 7.2.
               ridgePositionRight = (newHeight - GetEaveHeight(Side.B)) / Math.Tan(angleRoof);
            }
            else
            {
               if (newHeight + GetEaveHeight(Side.B) < GetEaveHeight(Side.A))
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               angleRoof = Math.Atan(newHeight / ridgePositionRight);
               if (angleRoof == 0)
                  return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
               newHeight = newHeight + GetEaveHeight(Side.B);
               ridgePositionLeft = (newHeight - GetEaveHeight(Side.A)) / Math.Tan(angleRoof);
            }
            double width = CalcWidth();
            double oldLoc = width * _ridges[0].position;
            double oldLocR = width - oldLoc;
            LineSeg oldRidgeLine;
            GetRidgeLine(out oldRidgeLine, 0, false);
            // Only the recomputed, unchanged side is moved, by the change in its own run.
            if (!leftChanged)
               OffsetFPSide(0, ridgePositionLeft - oldLoc, oldRidgeLine);
            else
               OffsetFPSide(2, ridgePositionRight - oldLocR, oldRidgeLine);
            // With the example runs 12 and 7.2 the position is 12/19.2 = 0.625.
            _ridges[0].position = ridgePositionLeft / (ridgePositionLeft + ridgePositionRight);
            SetRidgeHeight(0, newHeight);
         }
         return new Result(ResultCodes.RC_OK);      
      }

      Result SetSingleRidge_RafterLenAdjustRafterAndOppositeSlope(double newRafterLen,
        double adjacentSlope, bool leftChanged, bool trial)
      {
         // In trial mode nothing is checked.
         if (!trial)
         {
            double height;
            // The run and height come from the rafter length and the adjacent slope. height is
            // compared with the other eave as an absolute ridge height.
            var dist = CalcSpanFromRafterLength(adjacentSlope, newRafterLen, leftChanged ? 0 : 1, out height);
            if (height < (leftChanged ? GetEaveHeight(Side.B) : GetEaveHeight(Side.A)))
               return new Result(ResultCodes.RC_INVALID_EAVE_HEIGHT);
            var width = CalcWidth();
            var d = dist;
            // dist is the changed side's run, so a right-side value becomes a left run before the
            // fraction is formed. The width stays unchanged.
            if (!leftChanged)
               d = width - dist;
            SetRidgePosition(0, d / width);
            SetRidgeHeight(0, height);
         }
         return new Result(ResultCodes.RC_OK);
      }
        
      /// <summary>
      /// Attempt to set the indicated ridge distance when wall plate width heights and slopes are locked.
      /// </summary>
      Result SetSingleRidge_RidgeLocationAdjustSpanAndEaveSS(double distToRidgeLeft, double distToRidgeRight, 
         double slope, double ridgeHeight, double rafterLen, bool isLeft, 
         bool rafterAdjacentLocked,
         bool afterWidthChanged, bool trial)
      {
         double adjSlope;
         Side eaveSide = isLeft ? Side.A : Side.B;
         // oldLoc keeps the old position fraction, not a distance, and is turned into runs below
         // from the width.
         double oldLoc = _ridges[0].position;
         LineSeg oldRidgeLine;
         GetRidgeLine(out oldRidgeLine, 0, false);
         // With the adjacent rafter free, the slope fixes the changed side's rise, and that side's
         // eave moves so the ridge stays at ridgeHeight.
         if (!rafterAdjacentLocked)
         {
            adjSlope = CalcHeightFromSlope(slope,
               isLeft ? distToRidgeLeft : distToRidgeRight);
            double pos = distToRidgeLeft / (distToRidgeLeft + distToRidgeRight);
            // A fraction outside (0, 1) means a zero or negative run on one side.
            if (pos <= 0 || pos >= 1)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
            if (!trial)
            {
               SetRidgePosition(0, pos);
               _slope = -1; // force calc later
               SetEaveHeight(eaveSide, ridgeHeight - adjSlope);
            }
         }
         else
         {
            // With the adjacent rafter locked, its length and run give the rise. The pitch carries
            // to the other side, whose eave moves to fit.
            if (rafterLen < (isLeft ? distToRidgeLeft : distToRidgeRight))
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
            var adjHeight = CalcHeightFromRafterLen(rafterLen, isLeft ? distToRidgeLeft : distToRidgeRight);
            // slope is overwritten with the pitch from this rise, scaled by 1524.0. Example: rise
            // 6 over run 12 gives 762, and a run of 8 on the other side gives a rise of 8*762/1524
            // = 4.
            slope = (adjHeight * 1524.0) /
               (isLeft ? distToRidgeLeft : distToRidgeRight);
            var newRidgeHeight = adjHeight + (isLeft ? GetEaveHeight(Side.A) : GetEaveHeight(Side.B));
            adjSlope = ((isLeft ? distToRidgeRight : distToRidgeLeft) * slope) / 1524.0;
            double pos = distToRidgeLeft / (distToRidgeLeft + distToRidgeRight);
            if (pos <= 0 || pos >= 1)
               return new Result(ResultCodes.RC_NEGATIVE_SLOPE, RS.IDS_INVALID_RIDGE_POSITION_RAFTER_LENGTHS_LOCKED);
            if (!trial)
            {
               SetRidgeHeight(0, newRidgeHeight);
               SetRidgePosition(0, pos); 
               _slope = -1; // force calc later
               SetEaveHeight(isLeft ? Side.B : Side.A, newRidgeHeight - adjSlope);
            }         
         }
         // The changed side moves by the difference between the new run and the old run, found
         // from the current width and the saved fraction.
         if (!afterWidthChanged && !trial)
         {
            double width = CalcWidth();
            double oldPosition = width * oldLoc;
            double oldPositionR = width - oldPosition;
            if (isLeft)
               OffsetFPSide(0, distToRidgeLeft - oldPosition, oldRidgeLine);
            else
               OffsetFPSide(2, distToRidgeRight - oldPositionR, oldRidgeLine);
         }
         return new Result(ResultCodes.RC_OK);
      }    
      #endregion Single Ridge
   }
}
