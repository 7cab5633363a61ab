/*
 * Checks that the reprice answer base answers the net-change question from a reprice document's
 * totals and reports questions it does not handle as NotHandled.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Rpt.ProjRepriceAB;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjRepriceABTests
    {
        [Fact]
        public void TheRepriceReportAnswersTheNetChangeAndRefusesUnknownQuestions()
        {
            var reprice = new RepriceProjDoc { TotalBefore = 1200, TotalAfter = 1350 };
            var ab = new ProjRepriceAB(reprice, null);
            object answer;

            Assert.Equal(ABStatus.OK, ab.GetValue(null, new ABQuestion((int)ABID.TOTAL_NET_CHANGE), out answer));
            // 1350 after minus 1200 before gives a net change of 150.0.
            Assert.Equal(150.0, answer);
            Assert.Equal(ABStatus.NotHandled, ab.GetValue(null, new ABQuestion((int)ABID.CONTACT), out answer));
        }
    }
}
