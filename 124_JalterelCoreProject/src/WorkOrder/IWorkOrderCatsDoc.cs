#region

using Jalterel.Core.Pricelist;

#endregion

namespace Jalterel.Core.Project.WorkOrder
{
    /// <summary>
    /// This interface gives access to the categories portion of the
    /// WorkOrder document.
    /// </summary>
    public interface IWorkOrderCatsDoc : ICollectionDoc<IWorkOrderCatDoc>
    {
        /// <summary>
        /// Marks the categories section as blank.
        /// </summary>
        bool Blank { get; set; }
    }
}
