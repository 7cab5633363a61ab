/*
 * Models one item of the legacy JSON estimate queue, as the first estimate migration reads it back
 * from the old file.
 */
using System;

namespace Shared.SyncQueue.Migration.V1
{
    [Preserve(AllMembers = true)]
    class EstimateQueueItemV1
    {
        public String ProjectCode { get; set; }

        public string AttachmentGUID { get; set; }

        /// <summary>
        /// Alias of Id: reading or writing either name touches the same stored value.
        /// </summary>
        public string ProjectGUID
        {
            get { return Id; }
            set { Id = value; }
        }

        public string Id { get; set; }

        public string ProfileCode { get; set; }

        public QueueTaskTypeV1 Type { get; set; }

        public bool EnablePausePlay = true;

        public int BadOrUnknownErrorCount { get; set; }
        public bool ShouldStopProcessingItem { get; set; }
        /// <summary>
        /// Only Id, ProfileCode, Type and the two error fields appear; ProjectCode and
        /// AttachmentGUID are left out.
        /// </summary>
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
