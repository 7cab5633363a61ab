/*
 * Models a segment between two integer pixel points and measures a thresholded image along it. The
 * Start and End setters mark four lazily computed caches dirty: the rasterised point list, a
 * four-way slope class, the Euclidean length, and closeness to a multiple of 45 degrees. Each
 * getter rebuilds its cache on first read. Points feeds both image queries, the longest black run
 * that bridges single white gaps and the fraction of white positions. Each query also scans copies
 * shifted one pixel to the sides chosen by Slope via Translate, and equality and hashing ignore
 * direction.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class ASV2LineSegment : IEquatable<ASV2LineSegment>, IASV2LineSegment
    {
        // [fields]
        private List<IntPoint> _bresenhamLine;
        /// <summary>
        /// Each flag guards one cached value below; the setters and constructor set all four, and
        /// each getter clears only its own after recomputing.
        /// </summary>
        private bool _isBresenhamLineDirty;
        private bool _isSlopeDirty;
        private bool _isLengthDirty;
        private bool _isAngleTo45DegDirty;

        private IntPoint _start;
        private IntPoint _end;
        private ASV2Slope _slope;
        private double _length;
        private double _angleTo45Deg;

        // [properties]

        public IntPoint Start
        {
            get { return _start; }
            // Every cache depends on both endpoints, so any endpoint change must invalidate all
            // four.
            set
            {
                _start = value;
                _isBresenhamLineDirty = true;
                _isSlopeDirty = true;
                _isLengthDirty = true;
                _isAngleTo45DegDirty = true;
            }
        }
        public IntPoint End
        {
            get { return _end; }
            set
            {
                _end = value;
                _isBresenhamLineDirty = true;
                _isSlopeDirty = true;
                _isLengthDirty = true;
                _isAngleTo45DegDirty = true;
            }
        }
        public ASV2Slope Slope
        {
            get
            {
                if (_isSlopeDirty)
                {
                    // Calculate degrees from X axis
                    double triangleSide2 = End.X - Start.X;
                    double triangleSide1 = End.Y - Start.Y;
                    // Dividing as doubles means a vertical segment gives plus or minus infinity
                    // and Atan returns plus or minus PI/2, landing on 90 degrees after folding.
                    // Coincident endpoints give 0/0 = NaN; every comparison below is then false
                    // and the slope falls through to E_W.
                    double radians = Math.Atan(triangleSide1 / triangleSide2);

                    // Atan yields [-PI/2, PI/2]. Subtracting PI and adding PI until non-negative
                    // leaves non-negative angles unchanged and lifts negative ones by PI, so
                    // opposite directions share a class. Example: (0,0) to (10,-10) gives -PI/4,
                    // then -5PI/4, then 3PI/4 = 135 degrees, SW_NE; (0,0) to (10,10) gives 45
                    // degrees, NW_SE.
                    radians -= Math.PI;

                    // Force into range [0, PI).
                    while (radians < 0)
                        radians += Math.PI;

                    // Force into range [0, PI).
                    while (radians >= Math.PI)
                        radians -= Math.PI;


                    // Determine slope.
                    double threshold = Math.PI / 12;
                    // Bands are 15, 60, 30, 60 and 15 degrees wide; the first and last both map to
                    // E_W, giving four classes.
                    if (radians < threshold) // less than 15 degrees.
                    {
                        _slope = ASV2Slope.E_W;
                    }
                    else if (radians < threshold * 5) // less than 75 degrees.
                    {
                        _slope = ASV2Slope.NW_SE;
                    }
                    else if (radians < threshold * 7) // less than 105 degrees.
                    {
                        _slope = ASV2Slope.N_S;
                    }
                    else if (radians < threshold * 11) // less than 165 degrees.
                    {
                        _slope = ASV2Slope.SW_NE;
                    }
                    else // 165 degrees or more.
                    {
                        _slope = ASV2Slope.E_W;
                    }

                    _isSlopeDirty = false;
                }
                return _slope;
            }
        }
        public double Length
        {
            get
            {
                if (_isLengthDirty)
                {
                    // The differences are multiplied as ints before Sqrt. Example: (0,0) to (3,4)
                    // gives sqrt(9 + 16) = 5.
                    _length = Math.Sqrt((End.X - Start.X) * (End.X - Start.X) + (End.Y - Start.Y) * (End.Y - Start.Y));
                    _isLengthDirty = false;
                }
                return _length;
            }
        }
        public double AngleTo45Deg
        {
            get
            {
                if (_isAngleTo45DegDirty)
                {
                    // Calculate degrees from X axis
                    double triangleSide2 = End.X - Start.X;
                    double triangleSide1 = End.Y - Start.Y;
                    // A vertical segment gives Atan(infinity) = PI/2, which reduces to 0 modulo
                    // PI/4 and so scores 1.
                    double radians = Math.Atan(triangleSide1 / triangleSide2);

                    radians %= Math.PI / 4; // Now radians is between -45 degrees and 45 degrees.
                    radians = Math.Abs(radians); // Now radians is between 0 and +45 degrees.
                    if (radians > Math.PI / 8) // 22.5 degrees.
                    {
                        radians = Math.PI / 4 - radians;
                    }

                    // After folding, radians is the distance to the nearest multiple of 45
                    // degrees, at most PI/8. The result is 1 on an exact horizontal, vertical or
                    // diagonal and 0 halfway between. Example: dx = 10, dy = 4 gives about 21.8
                    // degrees, under 22.5 so kept; 21.8/22.5 is about 0.97, giving about 0.03.
                    _angleTo45Deg = radians / (Math.PI / 8); // Force into range [0, 1]
                    _angleTo45Deg = 1 - _angleTo45Deg;

                    _isAngleTo45DegDirty = false;
                }

                return _angleTo45Deg;
            }
        }

        // [derived properties]

        public int ManhattanLength
        {
            get
            {
                // Counts both endpoints of a path that moves along one axis at a time. Example:
                // (0,0) to (3,1) gives 3 + 1 + 1 = 5.
                return Math.Abs(End.X - Start.X) + Math.Abs(End.Y - Start.Y) + 1;
            }
        }
        public int PixelCount
        {
            get
            {
                // Matches the count Points returns: one point per step of the longer axis plus the
                // final endpoint. Example: (0,0) to (3,1) gives 4.
                return Math.Max(Math.Abs(End.X - Start.X), Math.Abs(End.Y - Start.Y)) + 1;
            }
        }
        public List<IntPoint> Points
        {
            get
            {
                if (_isBresenhamLineDirty)
                {
                    // Get the points on the line.
                    _bresenhamLine = GetBresenhamLine(Start.X, End.X, Start.Y, End.Y);

                    // GetBresenhamLine may walk from either end and stops one short. If its first
                    // point is End it walked backwards, so Start is the missing point; appending
                    // it and reversing makes the list run Start to End. Example: (3,1) to (0,0)
                    // yields (0,0),(1,0),(2,1), which becomes (3,1),(2,1),(1,0),(0,0). When Start
                    // equals End the walk is empty, so the else branch leaves just End.
                    if ((_bresenhamLine.Count > 0) && (End == _bresenhamLine[0]))
                    {
                        // Feature: BresenhamReversalCorrection.
                        _bresenhamLine.Add(Start);
                        _bresenhamLine.Reverse();
                    }
                    else
                    {
                        // Feature: PostBresenhamCorrection.
                        _bresenhamLine.Add(End);
                    }

                    _isBresenhamLineDirty = false;
                }
                // The cached instance itself is returned, so a caller's changes to it persist
                // until Start or End is set.
                return _bresenhamLine ?? new List<IntPoint>() { Start, End };
            }
        }

        // [constructors]
        public ASV2LineSegment(IntPoint start, IntPoint end)
        {
            // Assigning through the setters already marks every cache dirty, so nothing is
            // computed until first read.
            Start = start;
            End = end;

            _isBresenhamLineDirty = true;
            _isSlopeDirty = true;
            _isLengthDirty = true;
            _isAngleTo45DegDirty = true;
        }

        // [methods]

        private static List<IntPoint> GetBresenhamLine(int x0, int x1, int y0, int y1)
        {
            // Steps the axis with more change one unit at a time and emits one point per step. The
            // loop stops before x1, leaving the final pixel for Points to append.
            List<IntPoint> points = new List<IntPoint>();

            // Bresenham's line algorithm
            // http://en.wikipedia.org/wiki/Bresenham%27s_line_algorithm

            bool steep = Math.Abs(y1 - y0) > Math.Abs(x1 - x0);
            // For a steep line x and y are swapped so the loop runs along y; output points are
            // swapped back.
            if (steep)
            {
                Swap(ref x0, ref y0);
                Swap(ref x1, ref y1);
            }
            // Walking from the smaller major coordinate means output may begin at either endpoint,
            // which Points detects by comparing with End.
            if (x0 > x1)
            {
                Swap(ref x0, ref x1);
                Swap(ref y0, ref y1);
            }
            int deltax = x1 - x0;
            int deltay = Math.Abs(y1 - y0);
            // error starts at half the run. Each step subtracts the minor change; when error goes
            // negative, y moves one step and the run is added back. Example: (0,0) to (3,1): error
            // 1, then 0, then -1, so y becomes 1 and error 2. Output: (0,0),(1,0),(2,1).
            int error = deltax / 2;
            int y = y0;
            int ystep;
            if (y0 < y1)
            {
                ystep = 1;
            }
            else
            {
                ystep = -1;
            }
            for (int x = x0; x < x1; x++)
            {
                if (steep)
                {
                    points.Add(new IntPoint(y, x));
                }
                else
                {
                    points.Add(new IntPoint(x, y));
                }
                error -= deltay;
                if (error < 0)
                {
                    y += ystep;
                    error += deltax;
                }
            }

            return points;
        }
        private static void Swap(ref int x, ref int y)
        {
            int swapValue = x;
            x = y;
            y = swapValue;
		}


        // Two white pixels in a row end the current black run.
        public int GetLongestBlackLength(RgbPlanes threshold)
        {
            // int.MaxValue is the identity for the Math.Min combination below.
            if (threshold == null)
			{
				return int.MaxValue;
			}
			// Also check the lines adjacent to this one, depending on the slope.
			int blackLength = GetLongestBlackLength(threshold, Points);
            // For N_S and E_W a neighbour helper returns 0 when its shift would leave the image,
            // so a segment on that edge gets 0 through Min. Diagonal classes try a second
            // direction first.
            switch (Slope)
            {
                case ASV2Slope.N_S:
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_Left(threshold));
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_Right(threshold));
                    break;

                case ASV2Slope.E_W:
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_Above(threshold));
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_Below(threshold));
                    break;

                case ASV2Slope.NW_SE:
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_RightOrAbove(threshold));
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_LeftOrBelow(threshold));
                    break;

                case ASV2Slope.SW_NE:
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_LeftOrAbove(threshold));
                    blackLength = Math.Min(blackLength, GetLongestBlackLength_RightOrBelow(threshold));
                    break;
			}
			return blackLength;
		}
        private int GetLongestBlackLength_Left(RgbPlanes threshold)
        {
            // The shift left is used only if both endpoints keep x at 0 or more.
            if ((Start.X > 0) && (End.X > 0))
            {
					ASV2LineSegment left = Translate(new IntPoint(-1, 0));
					return GetLongestBlackLength(threshold, left.Points);
            }
            return 0;
        }
        private int GetLongestBlackLength_Right(RgbPlanes threshold)
        {
            // Width - 1 is the last column; both endpoints must lie left of it for the shift right
            // to stay inside.
            if ((Start.X < (threshold.Width - 1)) && (End.X < (threshold.Width - 1)))
            {
                ASV2LineSegment right = Translate(new IntPoint(1, 0));
                return GetLongestBlackLength(threshold, right.Points);
            }
            return 0;
        }
        private int GetLongestBlackLength_Above(RgbPlanes threshold)
        {
            if ((Start.Y > 0) && (End.Y > 0))
            {
                ASV2LineSegment above = Translate(new IntPoint(0, -1));
                return GetLongestBlackLength(threshold, above.Points);
            }
            return 0;
        }
        private int GetLongestBlackLength_Below(RgbPlanes threshold)
        {
            if ((Start.Y < (threshold.Height - 1)) && (End.Y < (threshold.Height - 1)))
            {
                ASV2LineSegment below = Translate(new IntPoint(0, 1));
                return GetLongestBlackLength(threshold, below.Points);
            }
            return 0;
        }
        private int GetLongestBlackLength_RightOrAbove(RgbPlanes threshold)
        {
            // The fallback also runs when the right neighbour is in range but its run computes to
            // 0, since both cases return 0.
            int ret = GetLongestBlackLength_Right(threshold);
            if (ret == 0)
            {
                // If we can't translate to the right then translate up and it gets the next point to right along the slope.
                ret = GetLongestBlackLength_Above(threshold);
            }
            return ret;
        }
        private int GetLongestBlackLength_LeftOrBelow(RgbPlanes threshold)
        {
            int ret = GetLongestBlackLength_Left(threshold);
            if (ret == 0)
            {
                // If we can't translate to the left then translate down and it gets the next point to left along the slope.
                ret = GetLongestBlackLength_Below(threshold);
            }
            return ret;
        }
        private int GetLongestBlackLength_LeftOrAbove(RgbPlanes threshold)
        {
            int ret = GetLongestBlackLength_Left(threshold);
            if (ret == 0)
            {
                // If we can't translate to the left then translate up and it gets the next point to left along the slope.
                ret = GetLongestBlackLength_Above(threshold);
            }
            return ret;
        }
        private int GetLongestBlackLength_RightOrBelow(RgbPlanes threshold)
        {
            int ret = GetLongestBlackLength_Right(threshold);
            if (ret == 0)
            {
                // If we can't translate to the right then translate down and it gets the next point to right along the slope.
                ret = GetLongestBlackLength_Below(threshold);
            }
            return ret;
        }
        private static int GetLongestBlackLength(RgbPlanes threshold, IEnumerable<IntPoint> points)
        {
            // Scans points in order with a running count of the current run and its maximum.
            int returnValue = 0;
            int currentValue = 0;
            bool whiteEncountered = false;
            if (points != null)
            {
                foreach (IntPoint point in points)
                {
                    FloatColor fc;
                    if (threshold.IsPointInImageBounds(point))
                    {
                        fc = threshold.GetFloatColor(point);
                    }
                    else
                    {
                        // Points outside the image count as white, so they can break a run.
                        fc = new FloatColor(1f, 1f, 1f, true);
                    }

                    if (IsWhiteColor(fc))
                    {
                        // A lone white is counted into the run and bridges it; the second
                        // consecutive white resets the count. Further whites keep it at 0 because
                        // the flag stays set.
                        if (whiteEncountered) // Two whites in a row.
                        {
                            currentValue = 0; // Restart the black count.
                            continue;
                        }
                        whiteEncountered = true;
                    }
                    else
                    {
                        whiteEncountered = false;
                    }

                    currentValue++;
                    returnValue = Math.Max(currentValue, returnValue);
                }
            }
            // The result is the peak count minus one, so null or empty input gives -1. Example:
            // black, black, white, black, black, black counts to 6 and returns 5; black, white,
            // white, black peaks at 2 and returns 1.
            return returnValue - 1;
        }
        private static bool IsWhiteColor(FloatColor color)
        {
            if (color == null)
            {
                return false;
            }
            // Only exact zero in all three channels is black; any nonzero channel counts as white,
            // and null counts as not white.
            return ((!color.Red.Equals(0)) || (!color.Green.Equals(0)) || (!color.Blue.Equals(0)));
        }
        private static bool[] GetWhitePixels(RgbPlanes threshold, List<IntPoint> points)
        {
            // Produces one flag per point in list order, or null when there is nothing to test.
            if ((threshold == null) || (points == null) || (points.Count == 0))
            {
                return null;
            }
            bool[] ret = new bool[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                IntPoint point = points[i];
                // Unlike the run counter, out-of-range points stay false, meaning not white, here.
                if (threshold.IsPointInImageBounds(point))
                {
                    if (IsWhiteColor(threshold.GetFloatColor(point)))
                    {
                        ret[i] = true;
                    }
                }
            }
            return ret;
        }
        public double GetWhitePixelPercentage(RgbPlanes threshold)
        {
            if (threshold == null)
            {
                return 0;
            }
            // Points always holds at least one entry, so count is never zero. A translated copy
            // has the same deltas and therefore the same count, which keeps the three arrays
            // index-aligned.
            int count = Points.Count;
            bool[] currentValue = GetWhitePixels(threshold, Points);
            bool[] modifiedValue1 = new bool[count];
            bool[] modifiedValue2 = new bool[count];
            switch (Slope)
            {
                case ASV2Slope.N_S:
                    // A neighbour that cannot be shifted contributes an all-false array, so it
                    // adds no whites.
                    modifiedValue1 = GetWhitePixels_Left(threshold) ?? new bool[count];
                    modifiedValue2 = GetWhitePixels_Right(threshold) ?? new bool[count];
                    break;

                case ASV2Slope.E_W:
                    modifiedValue1 = GetWhitePixels_Above(threshold) ?? new bool[count];
                    modifiedValue2 = GetWhitePixels_Below(threshold) ?? new bool[count];
                    break;

                case ASV2Slope.NW_SE:
                    modifiedValue1 = GetWhitePixels_RightOrAbove(threshold) ?? new bool[count];
                    modifiedValue2 = GetWhitePixels_LeftOrBelow(threshold) ?? new bool[count];
                    break;

                case ASV2Slope.SW_NE:
                    modifiedValue1 = GetWhitePixels_LeftOrAbove(threshold) ?? new bool[count];
                    modifiedValue2 = GetWhitePixels_RightOrBelow(threshold) ?? new bool[count];
                    break;
            }
            bool[] finalValue = new bool[count];
            for (int i = 0; i < finalValue.Length; i++)
            {
                // A position is white if the line or either neighbour is white there. Example:
                // with 4 points, white at index 1 on the line and index 3 on a neighbour gives 2/4
                // = 0.5.
                finalValue[i] = currentValue[i] | modifiedValue1[i] | modifiedValue2[i];
            }
            int whitePixelCount = 0;
            foreach (bool whitePixel in finalValue)
            {
                if (whitePixel)
                {
                    whitePixelCount++;
                }
            }
            double ret = (double)whitePixelCount / (double)count;
            return ret;
        }
        private bool[] GetWhitePixels_Left(RgbPlanes threshold)
        {
            if ((Start.X > 0) && (End.X > 0))
            {
                ASV2LineSegment left = Translate(new IntPoint(-1, 0));
                return GetWhitePixels(threshold, left.Points);
            }
            return null;
        }
        private bool[] GetWhitePixels_Right(RgbPlanes threshold)
        {
            if ((threshold != null) && (Start.X < (threshold.Width - 1)) && (End.X < (threshold.Width - 1)))
            {
                ASV2LineSegment right = Translate(new IntPoint(1, 0));
                return GetWhitePixels(threshold, right.Points);
            }
            return null;
        }
        private bool[] GetWhitePixels_Above(RgbPlanes threshold)
        {
            if ((threshold != null) && (Start.Y > 0) && (End.Y > 0))
            {
                ASV2LineSegment above = Translate(new IntPoint(0, -1));
                return GetWhitePixels(threshold, above.Points);
            }
            return null;
        }
        private bool[] GetWhitePixels_Below(RgbPlanes threshold)
        {
            if ((threshold != null) && (Start.Y < (threshold.Height - 1)) && (End.Y < (threshold.Height - 1)))
            {
                ASV2LineSegment below = Translate(new IntPoint(0, 1));
                return GetWhitePixels(threshold, below.Points);
            }
            return null;
        }
        private bool[] GetWhitePixels_RightOrAbove(RgbPlanes threshold)
        {
            // Falls back to the shift up only when the shift right is out of range, since an
            // in-range result is never null.
            var ret = GetWhitePixels_Right(threshold);
			if (ret == null)
			{
				ret = GetWhitePixels_Above(threshold);
			}
			return ret;
        }
        private bool[] GetWhitePixels_LeftOrBelow(RgbPlanes threshold)
        {
            var ret = GetWhitePixels_Left(threshold);
			if (ret == null)
			{
				ret = GetWhitePixels_Below(threshold);
			}
			return ret;
        }
        private bool[] GetWhitePixels_LeftOrAbove(RgbPlanes threshold)
        {
            var ret = GetWhitePixels_Left(threshold);
			if (ret == null)
			{
				ret = GetWhitePixels_Above(threshold);
			}
			return ret;
        }
        private bool[] GetWhitePixels_RightOrBelow(RgbPlanes threshold)
        {
            var ret = GetWhitePixels_Right(threshold);
			if (ret == null)
			{
				ret = GetWhitePixels_Below(threshold);
			}
			return ret;
        }

        // [fluent methods]
        public ASV2LineSegment Translate(IntPoint translationAmount)
        {
            // The copy's constructor leaves all its caches dirty. Its fields are then overwritten
            // directly, bypassing the setters, so those flags still make it recompute from the
            // shifted endpoints.
            var translatedSegment = new ASV2LineSegment(Start, End);

            // IntPoints are immutable, so we 1)create and 2)substitute (we can't modify the value of a point independently of other points).
            int startX = translatedSegment._start.X + translationAmount.X;
            int startY = translatedSegment._start.Y + translationAmount.Y;
            int endX = translatedSegment._end.X + translationAmount.X;
            int endY = translatedSegment._end.Y + translationAmount.Y;

            translatedSegment._start = new IntPoint(startX, startY);
            translatedSegment._end = new IntPoint(endX, endY);

            _isBresenhamLineDirty = true;

            return translatedSegment;
        }


        // [IEquatable interface implementation]

        public override bool Equals(object obj)
        {
            // Anything that is not an ASV2LineSegment becomes null here and compares unequal.
            return Equals(obj as ASV2LineSegment);
        }
        public override int GetHashCode()
        {
            // unchecked makes the sum wrap on overflow instead of throwing, even in a checked
            // build.
            unchecked
            {
                // Symmetric, so that AB and BA give the same hash, as Equals treats them as equal.
                return Start.GetHashCode() + End.GetHashCode();
            }
        }
        public bool Equals(ASV2LineSegment other)
        {
            if (other == null)
            {
                return false;
            }
            // Return true if the fields match (ie: AB matches AB, or if AB matches BA).
            // This is important because line segments are the same no matter which direction you measure them.
            if (Start == other.Start)
            {
                return End == other.End;
            }
            // Example: (0,0)-(3,1) equals (3,1)-(0,0) through this reversed comparison.
            return Start == other.End && End == other.Start;
        }
        public override string ToString()
        {
            return $"[start:{this.Start}, end:{this.End}]";
        }
    }
}
