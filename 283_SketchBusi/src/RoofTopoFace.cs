/*
 * Adds the per-face data of a roof outline: its holes, the slope directions derived from its
 * plane, and an area measure net of the holes. Faces always request normal winding, and holes
 * request the opposite. Slope is computed at construction from the unordered line IDs, so the
 * lines and vertices must already be in roofTopo when the face is created.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopoFace : RoofTopoBaseFace
	{
		protected PointD _slope;

		protected PointD _slope2D;

		/// <summary>
		/// Keyed by hole TopoID and null when the face has no holes. A repeated hole ID makes
		/// Dictionary.Add throw.
		/// </summary>
		public Dictionary<TopoID, RoofTopoHole> _holes;

		public PointD Slope => _slope;

		public PointD Slope2D => _slope2D;

		public RoofTopoFace(RoofTopo roofTopo, TopoID newId, SktID srcId, PlaneEq planeEq, List<TopoID> lineIds, List<RoofTopoHole> holes)
			: base(newId, srcId, planeEq, lineIds, wantNormalWinding: true)
		{
			if (holes != null && holes.Count > 0)
			{
				_holes = new Dictionary<TopoID, RoofTopoHole>(holes.Count);
				foreach (RoofTopoHole hole in holes)
				{
					_holes.Add(hole.TopoID, hole);
				}
			}
			ComputeSlope(roofTopo);
		}

		private void ComputeSlope(RoofTopo roofTopo)
		{
			// Both A and B near zero means the plane has no X or Y tilt, so the direction comes
			// from the outline instead of the plane.
			if (SktMathExt.EQ0(PlaneEquation.A) && SktMathExt.EQ0(PlaneEquation.B))
			{
				double maxMagSq = 0.0;
				PointD pointD = PointD.Origin;
				foreach (TopoID lineID in _lineIDs)
				{
					PointD vector = roofTopo.GetLine(lineID).GetVector(roofTopo);
					double magnitudeSquaredXY = vector.MagnitudeSquaredXY;
					// A strict comparison keeps the first of equally long lines, and it leaves
					// Origin if every line has zero XY length.
					if (magnitudeSquaredXY > maxMagSq)
					{
						maxMagSq = magnitudeSquaredXY;
						pointD = vector;
					}
				}
				_slope2D = pointD.NormalizeXY();
				// The longest edge's direction is turned 90 degrees in XY, and the same vector
				// serves as both the 3D and the 2D slope.
				_slope2D = _slope2D.RotateXY90();
				_slope = _slope2D;
			}
			else
			{
				_slope2D = PlaneEquation.GetVectorXY();
				// Only the up-slope vector is kept, and slopeAcross is discarded.
				PlaneEquation.GetVectorUpSlopeBasis(out var slopeAcross, out _slope);
			}
		}

		public RoofTopoHole GetHole(TopoID holeId)
		{
			if (_holes != null && _holes.TryGetValue(holeId, out var value))
			{
				return value;
			}
			return null;
		}

		/// <summary>
		/// Outline area minus all hole areas, divided by the squared scale and floored at zero. For
		/// example, a metric area of 50,000,000 divides by 5000² = 25,000,000 to give 2.0, while a
		/// non-metric area divides by 1524² = 2,322,576.
		/// </summary>
		public double GetNetArea(bool isMetric)
		{
			double outlineArea = GetPolygon.Area();
			double holesArea = 0.0;
			if (_holes != null)
			{
				foreach (RoofTopoHole value in _holes.Values)
				{
					holesArea += value.GetPolygon.Area();
				}
			}
			double netArea = outlineArea - holesArea;
			double areaScale = (isMetric ? 5000 : 1524);
			areaScale *= areaScale;
			netArea /= areaScale;
			return System.Math.Max(0.0, netArea);
		}

		/// <summary>
		/// Searches the outline first, then each hole in dictionary order, and returns the first
		/// match.
		/// </summary>
		public override RoofTopoLine GetLineBySrcId(SktID lineSrcId)
		{
			RoofTopoLine lineBySrcId = base.GetLineBySrcId(lineSrcId);
			if (lineBySrcId == null && _holes != null)
			{
				foreach (RoofTopoHole value in _holes.Values)
				{
					lineBySrcId = value.GetLineBySrcId(lineSrcId);
					if (lineBySrcId != null)
					{
						break;
					}
				}
			}
			return lineBySrcId;
		}
	}
}
