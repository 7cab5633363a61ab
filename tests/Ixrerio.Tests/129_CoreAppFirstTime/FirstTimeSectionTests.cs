/*
 * Each test writes a FirstTime.ini with two paths into its own temporary folder and loads it into
 * the program's internal CurrentInstall section. The section's private methods and text boxes are
 * reached by reflection, with Init called before LoadSettings. The test then edits or clears the
 * fields and passes them through SaveSettings, a file save and a fresh load, so the answers are
 * checked as stored on disk.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// FirstTime.exe's sections (internal classes of the program) load FirstTime.ini's answers, take
    /// a change and save it back, as the form's Reload/OK and Clear All do for every section.
    /// </summary>
    public class FirstTimeSectionTests
    {
        private static readonly Assembly FirstTimeExe = Assembly.Load("FirstTime");

        private static string MakeIni()
        {
            // A new GUID-named folder per call keeps each test's ini apart from the others.
            string dir = Path.Combine(Path.GetTempPath(), "ft129-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "FirstTime.ini"),
                "[Setup]\r\nData Path=/srv/old\r\nLocal Data Path=/srv/cfg\r\n");
            return dir;
        }

        private static Control CurrentInstallLoadedFrom(string dir)
        {
            var ini = new Core.Data.FirstTimeIni(false);
            // The reason from Load becomes the assertion message, so a failed load reports why.
            Assert.True(ini.Load(dir, out string reason), reason);
            Type type = FirstTimeExe.GetType("Core.App.FirstTime.CurrentInstall", true);
            var section = (Control)Activator.CreateInstance(type, true);
            Call(section, "Init");
            Call(section, "LoadSettings", ini);
            return section;
        }

        private static void Call(object target, string method, params object[] args)
        {
            // Only non-public instance methods are searched.
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        private static TextBox Field(object section, string name)
        {
            return (TextBox)section.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(section);
        }

        private static Core.Data.FirstTimeIni SaveAndReload(Control section, string dir)
        {
            // The ini saved starts blank, so what is written comes from the section's fields and
            // not from the earlier load.
            var save = new Core.Data.FirstTimeIni(false);
            Call(section, "SaveSettings", save);
            Assert.True(save.Save(dir, out string reason), reason);
            var reloaded = new Core.Data.FirstTimeIni(false);
            Assert.True(reloaded.Load(dir, out reason), reason);
            return reloaded;
        }

        [Fact]
        public void CurrentInstall_LoadsChangesAndSavesDataPath()
        {
            string dir = MakeIni();
            Control section = CurrentInstallLoadedFrom(dir);
            TextBox dataPath = Field(section, "_textBoxDataPath");
            Assert.Equal("/srv/old", dataPath.Text);

            dataPath.Text = "/srv/new";
            Core.Data.FirstTimeIni reloaded = SaveAndReload(section, dir);

            Assert.Equal("/srv/new", reloaded.DataPath);
            // Local Data Path was never edited, so it must survive the save.
            Assert.Equal("/srv/cfg", reloaded.LocalDataPath);
        }

        [Fact]
        public void CurrentInstall_ClearFieldsSavesEmptyAnswers()
        {
            string dir = MakeIni();
            Control section = CurrentInstallLoadedFrom(dir);

            Call(section, "ClearFields");
            Core.Data.FirstTimeIni reloaded = SaveAndReload(section, dir);

            // Either null or an empty string passes as a cleared answer.
            Assert.Equal("", reloaded.DataPath ?? "");
            Assert.Equal("", reloaded.LocalDataPath ?? "");
        }
    }
}
