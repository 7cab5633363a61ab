/*
 * Models one Gantt chart row as a header DrawingElement plus a list of elements that stays ordered
 * by Left edge when elements are added through Add. Rows compare by header Top, then by Height, so
 * sorting a list of rows orders them top to bottom. SplitHeightwise and SplitLengthwise cut a row
 * into several rows at vertical or horizontal positions, clipping the header and each element into
 * the bands they cross. Type is copied into every row made by cloning or splitting.
 */
using System;
using System.Collections.Generic;
using Core.Sys;

namespace Ixrerio.Busi.ProjMan
{
    public class GanttChartRow : IComparable<GanttChartRow>, IComparable<DrawingElement>
    {
        private DrawingElement m_Header;

        [NotNull]
        public DrawingElement Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy, so anything added through it skips the ordered insert
        /// that Add performs.
        /// </summary>
        [NotNull]
        public IList<DrawingElement> Elements
        {
            get { return _elements; }
        }

        public RowType Type { get; set; }

        private readonly List<DrawingElement> _elements = new List<DrawingElement>();

        private static readonly CompareLeft InsertCompare = new CompareLeft();

        private class CompareLeft : IComparer<DrawingElement>
        {
            public int Compare(DrawingElement leftOp, DrawingElement rightOp)
            {
                // Casting the difference to int drops the fraction, so Lefts of 10.4 and 10.0
                // compare as equal. Under checked, a difference outside the int range throws
                // OverflowException.
                return checked((int)(leftOp.Left - rightOp.Left));
            }
        }

        /// <summary>
        /// Returns false for null; otherwise it stores the result of element.Clone(), not the
        /// passed instance.
        /// </summary>
        public bool Add([NotNull] DrawingElement element)
        {
            if (element != null)
            {
                int insertAt = _elements.BinarySearch(element, InsertCompare);
                // The returned number can be negative if it was not found
                // The negative number will be the bitwise complement of the location of the next larger element
                // Therefore it is easy to get back the location to insert the element
                if (insertAt < 0)
                {
                    insertAt = ~insertAt;
                }
                else
                {
                    // BinarySearch may land on any of several equal entries, so this walks forward
                    // past all of them. With Lefts [0, 5, 5, 9] and a new Left of 5, the index
                    // ends at 3, so elements with equal Left stay in the order they were added.
                    while (insertAt < _elements.Count &&
                            InsertCompare.Compare(element, _elements[insertAt]) == 0)
                    {
                        // Advance until we are at the last spot where they are the same value
                        insertAt = checked(insertAt + 1);
                    }
                }

                _elements.Insert(insertAt, element.Clone());

                return true;
            }

            return false;
        }

        [NotNull]
        public GanttChartRow Clone()
        {
            var row = new GanttChartRow()
            {
                Header = Header.Clone()
                ,Type = Type
            } ;

            for (int index = 0; index < _elements.Count; index = checked(index + 1))
            {
                row._elements.Add(_elements[index].Clone());
            }

            return row;
        }

        public int CompareTo([NotNull] GanttChartRow other)
        {
            if (other == null) { return 1; }

            return CompareTo(other.Header);
        }

        /// <summary>
        /// A row with no header sorts first, and equal Tops are ordered by Height.
        /// </summary>
        public int CompareTo([NotNull] DrawingElement other)
        {
            if (other == null)
            {
                if (Header != null) { return 1; }
                return 0;
            }
            else if (Header == null) { return -1; }

            int result = SysMath.CompareDoubles(Header.Top, other.Top);

            if (result == 0)
            {
                result = SysMath.CompareDoubles(Header.Height, other.Height);
            }

            return result;
        }

        [NotNull]
        public List<GanttChartRow> SplitHeightwise([NotNull] List<double> splitPoints)
        {
            // A single point outside the header's span returns this row itself, not a copy.
            if (splitPoints == null || splitPoints.Count == 0 ||
                    (splitPoints.Count == 1 && (splitPoints[0] < Header.Top || splitPoints[0] > Header.Top + Header.Height)))
            {
                return new List<GanttChartRow>() { this };
            }

            var toReturn = new List<GanttChartRow>();

            // The first pass cuts the header at each point in turn, keeping the lower remainder as
            // the next piece to cut. A header at Top 0, Height 100 with points [40, 70] yields
            // rows for 0 to 40, 40 to 70 and 70 to 100.
            DrawingElement top, bottom = null, original = Header;

            foreach (double splitPoint in splitPoints)
            {
                if (SplitHorizontally(original, splitPoint, out top, out bottom))
                {
                    toReturn.Add(new GanttChartRow() { Header = top, Type = Type });
                    original = bottom;
                }
                else if (top == null)
                {
                    // A band lying wholly above the header gets a null entry, so row indexes stay
                    // aligned with point indexes.
                    toReturn.Add(null);
                    original = bottom;
                }
                else
                {
                    // The header ends at or before this point, so later bands get no row.
                    toReturn.Add(new GanttChartRow() { Header = top, Type = Type });
                    break;
                }
            }

            // The remainder left after the last point becomes the final row.
            if (bottom != null)
            {
                toReturn.Add(new GanttChartRow() { Header = bottom, Type = Type });
            }

            // The second pass clips each element band by band. The final row, whose index equals
            // the number of points, uses double.MaxValue as its bound, so any leftover part lands
            // there.
            foreach (DrawingElement element in _elements)
            {
                original = element;
                for (int v = 0; v < toReturn.Count; v = checked(v + 1))
                {
                    var splitPoint = v == splitPoints.Count ? double.MaxValue : splitPoints[v];

                    if (SplitHorizontally(original, splitPoint, out top, out bottom))
                    {
                        toReturn[v]._elements.Add(top);
                        original = bottom;
                    }
                    else if (top == null)
                    {
                        original = bottom;
                    }
                    else
                    {
                        // An element ending at or above this point goes in whole, as the same
                        // instance this row holds, not a clone.
                        toReturn[v]._elements.Add(top);
                        break;
                    }
                }
            }

            return toReturn;
        }

