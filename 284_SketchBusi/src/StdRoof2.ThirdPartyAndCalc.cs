using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Data.Res;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.Utils;

namespace Sketch.Busi
{
	public partial class StdRoof2 : Roof2
	{
		#region Third Party Methods

		/// <summary>
		/// Gable roofs have 2 or more coplanar "Faces" defined by the user in up to 4 'roof lines'.
		/// Two of these faces are Gable Roof Faces.  The others (if any) are Hip End Roof Faces.
		/// </summary>
		/// <param name="conn"></param>
		/// <returns>true once the roof has been set up</returns>
		public bool Create3rdPartyRoof(RIPrimGableHip conn)
		{
			if (conn.DontExtendRoofWalls)
			{
				ExtendRoofWalls = false;
			}

			var orient = conn.GetOrientation(out var isXClockwiseFromY);
			orient = isXClockwiseFromY ? orient.RotateXY90() : orient.RotateXYMinus90();

			// If these are hipped roofs perpendicular to MOS_GRAZING faces
			//   the vector is 0,0,0 this is to fix that
			if (orient.Magnitude.EQ0())
			{
				orient = conn.GableFaceA.Poly.GetSideVector(0);
			}
			Orientation = orient;

			bool doesHipSideAMatchOrientation = false;
			if (conn.HipEndC != null || conn.HipEndD != null)
			{
				var hasGableBetweenHips = conn.DutchHipC || conn.DutchHipD;
				SetRoofType(hasGableBetweenHips ? RoofType.DutchHip : RoofType.Hip, true, true);

				var endStyle = HIP_TYPE.NUM_HIP_TYPES;
				double slopeA = 0.0, slopeB = 0.0;
				if (conn.HipEndC != null)
				{
					var norm = conn.HipEndC.PlaneEq.GetVectorXY();
					doesHipSideAMatchOrientation = !(norm.SubtractAngle(orient).EQ0(5.0));
					slopeA = conn.HipEndC.PlaneEq.GetSlopeSKU();
					SetHipBaseHeight(doesHipSideAMatchOrientation ? 1 : 0, conn.HipEndC.Poly.GetMinZ());
					endStyle = doesHipSideAMatchOrientation ? HIP_TYPE.HP_END_B : HIP_TYPE.HP_END_A;
					Set3rdPartyOverhang(conn.HipEndC.Overlaps);
				}
				if (conn.HipEndD != null)
				{
					var norm = conn.HipEndD.PlaneEq.GetVectorXY();
					if (conn.HipEndC == null)
					{
						doesHipSideAMatchOrientation = (norm.SubtractAngle(orient).EQ0(5.0));
					}
					slopeB = conn.HipEndD.PlaneEq.GetSlopeSKU();
					SetHipBaseHeight(doesHipSideAMatchOrientation ? 0 : 1, conn.HipEndD.Poly.GetMinZ());
					if (endStyle == HIP_TYPE.NUM_HIP_TYPES)
					{
						endStyle = doesHipSideAMatchOrientation ? HIP_TYPE.HP_END_A : HIP_TYPE.HP_END_B;
					}
					else
					{
						endStyle = HIP_TYPE.HIP_BOTH;
					}
					Set3rdPartyOverhang(conn.HipEndD.Overlaps);
				}
				SetHip_Ends(endStyle, doesHipSideAMatchOrientation ? slopeB : slopeA, doesHipSideAMatchOrientation ? slopeA : slopeB);

				// this was throwing an excpetion when one or both of the hips are missing, but the dutch hip height was still passed
				// changed to only make the calls when the proper hip is present.

				if (hasGableBetweenHips)
				{
					if (endStyle == HIP_TYPE.HIP_BOTH || endStyle == HIP_TYPE.HP_END_A)
					{
						SetDutchHipGableHeight(0, conn.DutchHipGableHeight);
					}
					if (endStyle == HIP_TYPE.HIP_BOTH || endStyle == HIP_TYPE.HP_END_B)
					{
						SetDutchHipGableHeight(1, conn.DutchHipGableHeight);
					}
				}
			}
			else
			{
				SetRoofType(RoofType.Gable, true, true);
			}

			var poly = new Polygon(conn.FPPoly);
			var planeA = conn.GableFaceA.PlaneEq;
			var planeB = conn.GableFaceB.PlaneEq;
			poly.ProjectZToPlane(planeA);
			double elevA = poly.GetMinZ();
			poly.ProjectZToPlane(planeB);
			double elevB = poly.GetMinZ();

			SetEaveHeight(Side.A, elevA);
			SetEaveHeight(Side.B, elevB);
			double slopeSideA = conn.GableFaceA.PlaneEq.GetSlopeSKU();
			double slopeSideB = conn.GableFaceB.PlaneEq.GetSlopeSKU();
			SetSameSlopes(SktMathExt.EQ(slopeSideA, slopeSideB));

			SetSingleRidge_Slope(slopeSideA, slopeSideB, elevA, elevB, false);

			Set3rdPartyOverhang(conn.GableFaceA.Overlaps);
			Set3rdPartyOverhang(conn.GableFaceB.Overlaps);
			return true;
		}

