/*
 * Checks that sync-queue result messages pass through a TinyMessengerHub to subscribers with their
 * data intact. A small estimate item supplies the identifier the messages carry; each test
 * subscribes, publishes one message, and checks what its handler received.
 */
using System.Collections.Generic;
using Ixrerio.Data.NetworkingModels;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Messages;
using Shared.SyncQueue.Interfaces.Shared;
using TinyMessenger;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// The sync queue tells the program's lists how an estimate went through messages on the TinyMessenger hub
    /// (Shared.SyncQueue publishes them, 041's SyncBeforeUninstallModel and 103's presenters subscribe).
    /// </summary>
    public class SyncQueueMessageTests
    {
        /// <summary>
        /// Only Identifier and Tasks can be set; the other members return fixed values.
        /// </summary>
        private class EstimateItem : IEstimateQueueItem
        {
            public string Identifier { get; set; }
            public int InstanceId => 1;
            public string UserCode => "u1";
            public long UserXid => 7;
            public IEnumerable<IEstimateQueueTask> Tasks { get; set; } = new List<IEstimateQueueTask>();
            public bool BypassWifiOnly => false;
        }

        [Fact]
        public void SucceededEstimateReachesSubscriberUnderItsProjectGuid()
        {
            var hub = new TinyMessengerHub();
            var finished = new List<string>();
            hub.Subscribe<SucceededProcessingEstimateMessage>(m => finished.Add(m.ProjectGuid));
            // Subscribed as well, so an "error" entry in the list would show the success message
            // reaching the wrong handler.
            hub.Subscribe<ErrorProcessingQueueItemMessage<IEstimateQueueItem>>(m => finished.Add("error"));

            hub.Publish(new SucceededProcessingEstimateMessage(this, new EstimateItem { Identifier = "{9A1C-77}" }));

            // The subscriber reads the item's Identifier as the message's ProjectGuid.
            Assert.Equal(new[] { "{9A1C-77}" }, finished);
        }

        [Fact]
        public void FailedItemCarriesItsExceptionAndServerErrorCodeToSubscriber()
        {
            var hub = new TinyMessengerHub();
            ErrorProcessingQueueItemMessage<IEstimateQueueItem> got = null;
            hub.Subscribe<ErrorProcessingQueueItemMessage<IEstimateQueueItem>>(m => got = m);
            var item = new EstimateItem { Identifier = "{9A1C-77}" };
            var failure = new SyncQueueTaskException(SyncQueueTaskException.ErrorType.CouldNotLoadProject, "cannot load");

            // Sender, id, item, exception and server error code; each comes back through its own
            // property below.
            hub.Publish(new ErrorProcessingQueueItemMessage<IEstimateQueueItem>(this, item.Identifier, item, failure, ErrorCode.ProjectStatusLockBroken));

            Assert.Same(item, got.Content);
            Assert.Equal("{9A1C-77}", got.Id);
            // ProcessException has a more general type, so the cast is needed to read Error.
            Assert.Equal(SyncQueueTaskException.ErrorType.CouldNotLoadProject, ((SyncQueueTaskException)got.ProcessException).Error);
            Assert.Equal(ErrorCode.ProjectStatusLockBroken, got.ResponseErrorCode);
        }
    }
}
