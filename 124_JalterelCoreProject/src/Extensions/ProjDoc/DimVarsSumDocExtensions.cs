/*
 * Copies a document's summed room measurements and reads them, returning GetValue's success flag
 * with the number in val. Two derived figures, walls-plus-ceiling area and square yards of floor,
 * go through static helpers that take nullable values; the subroom extensions share these helpers.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimVarsSumDocExtensions {
    public static void CopyTo(this IDimVarsSumDoc source, IDimVarsSumDoc dest) {
      dest.PerimeterOfFloor = source.PerimeterOfFloor;
      dest.CeilingSquareFootage = source.CeilingSquareFootage;
      dest.FloorSquareFootage = source.FloorSquareFootage;
      dest.PerimeterOfCeiling = source.PerimeterOfCeiling;
      dest.WallSquareFootage = source.WallSquareFootage;
      dest.LongWallSquareFootage = source.LongWallSquareFootage;
      dest.ShortWallSquareFootage = source.ShortWallSquareFootage;
      dest.VolumeOfRoom = source.VolumeOfRoom;
    }

    public static bool GetWallSquareFootage(this IDimVarsSumDoc doc, out double val) {
      return doc.WallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetCeilingSquareFootage(this IDimVarsSumDoc doc, out double val) {
      return doc.CeilingSquareFootage.GetValue<double>(out val);
    }

    public static bool GetFloorSquareFootage(this IDimVarsSumDoc doc, out double val) {
      return doc.FloorSquareFootage.GetValue<double>(out val);
    }

    public static bool GetPerimeterOfCeiling(this IDimVarsSumDoc doc, out double val) {
      return doc.PerimeterOfCeiling.GetValue<double>(out val);
    }

    public static bool GetPerimeterOfFloor(this IDimVarsSumDoc doc, out double val) {
      return doc.PerimeterOfFloor.GetValue<double>(out val);
    }

    public static bool GetLongWallSquareFootage(this IDimVarsSumDoc doc, out double val) {
      return doc.LongWallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetShortWallSquareFootage(this IDimVarsSumDoc doc, out double val) {
      return doc.ShortWallSquareFootage.GetValue<double>(out val);
    }

    /// <summary>
    /// Named GetVolume, but it reads VolumeOfRoom.
    /// </summary>
    public static bool GetVolume(this IDimVarsSumDoc doc, out double val) {
      return doc.VolumeOfRoom.GetValue<double>(out val);
    }

    /// <summary>
    /// The instance forms pass this document's stored values into the static helpers below, so the
    /// arithmetic lives in one place.
    /// </summary>
    public static bool GetSquareFootageOfWallsAndCeiling(this IDimVarsSumDoc doc, out double val) {
      return GetSquareFootageOfWallsAndCeiling(doc.WallSquareFootage, doc.CeilingSquareFootage, out val);
    }

    public static bool GetSquareYards(this IDimVarsSumDoc doc, out double val) {
      return GetSquareYards(doc.FloorSquareFootage, out val);
    }

    public static bool GetSquareFootageOfWallsAndCeiling(double? walls, double? ceiling, out double val) {
      // val is set before the check because an out parameter must be assigned on every path; on
      // false, callers see 0.
      val = 0.0;
      if (!walls.HasValue || !ceiling.HasValue)
        return false;
      // For example, walls of 320 and a ceiling of 120 give 440; if either value is missing, the
      // method has already returned false.
      val = walls.Value + ceiling.Value;
      return true;
    }

    public static bool GetSquareYards(double? floor, out double val) {
      val = 0.0;
      if (!floor.HasValue)
        return false;
      // Nine square feet make a square yard, so 180 gives 20.
      val = floor.Value / 9.0;
      return true;
    }
  }
}
