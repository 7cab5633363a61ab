/*
 * Copies the DimVarsIXVIVAN measurement set of a subroom and reads single values from it. CopyTo
 * moves all fourteen fields. Each getter passes one field to GetValue and returns its flag, with
 * the number in val.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimSubroomVarsIXVIVANDocExtensions {
    public const double DEFAULT_ROOM_HEIGHT = 8.0;

    /// <summary>
    /// Every field is overwritten, including HeightOfShortWall, WallWidth, Ridge and Square, which
    /// have no getter here; the subroom extensions read those four directly.
    /// </summary>
    public static void CopyTo(this IDimSubroomVarsIXVIVANDoc source, IDimSubroomVarsIXVIVANDoc dest) {
      dest.RoomHeight = source.RoomHeight;
      dest.RoomLength = source.RoomLength;
      dest.HeightOfShortWall = source.HeightOfShortWall;
      dest.WallWidth = source.WallWidth;
      dest.PerimeterOfFloor = source.PerimeterOfFloor;
      dest.CeilingSquareFootage = source.CeilingSquareFootage;
      dest.FloorSquareFootage = source.FloorSquareFootage;
      dest.PerimeterOfCeiling = source.PerimeterOfCeiling;
      dest.WallSquareFootage = source.WallSquareFootage;
      dest.LongWallSquareFootage = source.LongWallSquareFootage;
      dest.ShortWallSquareFootage = source.ShortWallSquareFootage;
      dest.VolumeOfRoom = source.VolumeOfRoom;
      dest.Ridge = source.Ridge;
      dest.Square = source.Square;
    }

    /// <summary>
    /// The subroom-level wall area and perimeters read DimVars, not these fields, so use these
    /// getters only when this set's value is wanted.
    /// </summary>
    public static bool GetRoomHeight(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.RoomHeight.GetValue<double>(out val);
    }

    public static bool GetCeilingSquareFootage(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.CeilingSquareFootage.GetValue<double>(out val);
    }

    /// <summary>
    /// PerimeterOfCeiling and PerimeterOfFloor are fields separate from DimVars' CeilingPerimeter
    /// and FloorPerimeter; copying one set leaves the other unchanged.
    /// </summary>
    public static bool GetPerimeterOfCeiling(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.PerimeterOfCeiling.GetValue<double>(out val);
    }

    public static bool GetFloorSquareFootage(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.FloorSquareFootage.GetValue<double>(out val);
    }

    public static bool GetPerimeterOfFloor(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.PerimeterOfFloor.GetValue<double>(out val);
    }

    public static bool GetWallSquareFootage(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.WallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetLongWallSquareFootage(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.LongWallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetRoomLength(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.RoomLength.GetValue<double>(out val);
    }

    public static bool GetShortWallSquareFootage(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.ShortWallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetVolumeOfRoom(this IDimSubroomVarsIXVIVANDoc doc, out double val) {
      return doc.VolumeOfRoom.GetValue<double>(out val);
    }
  }
}
