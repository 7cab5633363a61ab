/*
 * A collection of one room's rule results; RoomId is read-write and RoomName is write-only.
 */
namespace Jalterel.Core.Project.ProjDoc
{
    public interface IViolationHistoryRoomDoc : Jalterel.Core.Pricelist.ICollectionDoc<IViolationHistoryResultDoc>
    {
        int RoomId { get; set; }
        string RoomName { set; }
    }
}
