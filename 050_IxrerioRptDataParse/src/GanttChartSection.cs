/*
 * Keeps Gantt chart rows in a list sorted by the rows' own comparison, inserting each one at its
 * binary search position. Elements are placed into the row whose header compares equal to them, or
 * start a new row. The section can be cut into pieces across page boundaries. Lengthwise, each row
 * splits itself. Heightwise, rows that cross a boundary are pushed down whole or split by the row.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Busi.ProjMan;

namespace Ixrerio.Rpt.DataParse
{
    public class GanttChartSection
    {
        public IList<GanttChartRow> Rows { [NotNull] get { return _rows; } }

        public GanttChartSection()
        {
        }

        /// <summary>
        /// Each row from the other section is cloned and inserted in sorted order. A null section
        /// adds nothing.
        /// </summary>
        public void Add([NotNull] GanttChartSection section)
        {
            if (section != null)
            {
                foreach (GanttChartRow row in section._rows)
                {
                    Add(row.Clone());
                }
            }
        }

        /// <summary>
        /// Rows without a header are rejected with false. An equal row goes after every row that
        /// compares equal, so insertion order among equals is kept. Example: in [A,B,B,C], a search
        /// for B that hits index 1 steps to 3, and the new B goes before C.
        /// </summary>
        public bool Add([NotNull] GanttChartRow row)
        {
            if (row != null && row.Header != null)
            {
                int index = _rows.BinarySearch(row);
                if (index < 0)
                    index = ~index;
                else
                {
                    do index++;
                    while (index < _rows.Count && _rows[index].CompareTo(row) == 0);
                }
                _rows.Insert(index, row);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The element is wrapped as the header of a probe row, so lookup compares by header. With
        /// no match, a header element starts a new row as its header. Any other element gets a
        /// copied header stripped of background, border, text and width, with the row type taken
        /// from Add or Deduct, and is added as the row's first element. With a match, a header
        /// element replaces the row's header and others are added to the row.
        /// </summary>
        public bool Add([NotNull] DrawingElement element)
        {
            if (element != null)
            {
                GanttChartRow dummyRow = new GanttChartRow { Header = element };
                int index = _rows.BinarySearch(dummyRow);
                if (index < 0)
                {
                    if (element.Location != GanttChartElementLocation.Header &&
                        element.Location != GanttChartElementLocation.FloatingHeader)
                    {
                        dummyRow.Header = element.Clone();
                        dummyRow.Header.Background = null;
                        dummyRow.Header.BorderBrush = null;
                        dummyRow.Header.Text = null;
                        dummyRow.Header.Width = 0;
                        if (element.Location == GanttChartElementLocation.Add)
                            dummyRow.Type = GanttChartRow.RowType.Add;
                        else if (element.Location == GanttChartElementLocation.Deduct)
                            dummyRow.Type = GanttChartRow.RowType.Deduct;
                        dummyRow.Add(element);
                    }

                    // BinarySearch returns the bitwise complement of the insertion point when
                    // nothing matches, so the complement gives the position that keeps the list
                    // sorted.
                    index = ~index;
                    _rows.Insert(index, dummyRow);
                }
                else if (element.Location == GanttChartElementLocation.Header ||
                    element.Location == GanttChartElementLocation.FloatingHeader)
                {
                    _rows[index].Header = element;
                }
                else
                {
                    _rows[index].Add(element);
                }

                return true;
            }

            return false;
        }

        [NotNull]
        public List<GanttChartSection> SplitLengthwise([NotNull] List<double> splitPoints)
        {
            // With no split points, the list holds this same section, not a copy.
            if (splitPoints == null || splitPoints.Count == 0)
            {
                return new List<GanttChartSection> { this };
            }

            // N split points give N+1 sections, and a row's i-th piece goes into section i.
            List<GanttChartSection> sections = new List<GanttChartSection>(splitPoints.Count + 1);
            for (int i = 0; i <= splitPoints.Count; i++)
            {
                sections.Add(new GanttChartSection());
            }

            foreach (GanttChartRow row in _rows)
            {
                List<GanttChartRow> splitRows = row.SplitLengthwise(splitPoints);
                for (int i = 0; i < splitRows.Count; i++)
                {
                    sections[i].Add(splitRows[i]);
                }
            }

            return sections;
        }

        [NotNull]
        public List<GanttChartSection> SplitHeightwise([NotNull] List<double> splitPoints)
        {
            if (splitPoints == null || splitPoints.Count == 0)
            {
                return new List<GanttChartSection> { this };
            }

            List<GanttChartSection> sections = new List<GanttChartSection>(splitPoints.Count + 1);
            for (int i = 0; i <= splitPoints.Count; i++)
            {
                sections.Add(new GanttChartSection());
            }

            for (int i = 0; i < _rows.Count; i++)
            {
                GanttChartRow row = _rows[i];
                DrawingElement header = row.Header;

                //figure out the min and max split points for the top of this row
                int minIndex = 0, maxIndex = 0;
                double maxPoint = splitPoints[maxIndex];
                while (header.Top >= maxPoint)
                {
                    minIndex++;
                    maxIndex++;
                    maxPoint = maxIndex == splitPoints.Count ? Double.MaxValue : splitPoints[maxIndex];
                }

                double bottom = header.Top + header.Height;
                //If this row is completely in one section don't break it up
                if (bottom <= maxPoint)
                {
                    sections[minIndex].Add(row);
                }
                //If this row is a normal or add row push it to the next section
                //and move its children and all items below it down
                else if (row.Type == GanttChartRow.RowType.Normal ||
                    row.Type == GanttChartRow.RowType.Add)
                {
                    // Example: top 180, height 40, split at 200. The bottom is 220, so offset is
                    // 20. The row moves to start at 200 and goes into the next section. Every
                    // later row in this section is shifted by 20 as well, so this section's rows
                    // are changed in place.
                    double offset = maxPoint - row.Header.Top;
                    row.Translate(0, offset, true);
                    sections[minIndex + 1].Add(row);
                    for (int j = i + 1; j < _rows.Count; j++)
                    {
                        _rows[j].Translate(0, offset, true);
                    }
                }
                else
                {
                    // Rows of other types are split by the row itself, and null pieces are left
                    // out.
                    List<GanttChartRow> splitRows = row.SplitHeightwise(splitPoints);
                    for (int j = 0; j < splitRows.Count; j++)
                    {
                        if (splitRows[j] != null)
                        {
                            sections[j].Add(splitRows[j]);
                        }
                    }
                }
            }

            return sections;
        }

        /// <summary>
        /// Shifts every row by the same amount. The headers flag is passed to each row.
        /// </summary>
        public void Translate(double x, double y, bool headers)
        {
            foreach (GanttChartRow row in _rows)
            {
                row.Translate(x, y, headers);
            }
        }

        private readonly List<GanttChartRow> _rows = new List<GanttChartRow>();
    }

}
