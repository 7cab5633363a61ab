/*
 * Turns a labelled segment image into traced regions and derives straight lines from their
 * outlines. FindBoundariesInSegmentImage zeroes the image border and scans row by row for pixels
 * still holding a negative label. It walks each region's outer contour with FindNextBoundaryMember
 * and GetNextPoint, then relabels the contour and a 4-connected flood fill with a new positive id,
 * storing an ImageSegment whose Boundary is flat column,row pairs. GetRotationLines and
 * GetApproximatePolygonPoints reduce outlines by recursive splitting at the point farthest from a
 * chord. InitializeAverageColors fills a static colour table that IsCloseColor reads, so it must
 * run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class BoundaryFinder
	{
		private const float MaxAngleDiff = 2f;
		/// <summary>
		/// Shared static state: InitializeAverageColors replaces it with per-id mean colours and
		/// IsCloseColor reads it, so IsCloseColor needs an earlier InitializeAverageColors call
		/// that saw both ids.
		/// </summary>
		private static Dictionary<int, float[]> _averageColors;

		public BoundaryFinder(RgbPlanes image)
		{
		}

		public static Dictionary<int, ImageSegment> FindBoundariesInSegmentImage(int[][] segmentImage, out int nextUniqueId)
		{
			return FindBoundariesInSegmentImage(segmentImage, null, out nextUniqueId);
		}

		/// <summary>
		/// The image is changed in place: border pixels become 0 and each traced region's pixels
		/// are overwritten with positive ids counting up from 1, and nextUniqueId ends equal to the
		/// last id given out. Only negative values start a trace, so relabelled pixels are not
		/// traced again. When colorSliceIdMap is null the region's own negative label is stored as
		/// its ColorSliceId.
		/// </summary>
		public static Dictionary<int, ImageSegment> FindBoundariesInSegmentImage(int[][] segmentImage, int[][] colorSliceIdMap, out int nextUniqueId)
		{
			nextUniqueId = 0;
			if (segmentImage == null) return null;
			var segments = new Dictionary<int, ImageSegment>();

			// Rows are the outer array, so width is taken from row 0 alone.
			int width = segmentImage[0].Length;
			int height = segmentImage.Length;

			// Zeroing the border keeps every traced pixel off the edge, so the unchecked neighbour
			// lookups in FindNextBoundaryMember and GetFillStackSeed stay inside the arrays.
			SetImageEdgesToZero(segmentImage, width, height);
			var hash = new HashSet<IntPoint>();
			for (int r = 0; r < height; r++)
			{
				for (int c = 0; c < width; c++)
				{
					int boundaryId = segmentImage[r][c];
					if (boundaryId < 0)
					{
						var firstCenterX = c;
						var firstCenterY = r;
						int currentCenterColumn = c;
						int currentCenterRow = r;
						var boundaryList = new List<int> { c, r};
						int priorNeighborRow = r;
						// The west neighbour comes before this pixel in the row scan, so the ring
						// search starts from it.
						int priorNeighborColumn = c - 1;//start west
						int colorSliceId = colorSliceIdMap == null ? boundaryId  : colorSliceIdMap[r][c];
						// This returns false only when none of the eight neighbours carries the
						// same label, that is, for an isolated pixel.
						if (!FindNextBoundaryMember(segmentImage, boundaryId,
							ref currentCenterRow, ref currentCenterColumn, ref priorNeighborRow,
							ref priorNeighborColumn, out var nextX, out var nextY))
						{
							int segmentId = ++nextUniqueId;
							// one pixel thin, not likely to occur
							segmentImage[currentCenterRow][currentCenterColumn] = segmentId;
							var segment = new ImageSegment { SegmentId = segmentId, ColorSliceId = colorSliceId, Boundary = new List<int>(boundaryList), PixelCount = boundaryList.Count };
							segments.Add(segmentId, segment);
						}
						else
						{
							boundaryList.Add(nextX);
							boundaryList.Add(nextY);
							bool duplicateFound = false;
							while (!duplicateFound)
							{
								// Each call moves the centre one contour pixel onward and leaves
								// the prior neighbour as the backtrack position for the next call;
								// the loop stops once the centre is back on the first pixel.
								do
								{
									FindNextBoundaryMember(segmentImage, boundaryId,
											ref currentCenterRow, ref currentCenterColumn, ref priorNeighborRow,
											ref priorNeighborColumn, out nextX, out nextY);
									boundaryList.Add(nextX);
									boundaryList.Add(nextY);
								} while (!(currentCenterColumn == firstCenterX && currentCenterRow == firstCenterY));
								// beforeCount is read straight from hash.Count, so duplicateFound
								// is true after the first contour; the last pair added is the
								// first pixel reached again, and removing it leaves the contour
								// without a repeated start.
								int beforeCount = hash.Count;
								duplicateFound = hash.Count == beforeCount;
								if (duplicateFound)
								{
									var index = boundaryList.Count - 2;
									boundaryList.RemoveRange(index, 2);
								}
							}
							int segId = ++nextUniqueId;

							// Every pair in the list gets segId here; pixelCount counts list
							// entries, so a pixel the contour passes twice counts twice.
							var remainingBoundaryCount = boundaryList.Count - 2;
							int pixelCount = 0;
							for (int n = 0; n <= remainingBoundaryCount; n += 2)
							{
								var x = boundaryList[n];
								var y = boundaryList[n + 1];
								segmentImage[y][x] = segId;
								pixelCount++;
							}

							// This should fix up segments that did not form correctly
							for (int i = 0; i < boundaryList.Count; i += 2)
							{
								int x = boundaryList[i];
								int y = boundaryList[i + 1];
								// The seed is the first 4-neighbour, in west, north, east, south
								// order, still holding the old label; an empty stack means this
								// contour pixel touches no unfilled interior.
								Stack<int> stack = GetFillStackSeed(segmentImage, boundaryId, x, y);
								while (stack.Count > 0)
								{
									// Pairs are pushed row first then column, so they pop as
									// column then row.
									int pX = stack.Pop();
									int pY = stack.Pop();

									int[] neighbors = GetNeighborIndices(pX, pY);
									int neighborCount = neighbors.Length;
									for (int j = 0; j < neighborCount; j += 2)
									{
										int nX = neighbors[j];
										int nY = neighbors[j + 1];
										// The fill writes the new id into every in-bounds
										// neighbour that still has the old label; it stops at
										// pixels with any other value and at the image edge.
										if ((nX >= 0) &&
											(nX < width) &&
											(nY >= 0) &&
											(nY < height) &&
											(segmentImage[nY][nX] == boundaryId))
										{
											segmentImage[nY][nX] = segId;
											pixelCount++;
											stack.Push(nY);
											stack.Push(nX);
										}
									}
								}
							}
							// PixelCount is the contour entries plus every interior pixel the fill
							// relabelled.
							var segment = new ImageSegment
							{ SegmentId = segId, ColorSliceId = colorSliceId, Boundary = new List<int>(boundaryList), PixelCount = pixelCount};
							segments.Add(segId, segment);
						}
					}
				}
			}
			return segments;
		}

		/// <summary>
		/// Returns at most one seed, pushed row then column to match the pop order in the fill. It
		/// makes no bounds checks; contour pixels carry a negative label, so they are never on the
		/// zeroed border and their neighbours stay in range.
		/// </summary>
		private static Stack<int> GetFillStackSeed(int[][] segmentImage, int id, int x, int y)
		{
			int[] neighbors = GetNeighborIndices(x, y);
			int neighborCount = neighbors.Length;
			var stack = new Stack<int>();
			for (int j = 0; j < neighborCount; j += 2)
			{
				int nX = neighbors[j];
				int nY = neighbors[j + 1];
				if (segmentImage[nY][nX] == id)
				{
					stack.Push(nY);
					stack.Push(nX);
					break;
				}
			}
			return stack;
		}

		/// <summary>
		/// Returns the four edge neighbours as flat x,y pairs in west, north, east, south order;
		/// the values may fall outside the image.
		/// </summary>
		private static int[] GetNeighborIndices(int x, int y )
		{
			return new[]
			{
				x - 1,y,
				x,y - 1,
				x + 1,y,
				x,y + 1
			};
		}
		
		/// <summary>
		/// Utility function that separates out the concave and convex cells in a cellularComplex
		/// </summary>
		/// <param name="cellularComplex"></param>
		/// <param name="concaveCells"></param>
		/// <param name="convexCells"></param>
		public static void GetConcaveConvexCells(List<BoundaryCell> cellularComplex, out List<BoundaryCell> concaveCells, out List<BoundaryCell> convexCells)
		{
			// Cells of any type other than Concave or Convex, such as NotACorner, go into neither
			// list.
			concaveCells = new List<BoundaryCell>();
			convexCells = new List<BoundaryCell>();
			foreach (var cell in cellularComplex)
			{
				if (cell.Type == CellCornerType.Concave) { concaveCells.Add(cell); }
				else if (cell.Type == CellCornerType.Convex) { convexCells.Add(cell); }
			}
		}

		/// <summary>
		/// Keeps every cell whose Type is anything but NotACorner, in input order.
		/// </summary>
		public static List<BoundaryCell> GetConcaveConvexCells(List<BoundaryCell> cellularComplex )
		{
			var concaveConvexList = new List<BoundaryCell>();
			foreach (var bndryCell in cellularComplex)
			{
				if (bndryCell.Type != CellCornerType.NotACorner) { concaveConvexList.Add(bndryCell);}
			}
			return concaveConvexList;
		}

		/// <summary>
		/// Keys are squared lengths. Returns every segment under the largest key and, when there
		/// are two or more keys, every segment under the second largest, so ties can yield more
		/// than two lines; an empty dictionary yields an empty list.
		/// </summary>
		private static List<LineSeg> GetLongestLinesInQuadrant(Dictionary<double, List<LineSeg>> quadrant)
		{
			var returnLines = new List<LineSeg>();
			var quaList = quadrant.Keys.ToList();
			int quaCount = quaList.Count;
			if (quaCount > 0)
			{
				var firstKey = quaList.Max();
				returnLines.AddRange(quadrant[firstKey]);
				quaList.Remove(firstKey);
			}
			if (quaCount > 1)
			{
				var secondMaxKey = quaList.Max();
				returnLines.AddRange(quadrant[secondMaxKey]);
			}
			return returnLines;
		}

		/// <summary>
		/// Uses 2 per quadrant and a minimum length of 10 project units.
		/// </summary>
		public static List<LineSeg> ChooseRotationLinesFromLineSegs(double skuPerPixel, LineSegs possibleRotationlines)
		{
			return ChooseRotationLinesFromLineSegs(skuPerPixel, possibleRotationlines, 2, 10);
		}

		/// <summary>
		/// Drops short candidates, folds each direction below 180 degrees, bins by squared length
		/// into the 0 to 90 and 90 to 180 ranges, and takes the longest from each bin. Of any lines
		/// parallel or perpendicular within half a degree, only the longest is kept. A null
		/// candidate collection yields an empty list.
		/// </summary>
		public static List<LineSeg> ChooseRotationLinesFromLineSegs(double skuPerPixel, LineSegs possibleRotationlines,
			int numberFromEachQuadrant, double minimumLength)
		{
			var segsInFirstQuadrant = new Dictionary<double, List<LineSeg>>();
			var segsInSecondQuadrant = new Dictionary<double, List<LineSeg>>();

			// convert the project units into pixel units
			double d = minimumLength * 1524.0 / skuPerPixel;
			// Lengths are compared squared: with minimumLength 10 and skuPerPixel 1524, d is 10
			// pixels and a segment 8 pixels long (64 against 100) is skipped.
			double dist = d * d;
			if (possibleRotationlines != null)
			{
				for (int i = 0; i < possibleRotationlines.Count; i++)
				{
					var seg = possibleRotationlines[i];
					PointD p0 = seg.P0;
					PointD p1 = seg.P1;
					double dis = p0.DistanceSquared2D(p1);
					PointD vec = seg.GetVectorXY();
					if (dis < dist) continue;
					//filtered now place in bins
					double angle = vec.Angle360;
					// A direction between 180 and 360 degrees is reversed so each line gets one
					// angle below 180: a segment at 225 degrees becomes 45 degrees.
					if ( angle.GT( 180 ) && angle.LT( 270 ) || angle.GT(270) && angle.LT(360) )
					{
						seg = seg.Reverse();
						vec = seg.GetVectorXY();
						angle = vec.Angle360;
					}
					// Each bin maps a squared length to all segments of exactly that length.
					if (angle.GT(0) && angle.LT(90))
					{
						if (segsInFirstQuadrant.ContainsKey(dis))
						{
							segsInFirstQuadrant[dis].Add(seg);
						}
						else
						{
							var newSegList = new List<LineSeg> { seg };
							segsInFirstQuadrant.Add(dis, newSegList);
						}
					}
					else if (angle.GT(90) && angle.LT(180))
					{
						if (segsInSecondQuadrant.ContainsKey(dis))
						{
							segsInSecondQuadrant[dis].Add(seg);
						}
						else
						{
							var newSegList = new List<LineSeg> { seg };
							segsInSecondQuadrant.Add(dis, newSegList);
						}
					}
					else
					{
						// Angles neither range test catches, such as directions along the axes,
						// fall into the first bin.
						if (segsInFirstQuadrant.ContainsKey(dis))
						{
							segsInFirstQuadrant[dis].Add(seg);
						}
						else
						{
							var newSegList = new List<LineSeg> { seg };
							segsInFirstQuadrant.Add(dis, newSegList);
						}
					}
				}
			}
			// now that sorted, take two best from every quadrant, concave/convex.  
			var sketchList = new List<LineSeg>(numberFromEachQuadrant*2);
			sketchList.AddRange(GetLongestLinesInQuadrant(segsInFirstQuadrant));
			sketchList.AddRange(GetLongestLinesInQuadrant(segsInSecondQuadrant));


			//prune lines that are already enough like others i.e. right angles, only keep the longest

			for (int i = 0; i < sketchList.Count; i++)
			{
				// Subtracting 90 until the angle is at most 90 makes parallel and perpendicular
				// lines compare equal: 120 and 30 degrees both become 30.
				double angle = sketchList[i].GetVectorXY().Angle360;
				while (angle > 90)
				{
					angle = angle - 90;
				}
				for (int j = i + 1; j < sketchList.Count; j++)
				{
					double angle2 = sketchList[j].GetVectorXY().Angle360;
					while (angle2 > 90)
					{
						angle2 = angle2 - 90;
					}
					if (angle.EQ(angle2, 0.5))
					{
						double len = sketchList[i].GetLengthXY();
						double len2 = sketchList[j].GetLengthXY();
						// When the earlier line is not longer it is removed and i steps back so
						// the line now at i is compared afresh; otherwise the later one goes and j
						// steps back to reread the shifted entry.
						if (len <= len2)
						{
							sketchList.RemoveAt(i);
							i--;
							break;
						}
						else
						{
							sketchList.RemoveAt(j);
							j--;
						}
					}
				}
			}

			return sketchList;
		}

		/// <summary>
		/// Returns indices into boundaryPoints, two per kept span: its start and the index before
		/// its stop. The outline is split first along its farthest-apart pair, then each arc at the
		/// point farthest from the line through its ends, until no point lies beyond maxKink. Null
		/// input, or no two points differing, gives an empty list.
		/// </summary>
		public static List<int> GetApproximatePolygonPoints(List<PointD> boundaryPoints, double maxKink)
		{
			if (boundaryPoints == null) return new List<int>();
			// Compared against squared distances: maxKink 2 gives 4, so a point 2.3 units off the
			// chord (5.29) forces a split.
			double kinkDistance = maxKink * maxKink;
			var polygon = new Polygon();
			var indexList = new List<int>();
			int boundaryCount = boundaryPoints.Count;
			LineSeg splitLine = GetGreatestSplitLine(boundaryPoints);
			if (splitLine == null) return new List<int>(); //should not get here with > 2 boundaryPoints
			var split0 = splitLine.P0;
			var split1 = splitLine.P1;
			// IndexOf returns the first matching point, so a repeated point maps to its earliest
			// index.
			int index0 = boundaryPoints.IndexOf(split0);
			int index1 = boundaryPoints.IndexOf(split1);
			var stack = new Stack<Tuple<int, int>>();
			stack.Push(new Tuple<int, int>(index1, index0));
			// The pair pushed last pops first, so the arc from index0 to index1 is handled before
			// the one wrapping back, and each split pushes its halves the same way to keep output
			// in boundary order.
			stack.Push(new Tuple<int, int>(index0, index1));
			while (stack.Count > 0)
			{
				var indexTuple = stack.Pop();
				int startIndex = indexTuple.Item1;
				int stopIndex = indexTuple.Item2;
				// An arc that wraps past the end gets its stop raised by the count so index
				// arithmetic runs forward, and SktMathExt.Circ maps it back before indexing: with
				// 10 points, arc 8 to 2 becomes 8 to 12.
				if (startIndex > stopIndex) { stopIndex += boundaryCount; }
				var startPoint = boundaryPoints[SktMathExt.Circ(startIndex, boundaryCount)];
				var stopPoint = boundaryPoints[SktMathExt.Circ(stopIndex, boundaryCount)];
				var splitOpposite = LineSeg.CreateExtended(startPoint, stopPoint,
					startPoint.DistanceSquared2D(stopPoint), LineSeg.ExtendDirection.Both);
				GetGreatestKinkDistanceSquared(boundaryPoints, stopIndex, boundaryCount, splitOpposite, startIndex,
					out var maxDistance, out var maxDistanceIndex);
				if (maxDistance.GT(kinkDistance))
				{
					if (maxDistanceIndex == -1) return new List<int>(); //should not be possible
					stack.Push(new Tuple<int, int>(maxDistanceIndex, stopIndex));
					stack.Push(new Tuple<int, int>(startIndex, maxDistanceIndex));
				}
				else
				{
					polygon.AddPoint(startPoint);
					indexList.Add(SktMathExt.Circ(startIndex, boundaryCount));
					indexList.Add(SktMathExt.Prev(stopIndex, boundaryCount));
				}
			}
			return indexList;
		}

		/// <summary>
		/// Scans only the points strictly between start and stop, through SktMathExt.Circ so the
		/// range may run past the end. maxDistanceIndex is the unwrapped loop index; with no
		/// interior points it stays -1 and the distance stays 0.
		/// </summary>
		private static void GetGreatestKinkDistanceSquared(List<PointD> boundaryPoints,
			int stopIndex, int boundaryCount, LineSeg splitLine, int startIndex,
			out double maxDistance, out int maxDistanceIndex)
		{
			maxDistance = 0.0;
			maxDistanceIndex = -1;
			for (int i = startIndex + 1; i < stopIndex; i++)
			{
				var pt = boundaryPoints[SktMathExt.Circ(i, boundaryCount)];
				double dist = splitLine.DistanceSquaredXY(pt);
				if (dist > maxDistance)
				{
					maxDistance = dist;
					maxDistanceIndex = i;
				}
			}
		}

		/// <summary>
		/// Checks every ordered pair, so cost grows with the square of the point count; the first
		/// pair reaching the greatest distance wins, and null comes back when the list is empty or
		/// all points coincide.
		/// </summary>
		private static LineSeg GetGreatestSplitLine(List<PointD> boundaryPoints)
		{
			double splitDistance = 0;
			LineSeg splitLine = null;
			for (int i = 0; i < boundaryPoints.Count; i++)
			{
				var pt0 = boundaryPoints[i];
				for (int j = 0; j < boundaryPoints.Count; j++)
				{
					var pt1 = boundaryPoints[j];
					double d = pt0.DistanceSquared2D(pt1);
					if (d > splitDistance)
					{
						splitLine = new LineSeg(pt0, pt1);
						splitDistance = d;
					}
				}
			}
			return splitLine;
		}

		/// <summary>
		/// For each segment whose outline has at least two points, splits the closed outline
		/// recursively as GetApproximatePolygonPoints does, then for every kept span adds the
		/// nearby boundary chord that best matches it. A null or empty dictionary returns null.
		/// </summary>
		public static LineSegs GetRotationLines(Dictionary<int, ImageSegment> segments, double maxKink)
		{
			if (segments == null || segments.Count == 0) return null;

			double kinkDistance = maxKink * maxKink;
			var returnVal = new LineSegs();
			foreach (var segment in segments.Values)
			{
				var polygon = new Polygon();
				var boundaryList = segment.Boundary;
				// Boundary is flat x,y pairs; four or more values mean at least two points.
				if (boundaryList == null || boundaryList.Count <= 3) { continue; }

				int boundaryCount = boundaryList.Count;
				var boundaryPoints = new List<PointD>(boundaryCount);
				for (int j = 0; j < boundaryCount - 1; j += 2)
				{
					int x = boundaryList[j];
					int y = boundaryList[j + 1];
					boundaryPoints.Add(new PointD(x, y));
				}

				var split0 = boundaryPoints[0];
				polygon.AddPoint(split0);
				double splitDistance = 0;
				// The split starts at the point farthest from point 0; if every point equals point
				// 0, splitIndex stays -1 and the whole call returns null, dropping lines from
				// earlier segments.
				int splitIndex = -1;
				int boundaryCount1 = boundaryPoints.Count;
				for (int i = 1; i < boundaryCount1; i++)
				{
					var split1 = boundaryPoints[i];
					double d = split0.Distance2D(split1);
					if (d > splitDistance)
					{
						splitDistance = d;
						splitIndex = i;
					}
				}
				if (splitIndex == -1) return null;
				var stack = new Stack<Tuple<int, int>>();
				// Stop index boundaryCount1 wraps to point 0 through Circ, closing the outline.
				// Start indices always stay below the point count, so boundaryPoints[startIndex]
				// needs no wrapping.
				stack.Push(new Tuple<int, int>(splitIndex, boundaryCount1));
				stack.Push(new Tuple<int, int>(0, splitIndex));
				while (stack.Count > 0)
				{
					var indexTuple = stack.Pop();
					int startIndex = indexTuple.Item1;
					int stopIndex = indexTuple.Item2;
					PointD startPoint = boundaryPoints[startIndex];
					PointD stopPoint = boundaryPoints[SktMathExt.Circ(stopIndex, boundaryCount1)];
					LineSeg splitOpposite = LineSeg.CreateExtended(startPoint, stopPoint,
						startPoint.DistanceSquared2D(stopPoint),
						LineSeg.ExtendDirection.Both);
					GetGreatestKinkDistanceSquared(boundaryPoints, stopIndex, boundaryCount1,
						splitOpposite, startIndex, out var maxDistance, out var maxDistanceIndex);
					if (maxDistance.GT(kinkDistance))
					{
						if (maxDistanceIndex == -1) return null; //should not be possible
						stack.Push(new Tuple<int, int>(maxDistanceIndex, stopIndex));
						stack.Push(new Tuple<int, int>(startIndex, maxDistanceIndex));
					}
					else
					{
						polygon.AddPoint(stopPoint);

						double splitAngle = new LineSeg(startPoint, stopPoint).GetVectorXY().Angle360;
						// Tries chords from any point up to 5 indices either side of the start to
						// any point up to 5 either side of the stop, 121 in all, wrapping around
						// the outline.
						const int searchEachSide = 5;
						int startSearch0 = startIndex - searchEachSide;
						int startSearch1 = startIndex + searchEachSide;
						int stopSearch0 = stopIndex - searchEachSide;
						int stopSearch1 = stopIndex + searchEachSide;
						var searchLines = new LineSegs();
						int searchHits = 0;
						LineSeg searchLine = null;
						for (int i = startSearch0; i <= startSearch1; i++)
						{
							var startPoint2 = boundaryPoints[SktMathExt.Circ(i, boundaryCount1)];
							for (int j = stopSearch0; j <= stopSearch1; j++)
							{
								var stopPoint2 = boundaryPoints[SktMathExt.Circ(j, boundaryCount1)];
								var lineSeg = new LineSeg(startPoint2, stopPoint2);
								searchLines.Add(lineSeg);
								double searchAngle = lineSeg.GetVectorXY().Angle360;
								const double maxAngleDiff = 2.0;
								double diff = Math.Abs(splitAngle - searchAngle);
								// Only chords within 2 degrees of the span's direction are scored,
								// by how many span points from start up to stop lie on them; the
								// most hits wins, and the first wins a tie.
								if (diff > maxAngleDiff) { continue; }
								int currentHits = 0;
								for (int k = startIndex; k < stopIndex; k++)
								{
									var pt2 = boundaryPoints[k];
									if (lineSeg.IsPtOnSegXY(pt2)) { currentHits++; }
								}
								if (currentHits > searchHits)
								{
									searchHits = currentHits;
									searchLine = lineSeg;
								}
							}
						}
                        // If no chord passes the angle test or none has a hit, searchLine is still
                        // null and null is added.
                        returnVal.Add(searchLine);
					}
				}
			}
			return returnVal;
		}

		/// <summary>
		/// This method is looking for the next pixel that is a boundary member of the PixelImage image
		/// </summary>
		/// <param name="image"></param>
		/// <param name="id"></param>
		/// <param name="currentRow"></param>
		/// <param name="currentColumn"></param>
		/// <param name="priorNeighborRow"></param>
		/// <param name="priorNeighborColumn"></param>
		/// <param name="nextBoundaryMemberX"></param>
		/// <param name="nextBoundaryMemberY"></param>
		/// <returns></returns>
		public static bool FindNextBoundaryMember(int[][] image, int id, ref int currentRow, ref int currentColumn,
			ref int priorNeighborRow, ref int priorNeighborColumn, out int nextBoundaryMemberX, out int nextBoundaryMemberY)
		{
			// Walks the eight neighbours of the current pixel in GetNextPoint order, starting
			// after the prior neighbour and ending on it, until one holds id. On a hit the current
			// pixel moves there and the prior neighbour keeps the last position that did not
			// match, ready for the next call; a full ring without a hit returns false with 0,0.
			// There are no bounds checks, so the current pixel must not lie on the image edge.
			int startRow = priorNeighborRow;
			int startColumn = priorNeighborColumn;
			bool foundFirst = false;
			while (foundFirst == false)
			{
				int nextRow;
				int nextColumn;
				GetNextPoint(currentColumn, currentRow,
					priorNeighborColumn, priorNeighborRow, out nextColumn, out nextRow);

				// Check to see if we have reached our starting position to break the endless loop
				if (nextRow == startRow && nextColumn == startColumn) { foundFirst = true; }

				// Check if this is a boundary member of the same segment as the current entry
				if (image[nextRow][nextColumn] == id)
				{
					//this is a boundary member
					currentColumn = nextColumn;
					currentRow = nextRow;
					nextBoundaryMemberX = nextColumn;
					nextBoundaryMemberY = nextRow;
					return true;
				}
				priorNeighborRow = nextRow;
				priorNeighborColumn = nextColumn;
			}
			nextBoundaryMemberX = 0;
			nextBoundaryMemberY = 0;
			return false;
		}
		
		/// <summary>
		/// This method is looking for the next pixel that is a boundary member of the byte[] image
		/// </summary>
		/// <param name="image"></param>
		/// <param name="currentRow"></param>
		/// <param name="currentColumn"></param>
		/// <param name="priorNeighborRow"></param>
		/// <param name="priorNeighborColumn"></param>
		/// <param name="nextBoundaryMember"></param>
		/// <returns></returns>
		public static bool FindNextBoundaryMember(byte[][] image, ref int currentRow, ref int currentColumn,
			ref int priorNeighborRow, ref int priorNeighborColumn, out IntPoint nextBoundaryMember)
		{
			// Same ring walk as the int overload, but any value above zero counts as a member, and
			// the hit comes back as an IntPoint of column and row.
			int startRow = priorNeighborRow;
			int startColumn = priorNeighborColumn;
			bool foundFirst = false;
			while (foundFirst == false)
			{
				int nextRow;
				int nextColumn;
				GetNextPoint(currentColumn, currentRow,
					priorNeighborColumn, priorNeighborRow, out nextColumn, out nextRow);

				// Check to see if we have reached our starting position to break the endless loop
				if (nextRow == startRow && nextColumn == startColumn) { foundFirst = true; }

				// Check if this is a boundary member of the same segment as the current entry
				if (image[nextRow][nextColumn] > 0)
				{
					//this is a boundary member
					currentColumn = nextColumn;
					currentRow = nextRow;
					nextBoundaryMember = new IntPoint(nextColumn, nextRow);
					return true;
				}
				priorNeighborRow = nextRow;
				priorNeighborColumn = nextColumn;
			}
			nextBoundaryMember = new IntPoint(0, 0);
			return false;
		}

		/// <summary>
		/// This method finds the next neighbor for any center point by sending the center point, plus the x,y of the prior neighbor
		/// </summary>
		/// <param name="centerX"></param>
		/// <param name="centerY"></param>
		/// <param name="currentX"></param>
		/// <param name="currentY"></param>
		/// <param name="nextX"></param>
		/// <param name="nextY"></param>
		public static void GetNextPoint(int centerX, int centerY, int currentX, int currentY, out int nextX, out int nextY)
		{
			// Steps one place along the ring W, SW, S, SE, E, NE, N, NW and back to W, with rows
			// growing downward. Example: centre (5,5) and current (4,5), the west neighbour, give
			// (4,6).
			int westColumn = centerX - 1;
			int priorRow = currentY - 1;
			int nextRow = currentY + 1;


			if (currentY == centerY)
			{
				if (currentX == westColumn)
				{
					nextX = currentX;
					nextY = nextRow;
					return;
				}
				nextX = currentX;
				nextY = priorRow;
				return;
			}
			if (currentY == centerY - 1)
			{
				if (currentX == westColumn)
				{
					nextX = currentX;
					nextY = nextRow;
					return;
				}
				nextX = currentX - 1;
				nextY = currentY;
				return;
			}
			int eastColumn = currentX + 1;
			if (currentX == westColumn || currentX == centerX)
			{
				nextX = eastColumn;
				nextY = currentY;
				return;
			}
			nextX = currentX;
			nextY = priorRow;
		}

        /// <summary>
        /// Collects the positive ids other than currentId found in a square window of searchRadius
        /// around any boundary pixel; boundary is read as column,row pairs and a trailing odd value
        /// is ignored.
        /// </summary>
        public static HashSet<int> GetNeighborSegments(int[][] image, int currentId, List<int> boundary, int searchRadius)
		{
			var returnVal = new HashSet<int>();
			int count = boundary.Count - 1;
			for (int i = 0; i < count; i += 2)
			{
				int x = boundary[i];//column
				int y = boundary[i + 1];//row
				var neighborIds = GetNeighborSegments(image,x,y,searchRadius,currentId);
				returnVal.UnionWith(neighborIds);
			}
			return returnVal;
		}

		private static HashSet<int> GetNeighborSegments(int[][] image, int x, int y, int radius, int ignoreSegment)
		{
			var returnVal = new HashSet<int>();
			// The window runs from -radius up to radius, so it is centred on the pixel; radius 2
			// covers offsets -2 to 2.
			for (int i = -radius; i <= radius; i++)
			{
				if (y + i >= 0 && y + i < image.Length)
				{
					for (int j = -radius; j <= radius; j++)
					{
						if (x + j >= 0 && x + j < image[0].Length)
						{
							int imageValue = image[y + i][x + j];
							if (imageValue > 0 && imageValue != ignoreSegment)
							{
								returnVal.Add(imageValue);
							}
						}
					}
				}
			}
			return returnVal;
		}

		/// <summary>
		/// Sums the absolute differences of channels 1 and 2 only; channel 0 is not compared.
		/// Example: means with channels 1 and 2 of 100,50 and 104,47 differ by 4+3=7, which passes
		/// a threshold of 10. An id missing from the table throws KeyNotFoundException.
		/// </summary>
		public static bool IsCloseColor( int segId0, int segId1, double threshold)
		{
			var color0 = _averageColors[segId0];
			var color1 = _averageColors[segId1];
			float d1 = Math.Abs(color1[1] - color0[1]);
			float d2 = Math.Abs(color1[2] - color0[2]);
			float dis = d1 + d2;
			return dis <= threshold;
		}
		
		/// <summary>
		/// Each image row holds three floats per pixel, so column columnC of segmentMap lines up
		/// with floats index to index+2. Sums all three channels of every pixel with a positive id,
		/// then divides by that id's pixel count: pixels (10,20,30) and (20,40,50) give (15,30,40).
		/// Any earlier table is discarded.
		/// </summary>
		public static void InitializeAverageColors(float[][] image, int[][] segmentMap)
		{
			_averageColors = new Dictionary<int, float[]>();
			var segCount = new Dictionary<int, int>();
			for (int i = 0; i < image.Length; i++)
			{
				int index = 0;
				int columnC = 0;
				while (index < image[0].Length)
				{
					int id = segmentMap[i][columnC];
					if (id > 0)
					{
						float r = image[i][index + 0];
						float g = image[i][index + 1];
						float b = image[i][index + 2];
						if (!_averageColors.ContainsKey(id))
						{
							_averageColors.Add(id, new float[3]);
							segCount.Add(id, 0);
						}
						_averageColors[id][0] += r;
						_averageColors[id][1] += g;
						_averageColors[id][2] += b;
						segCount[id]++;
					}
					index += 3;
					columnC++;
				}
			}

			// Each count is at least 1, since an entry is created only together with its first
			// pixel.
			foreach (var kvp in _averageColors)
			{
				int id = kvp.Key;
				var color = kvp.Value;
				float count = segCount[id];
				color[0] /= count;
				color[1] /= count;
				color[2] /= count;
			}
		}

		/// <summary>
		/// Writes 0 into the top and bottom rows and the first and last columns of the caller's
		/// array.
		/// </summary>
		private static void SetImageEdgesToZero(int[][] segmentImage, int width, int height)
		{
			int index = 0;
			for (int k = 0; k < width; k++)
			{
				segmentImage[index][k] = 0;
			}
			index = height - 1;
			for (int k = 0; k < width; k++)
			{
				segmentImage[index][k] = 0;
			}
			for (index = 0; index < height; index++)
			{
				segmentImage[index][0] = 0;
				segmentImage[index][width - 1] = 0;
			}
		}
	}
}
