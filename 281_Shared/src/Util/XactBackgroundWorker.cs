using System;
using System.ComponentModel;
using Core.Sys;
using Shared.Managers;

namespace Shared.Util
{
    /// <summary>
    /// Wraps BackgroundWorker so that DoWork runs in the culture from the user's preferences, and
    /// so that all events are raised with this wrapper as the sender.
    /// </summary>
    public class XactBackgroundWorker
    {
        public XactBackgroundWorker()
        {
            _worker = new BackgroundWorker();
        }

        /// <summary>
        /// Kicks off the work!  Triggers DoWork event and passes along any arguments to DoWork.
        /// </summary>
        public void RunWorkerAsync()
        {
            RunWorkerAsync(null);
        }

        /// <summary>
        /// Kicks off the work!  Triggers DoWork event and passes along any arguments to DoWork.
        /// </summary>
        public void RunWorkerAsync(object argument)
        {
            // With no DoWork handler nothing runs, but any completion handler still fires at once,
            // on the calling thread, with a null result, no error and not cancelled.
            var runWorkerCompleted = RunWorkerCompleted;
            if (DoWork != null)
            {
                // Handlers are attached for each run and detached in OnWorkerDone, so repeated
                // runs don't stack duplicate subscriptions.
                _worker.DoWork += OnWorkerStarted;
                _worker.RunWorkerCompleted += OnWorkerDone;
                // The progress relay is hooked up only if a ProgressChanged subscriber exists when
                // the run starts; later subscribers get no events for that run.
                if (ProgressChanged != null)
                {
                    _worker.ProgressChanged += OnProgressChanged;
                    _registeredProgressChanged = true;
                }
                _worker.RunWorkerAsync(argument);
            }
            else
            {
                if (runWorkerCompleted != null)
                    runWorkerCompleted(this, new RunWorkerCompletedEventArgs(null/*result*/, null/*error*/, false/*canceled*/));
            }
        }

        public event DoWorkEventHandler DoWork;
        public event RunWorkerCompletedEventHandler RunWorkerCompleted;
        public event ProgressChangedEventHandler ProgressChanged;

        private void SetThreadCulture()
        {
            var managerCultureCode = FactoryManager.PreferenceFactory.Create().CultureCode;

            // Managed threads do not inherit the culture of the thread that created it.  So we need to
            // explicitly set the culture here.
            if (!managerCultureCode.Equals(Cultures.Current))
                Cultures.Current = managerCultureCode;
        }

        /// <summary>
        /// This runs on the worker thread, so the culture has to be set here before the caller's
        /// DoWork executes.
        /// </summary>
        private void OnWorkerStarted(object sender, DoWorkEventArgs e)
        {
            SetThreadCulture();

            var workHandler = DoWork;
            if (workHandler != null)
                workHandler(this, e);
        }

        private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var progressChangedHandler = ProgressChanged;
            if (progressChangedHandler != null)
                progressChangedHandler(this, e);
        }

        /// <summary>
        /// Detach before raising completion, so a completion handler that starts a new run attaches
        /// handlers cleanly.
        /// </summary>
        private void OnWorkerDone(object sender, RunWorkerCompletedEventArgs e)
        {
            _worker.DoWork -= OnWorkerStarted;
            _worker.RunWorkerCompleted -= OnWorkerDone;

            if (_registeredProgressChanged)
                _worker.ProgressChanged -= OnProgressChanged;

            var handler = RunWorkerCompleted;
            if (handler != null)
                handler(this, e);
        }

        public bool IsBusy
        {
            get { return _worker.IsBusy; }
        }

        BackgroundWorker _worker;
        bool _registeredProgressChanged;
    }
}
