/*
 * Picks camera images for texturing and for inspecting an exterior wall, and provides the helper
 * types and static geometry routines that wall editing uses. For texturing,
 * GetCustomImageNameForTexturing scores every map image against the wall's final polygons.
 * PopulateCustomTexturesForWalls then tries the images in ranked order and stores the first one
 * whose texture coordinates all fall inside the image. For inspection,
 * PopulateImageInspectionNames builds an ImageInspectionStats per image in
 * GetAndPopulateCustomImageNames, and GetCustomImageNames_V3 ranks and filters them; the names are
 * recorded in ImagesViewed as unviewed. The rest holds data classes for break-line operations and
 * edit snapshots, plus static helpers for collinearity, parallel tests, snapping to multiples, ID
 * de-duplication and orienting surfaces from graph cycles.
 */
using Newtonsoft.Json;
using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using System;
using System.Collections.Generic;
using System.Linq;
using LineSeg = Sketch.Sys.LineSeg;
using PointD = Sketch.Sys.PointD;

// ReSharper disable StringLiteralTypo

namespace Sketch.Busi
{
    public partial class ExteriorSurface : Dimensioned, Sys.IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable
    {
        public static readonly int GROUPING_MODE_DEFAULT_COLOR = Sys.SysCore.STDCOLOR_GAINSBORO;

        #region Inspection Stuff
        
        private static readonly VariableDefs _varDefs = new VariableDefs();
        private static readonly TypeIDs TypeIDs = InitTypeIDs();

        /// <summary>
        /// library function for finding the next image for a head texture
        /// given the values of a bunch of scalars along with the image
        /// </summary>
        public List<string> GetCustomImageNameForTexturing()
        {
            // Ranks the images in the level's map for texturing this wall and returns only their
            // keys, in the order RoofWireFace.CompareTuples sorts the scores. An image is skipped
            // if its camera status is not good or the surface lacks it. It is also skipped if the
            // camera sees the face from behind, if the XY part of its view vector is under 0.70,
            // or if no final polygon lies fully in front of the camera. Returns an empty list when
            // the level has no map.
            List<string> result = new List<string>();
            GeoSketchMap map = this.GetLevel().GeoSketchMapData;
            if (map == null)
                return result;
            // The normal comes from the manually edited polygon, while the vertices tested below
            // come from _finalPolygons.
            Sys.PointD faceNormal = ManualEditPoly.EditedPoly.GetSurfaceNormal();
            var faceOptions = this._finalPolygons;
            List<Tuple<double, string>> candidates = new List<Tuple<double, string>>();
            foreach (var kvp in map.EnumerateAllTransforms())
            {
                var trans = kvp.Value;
                if (!trans.IsCameraStatusGood())
                    continue;
                if (!this.HasImage(kvp.Key))
                    continue;
                Sys.LineSeg viewRay = trans.GetCameraForwardRay();
                Sys.PointD cameraViewVector = viewRay.GetVector();

                // Zero or a negative dot product between the camera forward vector and the face
                // normal is treated as a backface and skipped.
                double angleDot = cameraViewVector.DotProduct(faceNormal);
                if (angleDot <= 0.0) // no backfaces!
                    continue;
                double xyAreaBound = cameraViewVector.MagnitudeXY;
                double minScaler = 0.70; // in normalized z
                if (xyAreaBound < minScaler) // only faces that are foward pointing in XY will be rendered.
                    continue;
                Sys.Polygons candidatePolys = new Sys.Polygons();
                for (int j = 0; j < faceOptions.Count; j++)
                {
                    bool goodCandidate = true;
                    Sys.Polygon candidate = new Sys.Polygon();
                    Sys.Polygon polIn = faceOptions[j];
                    // A polygon counts only if every vertex lies strictly in front of the camera
                    // origin along the view vector; one vertex at or behind it discards the whole
                    // polygon, and the kept vertices are converted to normalized pixel
                    // coordinates.
                    for (int i = 0; i < polIn.Count; i++)
                    {
                        Sys.PointD local = polIn[i];
                        Sys.PointD test = local - viewRay.P0;
                        var xdot = cameraViewVector.DotProduct(test);
                        if (xdot <= 0.0)
                        {
                            goodCandidate = false;
                            break;
                        }
                        Sys.PointD pixNorm = trans.TransformSketchToPixelNorm(local); // tex coords
                        candidate.AddPoint(pixNorm);
                    }
                    if (goodCandidate)
                        candidatePolys.Add(candidate);
                }

                if (candidatePolys.Count < 1)
                    continue;
                // now we check the polys and derive a max distance from tex coords 0.5, 0.5;
                double maxDist = 0.0;
                // maxDist is the largest per-axis distance of any texture coordinate from the
                // image center (0.5, 0.5), so it exceeds 0.5 exactly when some vertex falls
                // outside the 0 to 1 square.
                for (int j = 0; j < candidatePolys.Count; j++)
                {
                    Sys.Polygon polIn = candidatePolys[j];
                    for (int i = 0; i < polIn.Count; i++)
                    {
                        Sys.PointD tex_coord = polIn[i];
                        double dx = Math.Abs(tex_coord.X - 0.5);
                        double dy = Math.Abs(tex_coord.Y - 0.5);
                        double maxDx = Math.Max(dx, dy); // sure this should be length, but max dim seems better
                        maxDist = Math.Max(maxDist, maxDx);
                    }
                }
                // A clipped image scores the negative of maxDist; otherwise the score is
                // xyAreaBound * angleDot² * maxDist. Example: xyAreaBound 0.9, angleDot 0.8,
                // maxDist 0.4 gives 0.9 × 0.64 × 0.4 = 0.2304, while maxDist 0.6 gives −0.6.
                // In-bounds scores are therefore zero or more, and clipped scores are below −0.5.
                double cval = 0.0;
                if (maxDist > 0.5)
                    cval = -maxDist;
                else
                {
                    double newVal = xyAreaBound * angleDot * angleDot * maxDist;
                    cval = newVal;
                }
                candidates.Add(new Tuple<double, string>(cval, kvp.Key));

            }
            candidates.Sort(RoofWireFace.CompareTuples);
            foreach (var t in candidates)
            {
                result.Add(t.Item2); // item2 is key. item1 is max dist
            }
            return result;
        }
        
