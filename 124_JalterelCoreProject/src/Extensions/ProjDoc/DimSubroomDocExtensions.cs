/*
 * Copies a subroom and reads its measurements. Each getter returns GetValue's success flag, with
 * the number in val. Most values come from DimVarsIXVIVAN, while the perimeters and wall area come
 * from DimVars. The square-yard and walls-plus-ceiling figures use the shared static helpers in
 * DimVarsSumDocExtensions, so a subroom and a summed document follow the same arithmetic and both
 * fail when a needed value is missing.
 */
using System.Linq;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimSubroomDocExtensions {
    public static void CopyTo(this IDimSubroomDoc source, IDimSubroomDoc dest) {
      // The four nested variable sets are copied into dest's existing objects rather than
      // replacing them; the name, type and printable dimensions follow.
      source.DimVarsIXVIVAN.CopyTo(dest.DimVarsIXVIVAN);
      source.DimVars.CopyTo(dest.DimVars);
      source.MissingWalls.CopyTo(dest.MissingWalls);
      source.XpertVars.CopyTo(dest.XpertVars);
      dest.Name = source.Name;
      dest.Type = source.Type;
      dest.PrintableDimensions = source.PrintableDimensions;
    }

    public static bool GetCeilingSquareFootage(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.CeilingSquareFootage.GetValue<double>(out val);
    }

    public static bool GetFloorSquareFootage(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.FloorSquareFootage.GetValue<double>(out val);
    }

    public static bool GetRoomHeight(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.RoomHeight.GetValue<double>(out val);
    }

    public static bool GetRoomLength(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.RoomLength.GetValue<double>(out val);
    }

    public static bool GetLongWallSquareFootage(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.LongWallSquareFootage.GetValue<double>(out val);
    }

    /// <summary>
    /// The perimeters and wall area are read from DimVars, while most of the other values come from
    /// DimVarsIXVIVAN.
    /// </summary>
    public static bool GetCeilingPerimeter(this IDimSubroomDoc doc, out double val) {
      return doc.DimVars.CeilingPerimeter.GetValue<double>(out val);
    }

    public static bool GetFloorPerimeter(this IDimSubroomDoc doc, out double val) {
      return doc.DimVars.FloorPerimeter.GetValue<double>(out val);
    }

    public static bool GetRidge(this IDimSubroomDoc doc, out double val) {
      // Ridge, Square, HeightOfShortWall and WallWidth have no counterpart in DimVars and are read
      // only from DimVarsIXVIVAN.
      return doc.DimVarsIXVIVAN.Ridge.GetValue<double>(out val);
    }

    public static bool GetSquare(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.Square.GetValue<double>(out val);
    }

    public static bool GetHeightOfShortWall(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.HeightOfShortWall.GetValue<double>(out val);
    }

    public static bool GetShortWallSquareFootage(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.ShortWallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetWallSquareFootage(this IDimSubroomDoc doc, out double val) {
      return doc.DimVars.WallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetWallWidth(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.WallWidth.GetValue<double>(out val);
    }

    public static bool GetVolumeOfRoom(this IDimSubroomDoc doc, out double val) {
      return doc.DimVarsIXVIVAN.VolumeOfRoom.GetValue<double>(out val);
    }

    public static bool GetSquareYards(this IDimSubroomDoc doc, out double val) {
      // Divides the floor area by 9, e.g. 180 square feet give 20 square yards; a missing floor
      // area returns false with val 0.
      return DimVarsSumDocExtensions.GetSquareYards(doc.DimVarsIXVIVAN.FloorSquareFootage, out val);
    }

    /// <summary>
    /// Mixes the wall area from DimVars with the ceiling area from DimVarsIXVIVAN; it fails if either
    /// one is missing.
    /// </summary>
    public static bool GetSquareFootageOfWallsAndCeiling(this IDimSubroomDoc doc, out double val) {
      // For example, walls of 320 and a ceiling of 120 give 440; when false is returned, val is 0.
      return DimVarsSumDocExtensions.GetSquareFootageOfWallsAndCeiling(doc.DimVars.WallSquareFootage, doc.DimVarsIXVIVAN.CeilingSquareFootage, out val);
    }

    public static int GetTotalMissingWallQty(this IDimSubroomDoc doc) {
      // Sums Qty over all missing walls, so a wall with Qty 3 counts three times. No walls give 0,
      // and Enumerable.Sum over int throws OverflowException if the total passes the int range.
      return doc.MissingWalls.Items.Sum(missingWall => missingWall.Qty);
    }
  }
}
