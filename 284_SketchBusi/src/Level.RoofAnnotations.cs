/*
 * Gathers roof annotation data for a level and also handles wall proximity checks, the exterior
 * level, roof-wall openings, and terrain and grid drawing. GetRoofAnnotationInfoNested builds
 * LevelRoofAnnotationInfo objects by passing standard roofs and wire-frame roofs to separate
 * GetRoofAnnotationInfo overloads. The wire-frame path adds faces through AddWireRoofAnnotation,
 * sums edges, gutters and cornice returns, and then writes a shared BiggestDimension to every
 * group. CreatbrimeRelXMLData turns the non-nested result into XML variables for each face.
 * Lengths measured from geometry here are divided by 5000 in metric and by 1524 otherwise. The
 * level keeps a lazily built exterior surface report in _gesCashe, and
 * GetImgInspectionUnderlayImage stores its result in _imgInspCurrData.
 */
using NewtonsoftJson = Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;




using Sketch.Utils;

namespace Sketch.Busi
{
	public partial class Level : Group, IHasGroup, ICanHostShape, IHasPolygon
	{
		//Roof Annotations
		public PointD GetValbenixItemsAnnotationPosition()
		{
			// Places the annotation past the level's bounding cube in +X: X is Hi.X plus 9144, Y
			// is midway between Lo.Y and Hi.Y, and Z is 0. For a cube from (0, 0) to (20000,
			// 10000) the point is (29144, 5000, 0). For an empty cube, Hi is replaced by the
			// origin, so X becomes 9144.
			BoundingCube buildingBoundingCube = GetBoundingCube();
			PointD buildingBoundingCubeLo = buildingBoundingCube.Lo, buildingBoundingCubeHi = buildingBoundingCube.Hi;
			if (buildingBoundingCube.IsEmpty())
				buildingBoundingCubeHi = PointD.Origin;
			return new PointD(buildingBoundingCubeHi.X + 9144.0, (buildingBoundingCubeHi.Y + buildingBoundingCubeLo.Y) / 2, 0.0);
		}

        public AnnoRectImageInspection GetImgInspectionUnderlayImage()
        {
            // Besides returning the rectangle, this stores it in _imgInspCurrData.AnnoRect, so
            // code reading that shared state sees the value from the latest call.
            var imgInspectData = GetAnnoRectImageInspection();
            _imgInspCurrData.AnnoRect = imgInspectData;

            return imgInspectData;
        }
        public void UpdateRoofAnnotationPosition()
        {
            // Only the first child of exact type Lbl that is flagged IsRoofAnnotation is
            // considered. If that label is hidden, it keeps its old position.
            Lbl annotationLbl = null;
            foreach (Lbl lbl in this.ChildrenOfExactType<Lbl>())
            {
                if (lbl.IsRoofAnnotation)
                {
                    annotationLbl = lbl;
                    break;
                }
            }
            if (annotationLbl != null && annotationLbl.IsVisible)
                annotationLbl.Position = GetRoofAnnotationPosition();
        }
        /// <summary>
        /// Builds up to two infos for the level: one for standard roofs (IsWireframeRoof false) and
        /// one for wire-frame roofs (true), each stamped with the level and document group IDs.
        /// Without nesting, a level that has standard roofs returns only the standard entry, and
        /// its wire frames are not read. With nesting, both entries are returned in that order. A
        /// level with neither kind of roof yields an empty list.
        /// </summary>
        public List<LevelRoofAnnotationInfo> GetRoofAnnotationInfoNested(bool nested)
		{
			Document doc = Document;
			List<LevelRoofAnnotationInfo> levelAnnots = new List<LevelRoofAnnotationInfo>();
			var roofs = new StdRoof2s(ChildrenOfExactType<StdRoof2>() );
			if (roofs.Count > 0)
			{
				LevelRoofAnnotationInfo roofInfo = new LevelRoofAnnotationInfo(); ;
				roofInfo.LevelID = ID;
				roofInfo.LevelName = Name;
				roofInfo.LevelGroupID = (long)GrpID;
				roofInfo.DocumentGroupID = (long)doc.GrpID;

				roofInfo.IsWireframeRoof = false;
				levelAnnots.Add(roofInfo);

				GetRoofAnnotationInfo(roofInfo, roofs, nested);

				if (!nested)
					return levelAnnots;
			}

			var wireRoofs = GetAllWireFrame2s();

			if (wireRoofs.Any())
			{
				LevelRoofAnnotationInfo roofInfo; 
				roofInfo = new LevelRoofAnnotationInfo(); 
				roofInfo.LevelID = ID;
				roofInfo.LevelName = Name;
				roofInfo.LevelGroupID = (long)GrpID;
				roofInfo.DocumentGroupID = (long)doc.GrpID;

				roofInfo.IsWireframeRoof = true;
				levelAnnots.Add(roofInfo);

				// The client feature decides whether each non-main structure gets its own nested
				// group or all of them share one group; see GetRoofAnnotationGroups.
				bool seperateStructures = Host.HasFeature(ClientFeature.SeperateStructuresOnReport);
				GetRoofAnnotationInfo(roofInfo, wireRoofs, nested, seperateStructures);
				// Only the wire-frame info gets BiggestDimension. The call must follow
				// GetRoofAnnotationInfo, because it reads the group bounds that call sets.
				PopulateMaxWidthAndHeight(roofInfo);
			}

			return levelAnnots;
		}

		/// <summary>
		/// Falls back to an info that carries only the level ID and name when the level has no
		/// roofs, so callers such as CreatbrimeRelXMLData never receive null.
		/// </summary>
		public LevelRoofAnnotationInfo GetRoofAnnotationInfo()
		{
			List<LevelRoofAnnotationInfo> roofInfos = GetRoofAnnotationInfoNested(false);
			if (roofInfos.Count == 0)
				return new LevelRoofAnnotationInfo()
				{
					LevelID = ID,
					LevelName = Name,
				};
			return roofInfos[0];
		}