		public bool Create3rdPartyRoof(RIFace face)
		{
			var polyFace = face.Poly;
			if (face.DontExtendRoofWalls)
			{
				ExtendRoofWalls = false;
			}

			double lowElev = polyFace.GetMinZ();
			double highElev = polyFace.GetMaxZ();
			SetRoofType(RoofType.Shed, true, true);
			SetEaveHeight(Side.A, highElev);
			SetEaveHeight(Side.B, lowElev);

			var slopePlane = polyFace.CalcPlaneEquation();
			double floorElev = GetLevel().FloorElev;
			var floorPlane = new PlaneEq(0, 0, 1, floorElev);
			slopePlane.CalcIntersection(floorPlane, out var orient, out _);
			if (orient.Magnitude.EQ0())
			{
				orient = polyFace.GetSideNonNormalizedVector(0);
			}

			orient = orient.NormalizeXY(); // this was originally not normalized, but was causing problems in specific instances.
			Orientation = orient;
			Set3rdPartyOverhang(face.Overlaps);
			Set3rdPartyRoofWalls(face);
			return true;
		}

		public void Set3rdPartyOverhang(List<OverlapInfo> overlaps)
		{
			var junkExtendRoofWalls = false;
			foreach (var mapping in Get3rdPartyEdgeOffsets(GetFPPoly(), overlaps, out junkExtendRoofWalls))
			{
				var wall = GetWall(mapping.Key);
				if (wall != null && wall.OverhangOffset < mapping.Value)
				{
					wall.OverhangOffset = mapping.Value;
				}
			}

			if (ExtendRoofWalls)
			{
				ExtendRoofWalls = junkExtendRoofWalls;
			}
		}

		public static Dictionary<int, double> Get3rdPartyEdgeOffsets(Polygon fpPoly, List<OverlapInfo> overlaps, out bool extendRoofWalls)
		{
			var edgeMapping = new Dictionary<int, double>();
			extendRoofWalls = true;
			var isCW = fpPoly.IsCWXY();
			foreach (var overlap in overlaps)
			{
				if (overlap.DontExtendWalls)
				{
					extendRoofWalls = false;
					continue;
				}
				var shared = Polygon.FindSharedLinesXY(fpPoly, overlap.Edge.LineAB, 1.0, 127.0);
				if (shared != null)
				{
					var vector = fpPoly.GetSideVector(shared.PolyASideIdx);
					if (isCW)
					{
						vector = vector.RotateXYMinus90();
					}
					else
					{
						vector = vector.RotateXY90();
					}

					var val = fpPoly.GetExtentAlongVector(vector);
					if (val < overlap.OffsetDistance + 254)
					{
						// they overlap with this roof
						extendRoofWalls = false;
						continue;
					}

					int idx = shared.PolyASideIdx;
					if (edgeMapping.ContainsKey(idx))
					{
						if (edgeMapping[idx] < overlap.OffsetDistance)
						{
							edgeMapping[idx] = overlap.OffsetDistance;
						}
					}
					else
					{
						edgeMapping.Add(idx, overlap.OffsetDistance);
					}
				}
			}

			return edgeMapping;
		}

		// when this RIFace has adjacent faces, only edges that are on the outside
		// of the set of roof faces will get a roof wall specified
		private void Set3rdPartyRoofWalls(RIFace face)
		{
			var fpPoly = GetFPPoly();
			if (face.AllLines == null || fpPoly.Count == 0)
			{
				return;
			}
			var edgeSet = new List<int>();

			foreach (string lineName in face.GetLines())
			{
				RILineSeg line;
				if (face.AllLines.TryGetValue(lineName, out line) && line.LineType == RILineType.Edge)
				{
					bool okay = true;
					if (face.AdjacentFaces != null)
					{
						foreach (var adjFace in face.AdjacentFaces)
						{
							if (adjFace.Poly != null && adjFace.Poly.Lines != null &&
								adjFace.Poly.Lines.Contains(lineName))
							{
								okay = false;
								break;
							}
						}
					}
					if (okay)
					{
						var shared = Polygon.FindSharedLinesXY(fpPoly, (LineSeg)line, 1.0, 127.0);

						if (shared != null && !edgeSet.Contains(shared.PolyASideIdx))
						{
							edgeSet.Add(shared.PolyASideIdx);
						}
					}
				}
			}

			for (int i = 0; i < fpPoly.Count; i++)
			{
				var wall = GetWall(i);
				if (wall != null)
				{
					wall.Ignore = (edgeSet.Contains(i)) ? false : true;
				}
			}
		}

		public double ThirdPartyRidge
		{
			set { _thirdPartyRidge = value; }
		}

		public double ThirdPartyHip
		{
			set { _thirdPartyHip = value; }
		}

		public double ThirdPartyPerim
		{
			set { _thirdPartyPerim = value; }
		}

