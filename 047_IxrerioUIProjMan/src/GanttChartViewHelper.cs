/*
 * Draws Gantt chart header rectangles and their centred text into the view, keeps clickable
 * polygons per chart location and sends a click on one to its element's PhaseButtonClicked,
 * renders panels to bitmaps, builds a paged PDF from schedule grids, and asks the user for PNG
 * file names. Callers clear the recorded areas with ResetDrawingSurface before a redraw so that
 * stale polygons stop reacting to clicks. PDF export runs CreateScheduleDetails, which lays out an
 * export view per presenter and then passes them to CreateDocument. CreateDocument walks groups
 * recursively through AddGroupRow, AddDataRows and AddCellValue.
 */
using Core.Sys;
using Core.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Telerik.Windows.Documents.FormatProviders.Pdf;
using Telerik.Windows.Documents.Layout;
using Telerik.Windows.Documents.Model;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Ixrerio.Busi.ProjMan;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    public class GanttChartViewHelper
    {
        #region Variables
        /// <summary>
        /// Receives every element drawn here; the constructor also casts it to Control to read font
        /// settings, so the view has to be a Control.
        /// </summary>
        private IGanttChartView _view;
        private Typeface _defaultTypeface;
        private FontFamily _defaultFontFamily;
        /// <summary>
        /// Hit-test polygons keyed by chart location; CheckMouseClick reads them and
        /// ResetDrawingSurface empties them.
        /// </summary>
        private Dictionary<GanttChartElementLocation, List<ClickableArea>> _clickableAreas;
        
        #endregion
        
        #region Construction and Initialization
        /// <summary>
        /// The typeface joins the fixed font family with the view control's style, weight and
        /// stretch, and is used only to measure header text.
        /// </summary>
        public GanttChartViewHelper([NotNull] IGanttChartView view)
        {
            _view = view;
            _defaultFontFamily = new FontFamily("Microsoft San Serif");
            _clickableAreas = new Dictionary<GanttChartElementLocation, List<ClickableArea>>();
            var control = _view as Control;
            _defaultTypeface = new Typeface(new FontFamily("Microsoft San Serif"), control.FontStyle, 
                                            control.FontWeight, control.FontStretch);
        }
        #endregion
        #region Redraw UI
        public void ResetDrawingSurface()
        {
            _clickableAreas.Clear();
        }

        /// <summary>
        /// Does nothing for a location that has no recorded areas.
        /// </summary>
        public void CheckMouseClick(Point mousePoint, GanttChartElementLocation location)
        {
            if(_clickableAreas.ContainsKey(location))
            {
                CheckMouseHitArea(_clickableAreas[location], mousePoint);
            }
        }

        /// <summary>
        /// Expects a Border whose Tag is a DrawingElement; DrawHeaderRectangleAndText sets that Tag
        /// and attaches this handler only when PhaseButtonClicked is set.
        /// </summary>
        private static void PhaseButtonMouseDown([NotNull] object sender, [NotNull] MouseButtonEventArgs e)
        {
            var border = sender as Border;
            var drawingElement = border.Tag as DrawingElement;
            drawingElement.PhaseButtonClicked(drawingElement);
        }

        public void DrawHeaderRectangleAndText([NotNull] DrawingElement element)
        {
            // Hit testing starts off so plain header rectangles ignore the mouse; it is switched
            // on below only for buttons and tooltips.
            var rect = new Border
            {
                Width = element.Width,
                Height = element.Height,
                Margin = new Thickness(element.Left, element.Top, 0, 0),
                BorderThickness = element.BorderThickness,
                BorderBrush = element.BorderBrush,
                Background = element.Background,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                IsHitTestVisible = false,
                CornerRadius = element.CornerRadius
            };

            if (element.PhaseButtonClicked != null)
            {
                rect.Tag = element;

                // WPF does not hit-test an element whose Background is null, so a white brush
                // makes the whole button area clickable.
                if (rect.Background == null)
                {
                    rect.Background = new SolidColorBrush(Colors.White);

                }

                rect.MouseDown += PhaseButtonMouseDown;
                rect.IsHitTestVisible = true;
            }

            if (element.ToolTip != null)
            {
                var t = new ToolTip();

                var sp = new StackPanel();

                // Each tooltip string becomes its own line in the stacked panel.
                foreach(var txt in element.ToolTip)
                {
                    sp.Children.Add(new TextBlock { Text = txt });

                }

                t.Content = sp;
                t.Placement = PlacementMode.Mouse;
                rect.IsHitTestVisible = true;
                rect.ToolTip = t;
            }

            this._view.AddFrameworkElementToView(element, rect);

            // Zero-sized elements get a border but no text.
            if (element.Width > 0 && element.Height > 0)
            {
                if (!String.IsNullOrEmpty(element.Text))
                {
                    // FormattedText is used here only to measure the text; the result is placed
                    // through a separate TextBlock.
                    var formattedText = new FormattedText(element.Text,
                                        Thread.CurrentThread.CurrentCulture,
                                        FlowDirection.LeftToRight, _defaultTypeface, 12, element.Background);

                    // Centres the text in the element, e.g. Height 30, Top 100 and text height 16
                    // give 15 - 8 + 100 = 107.
                    double txtTop = element.Height / 2 - formattedText.Height / 2 + element.Top;
                    double txtLeft = element.Width / 2 - formattedText.Width / 2 + element.Left;
                    // Text wider than the element is left-aligned 2 units in instead, e.g. Width
                    // 60 with text width 80 would otherwise start 10 units left of the element.
                    if (formattedText.Width > element.Width)
                    {
                        txtLeft = 2 + element.Left;
                    }

                    //Textblock only for displaying
                    var txt = new TextBlock
                    {
                        Text = element.Text,
                        Margin = new Thickness(txtLeft, txtTop, 0, 0),
                        FontFamily = _defaultFontFamily,
                        FontSize = 12,
                        HorizontalAlignment = HorizontalAlignment.Left,
                        VerticalAlignment = VerticalAlignment.Top,
                    };

                    this._view.AddFrameworkElementToView(element, txt);
                }
            }
        }
        #endregion

        #region MouseButtonClick

        /// <summary>
        /// Checks every area without stopping at the first hit, so overlapping areas each fire
        /// their element's click.
        /// </summary>
        private void CheckMouseHitArea([NotNull] List<ClickableArea> areas, [NotNull] Point mousePoint)
        {
            foreach (var area in areas)
            {
                if (PointInPolygon(mousePoint, area.Points))
                {
                    area.DrawingElement.PhaseButtonClicked(area.DrawingElement);
                }
            }
        }

        /// <summary>
        /// Even-odd crossing test: each edge whose x-range holds p and that lies at a larger Y than
        /// p at that x flips the result, so an odd count means inside. For the square
        /// (0,0),(10,0),(10,10),(0,10) and p=(5,5), only the edge from (10,10) to (0,10) passes:
        /// (5-10)*10 = -50 &lt; 0, so the result is true.
        /// </summary>
        private static bool PointInPolygon([NotNull] Point p, [NotNull] Point[] poly)
        {
            var a = false;
            // Fewer than three vertices cannot enclose an area, so the result is false.
            if (poly.Length < 3)
            {
                return a;
            }

            // Starting from the last vertex makes the first edge the one that closes the polygon.
            var q = new Point(poly[poly.Length - 1].X, poly[poly.Length - 1].Y);
            Point low, high;
            for (var i = 0; i < poly.Length; i++)
            {
                var p1 = new Point(poly[i].X, poly[i].Y);
                if (p1.X > q.X)
                {
                    low = q;
                    high = p1;
                }
                else
                {
                    low = p1;
                    high = q;
                }

                // The half-open test (one end strictly left of p, the other at or right of it)
                // counts a vertex on the vertical line once. low and high put the edge in
                // left-to-right order, so the X difference is positive here. The long casts cut
                // fractions toward zero.
                if (p1.X < p.X == p.X <= q.X &&
                    ((long)p.Y - (long)low.Y) * (long)(high.X - low.X) < ((long)high.Y - (long)low.Y) * (long)(p.X - low.X))
                {
                    a = !a;
                }

                q = p1;
            }

            return a;
        }

        #endregion

        #region Remote Image Renderer
        /// <summary>
        /// Paints a VisualBrush of the panel into a DrawingVisual and renders that into a 96 dpi
        /// Pbgra32 bitmap sized to the panel. Returns null when the panel's descendant bounds are
        /// empty.
        /// </summary>
        [NotNull]
        public static RenderTargetBitmap RenderImage([NotNull] Panel visual)
        {
            Rect bounds = VisualTreeHelper.GetDescendantBounds(visual);
            // Offset is the actual size minus the content size, e.g. ActualWidth 800 and bounds
            // width 750 place the content 50 units from the left.
            Point mVisualPosition = new Point((visual.ActualWidth - bounds.Width), (visual.ActualHeight - bounds.Height));

            if(!bounds.IsEmpty)
            {
                // The int casts cut fractional sizes, e.g. 800.6 becomes 800 pixels.
                var renderBitmap = new RenderTargetBitmap((int)visual.ActualWidth, (int)visual.ActualHeight, 96, 96, PixelFormats.Pbgra32);

                var drawingVisual = new DrawingVisual();
                using(DrawingContext drawingContext = drawingVisual.RenderOpen())
                {
                    var visBrush = new VisualBrush(visual);
                    drawingContext.DrawRectangle(visBrush, null, new Rect(mVisualPosition, bounds.Size));
                }
                renderBitmap.Render(drawingVisual);

                return renderBitmap;
            }

            return null;
        }//END RenderImage
        #endregion

        #region PDF Creation
        /// <summary>
        /// Builds one section per schedule, holding a title paragraph and then a table. It adds a
        /// header row when the grid shows headers, then either recursive group rows or flat data
        /// rows.
        /// </summary>
        [NotNull]
        public static RadDocument CreateDocument([NotNull] List<ScheduleListExportView> grids)
        {
            var document = new RadDocument();

            foreach (var gridSchedule in grids)
            {
                var grid = gridSchedule.DataGrid;
                // Only bound columns are exported, in on-screen DisplayIndex order.
                var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
                var table = new Table();

                var section = new Section();
                var title = new Paragraph();
                title.Inlines.Add(new Span(gridSchedule.ScheduleName));
                section.Blocks.Add(title);
                section.Blocks.Add(table);
                document.Sections.Add(section);

                if (grid.ShowColumnHeaders)
                {
                    var headerRow = new TableRow();
                    // When grouped, a leading indent cell 20 wide per group descriptor (two
                    // descriptors give 40) keeps header cells lined up with the indent cell of
                    // each data row.
                    if (grid.GroupDescriptors.Count > 0)
                    {
                        TableCell headerCell = new TableCell();
                        //We assume that all group decriptors are for the first column
                        headerCell.PreferredWidth = new TableWidthUnit(grid.GroupDescriptors.Count * 20);
                        headerCell.Background = HeaderBackground;

                        headerRow.Cells.Add(headerCell);
                    }

                    for (int j = 0; j < columns.Count; j++)
                    {
                        TableCell headerCell = new TableCell();
                        headerCell.Background = HeaderBackground;
                        // Header text comes from the column's UniqueName.
                        AddCellValue(headerCell, columns[j].UniqueName, true);
                        headerCell.PreferredWidth = new TableWidthUnit((float)columns[j].ActualWidth);

                        headerRow.Cells.Add(headerCell);
                    }

                    table.Rows.Add(headerRow);
                }

                // With no groups, the grid's items are written as flat rows.
                if (grid.Items.Groups != null)
                {
                    for (int i = 0; i < grid.Items.Groups.Count; i++)
                    {
                        AddGroupRow(table, grid.Items.Groups[i] as QueryableCollectionViewGroup, columns, grid);
                    }
                }
                else
                {
                    AddDataRows(table, grid.Items, columns, grid);
                }
            }

            return document;
        }

        /// <summary>
        /// Writes one row per item, with each column's value taken through GetValueForItem. A null
        /// value becomes an empty string, which AddCellValue then writes as a space.
        /// </summary>
        private static void AddDataRows([NotNull] Table table, [NotNull] IList items, [NotNull] IList<GridViewBoundColumnBase> columns, [NotNull] RadGridView grid)
        {

            for (int i = 0; i < items.Count; i++)
            {
                var rowItem = items[i];
                TableRow dataRow = new TableRow();

                if (grid.GroupDescriptors.Count > 0)
                {
                    var emptyCell = new TableCell();
                    //We assume that all group decriptors are for the first column
                    emptyCell.PreferredWidth = new TableWidthUnit(grid.GroupDescriptors.Count * 20);
                    emptyCell.Background = RowBackground;

                    dataRow.Cells.Add(emptyCell);
                }

                for (int j = 0; j < columns.Count; j++)
                {
                    var currentColumn = columns[j];
                    var value = currentColumn.GetValueForItem(rowItem);
                    TableCell dataCell = new TableCell();
                    AddCellValue(dataCell, value != null ? value.ToString() : string.Empty, false);
                    dataCell.PreferredWidth = new TableWidthUnit((float)currentColumn.ActualWidth);
                    dataCell.Background = RowBackground;

                    dataRow.Cells.Add(dataCell);
                }

                table.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// Writes one header row per group and indents it by 20 per ancestor level. It then either
        /// recurses into subgroups or, at leaf groups, writes the group's items as data rows.
        /// </summary>
        private static void AddGroupRow([NotNull] Table table, [NotNull] QueryableCollectionViewGroup group, 
                                        [NotNull] IList<GridViewBoundColumnBase> columns, [NotNull] RadGridView grid)
        {
            var groupRow = new TableRow();
            int level = GetGroupLevel(group);

            if (level > 0)
            {
                var emptyCell = new TableCell();
                emptyCell.PreferredWidth = new TableWidthUnit(level * 20);
                emptyCell.Background = GroupHeaderBackground;

                groupRow.Cells.Add(emptyCell);
            }

            var groupCell = new TableCell();
            groupCell.Background = GroupHeaderBackground;
            // The group cell fills the rest of the row, e.g. 5 columns, grouped (+1), level 1 (-1)
            // gives span 5 after the indent cell; a top-level group has no indent cell and spans
            // all 6.
            groupCell.ColumnSpan = columns.Count + (grid.GroupDescriptors.Count > 0 ? 1 : 0) - (level > 0 ? 1 : 0);
            AddCellValue(groupCell, group.Key != null ? group.Key.ToString() : string.Empty, false);

            // Each aggregate result is added as another paragraph inside the same group cell.
            foreach (var aggregateResult in group.AggregateResults)
            {
                AddCellValue(groupCell, aggregateResult.FormattedValue != null ? aggregateResult.FormattedValue.ToString() : string.Empty, false);
            }

            groupRow.Cells.Add(groupCell);

            table.Rows.Add(groupRow);

            if (group.HasSubgroups)
            {
                foreach (var subgroup in group.Subgroups)
                {
                    AddGroupRow(table, subgroup as QueryableCollectionViewGroup, columns, grid);
                }
            }
            else
            {
                AddDataRows(table, group.Items, columns, grid);
            }
        }

        /// <summary>
        /// Each call adds a new paragraph, so repeated calls on one cell stack lines. Headers are
        /// centred, bold and 9 pt; other cells are 8 pt.
        /// </summary>
        private static void AddCellValue([NotNull] TableCell cell, [NotNull] string value, bool isHeader)
        {
            Paragraph dataCellParagraph = new Paragraph();
            cell.Blocks.Add(dataCellParagraph);
            Span dataCellSpan = new Span();
            if (isHeader)
            {
                dataCellParagraph.TextAlignment = RadTextAlignment.Center;
                dataCellSpan.FontWeight = FontWeights.Bold;
                dataCellSpan.FontSize = 9;
            }
            else
            {
                dataCellSpan.FontSize = 8;
            }
            // Empty text is replaced by a single space so that the span never holds an empty
            // string.
            dataCellSpan.Text = string.IsNullOrEmpty(value) ? " " : value;
            dataCellParagraph.Inlines.Add(dataCellSpan);
        }

        /// <summary>
        /// Counts ancestors: a top-level group returns 0 and its direct subgroup returns 1.
        /// </summary>
        private static int GetGroupLevel([NotNull] IGroup group)
        {
            var result = 0;

            var current = group.ParentGroup;
            while (current != null)
            {
                result++;
                current = current.ParentGroup;
            }

            return result;
        }

        private static Color HeaderBackground = Color.FromArgb(0xff, 220, 220, 220);
        private static Color GroupHeaderBackground = Color.FromArgb(0xFF, 216, 216, 216);
        private static Color RowBackground = Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// Lays out one export view per presenter and converts them to a landscape, paged document.
        /// The PDF bytes are stored on the upload presenter.
        /// </summary>
        public static void CreateScheduleDetails([NotNull] UploadToXAPresenter uploadPresenter, [NotNull] List<ScheduleListPresenter> presenters)
        {
            var lstScheduleExport = new List<ScheduleListExportView>();

            foreach (var presenter in presenters)
            {
                var exportView = new ScheduleListExportView();
                exportView.ScheduleDoc = presenter.ScheduleDocument;
                // An unbounded measure and arrange gives the grid columns the ActualWidth values
                // that CreateDocument copies into cell widths; before layout WPF reports them as
                // 0.
                exportView.Measure(new Size(Double.MaxValue, Double.MaxValue));
                exportView.Arrange(new Rect(0, 0, Double.MaxValue, Double.MaxValue));
                exportView.UpdateLayout();

                lstScheduleExport.Add(exportView);
            }

            var document = CreateDocument(lstScheduleExport);
            document.SectionDefaultPageOrientation = PageOrientation.Landscape;
            document.LayoutMode = DocumentLayoutMode.Paged;
            // The paged layout has to be measured and arranged before the PDF provider exports it.
            document.Measure(RadDocument.MAX_DOCUMENT_SIZE);
            document.Arrange(new RectangleF(PointF.Empty, document.DesiredSize));

            var pdfFormatProvider = new PdfFormatProvider();

            using (var stream = new System.IO.MemoryStream())
            {
                pdfFormatProvider.Export(document, stream);

                // ToArray copies the whole stream contents whatever the current position.
                byte[] pdfArray = stream.ToArray();
                uploadPresenter.ScheduleDetailPDF = pdfArray;
            }
        }

        #endregion

        #region SaveFile

        /// <summary>
        /// Only picks a file name: it stores the name on bitmaps when the dialog returns true, and
        /// returns false on cancel or when the dialog returns null.
        /// </summary>
        public bool ExportImageFiles(GanttChartRenderTargetBitmaps bitmaps)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.AddExtension = true;
            dialog.DefaultExt = ".png";
            dialog.Filter = "PNG Image (.png)|*.png";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                bitmaps.FileName = dialog.FileName;
            }

            return result == true;
        }

        /// <summary>
        /// Same flow as ExportImageFiles, except that AddExtension is not set here.
        /// </summary>
        public bool ExportSingleImage(GanttChartRenderTargetBitmaps bitmaps)
        {
            Microsoft.Win32.SaveFileDialog dialog = new Microsoft.Win32.SaveFileDialog();
            dialog.DefaultExt = ".png";
            dialog.Filter = "PNG Image (.png)|*.png";
            var result = dialog.ShowDialog();
            if (result == true)
            {
                bitmaps.FileName = dialog.FileName;
            }

            return result == true;
        }
        #endregion
    }
}
