using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The estimate window's tabs (136's EstimateWriterView over 157's TabStrip). Both are WPF and do not run under Mono:
    /// the pages are read from the window's source, as the strip makes them.
    /// </summary>
    public class EstimateWriterViewTests
    {
        [Fact]
        public void EachPageButtonGetsAPageOfItsOwn()
        {
            string source = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "..", "136_IxrerioUIEW", "src", "EstimateWriterView.xaml.cs"));
            int start = source.IndexOf("private void InitializeTabs(", StringComparison.Ordinal);
            int end = source.IndexOf("_tabs.Initialize(", start, StringComparison.Ordinal);

            // Each page button's LazyInit makes its page. The strip keeps one page per type (157 TabStrip.PreparePage
            // shows again the first page of the button's page type), so two buttons whose pages share a type would
            // both show the page made first.
            string[] lazyInits = Regex.Matches(source.Substring(start, end - start), @"LazyInit = (\w+)")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Contains("LazyInitPreviousLoss", lazyInits);
            Assert.Contains("LazyInitPreviousLossClaimSearch", lazyInits);
            string[] pageTypes = lazyInits.Select(lazyInit =>
            {
                int body = source.IndexOf("private Control " + lazyInit + "(TabStrip sender)", StringComparison.Ordinal);
                Assert.True(body >= 0, lazyInit);
                return Regex.Match(source.Substring(body), @"new (\w+)\(\);").Groups[1].Value;
            }).ToArray();
            Assert.Equal(pageTypes.Length, pageTypes.Distinct().Count());
        }
    }
}
