/*
 * Defines the smallest contract a work order entity must meet: an integer ID that can be read and
 * set.
 */
namespace Ixrerio.Busi.WorkOrder
{
    /// <summary>
    /// 工单实体最小的接口，工单实体一定要实现本接口。
    /// </summary>
    public interface ItemListItem
    {
        int ID { get; set; }
    }
}
