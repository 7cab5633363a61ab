using System;
using Shared.Messages;
using TinyMessenger;
using Ixrerio.Interface.ITables;

namespace EldeRex.AndroidShared.Utilities.ProjectClosed
{
    /// <summary>
    /// Subscribes to project canceled and project sent events to trigger the associated <see cref="OnProjectClosed"/> implementation.
    /// Should be allocated and setup in OnCurrentProjectChanged callbacks to properly subscribe / unsubscribe on project closed changes.
    /// Can be used independently from <see cref="CurrentProjectClosedHandler"/> if you do not wish to have to wait for a onStart lifecycle method.
    /// </summary>
    public class ProjectClosedDispatcher
    {
        /// <summary>
        /// Setter is private; the callback is fixed at construction.
        /// </summary>
        public Action<AssignmentClosedMessage> OnProjectClosed { get; private set; }

        // Handles the project sent or project canceled event to trigger an local updates from those events
        private TinyMessageSubscriptionToken _assignmentClosedToken;

        public ProjectClosedDispatcher(Action<AssignmentClosedMessage> onProjectClosed)
        {
            OnProjectClosed = onProjectClosed;
        }

        public void SubscribeToListeners()
        {
            // The hub is resolved on each subscribe.
            ITinyMessengerHub messageHub = Shared.IoC.IoCContainer.Instance.Resolve<ITinyMessengerHub>();
            _assignmentClosedToken = messageHub.Subscribe<AssignmentClosedMessage>(MessageReceived);
        }

        public void UnsubscribeFromListeners()
        {
            // Assumes SubscribeToListeners ran first; otherwise the token is null.
            _assignmentClosedToken.Dispose();
        }

        /// <summary>
        /// Closes that arrive while unsubscribed are stored in preferences keyed by project, so
        /// they are replayed here.
        /// </summary>
        public void CheckIfCurrentProjectClosedWhileUnsubscribed(EstimateKeyPlus currentProjectKey)
        {
            // Manually check for this project closed callback that will be triggerd by the WaJobReceiver when the EventQueueLocal
            // is being processed. We need to explicitly check here to immediately shutdown.
            if (Preferences.Instance.ProjectsThatWereClosedExternally.TryGetValue(currentProjectKey, out var closedReason))
            {
                // Reasons other than sent or canceled trigger nothing.
                switch (closedReason)
                {
                    case ProjectClosedReason.ProjectClosed:
                        // The false argument marks a sent project, as opposed to the canceled case
                        // below.
                        MessageReceived(new AssignmentClosedMessage(this, false, currentProjectKey));
                        break;

                    case ProjectClosedReason.ProjectCanceled:
                        MessageReceived(new AssignmentClosedMessage(this, isDueToCancellation: true, currentProjectKey));
                        break;
                }
            }
        }

        /// <summary>
        /// Both live hub messages and replayed closes pass through here.
        /// </summary>
        private void MessageReceived(AssignmentClosedMessage message)
        {
            OnProjectClosed?.Invoke(message);
        }
    }
}
