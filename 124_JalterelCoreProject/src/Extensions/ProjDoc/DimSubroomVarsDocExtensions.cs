/*
 * Copies a subroom's perimeter, volume and wall-area values, and exposes three of them through
 * short getters that return GetValue's success flag with the number in val.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimSubroomVarsDocExtensions {
    public static void CopyTo(this IDimSubroomVarsDoc source, IDimSubroomVarsDoc dest) {
      dest.FloorPerimeter = source.FloorPerimeter;
      dest.Volume = source.Volume;
      dest.WallSquareFootage = source.WallSquareFootage;
      dest.CeilingPerimeter = source.CeilingPerimeter;
    }

    /// <summary>
    /// GetW reads WallSquareFootage, GetPC reads CeilingPerimeter and GetPF reads FloorPerimeter.
    /// </summary>
    public static bool GetW(this IDimSubroomVarsDoc doc, out double val) {
      return doc.WallSquareFootage.GetValue<double>(out val);
    }

    public static bool GetPC(this IDimSubroomVarsDoc doc, out double val) {
      return doc.CeilingPerimeter.GetValue<double>(out val);
    }

    public static bool GetPF(this IDimSubroomVarsDoc doc, out double val) {
      return doc.FloorPerimeter.GetValue<double>(out val);
    }
  }
}
