/*
 * Reads and copies the summed room measurements of a dimension-sum document. CopyTo assigns all
 * ten stored fields into an existing destination. Each getter reports a stored value as a bool
 * result plus an out value through GetValue. Two derived values are computed by static helpers
 * that take nullable inputs, and the subroom getters call these helpers with their own fields. A
 * derived value is reported only when every input it needs is present.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimVarsSumDocExtensions
    {
        public static void CopyTo(this IDimVarsSumDoc source, IDimVarsSumDoc dest)
        {
            dest.PerimeterOfFloor = source.PerimeterOfFloor;
            dest.CeilingSquareFootage = source.CeilingSquareFootage;
            dest.FloorSquareFootage = source.FloorSquareFootage;
            dest.PerimeterOfCeiling = source.PerimeterOfCeiling;
            dest.WallSquareFootage = source.WallSquareFootage;
            dest.LongWallSquareFootage = source.LongWallSquareFootage;
            dest.ShortWallSquareFootage = source.ShortWallSquareFootage;
            dest.VolumeOfRoom = source.VolumeOfRoom;
            dest.AreaOfRoof = source.AreaOfRoof;
            dest.TotalRoofsArea = source.TotalRoofsArea;
        }

        public static bool GetWallSquareFootage(this IDimVarsSumDoc doc, out double val)
        {
            return doc.WallSquareFootage.GetValue(out val);
        }

        public static bool GetCeilingSquareFootage(this IDimVarsSumDoc doc, out double val)
        {
            return doc.CeilingSquareFootage.GetValue(out val);
        }

        public static bool GetFloorSquareFootage(this IDimVarsSumDoc doc, out double val)
        {
            return doc.FloorSquareFootage.GetValue(out val);
        }

        public static bool GetPerimeterOfCeiling(this IDimVarsSumDoc doc, out double val)
        {
            return doc.PerimeterOfCeiling.GetValue(out val);
        }

        public static bool GetPerimeterOfFloor(this IDimVarsSumDoc doc, out double val)
        {
            return doc.PerimeterOfFloor.GetValue(out val);
        }

        public static bool GetLongWallSquareFootage(this IDimVarsSumDoc doc, out double val)
        {
            return doc.LongWallSquareFootage.GetValue(out val);
        }

        public static bool GetShortWallSquareFootage(this IDimVarsSumDoc doc, out double val)
        {
            return doc.ShortWallSquareFootage.GetValue(out val);
        }

        /// <summary>
        /// Reads the VolumeOfRoom field.
        /// </summary>
        public static bool GetVolume(this IDimVarsSumDoc doc, out double val)
        {
            return doc.VolumeOfRoom.GetValue(out val);
        }

        public static bool GetSquareFootageOfWallsAndCeiling(this IDimVarsSumDoc doc, out double val)
        {
            return GetSquareFootageOfWallsAndCeiling(doc.WallSquareFootage, doc.CeilingSquareFootage, out val);
        }

        /// <summary>
        /// Adds wall and ceiling area; for example, walls 320 and ceiling 144 give 464 and true,
        /// while a null in either input gives 0 and false.
        /// </summary>
        public static bool GetSquareFootageOfWallsAndCeiling(double? walls, double? ceiling, out double val)
        {
            // The out value must be set on every path, so callers see 0 whenever the result is
            // false.
            val = 0;

            if (!walls.HasValue || !ceiling.HasValue)
            {
                return false;
            }

            val = walls.Value + ceiling.Value;

            return true;
        }

        public static bool GetSquareYards(this IDimVarsSumDoc doc, out double val)
        {
            return GetSquareYards(doc.FloorSquareFootage, out val);
        }

        /// <summary>
        /// Converts square feet to square yards at 9 square feet per yard; for example, 144 gives
        /// 16 and true, and a null floor gives 0 and false.
        /// </summary>
        public static bool GetSquareYards(double? floor, out double val)
        {
            val = 0;

            if (!floor.HasValue)
            {
                return false;
            }

            val = floor.Value / 9.0;

            return true;
        }

        /// <summary>
        /// Roof area and total roofs area are separate stored fields, and neither is derived from
        /// the other here.
        /// </summary>
        public static bool GetRoofArea(this IDimVarsSumDoc doc, out double val)
        {
            return doc.AreaOfRoof.GetValue(out val);
        }

        public static bool GetTotalRoofsArea(this IDimVarsSumDoc doc, out double val)
        {
            return doc.TotalRoofsArea.GetValue(out val);
        }
    }
}