		/// <summary>
		/// Adds each standard roof's unique faces to the level info, or with nesting to the group
		/// matching the roof's group ID, and then fills the totals. The average slope is the
		/// area-weighted mean over accepted faces: slopes 4 and 8 over areas 100 and 300 give (400
		/// + 2400) / 400 = 7.
		/// </summary>
		private void GetRoofAnnotationInfo(LevelRoofAnnotationInfo roofInfo, StdRoof2s roofs, bool nested)
		{
			double roofAreaWeightedSlope = 0.0; // (slope * roof_area) / total_roof_area
			double roofAreaSquareMeters = 0;
			bool isMetric = GetIsMetric();
			foreach (var roof in roofs)
			{
				var uniqueFaces = roof.GetUniqueFaces();



				IAnnotationGroup roofGroup;
				if (nested)
				{
					var roofGrpId = roof.GetGroup().ID;
					roofGroup = roofInfo.GetRoofGroupByGrpId(roofGrpId);
				}
				else
					roofGroup = roofInfo;


				// A flat roof is reported as a single face. rootID becomes the lowest shared face
				// ID. Once the first face not already present has been added, hasRoot turns false
				// and the remaining faces are skipped. For flat faces with IDs 5, 3 and 7, the
				// first new face is added under its own ID but with the name, and so the area
				// variable, of face 3.
				bool combineFlatFaces = roof.RoofType == RoofType.Flat;
				bool hasRoot = true;
				SktFaceID rootID = (SktFaceID)int.MaxValue; // big number 
				if (combineFlatFaces)
				{
					foreach (var rFace in uniqueFaces)
					{
						var fId = rFace.GetFaceSharedID();
						if (fId < rootID)
							rootID = fId;
					}
				}




				foreach (var rFace in uniqueFaces)
				{
					var fId = rFace.GetFaceSharedID();
					if (roofGroup.Faces.ContainsKey(fId))
						continue;

					if (combineFlatFaces && !hasRoot)
						continue;
					hasRoot = false;

					string faceName = combineFlatFaces ? rootID.ToFaceName() : fId.ToFaceName();
					string areaMethod = faceName + (isMetric ? "M2" : "SF");
					double area;
					roof.GetVariable(areaMethod, out area, null, false);


					// Squares are area / 100 in imperial units and 0 in metric; for example, 2350
					// gives 23.5.
					double areaSqMeters = isMetric ? 0.0 : (area / 100.0);

					// Metric slopes are converted from inches to degrees with atan2(slope, 12), so
					// a slope of 12 becomes 45 degrees.
					double slope = rFace.eq.GetSlopeInches();
					if (isMetric)
						slope = Angle.RadToDeg(Math.Atan2(slope, 12.0));
					// Only faces that AddFace accepts contribute to the weighted slope and the
					// total area.
					if (roofGroup.AddFace(fId, faceName, area, areaSqMeters, slope, null))
					{
						roofAreaWeightedSlope += (slope * area);
					roofAreaSquareMeters += area;
					}




				}
			}


			// The ridge, hip, valley, rake and eave totals come from the level's own variables,
			// not from the roof loop. They are set only on the level info; nested groups get none
			// of them here.
			double ridgePerimeter;
			GetVariable("R", out ridgePerimeter, null, false);
			roofInfo.RidgeLengthTotal = ridgePerimeter;

			double hipPerimeter;
			GetVariable("HIP", out hipPerimeter, null, false);
			roofInfo.HipLengthTotal = hipPerimeter;

			double valleyPerimeter;
			GetVariable("VAL", out valleyPerimeter, null, false);
			roofInfo.ValleyTotal = valleyPerimeter;

			// The perimeter is measured from the roofs' edges and divided by the same 5000 or 1524
			// divisors that the wire-frame totals use.
			var perimeterLineal = StdRoof2.GetEdgeLength(false, true, true, roofs, null);
			perimeterLineal = perimeterLineal / (isMetric ? 5000.0 : 1524.0);
			roofInfo.PerimeterTotal = perimeterLineal;

			double rakePerimeter;
			GetVariable("RAKE", out rakePerimeter, null, false);
			roofInfo.RakeTotal = rakePerimeter;

			double eavePerimeter;
			GetVariable("EAVE", out eavePerimeter, null, false);
			roofInfo.EaveTotal = eavePerimeter;

			roofInfo.AverageSlope = roofAreaWeightedSlope / roofAreaSquareMeters;

			return;
		}