		public double ThirdPartyValley
		{
			set { _thirdPartyValley = value; }
		}

		public void Set3rdPartyErrors(List<string> badVars)
		{
			if (badVars == null || badVars.Count == 0)
			{
				return;
			}

			foreach (string s in badVars)
			{
				if (s != null)
				{
					switch (s)
					{
						case "P":
							_bad3rdPartyPerim = true;
							break;
						case "R":
							_bad3rdPartyRidge = true;
							break;
						case "HIP":
							_bad3rdPartyHip = true;
							break;
						case "VAL":
							_bad3rdPartyVal = true;
							break;
					}
				}
			}
		}

		#endregion

		#region Grand Roof Calcs

		/// <summary>
		/// Calculate the width of this roof, measured (horizontally) perpendicular to the ridge orienation. 
		/// </summary>
		/// <returns>width (in mm)</returns>
		public double CalcWidth()
		{
			var poly = GetFPPoly();

			PointD c1, c2;
			this.CalcExtremeFPPts(poly, out c1, out c2, true);

			PointD fromEdge = PointD.VectorXY(c1, c2);
			PointD rotatedVec = _orientation.RotateXY90();
			// c corner vectors rotated to be parallel to this roof's orientation.

			return Math.Abs(fromEdge.DotProduct(rotatedVec));
			// prj will be in same direction for all c but 
			// want it for the extreme x value so rotate c vector
		}


		/// <summary>
		/// Calculate the length of this roof, measured (horizontally) along the ridge. 
		/// </summary>
		/// <returns>length (in mm)</returns>
		public double CalcLength()
		{
			Polygon poly = GetFPPoly();

			PointD c1, c2;
			this.CalcExtremeFPPts(poly, out c1, out c2, false);

			PointD v = PointD.VectorXY(c1, c2);
			return Math.Abs(v.DotProduct(_orientation));
		}


		/// <summary>
		/// Calculate the width (in mm) of this roof from one ridge height, using the slope of the given side.
		/// </summary>
		/// <param name="ridgeHeight">height of the ridge</param>
		/// <returns>slopeDist</returns>
		private double CalcSpanFromRidgeHeight(double ridgeHeight, int sideIdx)
		{
			double slope = CalcSlope(sideIdx);
			return CalcSpanFromRidgeHeight(slope, ridgeHeight, sideIdx);
		}

		private double CalcSpanFromRidgeHeight(double slope, double ridgeHeight, int sideIdx)
		{
			double eaveHeight = sideIdx >= 0 ? GetEaveHeight(sideIdx == 0 ? Side.A : Side.B) : 0;
			return CalcSpanFromSlopeAndHeights(slope, ridgeHeight, eaveHeight);
		}

		private static double CalcSpanFromSlopeAndHeights(double slope, double upperHeight, double lowerHeight)
		{
			return (upperHeight - lowerHeight) / (slope * 0.0006561679790026247);
		}

		/// <summary>
		/// Calculate the width (in mm) of this roof from one ridge to an angle specified in slope units.
		/// </summary>
		/// <param name="slope">angle from ridge to perimeter</param>
		/// <returns>slopeDist</returns>
		private double CalcSpanFromRafterLength(double slope, double rafterLength, int sideIdx, out double newRidgeHeight)
		{
			double eaveHeight = sideIdx >= 0 ? GetEaveHeight(sideIdx == 0 ? Side.A : Side.B) : 0;
			newRidgeHeight = CalcHeightFromRafterLenAndSlope(rafterLength, slope) + eaveHeight;
			return CalcSpanFromRidgeHeight(slope, newRidgeHeight, sideIdx);
		}

		private static double CalcSpanFromRafterLengthAndHeight(double rafterLength, double height)
		{
			return Math.Sqrt(rafterLength * rafterLength - height * height);
		}

		private static double CalcHeightFromSlope(double slope, double span)
		{
			return span * slope * 0.0006561679790026247;
		}

		private static double CalcHeightFromRafterLen(double rafterLength, double span)
		{
			return Math.Sqrt(rafterLength * rafterLength - span * span);
		}

		private static double CalcHeightFromRafterLenAndSlope(double rafterLength, double slope)
		{
			return rafterLength * Math.Sin(Math.Atan(slope * 0.0006561679790026247));
		}


		/// <summary>
		/// Calculate the slope of this roof at the index'th ridge in RightHand Rule sku.
		/// </summary>
		/// <param name="index">index of the roof section</param>
		/// <returns>slope in sku</returns>
		public double CalcSlope(int index)
		{
			return CalcSlope(index, CalcWidth());
		}


