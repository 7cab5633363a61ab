using System;
using System.IO;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.DataTransfer;
using Ixrerio.Db.Tables;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Proj.Model.App;
using Ixrerio.MP.Proj.Presenter.App;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// A restart of the Control Center (switch user, change language, reset windows, reset overrides and reopen) through
    /// the window presenter as x.exe's App makes it over the logged-in state: the window's model is left with the result
    /// App's ShowCC loop opens the window again on.
    /// </summary>
    public class RestartTests : IDisposable
    {
        private readonly string _dataPath = Path.Combine(Path.GetTempPath(), "RestartTests-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_dataPath))
                Directory.Delete(_dataPath, true);
        }

        /// <summary>The program's AppDatabase as the window model uses it: the local state.</summary>
        private class Database : IAppDatabase
        {
            public IXm8State Xm8State { get; set; }
            public IXm8State RemoteXm8State => null;
            public RemoteXm8StateHandler RemoteXm8StateFunction => null;
            public bool RemoteServerIsPreviousVersion(IXm8State xm8State, DynamicProgressDelegates dynamicProgressDelegates) { return false; }
            public IAppDatabase GetInstance => this;
            public bool Connect(bool remote, string dataPath, bool allowWizard, bool usePooling, DynamicProgressDelegates dynamicProgressDelegates, out string reason) { reason = null; return true; }
            public bool IsValid(bool remote, out string reason) { reason = null; return true; }
        }

        [Fact]
        public void ARestartRequestLeavesTheResultAppsLoopReopensOn()
        {
            var state = ProductDatabase.State(_dataPath, "restart");
            string reason;
            Assert.True(state.ChangeUser("JSMITH", out reason), reason);
            var database = new Database { Xm8State = state };
            var model = new JalterelWindowModel(database, null);
            var presenter = new JalterelWindowPresenter(model, new XfrDelegates());
            try
            {
                presenter.JalterelControlPresenter.RestartJalterel();

                // App.ShowControlCenter: ccParams.Retry = model.DialogResult == Result.Reset.
                Assert.Equal(Result.Reset, model.DialogResult);
            }
            finally
            {
                Unhook(presenter);
            }
        }

        /// <summary>
        /// What the window's close (DialogClosed) takes off the application-wide message hub, so no later test reaches
        /// this window's presenters; its cleanup also reaches WPF members the stand-in lacks, so the handlers are taken
        /// off here. The window's start-up timer stops too, so a later test that runs the dispatcher does not tick it.
        /// </summary>
        private static void Unhook(JalterelWindowPresenter presenter)
        {
            ((System.Windows.Threading.DispatcherTimer)typeof(JalterelWindowPresenter)
                .GetField("_initTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .GetValue(presenter)).Stop();
            var message = Ixrerio.Busi.JalterelMessage.Instance();
            foreach (var hook in new[]
            {
                Tuple.Create((object)presenter, "SetTitleTextEvent", "UpdateTitle"),
                Tuple.Create((object)presenter, "ShutDownEvent", "ShutDown"),
                Tuple.Create((object)presenter.JalterelControlPresenter, "RefreshPriceListEvent", "RefreshPriceList"),
                Tuple.Create((object)presenter.JalterelControlPresenter, "RefreshContactManagerListEvent", "RefreshContactManagerList"),
                Tuple.Create((object)presenter.JalterelControlPresenter, "RefreshXactNetEvent", "RefreshXactNet"),
                Tuple.Create((object)presenter.JalterelControlPresenter, "RefreshCurrentSmartObjectBoxEvent", "RefreshCurrentSmartObjectBox"),
            })
            {
                var hub = message.GetType().GetEvent(hook.Item2);
                hub.RemoveEventHandler(message, Delegate.CreateDelegate(hub.EventHandlerType, hook.Item1, hook.Item3));
            }
        }
    }
}
