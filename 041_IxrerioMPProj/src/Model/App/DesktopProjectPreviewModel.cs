/*
 * Loads estimate data for a project preview on a BackgroundWorker, so the calling thread is not
 * held up while the estimate is fetched. Each request cancels the previous worker if it is still
 * busy. The request then passes the state, codes, callback and caller's culture to the new worker
 * in one argument container. Only the newest worker is tracked in _lastStartedWorker, and when any
 * worker completes, its handlers are detached and it is disposed. The class also answers simple
 * user questions from the shared state.
 */
namespace Ixrerio.MP.Proj.Model.App
{
    using System.ComponentModel;
    using System.Globalization;
    using System.Threading;
    using Busi.EstimateData;
    using Core.Interface.ITables;
    using Core.Sys;
    using Interface.ITables;

    /// <summary>
    /// Provides the logic behind the ProjectPreview usercontrol
    /// </summary>
    public class DesktopProjectPreviewModel : IProjectPreviewModel
    {
        //=========
        // Private
        //=========
        [NotNull] private IXm8State XState { get; set; }





        //===========
        // ctor's
        //===========
        public DesktopProjectPreviewModel([NotNull] IXm8State xstate)
        {
            XState = xstate;
        }


        //==========
        // Methods
        //==========
        private object _lastStartedWorker;
        /// <summary>
        /// Cancelling only sets CancellationPending on the old worker: its fetch keeps running, but
        /// BackgroundWork's callback drops its result. The cancel happens before the empty-argument
        /// check, so a call with an empty profile or project code still stops the previous load
        /// while starting nothing.
        /// </summary>
        public void GetEstimateDataAsync([NotNull] string projectUserCode, [NotNull] string profile,
            [NotNull] string projectCode, [NotNull] EstimateDataRetrieved onComplete)
        {
            var worker = _lastStartedWorker as BackgroundWorker;
            if (worker != null && worker.IsBusy)
                worker.CancelAsync();

            if (string.IsNullOrEmpty(profile) || string.IsNullOrEmpty(projectCode))
                return;

            // load this estimate's data
            // must use the threaded version so that the UI cared about selecting values back from CM isn't
            // held up while the full estimate is downloaded from CM
            //
            worker = new BackgroundWorker { WorkerSupportsCancellation = true };
            // The new worker is tracked before it starts, so a call that arrives while it runs can
            // cancel it.
            _lastStartedWorker = worker;
            // The caller's culture is captured here because the pool thread that runs DoWork does
            // not inherit it.
            var bgArgContainer = new GetEstimateDataBackgroundArgContainer
            {
                State = XState,
                CompleteAction = onComplete,
                Profile = profile,
                ProjectCode = projectCode,
                ProjectUserCode = projectUserCode,
                ThreadCulture = CultureInfo.CurrentCulture
            };
            worker.DoWork += BackgroundWork;
            worker.RunWorkerCompleted += BackgroundWorkComplete;
            // DoWork runs on a thread-pool thread, and RunWorkerCompleted is raised on the
            // caller's synchronization context when one exists.
            worker.RunWorkerAsync(bgArgContainer);
        }

        /// <summary>
        /// Bundles everything the static BackgroundWork needs, since a static handler cannot read
        /// the instance's properties.
        /// </summary>
        class GetEstimateDataBackgroundArgContainer
        {
            public IXm8State State { get; set; }
            public string ProjectUserCode { get; set; }
            public string Profile { get; set; }
            public string ProjectCode { get; set; }
            public EstimateDataRetrieved CompleteAction { get; set; }
            public CultureInfo ThreadCulture { get; set; }
        }

        private static void BackgroundWork([NotNull] object sender, [NotNull] DoWorkEventArgs e)
        {
            // The empty checks are repeated because the handler sees only the boxed argument,
            // which may be missing or of another type.
            var args = e.Argument as GetEstimateDataBackgroundArgContainer;
            if (args == null
                || string.IsNullOrEmpty(args.Profile) || string.IsNullOrEmpty(args.ProjectCode))
                return;

            var tmpThread = Thread.CurrentThread;
            // Both cultures are set on the worker thread, so formatting and resource lookups
            // during the fetch match the caller.
            tmpThread.CurrentCulture = tmpThread.CurrentUICulture = args.ThreadCulture;
            // The callback discards the result when the sending worker has been cancelled by a
            // newer request. Otherwise it strips external references from the data and hands it to
            // CompleteAction with the codes it was requested for.
            EstData.SelectEstDataAsync(args.State, args.Profile, args.ProjectCode,
                (success, estData, reason) =>
                {
                    var sendingWorker = sender as BackgroundWorker;
                    if (sendingWorker != null && !sendingWorker.CancellationPending)
                    {
                        if (estData != null)
                            estData.RemoveAllExternalReferences();

                        // we are in the separate thread here
                        args.CompleteAction(estData, args.ProjectUserCode, args.Profile, args.ProjectCode);
                    }
                });
        }

        private void BackgroundWorkComplete([NotNull] object sender, [NotNull] object args)
        {
            var worker = sender as BackgroundWorker;
            // The tracker is cleared only when no newer worker has replaced it, so the next
            // request does not try to cancel a finished worker.
            if (sender == _lastStartedWorker)
                _lastStartedWorker = null;

            if (worker != null)
            {
                // Each request creates a fresh worker, so the finished one is unhooked from both
                // handlers and disposed.
                worker.DoWork -= BackgroundWork;
                worker.RunWorkerCompleted -= BackgroundWorkComplete;
                worker.Dispose();
            }
        }

        public string GetUserCode()
        {
            return XState.UserCode;
        }

        public bool UserCanViewAnyEstimate()
        {
            // True when the user has either the LordevexSearch or the ApprovePricingLists
            // availability.
            return XState.IsAvailable(AvailableEnum.LordevexSearch) ||
                   XState.IsAvailable(AvailableEnum.ApprovePricingLists);
        }
    }
}
