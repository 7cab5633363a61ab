/*
 * Models a ceiling of two sloped flat faces that meet at a ridge above a room's interior polygon.
 * Regenerate measures the run along the orientation and limits the peak distance. It builds one
 * plane rising from the low side and one from the high side, then takes their intersection as the
 * ridge. It trims the ridge to the room, splits the polygon along it into the two faces and lifts
 * each face onto its plane. Area and the face accessors read those faces, so they reflect the last
 * Regenerate. Read, Write and CopyFrom leave out the ridge and faces.
 */
using Sketch.Sys;
using Sketch.Utils;
using System;
using System.Collections.Generic;

namespace Sketch.Busi
{
	[Serializable]
	public class PeakedCeiling : Base
	{
		static readonly TypeIDs _typeIDs = InitTypeIDs();
		double _tallWallRise;
		double _peakRise;
		double _peakDistance;
		/// <summary>
		/// Filled by Regenerate; the collections are cleared and refilled in place, never replaced.
		/// </summary>
		readonly Polygons _face0;
		readonly Polygons _face1;
		PointD _orientation; //normalized value

		public double TallWallRise
		{
			get { return _tallWallRise; }
			set { _tallWallRise = value; }
		}

		public double PeakRise
		{
			get { return _peakRise; }
			set { _peakRise = value; }
		}

		public double PeakDistance
		{
			get { return _peakDistance; }
			set { _peakDistance = value; }
		}
		public double Run
		{
			get; private set;
		}
		public LineSeg Ridge
		{
			get; private set;
		}
		public PointD Orientation
		{
			get
			{
				return _orientation;
			}
			set
			{ _orientation = value; }
		}
		public double Area
		{
			get
			{
				// Sums the polygon areas of both faces; it is 0 until Regenerate has built the
				// faces.
				double area = 0;
				Polygons polys;
				int faceI;
				for (faceI = 0; faceI < 2; faceI++)
				{
					polys = faceI == 0 ? _face0 : _face1;
					foreach (Polygon p in polys)
					{
						area += p.Area();
					}
				}
				return area;
			}
		}

		protected static void AddToTypeIDs(TypeIDs typeIDs)
		{
			typeIDs.Add(TypeID.PeakedCeiling);
		}
		static TypeIDs InitTypeIDs()
		{
			TypeIDs typeIDs = new TypeIDs();

			AddToTypeIDs(typeIDs);
			return typeIDs;
		}
		public PeakedCeiling(ObjectsContainer container, SktID objID) : base(container, TypeID.PeakedCeiling, objID, _typeIDs)
		{
			_tallWallRise = 0;
			_peakRise = DimDefs.DefaultCeilingRise;
			// A value of 0 or less means unset; Regenerate replaces it with half the run.
			_peakDistance = -1;
			Run = 0;
			Ridge = LineSeg.Empty;
			_orientation = new PointD(0, 1, 0);
			_face0 = new Polygons();
			_face1 = new Polygons();
		}

		public override void Transform(Transform transform, Base pSource)
		{
			if (pSource != null)
			{
				// pSource must be a PeakedCeiling. Starting from its orientation and ridge means
				// repeated transforms do not build on one another.
				PeakedCeiling pc = (PeakedCeiling)pSource;
				_orientation = pc._orientation;
				Ridge = pc.Ridge;
			}

			PointD pt0 = PointD.Origin;
			// The orientation is moved as a segment from the origin, so a translation cancels out:
			// shifting by (10,0,0) gives (10,0,0) and (10,127,0), which normalizes back to
			// (0,1,0).
			PointD pt1 = _orientation * 127;
			pt0 = transform.Matrix.Transform(pt0);
			pt1 = transform.Matrix.Transform(pt1);

			_orientation = PointD.NormalizedVector(pt0, pt1);

			// Only the ridge is moved here; the face polygons keep their old coordinates until
			// Regenerate runs again.
			Ridge = Ridge.Transform(transform);

			base.Transform(transform, pSource);

		}
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
				return false;

