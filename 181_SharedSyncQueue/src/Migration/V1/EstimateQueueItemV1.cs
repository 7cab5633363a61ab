/*
 * Plain data shape of a V1 queue entry, read back from JSON during migration; ProjectGUID and Id
 * share one value, and ToString prints a one-line summary that leaves out ProjectCode and
 * AttachmentGUID.
 */
using System;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    internal class EstimateQueueItemV1
    {
        public string ProjectCode { get; set; }

        public string AttachmentGUID { get; set; }

        public bool EnablePausePlay = true;

        /// <summary>
        /// Alias of Id: reading returns Id and writing sets it, so either JSON key fills the same
        /// value.
        /// </summary>
        public string ProjectGUID
        {
            get { return Id; }
             set { Id = value; }
        }

        public string Id { get; set; }

        public string ProfileCode { get; set; }

        public QueueTaskTypeV1 Type { get; set; }

        public int BadOrUnknownErrorCount { get; set; }

        public bool ShouldStopProcessingItem { get; set; }

        public override string ToString()
        {
            return $"{nameof(Id)}: {Id} " +
                   $"{nameof(ProfileCode)}: {ProfileCode} " +
                   $"{nameof(Type)}: {Type} " +
                   $"{nameof(BadOrUnknownErrorCount)}: {BadOrUnknownErrorCount} " +
                   $"{nameof(ShouldStopProcessingItem)}: {ShouldStopProcessingItem} ";
        }
    }
}