		/// <summary>
		/// The wire-frame roof annotation: every face of the wire frames goes to the level info, and
		/// with nested info also to its structure's group (the main structures under group 0, then
		/// each other structure, or all of them together, under its wire-frame group's ID, as
		/// GetRoofAnnotationGroups sorts them). Each info gets the edge, gutter and cornice totals,
		/// the area-weighted and predominate slopes, the face count and the plan bounds of its
		/// faces. Assumed, as no version holds this overload: it is put together from the helpers
		/// next to it, which nothing else calls.
		/// </summary>
		private void GetRoofAnnotationInfo(LevelRoofAnnotationInfo roofInfo, IEnumerable<RoofWireFrame2> wireRoofs, bool nested,
			bool seperateStructures)
		{
			bool isMetric = GetIsMetric();
			List<RoofWireFrame2> allRoofs = wireRoofs.ToList();
			roofInfo.Bounds = AddWireRoofAnnotation(roofInfo, allRoofs, isMetric, nested, out double averageSlope, out double predominateSlope);
			roofInfo.AverageSlope = averageSlope;
			roofInfo.PredominateSlope = predominateSlope;
			roofInfo.FaceTotal = roofInfo.Faces.Count;
			GetEdgeTotalsAnnotation(allRoofs, isMetric, out double ridge, out double hip, out double valley, out double perimeter,
				out double rake, out double eave, out double flash, out double stepFlash, out double parapet, out double cornice);
			roofInfo.RidgeLengthTotal = ridge;
			roofInfo.HipLengthTotal = hip;
			roofInfo.ValleyTotal = valley;
			roofInfo.PerimeterTotal = perimeter;
			roofInfo.RakeTotal = rake;
			roofInfo.EaveTotal = eave;
			roofInfo.FlashTotal = flash;
			roofInfo.StepFlashTotal = stepFlash;
			roofInfo.ParapetTotal = parapet;
			roofInfo.CorniceStrip = cornice;
			roofInfo.CorniceReturns = GetCorniceReturnsCount(allRoofs);
			roofInfo.RainGutterTotal = GetGutterTotalAnnotation(allRoofs, isMetric);

			if (!nested)
				return;

			foreach (List<RoofWireFrame2> groupRoofs in GetRoofAnnotationGroups(allRoofs, seperateStructures))
			{
				// The target group is chosen from the first frame's parent. A main list maps to
				// the main-structure group, and any other list maps to its first frame's parent
				// ID. With combined structures, every non-main frame is therefore filed under that
				// single ID.
				RoofWireFrameGroup first = (RoofWireFrameGroup)groupRoofs[0].Parent;
				RoofGroupAnnotationInfo group = first.MainStructure
					? roofInfo.GetRoofGroupForMainStructure()
					: roofInfo.GetRoofGroupByGrpId(first.ID);
				group.MainStructure = first.MainStructure;
				group.Bounds = AddWireRoofAnnotation(group, groupRoofs, isMetric, nested, out averageSlope, out predominateSlope);
				group.AverageSlope = averageSlope;
				group.PredominateSlope = predominateSlope;
				group.FaceTotal = group.Faces.Count;
				GetEdgeTotalsAnnotation(groupRoofs, isMetric, out ridge, out hip, out valley, out perimeter,
					out rake, out eave, out flash, out stepFlash, out parapet, out cornice);
				group.RidgeLengthTotal = ridge;
				group.HipLengthTotal = hip;
				group.ValleyTotal = valley;
				group.PerimeterTotal = perimeter;
				group.RakeTotal = rake;
				group.EaveTotal = eave;
				group.FlashTotal = flash;
				group.StepFlashTotal = stepFlash;
				group.ParapetTotal = parapet;
				group.CorniceStrip = cornice;
				group.CorniceReturns = GetCorniceReturnsCount(groupRoofs);
			}
		}

		/// <summary>
		/// Adds the faces of the wire frames to the group, and returns the bounds of the faces as
		/// lo x, y, z, hi x, y, z (null with no face), as PopulateMaxWidthAndHeight reads them.
		/// </summary>
		private static double[] AddWireRoofAnnotation(IAnnotationGroup group, IEnumerable<RoofWireFrame2> wireRoofs, bool isMetric,
			bool nested, out double averageSlope, out double predominateSlope)
		{
			// Accumulates the weighted slope sum, the total area, the area for each rounded slope
			// and a running bounding cube, counting only faces that AddFace accepts. With no
			// accepted face, the average slope is 0, the predominate slope is -1 and the bounds
			// are null.
			double weightedSlope = 0.0;
			double totalArea = 0.0;
			var slopeAreas = new Dictionary<double, double>();
			BoundingCube bounds = BoundingCube.Empty;
			foreach (RoofWireFrame2 wireRoof in wireRoofs)
			{
				foreach (RoofWireFace face in wireRoof.GetFaces())
				{
					GetFaceStuffAnnotation(face, isMetric, out SktFaceID faceID, out string faceName, out double area,
						out double squares, out double slope, out BoundingCube bc, nested);
					double[] faceBounds = { bc.Lo.X, bc.Lo.Y, bc.Lo.Z, bc.Hi.X, bc.Hi.Y, bc.Hi.Z };
					if (group.AddFace(faceID, faceName, area, squares, slope, faceBounds))
					{
						weightedSlope += slope * area;
						totalArea += area;
						AddSlopeArea(slopeAreas, slope, area);
						bounds = bounds + bc;
					}
				}
			}
			averageSlope = totalArea > 0.0 ? weightedSlope / totalArea : 0.0;
			predominateSlope = GetPredominateSlope(slopeAreas);
			if (bounds.IsEmpty())
				return null;
			return new[] { bounds.Lo.X, bounds.Lo.Y, bounds.Lo.Z, bounds.Hi.X, bounds.Hi.Y, bounds.Hi.Z };
		}

		/// <summary>
		/// Splits the frames by their parent group's MainStructure flag and puts all main frames
		/// first as one list. With frames A (main), B and C, separate structures give [[A], [B],
		/// [C]] and combined structures give [[A], [B, C]]. No list is ever empty, which the caller
		/// relies on when it reads groupRoofs[0]. No frames gives an empty result.
		/// </summary>
		private static List<List<RoofWireFrame2>> GetRoofAnnotationGroups(IEnumerable<RoofWireFrame2> wireframes,
			bool seperateStructures)
		{
			List<RoofWireFrame2> mainRoofs = new List<RoofWireFrame2>();
			List<List<RoofWireFrame2>> ret = new List<List<RoofWireFrame2>>();

			foreach (var wireFrame in wireframes)
			{
				var wireFrameGrpr = (RoofWireFrameGroup)wireFrame.Parent;
				if (wireFrameGrpr.MainStructure)
				{
					mainRoofs.Add(wireFrame);
				}
				else
				{
					if (seperateStructures)
					{
						ret.Add(new List<RoofWireFrame2>() { wireFrame });
					}
					else
					{
						if (ret.Count < 1)
						{
							ret.Add(new List<RoofWireFrame2>());
						}
						ret[0].Add(wireFrame);
					}
				}
			}

			if (mainRoofs.Count > 0)
				ret.Insert(0, mainRoofs);

			return ret;
		}

