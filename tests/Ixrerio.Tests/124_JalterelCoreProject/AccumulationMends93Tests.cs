using System.Reflection;
using Core.Sys.Windows;
using Jalterel.Core.Project.ABSymbolTree3Doc;
using Jalterel.Core.Project.Accumulation;
using Xunit;

namespace Ixrerio.Tests
{
    public class AccumulationMends93Tests
    {
        [Fact]
        public void AnswersBoxedSeparatelyFromTheSameValueAreEqual()
        {
            Assert.True(new ABAnswer(5).IsEqual(new ABAnswer(5)));
            Assert.False(new ABAnswer(5).IsEqual(new ABAnswer(6)));
        }

        [Fact]
        public void SummedPriceDataOfAnActivityNotInTheBreakdownIsEmpty()
        {
            var breakdown = new ActivityBreakdown();

            var epd = breakdown.GetSummedEPD(new ActBDCalcSumValues { act = "+" });

            Assert.Equal(0.0, epd.TotalPrice);
        }

        [Fact]
        public void RemovingAnEntryByIdSkipsEntriesWithoutACommandParameter()
        {
            var list = new TabStripBackstageDynamicList();
            list.AddEntry(new TabStripBackstageItem("none"));
            list.AddEntry(new TabStripBackstageItem("recent") { CommandParameter = "recent" });

            list.RemoveEntry("recent");

            Assert.Single(list.Entries);
            Assert.Null(list.Entries[0].CommandParameter);
        }

        [Fact]
        public void ShowHelpWithNoViewSubscribedDoesNothing()
        {
            var dialog = new HelpDialog();

            dialog.ShowHelp();
            dialog.CleanUpMemory();
            dialog.ShowHelp();
        }

        [Fact]
        public void SignatureVmlBlockWithNoMsoNormalParagraphIsLeftAsItIs()
        {
            const string signature = "<div><!--[if gte vml 1]><v:shape alt=\"logo\"></v:shape><![endif]--></p></div>";
            var args = new object[] { signature };
            MethodInfo process = typeof(Outlook).GetMethod("ProccessOneHtmlImage", BindingFlags.Instance | BindingFlags.NonPublic);

            Assert.False((bool)process.Invoke(new Outlook(), args));
            Assert.Equal(signature, args[0]);
        }

        private sealed class NoModel : Core.Sys.IModel
        {
        }

        private sealed class HelpDialog : PresenterDialog<NoModel>
        {
            public HelpDialog() : base(new NoModel())
            {
            }

            public override void Initialized()
            {
            }
        }
    }
}
