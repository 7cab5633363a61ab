#region

#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// Provides access to the <Job_Window> element of the WorkOrder document.
    /// </summary>
    public interface IWorkOrderProjDoc : IProjectDoc
    {
        #region Properties

        /// <summary>
        /// Work order info reached from the project document.
        /// </summary>
        IWorkOrderInfoDoc WorkOrderInfo { get; }

        #endregion
    }
}
