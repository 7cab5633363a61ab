/*
 * Builds the lists of dimension pages offered when adding a room, roof or stair. Each page pairs a
 * shape and an image key with groups of default measurements taken from DimDefs for metric or
 * non-metric units. Every public method creates a new list, fills it in a fixed order and assigns
 * it to model.Pages, replacing whatever was there, and the first page added decides the model's
 * DimensionType. DimensionPage holds groups, and DimensionGroup holds at most one DimensionValue
 * per AutoAddValue type. SketchDimensioningModel later copies those values onto a primitive by
 * that type.
 */
using Sketch.CoreInterface;
using Sketch.Interface;
using System.Collections.Generic;
using Busi = Sketch.Busi;

namespace Shared.Project.SketchDimensioning
{
    public class DimensioningDataGenerator
    {

        /// <summary>
        /// Produces six room pages in the order box, sloped, peaked, tray, L shaped and
        /// intersecting cubes. When mergeStairsWithRooms is set, it appends the stair pages to the
        /// same list so one model offers both; because box comes first, DimensionType stays Room
        /// even then.
        /// </summary>
        public static void AddRoomData(SketchDimensioningModel model, bool isMetric, bool mergeStairsWithRooms = false)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            // Get the defaults for the current user units
            DimDefs defs = DimDefs.GetDimDef(isMetric);
            // These two defaults are shared by the box, sloped, peaked and tray pages, so with a
            // DefaultRoomLength of 4000 all four start at that length.
            double defRoomLength = defs.DefaultRoomLength;
            double defRoomWidth = defs.DefaultRoomWidth;

            //Room
            string varA = Res.RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            // Symbol strings from resources label the values; the same symbol is reused on every
            // page and means whatever measurement that page lists under it.
            string varB = Res.RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;
            string varC = Res.RS.SKETCH_DIMENSION_IMAGE_C_SYMBOL;
            string varD = Res.RS.SKETCH_DIMENSION_IMAGE_D_SYMBOL;
            string varE = Res.RS.SKETCH_DIMENSION_IMAGE_E_SYMBOL;
            string varF = Res.RS.SKETCH_DIMENSION_IMAGE_F_SYMBOL;

            var Length = Res.RS.LENGTH;
            var Width = Res.RS.WIDTH;
            var Height = Res.RS.HEIGHT;
            //L shape 'Intersecting cubes) extra default values
            double defLShapeLength = isMetric ? 15000 : 15240;
            // Used only by the L shaped and intersecting cubes pages; in both unit systems the
            // width default is half the length default, for example 7500 against 15000.
            double defLshapeWidth = isMetric ? 7500 : 7620;


            //BOX
            var currentPage = new DimensionPage();
            // DimensionImage is the key naming the page's picture, DimensionName its displayed
            // title and Shape the AutoAddShape that TransferValues later copies onto the
            // primitive.
            currentPage.DimensionImage = "box";
            currentPage.DimensionName = Res.RS.BOX;
            currentPage.Shape = Busi.AutoAddShape.Flat;
            var boxGroup = new DimensionGroup();
            // Box carries only length, width and ceiling height, under symbols A, B and C.
            boxGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            boxGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            boxGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varC, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            currentPage.AddGroup(boxGroup);
            pages.Add(currentPage);

            //SLOPED
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "sloped";
            currentPage.DimensionName = Res.RS.SLOPED;
            currentPage.Shape = Busi.AutoAddShape.Sloped;
            var slopedGroup = new DimensionGroup();
            slopedGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            slopedGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            // Sloped puts the tall wall height under C and moves ceiling height to D, so one
            // symbol stands for different measurements on different pages.
            slopedGroup.AddValue(new DimensionValue() { Name = Res.RS.TALL_WALL_HEIGHT, VariableId = varC, Value = defs.DefaultRoomTallWall, IsLength = true, Type = Busi.AutoAddValue.TallWallHeight });
            slopedGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varD, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            currentPage.AddGroup(slopedGroup);
            pages.Add(currentPage);

