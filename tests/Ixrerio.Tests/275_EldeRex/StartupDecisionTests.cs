/*
 * Tests how StartupActivity picks the next screen when launched through ActivityHost. The
 * constructor saves the Preferences values, the initialization flag, the global state, the two
 * queue registrations and the host's running, started and pending lists, then clears the host and
 * the Running flag. Dispose finishes any open activities and puts every saved value back.
 * SignedInUser and StaticsReady set up a signed-in, initialized app, and each test changes one
 * part of it before launching and reading the started Intent. The class fixture builds one product
 * database per class, so a change to its InstanceSettings must be undone by Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.Activities;
using EldeRex.AndroidShared.Services;
using EldeRex.Login;
using EldeRex.ProjectLists;
using EldeRex.Startup;
using EldeRex.Startup.Region;
using EldeRex.Tips;
using Shared.Data;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The field app's start-up decision: StartupActivity, launched through ActivityHost as the host does, chooses the
    /// next screen from the app's Preferences, the initialization state (GlobalXm8StateWrapper.Xm8State,
    /// InitializationService.Running) and the instance's login rule; the Intent it starts is checked.
    /// </summary>
    public class StartupDecisionTests : IClassFixture<StartupDecisionTests.ProductState>, IDisposable
    {
        /// <summary>The program's state over a new product database, made once for the class (as the initialization service's connect leaves it).</summary>
        public class ProductState : IDisposable
        {
            /// <summary>
            /// A GUID in "N" format (32 hex digits, no hyphens) makes the folder unique per
            /// fixture, so parallel or leftover runs don't share a database.
            /// </summary>
            readonly string _dataPath = Path.Combine(Path.GetTempPath(), "StartupDecisionTests-" + Guid.NewGuid().ToString("N"));
            public readonly Ixrerio.Interface.ITables.IXm8State State;
            public ProductState() { State = ProductDatabase.State(_dataPath, "startup"); }
            /// <summary>
            /// Deleting the whole tree can fail on locked or already missing files;
            /// DirectoryNotFoundException derives from IOException, so both are ignored instead of
            /// failing the run.
            /// </summary>
            public void Dispose() { try { Directory.Delete(_dataPath, true); } catch (IOException) { } }
        }

        /// <summary>A queue that only counts the starts asked of it (the real ones are set up by InitializationService.InitQueues).</summary>
        class CountingQueue<T> : IQueueManager<T> where T : IQueueItem
        {
            /// <summary>
            /// Each StartQueueIfNeeded call adds one, and the tests only check for a count above
            /// zero. Every other member is inert, with empty collections and completed tasks.
            /// </summary>
            public int Starts;
            public bool StartQueueIfNeeded() { Starts++; return true; }
            public Func<bool, Task> UploadCompletedHandler { get; set; }
            public IEnumerable<T> QueuedItemsSnapshot => Enumerable.Empty<T>();
            public T CurrentItem => default(T);
            public Task QueueTask => Task.CompletedTask;
            public List<string> PausedGuids => new List<string>();
            public bool HasUnpausedItems => false;
            public Task ClearQueue() => Task.CompletedTask;
            public void Enqueue(T item) { }
            public Task<T> Remove(string guid) => Task.FromResult(default(T));
            public void PauseQueueItem(string guid) { }
            public void UnpauseQueueItem(string guid) { }
            public bool IsQueueItemPaused(string guid) => false;
            public Task StopQueue() => Task.CompletedTask;
        }

        readonly ProductState _product;
        readonly Preferences _prefs = Preferences.Instance;
        readonly int _region, _tips;
        readonly bool _loggedIn, _synced, _profilesSynced, _initRunning;
        /// <summary>
        /// Field initializers run before the constructor body, so the global state and both queue
        /// registrations are captured before any test replaces them.
        /// </summary>
        readonly Ixrerio.Interface.ITables.IXm8State _state = GlobalXm8StateWrapper.Xm8State;
        readonly IQueueManager<IEstimateQueueItem> _estimateQueue = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
        readonly IQueueManager<ICRUDQueueTask> _crudQueue = IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>();
        /// <summary>
        /// Copied with ToList because the constructor clears the host's lists right after, and
        /// Dispose needs these copies to put them back.
        /// </summary>
        readonly List<Activity> _running = ActivityHost.Running.ToList();
        readonly List<Intent> _started = ActivityHost.Started.ToList();
        readonly List<Intent> _pending = ActivityHost.Pending.ToList();
        readonly CountingQueue<IEstimateQueueItem> _estimates = new CountingQueue<IEstimateQueueItem>();
        readonly CountingQueue<ICRUDQueueTask> _cruds = new CountingQueue<ICRUDQueueTask>();

        public StartupDecisionTests(ProductState product)
        {
            _product = product;
            _region = _prefs.ApplicationRegion;
            _loggedIn = _prefs.IsLoggedIn;
            _synced = _prefs.GlobalDataSynced;
            _profilesSynced = _prefs.HasPerformedInitialProfileSync;
            _tips = _prefs.LastViewedTipsVersionCode;
            _initRunning = InitializationService.Running;
            // Loads the EldeRex resource ids from the Resources folder in the test output
            // directory before any activity is launched.
            Android.Content.Res.Resources.Load(typeof(EldeRex.Resource), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resources"));
            // The launcher must be the task's root (StartupActivity finishes itself otherwise).
            ActivityHost.Running.Clear();
            ActivityHost.Started.Clear();
            ActivityHost.Pending.Clear();
            // Cleared so StartupActivity sees initialization as idle unless a test sets the flag
            // itself.
            InitializationService.Running = false;
        }

        public void Dispose()
        {
            // Iterates a copy because finishing an activity may change the host's Running list
            // during the loop.
            foreach (var activity in ActivityHost.Running.ToList())
                activity.Finish();
            ActivityHost.Running.Clear(); ActivityHost.Running.AddRange(_running);
            ActivityHost.Started.Clear(); ActivityHost.Started.AddRange(_started);
            // Pending is a queue, so the saved intents are enqueued again in their saved order.
            ActivityHost.Pending.Clear(); foreach (var i in _pending) ActivityHost.Pending.Enqueue(i);
            _prefs.ApplicationRegion = _region;
            _prefs.IsLoggedIn = _loggedIn;
            _prefs.GlobalDataSynced = _synced;
            _prefs.HasPerformedInitialProfileSync = _profilesSynced;
            _prefs.LastViewedTipsVersionCode = _tips;
            InitializationService.Running = _initRunning;
            GlobalXm8StateWrapper.Xm8State = _state;
            // The fixture's state is shared by every test in the class, and the password theory
            // case sets this to true, so it is reset after each test.
            _product.State.InstanceSettings.PasswordForMobileRequired = false;
            Restore(_estimateQueue);
            Restore(_crudQueue);
        }

        /// <summary>
        /// A non-null saved queue is registered again as the singleton. A null one means nothing
        /// was captured, so the test's counting queue registration is removed instead.
        /// </summary>
        static void Restore<T>(IQueueManager<T> saved) where T : IQueueItem
        {
            if (saved != null)
            {
                IoCContainer.Instance.RegisterAsSingleton<IQueueManager<T>, IQueueManager<T>>(saved);
                return;
            }
            // Drop the test's registration so later tests see none, as before.
            IoCContainer.Instance.RemoveRegisteredType<IQueueManager<T>>();
        }

        /// <summary>What the initialization service leaves when it succeeds: the connected state and the queues.</summary>
        void StaticsReady()
        {
            // Points the global state at the fixture's database and registers the counting queues,
            // so any queue start made by the activity under test is counted.
            GlobalXm8StateWrapper.Xm8State = _product.State;
            IoCContainer.Instance.RegisterAsSingleton<IQueueManager<IEstimateQueueItem>, CountingQueue<IEstimateQueueItem>>(_estimates);
            IoCContainer.Instance.RegisterAsSingleton<IQueueManager<ICRUDQueueTask>, CountingQueue<ICRUDQueueTask>>(_cruds);
        }

        /// <summary>
        /// The defaults describe a user past every screen: region 0 counts as chosen (the theory
        /// uses -1 for not chosen), and tips version 4 counts as seen while 3 does not.
        /// </summary>
        void SignedInUser(bool loggedIn = true, bool globalDataSynced = true, int tipsVersion = 4)
        {
            _prefs.ApplicationRegion = 0;
            _prefs.IsLoggedIn = loggedIn;
            _prefs.GlobalDataSynced = globalDataSynced;
            _prefs.HasPerformedInitialProfileSync = true;
            _prefs.LastViewedTipsVersionCode = tipsVersion;
        }

        /// <summary>
        /// Returns null when the intent names no component, and the assertion then fails on the
        /// type comparison.
        /// </summary>
        static Type Target(Intent intent) => intent.Component?.Type;

        [Fact]
        public void ASignedInUserIsInitializedThenSentToTheProjectList()
        {
            SignedInUser();
            // With no global state, StartupActivity must first send the user through
            // initialization.
            GlobalXm8StateWrapper.Xm8State = null;
            ActivityHost.Launch(typeof(StartupActivity));
            Assert.Equal(typeof(InitializationActivity), Target(ActivityHost.Started.Single()));

            // The initialization service's work (database connect, queues) is not run here: its Running flag is held
            // as while it works, the state it leaves is set, and its done broadcast is sent as it ends.
            InitializationService.Running = true;
            // Runs the next pending start, which must be the InitializationActivity that
            // StartupActivity asked for.
            var init = ActivityHost.RunNext();
            Assert.IsType<InitializationActivity>(init);
            StaticsReady();
            // The action name and the true result extra stand for the service's success signal,
            // which the activity receives through the local broadcast manager.
            Android.Support.V4.Content.LocalBroadcastManager.GetInstance(init)
                .SendBroadcast(new Intent("InitializationServiceDone").PutExtra("InitializationServiceResult", true));
            ActivityHost.RunQueued();
            // Running is cleared only after the queued work has run, so the activity handles the
            // result while the service still counts as running.
            InitializationService.Running = false;

            Assert.True(init.IsFinishing);
            // The first started intent was InitializationActivity, so the second one is the screen
            // chosen after initialization.
            var next = ActivityHost.Started.Skip(1).Single();
            Assert.Equal(typeof(ProjectListActivity), Target(next));
            // Masks the flags so other flags set on the intent don't matter, only that both
            // NewTask and ClearTask are present.
            Assert.Equal(ActivityFlags.NewTask | ActivityFlags.ClearTask, next.Flags & (ActivityFlags.NewTask | ActivityFlags.ClearTask));
            Assert.True(_estimates.Starts > 0 && _cruds.Starts > 0);
        }

        /// <summary>
        /// Each case changes one condition from the signed-in, ready state. For example, "tips not
        /// seen" keeps everything ready but sets the tips version to 3, so TipsActivity starts with
        /// new_update_or_install true and both counting queues record a start.
        /// </summary>
        [Theory]
        [InlineData("region not chosen", typeof(RegionSelectionActivity))]
        [InlineData("statics not ready", typeof(InitializationActivity))]
        [InlineData("not logged in", typeof(LoginWizardActivity))]
        [InlineData("global data never synced", typeof(LoginWizardActivity))]
        [InlineData("instance requires a password", typeof(LoginWizardActivity))]
        [InlineData("tips not seen", typeof(TipsActivity))]
        public void TheStartUpDecisionFollowsTheStoredState(string state, Type expected)
        {
            // Each flag comes from the case name, so only the named condition differs from the
            // default signed-in user.
            SignedInUser(loggedIn: state != "not logged in", globalDataSynced: state != "global data never synced",
                tipsVersion: state == "tips not seen" ? 3 : 4);
            if (state == "region not chosen")
                _prefs.ApplicationRegion = -1;
            // Initialization is the only case without StaticsReady, so the counting queues are not
            // registered there at all.
            if (state == "statics not ready")
                GlobalXm8StateWrapper.Xm8State = null;
            else
                StaticsReady();
            if (state == "instance requires a password")
                _product.State.InstanceSettings.PasswordForMobileRequired = true;

            ActivityHost.Launch(typeof(StartupActivity));

            var started = ActivityHost.Started.Single();
            Assert.Equal(expected, Target(started));
            if (expected == typeof(TipsActivity))
                Assert.True(started.GetBooleanExtra("new_update_or_install", false));
            // Only the screens past login start the sync queues.
            Assert.Equal(expected == typeof(TipsActivity), _estimates.Starts > 0 && _cruds.Starts > 0);
        }
    }
}
