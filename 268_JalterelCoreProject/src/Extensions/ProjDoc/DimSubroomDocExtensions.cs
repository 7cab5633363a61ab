using Sketch.CoreEnumerations;
using Jalterel.Core.Project.Extensions.ABSymbolTree3Doc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimSubroomDocExtensions
    {
        /// <summary>
        /// Deep-copies the nested measurement blocks, then the scalar fields. The destination keeps
        /// its own DimVarsIXVIVAN, DimVars, MissingWalls and XpertVars instances.
        /// </summary>
        public static void CopyTo(this IDimSubroomDoc source, IDimSubroomDoc dest)
        {
            source.DimVarsIXVIVAN.CopyTo(dest.DimVarsIXVIVAN);
            source.DimVars.CopyTo(dest.DimVars);
            source.MissingWalls.CopyTo(dest.MissingWalls);
            source.XpertVars.CopyTo(dest.XpertVars);
            dest.Name = source.Name;
            dest.Type = source.Type;
            dest.PrintableDimensions = source.PrintableDimensions;
        }

        /// <summary>
        /// Each getter returns false when the stored value is absent, so callers can tell a missing
        /// measurement from zero. Most read DimVarsIXVIVAN, but the perimeters and wall area come from
        /// DimVars.
        /// </summary>
        public static bool GetCeilingSquareFootage(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.CeilingSquareFootage.GetValue(out val);
        }

        public static bool GetFloorSquareFootage(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.FloorSquareFootage.GetValue(out val);
        }

        public static bool GetRoomHeight(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.RoomHeight.GetValue(out val);
        }

        public static bool GetRoomLength(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.RoomLength.GetValue(out val);
        }

        public static bool GetLongWallSquareFootage(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.LongWallSquareFootage.GetValue(out val);
        }

        public static bool GetCeilingPerimeter(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVars.CeilingPerimeter.GetValue(out val);
        }

        public static bool GetFloorPerimeter(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVars.FloorPerimeter.GetValue(out val);
        }

        public static bool GetRidge(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.Ridge.GetValue(out val);
        }

        public static bool GetSquare(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.Square.GetValue(out val);
        }

        public static bool GetHeightOfShortWall(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.HeightOfShortWall.GetValue(out val);
        }

        public static bool GetShortWallSquareFootage(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.ShortWallSquareFootage.GetValue(out val);
        }

        /// <summary>
        /// Wall square footage is read from DimVars, not from the DimVarsIXVIVAN field of the same
        /// name.
        /// </summary>
        public static bool GetWallSquareFootage(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVars.WallSquareFootage.GetValue(out val);
        }

        public static bool GetWallWidth(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.WallWidth.GetValue(out val);
        }

        public static bool GetVolumeOfRoom(this IDimSubroomDoc doc, out double val)
        {
            return doc.DimVarsIXVIVAN.VolumeOfRoom.GetValue(out val);
        }

        /// <summary>
        /// Derived from the floor area using the shared helper. For example, 180 sq ft gives 20 sq
        /// yd.
        /// </summary>
        public static bool GetSquareYards(this IDimSubroomDoc doc, out double val)
        {
            return DimVarsSumDocExtensions.GetSquareYards(doc.DimVarsIXVIVAN.FloorSquareFootage, out val);
        }

        /// <summary>
        /// Mixes sources: the walls come from DimVars and the ceiling from DimVarsIXVIVAN. The result
        /// is false if either is absent.
        /// </summary>
        public static bool GetSquareFootageOfWallsAndCeiling(this IDimSubroomDoc doc, out double val)
        {
            return DimVarsSumDocExtensions.GetSquareFootageOfWallsAndCeiling(doc.DimVars.WallSquareFootage, doc.DimVarsIXVIVAN.CeilingSquareFootage, out val);
        }
    }
}