		/// <summary>
		/// Sums the gutter lengths of each frame's parent group, read with GetGutters(0), and
		/// divides by 5000 or 1524. Frames whose parent is not a RoofWireFrameGroup add nothing,
		/// and a null list gives 0. A group's gutters are added once for each of its frames in the
		/// list.
		/// </summary>
		private static double GetGutterTotalAnnotation(IEnumerable<RoofWireFrame2> wireFrames, bool isMetric)
		{
			double ret = 0.0;
			if (wireFrames != null)
			{
				foreach (var wireFrame in wireFrames)
				{
					var roofWireFrameGrp = wireFrame.Parent as RoofWireFrameGroup;
					if (roofWireFrameGrp != null)
					{
						var structureGtrs = roofWireFrameGrp.GetGutters(0);
						if (structureGtrs != null)
						{
							foreach (var gutter in structureGtrs)
							{
								ret += gutter.GetLength();
							}
						}
					}
				}
			}

			ret = ret / (isMetric ? 5000.0 : 1524.0);
			return ret;
		}

		/// <summary>
		/// Sorts the edges into categories with RoofWireFrame2.GetLines, sums their lengths and
		/// divides every total by 5000 in metric or 1524 otherwise. Perimeter edges count as eave
		/// when IsFlat and as rake otherwise. Flashing counts as flash when flat and as step flash
		/// otherwise. Parapet lengths count both as parapet and toward the perimeter. For example,
		/// imperial perimeter edges of 3048 (flat) and 1524 (sloped) give eave 2, rake 1 and
		/// perimeter 3.
		/// </summary>
		private static void GetEdgeTotalsAnnotation(IEnumerable<RoofWireFrame2> wireFrames, bool metric,
		out double ridge, out double hip, out double valley, out double perimeter, out double rake, out double eave, out double flash,
		out double stepFlash, out double parapet, out double cornice)
		{
			List<Roof2.EdgeInfo> ridges = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> hips = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> valleys = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> perims = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> flashes = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> parapets = new List<Roof2.EdgeInfo>();
			List<Roof2.EdgeInfo> cornices = new List<Roof2.EdgeInfo>();

			// One category list is passed as null, so edges of that category are not collected.
			RoofWireFrame2.GetLines(wireFrames, ridges, hips, valleys, perims, flashes, parapets, null, cornices);

			double ridgeTotal = 0;
			double hipTotal = 0;
			double valleyTotal = 0;
			double perimeterTotal = 0;
			double rakeTotal = 0;
			double eaveTotal = 0;
			double flashTotal = 0;
			double stepFlashTotal = 0;
			double parapetTotal = 0;
			double corniceTotal = 0;

			// ridges
			foreach (var edgeInfo in ridges)
			{
				ridgeTotal += edgeInfo.Edge.GetLength();
			}
			// hips
			foreach (var edgeInfo in hips)
			{
				hipTotal += edgeInfo.Edge.GetLength();
			}
			// valleys
			foreach (var edgeInfo in valleys)
			{
				valleyTotal += edgeInfo.Edge.GetLength();
			}
			// perimeter
			foreach (var edgeInfo in perims)
			{
				var length = edgeInfo.Edge.GetLength();
				perimeterTotal += length;

				if (edgeInfo.IsFlat)
				{
					eaveTotal += length;
				}
				else
				{
					rakeTotal += length;
				}
			}

			foreach (var edgeInfo in flashes)
			{
				if (edgeInfo.IsFlat)
				{
					flashTotal += edgeInfo.Edge.GetLength();
				}
				else
				{
					stepFlashTotal += edgeInfo.Edge.GetLength();
				}
			}

			foreach (var parapetEdge in parapets)
			{
				var length = parapetEdge.Edge.GetLength();
				perimeterTotal += length;
				parapetTotal += length;
			}

			foreach (var corniceEdge in cornices)
			{
				corniceTotal += corniceEdge.Edge.GetLength();
			}
			if (metric)
			{
				ridgeTotal = ridgeTotal / 5000.0;
				hipTotal = hipTotal / 5000.0;
				valleyTotal = valleyTotal / 5000.0;
				perimeterTotal = perimeterTotal / 5000.0;
				rakeTotal = rakeTotal / 5000.0;
				eaveTotal = eaveTotal / 5000.0;
				flashTotal = flashTotal / 5000.0;
				stepFlashTotal = stepFlashTotal / 5000.0;
				parapetTotal = parapetTotal / 5000.0;
				corniceTotal = corniceTotal / 5000.0;

			}
			else
			{
				ridgeTotal = ridgeTotal / 1524.0;
				hipTotal = hipTotal / 1524.0;
				valleyTotal = valleyTotal / 1524.0;
				perimeterTotal = perimeterTotal / 1524.0;
				rakeTotal = rakeTotal / 1524.0;
				eaveTotal = eaveTotal / 1524.0;
				flashTotal = flashTotal / 1524.0;
				stepFlashTotal = stepFlashTotal / 1524.0;
				parapetTotal = parapetTotal / 1524.0;
				corniceTotal = corniceTotal / 1524.0;

			}

			ridge = ridgeTotal;
			hip = hipTotal;
			valley = valleyTotal;
			perimeter = perimeterTotal;
			rake = rakeTotal;
			eave = eaveTotal;
			flash = flashTotal;
			stepFlash = stepFlashTotal;
			parapet = parapetTotal;
			cornice = corniceTotal;
		}

		/// <summary>
		/// Takes the area from the first available source. First is PrecalcArea, used as is in
		/// imperial and multiplied by 0.09290304 in metric. Next is the face's "M2" or "SF"
		/// variable. Last is the polygon area divided by 2.5e+07 or 2.322576e+06, which are 5000
		/// squared and 1524 squared. The slope is in degrees for metric and in inches otherwise.
		/// </summary>
		private static void GetFaceStuffAnnotation(RoofWireFace face, bool metric,
			out SktFaceID faceID, out string faceName, out double area, out double squares, out double slope, out BoundingCube bc, 
			bool nested)
		{
			faceID = face.FaceID;
			faceName = faceID.ToFaceName();
			var poly = face.GetPoly();

            if (face.PrecalcArea.HasValue)
            {
                area = metric ? face.PrecalcArea.Value * 0.09290304 : face.PrecalcArea.Value;
            }
            else if (!face.GetVariable(metric ? "M2" : "SF", out area, null, false))
            {
                area = poly.Area() / (metric ? 2.5e+07 : 2.322576e+06);
            }

			bc = poly.GetBoundingCube();
			squares = metric ? 0 : (area / 100.0);
			slope = metric ? face.FacePlaneEq.GetSlopeDegrees() : face.FacePlaneEq.GetSlopeInches();
		}

