using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using PatcherUI;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// PatcherUI (under xvfb): the window reads the patch run's PatcherUI.dat, shows its steps and
    /// their progress, follows lines appended while it runs, and closes without asking once the
    /// run is finished; the program's start rules go through patcherui.exe and its registry key.
    /// </summary>
    public class PatcherUITests : IDisposable
    {
        private const string Start =
            "Session|2024-05-01 10:00:00\r\n" +
            "Set Title|Service Pack\r\n" +
            "Add Step|SP1|Service pack 1\r\n" +
            "Update Step|SP1|Add Step|Program|Program files\r\n" +
            "Update Step|SP1|Add Step|Data|Data files\r\n" +
            "Update Step|SP1|Update Step|Program|Set State|In Progress\r\n" +
            "Update Step|SP1|Update Step|Program|Set Progress|40\r\n";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "PatcherUITests" + Guid.NewGuid().ToString("N"));
        private readonly string _key = @"software\IxrerioPatcherUITests" + Guid.NewGuid().ToString("N");
        private readonly string _file;

        public PatcherUITests()
        {
            Directory.CreateDirectory(_dir);
            _file = Path.Combine(_dir, "PatcherUI.dat");
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
            Registry.CurrentUser.DeleteSubKeyTree(_key, false);
        }

        [Fact]
        public void WindowShowsTheStepsAndFollowsTheRunToItsEnd()
        {
            File.WriteAllText(_file, Start);
            // Gives this thread its message queue before the form starts its timer: under Mono a
            // timer started on a thread without one waits in a shared list that another test's
            // window can empty, and then it never ticks.
            Application.DoEvents();
            var form = new StepsForm();
            bool closed = false;
            form.FormClosed += (s, e) => closed = true;
            form.Initialize(_file);
            form.Show();

            Assert.Equal("Service Pack", form.Text);
            Assert.Equal(new[] { "Service pack 1", "Program files", "Data files" },
                form.Controls.Find("_labelName", true).Select(l => l.Text).ToArray());
            ProgressBar progress = ProgressOf(form, "Program files");
            Assert.True(progress.Visible);
            Assert.Equal(40, progress.Value);

            File.AppendAllText(_file,
                "Update Step|SP1|Update Step|Program|Set State|Succeeded\r\n" +
                "Update Step|SP1|Update Step|Data|Set State|In Progress\r\n" +
                "Update Step|SP1|Update Step|Data|Set Item|prices.dat\r\n" +
                "Finished|Succeeded|Status: Succeeded\r\n");
            Control status = form.Controls.Find("_labelStatus", true)[0];
            PumpUntil(() => status.Text.Length > 0);

            Assert.Equal("Status: Succeeded", status.Text);
            Assert.False(progress.Visible);
            Assert.Equal("\u00fc", Step(form, "Program files").Controls["_labelState"].Text);
            Control item = Step(form, "Data files").Controls["_labelItem"];
            Assert.True(item.Visible);
            Assert.Equal("prices.dat", item.Text);

            // The run is finished, so Close closes at once.
            ((Button)form.Controls["_buttonClose"]).PerformClick();
            Assert.True(closed);
        }

        [Theory]
        [InlineData("Update Step|SP1|Update Step|Program|Set Progress|150")]
        [InlineData("Update Step|SP1|Update Step|Program|Set Progress|most")]
        [InlineData("Update Step|SP9|Update Step|Program|Set Progress|90")]
        [InlineData("Finished|Succeeded")]
        public void UnusableLinesChangeNothing(string line)
        {
            File.WriteAllText(_file, Start + line + "\r\n");
            using (var form = new StepsForm())
            {
                form.Initialize(_file);

                Assert.Equal(40, ProgressOf(form, "Program files").Value);
                Assert.Equal("", form.Controls.Find("_labelStatus", true)[0].Text);
            }
        }

        [Fact]
        public void FileOfAnotherRunIsNoLongerRead()
        {
            File.WriteAllText(_file, Start);
            using (var form = new StepsForm())
            {
                form.Initialize(_file);
                form.Show();

                File.WriteAllText(_file, "Session|2024-05-02 09:00:00\r\nSet Title|Other run\r\n" + Start.Substring(Start.IndexOf("Add Step")) +
                    "Finished|Succeeded|Status: Succeeded\r\n");
                var waited = Stopwatch.StartNew();
                PumpUntil(() => waited.ElapsedMilliseconds > 1000);

                Assert.Equal("Service Pack", form.Text);
                Assert.Equal("", form.Controls.Find("_labelStatus", true)[0].Text);
            }
        }

        [Fact]
        public void ClosingBeforeTheRunFinishedAsksFirst()
        {
            File.WriteAllText(_file, Start);
            var form = new StepsForm();
            bool closed = false;
            form.FormClosed += (s, e) => closed = true;
            form.Initialize(_file);
            form.Show();
            var close = (Button)form.Controls["_buttonClose"];

            AnswerConfirmation("_noBtn");
            close.PerformClick();
            Assert.False(closed);

            AnswerConfirmation("_yesBtn");
            close.PerformClick();
            Assert.True(closed);
        }

        /// <summary>
        /// Start rules: /silent or a string SPSilent of nonzero ends the program before it touches
        /// the start flag; otherwise a flag naming a running process keeps it (another PatcherUI
        /// runs), and a stale one is taken over and cleared at the end. LocalData names a folder
        /// without PatcherUI.dat, so no run shows a window.
        /// </summary>
        [Theory]
        [InlineData("/silent", null, "stale", "stale")]
        [InlineData("", "1", "stale", "stale")]
        [InlineData("", 1, "stale", null)]
        [InlineData("", null, "stale", null)]
        [InlineData("", null, "running", "running")]
        public void StartFlagAndSilentMode(string args, object spSilent, string flag, string flagAfter)
        {
            string running = Process.GetCurrentProcess().Id.ToString();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(_key))
            {
                key.SetValue("LocalData", _dir);
                key.SetValue("PatcherUIStart", flag == "running" ? running : "stale");
                if (spSilent != null)
                    key.SetValue("SPSilent", spSilent);
                key.Flush();
            }

            Assert.Equal(0, ProgramRunner.Run("patcherui.exe", "/registry \"" + _key + "\" " + args, out string output));

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(_key))
            {
                object value = key.GetValue("PatcherUIStart");
                Assert.Equal(flagAfter == "running" ? running : flagAfter, value);
            }
        }

        private static Control Step(Form form, string name)
        {
            return form.Controls.Find("_labelName", true).Single(l => l.Text == name).Parent;
        }

        private static ProgressBar ProgressOf(Form form, string name)
        {
            return (ProgressBar)Step(form, name).Controls["_progressBar"];
        }

        private static void PumpUntil(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Presses a button of the confirmation dialog once it is open.</summary>
        private static void AnswerConfirmation(string button)
        {
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.OfType<MessageDialog>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Dispose();
                ((Button)dialog.Controls[button]).PerformClick();
            };
            timer.Start();
        }
    }
}
