namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Per-subroom variables. Each is nullable, and null means no value.
    /// </summary>
    public interface IDimSubroomVarsDoc
    {
        /// <summary>
        /// Retrieve/Set the perimeter of the room (the floor).
        /// </summary>
        double? FloorPerimeter { get; set; }
        /// <summary>
        /// Retrieve/Set the volume of space occupied.
        /// </summary>
        double? Volume { get; set; }
        /// <summary>
        /// Retrieve/Set the surface area of the walls.
        /// </summary>
        double? WallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the perimeter of the room (the ceiling).
        /// </summary>
        double? CeilingPerimeter { get; set; }
    }
}