		/// <summary>
		/// </summary>
		/// <param name="width">already calculated width is submitted for improved performance.</param>
		private double CalcSlope(int index, double width)
		{
			if (index < 0 || index > _ridgeCount)
			{
				return 0;
			}
			var leftRidge = index == 0 ? 0.0 : _ridges[index - 1].position;
			var rightRidge = index == _ridgeCount ? 1.0 : _ridges[index].position;
			var leftHeight = index == 0 ? GetEaveHeight(Side.A) : _ridges[index - 1].height;
			var rightHeight = index == _ridgeCount ? GetEaveHeight(Side.B) : _ridges[index].height;
			width *= rightRidge - leftRidge;

			if (width.EQ0(1e-06))
			{
				return 0;
			}
			else
			{
				return (Math.Abs(rightHeight - leftHeight)) / width * 1524.0;
			}
		}


		/// <summary>
		/// Calculate the position (0...1) and height (in mm) of the this roof's 
		/// Single ridge give it's slope, eave heights and shape
		/// </summary>
		/// <param name="slope">angle from ridge to perimeter</param>
		/// <param name="position">location of ridge between edges (0...1) (in mm)(out)</param>
		/// <param name="height">height of ridge (in mm)(out)</param>
		private void CalcRidgeFromSlope(double slope, out double position, out double height)
		{
			CalcRidgeFromSlope(slope, out position, out height, false, GetEaveHeight(Side.A), GetEaveHeight(Side.B));
		}

		/// <summary>
		/// Calculate the position (0...1) and height (in mm) of the this roof's 
		/// Single ridge give it's slope, eave heights and shape
		/// </summary>
		/// <param name="slope">angle from ridge to perimeter</param>
		/// <param name="position">location of ridge between edges (0...1) (in mm)(out)</param>
		/// <param name="height">height of ridge (in mm)(out)</param>
		/// <param name="halfHip">TRUE if half hipped (can save calc time)</param>
		private void CalcRidgeFromSlope(double slope, out double position, out double height, bool halfHip, double lEaveHeight, double rEaveHeight)
		{
			double width = CalcWidth();
			// Take the roof's width then subtract the slant width from the taller side.
			// The remaining length is size of the unslanted piece, which is half of 
			// the total ridge pitch length.

			bool lower2Upper = true;
			double rafter = width;
			if (lEaveHeight == rEaveHeight)
			{
				position = 0.5;
				if (!halfHip) rafter *= 0.5;
			}
			else
			{
				double rise = Math.Abs(lEaveHeight - rEaveHeight);
				if (lEaveHeight < rEaveHeight) lower2Upper = false;

				double slantWidth = rise / slope;
				slantWidth *= 1524.0;
				rafter -= slantWidth;
				if (!halfHip) rafter *= 0.5;
				position = rafter / width;
			}

			height = rafter / 1524.0 * slope;
			// this is the change in height from eave to ridge
			// the last components is to add in eave height

			if (lower2Upper) height += lEaveHeight;
			// then restore the appropriate eave height for ridge
			else
			{
				position = 1 - position;   // by reversing position, can use same equation as for lower2Upper
				height += rEaveHeight;
			}
		}


		private static void CalcRidgeFromSlope(double lSlope, double rSlope, out double position, out double height, double lEaveHeight, double rEaveHeight, double width)
		{
			bool leftSideIsFlat = true;
			double widthOfSlopingRoof = width;
			double unslantedPiece;
			double rise = Math.Abs(lEaveHeight - rEaveHeight);
			var eaveHeight = lEaveHeight;
			if (lEaveHeight < rEaveHeight)
			{
				eaveHeight = lEaveHeight;
				unslantedPiece = rise / lSlope;
			}
			else
			{
				eaveHeight = rEaveHeight;
				unslantedPiece = rise / rSlope;
				leftSideIsFlat = false;
			}
			unslantedPiece *= 1524.0;
			widthOfSlopingRoof -= unslantedPiece;
			// this is the width of the region between the two ridges

			double alpha = Math.Atan(lSlope * 0.0006561679790026247);
			// angle of pitch of left side of roof in radians.

			double delta = Math.Atan(rSlope * 0.0006561679790026247);
			// angle of pitch of right side of roof in radians.

			double gamma = Math.PI - (alpha + delta);
			// This is the triangle created by the two sides of the roof connected at the
			// ridge and the line defined by the width of the roof at a height equal to the
			// ridge.  We now know the length of one side of this triangle and all of the angles.

			double dist = (Math.Sin(delta) * (widthOfSlopingRoof / Math.Sin(gamma)));
			// This is the law of sines used to find the length of the widthOfSlopingRoof
			// based on one side and two angles.  Sine(delta) / widthOfSlopingRoof = 
			// Sine(gamma) / dist.

			position = dist * Math.Cos(alpha);
			// dist is the length of the line, so take that and multiply by the cos of 
			// the left side angle to get the x offset to the ridge.

			height = dist * Math.Sin(alpha);
			// This is how much the roof has risen in the y direction, so it is added to
			// the eave at the beginning of the slope.

			height += (rise + eaveHeight);
			// This adds the rise between the eaves and the lower eave height,
			// so the height will be correct.

			if (leftSideIsFlat) position += unslantedPiece;
			position = position / width;
			// this is so the position will be on a 0 to 1 scale.
		}


