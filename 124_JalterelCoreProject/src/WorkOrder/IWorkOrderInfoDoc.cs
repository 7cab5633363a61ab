#region

#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// Provides access to the data in the Work Order Info section of the WorkOrder document.
    /// </summary>
    public interface IWorkOrderInfoDoc
    {
        /// <summary>
        /// Each sub-document is read-only and edited in place.
        /// </summary>
        ISetupInfoDoc SetupInfo { get; }
        IEstAttributesDoc EstAttributes { get; }
        IRoomNotesDoc RoomNotes { get; }
        IPageStatesDoc PageStates { get; }
        IWorkOrderPrintOptionsDoc PrintOptions { get; }
        string Name { get; set; }
    }
}