        [NotNull]
        public List<GanttChartRow> SplitLengthwise([NotNull] List<double> splitPoints)
        {
            if (splitPoints == null || splitPoints.Count == 0)
            {
                return new List<GanttChartRow>() { this };
            }

            var toReturn = new List<GanttChartRow>(splitPoints.Count + 1);

            for (int index = 0; index <= splitPoints.Count; index = checked(index + 1))
            {
                toReturn.Add(new GanttChartRow()
                {
                    Header = Header.Clone(),
                    Type = Type
                });
            }

            foreach (DrawingElement element in _elements)
            {
                int toReturnInd = 0, splitPointsInd = 0;
                double leftSplitPoint = splitPoints[splitPointsInd];
                double elementRight = element.Left + element.Width;

                // Finds the band holding the element's Left edge by walking the points from the
                // first, so the points are taken as ascending. Past the last point the bound
                // becomes double.MaxValue, which stops the search at the final row.
                for (; element.Left >= leftSplitPoint; leftSplitPoint = splitPointsInd == splitPoints.Count ? double.MaxValue : splitPoints[splitPointsInd])
                {
                    toReturnInd = checked(toReturnInd + 1);
                    splitPointsInd = checked(splitPointsInd + 1);
                }

                // Elements ending at or before the band's right bound go in whole, cloned by Add.
                if (elementRight <= leftSplitPoint)
                {
                    toReturn[toReturnInd].Add(element);
                }
                else
                {
                    DrawingElement left = element.Clone();
                    // Repeatedly cuts off the part before the next bound: the variable named right
                    // holds that piece and left keeps the rest. Left 30, Width 50 with points [40,
                    // 60] gives 30 to 40 in row 0, 40 to 60 in row 1, and 60 to 80 in row 2.
                    for (; left.Left + left.Width >= leftSplitPoint;
                            leftSplitPoint = splitPointsInd == splitPoints.Count ? double.MaxValue : splitPoints[splitPointsInd])
                    {
                        DrawingElement right = left.Clone();

                        right.Width = leftSplitPoint - right.Left;

                        left.Width -= leftSplitPoint - left.Left;

                        left.Left = leftSplitPoint;

                        toReturn[toReturnInd].Add(right);

                        toReturnInd = checked(toReturnInd + 1);
                        splitPointsInd = checked(splitPointsInd + 1);
                    }

                    toReturn[toReturnInd].Add(left);
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Add stored clones, so the instance once passed to Add is not itself in the list. Whether
        /// it matches depends on DrawingElement's equality.
        /// </summary>
        public bool Remove([NotNull] DrawingElement element)
        {
            return _elements.Remove(element);
        }

        /// <summary>
        /// Every element moves by the same amount, so the order by Left is kept.
        /// </summary>
        public void Translate(double x, double y, bool header)
        {
            if (header && Header != null)
            {
                Header.Left += x;
                Header.Top += y;
            }

            foreach (DrawingElement element in _elements)
            {
                element.Left += x;
                element.Top += y;
            }
        }

        /// <summary>
        /// Returns true only when Top is at or above the point and the bottom edge is below it.
        /// Otherwise one out value is the whole element, the same instance, and the other is null.
        /// Top 10, Height 30 split at 25 gives a top piece of Height 15 and a bottom piece at Top
        /// 25, Height 15.
        /// </summary>
        private static bool SplitHorizontally([NotNull] DrawingElement original, [NotNull] double splitPoint, [NotNull] out DrawingElement top
            , [NotNull] out DrawingElement bottom)
        {
            if (original == null)
            {
                top = null; bottom = null;
                return false;
            }
            else if (original.Top > splitPoint)
            {
                top = null;
                bottom = original;
                return false;
            }
            else if (original.Top + original.Height <= splitPoint)
            {
                top = original;
                bottom = null;
                return false;
            }

            top = original.Clone();
            top.Height = splitPoint - top.Top;

            bottom = original.Clone();
            bottom.Top = top.Top + top.Height;
            bottom.Height = original.Top + original.Height - splitPoint;

            return true;
        }

        // Add and Deduct: named by 050 (Ixrerio.Rpt.DataParse: the Gantt chart's PDF pages), which no version of the enum held; added at the end, no number moved.
        public enum RowType { Normal, Top, Multi, Add, Deduct }
    }
}