            //PEAKED
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "peaked";
            currentPage.DimensionName = Res.RS.PEAKED;
            currentPage.Shape = Busi.AutoAddShape.Peaked;
            var peakedGroup = new DimensionGroup();
            peakedGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            peakedGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            peakedGroup.AddValue(new DimensionValue() { Name = Res.RS.PEAK_HEIGHT, VariableId = varC, Value = defs.DefaultRoomPeakHeight, IsLength = true, Type = Busi.AutoAddValue.PeakHeight });
            peakedGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varD, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            peakedGroup.AddValue(new DimensionValue() { Name = Res.RS.TALL_WALL_HEIGHT, VariableId = varE, Value = defs.DefaultRoomTallWall, IsLength = true, Type = Busi.AutoAddValue.TallWallHeight });
            // Distance to peak starts at half the default room length; with a DefaultRoomLength of
            // 4000 it starts at 2000.
            peakedGroup.AddValue(new DimensionValue() { Name = Res.RS.DISTANCE_TO_PEAK, VariableId = varF, Value = defRoomLength/2, IsLength = true, Type = Busi.AutoAddValue.DistanceToPeak });
            currentPage.AddGroup(peakedGroup);
            pages.Add(currentPage);


            //TRAY
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "tray";
            currentPage.DimensionName = Res.RS.TRAY;
            currentPage.Shape = Busi.AutoAddShape.Tray;
            var trayGroup = new DimensionGroup();
            trayGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            trayGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            trayGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varC, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            // Tray's three extra values, opening height, distance to opening and distance to
            // recess, each come from their own DimDefs default.
            trayGroup.AddValue(new DimensionValue() { Name = Res.RS.OPENING_HEIGHT, VariableId = varD, Value = defs.DefaultRoomOpeningHeight, IsLength = true, Type = Busi.AutoAddValue.OpeningHeight });
            trayGroup.AddValue(new DimensionValue() { Name = Res.RS.DISTANCE_TO_OPENING, VariableId = varE, Value = defs.DefaultRoomDistToOpening, IsLength = true, Type = Busi.AutoAddValue.DistanceToOpening });
            trayGroup.AddValue(new DimensionValue() { Name = Res.RS.DISTANCE_TO_RECESS, VariableId = varF, Value = defs.DefaultRoomDistToRecess, IsLength = true, Type = Busi.AutoAddValue.DistanceToRecess });
            currentPage.AddGroup(trayGroup);
            pages.Add(currentPage);

            //L SHAPED
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "lshaped";
            currentPage.DimensionName = Res.RS.L_SHAPED;
            currentPage.Shape = Busi.AutoAddShape.LShaped;
            var LShapeGroup = new DimensionGroup();
            // The four L shape walls have empty names, so only the symbol labels them; A takes the
            // long default while B, C and D all take the width default.
            LShapeGroup.AddValue(new DimensionValue() { Name = "", VariableId = varA, Value = defLShapeLength, IsLength = true, Type = Busi.AutoAddValue.LengthA });
            LShapeGroup.AddValue(new DimensionValue() { Name = "", VariableId = varB, Value = defLshapeWidth, IsLength = true, Type = Busi.AutoAddValue.LengthB });
            LShapeGroup.AddValue(new DimensionValue() { Name = "", VariableId = varC, Value = defLshapeWidth, IsLength = true, Type = Busi.AutoAddValue.LengthC });
            LShapeGroup.AddValue(new DimensionValue() { Name = "", VariableId = varD, Value = defLshapeWidth, IsLength = true, Type = Busi.AutoAddValue.LengthD });
            LShapeGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varE, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            currentPage.AddGroup(LShapeGroup);
            pages.Add(currentPage);

            //INTERSECTING CUBES
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "intersectingcubes";
            currentPage.DimensionName = Res.RS.INTERSECTING_CUBES;
            // Intersecting cubes uses the Angled shape, which DimensionType and GetDefaultName in
            // SketchDimensioningModel treat as a room.
            currentPage.Shape = Busi.AutoAddShape.Angled;
            var intersectingGroup = new DimensionGroup();
            // Same wall types as the L shape but with length and width swapped on walls 1 and 2,
            // so LengthA starts short here and long there.
            intersectingGroup.AddValue(new DimensionValue() { Name = Res.RS.OPPOSITE_LONGEST_WALL, VariableId = varA, Value = defLshapeWidth, IsLength = true, Type = Busi.AutoAddValue.LengthA });
            intersectingGroup.AddValue(new DimensionValue() { Name = Res.RS.WIDEST_WALL, VariableId = varB, Value = defLShapeLength, IsLength = true, Type = Busi.AutoAddValue.LengthB });
            intersectingGroup.AddValue(new DimensionValue() { Name = Res.RS.LONGEST_WALL, VariableId = varC, Value = defLShapeLength, IsLength = true, Type = Busi.AutoAddValue.LengthC });
            intersectingGroup.AddValue(new DimensionValue() { Name = Res.RS.OPPOSITE_WIDEST_WALL, VariableId = varD, Value = defLshapeWidth, IsLength = true, Type = Busi.AutoAddValue.LengthD });
            intersectingGroup.AddValue(new DimensionValue() { Name = Height, VariableId = varE, Value = defs.DefaultCeilingHeight, IsLength = true, Type = Busi.AutoAddValue.Height });
            currentPage.AddGroup(intersectingGroup);
            pages.Add(currentPage);

