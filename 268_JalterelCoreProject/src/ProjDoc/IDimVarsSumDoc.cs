namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Sums taken over all subrooms. Each value is nullable, so null means no value and is distinct
    /// from a total of zero.
    /// </summary>
    public interface IDimVarsSumDoc
    {
        /// <summary>
        /// Retrieve/Set the value of the perimeter of the floor from all subrooms. 
        /// </summary>
        double? PerimeterOfFloor { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the square footage (roof) of the ceiling from all subrooms. 
        /// </summary>
        double? CeilingSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the square footage of the floor from all subrooms. 
        /// </summary>
        double? FloorSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the perimeter of the ceiling from all subrooms. 
        /// </summary>
        double? PerimeterOfCeiling { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the square footage walls from all subrooms. 
        /// </summary>
        double? WallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the square footage of the longest walls from all subrooms. 
        /// </summary>
        double? LongWallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the square footage of the shortest walls from all subrooms. 
        /// </summary>
        double? ShortWallSquareFootage { get; set; }
        /// <summary>
        /// Retrieve/Set the value of the volume of space occupied from all subrooms. 
        /// </summary>
        double? VolumeOfRoom { get; set; }
        /// <summary>
        /// Retrieve/Set the value of what the roof area of the ceiling could cover from all subrooms. 
        /// </summary>
        double? AreaOfRoof { get; set; }
        /// <summary>
        /// Retrieve/Set the value of what the combined roof area of the ceiling could cover from all subrooms. 
        /// </summary>
        double? TotalRoofsArea { get; set; }
    }
}
