/*
 * Partial part of StdRoof2 that works out hip, ridge and valley measurement geometry and lists the
 * roof's editable properties. The hip helper takes the footprint's outer rectangle, moves in from
 * the corners of its two end sides, and caches the four points in _hipPoints. The ridge helper
 * gathers ridge and valley edges into _hipMeasurements, drops or merges matching ones, then adds
 * one LinearMeasurement per remaining entry. Two helpers query adjacent StdRoof2 roofs: one finds
 * where this roof's main ridge meets a face of a lower-set adjacent roof, the other reports which
 * end sides of the rectangle run into an adjacent footprint.
 */
#region Imports

using System;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Sketch.Utils;

#endregion

namespace Sketch.Busi {
   public partial class StdRoof2 : Roof2 {
      #region Private Functions

      /// <summary>
      /// Each end point of sides 1 and 3 is moved along its side by a span from
      /// CalcSpanFromSlopeAndHeights, using slope 0 or 1 and the hip eave height against the Side.A
      /// or Side.B eave height. If IsHipEnd(1) the pair from side 1 is returned, otherwise the pair
      /// from side 3.
      /// </summary>
      private void GetPartialHipMeasurement(out PointD pt0, out PointD pt1, ref uint dispFlags) {
         Polygon fp = GetFPPoly();
         Polygon outer = (Polygon)CalcOuterRect(fp);
         LineSeg sideSeg = outer.GetSide(1);
         PointD pt = sideSeg.P0;
         PointD pt2 = sideSeg.P1;
         double height = GetEaveHeight(Side.HipC);
         // Sets the 16 bit with OR, so any bits the caller already set are kept.
         dispFlags |= 16u;
         double spanA = CalcSpanFromSlopeAndHeights(CalcSlope(0), height, GetEaveHeight(Side.A));
         double spanB = CalcSpanFromSlopeAndHeights(CalcSlope(1), height, GetEaveHeight(Side.B));
         PointD vector = PointD.VectorXY(pt, pt2);
         // pt3 moves from P0 toward P1 by spanA, and hipPt2Left moves back from P1 toward P0 by
         // spanB, so both points lie on side 1.
         PointD pt3 = pt.Translate(vector, spanA);
         PointD hipPt2Left = pt2.Translate(-vector, spanB);
         sideSeg = outer.GetSide(3);
         PointD pt22 = sideSeg.P1;
         PointD pt21 = sideSeg.P0;
         height = GetEaveHeight(Side.HipD);
         spanA = CalcSpanFromSlopeAndHeights(CalcSlope(0), height, GetEaveHeight(Side.A));
         spanB = CalcSpanFromSlopeAndHeights(CalcSlope(1), height, GetEaveHeight(Side.B));
         // The direction is reversed here (P1 toward P0), so on side 3 spanA is measured from P1
         // and spanB from P0.
         vector = PointD.VectorXY(pt22, pt21);
         PointD pt32 = pt22.Translate(vector, spanA);
         PointD hipPt1Left = pt21.Translate(-vector, spanB);
         // The list is cleared first, so afterwards it holds exactly these four points with Z
         // dropped: side 1 pair, then side 3 pair.
         _hipPoints.Clear();
         _hipPoints.Add(pt3.NoZ());
         _hipPoints.Add(hipPt2Left.NoZ());
         _hipPoints.Add(pt32.NoZ());
         _hipPoints.Add(hipPt1Left.NoZ());
         if (IsHipEnd(1)) {
            pt0 = pt3;
            pt1 = hipPt2Left;
         } else {
            pt0 = pt32;
            pt1 = hipPt1Left;
         }
      }

