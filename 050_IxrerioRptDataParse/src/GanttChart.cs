#region Using statements

using System;
using System.Collections.Generic;
using System.Windows;
using Core.Sys;
using Ixrerio.Busi.ProjMan;

#endregion

namespace Ixrerio.Rpt.DataParse
{
    /// <summary>
    /// A class for encapsulating a gantt chart
    /// </summary>
    public class GanttChart
    {
        #region Members
            /// <summary>
            /// The for right hand data
            /// </summary>
            [NotNull]
            public GanttChartSection ChartRows { get; private set; }

            /// <summary>
            /// The for top data
            /// </summary>
            [NotNull]
            public GanttChartSection TopChartRows { get; private set; }

            /// <summary>
            /// Gets the total width of the row header.
            /// </summary>
            public double RowHeaderWidth { get; private set; }

            /// <summary>
            /// Gets the Height of each Top row.
            /// </summary>
            public double TopRowsHeight { get; private set; }

            /// <summary>
            /// Gets the width of the chart.
            /// </summary>
            public double TotalWidth { get; private set; }
        #endregion

        #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="GanttChart"/> class.
            /// </summary>
            public GanttChart()
            {
                // Clearing leaves both sections null. Until elements are inserted, SplitIntoPages
                // returns null.
                Clear();
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="GanttChart"/> class.
            /// </summary>
            /// <param name="elements">The elements.</param>
            public GanttChart([NotNull] List<DrawingElement> elements)
            {
                // Building clears any previous state first, so the chart reflects only this list.
                BuildChart(elements);
            }
        #endregion

        #region Methods
            /// <summary>
            /// Builds the chart.
            /// </summary>
            /// <param name="elements">The elements.</param>
            public void BuildChart([NotNull] List<DrawingElement> elements)
            {
                Clear();
                // An empty or null list leaves the chart cleared, and pagination then reports
                // failure.
                if (elements == null || elements.Count == 0)
                {
                    return;
                }

                foreach (var el in elements)
                {
                    Insert(el);
                }
            }

            /// <summary>
            /// Clears this instance.
            /// </summary>
            public void Clear()
            {
                ChartRows = null;
                TopChartRows = null;

                TopRowsHeight = 0;
                RowHeaderWidth = 0;
                TotalWidth = 0;
            }

            /// <summary>
            /// Inserts the specified element into the correct section/row(s).
            /// </summary>
            /// <param name="element">The element.</param>
            /// <returns>
            /// True if the element was successfully added, otherwise false.
            /// </returns>
            public bool Insert([NotNull] DrawingElement element)
            {
                // Excluded elements are dropped, and so is any location not listed below.
                if (element == null || element.Location == GanttChartElementLocation.Excluded)
                {
                    return false;
                }
                switch (element.Location)
                {
                    case GanttChartElementLocation.RowHeader:
                    case GanttChartElementLocation.Row:
                        {
                            // Row headers and rows share one section. The widest such element sets
                            // RowHeaderWidth, which every page reserves on the left.
                            if (ChartRows == null)
                            {
                                ChartRows = new GanttChartSection();
                            }
                            if (ChartRows.Add(element))
                            {
                                // Any element stored in ChartRows widens RowHeaderWidth, not only
                                // row headers.
                                if (RowHeaderWidth < element.Width)
                                {
                                    RowHeaderWidth = element.Width;
                                }
                                var rightEdge = element.Left + element.Width;
                                if (TotalWidth < rightEdge)
                                {
                                    TotalWidth = rightEdge;
                                }
                                return true;
                            }
                            return false;
                        }

                    // Header elements go into the row section but do not affect the row header
                    // width.
                    case GanttChartElementLocation.Header:
                        {
                            if (ChartRows == null)
                            {
                                ChartRows = new GanttChartSection();
                            }
                            if (ChartRows.Add(element))
                            {
                                var rightEdge = element.Left + element.Width;
                                if (TotalWidth < rightEdge)
                                {
                                    TotalWidth = rightEdge;
                                }
                                return true;
                            }
                            return false;
                        }

                    // Header-row elements make up the top band repeated on each page. Their lowest
                    // bottom edge becomes TopRowsHeight.
                    case GanttChartElementLocation.HeaderRow:
                        {
                            if (TopChartRows == null)
                            {
                                TopChartRows = new GanttChartSection();
                            }
                            if (TopChartRows.Add(element))
                            {
                                var bottomEdge = element.Top + element.Height;
                                if (TopRowsHeight < bottomEdge)
                                {
                                    TopRowsHeight = bottomEdge;
                                }
                                var rightEdge = element.Left + element.Width;
                                if (TotalWidth < rightEdge)
                                {
                                    TotalWidth = rightEdge;
                                }
                                return true;
                            }
                            return false;
                        }

                    default:
                        return false;
                }
            }

            /// <summary>
            /// Splits the chart into pages by dividing up the rows so that they fit onto pages.
            /// </summary>
            /// <param name="pageWidth">Width of the page (from the left).</param>
            /// <param name="pageHeight">Height of the page (from the top).</param>
            /// <returns></returns>
            [NotNull]
            public List<GanttChartSection> SplitIntoPages(float pageWidth, float pageHeight)
            {
                //Verify we have enough rows to actually split
                if (TopChartRows == null || pageWidth <= 0 || pageHeight <= 0)
                {
                    // Without a top band there is nothing to paginate against, so null is returned
                    // and the PDF is not produced.
                    return null;
                }

                //Verify our split is occurring some place reasonible
                if (pageWidth <= RowHeaderWidth || pageHeight <= TopRowsHeight)
                {
                    return null;
                }

                // Calculate splits
                var widths = CalculateRowSplits(pageWidth - RowHeaderWidth);
                var heights = CalculateColumnSplits(pageHeight - TopRowsHeight);

                // Perform splits
                var topSections = TopChartRows.SplitLengthwise(widths);
                if (ChartRows != null)
                {
                    var rowSections = ChartRows.SplitLengthwise(widths);

                    var sections = new List<GanttChartSection>();
                    for (var i = 0; i < rowSections.Count; i++)
                    {
                        // Every horizontal slice is cut again by height, giving one page per slice
                        // and band pair.
                        var splitSections = rowSections[i].SplitHeightwise(heights);

                        for (var j = 0; j < splitSections.Count; j++)
                        {
                            var chart = splitSections[j];

                            // Each vertical slice is shifted up to its own start and then down by
                            // the top band height. For example, a slice that starts at 500 with a
                            // top height of 40 moves by -460.
                            chart.Translate(0, j > 0 ? TopRowsHeight - heights[j - 1] : TopRowsHeight, true);
                            // The matching top band is added after the vertical shift, so the band
                            // itself is not moved down.
                            chart.Add(topSections[i]);
                            // Each horizontal slice is shifted left to its cut and right by the
                            // row-header width, so its content starts after the header column.
                            chart.Translate(i > 0 ? RowHeaderWidth - widths[i - 1] : RowHeaderWidth, 0, false);
                            sections.Add(chart);
                        }
                    }
                    return sections;
                }
                else
                {
                    // With no rows, each horizontal slice gives a page that holds only the top
                    // band.
                    var sections = new List<GanttChartSection>(topSections.Count);
                    for (var i = 0; i < topSections.Count; i++)
                    {
                        sections.Add(new GanttChartSection());
                        sections[i].Add(topSections[i]);
                        sections[i].Translate(i > 0 ? RowHeaderWidth - widths[i - 1] : RowHeaderWidth, 0, false);
                    }
                    return sections;
                }
            }

            /// <summary>
            /// Generates all the column-wise pagebreaks.
            /// </summary>
            /// <param name="pageHeight">Height of the page.</param>
            /// <returns></returns>
            [NotNull]
            private List<double> CalculateColumnSplits(double pageHeight)
            {
                var splits = new List<double>();

                if (ChartRows == null || ChartRows.Rows.Count <= 0)
                {
                    return splits;
                }

                // The chart is cut above the first normal row whose header crosses the page
                // bottom, and the next page then runs one page height from that row's top.
                var curHeight = pageHeight;
                foreach (var row in ChartRows.Rows)
                {
                    // Only normal rows can cause a cut. Other row types may still straddle a page
                    // edge.
                    if (row.Type == GanttChartRow.RowType.Normal)
                    {
                        var height = row.Header.Top + row.Header.Height;
                        if (row.Header.Top <= curHeight && height > curHeight)
                        {
                            splits.Add(row.Header.Top);
                            curHeight = row.Header.Top + pageHeight;
                        }
                    }
                }
                return splits;
            }

            /// <summary>
            /// Generates list of row splits
            /// </summary>
            /// <param name="pageWidth">Width of the page.</param>
            /// <returns></returns>
            [NotNull]
            private List<double> CalculateRowSplits(double pageWidth)
            {
                var splits = new List<double>();

                // With exactly two top rows, the chart is cut at fixed multiples of the page
                // width. A 2500 pt chart on 1000 pt pages gives cuts at 1000 and 2000.
                if (TopChartRows.Rows.Count == 2)
                {
                    var sections = (int)SysMath.Ceiling(TotalWidth / pageWidth);

                    for (var i = 1; i < sections; i++)
                    {
                        splits.Add(i * pageWidth);
                    }
                    return splits;
                }

                var curWidth = pageWidth;
                // Otherwise the cuts follow the last top row's cells, so a header cell is not
                // split across pages.
                var headerRow = TopChartRows.Rows[TopChartRows.Rows.Count - 1];
                for (var i = 0; i < headerRow.Elements.Count; i++)
                {
                    var element = headerRow.Elements[i];
                    var width = element.Left + element.Width;
                    // A cell that straddles the current page edge starts a new page.
                    if (element.Left <= curWidth && width > curWidth)
                    {
                        if (i == 0 || element.Width > pageWidth)
                        {
                            // When the first cell straddles the edge, or a cell is wider than the
                            // page, the cut falls at the page edge and the cell is checked again.
                            splits.Add(curWidth);
                            curWidth += pageWidth;
                            i--;
                        }
                        else
                        {
                            // Stepping back one cell re-checks this cell against the new edge.
                            i--;
                            curWidth = element.Left + pageWidth;
                            splits.Add(element.Left); // adds the element.left to the list.
                        }
                    }
                }
                return splits;
            }
        #endregion
    }
}