		private void CalcRidgeFromSlope(double lSlope, double rSlope, out double position, out double height, double lEaveHeight, double rEaveHeight)
		{
			CalcRidgeFromSlope(lSlope, rSlope, out position, out height, lEaveHeight, rEaveHeight, CalcWidth());
		}


		/// <summary>
		/// Calculate the height for the index'th ridge when the rake of the roof adjoining this one is known.
		/// </summary>
		/// <param name="rakeDistDown">Distance measured down the rake of the other roof</param>
		/// <returns></returns>
		private double CalcRidgeHeightFromOtherRoofRidge(double rakeDistDown, SktID otherRoofID)
		{
			var adjustingRoof = GetByID<StdRoof2>(otherRoofID);

			if (adjustingRoof == null)
			{
				return GetRidgeHeight(0);
			}

			double slopeToCompute =
				Math.Sin(Math.Atan(adjustingRoof.CalcSlope(0) / 1524.0)) * rakeDistDown;
			return adjustingRoof.GetRidgeHeight(0) - slopeToCompute;
		}


		private double CalcDistToRidge(int index)
		{
			if ((index < 0) || (index >= _ridgeCount))
			{
				return 0;
			}

			var poly = GetFPPoly();

			PointD c1, c2;
			this.CalcExtremeFPPts(poly, out c1, out c2, true);
			PointD fromEdge = PointD.Vector(c1, c2) * _ridges[index].position;
			PointD rotatedVec = _orientation.RotateXYMinus90();
			// c corner vectors rotated to be parallel to this roof's orientation.

			return fromEdge.DotProduct(rotatedVec);
			// prj will be in same direction for all c but 
			// want it for the extreme x value so rotate c vector
		}


		private double CalcRafterLength(int index)
		{
			return CalcRafterLength(index, CalcWidth());
		}


		/// <summary>
		/// Calculates the rafter length of the index'th roof section.
		/// </summary>
		private double CalcRafterLength(int index, double width)
		{
			if (index < 0 || index > _ridgeCount)
			{
				return 0;
			}

			var leftRidge = index == 0 ? 0.0 : _ridges[index - 1].position;
			var rightRidge = index == _ridgeCount ? 1.0 : _ridges[index].position;
			width *= rightRidge - leftRidge;

			var leftHeight = index == 0 ? GetEaveHeight(Side.A) : _ridges[index - 1].height;
			var rightHeight = index == _ridgeCount ? GetEaveHeight(Side.B) : _ridges[index].height;

			var vec = new PointD(width, rightHeight - leftHeight, 0.0);
			return vec.Magnitude;
		}


		/// <summary>
		/// Calculate the distance from the communal center of the roof to the center of the edge length
		/// of this roof assuming that all edges are the same length.
		/// </summary>
		/// <returns>Distance from center to edge.</returns>
		private double CalcTurretRadius()
		{
			var poly = (GeomD)GetFPPoly();
			var cp = poly.GetCenterPoint();
			var p1 = poly.P0;
			var p2 = poly.P1;
			var edgeCenter = PointD.GetMidPoint(p1, p2);

			return cp.Distance(edgeCenter);
		}


		private double CalcTurretRadiusVertFromEdgeLength(double edgeLen)
		{
			var poly = (GeomD)GetFPPoly();
			var cp = poly.GetCenterPoint();
			var p = poly.P0;
			var segmAngle = (2.0 * Math.PI) / _segmCount;
			var r = edgeLen * 0.5 / Math.Sin(segmAngle * 0.5);
			p = cp.Translate(PointD.VectorXY(cp, p), r);

			return cp.Distance2D(p);
		}


		private double CalcTurretRadiusFromHipLengthAndSlope(double hipLen, double slope, out double height)
		{
			// apply the law of cosines to the triangle between the ridge, the hip, and the rafter.
			double sin = Math.Sin(Angle.DegToRad(SysCore.SlopeToDegree(slope)));
			// get the sin of the angle between hip and rafter

			double tan = Math.Tan(2.0 * Math.PI / _segmCount * 0.5);
			// angle between hip and ridge
			double hipSq = hipLen * hipLen;
			double adjHypSq = (hipSq * (1 - sin * sin)) / (tan * tan + 1 - tan * tan * sin * sin);
			// now perform some algebra here to get the equation to solve for the adjacent side and 
			// hypotenuse; it may be long, but it saves a few extra 
			// computations and trig operations.
			double adjacent = Math.Sqrt(adjHypSq);
			// get the adjacent side.

			double opposite = adjacent * tan;
			height = Math.Sqrt(hipLen * hipLen - adjHypSq - opposite * opposite);
			// use the pythagorean theorem

			return adjacent;
		}


		/// <summary>
		/// Calculates the turret slope from the ridge height and the eave height.
		/// </summary>
		/// <returns></returns>
		private double CalcTurretSlope()
		{
			var radius = CalcTurretRadius();

			return (_ridges[0].height - GetEaveHeight(Side.A)) / radius * 1524.0;
		}

