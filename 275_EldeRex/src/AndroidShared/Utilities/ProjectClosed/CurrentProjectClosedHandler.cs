using System;
using Android.Arch.Lifecycle;
using Android.Content;
using Java.Interop;
using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Utilities.ProjectClosed
{
    /// <summary>
    /// Handles logic to determine when to remove a view due to the current project being closed or canceled.
    /// Should be used as a lifecycle observer on plugin views to properly remove the view from unsubscription.
    /// </summary>
    public class CurrentProjectClosedHandler : Java.Lang.Object, ILifecycleObserver
    {
        private readonly Context _context;
        private ProjectClosedDispatcher _dispatcher; 

        /// <summary>
        /// Read on each use so it always reflects the currently open project.
        /// </summary>
        private EstimateKeyPlus CurrentProjectKey => ModelManager.CurrentProjectModel.EstKey;

        public CurrentProjectClosedHandler(Context context)
        {
            _context = context;
            _dispatcher = new ProjectClosedDispatcher(OnProjectClosed);
        }

        /// <summary>
        /// Export exposes these methods to Java so lifecycle callbacks can reach them.
        /// </summary>
        [Lifecycle.Event.OnStart, Export]
        void OnStart()
        {
            _dispatcher.SubscribeToListeners();
            // Subscribes first, then checks for closes recorded while stopped, so no close is
            // missed between the two.
            _dispatcher.CheckIfCurrentProjectClosedWhileUnsubscribed(CurrentProjectKey);
        }

        [Lifecycle.Event.OnStop, Export]
        void OnStop()
        {
            _dispatcher.UnsubscribeFromListeners();
        }

        private void OnProjectClosed(Shared.Messages.AssignmentClosedMessage message)
        {
            // Messages for other projects are ignored.
            if (message.Content.CompareEstKeys(CurrentProjectKey) != 0) return;

            CloseProjectAndReturnToLocalList();
        }

        void CloseProjectAndReturnToLocalList()
        {
            var closeProjectIntent = new Intent(_context, typeof(ProjectLists.ProjectListActivity));
            // The project list replaces the whole task, so Back cannot return to the closed
            // project.
            closeProjectIntent.AddFlags(ActivityFlags.NewTask | // start the activity as the root of a task
                                 ActivityFlags.ClearTask);   // clear all other activities in the task before starting

            _context.StartActivity(closeProjectIntent);
        }
    }
}
