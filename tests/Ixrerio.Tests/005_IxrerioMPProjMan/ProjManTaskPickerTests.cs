using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The project manager's task picker (Ixrerio.MP.ProjMan's ScheduleTaskSLManagerModel) on a SQLite product database,
    /// set up as the Ixrerio.Db.Tables tests do. The picker's model reads the company's tasks and phases from the
    /// instance's data and the user's own tasks from the user's data. The product stores those lists compressed, which
    /// the Xceed licence check refuses here (see the README), so none is stored: the picker reads a new database. The
    /// schedule list's presenter runs its bound Add and Edit commands with the WPF stand-ins (stubs/wpf), each
    /// Show* action standing in for the view that opens the picker or the task editor.
    /// </summary>
    public class ProjManTaskPickerTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "ProjManTaskPickerTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            TestRun.SetDataPathIfUnset();
            string databaseFolder = Path.Combine(_dataPath, "db");
            Directory.CreateDirectory(databaseFolder);
            Directory.CreateDirectory(Path.Combine(_dataPath, "core"));
            var saved = new Settings(_dataPath, false)
            {
                Driver = DriverEnum.SQLite, Server = databaseFolder, Database = "ixrerio",
                Owner = "", User = "", Password = Server.Encrypt(""),
            };
            string reason;
            Assert.True(saved.SaveToXml(out reason), reason);
            var managers = new Xm8TableManagers(new Xm8Tables(new CoreTables(new SharedTables())));
            TableManager.ConnectFailureEnum failure;
            string info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            Assert.True(managers.Core.Database.Create());
            info = null;
            managers.Connect(_dataPath, false, out failure, ref info, false, false);
            var failed = new List<TableResult>();
            Assert.True(managers.CreateAllTables(failed, new List<Table>(), null, true, true),
                string.Join("; ", failed.ConvertAll(f => f.ToString())));
            info = null;
            Assert.True(managers.Connect(_dataPath, false, out failure, ref info, false, false), info);
            Xm8Tables tables = managers.Ixrerio;
            tables.Instance = 3;
            tables.SetProfile("00");
            var state = new Xm8State(tables);
            // The signed-in user, under whose code the picker looks for the user's own tasks.
            Assert.True(state.ChangeUser("JSMITH", out reason), reason);
            return state;
        }

        [Fact]
        public void OnANewDatabaseTheTaskPickerFinishesLoadingWithOnlyTheBlankPhase()
        {
            Xm8State state = NewState();

            var picker = new ScheduleTaskSLManagerModel(state, new List<TaskDescriptor>());
            bool loaded = false;
            picker.DataInitialized = () => loaded = true;
            picker.LoadData();

            // The three loads (phases, the company's tasks, the user's own tasks) each found nothing stored and
            // each still reported back, so the picker is ready; the phase list holds the blank choice alone.
            Assert.True(loaded);
            Assert.True(picker.AsyncDataInitialized);
            Assert.Equal(new[] { Strings.NoneString }, picker.ImportPhases);
            Assert.Empty(picker.GlobalTasks);
            Assert.Empty(picker.UserScheduleTasks);
        }

        [Fact]
        public void OpeningTheConflictDialogKeepsTheConflictsAlreadyAllowed()
        {
            var allowed = new ScheduleTask { ID = 1, Name = "Framing", AllowConflict = true };
            var notAllowed = new ScheduleTask { ID = 2, Name = "Drywall" };
            var dialog = new ConflictAllowPresenter(new ConflictAllowModel(null,
                new List<ScheduleTask> { allowed, notAllowed }, new SchedulableResourcesDoc()));

            dialog.Initialized();

            Assert.True(allowed.AllowConflict);
            Assert.False(notAllowed.AllowConflict);
            Assert.False(dialog.AllowAllChecked);
        }

        [Fact]
        public void AddOnTheScheduleListAddsThePickedTaskAndItsEditorSavesTheResourcePicked()
        {
            Xm8State state = NewState();
            // A work week of 8-hour days from 08:00, Monday to Friday.
            var days = new SchedulableDaysDoc();
            var start = new XWDateTime(2000, 1, 1, 8, 0, 0);
            days.MondayHours = days.TuesdayHours = days.WednesdayHours = days.ThursdayHours = days.FridayHours = 8;
            days.MondayStartTime = days.TuesdayStartTime = days.WednesdayStartTime = days.ThursdayStartTime = days.FridayStartTime = start;
            // Two carpenters, both able to frame: the list offers both.
            var resources = new SchedulableResourcesDoc();
            foreach (string name in new[] { "AMY", "BOB" })
            {
                var resource = new SchedulableResourceDoc { ID = resources.Count + 1, Name = name, CrewSize = 1 };
                var tag = new Core.Data.Tag { Name = "Carpenter", Type = TagTypeEnum.Text };
                tag.SetValue(name);
                resource.TagInfo.Tag = tag;
                resource.Capabilities.Add(new CapabilityDoc { Task = "Framing" });
                resources.Add(resource);
            }

            // The schedule page's list, as ScheduleEditPresenter makes it; its view shows the task picker on Add.
            var list = new ScheduleListPresenter(
                new ScheduleListModel(state, new ScheduleDoc(), resources, days, ScheduleMode.Schedule, false));
            list.Initialized();
            var picked = new ScheduleTaskSLManagerModel(state, new List<TaskDescriptor>());
            list.OverrideScheduleTaskSLManagerModel(picked);
            ScheduleTaskSLManagerPresenter picker = null;
            list.ShowScheduleTaskSL = () => picker = list.CreateScheduleTaskSLPresenter(p => { });
            list.AddTaskCommand.Execute(null);

            // The user picks Framing and the picker's window closes with OK.
            Assert.NotNull(picker);
            picked.PendingTasksToAddDropBox.Add(new ScheduleTask { Name = "Framing", Type = "Framing", WorkHours = 8 });
            picked.SelectedGroupPhase = "Rough-in";
            picked.DialogResult = true;
            picker.DialogClosed();
            ScheduleListRow row = Assert.Single(list.ScheduleListCollection);
            Assert.Equal("Framing", row.TaskName);

            // Edit opens the task editor (its view initializes it); on its resources tab the user picks BOB and OKs.
            ScheduleTaskEditorPresenter editor = null;
            list.ShowScheduleTaskEditor = e => { editor = e; e.Initialized(); };
            list.CurrentSelectedRow = row;
            list.EditTaskCommand.Execute(null);
            ResourceListPresenter resourceList = editor.ResourcePresenter;
            resourceList.CurrentSelectedItem =
                resourceList.ScheduleListResourceCollection.Single(r => r.ResourceName == "BOB");
            editor.OkCommand.Execute(null);

            // The list's row, rebuilt from the schedule, holds BOB.
            Assert.True(editor.DialogResult);
            row = Assert.Single(list.ScheduleListCollection);
            Assert.Equal(2, row.ScheduleTask.ResourceID);
            Assert.Equal("BOB", row.Resources);
        }
    }
}
