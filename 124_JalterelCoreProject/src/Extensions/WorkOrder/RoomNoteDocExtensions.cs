/*
 * Copies a room note's GroupID and note text onto another room note.
 */
using Jalterel.Core.Project.WorkOrder;

namespace Jalterel.Core.Project.Extensions.WorkOrder
{
    public static class RoomNoteDocExtensions
    {
        public static void CopyTo(this IRoomNoteDoc source, IRoomNoteDoc dest)
        {
            dest.GroupID = source.GroupID;
            dest.Note = source.Note;
        }
    }
}
