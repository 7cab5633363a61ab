/*
 * Traces the outline of a roof segment image into a perimeter built from horizontal and vertical
 * lines, stores it on the aerial sketch interface, and separately tidies an existing world-space
 * perimeter. CalculatePerimeterWithSegmenter reads the segment image, optionally rotating it,
 * binarizes it and finds its boundaries. It turns each boundary into a stepped polygon, keeps the
 * one with the largest area as a pixel outline in _outline, replaces each approximate side with an
 * axis-aligned line, and intersects neighbouring lines into corners that overwrite _outline. The
 * grab-cut rectangle is used when no boundary or no outline results. CleanupPerimeter splits
 * crossing segments, snaps groups of nearby parallel edges to one coordinate, and merges
 * consecutive edges that join or fold back. GetPerimeterAsLineSegs maps image-space segments into
 * world coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Sketch.Sys.Extras;
using Sketch.Utils;
using Point = Sketch.Sys.IntPoint;

namespace Sketch.Busi
{
	/// <summary>
	/// Each instance is bound to one annotation rectangle and its interface. The image size is read
	/// once in the constructor, so later changes to the interface's source size are not seen by
	/// this object.
	/// </summary>
	public class ASV2PerimeterFinder
	{
		#region Fields

		private readonly AnnoRectNew _annoRect;
		private readonly AerialSketchInterface _interface;

	    /// <summary>
	    /// Shared state of the perimeter pass. It is null until SelectSinglePerimeter assigns the
	    /// chosen pixel outline. ApproximatePerimeter reads that pixel outline by index, and
	    /// SetOutline then overwrites it with the approximated sides. IsPerimeterNull and
	    /// GetPerimeter report on whatever it holds at the time of the call.
	    /// </summary>
	    private List<PerimeterFinderLineSeg> _outline;

		/// <summary>
		/// Source image size captured at construction and passed to the rotation and binarize
		/// calls.
		/// </summary>
		private int _imageWidth;
		private int _imageHeight;
	    private double _percentageThreshold;

	    /// <summary>
	    /// Length by which the short axis-aligned lines are extended, so that neighbouring
	    /// approximate sides are long enough to cross each other.
	    /// </summary>
	    private const int DefaultApproximationExtendDist = 500;
        /// <summary>
        /// Both distances are in pixels and are multiplied by the underlay's per-pixel scale in
        /// CleanupPerimeter. With a scale of 0.5, edges within 1.5 units are grouped, and edges
        /// closer than 0.5 units count as the same line.
        /// </summary>
        private const int PixelMergeDistance = 3;
        private const int PixelSelectDistance = 1;
        #endregion //Fields

        #region Constructors

		/// <summary>
		/// The cast requires ASV2Int to be an AerialSketchInterface; any other type makes the
		/// constructor throw an InvalidCastException. The threshold and density values are fixed
		/// defaults, and only PercentageThreshold can be changed afterwards.
		/// </summary>
		public ASV2PerimeterFinder(AnnoRectNew annoRect)
		{
			_annoRect = annoRect;
			_interface = (AerialSketchInterface)_annoRect.ASV2Int;
			_imageWidth = _interface.SourceWidth;
			_imageHeight = _interface.SourceHeight;
            SampleDensity = .1;
		    PercentageThreshold = .7;
		    SmallPercentageThreshold = .3;
            AreaThreshold = 400;
            SmallAreaThreshold = 100;
		}

		#endregion //Constructors

		#region Methods


	    /// <summary>
	    /// Runs the whole image-to-perimeter pass and writes the result to _interface.Perimeter
	    /// instead of returning it. maxKink is handed to the corner search that decides where the
	    /// traced outline is cut into sides. rotate and rotateImage control whether the segment
	    /// image, and also the annotation rectangle, are rotated first.
	    /// </summary>
	    public void CalculatePerimeterWithSegmenter(int numberOfDilations, bool rotate, bool rotateImage, double maxKink)
		{
            Polygons finalPerimeters = GetAllPossiblePerimeters(_imageWidth, _imageHeight, rotate, rotateImage);
	        double scale = _annoRect.ResizedImageScale;
			// With no boundary found, the method returns before SelectSinglePerimeter runs, so
			// _outline keeps its previous value, which is null on a fresh instance.
			if(finalPerimeters.Count == 0)
			{
                _interface.Perimeter = GetDefaultPerimeter(scale);
				return;
			}

	        // Must run before ApproximatePerimeter, because that method reads _outline by the
	        // corner indices it computes.
	        SelectSinglePerimeter(finalPerimeters);
			List<LineSeg> approximatePerimeter = ApproximatePerimeter(maxKink);
            SetOutline(approximatePerimeter);

		    // An approximation that produced no sides falls back to the grab-cut rectangle, scaled
		    // by the resized-image scale.
		    _interface.Perimeter = _outline.Count > 0 ? GetPerimeter() : GetDefaultPerimeter(scale);
		}

	    /// <summary>
	    /// Returns one polygon for each boundary found in the binarized segment image. An empty
	    /// result means no region was found.
	    /// </summary>
	    private Polygons GetAllPossiblePerimeters(int imageWidth, int imageHeight, bool rotate, bool rotateImage)
	    {
            int[][] segmentImage = _interface.GetRoofSegmentImage();

            // When rotate is set, the image is fetched again from the interface and rotated by the
            // interface's new-flow angle. This rotated copy is the one that gets binarized and
            // traced.
            if (rotate)
            {
                segmentImage = RgbPlanes.RotateImage(_interface.GetRoofSegmentImage(), imageWidth, imageHeight,
                    _interface.NewFlowRotateAngle, rotate);
                // Rotating the annotation rectangle keeps it in step with the rotated image. The
                // angle is converted with ToTurnDegrees before being passed.
                if (rotateImage)
                {
                    _interface.RotateAnnoRect(_interface.NewFlowRotateAngle.ToTurnDegrees());
                }
            }

            // Binarize's return value, if any, is not used, so the boundary search sees only what
            // Binarize left in segmentImage.
            RgbPlanes.Binarize(segmentImage, -1, imageWidth, imageHeight);

            int id;
            // The boundaries are keyed by an int, and CreatePerimeters reads only the values.
            Dictionary<int, ImageSegment> boundaries = BoundaryFinder.FindBoundariesInSegmentImage(segmentImage, out id);
	        return CreatePerimeters(boundaries);
	    }

        /// <summary>
        /// Copies the approximated sides into _outline as integer segments. The (int) casts
        /// truncate toward zero, so 12.7 becomes 12 and -0.5 becomes 0.
        /// </summary>
        private void SetOutline(List<LineSeg> approximatePerimeter)
        {
            // Clearing here discards the pixel outline. ApproximatePerimeter has already finished
            // reading it, which is why this call comes after it.
            _outline.Clear();
            foreach (LineSeg lseg in approximatePerimeter)
            {
                PointD sp = lseg.P0;
                PointD ep = lseg.P1;
                _outline.Add(new PerimeterFinderLineSeg(new Point((int)sp.X, (int)sp.Y), new Point((int)ep.X, (int)ep.Y)));
            }
        }

        /// <summary>
        /// Turns the pixel outline into a polygon built from horizontal and vertical lines. The
        /// corner search returns index pairs into _outline. Each pair's run of pixel segments gets
        /// one dominant horizontal and one dominant vertical position, and one or two axis-aligned
        /// lines are appended from these. Consecutive lines are then intersected into corners, and
        /// collinear sides are coalesced.
        /// </summary>
        private List<LineSeg> ApproximatePerimeter(double maxKink)
        {
            List<LineSeg> approximatePerimeter = new List<LineSeg>();
            // The points are the start points of the outline segments, so any index returned
            // refers both to a point and to the segment that starts there.
            List<int> approximateCorners = BoundaryFinder.GetApproximatePolygonPoints(GetPerimeterPoints(), maxKink);
            // Indices are read as start and stop pairs, so entry i opens a side and entry i+1
            // closes it.
            for (int i = 0; i < approximateCorners.Count; i += 2)
            {
                int startIndex = approximateCorners[i];
                int stopIndex = approximateCorners[i + 1];
                // The side includes both the start and stop segments and wraps past the end of the
                // outline when the start index is greater than the stop index.
                List<PerimeterFinderLineSeg> approximateSide = GetApproximateSide(startIndex, stopIndex);
                Dictionary<int, double> verticalLines = new Dictionary<int, double>();
                Dictionary<int, double> horizontalLines = new Dictionary<int, double>();
                double xDistAccum = 0.0, yDistAccum = 0.0;
                // After this call, each dictionary maps a coordinate to the total length of the
                // segments lying on it. The accumulators hold the side's net signed travel in x
                // and y.
                LoadVerticalHorizontaLines(approximateSide, verticalLines, horizontalLines, ref xDistAccum, ref yDistAccum);
                // If the side has no vertical pixel segment, the x of the side's first point is
                // used. If it has no horizontal segment, the y of that point is used in the same
                // way.
                int verticalX = verticalLines.Count > 0 ? GetIndexAtStrongestLine(verticalLines) : approximateSide[0].One.X;
                int horizontalY = horizontalLines.Count > 0
                    ? GetIndexAtStrongestLine(horizontalLines)
                    : approximateSide[0].One.Y;
                // The start point anchors the coordinate that the dominant lines do not fix. For
                // example, a mainly vertical side takes its line's y from this point.
                Point startPoint = _outline[startIndex].One;
                double xMagnitude = xDistAccum < 0.0 ? xDistAccum * -1 : xDistAccum;
                double yMagnitude = yDistAccum < 0.0 ? yDistAccum * -1 : yDistAccum;
                int primaryX, primaryY, secondaryPerpendicularX, secondaryPerpendicularY;
                PointD primaryDirection, secondaryDirection;
                // Only when the net x and y travel have equal magnitude does this call append the
                // lines itself and return true. Otherwise it only fills the out values and returns
                // false.
                bool valueWasSet = SetPrimaryAndSecondaryPositionsAndDirections(xMagnitude, yMagnitude, verticalX, horizontalY, startPoint,
                    xDistAccum, yDistAccum, approximatePerimeter, out primaryX, out primaryY, out primaryDirection, out secondaryPerpendicularX,
                    out secondaryPerpendicularY, out secondaryDirection);
                // For a side that runs mainly in one direction, the primary line is appended,
                // preceded by the secondary line when the primary does not meet the previous line.
                if (!valueWasSet)
                {
                    IntersectApproximateLines(primaryX, primaryY, primaryDirection, approximatePerimeter, secondaryPerpendicularX, secondaryPerpendicularY, secondaryDirection);
                }
            }

            // Done before the corners are computed so the wrap-around pair (last line, first line)
            // can meet, possibly with one line fewer.
            IntersectFirstAndLastLine(approximatePerimeter);
            // Each corner is where two consecutive lines meet, so n lines give n corners.
            GeomD reSizedGeom = CreatePerimeterFromIntersections(approximatePerimeter);
            // Merging collinear neighbours removes the extra corners left where two consecutive
            // lines continue in the same direction.
            reSizedGeom.CoalesceColinearSidesXY();
            approximatePerimeter = reSizedGeom.GetSides();
            return approximatePerimeter;
        }

        /// <summary>
        /// Builds the polygon whose vertices are the crossing points of each line with the next.
        /// The last line pairs with the first, so the polygon is closed.
        /// </summary>
        private static Polygon CreatePerimeterFromIntersections(List<LineSeg> approximatePerimeter)
        {
            Polygon reSizedGeom = new Polygon();
            PointD intersection;
            int count = approximatePerimeter.Count;
            for (int i = 0; i < count; i++)
            {
                LineSeg line1 = approximatePerimeter[i];
                // i.Next(count) wraps the last index around to 0.
                LineSeg line2 = approximatePerimeter[i.Next(count)];
                uint rs;
                bool onLine;
                // The returned flag is not read. The point written to intersection becomes the
                // corner whether or not the call reported a crossing.
                line1.IntersectsXY(line2, out rs, out onLine, out intersection);
                // Need to round here to prevent a rectangle from having four points that define it if its perimeter isn't axis
                // aligned
                intersection = new PointD(Math.Round(intersection.X), Math.Round(intersection.Y));
                reSizedGeom.AddPoint(intersection);
            }
            return reSizedGeom;
        }

        /// <summary>
        /// Closes the loop of approximate lines. If the last line already crosses the first,
        /// nothing changes. Otherwise the second-to-last line is lengthened at its End1 end, and if
        /// that lengthened line now meets the first, the last line is dropped as redundant.
        /// </summary>
        private static void IntersectFirstAndLastLine(List<LineSeg> approximatePerimeter)
        {
            if (approximatePerimeter == null || approximatePerimeter.Count <= 1)
                return;
            LineSeg first = approximatePerimeter[0];
            uint rs;
            PointD intersection;
            bool onLine;
            // For a list of exactly two lines, the second-to-last line is the first line itself.
            if (approximatePerimeter[approximatePerimeter.Count - 1].IntersectsXY(first, out rs, out onLine, out intersection))
                return;
            // The line segments did not intersect so that means we need to extend the second to last to the size so that we can
            // reduce the number of edges in the perimeter
            LineSeg l = approximatePerimeter[approximatePerimeter.Count - 2];
            // The lengthened line replaces the stored one even when it still does not meet the
            // first line.
            l = l.Extend(DefaultApproximationExtendDist, LineSeg.ExtendDirection.End1);
            approximatePerimeter[approximatePerimeter.Count - 2] = l;
            if (!l.IntersectsXY(first, out rs, out onLine, out intersection) || !l.IntersectsXY(first, out rs, out onLine, out intersection))
                return;
            // Removing the last line is safe only because its neighbour now reaches the first line
            // directly.
            approximatePerimeter.RemoveAt(approximatePerimeter.Count - 1);
        }

        /// <summary>
        /// Appends one or two lines for a side. The primary line starts at the primary point and
        /// runs along the primary direction, with the third argument 10, and is then extended at
        /// End0. It is appended alone when the list is empty or when it crosses the last appended
        /// line. Otherwise the perpendicular secondary line is appended first, so that it sits
        /// between the previous line and the primary.
        /// </summary>
        private static void IntersectApproximateLines(int primaryX, int primaryY, PointD primaryDirection, List<LineSeg> approximatePerimeter, int secondaryPerpendicularX, int secondaryPerpendicularY, PointD secondaryDirection)
        {
            LineSeg primary = new LineSeg(new PointD(primaryX, primaryY), primaryDirection, 10);
            primary = primary.Extend(DefaultApproximationExtendDist, LineSeg.ExtendDirection.End0);
            if (approximatePerimeter.Count == 0)
            {
                approximatePerimeter.Add(primary);
                return;
            }
            LineSeg last = approximatePerimeter[approximatePerimeter.Count - 1];
            uint rs;
            PointD intersection;
            bool onLine;
            // Only the last appended line is tested, because corners are later formed only between
            // consecutive list entries.
            bool intersects = primary.IntersectsXY(last, out rs, out onLine, out intersection);
            if (intersects)
            {
                approximatePerimeter.Add(primary);
            }
            else
            {
                // The secondary line is built and extended in the same way as the primary, from
                // its own point and direction.
                LineSeg secondary = new LineSeg(new PointD(secondaryPerpendicularX, secondaryPerpendicularY), secondaryDirection, 10);
                secondary = secondary.Extend(DefaultApproximationExtendDist, LineSeg.ExtendDirection.End0);
                approximatePerimeter.Add(secondary);
                approximatePerimeter.Add(primary);
            }
        }

        /// <summary>
        /// Picks which axis-aligned line leads for a side. Greater x travel gives a horizontal
        /// primary, and greater y travel gives a vertical primary, and both return false so the
        /// caller appends the lines. On a tie, including a side with no axis-aligned segments where
        /// both totals are 0, this method orders and appends both lines itself and returns true.
        /// </summary>
        private static bool SetPrimaryAndSecondaryPositionsAndDirections(double xMagnitude, double yMagnitude, int verticalX, int horizontalY, Point startPoint, double xDistAccum, double yDistAccum, List<LineSeg> approximatePerimeter, out int primaryX, out int primaryY, out PointD primaryDirection, out int secondaryPerpendicularX, out int secondaryPerpendicularY, out PointD secondaryDirection)
        {
            // The primary is the one in the greater direction and the secondary is the fall back perpendicular one.
            if (xMagnitude > yMagnitude)
                CreateLineInXDirection(verticalX, horizontalY, startPoint, xDistAccum, yDistAccum, out primaryX, out primaryY, out primaryDirection,
                    out secondaryPerpendicularX, out secondaryPerpendicularY, out secondaryDirection);
            else if (yMagnitude > xMagnitude)
                CreateLineInYDirection(verticalX, horizontalY, startPoint, xDistAccum, yDistAccum, out primaryX, out primaryY, out primaryDirection,
                    out secondaryPerpendicularX, out secondaryPerpendicularY, out secondaryDirection);
            else
            {
                // On a tie the X-direction layout is used as the starting assignment and may be
                // swapped below.
                CreateLineInXDirection(verticalX, horizontalY, startPoint, xDistAccum, yDistAccum, out primaryX, out primaryY, out primaryDirection,
                    out secondaryPerpendicularX, out secondaryPerpendicularY, out secondaryDirection);
                PointD primaryPoint = new PointD(primaryX, primaryY);
                PointD secondaryPerpendicular = new PointD(secondaryPerpendicularX, secondaryPerpendicularY);
                // For the first side there is no previous line to compare with, so the choice is
                // made by which line passes through the side's start point.
                if (approximatePerimeter.Count == 0)
                {
                    int startPointX = startPoint.X;
                    int startPointY = startPoint.Y;
                    bool primaryPointEq = primaryPoint.X.EQ(startPointX) && primaryPoint.Y.EQ(startPointY);
                    bool secondaryPointEq = secondaryPerpendicular.X.EQ(startPointX) && secondaryPerpendicular.Y.EQ(startPointY);

                    // When both candidate points equal the start point, nothing is appended for
                    // this side and the caller is told it was handled.
                    if (primaryPointEq && secondaryPointEq)
                        return true;

                    // A swap makes the line that passes through the start point the one appended
                    // first.
                    if (secondaryPointEq)
                        SwapPrimaryAndSecondaryValues(ref primaryX, ref primaryY, ref primaryDirection, ref secondaryPerpendicularX, ref secondaryPerpendicularY, ref secondaryDirection);
                }
                else
                {
                    // The primary is built exactly as IntersectApproximateLines will build it, so
                    // that its direction can be compared with the last appended line.
                    LineSeg primary = new LineSeg(primaryPoint, primaryDirection, 10);
                    primary = primary.Extend(DefaultApproximationExtendDist, LineSeg.ExtendDirection.End0);
                    LineSeg last = approximatePerimeter[approximatePerimeter.Count - 1];
                    PointD primaryV = primary.GetVectorXY();
                    PointD lastV = last.GetVectorXY();
                    // If the primary is parallel to the last line, in either sense, the two would
                    // not form a corner, so the perpendicular line is placed first instead.
                    if (primaryV.IsEqualOrOpposite(lastV))
                        SwapPrimaryAndSecondaryValues(ref primaryX, ref primaryY, ref primaryDirection, ref secondaryPerpendicularX, ref secondaryPerpendicularY, ref secondaryDirection);
                }
                // The two calls swap roles: the second appends the other line, and uses the first
                // as its fallback if it does not meet what was just appended.
                IntersectApproximateLines(primaryX, primaryY, primaryDirection, approximatePerimeter, secondaryPerpendicularX, secondaryPerpendicularY, secondaryDirection);
                IntersectApproximateLines(secondaryPerpendicularX, secondaryPerpendicularY, secondaryDirection, approximatePerimeter, primaryX, primaryY, primaryDirection);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exchanges the position and direction of the primary and secondary lines as whole units.
        /// </summary>
        private static void SwapPrimaryAndSecondaryValues(ref int primaryX, ref int primaryY, ref PointD primaryDirection, ref int secondaryPerpendicularX, ref int secondaryPerpendicularY, ref PointD secondaryDirection)
        {
            int xTemp = primaryX;
            int yTemp = primaryY;
            PointD vectorTemp = primaryDirection;
            primaryX = secondaryPerpendicularX;
            primaryY = secondaryPerpendicularY;
            primaryDirection = secondaryDirection;
            secondaryPerpendicularX = xTemp;
            secondaryPerpendicularY = yTemp;
            secondaryDirection = vectorTemp;
        }

        /// <summary>
        /// For a mainly vertical side, the primary runs along the strongest vertical x, starting at
        /// the side's start y, in the sign of the net y travel. For example, a side starting at
        /// (10,0) with vertical lengths {10:5, 11:15}, horizontal lengths {5:1}, yDistAccum 20 and
        /// xDistAccum 1 gives a primary at (11,0) pointing (0,1) and a secondary at (10,5) pointing
        /// (1,0).
        /// </summary>
        private static void CreateLineInYDirection(int verticalX, int horizontalY, Point startPoint, double xDistAccum, double yDistAccum, out int primaryX, out int primaryY, out PointD primaryDirection, out int secondaryPerpendicularX, out int secondaryPerpendicularY, out PointD secondaryDirection)
        {
            primaryX = verticalX;
            primaryY = SktMath.RoundDoubleToInt(startPoint.Y);
            // A net travel of exactly 0 yields direction -1.
            primaryDirection = new PointD(0.0, yDistAccum > 0.0 ? 1 : -1);
            secondaryPerpendicularX = SktMath.RoundDoubleToInt(startPoint.X);
            secondaryPerpendicularY = horizontalY;
            secondaryDirection = new PointD(xDistAccum > 0.0 ? 1 : -1, 0.0);
        }

        /// <summary>
        /// Mirror of CreateLineInYDirection for a mainly horizontal side: the primary lies on the
        /// strongest horizontal y, starting at the start x and pointing in the sign of the net x
        /// travel. The secondary is vertical, on the strongest vertical x.
        /// </summary>
        private static void CreateLineInXDirection(int verticalX, int horizontalY, Point startPoint, double xDistAccum,
            double yDistAccum, out int primaryX, out int primaryY, out PointD primaryDirection,
            out int secondaryPerpendicularX, out int secondaryPerpendicularY, out PointD secondaryDirection)
        {
            primaryX = SktMath.RoundDoubleToInt(startPoint.X);
            primaryY = horizontalY;
            primaryDirection = new PointD(xDistAccum > 0.0 ? 1 : -1, 0.0);
            secondaryPerpendicularX = verticalX;
            secondaryPerpendicularY = SktMath.RoundDoubleToInt(startPoint.Y);
            secondaryDirection = new PointD(0.0, yDistAccum > 0.0 ? 1 : -1);
        }

        /// <summary>
        /// Buckets each segment of a side by the line it lies on. Vertical segments are totalled
        /// under their x and horizontal ones under their y, while diagonal segments are ignored
        /// entirely. For example, (10,0)-&gt;(10,5) followed by (10,5)-&gt;(10,2) adds 5+3=8 under
        /// x=10 and a net 2 to yDistAccum.
        /// </summary>
        private static void LoadVerticalHorizontaLines(List<PerimeterFinderLineSeg> approximateSide, Dictionary<int, double> verticalLines, Dictionary<int, double> horizontalLines, ref double xDistAccum, ref double yDistAccum)
        {
            foreach (PerimeterFinderLineSeg lineSeg in approximateSide)
            {
                int x0 = lineSeg.One.X;
                int y0 = lineSeg.One.Y;
                int x1 = lineSeg.Two.X;
                int y1 = lineSeg.Two.Y;
                if (x0 == x1)
                {
                    double length = y1 - y0;
                    if (length < 0)
                        length *= -1;
                    // Lengths are made non-negative before they are added to the buckets. The
                    // accumulators take the signed step, so their sign gives the side's direction.
                    yDistAccum += y1 - y0;
                    if (verticalLines.ContainsKey(x0))
                    {
                        verticalLines[x0] += length;
                    }
                    else
                    {
                        verticalLines.Add(x0, length);
                    }
                }
                else if (y0 == y1)
                {
                    double length = x1 - x0;
                    if (length < 0)
                        length *= -1;
                    xDistAccum += x1 - x0;
                    if (horizontalLines.ContainsKey(y0))
                    {
                        horizontalLines[y0] += length;
                    }
                    else
                    {
                        horizontalLines.Add(y0, length);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the inclusive run of outline segments between two corner indices. With 10
        /// segments, start 2 and stop 5 give segments 2..5, while start 8 and stop 1 wrap around to
        /// give 8, 9, 0 and 1.
        /// </summary>
        private List<PerimeterFinderLineSeg> GetApproximateSide(int startIndex, int stopIndex)
        {
            List<PerimeterFinderLineSeg> approximateSide = new List<PerimeterFinderLineSeg>();
            if (startIndex > stopIndex)
            {
                approximateSide.AddRange(_outline.GetRange(startIndex, _outline.Count - startIndex));
                approximateSide.AddRange(_outline.GetRange(0, stopIndex + 1));
            }
            else
            {
                int count = stopIndex - startIndex + 1;
                approximateSide.AddRange(_outline.GetRange(startIndex, count));
            }

            return approximateSide;
        }

        /// <summary>
        /// One point per outline segment: its first endpoint. For a closed outline, these points
        /// trace the perimeter once, and a point's index equals the index of the segment that
        /// starts there.
        /// </summary>
        private List<PointD> GetPerimeterPoints()
        {
            List<PointD> outline = new List<PointD>(_outline.Count + 1);
            foreach (PerimeterFinderLineSeg lineSeg in _outline)
            {
                Point endPoint = lineSeg.One;
                PointD point = new PointD(endPoint.X, endPoint.Y);
                outline.Add(point);
            }
            return outline;
        }

        /// <summary>
        /// Returns the key with the largest total length. Ties keep the first key met while
        /// enumerating, and -1 is returned when every total is 0, since max starts at 0.0 and only
        /// a strictly larger value is taken.
        /// </summary>
        private static int GetIndexAtStrongestLine(Dictionary<int, double> lines)
        {
            double max = 0.0;
            int index = -1;
            foreach (KeyValuePair<int, double> kvp in lines)
            {
                double current = kvp.Value;
                if (current > max)
                {
                    max = current;
                    index = kvp.Key;
                }
            }
            return index;
        }

        /// <summary>
        /// Converts each flat boundary list of coordinates into a closed polygon. Wherever the
        /// trace moves diagonally, an extra corner is inserted so that every step is horizontal or
        /// vertical, and collinear runs are then merged. Segments with an empty boundary are
        /// skipped, so the result can hold fewer polygons than boundaries.
        /// </summary>
        private static Polygons CreatePerimeters(Dictionary<int, ImageSegment> boundaries)
        {
            Polygons finalPerimeters = new Polygons();

            //each value in the dictionary is an image segment, 
            // which is made up of a boundary and the the segment it belongs to and its ID.
            foreach (ImageSegment segment in boundaries.Values)
            {
                //get the boundary of the image segment out as list of ints
                var boundary = segment.Boundary;
                int count = boundary.Count;

                //if the boundary has any points
                if (count > 0)
                {
                    // create a polygon from the outline
                    Polygon geom = new Polygon();
                    // The boundary stores points as alternating x and y values, so point k sits at
                    // indices 2k and 2k+1.
                    int beginX = boundary[0];
                    int beginY = boundary[1];
                    PointD sib = new PointD(beginX, beginY);
                    geom.AddPoint(sib);
                    int prevX = beginX;
                    int prevY = beginY;

                    // The bound count - 1 keeps i + 1 in range even when the list has an odd
                    // number of entries.
                    for (int i = 2; i < count - 1; i += 2)
                    {
                        int x = boundary[i];
                        int y = boundary[i + 1];
                        PointD current = new PointD(x, y);

                        int dx = prevX - x;
                        int dy = prevY - y;

                        // if both dx and dy are non-zero that means we have made a non-hortizontal or vertical corner. 
                        // therefore we need to add an intermediate point in order to regain the geometry.
                        if (dx != 0 && dy != 0)
                        {
                            // The inserted corner turns the diagonal step into an L. From (5,5) to
                            // (6,6), dx = dy = -1, so (6,5) is inserted. From (5,5) to (6,4), dx =
                            // -1 and dy = 1, so (5,4) is inserted.
                            PointD intermediate = dx == dy
                                ? new PointD(x, prevY)
                                : new PointD(prevX, y);
                            geom.AddPoint(intermediate);
                            geom.AddPoint(current);
                        }
                        else
                        {
                            // if dx or dy is zero, we have only moved horizontally or vertically from the
                            // last point. Therefore we don't have to use an extra intermediate point.
                            geom.AddPoint(current);
                        }
                        prevX = x;
                        prevY = y;
                    }
                    // Closing step between the last traced point and the first. If that gap is
                    // diagonal, the first point is removed. Otherwise the first point is appended
                    // again to close the ring.
                    int lastX = boundary[count - 2];
                    int lastY = boundary[count - 1];
                    int xDelta = lastX - beginX;
                    int yDelta = lastY - beginY;
                    if (xDelta != 0 && yDelta != 0)
                        geom.RemovePoint(0);
                    else
                        geom.AddPoint(sib);
                    // Coalescing turns a staircase of unit steps along a straight edge into one
                    // side per straight run.
                    geom.CoalesceColinearSidesXY();
                    finalPerimeters.Add(geom);
                }
            }

            return finalPerimeters;
        }

        /// <summary>
        /// Stores the polygon with the largest XY area as the segment list in _outline. If no area
        /// is positive, newPrimaryIndex stays -1, and a largest polygon already at index 0 is also
        /// not greater than 0; both cases leave index at 0.
        /// </summary>
        private void SelectSinglePerimeter(Polygons finalPerimeters)
        {
            if (finalPerimeters.Count == 0)
            {
                _outline.Clear();
                return;
            }
            int index = 0;
            if (finalPerimeters.Count > 1)
            {
                int newPrimaryIndex = -1;
                double biggestArea = 0;
                for (int i = 0; i < finalPerimeters.Count; i++)
                {
                    double area = finalPerimeters[i].AreaXY();
                    if (area > biggestArea)
                    {
                        biggestArea = area;
                        newPrimaryIndex = i;
                    }
                }

                if (newPrimaryIndex > 0)
                {
                    index = newPrimaryIndex;
                }
            }
            Polygon geom = finalPerimeters[index];
            // This replaces _outline with a new list rather than filling the existing one.
            _outline = geom.PerimeterLineSegsFromPoly();
        }

        /// <summary>
        /// Cleans up a perimeter using the annotation rectangle's per-pixel scale as the unit for
        /// the merge and select distances.
        /// </summary>
        public List<LineSeg> CleanupPerimeter(List<LineSeg> oldPerimeter)
	    {
	        return CleanupPerimeter(oldPerimeter, _annoRect.UnderLayImageSkuPerPixelX);
	    }

        /// <summary>
        /// Pipeline order matters. Crossing segments are split first. Groups of close parallel
        /// edges and their shift amounts are then computed from the unshifted edges. Every edge is
        /// shifted, and joined or folded-back neighbours are merged. The split-and-trim step runs
        /// once more, because the shifting and merging can create new crossings. Null or empty
        /// input is returned as-is.
        /// </summary>
        private static List<LineSeg> CleanupPerimeter(List<LineSeg> oldPerimeter, double underLayImageSkuPerPixelX)
        {
            if(oldPerimeter == null || oldPerimeter.Count == 0)
            {
                return oldPerimeter;
            }

            List<LineSeg> polyOldPerimeter = CleanupPerimeter_GetBiggestPolygon(oldPerimeter);

            double pixelMergeDistance = PixelMergeDistance * underLayImageSkuPerPixelX;
            double pixelSelectDistance = PixelSelectDistance * underLayImageSkuPerPixelX;

            // Every segment becomes an edge with the plain Edge line type, so all later steps work
            // on ASV2Edge slopes and endpoints.
            List<ASV2Edge> edges = polyOldPerimeter.Select(ls => new ASV2Edge(ls, RoofWireLineType.Edge)).ToList();

            // Entry i is the shared group of edges close to edge i, or null when edge i has no
            // close partner.
            HashSet<int>[] closeEdgesHashSet = CleanupPerimeter_GetCloseEdges(edges, pixelMergeDistance);

            // For each edge, holds the total length of same-slope edges lying almost on the same
            // line. It is used to rank the edges within a group.
            Dictionary<int, double> reallyCloseEdgesDistances = CleanupPerimeter_GetReallyCloseEdges(edges, pixelSelectDistance);

            // Shift amounts are computed from the unshifted edges and only then applied, so one
            // edge's move does not change another edge's target.
            List<double> moveDistances = CleanupPerimeter_GetMoveDistances(edges, closeEdgesHashSet, reallyCloseEdgesDistances);

            edges = CleanupPerimeter_ShiftEdges(edges, moveDistances);

            edges = CleanupPerimeter_MergeEdges(edges);

            List<LineSeg> lineSegs = edges.Select(e => e.LineSeg).ToList();

            // Merging returns an empty list when fewer than four edges remain, and this call then
            // returns that empty list unchanged.
            return CleanupPerimeter_GetBiggestPolygon(lineSegs);
        }

        /// <summary>
        /// Splits segments at their crossing points so that every crossing becomes a shared vertex.
        /// The segments are then joined into a polygon, and the Polygon methods RemoveIntersections
        /// and TrimTails process it before its sides are returned. The list passed in is modified
        /// in place by the splitting.
        /// </summary>
        private static List<LineSeg> CleanupPerimeter_GetBiggestPolygon(List<LineSeg> perimeter)
        {
            if (perimeter == null || perimeter.Count == 0)
                return perimeter;
            for (int i = 0; i < perimeter.Count; i++)
            {
                // j starts at i + 2, so adjacent segments, which meet at their shared endpoint,
                // are not tested against each other.
                for (int j = i + 2; j < perimeter.Count; j++)
                {
                    uint rs;
                    PointD intersectPt;
                    bool onLine;
                    if (perimeter[i].IntersectsXY(perimeter[j], out rs, out onLine, out intersectPt))
                    {
                        if ((rs & 4u) == 0 // rs holds IntersectsXY's end-point bits: 4/8 are j's ends, 1/2 are i's
                            && (rs & 8u) == 0)
                        {
                            // The crossing lies strictly inside j, so j is replaced by its two
                            // halves, P0 to the crossing and the crossing to P1, kept in that
                            // order.
                            PointD prevPJ = perimeter[j].P0;
                            PointD nextPJ = perimeter[j].P1;
                            LineSeg prevJ = new LineSeg(prevPJ, intersectPt);
                            LineSeg nextJ = new LineSeg(intersectPt, nextPJ);
                            perimeter.RemoveAt(j);
                            perimeter.Insert(j, nextJ);
                            perimeter.Insert(j, prevJ);
                            // Stepping back makes the next pass test i against the first half of
                            // j.
                            j--;
                        }
                        if ((rs & 1u) == 0
                            && (rs & 2u) == 0)
                        {
                            // The same split is applied to i, using the end-point bits from the
                            // same IntersectsXY call.
                            PointD prevPI = perimeter[i].P0;
                            PointD nextPI = perimeter[i].P1;
                            LineSeg prevI = new LineSeg(prevPI, intersectPt);
                            LineSeg nextI = new LineSeg(intersectPt, nextPI);
                            perimeter.RemoveAt(i);
                            perimeter.Insert(i, nextI);
                            perimeter.Insert(i, prevI);
                            // Decrementing i and breaking makes the outer loop restart on the
                            // first half of i, with j again beginning at i + 2.
                            i--;
                            break;
                        }
                    }
                }
            }
            // The list must be in perimeter order, because consecutive segments become consecutive
            // polygon sides.
            Polygon poly = perimeter.PolyFromLineSegs();
            poly.RemoveIntersections();
            poly.TrimTails();
            return poly.GetSides();
        }

        /// <summary>
        /// For each edge, sums the lengths of all edges with the same slope whose start coordinate
        /// lies within pixelSelectDistance, measuring x for N_S edges and y for any other slope.
        /// The edge itself always counts when the distance is positive. For example, N_S edges at
        /// x=10 (length 20) and x=10.4 (length 5) with a distance of 0.5 each get 25.
        /// </summary>
        private static Dictionary<int, double> CleanupPerimeter_GetReallyCloseEdges(List<ASV2Edge> edges, double pixelSelectDistance)
        {
            var reallyCloseEdgesDistances = new Dictionary<int, double>(edges.Count);
            for (int i = 0; i < edges.Count; i++)
            {
                ASV2Edge edge0 = edges[i];
                bool verticalLine = edge0.Slope == ASV2Slope.N_S;
                double count = 0;
                foreach (ASV2Edge edge1 in edges)
                {
                    if(edge0.Slope == edge1.Slope)
                    {
                        double distance = verticalLine
                            ? Math.Abs(edge0.StartPoint.X - edge1.StartPoint.X)
                            : Math.Abs(edge0.StartPoint.Y - edge1.StartPoint.Y);

                        // The comparison is strict, so with a select distance of 0 no edge counts,
                        // not even the edge itself.
                        if(distance < pixelSelectDistance)
                        {
                            count += edge1.LineSeg.GetLengthXY();
                        }
                    }
                }
                reallyCloseEdgesDistances.Add(i, count);
            }
            return reallyCloseEdgesDistances;
        }

        /// <summary>
        /// Removes zero-length edges, then repeatedly merges each edge with the next one, wrapping
        /// around. Overlapping neighbours are replaced by the edge between their far points, and
        /// other pairs by Combine's result when it is not null. It returns an empty list once fewer
        /// than four edges remain.
        /// </summary>
        private static List<ASV2Edge> CleanupPerimeter_MergeEdges(List<ASV2Edge> oldPerimeter)
        {
            List<ASV2Edge> perimeter = new List<ASV2Edge>(oldPerimeter);

            for (int i = 0; i < perimeter.Count; i++)
            {
                // Zero-length edges are dropped first so they do not sit between two edges that
                // should be merged.
                if (perimeter[i].LineSeg.GetLengthXY().EQ0())
                {
                    perimeter.RemoveAt(i);
                    i--;
                }
            }

            for (int i = 0; i < perimeter.Count; i++)
            {
                ASV2Edge edge0 = perimeter[i];
                int edge1Index = i.Next(perimeter.Count);
                ASV2Edge edge1 = perimeter[edge1Index];

                List<LineSeg> l0 = new List<LineSeg> { edge0.LineSeg };
                List<LineSeg> l1 = new List<LineSeg> { edge1.LineSeg };
                List<LineSeg> overlappingSegments = new List<LineSeg>();
                // 0.001 is the tolerance for deciding that the two neighbours lie over each other.
                LineSeg.GetOverlappingSegments(l0, l1, overlappingSegments, 0.001);
                var merge = overlappingSegments.Count > 0
                    ? Xor(edge0, edge1)
                    : edge0.Combine(edge1);

                if (merge != null)
                {
                    // The higher index is removed first so that the lower index still refers to
                    // the same edge. This matters when the pair wraps, with i being the last edge
                    // and edge1Index being 0.
                    int high = Math.Max(i, edge1Index);
                    int low = Math.Min(i, edge1Index);

                    if (high >= 0 && high < perimeter.Count)
                    {
                        perimeter.RemoveAt(high);
                    }
                    if (low >= 0 && low < perimeter.Count)
                    {
                        perimeter.RemoveAt(low);
                    }
                    // A merge whose start equals its end, such as an edge folding exactly back
                    // onto itself, is dropped instead of being inserted.
                    if (merge.StartPoint != merge.EndPoint)
                    {
                        perimeter.Insert(low, merge);
                    }

                    // After an overlap the scan steps back two places, because the edge before the
                    // pair may now also overlap the merged edge. After a simple combine it steps
                    // back one place, so the merged edge is tested against its new neighbour.
                    if (overlappingSegments.Count > 0)
                        i = Math.Max(-1, i - 2);
                    else
                        i -= 1;

                    if (perimeter.Count < 4)
                    {
                        return new List<ASV2Edge>();
                    }
                }
            }

            return perimeter;
        }

        /// <summary>
        /// Merges two neighbours that fold back over each other into the edge between their
        /// unshared endpoints. For example, if CommonPoint reports (10,0) for (0,0)-(10,0) and
        /// (10,0)-(4,0), the result is (0,0)-(4,0). It returns null when there is no common point
        /// or either other point is missing.
        /// </summary>
        private static ASV2Edge Xor(ASV2Edge edge0, ASV2Edge edge1)
        {
            PointD? common = AutoRoofHelper.CommonPoint(edge0, edge1);
            if (common == null)
                return null;
            PointD commonPoint = common.Value;
            PointD? otherPoint0 = AutoRoofHelper.OtherPoint(edge0, commonPoint);
            if (otherPoint0 == null)
                return null;
            PointD otherPoint0Value = otherPoint0.Value;
			PointD? otherPoint1 = AutoRoofHelper.OtherPoint(edge1, commonPoint);
			if (otherPoint1 == null)
				return null;
			PointD otherPoint1Value = otherPoint1.Value;
            var merge = new ASV2Edge(otherPoint0Value, otherPoint1Value, RoofWireLineType.Edge);
            return merge;
        }

	    /// <summary>
	    /// One shift amount per edge, in edge order, computed from the unshifted positions.
	    /// </summary>
	    private static List<double> CleanupPerimeter_GetMoveDistances(List<ASV2Edge> edges, HashSet<int>[] closeEdges, Dictionary<int, double> closeEdgeDistances)
        {
            List<double> moveDistances = new List<double>(closeEdges.Length);
            for (int i = 0; i < edges.Count; i++)
            {
                double count = CleanupPerimeter_GetMoveDistance(edges, i, closeEdges[i], closeEdgeDistances);
                moveDistances.Add(count);
            }
            return moveDistances;
        }

	    /// <summary>
	    /// Returns how far an edge must move along its perpendicular axis to land on its group's
	    /// chosen line. Within the group, the members with the largest really-close total are kept,
	    /// with ties compared within SktMath's tolerance. Their summed lengths per coordinate then
	    /// choose the target. The result is the target minus the edge's own x for N_S edges, or its
	    /// own y otherwise.
	    /// </summary>
	    private static double CleanupPerimeter_GetMoveDistance(List<ASV2Edge> edges, int index, HashSet<int> closeEdges, Dictionary<int, double> closeEdgeDistances)
	    {
            // An edge with no close partners, or no ranking entry, does not move.
            if (closeEdges == null || closeEdges.Count <= 0 || closeEdgeDistances == null || !closeEdgeDistances.ContainsKey(index))
	            return 0.0;
	        // Starting at double.MinValue ensures that the first group member is always taken.
	        double maxLength = double.MinValue;
	        List<int> indicesWithMax = new List<int>();
            foreach (int closeEdge in closeEdges)
            {
                double lengthOfEdge = closeEdgeDistances[closeEdge];
                if (SktMath.DoubleGT(lengthOfEdge, maxLength))
                {
                    maxLength = lengthOfEdge;
                    indicesWithMax.Clear();
                    indicesWithMax.Add(closeEdge);
                }
                else if(lengthOfEdge.EQ(maxLength))
                {
                    indicesWithMax.Add(closeEdge);
                }
            }

	        double valueOfLongestEdge = CleanupPerimeter_GetLongestEdgeSetValue(edges, indicesWithMax);
	        // Groups only ever join edges that are both N_S or both E_W, so an edge and its target
	        // are measured on the same axis. For example, an N_S edge at x=11 with a target of
	        // x=10 gets -1.
	        double result = edges[index].Slope == ASV2Slope.N_S
	            ? valueOfLongestEdge - edges[index].StartPoint.X
	            : valueOfLongestEdge - edges[index].StartPoint.Y;
	        return result;
	    }

	    /// <summary>
	    /// Among the tied group members, returns the coordinate, x for N_S and otherwise y, that
	    /// carries the most total length. Ties keep the smallest coordinate, because the dictionary
	    /// is enumerated in ascending order and only a strictly larger total replaces the current
	    /// best.
	    /// </summary>
	    private static double CleanupPerimeter_GetLongestEdgeSetValue(List<ASV2Edge> edges, List<int> indices)
	    {
            // The tolerant comparer makes coordinates that are equal within EQ's tolerance share
            // one key, so their lengths add up.
            SortedDictionary<double, double> valuesToLengths = new SortedDictionary<double, double>(new CleanupPerimeter_DoubleComparer());
	        // The axis is taken from the first member only, which is sound because a group never
	        // mixes N_S and E_W edges.
	        bool nSLine = edges[indices[0]].Slope == ASV2Slope.N_S;
	        foreach (int index in indices)
	        {
	            if (nSLine)
	            {
                    if(valuesToLengths.ContainsKey(edges[index].StartPoint.X))
                    {
                        valuesToLengths[edges[index].StartPoint.X] += edges[index].LineSeg.GetLength();
                    }
	                else
                    {
                        valuesToLengths.Add(edges[index].StartPoint.X, edges[index].LineSeg.GetLength());
                    }
	            }
	            else
	            {
	                if (valuesToLengths.ContainsKey(edges[index].StartPoint.Y))
	                {
	                    valuesToLengths[edges[index].StartPoint.Y] += edges[index].LineSeg.GetLength();
	                }
	                else
	                {
	                    valuesToLengths.Add(edges[index].StartPoint.Y, edges[index].LineSeg.GetLength());
	                }
	            }
	        }
	        // If every total is 0, the returned coordinate is 0.0.
	        double max = 0.0;
	        double val = 0.0;
	        foreach (KeyValuePair<double, double> kvp in valuesToLengths)
	        {
	            if (kvp.Value > max)
	            {
	                max = kvp.Value;
	                val = kvp.Key;
	            }
	        }
	        return val;
	    }

	    /// <summary>
	    /// Applies each edge's shift in turn to a working copy. Each step rewrites the edge and
	    /// both of its neighbours, so later steps see the endpoints already moved by earlier ones,
	    /// while the amounts themselves were fixed beforehand.
	    /// </summary>
	    private static List<ASV2Edge> CleanupPerimeter_ShiftEdges(List<ASV2Edge> edges, List<double> moveDistances)
	    {
	        List<ASV2Edge> shiftedEdges = new List<ASV2Edge>(edges);
	        for(int i = 0; i < edges.Count; i++)
	        {
	            // Prev and Next wrap around, so the first and last edges are treated as
	            // neighbours.
	            int prev = i.Prev(shiftedEdges.Count);
	            int next = i.Next(shiftedEdges.Count);
	            ASV2Edge[] results = CleanupPerimeter_ShiftEdge(shiftedEdges, prev, i, next, moveDistances[i]);
	            shiftedEdges[prev] = results[0];
	            shiftedEdges[i] = results[1];
	            shiftedEdges[next] = results[2];
	        }
	        return shiftedEdges;
	    }

	    /// <summary>
	    /// Moves one edge sideways by the given amount and drags the shared endpoints of its
	    /// neighbours with it. For example, moving the vertical (10,0)-(10,20), between
	    /// (0,0)-(10,0) and (10,20)-(0,20), by -1 gives (0,0)-(9,0), (9,0)-(9,20) and
	    /// (9,20)-(0,20). Results are returned in the order previous, centre, next.
	    /// </summary>
	    private static ASV2Edge[] CleanupPerimeter_ShiftEdge(List<ASV2Edge> edges, int previous, int index, int next, double amount)
	    {
	        ASV2Edge[] results = new ASV2Edge[3];

	        bool centerIsVertical;
	        // A zero-length edge has no slope of its own, so it is taken as perpendicular to a
	        // neighbour that has length: vertical if that neighbour is not N_S.
	        if (edges[index].LineSeg.GetLengthXY().EQ0())
	        {
	            if (!edges[previous].LineSeg.GetLengthXY().EQ0())
	            {
	                centerIsVertical = !(edges[previous].Slope == ASV2Slope.N_S);
	            }
	            else if(!edges[next].LineSeg.GetLengthXY().EQ0())
	            {
                    centerIsVertical = !(edges[next].Slope == ASV2Slope.N_S);
	            }
	            else
	            {
                    // If all three edges have zero length, there is no direction to move in and
                    // they are returned unchanged.
                    results[0] = edges[previous];
                    results[1] = edges[index];
                    results[2] = edges[next];
                    return results;
	            }
	        }
	        else
	        {
                centerIsVertical = edges[index].Slope == ASV2Slope.N_S;
	        }

	        PointD startMoveOldPreviousEdgeStart = edges[previous].StartPoint;
            PointD startMoveOldPreviousEdgeEnd = edges[previous].EndPoint;
            // This decides which end of the previous edge is shared with the moving edge. If the
            // start is not shared, the end is the one moved.
            bool startMovePreviousEdgeStartEqMovingPoint = startMoveOldPreviousEdgeStart == edges[index].StartPoint ||
                                                      startMoveOldPreviousEdgeStart == edges[index].EndPoint;

	        PointD startMoveOldNextEdgeStart = edges[next].StartPoint;
            PointD startMoveOldNextEdgeEnd = edges[next].EndPoint;
            bool startMoveNextEdgeStartEqMovingPoint = startMoveOldNextEdgeStart == edges[index].StartPoint ||
                                                      startMoveOldNextEdgeStart == edges[index].EndPoint;

	        PointD moveOldPreviousEdgeStart;
	        PointD moveOldNextEdgeStart;
	        // A vertical edge moves in x and a horizontal one moves in y. Each neighbour keeps its
	        // far endpoint, so it stretches or shrinks rather than moving as a whole.
	        if(centerIsVertical)
	        {
	            if (startMovePreviousEdgeStartEqMovingPoint)
	            {
	                moveOldPreviousEdgeStart =
	                    new PointD(startMoveOldPreviousEdgeStart.X + amount, startMoveOldPreviousEdgeStart.Y);
	                results[0] = new ASV2Edge(moveOldPreviousEdgeStart, startMoveOldPreviousEdgeEnd, RoofWireLineType.Edge);
	            }
	            else
	            {
	                moveOldPreviousEdgeStart =
	                    new PointD(startMoveOldPreviousEdgeEnd.X + amount, startMoveOldPreviousEdgeEnd.Y);
	                results[0] = new ASV2Edge(startMoveOldPreviousEdgeStart, moveOldPreviousEdgeStart, RoofWireLineType.Edge);
	            }
	            if (startMoveNextEdgeStartEqMovingPoint)
	            {
	                moveOldNextEdgeStart =
	                    new PointD(startMoveOldNextEdgeStart.X + amount, startMoveOldNextEdgeStart.Y);
	                results[2] = new ASV2Edge(moveOldNextEdgeStart, startMoveOldNextEdgeEnd, RoofWireLineType.Edge);
	            }
	            else
	            {
	                moveOldNextEdgeStart =
                        new PointD(startMoveOldNextEdgeEnd.X + amount, startMoveOldNextEdgeEnd.Y);
	                results[2] = new ASV2Edge(startMoveOldNextEdgeStart, moveOldNextEdgeStart, RoofWireLineType.Edge);
	            }
	        }
	        else
	        {
                if (startMovePreviousEdgeStartEqMovingPoint)
                {
                    moveOldPreviousEdgeStart =
                        new PointD(startMoveOldPreviousEdgeStart.X, startMoveOldPreviousEdgeStart.Y + amount);
                    results[0] = new ASV2Edge(moveOldPreviousEdgeStart, startMoveOldPreviousEdgeEnd, RoofWireLineType.Edge);
                }
                else
                {
                    moveOldPreviousEdgeStart =
                        new PointD(startMoveOldPreviousEdgeEnd.X, startMoveOldPreviousEdgeEnd.Y + amount);
                    results[0] = new ASV2Edge(startMoveOldPreviousEdgeStart, moveOldPreviousEdgeStart, RoofWireLineType.Edge);
                }
                if (startMoveNextEdgeStartEqMovingPoint)
                {
                    moveOldNextEdgeStart =
                        new PointD(startMoveOldNextEdgeStart.X, startMoveOldNextEdgeStart.Y + amount);
                    results[2] = new ASV2Edge(moveOldNextEdgeStart, startMoveOldNextEdgeEnd, RoofWireLineType.Edge);
                }
                else
                {
                    moveOldNextEdgeStart =
                        new PointD(startMoveOldNextEdgeEnd.X, startMoveOldNextEdgeEnd.Y + amount);
                    results[2] = new ASV2Edge(startMoveOldNextEdgeStart, moveOldNextEdgeStart, RoofWireLineType.Edge);
                }
	        }

	        // The centre is rebuilt from the two moved neighbour points, so it stays joined to
	        // both neighbours.
	        results[1] = new ASV2Edge(moveOldPreviousEdgeStart, moveOldNextEdgeStart, RoofWireLineType.Edge);
	        return results;
	    }

	    /// <summary>
	    /// Groups edges whose parallel lines are within pixelMergeDistance, joining groups
	    /// transitively. Members of a group share one HashSet instance. For example, N_S edges 0, 2
	    /// and 5 at x = 10, 11 and 13 with a distance of 3 first form {0,2}, and 5 is then added
	    /// through its distance of 3 to edge 0.
	    /// </summary>
	    private static HashSet<int>[] CleanupPerimeter_GetCloseEdges(List<ASV2Edge> edges, double pixelMergeDistance)
	    {
            HashSet<int>[] closeEdgesHashSet = new HashSet<int>[edges.Count];
	        for(int i = 0; i < edges.Count; i++)
	        {
	            for (int j = i + 1; j < edges.Count; j++)
	            {
                    if (Math.Abs(CleanupPerimeter_GetDistanceBetweenEdges(edges[i], edges[j])) <= pixelMergeDistance)
	                {
	                    HashSet<int> edgeSetI = closeEdgesHashSet[i];
	                    HashSet<int> edgeSetJ = closeEdgesHashSet[j];
	                    // When both edges already belong to groups, a new union set is built and
	                    // assigned to every member, so no member keeps referring to a stale set.
	                    if (edgeSetI != null && edgeSetJ != null)
	                    {
	                        HashSet<int> union = new HashSet<int>(edgeSetI);
	                        union.UnionWith(edgeSetJ);
	                        foreach (int k in union)
	                        {
	                            closeEdgesHashSet[k] = union;
	                        }
	                    }
                        else if (edgeSetI != null)
	                    {
	                        edgeSetI.Add(j);
                            closeEdgesHashSet[j] = edgeSetI;
	                    }
                        else if (edgeSetJ != null)
	                    {
                            edgeSetJ.Add(i);
                            closeEdgesHashSet[i] = edgeSetJ;
	                    }
	                    else
	                    {
                            HashSet<int> hashSet = new HashSet<int> { i, j };
	                        closeEdgesHashSet[i] = hashSet;
	                        closeEdgesHashSet[j] = hashSet;
	                    }
	                }
	            }
	        }
	        return closeEdgesHashSet;
	    }

	    /// <summary>
	    /// Returns the signed offset between two parallel axis-aligned edges, taken from their
	    /// start points. Any pair that is not both N_S or both E_W returns positive infinity, so
	    /// such a pair never counts as close.
	    /// </summary>
	    private static double CleanupPerimeter_GetDistanceBetweenEdges(ASV2Edge edge0, ASV2Edge edge1)
	    {
	        bool oneIsNS = edge0.Slope == ASV2Slope.N_S && edge1.Slope == ASV2Slope.N_S;
	        bool oneIsWE = edge0.Slope == ASV2Slope.E_W && edge1.Slope == ASV2Slope.E_W;
	        if (!oneIsNS && !oneIsWE)
	        {
	            return double.PositiveInfinity;
	        }
	        return oneIsNS
	            ? edge1.StartPoint.X - edge0.StartPoint.X
	            : edge1.StartPoint.Y - edge0.StartPoint.Y;
	    }

        /// <summary>
        /// True until SelectSinglePerimeter has assigned an outline to this instance.
        /// </summary>
        public bool IsPerimeterNull()
        {
            return _outline == null;
        }

        /// <summary>
        /// These thresholds and the density are fixed in the constructor and only exposed here; no
        /// method of this class reads them.
        /// </summary>
        public double SampleDensity { get; }

        public double PercentageThreshold
        {
            get { return _percentageThreshold; }
            set { _percentageThreshold = value; }
        }

        public double SmallPercentageThreshold { get; }

        public int AreaThreshold { get; }

        public int SmallAreaThreshold { get; }

        /// <summary>
        /// Converts the current outline to interface segments, or returns null if no outline has
        /// been set yet.
        /// </summary>
        public List<ASV2LineSegment> GetPerimeter()
        {
            if (_outline == null)
                return null;
            return _outline.Select(o => new ASV2LineSegment(o.One, o.Two)).ToList();
        }

        /// <summary>
        /// Builds the grab-cut rectangle as four segments, keeping its left and top fixed and
        /// scaling its width and height. For example, left 10, right 110, top 20, bottom 70 and
        /// scale 0.5 give right 60 and bottom 45. A scale equal to 1 within tolerance leaves the
        /// rectangle unchanged.
        /// </summary>
        public List<ASV2LineSegment> GetDefaultPerimeter(double scale)
        {
            var rectangle = _interface.GrabCutRect;
            int iBottom = rectangle.Bottom;
            int iTop = rectangle.Top;
            int iRight = rectangle.Right;
            int iLeft = rectangle.Left;
            if (!scale.EQ1())
            {
                double deltaY = iBottom - iTop;
                if (deltaY < 0)
                {
                    deltaY *= -1;
                }
                double deltaX = iRight - iLeft;
                if (deltaX < 0)
                {
                    deltaX *= -1;
                }
                iRight = SktMath.RoundDoubleToInt(iLeft + (deltaX * scale));
                iBottom = SktMath.RoundDoubleToInt(iTop + (deltaY * scale));
            }
            // The segments run bottom, right, top, left, with each segment's end equal to the next
            // one's start, so they form a closed loop.
            return new List<ASV2LineSegment>
            {
                new ASV2LineSegment(
                    new IntPoint(iLeft, iBottom),
                    new IntPoint(iRight, iBottom)),
                new ASV2LineSegment(
                    new IntPoint(iRight, iBottom),
                    new IntPoint(iRight, iTop)),
                new ASV2LineSegment(
                    new IntPoint(iRight, iTop),
                    new IntPoint(iLeft, iTop)),
                new ASV2LineSegment(
                    new IntPoint(iLeft, iTop),
                    new IntPoint(iLeft, iBottom))
            };
        }

        /// <summary>
        /// The same four-segment loop as the scaled overload, using the grab-cut rectangle exactly
        /// as it is.
        /// </summary>
        public List<ASV2LineSegment> GetDefaultPerimeter()
        {
            var rectangle = _interface.GrabCutRect;

            return new List<ASV2LineSegment>
            {
                new ASV2LineSegment(
                    new IntPoint(rectangle.Left, rectangle.Bottom),
                    new IntPoint(rectangle.Right, rectangle.Bottom)),
                new ASV2LineSegment(
                    new IntPoint(rectangle.Right, rectangle.Bottom),
                    new IntPoint(rectangle.Right, rectangle.Top)),
                new ASV2LineSegment(
                    new IntPoint(rectangle.Right, rectangle.Top),
                    new IntPoint(rectangle.Left, rectangle.Top)),
                new ASV2LineSegment(
                    new IntPoint(rectangle.Left, rectangle.Top),
                    new IntPoint(rectangle.Left, rectangle.Bottom))
            };
        }

        /// <summary>
        /// Maps the perimeter currently stored on the interface into world coordinates.
        /// </summary>
        public List<LineSeg> GetPerimeterAsLineSegs()
        {
            return GetPerimeterAsLineSegs(_interface.Perimeter);
        }

        /// <summary>
        /// Maps image-space segments to world segments. Without underlay rotation, the annotation
        /// rectangle's plain conversion is used. Otherwise each segment is converted relative to
        /// the top-left point and then rotated about the world centre.
        /// </summary>
        public List<LineSeg> GetPerimeterAsLineSegs(List<ASV2LineSegment> perimeter)
        {
            List<LineSeg> result = new List<LineSeg>(perimeter.Count);
            if (_annoRect.UnderLayImageRotation.EQ0())
            {
                foreach (ASV2LineSegment lineSeg in perimeter)
                {
                    result.Add(_annoRect.ImagePtToWorldPt(lineSeg));
                }
            } else 
            {
                // The transform translates by -center, rotates by the underlay rotation, and
                // translates back by +center, which is the usual sequence for rotating about the
                // centre point.
                PointD tl = _annoRect.TopLeftPoint;
                PointD center = _annoRect.CenterPointWorld;
                Transform transform = new Transform();
                PointD translation = -center;
                transform.Translate(translation);
                transform.RotateXY(_annoRect.UnderLayImageRotation.ToTurnDegrees());
                transform.Translate(-translation);
                foreach (ASV2LineSegment lineSeg in perimeter)
                {
                    LineSeg l = _annoRect.ImagePtToWorldPt(lineSeg, tl);
                    l = l.Transform(transform);
                    result.Add(l);
                }
            }

            return result;
        }

        #endregion //Methods

        #region Classes

        /// <summary>
        /// Integer pixel segment used for the traced and approximated outline, with One as its
        /// start and Two as its end.
        /// </summary>
        public struct PerimeterFinderLineSeg : IEquatable<PerimeterFinderLineSeg>
        {
            public PerimeterFinderLineSeg(Point one, Point two)
            {
                One = one;
                Two = two;
            }

            public Point One { get; }

            public Point Two { get; }

            public override bool Equals(object obj)
            {
                return obj is PerimeterFinderLineSeg && Equals((PerimeterFinderLineSeg) obj);
            }

            public bool Equals(PerimeterFinderLineSeg other)
            {
                // Equality ignores direction, so (a,b) equals (b,a).
                return other.One == One && other.Two == Two || other.One == Two && other.Two == One;
            }

            public static bool operator ==(PerimeterFinderLineSeg one, PerimeterFinderLineSeg two)
            {
                return one.Equals(two);
            }

            public static bool operator !=(PerimeterFinderLineSeg one, PerimeterFinderLineSeg two)
            {
                return !one.Equals(two);
            }

            public override int GetHashCode()
            {
                return ToString().GetHashCode();
            }

            public override string ToString()
            {
                return One + " " + Two;
            }
        }

        /// <summary>
        /// Treats doubles that are equal within EQ's tolerance as the same key, and otherwise uses
        /// the normal ordering.
        /// </summary>
        private class CleanupPerimeter_DoubleComparer : IComparer<double>
        {
            public int Compare(double x, double y)
            {
                if (x.EQ(y))
                {
                    return 0;
                }
                return x.CompareTo(y);
            }
        }
        #endregion
    }
}
