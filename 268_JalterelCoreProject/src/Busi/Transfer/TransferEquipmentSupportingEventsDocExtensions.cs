/*
 * Replaces the contents of a supporting-event list with copies of another list's events, clearing
 * it first and creating each destination entry through the destination list.
 */
namespace Jalterel.Core.Project.Busi.Transfer
{
    public static class TransferEquipmentSupportingEventsDocExtensions
    {
        public static void CopyTo(this ITransferEquipmentSupportingEventsDoc source, ITransferEquipmentSupportingEventsDoc dest)
        {
            dest.Items.Clear();
            foreach (ITransferEquipmentSupportingEventDoc sourceEqu in source.Items)
            {
                ITransferEquipmentSupportingEventDoc destEqu = dest.CreateItem();
                sourceEqu.CopyTo(destEqu);
                dest.Items.Add(destEqu);
            }
        }
    }
}