		/// <summary>
		/// Finds the largest plan extent (the larger of |dx| and |dy|) over all roof groups that
		/// have bounds, and writes it to every group so they share one scale. Groups of 12000 by
		/// 8000 and 5000 by 15000 both get 15000. If no group has bounds, every group gets 0.
		/// </summary>
		private static void PopulateMaxWidthAndHeight(LevelRoofAnnotationInfo roofInfo)
		{
			double biggestDimension = 0.0;
			foreach (var group in roofInfo.RoofGroups.Values)
			{
				double[] bounds = group.Bounds;
				if (bounds != null)
				{
					PointD min = new PointD(bounds[0], bounds[1], bounds[2]);
					PointD max = new PointD(bounds[3], bounds[4], bounds[5]);
					PointD size = max - min;
					double biggest = Math.Max(Math.Abs(size.X), Math.Abs(size.Y));
					biggestDimension = Math.Max(biggestDimension, biggest);
				}
			}
			foreach (var group in roofInfo.RoofGroups.Values)
			{
				group.BiggestDimension = biggestDimension;
			}
		}
		private static IEnumerable<RoofWirePoint> GetRoofWirePoints(IEnumerable<RoofWireFrame2> wireRoofs)
		{
			foreach (var w2 in wireRoofs)
			{
				foreach (var pt in w2.ChildrenOfType<RoofWirePoint>() )
				{
					yield return pt;
				}
			}
		}

		/// <summary>
		/// Cornice returns are the sum of CorniceEnds over the points; points with 1, 0 and 2 ends
		/// give 3.
		/// </summary>
		private static int GetCorniceReturnsCount(IEnumerable<RoofWirePoint> points)
		{
			int count = 0;
			foreach (var pt in points)
			{
				count += pt.CorniceEnds;
			}
			return count;
		}

		private static int GetCorniceReturnsCount(IEnumerable<RoofWireFrame2> wireFrames)
		{
			return GetCorniceReturnsCount(GetRoofWirePoints(wireFrames));
		}

		/// <summary>
		/// Keys the area by the slope rounded to a whole number through an "F0" string and back, so
		/// 4.6 and 5.4 both add to key 5. Both the formatting and the parsing use the current
		/// culture.
		/// </summary>
		private static void AddSlopeArea(Dictionary<double, double> slopeAreas, double slope, double area)
		{
			var rounded5 = double.Parse(slope.ToString("F0"));
			double valueAreas;
			if (slopeAreas.TryGetValue(rounded5, out valueAreas))
			{
				slopeAreas[rounded5] = valueAreas + area;
			}
			else
			{
				slopeAreas[rounded5] = area;
			}
		}

		/// <summary>
		/// Returns the slope key that holds the most area; with {5: 300, 6: 200} it returns 5. On
		/// equal areas, the first key met in dictionary order wins. An empty dictionary gives -1.
		/// </summary>
		private static double GetPredominateSlope(Dictionary<double, double> slopeAreas)
		{
			double high = -1.0;
			double highArea = -1.0;
			
			foreach (var kv in slopeAreas)
			{
				if (kv.Value > highArea)
				{
					high = kv.Key;
					highArea = kv.Value;
				}
			}
			return high;
		}

		/// <summary>
		/// Writes the level's face values as VAR elements from the non-nested info. It returns
		/// without writing anything when roof annotation is requested, there are no faces and wire
		/// areas are not requested. For a face named A, imperial output writes ASF, ASQ and ASlope,
		/// while metric output writes AM2 and ASlope.
		/// </summary>
		public override void CreatbrimeRelXMLData(XmlDocument doc, XmlElement parent, bool roofAnnot, bool wireAreas)
		{
			LevelRoofAnnotationInfo wireRoofInfo = GetRoofAnnotationInfo();
			if (roofAnnot && ((IAnnotationGroup)wireRoofInfo).Faces.Count == 0 && ! wireAreas)
				return;

			XmlElement varParent;
			var groupEle = Base.CreatbrimeRelXMLDataGroupEle(doc, parent, Name, TypeID.Level, true, out varParent);

			if (roofAnnot)
			{
				bool isMetric = GetIsMetric();
				foreach (var faceInfo in ((IAnnotationGroup)wireRoofInfo).Faces.Values)
				{
					var ele = doc.CreateElement("VAR");
					varParent.AppendChild(ele);
					string areaMethod = faceInfo.Face + (isMetric ? "M2" : "SF");
					ele.WriteAttribute("name", areaMethod);
					ele.WriteAttribute("value", faceInfo.Area);
					if (!isMetric)
					{
						var ele2 = doc.CreateElement("VAR");
						varParent.AppendChild(ele2);
						areaMethod = faceInfo.Face + "SQ";
						ele2.WriteAttribute("name", areaMethod);
						// Squares use the "N2" format: two decimals with group separators, so
						// 1234.5 becomes 1,234.50 in an English culture.
						ele2.WriteAttribute("value", faceInfo.Squares.ToString("N2"));
					}
					var ele3 = doc.CreateElement("VAR");
					varParent.AppendChild(ele3);
					string methodName = faceInfo.Face + "Slope";
					ele3.WriteAttribute("name", methodName);
					ele3.WriteAttribute("value", faceInfo.Slope);

				}
			}
			if (wireAreas)
			{
				// The base class writes its data under the level's group element, not under the
				// original parent.
				base.CreatbrimeRelXMLData( doc, groupEle, roofAnnot, wireAreas);
			}
		}

