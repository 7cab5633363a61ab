/*
 * Replaces the destination room list with copies of the source rooms. Each room is created by
 * dest.CreateItem, filled by RoomDocExtensions.CopyTo, then appended.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class RoomsDocExtensions
    {
        public static void CopyTo(this IRoomsDoc source, IRoomsDoc dest)
        {
            dest.Items.Clear();
         
            foreach (IRoomDoc item in source.Items)
            {
                IRoomDoc newItem = dest.CreateItem();
                 item.CopyTo(newItem);
                 dest.Items.Add(newItem);
            }
        }
    }
}
