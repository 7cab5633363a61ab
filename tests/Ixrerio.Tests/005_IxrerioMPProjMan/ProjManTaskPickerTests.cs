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
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The project manager's task picker (Ixrerio.MP.ProjMan's ScheduleTaskSLManagerModel) on a SQLite product database,
    /// set up as the Ixrerio.Db.Tables tests do. Its presenter makes Core.Sys's WPF RelayCommands and the setup screen's
    /// model holds WPF colours (Ixrerio.Busi.ProjMan's GanttChartColor), which do not load under Mono; the picker's model
    /// reads the company's tasks and phases from the instance's data and the user's own tasks from the user's data. The
    /// product stores those lists compressed, which the Xceed licence check refuses here (see the README), so none is
    /// stored: the picker reads a new database.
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
            if (Core.Data.Paths.GetDataPath() == null) Core.Data.Paths.DataPath = _dataPath;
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
    }
}
