/*
 * Copies the fourteen stored room measurements of one variable block into another by plain
 * assignment; nothing is checked or recomputed, so derived values such as volume are copied as
 * stored.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimSubroomVarsIXVIVANDocExtensions
    {
        public static void CopyTo(this IDimSubroomVarsIXVIVANDoc source, IDimSubroomVarsIXVIVANDoc dest)
        {
            dest.RoomHeight = source.RoomHeight;
            dest.RoomLength = source.RoomLength;
            dest.HeightOfShortWall = source.HeightOfShortWall;
            dest.WallWidth = source.WallWidth;
            dest.PerimeterOfFloor = source.PerimeterOfFloor;
            dest.CeilingSquareFootage = source.CeilingSquareFootage;
            dest.FloorSquareFootage = source.FloorSquareFootage;
            dest.PerimeterOfCeiling = source.PerimeterOfCeiling;
            // This block's wall area is copied, although the subroom wall-area getter reads the
            // DimVars block's value instead.
            dest.WallSquareFootage = source.WallSquareFootage;
            dest.LongWallSquareFootage = source.LongWallSquareFootage;
            dest.ShortWallSquareFootage = source.ShortWallSquareFootage;
            dest.VolumeOfRoom = source.VolumeOfRoom;
            dest.Ridge = source.Ridge;
            dest.Square = source.Square;
        }
    }
}