        public void PopulateCustomTexturesForWalls(GeoSketchMap map)
        {
            // Tries the ranked images in order and keeps the first one PopulateCustomTexture
            // accepts; if none is accepted, the surface's texture state is left as it was.
            List<string> candidates = this.GetCustomImageNameForTexturing();
            for (int i = 0; i < candidates.Count; i++)
            {
                // try candidates in order until one works.
                string pick = candidates[i];
                if (PopulateCustomTexture(pick, map))
                    break;
            }
            return;
        }
        /// <summary>
        /// returns true if transform represented image name can be used to provide texturing for a wall.
        /// the texture coordinates of every vertex have to lie within the image.
        /// </summary>
        private bool PopulateCustomTexture(string imageName, GeoSketchMap map)
        {
            // Fails when the map has no transform for the name, when GetCustomTextures yields
            // null, or when any texture coordinate lies outside the inclusive range 0 to 1 on
            // either axis. CustomTexStuff, SurfaceColor and the render list are changed only after
            // every coordinate passes.
            if (!map.TryGetTransform(imageName, out var transform))
                return false;
            var polys = this._finalPolygons;
            var result = GetCustomTextures(polys, transform);
            if (result == null)
                return false;
            for (int i = 0; i < result.TexCoords.Count; i++)
            {
                Sys.PointD tex_coord = result.TexCoords[i];
                if (tex_coord.X < 0.0 || tex_coord.X > 1.0 || tex_coord.Y < 0.0 || tex_coord.Y > 1.0)
                    return false; // unacceptable sampling
            }
            this.CustomTexStuff = result;
            this.SurfaceColor = Sys.SysCore.STDCOLOR_WHITE; // needed for poly based, fails without
            this.ClearRenderList();
            return true;
        }
        private Sys.RenderBase3d.CustomTexStuff GetCustomTextures(Sys.Polygons polys, Sys.GeoSketchTransform transform)
        {
            // Flattens the vertices of all polygons, in order, into Verts and a parallel TexCoords
            // list, so index k in one matches index k in the other. Returns null for null input or
            // when there are fewer than three vertices in total.
            if (polys == null || transform == null)
                return null;
            Sys.RenderBase3d.CustomTexStuff result = new Sys.RenderBase3d.CustomTexStuff();
            result.ImageID = transform.ImageName;
            result.transform = transform;
            List<Sys.PointD> verts = new List<Sys.PointD>();
            List<Sys.PointD> tex_coords = new List<Sys.PointD>();
            for (int j = 0; j < polys.Count; j++)
            {
                Sys.Polygon polIn = polys[j];
                for (int i = 0; i < polIn.Count; i++)
                {
                    Sys.PointD tVert = polIn[i];
                    verts.Add(tVert);
                    Sys.PointD pixNorm = transform.TransformSketchToPixelNorm(tVert); // tex coords
                    tex_coords.Add(pixNorm);
                }
            }
            result.Verts = verts;
            result.TexCoords = tex_coords;
            if (tex_coords.Count < 3)
                return null;
            return result;
        }

        public ImageInspectionElevationData PopulateWallData()
        {
            // Notes and ThresholdToolTip are always empty, CustomGroup shows RS.NONE when
            // CustomGroupId is zero, and GroupName is empty when the surface has no group.
            ImageInspectionElevationData data = new ImageInspectionElevationData();

            data.Id = ID;
            data.Viewed = Viewed;
            data.Notes = "";
            data.DisplayableFaceName = this.GetFaceName();
            data.ImagesViewed = this.ImagesViewed;
            data.CustomGroup = CustomGroupId == (SktID)0 ? RS.NONE : CustomGroupName;
            data.ThresholdToolTip = "";
            data.GroupName = this.GetGroup()?.Name ?? "";

            return data;
        }

        #region ImageInspectable

        public string GetFaceName()
        {
            return this.Name;
        }
        public void ImageIdAddOrUpdate(string imageId, bool viewed)
        {
            // Null or empty IDs are ignored; otherwise the entry is inserted or its viewed flag
            // overwritten, so repeated calls for one ID keep a single entry.
            if (String.IsNullOrEmpty(imageId))
                return;
            ImagesViewed[imageId] = viewed;
        }

        public List<string> PopulateImageInspectionNames()
        {
            // Names are computed only while ImageIDs is empty, and each ranked name is recorded as
            // not yet viewed; once ImageIDs has entries, later calls return it without
            // recomputing.
            if (ImageIDs.Count == 0)
            {
                List<String> customNames = this.GetAndPopulateCustomImageNames();
                foreach (var n in customNames)
                {
                    this.ImageIdAddOrUpdate(n, false);
                }
            }
            return ImageIDs;
        }

