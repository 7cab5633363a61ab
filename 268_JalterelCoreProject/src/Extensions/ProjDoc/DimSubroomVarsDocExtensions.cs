/*
 * Copies four subroom measurements, the floor and ceiling perimeters, the volume and the wall
 * square footage, from source to destination by plain assignment.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class DimSubroomVarsDocExtensions
    {
        public static void CopyTo(this IDimSubroomVarsDoc source, IDimSubroomVarsDoc dest)
        {
            dest.FloorPerimeter = source.FloorPerimeter;
            dest.Volume = source.Volume;
            dest.WallSquareFootage = source.WallSquareFootage;
            dest.CeilingPerimeter = source.CeilingPerimeter;
        }
    }
}
