/*
 * Covers three Shared behaviours: InternetConnectionModel polling again after StopChecking,
 * EventPool dropping a handler given as a method group, and DocumentDownloadManager marking a
 * report failed when its file cannot be written. The constructor registers the nested Server as
 * the container's INetworkFactory, and Dispose puts the saved factory back, because the container
 * is shared by every test. Server hands report calls to an IReportApi proxy, and every other
 * bridge call returns 15 after 100 ms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Threading;
using System.Threading.Tasks;
using Ixrerio.Data.NetworkingModels;
using Shared;
using Shared.Documents;
using Shared.Documents.Report;
using Shared.IoC;
using Shared.Models;
using Shared.Networking.Api;
using Shared.Networking.Bridge;
using Shared.Networking.Config;
using Shared.Util;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends in Shared (281): the connection poller restarted after a stop, the event pool's unsubscribe of
    /// a method group, and a report whose PDF cannot be written. The server is a stand-in behind INetworkFactory.
    /// </summary>
    public class InternetConnectionModelMendsTests : IDisposable
    {
        /// <summary>
        /// Read before the constructor replaces the registration. Dispose re-registers it only when
        /// it is not null.
        /// </summary>
        readonly INetworkFactory _savedNetwork = IoCContainer.Instance.Resolve<INetworkFactory>();

        public InternetConnectionModelMendsTests()
        {
            IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, Server>(new Server());
        }

        public void Dispose()
        {
            IoCContainer.Instance.RemoveRegisteredType<INetworkFactory>();
            if (_savedNetwork != null)
                IoCContainer.Instance.RegisterAsSingleton<INetworkFactory, INetworkFactory>(_savedNetwork);
        }

        [Fact]
        public void CheckingStartsAgainAfterAStop()
        {
            var model = new InternetConnectionModel(null);
            try
            {
                // Timeline: 300 ms lets the first poll (a 100 ms answer) finish before the stop,
                // and the 1 s pause lets the stopped poller wind down. HasConnection is then
                // forced false, so only a poll started by the second StartChecking can set it true
                // within the 500 ms that follow.
                model.StartChecking();
                Thread.Sleep(300);
                model.StopChecking();
                Thread.Sleep(1000);
                model.HasConnection = false;

                model.StartChecking();
                Thread.Sleep(500);

                Assert.True(model.HasConnection);
            }
            finally
            {
                model.Dispose();
            }
        }

        class Listener
        {
            public int Calls;
            public void OnEvent(object sender, EventArgs args) { Calls++; }
        }

        [Fact]
        public void AHandlerUnsubscribedByItsMethodIsNotRaised()
        {
            var pool = new EventPool();
            var listener = new Listener();
            // Each method-group conversion makes a new delegate object. The one passed to
            // Unsubscribe is equal to the subscribed one by target and method but is a different
            // object, so the pool must match handlers by equality.
            pool.Subscribe("saved", listener.OnEvent);

            pool.Unsubscribe("saved", listener.OnEvent);
            pool.RaiseEvent("saved", this, EventArgs.Empty);

            Assert.Equal(0, listener.Calls);
        }

        /// <summary>Holds what an async void method leaves behind instead of crashing the run.</summary>
        class HeldContext : SynchronizationContext
        {
            public readonly List<SendOrPostCallback> Posted = new List<SendOrPostCallback>();
            /// <summary>
            /// The callback is stored, not run. An exception escaping an async void method started
            /// under this context is posted here, so an empty list means nothing escaped.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { Posted.Add(d); }
        }

        [Fact]
        public void AReportThatCannotBeWrittenIsReportedFailed()
        {
            TinyMessengerUtil.RegisterTinyMessengerIfNeeded();
            var downloads = new DocumentDownloadManager<ReportDownload>();
            // Every IFileSystem call returns an IFile whose every call throws IOException, so
            // writing the report's PDF fails.
            var doc = new DocumentDownloadMeta
            {
                Element = new DocumentListElement { Code = "RPT", Description = "Report" },
                BasePath = Path.GetTempPath(),
                FileSystem = EstimateSyncQueueTests.Stand<IFileSystem>.Make((method, args) =>
                    EstimateSyncQueueTests.Stand<IFile>.Make((m, a) => throw new IOException("The disk is full."))),
            };
            var saved = SynchronizationContext.Current;
            var held = new HeldContext();
            // The context is swapped only around StartDownload and restored in finally, so later
            // code does not run under HeldContext.
            SynchronizationContext.SetSynchronizationContext(held);
            try
            {
                downloads.StartDownload(doc);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(saved);
            }

            Assert.Empty(held.Posted);
            Assert.Contains(doc, downloads.FailedDownloads);
        }

        /// <summary>The server: a 15-second poll interval after 100 ms; a report is ready at once.</summary>
        class Server : INetworkFactory
        {
            public HttpConfiguration Configuration { get; set; }

            /// <summary>
            /// For IReportApi, each bridge call invokes its first argument, a delegate, with the
            /// reports proxy. GenerateReport maps code "RPT" to an id, GetReportStatus says ready,
            /// and any other report call returns three bytes.
            /// </summary>
            public INetworkErrorBridge<TaskType> Resolve<TaskType>(string baseUrl = null, int? requestTimeoutOverride = null)
            {
                var reports = EstimateSyncQueueTests.Stand<IReportApi>.Make((method, args) =>
                {
                    switch (method.Name)
                    {
                        case "GenerateReport": return Task.FromResult(new Dictionary<string, string> { { "RPT", "print-1" } });
                        case "GetReportStatus": return Task.FromResult(true);
                        default: return Task.FromResult(new byte[] { 1, 2, 3 });
                    }
                });
                return EstimateSyncQueueTests.Stand<INetworkErrorBridge<TaskType>>.Make((method, args) =>
                    typeof(TaskType) == typeof(IReportApi) ? ((Delegate)args[0]).DynamicInvoke(reports) : Answer());
            }

            static async Task<int> Answer()
            {
                await Task.Delay(100);
                return 15;
            }
        }
    }
}
