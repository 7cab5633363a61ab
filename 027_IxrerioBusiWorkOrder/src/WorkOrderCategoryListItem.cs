/*
 * Defines the smallest work order category contract: a single read-only string, Cat.
 */
namespace Ixrerio.Busi.WorkOrder
{
    /// <summary>
    /// 工单类型的列表，最小的类型列表。
    /// </summary>
    public interface WorkOrderCategoryListItem
    {
        string Cat { get; }
    }
}
