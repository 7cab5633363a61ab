/*
 * Rebuilds the destination room note list: it is cleared, then each source note is copied into a
 * new note from CreateItem and appended in order.
 */
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Extensions.WorkOrder
{
    public static class RoomNotesDocExtensions
    {
        public static void CopyTo(this IRoomNotesDoc source, IRoomNotesDoc dest)
        {
            dest.Items.Clear();

            foreach (IRoomNoteDoc item in source.Items)
            {
                IRoomNoteDoc newItem = dest.CreateItem();
                item.CopyTo(newItem);
                dest.Items.Add(newItem);
            }
        }
    }
}
