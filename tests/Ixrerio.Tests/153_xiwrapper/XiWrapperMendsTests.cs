/*
 * Covers two parts of the install wizard: reading an ini file whose section header repeats, and a
 * progress page that works through a data file. The timer handler is invoked through reflection
 * rather than waiting on the timer. Each test instance works in its own temporary folder, which
 * Dispose deletes.
 */
using System;
using System.IO;
using System.Reflection;
using xiwrapper;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The install wizard's settings file and its progress page (153_xiwrapper).
    /// </summary>
    public class XiWrapperMendsTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "XiWrapperMendsTests" + Guid.NewGuid().ToString("N"));

        public XiWrapperMendsTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void KeysUnderARepeatedSectionHeaderStayInThatSection()
        {
            string ini = Path.Combine(_folder, "FirstTime.ini");
            // The key C sits under the second [Setup] header, after [Other].
            File.WriteAllText(ini, "[Setup]\r\nA=1\r\n[Other]\r\nB=2\r\n[Setup]\r\nC=3\r\n");

            string value = null;
            // C is found under Setup even though its header repeats, and reason is the message if
            // it is not.
            Assert.True(IniFile.GetValue(ini, "Setup", "C", ref value, out string reason), reason);
            Assert.Equal("3", value);
            // C must not be found under Other, which holds only B.
            Assert.False(IniFile.GetValue(ini, "Other", "C", ref value, out reason));
        }

        [Fact]
        public void ALineThatFailsIsNotRetriedSoTheDataFileStillFinishes()
        {
            // The second "Add Step" of an existing step throws; the progress page must go on to "Finished".
            string data = Path.Combine(_folder, "progress.dat");
            // Lines separate their fields with '|'. The repeated "Add Step" is the line that
            // throws.
            File.WriteAllLines(data, new[] { "Start", "Add Step|A|Install", "Add Step|A|Install", "Finished|Succeeded|Done" });
            // Stays null unless the finished callback runs, and Assert.True fails on null.
            bool? finished = null;
            using (var progress = new ProgressControl())
            {
                progress.DataFileFinishedFunction = (result, text, logFile) => finished = result;
                progress.Initialize(data, false, "Step", "Status", null);
                // The timer handler is private, so it is fetched by reflection and called
                // directly, making the ticks deterministic.
                MethodInfo tick = typeof(ProgressControl).GetMethod("_timer_Tick", BindingFlags.NonPublic | BindingFlags.Instance);
                for (int i = 0; i < 3; i++)
                {
                    tick.Invoke(progress, new object[] { null, EventArgs.Empty });
                }
            }
            Assert.True(finished);
        }
    }
}
