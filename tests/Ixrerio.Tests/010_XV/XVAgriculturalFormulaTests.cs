/*
 * Tests valuation helpers from XV for agricultural, residential, manufactured-home and condo data.
 * Barn builds agricultural data with fixed dimensions, and AgrEvalHandler lets Evaluator.Calculate
 * resolve formula symbols from those dimensions and from stored interview answers. Probe derives
 * from XVDataAgr to reach its protected dimensioning and condition-parsing members. Two tests call
 * private methods by reflection with hand-built arguments instead. Tests that reach the
 * calculation log first make sure a local data path is set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.PLDoc;
using XV;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The agricultural valuation prices each item of the item hierarchy by evaluating its quantity
    /// formula with AgrEvalHandler over the building's dimensions and the interview's answers.
    /// </summary>
    public class XVAgriculturalFormulaTests
    {
        /// <summary>
        /// Sets length 40, width 30, height 20 and story height 12; dimensionedBy decides which
        /// height the eave-height symbol EVH reads, as the two tests using it show.
        /// </summary>
        static XVDataAgr Barn(string dimensionedBy)
        {
            var agr = new XVDataAgr(new EstData(EstimateBuilder.State()), true);
            agr.PutLength(40);
            agr.PutWidth(30);
            agr.PutHeight(20);
            agr.PutStoryHeight(12);
            agr.PutDimensionedBy(dimensionedBy);
            return agr;
        }

        [Fact]
        public void QuantityFormulaReadsDimensionsAndAPercentAnswer()
        {
            var input = new ABSymbolTree3Doc();
            var filter = new ABPairSet();
            // The answer is stored under a section filter built for RC, and the formula reads it
            // back as the symbol IV_RC_MTL_PER.
            XVData.CreateSectionFilter(filter, "RC");
            input.SaveAnswer(filter, new ABPair("MTL", 50));

            // Traced: 40 * 30 = 1200, times eave height 12 = 14400, and half of that is 7200, so
            // the answer 50 is read as a percentage.
            object quantity = Evaluator.Calculate("L*W*EVH*IV_RC_MTL_PER", new AgrEvalHandler(Barn("LWP"), input));

            // 40 x 30, eave height = story height 12 (dimensioned by LWP), half the roof in metal.
            Assert.Equal(7200.0, Convert.ToDouble(quantity), 6);
        }

        class Probe : XVDataAgr
        {
            public Probe() : base(new EstData(EstimateBuilder.State()), true) { }

            /// <summary>
            /// Runs the inherited FillDimensioningVars for one room and size, with the remaining
            /// arguments fixed, and returns the filled DimVars.
            /// </summary>
            public DimVars Dimension(XVRoomDoc room, int roomSize)
            {
                var dimVars = new DimVars();
                FillDimensioningVars(ref dimVars, room, room.Type, roomSize, 1.0, 20, 20, 8);
                return dimVars;
            }

            /// <summary>
            /// Wraps the protected parser with a throwaway var string, so tests see only the pieces
            /// and the not flag.
            /// </summary>
            public static bool ParsePart(string part, List<string> pieces, ref bool not)
            {
                string var = "";
                return ParseConditionalPart(part, ref var, pieces, ref not);
            }
        }

        [Fact]
        public void GarageRoomTakesItsCarCountFromItsSize()
        {
            var garage = new XVRoomDoc { Type = GroupingType.Garage };
            garage.PutVarS32(XVData.TAG_XV_INITIALIZED, 1);

            // Size index 2 is a two-car garage.
            Assert.Equal(2, new Probe().Dimension(garage, 2).NumberOfCars);
        }

        [Fact]
        public void ConditionWithNothingAfterTheEqualsSignGivesOneEmptyPiece()
        {
            var pieces = new List<string>();
            // not starts true, so the assertion below shows that the parser clears it for a plain
            // equality.
            bool not = true;

            Assert.True(Probe.ParsePart("A=", pieces, ref not));
            Assert.False(not);
            Assert.Equal(new[] { "" }, pieces);
        }

        [Fact]
        public void EaveHeightIsTheOverallHeightUnlessDimensionedByLWP()
        {
            // With LW instead of LWP, EVH gives the overall height 20 rather than the story height
            // 12.
            object eave = Evaluator.Calculate("EVH", new AgrEvalHandler(Barn("LW"), new ABSymbolTree3Doc()));

            Assert.Equal(20.0, Convert.ToDouble(eave), 6);
        }

        [Fact]
        public void DebugWalkReportsAShortQualityHeadingWithoutItsPointPair()
        {
            var res = new XVDataRes(new EstData(EstimateBuilder.State()), false, true);
            var mismatched = new List<string>();

            res.CheckForMismatchedQualityConditionals("Q=A", mismatched, "ROOT\\");

            Assert.Single(mismatched);
        }

        // The calculation log looks for its switch file in the install's local data folder.
        static void SetLocalDataPath()
        {
            // Sets the path only when none is set, pointing it at a folder under the temp path, so
            // an existing setting is left alone.
            if (Core.Data.Paths.GetLocalDataPath() == null) Core.Data.Paths.LocalDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Ixrerio.Tests-local");
        }

        [Fact]
        public void ResidentialBathsAreNamedByTheirKind()
        {
            var res = new XVDataRes(new EstData(EstimateBuilder.State()), false, true);

            Assert.Equal("Bathroom (3/4)", res.GetGroupNameFromGroupType(GroupingType.Bath3Q, false));
            Assert.Equal("Bathroom (1 1/2)", res.GetGroupNameFromGroupType(GroupingType.Bath_1_5, false));
        }

        [Fact]
        public void ManufacturedHomeCountsOnlyGaragesOutsideTheBasementAsNotPartOfIt()
        {
            SetLocalDataPath();
            var mh = new XVDataMH(new EstData(EstimateBuilder.State()));
            // A two-car attached garage and a one-car garage inside the basement.
            foreach (var subtype in new[] { XVData.GarageSubType.Attached, XVData.GarageSubType.Basement })
            {
                // Each garage takes NextAvailID before AddToEnd, so the two rooms get distinct
                // IDs, and each is linked back to the same room list.
                var garage = new XVRoomDoc { Type = GroupingType.Garage, ID = mh.XVRooms.NextAvailID, Code = subtype.ToString(), Desc = subtype.ToString() };
                garage.XVRooms = mh.XVRooms;
                // The attached garage holds 2 cars and the basement garage has size 0; the totals
                // below are 3 attached spaces, 2 of them outside the basement, so the basement
                // garage adds one space.
                garage.RoomSize = subtype == XVData.GarageSubType.Attached ? 2 : 0;
                garage.GarageSubtype = mh.GarageSubTypeValues.GetTag((int)subtype);
                mh.XVRooms.AddToEnd(garage);
            }
            var calc = new XVDataMHCalc(mh);

            // GatherStructureInfo is private, so it is called by reflection; it fills the counters
            // on calc that the assertions read.
            typeof(XVDataMH).GetMethod("GatherStructureInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(mh, new object[] { calc });

            Assert.Equal(3, calc.NumAttachedCarSpaces);
            Assert.Equal(2, calc.NumAcsNotPartOfBasement);
        }

        [Fact]
        public void CondoSquareYardItemIsTurnedIntoSquareFeetOnce()
        {
            SetLocalDataPath();
            var doc = new PLDoc();
            var category = new CategoryDoc();
            // The category gets code FCC through the price list, so the carpet item below, with
            // category FCC and unit SY, can be found there.
            new PriceList(doc).SetCategoryCode(category, "FCC");
            doc.Categories.Add(category);
            var carpet = PlSearchProviderTests.NewItem("FCC", "AV", "Carpet");
            carpet.Unit = "SY";
            carpet.Add(new ItemActivityDoc { Act = "+" });
            doc.ItemTree.Items.AddItemBefore(null, carpet);
            var item = new XV.PLItem { Cat = "FCC", Sel = "AV", Act = "+", Qty = 90 };
            var block = new AbIhBlockGC { OriginalItem = true };
            block.MainPLItems.Add(item);
            var ab = new XVDataAB(new EstData(EstimateBuilder.State()));
            // The arguments follow the parameter list of CalculateTotalFromPLItems: one group
            // holding the single block, the price list, two zero doubles, two nulls, an empty
            // dictionary and a three-element int array.
            object[] args = { new List<List<AbIhBlockGC>> { new List<AbIhBlockGC> { block } }, new PriceList(doc), 0.0, 0.0, null, null, new Dictionary<string, bool>(), new int[3] };

            // DeclaredOnly limits the lookup to methods declared on XVDataAB itself, not on its
            // base classes.
            typeof(XVDataAB).GetMethod("CalculateTotalFromPLItems", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Invoke(ab, args);

            // 90 SF are 10 SY.
            Assert.Equal(10.0, item.Qty, 6);
        }
    }
}