      /// <summary>
      /// Rebuilds _hipMeasurements from scratch on every call and, when mmts is given, adds a
      /// measurement for each entry.
      /// </summary>
      private void GetHipRidgeMeasurements(Measurements mmts) {
         _resetCachedMsrmnts = false;
         _hipMeasurements.Clear();
         var ptInt = LineSeg.Empty;
         // If there is no ridge, or the main ridge can't be got, every ridge line is kept.
         // Otherwise ridge lines lying on the main ridge in XY are left out.
         bool useRidgeTarget = RidgeCount == 0 || !GetRidgeLine(out ptInt, 0, true);
         foreach (var ridgeLine in RidgeLines) {
            if (useRidgeTarget || !ptInt.IsSegOnSegXY(ridgeLine.Edge)) {
               _hipMeasurements.Add(ridgeLine.Edge);
            }
         }
         foreach (var valleyLine in ValleyLines) {
            _hipMeasurements.Add(valleyLine.Edge);
         }
         // Pairs are compared. If two segments share an endpoint and have equal length and equal
         // vertical rise, segment i is dropped. If they coalesce, segment i is replaced by the
         // merged one and j is removed. Example: (0,0,0)-(5,0,2) and (5,0,2)-(10,0,0) share
         // (5,0,2), and both have length √29 and rise 2, so the first one is removed.
         for (int i = 0; i < _hipMeasurements.Count; i++) {
            // Removals can shrink the list while looping; with one entry or none, nothing is left
            // to compare.
            if (_hipMeasurements.Count <= 1) break;
            LineSeg s0 = _hipMeasurements[i];
            PointD pt2 = s0.P0;
            PointD pt12 = s0.P1;
            for (int j = i + 1; j < _hipMeasurements.Count; j++) {
               var thisLine = _hipMeasurements[j];
               PointD pt2J = thisLine.P0;
               PointD pt1J = thisLine.P1;
               if (pt2 == pt2J || pt2 == pt1J || pt12 == pt2J || pt12 == pt1J) {
                  if (s0.GetLength().EQ(thisLine.GetLength())) {
                     if (System.Math.Abs(pt2.Z - pt12.Z).EQ(System.Math.Abs(pt2J.Z - pt1J.Z))) {
                        _hipMeasurements.RemoveAt(i);
                        // Decrementing i and breaking makes the outer loop look at the same index
                        // again, since it now holds a different segment.
                        i--;
                        break;
                     }
                  }
               }
               // s0 is passed as an out argument, so when this returns false s0 may no longer hold
               // entry i for the rest of the inner loop.
               if (s0.CoalesceExactSegments(thisLine, true, out s0)) {
                  _hipMeasurements[i] = s0;
                  _hipMeasurements.RemoveAt(j);
                  i--;
                  break;
               }
            }
         }
         if (mmts != null) {
            // The entry index goes into the low bits of the flags, two high flag bits are set as
            // well, and the result is cast to MSR_TYPE.
            for (uint i = 0; i < _hipMeasurements.Count; i++) {
               uint dispFlags = i;
               SktMath.SetFlag(ref dispFlags, 0x80000000u);
               SktMath.SetFlag(ref dispFlags, 0x04000000u);
               var lm = new LinearMeasurement(this, (MSR_TYPE)dispFlags, Document);
               // Marked not coalesceable, so each hip or ridge measurement stays separate.
               lm.SetCoalesceable(false);
               mmts.Add(lm);
            }
         }
      }

