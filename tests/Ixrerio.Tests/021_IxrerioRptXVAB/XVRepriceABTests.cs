/*
 * Tests answer providers for XV reports. XVRepriceAB answers over a list of reprice records:
 * totals cover all records, while per-estimate values need a FILTER_ARRAY_INDEX filter. XVAB names
 * a bathroom room by its place among groups of the same type.
 */
using Core.Sys;
using Ixrerio.Rpt.XVAB;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;

namespace Ixrerio.Tests
{
    public class XVRepriceABTests
    {
        [Fact]
        public void TheXVRepriceReportAnswersTotalsAndOneEstimatePickedByIndex()
        {
            var infos = new XVRepriceInfoArray();
            infos.Add(new XVRepriceInfo { estCode = "A1", before = 1000, after = 1200 });
            infos.Add(new XVRepriceInfo { estCode = "B2", before = 500, after = 450 });
            var ab = new XVRepriceAB(infos);
            object answer;

            Assert.Equal(ABStatus.OK, ab.GetValue(null, new ABQuestion((int)ABID.TOTAL_NET_CHANGE_AMT), out answer));
            // Net change is after minus before, summed over all records: (1200 - 1000) + (450 -
            // 500) = 200 - 50 = 150.
            Assert.Equal(150.0, answer);
            // The index is zero-based, so 1 selects B2, whose net change is 450 - 500 = -50.
            var second = new ABPair((int)ABID.FILTER_ARRAY_INDEX, 1);
            Assert.Equal(ABStatus.OK, ab.GetValue(second, new ABQuestion((int)ABID.ESTIMATE_NET_CHANGE_AMT), out answer));
            Assert.Equal(-50.0, answer);
            Assert.Equal(ABStatus.OK, ab.GetValue(second, new ABQuestion((int)ABID.POINTER_ESTCODE), out answer));
            Assert.Equal("B2", answer);
        }

        [Fact]
        public void TheSecondOfTwoFullBathsIsNamedNumberTwo()
        {
            var ed = EstimateBuilder.Estimate("XV");
            Ixrerio.Data.ProjDoc.GroupingDoc bath = null;
            foreach (string code in new[] { "BATH1", "BATH2" })
            {
                bath = new Ixrerio.Data.ProjDoc.GroupingDoc { Code = code, Desc = code, ID = ed.GetNextAvailGrpID(true), Type = Core.Data.Estimation.GroupingType.BathFull };
                Assert.True(ed.AttachGroup(ed.RootGroup, bath));
            }
            // The chain runs from the report data (question 112) through the residential section
            // and its rooms to the grouping whose id is that of the second bath.
            var filter = new ABPair(112, (int)ABID.XV_RESIDENTIAL);
            filter.Next = new ABPair((int)ABID.ResidentialSectionedTopLevel, (int)ABID.ROOMS);
            filter.Next.Next = new ABPair((int)ABID.RoomGroupingNumber, bath.ID);
            object answer;

            Assert.Equal(ABStatus.OK, new XVAB(ed).GetValue(filter, new ABQuestion((int)ABID.RoomNameNumber), out answer));
            Assert.EndsWith(" #2", (string)answer);
        }

        [Fact]
        public void APerEstimateQuestionWithoutTheArrayFilterIsAnError()
        {
            var infos = new XVRepriceInfoArray();
            infos.Add(new XVRepriceInfo { estCode = "A1", before = 1, after = 2 });
            object answer;

            // Under a filter other than FILTER_ARRAY_INDEX, even one carrying the valid index 0, a
            // per-estimate question gives Error.
            Assert.Equal(ABStatus.Error, new XVRepriceAB(infos).GetValue(new ABPair((int)ABID.INDEX, 0), new ABQuestion((int)ABID.POINTER_ESTCODE), out answer));
        }
    }
}