        /// <summary>
        /// Builds one ImageInspectionStats per usable image and passes them to
        /// GetCustomImageNames_V3 for ranking; returns an empty list when the level has no map.
        /// Images with status "BadOrientation" and images the surface lacks are always excluded.
        /// Orthographic images bypass the backface, behind-camera and zero-overlap tests, so they
        /// are kept even when those tests fail.
        /// </summary>
        private List<String> GetAndPopulateCustomImageNames()
        {
            List<String> result = new List<string>();
            GeoSketchMap map = this.GetLevel().GeoSketchMapData;
            if (map == null)
                return result;

            // The 1 by 1 rectangle is the image extent in normalized pixel coordinates; the
            // projected face is intersected with it and subtracted from it below.
            Sys.Polygon atemplate = Sys.Polygon.CreateRect(1.0, 1.0);
            Sys.Polygon myPoly = this.GetPolygon();
            Sys.PlaneEq pseqn = myPoly.CalcPlaneEquation();
            // This normal is the negated orientation vector, not the edited-polygon normal used by
            // the texturing search.
            Sys.PointD faceNormal = -this.GetOrientationVector();
            // txCoff is 1 / sqrt(area / 3): for a face of area 300, sqrt(100) = 10 gives 0.1. With
            // unit basis vectors, a camera hit 10 units from the centroid along one of them then
            // projects to 1.0.
            double txCoff = 1.0 / Math.Sqrt(myPoly.Area() / 3);
            Sys.PointD faceCentroid = myPoly.GetCenterPoint();
            pseqn.GetVectorUpSlopeBasis(out var dirStart, out var dirSlope);
            Sys.PointD vStart = dirStart * txCoff;
            Sys.PointD vSlope = dirSlope * txCoff;

            List<ImageInspectionStats> candidates = new List<ImageInspectionStats>();
            foreach (var kvp in map.EnumerateAllTransforms())
            {
                string cameraStatus = kvp.Value.CameraParamsStatus;
                if (!String.IsNullOrEmpty(cameraStatus) && string.Compare(cameraStatus, "BadOrientation") == 0)
                    continue;
                if (!this.HasImage(kvp.Key))
                    continue;
                bool wasOrtho = kvp.Value.GetProjectionMode() == Sys.ImageMetadata.Mode.Ortho;
                Sys.LineSeg viewRay = kvp.Value.GetCameraForwardRay();
                Sys.PointD cameraViewVector = viewRay.GetVector();

                double angleDot = cameraViewVector.DotProduct(faceNormal);
                if (angleDot <= 0.0 && !wasOrtho) // no backfaces!
                    continue;
                Sys.Polygon candidatePolys = new Sys.Polygon();
                bool goodCandidate = true;
                // Unlike the texturing search, this tests the face's own polygon as one outline
                // and stops at the first vertex at or behind the camera; for orthographic images
                // the partly built polygon is still used.
                for (int i = 0; i < myPoly.Count; i++)
                {
                    Sys.PointD tVert = myPoly[i]; 
                    Sys.PointD dirVert = tVert - viewRay.P0;
                    var xdot = cameraViewVector.DotProduct(dirVert);
                    if (xdot <= 0.0)
                    {
                        goodCandidate = false;
                        break;
                    }
                    Sys.PointD pixNorm = kvp.Value.TransformSketchToPixelNorm(tVert); // tex  coords
                    candidatePolys.AddPoint(pixNorm);
                }
                if (!goodCandidate && !wasOrtho)
                    continue;
                double aCandidate = candidatePolys.AreaXY();
                // aMatch is the total area of the projected face inside the unit image rectangle,
                // which is its share of the image (with a 1e-06 tolerance); zero means the face
                // lies wholly off the image.
                Sys.Polygons matchPolys = Sys.PolygonsEpsilon.IntersectAllPolysXY(candidatePolys, atemplate, 1e-06);
                double aMatch = 0.0;
                foreach (var x in matchPolys)
                    aMatch += x.AreaXY();
                if (aMatch <= 0.0 && !wasOrtho)
                    continue;

                // The forward ray is intersected with the face plane. The camera-to-hit distance
                // and the hit's offsets from the face centroid along the scaled basis are packed
                // into one PointD as (x, y, distance).
                pseqn.LineIntersect(cameraViewVector, viewRay.P0, out Sys.PointD interscet);
                double cameraDistanceUnsigned = (interscet - viewRay.P0).Magnitude;
                Sys.PointD dirCentroidIntersectDelta = interscet - faceCentroid;
                double xProj = vStart.DotProduct(dirCentroidIntersectDelta);
                double yProj = vSlope.DotProduct(dirCentroidIntersectDelta);
                // constructor wants the OBB of the camera position on the wall.

                Sys.Polygon cameraPosLocalNormalObb = Sys.GeoSketchTransform.GetImageInspectionRectangleFor3d(kvp.Value, pseqn);
                // check hole overlays
                Sys.Polygons rectangleMinusHoles = new Sys.Polygons();
                Sys.Polygons faceMinusRectHoles = new Sys.Polygons();
                // The differences in both directions, with their holes, record the image area the
                // face leaves uncovered and the face area that falls outside the image.
                Sys.Polygons rectMinusFace = Sys.PolygonsEpsilon.AminusBXY(atemplate, candidatePolys, rectangleMinusHoles, 1e-06);
                Sys.Polygons faceMinusRectangle = Sys.PolygonsEpsilon.AminusBXY(candidatePolys, atemplate, faceMinusRectHoles, 1e-06);
                ImageInspectionStats stats = new ImageInspectionStats(
                    kvp.Key,
                    cameraStatus,
                    angleDot,
                    aMatch,
                    interscet,
                    new Sys.PointD(xProj, yProj, cameraDistanceUnsigned),
                    myPoly,
                    cameraPosLocalNormalObb,
                    candidatePolys);
                stats.Intersection = matchPolys;
                stats.RectangleMinusFace = rectMinusFace;
                stats.RectangleMinusFaceHoles = rectangleMinusHoles;
                stats.FaceMinusRectangle = faceMinusRectangle;
                stats.FaceMinusRectangleHoles = faceMinusRectHoles;
                candidates.Add(stats);

            }
            return GetCustomImageNames_V3(candidates);
        }