		private double CalcTurretSlope(double height)
		{
			var radius = CalcTurretRadius();

			return (height - GetEaveHeight(Side.A)) / radius * 1524.0;
		}


		private double CalcTurretRafterLength()
		{
			var radius = CalcTurretRadius();
			var height = _ridges[0].height - GetEaveHeight(Side.A);

			return Math.Sqrt(radius * radius + height * height);
		}


		private double CalcTurretHipLength()
		{
			var rafter = CalcTurretRafterLength();
			var edgeLen = (CalcTurretSegmLength() * 0.5);

			return Math.Sqrt(rafter * rafter + edgeLen * edgeLen);
		}


		private double CalcTurretSegmLength()
		{
			var radius = CalcTurretRadius();
			var segment = 2.0 * Math.PI / _segmCount;

			return (2.0 * radius * (Math.Tan(segment / 2.0)));
		}


		private double CalcShedRafterLength()
		{
			return CalcShedRafterLength(CalcWidth());
		}


		/// <summary>
		/// Calculate the length of the rafter for a shed roof.
		/// </summary>
		/// <returns>the rafter length</returns>
		private double CalcShedRafterLength(double width)
		{
			double w = width;
			double h = GetEaveHeight(Side.A) - GetEaveHeight(Side.B);

			return Math.Sqrt(w * w + h * h);
		}


		// Calculates the distance along the ridge to the hip end stop in skomm
		// then adds it to the vector and returns length of the vector
		public double CalcHipWidth(int end)
		{
			if (end != 0 && end != 1)
			{
				return 0.0;
			}

			if (!IsHipEnd(end))
			{
				return 0.0;
			}

			if (_roofType != RoofType.HalfHip && _roofType != RoofType.DutchHip)
			{
				return 0.0;
			}

			double height = _ridges[0].height - GetHipBaseHeight(end);
			double slope = this.CalcSlope(0) / 1524.0;

			return (2 * height) / slope;
		}


		/// <summary>
		/// Calculate the default height of a barrel roof, which is half the roof's width
		/// above the eave height.
		/// </summary>
		/// <returns>the default barrel roof height</returns>
		private double CalcDefaultBarrelHeight(double eaveHeight)
		{
			double height = CalcWidth() / 2 + eaveHeight;

			if (height < 0.0)
			{
				// make sure we don't create an inverted barrel roof now that we allow variability in the base height.
				height = 0.0;
			}

			return height;
		}


		/// <summary>
		/// Calculates the slope of the hip end given a new length for the hip end
		/// </summary>
		/// <param name="newRidgeLength">The new ridge length to be used when calculating the slope of the hip end given the new length</param>
		/// <returns>The new slope in Sku</returns>
		private double CalcHipEndSlopeFromRidgeLength(double newRidgeLength)
		{
			var ridgeHeight = _roofType == RoofType.Barrel ? GetEaveHeight(Side.A) : GetRidgeHeight(0);
			double elevDiff = 0;
			if (IsHipEnd(0))
			{
				elevDiff += ridgeHeight - GetEaveHeight(Side.HipC);
				if (_roofType == RoofType.DutchHip)
				{
					elevDiff -= GetHipEndGableHeight(Side.HipC);
				}
			}
			if (IsHipEnd(1))
			{
				elevDiff += ridgeHeight - GetEaveHeight(Side.HipD);
				if (_roofType == RoofType.DutchHip)
				{
					elevDiff -= GetHipEndGableHeight(Side.HipD);
				}
			}
			var rLen = CalcLength() - newRidgeLength;
			return (elevDiff / rLen) * 1524.0;
		}


		/// <summary>
		/// Calculate the point where the hip or valley on this roof's end stop. 
		/// </summary>
		public void CalcHipStops(Polygon outerPoly, double[] hipStops)
		{
			int counter = _ridgeCount + 1;
			var vectorY = outerPoly.GetSide(0);

			// starting hip offsets on the outer plane (assumes all hips are 45 degrees)
			hipStops[0] = 1.0;
			hipStops[1] = 0.0;

			// adjust the position of the hip end stops if both hips are based off the same ridge height
			if (IsHipEnd(0) && IsHipEnd(1) && _faces[counter].eq.CalcIntersection(_faces[counter + 1].eq, out var RidgeR, out var RidgeL))
			{
				// the two intersection points are the same point when both hips base off the same ridge height
				hipStops[0] = vectorY.SnapT(RidgeL);
				hipStops[1] = hipStops[0];
			}

			for (int endIdx = 0; endIdx < 2; ++endIdx)
			{
				if (IsDutchHipEnd(endIdx))
				{
					var f = _faces[counter];
					var eq = f.eq;
					var upThisNormal = eq.GetNormal();

					var slopeVector = _orientation.RotateXY(endIdx == 0 ? Angle.Turn.Deg90_0 : Angle.Turn.Neg90_0); //counter clockwise or clockwise.
					slopeVector = PointD.CrossProduct(slopeVector, upThisNormal);

					// RisePerRun.	Orientation.RotateXY90() gets us orthogonal to the ridge. 
					// SlopeVector is in the correct direction.

					if (slopeVector.Z < 0)
					{
						// SlopeDir*GableHeight[j] shifts it down to GableHeight[j]
						slopeVector *= GetDutchHipGableHeight(endIdx) / -slopeVector.Z;
					}

					/*
					Starting with a plane with non-uniform slope, there are infinite ridges. With a constant slope
					there are infinite ridges parallel to the ridge in orientation. We need the ridge parallel to orientation
					that is the correct distance from the ridge in orientation.
	
					we start by getting a point in 3D space, called ridgePt,  that is the correct height of the ridge in
					this roof peice.
				*/

					var plane = new PlaneEq(0.0, 0.0, -1.0, BaseElev + GetMaxHeight());
					f.eq.CalcIntersection(plane, out var vecXZ, out var ridgePt);

					ridgePt = ridgePt + slopeVector;	// add two vectors to get final answer

					double hipStop = vectorY.SnapT(ridgePt);

					if (endIdx == 0 ? hipStop < hipStops[endIdx] : hipStop > hipStops[endIdx])
					{
						hipStops[endIdx] = hipStop;
					}
				}
				if (IsHipEnd(endIdx))
				{
					++counter;
				}
			}
		}


