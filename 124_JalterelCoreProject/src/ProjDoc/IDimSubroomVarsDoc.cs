namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A smaller set of nullable subroom measurements kept beside DimVarsIXVIVAN.
    /// </summary>
    public interface IDimSubroomVarsDoc
    {
        double? FloorPerimeter { get; set; }

        double? Volume { get; set; }

        double? WallSquareFootage { get; set; }

        double? CeilingPerimeter { get; set; }
    }
}