        /// <summary>
        /// The top item under CompareByFillAndAngle is always first, whatever its overlap. The
        /// others stay only if their intersection area reaches V3IntersectionAreaCuttoff or their
        /// camera status is exactly "Direct", and are then reordered with CompareForNameList_V2.
        /// The list is copied so the caller's list is not sorted or shortened.
        /// </summary>
        private List<string> GetCustomImageNames_V3(List<ImageInspectionStats> list)
        {
            List<String> result = new List<string>();
            if (list == null || list.Count == 0)
                return result;
            List<ImageInspectionStats> copy = new List<ImageInspectionStats>(list);
            copy.Sort(ImageInspectionStats.CompareByFillAndAngle);
            var pick = copy[0]; // biggest and highest angle pick first
            copy.RemoveAt(0);
            result.Add(pick.Name);
            if (copy.Count == 0)
                return result;
            
            // Walking backward keeps the remaining indices valid while items are removed in place.
            for (int i=copy.Count-1; i>=0; i--)
            {
                var a = copy[i];
                if (a.AreaProjection_Intersection < V3IntersectionAreaCuttoff && a.CameraStatus != "Direct")
                    copy.RemoveAt(i);
            }
            
            copy.Sort(ImageInspectionStats.CompareForNameList_V2);
            foreach (var a in copy)
            {
                result.Add(a.Name);
            }
            
            return result;
        }

        public double GetInspectionDamageArea()
        {
            double area = 0.0;
            // Sums the areas of children whose exact type is DamagedAreaShape, leaving out
            // annotations, then divides by one of two constants chosen by GetIsMetric.
            foreach (DamagedAreaShape shape in this.ChildrenOfExactType<DamagedAreaShape>())
            {
                if (!shape.IsAnnotation)
                    area += shape.Poly.Area();
            }
            bool isMetric = GetIsMetric();
            area /= isMetric ? 2.5e7 : 2.322576e6;
            return area;
        }

        #endregion

        #region Stats

        /// <summary>
        /// Measured against the 1 by 1 normalized image rectangle, so 0.001 is one thousandth of
        /// the image area.
        /// </summary>
        private static double V3IntersectionAreaCuttoff = 0.001;
        private partial class ImageInspectionStats : Sys.IDumpableObject
        {

            public string Name;
            public string CameraStatus;
            private double NormalDot;
            private double NormalAngleDegrees;
            private double _areaIntersection;
            private Sys.PointD CameraIntersectionWithPlane;
            private Sys.PointD CameraIntersectionWithPlaneOBB;
            private Sys.Polygon FacePolygon;
            private Sys.Polygon ImagePolygon;
            private Sys.Polygon ProjectedFacePolygon;

            public Sys.Polygons Intersection; // debug and rendering
            /// <summary>
            /// should be empty when the camera status is optimal
            /// </summary>
            public Sys.Polygons FaceMinusRectangle;
            public Sys.Polygons RectangleMinusFace;
            public Sys.Polygons FaceMinusRectangleHoles;
            public Sys.Polygons RectangleMinusFaceHoles;

            /// <summary>
            /// The overlap area is passed in by the caller; AreaProjection_Face is the XY area of
            /// the whole projected face, or 0 when none was given.
            /// </summary>
            public double AreaProjection_Intersection => _areaIntersection;

            public double AreaProjection_Face
            {
                get
                {
                    if (ProjectedFacePolygon != null)
                        return ProjectedFacePolygon.AreaXY();
                    return 0.0;
                }
            }
            

            public ImageInspectionStats(
                string name,
                string cameraStatus,
                double normalDot, 
                double areaIntersection, 
                Sys.PointD cameraIntersection,
                Sys.PointD cameraIntersectionOBB,
                Sys.Polygon face,
                Sys.Polygon image,
                Sys.Polygon projectedFace)
            {
                this.Name = name;
                this.CameraStatus = cameraStatus;
                this.NormalDot = normalDot;
                this._areaIntersection = areaIntersection;
                this.CameraIntersectionWithPlane = cameraIntersection;
                this.CameraIntersectionWithPlaneOBB = cameraIntersectionOBB;
                
                // The dot product is capped at 1.0 because Math.Acos returns NaN above 1 and
                // rounding can push it there; e.g. a dot of 0.5 gives 60 degrees.
                this.NormalAngleDegrees = Sys.Angle.RadToDeg(Math.Acos(this.NormalDot > 1.0 ? 1.0 : this.NormalDot));
                this.FacePolygon = face;
                this.ImagePolygon = image;
                this.ProjectedFacePolygon = projectedFace;
            }