		/// <summary>
		/// The center of this roof;
		/// increase or decrease the vector r1
		/// to adjust the vector to reach r2
		/// </summary>
		/// <param name="vec"></param>
		/// <param name="r1"></param>
		/// <param name="r2"></param>
		/// <returns></returns>
		private static bool CalcRidgeFromRafters(ref PointD vec, double r1, double r2)
		{
			var r4 = r2;
			// side = vec  (orientation)
			// r1 originally side B
			// r4 was original side C

			var side = vec.Magnitude;
			var r3 = r1;
			var theta = (((side * side) + (r3 * r3) - (r4 * r4)) / ((2.0 * side) * r3)) * r3;
			var fromRad = r3 * r3;
			fromRad -= (theta * theta);
			if (fromRad < 0)
			{
				return false;
			}
			var vecA = Math.Sqrt(fromRad);
			var vecN = vec.Normalize();
			var vecO = vecN.RotateXY90();
			vecN *= theta;
			vecO *= vecA;
			vec = vecN + vecO;
			return true;
		}


		private double CalcHipEndOffset(int endIdx)
		{
			if (!IsHipEnd(endIdx))
			{
				return 0.0; // no slope offset needed if a real hip doesn't exist
			}
			double slopeSku = GetHipEndSlope((endIdx == 0) ? Side.HipC : Side.HipD);
			if (slopeSku.EQ0())
			{
				return 0.0; // the roofs height doesn't alter as we slide the ridge along it's length either because the slope is 0 or the endcap is rectangular
			}

			double ridgeHeight;
			if (_roofType == RoofType.DutchHip)
			{
				ridgeHeight = GetRidgeHeight(0) - GetDutchHipGableHeight(endIdx);
			}
			else
			{
				ridgeHeight = _roofType == RoofType.Barrel ? GetEaveHeight(Side.A) : GetRidgeHeight(0);
			}
			double hipEaveHeight = GetEaveHeight((endIdx == 0) ? Side.HipC : Side.HipD);

			return (1524.0 / slopeSku) * (ridgeHeight - hipEaveHeight); // width of our rectangle should be this value
		}