      /// <summary>
      /// With findAdj, every adjacent roof ID is tried and the match is written back to adjRoofID.
      /// Without it, only the adjRoofID passed in is checked. Only Piggyback, Dormer, Shed and
      /// Valley roofs are considered.
      /// </summary>
      private bool FindRidgeToRidgeMeasurement(out PointD pt0, out PointD pt1, ref SktID adjRoofID, bool findAdj) {
         pt0 = PointD.Origin;
         pt1 = PointD.Origin;
         var adjIDs = GetAdjRoofIDs();
         int count = findAdj ? adjIDs.Count : 1;
         for (int i = 0; i < count; i++) {
            var thisID = findAdj ? adjIDs[i] : adjRoofID;
            if (thisID == ID) continue;
            var thisRoof = GetByID<StdRoof2>(thisID);
            if (thisRoof == null) continue;
            switch (thisRoof.RoofType) {
            case RoofType.Piggyback:
            case RoofType.Dormer:
            case RoofType.Shed:
            case RoofType.Valley:
               break;
            default:
               continue;
            }
            // If this roof has no main ridge, no candidate can work, so the search stops at once.
            if (RidgeCount == 0 || !GetRidgeLine(out LineSeg thisLine, 0, true)) {
               return false;
            }
            // Roofs whose ridge start is lower than this roof's ridge start are skipped, as are
            // roofs without a ridge.
            if (thisRoof.RidgeCount == 0 || !thisRoof.GetRidgeLine(out LineSeg thatLine, 0, true) || thisLine.P0.Z > thatLine.P0.Z) {
               continue;
            }
            var thoseFaces = thisRoof.GetFaces();
            int count2 = thoseFaces.Count;
            for (int j = 0; j < count2; j++) {
               Face face = thoseFaces[j];
               var sharedInfos = face.GetSharedRoofInfo();
               bool hasUs = false;
               foreach (var sharedInfo in sharedInfos) {
                  if (sharedInfo._roofID == ID) {
                     hasUs = true;
                     break;
                  }
               }
               // Faces already linked to this roof through shared-roof info are skipped.
               if (hasUs) continue;
               Polygon p0 = new Polygon();
               if (!thisRoof.GetFacePolygon(face.GetUniqueID(), p0)) continue;
               if (!p0.CalcPlaneIntersection(thisLine, out double t0)) continue;
               // t0 must fall within the ridge segment (0 to 1), not on its extension. pt0 is set
               // before the later checks, so it can keep a failed candidate's value.
               if (t0 < 0 || t0 > 1) continue;
               PointD rPt0 = thisLine.GetPointByT(t0);
               pt0 = rPt0;
               var extLine = thisLine.ExtendLarge();
               // The extended ridge has to cross the other ridge in XY. Only the yes/no result is
               // used.
               if (!extLine.IntersectsXY(thatLine, out _, out _, out var _)) {
                  continue;
               }
               // pt1 is pt0 snapped onto the other ridge in XY, and it must also fall within that
               // segment.
               double t1 = thatLine.SnapTXY(pt0);
               if (t1 < 0 || t1 > 1) continue;
               PointD rPt1 = thatLine.GetPointByT(t1);
               pt1 = rPt1;
               if (p0.IsPtInside(pt0, false, out _)) {
                  if (findAdj) adjRoofID = thisID;
                  return true;
               }
            }
         }
         return false;
      }

      /// <summary>
      /// The overlap flags are only ever set to true here, never cleared, so the caller has to set
      /// them first. Each adjacent roof can mark at most one end, and end 1 is checked first.
      /// </summary>
      private void GetAdjRoofOverlapInfo(ref bool end1Overlaps, ref bool end2Overlaps, out LineSeg leftEdge, out LineSeg end1Edge, out LineSeg end2Edge) {
         Polygon fp = GetFPPoly();
         Polygon outer = CalcOuterRect(fp);
         leftEdge = outer.GetSide(0);
         end1Edge = outer.GetSide(1);
         end2Edge = outer.GetSide(3);
         PointD e1Pt0 = end1Edge.P0;
         PointD e1Pt1 = end1Edge.P1;
         PointD end2Pt0 = end2Edge.P0;
         PointD end2Pt1 = end2Edge.P1;
         var adjIDs = GetAdjRoofIDs();
         int count = adjIDs.Count;
         for (int i = 0; i < count; i++) {
            SktID thisID = adjIDs[i];
            if (thisID == ID) continue;
            var thisRoof = GetByID<StdRoof2>(thisID);
            if (thisRoof == null) continue;
            var thisFP = thisRoof.GetFPPoly();
            var mapped = new Polygons();
            var ints = new Polygons();
            // An end counts as overlapping only if one of its endpoints is inside the adjacent
            // footprint and the side also intersects that footprint in XY.
            if (thisFP.IsPtInside(e1Pt0) || thisFP.IsPtInside(e1Pt1)) {
               if (thisFP.LineIntersectXY(end1Edge, mapped, ints)) {
                  end1Overlaps = true;
               }
            } else if (thisFP.IsPtInside((end2Pt0)) || thisFP.IsPtInside((end2Pt1))) {
               if (thisFP.LineIntersectXY(end2Edge, mapped, ints)) {
                  end2Overlaps = true;
               }
            }
         }
      }
      #endregion