            private const double IntersectionWeight = 0.5;
            private const double FaceIntersectWeight = 0.5;

            private const double AngleTestInterval = 15.0; // sort based on angle in degrees floored to this interval value
            private const double LogDistanceBase = 2.0;
            
            private const double YTestInterval = 3.0; // in 3d distance local forward scaler

            /// <summary>
            /// maximum allow distance squared
            /// </summary>
            private const double DistanceThreshold = 114300.0;

            /// <summary>
            /// A stats item prints as its image key.
            /// </summary>
            public override string ToString()
            {
                return this.Name;
            }
        }

        #endregion
        #endregion

        #region LibraryFunctions

        private class TouchingLineSeg
        {
            public LineSeg LineSeg { get; set; }
            public int EndIndex { get; set; }
        }
        private class LineSegsTouchingPoint
        {
            public PointD Point { get; set; }
            public List<TouchingLineSeg> TouchingLineSegs { get; set; } = new List<TouchingLineSeg>();
        }
        
        public class ExSurfLine
        {
            public LineSeg Line;
            public int Pt0Id;
            public int Pt1Id;
        }
        
        public class ExSurfPoint
        {
            public PointD Point { get; private set; }
            public int Id { get; private set; }

            public ExSurfPoint(PointD point, int id)
            {
                this.Id = id;
                this.Point = point;
            }

            /// <summary>
            /// Two points are equal only when both Id and Point match; the hash adds the point hash
            /// and the Id, so equal points hash alike, as dictionaries and hash sets require.
            /// </summary>
            public override bool Equals(object obj)
            {
                ExSurfPoint other = obj as ExSurfPoint;
                if (other == null)
                    return false;
                return this.Id == other.Id && this.Point == other.Point;
            }
            public override int GetHashCode()
            {
                return this.Point.GetHashCode() + this.Id;
            }
        }

        
        #endregion

        #region ExteriorSurfaceBreakLine

        public class ExSurfBreakOpData
        {
            public enum BreakRecordType
            {
                BreakSurfaceSegment,
                BreakSurfaceVertex,
                BreakManualEditSegment,
                BreakManualEditVertex,
            }

            public BreakRecordType OpType;

            public bool IsValid;
            /// <summary>
            /// Each record type is either a vertex or a segment break, and either a surface or a
            /// manual-edit break; these two methods test those pairs.
            /// </summary>
            public bool IsVertex()
            {
                return this.OpType == BreakRecordType.BreakSurfaceVertex || this.OpType == BreakRecordType.BreakManualEditVertex;
            }
            public bool IsManualEditing()
            {
                return this.OpType == BreakRecordType.BreakManualEditSegment || this.OpType == BreakRecordType.BreakManualEditVertex;
            }
            public LineSeg CopyOfLineSegment;
            public int SegmentId;

            /// <summary>
            /// very short lines may be vertical
            /// </summary>
            public bool LineIsValidShape()
            {
                // A missing segment is never valid; a segment that is vertical within
                // EpsilonSamePoint is rejected for segment breaks but allowed for vertex breaks.
                if (this.CopyOfLineSegment == null)
                    return false;
                if (!IsVertex() && CopyOfLineSegment.IsVertical(EpsilonSamePoint))
                    return false;
                return true;
            }
        }
        
