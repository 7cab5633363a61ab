namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Opening in a wall. Qty is an int count, and OpensInto is an int reference, not a name.
    /// </summary>
    public interface IDimMissingWallDoc
    {
        /// <summary>
        /// Retrieve/Set the quantity of the area that has been missed.
        /// </summary>
        int Qty { get; set; }
        /// <summary>
        /// Retrieve/Set where the missing wall opens into.
        /// </summary>
        int OpensInto { get; set; }
        /// <summary>
        /// Retrieve/Set the height of the missing wall.
        /// </summary>
        double Height { get; set; }
        /// <summary>
        /// Retrieve/Set the length of the missing wall. 
        /// </summary>
        double Length { get; set; }
        /// <summary>
        /// Retrieve/Set whether the area that has been missed opens into the ceiling.
        /// </summary>
        bool OpensToCeil { get; set; }
        /// <summary>
        /// Retrieve/Set whether the area that has been missed opens into the floor. 
        /// </summary>
        bool OpensToFloor { get; set; }
    }
}
