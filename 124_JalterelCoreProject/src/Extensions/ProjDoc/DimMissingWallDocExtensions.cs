/*
 * Copies and converts a missing-wall record. Its OpensInto index names a subroom in the owning
 * dimension document, or the exterior when it is -1. Its Height and Length are stored in the form
 * DimUtil.ToSKU produces and read back through DimUtil.FromSKU, and the area is built from those
 * converted values.
 */
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc {
  public static class DimMissingWallDocExtensions {
    /// <summary>
    /// Marks OpensInto as the exterior; SetOpensIntoExterior and GetOpensIntoExterior use the same
    /// -1 value as a literal.
    /// </summary>
    public const int OPENS_INTO_EXTERIOR = -1;

    public static void CopyTo(this IDimMissingWallDoc source, IDimMissingWallDoc dest) {
      dest.Qty = source.Qty;
      dest.OpensInto = source.OpensInto;
      dest.Height = source.Height;
      dest.Length = source.Length;
      dest.OpensToCeil = source.OpensToCeil;
      dest.OpensToFloor = source.OpensToFloor;
    }

    public static void SetOpensIntoExterior(this IDimMissingWallDoc doc) {
      doc.OpensInto = -1;
    }

    public static bool GetOpensIntoExterior(this IDimMissingWallDoc doc) {
      return doc.OpensInto == -1;
    }

    public static string GetOpensIntoRoomName(this IDimMissingWallDoc doc, IDimDoc dimDoc) {
      if (dimDoc != null) {
        // ElementAtOrDefault yields null for -1 or for any index past the end, so both the
        // exterior and an out-of-range index give an empty name.
        var dimSubroomDoc = dimDoc.Items.ElementAtOrDefault(doc.OpensInto);
        if (dimSubroomDoc != null)
          return dimSubroomDoc.Name;
      }
      return string.Empty;
    }

    public static double GetHeightConvert(this IDimMissingWallDoc doc, bool isMetric) {
      return DimUtil.FromSKU(doc.Height, isMetric);
    }

    public static double GetLengthConvert(this IDimMissingWallDoc doc, bool isMetric) {
      return DimUtil.FromSKU(doc.Length, isMetric);
    }

    public static double GetAreaConvert(this IDimMissingWallDoc doc, bool isMetric) {
      // Both sides are converted before multiplying, e.g. a converted length of 3 and a converted
      // height of 2.5 give 7.5.
      return doc.GetLengthConvert(isMetric) * doc.GetHeightConvert(isMetric);
    }

    public static void PutHeightConvert(this IDimMissingWallDoc doc, double height, bool isMetric) {
      doc.Height = DimUtil.ToSKU(height, isMetric);
    }

    public static void PutLengthConvert(this IDimMissingWallDoc doc, double length, bool isMetric) {
      doc.Length = DimUtil.ToSKU(length, isMetric);
    }

    public static string GetDimensionString(this IDimMissingWallDoc doc, bool isMetric) {
      return DimMissingWallDocExtensions.GetDimensionString(doc.Length, doc.Height, isMetric);
    }

    public static string GetDimensionString(double length, double height, bool isMetric) {
      // The metric branch converts both values with DimUtil.FromSKU and writes meters to
      // thousandths. The other branch hands the stored values to MakeEnglishString as Coordinate
      // units, formatted as feet and inches to the sixteenth.
      if (isMetric) {
        return UnitConvert.MakeMetersString(DimUtil.FromSKU(length, true), MetricRoundingEnum.Thousandths) + " X " + UnitConvert.MakeMetersString(DimUtil.FromSKU(height, true), MetricRoundingEnum.Thousandths);
      }
      var lengthString = UnitConvert.MakeEnglishString(length, ConvertFormat.FtInch, SketchDimensionUnit.Coordinate, InchRoundingEnum.Sixteenth);
      var heightString = UnitConvert.MakeEnglishString(height, ConvertFormat.FtInch, SketchDimensionUnit.Coordinate, InchRoundingEnum.Sixteenth);
      return lengthString + " X " + heightString;
    }
  }
}
