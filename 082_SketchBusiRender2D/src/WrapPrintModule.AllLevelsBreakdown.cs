/*
 * Prints every level of each proposed structure on one page together with an area breakdown table.
 * PrintAllLevelsWithBreakdown refreshes each level's surfaces and collects its LevelPrintData
 * through AreaCalcs. It turns that data into the out list of Area records with LoadAreas and gives
 * half of the clip height to PrintAreaBreakDown. It then picks a grid (CalcLevelPrintArrangement,
 * CalcLevelPrintBounds), a scale (CalcLevelPrintScale) and cell sizes (CenterLevels) before
 * drawing each level into its cell. The LevelPrintData list is shared state: CenterLevels rewrites
 * its widths and heights, and SetupUnlistedCount writes each room's DisplayCount, which
 * PrintAreaBreakDown reads to decide which polygons get their own line. The compass helpers build
 * a rotated, scaled north marker in model space and draw it through a DisplayParams engine.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Xml.Linq;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using SKU = System.Int32;

using Res = Sketch.Data.Res.RC;
using Color = System.Drawing.Color;

namespace Sketch.Busi.Render2D
    {
public partial class WrapPrintModule : IPrint
    {
    /// <summary>
    /// Fills areas with one entry per area polygon of every proposed level and draws the page into
    /// graphics inside clipRect. clipRect is reassigned below, and reassigning the parameter does
    /// not affect the caller. forReport is passed straight on to PrintLevelToDisplay.
    /// </summary>
    public void PrintAllLevelsWithBreakdown(
        Document pDoc,
        Graphics graphics,
        Rect clipRect,
        out List<Sketch.Interface.Area> areas,
        bool forReport
        )
        {
        View printView = pDoc.GetDefaultLevelPrintView();

        Rend2dWin engine = new Rend2dWin();
        DisplayParams dp = new DisplayParams(16u, printView, engine);

        //d4189: get rid of "transparent" structure tints in printing and screenshots
        //d4383
        dp.view.SetDisplayFlag(2u, false);
        dp.view.SetDisplayFlag(8192u, true);

        //d4189: work on each level of each structure
        List<Structure> structures = new List<Structure>();
        // Structures are taken in the order ChildrenOfType returns them. That order, then each
        // structure's level order, fixes the order of levelPrintDatas, and through it the grid
        // order, the breakdown order and the order of areas.
        structures.AddRange(pDoc.ChildrenOfType<Structure>());
        Level firstLevelFound = null;
        //d4099: update surfaces first - this is normally done in Level.Draw but we are doing 
        //       in the wrong order - as it calls display with an empty engine
        //  Do this for any calculations
        int structureCount = structures.Count;
        //d3398: support area breakdown data calc'd, too
        List<LevelPrintData> levelPrintDatas = new List<LevelPrintData>();
        for (int i = 0; i < structureCount; ++i)
            {
            Structure structure = structures[i];
            // Only proposed structures are printed; levels of any other StructureType are not
            // refreshed, measured or listed.
            if (structure.StructureType != StructureType.Proposed)
                continue;

            var levels = new List<Level>(structure.GetLevels());
            int levelCount = levels.Count;
            for (int j = 0; j < levelCount; ++j)
                {
                Level level = levels[j];
                if (firstLevelFound == null)
                    firstLevelFound = level;
                SktIDs levelPath = level.GetPathIDs();
                UpdateWallSurfacesVisitor usVisitor = new UpdateWallSurfacesVisitor(true, levelPath);
                // Wall surfaces for this level's path are refreshed through the visitor before
                // level.UpdateSurfaces. Both run before AreaCalcs, so the area polygons come from
                // current surfaces.
                pDoc.Entertain(usVisitor);
                level.UpdateSurfaces();
                //d3398: calc area info
                AreaCalcs areaCalcs = new AreaCalcs(level);
                // The returned LevelPrintData supplies the Name, Width, Height, LevelID and Rooms
                // that every later step reads by index.
                LevelPrintData levelData = areaCalcs.GetLevelData(false);
                levelPrintDatas.Add(levelData);
                } // end of for j levels
            } // end of for i structures

        //d4234
        LoadAreas(levelPrintDatas, out areas, pDoc.GetIsMetric());

        Pen blackPen = new Pen(Color.Black, 2.0f);
        SolidBrush brush = new SolidBrush(Color.Black);
        // The outer frame uses the full clip rect, before it is split between the breakdown and
        // the levels.
        graphics.DrawRectangle(blackPen, (float)clipRect.X, (float)clipRect.Y, (float)clipRect.Width, (float)clipRect.Height);

        // moved to here so don't draw over report margins
        Rect areaBreakDownClipRect = new Rect((int)clipRect.X, (int)clipRect.Y, (int)clipRect.Width, (int)clipRect.Height);
        //sizes etc of boxes
        areaBreakDownClipRect = areaBreakDownClipRect.ZoomVertical(clipRect.Height / 2.0);
        // Whatever ZoomVertical does to the position, the breakdown box's height is forced to
        // exactly half the clip height.
        areaBreakDownClipRect = new Rect(areaBreakDownClipRect.X,
            areaBreakDownClipRect.Y, areaBreakDownClipRect.Width, clipRect.Height / 2.0);
        // draw it - added clippedRect so area breakdown boundary is respected.
        PrintAreaBreakDown(graphics, areaBreakDownClipRect, levelPrintDatas);
        // The level drawings keep the original top-left corner and get the remaining height; for
        // example, a 1000 pixel tall clip rect leaves 500 pixels for levels.
        clipRect = new Rect(clipRect.X, clipRect.Y, clipRect.Width,
            clipRect.Height - areaBreakDownClipRect.Height);
        // END of for can be done first since area breakdown fixed size

        /// orientation & size calcs:
        int rows, cols;
        // Rows and columns are chosen from the level count alone, and for two levels from their
        // summed sizes; CalcLevelPrintBounds may then swap them.
        CalcLevelPrintArrangement(levelPrintDatas, out rows, out cols);
        PointD levelBounds;
        CalcLevelPrintBounds(levelPrintDatas, ref rows, ref cols, clipRect, out levelBounds);
        // DpiX is used for both axes in every pixel and model unit conversion below.
        double pixelsPerInch = graphics.DpiX;           // d3403
        double calcedScale;
        CalcLevelPrintScale(pixelsPerInch, clipRect, levelBounds, out calcedScale);
        // scaler, passed to PrintLevelToDisplay, is calcedScale multiplied by 1.15; cell placement
        // below keeps using calcedScale itself.
        double scaler = calcedScale * 1.15;
        // levelBounds is replaced by the level area's pixel size converted to model units at
        // calcedScale. CenterLevels therefore widens each row to that width rather than to the
        // widest row.
        levelBounds = new PointD(SysCore.PixelsToSKU((int)clipRect.Width, (int)pixelsPerInch, calcedScale),
            SysCore.PixelsToSKU((int)clipRect.Height, (int)pixelsPerInch, calcedScale), levelBounds.Z);
        // CenterLevels rewrites Width and Height in levelPrintDatas. The drawing loop relies on
        // every entry of a row then having that row's height.
        CenterLevels(levelPrintDatas, rows, cols, levelBounds); // adjusts patterns etc

        //d3399: draw border around clip rect to verify size etc
        graphics.DrawRectangle(blackPen, (int)clipRect.X, (int)clipRect.Y, (int)clipRect.Width, (int)clipRect.Height);
        // start is restored after the loop, which removes all the translations made below.
        GraphicsState start = graphics.Save();
        // translate so 0, 0 is in upper left;
        float xTranslate = -(float)clipRect.Width / 2.0f;
        float yTranslate = -(float)clipRect.Height / 2.0f;
        // This offset is cancelled by the clipRect.Width / 2 and clipRect.Height / 2 added when
        // the name is placed, so the accumulated translations alone give each cell's position
        // relative to clipRect's top-left.
        graphics.TranslateTransform(xTranslate, yTranslate);

        //d3398: changed to remove the residue and fill pattern backgrounds. Fixes "Level Not Found"
        // issues
        int processed = 0;
        int levelCount2 = levelPrintDatas.Count;
        // Holds the previous row's height (0 before the first row) and is used to step from one
        // row's center to the next.
        double lastColumnHeight = 0.0;
        for (int row = 0; row < rows; ++row)
            {
            // Reset for each row, so the first cell steps only half its own width from the row's
            // left edge.
            double lastWidth = 0.0;
            GraphicsState columnStart = null;
            for (int col = 0; col < cols; ++col)
                {
                // The last row may be partly filled; the loop stops once all levels are placed.
                // For example, 3 levels in a 2 by 2 grid leave the last cell empty.
                if (processed >= levelCount2)
                    break;

                // processed walks levelPrintDatas in row-major order, the same order
                // GetPrintBounds and CenterLevels used.
                LevelPrintData printData = levelPrintDatas[processed++];
                if (col == 0)
                    {
                    // Moves down from the previous row's center to this row's center, half the
                    // previous height plus half this one. For example, rows 40 then 60 high step
                    // 20 for the first row and 20 + 30 = 50 for the second, each converted to
                    // pixels at calcedScale.
                    graphics.TranslateTransform(0,
                        (float)SysCore.SKUToPixels(printData.Height / 2.0 + lastColumnHeight / 2.0, (int)pixelsPerInch, calcedScale));
                    // Saved after the vertical step but before any horizontal step, so restoring
                    // it after the row keeps only the vertical offsets.
                    columnStart = graphics.Save();
                    lastColumnHeight = printData.Height;
                    }
                // Same center-to-center stepping horizontally; for example, widths 30 then 50 give
                // steps of 15 and 15 + 25 = 40.
                double translateToCenterX = printData.Width / 2.0 + lastWidth / 2.0;
                // go to the center of the printData rect we are trying to draw in the correct position
                graphics.TranslateTransform((float)SysCore.SKUToPixels(translateToCenterX,
                    (int)pixelsPerInch, calcedScale), 0);
                // Name it
                Font levelNameFont = new Font("Arial", 14.0f, FontStyle.Bold);
                // Cell size in pixels at calcedScale, used only to place the level name.
                float levelNamePixelsWidth = SysCore.SKUToPixels(printData.Width, (int)pixelsPerInch, calcedScale);
                float levelNamePixelsHeight = SysCore.SKUToPixels(printData.Height, (int)pixelsPerInch, calcedScale);
                // Under the current translations this point is the cell's top-left corner. The
                // half-clip terms cancel the initial offset and the half-cell term cancels the
                // last half step, leaving clipRect.X plus the widths of earlier cells in the row.
                graphics.DrawString(printData.Name, levelNameFont, brush,
                    (float)clipRect.Width / 2.0f - levelNamePixelsWidth / 2.0f + (float)clipRect.X,
                    (float)clipRect.Height / 2.0f - levelNamePixelsHeight / 2.0f + (float)clipRect.Y);
                XDocument xDoc = new XDocument();
                using (Rend2dWin re = new Rend2dWin())
                    {
                    // A fresh Rend2dWin per level draws onto the shared graphics, so it uses the
                    // current translation. Under that translation, clipRect's center falls on the
                    // center of this cell.
                    re.SetGraphics(graphics);
                    //d7609
                    uint dumb;
                    //d7677
                    PrintLevelToDisplay(pDoc, re, clipRect, printData.LevelID,
                        2064u,
                        //d7634
                        1.0, scaler, false, out dumb,
                        1, true, printData,
                        ref xDoc, forReport);
                    // Recorded for the next cell's half-width step.
                    lastWidth = printData.Width;
                    }
                } // end of for columns
            // Restoring discards this row's horizontal steps; the null check covers a row that
            // drew no level.
            if (columnStart != null)
                graphics.Restore(columnStart);
            } // end of for rows

        graphics.Restore(start);
        blackPen.Dispose();
        brush.Dispose();
    } // this.PrintAllLevels()
    /// <summary>
    /// Builds one Area per area polygon, in level, room and polygon order. Dimensions are divided
    /// into the unit chosen by isMetric, and each Area gets a letter name that restarts at A for
    /// each level.
    /// </summary>
    private static void LoadAreas(List<LevelPrintData> datas, out List<Sketch.Interface.Area> areas, bool isMetric)
        {
        areas = new List<Sketch.Interface.Area>();

        int numLevels = datas.Count;
        for (int i = 0; i < numLevels; ++i)
            {
            // Counts polygons across all rooms of the current level, so letters continue from one
            // room to the next.
            int character = 0;

            LevelPrintData printData = datas[i];
            int roomCount = printData.Rooms.Count;
            for (int j = 0; j < roomCount; ++j)
                {
                RoomPrintData printData2 = printData.Rooms[j];
                int areaPolyCount = printData2.AreaPolys.Count;
                for (int k = 0; k < areaPolyCount; ++k)
                    {
                    Sketch.Interface.Area area = new Sketch.Interface.Area();
                    // d3682
                    Polygon aPoly = printData2.AreaPolys[k];
                    double width = 0d;
                    double height = 0d;
                    double multiplier = 0d;
                    double dim = 0.0;

                    // This overload also returns dim, which is stored below as the perimeter.
                    AreaCalcs.GetPolygonDims(aPoly, out width, out height, out multiplier, out dim);
                    //  convert to characters
                    char chr = (char)(character % 26 + 65);

                    string str = char.ToString(chr);
                    if (character >= 26)
                        {
                        int num = character / 26;
                        str = string.Format("{0}{1}", str, num);
                        }
                    character++;

                    // Lengths are divided by 1524 when labelled feet and by 5000 when labelled
                    // meter. At the 127 units per inch used in CalcLevelPrintScale, these are 12
                    // inches and about 39.37 inches. The multiplier is copied unchanged.
                    if (!isMetric)
                        {
                        area.xDimension = width / 1524;//d7600
                        area.yDimension = height / 1524;
                        area.unitOfMeasure = "feet";
                        area.perimeter = dim / 1524;//d7600:
                        }
                    else
                        {
                        area.xDimension = width / 5000;//d7600
                        area.yDimension = height / 5000;
                        area.unitOfMeasure = "meter";
                        area.perimeter = dim / 5000;
                        }
                    area.multiplier = multiplier;
                    area.roomName = printData2.Name;
                    area.areaName = str;
                    area.livingArea = printData2.IsLiving;
                    areas.Add(area);
                    } // end of for k areas in a level
                } // end of for rooms
            } // end of for i levels in a structure
        }
    /// <summary>
    /// Picks a near-square grid with at least count cells: rows is the ceiling of the square root,
    /// and columns is one less when that still fits. Examples: 3 gives 2 by 2, 5 gives 3 by 2, 7
    /// gives 3 by 3 and 10 gives 4 by 3. Zero levels give a 0 by 0 grid, so nothing is drawn.
    /// </summary>
    private static void CalcLevelPrintArrangement(List<LevelPrintData> datas, out int rows, out int columns)
        {
        int count = datas.Count;
        switch (count)
            {
            case 0:
            case 1:
                // Simple base case
                rows = count;
                columns = count;
                return;
            // Two levels sit side by side when their summed widths are smaller than their summed
            // heights, and are stacked otherwise; a tie stacks them.
            case 2:
                {// Straightforward alternative as 2*2 are not square
                LevelPrintData data1 = datas[0];
                LevelPrintData data2 = datas[1];
                double width = data1.Width + data2.Width;
                double height = data1.Height + data2.Height;
                if (width < height)
                    {
                    // Put them next to each other
                    rows = 1; columns = 2;
                    }
                else
                    { // Put one on top of the other
                    rows = 2; columns = 1;
                    }
                return;
                }
            } // switch counts
        double doubleRow = Math.Sqrt(count);
        // Checks whether one fewer column still holds every level; for example, 5 levels with rows
        // 3 give 3 × 2 = 6 cells, enough for 5, so columns is 2.
        rows = (int)Math.Ceiling(doubleRow);
        // Search for stockier alternative
        if (rows * (rows - 1) >= count)
            columns = rows - 1;
        else
            columns = rows;
        }
    /// <summary>
    /// Keeps the grid, or, when rows and columns differ, swaps them if the swapped layout's
    /// height-to-width ratio is closer to the clip rect's. Example: normal bounds 200 wide by 100
    /// high (ratio 0.5), swapped 100 by 200 (ratio 2), clip ratio 0.75; 0.25 is closer than 1.25,
    /// so no swap. rows and columns are ref, so the caller sees any swap.
    /// </summary>
    private static void CalcLevelPrintBounds(
        List<LevelPrintData> datas, ref int rows, ref int columns, Rect clipRect, out PointD bounds
        )
        {
        PointD normalBounds = GetPrintBounds(datas, rows, columns);
        // A square grid skips the comparison, since swapping it would change nothing.
        if (rows != columns)
            { // Try to rotate if desirable
            PointD flippedBounds = GetPrintBounds(datas, columns, rows);
            double normalAspect = normalBounds.Y / normalBounds.X;
            double flippedAspect = flippedBounds.Y / flippedBounds.X;
            double rectAspect = clipRect.Height / clipRect.Width;
            if (Math.Abs(rectAspect - flippedAspect) < Math.Abs(rectAspect - normalAspect))
                {
                // Flip factors
                int temp = rows; rows = columns; columns = temp;
                bounds = flippedBounds;
                return;
                }
            }
        bounds = normalBounds;
        }
    /// <summary>
    /// Resizes entries in place, row by row in list order, so that the cells in each row share one
    /// height and their widths add up to bounds.X.
    /// </summary>
    private static void CenterLevels(List<LevelPrintData> datas, int rows, int columns, PointD bounds)
        {
        int processed = 0;
        int count = datas.Count;
        for (int row = 0; row < rows; ++row)
            {
            double rowWidth = 0.0;
            double rowHeight = 0.0;
            // Marks the row's first entry so the second pass revisits the same entries.
            int y0 = processed;
            for (int column = 0; column < columns; ++column)
                {
                if (processed >= count)
                    break;
                LevelPrintData data = datas[processed++];
                rowWidth += data.Width;
                if (rowHeight < data.Height)
                    rowHeight = data.Height;
                } // end of for column
            // Stretch width to match y-extent
            double widthAdjustment = (bounds.X - rowWidth) / columns;
            // Reset to process this row a second time for adjustment
            processed = y0;
            // Each entry gains an equal share of the gap between the row's summed width and
            // bounds.X. For example, with bounds.X 100 and widths 30 and 50 in two columns, each
            // gains 10, giving 40 and 60. The share is divided by columns even when the last row
            // holds fewer entries, and a row wider than bounds.X gets a negative share.
            for (int column = 0; column < columns; ++column)
                {
                if (processed >= count)
                    break;
                LevelPrintData data = datas[processed++];
                // Adjust height & width for centering
                data.Width = data.Width + widthAdjustment;
                // Every entry takes the row's tallest height, so the drawing loop can read a row's
                // height from its first entry.
                data.Height = rowHeight;
                } // end of for column
            } // end of for row
        }
    /// <summary>
    /// Fills the grid row by row in list order. X is the widest row's summed width and Y is the sum
    /// of each row's tallest height. Example: widths 10, 20, 15 and heights 5, 8, 4 in a 2 by 2
    /// grid give rows 30 by 8 and 15 by 4, so the bounds are 30 by 12.
    /// </summary>
    private static PointD GetPrintBounds(List<LevelPrintData> datas, int rows, int columns)
        {
        // Need to pick out factors that handle variations in the height and width
        PointD destBounds = PointD.Origin;
        int processed = 0;
        int count = datas.Count;
        for (int row = 0; row < rows; ++row)
            {
            double rowWidth = 0.0;
            double rowHeight = 0.0;
            for (int column = 0; column < columns; ++column)
                {
                if (processed >= count)
                    break;
                LevelPrintData data = datas[processed++];
                rowWidth += data.Width;
                if (rowHeight < data.Height)
                    rowHeight = data.Height;
                } // end of for column
            if (destBounds.X < rowWidth)
                {
                destBounds = new PointD(rowWidth, destBounds.Y, destBounds.Z);
                }
            destBounds = new PointD(destBounds.X, destBounds.Y + rowHeight, destBounds.Z);
            } // end of for row
        return destBounds;
        }
    /// <summary>
    /// Returns the ratio of layout inches to available inches, taking the larger of the horizontal
    /// and vertical ratios so both directions fit. Example: 800 by 600 pixels at 100 dpi is 8 by 6
    /// inches; bounds of 2540 by 1270 are 20 by 10 inches at 127 units per inch; the ratios are 2.5
    /// and 1.67, so the scale is 2.5.
    /// </summary>
    private static void CalcLevelPrintScale(
        double pixelsPerInch, Rect clipRect, PointD printBounds, out double calcedScale
        )
        {
        double widthForArrangement = clipRect.Width / pixelsPerInch; // [inch]
        double heightForArrangement = clipRect.Height / pixelsPerInch; // [inch]
        double xInches = printBounds.X / 127.0; // [inch]
        double yInches = printBounds.Y / 127.0; // [inch]
        double widthScaler = xInches / widthForArrangement;
        double heightScaler = yInches / heightForArrangement;
        if (widthScaler > heightScaler)
            {
            calcedScale = widthScaler;
            }
        else
            {
            calcedScale = heightScaler;
            }
        }
    /// <summary>
    /// Draws a two-part table in clipRect. The left half gives each level's living, non-living and
    /// total area, with grand totals at the bottom. The right half lists each room's area polygons
    /// with letter, two dimensions, multiplier and area, then any unlisted polygons and the total
    /// area. Areas are divided by 2322576, which is 1524 squared.
    /// </summary>
    private static void PrintAreaBreakDown(Graphics graphics, Rect clipRect,
        List<LevelPrintData> levelPrintDatas)
        {
        Font numberFont = new Font("Arial", 8.0f);
        Font labelFont = new Font("Arial", 8.0f, FontStyle.Bold);
        Font titleFont = new Font("Arial", 11.0f, FontStyle.Bold);
        Font levelNameFont = new Font("Arial", 8.0f, FontStyle.Bold);
        SolidBrush fontBrush = new SolidBrush(Color.Black);
        StringFormat textFormat = new StringFormat();
        StringFormat textFormat2 = new StringFormat();
        textFormat2.Trimming = StringTrimming.EllipsisCharacter;
        Pen blackPen = new Pen(Color.Black, 2.0f);

        // Sample strings set the column widths: left-half columns are as wide as "99,999.99",
        // right-half ones as "9,999.99", and "WW" gives the line height and the letter column's
        // width.
        SizeF longestNumberSize = graphics.MeasureString("99,999.99", numberFont);
        SizeF cmNumberSize = graphics.MeasureString("9,999.99", numberFont);
        SizeF timesSize = graphics.MeasureString("WW", numberFont);
        float clipBreakDown = (float)clipRect.X + (float)clipRect.Width / 2.0f;
        // Column gaps and margins are an eighth of an inch at the device's horizontal resolution.
        float oneCharacterSpacing = (float)(1.0 / 8.0 * graphics.DpiX);
        float lineHeight = timesSize.Height;
        float firstFourLinesHeight = lineHeight * 2 + oneCharacterSpacing / 2.0f;
        // Counts the lines that fit below the header box, with one spacing of margin above and
        // below. Example: 400 pixels of height, 15 pixel lines and 12.5 spacing give a 36.25
        // header, and (400 - 12.5 - 36.25 - 12.5) / 15 truncates to 22, which becomes 20 after the
        // two deductions.
        int linesToPrint = (int)(((float)clipRect.Bottom - oneCharacterSpacing - ((float)clipRect.Top +
            firstFourLinesHeight + oneCharacterSpacing)) / lineHeight);
        // remove two off for the "TOTAL" and top area line
        linesToPrint -= 1;
        linesToPrint -= 1;
        // SetupUnlistedCount also sets each room's DisplayCount, which the polygon loop below
        // reads; a negative result is minus the number of spare lines.
        int unlistedCount = SetupUnlistedCount(linesToPrint, levelPrintDatas);
        //Remove the number of total lines if over a page
        if (unlistedCount < 0)
            {
            // Spare lines shrink the box by their pixel height, up to half of it; for example, 4
            // spare lines of 15 pixels remove 60 pixels. Everything below is laid out from the
            // shrunken rect, including the bottom totals.
            int resize = (int)(-unlistedCount * lineHeight);
            if (resize > clipRect.Height / 2.0)//only 1/2 page max resize
                resize = (int)(clipRect.Height / 2.0);
            clipRect = clipRect.ZoomVertical(resize);
            clipRect = new Rect(clipRect.X, clipRect.Y, clipRect.Width, clipRect.Height - resize);
            }
        graphics.DrawRectangle(blackPen, (int)clipRect.X, (int)clipRect.Y, (int)clipRect.Width, (int)clipRect.Height);
        graphics.DrawLine(blackPen, clipBreakDown, (float)clipRect.Y, clipBreakDown, (float)clipRect.Bottom);
        // Header box for the left half, two lines plus half a spacing high; the same box, moved to
        // the midline, heads the right half.
        RectangleF rect1 = new RectangleF((float)clipRect.X, (float)clipRect.Y, (float)clipRect.Width / 2.0f,
            lineHeight * 2 + oneCharacterSpacing / 2.0f);
        graphics.DrawRectangle(blackPen, rect1.X, rect1.Y, rect1.Width, rect1.Height);
        textFormat.Alignment = StringAlignment.Center;
        graphics.DrawString(Res.GetStr("ACI_PRINT_AREA_SUMMARY"), titleFont, fontBrush, rect1, textFormat);
        rect1.X = clipBreakDown;
        graphics.DrawRectangle(blackPen, rect1.X, rect1.Y, rect1.Width, rect1.Height);
        graphics.DrawString(Res.GetStr("ACI_PRINT_AREA_CALCS"), titleFont, fontBrush, rect1, textFormat);
        float previousOffset = longestNumberSize.Width;
        PointF separationPoint = new PointF((float)clipRect.X, (float)clipRect.Y);
        separationPoint.X += oneCharacterSpacing;
        // The column-heading row is the last line of the header box.
        separationPoint.Y += rect1.Height - lineHeight;
        // Left-half columns are placed from the midline leftwards: total, then non-living, then
        // living, each one number wide with one spacing between them.
        RectangleF totalRect = new RectangleF(clipBreakDown - (oneCharacterSpacing +
            previousOffset), separationPoint.Y, previousOffset, lineHeight);
        RectangleF nonLivingRect = new RectangleF(totalRect.X - (oneCharacterSpacing + previousOffset),
            separationPoint.Y, previousOffset, lineHeight);
        RectangleF livingRect = new RectangleF(nonLivingRect.X - (oneCharacterSpacing + previousOffset),
            separationPoint.Y, previousOffset, lineHeight);

        float cmOffset = cmNumberSize.Width;
        PointF startCmPoint = new PointF((float)clipRect.X, (float)clipRect.Y);
        startCmPoint.X = clipBreakDown + oneCharacterSpacing;
        startCmPoint.Y = separationPoint.Y;
        // Right-half columns are placed from the right edge leftwards: area, multiplier, second
        // dimension, first dimension, then the letter. The description fills the space between the
        // midline spacing and the letter.
        RectangleF nFeetRect = new RectangleF((float)clipRect.Right - (cmOffset + oneCharacterSpacing),
            startCmPoint.Y, cmOffset, lineHeight);
        RectangleF nXRect = new RectangleF(nFeetRect.X - (cmOffset + oneCharacterSpacing),
            startCmPoint.Y, cmOffset, lineHeight);
        RectangleF mFeetRect = new RectangleF(nXRect.X - (cmOffset + oneCharacterSpacing),
            startCmPoint.Y, cmOffset, lineHeight);
        RectangleF mXRect = new RectangleF(mFeetRect.X - (cmOffset + oneCharacterSpacing),
            startCmPoint.Y, cmOffset, lineHeight);
        PointF startXPoint = new PointF(mXRect.X - (timesSize.Width + oneCharacterSpacing),
            startCmPoint.Y);
        float endPointXX = startCmPoint.X + oneCharacterSpacing;
        RectangleF descriptionRect = new RectangleF(endPointXX, startCmPoint.Y,
            startXPoint.X - endPointXX, lineHeight);
        // Vertical rules run from the header box to the bottom, one between the non-living and
        // total columns and one between the multiplier and area columns.
        graphics.DrawLine(blackPen, nonLivingRect.Right + oneCharacterSpacing / 2.0f,
            (float)(clipRect.Y + rect1.Height), nonLivingRect.Right + oneCharacterSpacing / 2.0f,
            (float)clipRect.Bottom);
        graphics.DrawLine(blackPen, nXRect.Right + oneCharacterSpacing / 2.0f,
            (float)(clipRect.Y + rect1.Height), nXRect.Right + oneCharacterSpacing / 2.0f, (float)clipRect.Bottom);
        RectangleF tempRect = new RectangleF();
        tempRect = livingRect;
        // Heading rects are widened one spacing to the left so wider heading text fits.
        tempRect.Offset(-oneCharacterSpacing, 0);
        tempRect.Width += oneCharacterSpacing;
        RectangleF tempRect2 = new RectangleF();
        tempRect2 = nonLivingRect;
        tempRect2.Offset(-oneCharacterSpacing, 0);
        tempRect2.Width += oneCharacterSpacing;
        RectangleF totalSubsRect = new RectangleF();
        totalSubsRect = totalRect;
        totalSubsRect.Offset(-oneCharacterSpacing, 0);
        totalSubsRect.Width += oneCharacterSpacing;
        RectangleF descriptionTextRect = new RectangleF(startCmPoint.X, startCmPoint.Y, nFeetRect.X - startCmPoint.X,
            lineHeight);
        // The subtotals heading spans the area column plus one number width to its left.
        RectangleF subtotalsTextRect = nFeetRect;
        subtotalsTextRect.Width = nFeetRect.Width + cmOffset;
        subtotalsTextRect.Offset(-cmOffset, 0);
        textFormat.Alignment = StringAlignment.Far;
        graphics.DrawString(Res.GetStr("ACI_PRINT_DESCRIPTION"), levelNameFont, fontBrush, separationPoint);
        graphics.DrawString(Res.GetStr("ACI_PRINT_LIVING"), levelNameFont, fontBrush, tempRect, textFormat);
        graphics.DrawString(Res.GetStr("ACI_PRINT_NON_LIVING"), levelNameFont, fontBrush, tempRect2, textFormat);
        graphics.DrawString(Res.GetStr("ACI_PRINT_TOTAL_AREA"), levelNameFont, fontBrush, totalSubsRect, textFormat);
        graphics.DrawString(Res.GetStr("ACI_PRINT_SUBTOTALS"), levelNameFont, fontBrush, subtotalsTextRect, textFormat);
        textFormat.Alignment = StringAlignment.Center;
        graphics.DrawString(Res.GetStr("ACI_PRINT_BREAKDOWN"), levelNameFont, fontBrush, descriptionTextRect, textFormat);
        textFormat.Alignment = StringAlignment.Far;
        // Data rows start one spacing plus one line below the heading row.
        separationPoint.Y += (oneCharacterSpacing + lineHeight);
        livingRect.Y = separationPoint.Y;
        nonLivingRect.Y = separationPoint.Y;
        totalRect.Y = separationPoint.Y;
        startCmPoint.Y = separationPoint.Y;
        descriptionRect.Y = separationPoint.Y;
        startXPoint.Y = separationPoint.Y;
        mXRect.Offset(0, (oneCharacterSpacing + lineHeight));
        mFeetRect.Offset(0, (oneCharacterSpacing + lineHeight));
        nXRect.Offset(0, (oneCharacterSpacing + lineHeight));
        nFeetRect.Offset(0, (oneCharacterSpacing + lineHeight));
        double totalNonLivingArea = 0.0;
        int unlistedBreakDownCount = 0;
        double unlistedBreakDownAreas = 0.0;
        double totalLivingAreasOfAll = 0.0;
        double totalNonLivingAreasOfAll = 0.0;
        string numAsChar;
        int levelCount = levelPrintDatas.Count;
        // For each level, the right half gets the level name and then one line per listed polygon,
        // while the left half gets one line of that level's sums. The two halves advance separate
        // y positions, startCmPoint and separationPoint.
        for (int i = 0; i < levelCount; ++i)
            {
            int numValues = 0;
            double totalLivingArea = 0.0;
            double totalNonLivingAreaLevel = 0.0;
            LevelPrintData printData = levelPrintDatas[i];
            graphics.DrawString(printData.Name, labelFont, fontBrush, startCmPoint);
            startCmPoint.Y += lineHeight;
            descriptionRect.Y = startCmPoint.Y;
            startXPoint.Y = startCmPoint.Y;
            mXRect.Y = startCmPoint.Y;
            mFeetRect.Y = startCmPoint.Y;
            nXRect.Y = startCmPoint.Y;
            nFeetRect.Y = startCmPoint.Y;
            int roomCount = printData.Rooms.Count;
            for (int j = 0; j < roomCount; ++j)
                {
                RoomPrintData printData2 = printData.Rooms[j];
                // A room's name is drawn on the line of its first polygon, trimmed with an
                // ellipsis to the description width.
                graphics.DrawString(printData2.Name, numberFont, fontBrush, descriptionRect, textFormat2);
                int areaPolyCount = printData2.AreaPolys.Count;
                for (int k = 0; k < areaPolyCount; ++k)
                    {
                    Polygon polygon = printData2.AreaPolys[k];
                    double polygonArea = polygon.AreaXY();
                    // Every polygon, living or not and listed or not, is added here; this sum
                    // becomes the right half's total area.
                    totalNonLivingArea += polygonArea;
                    // Living or non-living is decided per room, so all polygons of a room fall on
                    // the same side.
                    if (printData2.IsLiving)
                        {
                        totalLivingArea += polygonArea;
                        }
                    else
                        totalNonLivingAreaLevel += polygonArea;
                    // A polygon past its room's DisplayCount is left out of the list and counted
                    // on the unlisted line, but only when more than one polygon was hidden. With
                    // exactly one hidden, or when everything fits, every polygon is listed.
                    if (unlistedCount > 1 && k >= printData2.DisplayCount)
                        {
                        unlistedBreakDownCount++;
                        unlistedBreakDownAreas += polygonArea;
                        continue;
                        }
                    double xWhole = 0d, yWhole = 0d, multiplier = 0d;
                    // This overload gives the two dimensions and the multiplier, without a
                    // perimeter.
                    AreaCalcs.GetPolygonDims(polygon, out xWhole, out yWhole, out multiplier);
                    xWhole = xWhole / 1524;
                    yWhole = yWhole / 1524;

                    double polyArea = polygonArea / 2322576.0;
                    // A-Z 65-90
                    char chr = (char)(numValues % 26 + 65);
                    numAsChar = char.ToString(chr);
                    if (numValues >= 26)
                        {
                        int num = numValues / 26;
                        numAsChar = string.Format("{0}{1}", numAsChar, num);
                        }
                    graphics.DrawString(numAsChar, numberFont, fontBrush, startXPoint);
                    numAsChar = string.Format("{0:N2}  X", xWhole);
                    graphics.DrawString(numAsChar, numberFont, fontBrush, mXRect, textFormat);
                    numAsChar = string.Format("{0:N2}", yWhole);
                    graphics.DrawString(numAsChar, numberFont, fontBrush, mFeetRect, textFormat);
                    string str = null;
                    // Multiplier column: 0.5 prints "/" at the left and "2" at the right, 1.0
                    // prints nothing, and any other value prints "X" and the value to two
                    // decimals. Alignment switches to Near only for the sign and then back to Far,
                    // which the other columns expect.
                    if (SktMath.DoubleEQ(multiplier, 0.5))
                        {
                        str = "/";
                        numAsChar = "2";
                        }
                    else if (SktMath.DoubleEQ(multiplier, 1.0))
                        {
                        numAsChar = null;
                        }
                    else
                        {
                        str = "X";
                        numAsChar = string.Format("{0:N2}", multiplier);
                        }

                    if (str != null)
                        {
                        textFormat.Alignment = StringAlignment.Near;
                        graphics.DrawString(str, numberFont, fontBrush, nXRect, textFormat);
                        textFormat.Alignment = StringAlignment.Far;
                        }
                    if (numAsChar != null)
                        {
                        graphics.DrawString(numAsChar, numberFont, fontBrush, nXRect, textFormat);
                        }
                    // Area to two decimals in units of 1524 squared; for example, 23225760 prints
                    // as 10.00.
                    numAsChar = string.Format("{0:N2}", polyArea);
                    graphics.DrawString(numAsChar, numberFont, fontBrush, nFeetRect, textFormat);
                    startCmPoint.Y += lineHeight;
                    descriptionRect.Y = startCmPoint.Y;
                    startXPoint.Y = startCmPoint.Y;
                    mXRect.Y = startCmPoint.Y;
                    mFeetRect.Y = startCmPoint.Y;
                    nXRect.Y = startCmPoint.Y;
                    nFeetRect.Y = startCmPoint.Y;
                    numValues++;
                    }// end of for areaPoly in another room
                } // end of for rooms
            // The left-half line for this level: its name and the living, non-living and summed
            // areas.
            graphics.DrawString(printData.Name, labelFont, fontBrush, separationPoint);
            numAsChar = string.Format("{0:N2}", totalLivingArea / 2322576.0);
            graphics.DrawString(numAsChar, numberFont, fontBrush, livingRect, textFormat);
            numAsChar = string.Format("{0:N2}", totalNonLivingAreaLevel / 2322576.0);
            graphics.DrawString(numAsChar, numberFont, fontBrush, nonLivingRect, textFormat);
            numAsChar = string.Format("{0:N2}", (totalLivingArea + totalNonLivingAreaLevel) / 2322576.0);
            graphics.DrawString(numAsChar, numberFont, fontBrush, totalRect, textFormat);
            separationPoint.Y += lineHeight;
            livingRect.Y = separationPoint.Y;
            nonLivingRect.Y = separationPoint.Y;
            totalRect.Y = separationPoint.Y;
            totalLivingAreasOfAll += totalLivingArea;
            totalNonLivingAreasOfAll += totalNonLivingAreaLevel;
            } // end of for levels
        // Grand totals go on the last line above the bottom margin, however many levels were
        // listed.
        separationPoint.Y = (float)clipRect.Bottom - oneCharacterSpacing - lineHeight;
        livingRect.Y = separationPoint.Y;
        nonLivingRect.Y = separationPoint.Y;
        totalRect.Y = separationPoint.Y;
        numAsChar = string.Format("{0:N2}", totalLivingAreasOfAll / 2322576.0);
        graphics.DrawString(numAsChar, numberFont, fontBrush, livingRect, textFormat);
        numAsChar = string.Format("{0:N2}", totalNonLivingAreasOfAll / 2322576.0);
        graphics.DrawString(numAsChar, numberFont, fontBrush, nonLivingRect, textFormat);
        numAsChar = string.Format("{0:N2}", (totalLivingAreasOfAll + totalNonLivingAreasOfAll) / 2322576.0);
        graphics.DrawString(numAsChar, numberFont, fontBrush, totalRect, textFormat);
        graphics.DrawString(Res.GetStr("ACI_PRINT_TOTAL"), numberFont, fontBrush, separationPoint);

        // The unlisted message is given the width from the right half's left spacing up to the
        // area column. It is drawn on the line after the last listed polygon.
        nXRect.Width += nXRect.X - startCmPoint.X;
        nXRect.X = startCmPoint.X;
        if (unlistedBreakDownCount > 0)
            {
            unlistedBreakDownAreas = unlistedBreakDownAreas / 2322576.0;
            // ACI_PRINT_UNLISTED_CALCS is formatted with the number of polygons left out; their
            // summed area goes in the area column.
            numAsChar = Res.GetStr("ACI_PRINT_UNLISTED_CALCS", unlistedBreakDownCount);
            graphics.DrawString(numAsChar, numberFont, fontBrush, nXRect, textFormat);
            numAsChar = string.Format("{0:N2}", unlistedBreakDownAreas);
            graphics.DrawString(numAsChar, numberFont, fontBrush, nFeetRect, textFormat);
            }

        // The right half's total area shares the bottom line with the left half's totals.
        nXRect.Y = (float)clipRect.Bottom - oneCharacterSpacing - lineHeight;
        nFeetRect.Y = nXRect.Y;
        totalNonLivingArea = totalNonLivingArea / 2322576.0;
        graphics.DrawString(Res.GetStr("ACI_PRINT_TOTAL_AREA"), numberFont, fontBrush, nXRect, textFormat);
        numAsChar = string.Format("{0:N2}", totalNonLivingArea);
        graphics.DrawString(numAsChar, numberFont, fontBrush, nFeetRect, textFormat);
        numberFont.Dispose();
        labelFont.Dispose();
        titleFont.Dispose();
        levelNameFont.Dispose();
        fontBrush.Dispose();
        blackPen.Dispose();
        textFormat.Dispose();
        textFormat2.Dispose();
        } // end of PrintAreaBreakDown()
    /// <summary>
    /// Decides how many trailing polygons to leave out so the listing fits linesToPrint, counting
    /// one line per level plus one per polygon. The first pass sets each room's DisplayCount to its
    /// polygon count. Each pass that still has too many lines hides the smallest last-shown polygon
    /// among all rooms by decrementing that room's DisplayCount. Returns the number hidden, or,
    /// when none were hidden, totalLines minus linesToPrint.
    /// </summary>
    private static int SetupUnlistedCount(int linesToPrint, List<LevelPrintData> levelPrintDatas)
        {
        // Calculate the information

        // set things up initially
        bool initialPass = true;
        int totalLines = 0;

        int numOnLevel = levelPrintDatas.Count;
        int count = 0;
        totalLines += numOnLevel;
        // Example: one level, room A with polygons of area 50, 40 and 10, room B with one of 30,
        // and 3 lines available. totalLines starts at 5; pass one hides A's 10 (4 lines), pass two
        // hides B's 30 (3 lines) and the loop stops, returning 2.
        for (; initialPass || totalLines > linesToPrint; initialPass = false)
            {
            RoomPrintData smallestRoomOnLevel = null;
            // Starting minimum; only a polygon whose area is below int.MaxValue can be chosen.
            double area = int.MaxValue;
            for (int j = 0; j < numOnLevel; ++j)
                {
                LevelPrintData printData = levelPrintDatas[j];
                int numRoomsOnLevel = printData.Rooms.Count;

                for (int k = 0; k < numRoomsOnLevel; ++k)
                    {
                    RoomPrintData printRoomData = printData.Rooms[k];
                    int numRegionsInRoom = printRoomData.AreaPolys.Count;
                    if (initialPass)
                        {
                        //display count = area count in initial pass
                        printRoomData.DisplayCount = numRegionsInRoom;
                        //display each one in initial pass
                        totalLines += numRegionsInRoom;
                        }
                    // Rooms with nothing left shown are skipped. When every room is skipped, the
                    // loop stops even if the lines still do not fit.
                    if (printRoomData.DisplayCount == 0)
                        {
                        continue;
                        }
                    //do other passes
                    Polygon aPoly = printRoomData.AreaPolys[printRoomData.DisplayCount - 1];
                    double aPolyAreaXY = aPoly.AreaXY();
                    if (aPolyAreaXY < area)
                        {
                        smallestRoomOnLevel = printRoomData;
                        area = aPolyAreaXY;
                        }
                    }
                }
            if (smallestRoomOnLevel == null)
                break;
            if (smallestRoomOnLevel != null && totalLines > linesToPrint)
                {
                //break it down further for the second (and greater) passes
                smallestRoomOnLevel.DisplayCount --;
                //we just removed one so subtract one from display lines
                totalLines--;
                count++;
                }
            }
        // For example, 18 lines needed against 20 available returns -2.
        if (count == 0)
                {
                int retVal = -(linesToPrint - totalLines);
                return retVal;
                }

            return count;
        }
    /// <summary>
    /// Builds the compass transform for viewRect's top-right corner and draws it. scaleFactor is
    /// COMPASS_VIEW_SCALE times the model length between the unprojected corner and the point one
    /// pixel to its left, so the compass size follows how much model distance one pixel spans.
    /// </summary>
    private static void CalculateAndDrawCompassCustom(DisplayParams dp, Level level, Rect viewRect,
        double scalerHeightSubMultiplier, double modelYOffset)
        { // I am making this a custom compass so scaling can be made for printing

        // Transformation
        // Box bounds of viewRect
        PointD rightTopPt = new PointD(viewRect.Right, viewRect.Top, 0); //v7 split for XSharp
        PointD oneInside = new PointD(viewRect.Right - 1.0d, viewRect.Top, 0.0d); //v7 split for XSharp
        PointD unprojRightTop = dp.engine.UnProject(rightTopPt);
        PointD unprojInside = dp.engine.UnProject(oneInside);
        double scaleFactor = COMPASS_VIEW_SCALE * (unprojRightTop - unprojInside).MagnitudeXY;
        // The center is placed offset, 1.75 radii, left of the corner; in Y it is moved by offset
        // times scalerHeightSubMultiplier and then by modelYOffset.
        double offset = scaleFactor * 1.75;
        PointD translation = new PointD(unprojRightTop.X - offset,
            unprojRightTop.Y - offset * scalerHeightSubMultiplier + modelYOffset, 0.0d);
        Mat4 transform = new Mat4();

        Document doc = level.Document;
        // Without a document no rotation is applied; CompassRotation is in degrees and is
        // converted with ToTurnDegrees for RotateXY.
        if (doc != null)
            {
            // Rotate to match level orientation
            double compassRotation = doc.CompassRotation; // [degrees]
            transform.RotateXY((compassRotation).ToTurnDegrees());
            }
        transform.Scale(new PointD(scaleFactor, scaleFactor, 1.0d));
        transform.Translate(translation);
        DrawCompass(dp, transform);
        } // CalculateAndDrawCompassCustom()
    /// <summary>
    /// Draws in a unit compass space mapped through transform. In order it draws a light gray disk
    /// of radius one, a white triangle toward negative Y, a red triangle toward positive Y, and a
    /// black N centered at Y 1.5. Z order 9 is set before any shape.
    /// </summary>
    private static void DrawCompass(DisplayParams dp, Mat4 transform)
        {
        dp.engine.SetZOrder(9);
        PointD pCtr = PointD.Origin;
        PointD pRad = new PointD(1.0d, 0.0d, 0.0d);
        pCtr = transform.Transform(pCtr);
        // The output radius is the transformed length of the unit X vector, so it includes the
        // scale but not the translation.
        double radiusPixels = transform.TransformVector(pRad).MagnitudeXY;
        //gray circle for background 
        dp.engine.SetFillColor(SysCore.STDCOLOR_LIGHTGRAY);
        dp.engine.Arc(pCtr, radiusPixels, RenderFillType.RFT_FILL, 0.0d, 360.0d);
        //red north arrow
        double thick = 0.1d;
        PointD pt1 = new PointD(0.0d, 0.80d, 0.0d);
        PointD pt2 = new PointD(-0.50d, thick, 0.0d);
        PointD pt3 = new PointD(0.50d, thick, 0.0d);
        PointD pt1b = new PointD(0.0d, -0.80d, 0.0d);
        PointD pt2b = new PointD(0.50d, -thick, 0.0d);
        PointD pt3b = new PointD(-0.50d, -thick, 0.0d);
        // Build the red one and transform; then name it and transform itself with the same transform
        Polygon poly1 = new Polygon(3); // wide one
        poly1.AddPoint(pt1b);
        poly1.AddPoint(pt2b);
        poly1.AddPoint(pt3b);
        Polygon poly2 = new Polygon(3); // pointy one
        poly2.AddPoint(pt1);
        poly2.AddPoint(pt2);
        poly2.AddPoint(pt3);
        poly1.Transform(transform);
        poly2.Transform(transform);
        dp.engine.SetFillColor(SysCore.STDCOLOR_WHITE);
        dp.engine.Polygon(poly1, RenderFillType.RFT_FILL);
        dp.engine.SetFillColor(SysCore.STDCOLOR_RED);
        dp.engine.Polygon(poly2, RenderFillType.RFT_FILL);
        // don't ask me why positive y is south 
        Polygon poly3 = CalcCompassN(new PointD(0.0, 1.50d, 0.0d), 0.25d, 0.5d, 0.03125d);
        poly3.Transform(transform);
        dp.engine.SetFillColor(SysCore.STDCOLOR_BLACK);
        dp.engine.Polygon(poly3, RenderFillType.RFT_FILL);
        } // DrawCompass()
    //d6470 REFACTOR OF USE of compass and north arrow
    // Try doing the rotation and scaling last so drawn clockwise.
    // When we sent it just x and y if was drawn counter clockwise
    private static Polygon CalcCompassN(PointD ctrPt, double w, double h, double thick)
        {
        // Builds a ten-point N outline about the origin and moves it to ctrPt. The five points,
        // rotated 180 degrees about the origin, form one half, and the same five are then appended
        // after them. Example with w 0.25, h 0.5 and thick 0.03125: pt1 (-0.125, 0.25) rotates to
        // (0.125, -0.25), and pt3 (0.09375, -0.1875) rotates to (-0.09375, 0.1875).
        Mat4 backOriginToCenter = new Mat4();
        backOriginToCenter.Translate(ctrPt);

        Mat4 rotate180 = new Mat4();
        rotate180.RotateXY((180.0d).ToTurnDegrees());

        double wHalf = w * 0.5d;
        double relLeft = -wHalf;
        double relRight = wHalf;
        double hHalf = h * 0.5d;
        double relTop = hHalf;
        double relBottom = -hHalf;

        PointD pt1 = new PointD(relLeft, relTop, 0.0d);
        PointD pt2 = new PointD(relLeft + thick, relTop, 0.0d);
        PointD pt3 = new PointD(relRight - thick, relBottom + 2.0d * thick, 0.0d);
        PointD pt4 = new PointD(relRight - thick, relTop, 0.0d);
        PointD pt5 = new PointD(relRight, relTop, 0.0d);

        Polygon polyN = new Polygon();
        polyN.AddPoint(pt1);
        polyN.AddPoint(pt2);
        polyN.AddPoint(pt3);
        polyN.AddPoint(pt4);
        polyN.AddPoint(pt5);
        // Rotate the points around the origin using transforms
        polyN.Transform(rotate180);
        // points are fixed so don't need to transform points themselves
        polyN.AddPoint(pt1);
        polyN.AddPoint(pt2);
        polyN.AddPoint(pt3);
        polyN.AddPoint(pt4);
        polyN.AddPoint(pt5);
        // The translation to ctrPt comes after the rotation, so the rotation is about the glyph's
        // own center.
        polyN.Transform(backOriginToCenter);
        return polyN;
        }
    } // end of class
} // end of namespace