        public class PreExSurfBreakOpData
        {
            public ExSurfBreakOpData BreakOpDataReference;
            /// <summary>
            /// T0 and T1 are parameters along the referenced segment. Segment0Valid, Segment1Valid
            /// and Segment2Valid mark the stretch before T0, between the two, and after T1, which
            /// CleanUpSnapTValues may drop.
            /// </summary>
            public double T0;
            public double T1;
            // Calculated stuff, by CleanUpSnapTValues()
            public bool Segment0Valid;
            public bool Segment1Valid;
            public bool Segment2Valid;
            public int HandleIndex = 0;
            public PreExSurfBreakOpData(ExSurfBreakOpData breakOpdat, double t0, double t1)
            {
                this.BreakOpDataReference = breakOpdat;
                // Default breakOpdat invalid state will cause no crash.
                this.T0 = t0;
                this.T1 = t1;
                // Normalizing in the constructor means every instance built from values already
                // has ordered, snapped parameters and set flags.
                CleanUpSnapTValues();
            }
            public PreExSurfBreakOpData(PreExSurfBreakOpData cpy)
            {
                this.BreakOpDataReference = cpy.BreakOpDataReference;
                this.T0 = cpy.T0;
                this.T1 = cpy.T1;
                this.Segment0Valid = cpy.Segment0Valid;
                this.Segment1Valid = cpy.Segment1Valid;
                this.Segment2Valid = cpy.Segment2Valid;
            }
            public PreExSurfBreakOpData GetCopy(int handleIndex)
            {
                return new PreExSurfBreakOpData(this) { HandleIndex = handleIndex };
            }
            public bool IsVertex()
            {
                return this.BreakOpDataReference.OpType == ExSurfBreakOpData.BreakRecordType.BreakSurfaceVertex || this.BreakOpDataReference.OpType == ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex;
            }
            public bool IsSingleBreak()
            {
                // The middle stretch is invalid in the merged case where T0 and T1 collapse to one
                // point, and also when either end snaps.
                return !Segment1Valid; 
            }
            public bool IsManualEditing()
            {
                return this.BreakOpDataReference.OpType == ExSurfBreakOpData.BreakRecordType.BreakManualEditSegment || this.BreakOpDataReference.OpType == ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex;
            }
            /// <summary>
            /// Example: on a segment of length 1270, delta is 127 / 1270 = 0.1. With T0 0.30 and T1
            /// 0.35 the gap of 0.05 is below delta, so both become 0.325 and only the middle
            /// stretch is dropped. With T0 0.05 and T1 0.50, T0 snaps to 0 and the first and middle
            /// stretches are dropped.
            /// </summary>
            private void CleanUpSnapTValues()
            {
                if (BreakOpDataReference == null)
                {
                    this.Segment0Valid = false;
                    this.Segment1Valid = false;
                    this.Segment2Valid = false;
                    return;
                }
                // The gap and end tests below assume T0 is no greater than T1.
                if (T0 > T1)
                { // swap
                    double t = T0;
                    T0 = T1;
                    T1 = t;
                }
                LineSeg temp = BreakOpDataReference.CopyOfLineSegment;
                if (temp == null)
                {
                    this.Segment0Valid = false;
                    this.Segment1Valid = false;
                    this.Segment2Valid = false;
                    return;
                }
                double stuff = temp.GetLength();
                // A length that SktMathExt.EQ0 counts as zero under tolerance 127.0 cannot be
                // broken: both parameters become 0 and every stretch is invalid. This also keeps
                // the division below from using a near-zero length.
                if (SktMathExt.EQ0(stuff, 127.0))
                {
                    T0 = 0.0;
                    T1 = 0.0;
                    this.Segment0Valid = false;
                    this.Segment1Valid = false;
                    this.Segment2Valid = false;
                    return;
                }
                this.Segment0Valid = true;
                this.Segment1Valid = true;
                this.Segment2Valid = true;
                // delta expresses the fixed length 127.0 as a fraction of this segment, so breaks
                // closer than that to each other or to an end are merged or snapped.
                double delta = 127.0 / stuff;
                if (T1 - T0 < delta)
                {
                    this.Segment1Valid = false;
                    double half = 0.5 * (T0 + T1);
                    T0 = half;
                    T1 = half;
                    // After merging, a point within delta of the start snaps to 0 and drops the
                    // first stretch; otherwise one within delta of the end snaps to 1 and drops
                    // the last. The start test wins when both apply.
                    if (T0 < delta)
                    {
                        T0 = 0.0;
                        T1 = 0.0;
                        this.Segment0Valid = false;
                        return;
                    }
                    if ((1.0 - T1) < delta)
                    {
                        T0 = 1.0;
                        T1 = 1.0;
                        this.Segment2Valid = false;
                        return;
                    }
                }
                else
                {
                    // Both end tests can fire. For example, on a segment of length 300, delta is
                    // about 0.42, so T0 0.1 and T1 0.9 become 0 and 1 and all three stretches
                    // become invalid.
                    if (T0 < delta)
                    {
                        T0 = 0.0;
                        this.Segment0Valid = false;
                        this.Segment1Valid = false;
                    }
                    if ((1.0 - T1) < delta)
                    {
                        T1 = 1.0;
                        this.Segment1Valid = false;
                        this.Segment2Valid = false;
                    }
                }
            }
        }
        #endregion

        #region EditPolygonStackOp

        /// <summary>
        /// Uses polygon copies to detect if the state has been modified.
        /// </summary>
        public class PreserveManualEditState
        {
            public Sys.Polygon ExtentsCopy;
            public Sys.Polygon ManualEditPolygonCopy;
            public PreserveManualEditState(Sys.Polygon extents, Sys.Polygon editPoly)
            {
                this.ExtentsCopy = new Sys.Polygon(extents);
                this.ManualEditPolygonCopy = new Sys.Polygon(editPoly);
            }
            public bool IsValid()
            {
                // A snapshot is usable only when both stored polygons exist and are non-empty.
                if (Sys.Polygon.NullOrEmpty(this.ExtentsCopy))
                    return false;
                if (Sys.Polygon.NullOrEmpty(this.ManualEditPolygonCopy))
                    return false;
                return true;
            }
        }

        #endregion

        #region LibraryExteriorSurfaces

        /// <summary>
        /// Builds the vertical plane that contains the XY projection of the line.
        /// </summary>
        public static Sys.PlaneEq DeriveLineEqFromLineXy(LineSeg line)
        {
            // The plane passes through P0 projected to XY and is spanned by the line's XY
            // direction and the Z axis, so any line with the same XY footprint lies in it whatever
            // its height.
            PointD dirXY = line.GetVectorXY();
            PointD up = new PointD(0.0, 0.0, 1.0);
            PointD basePoint = line.P0.ProjectXY();
            return new Sys.PlaneEq(basePoint, dirXY, up);
        }
        
        #region SummaryData
        public static bool IsUniqueList<T>(IList<T> list) where T : Base
        {
            // Null counts as unique. Every pair is compared by ID, so the cost grows with the
            // square of the count, and the first repeated ID returns false.
            if (list == null)
                return true;
            int c = list.Count;
            for (int i = 0; i < c; i++)
            {
                SktID sid = list[i].ID;
                for (int j = i + 1; j < c; j++)
                {
                    if (sid == list[j].ID)
                        return false;
                }
            }
            return true;
        }
        public static IList<T> MakeUniqueList<T>(IList<T> list) where T : Base
        {
            // An item is kept only if no later item shares its ID, so the last occurrence of each
            // ID survives in its original order; e.g. IDs [A, B, A] give [B, A]. Null input gives
            // an empty list.
            List<T> result = new List<T>();
            if (list == null)
                return result;
            int c = list.Count;
            for (int i = 0; i < c; i++)
            {
                bool hasTwin = false;
                SktID sid = list[i].ID;
                for (int j = i + 1; j < c; j++)
                {
                    if (sid == list[j].ID)
                    {
                        hasTwin = true;
                        break;
                    }
                }
                if (hasTwin)
                    continue;
                result.Add(list[i]);
            }
            return result;
        }
        #endregion