			stream.ReadField(
				SketchTag.ATTR_SKT_FN_TALL_WALL_RISE,
				ref _tallWallRise);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_PEAK_RISE,
				ref _peakRise);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_PEAK_DISTANCE,
				ref _peakDistance);
			stream.ReadField(
				SketchTag.ATTR_SKT_FN_ORIENTATION,
				ref _orientation);
			return true;
		}
		public override void Write(OutStream stream)
		{
			base.Write(stream);

			stream.WriteField(
				SketchTag.ATTR_SKT_FN_TALL_WALL_RISE,
				_tallWallRise);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_PEAK_RISE,
				_peakRise);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_PEAK_DISTANCE,
				_peakDistance);
			stream.WriteField(
				SketchTag.ATTR_SKT_FN_ORIENTATION,
				_orientation);
		}
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
				return false;
			if (!srcObj.IsA(TypeID.PeakedCeiling))
				return false;

			PeakedCeiling pf = (PeakedCeiling)srcObj;
			_tallWallRise = pf._tallWallRise;
			_peakRise = pf._peakRise;
			_peakDistance = pf._peakDistance;
			// Run is copied, but the ridge and faces are not; the copy needs Regenerate before
			// they are used.
			Run = pf.Run;
			_orientation = pf._orientation;
			return true;
		}
		// This creates the model to create the intersecting faces.
		// The intersection of the planes defines the ridge, and gets clipped by the room
		// The polygon is clipped on either side of the ridge and then projected onto the planes. 
		public void Regenerate(Polygon roomInteriorPoly, double baseElev)
		{
			int loI, hiI;
			roomInteriorPoly.GetMinMaxPoints(_orientation, out loI, out hiI);
			PointD loPoint = roomInteriorPoly.GetPoint(loI);
			PointD hiPoint = roomInteriorPoly.GetPoint(hiI);

			Run = CalculateTotalRun(loPoint, hiPoint);

			// With a run of 20, a distance of -1 or 25 becomes 10, and 8 is kept.
			_peakDistance = (_peakDistance <= 0) ? Run / 2 : _peakDistance;
			if (_peakDistance >= Run)
				_peakDistance = Run / 2;

			PointD vec;
			vec = _orientation.ScaledVector(_peakDistance);
			loPoint = loPoint.SetZ(baseElev);
			PlaneEq pe0 = CalculatePlaneEq(
				loPoint,
				vec,
				baseElev);

			// This points back from the high side toward the peak. It covers the remaining run:
			// with run 20 and peak 8, its length is 12.
			vec = -vec.Normalize();
			vec *= (Run - _peakDistance);
			// The high side starts raised by the tall wall rise, so the two planes can begin at
			// different heights.
			hiPoint = hiPoint.SetZ(baseElev + _tallWallRise);
			PlaneEq pe1 = CalculatePlaneEq(
				hiPoint,
				vec,
				baseElev);
			PointD ridgePt;
			PointD ridgeVector;

			// The line where the two planes cross gives the ridge direction and a point on it.
			pe0.CalcIntersection(pe1, out ridgeVector, out ridgePt);
			ridgeVector = ridgeVector.Normalize();

			CalculateRidge(ridgePt, ridgeVector, roomInteriorPoly);

			_face0.Clear();
			_face1.Clear();
			roomInteriorPoly.LineIntersectXY(
				Ridge,
				_face0,
				_face1,
				0.001);

			// Each face keeps its XY outline and takes its Z values from its own plane.
			foreach (Polygon p in _face0)
			{
				p.ProjectZToPlane(pe0);
			}
			foreach (Polygon p in _face1)
			{
				p.ProjectZToPlane(pe1);
			}
		}
		void CalculateRidge(
			PointD ridgePt,
			PointD ridgeVector,
			Polygon roomInteriorPoly)
		{
			// Assumption: ridgePt is inside of the roomInteriorPt and the maxLength is an order of magnitude greater
			// than the possible length of any intersecting line to overlap all possibility of intersection. 

			const double maxLength = 1524;
			// The line is extended far in both directions. Of its crossings with the room sides,
			// the smallest and largest snapped t values become the ridge ends.
			PointD otherPt = ridgePt + ridgeVector * maxLength;
			LineSeg ridgeLine = LineSeg.CreateExtended(ridgePt, otherPt, maxLength * 1000, LineSeg.ExtendDirection.Both);
			double loT = double.MaxValue;
			double hiT = double.MinValue;
			PointD loInt = PointD.Origin;
			PointD hiInt = PointD.Origin;
			PointD intPt;
			uint iPt;
			bool jDivided;
			double snappedT;
			for (int i = 0; i < roomInteriorPoly.Count; i++)
			{
				LineSeg side = roomInteriorPoly.GetSide(i);
				if (ridgeLine.IntersectsXY(side, out iPt, out jDivided, out intPt))
				{
					snappedT = ridgeLine.SnapT(intPt);
					if (snappedT < loT)
					{
						loInt = intPt;
						loT = snappedT;
					}
					if (snappedT > hiT)
					{
						hiInt = intPt;
						hiT = snappedT;
					}
				}
			}
			// If no side is crossed, both ends stay at the origin.
			Ridge = new LineSeg(loInt, hiInt);
		}
		double CalculateTotalRun(PointD loPoint, PointD hiPoint)
		{
			PointD rawPt = loPoint;
			// hiPoint is snapped onto a line drawn from loPoint along the orientation in XY. With
			// orientation (0,1,0), lo (0,0) and hi (5,20), the snap is (0,20) and the run is 20.
			PointD rawVec = new PointD(_orientation.X * 10000, _orientation.Y * 10000, 0);
			rawVec += rawPt;
			LineSeg rawLine = new LineSeg(rawPt, rawVec);

			PointD intPt = rawLine.SnapPointXY(hiPoint);
			return rawPt.Distance2D(intPt);
		}
		/// <summary>
		/// The plane contains a level line through pt at right angles to vec and reaches
		/// baseElevation + PeakRise at pt + vec. A peak distance of 10 with a rise of 4 gives a
		/// slope of 4 over 10.
		/// </summary>
		PlaneEq CalculatePlaneEq(PointD pt, PointD vec, double baseElevation)
		{
			PointD point0, point1, point2;
			point0 = pt;
			PointD perpVec = vec.RotateXYMinus90();
			point1 = pt + perpVec;
			point2 = pt + vec;
			point2 = point2.SetZ(baseElevation + PeakRise);

			Polygon poly = new Polygon(point0, point1, point2);
			return poly.CalcPlaneEquation();
		}
		/// <summary>
		/// Taken from the face's first polygon; an empty face gives PlaneEq.Empty.
		/// </summary>
		public PlaneEq GetFacePlaneEq(int face)
		{
			Polygons polys = face == 0 ? _face0 : _face1;
			if (polys.Count == 0)
				return PlaneEq.Empty;

			return polys[0].CalcPlaneEquation();
		}
		/// <summary>
		/// Uses the first point of the face's first polygon that is not on the line: a side value
		/// of 1 gives true. A face with no polygons gives false, and all points on the line gives
		/// true.
		/// </summary>
		public bool IsFaceCCW(int face, LineSeg line)
		{
			Polygons polys = face == 0 ? _face0 : _face1;
			if (polys.Count == 0)
				return false;
			foreach (PointD pt in polys[0])
			{
				int i = line.PointOnSideXY(pt);
				if (i != 0)
				{
					return i == 1;
				}
			}
			return true;
		}
		/// <summary>
		/// Replaces the caller's contents with the chosen face's polygons.
		/// </summary>
		public void GetFacePolys(int face, Polygons polys)
		{
			polys.Clear();
			polys.AddRange(face == 0 ? _face0 : _face1);
		}

	}
}
