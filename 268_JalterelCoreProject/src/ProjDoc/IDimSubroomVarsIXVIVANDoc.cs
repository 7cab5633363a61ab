namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Measured room values. Each value is nullable, so null means not measured and is distinct
    /// from zero.
    /// </summary>
    public interface IDimSubroomVarsIXVIVANDoc
    {
        /// <summary>
        /// Retrieve/Set the height of the room.
        /// </summary>
        double? RoomHeight { get; set; }
        /// <summary>
        /// Retrieve/Set the length of the room.
        /// </summary>
        double? RoomLength { get; set; }
        /// <summary>
        /// Retrieve/Set the height of the shortest wall.
        /// </summary>
        double? HeightOfShortWall { get; set; }
        /// <summary>
        /// Retrieve/Set the the width of all the walls.
        /// </summary>
        double? WallWidth { get; set; }
        /// <summary>
        /// Retrieve/Set the surface of the all of the walls.
        /// </summary>
        double? WallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the total surface space of the longest walls in the room. 
        /// </summary>
        double? LongWallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the total surface space of the shortest walls in the room. 
        /// </summary>
        double? ShortWallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the volume of the room. 
        /// </summary>
        double? VolumeOfRoom { get; set; }
        /// <summary>
        /// Retrieve/Set the perimeter of the room's floor.
        /// </summary>
        double? PerimeterOfFloor { get; set; }
        /// <summary>
        /// Retrieve/Set the surface area of the ceiling.
        /// </summary>
        double? CeilingSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the surface area of the floor.
        /// </summary>
        double? FloorSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the perimeter of the ceiling.
        /// </summary>
        double? PerimeterOfCeiling { get; set; }
        /// <summary>
        /// Retrieve/Set the roof ridge.
        /// </summary>
        double? Ridge { get; set; }
        /// <summary>
        /// Retrieve/SET roof square
        /// </summary>
        double? Square { get; set; }
    }
}
