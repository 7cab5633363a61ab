/*
 * Collects snap candidates: each spot holds a point, the object it came from and a side number.
 * Callers set the filter fields first (Set, or directly), then fill the list through the AddPoints
 * family, which reads PointsAre3D and the height range at the moment each point is added. Wall
 * surfaces, exterior surfaces, roofs, wireframes and plain polygons are read this way. The filled
 * list is then queried with FindNearPoints or SearchForExternalSurfacesNearPoint3D, thinned with
 * RemoveDuplicates or Remove, or copied to one height with SetToHeight. GetUnattachedVerticies is
 * static and builds its own list from exterior surface segment ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using lib = Sketch.Sys;
using iface = Sketch.Interface;
using res = Sketch.Data.Res;
namespace Sketch.Busi
{    
    public class SnapPointRecords : List<SnapPointRecordSpot>
    {
        public bool IncludeUnderstructure;
        public bool PointsAre3D;
        public double EpsilonAngle;
        /// <summary>
        /// When true, the adders drop points whose Z lies outside MinZ..MaxZ, using EpsilonMinMax
        /// as tolerance; when false, MinZ and MaxZ are ignored.
        /// </summary>
        public bool HeightRangeCheck;
        public double MinZ;
        public double MaxZ;
        public double EpsilonMinMax;
        /// <summary>
        /// Points already in the list are not filtered again, so call this before the AddPoints
        /// calls it should affect.
        /// </summary>
        public void Set(bool includeUnderstructure, bool pointsAre3D, bool heightRangeCheck, double minZ, double maxZ, double epsilonMinMax)
        {
            IncludeUnderstructure = includeUnderstructure;
            PointsAre3D = pointsAre3D;
            HeightRangeCheck = heightRangeCheck;
            MinZ = minZ;
            MaxZ = maxZ;
            EpsilonMinMax = epsilonMinMax;
        }

        public SnapPointRecords() : base() { }

        public SnapPointRecords(int capasity) : base(capasity) { }

		/// <summary>
		/// Compares every spot in full 3D within epsilon, whatever object it came from. nearObjs is
		/// always a new list, empty when nothing matches, and the return value tells whether it has
		/// any entries.
		/// </summary>
		public bool SearchForExternalSurfacesNearPoint3D(ref lib.PointD point, out SnapPointRecords nearObjs, double epsilon)
		{
			nearObjs = new SnapPointRecords();
            for (int i = Count, j = 0; j < i; ++j)
            {
				SnapPointRecordSpot spot = this[j];
                if (spot.Point.IsEqual(point, epsilon))
                 {
                    nearObjs.Add(spot);
                }
            }
            return nearObjs.Any();
        }

        public void AddPoints(WallSurfaces wallSurfaces)
        {
			if (wallSurfaces == null)
				return;
			if (!wallSurfaces.Any())
                return;
			
			for (int i = wallSurfaces.Count, j = 0; j < i; ++j)
            {
				WallSurface wallSurface = wallSurfaces[j];
				if (wallSurface != null)
				{
					if (this.PointsAre3D)
					{
						// In 3D mode both ends of every polygon side are added, each with its own
						// Z check: the start with SideID 3 and the end with SideID 1.
						lib.Polygon polygon = wallSurface.GetSurfacePolyNoCopy();
						if (polygon != null)
						{
							for (int k = polygon.Count, s = 0; s < k; ++s)
							{
								var side = polygon.GetSide(s);
								lib.PointD point1 = side.GetPoint(0);
								lib.PointD point2 = side.GetPoint(1);
								bool pt1InRange = true;
								bool pt2InRange = true;
								if (this.HeightRangeCheck)
								{
									pt1InRange = ExteriorSurfaceOperator.IsPointWithinZ(point1, this.MinZ, this.MaxZ, this.EpsilonMinMax);
									pt2InRange = ExteriorSurfaceOperator.IsPointWithinZ(point2, this.MinZ, this.MaxZ, this.EpsilonMinMax);
								}
								if (pt1InRange)
								{
									Add(new SnapPointRecordSpot { Point = point1, ObjPtr = wallSurface, SideID = 3 });
								}
								if (pt2InRange)
								{
									Add(new SnapPointRecordSpot { Point = point2, ObjPtr = wallSurface, SideID = 1 });
								}
							}
						}
					}
					else
					{
						if (this.HeightRangeCheck)
						{
							// In 2D mode the whole surface is kept or skipped once. pt1Z ends up
							// as the box's low Z and pt2Z as its high Z. With a range of 0..3 and
							// a box spanning Z 4..6, MaxZ 3 is below 4, so the surface is skipped.
							lib.PointD max = lib.PointD.Max;
							lib.PointD min = lib.PointD.Min;
							{ lib.BoundingCube bc = wallSurface.GetBoundingCube(); max = bc.Lo; min = bc.Hi; }
							double pt1Z = max.Z;
							double pt2Z = min.Z;
							if (this.MinZ.GT(pt2Z, this.EpsilonMinMax) || this.MaxZ.LT(pt1Z, this.EpsilonMinMax))
								continue;
						}                        

						lib.LineSeg lineSeg;
                        // Surfaces that yield no segment add nothing. Otherwise both segment ends
                        // are flattened to XY and added without a per-point Z check.
                        if (!ExteriorSurfaceOperator.GetLineSegFromWallSurface(wallSurface, out lineSeg))
							continue;
						lib.PointD point1 = lineSeg.GetPoint(0);
						lib.PointD point2 = lineSeg.GetPoint(1);

						lib.PointD point1Prj = point1.ProjectXY();
						lib.PointD point2Prj = point2.ProjectXY();
						Add(new SnapPointRecordSpot { Point = point1Prj, ObjPtr = wallSurface, SideID = 3 });
						Add(new SnapPointRecordSpot { Point = point2Prj, ObjPtr = wallSurface, SideID = 1 });
					}
				}
            
            }
        
        }

        public void AddPoints(ExteriorSurfaces exSurfaces)
        {
			if (exSurfaces == null)
				return;
			if (!exSurfaces.Any())
                return;

			for (int i = exSurfaces.Count, j = 0; j < i; ++j)
            {
				AddPoints(exSurfaces[j]);
            }
        }

        public void AddPoints(ExteriorSurface exSurface)
        {
			if (exSurface == null)
				return;
			if (!exSurface.GetPoints().Any())
                return;

			// Reads points[0] to points[3], so the surface needs at least four points. Projections
			// are written into this local list, not into the list returned by GetPoints.
			lib.PointDs points = new lib.PointDs(); points.AddRange(exSurface.GetPoints());
            bool endOneInRange = true;
            bool endTwoInRange = true;
            if (this.HeightRangeCheck)
            {
                // End one (points 0 and 1) is judged by the Z of point 0, and end two (points 2
                // and 3) by the Z of point 3.
                endOneInRange = ExteriorSurfaceOperator.IsPointWithinZ(points[0], this.MinZ, this.MaxZ, this.EpsilonMinMax);
                endTwoInRange = ExteriorSurfaceOperator.IsPointWithinZ(points[3], this.MinZ, this.MaxZ, this.EpsilonMinMax);
            }
            if (endOneInRange)
            {
				if (!PointsAre3D)
				{                    
					points[0] = points[0].ProjectXY();
                    points[1] = points[1].ProjectXY();
                }
                Add(new SnapPointRecordSpot { Point = points[0], ObjPtr = exSurface, SideID = 3 });
                Add(new SnapPointRecordSpot { Point = points[1], ObjPtr = exSurface, SideID = 1 });
                // In 2D mode an in-range end one ends the method, so end two is added only when
                // end one was out of range; in 3D both ends can be added.
                if (!PointsAre3D)
                    return;
            }
            if (endTwoInRange)
            {                
				if (!PointsAre3D)
                {
					points[2] = points[2].ProjectXY();
                    points[3] = points[3].ProjectXY();
                }
                Add(new SnapPointRecordSpot { Point = points[2], ObjPtr = exSurface, SideID = 1 });
                Add(new SnapPointRecordSpot { Point = points[3], ObjPtr = exSurface, SideID = 3 });
            }
        }

        public void AddPointsFromVisualPoly(ExteriorSurfaces exSurfaces)
        {
			if (exSurfaces == null)
				return;
			if (!exSurfaces.Any())
                return;

			for (int i = exSurfaces.Count, j = 0; j < i; ++j)
            {
				AddPointsFromVisualPoly(exSurfaces[j]);
            }
        }

		public void AddPointsFromVisualPoly(ExteriorSurface exSurface)
		{
			if (exSurface == null)
				return;
			if (!exSurface.GetPoints().Any())
				return;
			// Takes every vertex of the merged polygon copy with SideID set to its index. There is
			// no Z filter and no projection, whatever PointsAre3D says.
			lib.Polygon geomSurface = exSurface.GetMergedPolyCopy();
			lib.PointD[] points = geomSurface.ToArray();
			for (int i = points.Count(), j = 0; j < i; ++j)
			{
				Add(new SnapPointRecordSpot { Point = points[j], ObjPtr = exSurface, SideID = j });
			}
		}

		public void AddPoints(StdRoof2s rfs)
        {
			if (rfs == null)
				return;
			if (!rfs.Any())
                return;

            for (int i = rfs.Count, j = 0; j < i; ++j)
            {
				StdRoof2 rf = rfs[j];
				if (rf != null)
				{
					if (rf.EdgeLines != null)
					{
						for (int k = rf.EdgeLines.Count, s = 0; s < k; ++s)
						{
							var edgeLine = rf.EdgeLines[s];
							lib.LineSeg lineSeg = edgeLine.Edge;
							AddPointsFromLine(lineSeg, rf, s);
						}
						// Understructure sides are read only when the roof has EdgeLines. Their
						// side numbers restart at 0, so they can repeat the edge-line SideIDs of
						// the same roof.
						if (IncludeUnderstructure)
						{
							lib.Polygon uspoly = rf.GetUSPoly();
							if (uspoly != null)
							{
								for (int k = uspoly.Count, s = 0; s < k; ++s)
								{
									lib.LineSeg lineSeg = uspoly.GetSide(s);
									AddPointsFromLine(lineSeg, rf, s);
								}
							}
						}
					}
				}
            }

        }

		public void AddPointsFromLine(lib.LineSeg lineseg, Base parentobj, int sideID)
        {
            lib.PointD pt1 = default(lib.PointD);
            lib.PointD pt2 = default(lib.PointD);
            // The Z check runs on the original points, before any projection, so a flattened point
            // was still filtered by its real height.
            pt1 = lineseg.P0; pt2 = lineseg.P1;
            bool pt1InRange = true;
            bool pt2InRange = true;
            if (this.HeightRangeCheck)
            {
                pt1InRange = ExteriorSurfaceOperator.IsPointWithinZ(pt1, this.MinZ, this.MaxZ, this.EpsilonMinMax);
                pt2InRange = ExteriorSurfaceOperator.IsPointWithinZ(pt2, this.MinZ, this.MaxZ, this.EpsilonMinMax);
            }
            if (pt1InRange)
            {
                if (!this.PointsAre3D)
                {
                    pt1 = pt1.ProjectXY();
                }
                Add(new SnapPointRecordSpot { Point = pt1, ObjPtr = parentobj, SideID = sideID });
            }
            if (pt2InRange)
            {
                if (PointsAre3D == false)
                {                    
                    pt2 = pt2.ProjectXY();
                }
                // The end point is added without a SideID, so only the start carries sideID.
                Add(new SnapPointRecordSpot { Point = pt2, ObjPtr = parentobj });
            }
        }

		public void AddPoints(RoofWireFrames rfs)
		{
			if (rfs == null)
				return;
			if (!rfs.Any())
				return;

			for (int i = rfs.Count, j = 0; j < i; ++j)
			{
				RoofWireFrame rf = rfs[j];
				if (rf != null)
				{
					RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());
					if (faces != null)
					{
						if (faces.Any())
						{
							for (int k = faces.Count, s = 0; s < k; ++s)
							{
								RoofWireFace face = faces[s];
								// The face polygon comes from the frame; SideID is the side's
								// index within that face, so sides of different faces can share
								// numbers.
								lib.Polygon polygon = rf.GetPolygon(face);
								if (polygon != null)
								{
									for (int p = polygon.Count, q = 0; q < p; ++q)
									{
										var lineseg = polygon.GetSide(q);
										AddPointsFromLine(lineseg, rf, q);
									}
								}
							}
						}
					}
				}
			}
		}

		public void AddPoints(List<RoofWireFrame2> rfs)
        {
			if (rfs == null)
				return;
			if (!rfs.Any())
                return;

            for (int i = rfs.Count, j = 0; j < i; ++j)
            {
				RoofWireFrame2 rf = rfs[j];
				RoofWireFaces faces = new RoofWireFaces(rf.GetFaces());
				if (faces != null)
				{
					if (faces.Any())
					{
						for (int k = faces.Count, s = 0; s < k; ++s)
						{
							RoofWireFace face = faces[s];
							// Unlike the RoofWireFrames overload, the polygon comes from the face
							// itself.
							lib.Polygon polygon = face.GetPoly();
							if (polygon != null)
							{
								for (int p = polygon.Count, q = 0; q < p; ++q)
								{
									var lineseg = polygon.GetSide(q);
									AddPointsFromLine(lineseg, rf, q);
								}
							}
						}
					}
				}
            }
        }

		public void AddPointsFromRoofUnderStructure(StdRoof2s rfs)
        {
			if (rfs == null)
				return;
            if (!rfs.Any())
                return;

            foreach (StdRoof2 rf in rfs)
                AddPointsFromRoofUnderStructure(rf);
        }

		public void AddPointsFromRoofUnderStructure(StdRoof2 rf)
        {
			// Vertices of the understructure polygon are added as they are: no Z filter, no
			// projection and no SideID.
			AddPointsFromPoly(rf.GetUSPoly(), rf);
        }

		public void AddPointsFromPoly(lib.Polygon poly, Base obj)
        {
			if (poly == null)
                return;
			for (int i = poly.Count, j = 0; j < i; ++j)
            {
				Add(new SnapPointRecordSpot { Point = poly.GetPoint(j), ObjPtr = obj });
            }
        }

		public void RemoveDuplicates()
        {
			for (int i = Count, j = 0; j < i; ++j)
            {
                for (int k = j + 1; k < i; ++k)
                {
					// The test is exact IsEqual on Point only, so spots from different objects at
					// one location collapse into the first. After RemoveAt, lowering i and k makes
					// the next pass read the element that shifted into slot k. With A, B, A, A,
					// the match at k=2 is removed and k returns to 2, where it finds the last A.
					if (this[j].Point.IsEqual(this[k].Point))
                    {
						RemoveAt(k);
                        --i; 
                        --k;
                    }
                }
            }
        }

		public SnapPointRecords FindNearPoints(lib.PointD point, bool is3D, double epsilon)
        {
            SnapPointRecords result = new SnapPointRecords();

			// In 2D the query is flattened and compared with IsEqualXY, so stored Z values do not
			// matter; in 3D all three coordinates must agree within epsilon.
			if (is3D == false)
				point = point.ProjectXY();

			foreach (SnapPointRecordSpot p in this)
            {
				if (is3D)
				{
					if (p.Point.IsEqual(point, epsilon))
						result.Add(p);
				}
				else if (p.Point.IsEqualXY(point, epsilon))
                    result.Add(p);
            }
            return result;
        }

		public void Remove(lib.PointD removePt)
        {
			for (int i = 0; i < Count; ++i)
            {
				SnapPointRecordSpot rec = this[i];
                // Uses IsEqual with no tolerance given and removes only the first matching spot,
                // then stops.
                if (rec.Point.IsEqual(removePt))
                {
                    base.Remove(rec);
                    return;
                }
            }
        }

		public SnapPointRecords SetToHeight(double height)
        {
            return SnapPointRecords.SetToHeight(this, height);
        }

		static public SnapPointRecords SetToHeight(SnapPointRecords pts, double height)
        {
			// Returns a new list in every case, so the source list is left unchanged.
			if (pts == null || !pts.Any())
                return new SnapPointRecords();

            int count = pts.Count;
			SnapPointRecords result = new SnapPointRecords(count);
            for (int i = 0; i < count; ++i)
            {
				var pt = pts[i];
                var pt2 = new SnapPointRecordSpot();
				// Each copy keeps the object and side of its source and only has Z replaced by
				// height.
				pt2.Point = pt.Point.SetZ(height);
                pt2.ObjPtr = pt.ObjPtr;
                pt2.SideID = pt.SideID;
                result.Add(pt2);
            }
            return result;
        }

		static public SnapPointRecords GetUnattachedVerticies(ExteriorSurfaces exSurfs, bool is3D)
        {
            if (exSurfs == null || !exSurfs.Any())
                return new SnapPointRecords();                    

            int count = exSurfs.Count;

			lib.PointDs points = new lib.PointDs();
            int i; lib.LineSeg line; lib.PointD res1 = default(lib.PointD); lib.PointD res2 = default(lib.PointD);
            for (i = 0; i < count; ++i)
            {
                line = exSurfs[i].Get2DSegment();

				// Each surface adds two endpoints, at positions 2i and 2i+1, so the index of a
				// point divided by 2 maps it back to its surface.
				res1 = line.P0; res2 = line.P1;
				if (is3D == false)
				{
					res1 = res1.ProjectXY();
					res2 = res2.ProjectXY();
				}
                points.Add(res1);
                points.Add(res2);
            }

		var result = new SnapPointRecords();

			for (int iCount = points.Count, j = 0; j < iCount; ++j)
            {
				lib.PointD point = points[j];
                bool ptBackFound = false;
				for (int k = 0; k < iCount; ++k)
                {
                    if (j == k) continue;
                    // Matching is in XY even when is3D is true, and the other end of the same
                    // surface counts as a match too. For segments A-B, B-C and D-E, B is matched,
                    // while A, C, D and E are reported.
                    if (points[k].IsEqualXY(point))
                    {
                        ptBackFound = true;
                        break;
                    }
                }
                if (!ptBackFound)
                {
                    // Integer division returns the owning surface: point 3 (C in the example)
                    // gives surface 1. SideID is always 0 here.
                    var i2 = j / 2;
					SnapPointRecordSpot physSnapPt = new SnapPointRecordSpot();
                    physSnapPt.ObjPtr = exSurfs[i2];
                    physSnapPt.Point = point;
                    physSnapPt.SideID = 0;
                    result.Add(physSnapPt);
                }
            }
            return result;
        }
        


    }
}
