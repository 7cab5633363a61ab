/*
 * Models outcomes as distinct singleton instances compared by reference, so each static property
 * is one named outcome value.
 */
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Windows.ECS
{
    public class FinalOutcome
    {
        /// <summary>
        /// Each property is initialized once, so every read returns the same object.
        /// </summary>
        public static FinalOutcome PostProcessingFailed { get; } = new FinalOutcome();
        public static FinalOutcome DownloadFailed { get; } = new FinalOutcome();
        public static FinalOutcome DownloadComplete { get; } = new FinalOutcome();
        public static FinalOutcome UserCancelledECS { get; } = new FinalOutcome();
        public static FinalOutcome InvalidProjectName { get; } = new FinalOutcome();
        public static FinalOutcome QueuedForCheckout { get; } = new FinalOutcome();
        public static FinalOutcome RetrievingFromXA { get; } = new FinalOutcome();
        public static FinalOutcome CouldNotConvertToFieldAssignment { get; } = new FinalOutcome();
        public static FinalOutcome CouldNotBreakCheckedOutStatus { get; } = new FinalOutcome();

        /// <summary>
        /// These checks use reference equality, so a freshly constructed FinalOutcome, such as the
        /// default one in ECSProjDetails, matches none of them.
        /// </summary>
        public bool IsDownloadComplete => this == DownloadComplete;
        public bool IsQueuedForCheckout => this == QueuedForCheckout;
        public bool IsRetrievingFromXA => this == RetrievingFromXA;
    }
}