            // Stair pages are appended after the six room pages, so their page indexes start at 6.
            if(mergeStairsWithRooms)
            {
                AddStairData(model, pages, isMetric);
            }

            // Assigning replaces any earlier page list on the model.
            model.Pages = pages;
        }

        /// <summary>
        /// Produces two roof pages, gable then hip, each with the room length and width defaults
        /// plus a pitch.
        /// </summary>
        public static void AddRoofData(SketchDimensioningModel model, bool isMetric)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            // Get the defaults for the current user units
            DimDefs defs = DimDefs.GetDimDef(isMetric);

            //Roof
            string varA = Res.RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            string varB = Res.RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;

            var Length = Res.RS.LENGTH;
            var Width = Res.RS.WIDTH;
            var Pitch = Res.RS.PITCH;


            //GABLE
            var currentPage = new DimensionPage();
            currentPage.DimensionImage = "gable";
            currentPage.DimensionName = Res.RS.GABLE;
            currentPage.Shape = Busi.AutoAddShape.Gable;
            var gableGroup = new DimensionGroup();
            gableGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defs.DefaultRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            gableGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defs.DefaultRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            // Pitch has no symbol and IsLength false because the slope is not a length; hip
            // repeats the same three values.
            gableGroup.AddValue(new DimensionValue() { Name = Pitch, VariableId = "", Value = defs.DefaultRoofSlope, IsLength = false, Type = Busi.AutoAddValue.Slope });
            currentPage.AddGroup(gableGroup);
            pages.Add(currentPage);