		/// <summary>
		/// When IsMsrMode is off, compares each non-sector wall of the temporary level against
		/// those destination walls whose IDs match a temporary wall. It returns true at the first
		/// pair that CheckWallTooCloseToOtherWall flags. Null levels give false.
		/// </summary>
		public bool WallTooCloseToOtherWall(Document pTempDoc, Level pTempLevel, Level pDestLevel)
		{
			if (IsMsrMode)
			{
				return WallTooCloseToOtherWallMultiOp(pTempDoc, pTempLevel, pDestLevel);
			}
			else
			{
				if (pTempLevel == null || pDestLevel == null)
					return false;

				IEnumerable<Wall> tempWalls = pTempLevel.GetWallsExceptSector();
				SktIDs ids = new SktIDs();
				foreach (var wall in tempWalls)
				{
					ids.Add(wall.ID);
				}
				Walls destWalls = new Walls(pDestLevel.GetByIDs<Wall>(ids));

				foreach (var tempWall in tempWalls)
				{
					LineSeg tempLine = tempWall.GetCenterLine();
					PointD tempVec = tempLine.GetVector();

					foreach (var destWall in destWalls)
					{
						LineSeg destLine = destWall.GetCenterLine();
						PointD destVec = destLine.GetVector();

						if (CheckWallTooCloseToOtherWall(tempWall, tempLine, tempVec, destWall, destLine, destVec))
						{
							return true;
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Flags two distinct walls whose center lines run in opposite directions, do not lie on
		/// each other in XY, and where the wall's start point is closer to the other center line
		/// than half their summed thicknesses (thicknesses 100 and 150 give 125). The shorter
		/// line's end points are then placed on the longer line with SnapT. The walls are flagged
		/// when either value lies strictly between 0 and 1, or when the two values are exactly 0
		/// and 1 in either order.
		/// </summary>
		public static bool CheckWallTooCloseToOtherWall(Wall wall, LineSeg wallCenterline, PointD wallVec, Wall otherWall, LineSeg otherWallCenterLine, PointD otherVec)
		{
			if (wall.ID != otherWall.ID && wallVec.IsOpposite(otherVec) &&
				!otherWallCenterLine.IsSegOnSegXY(wallCenterline))
			{
				PointD lineP0 = wallCenterline.P0;
				PointD lineP1 = wallCenterline.P1;

				double dist = (wall.Thickness + otherWall.Thickness) * 0.5;
				if (otherWallCenterLine.DistanceXY(lineP0) < dist)
				{
					double t0, t1;

					if (otherWallCenterLine.GetLengthSquared() >= wallCenterline.GetLengthSquared())
					{
						t0 = otherWallCenterLine.SnapT(lineP0);
						t1 = otherWallCenterLine.SnapT(lineP1);
					}
					else
					{
						PointD lineOtherP0 = otherWallCenterLine.P0;
						PointD lineOtherP1 = otherWallCenterLine.P1;

						t0 = wallCenterline.SnapT(lineOtherP0);
						t1 = wallCenterline.SnapT(lineOtherP1);
					}

					if ((t0.GT0() && t0.LT1()) ||
						(t1.GT0() && t1.LT1()) ||
						(t0.EQ0() && t1.EQ1()) ||
						(t0.EQ1() && t1.EQ0()))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Compares every non-sector wall of both levels, accepts parallel as well as opposite
		/// directions, and uses a 0.001 tolerance for the on-segment test. When the walls share a
		/// room (other than SktID.None) on either side, the limit grows by DimDefs.MinRoomSize.
		/// Thicknesses 100 and 100 give a limit of 100, or 100 plus MinRoomSize when a room is
		/// shared. The SnapT overlap test matches CheckWallTooCloseToOtherWall.
		/// </summary>
		public bool WallTooCloseToOtherWallMultiOp(Document pTempDoc, Level pTempLevel, Level pDestLevel)
		{
			if (pTempLevel == null || pDestLevel == null)
				return false;

			IEnumerable<Wall> tempWalls = pTempLevel.GetWallsExceptSector();
			Walls destWalls = new Walls(pDestLevel.GetWallsExceptSector());

			foreach (var tempWall in tempWalls)
			{
				LineSeg tempLine = tempWall.GetCenterLine();
				PointD tempVec = tempLine.GetVector();
				PointD lineP0 = tempLine.P0;
				PointD lineP1 = tempLine.P1;

				SktID tempRoom0 = tempWall.Room0;
				SktID tempRoom1 = tempWall.Room1;

				foreach (var destWall in destWalls)
				{
					LineSeg destLine = destWall.GetCenterLine();
					PointD destVec = destLine.GetVector();

					if (tempWall.ID != destWall.ID && tempVec.IsEqualOrOpposite(destVec) &&
					!destLine.IsSegOnSegXY(tempLine, 0.001))
					{
						double dist = (tempWall.Thickness + destWall.Thickness) * 0.5;
						SktID destRoom0 = destWall.Room0;
						SktID destRoom1 = destWall.Room1;

						if (tempRoom0 != SktID.None && (tempRoom0 == destRoom0 || tempRoom0 == destRoom1) ||
							tempRoom1 != SktID.None && (tempRoom1 == destRoom0 || tempRoom1 == destRoom1))
						{
							dist = (tempWall.Thickness + destWall.Thickness) * 0.5 + DimDefs.MinRoomSize;
						}

						if (destLine.DistanceXY(lineP0) < dist)
						{
							double t0, t1;

							if (destLine.GetLengthSquared() >= tempLine.GetLengthSquared())
							{
								t0 = destLine.SnapT(lineP0);
								t1 = destLine.SnapT(lineP1);
							}
							else
							{
								PointD lineOtherP0 = destLine.P0;
								PointD lineOtherP1 = destLine.P1;

								t0 = tempLine.SnapT(lineOtherP0);
								t1 = tempLine.SnapT(lineOtherP1);
							}

							if ((t0.GT0() && t0.LT1()) ||
								(t1.GT0() && t1.LT1()) ||
								(t0.EQ0() && t1.EQ1()) ||
								(t0.EQ1() && t1.EQ0()))
							{
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		public bool HideLevelMeasurements
		{
			get { return _hideLevelMeasurements; }
			set { _hideLevelMeasurements = value; }
		}

		public bool IsExteriorLevel
		{
			get { return _isExteriorLevel; }
			set { _isExteriorLevel = value; }
		}

		/// <summary>
		/// Yields the faces held under each RoofWireFrameGroup's RWF2, whereas GetAllWireFrame2s
		/// yields frames found under the group itself.
		/// </summary>
		public IEnumerable<RoofWireFace> GetAllRoofWireFaces()
		{
			foreach (var grp in ChildrenOfType<RoofWireFrameGroup>())
			{
				foreach (var roof in grp.RWF2.ChildrenOfType<RoofWireFace>() )
				{
					yield return roof;
				}
			}
		}

		public IEnumerable<ExteriorSurface> GetAllExteriorSurfaces()
		{
			return this.ChildrenOfExactType<ExteriorSurface>();
		}

		public IEnumerable<RoofWireFrame2> GetAllWireFrame2s()
		{
			foreach (var grp in ChildrenOfType<RoofWireFrameGroup>())
			{
				foreach (var roof in grp.ChildrenOfType<RoofWireFrame2>())
				{
					yield return roof;
				}
			}
		}

		/// <summary>
		/// Yields nothing unless IsWireFaceGroupMode is set; otherwise it yields the wire faces
		/// that RoofWireFrame2.IsWireMode accepts.
		/// </summary>
		public IEnumerable<Group> GetAllWireFaceGroups()
		{
			if ( ! IsWireFaceGroupMode )
				yield break;

			foreach (var roof in GetAllRoofWireFaces())
			{
				if (RoofWireFrame2.IsWireMode(roof))
				{
					yield return roof;
				}
			}
		}

		public IEnumerable<Group> GetAllWireFaceMainGroups()
		{
			if ( ! IsWireFaceGroupMode )
				yield break;

			foreach (var grp in GetAllWireFaceGroups())
			{
				if (!grp.IsSubGroup())
				{
					yield return grp;
				}
			}
		}

		public IEnumerable<RoofWireLine> GetAllWireLines()
		{
			foreach (var grp in ChildrenOfType<RoofWireFrameGroup>())
			{
				foreach (var wl in grp.RWF2.ChildrenOfType<RoofWireLine>())
				{
					yield return wl;
				}
			}
		}

		/// <summary>
		/// Creates the exterior level only when the document has none, and returns null otherwise.
		/// The name starts from a resource string, is made unique against all existing level names
		/// with validation off, and is translated for display outside portal mode; the code is then
		/// derived from it, replacing "EXTERIOR_LEVEL". A document level elevation equal to
		/// 1.524e+07 is replaced by the unit system's default floor elevation; any other value is
		/// used as is.
		/// </summary>
		public static Level AddExteriorLevel(Document sketchDocument)
		{
			if (sketchDocument.GetExteriorLevel() == null)
			{
				var level = sketchDocument.GetStructure().AddChildObject<Level>();
				level.Code = "EXTERIOR_LEVEL";
				string text = RC.GetStr("STRUCT_BTN_TEXT_EXTERIOR");
				Namespace names = new Namespace();
				names.SetValidation(false);
				foreach (var lvl in sketchDocument.GetAllLevels())
				{
					names.Add(lvl.Name);
				}
				names.Uniquify(ref text);
				IHost host = sketchDocument.Host;
				if (!SysCore.IsPortalMode)
				{
					text = host.TranslateGroupNameToDisplay(text);
				}
				string validCode = Dimensioned.GetValidCodeFromName(host, text);
				level.Code = validCode;
				level.Name = text;
				if (sketchDocument.DocPrefs.LevelElevation.EQ(1.524e+07))
				{
					DimDefs currentForApp = DimDefs.GetDimDef(sketchDocument.GetIsMetric());
					level.FloorElev = currentForApp.DefaultFloorElevation;
				}
				else
				{
					level.FloorElev = sketchDocument.DocPrefs.LevelElevation;
				}

				level.IsExteriorLevel = true;
				CustomReportGroup.EnsureDefaultGroupsExist(level);
				return level;

			}
			return null;
		}


		/// <summary>
		/// The report is built once from the current exterior surfaces and reused until
		/// ClearExteriorSurfaceReport drops it. Later surface changes appear only after that call.
		/// </summary>
		public GraphExteriorSurface GetExteriorSurfaceReport()
		{
			if (_gesCashe == null)
			{
				List<ExteriorSurface> cextSurfk = new List<ExteriorSurface>(GetExteriorSurfaces());
				_gesCashe = new GraphExteriorSurface(this, cextSurfk, Host, true);
			}
			return _gesCashe;
		}

		public void ClearExteriorSurfaceReport()
		{
			_gesCashe = null;
		}

		public bool GetExtWallInfo(int pageIndex, int blockIndex, int rowIndex, int colIndex, out string strValue, out bool isTotal)
		{
			GraphExteriorSurface ges = GetExteriorSurfaceReport();
			return ges.GetExtWallInfo(pageIndex, blockIndex, rowIndex, colIndex, out strValue, out isTotal);
		}

		/// <summary>
		/// Copies openings from the roof walls of this level's standard roofs onto those walls of
		/// toLevel whose center lines lie on the opening's within 762. An opening qualifies when
		/// its base plus toLevel's floor elevation falls within [startElevation, stopElevation].
		/// The method returns true only if some clone was moved under a wall, and returns false at
		/// once when there are no openings or toLevel has no walls.
		/// </summary>
		public bool CopyWallOpeningsToLevel(Level toLevel, double startElevation, double stopElevation)
		{
			RoofWalls roofWalls = new RoofWalls();
			WallOpenings openings = new WallOpenings();

			foreach (var roof in ChildrenOfType<StdRoof2>() )
			{
				roofWalls.AddRange(roof.ChildrenOfType<RoofWall>());
			}

			foreach (var roofWall in roofWalls)
			{
				openings.AddRange(roofWall.GetWallOpenings());
			}

			if (openings.Count == 0)
				return false;

			var walls = toLevel.ChildrenOfExactType<Wall>();
			if (!walls.Any())
				return false;

			bool modified = false;

			foreach (var opening in openings)
			{
				LineSeg openingCenterLine = opening.GetCenterLine();

				if (opening.Parent is WallBase)
				{
					// Each matching wall gets its own pass, so an opening trimmed by an earlier
					// wall in this loop is copied again in its trimmed state.
					foreach (Wall l2Wall in walls)
					{
						LineSeg wallCL = l2Wall.GetCenterLine();

						if (openingCenterLine.IsSegOnSegXY(wallCL, 762.0))
						{
							if ((opening.BaseHeight + toLevel.FloorElev).GE(startElevation) &&
								(opening.BaseHeight + toLevel.FloorElev).LE(stopElevation))
							{
								var bc = opening.GetBoundingCube();
								// The height inside the wall works out to stopElevation - bc.Lo.Z,
								// and only openings with at least 762 of it are copied. With
								// Height 2000, bc.Lo.Z 3000 and stop 4500, the overshoot is 4500 -
								// 5000 = -500.
								double openingHeightAboveSlopeBoundingCube = stopElevation - (bc.Lo.Z + opening.Height);
								double openingHeightInWall = opening.Height + openingHeightAboveSlopeBoundingCube;

								if (!openingHeightInWall.LT(762.0))
								{
									var clone = opening.CloneWithNewIDs<WallOpening>();
									double newOpeningHeight = opening.Height;

									// A negative overshoot trims the clone at stopElevation; in
									// that example the clone gets 1500. A RoofWall opening also
									// gets a base of bc.Lo.Z - startElevation.
									if (openingHeightAboveSlopeBoundingCube.LT0())
									{
										clone.Height += openingHeightAboveSlopeBoundingCube;
										if (opening.IsA(TypeID.RoofWall))
										{
											double baseHeight = bc.Lo.Z - startElevation;
											clone.BaseHeight = baseHeight;
										}
									}

									// The remainder is the height left in the original: 2000 -
									// 1500 = 500, or 0 when the clone took the full height.
									newOpeningHeight -= clone.Height;

									// A clone is placed only if its height is greater than 63.5.
									// The original is removed when its remainder is below 63.5;
									// otherwise it is set to base 0 with the remaining height, so
									// in the example it keeps 500.
									if (clone.Height.GT(63.5))
									{
										clone.MoveUnder(l2Wall);
										modified = true;
									}

									if (newOpeningHeight.LT(63.5))
									{
										opening.DisconnectFromParent();
									}
									else
									{
										opening.SetBaseHeight(0.0, false);
										opening.Height = newOpeningHeight;
									}
								}
							}
						}
					}
				}
			}

			return modified;
		}

		/// <summary>
		/// Draws a textured rectangle over the cube's XY extent, grown by buffer on each side, at
		/// the given elevation; an empty cube draws nothing. With the grid on, the rectangle moves
		/// 127 away from the camera's side: down when the eye is above the elevation, up otherwise.
		/// Anything drawn at the unshifted elevation is then nearer the camera than the terrain.
		/// </summary>
		public static void DrawTerrain(RenderEngine engine, DisplayParams dp, in BoundingCube bc, Texture texture, double buffer, double elevation, bool isGridOn)
		{
			BoundingCube modifiedBc = bc;
			if (modifiedBc.IsEmpty())
				return;

			modifiedBc = bc;
			var bcBuffered = modifiedBc.Expand(buffer, buffer, 0);
			if (isGridOn)
			{
				dp.view.GetCamera(out var eyePos, out _, out _);
				double aheadFudge = eyePos.Z > elevation ? -127.0 : 127.0;
				elevation += aheadFudge;
			}
			var bcPoly = bcBuffered.GetPolygonXY(elevation);

			TessInfo tess = new TessInfo();
			tess.Tesselate(bcPoly);

			GeomD tex = new GeomD();
			// Texture coordinates start at the polygon's first point and follow its first side, so
			// the texture aligns to that edge.
			texture.CalculateCoords(tess, bcPoly.P0, bcPoly.GetSideNonNormalizedVector(0), tex);
			engine.SetFillColor(-1);
			engine.TexturedPolygon(tess, tex.GetPoints(), 0x75);
		}

		/// <summary>
		/// Draws a grid over the cube grown by five cells on each side in X and Y (gridsize 1000
		/// adds 5000). It starts from the grown Lo with Z set to elevation and steps gridsize along
		/// X and Y. An empty cube draws nothing. Line width and style are set on dp.engine, while
		/// the grid itself is drawn through engine.
		/// </summary>
		public static void DrawGrid3D(RenderEngine engine, DisplayParams dp, in BoundingCube bc, double gridsize, double elevation)
		{
			var bc2 = bc;
			if (bc2.IsEmpty())
				return;

			var bcLarge = bc.Expand(gridsize * 5.0, gridsize * 5.0, 0.0);
			PointD hVec = new PointD(gridsize, 0.0, 0.0);
			PointD vVec = new PointD(0.0, gridsize, 0.0);
			dp.engine.SetLineWidth(1);
			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			engine.Grid3D(bcLarge.Lo.SetZ(elevation), hVec, vVec, bcLarge.DeltaX, bcLarge.DeltaY, Color.GetColorFromArgb(0xff, 196, 196, 196), Color.GetColorFromArgb(0xff, 196, 196, 196));
		}

		/// <summary>
		/// Returns true as soon as any exterior surface reports an elevation custom group, and
		/// false when there are no surfaces.
		/// </summary>
		public bool HasElevationCustomGroup()
		{
			foreach (var es in GetExteriorSurfaces())
			{
				if (es.HasElevationCustomGroup())
					return true;
			}
			return false;
		}
	}
}
