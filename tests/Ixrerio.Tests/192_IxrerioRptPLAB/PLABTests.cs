/*
 * Checks the price-list report's answer base and its settings. Built with a settings object and
 * nulls for the other arguments, it answers the settings questions and returns NotHandled for
 * others, and the copy constructor carries over each filter.
 */
using System.Collections.Generic;
using Core.Sys;
using ABID = Jalterel.Core.Project.AnswerBase.ABID;
using PLABAnswers = Ixrerio.Rpt.PLAB.PLAB;
using PLABSettings = Ixrerio.Rpt.PLAB.Settings;
using Xunit;

namespace Ixrerio.Tests
{
    public class PLABTests
    {
        [Fact]
        public void APriceListReportsSettingsAreAnsweredAndOtherQuestionsLeftToOthers()
        {
            // The report's heading block: the price-list answer base under the top-level pair (112) with the
            // settings answer; the settings questions need no price list.
            var settings = new PLABSettings { Categories = new List<string> { "DRY", "PNT" }, ExcludeTaxes = true };
            var ab = new PLABAnswers(null, settings, null);
            var filter = new ABPair(112, (int)ABID.PLAB_Settings);
            object answer;

            Assert.Equal(ABStatus.OK, ab.GetValue(filter, new ABQuestion((int)ABID.PLAB_TopLvl_Cat), out answer));
            // Two categories are answered with <Mult>, and ExcludeTaxes true answers the taxables
            // question with false.
            Assert.Equal("<Mult>", answer);
            Assert.Equal(ABStatus.OK, ab.GetValue(filter, new ABQuestion((int)ABID.PLAB_TopLvl_Taxables), out answer));
            Assert.Equal(false, answer);
            // A question outside the settings gets NotHandled and a null answer, which leaves it
            // for other answer bases.
            Assert.Equal(ABStatus.NotHandled, ab.GetValue(filter, new ABQuestion((int)ABID.PLAB_Name), out answer));
            Assert.Null(answer);
        }

        [Fact]
        public void ACopiedSettingsKeepsTheFiltersOfItsSource()
        {
            var source = new PLABSettings { ExcludeTaxes = true, Activities = new List<string> { "R" }, ExcludeZeroMktCond = true };

            var copy = new PLABSettings(source);

            // The source never set Categories, so the copy keeps it null rather than holding an
            // empty list.
            Assert.Null(copy.Categories);
            Assert.True(copy.ExcludeTaxes);
            Assert.Equal(new[] { "R" }, copy.Activities);
            Assert.True(copy.ExcludeZeroMktCond);
        }
    }
}
