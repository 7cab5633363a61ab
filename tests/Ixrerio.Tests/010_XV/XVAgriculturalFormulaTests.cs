using System;
using System.Collections.Generic;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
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
            XVData.CreateSectionFilter(filter, "RC");
            input.SaveAnswer(filter, new ABPair("MTL", 50));

            object quantity = Evaluator.Calculate("L*W*EVH*IV_RC_MTL_PER", new AgrEvalHandler(Barn("LWP"), input));

            // 40 x 30, eave height = story height 12 (dimensioned by LWP), half the roof in metal.
            Assert.Equal(7200.0, Convert.ToDouble(quantity), 6);
        }

        class Probe : XVDataAgr
        {
            public Probe() : base(new EstData(EstimateBuilder.State()), true) { }

            public DimVars Dimension(XVRoomDoc room, int roomSize)
            {
                var dimVars = new DimVars();
                FillDimensioningVars(ref dimVars, room, room.Type, roomSize, 1.0, 20, 20, 8);
                return dimVars;
            }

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
            bool not = true;

            Assert.True(Probe.ParsePart("A=", pieces, ref not));
            Assert.False(not);
            Assert.Equal(new[] { "" }, pieces);
        }

        [Fact]
        public void EaveHeightIsTheOverallHeightUnlessDimensionedByLWP()
        {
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
    }
}
