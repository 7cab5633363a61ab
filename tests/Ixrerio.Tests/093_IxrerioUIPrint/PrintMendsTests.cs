using System.Globalization;
using System.IO;
using System.Reflection;
using Core.Data;
using Ixrerio.UI.Print;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in Ixrerio.UI.Print (093): a report macro whose expansion the user cancels leaves no temp folder behind.
    /// </summary>
    public class PrintMendsTests
    {
        [Fact]
        public void ACancelledExpansionLeavesNoTempFolder()
        {
            var macro = new ReportMacroExpander("BUNDLE", null, null, false, false);
            Assert.True(macro.AddStockReport("ESTIMATE", "Estimate"));
            bool? cancelled = null;

            // The user cancels as the first report comes up.
            Assert.True(macro.Expand((rme, step, current, total) => false, (rme, errors, wasCancelled) => cancelled = wasCancelled,
                false, CultureInfo.InvariantCulture, null, null));

            var tempFolder = (TempFolder)typeof(ReportMacroExpander).GetField("_tempFolder", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(macro);
            Assert.Equal(true, cancelled);
            Assert.False(tempFolder.Path != null && Directory.Exists(tempFolder.Path), tempFolder.Path);
        }
    }
}
