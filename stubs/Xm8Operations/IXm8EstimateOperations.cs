// Stand-in for IXm8EstimateOperations of the Xm8Operations library (not in the tree, served by no registry): the
// estimate operations a sync-queue task builder is handed (Shared.SyncQueue.Interfaces' IEstimateQueueTaskBuilder)
// and CustomForms.Shared's AddFormsModel asks for the program state and the forms it may add.
// Members are added as their callers name them.
using System.Collections.Generic;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;

namespace Xm8Operations
{
    /// <summary>The estimate operations handed to the sync queue's task builders and tasks.</summary>
    public interface IXm8EstimateOperations
    {
        /// <summary>The program state (tables, user, profile) the operations work in.</summary>
        IXm8State Xm8State { get; }

        /// <summary>The custom forms the current profile, company type, region and instance may add on the platform.</summary>
        List<CustomFormSelectionItem> GetCustomFormSelectionItems(Platform platform);
    }
}
