using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Core.Data;
using Core.Db.Database;
using Core.Db.Tables;
using Core.Sys;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The scheduler's once-a-minute schedule check (SchedulePresenter.ProcessTimer) on a SQLite product database. Before
    /// it looks at the scheduled jobs, the tick checks the database's data version against the code's, adding it where
    /// the database has none; the version is stored as a compressed document, which the Xceed licence check refuses
    /// here (it stays in force), so the data version reads as missing and the tick closes the scheduler, as it does for
    /// a database of another version, without starting a job.
    /// </summary>
    public class SchedulePresenterTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "SchedulePresenterTests-" + Guid.NewGuid().ToString("N"));
        private readonly ApplicationEnum _previousApplication = ApplicationData.Application;
        private readonly string _previousComputerName = ApplicationData.ComputerName;
        private readonly List<string> _logged = new List<string>();
        private bool _closed;

        public void Dispose()
        {
            string reason;
            ApplicationData.SetApplicationInfo(_previousApplication, _previousComputerName, out reason);
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        private Xm8State NewState()
        {
            return ProductDatabase.State(_dataPath, "timer");
        }

        private void OnWriteLog(string reason) { _logged.Add(reason); }

        private void OnCloseSchedule() { _closed = true; }

        [Fact]
        public void TheTickStopsAtTheDataVersionItCannotStoreAndClosesTheScheduler()
        {
            string reason;
            // As the scheduler's InitialSetup starts: the locks it takes are the timer's.
            Assert.True(ApplicationData.SetApplicationInfo(ApplicationEnum.Timer, Environment.MachineName, out reason));
            Xm8State state = NewState();
            // timer.exe is loaded from its own output: the test folder's timer.exe is the stand-in that SmallUpdateTests start.
            Assembly timer = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "..", "..", "..", "..", "143_Scheduler", "bin", "Debug", "timer.exe"));
            Type presenterType = timer.GetType("Scheduler.Presenter.SchedulePresenter");
            dynamic presenter = Activator.CreateInstance(presenterType, Activator.CreateInstance(timer.GetType("Scheduler.Model.ScheduleModel")));
            foreach (var handler in new[] { "WriteLog", "CloseSchedule" })
            {
                EventInfo evt = presenterType.GetEvent(handler);
                evt.AddEventHandler(presenter, Delegate.CreateDelegate(evt.EventHandlerType, this, "On" + handler, false));
            }
            presenter.Xm8State = state;

            string error;
            presenter.ProcessTimer(null, out error);

            Assert.True(_closed);
            Assert.Single(_logged);
            Assert.EndsWith("is greater than data version (-1.-1)", _logged[0]);
            Assert.Equal("", error);
        }
    }
}