      #region OVERRIDES - Properties
      /// <summary>
      /// Adds this roof's property IDs after the base class's properties.
      /// </summary>
      public override void GetProperties(Properties props) {
         base.GetProperties(props);
         AddProperty(PropID.RoofType, props);
         AddProperty(PropID.CustomRoofButton, props);
         AddProperty(PropID.EaveOverhang, props);
         AddProperty(PropID.RakeOverhang, props);
         AddProperty(PropID.RidgeHeight, props);
         AddProperty(PropID.RidgeHeader, props);
         AddProperty(PropID.RidgeLeft, props);
         AddProperty(PropID.RidgeRight, props);
         AddProperty(PropID.RidgeLength, props);
         AddProperty(PropID.HipLength, props);
         AddProperty(PropID.SegmCount, props);
         AddProperty(PropID.EdgeLength, props);
         AddProperty(PropID.PeakHeights, props);
         AddProperty(PropID.Radius, props);
         AddProperty(PropID.RoofSpan, props);
         AddProperty(PropID.SlopeHeader, props);
         AddProperty(PropID.SlopeSingle, props);
         AddProperty(PropID.Slope, props);
         AddProperty(PropID.SlopeLeft, props);
         AddProperty(PropID.SlopeRight, props);
         AddProperty(PropID.SlopesAll, props);
         AddProperty(PropID.SlopeSame, props);
         AddProperty(PropID.SlopeUpper, props);
         AddProperty(PropID.SlopeLower, props);
         AddProperty(PropID.RafterLeft, props);
         AddProperty(PropID.RafterRight, props);
         AddProperty(PropID.RafterLength, props);
         AddProperty(PropID.EaveHeightSingle, props);
         AddProperty(PropID.EaveHeightHeader, props);
         AddProperty(PropID.EaveHeightAll, props);
         AddProperty(PropID.EaveHeightLeft, props);
         AddProperty(PropID.EaveHeightRight, props);
         AddProperty(PropID.EaveHeightHipC, props);
         AddProperty(PropID.EaveHeightHipD, props);
         AddProperty(PropID.HipEndSlopeC, props);
         AddProperty(PropID.HipEndSlopeD, props);
         AddProperty(PropID.HipEnds, props);
         AddProperty(PropID.HipWidth, props);
         AddProperty(PropID.DutchGableHeight, props);
         AddProperty(PropID.UpperRidgeHeight, props);
         AddProperty(PropID.LowerRidgeHeight, props);
         AddProperty(PropID.LowerRidgeDistance, props);
         AddProperty(PropID.RafterLengthUpper, props);
         AddProperty(PropID.RafterLengthLower, props);
         AddProperty(PropID.BarrelHeight, props);
         AddProperty(PropID.ExtendRoofWalls, props);
         AddProperty(PropID.RoofWallHeight, props);
         AddProperty(PropID.RoofFramingType, props);
         AddProperty(PropID.RoofFramingCommonRafter, props);
         AddProperty(PropID.RoofFramingRidgeBeam, props);
         AddProperty(PropID.RoofFramingRidgeBeamCount, props);
         AddProperty(PropID.RoofFramingHipRafter, props);
         AddProperty(PropID.RoofFramingRafterHipCount, props);
         AddProperty(PropID.RoofFramingCollarTie, props);
         AddProperty(PropID.RoofFramingCollarTiePos, props);
         AddProperty(PropID.RoofFramingSubFacia, props);
         AddProperty(PropID.RoofFramingCenters, props);
         AddProperty(PropID.RoofFramingCustomCenters, props);
         AddProperty(PropID.RoofFramingTrussPlies, props);
         AddProperty(PropID.RoofSheathing, props);
         AddProperty(PropID.WallConstruction, props);
      }
      #endregion
   }
}