		/// <summary>
		/// We need a vector
		/// </summary>
		/// <param name="ridgePosIndex">index of the ridge whose position is used</param>
		/// <returns></returns>
		public bool GetRidgePt(int side, out PointD ridgePt, int ridgePosIndex, bool adjusted)
		{
			bool status = true;

			var innerPoly = GetFPPoly();	// Inner Foot print polygon
			var outerPoly = CalcOuterRect(innerPoly);	// Outer Foot print polygon

			var eave = outerPoly.GetSide(side);   // obtain the outer eave line.
			double ridgeLength = 1.0;  // If Barrel roof, ridge is the entire eave length.
			PointD vector;
			double ridgeHeight;

			if (_roofType != RoofType.Barrel && this.RidgeCount > 0)
			{
				double ridgePos = this.GetRidgePosition(ridgePosIndex);
				ridgeLength = eave.GetLengthXY() * ridgePos;
			}

			vector = eave.GetVectorXY() * ridgeLength;
			// it defaults to setting it to off the starting point of whatever you draw first.  This check makes sure that it orients itself properly on the outer side each time.
			// It has to be eave.V0 as it is offset back into the footprint.
			if (side == 0 || side == 1)
			{
				ridgePt = eave.P0;
			}
			else
			{
				ridgePt = eave.P1;
				vector = -vector;
			}

			ridgePt = ridgePt + vector;

			// If there are other roofs above, then we haven't been computing the hip end offsets
			// based on the outer footprint.  Instead, we have been scaling off of the inner footprint.
			// However, for some roof types, we should base our computations off the outer footprint.
			// This impacts mostly on instances where we have timber rafter hips off of slope hips.
			if (innerPoly.Count != outerPoly.Count)
			{
				var perpVector = vector.RotateXY90();
				perpVector = perpVector.NormalizeXY();
				PointD pt = ridgePt + perpVector;
				LineSeg l1 = LineSeg.CreateExtended(ridgePt, pt, 1e6);
				List<PointD> cp = new List<PointD>();
				for (int i = 0; i < innerPoly.Count; i++)
				{
					if (innerPoly.GetSide(i).IntersectsXY(l1, out var result, out var junkInt, out var vertex))
					{
						cp.Add(vertex);
					}
				}

				int cpCount = cp.Count;
				if (cpCount != 0)
				{
					if (cpCount == 1) ridgePt = cp[0];
					else
					{
						PointD min = cp[0];
						double dist = min.Distance2D(ridgePt);
						for (int i = 1; i < cpCount; ++i)
						{
							if (cp[i].Distance2D(ridgePt) < dist)
							{
								min = cp[i];
								dist = min.Distance2D(ridgePt);
							}
						}
						ridgePt = min;
					}
				}
			}

			if (adjusted)
			{
				switch (this.RoofType)
				{
					case RoofType.Hip:
					case RoofType.HalfHip:
					case RoofType.Barrel:
						{
							if ((side == 1 && this.IsHipEnd(1)) || (side == 3 && this.IsHipEnd(0)))
							{
								double offset = this.CalcHipEndOffset(side == 1 ? 1 : 0);
								if (IsHipEnd(0) && IsHipEnd(1) && CalcLength() / 2 < offset)
								{
									offset = CalcLength() / 2;
									status = false;
								}
								vector = vector.ScaledVector(offset);
								if (side == 0 || side == 1) vector = vector.RotateXYMinus90();
								else vector = vector.RotateXY90();
								ridgePt = ridgePt + vector;
							}
						}
						break;
					case RoofType.DutchHip:
						{
							double[] hipStops = new double[2];
							this.CalcHipStops(outerPoly, hipStops);
							var vectorY = outerPoly.GetSide(0);
							int offsetIdx = side == 3 ? 0 : 1;
							var p3 = vectorY.GetPointByT(hipStops[offsetIdx]);	// Set end point of guide

							vector = vector.ScaledVector(ridgeLength);
							if (side == 1 || side == 0)
							{
								vector = vector.RotateXYMinus90();
							}
							else vector = vector.RotateXY90();
							vector *= 1e9;	// Guide lines must be very long 
							var _secondVectorPt = ridgePt + vector;   // Our second guide point.

							var gLine = new LineSeg(ridgePt, _secondVectorPt);   // Line that starts at the ridge and extends outside the roof.
							ridgePt = gLine.SnapPointXY(p3, 1e-06);  // Move the ridge through the guide line
							break;
						}
				}

			}    // End of this was an adjusted ridge call. 

			ridgeHeight = 0;
			if (_roofType == RoofType.Barrel) ridgeHeight = this.GetEaveHeight(Side.A);
			else if (this.RidgeCount > 0)
			{
				ridgeHeight = GetRidgeHeight(ridgePosIndex);
			}

			ridgePt = ridgePt.AddZ(ridgeHeight);

			if (!innerPoly.IsPtInside(ridgePt))
			{
				status = false;   //	Still return ridge pt, look in performconnections for handling
			}

			return status;
		}


		#region Base Class Overrides

		private double GetNSidedEaveHeight(bool min)
		{
			// iterate all sides and get the highest or lowest eave height
			var val = min ? Double.MaxValue : Double.MinValue;
			foreach (RoofWall wall in GetWalls())
			{
				if (wall.HasRoofFace)
				{
					if (min && wall.RoofFaceEaveHeight.LT(val))
					{
						val = wall.RoofFaceEaveHeight;
					}
					else if (!min && wall.RoofFaceEaveHeight.GT(val))
					{
						val = wall.RoofFaceEaveHeight;
					}
				}
			}
			return val;
		}

		public double GetMinHeight()
		{
			double lowestEave = Math.Min(GetEaveHeight(Side.A), GetEaveHeight(Side.B));

			if (RoofType >= RoofType.Hip && RoofType <= RoofType.DutchHip || RoofType == RoofType.Barrel
				|| RoofType == RoofType.TurretGable)
			{
				for (int i = 0; i < 2; ++i)
				{
					if (IsHipEnd(i))
					{
						lowestEave = Math.Min(lowestEave, GetHipBaseHeight(i));
					}
				}
			}
			else if (RoofType == RoofType.NSidedTurretEave)
			{
				lowestEave = GetNSidedEaveHeight(true);
			}

			return Math.Min(lowestEave, GetMinRidgeHeight());
		}

		public double GetHeightToEave()
		{
			return GetHeightToEave(false, false);
		}

		#endregion // Base Class Overrides

		#endregion // Grand Roof Calcs
	}
}
