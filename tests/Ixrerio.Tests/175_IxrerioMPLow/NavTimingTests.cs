using System;
using System.IO;
using System.Linq;
using Core.Sys.Windows.Performance;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.Performance;
using Xunit;

namespace Ixrerio.Tests
{
    public class NavTimingTests
    {
        /// <summary>
        /// With performance logging on, moving to a menu section starts its timer under the section's test id (both
        /// estimate-item entries share the EstimateItems timer); stopping that id logs the entry. (StopNavTimer queues
        /// the stop on WPF's dispatcher, whose BeginInvoke Mono lacks, so the test stops the timer itself.)
        /// </summary>
        [Fact]
        public void NavigationToAMenuSectionIsLoggedUnderItsTestId()
        {
            var dir = Path.Combine(Path.GetTempPath(), "JalterelTiming");
            DateTime started = DateTime.Now.AddSeconds(-1);
            Logger.Testing = true;
            try
            {
                NavTiming.StartNavTimer(MenuItemType.EstItemsSub);
                StopWatch.Stop(Core.Sys.Windows.Performance.Data.TestType.NavToEstimateItems);
            }
            finally
            {
                Logger.Testing = false;
            }

            var lines = Directory.GetFiles(dir, "Timing_*.log").Where(f => File.GetLastWriteTime(f) >= started)
                .SelectMany(File.ReadAllLines);
            Assert.Contains(lines, l => l.StartsWith("Test id: NavToEstimateItems,"));
        }
    }
}