            ////HIP
            currentPage = new DimensionPage();
            currentPage.DimensionImage = "hip";
            currentPage.DimensionName = Res.RS.HIP;
            currentPage.Shape = Busi.AutoAddShape.Hip;
            var HipGroup = new DimensionGroup();
            HipGroup.AddValue(new DimensionValue() { Name = Length, VariableId = varA, Value = defs.DefaultRoomLength, IsLength = true, Type = Busi.AutoAddValue.Length });
            HipGroup.AddValue(new DimensionValue() { Name = Width, VariableId = varB, Value = defs.DefaultRoomWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            HipGroup.AddValue(new DimensionValue() { Name = Pitch, VariableId = "", Value = defs.DefaultRoofSlope, IsLength = false, Type = Busi.AutoAddValue.Slope });
            currentPage.AddGroup(HipGroup);
            pages.Add(currentPage);

            model.Pages = pages;
        }

        /// <summary>
        /// Gives the model only the five stair pages, in a new list that replaces model.Pages.
        /// </summary>
        public static void AddStairData(SketchDimensioningModel model, bool isMetric)
        {
            List<DimensionPage> pages = new List<DimensionPage>();

            AddStairData(model, pages, isMetric);

            model.Pages = pages;
        }

        /// <summary>
        /// Appends five stair pages in the order straight, with landing, L shaped, T shaped and U
        /// shaped; it never assigns model.Pages, which its callers do themselves.
        /// </summary>
        private static void AddStairData(SketchDimensioningModel model, List<DimensionPage> pages, bool isMetric)
        {
            // Get the defaults for the current user units
            DimDefs defs = DimDefs.GetDimDef(isMetric);

            //Stairs
            string varA = Res.RS.SKETCH_DIMENSION_IMAGE_A_SYMBOL;
            string varB = Res.RS.SKETCH_DIMENSION_IMAGE_B_SYMBOL;
            string varC = Res.RS.SKETCH_DIMENSION_IMAGE_C_SYMBOL;

            var Length = Res.RS.LENGTH;
            var Width = Res.RS.WIDTH;

            // These group objects are shared by reference between several pages below, so a value
            // changed in the general or lower group on one page also shows on every other page
            // holding that group.
            var generalGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.GENERAL, VariableId = "" };
            var lowerGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.LOWER_STAIRS, VariableId = varA };
            var upperGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.UPPER_STAIRS, VariableId = varC };
            var landingGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.LANDING, VariableId = varB };

            generalGroup.AddValue(new DimensionValue() { Name = Width,    Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            generalGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_RISER_HEIGHT,    Value = defs.DefaultRiserHeight,   IsLength = true, Type = Busi.AutoAddValue.RiserHeight });
            generalGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_DEPTH, Value = defs.DefaultTreadWidth,    IsLength = true, Type = Busi.AutoAddValue.TreadDepth });
            generalGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_OVERHANG, Value = defs.DefaultTreadOverhang, IsLength = true, Type = Busi.AutoAddValue.TreadOverhang });

            // Lower and upper flights start at 7 risers each, 14 in total, the same count the
            // straight staircase uses as a single value.
            lowerGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 7, IsLength = false, Type = Busi.AutoAddValue.LowerRiserCount });
            upperGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 7, IsLength = false, Type = Busi.AutoAddValue.UpperRiserCount });

            landingGroup.AddValue(new DimensionValue() { Name = Length, Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.LandingLength });
            landingGroup.AddValue(new DimensionValue() { Name = Width,  Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.LandingWidth });


            var currentPage = new DimensionPage()
            {
                DimensionImage = "stairs_straight",
                DimensionName = Sketch.Data.Res.RS.STAIRCASE_REGULAR,
                Shape = Busi.AutoAddShape.Stair,
            };
            // The straight staircase gets its own general group that also carries the riser count,
            // stored as UpperRiserCount with 14 risers, instead of sharing generalGroup and
            // lowerGroup.
            var stairsGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.GENERAL, VariableId = "" };
            stairsGroup.AddValue(new DimensionValue() { Name = Width,    Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.Width });
            stairsGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_RISER_HEIGHT,     Value = defs.DefaultRiserHeight,   IsLength = true, Type = Busi.AutoAddValue.RiserHeight });
            stairsGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_DEPTH,   Value = defs.DefaultTreadWidth,    IsLength = true, Type = Busi.AutoAddValue.TreadDepth });
            stairsGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.NO_OF_RISERS, Value = 14, IsLength = false, Type = Busi.AutoAddValue.UpperRiserCount });
            stairsGroup.AddValue(new DimensionValue() { Name = Sketch.Data.Res.RS.SKPROPDEF_TREAD_OVERHANG, Value = defs.DefaultTreadOverhang, IsLength = true, Type = Busi.AutoAddValue.TreadOverhang });

            currentPage.AddGroup(stairsGroup);
            pages.Add(currentPage);

            //LANDING
            currentPage = new DimensionPage()
            {
                DimensionImage = "stairs_landing",
                DimensionName = Sketch.Data.Res.RS.STAIRCASE_REGULAR_WITH_LANDING,
                Shape = Busi.AutoAddShape.StairWithLanding,
            };

            // The landing page uses a landing group that has only a length; it sets no landing
            // width.
            var LShapeLandingGroup = new DimensionGroup() { GroupName = Sketch.Data.Res.RS.LANDING, VariableId = varB };
            LShapeLandingGroup.AddValue(new DimensionValue() { Name = Length, Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.LandingLength });

            currentPage.AddGroup(generalGroup);
            currentPage.AddGroup(lowerGroup);
            currentPage.AddGroup(LShapeLandingGroup);
            currentPage.AddGroup(upperGroup);
            pages.Add(currentPage);

            //L SHAPED
            DimensionGroup upperGroup2 = new DimensionGroup() { GroupName = upperGroup.GroupName , VariableId = varB, DimensionValues = upperGroup.DimensionValues};
            currentPage = new DimensionPage()
            {
                DimensionImage = "stairs_l_shape",
                DimensionName = Sketch.Data.Res.RS.STAIRCASE_L_SHAPED,
                Shape = Busi.AutoAddShape.LShapeStair
            };
            currentPage.AddGroup(generalGroup);
            currentPage.AddGroup(lowerGroup);
            // upperGroup2 reuses upperGroup's DimensionValues dictionary under symbol B instead of
            // C. A riser count changed through either group therefore also changes on the landing
            // and U shaped pages.
            currentPage.AddGroup(upperGroup2);
            pages.Add(currentPage);

            //T SHAPED
            currentPage = new DimensionPage()
            {
                DimensionImage = "stairs_t_shape",
                DimensionName = Sketch.Data.Res.RS.STAIRCASE_T_SHAPED,
                Shape = Busi.AutoAddShape.TShapeStair,
            };
            // T shaped gets the same three groups as L shaped; the two pages differ only in image,
            // name and shape.
            currentPage.AddGroup(generalGroup);
            currentPage.AddGroup(lowerGroup);
            currentPage.AddGroup(upperGroup2);
            pages.Add(currentPage);


            //U SHAPED
            currentPage = new DimensionPage()
            {
                DimensionImage = "stairs_u_shape",
                DimensionName = Sketch.Data.Res.RS.STAIRCASE_U_SHAPED,
                Shape = Busi.AutoAddShape.UShapeStair,
            };
            // The U shaped landing is twice the stair width long and one stair width wide; a
            // DefaultStairWidth of 1000 gives 2000 by 1000.
            DimensionGroup landingGroup2 = new DimensionGroup() { GroupName = "Landing", VariableId = varB};
            landingGroup2.AddValue(new DimensionValue() { Name = Length,  Value = defs.DefaultStairWidth * 2, IsLength = true, Type = Busi.AutoAddValue.LandingLength});
            landingGroup2.AddValue(new DimensionValue() { Name = Width,   Value = defs.DefaultStairWidth, IsLength = true, Type = Busi.AutoAddValue.LandingWidth});

            currentPage.AddGroup(generalGroup);
            currentPage.AddGroup(lowerGroup);
            currentPage.AddGroup(landingGroup2);
            // U shaped places its landing between the lower and upper flights, with the upper
            // flight back under symbol C.
            currentPage.AddGroup(upperGroup);
            pages.Add(currentPage);
        }
    }

    /// <summary>
    /// One selectable shape option, made of its shape, image key, title and ordered list of
    /// measurement groups.
    /// </summary>
    public class DimensionPage
    {
        public Busi.AutoAddShape Shape { get; set; }
        public string DimensionImage { get; set; }
        public string DimensionName { get; set; }
        public List<DimensionGroup> DimensionGroups { get; set; }

        public DimensionPage()
        {
            DimensionGroups = new List<DimensionGroup>();
        }

        /// <summary>
        /// DimensionGroup does not override equality, so Contains matches only the same instance;
        /// adding an instance again writes it back at its old index, keeping order and avoiding
        /// duplicates.
        /// </summary>
        public void AddGroup(DimensionGroup group)
        {
            if(!DimensionGroups.Contains(group))
            {
                DimensionGroups.Add(group);
            }
            else
            {
                var index = DimensionGroups.IndexOf(group);
                DimensionGroups[index] = group;
            }
        }
    }
    /// <summary>
    /// A named set of measurements with a symbol; DimensionValues is keyed by AutoAddValue, so a
    /// group holds at most one value per type.
    /// </summary>
    public class DimensionGroup
    {
        public string GroupName { get; set; }
        public string VariableId { get; set; }
        public Dictionary<Busi.AutoAddValue, DimensionValue> DimensionValues { get; set; }

        public DimensionGroup()
        {
            DimensionValues = new Dictionary<Busi.AutoAddValue, DimensionValue>();
        }

        /// <summary>
        /// A value whose Type is already present replaces the earlier one, so adding two Width
        /// values leaves only the second.
        /// </summary>
        public void AddValue(DimensionValue val)
        {
            DimensionValue temp;
            if(!DimensionValues.TryGetValue(val.Type, out temp))
            {
                DimensionValues.Add(val.Type, val);
            }
            else
            {
                DimensionValues[val.Type] = val;
            }

        }
    }
    /// <summary>
    /// One editable measurement: its displayed name, symbol, numeric value, whether it is a length,
    /// and the AutoAddValue key under which it is stored and later copied onto a primitive.
    /// </summary>
    public class DimensionValue
    {
        public string Name { get; set; }
        public string VariableId { get; set; }
        public double Value { get; set; }
        public bool IsLength { get; set; }
        public Busi.AutoAddValue Type { get; set; }
    }
}
