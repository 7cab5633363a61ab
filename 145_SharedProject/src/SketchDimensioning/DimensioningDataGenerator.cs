/*
 * Builds the default dimensioning choices for rooms, roofs and stairs and stores them as the Pages
 * of a SketchDimensioningModel. Each public method starts a new page list and adds one
 * DimensionPage per shape. Each page holds groups of DimensionValues whose defaults come from the
 * DimDefs for the chosen unit system. The method then replaces model.Pages with that list. The
 * room builder can append the stair pages to its list, and both stair paths share one private
 * builder. Page order matters because SketchDimensioningModel addresses pages by index and reads
 * the first page's shape to decide its type.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;
using Shared.Res;

namespace Shared.Project.SketchDimensioning
{
    public class DimensioningDataGenerator
    {
        /// <summary>
        /// Builds six room pages in this order: box, sloped, peaked, tray, L-shaped and
        /// intersecting cubes. With mergeStairsWithRooms set, the five stair pages follow, giving
        /// eleven pages. The box page is still first, so the model's type stays Room.
        /// </summary>
        public static void AddRoomData(SketchDimensioningModel model, bool isMetric, bool mergeStairsWithRooms = false)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            // Every DimDefs default below comes from this one object picked by isMetric, so
            // switching units changes all of those starting values together.
            DimDefs defs = DimDefs.GetDimDef(isMetric);
            double length = defs.DefaultRoomLength;
            double width = defs.DefaultRoomWidth;

            // These image symbol resources go into VariableId. The same symbol is reused on
            // different pages for different values, so its meaning depends on the page.
            string lengthSymbol = RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            string widthSymbol = RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;
            string heightSymbol = RS.SKETCH_DIMENSION_IMAGE_C_SYMBOL;
            string sloppedSymbol = RS.SKETCH_DIMENSION_IMAGE_D_SYMBOL;
            string tallWallSymbol = RS.SKETCH_DIMENSION_IMAGE_E_SYMBOL;
            string distPeakSymbol = RS.SKETCH_DIMENSION_IMAGE_F_SYMBOL;

            string lengthStr = RS.LENGTH;
            string widthStr = RS.WIDTH;
            string heightStr = RS.HEIGHT;

            // The L-shaped and intersecting-cube walls use these fixed defaults instead of
            // DimDefs. In each pair the second value is half the first: 15000 and 7500 when
            // metric, 15240 and 7620 otherwise.
            double l_shape_other_wall = isMetric ? 15000 : 15240;
            double l_shape_other_wall_2 = isMetric ? 7500 : 7620;

            // Each room page gets a single unnamed group; each value's Type is the key that
            // TransferValues later copies into the primitive.
            DimensionPage page = new DimensionPage();
            page.DimensionImage = "box";
            page.DimensionName = RS.BOX;
            page.Shape = AutoAddShape.RectRoom;
            var group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = length, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = width, IsLength = true, Type = AutoAddValue.Width });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = heightSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "sloped";
            page.DimensionName = RS.SLOPED;
            page.Shape = AutoAddShape.SlopedRoom;
            group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = length, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = width, IsLength = true, Type = AutoAddValue.Width });
            // On this page heightSymbol marks the tall wall and sloppedSymbol the ceiling height,
            // while the box page uses heightSymbol for the ceiling height.
            group.AddValue(new DimensionValue { Name = RS.TALL_WALL_HEIGHT, VariableId = heightSymbol, Value = defs.DefaultRoomTallWall, IsLength = true, Type = AutoAddValue.FalseSide });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = sloppedSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "peaked";
            page.DimensionName = RS.PEAKED;
            page.Shape = AutoAddShape.PeakedRoom;
            group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = length, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = width, IsLength = true, Type = AutoAddValue.Width });
            group.AddValue(new DimensionValue { Name = RS.PEAK_HEIGHT, VariableId = heightSymbol, Value = defs.DefaultRoomPeakHeight, IsLength = true, Type = AutoAddValue.FalseHeight });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = sloppedSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            group.AddValue(new DimensionValue { Name = RS.TALL_WALL_HEIGHT, VariableId = tallWallSymbol, Value = defs.DefaultRoomTallWall, IsLength = true, Type = AutoAddValue.FalseSide });
            // Half the default length, so the peak starts midway along the room; a default length
            // of 4000, for example, gives 2000.
            group.AddValue(new DimensionValue { Name = RS.DISTANCE_TO_PEAK, VariableId = distPeakSymbol, Value = length / 2, IsLength = true, Type = AutoAddValue.FalseLength });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "tray";
            page.DimensionName = RS.TRAY;
            page.Shape = AutoAddShape.TrayRoom;
            group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = length, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = width, IsLength = true, Type = AutoAddValue.Width });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = heightSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            // The tray page carries six values: the three box dimensions plus opening height,
            // distance to opening and distance to recess, each with one of the remaining symbols.
            group.AddValue(new DimensionValue { Name = RS.OPENING_HEIGHT, VariableId = sloppedSymbol, Value = defs.DefaultRoomOpeningHeight, IsLength = true, Type = AutoAddValue.DropHeight });
            group.AddValue(new DimensionValue { Name = RS.DISTANCE_TO_OPENING, VariableId = tallWallSymbol, Value = defs.DefaultRoomDistToOpening, IsLength = true, Type = AutoAddValue.DropLength });
            group.AddValue(new DimensionValue { Name = RS.DISTANCE_TO_RECESS, VariableId = distPeakSymbol, Value = defs.DefaultRoomDistToRecess, IsLength = true, Type = AutoAddValue.DropSide });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "lshaped";
            page.DimensionName = RS.L_SHAPED;

            page.Shape = AutoAddShape.LShapedRoom;
            group = new DimensionGroup();
            // The four L-shaped wall values have empty names, so only their symbols identify them;
            // AB takes the long default and CD, EF and GH take the short one.
            group.AddValue(new DimensionValue { Name = string.Empty, VariableId = lengthSymbol, Value = l_shape_other_wall, IsLength = true, Type = AutoAddValue.LRoom_AB });
            group.AddValue(new DimensionValue { Name = string.Empty, VariableId = widthSymbol, Value = l_shape_other_wall_2, IsLength = true, Type = AutoAddValue.LRoom_CD });
            group.AddValue(new DimensionValue { Name = string.Empty, VariableId = heightSymbol, Value = l_shape_other_wall_2, IsLength = true, Type = AutoAddValue.LRoom_EF });
            group.AddValue(new DimensionValue { Name = string.Empty, VariableId = sloppedSymbol, Value = l_shape_other_wall_2, IsLength = true, Type = AutoAddValue.LRoom_GH });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = tallWallSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "intersectingcubes";
            page.DimensionName = RS.INTERSECTING_CUBES;
            page.Shape = AutoAddShape.IntersectRoom;
            group = new DimensionGroup();
            // Uses the same four LRoom slots as the L-shaped page, but with names and different
            // defaults: AB and GH take the short wall, CD and EF the long one.
            group.AddValue(new DimensionValue { Name = RS.OPPOSITE_LONGEST_WALL, VariableId = lengthSymbol, Value = l_shape_other_wall_2, IsLength = true, Type = AutoAddValue.LRoom_AB });
            group.AddValue(new DimensionValue { Name = RS.WIDEST_WALL, VariableId = widthSymbol, Value = l_shape_other_wall, IsLength = true, Type = AutoAddValue.LRoom_CD });
            group.AddValue(new DimensionValue { Name = RS.LONGEST_WALL, VariableId = heightSymbol, Value = l_shape_other_wall, IsLength = true, Type = AutoAddValue.LRoom_EF });
            group.AddValue(new DimensionValue { Name = RS.OPPOSITE_WIDEST_WALL, VariableId = sloppedSymbol, Value = l_shape_other_wall_2, IsLength = true, Type = AutoAddValue.LRoom_GH });
            group.AddValue(new DimensionValue { Name = heightStr, VariableId = tallWallSymbol, Value = defs.DefaultCeilingHeight, IsLength = true, Type = AutoAddValue.OpenHeight });
            page.AddGroup(group);
            pages.Add(page);

            // The stair pages are added to this list before it is assigned, so the model receives
            // rooms and stairs together.
            if (mergeStairsWithRooms)
            {
                AddStairData(model, pages, isMetric);
            }

            // This assignment replaces any earlier pages rather than adding to them.
            model.Pages = pages;
        }

        /// <summary>
        /// Builds two roof pages, gable then hip, with identical values: length, width and pitch,
        /// all taken from DimDefs.
        /// </summary>
        public static void AddRoofData(SketchDimensioningModel model, bool isMetric)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            DimDefs defs = DimDefs.GetDimDef(isMetric);

            string lengthSymbol = RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            string widthSymbol = RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;

            string lengthStr = RS.LENGTH;
            string widthStr = RS.WIDTH;
            string pitch = RS.PITCH;

            DimensionPage page = new DimensionPage();
            page.DimensionImage = "gable";
            page.DimensionName = RS.GABLE;
            page.Shape = AutoAddShape.GableRoof;
            DimensionGroup group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = defs.DefaultRoomLength, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = defs.DefaultRoomWidth, IsLength = true, Type = AutoAddValue.Width });
            // Pitch is the only non-length value on the roof pages and has no image symbol, so its
            // VariableId is empty.
            group.AddValue(new DimensionValue { Name = pitch, VariableId = string.Empty, Value = defs.DefaultRoofSlope, IsLength = false, Type = AutoAddValue.Pitch });
            page.AddGroup(group);
            pages.Add(page);

            page = new DimensionPage();
            page.DimensionImage = "hip";
            page.DimensionName = RS.HIP;
            page.Shape = AutoAddShape.HipRoof;
            group = new DimensionGroup();
            group.AddValue(new DimensionValue { Name = lengthStr, VariableId = lengthSymbol, Value = defs.DefaultRoomLength, IsLength = true, Type = AutoAddValue.Length });
            group.AddValue(new DimensionValue { Name = widthStr, VariableId = widthSymbol, Value = defs.DefaultRoomWidth, IsLength = true, Type = AutoAddValue.Width });
            group.AddValue(new DimensionValue { Name = pitch, VariableId = string.Empty, Value = defs.DefaultRoofSlope, IsLength = false, Type = AutoAddValue.Pitch });
            page.AddGroup(group);
            pages.Add(page);

            model.Pages = pages;
        }

        /// <summary>
        /// Stair-only entry point: a fresh list filled by the private builder replaces model.Pages.
        /// Its five pages start with the straight staircase, so the model's type is Stairs.
        /// </summary>
        public static void AddStairData(SketchDimensioningModel model, bool isMetric)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            AddStairData(model, pages, isMetric);

            model.Pages = pages;
        }

        /// <summary>
        /// Appends five stair pages to the given list without clearing it: straight, with landing,
        /// L-shaped, T-shaped and U-shaped. Some group objects are added to more than one page, so
        /// editing a value through one page changes it on every page holding that group.
        /// </summary>
        private static void AddStairData(SketchDimensioningModel model, List<DimensionPage> pages, bool isMetric)
        {
            DimDefs defs = DimDefs.GetDimDef(isMetric);

            string lengthSymbol = RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            string landingSymbol = RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;
            string upperStairSymbol = RS.SKETCH_DIMENSION_IMAGE_C_SYMBOL;

            string lengthStr = RS.LENGTH;
            string widthStr = RS.WIDTH;

            // group1 (general) and group2 (lower flight) are added to the landing, L, T and U
            // pages. group3's values (upper flight) reach all four of those pages as well.
            DimensionGroup group1 = new DimensionGroup { GroupName = Sketch.Data.Res.RS.GENERAL, VariableId = string.Empty };
            DimensionGroup group2 = new DimensionGroup { GroupName = Sketch.Data.Res.RS.LOWER_STAIRS, VariableId = lengthSymbol };
            DimensionGroup group3 = new DimensionGroup { GroupName = Sketch.Data.Res.RS.UPPER_STAIRS, VariableId = upperStairSymbol };
            DimensionGroup group4 = new DimensionGroup { GroupName = Sketch.Data.Res.RS.LANDING, VariableId = landingSymbol };

            group1.AddValue(new DimensionValue { Name = widthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.StairWidth });
            group1.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.SKPROPDEF_RISER_HEIGHT, Value = defs.DefaultRiserHeight, IsLength = true, Type = AutoAddValue.RiseStep });
            group1.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_DEPTH, Value = defs.DefaultTreadWidth, IsLength = true, Type = AutoAddValue.RunStep });

            // Each flight of a split staircase starts with 7 risers, and 7 + 7 = 14 is the
            // straight page's single-flight count; the two flights differ only in the LeftSteps
            // and RightSteps slots.
            group2.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 7, IsLength = false, Type = AutoAddValue.LeftSteps });
            group3.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 7, IsLength = false, Type = AutoAddValue.RightSteps });

            group4.AddValue(new DimensionValue { Name = lengthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.MidLength });
            group4.AddValue(new DimensionValue { Name = widthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.MidWidth });

            //Straight Page
            DimensionPage page = new DimensionPage { DimensionImage = "stairs_straight", DimensionName = Sketch.Data.Res.RS.STAIRCASE_REGULAR, Shape = AutoAddShape.StairsStraight };
            // This separate group repeats group1's general values and adds a 14-riser count in
            // LeftSteps, so the straight page shares no objects with the other stair pages.
            DimensionGroup stairGroup = new DimensionGroup { GroupName = Sketch.Data.Res.RS.GENERAL, VariableId = string.Empty };
            stairGroup.AddValue(new DimensionValue { Name = widthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.StairWidth });
            stairGroup.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.SKPROPDEF_RISER_HEIGHT, Value = defs.DefaultRiserHeight, IsLength = true, Type = AutoAddValue.RiseStep });
            stairGroup.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_DEPTH, Value = defs.DefaultTreadWidth, IsLength = true, Type = AutoAddValue.RunStep });
            stairGroup.AddValue(new DimensionValue { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 14, IsLength = false, Type = AutoAddValue.LeftSteps });

            page.AddGroup(stairGroup);
            pages.Add(page);

            //Landing Page
            page = new DimensionPage { DimensionImage = "stairs_landing", DimensionName = Sketch.Data.Res.RS.STAIRCASE_REGULAR_WITH_LANDING, Shape = AutoAddShape.StairsLanding };
            // This landing has only a length, which defaults to the stair width. The U-shaped
            // page's landing also has a width and doubles the length.
            DimensionGroup landingGroup = new DimensionGroup { GroupName = Sketch.Data.Res.RS.LANDING, VariableId = landingSymbol };
            landingGroup.AddValue(new DimensionValue { Name = lengthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.MidLength });
            // Groups keep this insertion order: general, lower flight, landing, upper flight.
            page.AddGroup(group1);
            page.AddGroup(group2);
            page.AddGroup(landingGroup);
            page.AddGroup(group3);
            pages.Add(page);

            //L-shaped Page
            DimensionGroup lGroup3 = new DimensionGroup { GroupName = group3.GroupName, VariableId = landingSymbol, DimensionValues = group3.DimensionValues };
            page = new DimensionPage { DimensionImage = "stairs_l_shape", DimensionName = Sketch.Data.Res.RS.STAIRCASE_L_SHAPED, Shape = AutoAddShape.StairsLShaped };
            page.AddGroup(group1);
            page.AddGroup(group2);
            page.AddGroup(lGroup3);          
            pages.Add(page);

            //T-shaped Page
            page = new DimensionPage { DimensionImage = "stairs_t_shape", DimensionName = Sketch.Data.Res.RS.STAIRCASE_T_SHAPED, Shape = AutoAddShape.StairsTShaped };
            // The T-shaped page has the same three groups, in the same order, as the L-shaped
            // page; only its image, name and shape differ.
            page.AddGroup(group1);
            page.AddGroup(group2);
            page.AddGroup(lGroup3);        
            pages.Add(page);

            //U-shaped Page
            page = new DimensionPage { DimensionImage = "stairs_u_shape", DimensionName = Sketch.Data.Res.RS.STAIRCASE_U_SHAPED, Shape = AutoAddShape.StairsUShaped };
            // The U-shaped landing's length is twice the stair width, e.g. 2 × 900 = 1800 for a
            // stair width of 900, and its width equals the stair width.
            DimensionGroup group4b = new DimensionGroup { GroupName = "Landing", VariableId = landingSymbol };
            group4b.AddValue(new DimensionValue { Name = lengthStr, Value = defs.DefaultStairWidth * 2, IsLength = true, Type = AutoAddValue.MidLength });
            group4b.AddValue(new DimensionValue { Name = widthStr, Value = defs.DefaultStairWidth, IsLength = true, Type = AutoAddValue.MidWidth });
            page.AddGroup(group1);
            page.AddGroup(group2);
            page.AddGroup(group4b);
            page.AddGroup(group3);
            pages.Add(page);
        }
    }
}