        #region ColinearUtil

        public static bool CoLinearCheckByNormalizedVectors(PointD vec0, PointD vec1, double epsilonRadians)
        {
            // For unit vectors the cross product's magnitude is the sine of the angle between
            // them. Both same and opposite directions pass when it is below epsilonRadians, which
            // for small angles is close to the angle in radians.
            PointD cross = PointD.CrossProduct(vec0, vec1);
            return cross.Magnitude < epsilonRadians;
        }

        /// <summary>
        /// Works with a corner, but also handles a line that has more than 2 colinear lines in it!
        /// </summary>
        public static bool CoLinearSequentialLineCheck(PointD pt0, PointD pt1, PointD pt2, double epsilonRadians)
        {
            // Both vectors start at the middle point pt1, so three points on a straight line give
            // opposite vectors with a zero cross product; a full reversal also passes.
            PointD v0 = Sys.PointD.NormalizedVector(pt1, pt0);
            PointD v1 = Sys.PointD.NormalizedVector(pt1, pt2);
            return CoLinearCheckByNormalizedVectors(v0, v1, epsilonRadians);
        }

        /// <summary>
        /// Works with a corner
        /// </summary>
        public static bool CoLinearSequentialLineCheck(Sys.Polygon poly, int pointId, double epsilonRadians)
        {
            // Neighbours are read circularly, so the first and last vertices are checked against
            // their wrap-around neighbours.
            PointD pt0 = poly.CircGetPoint(pointId - 1);
            PointD pt1 = poly.GetPoint(pointId);
            PointD pt2 = poly.CircGetPoint(pointId + 1);
            return CoLinearSequentialLineCheck(pt0, pt1, pt2, epsilonRadians);
        }

        public static bool CoLinearSequentialLineCheck(LineSeg line0, LineSeg line1, double epsilonRadians)
        {
            PointD line0Vec = line0.GetVector(); //P1 - P0;
            PointD line1Vec = line1.GetVector(); //P0 - P1;
            return CoLinearCheckByNormalizedVectors(line0Vec, line1Vec, epsilonRadians);
        }


        /// <summary>
        /// Only returns true if the line is within epsilon of the magnitude between pointLine1Pt0-pointLine1Pt1.
        /// </summary>
        public static bool AreParallel(LineSeg line0, PointD line1Pt0, PointD line1Pt1, double line1MagSquared, double epsilonMagnitude, bool mustBeOverlapping)
        {
            // Each endpoint of the second line is projected onto line0 with SnapT and GetPointByT.
            // When the lines are parallel the projections keep that line's length, so their
            // squared distance is compared with line1MagSquared within epsilonMagnitude. The
            // optional overlap test on the two parameters runs first.
            double line1Pt0T = line0.SnapT(line1Pt0);
            PointD line1Pt0TSnapped = line0.GetPointByT(line1Pt0T);
            double line1Pt1T = line0.SnapT(line1Pt1);
            PointD line1Pt1TSnapped = line0.GetPointByT(line1Pt1T);
            if (mustBeOverlapping && LineSeg.Overlap(line1Pt0T, line1Pt1T) == false)
                return false;
            if (SktMathExt.EQ(
                    line1Pt0TSnapped.DistanceSquared(line1Pt1TSnapped), line1MagSquared, epsilonMagnitude) ==
                false)
                return false;
            return true;
        }

        public static bool AreParallelAndClose(LineSeg line0, PointD line1Pt0, PointD line1Pt1, double line1MagSquared, double epsilonMagnitude, double epsilonMinDistanceApart, bool mustBeOverlapping)        
        {
            double line1Pt0T = line0.SnapT(line1Pt0);
            PointD line1Pt0TSnapped = line0.GetPointByT(line1Pt0T);
            double line1Pt1T = line0.SnapT(line1Pt1);
            PointD line1Pt1TSnapped = line0.GetPointByT(line1Pt1T);
            if (mustBeOverlapping && LineSeg.Overlap(line1Pt0T, line1Pt1T) == false)
                return false;
            if (SktMathExt.EQ(
                    line1Pt0TSnapped.DistanceSquared(line1Pt1TSnapped), line1MagSquared, epsilonMagnitude) ==
                false)
                return false;
            // Each endpoint must also lie within epsilonMinDistanceApart of its projection; both
            // sides are squared, so no square root is needed.
            if (line1Pt0.DistanceSquared(line1Pt0TSnapped) >
                epsilonMinDistanceApart * epsilonMinDistanceApart)
                return false;
            if (line1Pt1.DistanceSquared(line1Pt1TSnapped) >
                epsilonMinDistanceApart * epsilonMinDistanceApart)
                return false;
            return true;
        }
        #endregion
        #region SnappingUtil
        
        public static void NearestMultiple(double value, double multiple, out int multipleIndex)
        {
            // Rounds the absolute value to the nearest multiple index, with halves going away from
            // zero, then restores the sign. Example: value −7.4, multiple 2: the remainder 1.4 is
            // at least 1.0, so index 4 becomes −4.
            double baseVal = value > 0.0 ? value : -value;
            double remainder = baseVal % multiple;
            int multIndexLow = (int)((baseVal - remainder) / multiple);
            if (remainder < 0.5 * multiple)
            {
                multipleIndex = multIndexLow;
            }
            else
                multipleIndex = multIndexLow + 1;
            if (value < 0.0)
                multipleIndex = -multipleIndex;
        }
        public static void NearestMultiple(double value, double multiple, out int multipleIndexLow, out int multipleIndexHigh)
        {
            // Gives the indices of the multiples just below and just above the absolute value,
            // then negates both for negative input; for −7.4 and 2 that is low −3 and high −4, so
            // "low" is the one nearer zero. An exact multiple such as 6 gives low 3 and high 4.
            double baseVal = value > 0.0 ? value : -value;
            double remainder = baseVal % multiple;
            int multIndexLow = (int)((baseVal - remainder) / multiple);
            multipleIndexLow = multIndexLow;
            multipleIndexHigh = multIndexLow + 1;
            if (value < 0.0)
            {
                multipleIndexLow = -multipleIndexLow;
                multipleIndexHigh = -multipleIndexHigh;
            }
        }

        /// <summary>
        /// Checks values that are to close to the multiple specified has specified by epsilon.
        /// </summary>
        public static void SnapToNearestMultiple(double value, double multiple, double epsilon,
            out int multipleIndex, out bool snappedToValue)
        {
            // Sets snappedToValue only when the nearer multiple is within epsilon; otherwise it
            // falls back to plain nearest rounding with the flag false. Example, multiple 2 and
            // epsilon 0.1: 5.95 is 0.05 from 6, so index 3 is snapped. 5.0 is 1.0 from each side,
            // so it is not snapped and rounds to 3.
            snappedToValue = false;
            multipleIndex = 0;
            double baseVal = value > 0.0 ? value : -value;
            double remainder = baseVal % multiple;
            int multIndexLow = (int)((baseVal - remainder) / multiple);
            double mIL = multIndexLow * multiple;
            double mIH = (multIndexLow + 1) * multiple;
            double distToLow = baseVal - mIL;
            double distToHigh = mIH - baseVal;
            if (distToLow < distToHigh)
            {
                if (distToLow < epsilon)
                {
                    multipleIndex = multIndexLow;
                    snappedToValue = true;
                }
            }
            else if (distToHigh < epsilon)
            {
                multipleIndex = multIndexLow + 1;
                snappedToValue = true;
            }
            if (snappedToValue == false)
            {
                if (remainder < 0.5 * multiple)
                {
                    multipleIndex = multIndexLow;
                }
                else
                    multipleIndex = multIndexLow + 1;
            }
            if (value < 0.0)
                multipleIndex = -multipleIndex;
        }

        #endregion

        #region ACCEPTED_ORIENTATIONCYCLES_CODE_BREAK


        public static int SetOrientationBasedOnCycles(Level level)
        {
            // Orients each surface that has no OrientationOfOutside yet from the cycles of the
            // surface graph. Returns how many were set, or -1 when the graph produced no cycle
            // data.
            List<ExteriorSurface> surfaces = level.GetAllExteriorSurfaces().ToList();
            GraphExteriorSurface graph;
            graph = new GraphExteriorSurface(level, surfaces);
            graph.WorkUpToCycles();
            if (graph.CyclesData == null)
                return -1; // failed to work up to cycles

            int unsetCountInner = 0;
            int unableToSetCount = 0;
            for (int j = 0; j < surfaces.Count; j++)
            {
                ExteriorSurface temp = surfaces[j];
                if (temp.OrientationOfOutside.HasValue)
                    continue;
                // Nodes are looked up by the surface's position in the list given to the graph; a
                // node holding a different surface is counted as unable and skipped.
                GraphExteriorSurface.Node node = graph.Nodes[j];
                if (temp != node.Surface)
                {
                    unableToSetCount += 1;
                    continue;
                }
                // average the cycle normals, then do the first poly points normal comparison.
                PointD accum = PointD.Origin;
                foreach (var kvp in node.CycleNormals)
                {
                    accum += kvp.Value;
                }
                // A sum shorter than 0.5, such as two opposite unit normals cancelling, gives no
                // usable direction, and the surface is skipped.
                if (accum.Magnitude < 0.5)
                {
                    unableToSetCount += 1;
                    continue;
                }

                PointD macroNormal = accum.Normalize();
                // Delegate FlipOrientationOfOutside to equalize logic of flipping both.
                temp.FlipOrientationOfOutside();
                // After the first flip, a second flip runs only when the orientation vector points
                // away from the averaged normal, so the result faces the same side as macroNormal
                // or is perpendicular to it.
                if (macroNormal.DotProduct(temp.GetOrientationVector()) < 0.0)
                    temp.FlipOrientationOfOutside();

                foreach (MaterialShape mat in temp.GetMaterialShapesOnMe())
                {
                    // Each material shape on the surface has its interior polygon reset from its
                    // own polygon once the surface's orientation is settled.
                    mat.SetInteriorPolygon(mat.GetPolygon());
                }

                unsetCountInner++;
            }
            return unsetCountInner;
        }
        #endregion


        #endregion
    }
}
